/*
 * Hosts one day's schedule of runs and trips in grids, a run selector and a map, and serves two
 * contexts: Scheduling, which plans a chosen future day, and Dispatch, which works on today. The
 * constructor uses the context and application flags to decide which controls are shown. It also
 * wires the drop handlers, storyboards and the vehicle animator. InitLoad then picks the date,
 * subscribes to GetSchDayCompleted and starts the asynchronous day request. SetLocalServiceBus
 * needs LocalServiceBusTool to be set first; its bus handlers move onto the UI thread and mostly
 * ask the service for a fresh copy of the affected run. The vehicle group dropdown keeps its
 * "(all)" entry consistent with the other entries and rebinds the run combo after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using SVModel;
using CymeVel.SVServiceReference;
using System.Collections.ObjectModel;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {
        List<Incident> incidents;
        bool bShowTrafficIncidents = false;

        #region Events
        public event ShowWillCallClick OnShowWillCallClick;

        /// <summary>
        /// InitLoad raises OnLoadSchedule, passing this control, just before the schedule day is
        /// requested from the service.
        /// </summary>
        public event LoadSchedule OnLoadSchedule;
        public event LoadScheduleComplete OnLoadScheduleComplete;
        public event UpdateLoadText OnUpdateLoadText;
        public event Back OnBack;
        public event ShowMessages OnShowMessages;
        public event NewMessage OnNewMessage;
        public event RunSelectionChanged OnRunSelectionChanged;
        public event UnschListChanged OnUnschListChanged;
        public event UpdateRunAndPingsComplete OnUpdateRunAndPingsComplete;
        public event RefreshClick OnRefreshClick;
        public event UnscheduleComplete OnUnscheduleComplete;
        public event TripRemovedFromUnschGrid OnTripRemovedFromUnschGrid;
        public event RunStatusChange OnRunStatusChange;
        public event SaveRunComplete OnSaveRunComplete;
        public event CancelTripComplete OnCancelTripComplete;

        /// <summary>
        /// Must be assigned before SetLocalServiceBus is called, because that method subscribes to
        /// this object's events without a null check.
        /// </summary>
        public LocalServiceBusTool LocalServiceBusTool
        {
            get
            {
                return _localServiceBusTool;
            }
            set
            {
                _localServiceBusTool = value;
            }
        }

        /// <summary>
        /// Returns _localSchDay, which starts as null, so callers get null until a day has been
        /// stored.
        /// </summary>
        public NSchDay CurSchDay
        {
            get
            {
                return _localSchDay;
            }
        }

        public VehicleAnimator VehicleAnimator
        {
            get
            {
                return _vehicleAnimator;
            }
        }

        /// <summary>
        /// True only when the checkbox is explicitly checked; unchecked and indeterminate (null)
        /// both give false, as does any exception raised while reading the checkbox.
        /// </summary>
        public bool ShowWillCall
        {
            get
            {
                try
                {
                    return checkBoxShowWillCall.IsChecked == true;
                }
                catch
                {
                    return false;
                }
            }
        }

        #endregion

        #region Class Properties
        public int NumUpdatedRuns { get; set; }
        public int NumRecreatedRuns { get; set; }
        public MDCDispatchMessage DriverCancelMessage { get; set; }

        /// <summary>
        /// Starts as null; no code here fills it, so callers must allow for null.
        /// </summary>
        public Dictionary<int, Customer> DictCustomer
        {
            get
            {
                return _dictCustomer;
            }
        }

        public ObservableCollection<SchRun> RunList
        {
            get
            {
                return _runList;
            }
        }

        public Dictionary<int, SchRun> RunDictionary
        {
            get
            {
                return _runDictionary;
            }
        }

        public ObservableCollection<SchTrip> AllTrips
        {
            get
            {
                return _allTrips;
            }
        }

        /// <summary>
        /// Captured once when the control is constructed, so it keeps that moment's date and time
        /// even if the control stays open past midnight.
        /// </summary>
        DateTime today = DateTime.Now;
        Dictionary<int, IRun> _unschAffectedRuns = new Dictionary<int, IRun>();
        private int _numGetUpdatedRunsAsyncError;
        private int _numGetUpdatedRunsNullError;
        private string _mapSessionCred;
        private RunReorderPackage _reorderRunPackage;
        private string _assignToProviderName;
        int _curRunIdx;
        bool justScheduled = false;
        private DateTime? _timeSinceLastReverseGeocode = null;
        private LocalServiceBusTool _localServiceBusTool;
        private NSchDay _localSchDay = null;
        SchRun _selRun = null;
        Guid _selectedWillCallTripGUID = Guid.Empty;
        bool _ignoreEventChanges = false;
        VehicleAnimator _vehicleAnimator = null;
        ObservableCollection<Guid> _tripsToUnschedule = null;
        bool _savingSchedulingResult = false;
        int _datagrid1Row = -1;
        int _datagridreorderRow = -1;
        DateTime _gpsFromDateTime = DateTime.MinValue;
        DateTime _gpsToDateTime = DateTime.MinValue;
        /// <summary>
        /// Base key for the grid layout; the constructor appends the context name to it.
        /// </summary>
        private string GRID_NAME = "Schedule20210413";
        string[] _buttonStyles = { "Blue", "Orange", "Purple", "Brown" };
        bool _bGridInitalized = false;
        bool _bReorderGridInit = false;
        Guid _dspGUID = Guid.Empty;
        Dictionary<int, Customer> _dictCustomer = null; //used to sub full addresses on reorder grid
        LocationRect _mapDisplay = null;
        ObservableCollection<SchRun> _runList;
        Dictionary<int, SchRun> _runDictionary;
        ObservableCollection<SchTrip> _allTrips;
        TripFilterHolder tfHolder;
        private int _DataGrid1oldindex = -2;
        private int _DataGridReorderoldindex = -2;
        /// <summary>
        /// A border 4 units thick on the top edge only, drawn with DRAG_ABOVE_BRUSH;
        /// DEFAULT_THICKNESS is the matching zero border.
        /// </summary>
        private readonly Thickness DRAG_BORDER_THICKNESS = new Thickness(0, 4, 0, 0);
        private readonly Thickness DEFAULT_THICKNESS = new Thickness(0);
        private readonly Brush DRAG_ABOVE_BRUSH = Brushes.Black;
        /// <summary>
        /// Number of days after today that the Scheduling view opens on.
        /// </summary>
        private const int NUM_INITIAL_DAYS_TO_ADD = 1;

        /// <summary>
        /// Filled in the constructor by TryFindResource, which gives null when no resource has the
        /// key, so each of these may be null.
        /// </summary>
        private Storyboard StoryboardEndSingleSch;
        private Storyboard StoryboardBeginSingleSch;
        private Storyboard StoryboardReorderFadeIn;
        private Storyboard StoryboardReorderFadeOut;
        private Guid _canceldTripGUID;
        private int _unscheduledEventId;
        private Guid _unscheduledTripGUID;
        private SchRun _vehicleChangeRun;
        private int _updatedRunId;
        private ListSortDirection _unschDataGridSortDirection;
        private string _unschDataGridSortColumn;
        private int _savingRunId;
        private bool _didVehicGroupInit;
        private SchTrip _tripToCancel;

        #region Placeholders
        public int _unscheduledRunId = 0;
        #endregion

        /// <summary>
        /// Keeps track of the hover SchEvent.
        /// </summary>
        private SchEvent _curHoverSchEvent = null;

        private bool _bLastOppUnsch = false;

        private int _curButtonStyleIdx = 0;
        private Guid _selGUID = Guid.Empty;
        bool _bMoveMapOverride = false;
        /// <summary>
        /// Stays DateTime.MinValue until InitLoad sets it according to the context.
        /// </summary>
        public DateTime SelectedDate {
            get {
                return _selectedDate;
            } set {
                _selectedDate = value;
            }
        }
        private DateTime _selectedDate = DateTime.MinValue;

        private Context _context;
	#endregion        

        /// <summary>
        /// Order matters here: InitializeComponent must run before any named element is touched,
        /// and _context must be set before it is used for GRID_NAME and the visibility choices. The
        /// host must later call InitLoad to fetch data and SetLocalServiceBus to receive bus
        /// messages.
        /// </summary>
        public ScheduleControl(Context myContext, TripFilterHolder tfHold)
        {
            ((App)Application.Current).Exit += new ExitEventHandler(ScheduleControl_Exit);
            _context = myContext;
            InitializeComponent();
            _gridReorder.Visibility = Visibility.Collapsed;

            // With virtualization turned off, both grids create a row container for every item
            // instead of only the visible ones.
            VirtualizingStackPanel.SetIsVirtualizing(DataGrid1, false);
            VirtualizingStackPanel.SetIsVirtualizing(DataGridReorder, false);

            tfHolder = tfHold;
            // The drag start is wired in the XAML to PreviewMouseLeftButtonDown, which DataGridCell
            // cannot mark handled before it arrives.
            DataGrid1.Drop += new DragEventHandler(DataGrid1_Drop);

            DataGridReorder.Drop += new DragEventHandler(DataGridReorder_Drop);

            // Casting a null result to Storyboard is allowed, so a missing resource leaves the
            // field null rather than throwing here.
            StoryboardEndSingleSch = (Storyboard)TryFindResource("StoryboardEndSingleSch");
            StoryboardBeginSingleSch = (Storyboard)TryFindResource("StoryboardBeginSingleSch");
            StoryboardReorderFadeIn = (Storyboard)TryFindResource("StoryboardReorderFadeIn");
            StoryboardReorderFadeOut = (Storyboard)TryFindResource("StoryboardReorderFadeOut");

            // The animator draws vehicles on the current-GPS map layer and the animation canvas,
            // and reports clicks on an animation back through _vehicleAnimator_OnAnimationClicked.
            List<MapLayer> layers = new List<MapLayer> { myMap.MapLayerCurGPS };
            _vehicleAnimator = new VehicleAnimator(myMap, _canvasVehicAnimation, this, layers);
            _vehicleAnimator.OnAnimationClicked += new VehicleAnimator.AnimationClicked(_vehicleAnimator_OnAnimationClicked);

            // The context is appended to the grid name, giving separate keys for the Dispatch and
            // Scheduling layouts, for example "Schedule20210413Dispatch".
            GRID_NAME += _context.ToString();

            Loaded += new RoutedEventHandler(ScheduleControl_Loaded);
            _ucTripFilter.Loaded += new RoutedEventHandler(_ucTripFilter_Loaded);

            // The date picker and the template and batch buttons plan a chosen day, so they are
            // shown in Scheduling only; Dispatch always works on today.
            stackPanelTemplate.Visibility =  
            DatePicker1.Visibility = 
                (myContext == Context.Scheduling) ? Visibility.Visible : Visibility.Collapsed;

            // These controls serve live operations (late pickups, all vehicles, performed events,
            // messages, back), so they are shown only in Dispatch.
            ucLatePickups.Visibility = 
            checkBoxShowAllVehicles.Visibility =
            checkBoxDispayPerformed.Visibility =
            stackPanelNewMessage.Visibility =
            stackPanelBack.Visibility = 
            stackPanelGoToMessages.Visibility = (myContext == Context.Dispatch) ? Visibility.Visible : Visibility.Collapsed;

            ((App)Application.Current).DisplayingSchResults = false;

            // The vehicle group selector is shown only when the app is not in schedule-viewer-only
            // mode and has at least one vehicle group; with zero groups it stays collapsed.
            bool isScheduleViewerOnly = ((App)Application.Current).IsScheduleViewerOnly;
            //need to initialize Vehicle Group dropdown
            stackPanelVehicleGroup.Visibility = cboVehicGroup.Visibility = (!isScheduleViewerOnly 
                                                                && ((App)Application.Current).VehicleGroups.Count > 0)
                                                                    ? Visibility.Visible : Visibility.Collapsed;

            // Viewer-only mode also hides the unscheduled grid, the will-call checkbox and the
            // show-all-vehicles checkbox, which overrides the Dispatch visibility set above.
            if(((App)Application.Current).IsScheduleViewerOnly)
            {
                checkBoxShowAllVehicles.Visibility = DataGridUnsch.Visibility = checkBoxShowWillCall.Visibility 
                                                        = cboVehicGroup.Visibility = Visibility.Collapsed;
            }

            // The column is matched by its header text; the first match is used, and nothing
            // changes if no column is headed "Driver".
            var driverColumn = DataGrid1.Columns.Where(x => x.Header != null && x.Header.ToString() == "Driver").FirstOrDefault();
            if(driverColumn != null)
            {
                // The Driver column is read-only in Dispatch and editable in Scheduling.
                // Nothing happens if no column has that header.
                driverColumn.IsReadOnly = (myContext == Context.Dispatch ? true : false);
            }
        }

        /// <summary>
        /// Builds one selection entry from the runs currently bound to ComboBoxRun, so
        /// ComboBoxRun.ItemsSource must already be an IEnumerable&lt;SchRun&gt;. Each entry's
        /// PropertyChanged is hooked to myVGSelect_PropertyChanged before the list becomes the
        /// dropdown's source.
        /// </summary>
        private void InitVehicGroupDropDown()
        {
            var vehicleGroupSelections = UtilTool.InitVehicGroupDropDown(
                                                    (IEnumerable<SchRun>)ComboBoxRun.ItemsSource);

            // ToList makes a concrete list so ForEach can run over it; the handler fires on any
            // property change of an entry, not just Selected.
            vehicleGroupSelections.ToList().ForEach(x => { x.PropertyChanged += new PropertyChangedEventHandler(myVGSelect_PropertyChanged); });
            
            cboVehicGroup.ItemsSource = vehicleGroupSelections;

        }

        #region Events
        private bool _ignoreVehicGroupSelChange = false;
        /// <summary>
        /// Keeps "(all)" consistent with the other groups. Example with groups A, B and "(all)":
        /// checking "(all)" sets both A and B to checked. Unchecking A while "(all)" is checked
        /// clears "(all)". With "(all)" unchecked and A already checked, checking B leaves 0
        /// unselected groups, so "(all)" is set again. While the flag is up, the nested changes
        /// return at once, so BindRunCombo runs once per user change.
        /// </summary>
        private void myVGSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ignoreVehicGroupSelChange) return;
            VehicleGroupSelect vgSelect = (VehicleGroupSelect)sender;

            IEnumerable<VehicleGroupSelect> myVehicleGroupData = (IEnumerable<VehicleGroupSelect>)(cboVehicGroup.ItemsSource);

            // Single throws unless exactly one entry is named "(all)".
            var all = myVehicleGroupData.Where(x => x.VehicleGroup.Name.Equals("(all)")).Single();

            if (vgSelect.VehicleGroup.Name.Equals("(all)")) //check all
            {
                _ignoreVehicGroupSelChange = true;
                myVehicleGroupData.Where(x => !x.VehicleGroup.Name.Equals("(all)"))
                                            .ToList()
                                            .ForEach(x => { x.Selected = vgSelect.Selected;});

                _ignoreVehicGroupSelChange = false;
            }
            else if (all.Selected && !vgSelect.Selected)
            {
                _ignoreVehicGroupSelChange = true;
                all.Selected = false;
                _ignoreVehicGroupSelChange = false;
            }
            else if(!all.Selected)
            {
                var otherItemsNotSelected =
                myVehicleGroupData.Where(x => !x.VehicleGroup.Name.Equals("(all)") && x.Selected == false).Count();
                if (otherItemsNotSelected == 0)
                {
                    _ignoreVehicGroupSelChange = true;
                    all.Selected = true;
                    _ignoreVehicGroupSelChange = false;
                }
            }

            BindRunCombo();
            return;

        }
        #endregion

        /// <summary>
        /// Dispatcher.Invoke runs this on the UI thread and blocks the caller until it finishes.
        /// The run's info is always refilled, but the vehicle markers are redrawn only for the
        /// selected run, or for any run when "show all vehicles" is checked.
        /// </summary>
        internal void RunCurPossitionUpdate(SchRun myRun)
        {
            Dispatcher.Invoke((Action)(() =>
            {
                CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(myRun, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);
                SchRun myRunX = (SchRun)ComboBoxRun.SelectedItem;
                // Both conditions must hold for an early return: the run is not the selected one,
                // and show-all is not checked.
                if (myRun != myRunX) if (checkBoxShowAllVehicles.IsChecked != true) return;
                UpdateVehicleLocations();
            }));
        }

        /// <summary>
        /// Refills the computed info of the run with this id on the UI thread; an unknown id, or a
        /// null _runList entry match, does nothing.
        /// </summary>
        public void FillInRunInfo(int runId)
        {
            Dispatcher.Invoke((Action)(() =>
            {
                var run = _runList.Where(x => x.RunId == runId).FirstOrDefault();
                if (run != null)
                {
                    CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, _context == Context.Dispatch, false);

                    var selectedRun = (SchRun)ComboBoxRun.SelectedItem;
                    if (run == selectedRun)
                    {
                        // Clearing the selection and then restoring the same run makes the combo
                        // raise selection changes, so anything bound to the selected run reads the
                        // refilled info.
                        ComboBoxRun.SelectedItem = null;
                        ComboBoxRun.SelectedItem = selectedRun;
                    }
                }
            }));
        }

        /// <summary>
        /// The handler removes itself first, so it acts at most once; if that first size has a zero
        /// height or width, this handler never applies _mapDisplay. A NullReferenceException from
        /// SetView is ignored.
        /// </summary>
        private void myMap_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            myMap.SizeChanged -= new SizeChangedEventHandler(myMap_SizeChanged);


            if (e.NewSize.Height != 0 && e.NewSize.Width != 0)
            {
                try
                {
                    myMap.SetView(_mapDisplay);
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>
        /// The Initalized flag keeps the handlers from being subscribed twice if Loaded fires
        /// again. The filter area follows the context.
        /// </summary>
        private void _ucTripFilter_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_ucTripFilter.Initalized)
            {
                _ucTripFilter.OnDone += new TripFilterControl.Done(_ucTripFilter_OnDone);
                _ucTripFilter.OnFilterChange += new TripFilterControl.FilterChange(_ucTripFilter_OnFilterChange);
                _ucTripFilter.Initalize((_context == Context.Dispatch) ? TripFilter.TripFilterArea.Dispatch : TripFilter.TripFilterArea.Schedule);
            }
        }

        #region Public 

        private void ScheduleControl_Exit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prepares the map and keys, picks the date by context and starts the asynchronous fetch
        /// of that day. The result arrives in initClient_GetSchDayCompleted, which is subscribed
        /// before the request is sent so the completion cannot be missed.
        /// </summary>
        public void InitLoad()
        {
            // The saved column width is applied only when the application holds a value.
            if (((App)Application.Current).SchDataGridColWidth != null)
                colSchGrid.Width = new GridLength((double)((App)Application.Current).SchDataGridColWidth);
            gridSchResults.Visibility = Visibility.Collapsed;
            myMap.CredentialsProvider = new ApplicationIdCredentialsProvider(((ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);
            KeyDown += new KeyEventHandler(Schedule_KeyDown);
            this.KeyUp += new KeyEventHandler(Schedule_KeyUp);

            // The map stays hidden until the loaded schedule is shown.
            myMap.Visibility = Visibility.Collapsed;

            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSchDayCompleted += new EventHandler<GetSchDayCompletedEventArgs>(initClient_GetSchDayCompleted);

            if (_context == Context.Scheduling)
            {
                // Scheduling opens on tomorrow's schedule: with NUM_INITIAL_DAYS_TO_ADD = 1, a start
                // on the 10th loads the 11th. Dispatch opens on the client's current date, the day
                // its refresh and updates work on.
                SelectedDate = DateTime.Today.AddDays(NUM_INITIAL_DAYS_TO_ADD);
                chkShowTrafficIncidents.Visibility = Visibility.Collapsed;
            }
            else
            {
                SelectedDate = UtilTool.NowForClient().Date;
                chkShowTrafficIncidents.Visibility = Visibility.Visible;
            }

            // Shares the chosen date with HelperSchControl before the request starts.
            HelperSchControl.ScheduleControlDateTimeSelected = SelectedDate;

            try
            {
                if (OnLoadSchedule != null)
                {
                    OnLoadSchedule(this);
                }

                #region load remote data from svc...
                // The date is sent as a short-date string formatted with the current culture.
                proxy.GetSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, SelectedDate.ToShortDateString(), ((App)Application.Current).ClientId, true);

                // The wait cursor is set only once the request has been started without an
                // exception; on failure the message box shows the error and any inner exception.
                this.Cursor = Cursors.Wait;
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.ToString() : ""), "Error", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Needs LocalServiceBusTool to be assigned first. Each call adds the handlers again, so a
        /// second call would make every bus event be handled twice.
        /// </summary>
        public void SetLocalServiceBus()
        {
            _localServiceBusTool.OnRunReorder += new LocalServiceBusTool.RunReorder(_localServiceBusTool_OnRunReorder);
            _localServiceBusTool.OnTripUnschedule += new LocalServiceBusTool.TripUnschedule(_localServiceBusTool_OnTripUnschedule);
            _localServiceBusTool.OnTripForce += new LocalServiceBusTool.TripForce(_localServiceBusTool_OnTripForce);
            _localServiceBusTool.OnEventArrive += new LocalServiceBusTool.EventArrive(_localServiceBusTool_OnEventArrive);
            _localServiceBusTool.OnEventPerform += new LocalServiceBusTool.EventPerform(_localServiceBusTool_OnEventPerform);
            _localServiceBusTool.OnRunPullIn += new LocalServiceBusTool.RunPullout(_localServiceBusTool_OnRunPullIn);
            _localServiceBusTool.OnRunPullout += new LocalServiceBusTool.RunPullout(_localServiceBusTool_OnRunPullout);
            _localServiceBusTool.OnDriverRequestCancel += new LocalServiceBusTool.DriverRequestCancel(_localServiceBusTool_OnDriverRequestCancel);
            _localServiceBusTool.OnRunLogin += new LocalServiceBusTool.RunLogin(_localServiceBusTool_OnRunLogin);
            _localServiceBusTool.OnDriverReorder += new LocalServiceBusTool.DriverReorder(_localServiceBusTool_OnDriverReorder);
            _localServiceBusTool.OnDriverInsertBreak += new LocalServiceBusTool.DriverInsertBreak(_localServiceBusTool_OnDriverInsertBreak);
            _localServiceBusTool.OnRunChange += new LocalServiceBusTool.RunChange(_localServiceBusTool_OnRunChange);
            _ucTripsAddedUserControl.OnShowSpecificTrips += new TripsAddedUserControl.ShowSpecificTrips(_ucTripsAddedUserControl_OnShowSpecificTrips);
            _ucTripsAddedUserControl.OnAllTripsRefresh += new TripsAddedUserControl.AllTripsRefresh(_ucTripsAddedUserControl_OnAllTripsRefresh);
        }

        void _ucTripsAddedUserControl_OnAllTripsRefresh(object sender)
        {
        }

        void _ucTripsAddedUserControl_OnShowSpecificTrips(object sender)
        {
        }

        /// <summary>
        /// Queued on the UI thread without waiting. Despite the variable's name, UpdateUnschGrid
        /// runs only when GetFilteredTrips already holds a trip with the same TripGUID; otherwise
        /// nothing is refreshed.
        /// </summary>
        internal void TripAdded(SchTrip newlyAddedTrip)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {

                var skipRefreshBecauseOfDups = 
                (GetFilteredTrips().Where(x => x.TripGUID == newlyAddedTrip.TripGUID).Count() > 0) ? true : false;
                
                if (skipRefreshBecauseOfDups) UpdateUnschGrid();
            }));
        }

        /// <summary>
        /// The sender is a TripMsgInfo whose RunId names the changed run. Nothing happens before
        /// the run list exists, or when the id is not in RunDictionary. Otherwise a fresh copy of
        /// the run is requested, and GetProxy_GetRunCompleted handles the reply.
        /// </summary>
        private void _localServiceBusTool_OnRunChange(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_runList == null) return;
                var myRunId = ((TripMsgInfo)sender).RunId;

                if (RunDictionary.ContainsKey(myRunId))
                {
                    var myRun = RunDictionary[myRunId];

                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.GetRunCompleted += new EventHandler<GetRunCompletedEventArgs>(GetProxy_GetRunCompleted);
                    proxy.GetRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myRun.RunId);
                }
            }));
        }

        #region Local Bus Requests
        /// <summary>
        /// Like the run-change handler, this requests the run from the service so the inserted
        /// break appears. Here the run is looked up in _runList rather than RunDictionary, and an
        /// id that is not in the list sends no request.
        /// </summary>
        private void _localServiceBusTool_OnDriverInsertBreak(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                var myTripMsgInfo = (TripMsgInfo)sender;

                var myRunId = myTripMsgInfo.RunId;
                var myRun = _runList.Where(x => x.RunId == myRunId).FirstOrDefault();
                if (myRun != null)
                {
                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.GetRunCompleted += new EventHandler<GetRunCompletedEventArgs>(GetProxy_GetRunCompleted);
                    proxy.GetRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myRunId);
                }
            }));
        }
        #endregion
        #endregion
    }
}
