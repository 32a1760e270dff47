/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
namespace PoetryStandard.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormsPage : ContentPage
    {
        public FormsPage()
        {
            // Builds the controls declared in the XAML, so it must run first.
            InitializeComponent();
        }
    }
}
