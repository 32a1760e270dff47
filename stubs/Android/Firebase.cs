// Stand-in for Firebase's Xamarin bindings (app, messaging, instance id, analytics, crash): no Google
// services here. What would reach Firebase is printed on standard output instead.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Firebase
{
    public class FirebaseOptions
    {
        public class Builder
        {
            public Builder SetApplicationId(string id) => this;
            public Builder SetApiKey(string key) => this;
            public Builder SetGcmSenderId(string id) => this;
            public FirebaseOptions Build() => new FirebaseOptions();
        }
    }

    public class FirebaseApp
    {
        public static FirebaseApp InitializeApp(Context context, FirebaseOptions options) => new FirebaseApp();
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public void SubscribeToTopic(string topic) => Console.WriteLine("Subscribed: " + topic);
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    // As Firebase delivers it: the notification's fields under "gcm.notification.*", data beside them.
    public class RemoteMessage
    {
        readonly Bundle bundle;

        public RemoteMessage(Bundle bundle)
        {
            this.bundle = bundle;
        }

        public IDictionary<string, string> Data => bundle.KeySet().Where(k => !k.StartsWith("gcm.")).ToDictionary(k => k, k => bundle.GetString(k));

        public Notification GetNotification() => bundle.GetString("gcm.notification.title") == null && bundle.GetString("gcm.notification.body") == null
            ? null
            : new Notification { Title = bundle.GetString("gcm.notification.title"), Body = bundle.GetString("gcm.notification.body") };

        public class Notification
        {
            public string Title { get; internal set; }
            public string Body { get; internal set; }
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        string token;

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string GetToken(string authorizedEntity, string scope) => token ?? (token = Guid.NewGuid().ToString("N"));

        public void DeleteInstanceId()
        {
            token = null;
            Console.WriteLine("Instance id deleted");
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void LogEvent(string name, Bundle parameters)
        {
            Console.WriteLine("Analytics: " + name + string.Concat(parameters.KeySet().Select(k => " " + k + "=" + parameters.GetString(k))));
        }

        public void SetUserProperty(string name, string value) => Console.WriteLine("Analytics: " + name + "=" + value);
    }
}

namespace Firebase.Crash
{
    public static class FirebaseCrash
    {
        public static void Logcat(LogPriority priority, string tag, string message) => Console.WriteLine("Crash: " + priority + "/" + tag + ": " + message);

        public static void Log(string message) => Console.WriteLine("Crash: " + message);
    }
}
