/*
 * Checks the two kinds of start: a first launch on a fresh data folder asks for a language and
 * lists the bundled poems, and a relaunch on the same folder skips the chooser.
 */
using System.Linq;
using PoetryStandard.PublicClasses;
using PoetryStandard.Views;
using Xunit;
using static PoetryStandard.Tests.AppHost;

namespace PoetryStandard.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstLaunchChoosesLanguageThenListsBundledPoems_SecondLaunchGoesStraightToThem()
        {
            Launch();
            var choose = WaitFor<ChooseLanguage>();
            Click(Named<Xamarin.Forms.Button>(choose, "UrduButton"));

            var main = WaitFor<MainTabbedPage>();
            // The bundled set holds 15 poems.
            var poems = WaitUntil(() => Items<Shair>(Named<Xamarin.Forms.ListView>(main.Children[0], "ShairiListView")), l => l.Count == 15);
            Assert.Equal("وہ دانائے سبل ختم الرسل مولائے کل جس نے", poems[0].LineOne);

            Launch(newDataFolder: false);
            WaitFor<MainTabbedPage>();
            // Launch clears the screen text, so these checks see only the second start.
            Assert.DoesNotContain("ChooseLanguage", Screen);
            Assert.Contains("Page: DownloadPage", Screen);
        }
    }
}
