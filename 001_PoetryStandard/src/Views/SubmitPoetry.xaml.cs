/*
 * A Xamarin.Forms page where a user writes a two-line poem with poet and submitter names, previews
 * it in labels and sends it through the IShairiHandler dependency service. One constructor starts
 * a new entry; the other loads an existing poem by ID into the fields and keeps that ID in
 * ObjectID until a submit clears it. Focus handlers swap placeholder constants out of and back
 * into the fields, and the text-changed handlers collapse double spaces and mirror the text into
 * the preview. EditorTextChanged and Button_Clicked share IsValidText: mode 0 shows warnings in a
 * label, and mode 1 shows them as toasts.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoetryStandard.PublicClasses;
using PoetryStandard.Interfaces;


namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SubmitPoetry : ContentPage
	{
        //This is for edited Submitpoetry

        string ObjectID = "";

        public SubmitPoetry()
        {
            InitializeComponent();
            SubmitBtn.Text = "Submit";
            UserDefinedConst();
            ShairNameEntry.Text = Constants.ShairKaName;
            IntekhabNameEntry.Text = Constants.IntekhabName;
            TipsText.Text = Constants.TipsForFasterApproval;
        }

        /// <summary>
        /// Opens the page in update mode for the poem whose ObjectID equals IDOfShair.
        /// </summary>
        public SubmitPoetry(string IDOfShair)
        {
            InitializeComponent();
            UserDefinedConst();

            try
            {
                // The ID is searched in both approved and not-approved lists. If nothing matches,
                // [0] throws, the empty catch swallows it, and the page stays in new-entry mode
                // with ObjectID "" and the button text left as the XAML sets it.
                var Shairi = (from x in Constants.AllApprovedShairList.Concat(Constants.NotApproved) where x.ObjectID == IDOfShair select x).ToList()[0];
                ObjectID = Shairi.ObjectID;
                editBox.Text = Shairi.Shairi;
                ShairNameEntry.Text = Shairi.PoetName;
                IntekhabNameEntry.Text = Shairi.ChoiceOf;
                SubmitBtn.Text = "Update";
            }
            catch (Exception e)
            { 
            
            }  
        }

        private void UserDefinedConst()
        {
            Title = "شاعری بھیجیں";
            IntekhabNameEntry.Text = LocalStorage.UserName;
        }

        //When user focused on edit box
        public void EditBoxFocused(object sender, EventArgs e)
        {
            var control = (Editor)sender;
            if (control.Text == Constants.yahanLikein)
            { control.Text = ""; }
            // The preview grid appears on the first focus of the editor and is not hidden again
            // here.
            DisplayGrid.IsVisible = true;
        }

        //when user unfocused on edit box
        public void EditBoxUnFocused(object sender, EventArgs e)
        {
            var control = (Editor)sender;
            // Only text that is exactly "" or " " counts as empty, so the placeholder comes back
            // just in those cases.
            if (!IsValidSmallText(control.Text))
            {
                control.Text = Constants.yahanLikein;
            }
        }

        //When user focused shairName entry
        public void PoetNameEntryFocused(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            if (control.Text == Constants.ShairKaName)
            { control.Text = ""; }
        }

        //when user unfocused on poet entry
        public void PoetNameEntryUnFocused(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            if (!IsValidSmallText(control.Text))
            {
                control.Text = Constants.ShairKaName;
            }
        }

        //When user focused on Intekhab Entry
        public void IntekhabNameEntryFocused(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            if (control.Text == Constants.IntekhabName)
            { control.Text = ""; }
        }

        //when user unfocused on Intekhab Entry
        public void IntekhabNameEntryUnFocused(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            if (!IsValidSmallText(control.Text))
            {
                control.Text = Constants.IntekhabName;
            }
        }

        private bool IsValidSmallText(string text)
        {
            // Two or more spaces, and null, pass as valid text.
            if (text == "" || text == " ")
            {
                return false;
            }
            return true;
        }

        //When the submitter name changes
        public void NameOfSubmitterTextChanged(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            // Each Replace pass halves runs of spaces. Assigning Text changes it, so the handler
            // runs again until no double space is left.
            if (control.Text.Contains("  "))
            { control.Text = control.Text.Replace("  ", " "); }
            IntekhabNameDisplay.Text = "انتخاب - " +  control.Text;
        }
        public void NameOfPoetTextChanged(object sender, EventArgs e)
        {
            var control = (Entry)sender;
            if (control.Text.Contains("  "))
            { control.Text = control.Text.Replace("  ", " "); }
            PoetNameDisplay.Text = control.Text;
        }

        void EditorTextChanged(object sender, EventArgs e)
        {
            // Runs validation in label mode and ignores the result, so the preview still updates
            // while a warning is shown.
            WarningMessage.Text = "";
            IsValidText(0);
            try
            {
                var DiplayText = editBox.Text;
                // The raw text was already copied into DiplayText, so the preview uses the text as
                // it was before this replace.
                try { editBox.Text = editBox.Text.Replace("  ", " "); } catch (Exception x) { }
                if (DiplayText.Contains("\n"))
                {
                    // Index 1 always exists because the text contains a newline. With three or
                    // more lines, only the first two reach the preview.
                    var twolines = DiplayText.Split('\n');
                    var Firstline = twolines[0];
                    var Secondline = twolines[1];
                    try { Firstline = twolines[0]; } catch (Exception ex) { }
                    try { Secondline = twolines[1]; } catch (Exception ed) { }
                    try { LineOneDisplay.Text = Firstline; } catch (Exception ex) { }
                    try { LineTwoDisplay.Text = Secondline; } catch (Exception ed) { }
                    
                }
                else
                {
                    // LineTwoDisplay is not cleared here, so it keeps the last second line it
                    // showed.
                    LineOneDisplay.Text = editBox.Text;
                }
            }
            catch (Exception ex)
            { }   
        }

        //When user clicks on submit button
        void Button_Clicked(object sender, EventArgs e)
        {
            //Entering the admin keyword kept in the settings opens the admin section
            if (LocalStorage.AdminKeyword != "" && editBox.Text == LocalStorage.AdminKeyword)
            {
                // The admin flag is set and the admin list opens before any validation, and
                // nothing is submitted.
                LocalStorage.IsAdmin = true;
                Navigation.PushAsync(new AdminList());
                return;
            }

            if (!IsValidText(1))
            { return; }

            var IntekhabName = IntekhabNameEntry.Text;
            // A placeholder, empty or single-space name is sent as Constants.NaMaloom. The same
            // rule applies to the poet name below.
            if (IntekhabName == Constants.IntekhabName || IntekhabName == "" || IntekhabName == " ")
            { IntekhabName = Constants.NaMaloom; }

            var ShariName = ShairNameEntry.Text;
            if (ShariName == Constants.ShairKaName || ShariName == "" || ShariName == " ")
            { ShariName = Constants.NaMaloom; }

            // The payload is built from the preview labels, not from the editor. For "a\nb" the
            // server receives "a*b", with the editor placeholder removed from line one.
            var DiplayText = LineOneDisplay.Text;
            var DiplayText2 = LineTwoDisplay.Text;

            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                IsBusy = true;
                DependencyService.Get<IShairiHandler>().SubmitPoetry(ObjectID, IntekhabName,ShariName,DiplayText.Replace(Constants.yahanLikein, "") + "*" + DiplayText2);
                // Clearing the ID makes the next submit a new poem, even after an update.
                ObjectID = "";
                DependencyService.Get<IToast>().ShowShortToast(@"Poetry Submitted");
                
                editBox.Text = "";
                ShairNameEntry.Text = "";
                LineOneDisplay.Text = "";
                LineTwoDisplay.Text = "";
                PoetNameDisplay.Text = "";
                WarningMessage.Text = "";

                //Saving the user name in local storage,so that next name user does not start fresh
                LocalStorage.UserName = IntekhabName;
                // The entry shows the name that was sent, which may be NaMaloom, and this name is
                // also saved for later sessions.
                IntekhabNameEntry.Text = IntekhabName;
                IsBusy = false;
            }
            else
            {
                // Offline, nothing is cleared, so the user can retry with the same text.
                DependencyService.Get<IToast>().ShowShortToast(@"No Internet connection");
            }

        }

        //When user submits it checks the validity of text
        bool IsValidText(int ChangeOrSubmit)
        {
            // The checks run in order (empty, no newline, more than two lines), and the first
            // failure returns false. Mode 0 writes to WarningMessage, and any other value shows a
            // toast.
            var warningmessage = "";
            if (string.IsNullOrEmpty(editBox.Text))
            {
                warningmessage = "There is no text to Submit";
                if (ChangeOrSubmit == 0)
                { WarningMessage.Text = warningmessage;  return false; }
                else
                {
                    DependencyService.Get<IToast>().ShowShortToast(warningmessage);
                    return false;
                } 
            }
            if (!editBox.Text.Contains("\n"))
            {
                warningmessage = "Please Submit in two lines";
                if (ChangeOrSubmit == 0)
                { WarningMessage.Text = warningmessage; return false; }
                else
                {
                    DependencyService.Get<IToast>().ShowShortToast(warningmessage);
                    return false;
                } 
            }
            var twolines = editBox.Text.Split('\n');
            // A trailing newline counts as a line: "a\nb\n" splits into three parts and is
            // rejected.
            if (twolines.Count() > 2)
            {
                warningmessage = "Text Contains more than two lines";
                if (ChangeOrSubmit == 0)
                { WarningMessage.Text = warningmessage; return false; }
                else
                {
                    DependencyService.Get<IToast>().ShowShortToast(warningmessage);
                    return false;
                } 
            }

            return true;
        }
    }
}
