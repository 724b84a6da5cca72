/*
 * Keeps the schedule screen's runs, event grid and map in step with outside changes and with user
 * input. A reorder message from the service bus moves an event within its run, realigns a moved
 * break, recomputes violations and the summary, and reselects the run so the grid is rebuilt. A
 * finished day load stores the schedule, then fetches employees to resolve event drivers for today
 * or earlier, or finishes at once for a future date. Edits to arrive, perform, driver and odometer
 * fields on grid events are sent to the service as they change, and run check boxes add colored
 * runs or polygons to the map.
 */
using ICSharpCode.SharpZipLib.Zip;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Utils;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {
        #region Private Methods


        /// <summary>
        /// Runs on the dispatcher because the message may arrive off the UI thread; the sender
        /// carries the run id and the from and to event sequence numbers of the move.
        /// </summary>
        private void _localServiceBusTool_OnRunReorder(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only runs currently bound to the run combo box are searched, so a message for a
                // run not in that list is ignored.
                var comboRuns = ComboBoxRun.ItemsSource as IEnumerable<SchRun>;

                var tli = (sender as TripMsgInfo);

                SchRun affectedRun = comboRuns.Where(x => x.RunId == tli.RunId).FirstOrDefault();

                if (affectedRun != null)
                {
                    // Set as soon as the run is found, before the event lookup below can return
                    // early.
                    _savingSchedulingResult = true;
                    // The event is looked up by its sequence before the move, so its space type
                    // can still be checked after it has been moved.
                    var se = affectedRun.Events.Where(x => x.EventSequence == tli.ReorderFromEventSeq).FirstOrDefault();
                    if (se == null)
                    {
                        return;
                    }
                    // Moves the event from the old sequence to the new one inside the run, using
                    // the single insert violation set.
                    SchAlgoLibHelper.MoveEvent(affectedRun, tli.ReorderFromEventSeq, tli.ReorderToEventSeq, NViolationSet.SetType.SingleInsert);

                    // After a break is moved, its requested time is pinned to the end of the
                    // preceding stop and the following event's deadline shifts by the same break
                    // length.
                    if (se.SpaceType == "[BRK]") //fixup times to make displayed and algo on time the same
                    {
                        //take break and make it fixed!
                        var affecgrp = affectedRun.Events.Where(x => !x.IsCanceled).ToList();
                        // Only the first break among non-canceled events is realigned; the loop
                        // stops there.
                        for (int i = 0; i < affectedRun.Events.Count; i++)
                        {
                            if (affecgrp[i].SpaceType == "[BRK]")
                            {
                                // The break length is measured before anything changes. Example:
                                // break requested at 10:30 and the next event due no later than
                                // 11:00 gives 30 minutes.
                                var breakTime = affecgrp[i + 1].NoLaterThan.Value - affecgrp[i].ReqTime.Value;
                                var sb = ((SchEvent)affecgrp[i - 1]);
                                // An event without a space type adds no unload time; otherwise the
                                // unload time comes from the application's space type dictionary.
                                TimeSpan unloadtim = (!string.IsNullOrEmpty(sb.SpaceType)) ? ((App)Application.Current).SpaceTypeDictionary[sb.SpaceType].UnloadTime : new TimeSpan();
                                // Example: preceding ETA 10:00 plus 5 minutes unload makes the
                                // break's requested and earliest time 10:05, and the next event's
                                // deadline becomes 10:35.
                                affecgrp[i].ReqTime = affecgrp[i].NoSoonerThan = sb.ETA + unloadtim;
                                affecgrp[i + 1].NoLaterThan = affecgrp[i].ReqTime.Value + breakTime;
                                break;
                            }
                        }

                    }
                    // Filter conformity is captured before violations and status are recomputed,
                    // so the check further down can tell whether the run moved into or out of the
                    // filter.
                    var oldRunStatus = RunConformsToFilters(affectedRun);
                    // Recomputes the run's timing and violation info; the last argument is true
                    // only in the Dispatch context.
                    SchAlgoLibHelper.PublicFillInRunInfo(affectedRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
                    SchRun.UpdateViolationBrushes(affectedRun);
                    affectedRun.UpdateSummary();

                    //first check if our combobox needs updating

                    var cbrun = (SchRun)ComboBoxRun.SelectedItem;

                    // The grid and map are rebuilt only when the changed run is the one on screen.
                    if (cbrun != null && cbrun.RunId == affectedRun.RunId)
                    {
                        ComboBoxRun.Dispatcher.Invoke((Action)(() =>
                        {

                            // The grid's selected events are saved first, because reselecting the
                            // run replaces the grid's items.
                            List<SchEvent> currSelectedIndexes = new List<SchEvent>();
                            foreach (SchEvent d in DataGrid1.SelectedItems)
                            {
                                currSelectedIndexes.Add(d);
                            }

                            // Clearing and then setting the selection makes
                            // ComboBoxRun_SelectionChanged run even though the same run is picked,
                            // which rebuilds the grid and map from the updated events.
                            ComboBoxRun.SelectedItem = null;
                            ComboBoxRun.SelectedItem = affectedRun;
                            if (currSelectedIndexes.Count > 0)
                            {
                                // The saved events are added back to the selection of the new grid
                                // view.
                                foreach (SchEvent d in currSelectedIndexes)
                                {
                                    DataGrid1.SelectedItems.Add(d);
                                }
                            }
                        }));

                    }

                    affectedRun.UpdateStatus();
                    // Listeners are told only when the run's filter result changed, e.g. the run
                    // gained its first violation and now matches an errors filter.
                    if (RunConformsToFilters(affectedRun) != oldRunStatus)
                    {
                        OnRunStatusChange?.Invoke(this);
                    }
                }
            }), null);//when done reordering, update run summary to show errors
        }

        /// <summary>
        /// Walks every run in _runList, recomputing violation info before status. Because the old
        /// filter result is taken after the fill, only the status update can change it. The combo
        /// is rebound once for each run whose result changed.
        /// </summary>
        private void UpdateRunStatusThread()
        {
            foreach (var run in _runList)
            {
                SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
                var oldRunStatus = RunConformsToFilters(run);
                run.UpdateStatus();
                if (RunConformsToFilters(run) != oldRunStatus)
                {
                    BindRunCombo();
                }
            }

        }
        /// <summary>
        /// Returns at once without any work while the application is scheduling; otherwise the
        /// per-run refresh is queued on the dispatcher.
        /// </summary>
        internal bool RunRealTimeRefresh()
        {
            bool retVal = false;
            if (((App)(Application.Current)).AreScheduling)
            {
                return retVal;
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var run in _runList)
                {
                    // Same per-run steps as UpdateRunStatusThread: fill info, take the old filter
                    // result, update status, rebind the combo when the result changed.
                    SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch);
                    var oldRunStatus = RunConformsToFilters(run);
                    run.UpdateStatus();
                    if (RunConformsToFilters(run) != oldRunStatus)
                    {
                        retVal = true;
                        BindRunCombo();
                    }
                }

            }), null);
            return retVal;
        }


        public void InitDataGrids()
        {
            // The flag makes the column manager set up the two grids only the first time this is
            // called.
            if (!this._bGridInitalized)
            {
                DataGridColumnManager dgmngr = new DataGridColumnManager(GRID_NAME, GetDataGridList());
                dgmngr.InitalizeGrids();
                _bGridInitalized = true;
            }
        }

        private List<DataGrid> GetDataGridList()
        {
            // Both the scheduled event grid and the unscheduled trip grid get their columns from
            // the same manager and grid name.
            return new List<DataGrid>()
            {
                DataGrid1,
                DataGridUnsch
            };
        }

        #region eventhandlers


        #region UC EventHandlers


        private void ScheduleControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Map credentials come back through a callback, so _mapSessionCred stays unset until
            // the provider answers.
            myMap.CredentialsProvider.GetCredentials(c => { _mapSessionCred = c.ApplicationId; });
            // A saved column width is applied only when positive; zero or less keeps the layout's
            // width.
            if (((App)(Application.Current)).ColWidthSchData > 0)
            {
                colSchGrid.Width = new GridLength(((App)(Application.Current)).ColWidthSchData);
            }
            var rowheight = ((App)(Application.Current)).RowHeightSchData;

            // These buttons are shown only to specific client ids, and the second one only in
            // Scheduling.
            _btnRoutedDistances.Visibility = ((App)(Application.Current)).User.SVClientId == 60 ? Visibility.Visible : Visibility.Collapsed;
            _checkBoxAllowMoveOfPerformed.Visibility = ((App)(Application.Current)).User.SVClientId == 17 && _context == Context.Scheduling ? Visibility.Visible : Visibility.Collapsed;
            // Lets the late pickups panel send the user back to the late events.
            ucLatePickups.OnGoToLateEvents += UcLatePickups_OnGoToLateEvents;
        }

        /// <summary>
        /// Does nothing unless something is subscribed to OnBack.
        /// </summary>
        private void UcLatePickups_OnGoToLateEvents(object sender)
        {
            if (OnBack != null)
            {

                // When the unscheduled grid is hidden, the search view is open, so the search is
                // cancelled before the back request is raised.
                if (DataGridUnsch.Visibility == Visibility.Collapsed)
                {
                    //this clears the search results
                    buttonCancelSch_Click(null, null);
                }
                OnBack("late pics");
            }

        }

        #region filter handlers


        void _ucTripFilter_OnFilterChange(object sender)
        {
            // Any change in the trip filter refreshes the unscheduled trip grid.
            UpdateUnschGrid();
        }

        /// <summary>
        /// Shows the unscheduled grid at zero opacity and starts the fade-out storyboard; the
        /// filter panel is collapsed only when the storyboard completes.
        /// </summary>
        void _ucTripFilter_OnDone(object sender)
        {
            Storyboard storyboard = (Storyboard)this.TryFindResource("StoryboardFilterFadeOut");
            storyboard.Completed += new EventHandler(this.sbFilterFadeOut_Completed);
            DataGridUnsch.Opacity = 0;
            DataGridUnsch.Visibility = Visibility.Visible;
            storyboard.Begin();
        }

        private void sbFilterFadeOut_Completed(object sender, EventArgs e)
        {
            _ucTripFilter.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Changes to the other-trip, funding source and space type selections all lead to the same
        /// unscheduled grid refresh.
        /// </summary>
        private void selectedTripOther_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUnschGrid();
        }

        #endregion

        /// <summary>
        /// Clicking an animated vehicle selects its run in the combo box, which drives the normal
        /// selection path; senders that are not runs are ignored.
        /// </summary>
        private void _vehicleAnimator_OnAnimationClicked(object sender)
        {
            SchRun run = sender as SchRun;
            if (run != null)
            {
                ComboBoxRun.SelectedItem = run;
            }
        }


        void selectedFundingSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUnschGrid();
        }
        void selectedSpaceType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUnschGrid();
        }

        #endregion

        /// <summary>
        /// Completion of the async day load. With no error message it stores the day and goes on;
        /// with one it shows the message, resets the cursor and ends the load state.
        /// </summary>
        public void initClient_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            // Progress marker shown in the error caption, so a failure report tells which step was
            // reached, from a to d.
            string pos = "a";

            if (string.IsNullOrEmpty(e.errorMessage))
            {
                try
                {
                    _localSchDay = e.Result;
                    var cntpings = _localSchDay.NRunList.Where(x => x.LastPing != null).Count();
                    // The batch status text is set to the selected date in short date form.
                    _localSchDay.BatchStatus = SelectedDate.ToShortDateString();

                    pos = "b";
                    // For today or earlier, the employee list is fetched first, and
                    // getEmployeeProxy_GetEmployeesQuickCompleted finishes the load; future dates
                    // finish here without drivers being resolved.
                    if (SelectedDate.Date <= DateTime.Today.Date)
                    {
                        var getEmployeeProxy = ((App)(Application.Current)).GetSVServiceClient();
                        getEmployeeProxy.GetEmployeesQuickCompleted += new EventHandler<GetEmployeesQuickCompletedEventArgs>(getEmployeeProxy_GetEmployeesQuickCompleted);
                        getEmployeeProxy.GetEmployeesQuickAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId);
                    }
                    else
                    {
                        LoadComplete();
                        //list is already populated and assigned
                        InitialSetSelectedRun();
                    }
                    pos = "c";
                    // The picker is filled only when empty; DatePicker1_SelectedDateChanged
                    // ignores a date equal to SelectedDate, so this does not start a second load.
                    if (!DatePicker1.SelectedDate.HasValue)
                    {
                        DatePicker1.SelectedDate = SelectedDate;
                    }
                    // Shares the chosen date through the helper for use outside this control.
                    HelperSchControl.ScheduleControlDateTimeSelected = SelectedDate;
                    pos = "d";
                }
                catch (Exception exp)
                {
                    // The caption starts with the progress letter, e.g. "b)" when the failure
                    // happened while requesting employees or finishing a future date.
                    MessageBox.Show(exp.Message, pos + ") System Error, Contact GalbeVan support", MessageBoxButton.OK);
                }
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                MessageBox.Show(e.errorMessage);
                this.Cursor = Cursors.Arrow;
                LoadComplete();
            }
        }

        /// <summary>
        /// Runs after the schedule load and resolves each event's driver from the employee
        /// dictionary. Events with no driver id are skipped.
        /// </summary>
        private void getEmployeeProxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            // The load state is ended before the drivers are resolved and before the first run is
            // selected.
            LoadComplete();
            ((App)(Application.Current)).EmployeeList = e.Result;
            foreach (SchRun r in _runList)
            {
                foreach (IRunEvent re in r.Events)
                {
                    // Events whose driver id is missing or not found in the employee dictionary
                    // keep their current driver.
                    if (((SchEvent)re).DriverEmployeeId.HasValue && ((App)(Application.Current)).EmployeeDict.ContainsKey(((SchEvent)re).DriverEmployeeId.Value))
                    {
                        ((SchEvent)re).Driver = ((App)(Application.Current)).EmployeeDict[((SchEvent)re).DriverEmployeeId.Value];
                    }
                }
            }
            // Runs after the drivers are set, so the first displayed run already shows them.
            InitialSetSelectedRun();

            this.Cursor = Cursors.Arrow;

            #endregion


        }

        private void Schedule_KeyUp(object sender, KeyEventArgs e)
        {
            ProcessKeyUp(e);
        }

        private void Schedule_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyDown(e);
        }

        private void myMap_KeyUp(object sender, KeyEventArgs e)
        {
            ProcessKeyUp(e);
        }

        private void myMap_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyDown(e);
        }




        /// <summary>
        /// Releasing Shift while an event is hovered removes the highlight of its related event;
        /// the grid and the map both route keys here.
        /// </summary>
        private void ProcessKeyUp(KeyEventArgs e)
        {
            if (_curHoverSchEvent != null)
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    HltOtherEvent(_curHoverSchEvent, false);
                }
            }
        }

        /// <summary>
        /// Pressing Shift while an event is hovered highlights its related event; with no hovered
        /// event, keys are ignored.
        /// </summary>
        private void ProcessKeyDown(KeyEventArgs e)
        {
            if (_curHoverSchEvent != null)
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    HltOtherEvent(_curHoverSchEvent, true);
                }
            }
        }

        /// <summary>
        /// Records the grid column width and the map row height on the application whenever the
        /// grid is resized.
        /// </summary>
        private void DataGrid1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ((App)(Application.Current)).SchDataGridColWidth = colSchGrid.Width.Value;
            ((App)(Application.Current)).SchDataGridRowHeight = _rowMap.Height.Value;
        }

        /// <summary>
        /// Reacts only in Scheduling, and only when the picked date differs from the
        /// current one, so setting the same date from code does not reload the schedule.
        /// </summary>
        private void DatePicker1_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_context == Context.Scheduling)
            {
                if (!DatePicker1.SelectedDate.HasValue)
                    return;
                if (DatePicker1.SelectedDate.HasValue)
                {
                    if (SelectedDate.Date == DatePicker1.SelectedDate.Value.Date)
                        return;
                }
                SelectedDate = DatePicker1.SelectedDate.Value;
                HelperSchControl.ScheduleControlDateTimeSelected = SelectedDate;
                //if we are here then the date is different so must be changed by user!
                if (SelectedDate.Date == today.Date)
                {
                    chkShowTrafficIncidents.Visibility = Visibility.Visible;
                }
                else
                {
                    chkShowTrafficIncidents.IsChecked = false;
                    chkShowTrafficIncidents.Visibility = Visibility.Collapsed;
                }
                // Reloads the schedule for the newly picked date.
                GetSchedule();
            }

        }

        /// <summary>
        /// Rebuilds everything that depends on the selected run: animator, summary, grid, map and
        /// per-event handlers. A null selection clears the grid and every map layer and hides the
        /// map.
        /// </summary>
        private void ComboBoxRun_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedRun = (SchRun)ComboBoxRun.SelectedItem;
            _vehicleAnimator.SelectedRun = (SchRun)ComboBoxRun.SelectedItem;


            // Incidents are cleared on each selection change, whether or not a run is selected.
            incidents = null;
            if (selectedRun != null)
            {
                GeneralUtils.UpdateCanceledDropoffs(selectedRun);
                tbRunSummary.DataContext = selectedRun;
                tbRunSummary.Text = selectedRun.Summary;
                // The selected run loses its highlight style and extra map flag, because it is
                // drawn as the main run rather than as a checked extra run.
                selectedRun.ButtonStyle = string.Empty;
                selectedRun.MapDisplay = false;
                var dgprp = selectedRun.Events;
                // The handler is removed before it is added, so a run selected again keeps a
                // single handler per event.
                foreach (IRunEvent re in dgprp)
                {
                    ((SchEvent)re).PropertyChanged -= schEvent_PropertyChanged;
                    ((SchEvent)re).PropertyChanged += schEvent_PropertyChanged;
                }
                // Canceled events are never shown. Performed events show only when the
                // display-performed box is checked; e.g. an event with both arrive and perform
                // times is hidden while the box is unchecked.
                var grdlst = selectedRun.Events.Where(x => !(x.IsCanceled) && ((checkBoxDispayPerformed.IsChecked == true) || (!(x.ArriveDateTime.HasValue)) || (!(x.PerformDateTime.HasValue))));

                DataGrid1.ItemsSource = new ListCollectionView(grdlst.ToList());
                // One-shot request: the pickup of the requested trip is selected, then the id is
                // cleared so later selections do not repeat it.
                if (_dspGUID != Guid.Empty)
                {
                    DataGrid1.SelectedItem = selectedRun.Events.Where(x => x.TripGUID == _dspGUID && x.EventType == RunEventEnum.RunEventType.Pickup).FirstOrDefault();
                    _dspGUID = Guid.Empty;
                }
                myMap.Visibility = Visibility.Visible;
                // The map is allowed to move to the run unless an override was set for this
                // selection; the override is cleared after one use.
                CreateMapLayer(!_bMoveMapOverride);
                _bMoveMapOverride = false;

            }
            else
            {
                tbRunSummary.Text = string.Empty;
                DataGrid1.ItemsSource = null;
                myMap.MapLayerLocs.Children.Clear();
                myMap.MapLayerRoute.Children.Clear();
                myMap.MapLayerUnsch.Children.Clear();
                myMap.Visibility = System.Windows.Visibility.Collapsed;
            }
            OnRunSelectionChanged?.Invoke(this);
        }


        /// <summary>
        /// Sends each edit of a tracked event field to the service unless _ignoreEventChanges is
        /// set. Times keep only the clock part of the edited value and take the date from the
        /// picker, so the picker must hold a date.
        /// </summary>
        void schEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_ignoreEventChanges)
            {
                var selectedItem = (SchEvent)sender;

                if (e.PropertyName == "ArriveDateTime")
                {
                    if (selectedItem.ArriveDateTime.HasValue)
                    {
                        // Example: picked day with an edited time of 14:30:00 gives 14:30 on the
                        // picked day, which is then moved back by TimeZoneDif hours, converted to
                        // UTC and sent as a short time string.
                        DateTime newDate = new DateTime(DatePicker1.SelectedDate.Value.Year, DatePicker1.SelectedDate.Value.Month, DatePicker1.SelectedDate.Value.Day, selectedItem.ArriveDateTime.Value.Hour, selectedItem.ArriveDateTime.Value.Minute, selectedItem.ArriveDateTime.Value.Second);

                        // ServiceId values of Int32.MaxValue and Int32.MinValue mark run-level
                        // rows, which go to the run pull-in/pull-out call with the selected run's
                        // id instead of an event update.
                        if (selectedItem.ServiceId != Int32.MaxValue && selectedItem.ServiceId != Int32.MinValue)
                        {
                            var svClient = ((App)(Application.Current)).GetSVServiceClient();
                            svClient.UpdateEventFieldArrivePerformAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, selectedItem.ServiceId, NSchEvent.Field.ArriveDateTime, newDate.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)(Application.Current)).User.Email);
                        }
                        else
                        {
                            var run = (SchRun)ComboBoxRun.SelectedItem;

                            var reportClient = ((App)(Application.Current)).GetReportServiceClient();
                            // A MaxValue row writes the run's ArriveDateTime field, a MinValue row
                            // its PerformDateTime field.
                            if (selectedItem.ServiceId == Int32.MaxValue)
                            {
                                reportClient.UpdateRunPullinPulloutAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, run.RunId, NSchEvent.Field.ArriveDateTime, newDate.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)(Application.Current)).User.Email);
                            }
                            else if (selectedItem.ServiceId == Int32.MinValue)
                            {
                                reportClient.UpdateRunPullinPulloutAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, run.RunId, NSchEvent.Field.PerformDateTime, newDate.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)(Application.Current)).User.Email);
                            }
                        }
                    }
                }
                else if (e.PropertyName == "PerformDateTime")
                {
                    // Perform times always go to the event update, with no run-level branch for
                    // the marker ids.
                    if (selectedItem.PerformDateTime.HasValue)
                    {
                        DateTime newDate = new DateTime(DatePicker1.SelectedDate.Value.Year, DatePicker1.SelectedDate.Value.Month, DatePicker1.SelectedDate.Value.Day, selectedItem.PerformDateTime.Value.Hour, selectedItem.PerformDateTime.Value.Minute, selectedItem.PerformDateTime.Value.Second);

                        var svClient = ((App)(Application.Current)).GetSVServiceClient();

                        svClient.UpdateEventFieldArrivePerformAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, selectedItem.ServiceId, NSchEvent.Field.PerformDateTime, newDate.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime().ToShortTimeString(), ((App)(Application.Current)).User.Email);
                    }
                }
                else if (e.PropertyName == "Driver")
                {
                    // Clearing the driver sends nothing; a set driver sends its employee id, with
                    // the user's email tagged by context, D for Dispatch and S otherwise.
                    if (selectedItem.Driver != null)
                    {
                        var svClient = ((App)(Application.Current)).GetSVServiceClient();
                        svClient.UpdateEventField1Async(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, selectedItem.ServiceId, SVModel.NSchEvent.Field.DriverEmployeeId, selectedItem.Driver.EmployeeId.ToString(), ((App)(Application.Current)).User.Email + " [SchControl EF" + (_context == Context.Dispatch ? "D]" : "S]"));
                    }
                }
                else if (e.PropertyName == "Odometer")
                {
                    // Only a set odometer value is sent; clearing it sends nothing.
                    if (selectedItem.Odometer.HasValue)
                    {
                        if (selectedItem.ServiceId != Int32.MaxValue && selectedItem.ServiceId != Int32.MinValue)
                        {
                            var svClient = ((App)(Application.Current)).GetSVServiceClient();
                            svClient.UpdateEventField1Async(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, selectedItem.ServiceId, NSchEvent.Field.Odometer, selectedItem.Odometer.Value.ToString(), ((App)(Application.Current)).User.Email + " [SchControl EF" + (_context == Context.Dispatch ? "D]" : "S]"));
                        }
                        else
                        {
                            var run = (SchRun)ComboBoxRun.SelectedItem;
                            var svClient = ((App)(Application.Current)).GetSVServiceClient();

                            // For run-level rows, the MaxValue row is sent as the departing
                            // reading and the MinValue row as the other one.
                            bool isDepart = false;
                            if (selectedItem.ServiceId == Int32.MaxValue)
                            {
                                isDepart = true;
                            }
                            svClient.UpdateRunOdometerAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, run.RunId, isDepart, selectedItem.Odometer.Value, ((App)(Application.Current)).User.Email);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checking the box of the run already selected is undone at once, since that run is
        /// already on the map. Any other run gets the next button style in turn and a matching
        /// gradient, and is added to the map.
        /// </summary>
        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            var selected = (SchRun)cb.DataContext;
            if (ComboBoxRun.SelectedItem != null && (SchRun)ComboBoxRun.SelectedItem == selected)
            {
                cb.IsChecked = false;
            }
            else
            {
                // Wraps the style index so the styles repeat in a cycle, e.g. with four styles the
                // fifth checked run reuses the first.
                if (_curButtonStyleIdx > _buttonStyles.Length - 1)
                {
                    _curButtonStyleIdx = 0;
                }
                selected.ButtonStyle = _buttonStyles[_curButtonStyleIdx];

                //create gradient brush
                GradientStopCollection gstops = new GradientStopCollection();
                GradientStop gs = new GradientStop();
                gs.Color = Colors.White;
                gs.Offset = .25;
                gstops.Add(gs);
                gs = new GradientStop();

                // A style name not listed here leaves the middle stop at the default Color, which
                // is fully transparent.
                switch (_buttonStyles[_curButtonStyleIdx])
                {
                    case "Blue":
                        gs.Color = Colors.Blue;
                        break;
                    case "Orange":
                        gs.Color = Colors.Orange;
                        break;
                    case "Purple":
                        gs.Color = Colors.Purple;
                        break;
                    case "Brown":
                        gs.Color = Colors.Brown;
                        break;
                    default:
                        break;
                }
                gs.Offset = .5;
                gstops.Add(gs);

                gs = new GradientStop();
                gs.Color = Colors.White;
                gs.Offset = .75;
                gstops.Add(gs);
                // White at 0.25 and 0.75 with the style color at 0.5, at angle 0, gives a
                // horizontal band of color in the middle of the button.
                LinearGradientBrush lgb = new LinearGradientBrush(gstops, 0);
                selected.BackgroundBrush = lgb;
                _curButtonStyleIdx++;

                // Map display follows the box state, then the map layers are rebuilt without
                // moving the map.
                selected.MapDisplay = (bool)cb.IsChecked;
                CreateMapLayer(false);
            }
        }

        /// <summary>
        /// Checking or unchecking a run's polygon box sets that run's flag and redraws the polygon
        /// layer for all runs.
        /// </summary>
        private void cbDisplayPolygon_Checked(object sender, RoutedEventArgs e)
        {
            ((SchRun)((CheckBox)sender).DataContext).MapDisplayPolygon = true;
            CreatePolygonLayer();
        }

        private void cbDisplayPolygon_Unchecked(object sender, RoutedEventArgs e)
        {
            ((SchRun)((CheckBox)sender).DataContext).MapDisplayPolygon = false;
            CreatePolygonLayer();
        }


        private void ButtonEditRun_Click(object sender, RoutedEventArgs e)
        {

            // Schedule-viewer-only users are stopped before any template is built.
            if (((App)(Application.Current)).IsScheduleViewerOnly)
            {
                MessageBox.Show("Run edit not allowed.");
                return;
            }
            var editedRun = (SchRun)((Button)sender).DataContext;

            // Builds a daily work template from the run: weekdays on, weekend off, template id 0,
            // dates and times from the run's range, and driver and vehicle given only by their
            // ids.
            ServiceWorkTemplate tr = new ServiceWorkTemplate()
            {
                ExclusiveFundingSourceIds = editedRun.ExclusiveToFundingSourceIds,
                Sunday = false,
                Thursday = true,
                ToDate = editedRun.ToDateTime.Date,
                ToTime = editedRun.ToDateTime,
                Tuesday = true,

                Description = string.Empty,
                GarageAddress = new NAddressLocation()
                {
                    Address = editedRun.GarageAddressLocation.Address,
                    Address1 = editedRun.GarageAddressLocation.Address1,
                    City = editedRun.GarageAddressLocation.City,
                    Latitude = editedRun.GarageAddressLocation.Latitude,
                    Longitude = editedRun.GarageAddressLocation.Longitude,
                    State = editedRun.GarageAddressLocation.State,
                    Zip = editedRun.GarageAddressLocation.Zip
                },
                ToGarageAddress = new NAddressLocation()
                {
                    Address = editedRun.ToGarageAddressLocation.Address,
                    Address1 = editedRun.ToGarageAddressLocation.Address1,
                    City = editedRun.ToGarageAddressLocation.City,
                    Latitude = editedRun.ToGarageAddressLocation.Latitude,
                    Longitude = editedRun.ToGarageAddressLocation.Longitude,
                    State = editedRun.ToGarageAddressLocation.State,
                    Zip = editedRun.ToGarageAddressLocation.Zip
                },
                Friday = true,
                FromDate = editedRun.FromDateTime.Date,
                FromTime = editedRun.FromDateTime,
                Monday = true,
                Name = editedRun.RunName,
                Wednesday = true,
                WorkTemplateId = 0,
                Saturday = false,
                Driver = new NEmployee() { EmployeeId = editedRun.EmployeeId },
                Vehicle = new SVModel.Vehicle() { VehicleId = editedRun.VehicleId, CapacityType = editedRun.CapacityType },
                FundingSourceId = editedRun.FundingSourceId
            };

            // The window edits the run in daily run mode, with the run passed directly and the
            // template as its data context.
            ServiceTemplateChildWindow serviceTemplateWindow = new ServiceTemplateChildWindow(ServiceTemplateChildWindow.Mode.DailyRun)
            {
                DailyRun = editedRun,
                DataContext = tr
            };

            serviceTemplateWindow.Closed += new EventHandler(templateWindow_Closed);
            serviceTemplateWindow.Closing += new CancelEventHandler(templateWindow_Closing);
            // The window is modal, so this call returns only after the window closes and
            // templateWindow_Closed has been raised.
            serviceTemplateWindow.ShowDialog();



        }

        /// <summary>
        /// Subscribed for the window's Closing event but empty, so closing is never cancelled here.
        /// </summary>
        private void templateWindow_Closing(object sender, CancelEventArgs e)
        {

        }
        #endregion

    }
}
