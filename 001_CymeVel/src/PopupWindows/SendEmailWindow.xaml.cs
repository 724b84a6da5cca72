/*
 * Sends the From, To, Subject and Body fields as one email through the app's service client,
 * asynchronously. Send stays disabled and the cursor busy until the completion handler runs; that
 * handler either shows the error and leaves the window open for another try, or confirms and
 * closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Sends one email through the service from the Data tab, from the user's address by default.
    /// </summary>
    public partial class SendEmailWindow : Window
    {
        public SendEmailWindow()
        {
            InitializeComponent();
            textBoxFrom.Text = ((App)Application.Current).User.Email;
        }

        private void SendButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty To is refused; From, Subject and Body are sent as typed, even when
            // blank.
            if (string.IsNullOrEmpty(textBoxTo.Text))
            {
                MessageBox.Show("A To address is required.");
                return;
            }

            var client = ((App)Application.Current).GetSVServiceClient();
            client.SendEmailCompleted += client_SendEmailCompleted;
            client.SendEmailAsync(((App)Application.Current).WCFToken, textBoxFrom.Text, textBoxTo.Text, textBoxSubject.Text, textBoxBody.Text);
            // Send stays disabled until the completion handler re-enables it, so a second click
            // cannot start another send.
            buttonSend.IsEnabled = false;
            Cursor = Cursors.Wait;
        }

        private void client_SendEmailCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            buttonSend.IsEnabled = true;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Send Email");
                return;
            }
            MessageBox.Show("Email sent!");
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
