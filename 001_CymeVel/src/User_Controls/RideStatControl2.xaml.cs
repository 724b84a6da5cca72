/*
 * Shows one customer's trips for today, or for tomorrow when GetTripsForTomorrow is set, as a row
 * of EventControl cards next to a map. LoadTodaysTrips asks the service for the trips. Its
 * completion handler then has GetNextRun work through the distinct run ids one at a time, fetching
 * each run, then the vehicle's last ping (today only), then Bing Maps travel times, before the
 * run's event times are copied back onto the trips. Selecting a card shows its run; if that run is
 * not yet in _runList, it is first fetched through the same kind of chain. ShowTripOnMap draws the
 * trip, ETA labels and the next driving leg, and a one-second timer counts down that leg's travel
 * time and refreshes the ping and ETAs once a minute has passed. The chains share _myRun and
 * _runList, and each step reads the run its chain stored in _myRun.
 */
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Utils;
using Microsoft.Maps.MapControl.WPF;
using OxyPlot;
using OxyPlot.Series;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

using BingMapsRESTToolkit;

using System.Threading.Tasks;
using Location = Microsoft.Maps.MapControl.WPF.Location;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for RideStatControl2.xaml
    /// </summary>
    public partial class RideStatControl2 : UserControl
    {
        /// <summary>
        /// One-second countdown timer. StartClock creates it and StopClock removes it; it is null
        /// whenever the clock is not running.
        /// </summary>
        DispatcherTimer _myTimer;
        /// <summary>
        /// Wraps the application's service bus tool and forwards trip add, change, lock and unlock
        /// notifications to the handlers wired in the constructor.
        /// </summary>
        private LocalServiceBusTool _localServiceBusTool;
        /// <summary>
        /// Index into _runList of the run that contains the selected trip, or -1 when none does;
        /// SetSelectedRun recomputes it and SelectedRun reads it.
        /// </summary>
        int _selectedRun = 0;
        /// <summary>
        /// Runs loaded so far, each wrapped in SchRun. Selection looks up runs here by RunId or by
        /// the TripGUIDs of their events before deciding whether to fetch a run.
        /// </summary>
        private List<SchRun> _runList = new List<SchRun>();
        private List<SchRun> _futureRunList = new List<SchRun>();
        /// <summary>
        /// When true, every date filter and service request moves forward one day, the vehicle ping
        /// and GPS marker are skipped, and ETA filling is told the trips are not for today.
        /// </summary>
        public bool GetTripsForTomorrow { get; set; }
        /// <summary>
        /// Location names used to filter incoming trips; a trip is kept when its pickup or dropoff
        /// location name is in the list. A null or empty list keeps every trip.
        /// </summary>
        public List<string> RestrictToLocations { get; set; }
        /// <summary>
        /// Every trip returned for the customer and date after the location filter. It stays null
        /// until the first successful load, which is why the service bus handlers return early on
        /// null.
        /// </summary>
        private ObservableCollection<SchTrip> _allTrips;
        /// <summary>
        /// True while a run requested by GetTripRun is loading. eventControl_OnTripSelected ignores
        /// clicks while it is set, and the ping completion handler clears it.
        /// </summary>
        private bool _gettingRuns = false;
        public event Done OnDone;
        public event TripsLoaded OnTripsLoaded;
        /// <summary>
        /// Event that ShowTripOnMap routes toward. Labels and a route are drawn for it only when it
        /// is set and the trip has both pickup and dropoff coordinates.
        /// </summary>
        public SchEvent NextNonPerformedEvent { get; set; }
        /// <summary>
        /// The run the current async chain is working on. The run-load, ping and travel-time
        /// handlers all read and overwrite this one field, so a chain expects it to still hold its
        /// own run.
        /// </summary>
        SchRun _myRun;
        /// <summary>
        /// Queue of run ids still to be fetched after a trip load; GetNextRun removes one from the
        /// front per call and finishes when the list is empty.
        /// </summary>
        List<int> _distinctRunIds;
        private event RouteDrawn OnRouteDrawn;
        /// <summary>
        /// TripGUID of the selected card, or Guid.Empty when none is selected; it decides which
        /// card is highlighted and which run SetSelectedRun picks.
        /// </summary>
        private Guid SelectedTripGUID { get; set; }
        /// <summary>
        /// When set, PopulateScrollView shows only the trip with this TripGUID;
        /// SetExclusiveTripView sets it.
        /// </summary>
        private Guid? ExclusiveTripGUID { get; set; }
        System.Windows.Media.Color _curRouteColor;
        /// <summary>
        /// Points for the leg that DrawNextRoute draws: the GPS position first, then the next stop.
        /// It holds at most two entries after ShowTripOnMap, and the route callback removes the
        /// front entry each time.
        /// </summary>
        List<Location> _locList;
        /// <summary>
        /// Remaining travel time to the next stop shown in the countdown. It is null when no
        /// countdown runs, which also keeps the timer tick from doing anything.
        /// </summary>
        TimeSpan? _lastReportedTravelTime = null;
        /// <summary>
        /// When the last route was drawn; once a tick finds more than a minute has passed, a ping
        /// refresh starts.
        /// </summary>
        DateTime _lastPingUpdate;
        /// <summary>
        /// Trip whose ETAs the refresh path updates and redraws; it is assigned only in
        /// SetExclusiveTripView.
        /// </summary>
        SchTrip _selectedTrip;
        public List<SchTrip> CustomerTripsForToday
        {
            get 
            {
                // Compares dates as short date strings against today plus one day when
                // GetTripsForTomorrow is set, and drops canceled trips. It needs _allTrips to be
                // loaded.
                return _allTrips.Where(x => x.ServiceDate.ToShortDateString() == (DateTime.Today.AddDays(GetTripsForTomorrow ? 1 : 0)).ToShortDateString() && !x.IsCanceled).ToList();
            }
        }
        public SchRun SelectedRun
        {
            get 
            {
                // Returns null both for the -1 "no run" index and for an index beyond the current
                // list, which can happen after _runList is replaced.
                if (_selectedRun != -1 && _selectedRun < _runList.Count)
                    return _runList[_selectedRun]; 
                else
                    return null;
            }
        }

        public LocalServiceBusTool LocalServiceBusTool
        {
            get { return _localServiceBusTool; }
            set { _localServiceBusTool = value; }
        }

        public RideStatControl2()
        {
            InitializeComponent();

            // Builds a local wrapper around the application-wide service bus tool, so the
            // notifications below reach only this control's handlers.
            _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
            _localServiceBusTool.OnTripAddNew += new LocalServiceBusTool.TripForce(_localServiceBusTool_OnTripAddNew);
            _localServiceBusTool.OnTripChange += new LocalServiceBusTool.TripChange(_localServiceBusTool_OnTripChange);
            _localServiceBusTool.OnTripLock += new LocalServiceBusTool.TripLock(_localServiceBusTool_OnTripLock);
            _localServiceBusTool.OnTripUnlock += new LocalServiceBusTool.TripUnlock(_localServiceBusTool_OnTripUnlock);
        }

        private void _localServiceBusTool_OnTripUnlock(object sender)
        {
            if (_allTrips == null)
                return;

            // The lookup and the field updates run on a thread-pool task, so the lock flags change
            // off the UI thread.
            Task.Run(() =>
            {
                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                // Matches the notification to a loaded trip by TripGUID; a trip that is not loaded
                // is ignored.
                SchTrip foundTrip = _allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault();
                if (foundTrip != null)
                {
                    foundTrip.LockedForEdit = false;
                    foundTrip.LockedBy = string.Empty;
                }
            });
        }

        private void _localServiceBusTool_OnTripLock(object sender)
        {
            if (_allTrips == null)
                return;

            Task.Run(() =>
            {
                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                SchTrip foundTrip = _allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault();
                if (foundTrip != null)
                {
                    // Marks the trip locked and records who sent the lock message; the unlock
                    // handler clears both fields.
                    foundTrip.LockedForEdit = true;
                    foundTrip.LockedBy = msgInfo.MsgOriginator;
                }
            });
        }

        private void _localServiceBusTool_OnTripChange(object sender)
        {
            if (_allTrips == null)
                return;

            Task.Run(() =>
            {
                TripMsgInfo msgInfo = (TripMsgInfo)sender;

                // Get the associated trip
                SchTrip foundTrip = _allTrips.Where(x => x.TripGUID == msgInfo.TripGUID).FirstOrDefault();
                if (foundTrip != null)
                {
                    // Hands the matching trip to the service bus tool so it can refresh it; trips
                    // not in _allTrips are left alone.
                    _localServiceBusTool.UpdateTrip(foundTrip);
                }
            });
        }

        private void _localServiceBusTool_OnTripAddNew(object sender)
        {
            if (_allTrips == null)
                return;
       }

       /// <summary>
       /// Presents all the trips in TripList for the customer.  RunList will show on the map.
       /// </summary>
       /// <param name="customer"></param>
        public void LoadTodaysTrips(Customer customer)
        {
            // Loading without a customer leaves the control unchanged.
            if (customer == null) return;

            textBlockTripInfo.Text = "Click specific trip below for more information.";

            // Resets selection and both run lists, so runs and selection from the previous
            // customer are not reused while the new trips load.
            _gettingRuns = false;
            _runList = new List<SchRun>();
            _futureRunList = new List<SchRun>();
            this.SelectedTripGUID = Guid.Empty;

            textBlockHeader.Text = customer.FirstName + " " + customer.LastName;
            textBlockRunName.Text = string.Empty;
            // The main and trip grids stay hidden behind the wait indicator until GetNextRun has
            // loaded every run and shows them again.
            gridMain.Visibility = System.Windows.Visibility.Hidden;
            gridScrollTrips.Visibility = System.Windows.Visibility.Hidden;
            gridWait.Visibility = System.Windows.Visibility.Visible;
            gridWait.Opacity = 1.0;
            textBlockLoading.Text = "Loading trips...";
            indicatorWait.Start();

            DataContext = customer;

            // Clears the old cards at once, so the previous customer's trips are not shown while
            // the request is pending.
            gridTodaysTrips.Children.Clear();

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            // Each load creates a new proxy and attaches the completion handler to it, so the
            // handler fires once for this request.
            proxy.GetSchTripsForCustomerCompleted += new EventHandler<GetSchTripsForCustomerCompletedEventArgs>(proxy_GetSchTripsForCustomerCompleted);
            
            // The start and end dates are the same short date string, so the request covers one
            // day: today, or tomorrow when GetTripsForTomorrow is set.
            proxy.GetSchTripsForCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Today.AddDays(GetTripsForTomorrow ? 1 : 0).ToShortDateString(),
                DateTime.Today.AddDays(GetTripsForTomorrow ? 1 : 0).ToShortDateString(), customer.CustomerId, true);
        }
      
        void proxy_GetSchTripsForCustomerCompleted(object sender, GetSchTripsForCustomerCompletedEventArgs e)
        {
            // On error or cancellation the wait overlay is removed and _allTrips keeps its
            // previous value; the main grids are left hidden.
            if (e.Error != null || e.Cancelled)
            {
                indicatorWait.Stop();
                gridWait.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            Dictionary<int, Customer> customerDictionary = new Dictionary<int, Customer>();
            ((App)Application.Current).BuildCustomerDictionary(e.Result.CustomerList.ToList(), out customerDictionary);
            _allTrips = new ObservableCollection<SchTrip>();

            foreach (NSchTrip myTrip in e.Result.NSchTripList.ToList().Where(x =>
            {
                // Example: with RestrictToLocations = ["Clinic"], a trip picking up at "Home" and
                // dropping off at "Clinic" is kept, and a "Home" to "Office" trip is dropped.
                return (this.RestrictToLocations == null || this.RestrictToLocations.Count() == 0 || this.RestrictToLocations.Contains(x.PickupEvent.EventLocation.LocationName) || this.RestrictToLocations.Contains(x.DropoffEvent.EventLocation.LocationName));
            }))
            {
                // Takes the customer id from the pickup event when it has one, otherwise from the
                // dropoff event. The id then has to be a key in customerDictionary for the lookup
                // below.
                int customerId = myTrip.PickupEvent != null && myTrip.PickupEvent.CustomerId.HasValue ? myTrip.PickupEvent.CustomerId.Value : myTrip.DropoffEvent.CustomerId.Value;

                SchTrip trip = new SchTrip(myTrip, customerDictionary[customerId]);
                _allTrips.Add(trip);
            }

            _distinctRunIds = new List<int>();
            // Only trips with a run name count as scheduled; their pickup run ids, without
            // duplicates, become the queue of runs GetNextRun fetches.
            _distinctRunIds = (from x in _allTrips where !string.IsNullOrEmpty(x.RunName) select x.PickupEvent.RunId).Distinct().ToList();

            _runList = new List<SchRun>();
            
            // Starts the serial chain: each run is fetched, processed and then GetNextRun is
            // called again, until the queue is empty.
            GetNextRun();
        }

        private void GetNextRun()
        {
            // An empty queue means every run has been loaded, or that no trip has a run name. In
            // either case the trips are finalised and shown.
            if (_distinctRunIds.Count() == 0)
            {
                // Fill in the runs
                gridMain.Visibility = System.Windows.Visibility.Visible;
                gridScrollTrips.Visibility = System.Windows.Visibility.Visible;
                gridWait.Visibility = System.Windows.Visibility.Collapsed;

                foreach (SchTrip myTrip in _allTrips)
                {
                    if (!String.IsNullOrEmpty(myTrip.RunName))
                    {
                        // Finds the loaded run for a scheduled trip by its pickup RunId. A trip
                        // whose run is missing keeps the times it came with.
                        SchRun schRun = _runList.Where(x => x.RunId == myTrip.PickupEvent.RunId).FirstOrDefault();
                        if (schRun != null)
                        {
                            // Single expects exactly one event in the run per service id, for both
                            // pickup and dropoff; zero or several matches throw.
                            IRunEvent evPu = schRun.Events.Where(x => x.ServiceId == myTrip.PickupEvent.ServiceId).Single();
                            IRunEvent evDo = schRun.Events.Where(x => x.ServiceId == myTrip.DropoffEvent.ServiceId).Single();
                            // Copies the arrival, perform and ETA times computed for the run onto
                            // the trip's own event objects, so the cards show the run's timing.
                            myTrip.PickupEvent.ArriveDateTime = evPu.ArriveDateTime;
                            myTrip.PickupEvent.PerformDateTime = evPu.PerformDateTime;
                            myTrip.PickupEvent.ETA = evPu.ETA;
                            myTrip.DropoffEvent.ArriveDateTime = evDo.ArriveDateTime;
                            myTrip.DropoffEvent.PerformDateTime = evDo.PerformDateTime;
                            myTrip.DropoffEvent.ETA = evDo.ETA;
                        }
                    }
                }

                // Shows the list, and with it a trip selection, only after all runs are loaded, so
                // selecting a trip finds its run in _runList instead of fetching it again.
                SetPromptUI();

                // Tells listeners the trips and their runs are ready.
                if (OnTripsLoaded != null)
                    OnTripsLoaded(this);
                return;
            }

            // Takes the next run id from the front of the queue. The request is only sent here,
            // and its completion calls GetNextRun again.
            int runId = _distinctRunIds[0];
            _distinctRunIds.RemoveAt(0);

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetRunCompleted += new EventHandler<GetRunCompletedEventArgs>(proxyGetTripRun1_GetRunCompleted);
            proxy.GetRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, runId);
        }

        void proxyGetTripRun1_GetRunCompleted(object sender, GetRunCompletedEventArgs e)
        {
            // Stores the new run in _myRun as well as _runList, because the ping and travel-time
            // handlers that follow read the run from _myRun.
            _myRun = new SchRun(e.Result, false);
            _runList.Add(_myRun);

            // For tomorrow's trips, no ping or travel-time step runs and the chain moves straight
            // on to the next run.
            if (!GetTripsForTomorrow)
            {
                ReportingServiceClient proxyGetLastPing = ((App)Application.Current).GetReportServiceClient();
                proxyGetLastPing.GetLastPingForVehicleCompleted += new EventHandler<GetLastPingForVehicleCompletedEventArgs>(getLastVehiclePingAfterGetRunProxy1_GetLastPingForVehicleCompleted);
                proxyGetLastPing.GetLastPingForVehicleAsync(((App)Application.Current).User.SVClientId, _myRun.VehicleId);
            }
            else
            {
                GetNextRun();
            }
        }

        void getLastVehiclePingAfterGetRunProxy1_GetLastPingForVehicleCompleted(object sender, GetLastPingForVehicleCompletedEventArgs e)
        {
            // A null ping result leaves the run's LastPing as it was, and the chain still
            // continues to travel times.
            if (e.Result != null)
            {
                _myRun.LastPing = new NGPSPing
                {
                    Altitude = e.Result.Altitude,
                    DateTime = e.Result.DateTime,
                    Direction = e.Result.Direction,
                    GPSPingId = e.Result.GPSPingId,
                    Latitude = e.Result.Latitude,
                    Longitude = e.Result.Longitude,
                    MDCID = e.Result.MDCID,
                    Speed = e.Result.Speed,
                    VehicleId = e.Result.VehicleId
                };
            }

            GeneralUtils.UpdateCanceledDropoffs(_myRun);

            // Asks Bing Maps for travel times between the run's events; the callback fills in the
            // run's ETAs and continues the chain.
            BingMapsRESTTool myBingMapsRestTool = new BingMapsRESTTool();
            myBingMapsRestTool.OnTravelTimesForRunCalculated += new BingMapsRESTTool.TravelTimesForRunCalculated(bingMapTool_OnTravelTimesForRunCalculated);
            myBingMapsRestTool.GetTravelTimesForRun(_myRun);
        }

        private void bingMapTool_OnTravelTimesForRunCalculated(object sender)
        {
            BingMapsRESTTool bmTool = (BingMapsRESTTool)sender;
            // Detaches the handler, so this tool instance cannot call it a second time.
            bmTool.OnTravelTimesForRunCalculated -= bingMapTool_OnTravelTimesForRunCalculated;

            // Recomputes the run's timing and violations in Force mode from the Bing travel times;
            // the third argument is true only for today's trips.
            SchAlgoLibHelper.PublicFillInRunInfoNew(_myRun, NViolationSet.SetType.Force, !GetTripsForTomorrow, bmTool.TravelTimeForRun);
            SchRun.UpdateViolationBrushes(_myRun);

            // Moves on to the next queued run. When the queue is empty, GetNextRun copies the
            // times onto the trips and shows the list.
            GetNextRun();
        }

        /// <summary>
        /// Resets the UI to the prompt state and fills the trip list
        /// </summary>
        private void SetPromptUI()
        {
            textBlockRunName.Text = String.Empty;
            // Shows the prompt panel and hides the run panel until a trip selection chooses a run
            // to show.
            gridPrompt.Visibility = System.Windows.Visibility.Visible;
            gridRun.Visibility = System.Windows.Visibility.Hidden;

            // Check for willcalls
            SchTrip myTrip = _allTrips.Where(x => x.WillCallStat == SchTrip.WillCallStatus.IsWillCall).FirstOrDefault();
            if (myTrip != null)
            {
                this.SelectedTripGUID = myTrip.TripGUID;
                ShowTripOnMap(myTrip, null);
                gridAllTripsPrompt.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.SelectedTripGUID = Guid.Empty;
                gridAllTripsPrompt.Visibility = System.Windows.Visibility.Visible;
                textBlockTripInfo.Text = "Click specific trip below for more information.";
            }
          
            // Rebuilds the cards; the selection made above decides which card is highlighted and
            // which trip PopulateScrollView selects.
            PopulateScrollView();
        }

        private void PopulateScrollView()
        {
            if (_allTrips == null) return;

            int col = 0;

            // Keeps trips for the shown day that are not canceled and, when an exclusive trip is
            // set, only that trip.
            List<SchTrip> tlFiltered = _allTrips.ToList().Where(x => x.ServiceDate.ToShortDateString() == 
                (GetTripsForTomorrow ? DateTime.Today.AddDays(1).Date : DateTime.Today.Date).ToShortDateString() && !x.IsCanceled && (!ExclusiveTripGUID.HasValue || x.TripGUID == ExclusiveTripGUID.Value)).ToList();

            gridTodaysTrips.Children.Clear();

            // Set on each pass, so after the loop it holds the last trip in list order whose
            // pickup or dropoff has no arrival time yet.
            SchTrip foundTripNotArrived = null;

            SchTrip schTripFirst = null;

            foreach (SchTrip x in tlFiltered)
            {
                gridTodaysTrips.ColumnDefinitions.Add(new ColumnDefinition());

                // Each card gets the next grid column and a fixed 500 width, so the trips line up
                // left to right in list order.
                EventControl eventControl = new EventControl(x);

                if (schTripFirst == null)
                    schTripFirst = x;

                if (!x.PickupEvent.ArriveDateTime.HasValue || !x.DropoffEvent.ArriveDateTime.HasValue)
                    foundTripNotArrived = x;

                eventControl.Width = 500;
                eventControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Only the card of the selected trip starts out highlighted;
                // eventControl_OnTripSelected resets the highlights again below.
                if (SelectedTripGUID.Equals(x.TripGUID))
                {
                    eventControl.Selected = true;
                }
                eventControl.SetValue(Grid.ColumnProperty, col);
                col++;

                eventControl.OnTripSelected += new EventControl.TripSelected(eventControl_OnTripSelected);

                gridTodaysTrips.Children.Add(eventControl);
            }

            // Selecting a trip can start a run load whose completion calls this method again. A
            // trip that is already selected and shown stays selected.
            SchTrip currentTrip = tlFiltered.FirstOrDefault(x => x.TripGUID == SelectedTripGUID);
            // Selection order: the selected trip if still listed, else the last unfinished trip,
            // else the first one. Example: A fully arrived, B pickup pending, C dropoff pending,
            // none selected; C is chosen.
            if (currentTrip != null)
                eventControl_OnTripSelected(currentTrip);
            else if (foundTripNotArrived != null)
                eventControl_OnTripSelected(foundTripNotArrived);
            else if (schTripFirst != null)
                eventControl_OnTripSelected(schTripFirst);
        }

        private void eventControl_OnTripSelected(object sender)
        {
            // While a run fetch is in flight, selections are dropped, so clicks and repopulated
            // lists cannot start a second fetch.
            if (_gettingRuns) return;

            SchTrip schTrip = (SchTrip)sender;
            this.SelectedTripGUID = schTrip.TripGUID;

            // Looks for a loaded run with the trip's pickup RunId; null means that run id has not
            // been loaded.
            SchRun schRun = _runList.Where(x => x.RunId == schTrip.PickupEvent.RunId).FirstOrDefault();

            // Highlights only the card whose DataContext is this trip object and clears the rest;
            // every child of the grid is expected to be an EventControl.
            foreach (EventControl x in gridTodaysTrips.Children)
            {
                if ((SchTrip)x.DataContext != schTrip)
                    x.Selected = false;
                else
                    x.Selected = true;
            }

            // Will-call trips have no run to show, so the prompt stays up and the run header is
            // cleared.
            if (schTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall)
            {
                gridRun.Visibility = System.Windows.Visibility.Hidden;
                gridPrompt.Visibility = System.Windows.Visibility.Visible;
                gridAllTripsPrompt.Visibility = System.Windows.Visibility.Hidden;
                textBlockRunName.Text = string.Empty;
            }
            else
            {
                // A run is fetched only if no loaded run has the trip's run id or an event for the
                // selected trip. Otherwise the one already in memory is shown.
                if (schRun == null && !SelectedTripRunPresent())
                    GetTripRun(schTrip);
                else
                    DisplaySelectedRun();
            }
        }

        private void GetTripRun(SchTrip myTrip)
        {
            // A trip with no run name is not scheduled, so only the prompt is shown and no fetch
            // starts.
            if (String.IsNullOrEmpty(myTrip.RunName))
            {
                gridPrompt.Visibility = System.Windows.Visibility.Visible;
                textBlockRunName.Text = string.Empty;
                gridRun.Visibility = System.Windows.Visibility.Hidden;
                gridAllTripsPrompt.Visibility = System.Windows.Visibility.Hidden;
                return;
            }

            // Blocks further selections until the ping for this run has arrived.
            _gettingRuns = true;

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetRunCompleted += new EventHandler<GetRunCompletedEventArgs>(proxyGetTripRun_GetRunCompleted);
            // Requests the run for the trip's pickup RunId; the chain continues in
            // proxyGetTripRun_GetRunCompleted.
            proxy.GetRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, myTrip.PickupEvent.RunId);
            gridWait.Visibility = System.Windows.Visibility.Visible;
            textBlockLoading.Text = "Loading run...";
            indicatorWait.Start();

            this.Cursor = Cursors.Wait;
        }
        void proxyGetTripRun_GetRunCompleted(object sender, GetRunCompletedEventArgs e)
        {
            // Removes events from the service result according to funding source restrictions
            // before the run is wrapped, so those events are left out of the run, its markers and
            // its times.
            UtilTool.RemoveEventsFromRunBasedOnFundingSourceRestrictions(e.Result);

            // _myRun now holds the new run but it is not yet added to _runList; that happens only
            // after travel times are calculated.
            _myRun = new SchRun(e.Result, false);

            // Now get the last ping for this vehicle
            ReportingServiceClient proxyGetLastPing = ((App)Application.Current).GetReportServiceClient();
            proxyGetLastPing.GetLastPingForVehicleCompleted += new EventHandler<GetLastPingForVehicleCompletedEventArgs>(getLastVehiclePingAfterGetRunProxy_GetLastPingForVehicleCompleted);
            proxyGetLastPing.GetLastPingForVehicleAsync(((App)Application.Current).User.SVClientId, _myRun.VehicleId);
        }

        void getLastVehiclePingAfterGetRunProxy_GetLastPingForVehicleCompleted(object sender, GetLastPingForVehicleCompletedEventArgs e)
        {
            // Hides the wait overlay and allows selections again as soon as the ping answers,
            // before travel times have been calculated.
            indicatorWait.Stop();
            gridWait.Visibility = System.Windows.Visibility.Hidden;
            _gettingRuns = false;

            if (e.Result != null)
            {
                _myRun.LastPing = new NGPSPing
                {
                    Altitude = e.Result.Altitude,
                    DateTime = e.Result.DateTime,
                    Direction = e.Result.Direction,
                    GPSPingId = e.Result.GPSPingId,
                    Latitude = e.Result.Latitude,
                    Longitude = e.Result.Longitude,
                    MDCID = e.Result.MDCID,
                    Speed = e.Result.Speed,
                    VehicleId = e.Result.VehicleId
                };
            }

            // Updates the run's dropoffs for canceled trips before the travel times are requested.
            GeneralUtils.UpdateCanceledDropoffs(_myRun);

            BingMapsRESTTool myBingMapsRestTool = new BingMapsRESTTool();
            myBingMapsRestTool.OnTravelTimesForRunCalculated += new BingMapsRESTTool.TravelTimesForRunCalculated(tripRunBingMapTool_OnTravelTimesForRunCalculated);
            myBingMapsRestTool.GetTravelTimesForRun(_myRun);
        }

        private void tripRunBingMapTool_OnTravelTimesForRunCalculated(object sender)
        {
            BingMapsRESTTool bmTool = (BingMapsRESTTool)sender;
            bmTool.OnTravelTimesForRunCalculated -= tripRunBingMapTool_OnTravelTimesForRunCalculated;

            // Fills in ETAs and violations for the fetched run before it joins _runList, so
            // readers of the list get a run with computed times.
            SchAlgoLibHelper.PublicFillInRunInfoNew(_myRun, NViolationSet.SetType.Force, !GetTripsForTomorrow, bmTool.TravelTimeForRun);
            SchRun.UpdateViolationBrushes(_myRun);

            _runList.Add(_myRun);

            // Every loaded trip on this run, matched by pickup RunId, gets driver names and the
            // run's own event objects.
            List<SchTrip> tripsForRun = _allTrips.Where(x => x.PickupEvent.RunId.Equals(_myRun.RunId)).ToList();

            foreach (SchTrip myTrip in tripsForRun)
            {
                // Finds the run's pickup and dropoff events for this trip by TripGUID and event
                // type; a missing one leaves the trip's current event in place.
                SchEvent schEventPickup = (SchEvent)_myRun.Events.Where(x => x.TripGUID == myTrip.TripGUID && x.EventType == RunEventEnum.RunEventType.Pickup).FirstOrDefault();
                SchEvent schEventDropoff = (SchEvent)_myRun.Events.Where(x => x.TripGUID == myTrip.TripGUID && x.EventType == RunEventEnum.RunEventType.Dropoff).FirstOrDefault();
                myTrip.DriverFirstName = _myRun.DriverFirstName;
                myTrip.DriverLastName = _myRun.DriverLastName;
                // Driver summary reads last name, comma, first name, e.g. "Smith, Ann".
                myTrip.DriverNameSummary = _myRun.DriverLastName + ", " + _myRun.DriverFirstName;

                // Swaps in the run's event object itself, so later ETA updates to the run also
                // show on the trip.
                if (schEventPickup != null)
                    myTrip.PickupEvent = schEventPickup;

                if (schEventDropoff != null)
                    myTrip.DropoffEvent  = schEventDropoff;
            }

            // Rebuilds the cards. Their re-selection of the current trip now finds the run in
            // _runList and only displays it.
            PopulateScrollView();

            // Sets the selected run index and shows the run header for the current selection.
            DisplaySelectedRun();
        }

        private bool SelectedTripRunPresent()
        {
            for (int x = 0; x < _runList.Count(); x++)
            {
                // Returns true when any loaded run has an event for the selected TripGUID, even if
                // the trip's pickup RunId differs from that run's id.
                if (_runList[x].Events.Select(y => y.TripGUID).Distinct().ToList().Contains(this.SelectedTripGUID))
                    return true;
            }

            return false;
        }

        private void SetSelectedRun()
        {
            // Starts at -1 so that "no run holds the selected trip" is the result when the loop
            // finds nothing.
            _selectedRun = -1;

            for (int x = 0; x < _runList.Count(); x++)
            {
                // Picks the first run in _runList order that contains an event for the selected
                // trip.
                if (_runList[x].Events.Select(y => y.TripGUID).Distinct().ToList().Contains(this.SelectedTripGUID))
                {
                    _selectedRun = x;
                    break;
                }
            }
        }

        private void DisplaySelectedRun()
        {
            SetSelectedRun();

            // Shows the run header only when a run was found and it has events; otherwise the trip
            // is reported as not scheduled.
            if (_selectedRun != -1 && _runList != null && _runList.Count() > _selectedRun && _runList[_selectedRun].Events != null)
            {
                gridRun.Visibility = System.Windows.Visibility.Visible;
                gridPrompt.Visibility = System.Windows.Visibility.Hidden;
                // Header text is the run name and the driver summary joined by " - ".
                textBlockRunName.Text = _runList[_selectedRun].RunName + " - " + _runList[_selectedRun].DriverNameSummary;
            }
            else
            {
                gridRun.Visibility = System.Windows.Visibility.Hidden;
                gridPrompt.Visibility = System.Windows.Visibility.Visible;
                gridAllTripsPrompt.Visibility = System.Windows.Visibility.Visible;
                textBlockRunName.Text = "The selected trip is not currently scheduled";
                // Passing null only clears the GPS and other-trip map layers; no ping is recorded.
                CurGPSUpdated(null);
            }
        }

        private void getLastVehiclePingProxy_GetLastPingForVehicleCompleted(object sender, GetLastPingForVehicleCompletedEventArgs e)
        {
            // Passes the ping result to CurGPSUpdated, which clears the GPS and other-trip layers
            // and stores the ping on the selected run.
            CurGPSUpdated(e.Result);
        }

        private void OtherTripsSelected(List<IRunEvent> eventList)
        {
            // Rebuilds the layer for the given events from scratch; each event becomes one 18x18
            // button placed at its location.
            mapMain.MapLayerRideStatOtherTrips.Children.Clear();

            // Each item in the list is cast to SchEvent.
            foreach (SchEvent schEvent in eventList)
            {
                Button btn = new Button();
                btn.DataContext = schEvent;
                btn.Height = btn.Width = 18;


                // Garage button?
                Style garageStyle = null;
                PositionOrigin positionOrigin = PositionOrigin.Center;
                StringBuilder sb = new StringBuilder();

                // Events with an empty TripGUID are treated as garage events. An event name
                // containing "IN" (in any case) is drawn as garage in, anchored at bottom center;
                // any other name is drawn as garage out, anchored at top center.
                if (schEvent.TripGUID.ToString() == Guid.Empty.ToString())   // Garage in or out
                {
                    if (schEvent.EventName.ToUpper().IndexOf("IN") >= 0)
                    {
                        positionOrigin = PositionOrigin.BottomCenter;

                        if (schEvent.PerformDateTime.HasValue)
                            garageStyle = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                        else
                            garageStyle = (Style)((App)Application.Current).Resources["GarageButtonIn"];
                    }
                    else
                    {
                        positionOrigin = PositionOrigin.TopCenter;

                        if (schEvent.PerformDateTime.HasValue)
                            garageStyle = (Style)((App)Application.Current).Resources["GarageButtonOutP"];
                        else
                            garageStyle = (Style)((App)Application.Current).Resources["GarageButtonOut"];
                    }
                }

                // Trip events get green (pickup) or red (dropoff) small styles with a "P" suffix
                // once performed. Example: a performed pickup of another trip uses
                // "RoundButtonGreenSmallP".
                if (garageStyle == null)
                {
                    string buttonName = String.Empty;

                    if (schEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup)
                    {
                        buttonName = "RoundButtonGreenSmall";
                        buttonName += schEvent.PerformDateTime.HasValue ? "P" : String.Empty;
                        // The selected trip's pickup instead uses the larger PickupButton style,
                        // anchored top right.
                        garageStyle = schEvent.TripGUID == this.SelectedTripGUID ? (Style)((App)Application.Current).Resources["PickupButton"]  : (Style)((App)Application.Current).Resources[buttonName];
                        positionOrigin = schEvent.TripGUID == this.SelectedTripGUID ? PositionOrigin.TopRight : PositionOrigin.TopCenter;
                    }
                    else
                    {
                        buttonName = "RoundButtonRedSmall";
                        buttonName += schEvent.PerformDateTime.HasValue ? "P" : String.Empty;
                        // The selected trip's dropoff uses DropoffButton, anchored bottom left;
                        // other dropoffs are anchored bottom center.
                        garageStyle = schEvent.TripGUID == this.SelectedTripGUID ? (Style)((App)Application.Current).Resources["DropoffButton"] : (Style)((App)Application.Current).Resources[buttonName];
                        positionOrigin = schEvent.TripGUID == this.SelectedTripGUID ? PositionOrigin.BottomLeft : PositionOrigin.BottomCenter;
                    }
                }

                // Stores the style and the button on the event, so other code can reach the
                // event's marker.
                schEvent.ButtonStyle = garageStyle;
                btn.Style = garageStyle;
                schEvent.MapButton = btn;

                // The tooltip includes the selected run's name, or an empty name when no run is
                // selected.
                Grid grid = ((App)Application.Current).CreateSchEventToolTip(schEvent, this.SelectedRun == null ? string.Empty : this.SelectedRun.RunName, sb.ToString());
                ToolTipService.SetToolTip(btn, grid);

                mapMain.MapLayerRideStatOtherTrips.AddChild(btn, new Microsoft.Maps.MapControl.WPF.Location(schEvent.EventLocation.Latitude, schEvent.EventLocation.Longitude), positionOrigin);
            }
        }

        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            // The map layers are cleared only when a listener is attached; without one the click
            // does nothing.
            if (OnDone != null)
            {
                mapMain.MapLayerRideStatOtherTripsHlt.Children.Clear();
                mapMain.MapLayerRideStatGPS.Children.Clear();
                mapMain.MapLayerRideStatOtherTrips.Children.Clear();
                mapMain.MapLayerRideStatCurTrip.Children.Clear();

                OnDone(this);
            }
        }

        private void CurGPSUpdated(object sender)
        {
            // kill previous blobs
            mapMain.MapLayerRideStatGPS.Children.Clear();
            mapMain.MapLayerRideStatOtherTrips.Children.Clear();

            GPSPing ping = (GPSPing)sender;

            // The ping is stored only when a run is selected; the fields are copied into a new
            // NGPSPing.
            if (ping != null && SelectedRun != null)
            {
                SelectedRun.LastPing = new NGPSPing
                {
                    Altitude = ping.Altitude,
                    DateTime = ping.DateTime,
                    Direction = ping.Direction,
                    GPSPingId = ping.GPSPingId,
                    Latitude = ping.Latitude,
                    Longitude = ping.Longitude,
                    MDCID = ping.MDCID,
                    Speed = ping.Speed,
                    VehicleId = ping.VehicleId
                };
            }
        }

        private void ShowVehicleLocation(SchRun selRun)
        {
            // Nothing is drawn without a ping, and a latitude of 0 is treated as no position.
            if (selRun == null || selRun.LastPing == null || selRun.LastPing.Latitude == 0) 
                return;

            IGPSPing ping = selRun.LastPing;
            Button btn = new Button();

            Grid pingToolTip = ((App)Application.Current).CreateGPSPingToolTip(selRun, true);
            ToolTipService.SetToolTip(btn, pingToolTip);

            // A stopped vehicle gets the plain blue style. Otherwise the style keyed by
            // "ButtonGPS_" plus the ping direction is tried, and if that resource is missing the
            // blue style is used instead; only a found directional style has its size capped at
            // 18.
            if (selRun.LastPing.Speed == 0 || (btn.Style = (Style)((App)Application.Current).Resources["ButtonGPS_" + ping.Direction]) == null)
                btn.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
            else
                btn.MaxHeight = btn.MaxWidth = 18;

            // A yellow location control is added first and the button second, at the same point,
            // so the button is placed over the yellow mark.
            MapLocControl1 myVehicle = new MapLocControl1();
            myVehicle.FillColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);

            mapMain.MapLayerRideStatGPS.AddChild(myVehicle, new Microsoft.Maps.MapControl.WPF.Location(ping.Latitude, ping.Longitude), PositionOrigin.Center);
            mapMain.MapLayerRideStatGPS.AddChild(btn, new Microsoft.Maps.MapControl.WPF.Location(ping.Latitude, ping.Longitude), PositionOrigin.Center);
        }

        private void btnSchGridEvent_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only one highlight is shown at a time: the hover layer is cleared before a new
            // marker is added.
            mapMain.MapLayerRideStatOtherTripsHlt.Children.Clear();

            SchEvent schEvent = (SchEvent)((Button)sender).DataContext;

            // Garage and other event types get no highlight; pickups get a 30-pixel green marker
            // and dropoffs a red one.
            if (schEvent.EventType == RunEventEnum.RunEventType.Pickup ||
                schEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff)
            {
                Button btn = new Button();
                btn.DataContext = schEvent;
                btn.Height = btn.Width = 30;
                btn.Style = schEvent.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup ? (Style)((App)Application.Current).Resources["RoundButtonGreen"] : (Style)((App)Application.Current).Resources["RoundButtonRed"];

                mapMain.MapLayerRideStatOtherTripsHlt.AddChild(btn, new Microsoft.Maps.MapControl.WPF.Location(schEvent.EventLocation.Latitude, schEvent.EventLocation.Longitude), PositionOrigin.Center);
            }
        }

        private void btnSchGridEvent_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the button removes the highlight.
            mapMain.MapLayerRideStatOtherTripsHlt.Children.Clear();
        }

        private void checkBoxDspWillCall_Checked(object sender, RoutedEventArgs e)
        {
            // Either state of the will-call checkbox rebuilds the trip cards.
            PopulateScrollView();
        }

        private void checkBoxDspWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            PopulateScrollView();
        }

        private void btnWillCall_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btnWillCall_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void btnShowAllTrips_Click(object sender, RoutedEventArgs e)
        {
            // Hides the prompt and clears the run header; the map layers are left unchanged.
            textBlockRunName.Text = String.Empty;
            gridPrompt.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ShowTripOnMap(SchTrip schTrip, SchRun schRun)
        {
            // Removes the previous vehicle marker and current-trip drawings before the new trip is
            // drawn.
            mapMain.MapLayerRideStatGPS.Children.Clear();
            mapMain.MapLayerRideStatCurTrip.Children.Clear();

            // Builds a new credentials provider from the application id of the app-level
            // MapCredentials resource and gives it to the map.
            ApplicationIdCredentialsProvider cred = new ApplicationIdCredentialsProvider(((ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);

            // Resets the route points; ShowTripOnMap refills them, and DrawNextRoute then uses
            // them.
            _locList = new List<Location>();

            List<Location> locs = new List<Location>();
            mapMain.CredentialsProvider = cred;

            // A missing event, missing location or latitude of 0 gives no location, and the
            // matching marker and ETA label are skipped.
            Microsoft.Maps.MapControl.WPF.Location puLoc = (schTrip.PickupEvent == null || schTrip.PickupEvent.EventLocation == null || schTrip.PickupEvent.EventLocation.Latitude == 0) ? 
                null : new Microsoft.Maps.MapControl.WPF.Location(schTrip.PickupEvent.EventLocation.Latitude, schTrip.PickupEvent.EventLocation.Longitude);

            Microsoft.Maps.MapControl.WPF.Location doLoc = (schTrip.DropoffEvent == null || schTrip.DropoffEvent.EventLocation == null || schTrip.DropoffEvent.EventLocation.Latitude == 0) ? 
                null : new Microsoft.Maps.MapControl.WPF.Location(schTrip.DropoffEvent.EventLocation.Latitude, schTrip.DropoffEvent.EventLocation.Longitude);

            Button pickupBtn = new Button();
            Button dropoffBtn = new Button();

            pickupBtn.Style = (Style)((App)Application.Current).Resources["PickupButton"];
            dropoffBtn.Style = (Style)((App)Application.Current).Resources["DropoffButton"];

            // Show the gps if the trip date is today
            if (!this.GetTripsForTomorrow && schRun != null && schRun.LastPing != null && schRun.LastPing.Latitude != 0)
            {
                Location locGPS = new Location(schRun.LastPing.Latitude, schRun.LastPing.Longitude);
                _locList.Add(locGPS);
                locs.Add(locGPS);
            }

            if (puLoc != null)
            {
                ToolTipService.SetToolTip(pickupBtn, schTrip.PickupEvent.EventLocation.AddressSummary);
                mapMain.MapLayerRideStatCurTrip.AddChild(pickupBtn, puLoc, PositionOrigin.Center);

                // Add the ETA
                if (schRun != null)
                {
                    // Looks up the run's own event by service id, so the label shows the run's
                    // computed ETA in the app's time format, or blank without an ETA.
                    SchEvent pickUpEvent = (SchEvent)schRun.Events.Where(x => x.ServiceId == schTrip.PickupEvent.ServiceId).FirstOrDefault();

                    if (pickUpEvent != null)
                    {
                        Border mapText = CreateMapText(System.Windows.Media.Colors.Red, pickUpEvent.ETA.HasValue ? pickUpEvent.ETA.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty, pickUpEvent.EventName);
                        mapMain.MapLayerRideStatCurTrip.AddChild(mapText, puLoc, PositionOrigin.TopLeft);
                    }
                }
            }

            if (doLoc != null)
            {
                ToolTipService.SetToolTip(dropoffBtn, schTrip.DropoffEvent.EventLocation.AddressSummary);
                mapMain.MapLayerRideStatCurTrip.AddChild(dropoffBtn, doLoc, PositionOrigin.Center);

                // Add the ETA
                if (schRun != null)
                {
                    SchEvent dropoffEvent = (SchEvent)schRun.Events.Where(x => x.ServiceId == schTrip.DropoffEvent.ServiceId).FirstOrDefault();
                    if (dropoffEvent != null)
                    {
                        Border mapText = CreateMapText(System.Windows.Media.Colors.Red, dropoffEvent.ETA.HasValue ? dropoffEvent.ETA.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty, dropoffEvent.EventName);
                        mapMain.MapLayerRideStatCurTrip.AddChild(mapText, doLoc, PositionOrigin.TopLeft);
                    }
                }
            }

            // The next-stop labels, map view, vehicle marker and route are drawn only when both
            // trip ends have coordinates and NextNonPerformedEvent is set.
            if (puLoc != null && doLoc != null && NextNonPerformedEvent != null)
            {
                List<SchEvent> iNonPerformedList = GetNonPerformedEventsBeforeThisEvent(NextNonPerformedEvent);
                int cnt = 1;
                // Numbers the pending stops before the next event in run order, in black, e.g.
                // "(1) " followed by the ETA.
                foreach (SchEvent x in iNonPerformedList)
                {
                    Location loc = new Location(x.EventLocation.Latitude, x.EventLocation.Longitude);
                    Border mapText = CreateMapText(System.Windows.Media.Colors.Black,"(" + cnt++.ToString() +") " + (x.ETA.HasValue ? x.ETA.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty), x.EventName);
                    mapMain.MapLayerRideStatCurTrip.AddChild(mapText, loc, PositionOrigin.BottomLeft);
                    locs.Add(loc);

                    // _locList gets a second point only when the GPS point is already in it, so it
                    // ends as [GPS, first pending stop] or [GPS, next event]. Without GPS it stays
                    // empty.
                    if (_locList.Count == 1)
                        _locList.Add(loc);
                }

                Location locLast = new Location(NextNonPerformedEvent.EventLocation.Latitude, NextNonPerformedEvent.EventLocation.Longitude);

                if (_locList.Count == 1)
                    _locList.Add(locLast);

                locs.Add(locLast);

                // Several points give a view that fits them all; a lone next event, with no GPS
                // and no pending stops, is shown at zoom level 17.
                if (locs.Count() > 1)
                {
                    this.mapMain.SetView(new Microsoft.Maps.MapControl.WPF.LocationRect(locs));
                }
                else if (locs.Count() == 1)
                {
                    this.mapMain.SetView(locs[0], 17);
                }

                if (!this.GetTripsForTomorrow)
                    ShowVehicleLocation(schRun);

                // Example: with GPS, pending stops E1 and E2, and a next event N, the view fits
                // GPS, E1, E2 and N, and the route is drawn from GPS to E1.
                DrawNextRoute();
            }
        }

        private Border CreateMapText(System.Windows.Media.Color bkCOlor, string txt, string toolTripText)
        {
            // Builds a map label: white 15-point text on the given colour at 0.75 opacity, with a
            // 2-unit margin, inside a Border.
            Border textBorder = new Border(); 

            TextBlock tblNum = new TextBlock();
            tblNum.Margin = new Thickness(2.0);
            textBorder.Child = tblNum;

            tblNum.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tblNum.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblNum.Text = txt;
            tblNum.FontSize = 15;
            tblNum.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            tblNum.Background = new System.Windows.Media.SolidColorBrush(bkCOlor);
            tblNum.Opacity = 0.75;

            return textBorder;
        }

        private void DrawNextRoute()
        {
            // Needs two points. The callback removes the first point and calls this again, so each
            // remaining pair gets a leg until one point is left.
            if (_locList.Count > 1)
            {
                Location locPU = _locList[0];
                Location locDO = _locList[1];

                BingMapsRESTTool bingMapsRESTTool = new BingMapsRESTTool();
                bingMapsRESTTool.OnRouteCalculated += new BingMapsRESTTool.RouteCalculated(bingMapRESTTool_OnRouteCalculated);

                bingMapsRESTTool.CalcRoutesUseBingREST(locPU, locDO);
            }
        }

        private void bingMapRESTTool_OnRouteCalculated(object sender)
        {
            // Drops the start of the leg just drawn, so the next call to DrawNextRoute starts from
            // its end.
            _locList.RemoveAt(0);

            BingMapsRESTTool bingMapsRESTTool = (BingMapsRESTTool)sender;
            bingMapsRESTTool.OnRouteCalculated -= bingMapRESTTool_OnRouteCalculated;

            System.Windows.Media.SolidColorBrush fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);

            Microsoft.Maps.MapControl.WPF.MapPolyline polyLine = new Microsoft.Maps.MapControl.WPF.MapPolyline();
            polyLine.Locations = new LocationCollection();
            polyLine.Stroke = fill;
            polyLine.Opacity = 0.5;
            polyLine.StrokeThickness = 8;

            // Each coordinate pair is added as latitude then longitude to a semi-transparent red
            // 8-pixel line.
            foreach (double[] coord in bingMapsRESTTool.Coordinates)
            {
                polyLine.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(Convert.ToDouble(coord[0]), Convert.ToDouble(coord[1])));
            }

            mapMain.MapLayerRideStatCurTrip.Children.Add(polyLine);

            _lastPingUpdate = DateTime.Now;
            // Restarts the countdown from the route's duration. Example: 125 seconds shows as
            // "00:02:05".
            _lastReportedTravelTime = TimeSpan.FromSeconds(bingMapsRESTTool.TravelDurationSeconds);
            textBlockTravelTimeToNext.Text = "TRAVEL TIME TO NEXT STOP:" + _lastReportedTravelTime.ToString();

            DrawNextRoute();
        }

        public void StartClock()
        {
            _myTimer = new DispatcherTimer();
            // Ticks every second on the dispatcher. Each call creates and starts a new timer and
            // keeps only the newest in _myTimer.
            _myTimer.Interval = new TimeSpan(0, 0, 1); // One second
            _myTimer.Tick += new EventHandler(_myTimer_Tick);
            _myTimer.Start();
        }

        void _myTimer_Tick(object sender, EventArgs e)
        { 
            if (_lastReportedTravelTime != null)
            {
                // After a minute without a new route, the countdown stops (travel time set to
                // null) until the refresh draws a new route, and a fresh ping is requested for
                // _myRun's vehicle.
                if (DateTime.Now - _lastPingUpdate > TimeSpan.FromMinutes(1))
                {
                    _lastReportedTravelTime = null;

                    ReportingServiceClient proxyGetLastPing = ((App)Application.Current).GetReportServiceClient();
                    proxyGetLastPing.GetLastPingForVehicleCompleted += new EventHandler<GetLastPingForVehicleCompletedEventArgs>(getLastVehiclePingRefresh_GetLastPingForVehicleCompleted);
                    proxyGetLastPing.GetLastPingForVehicleAsync(((App)Application.Current).User.SVClientId, _myRun.VehicleId);

                    textBlockTravelTimeToNext.Text = "Refreshing...";
                }
                else
                {
                    // Counts down one second per tick and clamps at zero. Example: 1 second gives
                    // 0, and later ticks stay at 0 until the minute passes.
                    _lastReportedTravelTime -= TimeSpan.FromSeconds(1);

                    if (_lastReportedTravelTime.Value.TotalSeconds < 0)
                        _lastReportedTravelTime = new TimeSpan(0);

                    // The label update is queued on the dispatcher with the current remaining
                    // time.
                    this.Dispatcher.BeginInvoke(new Action(() => textBlockTravelTimeToNext.Text = "TRAVEL TIME TO NEXT STOP:" + _lastReportedTravelTime.ToString()));
                }
            }
        }

        void getLastVehiclePingRefresh_GetLastPingForVehicleCompleted(object sender, GetLastPingForVehicleCompletedEventArgs e)
        {
            // A null result keeps the previous ping; travel times are still recalculated.
            if (e.Result != null)
            {
                _myRun.LastPing = new NGPSPing
                {
                    Altitude = e.Result.Altitude,
                    DateTime = e.Result.DateTime,
                    Direction = e.Result.Direction,
                    GPSPingId = e.Result.GPSPingId,
                    Latitude = e.Result.Latitude,
                    Longitude = e.Result.Longitude,
                    MDCID = e.Result.MDCID,
                    Speed = e.Result.Speed,
                    VehicleId = e.Result.VehicleId
                };
            }

            GeneralUtils.UpdateCanceledDropoffs(_myRun);

            BingMapsRESTTool myBingMapsRestTool = new BingMapsRESTTool();
            myBingMapsRestTool.OnTravelTimesForRunCalculated += new BingMapsRESTTool.TravelTimesForRunCalculated(bingMapToolRefresh_OnTravelTimesForRunCalculated);
            myBingMapsRestTool.GetTravelTimesForRun(_myRun);
        }

        private void bingMapToolRefresh_OnTravelTimesForRunCalculated(object sender)
        {
            BingMapsRESTTool bmTool = (BingMapsRESTTool)sender;
            bmTool.OnTravelTimesForRunCalculated -= bingMapTool_OnTravelTimesForRunCalculated;

            // Recomputes the run's ETAs from the new travel times, the same way as during the
            // first load.
            SchAlgoLibHelper.PublicFillInRunInfoNew(_myRun, NViolationSet.SetType.Force, !GetTripsForTomorrow, bmTool.TravelTimeForRun);
           
            SchRun.UpdateViolationBrushes(_myRun);

            // Adjust the global scope with new run
            foreach (EventControl x in gridTodaysTrips.Children)
            {
                SchTrip schTrip = (SchTrip)x.DataContext;
                if (schTrip.TripGUID == _selectedTrip.TripGUID)
                {
                    IRunEvent pickUpEvent = _myRun.Events.Where(y => y.ServiceId == _selectedTrip.PickupEvent.ServiceId).FirstOrDefault();
                    if (pickUpEvent != null)
                    {
                        schTrip.PickupEvent.ETA = pickUpEvent.ETA;
                        schTrip.PickupEvent.ArriveDateTime = pickUpEvent.ArriveDateTime;
                        schTrip.PickupEvent.PerformDateTime = pickUpEvent.PerformDateTime;
                    }

                    IRunEvent dropoffEvent = _myRun.Events.Where(y => y.ServiceId == _selectedTrip.DropoffEvent.ServiceId).FirstOrDefault();
                    if (dropoffEvent != null)
                    {
                        schTrip.DropoffEvent.ETA = dropoffEvent.ETA;
                        schTrip.DropoffEvent.ArriveDateTime = dropoffEvent.ArriveDateTime;
                        schTrip.DropoffEvent.PerformDateTime = dropoffEvent.PerformDateTime;
                    }

                    break;
                }
            }

            // Redraws the trip with the refreshed run. That draws a new route, whose callback
            // restarts the countdown.
            ShowTripOnMap(_selectedTrip, _myRun);
        }

        public void StopClock()
        {
            // Does nothing when the clock is not running, so a second call is harmless to the
            // timer.
            if (_myTimer != null)
            {
                _myTimer.Tick -= _myTimer_Tick;
                _myTimer.Stop();
                _myTimer = null;
            }
        }

        private void DrawRoute(Microsoft.Maps.MapControl.WPF.Location puLoc, Microsoft.Maps.MapControl.WPF.Location doLoc, string fromLocDesc, string toLocDesc, System.Windows.Media.Color color)
        {
            // Stored in a field, because ProcessRouteRequest reads it after its await to colour
            // the line.
            _curRouteColor = color;

            // Builds a Bing Maps driving route request in miles that minimizes tolls, asks for the
            // route path, and optimizes for time or distance according to the app setting.
            var request = new RouteRequest()
            {
                RouteOptions = new RouteOptions()
                {
                    Avoid = new List<AvoidType>() { AvoidType.MinimizeTolls },
                    TravelMode = BingMapsRESTToolkit.TravelModeType.Driving,
                    DistanceUnits = DistanceUnitType.Miles,
                    Heading = 45,
                    RouteAttributes = new List<RouteAttributeType>() { RouteAttributeType.RoutePath },
                    Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.Time : RouteOptimizationType.Distance
                },
                Waypoints = new List<SimpleWaypoint>()
            };
            request.BingMapsKey = ((App)Application.Current).BingMapKey;

            // Set the points for the route
            request.Waypoints.Add(new SimpleWaypoint() { Address = fromLocDesc, Coordinate = new Coordinate() { Latitude = puLoc.Latitude, Longitude = puLoc.Longitude } });
            request.Waypoints.Add(new SimpleWaypoint() { Address = toLocDesc, Coordinate = new Coordinate() { Latitude = doLoc.Latitude, Longitude = doLoc.Longitude } });

            this.ProcessRouteRequest(request);
        }

        private async void ProcessRouteRequest(BaseRestRequest request)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
                //Process the request by using the ServiceManager.
                var response = await ServiceManager.GetResponseAsync(request);

                // Draws only for a 200 response with at least one resource set, and uses the first
                // resource of the first set as the route.
                if (response != null &&
                    response.StatusCode == 200 &&
                    response.ResourceSets != null &&
                    response.ResourceSets.Count() > 0)
                {
                    //Get the route from the response.
                    var route = (Route)response.ResourceSets[0].Resources[0];

                    System.Windows.Media.SolidColorBrush fill = new System.Windows.Media.SolidColorBrush(_curRouteColor);

                    Microsoft.Maps.MapControl.WPF.MapPolyline polyLine = new Microsoft.Maps.MapControl.WPF.MapPolyline();
                    polyLine.Locations = new LocationCollection();
                    polyLine.Stroke = fill;
                    polyLine.Opacity = 0.5;
                    polyLine.StrokeThickness = 8;

                    // Copies the route path into a semi-transparent, 8-pixel-wide line in the
                    // colour chosen by DrawRoute, then raises OnRouteDrawn.
                    foreach (double[] coord in route.RoutePath.Line.Coordinates)
                    {
                        polyLine.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(coord[0], coord[1]));
                    }

                    mapMain.MapLayerRideStatCurTrip.Children.Add(polyLine);

                    if (OnRouteDrawn != null)
                        OnRouteDrawn(this);

                }
            }
            catch
            {
            }
        }

        internal void SetExclusiveTripView(SchTrip myTrip)
        {
            // Only assignment of _selectedTrip, so the refresh path depends on this method having
            // been called.
            _selectedTrip = myTrip;

            // Limits the card list to this one trip and selects it before the list is rebuilt.
            this.ExclusiveTripGUID = myTrip.TripGUID;
            this.SelectedTripGUID = myTrip.TripGUID;
            PopulateScrollView();

            // Uses the loaded run with the trip's pickup RunId, or null if that run is not loaded,
            // in which case the trip is drawn without ETAs, GPS or route.
            _myRun = _runList.Where(x => x.RunId == myTrip.PickupEvent.RunId).FirstOrDefault();
            ShowTripOnMap(myTrip, _myRun);
        }

        internal List<SchEvent> GetNonPerformedEventsBeforeThisEvent(SchEvent nextNonArrivedEvent)
        {           
            List<SchEvent> nonPerformedEvents = new List<SchEvent>();
            // Returns an empty list when the event's run has not been loaded.
            SchRun schRun = _runList.Where(x => x.RunId == nextNonArrivedEvent.RunId).FirstOrDefault();
            if (schRun != null)
            {
                // Walks the run's events in order and stops at the event with the same service id.
                // Example: P1 performed, D1 pending, P2 canceled, then D2 as the target gives
                // [D1].
                for (int x = 0; x < schRun.Events.Count();x++)
                {
                    if (schRun.Events[x].ServiceId == nextNonArrivedEvent.ServiceId)
                        break;

                    // Skips canceled events and events with an arrival or perform time; if the
                    // target service id is never found, every pending event of the run is
                    // returned.
                    if (!schRun.Events[x].IsCanceled && !schRun.Events[x].ArriveDateTime.HasValue && !schRun.Events[x].PerformDateTime.HasValue)
                        nonPerformedEvents.Add((SchEvent)schRun.Events[x]);
                }
            }

            return nonPerformedEvents;
        }

        /// <summary>
        /// Signature of OnDone, raised when Done is clicked after the map layers are cleared.
        /// </summary>
        public delegate void Done(object sender);
        /// <summary>
        /// Signature of OnRouteDrawn, raised after ProcessRouteRequest adds a route line.
        /// </summary>
        private delegate void RouteDrawn(object sender);
        /// <summary>
        /// Signature of OnTripsLoaded, raised once every run for the loaded trips has been
        /// processed.
        /// </summary>
        public delegate void TripsLoaded(object sender);
    }
}
