/*
 * Shows one scheduled trip, held in DataContext, as a selectable card. A click or left mouse-up on
 * the layout root or the dropoff border raises OnTripSelected with the trip. The Selected property
 * and the mouse enter/leave handlers choose among the default, hover and selected backgrounds. For
 * dry-run trips, the constructor starts an async service call for driver messages and shows a
 * cancel reason when it completes. Two buttons open popups: one for the trip's change history and
 * one for sending a link for the trip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.PopupWindows;


namespace CymeVel.User_Controls
{
    /// <summary>
    /// Event can be pickup or dropoff
    /// </summary>
    public partial class EventControl : UserControl
    {
        /// <summary>
        /// Subscribers receive the trip (the control's DataContext) as sender, not the control.
        /// </summary>
        public delegate void TripSelected(object sender);
        public event TripSelected OnTripSelected;

        bool _selected = false;
        public bool Selected 
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                // Changes the background at once; the hover handlers read Selected so they never
                // overwrite the selected color.
                borderMain.Background = _selected == true ? SelectedBrush : DefaultBrush;
            }
        }

    /// <summary>
    /// Partly transparent, with alpha 150 of 255, so what lies beneath shows through when the card
    /// is selected.
    /// </summary>
    SolidColorBrush SelectedBrush = new SolidColorBrush(Color.FromArgb(150, 173, 216, 230)); //Light Blue
        SolidColorBrush DefaultBrush = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));//AliceBlue
        SolidColorBrush HoverBrush = new SolidColorBrush(Color.FromArgb(255, 250, 235, 215));// AntiqueWhite


        public EventControl(SchTrip theTrip)
        {
            InitializeComponent();
            this.DataContext = theTrip;
            this.borderMain.Background = DefaultBrush;

            // Only dry-run trips look up messages, keyed by the user's client id and the pickup
            // event's run and service ids.
            if (theTrip.IsDryRun)
            {
                // get driver message for this trip
                Service1Client msgProxy = App.Current.GetSVServiceClient();
                msgProxy.GetDriverMessagesForRunAndEventCompleted += new EventHandler<GetDriverMessagesForRunAndEventCompletedEventArgs>(GetMsgProxy_GetDriverMessagesForRunAndEventCompleted);

                msgProxy.GetDriverMessagesForRunAndEventAsync(App.Current.WCFToken,
                    App.Current.User.SVClientId, theTrip.PickupEvent.RunId, theTrip.PickupEvent.ServiceId);
            }
        }

        void GetMsgProxy_GetDriverMessagesForRunAndEventCompleted(object sender, GetDriverMessagesForRunAndEventCompletedEventArgs e)
        {
            try
            {
                // Reads only the first message: text containing "CancelAtDoor" shows "Cancel At
                // Door", and anything else shows "Cancel No Show". Any exception, such as a failed
                // call or an empty result, is swallowed and the text is left as it was.
                this.tbCancelMsg.Text =  e.Result[0].MessageText.Contains("CancelAtDoor") ? "Cancel At Door" : "Cancel No Show";
            }
            catch
            {
            }
           
        }

        private void pickupSelected_Click(object sender, RoutedEventArgs e)
        {
            if (OnTripSelected != null)
                OnTripSelected(this.DataContext);
        }

        private void dropoffSelected_Click(object sender, RoutedEventArgs e)
        {
            if (OnTripSelected != null)
                OnTripSelected(this.DataContext);
        }

        void borderDropoff_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            // The hover color applies only to unselected cards, so a selected card keeps its
            // selection color.
            if(!Selected)
                borderMain.Background = HoverBrush;
        }

        void borderDropoff_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Leaving restores whichever color matches the current selection state.
            if (!Selected)
                borderMain.Background = DefaultBrush;
            else
                borderMain.Background = SelectedBrush;

        }

        void borderDropoff_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (OnTripSelected != null)
                OnTripSelected(this.DataContext);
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
                OnTripSelected(this.DataContext);
        }

        private void BtnTripHistory_Click(object sender, RoutedEventArgs e)
        {
            // Casts the button's DataContext to SchTrip. The header stacks the customer name
            // summary, then the pickup and dropoff address summaries, split by line breaks.
            var trip = (SchTrip)((Button)sender).DataContext;
            var win = new CymeVel.PopupWindows.ChangesChildWindow();
            win.HeaderText = trip.TripCustomer.NameSummary + "\r\n" + trip.PickupEvent.EventLocation.AddressSummary + " to \r\n" + trip.DropoffEvent.EventLocation.AddressSummary;
            win.Trip = trip;
            win.TripGUID = trip.TripGUID;
            // The change log is looked up by the trip GUID in the trip table.
            win.Table = SVModel.ChangeLog.ETableName.Trip;
            win.ShowDialog();
        }

        private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast and the dialog are inside the try, so a bad DataContext or a dialog
                // failure shows the error box instead of escaping the handler.
                var trip = (SchTrip)((Button)sender).DataContext;
                var win = new CymeVel.PopupWindows.SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate);
                win.ShowDialog();
            }
            catch
            {
                MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
