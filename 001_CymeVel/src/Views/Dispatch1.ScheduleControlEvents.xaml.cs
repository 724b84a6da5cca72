/*
 * Handles events from the schedule control and related panels of the dispatch page. NavTo creates
 * the schedule control that most of these handlers use, and subscribes them to its events. A
 * schedule load shows a wait grid and remembers which view was open. When the load completes, the
 * run checklist, the vehicle group dropdown and the unscheduled trip grid are rebuilt. On a first
 * load a one-second timer is also restarted. The vehicle group and run checkbox handlers share
 * _ignoreVehcileGroupSelectedChange, which suppresses nested and per-item handling during bulk
 * changes. Outgoing MDC messages go through a dialog and asynchronous service client calls, and
 * the message list is reloaded afterwards.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SVModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CymeVel.Views
{
    public partial class Dispatch1 : Page
    {
        /// <summary>
        /// Keeps the "(all)" entry consistent with the specific groups, then reselects runs to
        /// match the checked groups. Setting Selected on another VehicleGroupSelect raises
        /// PropertyChanged, which calls this handler again. The flag makes those nested calls
        /// return at once, so only the outermost call does the work.
        /// </summary>
        private void vehicleGroupSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ignoreVehcileGroupSelectedChange)
            {
                return;
            }

            var vgSelect = (VehicleGroupSelect)sender;

            //The one that was toggled
            var allVehGroups = (IEnumerable<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
            // Single throws unless exactly one dropdown entry has the empty Guid as its id. The
            // "(all)" entry is found here by id but recognised as the toggled one below by its
            // name, so both must describe the same entry.
            VehicleGroupSelect allVehGroup = allVehGroups.Where(x => x.VehicleGroup.VehicleGroupId.Equals(Guid.Empty)).Single();


            #region establish checkbox mechanics/relation for (all) and other selections

            if (vgSelect.VehicleGroup.Name.Equals("(all)"))
            {
                //Apply the selection of (all) to all other groups
                _ignoreVehcileGroupSelectedChange = true;
                // Example: with groups A and B unchecked, checking "(all)" checks A and B;
                // unchecking "(all)" clears them both.
                allVehGroups.Where(x => !x.VehicleGroup.VehicleGroupId.Equals(Guid.Empty))
                    .ToList()
                    .ForEach(x => x.Selected = vgSelect.Selected);
                _ignoreVehcileGroupSelectedChange = false;
            }
            else
            {
                //A specific group was unselected while (all) is selected
                if (allVehGroup.Selected && !vgSelect.Selected)
                {
                    _ignoreVehcileGroupSelectedChange = true;
                    allVehGroup.Selected = false;
                    _ignoreVehcileGroupSelectedChange = false;
                }
                else if (!allVehGroup.Selected)
                {
                    // Reached when "(all)" is already unchecked. If the toggled group was the last
                    // checked one, the count is 0 and "(all)" is checked again, so the dropdown
                    // never ends with nothing checked. The other groups keep their state because
                    // the nested call returns early.
                    var countExcludingAllGroup = allVehGroups.Where(x => !x.VehicleGroup.VehicleGroupId.Equals(Guid.Empty)
                        && x.Selected).Count();
                    //Force (select) for all if 0 others are selected
                    if (countExcludingAllGroup == 0)
                    {
                        _ignoreVehcileGroupSelectedChange = true;
                        allVehGroup.Selected = true;
                        _ignoreVehcileGroupSelectedChange = false;
                    }
                }
            }

            #endregion establish checkbox mechanics/relation for (all) and other selections

            // Every branch above has reset the flag by this point, so this block runs on each
            // top-level call.
            if (!_ignoreVehcileGroupSelectedChange)
            {
                #region select the runs of the selected vehicle groups

                // Held true while run checkboxes change, so selectedRun_PropertyChanged skips a
                // grid refresh for each run; a single RefreshRunsDataGrid runs at the end instead.
                _ignoreVehcileGroupSelectedChange = true;

                //Unselect all Runs b4 we select only those that are in the selected cVehicleGroups
                foreach (var run in _tfHolder.SelectedRuns)
                {
                    run.Selected = false;
                }

                var vehicleGroups = (IEnumerable<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
                var cVehicleGroups = new List<Guid>();
                foreach (var g in vehicleGroups)
                {
                    if (g.Selected)
                    {
                        cVehicleGroups.Add(g.VehicleGroup.VehicleGroupId);
                    }
                }

                //for each vehicle group selected mark the runs

                foreach (var runSel in _tfHolder.SelectedRuns.Where(x => x.Run.VehicleGroupId.HasValue && cVehicleGroups.Contains(x.Run.VehicleGroupId.Value)).ToList())
                {
                    runSel.Selected = true;
                }

                //If there is one selected in the dropdown, then update the one in the schedule control
                if (vehicleGroups.Any(x => x.Selected))
                {
                    // The schedule control's dropdown gets the same VehicleGroupSelect instances,
                    // so both dropdowns show the same checked states.
                    _schControl.cboVehicGroup.ItemsSource = vehicleGroups;
                }

                RefreshRunsDataGrid();
                _ignoreVehcileGroupSelectedChange = false;

                #endregion select the runs of the selected vehicle groups
            }

        }

        private void Dispatch1_Exit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After the schedule storyboard finishes, initialises the schedule control's grids and
        /// hides the main and message grids.
        /// </summary>
        private void StoryboardSchedule_Completed(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            _schControl.InitDataGrids();
            gridMain.Visibility = gridMessages.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// After the main storyboard finishes, reloads the unacknowledged messages and hides the
        /// other two grids.
        /// </summary>
        private void StoryboardMain_Completed(object sender, EventArgs e)
        {
            this.GetUnacknowlegedMessages();
            gridMessages.Visibility = gridSchedule.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the unscheduled trip grid. It returns early until the schedule's trips and the
        /// filter holder exist. Trips listed in the service bus tool's LockedTrips are flagged
        /// LockedForEdit before binding.
        /// </summary>
        void UpdateUnschGrid()
        {
            if (_schControl.AllTrips == null || _ucTripFilter.tfHolder == null)
            {
                return;
            }

            // GetFilteredTrips reads _schControl.AllTrips, which the guard above has confirmed is
            // present.
            var tripList = GetFilteredTrips();

            if (_localServiceBusTool != null)
            {
                tripList.Where(x => _localServiceBusTool.LockedTrips.Contains(x.TripGUID)).ToList().ForEach(x => x.LockedForEdit = true);
            }

            // The binding is queued on the Dispatcher. The will call count uses every trip in
            // AllTrips rather than the filtered list, leaving out canceled trips.
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                dgUnSch.ItemsSource = new ListCollectionView(tripList);
                textBlockNumWillCall.Text = "(" + _schControl.AllTrips.Where(x => x.WillCallStat == SchTrip.WillCallStatus.IsWillCall && !x.IsCanceled).Count() + " Will Calls)";
            }));
        }

        //gets all the trips for the day that don't have a run
        List<SchTrip> GetFilteredTrips()
        {
            // Will calls are included only while the schedule control's ShowWillCall is on.
            var showWillCalls = _schControl != null && _schControl.ShowWillCall;
            // ApplyFilter receives a new list built from AllTrips, along with the stored sort
            // direction and column for the unscheduled grid.
            return _ucTripFilter.ApplyFilter(_schControl.AllTrips.ToList(), true, showWillCalls, null, _unschDataGridSortDirection, _unschDataGridSortColumn);
        }

        /// <summary>
        /// After the messages storyboard finishes, hides the other grids and starts the message
        /// timer.
        /// </summary>
        private void StoryboardMessages_Completed(object sender, EventArgs e)
        {
            gridMain.Visibility = gridSchedule.Visibility = Visibility.Collapsed;

            StartMessageTimer();
        }

        private void Dispatch1_Loaded(object sender, RoutedEventArgs e)
        {
            _ignoreTick = false;
        }

        /// <summary>
        /// Closing the trip filter panel brings back the trips-added control, the unscheduled grid
        /// and the will call panel.
        /// </summary>
        private void _ucTripFilter_OnDone(object sender)
        {
            gridTripFilter.Visibility = Visibility.Collapsed;

            _ucTripsAddedUserControl.Visibility = Visibility.Visible;
            dgUnSch.Visibility = Visibility.Visible;
            stackPanelDisplayWillCall.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces _tfHolder.SelectedRuns with fresh RunSelect wrappers for the schedule's
        /// non-canceled runs and binds them to the run checklist. It then rebuilds the vehicle
        /// group dropdown from those same runs. Handlers are attached only to the new wrappers and
        /// dropdown entries.
        /// </summary>
        void BindRunSelect()
        {
            var myRuns = new List<SchRun>();
            // The previous collection is kept so that checked states can be carried over by RunId
            // once it is replaced.
            var origSelectedRuns = _tfHolder.SelectedRuns;
            _tfHolder.SelectedRuns = new ObservableCollection<RunSelect>();

            // A user with no vehicle ids sees every non-canceled run; otherwise only runs whose
            // vehicle is in the user's list are shown.
            if (((App)Application.Current).User.VehicleIds == null || ((App)Application.Current).User.VehicleIds.Count.Equals(0))
            {
                foreach (SchRun myRun in _schControl.RunList.Where(x => !x.IsCanceled).ToList())
                {
                    var runSelect = new RunSelect() { Run = myRun };
                    myRuns.Add(myRun);

                    //Without an earlier selection every run is selected
                    runSelect.Selected = origSelectedRuns == null ? true : origSelectedRuns.Where(x => x.Run.RunId == myRun.RunId && x.Selected).Count() > 0;

                    _tfHolder.SelectedRuns.Add(runSelect);
                }
            }
            else
            {
                foreach (SchRun myRun in _schControl.RunList.Where(x => !x.IsCanceled && ((App)Application.Current).User.VehicleIds.Contains(x.VehicleId)).ToList())
                {
                    var runSelect = new RunSelect() { Run = myRun };
                    // The loop already keeps only runs whose VehicleId is in the user's list, so
                    // the Contains test below holds for each run here and every listed run starts
                    // checked.
                    myRuns.Add(myRun);

                    //Give more benefit to a Limited user
                    runSelect.Selected = ((App)Application.Current).User.VehicleIds.Contains(myRun.VehicleId) ? true :
                        origSelectedRuns == null ? false : origSelectedRuns.Where(x => x.Run.RunId == myRun.RunId && x.Selected).Count() > 0;

                    _tfHolder.SelectedRuns.Add(runSelect);
                }
            }

            // Checking or unchecking any run refreshes the runs grid through
            // selectedRun_PropertyChanged.
            foreach (var sr in _tfHolder.SelectedRuns)
            {
                sr.PropertyChanged += new PropertyChangedEventHandler(selectedRun_PropertyChanged);
            }

            dataGridRunSelect.ItemsSource = _tfHolder.SelectedRuns;

            //vehicle dropdown
            var vehicGroups = UtilTool.InitVehicGroupDropDown(myRuns);
            // Each dropdown entry gets the handler that keeps "(all)" and the run selection in
            // step.
            vehicGroups.ToList().ForEach(x => x.PropertyChanged += new PropertyChangedEventHandler(vehicleGroupSelect_PropertyChanged));
            cboVehicGroup.ItemsSource = vehicGroups;
        }

        /// <summary>
        /// Ends a schedule load: stops the wait indicator and rebinds runs and trips. On a normal
        /// load it shows the main grid and restarts the timer. On a refresh it restores the grid
        /// that was visible when loading began, which _schControl_OnLoadSchedule recorded.
        /// </summary>
        private void _schControl_OnLoadScheduleComplete(object sender)
        {
            Cursor = Cursors.Arrow;
            this.indicatorWait.Stop();
            gridWait.Visibility = Visibility.Collapsed;

            if (_schControl != null && _schControl.RunList != null)
            {
                BindRunSelect();
                RefreshRunsDataGrid();
            }
            else
            {
                dgRuns.ItemsSource = null;
            }

            if (_schControl.AllTrips != null)
            {
                // The filter's zip and address choices are built from all trips before the
                // unscheduled grid is refreshed.
                _ucTripFilter.InitZips(_schControl.AllTrips.ToList());
                _ucTripFilter.InitUniqueAddresses(_schControl.AllTrips.ToList());
                UpdateUnschGrid();
            }

            if (!_btnRefreshClicked)
            {
                this.gridMain.Visibility = Visibility.Visible;
                gridMain.Opacity = 0;
                SetGridVisible(gridMain);

                // Unhooks and stops any earlier timer, so repeated loads never leave more than one
                // timer ticking into _timerMainView_Tick.
                if (_timerMainView != null)
                {
                    _timerMainView.Tick -= new EventHandler(_timerMainView_Tick);
                    _timerMainView.Stop();
                    _timerMainView = null;
                }

                _timerMainView = new System.Windows.Threading.DispatcherTimer();
                // The refresh interval is five times the schedule load time, with a floor of 45
                // seconds; the timer itself ticks every second. Example: a 12 s load gives 60 s,
                // while a 6 s load gives 30 s, which is raised to 45 s.
                _refreshTimeSpan = TimeSpan.FromSeconds(Math.Max(timeToLoadSchedule.TotalSeconds * 5, 45));
                _timerMainView.Interval = TimeSpan.FromSeconds(1);
                _timerMainView.Tick += new EventHandler(_timerMainView_Tick);
                _timerMainView.Start();
            }
            else
            {
                _lastGridVisible.Visibility = Visibility.Visible;
            }
            this.GetUnacknowlegedMessages();
            // Reset so that the next load counts as a full load unless refresh is clicked again.
            _btnRefreshClicked = false;
        }

        /// <summary>
        /// Shows exactly one of the five grids and collapses the rest. Invoke runs synchronously,
        /// so the visibility is already set before InitDataGrids runs for the schedule grid.
        /// </summary>
        private void SetGridVisible(Grid gridToSetVisible)
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                gridToSetVisible.Opacity = 1;
                gridMain.Visibility = gridMain == gridToSetVisible ? Visibility.Visible : Visibility.Collapsed;
                gridSchedule.Visibility = gridSchedule == gridToSetVisible ? Visibility.Visible : Visibility.Collapsed;
                gridWait.Visibility = gridWait == gridToSetVisible ? Visibility.Visible : Visibility.Collapsed;
                gridMessages.Visibility = gridMessages == gridToSetVisible ? Visibility.Visible : Visibility.Collapsed;
                griMapOverView.Visibility = griMapOverView == gridToSetVisible ? Visibility.Visible : Visibility.Collapsed;
            }));

            if (gridSchedule == gridToSetVisible)
            {
                _schControl.InitDataGrids();
            }
        }

        /// <summary>
        /// Refreshes the runs grid when a single run checkbox changes, but not during the bulk
        /// changes made by the vehicle group handler.
        /// </summary>
        private void selectedRun_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_ignoreVehcileGroupSelectedChange)
            {
                RefreshRunsDataGrid();
            }
        }

        /// <summary>
        /// Starts a schedule load: shows the wait indicator and records the start time only for
        /// non-refresh loads. It remembers whether the main or messages grid was visible, falling
        /// back to the schedule grid if neither was, and then collapses all three.
        /// </summary>
        private void _schControl_OnLoadSchedule(object sender)
        {
            Cursor = Cursors.Wait;
            this.gridWait.Visibility = Visibility.Visible;
            this.indicatorWait.Start();

            if (!_btnRefreshClicked)
            {
                _schLoadBegin = DateTime.Now;
            }
            _lastGridVisible = this.gridMain.Visibility == Visibility.Visible ? gridMain :
                this.gridMessages.Visibility == Visibility.Visible ? gridMessages : gridSchedule;
            gridMessages.Visibility = gridSchedule.Visibility = gridMain.Visibility = Visibility.Collapsed;
        }

        private List<DataGrid> GetDataGridList()
        {
            return new List<DataGrid>
            {
                dgUnSch, dgRuns
            };
        }

        /// <summary>
        /// Creates the schedule control in the Dispatch context, sharing _tfHolder with this page.
        /// It hands over the run filter delegate and the service bus tool, adds the control to the
        /// visual tree, and subscribes every handler before InitLoad starts loading.
        /// </summary>
        void NavTo()
        {
            this.gridWait.Visibility = Visibility.Visible;
            this.indicatorWait.Start();
            _schControl = new ScheduleControl(ScheduleControl.Context.Dispatch, _tfHolder);
            _schControl.RunConformsToFilters = RunConformsToFilters;
            _schControl.LocalServiceBusTool = _localServiceBusTool;
            this.gridSchControl.Children.Add(_schControl);
            _schControl.OnLoadSchedule += new ScheduleControl.LoadSchedule(_schControl_OnLoadSchedule);
            _schControl.OnLoadScheduleComplete += new ScheduleControl.LoadScheduleComplete(_schControl_OnLoadScheduleComplete);
            _schControl.OnBack += new ScheduleControl.Back(_schControl_OnBack);
            _schControl.OnShowMessages += new ScheduleControl.ShowMessages(_schControl_OnShowMessages);
            _schControl.OnNewMessage += new ScheduleControl.NewMessage(_schControl_OnNewMessage);
            _schControl.OnRunSelectionChanged += new ScheduleControl.RunSelectionChanged(_schControl_OnRunSelectionChanged);
            _schControl.OnUnschListChanged += new ScheduleControl.UnschListChanged(_schControl_OnUnschListChanged);
            _schControl.OnUpdateRunAndPingsComplete += new ScheduleControl.UpdateRunAndPingsComplete(_schControl_OnUpdateRunAndPingsComplete);
            _schControl.OnRefreshClick += new ScheduleControl.RefreshClick(_schControl_OnRefreshClick);
            _schControl.Loaded += new RoutedEventHandler(_schControl_Loaded);
            _schControl.OnShowWillCallClick += new ScheduleControl.ShowWillCallClick(_schControl_OnShowWillCallClick);
            _schControl.OnRunStatusChange += new ScheduleControl.RunStatusChange(_schControl_OnRunStatusChange);
            _schControl.OnTripRemovedFromUnschGrid += new ScheduleControl.TripRemovedFromUnschGrid(_schControl_OnTripRemovedFromUnschGrid);
            _schControl.OnUnscheduleComplete += new ScheduleControl.UnscheduleComplete(_schControl_OnUnscheduleComplete);
            _schControl.InitLoad();

            // The run activity panel's back, show-runs and new-message events are wired here as
            // well.
            ucRunActivity.OnBack += new RunActivityControl.Back(ucRunActivity_OnBack);
            ucRunActivity.OnShowRuns += new RunActivityControl.ShowRuns(ucRunActivity_OnShowRuns);
            ucRunActivity.OnNewMessage += new RunActivityControl.NewMessage(ucRunActivity_OnNewMessage);
        }

        /// <summary>
        /// Queues UpdateUnschGrid on the Dispatcher; UpdateUnschGrid queues its own grid binding
        /// again.
        /// </summary>
        private void _schControl_OnUnscheduleComplete(object sender)
        {
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                UpdateUnschGrid();
            }));
        }


        /// <summary>
        /// Same queued update as the unschedule-complete case, triggered when a trip leaves the
        /// unscheduled grid.
        /// </summary>
        private void _schControl_OnTripRemovedFromUnschGrid(object sender)
        {
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                UpdateUnschGrid();
            }));
        }



        /// <summary>
        /// Rebuilds the run list, carrying checked states over, then forces the changed run to be
        /// checked so that it stays in the runs grid.
        /// </summary>
        private void _schControl_OnRunStatusChange(object sender)
        {
            BindRunSelect();
            var myRun = sender as SchRun;
            if (myRun != null)
            {
                // Looked up by RunId in the freshly bound collection. It is null when the run is
                // canceled or not among the user's vehicles, and in that case nothing is checked.
                var selectedRunSelect = ((ObservableCollection<RunSelect>)dataGridRunSelect.ItemsSource).Where(x => x.Run.RunId == myRun.RunId).FirstOrDefault();
                if (selectedRunSelect != null)
                {
                    selectedRunSelect.Selected = true;
                }
            }
            RefreshRunsDataGrid();
        }

        private void _schControl_OnShowWillCallClick(object sender)
        {
            // Invoke blocks until the unscheduled grid update has run on the UI thread.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                UpdateUnschGrid();
            }));
        }

        /// <summary>
        /// Ends a reload: stops the wait indicator, refreshes the unscheduled grid if trips exist,
        /// and re-enables the page.
        /// </summary>
        private void _schControl_OnReloadSchComplete(object sender)
        {
            Cursor = Cursors.Arrow;
            this.indicatorWait.Stop();
            gridWait.Visibility = Visibility.Collapsed;
            if (_schControl.AllTrips != null)
            {
                UpdateUnschGrid();
            }
            this.IsEnabled = true;
        }

        /// <summary>
        /// Disables the whole page during a reload and saves the three grids' visibilities into
        /// fields.
        /// </summary>
        private void _schControl_OnReloadSch(object sender)
        {
            Cursor = Cursors.Wait;
            gridMessagesVisibility = gridMessages.Visibility;
            gridScheduleVisibility = gridSchedule.Visibility;
            gridMainVisibility = gridMain.Visibility;

            this.IsEnabled = false;
            this.gridWait.Visibility = Visibility.Visible;
            this.indicatorWait.Start();
        }



        private void _schControl_OnRefreshClick(object sender)
        {
            // Forwards to the page's own refresh button handler with a null sender and null
            // arguments.
            btnRefresh_Click(null, null);
        }

        private void _schControl_Loaded(object sender, RoutedEventArgs e)
        {
        }



        private void ucRunActivity_OnNewMessage(object sender)
        {
            ShowMessageDialog();
        }

        private void _schControl_OnUpdateRunAndPingsComplete(object sender)
        {

            // Times the refresh from _dateTimeStartGetNonAck. Example: 3.24 s with 2 updated and 1
            // recreated runs gives "3.2 seconds to refresh. 3 runs were updated."
            TimeSpan ts = DateTime.Now - _dateTimeStartGetNonAck;
            var strRefreshSpeedInfo = ts.TotalSeconds.ToString("f1") + " seconds to refresh. ";
            if(_schControl.NumUpdatedRuns + _schControl.NumRecreatedRuns > 0)
            {
                strRefreshSpeedInfo += (_schControl.NumUpdatedRuns + _schControl.NumRecreatedRuns).ToString() + " runs were updated.";
            }

            // The status text and the re-enabled refresh button are skipped when dispatch refresh
            // is disabled; the map overview and RefreshEnd still run.
            if (!((App)Application.Current).DisableDispatchRefresh)
            {
                this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight, strRefreshSpeedInfo);
                this.Dispatcher.BeginInvoke(new Action<TextBlock, string>(UpdateTextBlock), tbRight1, strRefreshSpeedInfo);

                this.Dispatcher.BeginInvoke(new Action<Button, bool>(EnableButton), btnRefresh, true);
            }

            this.UpdateMapOverview(true);
            if (_schControl != null)
            {
                _schControl.RefreshEnd();
            }
        }

        private void EnableButton(Button ctl, bool isEnabled)
        {
            ctl.IsEnabled = isEnabled;
        }

        private void EnableSchControl(ScheduleControl ctl, bool isEnabled)
        {
            ctl.IsEnabled = isEnabled;
        }




        private void _schControl_OnUnschListChanged(object sender)
        {
            UpdateUnschGrid();
        }

        private void _schControl_OnRunSelectionChanged(object sender)
        {
            GetMessagesNow();
        }

        private void ucRunActivity_OnShowRuns(object sender)
        {
            gridSchedule.Visibility = Visibility.Visible;
            gridSchedule.Opacity = 0;
            SetGridVisible(gridSchedule);
        }

        private void _schControl_OnNewMessage(object sender)
        {
            ShowMessageDialog();
        }

        /// <summary>
        /// Lists the runs currently checked in the run selection as new RunSelect copies, so the
        /// dialog never edits _tfHolder. Only the target run starts checked: either the argument or
        /// the schedule control's selected run. Example: runs 5, 7 and 9 are checked and run 7 is
        /// targeted; the dialog shows all three with only 7 checked.
        /// </summary>
        public void ShowMessageDialog(SchRun myRun = null)
        {
            var theRun = myRun ?? _schControl.GetSelectedRun();
            var messageWindow = new OutgoingMDCMessage();
            var selectedRuns = new ObservableCollection<RunSelect>();
            _tfHolder.SelectedRuns.Where(x => x.Selected)
                .ToList()
                .ForEach(x =>
                    selectedRuns.Add(new RunSelect()
                    {
                        Selected = theRun != null && x.Run.RunId == theRun.RunId,
                        Run = x.Run
                    }));
            messageWindow.SelectedRuns = selectedRuns;
            // Subscribed before ShowDialog so that the send logic runs when the dialog closes.
            messageWindow.Closed += new EventHandler(messageWindow_Closed);
            messageWindow.ShowDialog();
        }

        /// <summary>
        /// Acts only when DialogResult is true. It sends the message to the run ids checked in the
        /// dialog, with a missing MaxBreakMinutes sent as 0. If no run is checked, it shows a
        /// notice and sends nothing.
        /// </summary>
        private void messageWindow_Closed(object sender, EventArgs e)
        {
            var mmw = (OutgoingMDCMessage)sender;
            if (mmw.DialogResult.HasValue)
            {
                if ((bool)mmw.DialogResult)
                {
                    var message = (MDCMessage)mmw.DataContext;
                    var selectedRuns = mmw.SelectedRuns;
                    var selectedRunIds = new ObservableCollection<int>();
                    selectedRuns.Where(x => x.Selected)
                        .ToList()
                    .ForEach(x => selectedRunIds.Add(x.Run.RunId));

                    if (selectedRunIds.Count > 0)
                    {
                        // A new client comes from App for each send, and the completion handler is
                        // attached before the asynchronous call.
                        var client = ((App)Application.Current).GetSVServiceClient();
                        client.AddNewMDCDispatchMessageCompleted += new EventHandler<AddNewMDCDispatchMessageCompletedEventArgs>(client_AddNewMDCDispatchMessageCompleted);
                        client.AddNewMDCDispatchMessageAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selectedRunIds, message.MessageText, ((App)Application.Current).User.Email, message.IsBreakStart, message.IsBreakEnd, message.MaxBreakMinutes.HasValue ? message.MaxBreakMinutes.Value : 0);
                        return;
                    }
                    MessageBox.Show("Message not sent. No runs were selected.");
                }
            }
        }

        /// <summary>
        /// A non-empty result string is shown to the user; the message list is reloaded in either
        /// case.
        /// </summary>
        private void client_AddNewMDCDispatchMessageCompleted(object sender, AddNewMDCDispatchMessageCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Result))
            {
                MessageBox.Show(e.Result);
            }
            GetMessagesNow();
        }

        /// <summary>
        /// Requests every message for the schedule control's selected run, and does nothing when no
        /// run is selected. The results arrive in clientMsgView_GetAllMessagesForRunCompleted
        /// through a new client for each call.
        /// </summary>
        protected void GetMessagesNow()
        {
            var selectedRun = this._schControl.GetSelectedRun();
            if (selectedRun != null)
            {
                var client = ((App)Application.Current).GetSVServiceClient();
                client.GetAllMessagesForRunCompleted += new EventHandler<GetAllMessagesForRunCompletedEventArgs>(clientMsgView_GetAllMessagesForRunCompleted);
                client.GetAllMessagesForRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selectedRun.RunId);
            }
        }
    }
}
