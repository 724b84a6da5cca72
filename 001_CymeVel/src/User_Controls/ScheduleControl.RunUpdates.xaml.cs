/*
 * Chooses which runs appear in the run combo box and merges run, unscheduled-trip and GPS-ping
 * updates from the server into the control's local state. BindRunCombo filters _runList by
 * context, the run selection in tfHolder, the user's vehicle ids, the vehicle-group picker and the
 * canceled-runs checkbox, then restores the earlier selection. UpdateRunsAndPings sends the
 * selected runs' last-modified times and the GUIDs of unscheduled trips to GetUpdatedRuns1Async.
 * Its completion handler passes changed runs and trips to ProcessUpdatedRuns and pings to
 * ProcessLastPings, refreshes break info and status, rebinds the event grid and raises
 * OnUpdateRunAndPingsComplete. _savingSchedulingResult stops a new request while one is
 * outstanding, and the remaining members build gradient brushes and handle navigation buttons.
 */
namespace CymeVel.User_Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using CymeVel.Model;
    using CymeVel.Tools;
    using CymeVel.Utils;
    using SchAlgoLib.Model;
    using SVModel;
    using CymeVel.SVServiceReference;

    public partial class ScheduleControl : UserControl
    {
        /// <summary>
        /// Rebuilds the run combo's items from _runList and keeps the selected run if it still
        /// passes the filters. On the first call the vehicle-group dropdown is not yet initialized,
        /// so no group filter applies; the dropdown is initialized at the end of that call.
        /// </summary>
        public void BindRunCombo()
        {


            // An empty list means no group filter: every group filter below passes any run when
            // the count is zero.
            List<Guid> selectedVehicleGroups = new List<Guid>();
            var values = this.cboVehicGroup.ItemsSource as ObservableCollection<VehicleGroupSelect>;
            // Before initialization the dropdown's items are not read, so every vehicle group
            // passes on the first bind.
            if (_didVehicGroupInit)
            {
                // not during initialization
                foreach (var vg in values)
                {
                    if (vg.Selected)
                    {
                        selectedVehicleGroups.Add(vg.VehicleGroup.VehicleGroupId);
                    }
                }
            }

            IEnumerable<SchRun> displayableRuns = null;

            // Branch for a set, non-Dispatch context with a run selection: only selected runs are
            // listed, and canceled ones only when the checkbox is checked.
            if (_context != default(Context) && tfHolder.SelectedRuns != null && _context != Context.Dispatch)
            {
                // A deferred query, so it is evaluated again each time the Contains filter below
                // enumerates it.
                IEnumerable<int> selectedRuns = (from y in tfHolder.SelectedRuns where y.Selected == true select y.Run.RunId).Distinct();

                displayableRuns =
                         _runList
                         .Where(x => (RunConformsToFilters == null || RunConformsToFilters(x)))
                         .Where(x => checkBoxShowCanceledRuns.IsChecked.Value || !x.IsCanceled)
                         .Where(x => selectedRuns.Contains(x.RunId))
                         .Where(x => selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))
                         .OrderBy(x => x.RunName);
            }
            else
            {
                // Users with assigned vehicle ids see only runs on those vehicles; the two inner
                // branches otherwise match the ones for users without vehicle ids.
                if (((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
                {
                    // Filter for vehicles on edit sceen
                    if (tfHolder.SelectedRuns == null)
                    {
                        displayableRuns =
                             _runList
                             .Where(x => (RunConformsToFilters == null || RunConformsToFilters(x)))
                             .Where(x => (checkBoxShowCanceledRuns.IsChecked.Value || !x.IsCanceled))
                             .Where(x => (((App)Application.Current).User.VehicleIds.Contains(x.VehicleId)))
                             .Where(x => selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))
                             .OrderBy(x => x.RunName);
                    }
                    else
                    {
                        // A run passes if it is selected, or if it is canceled and the checkbox is
                        // checked. A selected canceled run therefore still shows when the checkbox
                        // is unchecked, unlike the Dispatch-excluded branch above.
                        displayableRuns =
                                _runList
                                .Where(x => (RunConformsToFilters == null || RunConformsToFilters(x)))
                                .Where(
                                  x =>
                                  tfHolder.SelectedRuns.Any(s => s.Selected && s.Run.RunId.Equals(x.RunId))
                                  || (checkBoxShowCanceledRuns.IsChecked.Value && x.IsCanceled))
                                .Where(x => (((App)Application.Current).User.VehicleIds.Contains(x.VehicleId)))
                                .Where(x => selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))
                                .OrderBy(x => x.RunName);

                    }
                }
                else
                {
                    if (tfHolder.SelectedRuns == null)
                    {
                        displayableRuns =
                             _runList
                             .Where(x => (RunConformsToFilters == null || RunConformsToFilters(x)))
                             .Where(x => (checkBoxShowCanceledRuns.IsChecked.Value || !x.IsCanceled))
                             .Where(x => selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))
                             .OrderBy(x => x.RunName);
                    }
                    else
                    {
                        displayableRuns =
                                  _runList
                                 .Where(x => (RunConformsToFilters == null || RunConformsToFilters(x)))
                                 .Where(
                                   x =>
                                   tfHolder.SelectedRuns.Any(s => s.Selected && s.Run.RunId.Equals(x.RunId))
                                   || (checkBoxShowCanceledRuns.IsChecked.Value && x.IsCanceled))
                                 .Where(x => selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))
                                 .OrderBy(x => x.RunName);

                    }
                }
            }

            // The current selection is read before ItemsSource is replaced so the same run can be
            // reselected by RunId afterwards.
            SchRun currentlySelectedRun = (SchRun)ComboBoxRun.SelectedItem;

            // displayableRuns is a deferred LINQ query, so the filters, including the checkbox
            // state, are evaluated when the combo enumerates it on the UI thread.
            ComboBoxRun.Dispatcher.Invoke((Action)(() => ComboBoxRun.ItemsSource = displayableRuns));

            if (displayableRuns != null)
            {
                if (currentlySelectedRun != null)
                {
                    // Matching by RunId finds the run in the new sequence even when it is a
                    // different object; if the run was filtered out, the selection becomes null.
                    var matchingRun = displayableRuns.Where(x => x.RunId == currentlySelectedRun.RunId).FirstOrDefault();
                    ComboBoxRun.Dispatcher.Invoke((Action)(() => ComboBoxRun.SelectedItem = matchingRun));
                }
                else
                {
                    // With nothing selected before, the first run by name with a positive
                    // estimated distance is chosen: runs "A" at 0 miles and "B" at 12.5 give "B";
                    // if no run has distance, the selection is null.
                    ComboBoxRun.Dispatcher.Invoke((Action)(() => ComboBoxRun.SelectedItem = displayableRuns.Where(x => x.EstimatedDistanceInMiles > 0).FirstOrDefault()));
                }
            }
            else
            {
                ComboBoxRun.Dispatcher.Invoke((Action)(() => ComboBoxRun.SelectedItem = null));
            }

            // Runs once, after the first bind, so that bind shows runs from all vehicle groups.
            if (!_didVehicGroupInit)
            {
                // we need all runs from all vehicle groups displayed on startup
                InitVehicGroupDropDown();
                _didVehicGroupInit = true;
            }

        }
        /// <summary>
        /// Redraws the map's unscheduled-trip layer for the trip selected in the unscheduled grid,
        /// then refreshes that grid; the layer is cleared first so earlier trip shapes do not
        /// remain.
        /// </summary>
        public void UpdateSchTripCompleted()
        {
            var selTrip = (SchTrip)DataGridUnsch.SelectedItem;
            myMap.MapLayerUnsch.Children.Clear();
            this.ShowUnschTrip(selTrip, null);
            this.UpdateUnschGrid();
        }

        /// <summary>
        /// Builds the request data for GetUpdatedRuns1Async: one RunAbstract per selected
        /// non-canceled run, plus, through the out parameter, the GUIDs of every trip in _allTrips
        /// that has no TripRun.
        /// </summary>
        private ObservableCollection<RunAbstract> CreateRunAbstractList(out ObservableCollection<Guid> unschTripsGUIDS)
        {
            var runAbstractList = new ObservableCollection<RunAbstract>();

            // Only selected, non-canceled runs are sent with their last-modified times, so the
            // server can return just the runs that changed since then. With no run selection,
            // every run is treated as selected.
            IEnumerable<int> selectedRuns = tfHolder.SelectedRuns == null
                ? _runList.Select(x => x.RunId).Distinct()
                : (from x in tfHolder.SelectedRuns where x.Selected == true select x.Run.RunId).Distinct();
            // ToList takes a snapshot, so a run whose RunId appears more than once in _runList
            // yields one RunAbstract for each copy.
            foreach (var run in _runList.Where(x => !x.IsCanceled && selectedRuns.Contains(x.RunId)).ToList())
            {
                // Only RunId and LastModDateTime carry data; ServiceIdList is always sent as null.
                var ra = new RunAbstract()
                {
                    RunId = run.RunId,
                    LastModDateTime = run.LastModDateTime,
                    ServiceIdList = null,
                };
                runAbstractList.Add(ra);
            }



            // Trips with a null TripRun are the unscheduled ones; their GUIDs are sent so the
            // reply can name unscheduled trips to delete and to add.
            unschTripsGUIDS = new ObservableCollection<Guid>();

            foreach (var trip in _allTrips.Where(x => x.TripRun == null))
            {
                unschTripsGUIDS.Add(trip.TripGUID);
            }
            return runAbstractList;

        }

        /// <summary>
        /// Starts an asynchronous update of runs and pings unless a request is outstanding or the
        /// application is displaying scheduling results; the reply is handled by
        /// client_GetUpdatedRuns1Completed.
        /// </summary>
        public void UpdateRunsAndPings()
        {
            if (!_savingSchedulingResult && !((App)Application.Current).DisplayingSchResults)
            {
                ObservableCollection<Guid> unschTripsGUIDS;

                ObservableCollection<RunAbstract> runAbstractList = CreateRunAbstractList(out unschTripsGUIDS);

                var client = ((App)Application.Current).GetSVServiceClient();
                // Set before the call so a second call made before the reply arrives skips the
                // request; the completion paths clear it.
                _savingSchedulingResult = true;
                client.GetUpdatedRuns1Completed += new EventHandler<GetUpdatedRuns1CompletedEventArgs>(client_GetUpdatedRuns1Completed);
                // The date is today's date formatted with the current culture's short date
                // pattern.
                client.GetUpdatedRuns1Async(((App)Application.Current).WCFToken,
                    ((App)(Application.Current)).User.SVClientId, DateTime.Today.ToShortDateString(), runAbstractList, unschTripsGUIDS);
            }
        }
        /// <summary>
        /// Handles the server reply. A non-null Result is merged into local runs, trips and pings;
        /// a null Result or any exception resets the UI, zeroes the update counters and still
        /// raises OnUpdateRunAndPingsComplete.
        /// </summary>
        private void client_GetUpdatedRuns1Completed(object sender, GetUpdatedRuns1CompletedEventArgs e)
        {
            try
            {
                if (e.Result != null)
                {
                    // Held true while the merge changes runs and events, and set back to false
                    // only after vehicle locations are refreshed on the success path.
                    _ignoreEventChanges = true;

                    ProcessUpdatedRuns(e.Result, e.unschTripsToToDelete, e.unschTripsToAdd);

                    _savingSchedulingResult = false;

                    // Pings are cached per vehicle; break info is also passed so runs with a
                    // current ping get their break fields set there.
                    ProcessLastPings(e.lastPings, e.runBreakInfo);

                    // Every local run gets break info from the reply when it has an entry, then
                    // has its run info filled in and its status updated; runs without an entry
                    // keep their earlier break values and call UpdateStatus with null.
                    foreach (var run in _runList)
                    {
                        RunBreakInfo runBrInfo = null;
                        if (e.runBreakInfo.ContainsKey(run.RunId))
                        {
                            runBrInfo = e.runBreakInfo[run.RunId];

                            run.BreakStart = runBrInfo.BreakStart;
                            run.BreakEnd = runBrInfo.BreakEnd;
                            run.MaxBreakMinutes = runBrInfo.MaxBreakMinutes;
                        }
                        SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
                        run.UpdateStatus(runBrInfo);
                    }

                    SchRun selRun = (SchRun)this.ComboBoxRun.SelectedItem;
                    // The event grid is rebound only when the selected run is among the runs the
                    // server returned as changed.
                    if (selRun != null && e.Result.Where(x => x.RunId == selRun.RunId).Count() > 0)
                    {
                        // Single requires the selected run to occur exactly once in _runList, and
                        // it throws otherwise.
                        var localRun = _runList.Where(x => x.RunId == selRun.RunId).Single();
                        this.DataGrid1.Dispatcher.Invoke(() =>
                        {
                            // ItemsSource is cleared and IsEnabled toggled before the new view is
                            // assigned, all on the grid's dispatcher thread.
                            this.DataGrid1.ItemsSource = null;
                            this.DataGrid1.IsEnabled = false;
                            this.DataGrid1.IsEnabled = true;
                            // Canceled events are never shown. With the performed checkbox
                            // unchecked, an event is shown only if it lacks an arrival time or a
                            // perform time; an event with both is hidden.
                            this.DataGrid1.ItemsSource = new ListCollectionView(
                          localRun
                         .Events
                         .Where(x => !x.IsCanceled && (this.checkBoxDispayPerformed.IsChecked == true || (x.ArriveDateTime.HasValue == false || x.PerformDateTime.HasValue == false)))
                         .ToList());
                        });

                    }

                    if (OnUpdateRunAndPingsComplete != null)
                    {
                        OnUpdateRunAndPingsComplete(this);
                    }
                    this.UpdateVehicleLocations();
                    _ignoreEventChanges = false;
                    this.IsEnabled = true;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
                else
                {
                    // A null Result is counted as a failure: the control is re-enabled and the
                    // counters are zeroed.
                    this.IsEnabled = true;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    _savingSchedulingResult = false;
                    this.NumRecreatedRuns = 0;
                    this.NumUpdatedRuns = 0;
                    if (OnUpdateRunAndPingsComplete != null)
                    {
                        OnUpdateRunAndPingsComplete(this);
                    }

                    // An email is sent on every tenth null reply, so the 10th, 20th and 30th
                    // trigger one; email failures are ignored.
                    ++_numGetUpdatedRunsNullError;
                    if (_numGetUpdatedRunsNullError % 10 == 0)
                    {
                        try
                        {
                            var sb = "GetUpdatedRuns1 Returned NULL: " + _numGetUpdatedRunsNullError.ToString();
                            EmailSendUpdateRunsError(sb);
                        } catch { }
                    }

                }
            }
            catch (Exception ex)
            {
                this.IsEnabled = true;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                _savingSchedulingResult = false;
                this.NumRecreatedRuns = 0;
                this.NumUpdatedRuns = 0;
                if (OnUpdateRunAndPingsComplete != null)
                {
                    OnUpdateRunAndPingsComplete(this);
                }

                // Exceptions use their own counter and send an email on every tenth one, with the
                // message, stack trace and inner exception message.
                ++_numGetUpdatedRunsAsyncError;
                if (_numGetUpdatedRunsAsyncError % 10 == 0)
                {
                    try
                    {
                        var sb = "GetUpdatedRuns1 Exception, Number Errors: " + _numGetUpdatedRunsAsyncError.ToString() + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.InnerException?.Message;
                        EmailSendUpdateRunsError(sb);
                    }
                    catch { }
                }

            }
        }
        /// <summary>
        /// Sends an error report through the report service with the current user's client id,
        /// email, edit permission and employee id, the client name suffixed with the application
        /// version. The call is asynchronous and any exception while starting it is ignored.
        /// </summary>
        private void EmailSendUpdateRunsError(string strMessage)
        {
            try
            {
                var client = ((App)Application.Current).GetReportServiceClient();
                client.EmailClientErrorAsync(
                    new NEmployee
                    {
                        SVClientId = ((App)(Application.Current)).User.SVClientId,
                        Email = ((App)(Application.Current)).User.Email,
                        SVClientName = ((App)(Application.Current)).User.SVClientName + "- " + VersionObject.APP_VERSION,
                        AllowScheduleEdit = ((App)(Application.Current)).User.AllowScheduleEdit,
                        EmployeeId = ((App)(Application.Current)).User.EmployeeId
                    }, strMessage);
            }
            catch { }

        }
        /// <summary>
        /// Merges the server's changed runs into the matching local SchRun objects, then applies
        /// unscheduled-trip deletions and additions to _allTrips. Any exception stops the merge and
        /// raises OnUpdateRunAndPingsComplete; the caller's handler then continues with pings and
        /// status.
        /// </summary>
        private void ProcessUpdatedRuns(ObservableCollection<NRun> runList, ObservableCollection<Guid> unschTripsToToDelete, NSchDay unschTripsToAdd)
        {
            try
            {
                // Funding-source restrictions are applied to the incoming server runs before
                // anything is copied into local runs.
                foreach (var localRun in runList)
                {
                    UtilTool.RemoveEventsFromRunBasedOnFundingSourceRestrictions(localRun);
                }
                _savingSchedulingResult = false;
                // NumUpdatedRuns counts every returned run; NumRecreatedRuns counts those whose
                // events are rebuilt below.
                this.NumUpdatedRuns = runList.Count;
                this.NumRecreatedRuns = 0;
                foreach (var run in runList)
                {
                    // Single throws when a returned run is missing locally or occurs twice, which
                    // ends the merge through the catch.
                    var myRun = _runList.Single(x => x.RunId == run.RunId);

                    myRun.DriverFirstName = run.DriverFirstName;
                    myRun.DriverLastName = run.DriverLastName;
                    myRun.DirverMiddleName = run.DirverMiddleName;
                    myRun.DriverNameSummary = run.DriverNameSummary;

                    myRun.LastModDateTime = run.LastModDateTime;

                    bool isSameRunStructure = false;
                    // The event count is converted to a trip count by removing two events and
                    // halving with integer division: 12 events give 5 trips, and so do 13. A count
                    // that differs from NumTrip sends the run to a full rebuild.
                    if ((run.Events.Count - 2) / 2 != myRun.NumTrip)
                    {
                        isSameRunStructure = true;
                    }
                    else
                    {
                        // Events are compared by position; each event is updated in place until an
                        // event that has a trip GUID carries a different ServiceId. Events before
                        // that point have already been reinitialized when the rebuild starts.
                        for (int i = 0; i < run.Events.Count; i++)
                        {
                            var newEvent = run.Events[i];
                            var oldEvent = (SchEvent)myRun.Events[i];
                            if (newEvent.TripGUID != Guid.Empty &&
                                newEvent.ServiceId != oldEvent.ServiceId)
                            {
                                isSameRunStructure = true;
                                break;
                            }
                            oldEvent.Initalize(newEvent, newEvent.SpaceType, newEvent.IsCanceled, newEvent.AuthNo, newEvent.Other, newEvent.Other1, newEvent.OtherMulti, newEvent.TripCharge,
                                newEvent.PayeeTripCharge,_context==Context.Dispatch);
                        }
                    }

                    // Rebuilding replaces the whole event list with new SchEvent objects made from
                    // the server events, discarding the local event objects.
                    if (isSameRunStructure)
                    {
                        ++NumRecreatedRuns;

                        myRun.Events = new List<IRunEvent>();
                        foreach (var evt in run.Events)
                        {
                            var newEvent = new SchEvent(evt, _context == Context.Dispatch);
                            myRun.Events.Add(newEvent);
                        }
                    }

                }


                // processing of deleted trips
                if (unschTripsToToDelete.Count() > 0)
                {
                    // Each GUID is checked against every run's events before deciding: if a run
                    // holds the trip it is kept and attached to that run, otherwise it is removed
                    // from _allTrips.
                    foreach (var tripGUID in unschTripsToToDelete)
                    {
                        // final check os a trip was scheduled on some run
                        bool tripBelongsToRun = false;
                        SchRun run = null;
                        foreach (var r in _runList)
                        {
                            if (tripBelongsToRun = r.Events.Where(x => x.TripGUID == tripGUID).Count() > 0)
                            {
                                run = r;
                                tripBelongsToRun = true;
                                break;
                            }
                        }
                        if (tripBelongsToRun)
                        {
                            // just set TripRun so its not a part of unscheduled trips anymore                        
                            var trip = _allTrips.Where(x => x.TripGUID == tripGUID).Single();
                            trip.TripRun = run;
                        }
                        else
                        {
                            // remove from unsch trips
                            var trip = _allTrips.Where(x => x.TripGUID == tripGUID).FirstOrDefault();
                            if (trip != null)
                            {
                                _allTrips.Remove(trip);
                            }
                    
                        }
                    }
                    // The grid refresh and notification happen only when a listener is attached.
                    if (this.OnUnschListChanged != null)
                    {
                        this.UpdateUnschGrid();
                        this.OnUnschListChanged(this);
                    }
                }

                // Each added trip replaces any trip with the same GUID, so a repeated addition
                // leaves a single copy.
                if (unschTripsToAdd != null && unschTripsToAdd.NSchTripList.Count() > 0)
                {
                    foreach (var scTrip in unschTripsToAdd.NSchTripList)
                    {
                        // in case that given trip is already in _allTrips, remove
                        var trip = _allTrips.Where(x => x.TripGUID == scTrip.TripGUID).FirstOrDefault();
                        if (trip != null)
                        {
                            _allTrips.Remove(trip);
                        }


                        // The pickup customer must occur exactly once in the reply's CustomerList,
                        // or Single throws.
                        var customer = unschTripsToAdd.CustomerList.Where(x => x.CustomerId == scTrip.PickupEvent.CustomerId).Single();
                        var sscTrip = new SchTrip(scTrip, customer);
                        sscTrip.TripRun = null;
                        // Both pickup and dropoff events are assigned to the unscheduled run id,
                        // matching the null TripRun.
                        sscTrip.PickupEvent.RunId = sscTrip.DropoffEvent.RunId = this._unscheduledRunId;
                        _allTrips.Add(sscTrip);
                    }
                    if (this.OnUnschListChanged != null)
                    {
                        this.UpdateUnschGrid();
                        this.OnUnschListChanged(this);
                    }
                }

            }
            catch (Exception)
            {
                if (this.OnUpdateRunAndPingsComplete != null)
                {
                    this.OnUpdateRunAndPingsComplete(this);
                }
            }
        }

        public bool DisableReverseGeocode { get; set; }

        /// <summary>
        /// Stores the latest ping per vehicle in the application-wide DictVehicleLastGPS, then
        /// gives each run with trips a copy of its vehicle's ping. Exceptions are swallowed,
        /// leaving the runs processed so far updated.
        /// </summary>
        private void ProcessLastPings(ObservableCollection<GPSPing> lastPings, Dictionary<int, RunBreakInfo> dictRunBreaks)
        {
            try
            {
                if (((App)Application.Current).DictVehicleLastGPS == null)
                {
                    ((App)Application.Current).DictVehicleLastGPS = new Dictionary<int, GPSPing>();
                }
                // When the list holds several pings for one vehicle, the last one overwrites the
                // earlier ones.
                foreach (var ping in lastPings)
                {
                    if (((App)Application.Current).DictVehicleLastGPS.ContainsKey(ping.VehicleId))
                    {
                        ((App)Application.Current).DictVehicleLastGPS[ping.VehicleId] = ping;
                    }
                    else
                    {
                        ((App)Application.Current).DictVehicleLastGPS.Add(ping.VehicleId,
                            ping);
                    }
                }

                foreach (var run in _runList)
                {
                    // DictVehicleLastGPS is keyed by VehicleId, so the run's vehicle is looked up.
                    // Runs with no trips always get their LastPing cleared.
                    if (((App)Application.Current).DictVehicleLastGPS.ContainsKey(run.VehicleId) && run.NumTrip > 0)
                    {
                        // Break info is applied only to runs that also have a cached ping and at
                        // least one trip.
                        RunBreakInfo runBrInfo = null;
                        if (dictRunBreaks.ContainsKey(run.RunId))
                        {
                            runBrInfo = dictRunBreaks[run.RunId];

                            run.BreakStart = runBrInfo.BreakStart;
                            run.BreakEnd = runBrInfo.BreakEnd;
                            run.MaxBreakMinutes = runBrInfo.MaxBreakMinutes;
                        }

                        var lastPing = ((App)Application.Current).DictVehicleLastGPS[run.VehicleId];
                        // A new NGPSPing is built field by field, so the run does not hold the
                        // cached GPSPing object.
                        run.LastPing = new NGPSPing()
                        {
                            Altitude = lastPing.Altitude,
                            DateTime = lastPing.DateTime,
                            Direction = lastPing.Direction,
                            GPSPingId = lastPing.GPSPingId,
                            Latitude = lastPing.Latitude,
                            Longitude = lastPing.Longitude,
                            MDCID = lastPing.MDCID,
                            Speed = lastPing.Speed,
                            VehicleId = lastPing.VehicleId,
                            MinutesEllapsed=lastPing.MinutesEllapsed
                        };
                    }
                    else
                    {
                        run.LastPing = null;
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// Builds a vertical gradient brush, white at the top, the given color halfway down and
        /// white again from 0.875 to the bottom; the angle of 90 degrees runs the gradient top to
        /// bottom.
        /// </summary>
        private LinearGradientBrush CreateBrush(Color myColor)
        {
            GradientStopCollection myGradientStopCollection = new GradientStopCollection();


            GradientStop gradStop1 = new GradientStop();
            GradientStop gradStop2 = new GradientStop();
            GradientStop gradStop3 = new GradientStop();

            gradStop1.Offset = 0.0;
            gradStop2.Offset = 0.500;
            gradStop3.Offset = 0.875;

            gradStop1.Color = Colors.White;
            gradStop2.Color = myColor;
            gradStop3.Color = Colors.White;

            myGradientStopCollection.Add(gradStop1);
            myGradientStopCollection.Add(gradStop2);
            myGradientStopCollection.Add(gradStop3);

            return new LinearGradientBrush(myGradientStopCollection, 90);
        }
        /// <summary>
        /// Same three-stop white, color, white brush with caller-supplied offsets, for example 0.0,
        /// 0.5 and 0.875 give the same brush as CreateBrush.
        /// </summary>
        private LinearGradientBrush CreateBrushWithOffsets(Color myColor, double offset1, double offset2, double offset3)
        {
            GradientStopCollection myGradientStopCollection = new GradientStopCollection();


            GradientStop gradStop1 = new GradientStop();
            GradientStop gradStop2 = new GradientStop();
            GradientStop gradStop3 = new GradientStop();

            gradStop1.Offset = offset1;
            gradStop2.Offset = offset2;
            gradStop3.Offset = offset3;

            gradStop1.Color = Colors.White;
            gradStop2.Color = myColor;
            gradStop3.Color = Colors.White;

            myGradientStopCollection.Add(gradStop1);
            myGradientStopCollection.Add(gradStop2);
            myGradientStopCollection.Add(gradStop3);

            return new LinearGradientBrush(myGradientStopCollection, 90);
        }







        /// <summary>
        /// Acts only when an OnBack listener is attached. If the unscheduled grid is collapsed,
        /// buttonCancelSch_Click runs first, then OnBack is raised with an empty string.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            if (OnBack != null)
            {
                if (DataGridUnsch.Visibility == Visibility.Collapsed)
                {
                    buttonCancelSch_Click(null, null);
                }
                OnBack(string.Empty);
            }
        }

        /// <summary>
        /// Acts only when an OnShowMessages listener is attached; the visibility checked here is
        /// that of gridUnschDataGrid, and when collapsed buttonCancelSch_Click runs before the
        /// event is raised.
        /// </summary>
        private void btnGoToMessages_Click(object sender, RoutedEventArgs e)
        {
            if (OnShowMessages != null)
            {
                if (this.gridUnschDataGrid.Visibility == Visibility.Collapsed)
                {
                    buttonCancelSch_Click(null, null);
                }

                OnShowMessages(this);
            }
        }

        /// <summary>
        /// Raises OnNewMessage with this control when a listener is attached; otherwise the click
        /// does nothing.
        /// </summary>
        private void btnNewMessage_Click(object sender, RoutedEventArgs e)
        {
            if (OnNewMessage != null)
            {
                OnNewMessage(this);
            }
        }
    }

}
