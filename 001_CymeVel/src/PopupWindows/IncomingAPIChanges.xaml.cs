/*
 * Shows the trips in a chosen date range that have incoming broker API change records, and lets
 * the user filter them, acknowledge the changes one at a time or all at once, open a trip's
 * history and cancel a trip. On load and on each refresh two service calls run side by side, one
 * for the trips and one for the change records. Each completion sets its own flag, and whichever
 * arrives second calls ShowApiTrips, which keeps only trips with change records and passes them to
 * FilterTripsInDataGrid. The check box, combo box and date picker handlers keep the filter flags,
 * the funding source and the dates in fields. Acknowledgements reload the whole view when they
 * succeed, and cancels report their result on the local service bus.
 */
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.SVServiceReference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SVModel;
using SVModel.API;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for IncomingAPIChanges.xaml
    /// </summary>
    public partial class IncomingAPIChanges : Window
    {
        /// <summary>
        /// The range sent to both load calls. The date picker handlers set it, but it is read only
        /// when trips are loaded or refreshed, so changing a date shows nothing new until the next
        /// refresh.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        /// <summary>
        /// Filter flags read by FilterTripsInDataGrid. Each flag that is set narrows the list
        /// further, so set flags combine as AND.
        /// </summary>
        private bool scheduledTrips = false;
        private bool unconfirmedTrips = false;
        private bool newTrips = false;

        /// <summary>
        /// Calendar limits for both date pickers, fixed when the window is built: seven days back
        /// to thirty days ahead.
        /// </summary>
        private DateTime minDate = DateTime.Now.AddDays(-7);
        private DateTime maxDate = DateTime.Now.AddDays(30);

        /// <summary>
        /// While true, the check box and combo box handlers return at once. It starts true so that
        /// selection events raised while the XAML and the combo box are built are ignored. The
        /// Loaded handler sets it to false, and chkAllTrips_Checked raises it again briefly.
        /// </summary>
        private bool loadingControl = true;

        /// <summary>
        /// When true, the other three filter check boxes are cleared and disabled. It does not turn
        /// off the funding source filter.
        /// </summary>
        private bool allTrips = true;

        private bool tripEventComplete = false;        // These variables are used to link the triptrip and apitrips events together in one list
        private bool apiEventComplete = false;

        /// <summary>
        /// Null means no funding source filter. It is looked up by the name chosen in the combo
        /// box.
        /// </summary>
        private FundingSource fundingSource = null;

        /// <summary>
        /// Wraps the application's service bus tool. It receives trip events and sends unschedule
        /// and cancel notices.
        /// </summary>
        private LocalServiceBusTool localServiceBusTool;

        /// <summary>
        /// The first list holds the raw trips from the trip call. ShowApiTrips builds the second
        /// list from it, keeping the trips that have change records, and the grid is fed from a
        /// filtered copy of that second list.
        /// </summary>
        private List<NSchTrip> allTripsForDateRange = new List<NSchTrip>();
        private List<NSchTrip> allApiTripsForDateRange = new List<NSchTrip>();

        /// <summary>
        /// Change records from the API call. One trip may appear in several records.
        /// </summary>
        private List<IncomingApiTripChanges> apiChangesForDateRange = new List<IncomingApiTripChanges>();

        /// <summary>
        /// Both are keyed by trip GUID and rebuilt each time the change list arrives. The
        /// dictionary keeps the change text of the first record for each trip. The set holds every
        /// trip with at least one record that carries an accepted date, and the acknowledge buttons
        /// check it before calling the service.
        /// </summary>
        private Dictionary<Guid, string> dictChangesDescription = new Dictionary<Guid, string>();
        private HashSet<Guid> hsAcknowledgedChanges = new HashSet<Guid>();

        /// <summary>
        /// Service client taken from the application when the window is built. Its completion
        /// events are hooked here and in the Loaded handler, and it is closed when the window
        /// closes.
        /// </summary>
        private CymeVel.SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();

        public IncomingAPIChanges()
        {
            // LoadComboBox needs cboFundingSources from InitializeComponent. It runs while
            // loadingControl is still true, so setting its selected index does not start a filter.
            InitializeComponent();

            LoadComboBox();

            // Both pickers start at the current date and are limited to minDate through maxDate.
            dpFromDate.DisplayDateStart = minDate;
            dpFromDate.DisplayDateEnd = maxDate;
            dpFromDate.SelectedDate = System.DateTime.Now;

            dpToDate.DisplayDateStart = minDate;
            dpToDate.DisplayDateEnd = maxDate;
            dpToDate.SelectedDate = System.DateTime.Now;

            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);

            // These subscriptions last for the window's lifetime. Every one of these handlers has
            // an empty body, so these bus events change nothing in this window.
            localServiceBusTool.OnTripCanceled += new LocalServiceBusTool.TripCanceled(localServiceBusTool_OnTripCanceled);
            localServiceBusTool.OnTripUnCanceled += new LocalServiceBusTool.TripUnCanceled(localServiceBusTool_OnTripUnCanceled);
            localServiceBusTool.OnTripWillCallReady += new LocalServiceBusTool.TripWillCallReady(localServiceBusTool_OnTripWillCallReady);
            localServiceBusTool.OnTripScheduled += new LocalServiceBusTool.TripScheduled(localServiceBusTool_OnTripScheduled);
            localServiceBusTool.OnTripUnschedule += new LocalServiceBusTool.TripUnschedule(localServiceBusTool_OnTripUnschedule);
            localServiceBusTool.OnTripDryRun += new LocalServiceBusTool.TripDryRun(localServiceBusTool_OnTripDryRun);

            // The acknowledgement completions are hooked once here. The trip and change loading
            // completions are hooked in IncomingAPIChanges_Loaded, so RefreshTrips depends on
            // Loaded having run.
            client.UpdateAcceptanceForApiTripCompleted += Client_UpdateAcceptanceForApiTripCompleted;
            client.UpdateAcceptanceForApiTripListCompleted += Client_UpdateAcceptanceForApiTripListCompleted;
            this.Loaded += IncomingAPIChanges_Loaded;
            this.Closed += IncomingAPIChanges_Closed;

        }

        /// <summary>
        /// Completion of acknowledge-all. Only on success does it report and reload both lists,
        /// which rebuilds hsAcknowledgedChanges and the row colours. A failed call shows nothing.
        /// </summary>
        private void Client_UpdateAcceptanceForApiTripListCompleted(object sender, UpdateAcceptanceForApiTripListCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                MessageBox.Show("All shown trips have been acknowledged", "Trips Acknowledged");
                RefreshTrips();
            }
        }
        /// <summary>
        /// Completion of a single acknowledgement. Like the list version, it reports and reloads
        /// only on success and stays silent on error.
        /// </summary>
        private void Client_UpdateAcceptanceForApiTripCompleted(object sender, UpdateAcceptanceForApiTripCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                MessageBox.Show("The selected trip has been acknowledged", "Trip Acknowledged");
                RefreshTrips();
            }
        }

        private void localServiceBusTool_OnTripDryRun(object sender)
        {
        }

        private void localServiceBusTool_OnTripUnschedule(object sender)
        {
        }

        private void localServiceBusTool_OnTripScheduled(object sender)
        {
        }

        private void localServiceBusTool_OnTripWillCallReady(object sender)
        {
        }

        private void localServiceBusTool_OnTripUnCanceled(object sender)
        {
        }

        private void localServiceBusTool_OnTripCanceled(object sender)
        {
        }

        /// <summary>
        /// Cancels the trip bound to the clicked row. A Logisticare trip is refused and a trip with
        /// an empty GUID is ignored. A trip dated today or later that has a run name is confirmed,
        /// checked against the 30-minute rule and unscheduled, and the cancel follows in the
        /// unschedule completion. Any other trip is cancelled directly, but only when its brokerage
        /// is neither Logisticare nor MTM and UseATMSNewApi is neither 1 nor 2. Otherwise the click
        /// does nothing.
        /// </summary>
        private void btnCancelTrip_Click(object sender, RoutedEventArgs e)
        {
            NSchTrip trip = (NSchTrip)((Button)sender).DataContext;

            SchTrip schTrip = new Model.SchTrip(trip, trip.Customer);

            if (schTrip.FundingSource.Brokerage == "Logisticare")
            {
                MessageBox.Show("You cannot cancel this ModivCare trip here.  You must do it from the home screen", "ModivCare Trip Cancel", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (schTrip.TripGUID != Guid.Empty)
            {
                if (schTrip.ServiceDate >= DateTime.Today && !string.IsNullOrEmpty(schTrip.RunName))
                {
                    if (MessageBox.Show(GetScheduleTripMessage(schTrip, true), "Scheduled Trip", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    // You cannot cancel this trip due to the pickup time being in less than 30 minutes
                    if (schTrip.PickupEvent.ReqTime.HasValue)
                    {
                        // Example: a ReqTime of 10:20 at a current time of 10:00 gives 20 minutes,
                        // so the cancel stops. A pickup time already past gives a negative span
                        // and also stops it. The confirmation dialog has already been shown by
                        // this point.
                        TimeSpan min = schTrip.PickupEvent.ReqTime.Value - DateTime.Now;

                        if (min.TotalMinutes <= 30)
                        {
                            MessageBox.Show("The requested pickup time is in less than 30 minutes. " +
                                "All scheduling activity must be performed in dispatch.",
                                "Scheduled Trip", MessageBoxButton.OK);
                            return;
                        }

                    }

                    // Stored so the unschedule completion knows which trip to cancel. A second
                    // cancel click before that completion arrives replaces it.
                    curSelectedTripForEdit = schTrip;

                    // Removing before adding keeps a single subscription however many times the
                    // button is clicked, so the completion runs once per call.
                    client.UnscheduleTrips1Completed -= Client_UnscheduleTrips1Completed;
                    client.UnscheduleTrips1Completed += Client_UnscheduleTrips1Completed;
                    ObservableCollection<Guid> listGuids = new ObservableCollection<Guid>();
                    listGuids.Add(schTrip.TripGUID);
                    // The cursor stays on wait until Client_CancelTripsCompleted sets it back
                    // after the follow-up cancel.
                    client.UnscheduleTrips1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, listGuids, 0, ((App)Application.Current).User.Email);

                    this.Cursor = Cursors.Wait;
                    return;
                }
                else
                {
                    if (schTrip.FundingSource.Brokerage != "Logisticare" && schTrip.FundingSource.UseATMSNewApi != 2
                        && schTrip.FundingSource.Brokerage != "MTM" && schTrip.FundingSource.UseATMSNewApi != 1)
                    {
                        // OK cancel the trip here the old way
                        CancelTrip(schTrip, string.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// Sends the cancel for one trip and marks the trip canceled locally right away, before the
        /// result arrives. The completion undoes the mark if the call fails. stampAction is the
        /// user's email, followed by the extra action in brackets when one is given; for example,
        /// "Unscheduled Before Cancel" appends " [Unscheduled Before Cancel]".
        /// </summary>
        private void CancelTrip(SchTrip curTrip, string addAction)
        {
            curSelectedTripForEdit = curTrip;

            ObservableCollection<Guid> listGuids = new ObservableCollection<Guid>();
            listGuids.Add(curTrip.TripGUID);
            string stampAction = ((App)Application.Current).User.Email + (string.IsNullOrEmpty(addAction) ? string.Empty : " [" + addAction + "]");

            // The same remove-then-add as in the unschedule path, so the direct path and the
            // unschedule path share a single subscription.
            client.CancelTripsCompleted -= Client_CancelTripsCompleted;
            client.CancelTripsCompleted += Client_CancelTripsCompleted;
            client.CancelTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.ServiceDate.ToShortDateString(), listGuids, stampAction);
            curTrip.IsCanceled = true;

        }

        private void Client_CancelTripsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Restores the wait cursor set in the unschedule path. On the direct cancel path the
            // cursor was never changed.
            this.Cursor = Cursors.Arrow;

            // Announces the cancel on the service bus only when the call succeeded. On failure
            // the local canceled mark is taken back.
            if (e.Error != null)
            {
                curSelectedTripForEdit.IsCanceled = false;
                return;
            }
            localServiceBusTool.SendTripCanceled(curSelectedTripForEdit.TripGUID);
        }

        #region HistoryButton
        /// <summary>
        /// Opens the change history of the clicked row's trip as a modal dialog. The header puts
        /// the customer name and the pickup and dropoff addresses on separate lines.
        /// </summary>
        private void btnTripHistory_Click(object sender, RoutedEventArgs e)
        {
            NSchTrip trip = (NSchTrip)((Button)sender).DataContext;

            SchTrip schTrip = new Model.SchTrip(trip, trip.Customer);

            // Open Trip Changes Window
            ChangesChildWindow changesChildWindow = new ChangesChildWindow();
            changesChildWindow.HeaderText = schTrip.TripCustomer.NameSummary + "\r\n"
                        + schTrip.PickupEvent.EventLocation.AddressSummary + " to \r\n"
                        + schTrip.DropoffEvent.EventLocation.AddressSummary;
            changesChildWindow.TripGUID = schTrip.TripGUID;
            changesChildWindow.Trip = schTrip;
            changesChildWindow.Table = ChangeLog.ETableName.Trip;
            changesChildWindow.ShowDialog();
        }
        #endregion

        private void btnConfirmChange_Click(object sender, RoutedEventArgs e)
        {
            // This uses the clicked button's row, whether or not that row is selected.
            NSchTrip trip = (NSchTrip)((Button)sender).DataContext;

            // The set reflects the state at the last change-list load. The reload after a
            // successful acknowledgement brings it up to date.
            if (!hsAcknowledgedChanges.Contains(trip.TripGUID))
            {
                client.UpdateAcceptanceForApiTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trip.TripGUID, ((App)Application.Current).User.Email);
            }
            else
            {
                MessageBox.Show("The changes have already been acknowledged for this trip.", "Changes already acknowledged", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Acknowledges every trip currently in the grid, which means only the rows left by the
        /// active filters, skipping those already in hsAcknowledgedChanges. Example: with five rows
        /// shown and two acknowledged, three GUIDs go out in one call. If none are left, it only
        /// shows a message.
        /// </summary>
        private void btnAcceptAll_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<Guid> list = new ObservableCollection<Guid>();
            foreach (var trip in dgIncomingChanges.Items)
            {
                if (!hsAcknowledgedChanges.Contains(((NSchTrip)trip).TripGUID))
                {
                    list.Add(((NSchTrip)trip).TripGUID);
                }
            }

            if (list.Count > 0)
            {
                client.UpdateAcceptanceForApiTripListAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, list, ((App)Application.Current).User.Email);
            }
            else
            {
                MessageBox.Show("All trips currently shown have already been acknowledged", "All Trips Acknowledged");
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Finds the funding source by its shown name. "(None Selected)" or a name with no match
        /// leaves fundingSource null, which removes the filter. With duplicate names, the first in
        /// the application list wins. It then re-filters the loaded trips without a service call.
        /// </summary>
        private void cboFundingSources_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            fundingSource = null;
            // SelectedValue is one of the strings added by LoadComboBox.
            string fSource = cboFundingSources.SelectedValue.ToString();

            if (fSource != "(None Selected)")
            {
                fundingSource = ((App)Application.Current).FundingSourceList.Where(f => f.Name == fSource).FirstOrDefault();
            }

            FilterTripsInDataGrid();
        }

        /// <summary>
        /// The six check box handlers below share one pattern: ignore the event while
        /// loadingControl is set, store the flag, then re-filter the already loaded list without
        /// calling the service.
        /// </summary>
        private void chkScheduledTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            scheduledTrips = true;
            FilterTripsInDataGrid();
        }

        private void chkScheduledTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            scheduledTrips = false;
            FilterTripsInDataGrid();
        }

        private void chkNewTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            newTrips = true;
            FilterTripsInDataGrid();
        }

        private void chkNewTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            newTrips = false;
            FilterTripsInDataGrid();
        }

        private void chkUnconfirmedTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            unconfirmedTrips = true;
            FilterTripsInDataGrid();
        }

        private void chkUnconfirmedTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            unconfirmedTrips = false;
            FilterTripsInDataGrid();
        }

        /// <summary>
        /// Turns on show-all mode by clearing and disabling the other three filters. loadingControl
        /// is raised around the changes so the Unchecked events fired by setting IsChecked to false
        /// return early instead of re-filtering three times. A single FilterTripsInDataGrid call
        /// then applies the result.
        /// </summary>
        private void chkAllTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (loadingControl)
            {
                return;
            }

            loadingControl = true;
            allTrips = true;

            newTrips = false;
            chkNewTrips.IsChecked = false;
            chkNewTrips.IsEnabled = false;

            scheduledTrips = false;
            chkScheduledTrips.IsChecked = false;
            chkScheduledTrips.IsEnabled = false;

            unconfirmedTrips = false;
            chkUnconfirmedTrips.IsChecked = false;
            chkUnconfirmedTrips.IsEnabled = false;

            FilterTripsInDataGrid();

            loadingControl = false;
        }

        /// <summary>
        /// Only re-enables the three filter boxes, and does not check loadingControl. It does not
        /// re-filter: with the other flags all false, the shown list would not change until one of
        /// them is checked.
        /// </summary>
        private void chkAllTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            allTrips = false;

            chkNewTrips.IsEnabled = true;
            chkScheduledTrips.IsEnabled = true;
            chkUnconfirmedTrips.IsEnabled = true;
        }

        private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // if we find that the from date is greater than the to date reset the to date to the from date
            if (!dpFromDate.SelectedDate.HasValue)
            {
                return;
            }
            fromDate = dpFromDate.SelectedDate.Value;
            if (toDate < fromDate)
            {
                // toDate is updated when the to-date picker reports this change, not here.
                dpToDate.SelectedDate = fromDate;
            }
        }

        /// <summary>
        /// Example: the range is the 10th to the 12th and the user picks the 8th. The message shows
        /// and the from picker is set to the 8th, so fromDate becomes the 8th through its handler,
        /// which sees toDate still at the 12th and stops. toDate then becomes the 8th.
        /// </summary>
        private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!dpToDate.SelectedDate.HasValue)
            {
                return;
            }
            DateTime rptToDate = dpToDate.SelectedDate.Value;

            if (rptToDate < fromDate)
            {
                MessageBox.Show("The to date cannot be before the from date. Changing the from date.",
                    "Date Range Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                dpFromDate.SelectedDate = rptToDate;
            }

            toDate = rptToDate;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTrips();
        }

        /// <summary>
        /// Resets both completion flags and clears the lists before sending the two calls, so
        /// ShowApiTrips waits for both new answers instead of mixing in old data. The wait cursor
        /// stays until ShowApiTrips runs. The trip call takes the dates as short date strings,
        /// while the change call takes DateTime values.
        /// </summary>
        private void RefreshTrips()
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            tripEventComplete = false;
            apiEventComplete = false;
            allTripsForDateRange.Clear();
            apiChangesForDateRange.Clear();
            client.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.fromDate.ToShortDateString(), this.toDate.ToShortDateString(), ((App)Application.Current).ClientId, true);
            client.GetIncomingApiTripChangesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.fromDate, this.toDate);
        }

        /// <summary>
        /// Does the first load the same way RefreshTrips does. It also clears loadingControl, so
        /// filter events from now on re-filter, and hooks the two loading completions that later
        /// refreshes depend on.
        /// </summary>
        private void IncomingAPIChanges_Loaded(object sender, RoutedEventArgs e)
        {
            this.loadingControl = false;
            this.tripEventComplete = false;
            this.apiEventComplete = false;
            this.allTripsForDateRange.Clear();
            this.apiChangesForDateRange.Clear();
            this.Cursor = System.Windows.Input.Cursors.Wait;
            client.GetSchTripsAsSchDayCompleted += Client_GetSchTripsAsSchDayCompleted;
            client.GetIncomingApiTripChangesCompleted += Client_GetIncomingApiTripChangesCompleted;
            client.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.fromDate.ToShortDateString(), this.toDate.ToShortDateString(), ((App)Application.Current).ClientId, true);
            client.GetIncomingApiTripChangesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.fromDate, this.toDate);
        }

        private void Client_GetIncomingApiTripChangesCompleted(object sender, GetIncomingApiTripChangesCompletedEventArgs e)
        {
            // The flag is set before the error check, so a failed call still lets the trip list
            // be shown. In that case the change list stays empty and the grid shows no
            // trips.
            this.apiEventComplete = true;
            this.dictChangesDescription.Clear();
            this.hsAcknowledgedChanges.Clear();

            if (e.Error == null)
            {
                // Replaces the change list cleared before the calls. The records feed the filters,
                // the row colouring and ShowApiTrips.
                this.apiChangesForDateRange = e.Result.ToList();
               
                //turn this list into a dictionary
                foreach (IncomingApiTripChanges itc in this.apiChangesForDateRange)
                {
                    if (!this.dictChangesDescription.ContainsKey(itc.TripGUID))
                    {
                        this.dictChangesDescription.Add(itc.TripGUID, itc.TripChanges);
                    }

                    // A trip counts as acknowledged once any one of its records has an accepted
                    // date.
                    if (itc.AcceptedDate.HasValue)
                    {
                        this.hsAcknowledgedChanges.Add(itc.TripGUID);
                    }
                }
            }

            if (this.tripEventComplete)
            {
                ShowApiTrips();
            }
        }

        /// <summary>
        /// Clears the trip list, unhooks the trip loading and unschedule completions and closes the
        /// service client when the window closes.
        /// </summary>
        private void IncomingAPIChanges_Closed(object sender, EventArgs e)
        {
            this.allTripsForDateRange.Clear();
            client.GetSchTripsAsSchDayCompleted -= Client_GetSchTripsAsSchDayCompleted;
            client.UnscheduleTrips1Completed -= Client_UnscheduleTrips1Completed;
            client.Close();
        }

        private void Client_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {
            this.tripEventComplete = true;
            // Replaces the list instead of filling it, so the Clear in RefreshTrips only matters
            // until this completion arrives. A failed call leaves the list empty.
            if (e.Error == null)
            {
                this.allTripsForDateRange = e.Result.NSchTripList.ToList();
            }
            // The trip list is filtered against the broker-change list. If that list has not
            // arrived yet, its completion finishes the work.
            if (!this.apiEventComplete)
            {
                return;
            }

            ShowApiTrips();
        }

        /// <summary>
        /// Runs once both lists are in. It keeps the trips whose GUID appears in any change record;
        /// change records whose trip is missing from the trip list are dropped. Example: trips A, B
        /// and C with changes for B, C and D show B and C. It then sets FundingSourceName by id,
        /// which is null when nothing matches, and restores the cursor before filtering.
        /// </summary>
        private void ShowApiTrips()
        {
            List<Guid> tripGuids = apiChangesForDateRange.Select(g => g.TripGUID).ToList();
            this.allApiTripsForDateRange = allTripsForDateRange.Where(t => tripGuids.Any(g => g == t.TripGUID)).ToList();

            //set the funding source name
            foreach (NSchTrip t in this.allApiTripsForDateRange)
            {
                t.FundingSourceName = ((App)Application.Current).FundingSourceList
                                            .Where(x => x.FundingSourceId == t.FundingSourceId).Select(x => x.Name)
                                            .FirstOrDefault();
            }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            FilterTripsInDataGrid();
        }        

        /// <summary>
        /// Runs after the unschedule call for the stored trip. It announces the unschedule on the
        /// bus with the pickup event's run and service ids, then cancels the trip with the
        /// bracketed action text. It does not read e.Error, so both steps follow any completion.
        /// </summary>
        private void Client_UnscheduleTrips1Completed(object sender, AsyncCompletedEventArgs e)
        {
            localServiceBusTool.SendUnschedule(curSelectedTripForEdit.PickupEvent.RunId, curSelectedTripForEdit.PickupEvent.ServiceId, curSelectedTripForEdit.TripGUID);

            CancelTrip(curSelectedTripForEdit, "Unscheduled Before Cancel");
        }

        /// <summary>
        /// Puts "(None Selected)" first, then every application funding source except those named
        /// BRK or [BRK], compared upper-cased with surrounding spaces trimmed. Index 0 is selected
        /// while loadingControl is true, so no filter runs.
        /// </summary>
        private void LoadComboBox()
        {
            cboFundingSources.Items.Add("(None Selected)");
            foreach (FundingSource fs in ((App)Application.Current).FundingSourceList)
            {
                if (fs.Name.ToUpper().Trim() != "[BRK]" && fs.Name.ToUpper().Trim() != "BRK")
                {
                    cboFundingSources.Items.Add(fs.Name);
                }
            }
            cboFundingSources.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the grid list from allApiTripsForDateRange by applying each set flag in turn.
        /// Example: scheduled and new together keep only trips with a run id, a run name and a
        /// change record reading "NEW TRIP". The allTrips branch sets ItemsSource early, but the
        /// final assignment replaces it and still applies the funding source filter.
        /// </summary>
        private void FilterTripsInDataGrid()
        {
            List<NSchTrip> list = this.allApiTripsForDateRange;

            if (allTrips)
            {
                dgIncomingChanges.ItemsSource = list;
            }
            if(scheduledTrips)
            {
                    // Scheduled means a RunId other than 0 and a RunName other than the empty
                    // string.
                    list = list.Where(l => l.RunId != 0 && l.RunName != string.Empty).ToList();
            }
            if(newTrips)
            {
                //get rid of changes in the apiChanges list, then match guids and add the 
                //ones that equal the responses.

                List<Guid> tripGuids = apiChangesForDateRange.Where(t => t.TripChanges.ToUpper().Trim() == "NEW TRIP").Select(t => t.TripGUID).ToList();
                // The change text is matched after trimming and upper-casing, so " new trip " also
                // counts as a new trip.
                list = list.Where(t => tripGuids.Any(g => g == t.TripGUID)).ToList();

            }
            if(unconfirmedTrips)
            {
                // A trip passes if any one of its change records lacks an accepted date.
                List<Guid> tripGuids = apiChangesForDateRange.Where(t => t.AcceptedDate.HasValue == false).Select(t => t.TripGUID).ToList();
                list = list.Where(t => tripGuids.Any(g => g == t.TripGUID)).ToList();
            }
            if(fundingSource != null)
            {
                list = list.Where(l => l.FundingSourceId == fundingSource.FundingSourceId).ToList();
            }
            // "N0" adds group separators and no decimals; for example, 1234 shows as "1,234" in an
            // English culture.
            tbTripCount.Text = list.Count.ToString("N0");
            dgIncomingChanges.ItemsSource = list;
        }

        #region get schduled trip change message

        /// <summary>
        /// The trip being unscheduled or canceled. The cancel button and CancelTrip set it, and the
        /// unschedule and cancel completions read it.
        /// </summary>
        private SchTrip curSelectedTripForEdit { get; set; }

        /// <summary>
        /// Builds the confirmation text. With isCancelRequest set, it names the day and the run;
        /// for example, a trip today on run R5 reads "the trip is scheduled for TODAY  on run R5.
        /// ". Otherwise a ServiceDate in any year but 1900 gets the three-button day sheet text,
        /// and 1900 gets the master calendar text. In this window it is called only with
        /// isCancelRequest set.
        /// </summary>
        private string GetScheduleTripMessage(SchTrip chargeTrip, bool isCancelRequest)
        {
            if (isCancelRequest)
            {
                string dayText = chargeTrip.ServiceDate == DateTime.Today
                    ? "the trip is scheduled for TODAY "
                    : "the trip is schedule for a future day (" + chargeTrip.ServiceDate.ToLongDateString() + ") ";
                dayText = dayText + " on run " + chargeTrip.RunName + ". ";

                return "You have requested to cancel a trip and " + dayText +
                    "Click 'OK' to unschedule the trip and save the changes. Click 'Cancel' to quit the save.";
            }

            // this is a day sheet message that is slightly different
            if (chargeTrip.ServiceDate.Year != 1900)
            {

                string dayText = chargeTrip.ServiceDate == DateTime.Today
                    ? "the trip is scheduled for TODAY "
                    : "the trip is schedule for a future day (" + chargeTrip.ServiceDate.ToLongDateString() + ") ";
                dayText = dayText + " on run " + chargeTrip.RunName + ". ";

                return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or times and " +
                    dayText + Environment.NewLine + Environment.NewLine +
                    "Clicking 'Save Without Unschedule' leaves the trip scheduled. This may violate scheduling rules. " + Environment.NewLine + Environment.NewLine +
                    "Clicking 'Unschedule And Save' will unschedule the trip before saving." + Environment.NewLine + Environment.NewLine +
                    "Clicking 'Cancel Save' will cancel the request.";
            }

            return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or " +
                   "times and to a Master Calendar Trip. Future scheduled trips will be unscheduled." +
                   "Click 'OK' to proceed. Click 'Cancel' to quit the save.";
        }

        #endregion get schduled trip change message

        /// <summary>
        /// Runs as each grid row is prepared. The first change record for the row's trip supplies
        /// the tooltip. Acknowledged records also give the row a pale green background and add who
        /// acknowledged it and when. Rows whose trip has no record keep their tooltip and
        /// background unchanged.
        /// </summary>
        private void dgIncomingChanges_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if(e.Row != null)
            {
                NSchTrip trip = (NSchTrip)e.Row.Item;
                IncomingApiTripChanges change = this.apiChangesForDateRange.Where(c => c.TripGUID == trip.TripGUID).FirstOrDefault();
                if(change != null)
                {
                    string toolTipTemp = change.TripChanges;
                    if(change.AcceptedDate.HasValue)
                    {
                        e.Row.Background = Brushes.PaleGreen;
                        toolTipTemp = string.Format("{0}: Acknowledged By: {1} on {2} at {3}", toolTipTemp, change.AcceptedBy,
                            change.AcceptedDate.Value.ToShortDateString(), change.AcceptedDate.Value.ToShortTimeString());
                    }
                    e.Row.ToolTip = toolTipTemp;
                }
            }
        }
    }
}
