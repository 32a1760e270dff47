/*
 * Turns a Xamarin.Forms view into a sized Android view through a renderer created on
 * MainActivity.instance, so the activity must have run OnCreate first.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using View = Xamarin.Forms.View;
using Android.Views;



namespace PoetryStandard.Android.Handlers
{
    public class FormsToNativeDroid
    {
        public static global::Android.Views.View ConvertFormsToNative(View view, Rectangle size)
        {
            var visualElementRenderer = Platform.CreateRendererWithContext(view, PoetryStandard.Droid.MainActivity.instance);
            var nativeView = visualElementRenderer.View;
            visualElementRenderer.Tracker.UpdateLayout();

            // Sizes are truncated to whole pixels, e.g. 100.7 becomes 100, and both the Forms and
            // native views are laid out to that rectangle.
            var layoutParams = new ViewGroup.LayoutParams((int)size.Width, (int)size.Height);

            nativeView.LayoutParameters = layoutParams;
            view.Layout(size);
            nativeView.Layout(0, 0, (int)size.Width, (int)size.Height);

            return nativeView;
        }
    }

}
