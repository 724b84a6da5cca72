/*
 * Code-behind for a WPF page that lists trips in a grid and keeps that list current as service-bus
 * messages arrive. The constructor builds the page, subscribes handlers to trip messages from a
 * page-local wrapper around the application's service-bus tool, and loads its animation
 * storyboards from resources. Each trip-message handler moves to the UI thread, finds the trip in
 * `_allTrips` by `TripGUID` and changes its fields. For messages sent by another user, it then
 * tells `_ucTripsAddedUserControl`, but only if the user's funding-source filter admits the trip.
 * `_ignoreEventChanges` is set while a handler assigns trip properties, so code that reads the
 * flag can tell those changes came from a message.
 */
using CymeVel.SVServiceReference2;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using OxyPlot.Series;
using Customer = SVModel.Customer;
using MessageBox = System.Windows.MessageBox;
using Microsoft.ServiceBus.Messaging;
using RestSharp;
using CymeVel.Model;
using Setting1 = CymeVel.SVServiceReference2.Setting1;
using CymeVel.Tools;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
    public partial class Home2 : Page
    {
        public int _updatedCustId { get; set; } = 0;
        private string[] _buttonStyles = new string[] {"Blue", "Orange", "Purple", "Brown"};
        private string _updateMsg = string.Empty;
        private ObservableCollection<SVModel.NSchTrip> _newSchTripList;
        private string _mapSessionCred;
        private bool _selectionChangedFired;
        private bool _bIgnoreToDateChange = false;

        private DispatcherTimer _timerAutoRefresh;

        ObservableCollection<SchRun> _runList = new ObservableCollection<SchRun>();
        /// <summary>
        /// Master list of loaded trips. The bus handlers search it by `TripGUID`, and
        /// `_ucTripsAddedUserControl_OnShowSpecificTrips` builds a grid view from a subset of it.
        /// </summary>
        private List<Model.SchTrip> _allTrips = new List<Model.SchTrip>();
        private DateTime _nullDate = new DateTime(1900, 1, 1);
        private bool _routedDistancesUpdated = false;
        private bool _doingManualGeoCode = false;

        private string _lastAddress;

        private bool _ignoreReturnTimeValueChange = false;
        /// <summary>
        /// Set to true by the bus handlers only while they assign trip properties, then reset to
        /// false.
        /// </summary>
        private bool _ignoreEventChanges = false;
        private bool _bIgnoreSchRelatedChanges = false;
        private SVModel.NSchTrip _nschTripForUpdate;
        private bool mPropertyChangedEventSubscribed = false;
        private bool mGetCustomersWithHintSubscribed = false;
        private bool alreadyLoaded = false;
        private bool page_already_loaded;
        private bool _bIgnoreDateChange = false;
        private bool _scheduleRelatedChangeMade = false;
        private Model.SchTrip _lastTripShownOnMap;
        private bool _bIgnoreDOWChange = false;
        private Dictionary<int, SVModel.Customer> _dictCustomer = new Dictionary<int, SVModel.Customer>();
        private const string GRID_NAME = "Home20210413";
        private string _curDOWTemplate = string.Empty;
        private Guid _selGUID = Guid.Empty;
        private Model.SchTrip _curGridSelectedTrip;
        private bool _bIgnoreEventChanges = false;
        private Model.SchTrip _curSelectedTripForEdit;
        private int _lastDeletedCustomerId = 0;
        private bool _bCtlKeyDown;
        private bool _bIgnoreNewLocChange;
        private bool _bAddingNewCust;
        private bool _bForceGridRefresh = false;
        private bool _bIgnorePickupTimeChange;

        List<ComboBox> _PreviousComboBoxes;

        private string _strLookingForCommonAddressHint = string.Empty;
        private LocalServiceBusTool _localServiceBusTool;
        private Guid _updateTripGuid;
        private bool _creatingNewTrip;
        private bool _dateChangedWhileEditingATrip;
        private bool _editingExistingTrip;
        SchTrip _justSelectedTripForEdit;
        private bool _allTripsGridInitialized;
        private bool _bindingDataGrid;
        private bool _bSelectedRecurringTrip;
        private Setting1 _settingPickupTimeCalcMode;
        private Setting1 _settingPickupTimeOffsetMinutes;
        private Setting1 _settingReturnTimeOffsetMinutes;
        private Setting1 _settingWillCallReqTimeOffset;
        private DebounceDispatcher debounceTimer = new DebounceDispatcher();
        private bool _justCustomerWasChecked;
        private Microsoft.Maps.MapControl.WPF.Location _newCommonLoc;
        private NSchTrip _updateCalendarTrip;
        private Customer _updateCalendarCust;
        private DateTime _curCalendarTripUpdateDate;
        private SchTrip _recurringTripCopy;
        private DateTime? _tripListFromDate;
        private DateTime? _tripListToDate;
        private int _RoutedDistanceNormalization;
        private bool _bJustAddedTrip;
        private bool _bTripDetailVisible;
        private bool _bLookingForCommonAddresses;
        private RunEventEnum.RunEventType _curLocType;
        private bool _bIgnoreSpaceTypeCountPropertyChange;

        /// <summary>
        /// Animation storyboards looked up by resource key in the constructor. A missing key leaves
        /// the field null, because `TryFindResource` returns null instead of throwing.
        /// </summary>
        private Storyboard StoryboardImportFadeOut;
        private Storyboard StoryboardImportFadeIn;
        private Storyboard StoryboardRideStatOut;
        private Storyboard StoryboardMapSlideOut;
        private Storyboard StoryboardCalendarIn;
        private Storyboard StoryboardLoad;
        private Storyboard StoryboardFadeInNewLoc;
        private Storyboard StoryboardTripDetailFadeOut;
        private Storyboard StoryboardTripDetailFadeIn;
        private Storyboard StoryboardFadeOutNewLoc;
        private Storyboard StoryboardCalendarOut;
        private Storyboard StoryboardDataGridFadeIn;
        private Storyboard StoryboardGridMainFadeOut;
        private Storyboard StoryboardGridMainFadeIn;
        private Storyboard StoryboardAddressIn;
        private Storyboard StoryboardAddressOut;
        private Storyboard StoryboardRideStatIn;
        private Storyboard StoryboardUnLoad;



        public Home2()
        {
            InitializeComponent();
            BuildNamedElements();

            // In the designer, the constructor stops after the visual tree is built, so no service
            // bus, application state or event wiring is touched at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Wraps the application-wide service-bus tool, so that the subscriptions below belong
            // to this page's wrapper instance.
            _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
            _localServiceBusTool.OnTripLock += ServiceBusTool_OnTripLock;
            _localServiceBusTool.OnTripUnlock += ServiceBusTool_OnTripUnlock;
            _localServiceBusTool.OnTripChange += ServiceBusTool_OnTripChange;

            _localServiceBusTool.OnTripAddNew += _localServiceBusTool_OnTripAddNew;
            _localServiceBusTool.OnTripCanceled += _localServiceBusTool_OnTripCanceled;
            _localServiceBusTool.OnTripUnCanceled += _localServiceBusTool_OnTripUnCanceled;

            _localServiceBusTool.OnTripWillCallReady += _localServiceBusTool_OnTripWillCallReady;

            _localServiceBusTool.OnTripScheduled += _localServiceBusTool_OnTripScheduled;
            _localServiceBusTool.OnTripUnschedule += _localServiceBusTool_OnTripUnschedule;
            _localServiceBusTool.OnTripDryRun += _localServiceBusTool_OnTripDryRun;
            _localServiceBusTool.OnBatchScheduleComplete += _localServiceBusTool_OnBatchScheduleComplete;

            GetHashCode();

            StoryboardAddressOut = (Storyboard) TryFindResource("StoryboardAddressOut");
            StoryboardRideStatIn = (Storyboard) TryFindResource("StoryboardRideStatIn");
            StoryboardAddressIn = (Storyboard) TryFindResource("StoryboardAddressIn");
            StoryboardGridMainFadeIn = (Storyboard) TryFindResource("StoryboardGridMainFadeIn");
            StoryboardGridMainFadeOut = (Storyboard) TryFindResource("StoryboardGridMainFadeOut");
            StoryboardDataGridFadeIn = (Storyboard) TryFindResource("StoryboardDataGridFadeIn");
            StoryboardCalendarOut = (Storyboard) TryFindResource("StoryboardCalendarOut");
            StoryboardFadeOutNewLoc = (Storyboard) TryFindResource("StoryboardFadeOutNewLoc");
            StoryboardTripDetailFadeOut = (Storyboard) TryFindResource("StoryboardTripDetailFadeOut");
            StoryboardImportFadeOut = (Storyboard) TryFindResource("StoryboardImportFadeOut");
            StoryboardImportFadeIn = (Storyboard) TryFindResource("StoryboardImportFadeIn");
            StoryboardRideStatOut = (Storyboard) TryFindResource("StoryboardRideStatOut");
            StoryboardMapSlideOut = (Storyboard)TryFindResource("StoryboardMapSlideOut");
            StoryboardCalendarIn = (Storyboard) TryFindResource("StoryboardCalendarIn");
            StoryboardLoad = (Storyboard) TryFindResource("StoryboardLoad");
            StoryboardFadeInNewLoc = (Storyboard) TryFindResource("StoryboardFadeInNewLoc");
            StoryboardTripDetailFadeIn = (Storyboard) TryFindResource("StoryboardTripDetailFadeIn");
            StoryboardUnLoad = (Storyboard) TryFindResource("StoryboardUnLoad");

            _PreviousComboBoxes = new List<ComboBox>();

            // Restores the "just customer" checkbox from application state, so the choice carries
            // across visits to the page.
            checkBoxJustCustomer.IsChecked = ((App) Application.Current).JustCustomerSelectedOnHome;

            // Data loading happens in the `Loaded` handler, after the page is in the visual tree,
            // not in the constructor.
            Loaded += Home2_Loaded;

            mapMain.SizeChanged += mapMain_SizeChanged;
            ucPatientInfo.OnHomeAddressChange += ucPatientInfo_OnHomeAddressChange;
            // Until loading finishes, the trip grid is fully transparent and the wait overlay is
            // shown at full opacity.
            dgAllTrips.Opacity = 0;
            gridWait.Opacity = 1;
            gridWait.Visibility = Visibility.Visible;

            KeyDown += Home2_KeyDown;
            KeyUp += Home2_KeyUp;

            // `NavigationCommands.BrowseBack` is static, so clearing its gestures removes the
            // keyboard shortcuts for back navigation across the whole application, not only on
            // this page.
            NavigationCommands.BrowseBack.InputGestures.Clear();

            // Splits the application's "trip other" options by `Category` into two combo boxes, 0
            // for the first and 1 for the second, each sorted by `Value`.
            cboTripOther.ItemsSource = ((App)Application.Current).TripOtherList.Where(x => x.Category == 0).OrderBy(x => x.Value).ToList();
            cboTripOther1.ItemsSource = ((App)Application.Current).TripOtherList.Where(x => x.Category == 1).OrderBy(x => x.Value).ToList();
            ((App)Application.Current).Exit += Home2_Exit;
            dgAllTrips.Loaded += dgAllTrips_Loaded;

            logisticareImportControl.OnBack += logisticareImportControl_OnBack;

            _ucTripFilter.OnFilterChange += _ucTripFilter_OnFilterChange;
            _ucTripFilter.OnDone += _ucTripFilter_OnDone;
            runVerticalDisplayControl.OnDone += runVerticalDisplayControl_OnDone;
            // The filter control is initialized for the Home area only after its `OnFilterChange`
            // and `OnDone` handlers are attached.
            _ucTripFilter.Initalize(TripFilter.TripFilterArea.Home);

            // The vertical run display takes the filter control's holder object, so both read the
            // same filter state.
            runVerticalDisplayControl.tfHolder = _ucTripFilter.tfHolder;

            // The notification status column is shown only when the client has notifications
            // enabled.
            notificationStatusColumn.Visibility = ((App)Application.Current).ClientData.IsNotificationsEnabled
                ? Visibility.Visible
                : Visibility.Hidden;

            _ucTripsAddedUserControl.OnAllTripsRefresh += _ucTripsAddedUserControl_OnAllTripsRefresh;
            _ucTripsAddedUserControl.OnShowSpecificTrips += _ucTripsAddedUserControl_OnShowSpecificTrips;
        }

        /// <summary>
        /// `sender` carries a `List&lt;Guid&gt;` of trip IDs. Trips in `_allTrips` whose GUID is in
        /// that list become a new grid view; IDs with no matching trip are skipped. For example,
        /// IDs {A, B} where only A is loaded give a one-row grid. `Dispatcher.Invoke` runs the
        /// `ItemsSource` swap synchronously on the UI thread.
        /// </summary>
        private void _ucTripsAddedUserControl_OnShowSpecificTrips(object sender)
        {
            List<Guid> tripList = (List<Guid>) sender;

            List<Model.SchTrip> myTrips = _allTrips.Where(x => tripList.Contains(x.TripGUID)).ToList();

            dgAllTrips.Dispatcher.Invoke(() => { dgAllTrips.ItemsSource = new ListCollectionView(myTrips); });
        }

        /// <summary>
        /// The cursor changes are marshalled to the UI thread, but `FilterTripsForGrid` runs on the
        /// calling thread between them. The wait cursor therefore covers exactly the filtering
        /// call.
        /// </summary>
        private void _ucTripsAddedUserControl_OnAllTripsRefresh(object sender)
        {
            Dispatcher.Invoke(() =>
            {
                Cursor = Cursors.Wait;
            });

            FilterTripsForGrid();

            Dispatcher.Invoke(() =>
            {
                Cursor = Cursors.Arrow;
            });
        }

        private void _localServiceBusTool_OnTripDryRun(object sender)
        {
            // `BeginInvoke` queues the update on the UI thread and returns at once, so the message
            // thread does not wait for the grid to change.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TripMsgInfo tli = (TripMsgInfo)sender;

                Model.SchTrip trip = _allTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();

                if (trip != null)
                {
                    _ignoreEventChanges = true;

                    // A dry run marks the trip and cancels its drop-off event. Trips not present
                    // in `_allTrips` are ignored.
                    trip.IsDryRun = true;
                    trip.DropoffEvent.IsCanceled = true;

                    _ignoreEventChanges = false;

                    // Messages this user sent are not echoed back into the changed-trips control.
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != tli.MsgOriginator)
                    {
                        // An empty funding-source list means the user sees every funding source.
                        // Otherwise the trip's `FundingSourceId` must be in the list; with IDs {3,
                        // 5}, a trip funded by 5 is reported and one funded by 7 is not.
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 ||
                            ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))

                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, tli.Source);
                        }
                    }
                }
            }));
        }
        /// <summary>
        /// Shows a page message when another client finished batch scheduling for a date inside the
        /// selected date range.
        /// </summary>
        private void _localServiceBusTool_OnBatchScheduleComplete(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    TripMsgInfo tli = (TripMsgInfo)sender;

                    // Both ends of the range are compared by date only, and both are inclusive.
                    // With a range of the 3rd to the 5th, a service date of the 5th at 14:00
                    // matches. If either date picker has no selection, `.Value` throws; the empty
                    // catch below absorbs this, so no message is shown.
                    if (tli.ServiceDate.Date >= datePickerFromDate.SelectedDate.Value.Date &&
                        tli.ServiceDate.Date <= datePickerToDate.SelectedDate.Value.Date)
                    {
                        // The message names the service date and the originator from the bus
                        // message.
                        _pageMsgUserControl.MsgText = "Batch Scheduling has been performed for date:" + tli.ServiceDate.ToShortDateString() +
                                                      " by: " + tli.MsgOriginator;
                    }
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Handles a trip being removed from its run. The trip's run reference is cleared and its
        /// run name is set to empty, so the grid shows it as unscheduled.
        /// </summary>
        private void _localServiceBusTool_OnTripUnschedule(object sender)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                Model.SchTrip trip = _allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault();

                if (trip != null)
                {
                    _ignoreEventChanges = true;

                    // Both run fields are cleared while `_ignoreEventChanges` is true, the same
                    // pattern the dry-run handler uses.
                    trip.TripRun = null;
                    trip.RunName = string.Empty;

                    _ignoreEventChanges = false;

                    // The notification follows the same rules as the dry-run handler: the message
                    // must come from another user, and the trip must pass the funding-source
                    // filter.
                    if (((App)Application.Current).ServiceBusTool.LocalServiceBusUserName != msgInfo.MsgOriginator)
                    {
                        if (((App)Application.Current).User.FundingSourceIds.Count == 0 ||
                            ((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId))

                        {
                            _ucTripsAddedUserControl.TripChanged(trip.TripGUID, msgInfo.Source);
                        }
                    }
                }
            }));
        }
    }
}
