/*
 * Builds a test page in code that holds a button pushing ImageShairCard and a NativeButton.
 */
using System;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1
    {
        public Page1()
        {
            InitializeComponent();
            var oleChk = new NativeButton {Text = "Click Me"};
            var StkLayout = new StackLayout();
            var Chk = new Button() {Text = "Check Page"};
            Chk.Clicked += Chk_Clicked;
            StkLayout.Children.Add(Chk);
            StkLayout.Children.Add(oleChk);
            // This Content assignment replaces any layout that InitializeComponent loaded from
            // XAML.
            Content = StkLayout;
        }

        private void Chk_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ImageShairCard());
        }
    }
}
