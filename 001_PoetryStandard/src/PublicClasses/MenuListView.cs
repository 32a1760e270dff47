/*
 * ListView that renders every item with MenuListViewViewCell, so its items must expose Name,
 * NameRoman and TotalShairs.
 */
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses
{
    class MenuListView : ListView
    {
        public MenuListView()
        {
            ItemTemplate = new DataTemplate(typeof(Templates.MenuListViewViewCell));
        }
    }
}
