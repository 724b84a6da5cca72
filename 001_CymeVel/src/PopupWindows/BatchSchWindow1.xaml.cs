/*
 * Batch-schedules a chosen set of trips onto selected runs for one service date, inside a modal
 * window. The constructor keeps the caller's run and trip lists. Loaded then either fetches
 * template schedules from the service or, for will-call trips, binds the runs at once. The
 * schedule button fades in the status panel, and when that storyboard completes BatchThread1 runs.
 * It either matches trips to a customer template run by run, reloads the day and builds a
 * BatchScheduler, or builds one directly and batches or forces trips. A one-second DispatcherTimer
 * polls the scheduler until its status reads "Done!", then the window totals the per-run results
 * and fills BatchResultRunAbstracts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Views;
using SVModel;
using SchAlgoLib;
using SchAlgoLib.Model;
using CymeVel.SVServiceReference2;

namespace CymeVel.PopupWindows
{
    public partial class BatchSchWindow1 : Window
    {
        /// <summary>
        /// Storyboards are looked up once in the constructor. TryFindResource returns null for an
        /// absent key, so a missing resource only fails when Begin is first called.
        /// </summary>
        Storyboard StoryboardStatusIn;
        Storyboard StoryboardResultsIn;
        Storyboard StoryboardTemplateSch;
        Storyboard StoryboardCalendarTemplate;

        /// <summary>
        /// Set to true as soon as template matching starts. The completion logic in
        /// UpdateBatchStatus checks _matchTrips instead.
        /// </summary>
        public bool DidMatchToTemplate { get; set; }
                
        /// <summary>
        /// Set from the chosen radio option in btnSchedule_Click. When either flag is true,
        /// BatchThread1 calls the forced placement methods instead of Batch.
        /// </summary>
        bool _bDoForceReturn;
        bool _bDoForceDefaultDriver;
        /// <summary>
        /// Template run ids still waiting to be matched. MatchOneTempateRun reads the head of the
        /// list and each completion handler removes it, so the list shrinks until it is empty.
        /// </summary>
        private List<int> _templateScheduleRunIdList;
        /// <summary>
        /// Trip guids returned by the matching calls. It stays null when no template is chosen, and
        /// UpdateBatchStatus uses that to pick how it counts trips and whether it adds a total row.
        /// </summary>
        private List<Guid> _matchTrips;

        /// <summary>
        /// Rows bound to the run grid. BindRuns and cboOther_SelectionChanged both replace this
        /// collection, so handlers must read it after those have run.
        /// </summary>
        ObservableCollection<RunSelect> _SelectedRuns { get; set; }
        private DateTime _forDate;
        /// <summary>
        /// Second list holding the originally selected trip guids. _tripsToSch is shrunk by
        /// DoneMatching, while this list keeps the full selection for result counts and match
        /// requests.
        /// </summary>
        List<Guid> _saveTripsToSch = new List<Guid>();
        /// <summary>
        /// Original runs keyed by RunId. UpdateBatchStatus uses it to read LastModDateTime for runs
        /// that may have been rebuilt from a reloaded day.
        /// </summary>
        Dictionary<int, SchRun> _dictOrignalRuns = new Dictionary<int, SchRun>();
        BatchScheduler _bsNew;
        /// <summary>
        /// Violation set chosen in btnSchedule_Click. It is assigned only by the batch, single and
        /// force radio options.
        /// </summary>
        NViolationSet _vioToUse;
        /// <summary>
        /// Polls the scheduler's status once a second. It is created in BatchThread1 or in
        /// client_GetSchDayCompleted and stopped in the completion branch of UpdateBatchStatus.
        /// </summary>
        DispatcherTimer _timerMainView;

        /// <summary>
        /// Working subsets used by the scheduler: selected usable runs and the trips being
        /// scheduled. The _orig lists are the collections the caller passed in.
        /// </summary>
        List<SchRun> _runList;
        List<SchTrip> _allTrips;
        ObservableCollection<SchRun> _origRunList;
        ObservableCollection<SchTrip> _origallTrips;
        List<Guid> _tripsToSch;
        /// <summary>
        /// Id of the run that holds unscheduled trips, passed to BatchScheduler. After a template
        /// match and reload, the id returned by BuildInternalData is used instead.
        /// </summary>
        int _unschRunId;
        /// <summary>
        /// Start time for the mm:ss elapsed display in the status line. It is reset again when the
        /// scheduler or the template matching starts.
        /// </summary>
        DateTime _batchBegin;
        /// <summary>
        /// _dtBefore is taken on the schedule click and _dtAfter on completion; their difference is
        /// reported as the elapsed time in the results.
        /// </summary>
        DateTime _dtAfter;
        DateTime _dtBefore;
        /// <summary>
        /// Abstracts of runs that received selected trips and have more than two events. It is null
        /// until batching finishes.
        /// </summary>
        public ObservableCollection<RunAbstract> BatchResultRunAbstracts { get { return _batchResultRunAbstracts; } } 
        ObservableCollection<RunAbstract> _batchResultRunAbstracts; 

        /// <summary>
        /// When true, the window hides the template, run selection, violation and load balancing
        /// options, and schedules by forcing returns to appointment runs.
        /// </summary>
        public bool _allTripsAreWillCall { get; set; }

        /// <summary>
        /// InitializeComponent must run before the named controls and resources are used. Because
        /// of that, the state fields are set first and the UI setup comes after.
        /// </summary>
        public BatchSchWindow1(ObservableCollection<SchRun> runList, 
                                ObservableCollection<SchTrip> allTrips, 
                                List<Guid> tripsToSch, 
                                int unschRunId, 
                                DateTime forDate,
                                bool allWillCall = false)
        {
            _allTripsAreWillCall = allWillCall; 
            _origallTrips = allTrips;
            _origRunList = runList;
            foreach (var run in runList)
            {
                // Dictionary.Add throws ArgumentException if two runs share a RunId.
                _dictOrignalRuns.Add(run.RunId, run);
            }
            _forDate = forDate;
            _tripsToSch = tripsToSch;
            // _tripsToSch is the caller's list object itself, so removals in DoneMatching also
            // change the caller's list. This copy keeps the original selection.
            foreach (var tripGuid in _tripsToSch)
                _saveTripsToSch.Add(tripGuid);
            _unschRunId = unschRunId;
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            StoryboardStatusIn = (Storyboard)TryFindResource("StoryboardStatusIn");
            StoryboardResultsIn = (Storyboard)TryFindResource("StoryboardResultsIn");
            StoryboardTemplateSch = (Storyboard)TryFindResource("StoryboardTemplateSch");
            StoryboardCalendarTemplate = (Storyboard)TryFindResource("StoryboardCalendarTemplate");
            stackPanelResult.Visibility = Visibility.Collapsed;
            stackPanelSch.Visibility = Visibility.Visible;
            stackPanelStatus.Visibility = Visibility.Collapsed;
            OKButton.Visibility = Visibility.Collapsed;

            textBlockInfo.Text = "Batch schedule " + _tripsToSch.Count.ToString() + (_allTripsAreWillCall ? " Will Call" : string.Empty) + " trips";

            Loaded += new RoutedEventHandler(BatchSchWindow_Loaded);
            // Counts the selected trips that are appointment trips. The force-return option is
            // hidden whenever there is at least one; for example, three selected appointment trips
            // collapse it.
            int numApptTrips = allTrips.Where(x => x.TheTripType == RunEventEnum.TripType.Appointment && tripsToSch.Contains(x.TripGUID)).Count();
            radioForceReturnToAppt.Visibility = (numApptTrips > 0) ? Visibility.Collapsed : Visibility.Visible;

            bool bShowDefaultDriver;
            // Single throws unless the settings hold exactly one "ShowDefaultDriver" entry. A
            // value that is not a boolean string parses to false, which hides the default-driver
            // option.
            bool.TryParse(
                ((App)Application.Current).Settings
                    .Where(x => x.Type == "ShowDefaultDriver")
                    .Single().Value,
                out bShowDefaultDriver
                );
            radioForceDefaultDriver.Visibility = bShowDefaultDriver ? Visibility.Visible : Visibility.Collapsed;

            // The provider list starts with an "(all)" entry whose RowId is Guid.Empty, followed
            // by the providers sorted by Value.
            var col = new ObservableCollection<TripOtherSelect>();
            col.Add(new TripOtherSelect { Selected = false, TripOther = new TripOther() { RowId = Guid.Empty, Value = "(all)" } });
            foreach (var provider in ((App)Application.Current).TripOtherList.OrderBy(x=>x.Value).ToList())
            {
                var vgSelect = new TripOtherSelect { Selected = false, TripOther = provider };
                col.Add(vgSelect);
            }

            cboOther.ItemsSource = col;
            // col always holds at least the "(all)" entry, so in practice visibility depends only
            // on whether the user is a brokerage user.
            stackPanelProviderSelect.Visibility = (col.Count > 0) && ((App)Application.Current).User.IsBrokerageUser ? Visibility.Visible : Visibility.Collapsed;
            Closed += new EventHandler(BatchSchWindow1_Closed);
        }

        bool _ignoreVehicGroupSelChange = false;
        /// <summary>
        /// Keeps the "(all)" group checkbox in step with the individual groups, then reselects the
        /// runs. The flag stops re-entry, because setting Selected on other items raises this same
        /// handler again.
        /// </summary>
        private void vgSel_PropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            if (_ignoreVehicGroupSelChange)
                return;

            var vgSelect = (VehicleGroupSelect)sender;
            var vgSelList = (IEnumerable<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
            // Single throws unless exactly one group is named "(all)".
            var theAllVehicGroupSelectable = vgSelList.Where(x => x.VehicleGroup.Name.Equals("(all)")).Single();

            if (vgSelect.VehicleGroup.Name.Equals("(all)"))
            {
                // Toggling "(all)" copies its new state to every other group.
                _ignoreVehicGroupSelChange = true;
                vgSelList.Where(x => !x.VehicleGroup.Name.Equals("(all)"))
                         .ToList().ForEach(x => x.Selected = vgSelect.Selected);
                _ignoreVehicGroupSelChange = false;
            }
            else if (theAllVehicGroupSelectable.Selected && !vgSelect.Selected)
            {
                // Unchecking any single group while "(all)" is on clears only "(all)" and leaves
                // the other groups checked.
                _ignoreVehicGroupSelChange = true;
                theAllVehicGroupSelectable.Selected = false;
                _ignoreVehicGroupSelChange = false;
            }
            else if (!theAllVehicGroupSelectable.Selected) // All individual ViehicleGroups already check, set All check
            {
                // count the unchecked by other group. should be 0.
                int numUnchecked = vgSelList
                    .Where(x => !x.VehicleGroup.Name.Equals("(all)"))
                    .Where(x => !x.Selected)
                    .Count();

                // For example, with groups A, B and C, checking C last while A and B are already
                // checked leaves 0 unchecked, so "(all)" is checked too.
                if (numUnchecked == 0)
                {
                    _ignoreVehicGroupSelChange = true;
                    theAllVehicGroupSelectable.Selected = true;
                    _ignoreVehicGroupSelChange = false;
                }
            }

            // unselect the runs
            foreach (var p in _SelectedRuns)
                p.Selected = false;

            // get the selected vehicle groups
            var vehicGroupList = ((ObservableCollection<VehicleGroupSelect>)cboVehicGroup.ItemsSource);
            // With no group checked, every run row ends up selected. Otherwise only runs whose
            // VehicleGroupId is non-null and among the checked groups are selected; runs with no
            // group stay cleared.
            var runsInSelectedVehicGroups = _SelectedRuns.ToList(); // deffault to all runs in the datagrid
            var selectedVehicleGroups = vehicGroupList.Where(x => x.Selected).Select(x => x.VehicleGroup.VehicleGroupId).ToList();
            if (selectedVehicleGroups.Count > 0)
            {
                runsInSelectedVehicGroups = _SelectedRuns.Where(
                    x => x.Run.VehicleGroupId != null
                     && selectedVehicleGroups.Contains((Guid)x.Run.VehicleGroupId)).ToList();
            }
            // if any runs fall in the selected vehicle groups, select them.
            foreach (var p in runsInSelectedVehicGroups)
                p.Selected = true;
        }


        private void BatchSchWindow1_Closed(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// In the normal path, the window requests template schedules and stays disabled until the
        /// reply arrives, and BindRuns runs in that reply. In the will-call path, the window forces
        /// return-to-appointment, hides the other options and binds the runs at once.
        /// </summary>
        private void BatchSchWindow_Loaded(object sender, RoutedEventArgs e)
        {
            bool isScheduleViewerOnly = ((App)Application.Current).IsScheduleViewerOnly;
            // The vehicle group selector is shown only when the app is not view-only and at least
            // one vehicle group exists.
            stackPanelCboVehicleGroupSelect.Visibility = cboVehicGroup.Visibility =
                !isScheduleViewerOnly && ((App)Application.Current).VehicleGroups.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            if (_allTripsAreWillCall == false) // normal
            {
                var proxyGetTemplateSchNew = (((App)Application.Current).GetSVServiceClient());
                proxyGetTemplateSchNew.GetTemplateSchedulesNewCompleted += 
                    new EventHandler<GetTemplateSchedulesNewCompletedEventArgs>(getTemplateSchNewProxy_GetTemplateSchedulesNewCompleted);
                proxyGetTemplateSchNew.GetTemplateSchedulesNewAsync(((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId);

                // Re-enabled in the completion handler, which runs on both success and error.
                this.IsEnabled = false;
                this.Cursor = Cursors.Wait;
            }
            else // Will Call trips
            {
                radioForceReturnToAppt.IsChecked = true;
                tabItemRunSelect.Visibility = Visibility.Collapsed;
                stackPanelVioSetSelection.Visibility = Visibility.Collapsed;
                checkLoadBallance.Visibility = Visibility.Collapsed;
                stackPanelTemplateSchNew.Visibility = Visibility.Collapsed;
                BindRuns();
            }
        }

        /// <summary>
        /// Rebuilds the run rows with every row selected, skipping canceled runs and runs with
        /// VehicleId 0. When the user has a vehicle list, only runs on those vehicles are kept.
        /// Each group entry is wired to vgSel_PropertyChanged so checking a group filters the rows.
        /// </summary>
        void BindRuns()
        {
            _SelectedRuns = new ObservableCollection<RunSelect>();

            List<SchRun> verifiedRunList = new List<SchRun>();
            // if there is a vehicle limit, take these.
            if (((App)Application.Current).User.VehicleIds != null &&
                ((App)Application.Current).User.VehicleIds.Count > 0)
            {
                var vehicIdList = ((App)Application.Current).User.VehicleIds;

                foreach (var p in _origRunList.Where(x => (!x.IsCanceled) && x.VehicleId != 0 && vehicIdList.Contains(x.VehicleId)).ToList())
                {
                    _SelectedRuns.Add(new RunSelect { Run = p, Selected = true });
                    verifiedRunList.Add(p);
                }
            }
            else
            {
                foreach (var p in _origRunList.Where(x => ((!x.IsCanceled) && x.VehicleId != 0)).ToList())
                {
                    _SelectedRuns.Add(new RunSelect { Run = p, Selected = true });
                    verifiedRunList.Add(p);
                }
            }

            datagridRunSelect.ItemsSource = _SelectedRuns;

            ObservableCollection<VehicleGroupSelect> vgSelectableList = 
                UtilTool.InitVehicGroupDropDown(verifiedRunList);
            vgSelectableList.ToList().ForEach(x => x.PropertyChanged += 
                vgSel_PropertyChanged);
            cboVehicGroup.ItemsSource = vgSelectableList;
        }

        void getTemplateSchNewProxy_GetTemplateSchedulesNewCompleted(object sender, GetTemplateSchedulesNewCompletedEventArgs e)
        {
            // BindRuns runs before the error check, so the run grid is filled even when the
            // template request fails.
            BindRuns();

            if (e.Error != null)
                stackPanelTemplateSchNew.Visibility = Visibility.Collapsed;
            else
            {
                // The template panel is hidden on error and when the client has no template
                // schedules.
                stackPanelTemplateSchNew.Visibility = e.Result.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
                cboTempateScheduleNew.ItemsSource = e.Result;
            }

            this.IsEnabled = true;
            this.Cursor = Cursors.Arrow;
        }



        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        /// <summary>
        /// Validates the input, records the chosen option and fades in the status panel. The real
        /// work starts only when the storyboard completes.
        /// </summary>
        private void btnSchedule_Click(object sender, RoutedEventArgs e)
        {
            // ensure at least one run is selected.
            if (_SelectedRuns == null || _SelectedRuns.Where(x => x.Selected).Count() == 0)
            {
                MessageBox.Show("At least one run must be selected.");
                return;
            }

            // The matching minutes are checked here only to reject bad input early. The parsed
            // values are thrown away and parsed again in MatchOneTempateRun.
            if(cboTempateScheduleNew.SelectedItem != null)
            {
                int minBefore;
                if (!int.TryParse(textBoxMatchMinBefore.Text, out minBefore))
                {
                    MessageBox.Show("Invalid value for matching minutes before.");
                    return;
                }
                int minAfter;
                if (!int.TryParse(textBoxMatchMinAfter.Text, out minAfter))
                {
                    MessageBox.Show("Invalid value for matching minutes after.");
                    return;
                }
            }


            // parameters
            CancelButton.Visibility = Visibility.Collapsed;
            _batchBegin = DateTime.Now;
            this.Cursor = Cursors.Wait;

            // The radios are tested in order and the first checked one wins. The three violation
            // options pick a set from the application; the last two only set a force flag.
            _bDoForceReturn = false;
            if (radioBatchVio.IsChecked.HasValue && radioBatchVio.IsChecked.Value)
                _vioToUse = ((App)Application.Current).VioSetBatch;
            else if (radioSingleVio.IsChecked.HasValue && radioSingleVio.IsChecked.Value)
                _vioToUse = ((App)Application.Current).VioSetSingle;
            else if (radioForceVio.IsChecked.HasValue && radioForceVio.IsChecked.Value)
                _vioToUse = ((App)Application.Current).VioSetForce;
            else if (radioForceReturnToAppt.IsChecked.HasValue && radioForceReturnToAppt.IsChecked.Value)
                _bDoForceReturn = true;
            else if (radioForceDefaultDriver.IsChecked.HasValue && radioForceDefaultDriver.IsChecked.Value)
                _bDoForceDefaultDriver = true;

            // The elapsed time in the results is measured from this click, so it includes the
            // fade-in and any template matching.
            _dtBefore = DateTime.Now;
            textBlockStatus.Text = "Starting Batch...";
            textBlockStatus1.Text = textBlockStatus2.Text = string.Empty;

            // Opacity is set to zero before the panel is shown, so it starts transparent when the
            // storyboard begins.
            stackPanelStatus.Opacity = 0;
            stackPanelStatus.Visibility = Visibility.Visible;
            // The handler is removed before it is added, so repeated clicks on the same storyboard
            // attach it only once.
            StoryboardStatusIn.Completed -= new EventHandler(StoryboardStatusIn_Completed);
            StoryboardStatusIn.Completed += new EventHandler(StoryboardStatusIn_Completed);
            StoryboardStatusIn.Begin();

        }

        void StoryboardStatusIn_Completed(object sender, EventArgs e)
        {
            // Hides the setup panel, then starts the batch on the same thread that raised the
            // storyboard's Completed event.
            stackPanelSch.Visibility = Visibility.Collapsed;
            BatchThread1();
        }


        /// <summary>
        /// Turns off the application timeout while scheduling; UpdateBatchStatus turns it back on
        /// when the scheduler reports "Done!".
        /// </summary>
        protected void BatchThread1()
        {
            ((App)Application.Current).TimeoutTimerEnabled = false;
            // Working runs are the selected rows, again limited to non-canceled runs with a
            // vehicle. Working trips are those whose guid is still in _tripsToSch.
            List<int> selectedRuns = _SelectedRuns.Where(x => x.Selected).Select(x => x.Run.RunId).ToList();
            _runList = _origRunList.Where(x => (!x.IsCanceled) && x.VehicleId != 0 && selectedRuns.Contains(x.RunId)).ToList();
            _allTrips = _origallTrips.Where(x => _tripsToSch.Contains(x.TripGUID)).ToList();

            textBlockStatus.Text = textBlockStatus1.Text = textBlockStatus2.Text = String.Empty;

            if (cboTempateScheduleNew.SelectedItem != null)
            {
                textBlockStatus1.Text = "Matching to customer template...";
                progressBar1.Visibility = Visibility.Visible;

                _matchTrips = new List<Guid>();
                this.Cursor = Cursors.Wait;
                SVModel.TemplateSchedule tsNew = (SVModel.TemplateSchedule)cboTempateScheduleNew.SelectedItem;

                var client = ((App)Application.Current).GetSVServiceClient();

                var firstTrip = _allTrips[0];

                _batchBegin = DateTime.Now;

                DidMatchToTemplate = true; // always will match.

                // First step of the matching chain: template run ids, then MatchOneTempateRun once
                // per run, then DoneMatching, then GetSchDay, and finally a new scheduler.
                client.GetTemplateScheduleNewRunIdsCompleted +=
                    new EventHandler<GetTemplateScheduleNewRunIdsCompletedEventArgs>(client_GetTemplateScheduleNewRunIdsCompleted);
                client.GetTemplateScheduleNewRunIdsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tsNew.TemplateScheduleId);
            }
            else // no match template, just schedule
            {
                progressBar1.Visibility = Visibility.Collapsed;
                _timerMainView = new DispatcherTimer();
                _timerMainView.Interval = TimeSpan.FromSeconds(1);
                _timerMainView.Tick += new EventHandler(_timerMainView_Tick);
                _timerMainView.Start();

                // The constant type defaults to Batch and is replaced only by the single or force
                // radio, so the force-return and default-driver modes use the Batch constants.
                var constType = NViolationSet.SetType.Batch;
                if (radioSingleVio.IsChecked == true)
                    constType = NViolationSet.SetType.SingleInsert;
                else if (radioForceVio.IsChecked == true)
                    constType = NViolationSet.SetType.Force;

                var constants = SchAlgoLibHelper.CreateConstants(constType);

                // The scheduler receives the working runs, the trips to place, the full trip list
                // for the day, the unscheduled run id, the date and the constants.
                _bsNew = new BatchScheduler(_runList.Cast<IRun>().ToList(),
                                            _allTrips.Cast<ITrip>().ToList(),
                                            _origallTrips.Cast<ITrip>().ToList(),
                                            _unschRunId,
                                            _forDate,
                                            constants);

                ((App)Application.Current).AreScheduling = true;
                _batchBegin = DateTime.Now;

                if (!_bDoForceReturn && !_bDoForceDefaultDriver)
                {
                    // The bar's maximum is the number of trips; each timer tick sets its value to
                    // the scheduler's NumRemainingToSchedule.
                    progressBar1.Visibility = Visibility.Visible;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = _tripsToSch.Count;

                    NViolationSet vioToUseNew = null;
                    var vioSetListForOptions = new List<NViolationSet>(); // only used in load balanced batch
                    // Reference comparison against the application's sets maps the UI choice onto
                    // the matching set in the new constants. Any other value, including null,
                    // falls through to the force set.
                    if (_vioToUse == ((App)Application.Current).VioSetBatch)
                    {
                        vioToUseNew = constants.VioSetBatch;
                    }
                    else if (_vioToUse == ((App)Application.Current).VioSetSingle)
                    {
                        vioToUseNew = constants.VioSetSingle;
                    }
                    else
                    {
                        vioToUseNew = constants.VioSetForce;
                    }

                    if (checkLoadBallance.IsChecked == true)
                    {
                        // use the least constrained during the processing stage
                        var vioLoadBalancing = new NViolationSet()
                        {
                            AllowCapacityViolation = vioToUseNew.AllowCapacityViolation,
                            AllowOBTViolation = vioToUseNew.AllowOBTViolation,
                            ApptTimeOffset = vioToUseNew.ApptTimeOffset,
                            MaxDistancePerRun = vioToUseNew.MaxDistancePerRun,
                            MaxEventsPerRun = vioToUseNew.MaxEventsPerRun,
                            MaxOBTMinutes = vioToUseNew.MaxOBTMinutes,
                            ApptPickupAllowedSchEarlyMinutes = vioToUseNew.ApptPickupAllowedSchEarlyMinutes,
                            ApptPickupAllowedSchLateMinutes = vioToUseNew.ApptPickupAllowedSchLateMinutes,
                            ApptDropoffAllowedSchEarlyMinutes = vioToUseNew.ApptDropoffAllowedSchEarlyMinutes,
                            ApptDropoffAllowedSchLateMinutes = vioToUseNew.ApptDropoffAllowedSchLateMinutes,
                            ReturnPickupAllowedSchEarlyMinutes = vioToUseNew.ReturnPickupAllowedSchEarlyMinutes,
                            ReturnPickupAllowedSchLateMinutes = vioToUseNew.ReturnPickupAllowedSchLateMinutes,
                            ApptPickupAllowWaitMinutes = vioToUseNew.ApptPickupAllowWaitMinutes,
                            ApptDropoffAllowWaitMinutes = vioToUseNew.ApptDropoffAllowWaitMinutes,
                            ReturnPickupAllowWaitMinutes = vioToUseNew.ReturnPickupAllowWaitMinutes,
                            Type = vioToUseNew.Type,
                            ViolationSetId = vioToUseNew.ViolationSetId,
                        };

                        int numTrips = _tripsToSch.Count();
                        int numMyDrivers = _runList.Count();
                        // For example, 20 trips over 4 runs gives 20/4=5, times 2 events per trip,
                        // plus 1, which is 11. Integer division truncates, so 21 trips over 4 runs
                        // also gives 11.
                        int maxEvents = (numTrips / numMyDrivers) * 2 +1;
                        vioLoadBalancing.MaxEventsPerRun = maxEvents;

                        vioSetListForOptions.Add(vioLoadBalancing);
                        vioSetListForOptions.Add(vioToUseNew);
                        // Batch receives the load-balancing flag and the per-run event cap
                        // computed above; without load balancing it gets false and 0.
                        _bsNew.Batch(_tripsToSch, true, maxEvents);
                    }
                    else
                    {
                        _bsNew.Batch(_tripsToSch, false, 0);
                    }
                }
                else
                {
                    // The forced modes place the trips directly instead of calling Batch.
                    if (_bDoForceReturn)
                        _bsNew.ForceReturnsToApptRuns(_tripsToSch);
                    else
                        _bsNew.ForceToDefaultDrivers(_tripsToSch);
                }

            }
        }

        /// <summary>
        /// Sets the progress range to the number of template runs and starts matching the first
        /// one. If the service returns an error message, it is shown and the chain stops there.
        /// </summary>
        private void client_GetTemplateScheduleNewRunIdsCompleted(object sender, GetTemplateScheduleNewRunIdsCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
                return;
            }

            progressBar1.Minimum = 0;
            progressBar1.Maximum = e.Result.ToList().Count();
            progressBar1.Value = 0;

            _templateScheduleRunIdList = e.Result.ToList();
            MatchOneTempateRun();
        }
        /// <summary>
        /// Same handling as the New variant, for replies to GetTemplateScheduleRunIds.
        /// </summary>
        private void client_GetTemplateScheduleRunIdsCompleted(object sender, GetTemplateScheduleRunIdsCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
                return;
            }

            progressBar1.Minimum = 0;
            progressBar1.Maximum = e.Result.ToList().Count();
            progressBar1.Value = 0;

            _templateScheduleRunIdList = e.Result.ToList();
            MatchOneTempateRun();
        }

        /// <summary>
        /// Matches the run at the head of the list. Each completion removes that run and calls this
        /// method again, so requests go out one at a time. A null or empty list ends the chain in
        /// DoneMatching.
        /// </summary>
        private void MatchOneTempateRun()
        {
             if (_templateScheduleRunIdList == null || _templateScheduleRunIdList.Count() == 0)
            {
                DoneMatching();
                return;
            }
            // The service date is taken from the first trip being scheduled; indexing throws if
            // there are no trips.
            var firstTrip = _allTrips[0]; // for Date
            int workingTemplateRunId = _templateScheduleRunIdList[0];

            var client = ((App)Application.Current).GetSVServiceClient();
            if (cboTempateScheduleNew.SelectedItem != null)
            {
                int minBefore;
                if (!int.TryParse(textBoxMatchMinBefore.Text, out minBefore))
                {
                    MessageBox.Show("Invalid value for matching minutes before.");
                    return;
                }
                int minAfter;
                if (!int.TryParse(textBoxMatchMinAfter.Text, out minAfter))
                {
                    MessageBox.Show("Invalid value for matching minutes after.");
                    return;
                }
                // When the box is checked, only the originally selected trips are sent for
                // matching; otherwise an empty collection is sent.
                ObservableCollection<Guid> tripsToMatch = cbMatchSelTrips.IsChecked == true
                                                          ? CollectionUtils.ToObservableCollection<Guid>(_saveTripsToSch)
                                                          : new ObservableCollection<Guid>();
                var tsNew = (SVModel.TemplateSchedule)cboTempateScheduleNew.SelectedItem;
                client.MatchTemplateRunNewCompleted += new EventHandler<MatchTemplateRunNewCompletedEventArgs>(client_MatchTemplateRunNewCompleted);
                client.MatchTemplateRunNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, firstTrip.ServiceDate.ToShortDateString(), tsNew.TemplateScheduleId, workingTemplateRunId, minBefore, minAfter, tripsToMatch);
            }
}
        void client_MatchTemplateRunNewCompleted(object sender, MatchTemplateRunNewCompletedEventArgs e)
        {
            // Appends the matched guids and drops the processed run id before the next request
            // reads the head of the list.
            _matchTrips.AddRange(e.Result.ToList());
            _templateScheduleRunIdList.RemoveAt(0);
            
            // The progress value counts processed template runs, so UpdateMatchText shows its
            // summary once the value equals the maximum.
            progressBar1.Value += 1;
            this.Dispatcher.BeginInvoke(new Action(UpdateMatchText), null);
            MatchOneTempateRun();
        }

        void client_MatchTemplateRunCompleted(object sender, MatchTemplateRunCompletedEventArgs e)
        {
            // Same steps as client_MatchTemplateRunNewCompleted, for MatchTemplateRun replies.
            _matchTrips.AddRange(e.Result.ToList());
            _templateScheduleRunIdList.RemoveAt(0);

            progressBar1.Value += 1;
            this.Dispatcher.BeginInvoke(new Action(UpdateMatchText), null);
            MatchOneTempateRun();
        }

        private void UpdateMatchText()
        {
            // For example, a value of 3 and a maximum of 7 shows "Matching to template run 3 of
            // 7".
            if (progressBar1.Value == progressBar1.Maximum)
                textBlockStatus1.Text = _matchTrips.Count.ToString() + " matched. Reloading schedule...";
            else
                textBlockStatus1.Text = "Matching to template run " + progressBar1.Value.ToString("f0") + " of " + progressBar1.Maximum.ToString("f0");
        }

        /// <summary>
        /// Reloads the day's schedule for the date of the first trip. It then removes the matched
        /// guids from _tripsToSch, so the scheduler built from the reload receives only the trips
        /// that were not matched.
        /// </summary>
        private void DoneMatching()
        {
            this.Dispatcher.BeginInvoke(new Action(UpdateMatchText), null);

            var client = ((App)Application.Current).GetSVServiceClient();
            client.GetSchDayCompleted +=
                    new EventHandler<GetSchDayCompletedEventArgs>(client_GetSchDayCompleted);
            try
            {
                var tripFirst = _allTrips[0];
                client.GetSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripFirst.ServiceDate.ToShortDateString(), ((App)Application.Current).ClientId, true);
                this.Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.InnerException, "Error", MessageBoxButton.OK);
            }
            // From updated source, clear the already-schedule guids
            foreach (var tripGuid in _matchTrips)
            {
                // FirstOrDefault yields Guid.Empty for a guid that is not in the list, and
                // removing it then changes nothing unless Guid.Empty is itself present.
                var foundTripGuid = _tripsToSch.Where(x => x == tripGuid).FirstOrDefault();
                _tripsToSch.Remove(foundTripGuid);
            }
        }

        /// <summary>
        /// Rebuilds the runs and trips from the reloaded day through BuildInternalData, creates a
        /// new scheduler and starts polling. Batch is not called here, so the results reflect the
        /// reloaded data.
        /// </summary>
        void client_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            try
            {
                var dictVehicCapacities = new Dictionary<int, SVModel.Customer>();

                int unschRunId;

                string errMsg;
                ObservableCollection<SchRun> origRunList;
                ObservableCollection<SchTrip> origAllTrips;

                ((App)Application.Current).BuildInternalData(
                        e.Result, true, out unschRunId, false, out origRunList,
                                out origAllTrips, out dictVehicCapacities, out errMsg);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(errMsg + ". Contact GalbeVan support.");
                    return;
                }

                // Only Batch or SingleInsert constants are used here; the force option maps to
                // SingleInsert.
                var constType = radioBatchVio.IsChecked == true
                              ? NViolationSet.SetType.Batch
                              : NViolationSet.SetType.SingleInsert;

                var constants = SchAlgoLibHelper.CreateConstants(constType);

                // Built from the freshly loaded lists, limited to the runs selected and the trips
                // left unmatched before the day was reloaded, with the new unscheduled run id.
                _runList = origRunList.Where(x => _runList.Any(r => r.RunId == x.RunId)).ToList();
                _allTrips = origAllTrips.Where(x => _tripsToSch.Contains(x.TripGUID)).ToList();
                _bsNew = new BatchScheduler(_runList.Cast<IRun>().ToList(),
                                            _allTrips.Cast<ITrip>().ToList(),
                                            origAllTrips.Cast<ITrip>().ToList(),
                                            unschRunId,
                                            _forDate,
                                            constants);

                _timerMainView = new DispatcherTimer();
                _timerMainView.Interval = TimeSpan.FromSeconds(1);
                _timerMainView.Tick += new EventHandler(_timerMainView_Tick);
                _timerMainView.Start();

                ((App)Application.Current).AreScheduling = true;
                // Setting "Done!" directly makes the next timer tick run the completion branch of
                // UpdateBatchStatus.
                _bsNew.StatusMessage = "Done!";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void _timerMainView_Tick(object sender, EventArgs e)
        {
            // Queues a status update on the dispatcher, passing the current scheduler instance.
            this.Dispatcher.BeginInvoke(new Action<BatchScheduler>(UpdateBatchStatus), _bsNew);
        }

        void UpdateBatchStatus(BatchScheduler bs)
        {
            // For example, 75 seconds shows "01:15". Minutes drops whole hours, so a run longer
            // than an hour wraps around.
            TimeSpan elapsed = DateTime.Now - _batchBegin;
            textBlockStatus.Text = elapsed.Minutes.ToString("D2") + ":" + elapsed.Seconds.ToString("D2") + " " + bs.StatusMessage;
            textBlockStatus1.Text = bs.StatusMessage1;
            textBlockStatus2.Text = bs.StatusMessage2;
            if (progressBar1.Visibility == Visibility.Visible)
                progressBar1.Value = bs.NumRemainingToSchedule;

            // Done:
            if (bs.StatusMessage == "Done!")
            {
                ((App)Application.Current).TimeoutTimerEnabled = true;
                _dtAfter = DateTime.Now;
                this.Cursor = Cursors.Arrow;
                // With matching, the count is the number of matched guids. Otherwise each saved
                // trip that has a TripRun counts once, and Single throws if a saved guid is not in
                // _allTrips exactly once.
                int numTrips = 0;
                if (_matchTrips != null)
                {
                    numTrips = _matchTrips.Count();
                }
                else
                {
                    foreach (var tripGuid in _saveTripsToSch)
                    {
                        var trip = _allTrips.Where(x => x.TripGUID == tripGuid).Single();
                        numTrips += (trip.TripRun != null) ? 1 : 0;
                    }
                }

                if (cbMatchSelTrips.IsChecked == true)
                {
                    textBoxResults.Text = "Successfully scheduled " + numTrips.ToString() + " of "
                            + _saveTripsToSch.Count.ToString() + " selected trips";
                }
                else
                {
                    textBoxResults.Text = "Successfully scheduled " + numTrips.ToString() + " of the day's schedule";
                }

                // TimeSpan.ToString gives the hours:minutes:seconds form with fractional seconds.
                textBoxResults.Text += "\r\nElapsed time: " + (_dtAfter - _dtBefore).ToString();

                // Sum up the runs

                double totalMileage = 0.0;
                int totalTripsAssignedCheck = 0;

                _batchResultRunAbstracts = new ObservableCollection<RunAbstract>();

                List<BatchScheduledRuns> lBatchScheduledRuns = new List<BatchScheduledRuns>();

                foreach (var r in _runList)
                {
                    // Counts the run's events that belong to the selected trips; each trip adds
                    // two events, which is why the total row halves the sum.
                    int numRunEvents = r.Events.Where(x => _saveTripsToSch.Contains(x.TripGUID)).Count();
                    if (numRunEvents > 0)
                    {
                        // Throws KeyNotFoundException if a reloaded run id is not among the
                        // original runs.
                        SchRun origRun = _dictOrignalRuns[r.RunId];
                        totalTripsAssignedCheck += numRunEvents;
                        r.UpdateEstimatedDistance();
                        BatchScheduledRuns b = new BatchScheduledRuns()
                        {
                            RunName = r.RunName,
                            TripsScheduled = numRunEvents.ToString("N0"),
                            TotalRunMileage = r.TotalEstimatedDistanceInMiles.ToString("f1")
                        };
                        lBatchScheduledRuns.Add(b);

                        totalMileage += r.TotalEstimatedDistanceInMiles;

                        // Only runs with more than two events get an abstract, and it carries the
                        // original run's LastModDateTime.
                        if (r.Events.Count > 2)
                        {
                            RunAbstract ra = new RunAbstract()
                            {
                                RunId = r.RunId,
                                LastModDateTime = origRun.LastModDateTime,
                                ServiceIdList = new List<int>()
                            };

                            foreach (var re in r.Events)
                            {
                                // Only pickup and dropoff events carry service ids into the abstract;
                                // other event types are left out.
                                if (re.EventType == RunEventEnum.RunEventType.Pickup || re.EventType == RunEventEnum.RunEventType.Dropoff)
                                {
                                    ra.ServiceIdList.Add(re.ServiceId);
                                }
                            }
                            _batchResultRunAbstracts.Add(ra);
                        }
                    }
                }
                // The total row is added only when no template was matched. For example, 14
                // counted events gives 14/2=7 trips.
                if (_matchTrips == null)
                {
                    string format = UtilTool.GetMileagePrecisionToString();
                    BatchScheduledRuns b = new BatchScheduledRuns()
                    {
                        RunName = "Total",
                        TripsScheduled = (totalTripsAssignedCheck / 2).ToString("N0"),
                        TotalRunMileage = totalMileage.ToString(format)
                    };
                    lBatchScheduledRuns.Add(b);
                }

                dgResults.ItemsSource = lBatchScheduledRuns;

                OKButton.Visibility = Visibility.Visible;

                // Stopping the timer ends polling; otherwise the completion branch would run again
                // on every tick.
                if (_timerMainView != null)
                {
                    _timerMainView.Stop();
                    _timerMainView = null;
                }

                ((App)Application.Current).AreScheduling = false;

                stackPanelResult.Opacity = 0;
                stackPanelResult.Visibility = Visibility.Visible;
                StoryboardResultsIn.Completed += new EventHandler(StoryboardResultsIn_Completed);
                StoryboardResultsIn.Begin();
            }
        }   // UpdateBatchStatus

        void StoryboardResultsIn_Completed(object sender, EventArgs e)
        {
            // Hides the status panel once the results have faded in.
            stackPanelStatus.Visibility = Visibility.Collapsed;
        }

        private void checkBoxTrivialRejection_Checked(object sender, RoutedEventArgs e)
        {
            // Set on the helper type rather than on the window, so the choice outlasts this window
            // and applies to later scheduling.
            SchAlgoLibHelper.TrivialRecection = true;
        }

        private void checkBoxTrivialRejection_Unchecked(object sender, RoutedEventArgs e)
        {
            SchAlgoLibHelper.TrivialRecection = false;
        }

        private void OKButton_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void textBoxWindowMin_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void btnSelectAllRun_Click(object sender, RoutedEventArgs e)
        {
            // Changes only the row flags; the vehicle group checkboxes are left as they are.
            foreach (var r in _SelectedRuns)
                r.Selected = true;
        }

        private void btnDeselectAllRun_Click(object sender, RoutedEventArgs e)
        {
            foreach (var r in _SelectedRuns)
                r.Selected = false;
        }

        private void cboTempateScheduleNew_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a template hides run selection and load balancing; Hidden keeps their
            // layout space. It also shows the match buffer inputs and plays the template
            // storyboard.
            tabItemRunSelect.Visibility = Visibility.Hidden;
            checkLoadBallance.Visibility = Visibility.Hidden;
            if (cboTempateScheduleNew.SelectedItem != null)
            {
                stackPanelMatchBuffer.Visibility = Visibility.Visible;
                StoryboardTemplateSch.Begin();
            }
        }

        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void cboOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Get the string that was selected
            TripOtherSelect tpoSelect = (TripOtherSelect)cboOther.SelectedItem;
            if (tpoSelect != null)
            {
                // "(all)" keeps every non-canceled run with a vehicle; any other value keeps runs
                // whose name contains it, using a case-sensitive ordinal match. The user's vehicle
                // limit from BindRuns is not applied here, and every new row starts selected.
                string providerName = tpoSelect.TripOther.Value;

                _SelectedRuns = new ObservableCollection<RunSelect>();

                var runsInProvider = _origRunList.Where(x => 
                               (providerName.Equals("(all)") || x.RunName.Contains(providerName)) && // "(all)" = All
                                 !x.IsCanceled && x.VehicleId != 0).ToList();

                foreach (var p in runsInProvider)
                    _SelectedRuns.Add(new RunSelect { Run = p, Selected = true });
            }

            // With no provider selected, the grid is simply rebound to the current rows.
            datagridRunSelect.ItemsSource = _SelectedRuns;

        }

        /// <summary>
        /// Opens the saved batch scheduling scripts, which the service runs for a date.
        /// </summary>
        private void btnBatchSchScipts_Click(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current;
            // The scripts dialog receives copies of the application's space types, funding sources
            // and providers as a filter holder.
            var win = new BatchSchScriptsChildWindow(new TripFilterHolder(app.SpaceTypes.ToList(), app.FundingSourceList.ToList(), app.TripOtherList.ToList()));
            win.ShowDialog();
        }

        private void btnBatchSchScipts_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btnBatchSchScipts_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tints the other windows while this one is open; Window_Closed removes the tint.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private delegate void AddTextDelegate();
    }
}
