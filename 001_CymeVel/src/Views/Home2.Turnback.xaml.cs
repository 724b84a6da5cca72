/*
 * Runs the turnback panel that takes the place of the trip grid on the Home2 page. One of two
 * SetupTurnbackUI overloads puts either a Logisticare panel or a funding-source panel into
 * gridRerouteControl, reusing the child already there. It binds the panel to the trip picked for
 * edit and to the rider's other trip that day, loads it, and then attaches the outcome handlers.
 * Most outcome handlers hide the panel, show the grid again and record cancellations through
 * CancelTrip with a reason text, and the Logisticare path also locks the trip through
 * _localServiceBusTool. The remaining handlers open a trip web page, start grid editing and show a
 * link-sending dialog.
 */
using SVModel;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Home2.xaml
    /// </summary>
    public partial class Home2 : Page
    {
        /// <summary>
        /// Opens the Logisticare variant. Call it only after _curSelectedTripForEdit is set,
        /// because that field is read for the lock and for the OtherTrip query. Being async void,
        /// its caller cannot await the load, and an exception from InitAsync is not returned to the
        /// caller.
        /// </summary>
        async void SetupTurnbackUI()
        {

            // The grid and the panel take turns in the same space. The Back, cancel and reroute
            // handlers reverse these two lines.
            dgAllTrips.Visibility = Visibility.Hidden;
            gridRerouteControl.Visibility = Visibility.Visible;
            
            LogisticareTurnbackUserControl turnBackUC;

            // The panel is built once, on first use, and placed in row 1 of the host. Later calls
            // cast the existing first child, so the host is expected to already hold a panel of
            // this type.
            if (gridRerouteControl.Children.Count == 0)
            {
                turnBackUC = new LogisticareTurnbackUserControl
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                };
                turnBackUC.SetValue(Grid.RowProperty, 1);
                gridRerouteControl.Children.Add(turnBackUC);
            }
            else
            {
                turnBackUC = (LogisticareTurnbackUserControl)gridRerouteControl.Children[0];
            }
            
            // The DataContext is the SchTrip object itself, and the handlers later cast it back
            // from the panel.
            turnBackUC.DataContext = _curSelectedTripForEdit;
            // Locks the selected trip before the panel loads. Every exit path of the Logisticare panel
            // (back, cancel, reroute, failure) releases the lock by sending Guid.Empty.
            _localServiceBusTool.LockTrip(_curSelectedTripForEdit.TripGUID);
            // OtherTrip is the first trip in _allTrips with the same customer and service date but
            // a different GUID, or null if there is none. Example: a rider has trips A and B on
            // one day; selecting A gives B, and selecting B gives A. If there are three such
            // trips, only the first match in list order is kept.
            turnBackUC.OtherTrip = _allTrips.Where(x => x.CustomerId == _curSelectedTripForEdit.CustomerId
                && x.ServiceDate == _curSelectedTripForEdit.ServiceDate && x.TripGUID != _curSelectedTripForEdit.TripGUID).FirstOrDefault();

            // The wait cursor covers both loading steps. InitUI runs only after InitAsync
            // completes, and the cursor goes back to Arrow only if neither call throws.
            this.Cursor = Cursors.Wait;
            await turnBackUC.InitAsync();
            turnBackUC.InitUI();
            this.Cursor = Cursors.Arrow;

            // Handlers are attached after loading. The panel is reused, and each handler detaches
            // only itself when it fires, so all are removed before being added again; each event
            // is then raised once however the panel was left.
            turnBackUC.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;
            turnBackUC.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;
            turnBackUC.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;
            turnBackUC.OnCancelFailure -= TurnBackUC_OnCancelFailure;
            turnBackUC.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;
            turnBackUC.OnUnschedule -= TurnBackUC_OnUnschedule;
            turnBackUC.OnBack -= TurnBackUC_OnBack;
            turnBackUC.OnRerouteCancel += TurnBackUC_OnRerouteCancel;
            turnBackUC.OnRerouteSuccess += TurnBackUC_OnRerouteSuccess;
            turnBackUC.OnRerouteFailure += TurnBackUC_OnRerouteFailure;
            turnBackUC.OnCancelFailure += TurnBackUC_OnCancelFailure;
            turnBackUC.OnCancelSuccess += TurnBackUC_OnCancelSuccess;
            turnBackUC.OnUnschedule += TurnBackUC_OnUnschedule;
            turnBackUC.OnBack += TurnBackUC_OnBack;
        }

        /// <summary>
        /// Same flow for the panel that takes a funding source. This overload neither locks the
        /// trip nor subscribes the unschedule event.
        /// </summary>
        async void SetupTurnbackUI(FundingSource fundingSource)
        {

            dgAllTrips.Visibility = Visibility.Hidden;
            gridRerouteControl.Visibility = Visibility.Visible;
            
            TurnbackUserControl turnBackUC;

            if (gridRerouteControl.Children.Count == 0)
            {
                turnBackUC = new TurnbackUserControl
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                };
                turnBackUC.SetValue(Grid.RowProperty, 1);
                gridRerouteControl.Children.Add(turnBackUC);
            }
            else
            {
                turnBackUC = (TurnbackUserControl)gridRerouteControl.Children[0];
            }

            turnBackUC.DataContext = _curSelectedTripForEdit;
            turnBackUC.OtherTrip = _allTrips.Where(x => x.CustomerId == _curSelectedTripForEdit.CustomerId
                && x.ServiceDate == _curSelectedTripForEdit.ServiceDate && x.TripGUID != _curSelectedTripForEdit.TripGUID).FirstOrDefault();

            // The funding source is set before InitAsync and InitUI run.
            turnBackUC.FundingSource = fundingSource;
            this.Cursor = Cursors.Wait;
            await turnBackUC.InitAsync();
            turnBackUC.InitUI();
            this.Cursor = Cursors.Arrow;
            // The same remove-then-add pattern as the Logisticare overload, here over six events.
            turnBackUC.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;
            turnBackUC.OnCancelFailure -= TurnBackUC_OnCancelFailure;
            turnBackUC.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;
            turnBackUC.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;
            turnBackUC.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;
            turnBackUC.OnBack -= TurnBackUC_OnBack;
            turnBackUC.OnRerouteCancel += TurnBackUC_OnRerouteCancel;
            turnBackUC.OnCancelFailure += TurnBackUC_OnCancelFailure;
            turnBackUC.OnCancelSuccess += TurnBackUC_OnCancelSuccess;
            turnBackUC.OnRerouteFailure += TurnBackUC_OnRerouteFailure;
            turnBackUC.OnRerouteSuccess += TurnBackUC_OnRerouteSuccess;
            turnBackUC.OnBack += TurnBackUC_OnBack;
        }

        /// <summary>
        /// Only the Logisticare overload subscribes this handler, so the cast matches the sender.
        /// It sends the pickup event's run and service ids together with the trip GUID over the
        /// service bus, and it leaves the panel visible.
        /// </summary>
        private void TurnBackUC_OnUnschedule(object sender)
        {
            LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
            ucTurnback.OnUnschedule -= TurnBackUC_OnUnschedule;
            SchTrip trip = (SchTrip)ucTurnback.DataContext;
            _localServiceBusTool.SendUnschedule(trip.PickupEvent.RunId, trip.PickupEvent.ServiceId, trip.TripGUID);
        }

        /// <summary>
        /// Shared by both panel types and sends Guid.Empty for either one. It stays subscribed
        /// after it fires, and the setup methods' removal keeps it from being added twice.
        /// </summary>
        private void TurnBackUC_OnBack(object sender)
        {
            _localServiceBusTool.LockTrip(Guid.Empty);
            dgAllTrips.Visibility = Visibility.Visible;
            gridRerouteControl.Visibility = Visibility.Hidden;
        }

        private void TurnBackUC_OnCancelSuccess(object sender)
        {
            // The exact runtime type decides the branch. Only the Logisticare panel holds a lock to
            // release, and only it cancels the rider's other trip conditionally.
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                TurnbackUserControl ucTurnback = (TurnbackUserControl)sender;
                ucTurnback.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                // For the funding-source panel, only the bound trip is cancelled on success, with
                // the reason "LG Cancel".
                CancelTrip((SchTrip)ucTurnback.DataContext, "LG Cancel");
            }
            else
            {
                // The lock is released first, before the view swap and before any CancelTrip call.
                _localServiceBusTool.LockTrip(Guid.Empty);
                LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
                ucTurnback.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                CancelTrip((SchTrip)ucTurnback.DataContext, "LG Cancel");

                // The other same-day trip, if one was found at setup, is cancelled with the same
                // reason.
                if (ucTurnback.OtherTrip!=null)
                    CancelTrip(ucTurnback.OtherTrip, "LG Cancel");

            }
        }

        /// <summary>
        /// The two branches differ only in releasing the lock. The RerouteErrorMsg text is shown in
        /// a modal box, and CancelTrip runs only after the user closes that box.
        /// </summary>
        private void TurnBackUC_OnCancelFailure(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                TurnbackUserControl ucTurnback = (TurnbackUserControl)sender;
                ucTurnback.OnCancelFailure -= TurnBackUC_OnCancelFailure;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                MessageBox.Show(ucTurnback.RerouteErrorMsg); 
                // The trip is read from _curSelectedTripForEdit at this moment, not from the
                // panel's DataContext; the two match unless the field was reassigned since setup.
                // Only this trip is cancelled, never OtherTrip.
                CancelTrip(_curSelectedTripForEdit, "LG Cancel Failure");
            }
            else
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
                LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
                ucTurnback.OnCancelFailure -= TurnBackUC_OnCancelFailure;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                MessageBox.Show(ucTurnback.RerouteErrorMsg);
                CancelTrip(_curSelectedTripForEdit, "LG Cancel Failure");
            }
        }

        /// <summary>
        /// Same shape as the cancel-failure handler, but it records the reason "LG Reroute Failure"
        /// and leaves OtherTrip alone.
        /// </summary>
        private void TurnBackUC_OnRerouteFailure(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                TurnbackUserControl ucTurnback = (TurnbackUserControl)sender;
                ucTurnback.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                MessageBox.Show(ucTurnback.RerouteErrorMsg);
                CancelTrip(_curSelectedTripForEdit, "LG Reroute Failure");
            }
            else
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
                LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
                ucTurnback.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                MessageBox.Show(ucTurnback.RerouteErrorMsg);
                CancelTrip(_curSelectedTripForEdit, "LG Reroute Failure");

            }

        }

        /// <summary>
        /// On a successful reroute, both panel types cancel the bound trip and, when it is present,
        /// OtherTrip, all with the reason "LG Reroute".
        /// </summary>
        private void TurnBackUC_OnRerouteSuccess(object sender)
        {
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                TurnbackUserControl ucTurnback = (TurnbackUserControl)sender;
                
                ucTurnback.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                CancelTrip((SchTrip)ucTurnback.DataContext, "LG Reroute");
                if (ucTurnback.OtherTrip != null)
                    CancelTrip(ucTurnback.OtherTrip, "LG Reroute");
            }
            else
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
                LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
                
                ucTurnback.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                CancelTrip((SchTrip)ucTurnback.DataContext, "LG Reroute");
                //Cancel both the Multiple Trips as Rerouted

                if (ucTurnback.OtherTrip != null)
                    CancelTrip(ucTurnback.OtherTrip, "LG Reroute");

            }
        }

        private void TurnBackUC_OnRerouteCancel(object sender)
        {
            // For the funding-source panel, a reroute cancel is handled exactly like a reroute
            // success: both trips are cancelled with "LG Reroute".
            if (sender.GetType().Equals(typeof(TurnbackUserControl)))
            {
                TurnbackUserControl ucTurnback = (TurnbackUserControl)sender;
                ucTurnback.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;

                CancelTrip((SchTrip)ucTurnback.DataContext, "LG Reroute");
                if (ucTurnback.OtherTrip != null)
                    CancelTrip(ucTurnback.OtherTrip, "LG Reroute");
            }
            else
            {
                _localServiceBusTool.LockTrip(Guid.Empty);
                LogisticareTurnbackUserControl ucTurnback = (LogisticareTurnbackUserControl)sender;
                ucTurnback.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;
                dgAllTrips.Visibility = Visibility.Visible;
                gridRerouteControl.Visibility = Visibility.Hidden;
                
                // In the Logisticare panel, a reroute cancel records its own reason and touches only
                // the selected trip.
                CancelTrip(_curSelectedTripForEdit, "LG Reroute Cancel");
            }
        }

        private void BtnDriverInsights_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is expected to be the SchTrip of its grid row.
            SchTrip trip = (SchTrip)((Button)sender).DataContext;
            // The trip GUID, in its default string format, is appended to a fixed address, and the
            // result is handed to Process.Start to open.
            System.Diagnostics.Process.Start(@"https://www.driverinsights.example/#/driveranalytics/tripdetails?tripGuid=" + trip.TripGUID.ToString());
        }

        private void ScrollViewer_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the scroll area starts editing the grid's current cell through
            // BeginEdit.
            dgAllTrips.BeginEdit();
        }

        /// <summary>
        /// This method is used to send a Text message with Rides Driver Track Link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
        {
            // An exception from the cast, from building or showing the popup, or from the refresh
            // lands in the catch. The catch shows one fixed message and goes no further.
            try
            {
                var trip = (SchTrip)((Button)sender).DataContext;

                // The popup receives the trip's GUID, customer id and service date.
                PopupWindows.SendDALRORIXLink popup = new PopupWindows.SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate); 
                // ShowDialog blocks until the popup closes. Only after that is btnRefresh_Click
                // called directly, with this page as sender and null event args.
                popup.ShowDialog();
                btnRefresh_Click(this,null);

            }
            catch
            {
                MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }
    }
}
