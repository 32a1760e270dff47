// Stand-in for Android's home screen: it starts the app's MainLauncher activity, SplashActivity, as
// Android does, and keeps the app up until its standard input closes.
using System;
using Android.App;
using Android.Content;
using PoetryStandard.Droid;

namespace Launcher
{
    static class Program
    {
        static void Main()
        {
            Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));
            Console.In.ReadToEnd();
        }
    }
}
