/*
 * Shows a searchable list of poets. The list starts as Constants.AllPoets, and typing narrows it
 * to poets whose names contain the search text. Picking a poet replaces Constants.ShortListedList
 * with the approved shairs by that poet. It then sets ShowPaginatedList to false and asks App to
 * switch tabs. Each appearance clears the search box and increments
 * LocalStorage.ScreenChangeCount.
 */
using Newtonsoft.Json;
using PoetryStandard.PublicClasses;
using PoetryStandard.PublicClasses.Templates;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PoetList : ContentPage
    {
        public PoetList()
        {
            InitializeComponent();
            PoetListView.ItemTemplate = new DataTemplate(typeof(MenuListViewViewCell));
            AssignDefaultList();
        }

        protected override void OnAppearing()
        {
            MySearchBar.Text = "";
            LocalStorage.ScreenChangeCount++;
        }

        public void TextChanged(Object sender, EventArgs e)
        {
            try
            {
                // Only an empty string or a single space restores the full list; two spaces, for
                // example, still go to the name filter.
                if (MySearchBar.Text == "" || MySearchBar.Text == " ")
                {
                    AssignDefaultList();
                }
                else
                {


                    // string.Contains is ordinal and case-sensitive, so "ghalib" will not match
                    // "Ghalib". The query is lazy and runs again each time the list enumerates it.
                    PoetListView.ItemsSource = Constants.AllPoets.Where(x => x.Name.Contains(MySearchBar.Text));
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void AssignDefaultList()
        {
            // Clearing to null first makes the list view rebind even when the same collection is
            // assigned again.
            PoetListView.ItemsSource = null;
            PoetListView.ItemsSource = PublicClasses.Constants.AllPoets;
        }

        void PoetList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var p = (Poet)e.SelectedItem;
            // Clear empties the old list instance before the field is pointed at a new filtered
            // list.
            Constants.ShortListedList.Clear();
            Constants.ShortListedList = Constants.AllApprovedShairList.Where(item => item.PoetName == p.Name).ToList();
            Constants.ShowPaginatedList = false;
            App.SwitchCurrentTab(this);
        }


    }
}
