/*
 * Drives the app's submit, admin, like, upload and download screens and checks each result on the
 * Parse server by querying the "Shair" class directly. Helpers open screens through AppHost and
 * poll the server until an expected row appears. Submitted text gets a random suffix so that rows
 * left on the same server by earlier runs don't match. Counts taken before an action are compared
 * after it, so these tests rely on AppHost turning off parallel test runs. The upload-failure test
 * swaps the server address and restores it in a finally block so that later tests reach the same
 * server as before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Parse;
using Plugin.Settings;
using PoetryStandard.Interfaces;
using PoetryStandard.PublicClasses;
using PoetryStandard.Views;
using Xamarin.Forms;
using Xunit;
using static PoetryStandard.Tests.AppHost;

namespace PoetryStandard.Tests
{
    // Against the local Parse Server that the README's test command brings up.
    public class BackEndTests
    {
        static IShairiHandler Handler => DependencyService.Get<IShairiHandler>();

        /// <summary>
        /// Blocks on the query. Limit(1000) caps each result, so a key matching more rows than that
        /// would be counted short.
        /// </summary>
        static List<ParseObject> Find(string key, object value)
        {
            var handler = Handler;
            return ParseObject.GetQuery("Shair").WhereEqualTo(key, value).Limit(1000).FindAsync().Result.ToList();
        }

        /// <summary>
        /// Polls through WaitUntil. A row that never appears, or never passes done, fails the test
        /// after the 20-second wait instead of returning null.
        /// </summary>
        static ParseObject WaitForPoem(string key, object value, Func<ParseObject, bool> done = null) =>
            WaitUntil(() => Find(key, value).FirstOrDefault(), p => p != null && (done == null || done(p)));

        /// <summary>
        /// Sums both approval states to give the total number of rows the server holds. Tests use
        /// it to show that a preview or an edit saved nothing new.
        /// </summary>
        static int Count() => Find("IsApproved", true).Count + Find("IsApproved", false).Count;

        /// <summary>
        /// Eight hex characters of a fresh GUID make the text unique per run, e.g. "پہلا 3f2a9c1e",
        /// so an exact-match query finds only this test's row.
        /// </summary>
        static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        static SubmitPoetry OpenSubmit()
        {
            Activate(LaunchToPoems(), "Submit");
            return WaitFor<SubmitPoetry>();
        }

        /// <summary>
        /// The first launch gets a fresh data folder. Both flags are set between the two launches,
        /// so the second start, on the same folder, reads them and shows the Admin toolbar item.
        /// </summary>
        static AdminList OpenAdminList()
        {
            Launch();
            LocalStorage.SelectedLanguage = "Urdu";
            LocalStorage.IsAdmin = true;
            Launch(false);
            Activate(WaitFor<MainTabbedPage>(), "Admin");
            return WaitFor<AdminList>();
        }

        /// <summary>
        /// Each admin row is a Grid whose sixth child holds the action buttons. The row is found by
        /// its ObjectID in the bound items, so the test doesn't depend on list order. If the id is
        /// absent, FindIndex gives -1 and Row throws.
        /// </summary>
        static Button AdminButton(AdminList admin, string objectId, string text)
        {
            var list = Named<ListView>(admin, "ShairiListView");
            var row = Items<Shair>(list).FindIndex(s => s.ObjectID == objectId);
            var buttons = (StackLayout)((Grid)Row(list, row)).Children[5];
            return buttons.Children.OfType<Button>().Single(b => b.Text == text);
        }

        /// <summary>
        /// The two lines are joined with '*', the form the server stores. The call waits until the
        /// row can be read so that callers can use its ObjectId.
        /// </summary>
        static ParseObject SubmitUnapproved()
        {
            var shairi = Unique("پہلا") + "*دوسرا";
            Handler.SubmitPoetry("", "قاری", "شاعر", shairi);
            return WaitForPoem("Shairi", shairi);
        }

        [Fact]
        public void Submit_PreviewsWarnsAndSendsTwoLinesUnapproved()
        {
            var page = OpenSubmit();
            var editor = Named<Editor>(page, "editBox");
            var submit = Named<Button>(page, "SubmitBtn");
            // Counted before any click, so the later check shows that the preview wrote nothing.
            var before = Count();

            // An empty editor, then one line, then three lines each get their own toast and save
            // nothing. Only exactly two lines go on to be sent.
            Click(submit);
            Assert.Contains("Toast: There is no text to Submit", Screen);
            editor.Text = "ایک سطر";
            Assert.Equal("Please Submit in two lines", Named<Label>(page, "WarningMessage").Text);
            Click(submit);
            Assert.Contains("Toast: Please Submit in two lines", Screen);
            editor.Text = "ایک\nدو\nتین";
            Click(submit);
            Assert.Contains("Toast: Text Contains more than two lines", Screen);

            var first = Unique("پہلا");
            editor.Text = first + "\nدوسرا";
            Named<Entry>(page, "ShairNameEntry").Text = "غالب";
            Named<Entry>(page, "IntekhabNameEntry").Text = "قاری";
            // Typing alone fills the preview labels, with the chooser's name shown after a prefix.
            Assert.Equal(first, Named<Label>(page, "LineOneDisplay").Text);
            Assert.Equal("دوسرا", Named<Label>(page, "LineTwoDisplay").Text);
            Assert.Equal("غالب", Named<Label>(page, "PoetNameDisplay").Text);
            Assert.Equal("انتخاب - قاری", Named<Label>(page, "IntekhabNameDisplay").Text);
            Assert.Equal(before, Count());

            Click(submit);
            // The editor's newline is stored as '*', so the query looks for that form.
            var saved = WaitForPoem("Shairi", first + "*دوسرا");
            Assert.Equal("غالب", saved["PoetName"]);
            Assert.Equal("قاری", saved["ChoiceOf"]);
            Assert.Equal(false, saved["IsApproved"]);
            Assert.Equal(0L, saved["Likes"]);
            // MyID is the server's row total before sending plus one, e.g. 41 rows give MyID 42.
            Assert.Equal((long)before + 1, saved["MyID"]);
            // The chooser's name stays in its entry after sending.
            Assert.Equal("قاری", Named<Entry>(page, "IntekhabNameEntry").Text);
        }

        [Fact]
        public void Admin_KeywordSetInTheSettingsOpensAdminListAndAddsTheAdminItemFromTheNextLaunch()
        {
            var page = OpenSubmit();
            var editor = Named<Editor>(page, "editBox");
            var submit = Named<Button>(page, "SubmitBtn");
            // With an empty editor the click only toasts and must not grant admin.
            Click(submit);
            Assert.False(LocalStorage.IsAdmin);
            // The keyword "alphabeta" opens AdminList without any setting being changed.
            editor.Text = "alphabeta";
            Click(submit);
            WaitFor<AdminList>();

            LocalStorage.IsAdmin = false;
            // A keyword stored in the settings also works. The first AdminList is still on the
            // stack, so success shows as a second one there.
            CrossSettings.Current.AddOrUpdateValue("AdminKeyword", "kalam");
            Click(submit);
            Assert.False(LocalStorage.IsAdmin);
            editor.Text = "kalam";
            Click(submit);
            WaitUntil(() => page.Navigation.NavigationStack.OfType<AdminList>().Count(), n => n == 2);

            // Same data folder, so the admin flag set by the keyword survives and the Admin item
            // appears.
            Launch(newDataFolder: false);
            Assert.Contains(WaitFor<MainTabbedPage>().ToolbarItems, i => i.Text == "Admin");
        }

        [Fact]
        public void AdminList_SaysNoDataFoundWhenNothingAwaitsApproval()
        {
            LaunchToPoems();
            // Removes every unapproved row from the server so that the admin list has nothing to
            // show.
            foreach (var poem in Find("IsApproved", false))
                poem.DeleteAsync().Wait();
            OpenAdminList();
            Assert.Contains("Toast: No Data Found", Screen);
        }

        [Fact]
        public void AdminList_ApprovesDeletesAndListsTheApproved()
        {
            LaunchToPoems();
            var toApprove = SubmitUnapproved();
            var toDelete = SubmitUnapproved();
            // Counted before approving, because approval gives the poem a MyID equal to this count
            // plus one.
            var approved = Find("IsApproved", true).Count;
            var admin = OpenAdminList();

            Click(AdminButton(admin, toApprove.ObjectId, "Approve"));
            var done = WaitForPoem("objectId", toApprove.ObjectId, p => (bool)p["IsApproved"]);
            Assert.Equal((long)approved + 1, done["MyID"]);

            Click(AdminButton(admin, toDelete.ObjectId, "Delete"));
            // Deletion is shown by the object vanishing from the server.
            WaitUntil(() => Find("objectId", toDelete.ObjectId), l => l.Count == 0);

            // "Approved" switches the list to the approved poems. They must match the app's list
            // in size and run from the highest MyID down.
            Activate(admin, "Approved");
            var ids = Items<Shair>(Named<ListView>(admin, "ShairiListView")).Select(s => s.MyID).ToList();
            Assert.Equal(Constants.AllApprovedShairList.Count, ids.Count);
            Assert.Equal(ids.OrderByDescending(i => i), ids);
        }

        [Fact]
        public void AdminList_EditUpdatesTheSameObject()
        {
            LaunchToPoems();
            var poem = SubmitUnapproved();
            var admin = OpenAdminList();
            // Edit opens the submit page in update mode, filled with the stored '*' text and the
            // chooser's name.
            Click(AdminButton(admin, poem.ObjectId, "Edit"));
            var page = WaitFor<SubmitPoetry>();
            var editor = Named<Editor>(page, "editBox");
            Assert.Equal(poem["Shairi"], editor.Text);
            Assert.Equal("Update", Named<Button>(page, "SubmitBtn").Text);

            Assert.Equal("قاری", Named<Entry>(page, "IntekhabNameEntry").Text);
            var before = Count();

            // Updating rewrites the same object: the total stays the same while that ObjectId's
            // text changes.
            var first = Unique("نیا");
            editor.Text = first + "\nمصرع";
            Click(Named<Button>(page, "SubmitBtn"));
            WaitForPoem("objectId", poem.ObjectId, p => (string)p["Shairi"] == first + "*مصرع" && (string)p["ChoiceOf"] == "قاری");
            Assert.Equal(before, Count());

            // A second send from the same page creates another object, and the edited one keeps
            // its updated text.
            var next = Unique("اگلا");
            editor.Text = next + "\nمصرع";
            Click(Named<Button>(page, "SubmitBtn"));
            Assert.NotEqual(poem.ObjectId, WaitForPoem("Shairi", next + "*مصرع").ObjectId);
            Assert.Equal(first + "*مصرع", Find("objectId", poem.ObjectId)[0]["Shairi"]);
        }

        [Fact]
        public void Like_AddsOneHereAndOnTheServer_ASecondLikeIsRefused()
        {
            var main = LaunchToPoems();
            var list = Named<ListView>(main.Children[0], "ShairiListView");
            // The server's count is read here because the local Likes may differ from it.
            var poem = Items<Shair>(list)[2];
            var likes = (long)Find("objectId", poem.ObjectID)[0]["Likes"];
            // Row 2's like button is reached through the row's fifth child Grid, then that Grid's
            // fifth child stack, then the stack's second child.
            var button = (Button)((StackLayout)((Grid)((Grid)Row(list, 2)).Children[4]).Children[4]).Children[1];

            Click(button);
            // The button shows the local count plus one at once, while the server's count is
            // waited on to grow by one.
            Assert.Equal((poem.Likes + 1).ToString(), button.Text);
            WaitForPoem("objectId", poem.ObjectID, p => (long)p["Likes"] == likes + 1);

            // A second like is refused with a toast and leaves the shown count as it was.
            Click(button);
            Assert.Contains("Toast: Already Liked", Screen);
            Assert.Equal((poem.Likes + 1).ToString(), button.Text);
        }

        [Fact]
        public void Like_OfAPoemTheServerLacks_ChangesNothing()
        {
            LaunchToPoems();
            var before = Count();
            Handler.LikeIt("NoSuchPoem");
            // There is no row to wait for, so a fixed half second gives the call time to act
            // before the counts are compared.
            Thread.Sleep(500);
            Assert.Equal(before, Count());
            Assert.Empty(Find("objectId", "NoSuchPoem"));
        }

        [Fact]
        public void Upload_StoresEachEntryOfPoetryTxtApproved()
        {
            var main = LaunchToPoems();
            var lines = new[]
            {
                "ہزاروں خواہشیں ایسی کہ ہر خواہش پہ دم نکلے*بہت نکلے مرے ارمان لیکن پھر بھی کم نکلے",
                "پتا پتا بوٹا بوٹا حال ہمارا جانے ہے*جانے نہ جانے گل ہی نہ جانے باغ تو سارا جانے ہے",
                "ستاروں سے آگے جہاں اور بھی ہیں*ابھی عشق کے امتحاں اور بھی ہیں"
            };
            // Existing matches for each line are recorded first, so the wait below needs exactly
            // one new row per line even if earlier runs uploaded the same lines.
            var before = lines.Select(l => Find("Shairi", l).Select(p => p.ObjectId).ToList()).ToList();
            main.Navigation.PushAsync(new RekhtaUploader());
            // The uploader's first button starts the upload.
            Click((Button)((StackLayout)WaitFor<RekhtaUploader>().Content).Children[0]);

            // Each WaitUntil runs to completion inside its loop pass, so the lambda reads that
            // pass's i.
            for (var i = 0; i < lines.Length; i++)
                WaitUntil(() => Find("Shairi", lines[i]), l => l.Count == before[i].Count + 1);
            // The new row is the one whose ObjectId wasn't there before.
            var ghalib = Find("Shairi", lines[0]).Single(p => !before[0].Contains(p.ObjectId));
            Assert.Equal(true, ghalib["IsApproved"]);
            Assert.Equal("Hazaron khwahishen aisi ke har khwahish pe dam nikle*Bahut nikle mere arman lekin phir bhi kam nikle", ghalib["ShairiRoman"]);
            Assert.Equal("مرزا غالب", ghalib["PoetName"]);
            Assert.Equal("Mirza Ghalib", ghalib["PoetNameRoman"]);
            Assert.Equal("خواہش", ghalib["TAG"]);
            Assert.Equal("Khwahish", ghalib["TAGRoman"]);
            Assert.Equal("", ghalib["ChoiceOfRoman"]);
        }

        [Fact]
        public void Upload_ThatTheServerNeverGets_IsToasted()
        {
            var main = LaunchToPoems();
            // Saves the current address so that the finally block can put it back.
            var server = Environment.GetEnvironmentVariable("PARSE_SERVER_URL");
            try
            {
                Environment.SetEnvironmentVariable("PARSE_SERVER_URL", "http://127.0.0.1:9/parse");
                // A new handler is built after setting the variable, and again after restoring it,
                // so the handler in use follows the variable.
                new PoetryStandard.Droid.ShairiHandler();
                main.Navigation.PushAsync(new RekhtaUploader());
                Click((Button)((StackLayout)WaitFor<RekhtaUploader>().Content).Children[0]);
                // The connection error reaches the user as a toast carrying its message.
                WaitForScreen("Toast: Connection refused");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PARSE_SERVER_URL", server);
                new PoetryStandard.Droid.ShairiHandler();
            }
        }

        [Fact]
        public void Download_MakesTheServersApprovedPoemsTheListAndSavesThem()
        {
            LaunchToPoems();
            // The list is checked right after the call returns. The local database is polled,
            // because its saves may finish later.
            Handler.DownloadPoetry();
            var approved = Find("IsApproved", true).Select(p => p.ObjectId).OrderBy(i => i).ToList();
            Assert.Equal(approved, Constants.AllApprovedShairList.Select(s => s.ObjectID).OrderBy(i => i));
            Assert.All(Constants.AllApprovedShairList, s => Assert.True(s.ISApproved));
            Assert.Empty(Constants.NotApproved);
            WaitUntil(() => App.Database.GetItemsAsync().Result.Select(s => s.ObjectID).ToList(), saved => approved.All(saved.Contains));

            // An item saved under a new MyID can be read back by that id, so the database still
            // takes writes after the download.
            App.Database.SaveItemAsync(new Shair { ObjectID = "NewLocal", MyID = 9999 }).Wait();
            Assert.Equal("NewLocal", App.Database.GetItemAsync(9999).Result?.ObjectID);
        }
    }
}
