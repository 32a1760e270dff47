/*
 * Loads the list of poems into Constants.AllApprovedShairList, then swaps this page for
 * MainTabbedPage. On first appearance it reads an embedded JSON resource on a worker thread and
 * parses it. Two other routes fill the same list: one asks a remote REST endpoint for the same
 * JSON shape, and one reads the local database and filters out dummy entries for the selected
 * language. Each route ends with the same navigation swap.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoetryStandard.Interfaces;
using System.Net.Http;
using System.Threading.Tasks;
using PoetryStandard.Views;
using PoetryStandard.PublicClasses;
using System.Net.NetworkInformation;
using Plugin.Connectivity;
using PoetryStandard.PublicClasses.Models;
using Newtonsoft.Json;
using System.Reflection;
using System.IO;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadPage : ContentPage
    {
        /// <summary>
        /// Makes sure the load and the page swap start only once, even if the page appears again.
        /// </summary>
        bool FirstTime = true;
        public DownloadPage()
        {
            try
            {
                InitializeComponent();
                BackgroundColor = Constants.Flamingo;
                
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnAppearing()
        {
            if (FirstTime)
            {
                try
                {
                    // Cleared before loading starts, so a repeat appearance cannot start a second
                    // load; the returned task is not awaited, so this method returns before the
                    // data arrives.
                    FirstTime = false;
                    ReadDataFromJsonFile();
                }
                catch (Exception ex)
                {
                }
            }
            // Counts every appearance, not just the first.
            LocalStorage.ScreenChangeCount++;
        }

        private async Task ReadDataFromJsonFile()
        {
            await Task.Run(() =>
            {
                var assembly = typeof(DownloadPage).GetTypeInfo().Assembly;
                // The resource name is the default namespace, then the folder path, then the file
                // name, so it must match where Shair.json is embedded.
                Stream stream = assembly.GetManifestResourceStream("PoetryStandard.Views.Shair.json");

                string text = "";
                using (var reader = new System.IO.StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }

                // Only the results array of the root object is kept, and it replaces the whole
                // shared list.
                Constants.AllApprovedShairList = JsonConvert.DeserializeObject<ShairRootObject>(text).results;
            });

            // Putting the main page beneath this one and then popping leaves MainTabbedPage
            // visible with no back entry to this page.
            Navigation.InsertPageBefore(new MainTabbedPage(), this);
            Navigation.PopAsync();
        }

        //for real time data
        private async Task DowloadFromJsonAsync()
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("X-Parse-Application-Id", "YOUR_PARSE_APPLICATION_ID");
            client.DefaultRequestHeaders.Add("X-Parse-REST-API-Key", "YOUR_PARSE_REST_API_KEY");

            var uri = new Uri(string.Format("https://parseapi.back4app.com/classes/Shair", string.Empty));

            HttpResponseMessage response = await client.GetAsync(uri);
            // The body is parsed with the same ShairRootObject shape as the embedded file.
            Constants.AllApprovedShairList = JsonConvert.DeserializeObject<ShairRootObject>(response.Content.ReadAsStringAsync().Result).results;

            Navigation.InsertPageBefore(new MainTabbedPage(), this);
            Navigation.PopAsync();
        }

        private async void GetData()
        {
            List<Shair> AllShairs = new List<Shair>();
            await Task.Run(() =>
            {
                var stuff = App.Database.GetItemsAsync();
                // Blocking on Result inside Task.Run keeps the wait off the UI thread.
                AllShairs = stuff.Result;
            });
            // Zero or one stored item counts as no cache, so the code moves on to the online
            // branch.
            if (AllShairs.Count > 1)
            {
                // Dummy entries are matched in the field for the chosen language: Shairi for Urdu,
                // ShairiRoman otherwise.
                if (LocalStorage.SelectedLanguage == Constants.UrduLanguage)
                {
                    //delete not approved shairs
                    AllShairs.RemoveAll(x => x.Shairi == Constants.DummyShairiString);
                }
                else
                {
                    //delete not approved shairs
                    AllShairs.RemoveAll(x => x.ShairiRoman == Constants.DummyShairiString);
                }
                Constants.AllApprovedShairList = AllShairs;
            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    //update by going to internet
                    await Task.Run(() =>
                    {
                        // The list is not assigned here; navigation follows right after.
                        DependencyService.Get<IShairiHandler>().DownloadPoetry();
                    });

                }
                catch (Exception)
                {
                }
            }
            else
            {
                await DisplayAlert("Internet", "No Internet Connectivity. Try Again", "OK");
            }
            //navigate to main page
            try
            {
                // Reached from every branch, including after the offline alert.
                Navigation.InsertPageBefore(new MainTabbedPage(), this);
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
