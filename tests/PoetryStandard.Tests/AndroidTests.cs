using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Messaging;
using PoetryStandard.Android.Handlers;
using PoetryStandard.Droid.Services;
using PoetryStandard.Interfaces;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xunit;
using static PoetryStandard.Tests.AppHost;

namespace PoetryStandard.Tests
{
    public class AndroidTests
    {
        static object Fields(Shair s) => new { s.ObjectID, s.PoetName, s.PoetNameRoman, s.Shairi, s.ShairiRoman, s.ChoiceOf, s.Likes, s.MyID, s.TAG, s.TAGRoman };

        static RemoteMessage Message(params string[] pairs)
        {
            var bundle = new global::Android.OS.Bundle();
            for (var i = 0; i < pairs.Length; i += 2)
                bundle.PutString(pairs[i], pairs[i + 1]);
            return new RemoteMessage(bundle);
        }

        [Fact]
        public void Files_SavedTextAndPoemListComeBack()
        {
            LaunchToPoems();
            var files = DependencyService.Get<ISaveAndLoad>();
            Assert.False(files.FileExists("note.txt"));
            files.SaveTextAsync("note.txt", "سلام").Wait();
            Assert.True(files.FileExists("note.txt"));
            Assert.Equal("سلام", files.LoadTextAsync("note.txt").Result);
            using (var reader = files.GetStreamReader("note.txt"))
                Assert.Equal("سلام", reader.ReadToEnd());

            var poems = Constants.AllApprovedShairList;
            files.WriteFile();
            Constants.AllApprovedShairList = new List<Shair>();
            files.ReadFile();
            Assert.Equal(poems.Select(Fields), Constants.AllApprovedShairList.Select(Fields));
        }

        [Fact]
        public void Csv_WrittenPoemsReadBack_DeletedFileReadsEmpty()
        {
            LaunchToPoems();
            var handler = DependencyService.Get<IShairiHandler>();
            Assert.Empty(handler.ReadCSV());

            handler.WriteCSV();
            Assert.Equal(Constants.AllApprovedShairList.Select(Fields).OrderBy(f => f.ToString()),
                handler.ReadCSV().Select(Fields).OrderBy(f => f.ToString()));

            handler.DeleteFile();
            Assert.Empty(handler.ReadCSV());
        }

        [Fact]
        public void PushNotification_TitleAndBodyFromTheMessageItsDataOrTheDefaults()
        {
            Launch();
            var service = new MyFirebaseMessagingService();
            service.OnMessageReceived(Message("gcm.notification.title", "نیا", "gcm.notification.body", "غزل"));
            Assert.Contains("Notification: نیا | غزل\n", Screen);

            service.OnMessageReceived(Message("gcm.notification.title", "نیا", "gcm.notification.body", "غزل", "origin", "اصل", "alert", "خبر"));
            Assert.Contains("Notification: اصل | خبر\n", Screen);

            service.OnMessageReceived(Message());
            Assert.Contains("Notification: اردو شاعری | اردو شاعری میں مزید اشعار کا اضافہ کر دیا گیا ہے۔\n", Screen);
        }

        [Fact]
        public void TokenRefresh_KeepsTheNewToken()
        {
            Launch();
            Constants.DeviceToken = "";
            new MyFirebaseIIDService().OnTokenRefresh();
            Assert.False(string.IsNullOrEmpty(Constants.DeviceToken));
        }

        [Fact]
        public void StartUp_SubscribesToNewsWithANewInstanceId()
        {
            Launch();
            WaitForScreen("Subscribed: news\n");
            var screen = Screen;
            Assert.InRange(screen.IndexOf("Instance id deleted\n"), 0, screen.IndexOf("Subscribed: news\n"));
        }

        [Fact]
        public void Analytics_LogsTheEventNameAndTheCrashTagAndMessage()
        {
            Launch();
            var analytics = DependencyService.Get<IFirebaseAnalytics>();
            analytics.LogEvent("Share");
            Assert.Contains("Analytics: ButtonClicked ButtonName=Share\n", Screen);

            analytics.ReportCrash("ShairiList", new InvalidOperationException("boom"));
            Assert.Contains("Crash: Error/ShairiList: Error Found\n", Screen);
            Assert.Contains("Crash: boom\n", Screen);
        }

        [Fact]
        public void NativeView_LaidOutAtTheSizeGiven()
        {
            Launch();
            var label = new Label { Text = "شاعری" };
            var native = FormsToNativeDroid.ConvertFormsToNative(label, new Rectangle(0, 0, 300, 120));
            Assert.Equal(300, native.LayoutParameters.Width);
            Assert.Equal(120, native.LayoutParameters.Height);
            Assert.Equal(300, native.Width);
            Assert.Equal(120, native.Height);
            Assert.Equal(new Rectangle(0, 0, 300, 120), label.Bounds);
        }
    }
}
