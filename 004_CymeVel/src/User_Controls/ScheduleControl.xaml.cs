/*
 * Filters the loaded runs into the run combo box and keeps runs, unscheduled trips and vehicle
 * positions in step with the scheduling service. UpdateRunsAndPings sends the non-canceled
 * selected runs and the unscheduled trip GUIDs to GetUpdatedRuns1Async, and its completion handler
 * merges the reply through ProcessUpdatedRuns and ProcessLastPings. The handler then applies break
 * info and current times, recomputes the selected run, refills the event grid and raises
 * OnUpdateRunAndPingsComplete. _runList and _allTrips are the shared state that all of these
 * methods read and change. _savingSchedulingResult keeps a second refresh from starting while one
 * is in flight.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using SchAlgoLib.Model;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.Utils;
using CymeVel.SVServiceReference;
using SVInfrastructure.SvShared;
namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {

        /// <summary>
        /// Builds the combo's run list from _runList using four filters at once:
        /// RunConformsToFilters when set, the canceled-runs checkbox, the run selection in
        /// tfHolder, and the selected vehicle groups. In the SchedulingInformation and Dispatch
        /// contexts, a non-empty User.VehicleIds also limits runs to the user's vehicles. The
        /// current selection is kept by RunId where possible.
        /// </summary>
        public void BindRunCombo()
        {
            List<Guid> selectedVehicleGroups = new List<Guid>();
            ObservableCollection<VehicleGroupSelect> list = (ObservableCollection<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
            // The vehicle group list is only read once InitVehicGroupDropDown has run, so the
            // first bind has no groups selected. An empty list means no group filter, and every
            // group passes.
            if (_didVehicGroupInit)
            {
                foreach (VehicleGroupSelect vg in list)
                {
                    if (vg.Selected)
                    {
                        selectedVehicleGroups.Add(vg.VehicleGroup.VehicleGroupId);
                    }
                }
            }
            // Three of the four branches below are used in the SchedulingInformation or Dispatch
            // context, or when tfHolder has no run selection; the last branch applies only to a
            // real selection in another context. Each result is a deferred LINQ query ordered by
            // RunName, so the filters run again each time the combo enumerates it.
            IEnumerable<SchRun> displayableRuns = null;
            // The Dispatch window cannot use the filter functionality anymore since there's no filter pane.
            // It's not possible to set up an arbitrary set of filters in the filter pane from SchedulingInformation.docx
            // The Dispatch window will instead display all runs that are contained in "_user.VehicleIds"
            if (_context == Context.SchedulingInformation || tfHolder.SelectedRuns == null
                || _context == Context.Dispatch)
            {
                if (((App)Application.Current).User.VehicleIds != null &&
                    ((App)Application.Current).User.VehicleIds.Count > 0)
                {
                    if (tfHolder.SelectedRuns == null)
                    {
                        // No run selection: a run passes if it is not canceled (or canceled runs
                        // are shown), its vehicle is one of the user's, and its group is selected
                        // or no group is.
                        displayableRuns = _runList.Where(x =>
                                    ((RunConformsToFilters == null) || RunConformsToFilters(x))
                                    && ((checkBoxShowCanceledRuns.IsChecked.Value) || (!x.IsCanceled))
                               && ((((App)Application.Current).User.VehicleIds.Contains(x.VehicleId))) // Need to see if the Run should be displayed for currently logged in user
                               && (selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))) //lets user select certain vehicle groups
                               .OrderBy(x => x.RunName);
                    }
                    else
                    {
                        // With a selection, a run passes if it is selected in tfHolder, or if it
                        // is canceled while the checkbox is checked. A selected run passes whether
                        // or not it is canceled.
                        displayableRuns = _runList.Where(x =>
                                   ((RunConformsToFilters == null) || RunConformsToFilters(x))
                                   && ((tfHolder.SelectedRuns.Any(s => s.Selected && s.Run.RunId.Equals(x.RunId))
                                    || (checkBoxShowCanceledRuns.IsChecked.Value && x.IsCanceled))
                                    && ((((App)Application.Current).User.VehicleIds.Contains(x.VehicleId))) // Need to see if the Run should be displayed for currently logged in user
                               && (selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value))))) //lets user select certain vehicle groups
                               .OrderBy(x => x.RunName);
                    }
                }
                else
                {
                    if (tfHolder.SelectedRuns == null)
                    {
                        // Same as the first branch but without the user's vehicle restriction,
                        // because VehicleIds is null or empty.
                        displayableRuns = _runList.Where(x =>
                                    ((RunConformsToFilters == null) || RunConformsToFilters(x))
                                    && ((checkBoxShowCanceledRuns.IsChecked.Value || (!x.IsCanceled)))
                               && (selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))) //lets user select certain vehicle groups
                               .OrderBy(x => x.RunName);
                    }
                    else
                    {
                        // Same as the selected-runs branch above, without the user's vehicle
                        // restriction.
                        displayableRuns = _runList.Where(x =>
                               ((RunConformsToFilters == null) || RunConformsToFilters(x))
                               && ((tfHolder.SelectedRuns.Any(s => s.Selected && s.Run.RunId.Equals(x.RunId))
                                    || (checkBoxShowCanceledRuns.IsChecked.Value && x.IsCanceled))
                               && (selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value))))) //lets user select certain vehicle groups
                               .OrderBy(x => x.RunName);

                    }
                }
            }
            else
            {
                // Distinct RunIds of the rows marked Selected; this branch also requires the run
                // to be non-canceled unless canceled runs are shown.
                IEnumerable<int> selectedRuns =
                     tfHolder.SelectedRuns.Where(y => y.Selected).Select(y => y.Run.RunId).Distinct();
                displayableRuns = _runList.Where(x =>
                    ((RunConformsToFilters == null) || RunConformsToFilters(x))
                    && ((checkBoxShowCanceledRuns.IsChecked.Value || (!x.IsCanceled)))
                   && (selectedRuns.Contains(x.RunId)) //always include any specified runs, which have been filtered for
                   && (selectedVehicleGroups.Count == 0 || (x.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.VehicleGroupId.Value)))) //lets user select certain vehicle groups
                   .OrderBy(x => x.RunName);
            }
            // The selection is read before ItemsSource is replaced, because replacing the source
            // can drop it. It is restored below by matching RunId rather than by object.
            SchRun currentlySelectedRun = (SchRun)ComboBoxRun.SelectedItem;
            // ItemsSource and SelectedItem are set through the combo's Dispatcher so this method
            // also works when called off the UI thread, as it is from the service callback path.
            ComboBoxRun.Dispatcher.Invoke(new Action(() => { ComboBoxRun.ItemsSource = displayableRuns; }));
            if (displayableRuns != null)
            {
                if (currentlySelectedRun != null)
                {
                    // If the previous run is filtered out, matchingRun is null and the combo ends
                    // with no selection.
                    SchRun matchingRun = displayableRuns.Where(x => x.RunId == currentlySelectedRun.RunId).FirstOrDefault();
                    ComboBoxRun.Dispatcher.Invoke(new Action(() => { ComboBoxRun.SelectedItem = matchingRun; }));
                }
                else
                {
                    // With nothing selected before, the first run in RunName order with a positive
                    // EstimatedDistanceInMiles is chosen; if none has distance, the selection is
                    // null.
                    this.ComboBoxRun.Dispatcher.Invoke(new Action(() => { ComboBoxRun.SelectedItem = displayableRuns.Where(x => x.EstimatedDistanceInMiles > 0).FirstOrDefault(); }));
                }
            }
            else
            {
                ComboBoxRun.Dispatcher.Invoke(new Action(() => { ComboBoxRun.SelectedItem = null; }));
            }
            // The vehicle group drop-down is filled only after the first bind, and
            // _didVehicGroupInit then turns on group filtering for later binds.
            if (!_didVehicGroupInit)
            {
                InitVehicGroupDropDown();
                _didVehicGroupInit = true;
            }
        }

        /// <summary>
        /// Redraws the map for the unscheduled trip still selected in DataGridUnsch, then refreshes
        /// that grid.
        /// </summary>
        public void UpdateSchTripCompleted()
        {
            SchTrip selTrip = (SchTrip)DataGridUnsch.SelectedItem;
            // The unscheduled layer is cleared first so only the selected trip's drawing remains,
            // not the previous one's.
            myMap.MapLayerUnsch.Children.Clear();
            ShowUnschTrip(selTrip, null);           
            UpdateUnschGrid();
        }

        #region UpdateRunsAndPings


        /// <summary>
        /// Builds the request payload for GetUpdatedRuns1Async. It holds one RunAbstract (RunId and
        /// LastModDateTime) per non-canceled selected run, plus through the out parameter the GUIDs
        /// of every trip in _allTrips that has no TripRun.
        /// </summary>
        private ObservableCollection<RunAbstract> CreateRunAbstractList(out ObservableCollection<Guid> unschTripsGUIDS)
        {
            ObservableCollection<RunAbstract> abstractList = new ObservableCollection<RunAbstract>();
            // With no run selection, every run is treated as selected.
            IEnumerable<int> selectedRuns = tfHolder.SelectedRuns == null
                      ? _runList.Select(x => x.RunId).Distinct()
                      : tfHolder.SelectedRuns.Where(x => x.Selected).Select(x => x.Run.RunId).Distinct();
            // ToList takes a snapshot so the abstract list does not depend on later changes to
            // _runList.
            foreach (SchRun run in _runList.Where(x => !x.IsCanceled && selectedRuns.Contains(x.RunId)).ToList())
            {
                abstractList.Add(new RunAbstract() { RunId = run.RunId, LastModDateTime = run.LastModDateTime, ServiceIdList = null });
            }
            unschTripsGUIDS = new ObservableCollection<Guid>();
            // A trip with a null TripRun counts as unscheduled; these GUIDs let the reply report
            // which of them to delete.
            foreach (SchTrip scTrip in _allTrips.Where(x => x.TripRun == null))
            {
                unschTripsGUIDS.Add(scTrip.TripGUID);
            }
           
            return abstractList;
        }

        /// <summary>
        /// Starts one background refresh unless a scheduling result is being saved or displayed.
        /// The rest of the work happens in client_GetUpdatedRuns1Completed.
        /// </summary>
        public void UpdateRunsAndPings()
        {
            if (!_savingSchedulingResult && !((App)(Application.Current)).DisplayingSchResults)
            {
                ObservableCollection<Guid> unschTripsGUIDS = null;
                ObservableCollection<RunAbstract> runAbstractList = CreateRunAbstractList(out unschTripsGUIDS);
                Service1Client svClient = ((App)(Application.Current)).GetSVServiceClient();
                // The flag is raised before the async call so overlapping calls are skipped. It is
                // lowered in ProcessUpdatedRuns, on the null-result path and in the exception
                // path.
                _savingSchedulingResult = true;
                svClient.GetUpdatedRuns1Completed += new EventHandler<GetUpdatedRuns1CompletedEventArgs>(client_GetUpdatedRuns1Completed);
                // The date is sent as today's short date string, in the client's culture format.
                svClient.GetUpdatedRuns1Async(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId
                               , DateTime.Today.ToShortDateString(), runAbstractList, unschTripsGUIDS);
            }
        }

                /// <summary>
                /// Merges the service reply into local state. Every exit path re-enables the
                /// control, resets the cursor and raises OnUpdateRunAndPingsComplete. As an async
                /// void handler, any exception after the await that is not caught here would not
                /// reach a caller.
                /// </summary>
                private async void client_GetUpdatedRuns1Completed(object sender, GetUpdatedRuns1CompletedEventArgs e)
        {
            try
            {
                if (e.Result != null)
                {
                    // _ignoreEventChanges stays true for the whole merge and recomputation and is
                    // cleared only at the end of the success path.
                    _ignoreEventChanges = true;
                    ProcessUpdatedRuns(e.Result, e.unschTripsToToDelete, e.unschTripsToAdd);
                    // Cleared again here because ProcessUpdatedRuns swallows its own exceptions
                    // and may not have reached its own reset.
                    _savingSchedulingResult = false;
                    // Pings are processed after the runs are merged so LastPing lands on the
                    // updated run objects.
                    ProcessLastPings(e.lastPings, e.runBreakInfo);
                    SchRun selRun = (SchRun)ComboBoxRun.SelectedItem;
                    // Each run gets its break info, a corrected start time for today, travel times
                    // if selected, recomputed info and a status update, in that order.
                    foreach (SchRun run in _runList)
                    {
                        RunBreakInfo breakInfo = null;
                        if (e.runBreakInfo.ContainsKey(run.RunId))
                        {
                            breakInfo = e.runBreakInfo[run.RunId];
                            run.BreakStart = breakInfo.BreakStart;
                            run.BreakEnd = breakInfo.BreakEnd;
                            run.MaxBreakMinutes = breakInfo.MaxBreakMinutes;
                        }
                        // "Now" defaults to the client clock but uses the run's vehicle group time
                        // zone when that group has a non-empty TimeZoneId.
                        DateTime nowTime = UtilTool.NowForClient();
                        if (run.VehicleGroupId.HasValue
                            && !string.IsNullOrEmpty(((App)(System.Windows.Application.Current)).DictVehicleGroup[run.VehicleGroupId.Value].TimeZoneId))
                        {
                            nowTime = UtilTool.NowForTimeZone(((App)(System.Windows.Application.Current)).DictVehicleGroup[run.VehicleGroupId.Value].TimeZoneId);
                        }
                        // Example: a run starting 08:00 with no pullout and a group-local now of
                        // 09:15 gets FromDateTime 09:15, so the recomputation starts from the
                        // present.
                        if (SelectedDate == DateTime.Today)
                        {
                            // if it's today, we want to make sure that the actual start of each run is the current time,
                            // rather than what's calculated.
                            if ((run.PulloutDateTime == null) && (nowTime > run.FromDateTime) && (!run.IsCanceled) )
                            {
                                run.FromDateTime = nowTime;
                            }
                        }
                        // Only the selected run gets fresh travel times, and only when
                        // _useBingTravelTimes is on. Every other run has TravelTimes cleared
                        // before PublicFillInRunInfo recomputes it.
                        if ((selRun != null) && (selRun.RunId == run.RunId) && _useBingTravelTimes)
                        {
                            this.Cursor = System.Windows.Input.Cursors.Wait;
                            // A non-empty map session id is used in preference to the
                            // application's Bing key.
                            TravelTimeTool travelTimeTool = new TravelTimeTool(!string.IsNullOrEmpty(myMap._mapSessionId) ? myMap._mapSessionId : ((App)(Application.Current)).BingMapKey);
                            await travelTimeTool.GetTravelTimesUseRoute(run, SelectedDate.Date == UtilTool.NowForClient().Date);
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                        }
                        else
                        {
                            run.TravelTimes = null;
                        }
                        // Recomputes the run with applied violations; the third argument is true
                        // only when the selected date is the client's today.
                        SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.APPLIED, SelectedDate == UtilTool.NowForClient().Date, false);
                      
                        // breakInfo is null when the reply has no entry for this run.
                        run.UpdateStatus(breakInfo);
                        breakInfo = null;
                    }
                    if (selRun != null)
                    {
                        // Single throws if the selected run is missing from _runList or appears
                        // more than once; the outer catch then runs the failure path.
                        SchRun localRun = _runList.Where(x => x.RunId == selRun.RunId).Single();
                        // NOT guaranteed to be in the UI thread. Access vis Invoke
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            DataGrid1.ItemsSource = null;
                            DataGrid1.IsEnabled = false;
                            DataGrid1.IsEnabled = true;
                            // The grid shows non-canceled events. Unless "display performed" is
                            // checked, events with both ArriveDateTime and PerformDateTime set are
                            // hidden as already done.
                            DataGrid1.ItemsSource = new System.Windows.Data.ListCollectionView(((IEnumerable<SchAlgoLib.Model.IRunEvent>)localRun.Events).Where(x => !x.IsCanceled && (checkBoxDispayPerformed.IsChecked.GetValueOrDefault() || !(x.ArriveDateTime.HasValue && x.PerformDateTime.HasValue))).ToList());
                        }));
                    }
                    if (OnUpdateRunAndPingsComplete != null)
                    {
                        OnUpdateRunAndPingsComplete(this);
                    }
                    UpdateVehicleLocations();
                    _ignoreEventChanges = false;
                    this.IsEnabled = true;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
                else
                {
                    // A null result does not change runs or trips; counters reset and listeners
                    // are still notified.
                    this.IsEnabled = true;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    _savingSchedulingResult = false;
                    NumRecreatedRuns = 0;
                    NumUpdatedRuns = 0;
                    if (OnUpdateRunAndPingsComplete != null)
                    {
                        OnUpdateRunAndPingsComplete(this);
                    }
                    _numGetUpdatedRunsNullError += 1;
                    // An error email goes out on every tenth null result, for example the 10th,
                    // 20th and 30th, not on each one.
                    if (_numGetUpdatedRunsNullError % 10 == 0)
                    {
                        try
                        {
                            string strError = "GetUpdatedRuns1 Returned NULL: " + _numGetUpdatedRunsNullError.ToString();
                            EmailSendUpdateRunsError(strError);
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same recovery as the null-result path, with a separate counter. The email
                // includes the message, stack trace and any inner exception message.
                this.IsEnabled = true;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                _savingSchedulingResult = false;
                NumRecreatedRuns = 0;
                NumUpdatedRuns = 0;
                if (OnUpdateRunAndPingsComplete != null)
                {
                    OnUpdateRunAndPingsComplete(this);
                }
                _numGetUpdatedRunsAsyncError += 1;
                if (_numGetUpdatedRunsAsyncError % 10 == 0)
                {
                    try
                    {
                        string strErrorMessage = "GetUpdatedRuns1 Exception, Number Errors: " + _numGetUpdatedRunsAsyncError.ToString()
                                                 + Environment.NewLine
                                                 + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine
                                                 + ex.InnerException?.Message;
                        EmailSendUpdateRunsError(strErrorMessage);
                    }
                    catch (Exception exp) { }
                }
            }
        }
        /// <summary>
        /// Sends strMessage through the report service with the current user's client, email,
        /// rights and employee id; the app version is appended to the client name. The call is not
        /// awaited and every exception is swallowed, so reporting never breaks the refresh.
        /// </summary>
        private void EmailSendUpdateRunsError(string strMessage)
        {
            try
            {
                SVModel.NEmployee nEmployee = new NEmployee()
                {
                    SVClientId = ((App)(Application.Current)).User.SVClientId,
                    Email = ((App)(Application.Current)).User.Email,
                    SVClientName = ((App)(Application.Current)).User.SVClientName + "- " + VersionObject.APP_VERSION,
                    AllowScheduleEdit = ((App)(Application.Current)).User.AllowScheduleEdit,
                    EmployeeId = ((App)(Application.Current)).User.EmployeeId
                };
                ((App)(Application.Current)).GetReportServiceClient().EmailClientErrorAsync(nEmployee, strMessage);
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Applies server-updated runs to the matching SchRun in _runList, in place where the event
        /// layout still matches and rebuilt otherwise. It then applies trip deletions and additions
        /// to _allTrips. NumUpdatedRuns and NumRecreatedRuns report the outcome.
        /// </summary>
        private void ProcessUpdatedRuns(ObservableCollection<NRun> runList, ObservableCollection<Guid> unschTripsToToDelete,
                                         NSchDay unschTripsToAdd)
        {
            try
            {
            
            #region fixrun for funding sources
            foreach (NRun run in runList)
            {    
                // Funding source restrictions are applied to the incoming runs before any
                // comparison, so comparisons use the restricted event lists.
                UtilTool.RemoveEventsFromRunBasedOnFundingSourceRestrictions(run);
            }
            #endregion
                _savingSchedulingResult = false;

                NumUpdatedRuns = runList.Count;
                NumRecreatedRuns = 0;
                foreach (NRun run in runList)
                {
                    // Single requires each returned RunId to exist exactly once locally; otherwise
                    // the catch below ends processing.
                    SchRun localRun = _runList.Where(x => x.RunId == run.RunId).Single();

                    localRun.DriverFirstName = run.DriverFirstName;
                    localRun.DriverLastName = run.DriverLastName;
                    localRun.DirverMiddleName = run.DirverMiddleName;
                    localRun.DriverNameSummary = run.DriverNameSummary;
                    localRun.LastModDateTime = run.LastModDateTime;
                    bool recreateRun = false;
                    // This will happen if one or more trips have been unscheduled VIA a recompute on the server.
                    if (((run.Events.Count - 2) / 2) != localRun.NumTrip)
                    {
                        // The count assumes two events per trip plus two more. For example, 8
                        // events give (8 - 2) / 2 = 3 trips; any other local NumTrip forces a
                        // rebuild.
                        recreateRun = true;
                    }
                    else
                    {
                        // Events are compared by position. A trip event whose ServiceId differs
                        // forces a rebuild; matching events are refreshed in place with Initalize.
                        for (int i = 0; i < run.Events.Count; i++)
                        {
                            NSchEventExt evt = run.Events[i];
                            SchEvent localEvt = ((SchEvent)localRun.Events[i]);

                            if ((evt.TripGUID != Guid.Empty) && (evt.ServiceId != localEvt.ServiceId))
                            {
                                recreateRun = true;
                                break;
                            }
                            localEvt.Initalize(evt, evt.SpaceType, evt.IsCanceled, evt.AuthNo, evt.Other, evt.Other1, evt.OtherMulti,
                                evt.TripCharge, evt.PayeeTripCharge, this._context == Context.Dispatch ? true : false);
                        }
                    }
                    if (recreateRun)
                    {
                        NumRecreatedRuns++;
                        // A rebuild replaces the whole event list, including any events already
                        // refreshed before the mismatch.
                        localRun.Events = new List<IRunEvent>();
                        foreach (NSchEventExt evt in run.Events)
                        {
                            localRun.Events.Add(new SchEvent(evt, this._context == Context.Dispatch ? true : false));
                        }
                    }
                }

                if (unschTripsToToDelete.Count() > 0)
                {
                    // A GUID marked for deletion that now appears in some run's events was
                    // scheduled on the server, so the trip is linked to that run. A GUID found
                    // nowhere is removed from _allTrips.
                    foreach (Guid tGuid in unschTripsToToDelete)
                    {
                        bool found = false;
                        SchRun foundInRun = null;
                        foreach (SchRun run in _runList)
                        {
                            found = run.Events.Where(x => x.TripGUID == tGuid).Count() > 0;
                            if (found)
                            {
                                foundInRun = run;
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            // Single throws unless exactly one trip has this GUID.
                            _allTrips.Where(x => x.TripGUID == tGuid).Single().TripRun = foundInRun;
                        }
                        else
                        {
                            SchTrip rmTrip = _allTrips.Where(x => x.TripGUID == tGuid).FirstOrDefault();
                            if (rmTrip != null)
                            {
                                _allTrips.Remove(rmTrip);
                            }
                        }
                    }
                    // The unscheduled grid is refreshed only when an OnUnschListChanged listener
                    // is attached.
                    if (OnUnschListChanged != null)
                    {
                        UpdateUnschGrid();
                        OnUnschListChanged(this);
                    }
                }

                if ((unschTripsToAdd != null) && (unschTripsToAdd.NSchTripList.Count() > 0))
                {
                    foreach (NSchTrip scTrip in unschTripsToAdd.NSchTripList)
                    {
                        // Any existing trip with the same GUID is removed first, so re-sending a
                        // trip replaces it instead of duplicating it.
                        SchTrip rmTrip = _allTrips.Where(x => x.TripGUID == scTrip.TripGUID).FirstOrDefault();
                        if (rmTrip != null)
                        {
                            _allTrips.Remove(rmTrip);
                        }
                        // Each added trip needs exactly one matching customer in the reply's
                        // CustomerList, or Single throws.
                        Customer cust = unschTripsToAdd.CustomerList.Where(x => x.CustomerId == scTrip.PickupEvent.CustomerId).Single();
                        SchTrip st = new SchTrip(scTrip, cust);
                        st.TripRun = null;
                        // New unscheduled trips have no TripRun and both events carry
                        // _unscheduledRunId.
                        st.DropoffEvent.RunId = st.PickupEvent.RunId = _unscheduledRunId;
                        _allTrips.Add(st);
                    }
                    if (OnUnschListChanged != null)
                    {
                        UpdateUnschGrid();
                        OnUnschListChanged(this);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure only the completion event is raised here; the caller still continues
                // its own processing after this returns.
                if (OnUpdateRunAndPingsComplete != null)
                {
                    OnUpdateRunAndPingsComplete(this);
                }
            }
        }
        public bool DisableReverseGeocode { get; set; }
        /// <summary>
        /// Stores each incoming ping in the application-wide DictVehicleLastGPS by VehicleId, with
        /// later pings replacing earlier ones. It then copies break info and the vehicle's ping
        /// onto each run that has trips. Exceptions are swallowed, so a failure part way through
        /// leaves the remaining runs as they were.
        /// </summary>
        private  void ProcessLastPings(ObservableCollection<GPSPing> lastPings, Dictionary<int, RunBreakInfo> dictRunBreaks)
        {
            try
            {
                // The dictionary is created on first use and lives on App, so pings persist across
                // refreshes and are shared with other users of App.
                if (((App)(System.Windows.Application.Current)).DictVehicleLastGPS == null)
                {
                    ((App)(System.Windows.Application.Current)).DictVehicleLastGPS = new Dictionary<int, GPSPing>();
                }
                foreach (GPSPing ping in lastPings)
                {
                    if (!((App)(System.Windows.Application.Current)).DictVehicleLastGPS.ContainsKey(ping.VehicleId))
                    {
                        ((App)(System.Windows.Application.Current)).DictVehicleLastGPS[ping.VehicleId] = ping;
                    }
                    else
                    {
                        ((App)(System.Windows.Application.Current)).DictVehicleLastGPS[ping.VehicleId] = ping;
                    }
                }
                // Looks up the vehicle-position dictionary, keyed by ping.VehicleId, using
                // run.VehicleId, so a run gets the last ping of its own vehicle.
                // Runs with no trips, or with no entry, have LastPing cleared to null.
                foreach (SchRun run in _runList)
                {
                    if (((App)(System.Windows.Application.Current)).DictVehicleLastGPS.ContainsKey(run.VehicleId)
                        && run.NumTrip > 0)
                    {
                        RunBreakInfo breakInfo = null;
                        // Break info is applied here too, so runs get it even though the caller
                        // also sets it later.
                        if (dictRunBreaks.ContainsKey(run.RunId))
                        {
                            breakInfo = dictRunBreaks[run.RunId];
                            run.BreakStart = breakInfo.BreakStart;
                            run.BreakEnd = breakInfo.BreakEnd;
                            run.MaxBreakMinutes = breakInfo.MaxBreakMinutes;
                        }
                        GPSPing ping = ((App)(System.Windows.Application.Current)).DictVehicleLastGPS[run.VehicleId];
                        // The service ping is copied field by field into the SchAlgoLib model type
                        // that SchRun.LastPing uses.
                        run.LastPing =
                             new SchAlgoLib.Model.NGPSPing()
                             {
                                 Altitude = ping.Altitude,
                                 DateTime = ping.DateTime,
                                 Direction = ping.Direction,
                                 GPSPingId = ping.GPSPingId,
                                 Latitude = ping.Latitude,
                                 Longitude = ping.Longitude,
                                 MDCID = ping.MDCID,
                                 Speed = ping.Speed,
                                 VehicleId = ping.VehicleId,
                                 MinutesEllapsed = ping.MinutesEllapsed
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
        #endregion
    }
}
