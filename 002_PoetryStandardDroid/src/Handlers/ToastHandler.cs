/*
 * Shows Android toasts for shared code through the Xamarin.Forms dependency service. It keeps the
 * last toast and cancels it before making a new one, so a new message replaces the one on screen
 * instead of waiting behind it.
 */
using Android.Widget;
using PoetryStandard.Interfaces;
using Xamarin.Forms;
using PoetryStandard.PublicClasses;
using Android.Graphics;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(PoetryStandard.Droid.Handlers.ToastHandler))]
namespace PoetryStandard.Droid.Handlers
{
    public class ToastHandler : IToast
    {
        Toast toast;

        public void ShowLongToast(string message)
        {
            HideToast();
            toast = Toast.MakeText(MainActivity.instance, message, ToastLength.Long);
            toast.Show();
        }

        public void ShowShortToast(string message)
        {
            HideToast();
            toast = Toast.MakeText(MainActivity.instance, message, ToastLength.Short);
            toast.Show();
        }

        public void HideToast()
        {
            // The field stays null until the first toast is shown, so this check covers earlier
            // calls.
            if (toast != null)
            {
                toast.Cancel();
            }
        }

        public void ConvertImageAndSave(StackLayout s)
        {
        }

       
    }
}
