/*
 * Builds the app's main tabbed screen. It sets the bar colours, adds five child pages in a fixed
 * order, and gives them icons by index on iOS and Android. It then fills the toolbar, whose items
 * each push another page onto the navigation stack. The tab indexes used for the icons depend on
 * the order of the Add calls, so reordering the tabs means updating both places.
 */
using System;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabbedPage
    {
        public MainTabbedPage()
        {
            InitializeComponent();
            BarBackgroundColor = Constants.Flamingo;
            BarTextColor = Color.White;
            // ShairiList is added twice, first with no argument and then with 0, so the first two
            // tabs are separate instances of the same page type.
            Children.Add(new ShairiList());
            Children.Add(new ShairiList(0));
            Children.Add(new SelectionList());
            Children.Add(new PoetList());
            Children.Add(new TagList());
            // Any exception while setting icons is swallowed, so the page still gets its toolbar;
            // on other platforms the tabs simply have no icons.
            try
            {
                if (Device.RuntimePlatform == Device.iOS ||
                    Device.RuntimePlatform == Device.Android)
                {
                    // Indexes 0 to 4 follow the Add order above: ShairiList(), ShairiList(0),
                    // SelectionList, PoetList, TagList.
                    Children[0].Icon = "all.png";
                    Children[1].Icon = "heartemptywhite.png";
                    Children[2].Icon = "user.png";
                    Children[3].Icon = "poet.png";
                    Children[4].Icon = "topic.png";
                }
            }
            catch (Exception)
            {
            }

            AddToolBarsItems();
        }

        // ReSharper disable once UnusedParameter.Local
        private void Settings_Clicked(object sender, EventArgs e)
        {
            // PushAsync is not awaited, so the handler returns before the navigation finishes.
            Navigation.PushAsync(new ChooseLanguage());
        }

        // ReSharper disable once UnusedParameter.Local
        private void SettingsToolbar_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Settings());
        }

        /// <summary>
        /// Items with ToolbarItemOrder.Secondary go to the overflow menu, while Submit and Admin
        /// keep the default order. The Admin item is decided once, when the page is built, so a
        /// later change to LocalStorage.IsAdmin has no effect on an existing page.
        /// </summary>
        private void AddToolBarsItems()
        {
            var switchLanguage = new ToolbarItem
            {
                Text = "Switch Language",
                Order = ToolbarItemOrder.Secondary
            };
            switchLanguage.Clicked += Settings_Clicked;
            ToolbarItems.Add(switchLanguage);

            var joinUs = new ToolbarItem
            {
                Text = "Join Us",
                Order = ToolbarItemOrder.Secondary
            };
            joinUs.Clicked += GoSocialClicked;
            ToolbarItems.Add(joinUs);

            var settingsToolbar = new ToolbarItem
            {
                Priority = 0,
                Order = ToolbarItemOrder.Secondary,
                Text = "Settings"
            };
            settingsToolbar.Clicked += SettingsToolbar_Clicked;
            ToolbarItems.Add(settingsToolbar);

            var submit = new ToolbarItem
            {
                Text = "Submit"
            };
            submit.Clicked += Submit_Clicked;
            ToolbarItems.Add(submit);

            if (LocalStorage.IsAdmin)
            {
                var Admin = new ToolbarItem
                {
                    Text = "Admin"
                };
                Admin.Clicked += Admin_Clicked;
                ToolbarItems.Add(Admin);
            }

            // The title is set last, after all toolbar items have been added.
            Title = "انتخاب";
        }

        private void GoSocialClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SocialPage());
        }

        private void Admin_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AdminList());
        }

        private void Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                var datas = App.Database.GetItemsAsync().Result;
            }
            catch (Exception)
            {
            }
        }

        private void Submit_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SubmitPoetry());
        }
    }
}
