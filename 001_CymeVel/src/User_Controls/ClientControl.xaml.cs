/*
 * Shows and edits the client company profile kept in the App's shared ClientData object. The
 * constructor copies ClientData fields into text boxes and then makes them read-only if the user's
 * exclusion list marks "Profile" as uneditable. Saving writes the text boxes back into that same
 * ClientData instance and sends it to the service asynchronously. The completion handler reports
 * the outcome and restores the cursor. The hyperlink opens its address outside the application.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using System.Diagnostics;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ClientControl.xaml
    /// </summary>
    public partial class ClientControl
    {
        /// <summary>
        /// Names from the user's ExcludeLinks entries that begin with "*", with the star removed;
        /// set once in the constructor and read by ApplyPermissions.
        /// </summary>
        private string[] _unEditableLinks;

        public ClientControl()
        {
            InitializeComponent();

            // The link target and its visible text come from this one string, so they always
            // match.
            string uri = "https://www.transit-portal.example/#/admin/billing";

            this.hlUrlLink.NavigateUri = new Uri(uri, UriKind.Absolute);
            this.urlLink.Text = uri;

            // Example: "*Profile,Reports,*Billing" gives ["Profile", "Billing"]; entries without a
            // leading star are dropped, and an empty list string yields an empty array.
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks
                .Split(',')
                .Where(e => e.StartsWith("*"))
                .Select(a => a.Substring(1)).ToArray();

            textBoxLogUrl.Text = ((App)Application.Current).ClientData.LogoFileUrl;
            textWebsiteUrl.Text = ((App)Application.Current).ClientData.WebsiteURL;
            textBoxAddress.Text = ((App)Application.Current).ClientData.MailingAddress.Address;
            textBoxCity.Text = ((App)Application.Current).ClientData.MailingAddress.City;
            textBoxState.Text = ((App)Application.Current).ClientData.MailingAddress.State;
            textBoxClientComName.Text = ((App)Application.Current).ClientData.CompanyName;
            textBoxZip.Text = ((App)Application.Current).ClientData.MailingAddress.Zip;
            textBoxPhone.Text = ((App)Application.Current).ClientData.Phone;
            textBoxCompanyEmail.Text = ((App)Application.Current).ClientData.Email;
            textBoxAdminEmail.Text = ((App)Application.Current).ClientData.AdminEmail;

            // Must run after _unEditableLinks is filled, because ApplyPermissions reads it.
            ApplyPermissions();

        }

        private void ApplyPermissions()
        {
            // The match ignores case, so "*profile" locks the fields too; only the text boxes
            // become read-only, and the save handler is left as it is.
            if (_unEditableLinks.Any(a => string.Equals(a, "Profile", StringComparison.InvariantCultureIgnoreCase)))
            {
                this.textBoxClientComName.IsReadOnly = true;
                this.textBoxLogUrl.IsReadOnly = true;
                this.textWebsiteUrl.IsReadOnly = true;
                this.textBoxAddress.IsReadOnly = true;
                this.textBoxCity.IsReadOnly = true;
                this.textBoxState.IsReadOnly = true;
                this.textBoxZip.IsReadOnly = true;
                this.textBoxPhone.IsReadOnly = true;
                this.textBoxCompanyEmail.IsReadOnly = true;
                this.textBoxAdminEmail.IsReadOnly = true;
            }
        }

        private void btnSaveValues_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays until client_UpdateSVClientCompleted puts the arrow back.
            this.Cursor = Cursors.Wait;
            Service1Client client = ((App) Application.Current).GetSVServiceClient();

            ((App) Application.Current).ClientData.LogoFileUrl = textBoxLogUrl.Text;
            ((App) Application.Current).ClientData.WebsiteURL = textWebsiteUrl.Text;
            ((App) Application.Current).ClientData.MailingAddress.Address = textBoxAddress.Text;
            ((App) Application.Current).ClientData.MailingAddress.City = textBoxCity.Text;
            ((App) Application.Current).ClientData.MailingAddress.State = textBoxState.Text;
            ((App) Application.Current).ClientData.CompanyName = textBoxClientComName.Text;
            ((App)Application.Current).ClientData.MailingAddress.Zip = textBoxZip.Text;
            ((App)Application.Current).ClientData.Phone = textBoxPhone.Text;
            ((App)Application.Current).ClientData.Email = textBoxCompanyEmail.Text.Trim();
            ((App)Application.Current).ClientData.AdminEmail = textBoxAdminEmail.Text.Trim();

            // The completion handler is subscribed on the client returned by GetSVServiceClient,
            // before the call starts.
            client.UpdateSVClientCompleted += client_UpdateSVClientCompleted;
            client.UpdateSVClientAsync(((App) Application.Current).WCFToken,
                ((App)Application.Current).ClientData);

        }

        /// <summary>
        /// Runs for success and failure alike; e.Error decides which message
        /// appears.
        /// </summary>
        void client_UpdateSVClientCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show("Updating Client Data failed: " + e.Error.Message);
            else
                MessageBox.Show("Updated Client Data Completed");
            // MessageBox.Show is modal, so the arrow cursor returns only after the user closes the
            // message.
            this.Cursor = Cursors.Arrow;
        }


        private void btnWillCall_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hand cursor while the pointer is over the button; MouseLeave restores the arrow.
            this.Cursor = Cursors.Hand;
        }

        private void btnWillCall_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Hands the absolute URI to the operating system to open.
            var item = new ProcessStartInfo(e.Uri.AbsoluteUri);
            Process.Start(item);
            // Marking the event handled stops the hyperlink's own navigation from also running.
            e.Handled = true;
        }


    }
}
