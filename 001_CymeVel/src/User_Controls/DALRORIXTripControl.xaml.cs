/*
 * Lets a user pick a customer and see that customer's trips for today or tomorrow, then shows the
 * status of one chosen trip. A customer picked in the lookup control becomes this control's
 * DataContext, and RefreshTripsForCustomer asks the embedded ride-status control to load trips.
 * Its OnTripsLoaded event rebuilds the trip list, picks a default trip, and passes it to
 * SetSelectedEventUI, which shows one status panel. The today/tomorrow radio button sets the
 * GetTripsForTomorrow and ForTodayOrTommorow flags, and these are always set before a load.
 * _selectedTrip is shared by the vehicle refresh chain (last ping, then travel times, then run
 * recalculation) and by the will-call time update, which reloads trips and broadcasts the change
 * when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Tools;
using SVModel;
using CymeVel.Model;
using CymeVel.Utils;
using CymeVel.SVServiceReference;
using CymeVel.ReportService;
using System.Windows.Input;
using SchAlgoLib.Model;
using CymeVel.SVServiceReference2;
using SchEvent = CymeVel.Model.SchEvent;


namespace CymeVel.User_Controls
{
    public partial class DALRORIXTripControl : UserControl
    {
        /// <summary>
        /// Raised only by btnDone_Click, with this control as the sender.
        /// </summary>
        public delegate void Done(object sender);
        public event Done OnDone;

        /// <summary>
        /// Set only by SetSelectedEventUI. The refresh and will-call handlers read its TripRun and
        /// PickupEvent.
        /// </summary>
        SchTrip _selectedTrip;
        /// <summary>
        /// Wraps the application's service bus. A successful will-call update uses it to announce
        /// the changed trip by its GUID.
        /// </summary>
        LocalServiceBusTool _localServiceBusTool;

        /// <summary>The trip chosen in the rider's trip list, or null.</summary>
        public SchTrip SelectedTrip
        {
            get { return _selectedTrip; }
        }

        /// <summary>
        /// Holds the pickup-local time last computed by UpdateWillCallTime, with the offset already
        /// added. It is sent unchanged in the time-zone will-call update.
        /// </summary>
        DateTime _localTZTime;

        public DALRORIXTripControl()
        {
            InitializeComponent();
            _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);

            timePickerReqTime.ValueChanged += new RoutedPropertyChangedEventHandler<object>(timePickerReqTime_ValueChanged);

            // The setup below reads the running App's user and settings, so it is skipped in the
            // designer.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            stackPanelCustomerInfo.Visibility = Visibility.Collapsed;
            stackPanelSameDayInfo.Visibility = Visibility.Collapsed;

            // A null or empty location list leaves the lookup without a location restriction.
            // Otherwise the lookup gets its own collection filled with the user's names.
            if (((App)Application.Current).User.RestrictToLocationNames != null && ((App)Application.Current).User.RestrictToLocationNames.Count > 0)
            {
                _custLookupControl.ForTodayOrTommorow = true;
                _custLookupControl.RestrictToLocations = new System.Collections.ObjectModel.ObservableCollection<string>();
                foreach (var item in ((App)Application.Current).User.RestrictToLocationNames)
                {
                    _custLookupControl.RestrictToLocations.Add(item);
                }
            }
            // These flags are set whatever the restriction branch did, so the lookup always starts
            // in today/tomorrow mode.
            _custLookupControl.ForceUseWheresMyRideLookup = true;
            _custLookupControl.ForTodayOrTommorow = true;
            _gridCustomerLookup.Visibility = Visibility.Visible;
            _gridRideStat.Visibility = Visibility.Collapsed;

            // OnTripsLoaded drives the trip list. OnDone returns the view to the customer lookup.
            _rideStatControl.OnDone += new RideStatControl2.Done(_rideStatControl_OnDone);
            _rideStatControl.OnTripsLoaded += new RideStatControl2.TripsLoaded(_rideStatControl_OnTripsLoaded);

            _borderCustInfomation.Visibility = Visibility.Collapsed;
        }

        private void _localServiceBusTool_OnTripUnlock(object sender)
        {

        }

        private void _localServiceBusTool_OnTripLock(object sender)
        {
        }

        private void _localServiceBusTool_OnTripChange(object sender)
        {

        }

        private void _localServiceBusTool_OnTripAddNew(object sender)
        {

        }

        private void timePickerReqTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

        }

        /// <summary>
        /// Runs after each LoadTodaysTrips finishes. It re-enables the control that SetUI disabled
        /// and rebuilds the trip cards from CustomerTripsForToday.
        /// </summary>
        void _rideStatControl_OnTripsLoaded(object sender)
        {
            IsEnabled = true;
            Cursor = Cursors.Arrow;
            _gridCustomerLookup.Visibility = Visibility.Visible;
            _gridRideStat.Visibility = Visibility.Collapsed;

            gridTripList.Children.Clear();


            int rowCount = 0;
            List<SchTrip> allTripsForToday = _rideStatControl.CustomerTripsForToday;


            if (allTripsForToday.Count > 0)
            {
                textBlockPrompt.Foreground = new SolidColorBrush(Colors.Black);
                textBlockPrompt.Text = @"Click below for more options.";

                // Collects events only from trips with a run name. A canceled dropoff is left out,
                // so it can never be chosen as the next event.
                List<SchEvent> allTripsInRun = new List<SchEvent>();

                foreach (var trip in allTripsForToday)
                {
                    if (!String.IsNullOrEmpty(trip.RunName))
                    {
                        allTripsInRun.Add(trip.PickupEvent);

                        if (!trip.DropoffEvent.IsCanceled)
                        {
                            allTripsInRun.Add(trip.DropoffEvent);
                        }
                    }
                    // Each trip gets its own grid row. rowCount gives each card its row index,
                    // starting at 0.
                    gridTripList.RowDefinitions.Add(new RowDefinition());

                    EventControl eventControl = new EventControl(trip);
                    eventControl.Width = 500;
                    eventControl.Height = 250;
                    eventControl.HorizontalAlignment = HorizontalAlignment.Left;
                    eventControl.VerticalAlignment = VerticalAlignment.Top;
                    eventControl.SetValue(Grid.RowProperty, rowCount);
                    rowCount++;

                    eventControl.OnTripSelected += new EventControl.TripSelected(eventControl_OnTripSelected);

                    gridTripList.Children.Add(eventControl);
                }

                // Cleared so the ride-status control holds no stale next event. SetSelectedEventUI
                // sets it again only in the same-day branch.
                _rideStatControl.NextNonPerformedEvent = null;

               // The first choice is the dropoff of a trip whose pickup has arrived but whose
               // dropoff has not, meaning the rider is on board. This test covers trips with no
               // run name too.
               SchEvent nextNonArrivedEvent = allTripsForToday.Where(x => x.PickupEvent.ArriveDateTime != null&&x.DropoffEvent.ArriveDateTime == null).Select(x => x.DropoffEvent).FirstOrDefault();

                if  (nextNonArrivedEvent == null)
                {
                    // Otherwise the earliest-ETA unarrived event of the scheduled trips is used.
                    // ETA is nullable, and OrderBy places nulls first, so an event without an ETA
                    // wins over pickups with ETAs of 9:00 and 11:00.
                    nextNonArrivedEvent = allTripsInRun.Where(x => x.ArriveDateTime == null).OrderBy(x => x.ETA).FirstOrDefault();
                }

                SchTrip myTrip = null;

                if (nextNonArrivedEvent != null)
                {
                    // Finds the owning trip by matching ServiceId against either of the trip's
                    // events.
                    myTrip = allTripsForToday.Where(x => x.PickupEvent.ServiceId == nextNonArrivedEvent.ServiceId || x.DropoffEvent.ServiceId == nextNonArrivedEvent.ServiceId).FirstOrDefault();
                }

                // Fallbacks, in order: the first will-call trip, then the trip with the earliest
                // requested pickup. myTrip can be set while nextNonArrivedEvent stays null.
                if (myTrip == null)
                {
                    myTrip = allTripsForToday.Where(x => x.WillCallStat == SchTrip.WillCallStatus.IsWillCall).FirstOrDefault();
                }

                if (myTrip == null)
                {
                    myTrip = allTripsForToday.OrderBy(x => x.PickupEvent.ReqTime).FirstOrDefault();
                }

                SetSelectedEventUI(nextNonArrivedEvent, myTrip);
            }
            else
            {
                textBlockPrompt.Foreground = new SolidColorBrush(Colors.Red);

                // The prompt names the day from the radio button: "today" when checked, otherwise
                // "tomorrow".
                string dayString = radioToday.IsChecked == true ? "today" : "tomorrow";

                textBlockPrompt.Text = @"No trips " + dayString + " for selected customer.";
            }

            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Highlights the card whose DataContext is the same SchTrip object as myTrip and records
        /// it as the selection. It then hides every status panel and shows at most one. Checks run
        /// in this order: will-call (today only), not scheduled, same-day info. A will-call trip
        /// with no run name therefore still gets the will-call prompt.
        /// </summary>
        void SetSelectedEventUI(SchEvent nextNonArrivedEvent, SchTrip myTrip)
        {
            if (myTrip == null)
            {
                return;
            }

            // Each child is cast to EventControl. OnTripsLoaded adds only EventControls to this
            // grid.
            foreach (EventControl x in gridTripList.Children)
            {
                if ((SchTrip)x.DataContext == myTrip)
                {
                    x.Selected = true;
                }
                else
                {
                    x.Selected = false;
                }
            }

            _selectedTrip = myTrip;
            stackPanelTripNotScheduled.Visibility = Visibility.Collapsed;
            stackPanelTripLockedForEdit.Visibility = Visibility.Collapsed;
            stackPanelSameDayInfo.Visibility = Visibility.Collapsed;
            stackPanelWillCallPrompt.Visibility = Visibility.Collapsed;

            // Cleared so the view-vehicle button has no trip unless the same-day branch assigns
            // one below.
            buttonViewVehicle.DataContext = null;

            if (myTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall && _rideStatControl.GetTripsForTomorrow == false)
            {
                // A locked trip shows who holds the lock and skips the prompt, so its time cannot
                // be set from here.
                if (myTrip.LockedForEdit)
                {
                    stackPanelTripLockedForEdit.Visibility = Visibility.Visible;
                    tbLockedTrip.Text ="by: "+ myTrip.LockedBy;
                    return;
                }

                stackPanelWillCallPrompt.Visibility = Visibility.Visible;

                // UpdateWillCallTime is async. When the time-zone lookup is on, this method
                // returns before the picker is filled.
                UpdateWillCallTime();
                return;
            }

            //Trip is not scheduled.
            if (String.IsNullOrEmpty(myTrip.RunName))
            {
                stackPanelTripNotScheduled.Visibility = Visibility.Visible;

                return;
            }


            // With no next event the same-day panel stays hidden, and the selection only
            // highlights the card.
            if (nextNonArrivedEvent != null)
            {
                _rideStatControl.NextNonPerformedEvent = nextNonArrivedEvent;

                stackPanelSameDayInfo.Visibility = Visibility.Visible;

                List<SchEvent> eventsBeforeThisOne = _rideStatControl.GetNonPerformedEventsBeforeThisEvent(nextNonArrivedEvent);


                textBlockNextEvent.Text = nextNonArrivedEvent.EventName;
                // Formatted with the application's time format string. Left blank when the event
                // has no ETA.
                textBlockNextEventETA.Text = nextNonArrivedEvent.ETA != null ? ((DateTime)nextNonArrivedEvent.ETA).ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                buttonViewVehicle.Visibility = _rideStatControl.GetTripsForTomorrow ? Visibility.Collapsed : Visibility.Visible;

                // There are three states. Arrive and perform times both set means performed. Only
                // the arrive time set means arrived. Otherwise the stop is pending and the text
                // counts earlier stops, so two earlier stops give "2 STOP BEFORE THIS ONE".
                if (nextNonArrivedEvent.ArriveDateTime != null && nextNonArrivedEvent.PerformDateTime != null)
                {
                    textBlockETA.Text = "Arrive Time";
                    textBlockNextEventVehicleStatus.Text = "STOP PERFORMED";
                    buttonViewVehicle.Visibility = Visibility.Collapsed;
                }
                else if (nextNonArrivedEvent.ArriveDateTime != null && nextNonArrivedEvent.PerformDateTime == null)
                {
                    textBlockETA.Text = "Arrive Time";
                    textBlockNextEventVehicleStatus.Text = "STOP ARRIVED";
                }
                else
                {
                    textBlockETA.Text = "Estimated Time of Arrival";
                    textBlockNextEventVehicleStatus.Text = eventsBeforeThisOne.Count == 0 ? "NEXT STOP FOR DRIVER" : eventsBeforeThisOne.Count.ToString() + " STOP BEFORE THIS ONE";
                }

                // The owning trip is found by object reference on its events.
                // buttonViewVehicle_Click reads it back from the DataContext.
                var nextNonArrivedTrip = _rideStatControl.CustomerTripsForToday.Where(x => x.PickupEvent == nextNonArrivedEvent || x.DropoffEvent == nextNonArrivedEvent).FirstOrDefault();
                buttonViewVehicle.DataContext = nextNonArrivedTrip;
            }
        }

        void eventControl_OnTripSelected(object sender)
        {
            SchTrip myTrip = (SchTrip)sender;
            TripWasSelected(myTrip);
        }

        /// <summary>
        /// Once the pickup has arrived, the dropoff is used as the event; otherwise the pickup is.
        /// Unlike the default pick in OnTripsLoaded, this does not check whether the dropoff has
        /// already arrived.
        /// </summary>
        void TripWasSelected(SchTrip myTrip)
        {
            SchEvent nextNonArrivedEvent = myTrip.PickupEvent.ArriveDateTime != null ? myTrip.DropoffEvent : myTrip.PickupEvent;

            SetSelectedEventUI(nextNonArrivedEvent, myTrip);
        }

        /// <summary>
        /// Detaches itself so a later run of the storyboard does not call it twice. It then starts
        /// the ride-status clock and hides the lookup.
        /// </summary>
        void rideStatFadeIn_Completed(object sender, EventArgs e)
        {
            ((Storyboard)Resources["RideStatFadeIn"]).Completed -= rideStatFadeIn_Completed;
            _rideStatControl.StartClock();
            _gridCustomerLookup.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns to the customer lookup and stops the ride-status clock.
        /// </summary>
        void _rideStatControl_OnDone(object sender)
        {
            _gridRideStat.Visibility = Visibility.Collapsed;
            _gridCustomerLookup.Visibility = Visibility.Visible;

            _rideStatControl.StopClock();
        }

        /// <summary>
        /// Detaches itself like the fade-in handler, stops the clock, and hides the ride-status
        /// grid.
        /// </summary>
        void rideStatFadeOut_Completed(object sender, EventArgs e)
        {
            ((Storyboard)Resources["RideStatFadeOut"]).Completed -= rideStatFadeOut_Completed;
            _rideStatControl.StopClock();
            _gridRideStat.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The flags must be set before LoadTodaysTrips. An unchecked or null radio state means
        /// tomorrow.
        /// </summary>
        private void buttonShowTodaysTrips_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;

            _rideStatControl.GetTripsForTomorrow = radioToday.IsChecked == true ? false : true;

            _custLookupControl.ForTodayOrTommorow = radioToday.IsChecked == true ? true : false;


            // DataContext is cast to Customer and passed through as it is.
            _rideStatControl.LoadTodaysTrips((Customer)this.DataContext);
            _gridCustomerLookup.Visibility = Visibility.Collapsed;
            _gridRideStat.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The customer chosen in the lookup becomes this control's DataContext before trips are
        /// reloaded.
        /// </summary>
        private void _custLookupControl_OnCustomerSelected(object sender)
        {

            Customer myCust = (Customer)_custLookupControl.DataContext;
            this.DataContext = myCust;

            RefreshTripsForCustomer();
        }

        /// <summary>
        /// Does nothing when no customer is set. Also called after a will-call time is saved, to
        /// reload that customer's trips.
        /// </summary>
        public void RefreshTripsForCustomer()
        {
            Customer myCust = (Customer)this.DataContext;

            if (myCust != null)
            {
                stackPanelCustomerInfo.Visibility = Visibility.Visible;
                stackPanelSameDayInfo.Visibility = Visibility.Collapsed;

                _gridCustomerLookup.Visibility = Visibility.Collapsed;
                _gridRideStat.Visibility = Visibility.Visible;
                _gridRideStat.Opacity = 1.0;

                // Rebuilt on each call, so the summary is not appended twice. Address "A" with
                // Address1 "B" gives "A, B"; an empty Address1 gives "A".
                myCust.AddressSummary = myCust.Address;
                myCust.AddressSummary += String.IsNullOrEmpty(myCust.Address1) ? string.Empty : ", " + myCust.Address1;

                _borderCustInfomation.Visibility = Visibility.Visible;

                _rideStatControl.RestrictToLocations = ((App)Application.Current).User.RestrictToLocationNames;

                _rideStatControl.GetTripsForTomorrow = radioToday.IsChecked == true ? false : true;
                _rideStatControl.LoadTodaysTrips((Customer)this.DataContext);
            }
        }

        /// <summary>
        /// Any exception from SetUI is discarded, so a failed reload leaves the current view in
        /// place.
        /// </summary>
        private void radioToday_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SetUI();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reloads trips for the current customer under the current radio state. It disables the
        /// control with a wait cursor, and only OnTripsLoaded re-enables it.
        /// </summary>
        private void SetUI()
        {
            _rideStatControl.RestrictToLocations = ((App)Application.Current).User.RestrictToLocationNames;

            _rideStatControl.GetTripsForTomorrow = radioToday.IsChecked == true ? false : true;
            _custLookupControl.ForTodayOrTommorow = radioToday.IsChecked == true ? true : false;
            if ((Customer)this.DataContext != null)
            {
                _rideStatControl.LoadTodaysTrips((Customer)this.DataContext);
                // The chained assignment collapses all four status panels with one value.
                stackPanelSameDayInfo.Visibility =
                stackPanelTripNotScheduled.Visibility =
                stackPanelTripLockedForEdit.Visibility =
                stackPanelWillCallPrompt.Visibility = Visibility.Collapsed;


                this.IsEnabled = false;
                this.Cursor = Cursors.Wait;
            }
        }

        private void radioToday_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                SetUI();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The button's DataContext is set only in the same-day branch of SetSelectedEventUI; in
        /// every other case it is null and nothing happens.
        /// </summary>
        private void buttonViewVehicle_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)buttonViewVehicle.DataContext;

            if (trip != null)
            {
                _rideStatControl.SetExclusiveTripView(trip);
                _rideStatControl.StartClock();
                _gridRideStat.Visibility = Visibility.Visible;
                _gridCustomerLookup.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Starts an asynchronous chain: last vehicle ping, then Bing travel times, then run
        /// recalculation. The control stays disabled until
        /// bingMapTool_OnTravelTimesForRunCalculated finishes. _selectedTrip and its TripRun are
        /// dereferenced.
        /// </summary>
        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            ReportingServiceClient reportProxy = ((App)Application.Current).GetReportServiceClient();

            reportProxy.GetLastPingForVehicleCompleted += new EventHandler<GetLastPingForVehicleCompletedEventArgs>(getLastVehiclePingAfterGetRunProxy1_GetLastPingForVehicleCompleted);
            reportProxy.GetLastPingForVehicleAsync(((App)Application.Current).User.SVClientId, _selectedTrip.TripRun.VehicleId);

            this.IsEnabled = false;
            Cursor = Cursors.Wait;
        }

        private void getLastVehiclePingAfterGetRunProxy1_GetLastPingForVehicleCompleted(object sender, GetLastPingForVehicleCompletedEventArgs e)
        {

            // LastPing is replaced only when the call succeeded with a result. A latitude of zero
            // leaves the previous LastPing in place.
            if (e.Error == null && e.Result != null)
            {
                if (e.Result.Latitude != 0)
                {
                    _selectedTrip.TripRun.LastPing = new NGPSPing()
                    {
                        Latitude = e.Result.Latitude,
                        Longitude = e.Result.Longitude,
                        Altitude = e.Result.Altitude,
                        DateTime = e.Result.DateTime,
                        Direction = e.Result.Direction,
                        GPSPingId = e.Result.GPSPingId,
                        MDCID = e.Result.MDCID,
                        Speed = e.Result.Speed,
                        VehicleId = e.Result.VehicleId
                    };
                }
            }

            // Runs whether or not the ping call succeeded, so travel times are always
            // recalculated.
            GeneralUtils.UpdateCanceledDropoffs(_selectedTrip.TripRun);

            BingMapsRESTTool bingMapsREST = new BingMapsRESTTool();

            // A new tool is created for each refresh. Its handler is removed again in the
            // callback.
            bingMapsREST.OnTravelTimesForRunCalculated += new BingMapsRESTTool.TravelTimesForRunCalculated(bingMapTool_OnTravelTimesForRunCalculated);

            bingMapsREST.GetTravelTimesForRun(_selectedTrip.TripRun);
        }

        void bingMapTool_OnTravelTimesForRunCalculated(object sender)
        {
            BingMapsRESTTool bingMapsREST = (BingMapsRESTTool)sender;
            bingMapsREST.OnTravelTimesForRunCalculated -= bingMapTool_OnTravelTimesForRunCalculated;

            // Recomputes the run with the fetched travel times. The third argument is true when
            // viewing today's trips. The violation brushes are updated afterwards from the new
            // values.
            SchAlgoLibHelper.PublicFillInRunInfoNew(_selectedTrip.TripRun, NViolationSet.SetType.SingleInsert, _rideStatControl.GetTripsForTomorrow == false, bingMapsREST.TravelTimeForRun);
            SchRun.UpdateViolationBrushes(_selectedTrip.TripRun);

            IsEnabled = true;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Needs a selected trip and a picker value. The picker's Text, not its Value, is parsed.
        /// Only its hour, minute and second are kept, joined to the trip's service date: a picked
        /// 14:30:00 becomes that date at 14:30:00. That time is shifted back by
        /// UtilTool.TimeZoneDif hours, converted to UTC, and sent as a string.
        /// </summary>
        private void btnConfirmWillCallTime_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_selectedTrip != null)
                {
                    if (timePickerReqTime.Value.HasValue)
                    {
                        DateTime pickedTime;

                        if (!DateTime.TryParse(timePickerReqTime.Text, out pickedTime))
                        {
                            MessageBox.Show("There was a problem parsing the time.");
                            return;
                        }

                        DateTime combined = new DateTime(_selectedTrip.ServiceDate.Year, _selectedTrip.ServiceDate.Month, _selectedTrip.ServiceDate.Day, pickedTime.Hour, pickedTime.Minute, pickedTime.Second);

                        Service1Client client = ((App)Application.Current).GetSVServiceClient();

                        Cursor = Cursors.Wait;

                        // The time-zone branch also sends _localTZTime. It returns before
                        // IsEnabled is set to false, so only the field-update path disables the
                        // control.
                        if (((App)Application.Current).AllowTimeZoneCalcForWillCall)
                        {
                            client.UpdateTimeZoneWillCallTimeCompleted += new EventHandler<UpdateTimeZoneWillCallTimeCompletedEventArgs>(ClientWillCall_UpdateTimeZoneWillCallTimeCompleted);

                            client.UpdateTimeZoneWillCallTimeAsync(((App)Application.Current).WCFToken,
                                                                    ((App)Application.Current).User.SVClientId,
                                                                    _selectedTrip.PickupEvent.ServiceId,
                                                                    _localTZTime,
                                                                    combined.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToString(), ((App)Application.Current).User.Email + " [WillCall]");
                            return;
                        }

                        client.UpdateEventField1Completed += new EventHandler<UpdateEventField1CompletedEventArgs>(clientWillCall_UpdateEventField1Completed);
                        client.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _selectedTrip.PickupEvent.ServiceId, SVModel.NSchEvent.Field.ReqTime, combined.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToString(), ((App)Application.Current).User.Email + " [DALRORIX]");

                        IsEnabled = false;
                        return;
                    }
                }
                // Reached when no trip is selected or the picker has no value.
                MessageBox.Show("Please select Will Call trip below.");


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error, Please take a screen shot", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Success means no transport error and a true Result. The message comes from the service's
        /// errorMessage, or from the exception when there was one.
        /// </summary>
        void ClientWillCall_UpdateTimeZoneWillCallTimeCompleted(object sender, UpdateTimeZoneWillCallTimeCompletedEventArgs e)
        {
            UIUpdateAfterWillCallTimeSet(e.Error == null && e.Result, e.Error == null ? e.errorMessage : e.Error.Message);
        }

        void clientWillCall_UpdateEventField1Completed(object sender, UpdateEventField1CompletedEventArgs e)
        {
            UIUpdateAfterWillCallTimeSet(e.Error == null && e.Result, e.Error == null ? e.errorMessage : e.Error.Message);
        }

        /// <summary>
        /// Always re-enables the control. On success it broadcasts the trip change, hides the
        /// prompt and reloads trips. On failure it shows only the error text.
        /// </summary>
        void UIUpdateAfterWillCallTimeSet(bool wasSuccess, String errorMsg)
        {
            IsEnabled = true;
            Cursor = Cursors.Arrow;

            if (wasSuccess)
            {
                _localServiceBusTool.SendTripChanged(_selectedTrip.TripGUID);
                stackPanelWillCallPrompt.Visibility = Visibility.Collapsed;
                MessageBox.Show("Requested pickup time successfully updated.");
                RefreshTripsForCustomer();
            }
            else
            {
                MessageBox.Show("ERROR:" + errorMsg);
            }
        }

        /// <summary>
        /// Returns minutes to add to the will-call time, and 0 unless the checkbox is checked.
        /// Single throws when there are zero or several "WillCallReqTimeOffset" settings, and the
        /// catch turns that into 0. A non-integer value also gives 0, while "15" gives 15.
        /// </summary>
        int GetWillCallOffset()
        {
            if (checkBoxIncludeWillCallOffset.IsChecked != true)
            {
                return 0;
            }
            try
            {
                int offset;
                if (int.TryParse(((App)Application.Current).Settings.Where(x => x.Type == "WillCallReqTimeOffset").Select(x => x.Value).Single().ToString(), out offset))
                {
                    return offset;
                }

                return 0;
            }
            catch
            {
                return 0;
            }

        }

        void checkBoxIncludeWillCallOffset_Checked(object sender, RoutedEventArgs e)
        {
            UpdateWillCallTime();
        }

        private void checkBoxIncludeWillCallOffset_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateWillCallTime();
        }

        /// <summary>
        /// Fills the picker with the current time plus the offset. When time-zone calculation is
        /// on, that time comes from the pickup's coordinates and the current UTC instant; otherwise
        /// it comes from the client clock. A local 10:00 with an offset of 15 shows 10:15. Being
        /// async void, it cannot be awaited by its callers.
        /// </summary>
        async void UpdateWillCallTime()
        {


            if (_selectedTrip == null)
            {
                return;
            }

            _localTZTime = UtilTool.NowForClient();

            if (((App)Application.Current).AllowTimeZoneCalcForWillCall)
            {
                
                _localTZTime = await UtilTool.GetLocalDateTime(_selectedTrip.PickupEvent.EventLocation.Latitude, _selectedTrip.PickupEvent.EventLocation.Longitude, DateTime.UtcNow);
            }
            _localTZTime = _localTZTime.AddMinutes(GetWillCallOffset());



            timePickerReqTime.Value = _localTZTime;

            timePickerReqTime.Refresh();

        }

        /// <summary>
        /// Raised only when someone has subscribed.
        /// </summary>
        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            if (OnDone != null)
            {
                OnDone(this);
            }

        }

        private void btnWillCall_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void btnWillCall_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Hides the lookup area and shows the back panel. Checking "today" fires
        /// radioToday_Checked, and so SetUI, unless it was already checked.
        /// </summary>
        internal void HideCustomerLookup()
        {
            stackPanelCustomerLookup.Visibility = Visibility.Collapsed;
            stackPanelBack.Visibility = Visibility.Visible;
            radioToday.IsChecked = true;
        }

        private void btnTestGoogle_Click(object sender, RoutedEventArgs e)
        {

            GoogleMapsRESTTool googleTool = new GoogleMapsRESTTool();
            googleTool.CalcTravelTime(new Microsoft.Maps.MapControl.WPF.Location(0, 0), new Microsoft.Maps.MapControl.WPF.Location(0, 0), DateTime.Now);
        }

    }
}
