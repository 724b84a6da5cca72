/*
 * Copies a client's change log for a date range into table storage through the service. The copy
 * button checks that both dates are picked and in order. If the change-log option is chosen, it
 * then sends the app's WCFToken, the user's SVClientId and both dates as short date strings; any
 * other choice is rejected. A wait cursor stays up until the completion handler restores the arrow
 * and shows either the error or the service's message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.SVServiceReference;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class TableStorageCopyChildWindow1 : Window
    {
        public TableStorageCopyChildWindow1()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MinValue;
            try
            {
                // SelectedDate.Value throws when a picker has no date, and the catch turns that
                // into the message below.
                startDate = datePickerFromDate.SelectedDate.Value;
                endDate = datePickerToDate.SelectedDate.Value;
            }
            catch{
                MessageBox.Show("Dates not valid");
                return;
            }
            // Equal dates pass, so a single day can be copied.
            if (startDate > endDate)
            {
                MessageBox.Show("From date after to date");
                return;
            }
            if (radioChangeLog.IsChecked.Value)
            {
                Service1Client copyProxy = ((App)Application.Current).GetSVServiceClient();
                copyProxy.CopyChangeLogToTableStorageCompleted += new EventHandler<CopyChangeLogToTableStorageCompletedEventArgs>(copyProxy_CopyChangeLogToTableStorageCompleted);
                copyProxy.CopyChangeLogToTableStorageAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, startDate.ToShortDateString(), endDate.ToShortDateString());
            }
            else
            {
                MessageBox.Show("NOT SUPPORTED!");
                return;
            }
            // This is set only after the request is sent, because both rejection paths return
            // before this line.
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        void copyProxy_CopyChangeLogToTableStorageCompleted(object sender, CopyChangeLogToTableStorageCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            MessageBox.Show(e.errorMsg);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
