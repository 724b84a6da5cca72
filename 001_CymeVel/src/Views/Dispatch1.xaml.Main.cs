/*
 * Keeps a dispatch page's schedule and map in step with live events from a local service bus. The
 * constructor reads the named elements, builds the trip filter holder, reads two boolean settings
 * and subscribes to child control events before calling NavTo. Each bus handler casts its sender
 * to a message info object and queues its work onto the UI dispatcher with BeginInvoke. It stops
 * when the schedule control has no run list, finds the run or trip in _schControl's collections,
 * and changes it in place. Handlers share _schControl, the two per-run map element dictionaries
 * and the application-wide DictVehicleLastGPS dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Views
{
    // ReSharper disable once InconsistentNaming
    public partial class Dispatch1 : Page
    {
        #region Private Variables

        bool _allEventsDataGridInit;
        /// <summary>
        /// Comes from the DispatchDisableDriverReorderMessage setting in the constructor. It stays
        /// false when that setting is absent or is not a valid boolean.
        /// </summary>
        bool _disableDisplayOfDriverReorderMessages;
        bool _ignoreVehcileGroupSelectedChange;

        private bool _showTrafficIncidents;
        private bool _showMinorTrafficIncidents;
        private bool _showModerateTrafficIncidents;
        private bool _showSeriousTrafficIncidents;
        List<Model.Incident> _incidents = new List<Model.Incident>();
        List<Model.Incident> _filteredIncidents = new List<Model.Incident>();
        System.Timers.Timer _incidentTimer = new System.Timers.Timer();

        /// <summary>
        /// The GPS handler keys these two dictionaries by run id. It removes a run's previous
        /// button and MapLocControl1 from mapLayerAllVehicles before adding new ones, so repeated
        /// pings replace the run's overview elements rather than stack them.
        /// </summary>
        Dictionary<int, Button> _dictMapButtonLayer = new Dictionary<int, Button>();
        Dictionary<int, MapLocControl1> _dictMapControlLayer = new Dictionary<int, MapLocControl1>();

        #endregion

        #region Schedule and Creation

        CymeVel.User_Controls.ScheduleControl _schControl;

        TimeSpan _refreshTimeSpan;
        DispatcherTimer _timerMainView;
        DispatcherTimer _timerMessageView;
        bool _bInitDataGrids;

        bool _blockBindOfMessageGrid;
        bool _didInitialMapOverviewMove;
        bool _ignoreTick;
        Visibility gridMessagesVisibility;
        Visibility gridScheduleVisibility;
        Visibility gridMainVisibility;

        DateTime _dateTimeStartGetNonAck;

        private const string GRID_NAME = "Dispatch20210413";

        private DateTime _schLoadBegin;
        TripFilterHolder _tfHolder;

        const int INCIDENT_TIMER_INTERVAL = 3600000; //every 60 minutes

        TimeSpan timeToLoadSchedule;
        #endregion

        #region Drivers
        bool _btnRefreshClicked;
        #endregion

        #region Local Vehicles
        Grid _lastGridVisible;

        /// <summary>
        /// Comes from the DisplayDispatchMessageGlobaly setting, with the same fallback to false.
        /// checkBoxDisablePopupMessages shows its inverse.
        /// </summary>
        private bool _displayDispatchMessagesGlobaly;
        #endregion

        LocalServiceBusTool _localServiceBusTool;

        #region Ride to Service Screen

        Guid _cancledTripGUID;
        DateTime _dateTimeDidRunRefresh;
        SchTrip _curSelectedTripForEdit;

        #endregion

        #region Local Vehicle Translate

        Guid _editedTripGUID;

        #endregion

        #region Layout

        internal Grid LayoutRoot;
        internal Grid gridSchedule;
        internal Grid gridSchControl;
        internal Grid gridWait;
        internal Border border;
        internal WaitIndicator indicatorWait;
        internal Grid gridMain;
        internal LatePickupsUserControl ucLatePickups;
        internal Button _btnExportSchedule;
        internal Button btnMapOverView;
        internal Button btnRefresh;
        internal CheckBox checkBoxMissingMsg;
        internal CheckBox checkBoxDisablePopupMessages;
        internal TextBlock tbRight;
        internal TabControl tabControlRuns;
        internal DataGrid dgRuns;
        internal TabItem tabItemRunSelect;
        internal CheckBox cbIncludeClear;
        internal CheckBox cbIncludeLoaded;
        internal CheckBox cbIncludeEnRoute;
        internal CheckBox cbIncludeOnBreak;
        internal CheckBox cbIncludeOffLine;
        internal Button btnSelectAllRun;
        internal Button btnDeselectAllRun;
        internal StackPanel stackPanelCboVehicleGroupSelect;
        internal ComboBox cboVehicGroup;
        internal DataGrid dataGridRunSelect;
        internal Grid UnscheduledGrid;
        internal Grid gridRerouteControl;
        internal TabControl tabControlUnSch;
        internal Grid gridTripFilter;
        internal TripFilterControl _ucTripFilter;
        internal StackPanel stackPanelDisplayWillCall;
        internal CheckBox checkBoxDisplayWillCall;
        internal TextBlock textBlockNumWillCall;
        internal TripsAddedUserControl _ucTripsAddedUserControl;
        internal DataGrid dgUnSch;
        internal DataGridTemplateColumn notificationStatusColumn;
        internal Grid gridMessages;
        internal Grid gridSubMsg1;
        internal ColumnDefinition colRunDetailGrid;
        internal RunActivityControl ucRunActivity;
        internal DataGrid dgIncomingMessages;
        internal NavigableMap myMapDetail;
        internal Grid gridSubMsg2;
        internal DataGrid dgSentMessages;
        internal Grid griMapOverView;
        internal Button btnBackFromMapOverView;
        internal CheckBox checkBoxShowWillCalMapOverview;
        internal CheckBox checkBoxShowTrafficIncidents;
        internal StackPanel stackPanelIncidentSeverity;
        internal CheckBox checkBoxShowMinor;
        internal CheckBox checkBoxShowModerate;
        internal CheckBox checkBoxShowSerious;
        internal TextBlock tbOverviewNumVehic;
        internal TextBlock tbClear;
        internal TextBlock tbOverviewNumVehicClear;
        internal TextBlock tbLoaded;
        internal TextBlock tbOverviewNumVehicLoaded;
        internal TextBlock tbEnRoute;
        internal TextBlock tbOverviewNumEnRoute;
        internal TextBlock tbOnBreak;
        internal TextBlock tbOverviewNumVehicOnBreak;
        internal TextBlock tbOffLine;
        internal TextBlock tbOverviewNumVehicOffLine;
        internal TextBlock tbTrafficIncidents;
        internal TextBlock tbOverviewTrafficIncidents;
        internal TextBlock tbRight1;
        internal TabControl tabControlOverview;
        internal StackPanel pnlRightMenu;
        internal Button btnRightMenuHide;
        internal Button btnRightMenuShow;
        internal DataGrid dgIncidentLedger;
        internal NavigableMap mapOverView;
        internal TextBlock textBlockOverviewEvents;
        internal CheckBox checkBoxAllEVentsShowUnperformed;
        internal CheckBox checkBoxShowPullOutPullIn;
        internal CheckBox checkBoxShowLatePickups;
        internal DataGrid dataGridAllEvents;
        internal PageMsgUserControl _pageMsgUserControl;

        #endregion

        bool _resetMapView = true;

        public Dispatch1()
        {
            InitializeComponent();
            // Runs before any of the named element fields below are read, since the following
            // lines use tbRight, griMapOverView, ucLatePickups and other such fields.
            BuildNamedElements();

            // When refresh is disabled for the app, both right-hand text blocks are collapsed
            // together.
            if (((App)(Application.Current)).DisableDispatchRefresh)
            {
                tbRight.Visibility = tbRight1.Visibility = Visibility.Collapsed;
            }

            // The filter holder gets ToList copies of the app's space type, active funding source
            // and trip other lists. Later changes to those app collections therefore do not reach
            // it.
            _tfHolder = _tfHolder = new TripFilterHolder(((App)Application.Current).SpaceTypes.ToList(), ((App)Application.Current).ActiveFundingSourceList.ToList(),((App)Application.Current).TripOtherList.ToList());
            griMapOverView.Visibility = Visibility.Collapsed;

            Loaded += Dispatch1_Loaded;
            ucLatePickups.OnGoToLateEvents += UcLatePickups_OnGoToLateEvents;
            // The vehicle group selector is shown only when the app has at least one vehicle
            // group.
            stackPanelCboVehicleGroupSelect.Visibility = ((App)(Application.Current)).VehicleGroups.Count > 0? Visibility.Visible : Visibility.Collapsed;
            ((App)Application.Current).Exit += Dispatch1_Exit;

            if (((App)Application.Current).IsScheduleViewerOnly)
            {
                tabControlUnSch.Visibility = Visibility.Collapsed;
            }

            // FirstOrDefault yields null when no setting of this type exists. The field then keeps
            // its default of false, and an unparsable value has the same effect.
            string settingValue = ((App)Application.Current).Settings.Where(x => x.Type == "DispatchDisableDriverReorderMessage")
                .Select(x => x.Value).FirstOrDefault();

            if (settingValue != null)
            {
                bool settingFlag;
                if (bool.TryParse(settingValue, out settingFlag))
                {
                    _disableDisplayOfDriverReorderMessages = settingFlag;
                }
            }

            settingValue = ((App)Application.Current).Settings.Where(x => x.Type == "DisplayDispatchMessageGlobaly")
                .Select(x => x.Value).FirstOrDefault();

            if (settingValue != null)
            {
                bool settingFlag;
                if (bool.TryParse(settingValue, out settingFlag))
                {
                    _displayDispatchMessagesGlobaly = settingFlag;
                }
            }

            // A checked box means popups are disabled, so it is the negation of the global display
            // flag.
            checkBoxDisablePopupMessages.IsChecked = !_displayDispatchMessagesGlobaly;
            _ucTripsAddedUserControl.OnAllTripsRefresh += _ucTripsAddedUserControl_OnAllTripsRefresh;
            _ucTripsAddedUserControl.OnShowSpecificTrips += _ucTripsAddedUserControl_OnShowSpecificTrips;

            // Called last, after the settings flags and event subscriptions are in place.
            NavTo();
        }

        private void UcLatePickups_OnGoToLateEvents(object sender)
        {
            SetUIForLatePickups();
        }

        private void _ucTripsAddedUserControl_OnShowSpecificTrips(object sender)
        {
            // The sender carries the list of trip GUIDs to show. A sender of any other type makes
            // this cast throw InvalidCastException.
            List<Guid> tripList = (List<Guid>)sender;

            List<SchTrip> allTrips = _schControl.AllTrips.ToList();  // hack: just to access WHERE clause
            // Only trips whose GUID appears in the list are kept. For example, three GUIDs of
            // which two are in AllTrips give a two-row grid.
            List<SchTrip> myTrips = allTrips.Where(x => tripList.Contains(x.TripGUID)).ToList();

            // Invoke is synchronous, so the unscheduled grid shows only these trips before the
            // handler returns. The all-trips event goes through UpdateUnschGrid instead.
            dgUnSch.Dispatcher.Invoke(new Action(() =>
            {
                dgUnSch.ItemsSource = new ListCollectionView(myTrips);
            }));
        }

        private void _ucTripsAddedUserControl_OnAllTripsRefresh(object sender)
        {
            UpdateUnschGrid();
        }

        private void _localServiceBusTool_OnDriverAckMessage(object sender)
        {
            // BeginInvoke queues the body onto the page's UI thread and returns at once, so the
            // run and message objects are only touched on that thread.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                // Both _schControl and its run list are checked here before the run dictionary is
                // used.
                if (_schControl == null || _schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo msgInfo = (TripMsgInfo)sender;
                // An acknowledgement is applied only when its run is known and already has a
                // pending message collection. Otherwise it is dropped.
                if (_schControl.RunDictionary.ContainsKey(msgInfo.RunId) && _schControl.RunDictionary[msgInfo.RunId].PendingMessages != null)
                {
                    SchRun run = _schControl.RunDictionary[msgInfo.RunId];
                    // The pending message is matched by DispatchMessageId. An acknowledgement with
                    // no matching message changes nothing.
                    MDCDispatchMessage message =
                        run.PendingMessages.Where(x => x.DispatchMessageId == msgInfo.DispatchMessageId).FirstOrDefault();
                    if (message != null)
                    {
                        message.AcknowledgedBy = msgInfo.UserName;
                        message.Acknowleged = true;
                        message.AcknowlegedDateTime = msgInfo.EventActionTime;

                        // A cancel acknowledgement also cancels the service on that run through
                        // the schedule control, after the message is marked acknowledged.
                        if (msgInfo.WasCancelMsg)
                        {
                            _schControl.CancelEvent(run, msgInfo.ServiceId);
                        }
                    }
                }
            }));
        }

        private void _localServiceBusTool_OnDriverMessage(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                // This handler checks the run list but not _schControl itself.
                if (_schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo msgInfo = (TripMsgInfo)sender;
                if (_schControl.RunDictionary.ContainsKey(msgInfo.RunId))
                {
                    SchRun run = _schControl.RunDictionary[msgInfo.RunId];
                    // The pending message collection is created on the first driver message for a
                    // run.
                    if (run.PendingMessages == null)
                    {
                        run.PendingMessages = new ObservableCollection<MDCDispatchMessage>();
                    }

                    // A ServiceId of 0 is stored as null, so a message with ServiceId 0 has no
                    // service, while 42 stays 42. The new message starts unacknowledged with an
                    // empty AcknowledgedBy.
                    run.PendingMessages.Add(new MDCDispatchMessage()
                    {
                        AcknowledgedBy = string.Empty,
                        Acknowleged = false,
                        AcknowlegedDateTime = null,
                        CreBy = msgInfo.UserName,
                        DispatchMessageId = msgInfo.MessageId,
                        ServiceId = msgInfo.ServiceId == 0? (int?)null : msgInfo.ServiceId,
                        MessageType = MDCMessage.Type.Driver,
                        IsScheduleChangeMessage = false,
                        MessageDateTime = msgInfo.EventActionTime,
                        MessageText = msgInfo.MsgText,
                        RunId = run.RunId
                    });

                    // check for any changes in the run's filter conformance:
                    bool oldConformanceStatus = RunConformsToFilters(run);
                    // Conformance is taken before and after UpdateStatus, so the runs grid is
                    // rebuilt only when the run enters or leaves the filtered set. A run that
                    // matched before and still matches causes no refresh.
                    run.UpdateStatus(null);
                    if (RunConformsToFilters(run) != oldConformanceStatus) RefreshRunsDataGrid();
                }
            }));
        }

        private void _localServiceBusTool_OnGPS(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_schControl.RunList == null)
                {
                    return;
                }

                GPSMsgInfo msgInfo = (GPSMsgInfo)sender;
                if (_schControl.RunDictionary.ContainsKey(msgInfo.RunId))
                {
                    SchRun run = _schControl.RunDictionary[msgInfo.RunId];
                    // A ping is used only if there is none yet or it is strictly newer than the
                    // stored one. Pings that are older or have the same timestamp are ignored,
                    // which also discards out-of-order deliveries.
                    if (run.LastPing == null || run.LastPing.DateTime < msgInfo.DateTime)
                    {
                        if (run.LastPing == null)
                        {
                            // The first ping for a run starts with MinutesEllapsed 0 and leaves
                            // TimeSinceLastPing unchanged.
                            run.LastPing = new NGPSPing
                            {
                                Latitude = msgInfo.Lat,
                                Longitude = msgInfo.Lon,
                                Speed = msgInfo.Speed,
                                DateTime = msgInfo.DateTime,
                                Direction = msgInfo.Direction,
                                Altitude = msgInfo.Altitude,
                                MinutesEllapsed = 0
                            };
                        }
                        else
                        {
                            // The current time is converted into the message's time zone.
                            // FindSystemTimeZoneById throws TimeZoneNotFoundException for an id
                            // the system does not know.
                            var tzi = TimeZoneInfo.FindSystemTimeZoneById(msgInfo.TimeZoneId);
                            DateTimeOffset lclTime = TimeZoneInfo.ConvertTime(DateTimeOffset.Now, tzi);

                            // The gap is measured against the previous ping's time, so it must be
                            // computed before LastPing.DateTime is overwritten below. For example,
                            // a previous ping at 10:00 and a local now of 10:05 give 5.0 minutes.
                            double timeSinceLastping = (lclTime.DateTime - run.LastPing.DateTime).TotalMinutes;
                            run.TimeSinceLastPing = timeSinceLastping;

                            // The stored ping object is updated in place rather than replaced, so
                            // anything already holding run.LastPing sees the new position.
                            run.LastPing.MinutesEllapsed = timeSinceLastping;
                            run.LastPing.Latitude = msgInfo.Lat;
                            run.LastPing.Longitude = msgInfo.Lon;
                            run.LastPing.Speed = msgInfo.Speed;
                            run.LastPing.DateTime = msgInfo.DateTime;
                            run.LastPing.Direction = msgInfo.Direction;
                            run.LastPing.Altitude = msgInfo.Altitude;
                        }

                        // check for any changes in the run's filter conformance:
                        bool oldConformanceStatus = RunConformsToFilters(run);
                        // Same before-and-after conformance check as the driver message handler,
                        // now with the new position and time in place.
                        run.UpdateStatus(null);
                        if (RunConformsToFilters(run) != oldConformanceStatus) RefreshRunsDataGrid();

                        // The application-wide last GPS dictionary is created on the first ping if
                        // it does not exist yet.
                        if (((App)(Application.Current)).DictVehicleLastGPS == null)
                        {
                            ((App)(Application.Current)).DictVehicleLastGPS = new Dictionary<int, GPSPing>();
                        }

                        // An existing entry is updated field by field. GPSPingId, MDCID and
                        // VehicleId are copied only when the entry is first added.
                        if (((App)(Application.Current)).DictVehicleLastGPS.ContainsKey(run.RunId))
                        {
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].Latitude =
                                run.LastPing.Latitude;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].Longitude =
                                run.LastPing.Longitude;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].Direction =
                                run.LastPing.Direction;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].DateTime =
                                run.LastPing.DateTime;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].Altitude =
                                run.LastPing.Altitude;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].Speed =
                                run.LastPing.Speed;
                            ((App)(Application.Current)).DictVehicleLastGPS[run.RunId].MinutesEllapsed =
                                run.LastPing.MinutesEllapsed;
                        }
                        else
                        {
                            ((App)(Application.Current)).DictVehicleLastGPS.Add(run.RunId, new GPSPing()
                            {
                                Latitude = run.LastPing.Latitude, 
                                Longitude = run.LastPing.Longitude, 
                                Direction = run.LastPing.Direction, 
                                DateTime = run.LastPing.DateTime, 
                                Altitude = run.LastPing.Altitude, 
                                Speed = run.LastPing.Speed,
                                MinutesEllapsed = run.LastPing.MinutesEllapsed,
                                GPSPingId = run.LastPing.GPSPingId,
                                MDCID = run.LastPing.MDCID,
                                VehicleId = run.LastPing.VehicleId
                            });
                        }

                        // The overview map is redrawn only while it is visible and the run passes
                        // ShouldDisplayVehicle. Hidden or filtered runs keep their old overview
                        // elements.
                        if (griMapOverView.Visibility == Visibility.Visible && ShouldDisplayVehicle(run))
                        {
                            // Old elements are removed before new ones are created, so each run
                            // shows at most one marker and one button from these dictionaries.
                            if (_dictMapControlLayer.ContainsKey(run.RunId))
                            {
                                mapOverView.mapLayerAllVehicles.Children.Remove(_dictMapControlLayer[run.RunId]);
                            }
                            if (_dictMapButtonLayer.ContainsKey(run.RunId))
                            {
                                mapOverView.mapLayerAllVehicles.Children.Remove(_dictMapButtonLayer[run.RunId]);
                            }

                            MapLocControl1 tb;
                            // CreateGPSButton returns the button and gives the location control
                            // through the out parameter. When that control is null, only the
                            // button is placed.
                            Button b = CreateGPSButton(run, out tb);

                            if (!_dictMapButtonLayer.ContainsKey(run.RunId))
                            {
                                _dictMapButtonLayer.Add(run.RunId, b);
                            }
                            else
                            {
                                _dictMapButtonLayer[run.RunId] = b;
                            }

                            if (tb != null)
                            {
                                // Loaded runs are drawn yellow and EnRoute runs magenta. Every
                                // other status uses the selected vehicles blip color from the
                                // vehicle animator's display options.
                                tb.FillColor = run.CurrentRunStatus == SchRun.RunStatus.Loaded ? new SolidColorBrush(Colors.Yellow) : run.CurrentRunStatus == SchRun.RunStatus.EnRoute ? new SolidColorBrush(Colors.Magenta) :    new SolidColorBrush(_schControl.VehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor);

                                // Both elements are centred on the run's latest ping. The button
                                // is added after the location control, so it comes later in the
                                // layer's child order.
                                mapOverView.mapLayerAllVehicles.AddChild(tb, new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude),
                                    PositionOrigin.Center);

                                if (!_dictMapControlLayer.ContainsKey(run.RunId))
                                {
                                    _dictMapControlLayer.Add(run.RunId, tb);
                                }
                                else
                                {
                                    _dictMapControlLayer[run.RunId] = tb;
                                }
                            }
                            
                            mapOverView.mapLayerAllVehicles.AddChild(b, new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude),
                                PositionOrigin.Center);
                        }

                        if (_schControl != null)
                        {
                            // The schedule control is told about the run's new position on every
                            // accepted ping, whether or not the overview map is visible.
                            _schControl.RunCurPossitionUpdate(run);
                        }

                        // The run activity panel is refreshed only when the messages grid is
                        // visible and this run is the selected one. The current GPS layer is
                        // passed for both layer arguments.
                        if (gridMessages.Visibility == Visibility.Visible && run == _schControl.GetSelectedRun())
                        {
                            ucRunActivity.ResfreshDisplay(_schControl.GetSelectedRun(), myMapDetail.MapLayerCurGPS,
                                myMapDetail.MapLayerCurGPS,
                                _schControl.GetSelectedTripGUID(), myMapDetail, false);
                        }
                    }
                }
            }));
        }

        private void _localServiceBusTool_OnTripAddNew(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                // Both _schControl and its run list must exist before any trip can be added.
                if (_schControl == null || _schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                List<SchTrip> allTrips = _schControl.AllTrips.ToList();  // hack: just to access WHERE clause
                // A message whose trip GUID is already in AllTrips is ignored as a whole, so a
                // repeated add message does nothing.
                if (allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault() != null) return;

                // Only trips whose service date is today's client date are added. Messages for
                // other dates fall through with no change.
                if (msgInfo.ServiceDate.Date == UtilTool.NowForClient().Date)
                {
                    // new trip was added! add to trip filter holder
                    foreach(SchTrip trip in _localServiceBusTool.GetAddedTrips())
                    {
                        _schControl.AllTrips.Add(trip);
                        // Each trip is put into AllTrips first and then passed to TripAdded on the
                        // schedule control.
                        _schControl.TripAdded(trip);

                        // The added-trip alert appears only when another service bus user sent the
                        // add. It also needs the user to have no funding source ids, which means
                        // all are shown, or the trip's funding source to be among them.
                        if (_localServiceBusTool.LocalServiceBusUserName != _localServiceBusTool.AddNewTripMessageServiceBusUserName)
                        {
                            // display red text if new trip conforms to my fundsourceid:
                            if ((((App)Application.Current).User.FundingSourceIds.Count == 0) ||
                            (((App)Application.Current).User.FundingSourceIds.Contains(trip.FundingSourceId)))
                                _ucTripsAddedUserControl.TripAdded(trip.TripGUID, msgInfo.Source);
                        }
                    }

                    // The unscheduled grid is rebuilt once, after the whole batch of added trips.
                    UpdateUnschGrid();
                }
            }));
        }

        private void _localServiceBusTool_OnTripUnlock(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo tli = (TripMsgInfo)sender;
                // The trip is found by GUID in AllTrips. An unknown GUID leaves everything
                // unchanged.
                SchTrip trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    // Unlocking clears both the lock flag and the name of the lock holder.
                    trip.LockedForEdit = false;
                    trip.LockedBy = string.Empty;
                }
            }));
        }

        private void _localServiceBusTool_OnTripLock(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo tli = (TripMsgInfo)sender;
                // Same lookup as the unlock handler. An unknown trip is ignored.
                SchTrip trip = _schControl.AllTrips.Where(x => x.TripGUID == tli.TripGUID).FirstOrDefault();
                if (trip != null)
                {
                    trip.LockedForEdit = true;
                    // The lock holder is recorded as the message's originator.
                    trip.LockedBy = tli.MsgOriginator;
                }
            }));
        }

        private void _localServiceBusTool_OnTripChange(object sender)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_schControl.RunList == null)
                {
                    return;
                }

                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                List<SchTrip> allTrips = _schControl.AllTrips.ToList();  // hack: just to access WHERE clause
                // A GUID that is not in AllTrips is ignored, so changes to trips this page never
                // loaded have no effect.
                SchTrip changedTrip = allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault();
                // Because of how the alert condition below is grouped, a user with no funding
                // source ids gets the alert even for their own changes. Other users get it only
                // when the trip's funding source is theirs and the originator is a different bus
                // user.
                if (changedTrip != null)
                {
                    // update trip (if needed: note - must do now before _schControl.FillInRunInfo(...))
                    _localServiceBusTool.UpdateTrip(changedTrip);

                    // Run info is refilled only for a trip that is assigned to a run, and only
                    // after UpdateTrip has applied the change.
                    if (changedTrip.TripRun != null)
                    {
                        _schControl.FillInRunInfo(changedTrip.TripRun.RunId);
                    }

                    // display red alert text if change was made by someone else:
                    if ((((App)Application.Current).User.FundingSourceIds.Count == 0) ||
                    ((((App)Application.Current).User.FundingSourceIds.Contains(changedTrip.FundingSourceId) &&
                     (!(((App)Application.Current).ServiceBusTool.LocalServiceBusUserName == msgInfo.MsgOriginator)))))
                        _ucTripsAddedUserControl.TripChanged(changedTrip.TripGUID, msgInfo.Source);
                }
            }));
        }
    }
}
