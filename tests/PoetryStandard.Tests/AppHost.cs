using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Plugin.Settings;
using PoetryStandard.Droid;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PoetryStandard.Tests
{
    // Starts the app as the launcher does, each test in a data folder of its own, and reads what the
    // stand-in device shows: the pages, list rows and labels, and the lines printed on its screen.
    static class AppHost
    {
        static readonly StringWriter screen = new StringWriter();
        static readonly TextWriter output = TextWriter.Synchronized(screen);

        static AppHost()
        {
            Console.SetOut(output);
        }

        // The synchronized writer locks itself while it writes.
        public static string Screen
        {
            get { lock (output) return screen.ToString(); }
        }

        public static void Launch(bool newDataFolder = true)
        {
            if (newDataFolder)
            {
                var home = Path.Combine(Path.GetTempPath(), "poetry-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(home, "data"));
                Environment.SetEnvironmentVariable("HOME", home);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
            }
            SetPoems(new List<Shair>());
            Constants.ShortListedList = new List<Shair>();
            Constants.ShowPaginatedList = true;
            lock (output) screen.GetStringBuilder().Clear();
            global::Android.App.Application.Context.StartActivity(new Intent(global::Android.App.Application.Context, typeof(SplashActivity)));
        }

        // Launches with a language chosen and waits for the first tab to list the poems.
        public static PoetryStandard.Views.MainTabbedPage LaunchToPoems(string language = "Urdu")
        {
            Launch();
            LocalStorage.SelectedLanguage = language;
            Launch(false);
            var main = WaitFor<PoetryStandard.Views.MainTabbedPage>();
            WaitUntil(() => Items<Shair>(main.Children[0].FindByName<ListView>("ShairiListView")), l => l.Count > 0);
            return main;
        }

        // Puts the given poems in the app's list and shows a main page built from them, so many a page.
        public static PoetryStandard.Views.MainTabbedPage ShowPoems(List<Shair> poems, int perPage = 100)
        {
            var main = LaunchToPoems();
            CrossSettings.Current.AddOrUpdateValue("PoetryPerPage", perPage);
            SetPoems(poems);
            main.Navigation.PushAsync(new PoetryStandard.Views.MainTabbedPage());
            return WaitUntil(() => Shown as PoetryStandard.Views.MainTabbedPage, m => m != main);
        }

        // The app's list of poems, with the poets, choosers and tags that Constants keeps from it forgotten.
        public static void SetPoems(List<Shair> poems)
        {
            Constants.AllApprovedShairList = poems;
            foreach (var cache in new[] { "allpoets", "allwriters", "alltags" })
                typeof(Constants).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public static List<Shair> MakePoems(int count) => Enumerable.Range(0, count).Select(i => new Shair
        {
            ObjectID = "p" + i,
            PoetName = "شاعر " + i % 3,
            ChoiceOf = "قاری " + i % 4,
            TAG = "موضوع " + i % 5,
            Shairi = "مصرع " + i + "*دوسرا " + i,
            ShairiRoman = "misra " + i + "*dusra " + i,
            Likes = i * 7 % 11,
            MyID = i + 1
        }).ToList();

        // The page on screen: down the main page's CurrentPage chain to a page that holds no other.
        public static Page Leaf
        {
            get
            {
                Page page = Application.Current?.MainPage;
                while (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                return page;
            }
        }

        // The page on screen, or the tabbed page that holds it.
        public static Page Shown => Leaf?.Parent as TabbedPage ?? Leaf;

        public static T WaitFor<T>() where T : Page => WaitUntil(() => Shown as T ?? Leaf as T, p => p != null);

        public static T WaitUntil<T>(Func<T> read, Func<T, bool> done)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (true)
            {
                var value = read();
                if (done(value))
                    return value;
                Assert.True(DateTime.Now < until, "timed out; screen:\n" + Screen);
                Thread.Sleep(50);
            }
        }

        public static void WaitForScreen(string text) => WaitUntil(() => Screen, s => s.Contains(text));

        public static void Click(Button button) => ((IButtonController)button).SendClicked();

        public static void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);

        public static void Activate(Page page, string text) => ((IMenuItemController)page.ToolbarItems.Single(i => i.Text == text)).Activate();

        public static T Named<T>(Element page, string name) => page.FindByName<T>(name);

        public static View Row(ListView list, int index) => ((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[index]).View;

        public static List<T> Items<T>(ListView list) => list.ItemsSource?.Cast<T>().ToList() ?? new List<T>();
    }
}
