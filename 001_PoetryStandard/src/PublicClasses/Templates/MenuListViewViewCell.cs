/*
 * Builds one menu row in code as three labels in a styled stack, showing a count, a Roman name and
 * a name. The bindings use property names only, so Poet, Writer and TAG items can all fill the row
 * because they share Name, NameRoman and TotalShairs.
 */
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses.Templates
{
    public class MenuListViewViewCell : ViewCell
    {
        public MenuListViewViewCell()
        {
            // The style is looked up in Application resources, so PoetryText must be defined
            // before any cell is created. The fixed width of 40 keeps the counts in a narrow
            // column at the start of the row.
            var totalLabel = new Label { Style= (Style)Application.Current.Resources["PoetryText"],
                        HorizontalOptions = LayoutOptions.Start,
                        HorizontalTextAlignment=TextAlignment.Start,
                        WidthRequest=40};
            totalLabel.SetBinding(Label.TextProperty, nameof(Poet.TotalShairs));

            var romanLabel = new Label { Style= (Style)Application.Current.Resources["PoetryText"],
                        HorizontalOptions = LayoutOptions.Start,
                        HorizontalTextAlignment=TextAlignment.Start};

            // EndAndExpand pushes the name to the far end and gives it the leftover width, and its
            // text is end-aligned.
            var nameLabel = new Label { Style= (Style)Application.Current.Resources["PoetryText"],
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        HorizontalTextAlignment=TextAlignment.End};
            nameLabel.SetBinding(Label.TextProperty, nameof(Poet.Name));
            romanLabel.SetBinding(Label.TextProperty, nameof(Poet.NameRoman));

            // The order of the children sets the display order: count, Roman name, then name.
            // ItemStack must also exist in the resources.
            var s = new StackLayout
            {
                Style = (Style)Application.Current.Resources["ItemStack"],

                Children =
            {
                totalLabel,
                romanLabel,
                nameLabel,
            }
            };
            View = s;
        }
    }
}
