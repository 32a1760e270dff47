/*
 * Contract for showing long or short toast messages, hiding them, and saving a StackLayout as an
 * image.
 */
namespace PoetryStandard.Interfaces
{
    public interface IToast
    {
        void ShowLongToast(string message);
        void ShowShortToast(string message);
        void HideToast();
        void ConvertImageAndSave(Xamarin.Forms.StackLayout s);
    }
}
