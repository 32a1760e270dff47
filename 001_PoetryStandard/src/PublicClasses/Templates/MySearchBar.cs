/*
 * Horizontal row of a 35 by 35 search icon followed by a text entry.
 */
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses.Templates
{
    class MySearchBar:StackLayout
    {
        public MySearchBar()
        {
            Orientation = StackOrientation.Horizontal;

            Children.Add(new Image() { Source = "search.png", HeightRequest = 35, WidthRequest = 35 });
            // The Entry is added without a field, so its text is reachable only through Children.
            Children.Add(new Entry());
        }
    }
}
