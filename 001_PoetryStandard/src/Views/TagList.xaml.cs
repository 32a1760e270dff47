/*
 * Lists the tags from Constants.AllTAGs and filters them from a search bar. Selecting a tag
 * replaces Constants.ShortListedList with the approved entries carrying that tag and turns off
 * paginated display. It then asks App to switch tabs, so the result travels through shared static
 * state rather than through arguments.
 */
using System;
using System.Linq;
using Plugin.Connectivity;
using PoetryStandard.PublicClasses;
using PoetryStandard.PublicClasses.Models;
using PoetryStandard.PublicClasses.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagList
    {
        public TagList()
        {
            InitializeComponent();
            TAGList.ItemTemplate = new DataTemplate(typeof(MenuListViewViewCell));
            TAGList.ItemsSource = Constants.AllTAGs;
        }

        protected override void OnAppearing()
        {
            MySearchBar.Text = "";
            // Each appearance clears the search text and increments a shared counter.
            LocalStorage.ScreenChangeCount++;
        }

        private void AssignDefaultList()
        {
            // Setting null first makes the ListView rebind, even though the same collection is
            // assigned again.
            TAGList.ItemsSource = null;
            TAGList.ItemsSource = Constants.AllTAGs;
        }

        public void TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only an empty string or exactly one space resets the list; "  " goes to the
                // filter. Contains is case-sensitive, so "ab" matches "xaby" but not "AB".
                if (MySearchBar.Text == "" || MySearchBar.Text == " ")
                {
                    AssignDefaultList();
                }
                else
                {
                    TAGList.ItemsSource = Constants.AllTAGs.Where(x => x.Name.Contains(MySearchBar.Text));
                }
            }
            catch (Exception)
            {
            }
        }

        private void TAG_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // This handler expects a selected item; the cast gives null if the selection is
            // cleared.
            var item = (TAG)e.SelectedItem;
            // Clear empties the old list object for anyone still holding it, and the assignment
            // then replaces it with a new list. Entries whose TAG is null are skipped.
            Constants.ShortListedList.Clear();
            Constants.ShortListedList = Constants.AllApprovedShairList
                .Where(item1 => item1.TAG != null && item1.TAG.Equals(item.Name)).ToList();
            Constants.ShowPaginatedList = false;
            App.SwitchCurrentTab(this);
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
