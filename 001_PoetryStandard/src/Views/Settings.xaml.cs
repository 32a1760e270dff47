/*
 * Shows the stored language choice and opens the language picker page when it is tapped.
 */
using System;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage
    {
        public Settings()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Set on every appearance, not in the constructor, so a language changed on the pushed
            // ChooseLanguage page shows after navigating back.
            CurrentLanguage.Text = LocalStorage.SelectedLanguage;
        }
        void CurrentLanguage_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new ChooseLanguage());
        }
        void FontSizeSlider_ValueChanged(Object sender, ValueChangedEventArgs e)
        {

        }
    }
}
