/*
 * A page whose event handlers each pass one fixed web address to Device.OpenUri, so the platform
 * opens it in the browser or a matching app outside this one.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SocialPage : ContentPage
    {

        public SocialPage()
        {
            // Builds the page's controls from the compiled XAML, so it has to run before the page
            // is shown.
            InitializeComponent();
        }

        void JoiinONFacebookGroup(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.social.example/groups/community-group/"));
        }

        void JoiinONFacebookPage(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.social.example/community-page"));
        }

        void JoiinONWhatsApp(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://chat.example/invite/GROUP_INVITE_CODE"));
        }
    }
}
