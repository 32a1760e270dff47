using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Share;
using PoetryStandard.Interfaces;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShairiList : ContentPage
    {
        /// <summary>
        /// Set to true only by the int constructor; it puts the page in bookmarked-only mode, which
        /// OnAppearing, UnBookMarkAndAssignList, ShowAllClicked and LatestClicked all check.
        /// </summary>
        bool IsBokMarkedPage;
        TabbedPage tabpage;
        List<object> First;
        List<Shair> PaginatedList;
        /// <summary>
        /// Page count, computed once per instance in UserDefinedShairiList as the ceiling of list
        /// size over PoetryPerPage. For example, 45 poems at 10 per page gives 4.5, which becomes
        /// 5. It is a double because Math.Ceiling returns one.
        /// </summary>
        double TotalPages = 1;
        /// <summary>
        /// Toggle for SortByLikes: while true, the next tap shows the most-liked poems first.
        /// </summary>
        bool FirstClick = true;
        /// <summary>
        /// Toggle for LatestClicked: while true, the next tap shows the list in stored order, and
        /// the tap after that shows it reversed.
        /// </summary>
        bool FirstReverse = true;
        public ShairiList()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // A XAML load failure is only reported as a toast, and construction goes on.
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }

            IsBokMarkedPage = false;
            // Must run after InitializeComponent, because AddGestures attaches to controls that
            // the XAML creates.
            UserDefinedShairiList();

        }
        private async void AssignPaginatedList ()
        {
            try
            {
                // The start index is (CurrentPage - 1) * PoetryPerPage and the count is
                // PoetryPerPage. For example, page 3 at 10 per page gives items 20 to 29. GetRange
                // throws when fewer than PoetryPerPage items remain, which happens on a short last
                // page.
                PaginatedList = Constants.AllApprovedShairList.GetRange
                                            ((LocalStorage.CurrentPage - 1) * LocalStorage.PoetryPerPage, LocalStorage.PoetryPerPage);
            }
            catch (Exception)
            {
                // Fallback for a short last page: only when CurrentPage equals TotalPages, it
                // takes everything from the start index to the end. For example, 45 poems on page
                // 5 gives Skip(40), which is 5 items. On any other page PaginatedList keeps its
                // previous value.
                if (LocalStorage.CurrentPage == TotalPages)
                    PaginatedList = Constants.AllApprovedShairList
                                            .Skip((LocalStorage.CurrentPage - 1) * LocalStorage.PoetryPerPage).ToList();
            }

            try
            {

                // Placeholder entries whose text equals DummyShairiString are dropped. Urdu checks
                // Shairi and every other language checks ShairiRoman, so a page can show fewer
                // than PoetryPerPage rows.
                if (LocalStorage.SelectedLanguage == Constants.UrduLanguage)
                {
                    try
                    {
                        // GetRange and ToList both build a new list, so RemoveAll changes only
                        // this page and not AllApprovedShairList.
                        PaginatedList.RemoveAll(x => x.Shairi == Constants.DummyShairiString);
                    }
                    catch (Exception ex)
                    {
                        DependencyService.Get<IToast>().ShowShortToast(ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        PaginatedList.RemoveAll(x => x.ShairiRoman == Constants.DummyShairiString);
                    }
                    catch (Exception ex)
                    {
                        DependencyService.Get<IToast>().ShowShortToast(ex.Message);
                    }
                }

                // AssignPageNumber is reached only if the removal block and the ItemsSource
                // assignment did not throw.
                ShairiListView.ItemsSource = PaginatedList;
                AssignPageNumber();
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        /// <summary>
        /// The int argument only selects bookmarked mode; its value is never read.
        /// </summary>
        public ShairiList(int i)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
            IsBokMarkedPage = true;
            UserDefinedShairiList();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A counter kept in LocalStorage goes up on every appearance of this page.
            LocalStorage.ScreenChangeCount++;
            tabpage = this.Parent as TabbedPage;               
            try
            {
                // The source is re-chosen on every appearance. The bookmarked page rebuilds from
                // the IsBookMarked flags, so favourites changed on another page show up here.
                if (IsBokMarkedPage)
                {
                    AssignList();
                }
                else
                {
                    // When ShowPaginatedList is false, ShortListedList is shown once; the flag is
                    // then reset so the next appearance goes back to the paged view.
                    if (Constants.ShowPaginatedList)
                    {
                        AssignPaginatedList();
                        EnablePaginationControls();
                    }
                    else
                    {
                        ShairiListView.ItemsSource = Constants.ShortListedList;
                        Constants.ShowPaginatedList = true;
                        DisablePaginationControls();
                    }
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        private async void AssignList ()
        {
            // The filter runs on the thread pool through Task.Run. After the await, execution
            // continues on the captured context before ItemsSource is set.
            var tempList = await Task.Run(() => Constants.AllApprovedShairList.Where(x => x.IsBookMarked).ToList());

            ShairiListView.ItemsSource = tempList;
            DisablePaginationControls();
        }
        private async void UnBookMarkAndAssignList (string objectID)
        {
                        
            // ToList()[0] takes the first poem with this ObjectID and throws
            // ArgumentOutOfRangeException when none matches.
            var shair = await Task.Run(() => Constants.AllApprovedShairList.Where(x => x.ObjectID == objectID).ToList()[0]);
            shair.IsBookMarked = false;

            // Only the bookmarked view is rebuilt, so the poem drops out of it. In the paged view
            // the row stays, and FavClicked has already changed its heart image.
            if (IsBokMarkedPage)
            {
                ShairiListView.ItemsSource = Constants.AllApprovedShairList.Where(x => x.IsBookMarked).ToList();
            }
        }           
        void UserDefinedShairiList()
        {
            // The cast to float keeps the fraction, for example 45 / 10f = 4.5. An empty list
            // gives 0 pages.
            float temp = Constants.AllApprovedShairList.Count / (float)LocalStorage.PoetryPerPage;

            TotalPages = Math.Ceiling(temp);
            // Runs only from the constructors, so each page instance gets its tap recognizers
            // once.
            AddGestures();
        }
        void SearchClicked (object sender, EventArgs e)
        {
            // Each tap toggles the search bar; Entry_Unfocused also hides it when its text is
            // empty.
            MySearchBar.Focus();
            MySearchBar.IsVisible = !MySearchBar.IsVisible;
            

        }
        void ShowAllClicked (object sender, EventArgs e)
        {
            // From the bookmarked page the tab change goes to App.SwitchCurrentTab, and this page
            // then still loads the paged list itself.
            if (IsBokMarkedPage)
            {
                App.SwitchCurrentTab(this);
            }
            Constants.ShowPaginatedList = true;
            AssignPaginatedList();
            EnablePaginationControls();
        }
        /// <summary>
        /// Paged mode shows the navigation, search and like-sort buttons and hides ShowAll.
        /// DisablePaginationControls reverses this and also hides the search bar.
        /// </summary>
        void EnablePaginationControls()
        {
            ShowAllBtn.IsVisible = false;
            PageNumber.IsVisible = true;
            NextBtn.IsVisible = true;
            PreviousBtn.IsVisible = true;
            searhBtn.IsVisible = true;
            LikeBtn.IsVisible = true;
        }
        void DisablePaginationControls()
        {
            ShowAllBtn.IsVisible = true;
            PageNumber.IsVisible = false;
            NextBtn.IsVisible = false;
            PreviousBtn.IsVisible = false;
            MySearchBar.IsVisible = false;
            searhBtn.IsVisible = false;
            LikeBtn.IsVisible = false;
        }
        void AddGestures()
        {
            // Each tap is routed to the matching handler, with the tapped view as sender and
            // EventArgs.Empty as the arguments.
            searhBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => SearchClicked(searhBtn, EventArgs.Empty)),
            });
            LikeBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => SortByLikes(LikeBtn, EventArgs.Empty)),
            });
            PreviousBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Previous(PreviousBtn, EventArgs.Empty)),
            });
            NextBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Next(NextBtn, EventArgs.Empty)),
            });
        }
        private void PoetryLiked (object sender, EventArgs e)
        {
            try
            {
                // These casts assume a fixed item template: the Button sits in a StackLayout,
                // which sits in a Grid whose first child is a Label holding the poem key. A
                // template that breaks this chain throws InvalidCastException, which is shown as a
                // toast.
                Button button = (Button)sender;
                StackLayout likeStack = (StackLayout)button.Parent;
                Grid buttonGrid = (Grid)likeStack.Parent;
                Label label = (Label)buttonGrid.Children[0];
               

                // LocalStorage keeps the keys already liked, so a repeat tap on the same poem only
                // shows a toast.
                if (LocalStorage.IsLikedQuestion(label.Text))
                {
                    DependencyService.Get<IToast>().ShowShortToast("Already Liked");
                }
                else
                {
                    // The button text is the shown like count, for example "7" becomes "8".
                    // Non-numeric text throws FormatException before anything is recorded. After
                    // that the key is stored locally and then sent through IShairiHandler.LikeIt.
                    button.Text = (Int32.Parse(button.Text) + 1) + "";
                    LocalStorage.LikeQuestion(label.Text);
                    
                    DependencyService.Get<IShairiHandler>().LikeIt(label.Text);
                    
                    DependencyService.Get<IToast>().ShowShortToast("Liked");
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        private async void SharePoetryClicked(object sender, EventArgs e)
        {
            try
            {
                // Assumed layout: the button's Grid sits inside the poem Grid, whose children 0
                // and 1 are the two Labels that are joined by a newline.
                Button button = (Button)sender;
                Grid buttonGrid = (Grid)button.Parent;

                Grid poemGrid = (Grid)buttonGrid.Parent;

                Label label = (Label)poemGrid.Children[0];



                Label label2 = (Label)poemGrid.Children[1];

                await CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage
                {
                    Title = "",
                    Text = label.Text + "\n" + label2.Text,
                    Url = "",

                });

            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        private async void CopyPoetryClicked(object sender, EventArgs e)
        {
            try
            {
                // Uses the same layout assumptions as SharePoetryClicked and puts the same
                // two-line text on the clipboard.
                Button button = (Button)sender;
                Grid buttonGrid = (Grid)button.Parent;

                Grid poemGrid = (Grid)buttonGrid.Parent;

                Label label = (Label)poemGrid.Children[0];



                Label label2 = (Label)poemGrid.Children[1];

                await CrossShare.Current.SetClipboardText(label.Text + "\n" + label2.Text);

                DependencyService.Get<IToast>().ShowShortToast("Copied to Clipboard");

            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        void FavClicked(object sender, EventArgs e)
        {

            try
            {
  
                // Assumed layout: in the button's Grid, child 0 is a Label holding the ObjectID
                // and child 1 is the heart Image.
                Button button = (Button)sender;
                var buttonGrid = (Grid)button.Parent;

                Label label = (Label)buttonGrid.Children[0];
                Image heartImage = (Image)buttonGrid.Children[1];
                string objectID = label.Text;

                // Bookmark state is read from the image source's string form, so the file names
                // here must match the names set on the lines below.
                if (heartImage.Source.ToString() == "File: heartempty.png")
                {
                    try
                    {
                        heartImage.Source = "heartfill.png";

                        // Sets the flag on the shared in-memory poem object, which is what
                        // AssignList and LatestClicked filter on.
                        Constants.AllApprovedShairList.Where(x => x.ObjectID == objectID).ToList()[0].IsBookMarked = true;

                        DependencyService.Get<IToast>().ShowShortToast("Added to favourites");

                    }
                    catch (Exception ex)
                    {
                        DependencyService.Get<IToast>().ShowShortToast(ex.Message);
                    }

                }
                else
                {
                    try
                    {
                        heartImage.Source = "heartempty.png";

                        // This call is async void and not awaited, so the toast below can appear
                        // before the flag is cleared.
                        UnBookMarkAndAssignList(objectID);
                     
                        DependencyService.Get<IToast>().ShowShortToast("Removed from favourites");

                    }
                    catch (Exception ex)
                    {
                        DependencyService.Get<IToast>().ShowShortToast(ex.Message);
                    }
                }
            }
            catch(Exception)
            {

            }
        }
        void ShuffleClicked(object sender, EventArgs e)
        {
            try
            {
                Random rnd = new Random();

                var array = new List<Shair>();

                if (array.Count > 0)
                {
                    ShairiListView.ItemsSource = array;
                }
                else
                {
                    DependencyService.Get<IToast>().ShowShortToast("This list is empty");
                }

            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        void SortByLikes(object sender, EventArgs e)
        {
            try
            {

                // Ascending by Likes, rebuilt on every tap, so the order reflects the current
                // Likes values. It covers the whole list, not just the current page.
                var orderedByLikes = Constants.AllApprovedShairList.OrderBy(item => item.Likes).ToList();


                // An empty list only triggers a toast; it is still assigned below, and the toggle
                // still flips.
                if (orderedByLikes.Count < 1)
                {
                    DependencyService.Get<IToast>().ShowShortToast("This list is empty");
                }

                if (FirstClick)
                {
                    // AsEnumerable makes this call LINQ's lazy Reverse rather than
                    // List<T>.Reverse, which would reverse the list in place and return nothing.
                    ShairiListView.ItemsSource = orderedByLikes.AsEnumerable().Reverse();

                    FirstClick = false;
                }
                else
                {
                    ShairiListView.ItemsSource = orderedByLikes;

                    FirstClick = true;
                }
                DependencyService.Get<IToast>().ShowShortToast("Sorted By Likes");
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        void LatestClicked(object sender, EventArgs e)
        {
            var array = new List<Shair>();

            if (IsBokMarkedPage)
            {
                array = Constants.AllApprovedShairList.Where(y => y.IsBookMarked).ToList();
            }
            else
            {
                // In the paged view this shows the whole shared list, not the current page.
                array = Constants.AllApprovedShairList;
            }
            if (FirstReverse)
            {
                FirstReverse = false;
                ShairiListView.ItemsSource = array;
            }
            else
            {
                FirstReverse = true;
                // AsEnumerable again selects LINQ's Reverse, so the shared list itself is not
                // reordered.
                ShairiListView.ItemsSource = array.AsEnumerable().Reverse();
            }
        }
        public void Next(object sender, EventArgs e)
        {
            try
            {
                // Wraps around: on the last page, Next goes back to page 1. For example, with
                // TotalPages 5, page 5 goes to 1.
                if (LocalStorage.CurrentPage < TotalPages)
                    LocalStorage.CurrentPage += 1;
                else
                    LocalStorage.CurrentPage = 1;
                AssignPaginatedList();
                // Also called here so the label follows CurrentPage even when the display step
                // inside AssignPaginatedList threw.
                AssignPageNumber();
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        public void Previous(object sender, EventArgs e)
        {
            try
            {
                // Wraps from page 1 to the last page. The int cast does not lose anything, because
                // TotalPages holds a whole number from Math.Ceiling.
                if (LocalStorage.CurrentPage > 1)
                    LocalStorage.CurrentPage -= 1;
                else
                    LocalStorage.CurrentPage = (int)TotalPages;
                AssignPaginatedList();
                AssignPageNumber();
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        void AssignPageNumber()
        {
            // TotalPages is a whole-number double, so ToString prints it without decimals, for
            // example "Page 2/5".
            PageNumber.Text = "Page " + LocalStorage.CurrentPage.ToString() + "/" + TotalPages.ToString();
        }      
        void Up(object sender, EventArgs e)
        {
            try
            {
                // ItemsSource is a non-generic IEnumerable, so Cast<object> is needed for
                // FirstOrDefault. A null source throws, and the error is shown as a toast.
                var ListViewShairi = ShairiListView.ItemsSource.Cast<object>();
                var data = ListViewShairi.FirstOrDefault();
                if (data != null)
                {
                    ShairiListView.ScrollTo(data, ScrollToPosition.End, true);
                }
            }
            catch (Exception ex) { 
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }      
        void Down(object sender, EventArgs e)
        {
            try
            {
                var ListViewShairi = ShairiListView.ItemsSource.Cast<object>();
                // Scrolls to the last row; with an empty source, LastOrDefault gives null and
                // nothing happens.
                var data = ListViewShairi.LastOrDefault();
                if (data != null)
                {
                    ShairiListView.ScrollTo(data, ScrollToPosition.End, true);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Matches with case-sensitive Contains across four fields, skipping fields that
                // are null. Empty text matches every poem with any non-null field. Null text
                // throws ArgumentNullException, which is shown as a toast.
                var array = Constants.AllApprovedShairList.Where(item => (item.PoetName != null && item.PoetName.Contains(MySearchBar.Text)) || (item.Shairi != null && item.Shairi.Contains(MySearchBar.Text)) || (item.ChoiceOf != null && item.ChoiceOf.Contains(MySearchBar.Text)) || (item.TAG != null && item.TAG.Contains(MySearchBar.Text))).ToList();              
                   
                ShairiListView.ItemsSource = array;
                // The toast shows how many poems matched.
                DependencyService.Get<IToast>().ShowShortToast(array.Count.ToString());

            }
            catch (Exception ex) {
                DependencyService.Get<IToast>().ShowShortToast(ex.Message);
            }
        }
        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            
        }
        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            // Hides the bar only when the text is exactly empty; a null Text leaves it visible.
            if(MySearchBar.Text == "")
            {
                MySearchBar.IsVisible = false;
            }
        }
        private void ShairiListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem raises ItemSelected again with null. This early return ends
            // that second call, and clearing the selection keeps rows from staying highlighted.
            if (((ListView)sender).SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
          
        }
    }
}
