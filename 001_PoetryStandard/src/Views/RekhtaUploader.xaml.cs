/*
 * Reads a text resource embedded in the assembly and hands its trimmed contents to a
 * platform-specific service for upload when the page's upload event fires.
 */
using System;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RekhtaUploader : ContentPage
    {
        public RekhtaUploader()
        {
            try
            {
                InitializeComponent();
            }
            catch(Exception)
            {

            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        public void UploadData(object sender, EventArgs e)
        {
            var assembly = typeof(RekhtaUploader).GetTypeInfo().Assembly;
            // The name must match the embedded resource's manifest name exactly; if it doesn't,
            // the stream is null and the StreamReader constructor throws.
            Stream stream = assembly.GetManifestResourceStream("PoetryStandard.Views.poetry.txt");
            string text = "";
            using (var reader = new System.IO.StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            // DependencyService resolves the platform's registered IShairiHandler implementation.
            DependencyService.Get<Interfaces.IShairiHandler>().UploadDataToServer(text.Trim()
                );
        }

    }
}
