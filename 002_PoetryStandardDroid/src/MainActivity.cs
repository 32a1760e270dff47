/*
 * Starts the Android app. OnCreate stores the activity in a static field and records the screen
 * size in device-independent units. It colors the status bar, starts Firebase and subscribes to a
 * messaging topic, then initialises Forms and loads the shared App. Other code reaches the
 * activity through the static instance or CurrentActivity.
 */
using System;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;



using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.OS.Build;

using Firebase.Iid;
using Firebase.Messaging;
using Firebase;
using PoetryStandard.Interfaces;


namespace PoetryStandard.Droid
{
    /// <summary>
    /// ConfigurationChanges covers orientation and screen size, so rotating the device does not
    /// recreate the activity, and OnCreate does not run its Firebase and topic work again.
    /// </summary>
    [Activity(Label = "Urdu Poetry", Icon = "@drawable/PoetryIcon",Theme ="@style/MainTheme", MainLauncher = false,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {


        /// <summary>
        /// Set in OnCreate and used by FormsToNativeDroid as the renderer context, so it is null
        /// until the activity has been created.
        /// </summary>
        public static MainActivity instance;
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
            }
            catch (Exception ex) { }

            instance = this;
            TabLayoutResource = Resource.Layout.my_tabs;
            ToolbarResource = Resource.Layout.my_toolbar;

            // Pixels divided by density give device-independent units, e.g. 1080 px at density 3.0
            // gives 360; the cast drops any fraction.
            App.ScreenWidth = (int)((Resources.DisplayMetrics.WidthPixels) / Resources.DisplayMetrics.Density);
            App.ScreenHeight = (int)((Resources.DisplayMetrics.HeightPixels) / Resources.DisplayMetrics.Density);



            // The status bar color call exists only from API 21, and the bar-background flag must
            // be set for the color to be drawn.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.AddFlags(global::Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(new global::Android.Graphics.Color(239, 73, 52));
            }

            FireBaeInitialization();
            FCMConfiguration();


            // Forms must be initialised with this activity before LoadApplication builds the App
            // and its pages.
            Xamarin.Forms.Forms.Init(this, bundle);

            base.LoadApplication(new App());
        }

        private void FireBaeInitialization()
        {
            try
            {
                var options = new FirebaseOptions.Builder()
               .SetApplicationId("YOUR_FIREBASE_APPLICATION_ID")
               .SetApiKey("YOUR_FIREBASE_API_KEY")
               .SetGcmSenderId("YOUR_GCM_SENDER_ID")
               .Build();

                FirebaseApp.InitializeApp(this, options);
            }
            catch (Exception ex) { }
        }


        private void FCMConfiguration()
        {
            if (Intent.Extras != null)
            {
                foreach (var key in Intent.Extras.KeySet())
                {
                    var value = Intent.Extras.GetString(key);
                }
            }

            // Runs on a pool thread because deleting the instance ID is a blocking call; OnCreate
            // does not wait, so the "news" subscription can finish after the app has loaded.
            System.Threading.Tasks.Task.Run(() =>
            {
                FirebaseInstanceId.Instance.DeleteInstanceId();
                FirebaseMessaging.Instance.SubscribeToTopic("news");
            });
        }

        public static MainActivity CurrentActivity
        {
            get
            {
                return instance;
            }
        }
    }
}
