/*
 * A page that lists writers, narrows the list with a search box, and on selection stores that
 * writer's approved entries in shared Constants before switching tabs. Search matching uses
 * Writer.Name, and the default view orders writers by TotalShairs.
 */
using System;
using System.Linq;
using PoetryStandard.PublicClasses;
using PoetryStandard.PublicClasses.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionList : ContentPage
    {
        public SelectionList()
        {
            InitializeComponent();
            // The first load shows AllWriters in stored order; only AssignDefaultList sorts.
            WriterList.ItemTemplate = new DataTemplate(() => new MenuListViewViewCell());
            WriterList.ItemsSource = Constants.AllWriters;
        }
        protected override void OnAppearing()
        {
            MySearchBar.Text = "";
            LocalStorage.ScreenChangeCount++;
        }

        public void TextChanged(object sender, EventArgs e)
        {

            var bar = (SearchBar)sender;
            try
            {
                // Only an empty string or a single space restores the default list; other
                // whitespace is searched literally, with case-sensitive Contains.
                if (MySearchBar.Text == "" || MySearchBar.Text == " ")
                {
                    AssignDefaultList();
                }
                else
                {
                    try
                    {
                        WriterList.ItemsSource = Constants.AllWriters.Where(x => x.Name.Contains(bar.Text));
                    }
                    catch (Exception ex)
                    {

                    }


                }

            }
            catch (Exception ex)
            {

            }

        }
        private void AssignDefaultList()
        {
            WriterList.ItemsSource = null;
            // OrderBy then Reverse gives descending TotalShairs, e.g. 3, 9, 5 shows as 9, 5, 3.
            WriterList.ItemsSource = Constants.AllWriters.OrderBy(x => x.TotalShairs).Reverse();

        }

        void WriterList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Writer r = (PoetryStandard.PublicClasses.Writer)e.SelectedItem;

            // ToList captures the matches by exact name before the tab switch reads them.
            Constants.ShortListedList = Constants.AllApprovedShairList.Where(item => item.ChoiceOf == r.Name).ToList();
            Constants.ShowPaginatedList = false;
            App.SwitchCurrentTab(this);
        }
    }
}
