/*
 * Keeps the Home2 page's trip list and its trip-entry time pickers in step with bus messages and
 * with each other. Each service-bus handler takes a TripMsgInfo, moves to the UI thread, finds the
 * matching trip in _allTrips by TripGUID and applies the change while _ignoreEventChanges is
 * raised. Most then notify _ucTripsAddedUserControl, but only for messages from another bus user
 * about a trip that passes the user's funding-source filter. The appointment, pickup and return
 * pickers form a chain: an appointment edit writes the time windows and calls CalculatePickupTime,
 * which sets the pickup picker; the pickup handler writes the pickup time and may set the return
 * picker, whose handler writes the return trip's pickup time. Shared flags such as
 * _ignoreTimeChange, _bIgnoreSchRelatedChanges and _scheduleRelatedChangeMade gate and record
 * these edits, and the remaining handlers swap panels after animations, track the Ctrl key, set up
 * the grid columns once and run the page's load once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.Model;
using SVModel;
using SchAlgoLib.Model;
using CymeVel.User_Controls;
using Microsoft.Win32;
using CymeVel.Controls;
using System.Runtime.InteropServices;
using CymeVel.Tools;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading.Tasks;
using System.Windows.Threading;
using Task = System.Threading.Tasks.Task;

namespace CymeVel.Views
{
    public partial class Home2 : System.Windows.Controls.Page
    {
        #region Service Bus

        /// <summary>
        /// Signal from DropOffPickup
        /// </summary>
        /// <param name="sender"></param>
        private void _localServiceBusTool_OnTripScheduled(object sender)
        {
            // BeginInvoke queues the body on the page's dispatcher and returns at once, so the
            // trip lookup and edits run on the UI thread that owns _allTrips and the controls,
            // some time after this method has returned.
            Dispatcher.BeginInvoke(new Action(() => 
            {
                // The sender object is the message payload itself; a sender of any other type
                // makes this cast throw inside the queued action.
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                // Matching is by TripGUID only; a message for a trip that is not in _allTrips
                // changes nothing and notifies no one.
                if (trip != null)
                {
                    // The run assignment goes onto the trip and onto both its pickup and dropoff
                    // events while _ignoreEventChanges is raised, and the flag is lowered again
                    // before the notification step below.
                    _ignoreEventChanges = true;
                    trip.RunName = tli.RunName;
                    trip.PickupEvent.RunId = tli.RunId;
                    trip.DropoffEvent.RunId = tli.RunId;
                    _ignoreEventChanges = false;
                    // Only messages that another bus user originated are announced; this client's
                    // own scheduling is applied to the trip above but not shown as a change.
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        // An empty FundingSourceIds list means no restriction, so every trip
                        // passes; otherwise the trip's FundingSourceId must be in the list, e.g.
                        // ids {3, 7} let a trip with source 7 through and hold back one with
                        // source 5.
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))
                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// WillCall Ready local event
        /// </summary>
        /// <param name="sender"></param>
        private void _localServiceBusTool_OnTripWillCallReady(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Returns when _allTrips has not been filled yet, so a will-call message that
                // arrives before the trip list exists is dropped.
                if (_allTrips == null)
                {
                    return;
                }
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    _ignoreEventChanges = true;
                    // The trip is marked WasWillCall, and the requested time from the message
                    // becomes both the pickup's ReqTime and its NoSoonerThan, so the earliest
                    // pickup equals the requested time.
                    trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
                    trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = tli.ReqTime;
                    _ignoreEventChanges = false;
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))
                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// UnCancel local event
        /// </summary>
        /// <param name="sender"></param>
        private void _localServiceBusTool_OnTripUnCanceled(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    _ignoreEventChanges = true;
                    // Uncancel only clears IsCanceled; notification follows the same originator
                    // and funding-source rules as the other handlers.
                    trip.IsCanceled = false;
                    _ignoreEventChanges = false;
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))
                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Canceled local event
        /// </summary>
        /// <param name="sender"></param>
        private void _localServiceBusTool_OnTripCanceled(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    _ignoreEventChanges = true;
                    // Cancel only sets IsCanceled; the trip stays in _allTrips.
                    trip.IsCanceled = true;
                    _ignoreEventChanges = false;
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))
                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// AddNewTrip local event
        /// </summary>
        /// <param name="sender"></param>
        private void _localServiceBusTool_OnTripAddNew(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Both the trip list and the grid must exist, because matching trips are appended
                // to _allTrips and the grid is then refiltered.
                if (_allTrips == null || dgAllTrips == null)
                {
                    return;
                }
                // Adds whose recorded sender is this client's own bus user are skipped here.
                if (_localServiceBusTool.AddNewTripMessageServiceBusUserName == _localServiceBusTool.LocalServiceBusUserName)
                {
                    return;
                }
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                // Only a GUID that is not yet in _allTrips leads to an add, so a repeated message
                // for a loaded trip changes nothing.
                if (trip == null)
                {
                    // The service date must fall within the from and to dates selected on the
                    // page, with both bounds inclusive; trips outside the range the grid covers
                    // are not added.
                    if (tli.ServiceDate >= datePickerFromDate.SelectedDate.Value && tli.ServiceDate <= datePickerToDate.SelectedDate.Value)
                    {
                        // The trips to append come from GetAddedTrips, not from the message; each
                        // one that passes the funding-source filter is announced and appended to
                        // _allTrips.
                        var added = _localServiceBusTool.GetAddedTrips();
                        var found = false;
                        foreach (SchTrip t in added)
                        {
                            if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(t.FundingSourceId))
                            {
                                found = true;
                                _ucTripsAddedUserControl.TripAdded(t.TripGUID, tli.Source);
                                _allTrips.Add(t);
                            }
                        }
                        // The grid is refiltered once after the loop, and only when at least one
                        // trip was appended.
                        if (found)
                        {
                            FilterTripsForGrid();
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Remote add/remove
        /// </summary>
        /// <param name="sender"></param>
        private void ServiceBusTool_OnTripChange(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    _ignoreEventChanges = true;
                    // The changed trip is refreshed in place through
                    // _localServiceBusTool.UpdateTrip while _ignoreEventChanges is raised; the
                    // trip object in _allTrips stays the same.
                    _localServiceBusTool.UpdateTrip(trip);
                    _ignoreEventChanges = false;
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))
                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Signal from other client we are unlocked
        /// </summary>
        /// <param name="sender"></param>
        private void ServiceBusTool_OnTripUnlock(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    // Unlock clears the lock flag and the owner for any originator, this client
                    // included, and nothing is announced to _ucTripsAddedUserControl.
                    trip.LockedForEdit = false;
                    trip.LockedBy = string.Empty;
                }
            }));
        }

        /// <summary>
        /// Remote lock
        /// </summary>
        /// <param name="sender"></param>
        private void ServiceBusTool_OnTripLock(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tli = (TripMsgInfo)sender;
                var trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    // The lock records which bus user holds the trip, taken from the message
                    // originator.
                    trip.LockedForEdit = true;
                    trip.LockedBy = tli.MsgOriginator;
                }
            }));
        }
        #endregion

        private void runVerticalDisplayControl_OnDone(object sender)
        {
            // Closing the run display swaps back to the main grid; Hidden keeps the run display's
            // layout space.
            grid1.Visibility = Visibility.Visible;
            gridRunDisplay.Visibility = Visibility.Hidden;
        }

        private void _ucTripFilter_OnDone(object sender)
        {
            // The filter panel stays visible while the fade-out storyboard runs;
            // sbTripFilterFadeOut_Completed hides it once the storyboard ends.
            var sb = (Storyboard)Resources["StoryboardTripFilterFadeOut"];
            sb.Completed += sbTripFilterFadeOut_Completed;
            sb.Begin();
            // The grid is made visible but fully transparent, so it already takes part in layout
            // while the filter fades.
            dgAllTrips.Visibility = Visibility.Visible;
            dgAllTrips.Opacity = 0;
        }

        void sbTripFilterFadeOut_Completed(object sender, EventArgs e)
        {
            _ucTripFilter.Visibility = Visibility.Hidden;
        }
        private void _ucTripFilter_OnFilterChange(object sender)
        {
            // Every change in the filter control reapplies the filter to the trips grid at once.
            FilterTripsForGrid();
        }

        #region DataGrid/Nav Bar
        private void timePickerReturn_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued on the dispatcher, so the reset runs after the Loaded event has finished.
            Dispatcher.BeginInvoke(new Action(() => 
            {
                //Hit problem where bot times were equal, but when u cleared the clear, pickup time changed and appt did not. appt was eq return 
                _ignoreReturnTimeValueChange = true;
                // Reading, clearing and reassigning the same value puts the control through two
                // value changes after it has loaded; _ignoreReturnTimeValueChange keeps
                // timePickerReturn_ValueChanged from writing trip times during both.
                var returnTime = timePickerReturn.Value;
                timePickerReturn.Value = null;
                timePickerReturn.Value = returnTime;
                _ignoreReturnTimeValueChange = false;
            }));
        }

        private void logisticareImportControl_OnBack(object sender)
        {
            // grid1 is made visible at zero opacity before StoryboardImportFadeOut begins, so its
            // appearance is left to that storyboard.
            grid1.Visibility = Visibility.Visible;
            grid1.Opacity = 0;
            StoryboardImportFadeOut.Begin();
        }

        #endregion

        #region Cleanup
        private void Home2_Exit(object sender, EventArgs e)
        {
        }
        #endregion

        private void Home2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                _bCtlKeyDown = false;
            }
        }

        private void Home2_KeyDown(object sender, KeyEventArgs e)
        {
            // _bCtlKeyDown follows either Ctrl key: it is true from a KeyDown of LeftCtrl or
            // RightCtrl until the next KeyUp of either one, and other keys leave it unchanged.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                _bCtlKeyDown = true;
            }
        }

        private void dgAllTrips_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void dgManager_OnInitializeComplete(object sender)
        {
            // Set when the column manager reports that it is finished, so StoryboardLoad_Completed
            // does not build the grid columns again.
            _allTripsGridInitialized = true;
        }

        private void StoryboardLoad_Completed(object sender, EventArgs e)
        {
            // When the load animation ends, the wait indicator stops, the customer lookup is
            // enabled and the wait overlay is hidden.
            indicatorWait.Stop();
            autoCustLookup.IsEnabled = true;
            gridWait.Visibility = Visibility.Hidden;
            // Column setup for dgAllTrips goes through a DataGridColumnManager keyed by GRID_NAME;
            // it starts only while _allTripsGridInitialized is still false, and
            // dgManager_OnInitializeComplete sets that flag later.
            if (_allTripsGridInitialized == false)
            {
                var dgs = new List<DataGrid>();
                dgs.Add(dgAllTrips);
                var columnManager = new DataGridColumnManager(GRID_NAME, dgs);
                // The completion handler is attached before InitalizeGrids is called, so a
                // completion raised during that call is still received.
                columnManager.OnInitializeComplete += dgManager_OnInitializeComplete;
                columnManager.InitalizeGrids();
            }
        }

        #region Schedule Review

        /// <summary>
        /// The appointment time is the dropoff's NoLaterThan (which validation, the grid and the
        /// pickup calculation read); the pickup's NoLaterThan takes the same time.
        /// </summary>
        private void timePickerAppt_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // While _ignoreTimeChange is set, picker changes leave the trip and the pickup picker
            // untouched.
            if (_ignoreTimeChange)
            {
                return;
            }
            var trip = (SchTrip)DataContext;
            if (e.NewValue == null && e.OldValue != null)
            {//user wants to clear, but this control does not support it
                // A clear is undone by putting the previous value back, so a set appointment time
                // cannot be emptied from here.
                timePickerAppt.Value = ((DateTime)e.OldValue);
            }
            // Only appointment trips take this picker's value; for any other trip type the change
            // is ignored.
            if (trip != null && trip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                try
                {
                    // The times are compared as short time strings, so only the hour and minute in
                    // the current culture's format count: 09:30 on a base date equals 09:30 on the
                    // service date and writes nothing, while 09:45 replaces both NoLaterThan
                    // values.
                    if (timePickerAppt.Value != null)
                    {
                        //this seems to come in as base date in v4. handle it.
                        if (trip.PickupEvent.NoLaterThan.Value.ToShortTimeString() != timePickerAppt.Value.Value.ToShortTimeString())
                        {
                            if (_bIgnoreSchRelatedChanges == false)
                            {
                                _scheduleRelatedChangeMade = true;
                            }
                            // The pickup and dropoff NoLaterThan get the same value, so the
                            // appointment is the latest time for both events.
                            trip.PickupEvent.NoLaterThan = trip.DropoffEvent.NoLaterThan = timePickerAppt.Value;
                        }
                    }
                }
                catch
                {
                    // Reached when the comparison throws, for example when the pickup's
                    // NoLaterThan has no value yet; the picker value is then written without
                    // comparison and counted as a change.
                    if (_bIgnoreSchRelatedChanges == false)
                    {
                        _scheduleRelatedChangeMade = true;
                    }
                    trip.PickupEvent.NoLaterThan = trip.DropoffEvent.NoLaterThan = timePickerAppt.Value;
                }
                // The pickup is recalculated after every appointment change that gets this far,
                // even when the times compared equal, unless schedule-related changes are being
                // ignored.
                if (_bIgnoreSchRelatedChanges == false)
                {
                    CalculatePickupTime();
                }
            }
        }

        void CalculatePickupTime()
        {
            var trip = (SchTrip)DataContext;
            if (trip != null && trip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                // The mode is a setting string: text containing "Calculate" selects the
                // travel-time calculation and text containing "Static" a fixed offset from the
                // appointment, while any other text leaves the pickup picker as it is.
                if (_settingPickupTimeCalcMode.Value.IndexOf("Calculate") >= 0)
                {
                    if (trip.DropoffEvent.NoLaterThan != null)
                    {//you cant calculate w/o appt time
                        // Both ends need coordinates, and a latitude of 0 counts as no location;
                        // then nothing is set, yet the return below still skips the static mode.
                        if (timePickerAppt.Value != null && trip.PickupEvent.EventLocation != null && trip.DropoffEvent.EventLocation != null &&
                            trip.PickupEvent.EventLocation.Latitude != 0 && trip.DropoffEvent.EventLocation.Latitude != 0)
                        {
                            GeometricsBLL gbll = new GeometricsBLL();
                            WorldPoint wpPickup = gbll.ToWorld(trip.PickupEvent.EventLocation.Latitude, trip.PickupEvent.EventLocation.Longitude);
                            WorldPoint wpDropoff = gbll.ToWorld(trip.DropoffEvent.EventLocation.Latitude, trip.DropoffEvent.EventLocation.Longitude);
                            // The travel start joins the trip's service date to the picker's hour,
                            // minute and second, so the travel-time lookup gets the real service
                            // day rather than the picker's date part.
                            var dt = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day,
                                timePickerAppt.Value.Value.Hour, timePickerAppt.Value.Value.Minute, timePickerAppt.Value.Value.Second);
                            // Worked example: an appointment at 10:00, a travel time of 25 minutes
                            // and an offset setting of 10 give tsTravel of 35 minutes and a pickup
                            // of 09:25.
                            var tsTravel = SchAlgoLibHelper.TravelTime(new WorldLine(wpPickup, wpDropoff), dt);
                            //add offset mins
                            tsTravel = tsTravel.Add(TimeSpan.FromMinutes(Convert.ToInt32(_settingPickupTimeOffsetMinutes.Value)));
                            // Dispatcher.Invoke runs the assignment synchronously on the picker's
                            // thread, so the value read back below is the one just set, and the
                            // assignment also passes through timePickerPickup_ValueChanged.
                            timePickerPickup.Dispatcher.Invoke(new Action(() => 
                            {
                                timePickerPickup.Value = dt - tsTravel;
                            }));
                            try
                            {
                                //adjust for vio system settings
                                var newReqPickupTime = timePickerPickup.Value.Value;
                                // The app-wide ApptTimeOffset minutes are subtracted when
                                // VioSetBatch is loaded, then the load time of the pickup's space
                                // type; continuing the example, an offset of 5 and a load time of
                                // 3 minutes move 09:25 to 09:17.
                                newReqPickupTime -= ((App)Application.Current).VioSetBatch == null ? TimeSpan.FromMinutes(0) : TimeSpan.FromMinutes(((App)Application.Current).VioSetBatch.ApptTimeOffset);

                                // The space type must be a key in SpaceTypeDictionary; if this
                                // lookup or any other step in the try throws, the exception is
                                // swallowed and the picker keeps the travel-time pickup set above.
                                var st = ((App)Application.Current).SpaceTypeDictionary[trip.PickupEvent.SpaceType];
                                newReqPickupTime -= st.LoadTime;
                                timePickerPickup.Dispatcher.Invoke(new Action(() =>
                                {
                                    timePickerPickup.Value = newReqPickupTime;
                                }));
                            }
                            catch
                            {

                            }
                        }
                        return;
                    }
                }
                // Static mode can also follow calculate mode when the dropoff has no NoLaterThan,
                // if the setting text contains "Static" as well.
                if (_settingPickupTimeCalcMode.Value.IndexOf("Static") >= 0)
                {
                    if (timePickerAppt.Value != null)
                    {
                        // The pickup is the appointment minus the offset, keeping the
                        // appointment's date part: 10:00 with an offset of 30 gives 09:30.
                        var newReqPickupTime = timePickerAppt.Value.Value.AddMinutes(-Convert.ToInt32(_settingPickupTimeOffsetMinutes.Value));
                        timePickerPickup.Dispatcher.Invoke(new Action(() =>
                        {
                            timePickerPickup.Value = newReqPickupTime;
                        }));
                    }
                }
            }
        }

        private void ucPatientInfo_OnHomeAddressChange(object sender)
        {
            //not exactly how i would want it. i put an address in, save, and if they edit that address it is not persisted to the trip
            if (_bTripDetailVisible == true)
            {
                // While the trip detail is open, the changed address is copied into each tab's
                // unsaved trip, meaning one with an empty TripGUID; trips that already have a GUID
                // keep their stored location.
                foreach (TabItem ti in tabControlCharges.Items)
                {
                    var trip = (SchTrip)((ChargeControl)ti.Content).DataContext;
                    SVModel.Customer customer = (SVModel.Customer)ucPatientInfo.DataContext;
                    if (trip.TripGUID == Guid.Empty)
                    {
                        NAddressLocation theTripLoc = null;
                        // Appointment trips take the address at the pickup, and every other trip
                        // type takes it at the dropoff.
                        if (trip.TheTripType == RunEventEnum.TripType.Appointment)
                        {
                            theTripLoc = trip.PickupEvent.EventLocation;
                        }
                        else
                        {
                            theTripLoc = trip.DropoffEvent.EventLocation;
                        }
                        // A null or empty customer location name is stored as an empty string; the
                        // other fields, coordinates included, are copied as they are.
                        theTripLoc.LocationName = string.IsNullOrEmpty(customer.LocationName) ? string.Empty : customer.LocationName;
                        theTripLoc.Address = customer.Address;
                        theTripLoc.Address1 = customer.Address1;
                        theTripLoc.City = customer.City;
                        theTripLoc.State = customer.State;
                        theTripLoc.Zip = customer.Zip;
                        theTripLoc.Latitude = customer.Latitude;
                        theTripLoc.Longitude = customer.Longitude;
                    }
                }
            }
            else //when we get here the new customer is not from an existing run/trip
            {
                // Outside the trip detail, the sender's customer is shown on the map; a latitude
                // of 0 counts as no coordinates and leaves the map as it is.
                var customer = (SVModel.Customer)((PatientInfoControl1)sender).DataContext;
                if (customer.Latitude != 0)
                {
                    // The customer layer is cleared first, so only one marker is shown, and the
                    // view is then centred on it at zoom level 17.
                    mapMain.mapLayerCustLoc.Children.Clear();
                    Button btn = new Button();
                    btn.Style = (Style)App.Current.Resources["RoundButtonBlueSmall"];
                    Microsoft.Maps.MapControl.WPF.Location theLoc = new Microsoft.Maps.MapControl.WPF.Location(customer.Latitude, customer.Longitude);
                    mapMain.mapLayerCustLoc.AddChild(btn, theLoc, Microsoft.Maps.MapControl.WPF.PositionOrigin.Center);
                    mapMain.SetView(theLoc, 17);
                }
            }
        }

        private void timePickerPickup_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_ignoreTimeChange)
            {
                return;
            }
            if (e.NewValue == null && e.OldValue != null)
            {//user wants to clear, but this control does not support it
                // As with the appointment, a clear is undone by restoring the previous value.
                timePickerPickup.Value = ((DateTime)e.OldValue);
            }
            // _bIgnorePickupTimeChange gates the trip writes and the return-time update below,
            // while the restore above still happens.
            if (_bIgnorePickupTimeChange == false)
            {
                PrintTripTypes("timePickerPickup_ValueChanged");
                var trip = (SchTrip)DataContext;
                if (trip != null && trip.TheTripType == RunEventEnum.TripType.Appointment)
                {
                    try
                    {
                        if (timePickerPickup.Value != null)
                        {
                            // Compared by short time string, as for the appointment; a different
                            // time becomes both ReqTime and NoSoonerThan. A ReqTime with no value
                            // throws into the catch, which writes the picker value anyway.
                            if (trip.PickupEvent.ReqTime.Value.ToShortTimeString() != timePickerPickup.Value.Value.ToShortTimeString())
                            {
                                if (_bIgnoreSchRelatedChanges == false)
                                {
                                    _scheduleRelatedChangeMade = true;
                                }
                                trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = timePickerPickup.Value; //this seems to come in as base date in v4. handle it.
                            }
                        }
                    }
                    catch
                    {
                        if (_bIgnoreSchRelatedChanges == false)
                        {
                            _scheduleRelatedChangeMade = true;
                        }
                        trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = timePickerPickup.Value;
                    }
                    // With more than one charge tab and will-call not checked, the return time
                    // comes from the appointment, not from the pickup: an appointment at 10:00
                    // with a return offset setting of 60 gives 11:00, and a setting of exactly "0"
                    // clears the return picker.
                    if (tabControlCharges.Items.Count > 1)
                    {
                        if (timePickerAppt.Value != null)
                        {
                            // An unchecked or indeterminate will-call box counts as not will-call.
                            if (checkBoxWillCall.IsChecked.HasValue == false || checkBoxWillCall.IsChecked.Value == false)
                            {
                                if (_settingReturnTimeOffsetMinutes.Value != "0")
                                {
                                    timePickerReturn.Dispatcher.Invoke(new Action(() => 
                                    {
                                        timePickerReturn.Value = timePickerAppt.Value.Value.AddMinutes(Convert.ToInt32(_settingReturnTimeOffsetMinutes.Value));
                                    }));
                                }
                                else
                                {
                                    timePickerReturn.Dispatcher.Invoke(new Action(() =>
                                    {
                                        timePickerReturn.Value = null;
                                    }));
                                }
                            }
                        }
                    }
                }
            }
        }

        void PrintTripTypes(string msg)
        {
            foreach (TabItem tab in tabControlCharges.Items)
            {
                var trip = (SchTrip)((ChargeControl)tab.Content).DataContext;
            }
        }

        private void timePickerReturn_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_ignoreTimeChange)
            {
                return;
            }
            // _ignoreReturnTimeValueChange is raised while timePickerReturn_Loaded resets the
            // picker, so those resets write nothing to any trip.
            if (_ignoreReturnTimeValueChange == false)
            {
                var trip = (SchTrip)DataContext;
                if (trip != null)
                {
                    PrintTripTypes("timePickerReturn_ValueChanged");
                    // On a return trip's own page, the picker sets that trip's ReqTime and
                    // NoSoonerThan, using the same short-time comparison and catch path as the
                    // other pickers.
                    if (trip.TheTripType == RunEventEnum.TripType.Return)
                    {
                        try
                        {
                            if (timePickerReturn.Value != null)
                            {
                                if (timePickerReturn.Value.Value.ToShortTimeString() != trip.PickupEvent.ReqTime.Value.ToShortTimeString())
                                {
                                    if (_bIgnoreSchRelatedChanges == false)
                                    {
                                        _scheduleRelatedChangeMade = true;
                                    }
                                    trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = timePickerReturn.Value; //this seems to come in as base date in v4. handle it.
                                }
                            }
                        }
                        catch
                        {
                            if (_bIgnoreSchRelatedChanges == false)
                            {
                                _scheduleRelatedChangeMade = true;
                            }
                            trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = timePickerReturn.Value;
                        }
                    }
                    else if (trip.TripGUID == Guid.Empty && tabControlCharges.Items.Count > 1)
                    {
                        SchTrip tripAfter = null;
                        foreach (TabItem tab in tabControlCharges.Items)
                        {
                            tripAfter = (SchTrip)((ChargeControl)tab.Content).DataContext;
                            if (tripAfter.TheTripType == RunEventEnum.TripType.Return)
                            {
                                break;
                            }
                        }
                        // The type is checked again because the loop leaves tripAfter on the last
                        // tab's trip when no tab holds a return trip; in that case nothing is
                        // written.
                        if (tripAfter != null && tripAfter.TheTripType == RunEventEnum.TripType.Return)
                        {
                            try
                            {
                                if (timePickerReturn.Value != null)
                                {
                                    if (tripAfter.PickupEvent.ReqTime.Value.ToShortTimeString() != timePickerReturn.Value.Value.ToShortTimeString())
                                    {
                                        if (_bIgnoreSchRelatedChanges == false)
                                        {
                                            _scheduleRelatedChangeMade = true;
                                        }
                                        tripAfter.PickupEvent.ReqTime = tripAfter.PickupEvent.NoSoonerThan = timePickerReturn.Value; //this seems to come in as base date in v4. handle it.
                                    }
                                }
                            }
                            catch
                            {
                                if (_bIgnoreSchRelatedChanges == false)
                                {
                                    _scheduleRelatedChangeMade = true;
                                }
                                tripAfter.PickupEvent.ReqTime = tripAfter.PickupEvent.NoSoonerThan = timePickerReturn.Value;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Home Map
        private void mapMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // After a resize, the current trip is drawn again with false as the second argument,
            // and _lastTripShownOnMap is reset to null first.
            var trip = (SchTrip)DataContext;
            if (trip != null)
            {
                _lastTripShownOnMap = null;
                ShowTripOnMap(trip, false);
            }
        }
        #endregion
        private void Home2_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised more than once for a page, for example when it is shown again;
            // alreadyLoaded makes LoadIt run only the first time for this instance.
            if (!alreadyLoaded)
            {
                LoadIt();
                alreadyLoaded = true;
            }
        }
    }
}
