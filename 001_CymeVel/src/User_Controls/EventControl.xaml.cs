/*
 * Shows one scheduled trip as a selectable card whose DataContext is the SchTrip. Mouse hover and
 * the Selected property switch the background among the default, hover and selected brushes.
 * Clicking the card or its pickup and dropoff parts raises OnTripSelected with the trip. For
 * dry-run trips, the constructor starts an asynchronous request for the run's driver messages and
 * labels the cancellation type when the reply arrives. Two buttons open modal dialogs, one for the
 * trip's change history and one for sending a link.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using CymeVel.Model;
using CymeVel.PopupWindows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using CymeVel.SVServiceReference;

namespace CymeVel.User_Controls
{
    public partial class EventControl : UserControl
    {
        /// <summary>
        /// Handlers receive the trip (the control's DataContext) as the argument, not the control
        /// itself.
        /// </summary>
        public delegate void TripSelected(object sender);
        public event TripSelected OnTripSelected;

        private SolidColorBrush SelectedBrush = new SolidColorBrush(Color.FromArgb(150, 173, 216, 230));
        private SolidColorBrush DefaultBrush = new SolidColorBrush(Color.FromArgb(255,240,248,255));
        private SolidColorBrush HoverBrush = new SolidColorBrush(Color.FromArgb(255, 250, 235, 215));
        private bool _selected;
        /// <summary>
        /// Setting this repaints the background at once. The mouse-leave handlers read it to
        /// restore the right brush after hovering.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                borderMain.Background = _selected ? SelectedBrush : DefaultBrush;
            }
        }

        public EventControl(SchTrip theTrip)
        {
            this.InitializeComponent();
            this.DataContext = theTrip;
            borderMain.Background = DefaultBrush;

            // Only dry-run trips ask the service for messages; the reply comes later through the
            // completed event.
            if (theTrip.IsDryRun)
            {
                var msgProxy = ((App)Application.Current).GetSVServiceClient();
                msgProxy.GetDriverMessagesForRunAndEventCompleted += GetMsgProxy_GetDriverMessagesForRunAndEventCompleted;
                msgProxy.GetDriverMessagesForRunAndEventAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                   theTrip.PickupEvent.RunId, theTrip.PickupEvent.ServiceId);
            }
        }

        private void GetMsgProxy_GetDriverMessagesForRunAndEventCompleted(object sender, GetDriverMessagesForRunAndEventCompletedEventArgs e)
        {
            try
            {
                // Only the first returned message is checked: text containing CancelAtDoor shows
                // "Cancel At Door", and anything else shows "Cancel No Show". Any exception, such
                // as from an empty result, is swallowed and leaves the label as it was.
                tbCancelMsg.Text = e.Result[0].MessageText.Contains("CancelAtDoor") ? "Cancel At Door" : "Cancel No Show";
            }
            catch { }
        }
        private void pickupSelected_Click(object sender, RoutedEventArgs e)
        {
            if (OnTripSelected != null)
            {
                OnTripSelected(this.DataContext);
            }
        }
        private void dropoffSelected_Click(object sender, RoutedEventArgs e)
        {
            if (OnTripSelected != null)
            {
                OnTripSelected(this.DataContext);
            }
        }

        private void borderDropoff_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            // The hover colour is skipped while the card is selected, so the selection stays
            // visible.
            if (!Selected)
                borderMain.Background = HoverBrush;
        }

        private void borderDropoff_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!Selected)
                borderMain.Background = DefaultBrush;
            else
                borderMain.Background = SelectedBrush;
        }

        private void borderDropoff_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (OnTripSelected != null)
            {
                OnTripSelected(this.DataContext);
            }
        }

        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (!Selected)
                borderMain.Background = HoverBrush;
        }

        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!Selected)
                borderMain.Background = DefaultBrush;
            else
                borderMain.Background = SelectedBrush;
        }

        private void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (OnTripSelected != null)
            {
                OnTripSelected(this.DataContext);
            }
        }

        private void BtnTripHistory_Click(object sender, RoutedEventArgs e)
        {
            // The button inherits the control's DataContext, so this is the trip bound in the
            // constructor.
            var trip = (SchTrip)((Button)sender).DataContext;

            string headerText = trip.TripCustomer.NameSummary + "\r\n" +
                                trip.PickupEvent.EventLocation.AddressSummary + " to \r\n" +
                                trip.DropoffEvent.EventLocation.AddressSummary;

            // The dialog is given this trip's GUID and the SchTrip table, which together select
            // the changes it shows.
            ChangesChildWindow CCW = new ChangesChildWindow
            {
                HeaderText = headerText,
                Trip = trip,
                TripGUID = trip.TripGUID,
                Table = ETableName.SchTrip,
            };
            CCW.ShowDialog();
        }

        private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
        {
            // Any failure while building or showing the dialog, including the casts, ends in an
            // error message instead of an exception.
            try
            {
                var trip = (SchTrip)((Button)sender).DataContext;
                var win = new SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate);
                win.ShowDialog();
            }
            catch
            {
                MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
    }
}
