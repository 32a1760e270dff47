/*
 * Implements the shared analytics contract on Android and registers itself with the Xamarin.Forms
 * dependency service, so shared code can log events, set user properties and report errors through
 * Firebase. The Firebase Analytics instance is fetched once, from MainActivity.instance, when the
 * handler is built.
 */
using PoetryStandard.Interfaces;
using Xamarin.Forms;
using System;
using Android.OS;

[assembly: Xamarin.Forms.Dependency(typeof(PoetryStandard.Droid.Handlers.FirebaseAnalyticsHandler))]
namespace PoetryStandard.Droid.Handlers
{
    public class FirebaseAnalyticsHandler : IFirebaseAnalytics
    {
        Firebase.Analytics.FirebaseAnalytics instance;
        public FirebaseAnalyticsHandler()
        {
            instance = Firebase.Analytics.FirebaseAnalytics.GetInstance(MainActivity.instance);
        }

        public void LogEvent(string eventname)
        {
            Bundle bundle = new Bundle();
            bundle.PutString("ButtonName", eventname);
            // Every call logs the same event name, so events differ only by the ButtonName value.
            instance.LogEvent("ButtonClicked",bundle);
        }

        public void SetUserProperty(string PropertyName, string value)
        {

            instance.SetUserProperty(PropertyName,value);
        }

        public void ReportCrash(string Tag, Exception ex)
        {
            // Logcat gets a fixed message under the tag; only the exception's message is logged
            // separately.
            Firebase.Crash.FirebaseCrash.Logcat(global::Android.Util.LogPriority.Error, Tag, "Error Found");
            Firebase.Crash.FirebaseCrash.Log(ex.Message);
        }
    }
}
