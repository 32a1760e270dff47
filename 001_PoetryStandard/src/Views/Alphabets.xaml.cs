/*
 * Code-behind for a XAML-compiled page that only loads its markup, with no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Alphabets : ContentPage
    {
        public Alphabets()
        {
            InitializeComponent();
        }
    }
}
