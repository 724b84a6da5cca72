/*
 * Lets a dispatcher change the notification status of the trip selected in dgUnSch, and open a
 * link-sending dialog for a single trip. Choosing a status item maps its index to a status string
 * and asks for confirmation. It then sets the wait cursor and starts an asynchronous report
 * service update. The completion handler reloads the page and restores the arrow cursor, so the
 * wait cursor stays until that handler runs or the catch block resets it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using CymeVel.ReportService;
using SchAlgoLib.Model;
using SVModel;
using CymeVel.Model;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.SVServiceReference2;
using CymeVel.PopupWindows;
using CymeVel.User_Controls;
using System.Runtime.Remoting.Messaging;
using Location = Microsoft.Maps.MapControl.WPF.Location;
using MapPolygon = Microsoft.Maps.MapControl.WPF.MapPolygon;
using MapPolyline = Microsoft.Maps.MapControl.WPF.MapPolyline;
using WinForms = System.Windows.Forms;

namespace CymeVel.Views
{
    public partial class Dispatch1 : Page
    {
        private void cboNotificationStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any failure, including no trip selected in dgUnSch, resets the cursor and shows
            // an error message.
            try
            {
                ComboBox cb = (ComboBox)sender;
                SchTrip tr = (SchTrip)dgUnSch.SelectedItem;
                string notificationStatus = String.Empty;
                // The status comes from the position of the chosen item, not from its text, so
                // reordering the combo box items changes what is sent; for example, choosing the
                // fourth item (index 3) sends "Same Day Confirmed".
                switch (cb.SelectedIndex)
                {
                    case 0:
                        notificationStatus = "Confirmed";
                        break;
                    case 1:
                        notificationStatus = "Cancel Requested";
                        break;
                    case 2:
                        notificationStatus = "Notified";
                        break;
                    case 3:
                        notificationStatus = "Same Day Confirmed";
                        break;
                    case 4:
                        notificationStatus = "Same Day Cancel Requested";
                        break;
                    case 5:
                        notificationStatus = "Same Day Notified";
                        break;
                    case 6:
                        notificationStatus = "Clear";
                        break;
                }

                // Asks only when the status really changes. For a trip with no status any chosen
                // item is a change, "Confirmed" included. An index outside 0–6 leaves an empty
                // string, which differs from any non-null status and would still be sent.
                if ((tr.NotificationStatus != null && !tr.NotificationStatus.Equals(notificationStatus))
                    || (tr.NotificationStatus == null && cb.SelectedIndex >= 0))
                {
                    if (MessageBox.Show("Are you sure you want to change the notification status from " + tr.NotificationStatus + " to " + notificationStatus + " for " + tr.CustomerName + "?",
                        "Confirm Changing Trip Notification Status", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        // Cancel returns without changing the trip, but the combo box keeps
                        // showing the newly chosen item.
                        return;
                    }

                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
                    // Removing the handler before adding it leaves one subscription even if the
                    // same client object is returned again, so one completion triggers one
                    // refresh.
                    report.UpdateTripNotificationStatusCompleted -= new EventHandler<UpdateTripNotificationStatusCompletedEventArgs>(report_UpdateTripNotificationStatusCompleted);
                    report.UpdateTripNotificationStatusCompleted += new EventHandler<UpdateTripNotificationStatusCompletedEventArgs>(report_UpdateTripNotificationStatusCompleted);
                    // Sends the trip's service date, customer id and GUID with the signed-in
                    // user's client id and email. The call returns at once, and the result arrives
                    // in report_UpdateTripNotificationStatusCompleted.
                    report.UpdateTripNotificationStatusAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tr.ServiceDate, tr.CustomerId, notificationStatus,
                        ((App)Application.Current).User.Email, tr.TripGUID);
                }
            }
            catch
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show("Unable to change the notification status", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs when the update finishes and reloads the trips through btnRefresh_Click with null
        /// event args, then restores the cursor set before the call.
        /// </summary>
        void report_UpdateTripNotificationStatusCompleted(object sender, UpdateTripNotificationStatusCompletedEventArgs e)
        {
            btnRefresh_Click(this, null);
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
        {
             try
             {

                // The trip is the data item bound to the clicked button, not the grid selection,
                // so the dialog opens for that button's own trip.
                SchTrip tr = (SchTrip)((Button)sender).DataContext;

                SendDALRORIXLink sendLink = new SendDALRORIXLink(tr.TripGUID, tr.CustomerId, tr.ServiceDate);
                // ShowDialog blocks until the dialog closes; an exception while creating or
                // showing it falls to the catch below.
                sendLink.ShowDialog();
            }
            catch
            {
                MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
