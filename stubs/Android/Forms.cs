// Stand-in for Xamarin.Forms' Android platform (no renderer here): Forms.Init installs a small
// IPlatformServices; FormsAppCompatActivity shows the application's pages as Android's renderers
// would, sending Appearing/Disappearing when the page on screen changes and printing each page shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => null;
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => input.GetHashCode().ToString("x");
            public string GetMD5Hash(string input) => GetHash(input);
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri);
            public IIsolatedStorageFile GetUserStoreForApplication() => null;
            public void OpenUriAction(Uri uri) => Console.WriteLine("OpenUri: " + uri);
            public void QuitApplication() => Environment.Exit(0);
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Task.Delay(interval).ContinueWith(t => { if (callback()) StartTimer(interval, callback); });
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    case NamedSize.Caption: return 12;
                    default: return 14;
                }
            }
        }

        class AndroidDeviceInfo : DeviceInfo
        {
            readonly Android.Util.DisplayMetrics metrics;

            public AndroidDeviceInfo(Context context)
            {
                metrics = context.Resources.DisplayMetrics;
            }

            public override Size PixelScreenSize => new Size(metrics.WidthPixels, metrics.HeightPixels);
            public override Size ScaledScreenSize => new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
            public override double ScalingFactor => metrics.Density;
        }

        class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        static readonly object screen = new object();
        static readonly HashSet<BindableObject> watched = new HashSet<BindableObject>();

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            Watch(application, nameof(Application.MainPage), () => application.MainPage);
            Show(application.MainPage);
        }

        // A page whose CurrentPage (or an application whose MainPage) changes while on screen hides
        // the old page and shows the new one.
        static void Watch(BindableObject owner, string property, Func<Page> page)
        {
            lock (screen)
                if (!watched.Add(owner))
                    return;
            owner.PropertyChanging += (s, e) => { if (e.PropertyName == property && OnScreen(owner)) Hide(page()); };
            owner.PropertyChanged += (s, e) => { if (e.PropertyName == property && OnScreen(owner)) Show(page()); };
        }

        static bool OnScreen(BindableObject owner)
        {
            for (Element p = Application.Current?.MainPage; p != null; p = (p as IPageContainer<Page>)?.CurrentPage)
                if (p == owner)
                    return true;
            return owner == Application.Current;
        }

        static void Hide(Page page)
        {
            lock (screen)
                page?.SendDisappearing();
        }

        static void Show(Page page)
        {
            lock (screen)
            {
                for (var p = page; p != null; p = (p as IPageContainer<Page>)?.CurrentPage)
                {
                    if (p is IPageContainer<Page> container)
                        Watch(p, "CurrentPage", () => container.CurrentPage);
                    if (!(p is NavigationPage))
                        Console.WriteLine("Page: " + p.GetType().Name + (string.IsNullOrEmpty(p.Title) ? "" : " " + p.Title));
                }
                page?.SendAppearing();
            }
        }
    }

    public interface IVisualElementRenderer
    {
        global::Android.Views.View View { get; }
        VisualElementTracker Tracker { get; }
    }

    public class VisualElementTracker
    {
        public void UpdateLayout()
        {
        }
    }

    public static class Platform
    {
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context) => new PlainRenderer(context);

        class PlainRenderer : IVisualElementRenderer
        {
            public PlainRenderer(Context context)
            {
                View = new global::Android.Views.View(context);
            }

            public global::Android.Views.View View { get; }
            public VisualElementTracker Tracker { get; } = new VisualElementTracker();
        }
    }
}
