/*
 * Lets the user pick Urdu or Roman script. Each button stores the choice in
 * LocalStorage.SelectedLanguage, then swaps this page for a DownloadPage in the navigation stack,
 * so going back skips the chooser. Cancel pops the page without storing anything.
 */
using PoetryStandard.PublicClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseLanguage : ContentPage
    {
        public ChooseLanguage()
        {
            InitializeComponent();

            // Both branches name the same font file, so the platform check changes nothing.
            UrduButton.FontFamily = Device.RuntimePlatform == Device.Android ? "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq" : "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq";

            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            // This later call overrides the false set just above, so the back button ends up
            // enabled.
            NavigationPage.SetHasBackButton(this, true);

        }

        private void UrduClicked(object sender, EventArgs e)
        {
            LocalStorage.SelectedLanguage = Constants.UrduLanguage;
            GOTODownloadPage();
        }

        private void RomanClicked(object sender, EventArgs e)
        {
            LocalStorage.SelectedLanguage = Constants.RomanLanguage;
            GOTODownloadPage();
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void GOTODownloadPage()
        {
            Navigation.InsertPageBefore(new DownloadPage(), this);
            await Navigation.PopAsync();
        }
    }
}
