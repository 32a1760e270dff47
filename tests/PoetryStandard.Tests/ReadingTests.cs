/*
 * Checks what a reader does with the lists and side screens: paging, search, sorting by likes,
 * favourites, copy and share, the poet, chooser and tag tabs, language switching and the designer.
 * Most tests load 250 generated poems through ShowPoems, so the expected counts follow from
 * MakePoems' remainders. Other tests read the bundled poems after LaunchToPoems. Rows are reached
 * by child index within each row's Grid, so the helpers and indexes here follow the row template's
 * layout. Clipboard, share and link actions are checked through the lines they print to the screen
 * text.
 */
using System;
using System.IO;
using System.Linq;
using PoetryStandard.PublicClasses;
using PoetryStandard.PublicClasses.Models;
using PoetryStandard.Views;
using PoetryStandard.Views.LISTS;
using Xamarin.Forms;
using Xunit;
using static PoetryStandard.Tests.AppHost;

namespace PoetryStandard.Tests
{
    public class ReadingTests
    {
        /// <summary>
        /// Tab 0 lists the poems and tab 1 the favourites, and both lists are named ShairiListView.
        /// </summary>
        static ListView PoemList(MainTabbedPage main, int tab = 0) => Named<ListView>(main.Children[tab], "ShairiListView");

        /// <summary>
        /// The fifth child of each row's Grid is the Grid of action buttons. The tests use its
        /// child 5 as the heart and children 6 and 7 for copy and share.
        /// </summary>
        static Grid Buttons(ListView list, int row) => (Grid)((Grid)Row(list, row)).Children[4];

        static string PageNumber(MainTabbedPage main) => Named<Label>(main.Children[0], "PageNumber").Text;

        static Button ButtonText(Layout<View> layout, string text) => layout.Children.OfType<Button>().Single(b => b.Text == text);

        [Fact]
        public void Browse_ShowsAHundredPoemsAPageAndWrapsAtTheEnds()
        {
            // 250 poems at 100 a page give ceil(250/100) = 3 pages, and page 2 starts at p100.
            var main = ShowPoems(MakePoems(250));
            Assert.Equal("Page 1/3", PageNumber(main));
            Assert.Equal(100, Items<Shair>(PoemList(main)).Count);

            Tap(Named<Image>(main.Children[0], "NextBtn"));
            Assert.Equal("Page 2/3", PageNumber(main));
            Assert.Equal("p100", Items<Shair>(PoemList(main))[0].ObjectID);

            // From page 2, two taps go to page 3 and then wrap to page 1. Previous on page 1 wraps
            // to page 3.
            Tap(Named<Image>(main.Children[0], "NextBtn"));
            Tap(Named<Image>(main.Children[0], "NextBtn"));
            Assert.Equal("Page 1/3", PageNumber(main));
            Tap(Named<Image>(main.Children[0], "PreviousBtn"));
            Assert.Equal("Page 3/3", PageNumber(main));
        }

        [Fact]
        public void Browse_PagesHoldThePoetryPerPageSetting_LastPageTheRemainingPoems()
        {
            // At 40 a page, 250 poems make 6 full pages and a seventh of 10, so "Page 1/7". Page 2
            // holds p40 to p79.
            var main = ShowPoems(MakePoems(250), 40);
            Assert.Equal("Page 1/7", PageNumber(main));
            Tap(Named<Image>(main.Children[0], "NextBtn"));
            Assert.Equal(Enumerable.Range(40, 40).Select(i => "p" + i), Items<Shair>(PoemList(main)).Select(s => s.ObjectID));

            // Goes back from page 2 to page 1, then wraps to page 7, whose 10 poems end with p249.
            Tap(Named<Image>(main.Children[0], "PreviousBtn"));
            Tap(Named<Image>(main.Children[0], "PreviousBtn"));
            var poems = Items<Shair>(PoemList(main));
            Assert.Equal(10, poems.Count);
            Assert.Equal("p249", poems.Last().ObjectID);
        }

        [Fact]
        public void Search_FiltersAndToastsTheCount()
        {
            var main = ShowPoems(MakePoems(250));
            var bar = Named<SearchBar>(main.Children[0], "MySearchBar");
            // The search bar stays hidden until the search image is tapped.
            Tap(Named<Image>(main.Children[0], "searhBtn"));
            Assert.True(bar.IsVisible);

            // Search covers all 250 poems, not just page 1. Poets cycle by i % 3, so "شاعر 1"
            // belongs to i = 1, 4, …, 247, which is 83 poems, while page 1 holds only 33 of them.
            bar.Text = "شاعر 1";
            var found = Items<Shair>(PoemList(main));
            Assert.Equal(83, found.Count);
            Assert.All(found, s => Assert.Equal("شاعر 1", s.PoetName));
            Assert.Contains("Toast: 83", Screen);
        }

        [Fact]
        public void Search_ThatMatchesNothing_ShowsNoPoems()
        {
            var main = ShowPoems(MakePoems(250));
            Named<SearchBar>(main.Children[0], "MySearchBar").Text = "nothing like this";
            Assert.Empty(Items<Shair>(PoemList(main)));
            // A search with no match still toasts its count, 0.
            Assert.Contains("Toast: 0", Screen);
        }

        [Fact]
        public void SortByLikes_MostFirstThenLeastFirst()
        {
            var main = ShowPoems(MakePoems(250));
            // Sorting shows all 250 poems at once. Likes = i * 7 % 11 gives values from 0 to 10
            // with many ties, so only the order of the values is checked.
            Tap(Named<Image>(main.Children[0], "LikeBtn"));
            var likes = Items<Shair>(PoemList(main)).Select(s => s.Likes).ToList();
            Assert.Equal(250, likes.Count);
            Assert.Equal(likes.OrderByDescending(l => l), likes);

            // A second tap reverses the order.
            Tap(Named<Image>(main.Children[0], "LikeBtn"));
            likes = Items<Shair>(PoemList(main)).Select(s => s.Likes).ToList();
            Assert.Equal(likes.OrderBy(l => l), likes);
        }

        [Fact]
        public void Favourites_HeartAddsThePoemAndRemovesItAgain()
        {
            var main = LaunchToPoems();
            var poem = Items<Shair>(PoemList(main))[0];
            var favourites = PoemList(main, 1);
            // The heart is always clicked on row 0 of the first tab. The test then waits for the
            // poem's IsBookMarked to change and moves to the favourites tab, where that list is
            // checked.
            Action<bool> heartOnFirstTabThenFavourites = bookmarked =>
            {
                main.CurrentPage = main.Children[0];
                Click((Button)Buttons(PoemList(main), 0).Children[5]);
                WaitUntil(() => poem.IsBookMarked, b => b == bookmarked);
                main.CurrentPage = main.Children[1];
            };
            // Add, remove, then add again: the poem must be back in the list, once.
            heartOnFirstTabThenFavourites(true);
            Assert.Contains("Toast: Added to favourites", Screen);
            WaitUntil(() => Items<Shair>(favourites), l => l.Count == 1 && l[0].ObjectID == poem.ObjectID);
            heartOnFirstTabThenFavourites(false);
            WaitUntil(() => Items<Shair>(favourites), l => l.Count == 0);
            heartOnFirstTabThenFavourites(true);
            WaitUntil(() => Items<Shair>(favourites), l => l.Count == 1 && l[0].ObjectID == poem.ObjectID);

            // The heart on the favourites tab's own row also removes the poem, with a toast of its
            // own.
            Click((Button)Buttons(favourites, 0).Children[5]);
            Assert.Contains("Toast: Removed from favourites", Screen);
            WaitUntil(() => Items<Shair>(favourites), l => l.Count == 0);
        }

        [Fact]
        public void CopyAndShare_HandOnBothLinesOfThePoem()
        {
            var main = LaunchToPoems();
            var poem = Items<Shair>(PoemList(main))[1];
            Click((Button)Buttons(PoemList(main), 1).Children[6]);
            Click((Button)Buttons(PoemList(main), 1).Children[7]);
            // Both outputs hold each line followed by a newline.
            Assert.Contains("Clipboard: " + poem.LineOne + "\n" + poem.LineTwo + "\n", Screen);
            Assert.Contains("Share: " + poem.LineOne + "\n" + poem.LineTwo + "\n", Screen);
        }

        [Fact]
        public void Poets_ListedMostPoemsFirst_ChoosingOneShowsOnlyTheirPoems()
        {
            var main = ShowPoems(MakePoems(250));
            // Tab 3 lists the poets.
            main.CurrentPage = main.Children[3];
            var list = Named<ListView>(main.Children[3], "PoetListView");
            var poets = Items<Poet>(list);
            // By i % 3, poet 0 gets poems 0, 3, …, 249 (84) and poets 1 and 2 get 83 each, listed
            // most first.
            Assert.Equal(new[] { 84, 83, 83 }, poets.Select(p => p.TotalShairs));
            Assert.Equal("شاعر 0", poets[0].Name);

            // Choosing a poet jumps to the first tab, shows all 84 of that poet's poems and brings
            // up a Show All button.
            list.SelectedItem = poets[0];
            Assert.Same(main.Children[0], main.CurrentPage);
            var shown = Items<Shair>(PoemList(main));
            Assert.Equal(84, shown.Count);
            Assert.All(shown, s => Assert.Equal("شاعر 0", s.PoetName));

            var showAll = Named<Button>(main.Children[0], "ShowAllBtn");
            Assert.True(showAll.IsVisible);
            // Show All returns to the paged list of 100 and hides itself.
            Click(showAll);
            Assert.Equal(100, Items<Shair>(PoemList(main)).Count);
            Assert.False(showAll.IsVisible);
        }

        [Fact]
        public void Poets_ChosenAfterASearch()
        {
            var main = ShowPoems(MakePoems(250));
            main.CurrentPage = main.Children[3];
            // The poets tab has its own search bar, which narrows the poet list before one is
            // chosen.
            Named<SearchBar>(main.Children[3], "MySearchBar").Text = "شاعر 2";
            var list = Named<ListView>(main.Children[3], "PoetListView");
            var found = Items<Poet>(list);
            Assert.Equal("شاعر 2", found.Single().Name);

            list.SelectedItem = found[0];
            var shown = Items<Shair>(PoemList(main));
            Assert.Equal(83, shown.Count);
            Assert.All(shown, s => Assert.Equal("شاعر 2", s.PoetName));
        }

        [Fact]
        public void Selections_ListedByChooser_ChoosingOneShowsOnlyTheirChoices()
        {
            var main = ShowPoems(MakePoems(250));
            // On tab 2, choosers cycle by i % 4, giving 63, 63, 62 and 62 poems. The test takes
            // the name from writers[3] rather than assuming which chooser comes last.
            main.CurrentPage = main.Children[2];
            var list = Named<ListView>(main.Children[2], "WriterList");
            var writers = Items<Writer>(list);
            Assert.Equal(new[] { 63, 63, 62, 62 }, writers.Select(w => w.TotalShairs));

            list.SelectedItem = writers[3];
            var shown = Items<Shair>(PoemList(main));
            Assert.Equal(62, shown.Count);
            Assert.All(shown, s => Assert.Equal(writers[3].Name, s.ChoiceOf));
        }

        [Fact]
        public void Tags_ListedByTag_ChoosingOneShowsOnlyItsPoems()
        {
            var main = ShowPoems(MakePoems(250));
            // On tab 4, tags cycle by i % 5, so each of the 5 tags has 50 poems.
            main.CurrentPage = main.Children[4];
            var list = Named<ListView>(main.Children[4], "TAGList");
            var tags = Items<TAG>(list);
            Assert.Equal(5, tags.Count);

            list.SelectedItem = tags.Single(t => t.Name == "موضوع 3");
            var shown = Items<Shair>(PoemList(main));
            Assert.Equal(50, shown.Count);
            Assert.All(shown, s => Assert.Equal("موضوع 3", s.TAG));
        }

        [Fact]
        public void SwitchLanguage_RomanShowsRomanLines_CancelGoesBack()
        {
            var main = LaunchToPoems();
            Activate(main, "Switch Language");
            var choose = WaitFor<ChooseLanguage>();
            // Choosing Roman builds a new main page, so the wait is for a main page other than the
            // Urdu one.
            Click(ButtonText((StackLayout)choose.Content, "Roman"));

            var roman = WaitUntil(() => Shown as MainTabbedPage, m => m != null && m != main);
            WaitUntil(() => Items<Shair>(PoemList(roman)), l => l.Count > 0);
            // The first Label of row 0 is line one, now in Roman letters.
            var firstLine = (Label)((Grid)Row(PoemList(roman), 0)).Children[0];
            Assert.Equal("Woh danaye subul khatm-ul-rusul maula-e-kul jis ne", firstLine.Text);

            Activate(roman, "Switch Language");
            choose = WaitFor<ChooseLanguage>();
            // Cancel leaves the same page instance on screen.
            Click(ButtonText((StackLayout)choose.Content, "Cancel"));
            Assert.Same(roman, WaitFor<MainTabbedPage>());
        }

        [Fact]
        public void JoinUs_ButtonsOpenTheirLinks()
        {
            var main = LaunchToPoems();
            Activate(main, "Join Us");
            var social = (StackLayout)WaitFor<SocialPage>().Content;
            // Every button is clicked, and each prints the address it opens.
            foreach (var button in social.Children.OfType<Button>())
                Click(button);
            Assert.Contains("OpenUri: https://chat.example/invite/GROUP_INVITE_CODE", Screen);
            Assert.Contains("OpenUri: https://www.social.example/community-page", Screen);
        }

        [Fact]
        public void Settings_ShowsTheLanguageAndItsButtonOpensChooseLanguage()
        {
            var main = LaunchToPoems();
            Activate(main, "Settings");
            var language = Named<Button>(WaitFor<Settings>(), "CurrentLanguage");
            // Shows the language LaunchToPoems chose, "Urdu" by default.
            Assert.Equal("Urdu", language.Text);
            Click(language);
            WaitFor<ChooseLanguage>();
        }

        [Fact]
        public void PoetryDesigner_ShowsThePoemAndStylesIt()
        {
            var main = LaunchToPoems();
            var poem = Constants.AllApprovedShairList[0];
            main.Navigation.PushAsync(new PoetryDesigner(poem));
            var designer = WaitFor<PoetryDesigner>();
            var lineOne = Named<Label>(designer, "LineOne");
            Assert.Equal(poem.LineOne, lineOne.Text);
            Assert.Equal(poem.LineTwo, Named<Label>(designer, "LineTwo").Text);

            // The third colour button; its colour becomes the background image's.
            var colour = (Button)Named<StackLayout>(designer, "ColorsBox").Children[2];
            Click(colour);
            Assert.Equal(colour.BackgroundColor, Named<Image>(designer, "BGImage").BackgroundColor);

            // Called directly with a null sender. Each call toggles bold, on and then off.
            designer.BoldClicked(null, EventArgs.Empty);
            Assert.Equal(FontAttributes.Bold, lineOne.FontAttributes);
            designer.BoldClicked(null, EventArgs.Empty);
            Assert.Equal(FontAttributes.None, lineOne.FontAttributes);

            Named<Slider>(designer, "FontSlider").Value = 25;
            Assert.Equal(25, lineOne.FontSize);

            var buttons = (StackLayout)designer.Content;
            Click(ButtonText(buttons, "Change Font"));
            Assert.Equal("Zafar.ttf#JameelNooriNastaleeq", lineOne.FontFamily);

            Click(ButtonText(buttons, "Screenshot"));
            // The folder is created if it's missing. Expecting exactly one PNG relies on the
            // folder holding none before this test.
            var pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
            WaitUntil(() => Directory.GetFiles(pictures, "*.png").Length, n => n == 1);
        }

        [Fact]
        public void OtherScreens_Open()
        {
            var main = LaunchToPoems();
            main.Navigation.PushAsync(new Page1());
            // Page1's "Check Page" button leads to ImageShairCard. The other pages are only
            // checked to open.
            Click(ButtonText((StackLayout)WaitFor<Page1>().Content, "Check Page"));
            WaitFor<ImageShairCard>();

            main.Navigation.PushAsync(new FormsPage());
            WaitFor<FormsPage>();
            main.Navigation.PushAsync(new Alphabets());
            WaitFor<Alphabets>();
            main.Navigation.PushAsync(new DonationPage());
            WaitFor<DonationPage>();
        }
    }
}
