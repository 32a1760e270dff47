/*
 * Shows poetry entries to an administrator, switching the list view between the not-approved and
 * approved collections held in Constants. The not-approved list is fetched through IShairiHandler
 * before it is bound, while the approved list is bound from memory. Row buttons identify their
 * entry by the text of a Label and pass it to approve, delete or edit actions.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoetryStandard.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AdminList : ContentPage
	{
		public AdminList()
		{
			InitializeComponent();
		        
                var notApprovedItem = new ToolbarItem { Text = "Not Approved" };
                notApprovedItem.Clicked += Refresh_Clicked;
                this.ToolbarItems.Add(notApprovedItem);
                var approvedItem = new ToolbarItem { Text = "Approved" };
                approvedItem.Clicked += Approved_Clicked;
                this.ToolbarItems.Add(approvedItem);
           
                // Only fetches when a connection is reported; otherwise the list starts empty.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    DownloadAndGetData();
                }
                else
                {
                    DependencyService.Get<Interfaces.IToast>().ShowShortToast("No Internet");
                }

        }

        private void Approved_Clicked(object sender, EventArgs e)
        {

            // Ascending by MyID then reversed puts the highest MyID first; the explicit type
            // argument picks LINQ's Reverse, which returns a sequence, not List's in-place void
            // Reverse.
            ShairiListView.ItemsSource = PoetryStandard.PublicClasses.Constants.AllApprovedShairList.OrderBy(x => x.MyID).ToList().Reverse<Shair>();

        }

        private void Refresh_Clicked(object sender, EventArgs e)
        {
            DownloadAndGetData();
        }
        private void DownloadAndGetData()
        {
            DependencyService.Get<Interfaces.IShairiHandler>().DownloadPoetryNotApproved();
            // Binds NotApproved newest-first as it stands after the download call.
            ShairiListView.ItemsSource = PoetryStandard.PublicClasses.Constants.NotApproved.Reverse<Shair>().ToList();
            if(PoetryStandard.PublicClasses.Constants.NotApproved.Count < 1)
            {
                DependencyService.Get<Interfaces.IToast>().ShowShortToast("No Data Found");
            }
        }

        private void ApproveClicked(object sender, EventArgs e)
        {
            // Assumes the button's parent is a StackLayout whose first child is a Label; otherwise
            // the cast throws or label is null.
            Label label = ((StackLayout)((Button)sender).Parent).Children[0] as Label;

            DependencyService.Get<Interfaces.IShairiHandler>().ApproveIt(label.Text);
            DependencyService.Get<Interfaces.IToast>().ShowShortToast("Approved");
        }

        private void DeleteClicked(object sender, EventArgs e)
        {
            Label label = ((StackLayout)((Button)sender).Parent).Children[0] as Label;

            DependencyService.Get<Interfaces.IShairiHandler>().DeleteIt(label.Text);

        }
        private void EditClciked(object sender,EventArgs e)
        {
            Label label = ((StackLayout)((Button)sender).Parent).Children[0] as Label;
            // Opens the submit page with the same label text used by approve and delete.
            Navigation.PushAsync(new Views.SubmitPoetry(label.Text));
        }
	}
}
