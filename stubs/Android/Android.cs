// Stand-in for Mono.Android and AndroidX AppCompat (no Android device or SDK here): just the members
// the app calls. An activity's lifecycle is driven by StartActivity, as Android's does; toasts and
// notifications print on standard output, the stand-in device's screen.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Intent Intent { get; private set; }
        public Window Window { get; } = new Window();

        internal void Launch(Intent intent)
        {
            Intent = intent;
            OnCreate(null);
            OnStart();
            OnResume();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }
    }

    public class Service : Context
    {
    }

    public class Notification
    {
        internal string Title, Text;

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Notification Build() => notification;
        }
    }

    public class NotificationManager
    {
        public static NotificationManager FromContext(Context context) => new NotificationManager();

        public void Notify(int id, Notification notification)
        {
            Console.WriteLine("Notification: " + notification.Title + " | " + notification.Text);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824
    }

    public class PendingIntent
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}

namespace Android.Content
{
    public class Context
    {
        public Resources Resources { get; } = new Resources();

        // The app's own folders exist on a device; here they are made under HOME when an activity starts.
        public virtual void StartActivity(Intent intent)
        {
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            ((Activity)Activator.CreateInstance(intent.Component)).Launch(intent);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864
    }

    public class Intent
    {
        internal Type Component;

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Bundle Extras { get; }

        public Intent AddFlags(ActivityFlags flags) => this;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 2160, Density = 3 };
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b)
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public ICollection<string> KeySet() => values.Keys;
    }

    public class PersistableBundle : Bundle
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public enum LogPriority
    {
        Error = 6
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => 0;
    }

    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        DrawsSystemBarBackgrounds = -2147483648
    }

    public class Window
    {
        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }

    public class View
    {
        public View(Context context)
        {
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
        }
    }

    public class ViewGroup
    {
        public class LayoutParams
        {
            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Console.WriteLine("Toast: " + text);

        public void Cancel()
        {
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
    }
}
