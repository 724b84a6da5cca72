/*
 * Keeps the application-wide state of a WPF scheduling and dispatch client in the App object that
 * pages reach through App.Current: reference lists, settings, the signed-in user, service proxies
 * and shared lookups. Several setters rebuild derived data when a collection is assigned:
 * dictionaries, dropdown string lists, colours and cached setting values. Those collections must
 * therefore be replaced, not edited in place, for the derived data to follow. BuildInternalData
 * turns a server day into display runs and trips, and CreateNSchTripForUpdate flattens an edited
 * trip back for saving. Startup sets up exception handling, map credentials and a trip-offer timer
 * that StartTripOfferPolling starts after login.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using CymeVel.Tools;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using CymeVel.Converters;
using SchAlgoLib.Model;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.BrokerageService;
using BingMapsRESTToolkit;
using System.Windows.Media.Effects;
using SVModel;
using CymeVel.User_Controls;
using System.Net;
using CymeVel.Model;
using CymeVel.Model.LogisticareAPI;
using CymeVel.SVServiceReference2;
using Microsoft.ServiceBus.Messaging;
using SVModel.API.MTM;
using SchEvent = CymeVel.Model.SchEvent;
using GPSPing = SVModel.GPSPing;
using Coordinate = BingMapsRESTToolkit.Coordinate;
using TimeConverter = CymeVel.Converters.TimeConverter;

namespace  CymeVel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The running application as App, for callers that write App.Current.Member.
        /// </summary>
        public new static App Current => (App)Application.Current;

        public string LogisticCareAuthToken;
        public string LogisticCareRefreshToken;

        private const string _settingsFileName = "AppSettings.txt";

        /// <summary>
        /// Maps a page name to a XAML path and is filled by InitNavigationDict. The key comparer
        /// ignores case, so a lookup of "home" or "HOME" finds the "Home" entry.
        /// </summary>
        public Dictionary<string, string> NavigationDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public TimeSpan StaleMDCDispatchRefresh = TimeSpan.FromMinutes(7);

        public Dictionary<long, LocationCollection> IncidentLocations = new Dictionary<long, LocationCollection>();

        /// <summary>
        /// _numExceptionForClient counts unhandled exceptions seen while a user is logged in, and
        /// ShowUnhandeledException caps it at 100. While _sendingExceptionReport is true no
        /// exception is counted. emailErrorClient_EmailClientErrorCompleted clears it.
        /// </summary>
        private int _numExceptionForClient;
        private bool _sendingExceptionReport;

        public List<BrokerageCancelAndRerouteReasons> BrokerageCancelAndRerouteReasons { get; set; }
        public List<BrokerageSpaceTypes> BrokerageSpaceTypes { get; set; }
        public List<string> BrokeragesWithCancelReasons { get; set; }
        public List<string> BrokeragesWithBrokerageSpaceTypes { get; set; }
        public string BackupDirectory { get; set; }
        public string NotificationURL { get; set; }
        public bool UserHasBackupWritePermission { get; set; }

        /// <summary>
        /// Plain backing field. The Settings setter fills it from the DisableDispatchRefresh
        /// setting, and changes it only when that value parses as a boolean.
        /// </summary>
        private bool _disableDispatchRefreh = false;
        public bool DisableDispatchRefresh
        {
            get
            {
                return _disableDispatchRefreh;
            }
            set
            {
                _disableDispatchRefreh = value;
            }
        }
        /// <summary>
        /// Reroute reasons from the ATMS API
        /// </summary>
        public ATMSGetRerouteReasons LogisticareRerouteReasons { get; set; }
        public ATMSGetCancellationReasons LogisticareCancelReasons { get; set; }
        public Dictionary<string, string> CirculationCancelReasons { get; set; }
        public Dictionary<string, string> CirculationRerouteReasons { get; set; }
        public ObservableCollection<MTMTurnBackReason> MtmTurnBackReasons { get; set; }
        /// <summary>
        /// disables the dispatch login/logout popup
        /// </summary>
        public bool DisableDispatchLoginLogoutPopup { get; set; }
        /// <summary>
        /// Created in Application_Startup, so it is null until startup has run. A lock statement on
        /// a null object throws ArgumentNullException, so code that locks on it must not run
        /// earlier.
        /// </summary>
        public object ObjToLock { get; set; }
        public StartupObject ClientInfo { get; set; }
        public ServiceBusTool ServiceBusTool { get; set; }
        public ScheduleControl CurSchControl { get; set; }
         /// <summary>
         /// The setter drops null and empty values. Once an address is stored, only another
         /// non-empty value can replace it; assigning "" leaves the old address in place.
         /// </summary>
         string _IPHostAddress;
        public string IPHostAddress
        {
            get
            {
                return _IPHostAddress;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _IPHostAddress = value;
                }
            }
        }


        public SVClient ClientData { get; set; }
        public Dictionary<string, TwilioLanguageCodes> DictLanguages { get; set; }
        
        public MainWindow MainPage { get; set; }

        /// <summary>
        /// Returns the same fixed string on every read; no state is involved.
        /// </summary>
        public string WCFToken
        {
            get
            {
                return "YOUR_WCF_TOKEN";
            }
        }
        /// <summary>
        /// Fixed key string. Application_Startup wraps it in the MapCredentials resource that the
        /// map controls read.
        /// </summary>
        public string BingMapKey { 
            get 
            {
                return "YOUR_BING_MAPS_KEY";
                
            } 
        }
        /// <summary>
        /// Clear runs first, so a second call rebuilds the same seven entries instead of throwing
        /// on duplicate keys from Dictionary.Add.
        /// </summary>
        public void InitNavigationDict()
        {
            NavigationDict.Clear();
            NavigationDict.Add("Home", "../Views/Home2.xaml");
            NavigationDict.Add("Data", "../Views/SupportingData.xaml");
            NavigationDict.Add("Schedules", "../Views/Schedule11.xaml");
            NavigationDict.Add("Dispatch", "../Views/Dispatch1.xaml");
            NavigationDict.Add("Reports", "../Views/Reports.xaml");
            NavigationDict.Add("Admin", "../Views/admin.xaml");
            NavigationDict.Add("Where's My Ride", "../Views/WhereIsMyRide.xaml");
        }

        public bool UseTimeForRouteCalc { get; set; }

        public double ColWidthSchData { get; set; }

        public double RowHeightSchData { get; set; }

        public bool LaunchHeadless { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }


        public int CalendarCreateDaysInAdvance { get; set; }

        

        public bool IsAdmin { get; set; }

        /// <summary>
        /// Only allows viewing schedules, not run generation or dispatch
        /// </summary>
        public bool IsScheduleViewerOnly { get; set; }

        public bool DisplayingSchResults { get; set; }

        public bool TimeoutTimerEnabled { get; set; }

        public bool LoginDialogDisplayed { get; set;}

        /// <summary>
        /// Made once when the App object is created. It stays the same for the whole run of the
        /// program and differs on the next start.
        /// </summary>
        Guid _clientId = Guid.NewGuid();
        public Guid ClientId { get { return _clientId; } }

        public List<ServiceLevel> ServiceLevelList { get; set; }

        /// <summary>
        /// Turns one server day into the display model. Each NRun becomes a SchRun in _runList.
        /// When bInculdeAllTrips is set, each pickup with a matching drop-off becomes a SchTrip in
        /// _allTrips, and the day's unscheduled trips are added too. Pickups without a drop-off are
        /// removed and reported in errorMessage, one line each. Any corrupt trip, whether from the
        /// violation fill or from a missing drop-off, ends with a message box and
        /// App.Current.Shutdown. All out values are still assigned before the method returns.
        /// </summary>
        public void BuildInternalData(NSchDay schDay, bool bInculdeAllTrips, out int _unscheduledRunId, bool inDispatch, out ObservableCollection<SchRun> _runList, out ObservableCollection<SchTrip> _allTrips, out Dictionary<int, Customer> _dictCustomer, out string errorMessage)
        {
            // Funding source filtering runs on the raw NRun events before any SchRun wrapper is
            // built. The wrappers and the index walk below therefore see the already filtered
            // event lists.
            foreach (NRun run in schDay.NRunList)
            {
                UtilTool.RemoveEventsFromRunBasedOnFundingSourceRestrictions(run);
            }

            errorMessage = string.Empty;
            _unscheduledRunId = schDay.UnscheduledRunId;

            _runList = new ObservableCollection<SchRun>();
            _allTrips = new ObservableCollection<SchTrip>();
            // ToList copies the day's customers. When two customers share an id, the first one is
            // kept.
            BuildCustomerDictionary(schDay.CustomerList.ToList(), out _dictCustomer);


            GeometricsBLL GeoLib = new GeometricsBLL();
            List<System.Guid> corruptGUIDs = null;

            // One SingleInsert constants object and one violation set are made up front and shared
            // by every run in the loop. Each run is therefore checked against the same rules.
            SchAlgoConstants violationConstants = SchAlgoLibHelper.CreateConstants(NViolationSet.SetType.SingleInsert);
            NViolationSet violationSet = SchAlgoLibHelper.GetVioSet(NViolationSet.SetType.SingleInsert, violationConstants);

            foreach (NRun run in schDay.NRunList)
            {
                SchRun schRun = new SchRun(run, inDispatch);
                List<System.Guid> CurCorruptGUIDs;
                // Fills in run details and violations for the wrapper. Trips the helper reports as
                // corrupt are collected in corruptGUIDs, which is created on first need, for the
                // shutdown check at the end.
                SchAlgoLibHelper.PublicFillInRunInfoGetCorruptTrips(schRun, violationSet, out CurCorruptGUIDs, inDispatch, violationConstants);
                if (CurCorruptGUIDs != null && CurCorruptGUIDs.Count > 0)
                {
                    if (corruptGUIDs == null)
                    {
                        corruptGUIDs = new List<System.Guid>();
                    }
                    corruptGUIDs.AddRange(CurCorruptGUIDs);
                }
                
                // Brushes are set after the violation fill so they reflect its results. The run
                // joins _runList even when it has corrupt trips.
                SchRun.UpdateViolationBrushes(schRun);
                _runList.Add(schRun);
                // schRun.Events and run.Events are read by the same index i, so the wrapper run is
                // expected to keep the source run's event order and count.
                for (int i = 0; i < schRun.Events.Count; i++)
                {
                    SchEvent pickup = (SchEvent)schRun.Events[i];
                    NSchEventExt pickupExt = run.Events[i];

                    
                    // Only pickups start a trip; drop-off events are reached through the matching
                    // TripGUID search below. Each trip is therefore built once.
                    if (pickup.EventType == RunEventEnum.RunEventType.Pickup)
                    {
                        SchEvent dropoff = null;
                        try
                        {
                            // First throws InvalidOperationException when no drop-off in the run
                            // shares the pickup's TripGUID, and the catch treats that as corrupt
                            // data. If several drop-offs share the GUID, the first in event order
                            // is used.
                            dropoff = (SchEvent)schRun.Events.Where(doevent => doevent.TripGUID == pickup.TripGUID && doevent.EventType == RunEventEnum.RunEventType.Dropoff).First();
                        }
                        catch(Exception ex)
                        {
                            // there is no drop-off event with this eventGUID!
                            // data has been corrupted! 
                            // 5/9/2014 remove pickup from route
                            schRun.Events.RemoveAt(i);
                            // RemoveAt shifts the next event into slot i. Stepping i back makes
                            // the loop's i++ land on that event instead of skipping it. Example: a
                            // removal at i = 3 sets i to 2, and the loop moves to 3, which now
                            // holds the former event 4.
                            i--;
                            // Lines are joined with CRLF and the first has no separator before it,
                            // so two bad pickups give two lines.
                            errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : "\r\n") + "Data corruption, no drop-off event for pickup '" + pickup.EventName + "' on run:"  + schRun.RunName + " the trip has been automatically unscheduled.";

                            //automatically unschedule this trip
                            List<System.Guid> unscheduledTripGUIDs = new List<System.Guid>();
                            unscheduledTripGUIDs.Add(pickup.TripGUID);

                            if (corruptGUIDs == null)
                            {
                                corruptGUIDs = new List<System.Guid>();
                            }
                            corruptGUIDs.AddRange(unscheduledTripGUIDs);

                            continue;
                        }

                        // When bInculdeAllTrips is false, runs are still built and checked, but no
                        // SchTrip objects are made. The unscheduled trip list below is skipped as
                        // well.
                        if (bInculdeAllTrips)
                        {
                            // The estimate is the straight-line world distance between the pickup
                            // and drop-off coordinates, computed by GeometricsBLL. It is not a
                            // routed distance, and it is stored in EstimatedDistance below.
                            WorldLine wl = new WorldLine(GeoLib.ToWorld(new NLocation(pickup.EventLocation.Latitude, pickup.EventLocation.Longitude)),
                                GeoLib.ToWorld(new NLocation(dropoff.EventLocation.Latitude, dropoff.EventLocation.Longitude)));
                            Customer cust = null;
                            // A missing or zero customer id leaves cust null. Any other id must be
                            // in _dictCustomer; otherwise the indexer throws KeyNotFoundException,
                            // which nothing here catches.
                            if (pickup.CustomerId.HasValue)
                            {
                                if (pickup.CustomerId.Value != 0)
                                {
                                    cust = _dictCustomer[pickup.CustomerId.Value];
                                }
                            }

                            // The SchTrip receives the pickup, the drop-off, the wrapper run and
                            // the customer, which may be null. The extra fields copied next come
                            // from the source NSchEventExt at the same index. Reading the funding
                            // source ids needs the cast to NSchEvent.
                            SchTrip trip = new SchTrip(pickup, dropoff, schRun, cust);
                            trip.Other = pickupExt.Other;
                            trip.Other1 = pickupExt.Other1;
                            trip.OtherMulti = pickupExt.OtherMulti;
                            trip.NotificationStatus = pickupExt.NotificationStatus;
                            trip.TripCharge = pickup.TripCharge;
                            trip.PayeeTripCharge = pickup.PayeeTripCharge;
                            trip.FundingSourceId = ((NSchEvent)pickupExt).FundingSourceId;
                            trip.PayeeFundingSourceId = ((NSchEvent)pickupExt).PayeeFundingSourceId;
                            trip.AuthorizationNumber = pickupExt.AuthNo;

                            trip.EstimatedDistance = wl.OrthogonalDistanceInMiles();

                            // A missing imported distance is stored as 0.
                            trip.ImportedDistance = pickupExt.ImportDistanceDouble.HasValue ? pickupExt.ImportDistanceDouble.Value : 0;

                            // Both events point to the same SchTrip, so code holding either event
                            // can reach the whole trip.
                            pickup.EventTrip = dropoff.EventTrip = trip;
                            _allTrips.Add(trip);
                        }
                    }
                }
            }

            if (bInculdeAllTrips)
            {
                //add any unscheduled trips
                foreach (NSchTrip schTrip in schDay.NSchTripList)
                {
                    try
                    {
                        // The customer id is read with .Value and looked up with the indexer. A
                        // null id, or a customer missing from the day's list, throws; the empty
                        // catch then drops that trip from _allTrips without a message.
                        SchTrip unscheduledTrip = new SchTrip(schTrip, _dictCustomer[schTrip.PickupEvent.CustomerId.Value]);
                        unscheduledTrip.TripRun = null;
                        // Unscheduled trips have no run object. Both events take the run id the
                        // day reports for unscheduled trips.
                        unscheduledTrip.DropoffEvent.RunId = unscheduledTrip.PickupEvent.RunId = _unscheduledRunId;
                        _allTrips.Add(unscheduledTrip);
                    }
                    catch
                    {
                    }
                }
            }

            // Runs only when at least one corrupt GUID was collected. The message states the full
            // count but lists at most the first 10 GUIDs: with 12 corrupt trips it shows the count
            // 12 and ten GUIDs. MessageBox.Show blocks until the box is closed, then shutdown is
            // requested, and the method returns normally.
            if(corruptGUIDs != null && corruptGUIDs.Count > 0)
            {
                string message = "There has been an error retrieving data from the server affecting " + corruptGUIDs.Count.ToString() + " trips. The program will exit. If this problem persists, contact GalbeVan support.";
                for(int i=0;i<10 && i < corruptGUIDs.Count;i++)
                {
                    message += "\r\n" + corruptGUIDs[i].ToString();
                }
                message += "\r\n(support - unschedule needed)";
                MessageBox.Show(message);
                App.Current.Shutdown();
            }
        }

        /// <summary>
        /// Returns a new proxy on every call; nothing here keeps or closes it.
        /// </summary>
        public BrokerageServiceClient GetBrokerageServiceProxy()
        {
            return new BrokerageServiceClient();
        }

        /// <summary>
        /// The first customer for each CustomerId wins, and later entries with the same id are
        /// skipped, so duplicates in custList never throw. An empty list gives an empty dictionary.
        /// </summary>
        public void BuildCustomerDictionary(List<Customer> custList, out Dictionary<int, Customer> _dictCustomer)
        {
            _dictCustomer = new Dictionary<int, Customer>();

            foreach (Customer c in custList)
            {
                if (!_dictCustomer.ContainsKey(c.CustomerId))
                {
                    _dictCustomer.Add(c.CustomerId, c);
                }
            }
        }

        private List<MDCMessage> _outMDCMessages;

        public List<MDCMessage> OutgoingMDCMessages
        {
            get
            {
                return _outMDCMessages;
            }
            set
            {
                _outMDCMessages = value;
            }
        }

        ObservableCollection<VehicleGroup> _VehicleGroupsForDropDown;
        public ObservableCollection<VehicleGroup> VehicleGroupsForDropDown
        {
            get
            {
                return _VehicleGroupsForDropDown;
            }
            set
            {
                _VehicleGroupsForDropDown = value;
            }
        }
        /// <summary>
        /// Has no public setter. Only the VehicleGroups setter rebuilds it, keyed by
        /// VehicleGroupId.
        /// </summary>
        private System.Collections.Generic.Dictionary<Guid, VehicleGroup> _DictVehicleGroup;
        public System.Collections.Generic.Dictionary<Guid, VehicleGroup> DictVehicleGroup
        {
            get
            {
                return _DictVehicleGroup;
            }
        }
        /// <summary>
        /// Only groups with a HexColor get an entry here, so lookups must allow for a missing key.
        /// </summary>
        System.Collections.Generic.Dictionary<Guid, System.Windows.Media.Color> _DictVehicGroupColorLookup;
        public System.Collections.Generic.Dictionary<Guid, System.Windows.Media.Color> DictVehicGroupColorLookup
        {
            get
            {
                return _DictVehicGroupColorLookup;
            }
        }
        /// <summary>
        /// Returns a new client on every call; nothing here keeps or closes it.
        /// </summary>
        public CymeVel.SVServiceReference.Service1Client GetSVServiceClient()
        {
            return new CymeVel.SVServiceReference.Service1Client();
        }

        ObservableCollection<VehicleGroup> _VehicleGroups;  // all (all scheduleable)
        public ObservableCollection<VehicleGroup> VehicleGroups
        {
            get
            {
                return _VehicleGroups;
            }
            // Assigning the collection rebuilds all derived data in one pass: the id dictionary,
            // the colour lookup, the name list and the dropdown list. The dropdown starts with an
            // "(all)" entry whose id is Guid.Empty, followed by the groups in name order.
            // VehicleGroupStringList holds the same names in the same order, without "(all)". A
            // duplicate VehicleGroupId makes Dictionary.Add throw out of the setter, leaving the
            // lists partly filled.
            set
            {
                _VehicleGroups = value;
                _DictVehicleGroup = new Dictionary<Guid, VehicleGroup>();
                _DictVehicGroupColorLookup = new Dictionary<Guid, Color>();

                VehicleGroupStringList = new ObservableCollection<string>();

                VehicleGroupsForDropDown = new ObservableCollection<VehicleGroup>();
                VehicleGroupsForDropDown.Add(new VehicleGroup()
                {
                    Description = string.Empty,
                    HexColor = string.Empty,
                    Name = "(all)",
                    VehicleGroupId = Guid.Empty
                });
 
                // ToList materialises the name ordering first. The groups are then added to every
                // derived structure in that order.
                foreach (VehicleGroup vg in _VehicleGroups.OrderBy(x => x.Name).ToList())
                {
                    VehicleGroupsForDropDown.Add(vg);
                    VehicleGroupStringList.Add(vg.Name);

                    _DictVehicleGroup.Add(vg.VehicleGroupId, vg);

                    if (!string.IsNullOrEmpty(vg.HexColor))
                    {
                        // HexColor is read as one leading character followed by eight hex digits:
                        // alpha, red, green, blue. Example: "#FF336699" gives a = 255, r = 51, g =
                        // 102, b = 153. A string shorter than nine characters makes Substring
                        // throw, and a non-hex pair makes Convert.ToByte throw. Either way the
                        // exception leaves the setter.
                        string subStr = vg.HexColor.Substring(1);
                        byte a = Convert.ToByte(subStr.Substring(0, 2), 16);
                        byte r = Convert.ToByte(subStr.Substring(2, 2), 16);
                        byte g = Convert.ToByte(subStr.Substring(4, 2), 16);
                        byte b = Convert.ToByte(subStr.Substring(6, 2), 16);

                        _DictVehicGroupColorLookup.Add(vg.VehicleGroupId, System.Windows.Media.Color.FromArgb(a, r, g, b));
                    }
                }
            }
        }

        /// <summary>
        /// Starting value only. The Settings setter always replaces it, with the TimeFormatString
        /// setting or with "HH:mm".
        /// </summary>
        string _timeFormatString = "hh:mm t"; //default
        public string TimeFormatString
        {
            get
            {
                return _timeFormatString;
            }
            set
            {
                _timeFormatString = value;
            }
        }

        public ObservableCollection<string> TripOtherStringList { get; set; }
        public ObservableCollection<string> TripOther1StringList { get; set; }
        public ObservableCollection<string> TripOtherMultiStringList { get; set; }

        public ObservableCollection<string> VehicleGroupStringList { get; set; }

        public ObservableCollection<string> DriverNameSummaryStringList { get; set; }

        public bool JustCustomerSelectedOnHome { get; set; }

        public bool AreScheduling { get; set; }

        public Dictionary<int, GPSPing> DictVehicleLastGPS { get; set; }

        ObservableCollection<Setting1> _Settings = null;
        public ObservableCollection<Setting1> Settings
        {
            get
            {
                return _Settings;
            }
            // Assigning the settings collection refreshes the cached values. Each value is read in
            // its own try block, so one bad or missing setting does not stop the rest. Lookups
            // through Single throw when a type is missing or listed twice. The catch then either
            // applies a default (auto-arrive 0.15, require DOB true, require phone false,
            // proximity 15) or leaves the earlier value (mileage precision, time keeping, charge
            // update, default driver, route method, refresh and popup flags, will-call time zone).
            set
            {
                _Settings = value;

                //init mileage rounding
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "MileageRoundingDecimalPrecision").Single();
                    // Convert.ToInt32 turns text such as "2" into 2. Text that is not a whole
                    // number throws, and the previous precision stays; it is 0 at start.
                    _mileagePrecision = Convert.ToInt32(setting.Value);
                }
                catch
                {
                }
                //init arrive distance
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "SmartphoneAutoArriveDistanceMiles").Single();
                    _autoArriveDist = Convert.ToDouble(setting.Value);
                }
                catch
                {
                    _autoArriveDist = .15; //default
                }
                //init client time format, default to H:mm if empty
                try
                {
                    // When several entries share this type, the first is used. FirstOrDefault
                    // gives null when the type is absent, and reading .Value then throws into the
                    // catch. So a missing setting, a blank value and "N/A" all end as "HH:mm".
                    Setting1 setting = _Settings.Where(x => x.Type == "TimeFormatString").FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(setting.Value) && !setting.Value.Equals("N/A"))
                    {
                        _timeFormatString = setting.Value;
                    }
                    else
                    {
                        _timeFormatString = "HH:mm";
                    }
                }
                catch
                {
                    _timeFormatString = "HH:mm";
                }
                //init require DOB
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "RequireClientDOB").Single();
                    // bool.Parse accepts only "true" or "false", in any letter case and with
                    // surrounding whitespace. Anything else falls to the catch and the default
                    // true.
                    _RequireClientDOB = bool.Parse(setting.Value);
                }
                catch
                {
                    _RequireClientDOB = true;
                }
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "RequireClientPhoneNumber").Single();
                    _RequireClientPhoneNumber = bool.Parse(setting.Value);
                }
                catch
                {
                    _RequireClientPhoneNumber = false;
                }
                //init AllowTimeKeeping
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "AllowTimeKeeping").Single();
                    AllowTimeKeeping = bool.Parse(setting.Value);
                }
                catch
                { }

                //init ChargeControlLockCharges
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "ChargeControlLockCharges").Single();
                    // The parsed value of the ChargeControlLockCharges setting is stored as it
                    // stands in ChargeControlAllowUpdate.
                    ChargeControlAllowUpdate = bool.Parse(setting.Value);
                }
                catch
                { }
                //init ShowDefaultDriver
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "ShowDefaultDriver").Single();
                    ShowDefaultDriver = bool.Parse(setting.Value);
                }
                catch
                { }
                //init routed distance calculation method
                try
                {
                    Setting1 setting = _Settings.Where(x => x.Type == "RoutedDistanceCalculationMethod").Single();
                    // When the setting is present, only "time" in any letter case sets
                    // UseTimeForRouteCalc to true; every other value sets it to false.
                    UseTimeForRouteCalc = setting.Value.ToUpper().Equals("TIME");
                }
                catch
                {
                }
                //init DisableDispatchRefresh
                try
                {
                    bool refreshDisabled;
                    // TryParse keeps an unparsable value from changing the flag. The catch covers
                    // a missing or duplicated setting, which also leaves the flag unchanged.
                    if (Boolean.TryParse(_Settings.Where(x => x.Type == "DisableDispatchRefresh").Single().Value, out refreshDisabled))
                    {
                        DisableDispatchRefresh = refreshDisabled;
                    }
                }
                catch (Exception ex)
                {
                }
                //init DisableDispatchLoginLogoutPopup
                try
                {
                    bool popupDisabled;
                    if (Boolean.TryParse(_Settings.Where(x => x.Type == "DisableDispatchLoginLogoutPopup").Single().Value, out popupDisabled))
                    {
                        DisableDispatchLoginLogoutPopup = popupDisabled;
                    }
                }
                catch (Exception ex)
                {
                }
                //init AllowTimeZoneCalcForWillCall
                try
                {
                    bool setAllow;
                    if (Boolean.TryParse(_Settings.Where(x => x.Type == "AllowTimeZoneCalcForWillCall").Single().Value, out setAllow))
                    {
                        AllowTimeZoneCalcForWillCall = setAllow;
                    }
                }
                catch
                {
                }

                //init ProximityAlertsMinutesBeforeETA
                try
                {
                    int minutesBeforeETA;
                    // An unparsable value and a missing setting both give 15 minutes, while "20"
                    // gives 20.
                    if (Int32.TryParse(_Settings.Where(x => x.Type == "ProximityAlertsMinutesBeforeETA").Single().Value, out minutesBeforeETA))
                    {
                        _ProximityAlertsMinutesBeforeETA = minutesBeforeETA;
                    }
                    else
                    {
                        _ProximityAlertsMinutesBeforeETA = 15;
                    }
                }
                catch
                {
                    _ProximityAlertsMinutesBeforeETA = 15;
                }
            }
        }

        
        ObservableCollection<Setting1> _NotificationSettings = null;
        public ObservableCollection<Setting1> NotificationSettings
        {
            get
            {
                return _NotificationSettings;
            }
            set
            {
                // Each template string is cached separately, each in its own try block. Any
                // failure, including a missing setting or an unset collection, leaves that cached
                // value null, so readers of the SettingNotify properties must allow for null. The
                // subject, body, voice and text templates use Single, so a duplicated type also
                // gives null.
                _NotificationSettings = value;

                //init NotifyEmailSubject
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyEmailSubjectTemplate").Single();
                    _settingNotifyEmailSubject = setting.Value;
                }
                catch
                {
                    _settingNotifyEmailSubject = null;
                }
                //init NotifyEmailBody
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyEmailBodyTemplate").Single();
                    _settingNotifyEmailBody = setting.Value;
                }
                catch
                {
                    _settingNotifyEmailBody = null;
                }
                //init NotifyEmailReplyToAddress
                try
                {
                    // Unlike the templates, the reply-to addresses use FirstOrDefault. A duplicate
                    // takes the first entry, and a missing one gives null through the exception on
                    // .Value.
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyEmailReplyToAddress").FirstOrDefault();
                    _settingNotifyEmailReplyToAddress = setting.Value;
                }
                catch
                {
                    _settingNotifyEmailReplyToAddress = null;
                }
                //init NotifyFacEmailSubject
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyFacSubjectTemplate").Single();
                    _settingNotifyFacilityEmailSubject = setting.Value;
                }
                catch
                {
                    _settingNotifyFacilityEmailSubject = null;
                }
                //init NotifyFacEmailBody
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyFacBodyTemplate").Single();
                    _settingNotifyFacilityEmailBody = setting.Value;
                }
                catch
                {
                    _settingNotifyFacilityEmailBody = null;
                }
                //init NotifyFacEmailReplyToAddress
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyFacReplyToAddress").FirstOrDefault();
                    _settingNotifyFacilityEmailReplyToAddress = setting.Value;
                }
                catch
                {
                    _settingNotifyFacilityEmailReplyToAddress = null;
                }
                //init NotifyVoice
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyVoiceTemplate").Single();
                    _settingNotifyVoice = setting.Value;
                }
                catch {
                    _settingNotifyVoice = null;
                }
                //init NotifyTxtSmsSubject
                try
                {
                    Setting1 setting = _NotificationSettings.Where(x => x.Type == "NotifyTextSMSTemplate").Single();
                    _settingNotifyTxtSmsSubject = setting.Value;
                }
                catch
                {
                    _settingNotifyTxtSmsSubject = null;
                }
            }
        }

        public ObservableCollection<TripCharge> CurrentTripExCharges { get; set; }

        /// <summary>
        /// Flattens an edited SchTrip into a new NSchTrip with fresh pickup and drop-off NSchEvent
        /// objects, ready to send back. Times are normalised, charges are totalled from their line
        /// lists, and both events take the customer id from TripCustomer. The pickup's CustomerId,
        /// both EventLocations and TripCustomer must be set, since they are read without null
        /// checks.
        /// </summary>
        public NSchTrip CreateNSchTripForUpdate(SchTrip schTrip)
        {
            // Distance is chosen by priority, with each later positive value overwriting the
            // earlier one: routed beats imported, which beats funding source. Example: funding
            // source 5, imported 0 and routed 7.2 give 7.2; with routed also 0, the result would
            // be 5.
            double dist = 0;

            if (schTrip.FundingSourceDistance > 0)
            {
                dist = schTrip.FundingSourceDistance;
            }
            if (schTrip.ImportedDistance > 0)
            {
                dist = schTrip.ImportedDistance;
            }
            if (schTrip.RoutedDistance > 0)
            {
                dist = schTrip.RoutedDistance;
            }

            // ImportDistance is the whole-mile form of dist through Convert.ToInt32, which rounds
            // halves to even: 7.2 gives 7, 6.5 gives 6 and 7.5 gives 8. The TripCharge copied here
            // is reset and recomputed from TripCharges further down.
            NSchTrip outTrip = new NSchTrip()
            {
                TripCharge = schTrip.TripCharge,
                PayeeTripCharge = schTrip.PayeeTripCharge,
                AuthNo = schTrip.AuthorizationNumber,
                ImportDistance = Convert.ToInt32(dist),
                ImportDistanceDouble = dist,
                Caller = schTrip.Caller,
                Other = schTrip.Other,
                Other1 = schTrip.Other1,
                OtherMulti = schTrip.OtherMulti,
                NotificationStatus = schTrip.NotificationStatus,
                RunName = schTrip.RunName,
                RunId = schTrip.PickupEvent.RunId,
                WillCallStatus = (byte)schTrip.WillCallStat,
                ServiceLevel = schTrip.ServiceLevel,
                SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                SpaceType = schTrip.PickupEvent.SpaceType,

                DOWTemplate = schTrip.DOWTemplate,
                ServiceDate = schTrip.ServiceDate,

                FundingSourceId = schTrip.FundingSourceId,
                PayeeFundingSourceId = schTrip.PayeeFundingSourceId,
                TripCharges = schTrip.TripCharges,
                PayeeTripCharges = schTrip.PayeeTripCharges,
                WillCallTime = schTrip.WillCallTime
            };

            // Arrive and perform times keep their own date but lose fractions of a second. ETA,
            // NoLaterThan, NoSoonerThan and ReqTime keep only their time of day, rebuilt on
            // ServiceDate: an ETA of 09:15:30.250 on any day becomes 09:15:30 on the service date.
            // CustomerId reads PickupEvent.CustomerId.Value, which throws when it is null, and is
            // overwritten from TripCustomer below.
            outTrip.PickupEvent = new NSchEvent()
            {
                ArriveDateTime = schTrip.PickupEvent.ArriveDateTime.HasValue ? new System.Nullable<System.DateTime>(new System.DateTime(schTrip.PickupEvent.ArriveDateTime.Value.Year, schTrip.PickupEvent.ArriveDateTime.Value.Month, schTrip.PickupEvent.ArriveDateTime.Value.Day, schTrip.PickupEvent.ArriveDateTime.Value.Hour, schTrip.PickupEvent.ArriveDateTime.Value.Minute, schTrip.PickupEvent.ArriveDateTime.Value.Second)) : null,
                PerformDateTime = schTrip.PickupEvent.PerformDateTime.HasValue ? new System.Nullable<System.DateTime>(new System.DateTime(schTrip.PickupEvent.PerformDateTime.Value.Year, schTrip.PickupEvent.PerformDateTime.Value.Month, schTrip.PickupEvent.PerformDateTime.Value.Day, schTrip.PickupEvent.PerformDateTime.Value.Hour, schTrip.PickupEvent.PerformDateTime.Value.Minute, schTrip.PickupEvent.PerformDateTime.Value.Second)) : null,
                RecurringParentId = schTrip.PickupEvent.RecurringParentId,
                FromDate = schTrip.FromDate,
                ToDate = schTrip.ToDate,
                Comment = schTrip.PickupEvent.Comment,
                CustomerId = new System.Nullable<int>(schTrip.PickupEvent.CustomerId.Value),
                ETA = schTrip.PickupEvent.ETA.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.PickupEvent.ETA.Value.Hour, schTrip.PickupEvent.ETA.Value.Minute, schTrip.PickupEvent.ETA.Value.Second)) : null,
                EventLocation = new NAddressLocation() { Address = schTrip.PickupEvent.EventLocation.Address, Address1 = schTrip.PickupEvent.EventLocation.Address1, City = schTrip.PickupEvent.EventLocation.City, State = schTrip.PickupEvent.EventLocation.State, Zip = schTrip.PickupEvent.EventLocation.Zip, Latitude = schTrip.PickupEvent.EventLocation.Latitude, Longitude = schTrip.PickupEvent.EventLocation.Longitude, LocationName = schTrip.PickupEvent.EventLocation.LocationName, Phone = schTrip.PickupEvent.Phone },
                EventName = schTrip.PickupEvent.EventName,
                EventSequence = schTrip.PickupEvent.EventSequence,
                EventType = schTrip.PickupEvent.EventType == RunEventEnum.RunEventType.Pickup ? RunEventEnum.RunEventType.Pickup : RunEventEnum.RunEventType.Dropoff,
                NoLaterThan = schTrip.PickupEvent.NoLaterThan.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.PickupEvent.NoLaterThan.Value.Hour, schTrip.PickupEvent.NoLaterThan.Value.Minute, schTrip.PickupEvent.NoLaterThan.Value.Second)) : null,
                NoSoonerThan = schTrip.PickupEvent.NoSoonerThan.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.PickupEvent.NoSoonerThan.Value.Hour, schTrip.PickupEvent.NoSoonerThan.Value.Minute, schTrip.PickupEvent.NoSoonerThan.Value.Second)) : null,
                OnBoard = schTrip.PickupEvent.OnBoard,
                Phone = schTrip.PickupEvent.Phone,
                ReqTime = schTrip.PickupEvent.ReqTime.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.PickupEvent.ReqTime.Value.Hour, schTrip.PickupEvent.ReqTime.Value.Minute, schTrip.PickupEvent.ReqTime.Value.Second)) : null,
                ServiceId = schTrip.PickupEvent.ServiceId,
                TripGUID = schTrip.PickupEvent.TripGUID,
                TripType = schTrip.TheTripType == RunEventEnum.TripType.Appointment ? RunEventEnum.RunEventTripType.Appointment : RunEventEnum.RunEventTripType.Subsequent,
            };

            // Built the same way as the pickup. In both events any type other than Pickup is saved
            // as Dropoff; an appointment trip's events are saved as Appointment legs, a return trip's as Subsequent.
            outTrip.DropoffEvent = new NSchEvent()
            {
                ArriveDateTime = schTrip.DropoffEvent.ArriveDateTime.HasValue ? new System.Nullable<System.DateTime>(new System.DateTime(schTrip.DropoffEvent.ArriveDateTime.Value.Year, schTrip.DropoffEvent.ArriveDateTime.Value.Month, schTrip.DropoffEvent.ArriveDateTime.Value.Day, schTrip.DropoffEvent.ArriveDateTime.Value.Hour, schTrip.DropoffEvent.ArriveDateTime.Value.Minute, schTrip.DropoffEvent.ArriveDateTime.Value.Second)) : null,
                PerformDateTime = schTrip.DropoffEvent.PerformDateTime.HasValue ? new System.Nullable<System.DateTime>(new System.DateTime(schTrip.DropoffEvent.PerformDateTime.Value.Year, schTrip.DropoffEvent.PerformDateTime.Value.Month, schTrip.DropoffEvent.PerformDateTime.Value.Day, schTrip.DropoffEvent.PerformDateTime.Value.Hour, schTrip.DropoffEvent.PerformDateTime.Value.Minute, schTrip.DropoffEvent.PerformDateTime.Value.Second)) : null,
                RecurringParentId = schTrip.DropoffEvent.RecurringParentId,
                FromDate = schTrip.FromDate,
                ToDate = schTrip.ToDate,
                Comment = schTrip.DropoffEvent.Comment,
                CustomerId = new System.Nullable<int>(schTrip.TripCustomer.CustomerId),
                ETA = schTrip.DropoffEvent.ETA.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.DropoffEvent.ETA.Value.Hour, schTrip.DropoffEvent.ETA.Value.Minute, schTrip.DropoffEvent.ETA.Value.Second)) : null,
                EventLocation = new NAddressLocation() { Address = schTrip.DropoffEvent.EventLocation.Address, Address1 = schTrip.DropoffEvent.EventLocation.Address1, City = schTrip.DropoffEvent.EventLocation.City, State = schTrip.DropoffEvent.EventLocation.State, Zip = schTrip.DropoffEvent.EventLocation.Zip, Latitude = schTrip.DropoffEvent.EventLocation.Latitude, Longitude = schTrip.DropoffEvent.EventLocation.Longitude, LocationName = schTrip.DropoffEvent.EventLocation.LocationName, Phone = schTrip.DropoffEvent.Phone },
                EventName = schTrip.DropoffEvent.EventName,
                EventSequence = schTrip.DropoffEvent.EventSequence,
                EventType = schTrip.DropoffEvent.EventType == RunEventEnum.RunEventType.Pickup ? RunEventEnum.RunEventType.Pickup : RunEventEnum.RunEventType.Dropoff,
                NoLaterThan = schTrip.DropoffEvent.NoLaterThan.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.DropoffEvent.NoLaterThan.Value.Hour, schTrip.DropoffEvent.NoLaterThan.Value.Minute, schTrip.DropoffEvent.NoLaterThan.Value.Second)) : null,
                NoSoonerThan = schTrip.DropoffEvent.NoSoonerThan.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.DropoffEvent.NoSoonerThan.Value.Hour, schTrip.DropoffEvent.NoSoonerThan.Value.Minute, schTrip.DropoffEvent.NoSoonerThan.Value.Second)) : null,
                OnBoard = schTrip.DropoffEvent.OnBoard,
                Phone = schTrip.DropoffEvent.Phone,
                ReqTime = schTrip.DropoffEvent.ReqTime.HasValue ? new System.Nullable<System.DateTime>(new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, schTrip.DropoffEvent.ReqTime.Value.Hour, schTrip.DropoffEvent.ReqTime.Value.Minute, schTrip.DropoffEvent.ReqTime.Value.Second)) : null,
                ServiceId = schTrip.DropoffEvent.ServiceId,
                TripGUID = schTrip.DropoffEvent.TripGUID,
                TripType = schTrip.TheTripType == RunEventEnum.TripType.Appointment ? RunEventEnum.RunEventTripType.Appointment : RunEventEnum.RunEventTripType.Subsequent,
            };
           
            outTrip.IsCanceled = schTrip.IsCanceled;
            outTrip.IsDryRun = schTrip.IsDryRun;
            outTrip.TripGUID = schTrip.TripGUID;

            // Both events end with the trip customer's id, replacing the pickup's own id read
            // above, so the two events always agree.
            outTrip.PickupEvent.CustomerId = outTrip.DropoffEvent.CustomerId = schTrip.TripCustomer.CustomerId;

            // TripCharge is rebuilt as the sum of ExtAmount over TripCharges, and stays 0 when
            // that list is null. Example: lines of 12.50 and 3.00 give 15.50.
            outTrip.TripCharge = 0;

            // Each space count is copied into new NSpaceTypeCount and NSpaceType objects, and a
            // null Count becomes 0. SpaceType must be set on every entry, or the copy throws.
            if (schTrip.SpaceCountList != null)
            {
                foreach (ISpaceTypeCount sc in schTrip.SpaceCountList)
                {
                    outTrip.SpaceCountList.Add(new NSpaceTypeCount()
                    {
                        Count = sc.Count == null ? 0 : sc.Count.Value,
                        SpaceType = new NSpaceType()
                        {
                            Description = sc.SpaceType.Description,
                            Inactive = sc.SpaceType.Inactive,
                            LoadTime = sc.SpaceType.LoadTime,
                            UnloadTime = sc.SpaceType.UnloadTime,
                            SpaceType = sc.SpaceType.SpaceType
                        }
                    });
                }
            }
            if(outTrip.TripCharges != null)
            {
                foreach(TripCharge tc in outTrip.TripCharges)
                {
                    outTrip.TripCharge += tc.ExtAmount;
                }
            }
            // PayeeTripCharge is reset only when PayeeTripCharges exists. With a null list, the
            // value copied from schTrip.PayeeTripCharge is kept, unlike TripCharge above.
            if (outTrip.PayeeTripCharges != null)
            {
                outTrip.PayeeTripCharge = 0;
                foreach (TripCharge tc in outTrip.PayeeTripCharges)
                {
                    outTrip.PayeeTripCharge += tc.ExtAmount;
                }
            }


            if (outTrip.ImportDistanceDouble == 0)
            {
                outTrip.ImportDistanceDouble = dist;
                outTrip.ImportDistance = Convert.ToInt32(dist);
            }

            return outTrip;
        }

        /// <summary>
        /// The SettingNotify properties are read-only views of the values cached by the
        /// NotificationSettings setter. Each is null until that setter runs, or when its template
        /// was missing.
        /// </summary>
        public string SettingNotifyEmailSubject
        {
            get
            {
                return _settingNotifyEmailSubject;
            }
        }
        public string SettingNotifyEmailBody
        {
            get
            {
                return _settingNotifyEmailBody;
            }
        }
        public string SettingNotifyEmailReplyToAddress
        {
            get
            {
                return _settingNotifyEmailReplyToAddress;
            }
        }
        public string SettingNotifyFacilityEmailSubject
        {
            get
            {
                return _settingNotifyFacilityEmailSubject;
            }
        }
        public string SettingNotifyFacilityEmailBody
        {
            get
            {
                return _settingNotifyFacilityEmailBody;
            }
        }
        public string SettingNotifyFacilityEmailReplyToAddress
        {
            get
            {
                return _settingNotifyFacilityEmailReplyToAddress;
            }
        }
        public string SettingNotifyVoice
        {
            get
            {
                return _settingNotifyVoice;
            }
        }
        public string SettingNotifyTxtSmsSubject
        {
            get
            {
                return _settingNotifyTxtSmsSubject;
            }
        }

        Dictionary<string, string> _dictSettingNotifyEmailSubject = new Dictionary<string, string>();

        private string _settingNotifyEmailSubject;

        private string _settingNotifyEmailBody;

        private string _settingNotifyEmailReplyToAddress;

        private string _settingNotifyFacilityEmailSubject;

        private string _settingNotifyFacilityEmailBody;

        private string _settingNotifyFacilityEmailReplyToAddress;

        private string _settingNotifyVoice;

        private string _settingNotifyTxtSmsSubject;

        /// <summary>
        /// decimal place precision for mileage calculation
        /// </summary>
        private int _mileagePrecision = 0;
        /// <summary>
        /// decimal place precision for mileage calculation
        /// </summary>
        public int MileagePrecision { get { return _mileagePrecision; } }

        /// <summary>
        /// Set only by the Settings setter: 0.15 when the setting is missing or not a number, and 0
        /// before settings load.
        /// </summary>
        private double _autoArriveDist;
        /// <summary>
        /// distance for determining arrival on auto arrival feature.
        /// </summary>
        public double AutoArriveDist { get { return _autoArriveDist; } }

        /// <summary>
        /// Require DOB field flag
        /// </summary>
        private bool _RequireClientDOB = false;
         /// <summary>
        /// Require DOB field flag
        /// </summary>
        public bool RequireClientDOB { get { return _RequireClientDOB; } }


        /// <summary>
        /// Require Phone Number field flag
        /// </summary>
        private bool _RequireClientPhoneNumber = false;
        /// <summary>
        /// Require Phone Number field flag
        /// </summary>
        public bool RequireClientPhoneNumber { get { return _RequireClientPhoneNumber; } }
       

        NEmployee _user;
        public NEmployee User
        {
            get
            {
                return _user;
            }
            // When a user has payee ids but no funding source ids, Int32.MinValue is added to
            // FundingSourceIds; the reverse case adds it to PayeeIds. After assignment, either
            // both lists are empty or both have entries. The lists on the assigned object are
            // changed in place, and a null user is stored without change.
            set
            {
                _user = value;

                if (_user != null)
                {
                    if (_user.PayeeIds.Count > 0 && _user.FundingSourceIds.Count == 0)
                    {
                        _user.FundingSourceIds.Add(Int32.MinValue);
                    }
                    if (_user.FundingSourceIds.Count > 0 && _user.PayeeIds.Count == 0)
                    {
                        _user.PayeeIds.Add(Int32.MinValue);
                    }
                }
            }
        }

        ObservableCollection<FundingSource> _fundingSourceList = null;
        Dictionary<int, FundingSource> _fundingSourceDict = null;
        /// <summary>
        /// Builds a new list on each read, holding the active sources whose Name is not "[BRK]". An
        /// unset FundingSourceList gives an empty list rather than null.
        /// </summary>
        public List<FundingSource> ActiveFundingSourceList
        {
            get 
            {
                if (FundingSourceList != null)
                {
                    return FundingSourceList.Where(x => x.Inactive == false && x.Name != "[BRK]").ToList();
                }
                else
                {
                    return new List<FundingSource>();
                }
            }
        }

        public ObservableCollection<FundingSource> FundingSourceList
        {
            get
            {
                return _fundingSourceList;
            }
            // Stores the list, then rebuilds _fundingSourceDict keyed by FundingSourceId.
            // Everything runs inside one try with an empty catch. A duplicate id stops the
            // dictionary part-way and skips the brokerage step. An unset User or
            // CompleteFundingSourceList also skips it silently. User must therefore be assigned
            // before this list for the brokerage id to be added.
            set
            {
                try
                {
                    _fundingSourceList = value;

                    _fundingSourceDict = new Dictionary<int, FundingSource>();
                    foreach (FundingSource fundingSource in _fundingSourceList)
                    {
                        _fundingSourceDict.Add(fundingSource.FundingSourceId, fundingSource);
                    }

                    //check to see if user has SV brokerage manager or user privileges
                    //if so, grant them access to see and/or submit a brokerage trip for funding source [BRK]
                    if (_user.FundingSourceIds.Count > 0)
                    {
                        // The [BRK] source is looked up in CompleteFundingSourceList, not in the
                        // list just assigned. Its id is appended to the user's FundingSourceIds
                        // only when the user already has at least one funding source id.
                        FundingSource brokerageFundingSource = CompleteFundingSourceList.Where(x => x.Name == "[BRK]").FirstOrDefault();
                        if (brokerageFundingSource != null)
                        {
                            _user.FundingSourceIds.Add(brokerageFundingSource.FundingSourceId);
                        }
                        
                    }
                }
                catch 
                {
                }
            }
        }
        /// <summary>
        /// Builds a new collection on every read, dropping only "[BRK]"; inactive sources remain.
        /// </summary>
        public ObservableCollection<FundingSource> FundingSourceListNoBRK
        {
            get
            {
                return _fundingSourceList.Where(x => x.Name != "[BRK]").ToObservableCollection();
            }
        }

        public Dictionary<int, FundingSource> FundingSourceDict
        {
            get
            {
                return _fundingSourceDict;
            }
        }

        Dictionary<int, NEmployee> _EmployeeDict = null;

        public Dictionary<int, NEmployee> EmployeeDict
        {
            get
            {
                return _EmployeeDict;
            }
        }
        public DateTime? HomePageSelectedDate { get; set; }
        public bool IsSuperUser { get; set; }

        /// <summary>
        /// Raises OnInitialDataLoad synchronously on the caller's thread; with no subscribers
        /// nothing happens.
        /// </summary>
        public void FireOnInitialDataLoad()
        {
            if (OnInitialDataLoad != null)
            {
                OnInitialDataLoad(this);
            }
        }
        /// <summary>
        /// Works like FireOnInitialDataLoad, for the completion event.
        /// </summary>
        public void FireOnInitialDataLoadComplete()
        {
            if (OnInitialDataLoadComplete != null)
            {
                OnInitialDataLoadComplete(this);
            }
        }

        /// <summary>
        /// Gets the default windows sount (asterisk)
        /// </summary>
        public System.Media.SystemSound SoundDefault { get { return System.Media.SystemSounds.Asterisk; } }

        public delegate void InitialDataLoad(object sender);
        public event InitialDataLoad OnInitialDataLoad;

        public delegate void InitialDataLoadComplete(object sender);
        public event InitialDataLoadComplete OnInitialDataLoadComplete;

        ObservableCollection<NEmployee> _EmployeeList = null;
        public ObservableCollection<NEmployee> EmployeeList
        {
            get
            {
                return _EmployeeList;
            }
            // Rebuilds _EmployeeDict keyed by EmployeeId inside a try whose empty catch leaves it
            // partly filled on a duplicate id. The driver list and DriverNameSummaryStringList are
            // then rebuilt from employees whose IsServiceTech is true, in list order. Each name
            // summary sits at the same position as its employee.
            set
            {
                _EmployeeList = value;

                try
                {
                    _EmployeeDict = new Dictionary<int, NEmployee>();
                    foreach (NEmployee employee in _EmployeeList)
                    {
                        _EmployeeDict.Add(employee.EmployeeId, employee);
                    }
                }
                catch
                {
                }

                DriverNameSummaryStringList = new ObservableCollection<string>();

                _DriverList = new ObservableCollection<NEmployee>();
                foreach (NEmployee employee in _EmployeeList.Where(x => x.IsServiceTech == true))
                {
                    _DriverList.Add(employee);
                    DriverNameSummaryStringList.Add(employee.NameSummary);
                }
            }
        }

        ObservableCollection<Customer> _CustomerList = null;
        public ObservableCollection<Customer> CustomerList
        {
            get
            {
                return _CustomerList;
            }
            set
            {
                _CustomerList = value;
            }
        }

        public Dictionary<string, System.Windows.Media.Color> TripOtherColorLookup = new Dictionary<string, System.Windows.Media.Color>();

        ObservableCollection<TripOther> _TripOtherList = null;
        public ObservableCollection<TripOther> TripOtherList
        {
            get
            {
                return _TripOtherList;
            }
            // Resets the colour lookup and all three string lists, then walks the entries ordered
            // by Value, so each dropdown list comes out sorted. An entry's Category picks the list
            // it joins; an entry of any other category adds only a colour.
            set
            {
                TripOtherColorLookup = new Dictionary<string, System.Windows.Media.Color>();
                _TripOtherList = value;

                TripOtherStringList = new ObservableCollection<string>();
                TripOther1StringList = new ObservableCollection<string>();
                TripOtherMultiStringList = new ObservableCollection<string>();
                foreach (TripOther tripOther in _TripOtherList.OrderBy(x => x.Value).ToList())
                {
                    GetColorValueForTripOther(tripOther);
                    AddToStringList(tripOther);
                }
            }
        }
        /// <summary>
        /// adding to unique string lists for tripOther dropdowns
        /// </summary>
        /// <param name="tripOther"></param>
        private void AddToStringList(TripOther tripOther)
        {
            // The category selects the target list; a category not named here adds nothing.
            switch (tripOther.Category)
            {
                case TripOther.TripOtherCarryOver.CarryOver:
                    TripOtherStringList.Add(tripOther.Value);

                    break;
                case TripOther.TripOtherCarryOver.CarryOver1:
                    TripOther1StringList.Add(tripOther.Value);
                    break;
                case TripOther.TripOtherCarryOver.CarryOverMulti:
                    TripOtherMultiStringList.Add(tripOther.Value);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Reads HexColor as one leading character followed by alpha, red, green and blue hex
        /// pairs, as the VehicleGroups setter does: "#80FF0000" gives a = 128, r = 255, g = 0, b =
        /// 0. Colours are keyed by Value, so when entries share a Value, the first one with a
        /// colour in Value order is kept. Entries without a HexColor get no colour.
        /// </summary>
        private void GetColorValueForTripOther(TripOther tripOther)
        {
            if (!string.IsNullOrEmpty(tripOther.HexColor) && !TripOtherColorLookup.ContainsKey(tripOther.Value))
            {
                string subStr = tripOther.HexColor.Substring(1);
                byte a = Convert.ToByte(subStr.Substring(0, 2), 16);
                byte r = Convert.ToByte(subStr.Substring(2, 2), 16);
                byte g = Convert.ToByte(subStr.Substring(4, 2), 16);
                byte b = Convert.ToByte(subStr.Substring(6, 2), 16);

                TripOtherColorLookup.Add(tripOther.Value, System.Windows.Media.Color.FromArgb(a, r, g, b));
            }
        }

        ObservableCollection<NCapacityTypeDetail> _capcityTypesDetail = null;
        public ObservableCollection<NCapacityTypeDetail> CapacityTypesDetail
        {
            get
            {
                return _capcityTypesDetail;
            }
            set
            {
                _capcityTypesDetail = value;
            }
        }

        public ObservableCollection<NSpaceTypeCount> SpaceTypeCountList
        {
            get;
            set;
        }


        /// <summary>
        /// Violation set used for batch scheduling.
        /// </summary>
        private NViolationSet _vioSetBatch;
        public NViolationSet VioSetBatch
        {
            get
            {
                return _vioSetBatch;
            }
            set
            {
                _vioSetBatch = value;
            }
        }

        /// <summary>
        /// Violation set used for single runs.
        /// </summary>
        private NViolationSet _vioSetSingle;
        public NViolationSet VioSetSingle
        {
            get
            {
                return _vioSetSingle;
            }
            set
            {
                _vioSetSingle = value;
            }
        }

        /// <summary>
        /// Violation set applied when scheduling until forced.
        /// </summary>
        private NViolationSet _vioSetForce;
        public NViolationSet VioSetForce
        {
            get
            {
                return _vioSetForce;
            }
            set
            {
                _vioSetForce = value;
            }
        }


        public List<NViolationSet> AllViolationSets { get; set; }

        ObservableCollection<NCapcityType> _capacityTypeList = null;
        public ObservableCollection<NCapcityType> CapacityTypeList
        {
            get
            {
                return _capacityTypeList;
            }
            set
            {
                _capacityTypeList = value;
            }
        }

        /// <summary>
        /// String-keyed lookup of space types. It and SpaceTypes start empty, and only assignments
        /// from outside replace them; nothing here fills them.
        /// </summary>
        public Dictionary<string, NSpaceType> SpaceTypeDictionary
        {
            get
            {
                return _dictSpaceType;
            }
            set
            {
                _dictSpaceType = value;
            }
        }
        public ObservableCollection<NSpaceType> SpaceTypes { get { return _spaceTypeList; } set { _spaceTypeList = value; } }
        private ObservableCollection<NSpaceType> _spaceTypeList = new ObservableCollection<NSpaceType>();

       
        public ObservableCollection<ApplicationLink> ApplicationLinks = new ObservableCollection<ApplicationLink>();


        private System.Collections.Generic.Dictionary<string, NSpaceType> _dictSpaceType = new Dictionary<string, NSpaceType>();
        /// <summary>
        /// Builds a two-column tooltip. Row 0 holds clickInstructions in grey italics across both
        /// columns. Rows 1 to 6 show label and value pairs for run, name, space type, address, time
        /// and comment. A row definition is added for each of the six rows even when its pair is
        /// skipped, and each pair stays on its fixed row number.
        /// </summary>
        public Grid CreateSchEventToolTip(SchEvent schEvent, string runName, string clickInstructions)
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            TextBlock tb = new TextBlock();
            tb.Text = clickInstructions;
            tb.FontStyle = System.Windows.FontStyles.Italic;
            tb.Foreground = new SolidColorBrush(Colors.DarkGray);
            tb.SetValue(Grid.ColumnSpanProperty, 2);
            tb.SetValue(Grid.RowProperty, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Margin = new Thickness(3, 2, 0, 3);
            grid.Children.Add(tb);

            TimeConverter timeConverter = new TimeConverter();
            for (int row = 1; row <= 6; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition());

                string left = string.Empty;
                string right = string.Empty;
                switch (row)
                {
                    case 1:
                        left = "Run:";
                        // A null or empty run name shows as "(unscheduled)".
                        right = (runName != null && runName.Length > 0) ? runName : "(unscheduled)";
                        break;
                    case 2:
                        left = "Name:";
                        right = schEvent.EventName;
                        break;
                    case 3:
                        left = "Space Type:";
                        right = schEvent.SpaceType == null ? string.Empty : schEvent.SpaceType; 
                        break;
                    case 4:
                        left = "Address:";
                        right = schEvent.EventLocation.Address;
                        break;
                    case 5:
                        // Pickups show NoSoonerThan. Drop-offs show NoLaterThan, labelled
                        // "Appointment", when it is set; otherwise they show ETA, or nothing.
                        // Events of any other type leave row 5 empty.
                        if (schEvent.EventType == RunEventEnum.RunEventType.Pickup)
                        {
                            left = "Pickup:";
                            right = timeConverter.Convert(schEvent.NoSoonerThan, Type.GetType("DateTime"), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
                        }
                        else if (schEvent.EventType == RunEventEnum.RunEventType.Dropoff)
                        {
                            if (schEvent.NoLaterThan != null && schEvent.NoLaterThan.HasValue)
                            {
                                left = "Appointment:";
                                right = timeConverter.Convert(schEvent.NoLaterThan, Type.GetType("DateTime"), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
                            }
                            else if (schEvent.ETA.HasValue)
                            {
                                left = "ETA:";
                                right = timeConverter.Convert(schEvent.ETA, Type.GetType("DateTime"), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
                            }
                        }
                        break;
                    case 6:
                        // Row 6 appears only when the comment has text.
                        if (schEvent.Comment != null && schEvent.Comment.Length > 0)
                        {
                            left = "Comment:";
                            right = schEvent.Comment;
                        }
                        break;

                    default:
                        break;
                }

                // Rows whose case set no label get no text blocks, but they keep their row
                // definition.
                if (left.Length > 0)
                {
                    TextBlock lblLeft = new TextBlock();
                    lblLeft.Text = left;
                    lblLeft.SetValue(Grid.ColumnProperty, 0);
                    lblLeft.SetValue(Grid.RowProperty, row);
                    lblLeft.Margin = new Thickness(3, 2, 0, 3);

                    TextBlock lblRight = new TextBlock();
                    lblRight.Text = right;
                    lblRight.FontWeight = FontWeights.Bold;
                    lblRight.SetValue(Grid.ColumnProperty, 1);
                    lblRight.SetValue(Grid.RowProperty, row);
                    lblRight.Margin = new Thickness(3, 2, 0, 3);

                    grid.Children.Add(lblLeft);
                    grid.Children.Add(lblRight);
                }
            }

            return grid;
        }

        /// <summary>
        /// Builds a tooltip for a run from its events and the run's last GPS ping. The run is cast
        /// to SchRun for the driver, the run name and the ping. Any exception, including a failed
        /// cast, is swallowed, and the grid built so far is returned. Only fields that produce a
        /// label take a row through currentRow, so skipped fields leave no gaps.
        /// </summary>
        public Grid CreateGPSPingToolTip(IRun myRun, bool hidePrevAndNextEvent = false)
        {

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            try
            {
                if (myRun == null)
                {
                    grid.RowDefinitions.Add(new RowDefinition());

                    TextBlock lblLeft = new TextBlock();
                    lblLeft.Text = "Error";
                    lblLeft.SetValue(Grid.ColumnProperty, 0);
                    lblLeft.SetValue(Grid.RowProperty, 0);
                    lblLeft.Margin = new Thickness(3, 2, 0, 3);
                    
                    TextBlock lblRight = new TextBlock();
                    lblRight.Text = "(run null)";
                    lblRight.FontWeight = FontWeights.Bold;
                    lblRight.SetValue(Grid.ColumnProperty, 1);
                    lblRight.SetValue(Grid.RowProperty, 1);
                    lblRight.Margin = new Thickness(3, 2, 0, 3);

                    grid.Children.Add(lblLeft);
                    grid.Children.Add(lblRight);
                }
                else
                {
                    // get onBoard off of last event that has actual performed time
                    IRunEvent lastValid = myRun.Events.Where(x => x.ArriveDateTime.HasValue || x.PerformDateTime.HasValue).LastOrDefault();
                    
                    // get the next event that is still in the future
                    IRunEvent nextEvent = myRun.Events.Where(x => (!x.ArriveDateTime.HasValue || !x.PerformDateTime.HasValue) && x.IsCanceled == false).FirstOrDefault();

                    // The on-board count and last event name come from the last event with an
                    // arrive or perform time. The next event is the first uncancelled event
                    // missing either time. With no such events, onBoard stays 0 and both names
                    // stay "N/A". Example: A and B are done and C is arrived but not performed, so
                    // last and next are both C.
                    int onBoard = 0;
                    string lastEventName = "N/A";
                    string nextEventName = "N/A";
                    if (lastValid != null)
                    {
                        onBoard = lastValid.OnBoard;
                        lastEventName = lastValid.EventName;
                    }
                    if (nextEvent != null)
                    {
                        nextEventName = nextEvent.EventName;
                    }

                    
                    int currentRow = 0;
                    for (int field = 0; field < 9; field++)
                    {
                        string left = string.Empty;
                        string right = string.Empty; ;
                        switch (field)
                        {
                            case 0:
                                left = "Driver:";
                                right = ((SchRun)myRun).DriverFirstName + " " + ((SchRun)myRun).DriverLastName;
                                break;
                            case 1:
                                left = "Run:";
                                right = ((SchRun)myRun).RunName;
                                break;
                            case 2:
                                // When hidePrevAndNextEvent is set, fields 2 and 4 get no label,
                                // so those rows are not created.
                                if (!hidePrevAndNextEvent)
                                {
                                    left = "Last Event:";
                                    right = lastEventName;
                                    break;
                                }
                                break;
                            case 3:
                                left = "On Board:";
                                right = onBoard.ToString();
                                break;
                            case 4:
                                if (!hidePrevAndNextEvent)
                                {
                                    left = "Next Event:";
                                    right = nextEventName;
                                    break;
                                }
                                break;
                            case 5:
                                // With no last ping, fields 5 to 8 give empty labels and no rows.
                                // The tooltip then ends after On Board, or after Next Event when
                                // that is shown.
                                left = ((SchRun)myRun).LastPing == null ? string.Empty : "Time:";
                                right = ((SchRun)myRun).LastPing == null ? string.Empty : ((SchRun)myRun).LastPing.DateTime.ToString("HH:mm:ss");
                                break;
                            case 6:
                                left = ((SchRun)myRun).LastPing == null ? string.Empty : "Speed:";
                                // Speed and altitude are shown with no decimals through "f0", so a
                                // speed of 34.6 shows as "35 mph".
                                right = ((SchRun)myRun).LastPing == null ? string.Empty : ((SchRun)myRun).LastPing.Speed.ToString("f0") + " mph";
                                break;
                            case 7:
                                left = ((SchRun)myRun).LastPing == null ? string.Empty : "Direction:";
                                right = ((SchRun)myRun).LastPing == null ? string.Empty : ((SchRun)myRun).LastPing.Direction;
                                break;
                            case 8:
                                left = ((SchRun)myRun).LastPing == null ? string.Empty : "Altitude:";
                                right = ((SchRun)myRun).LastPing == null ? string.Empty : ((SchRun)myRun).LastPing.Altitude.ToString("f0");
                                break;
                            case 9:
                                left = ((SchRun)myRun).LastPing == null ? string.Empty : "MDCID:";
                                right = ((SchRun)myRun).LastPing == null ? string.Empty : ((SchRun)myRun).LastPing.MDCID.ToString();
                                break;
                                default:
                                break;
                        }

                        if (left.Length > 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());

                            TextBlock lblLeft = new TextBlock();
                            lblLeft.Text = left;
                            lblLeft.SetValue(Grid.ColumnProperty, 0);
                            lblLeft.SetValue(Grid.RowProperty, currentRow);
                            lblLeft.Margin = new Thickness(3, 2, 0, 3);

                            TextBlock lblRight = new TextBlock();
                            lblRight.Text = right;
                            lblRight.FontWeight = FontWeights.Bold;
                            lblRight.SetValue(Grid.ColumnProperty, 1);
                            // currentRow++ gives the value the current row and then advances. The
                            // label and value share a row, and the next pair moves down one.
                            lblRight.SetValue(Grid.RowProperty, currentRow++);
                            lblRight.Margin = new Thickness(3, 2, 0, 3);

                            grid.Children.Add(lblLeft);
                            grid.Children.Add(lblRight);
                        }
                    }
                }
            }
            catch
            {
            }
            return grid;
        }

        /// <summary>
        /// Expects "#RRGGBB": characters 1 to 6 hold the red, green and blue pairs, and alpha is
        /// always 255. Example: "#336699" gives (255, 51, 102, 153). Unlike the eight-digit strings
        /// read by the VehicleGroups and TripOtherList setters, no alpha pair is read. A shorter
        /// string makes Substring throw.
        /// </summary>
        public Color GetColorFromHexa(string hexaColor)
        {
            return Color.FromArgb(255,
                Convert.ToByte(hexaColor.Substring(1, 2), 16),
                Convert.ToByte(hexaColor.Substring(3, 2), 16),
                Convert.ToByte(hexaColor.Substring(5, 2), 16)
                );
        }
        /// <summary>
        /// strips fractions from timespans.  to keep it in normal hh:mm:ss format
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public string FormatTimeSpan(TimeSpan ts)
        {
            // TimeSpan.ToString prints fractions after a dot, as in "01:02:03.4560000". Keeping
            // the text before the first dot gives "01:02:03".
            return ts.ToString().Split('.')[0];
        }

        /// <summary>
        /// Lists an enum's members by reflection, since an enum's named values are its public
        /// static literal fields. A non-enum T throws ArgumentException. GetEnumStrings returns the
        /// matching names the same way.
        /// </summary>
        public static T[] GetEnumValues<T>()
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new ArgumentException(String.Format("Type '{0}' is not an enum", enumType.Name));
            }

            return enumType.GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(field => field.IsLiteral)
                .Select(field => (T)field.GetValue(null))
                .ToArray();
        }

        /// <summary>
        /// Gets a list of string, that represent the names of the enum values
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string[] GetEnumStrings<T>()
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new ArgumentException(String.Format("Type '{0}' is not an enum", enumType.Name));
            }

            return enumType.GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(field => field.IsLiteral)
                .Select(field => field.Name)
                .ToArray();
        }

        /// <summary>
        /// Copies the latitude, longitude and AddressSummary into a Bing Maps REST waypoint;
        /// EventLocation must be set.
        /// </summary>
        public BingMapsRESTToolkit.SimpleWaypoint SchEventToWaypoint(CymeVel.Model.SchEvent schEvent)
        {
            BingMapsRESTToolkit.SimpleWaypoint w = new BingMapsRESTToolkit.SimpleWaypoint()
            {
                Coordinate = new Coordinate()
                {
                    Latitude = schEvent.EventLocation.Latitude,
                    Longitude = schEvent.EventLocation.Longitude
                },
                Address = schEvent.EventLocation.AddressSummary
            };
            return w;
        }

        public double? SchDataGridColWidth { get; set; }

        public double? SchDataGridRowHeight { get; set; }

        /// <summary>
        /// Builds a fixed five-row tooltip for a single ping: time, speed in mph, direction,
        /// altitude and MDC id. Each pair sits on the row matching its case number. myPing must not
        /// be null, since every field is read without a check.
        /// </summary>
        public Grid CreateGPSPingToolTip(GPSPing myPing)
        {

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            for (int row = 0; row < 5; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition());

                string left = string.Empty;
                string right = string.Empty; ;
                switch (row)
                {
                    case 0:
                        left = "Time:";
                        right = myPing.DateTime.ToString("HH:mm:ss");
                        break;
                    case 1:
                        left = "Speed:";
                        right = myPing.Speed.ToString("f0") + " mph";
                        break;
                    case 2:
                        left = "Direction:";
                        right = myPing.Direction;
                        break;
                    case 3:
                        left = "Altitude:";
                        right = myPing.Altitude.ToString("f0");
                        break;
                    case 4:
                        left = "MDCID:";
                        right = myPing.MDCID.ToString();
                        break;
                    default:
                        break;
                }
                if (left.Length > 0)
                {
                    TextBlock lblLeft = new TextBlock();
                    lblLeft.Text = left;
                    lblLeft.SetValue(Grid.ColumnProperty, 0);
                    lblLeft.SetValue(Grid.RowProperty, row);
                    lblLeft.Margin = new Thickness(3, 2, 0, 3);

                    TextBlock lblRight = new TextBlock();
                    lblRight.Text = right;
                    lblRight.FontWeight = FontWeights.Bold;
                    lblRight.SetValue(Grid.ColumnProperty, 1);
                    lblRight.SetValue(Grid.RowProperty, row);
                    lblRight.Margin = new Thickness(3, 2, 0, 3);

                    grid.Children.Add(lblLeft);
                    grid.Children.Add(lblRight);
                }
            }

            return grid;
        }

        /// <summary>
        /// Has no setter. Only an EmployeeList assignment rebuilds it, and it is null before that.
        /// </summary>
        public ObservableCollection<NEmployee> DriverList
        {
            get
            {
                return _DriverList;
            }

        }
        /// <summary>
        /// Like the other proxy and client methods, returns a new client on each call; nothing here
        /// keeps or closes it.
        /// </summary>
        public SVServiceReference2.Service2Client GetService2Proxy()
        {
            return new CymeVel.SVServiceReference2.Service2Client();
        }
        public ReportService.ReportingServiceClient GetReportServiceClient()
        {
            return new CymeVel.ReportService.ReportingServiceClient();
        }

        private ObservableCollection<string> _TimeZoneStringList;
        public ObservableCollection<string> TimeZoneStringList
        {
            get
            {
                return _TimeZoneStringList;
            }
            set
            {
                _TimeZoneStringList = value;

            }
        }

        private ObservableCollection<SVTimeZoneInfo> _TimeZoneList;
        public ObservableCollection<SVTimeZoneInfo> TimeZoneList
        {
            get
            {
                return _TimeZoneList;
            }
            set
            {
                _TimeZoneList = value;


            }
        }

        /// <summary>
        /// Sets the security protocol and the unhandled exception handler at startup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // set SecurityProtocol
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Current exception handling event
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            // Runs after the security protocol and the exception handler are set, so later startup
            // steps already fall under that handler.
            ObjToLock = new object();

            // The map controls and the Bing requests read the map key from this resource.
            Resources["MapCredentials"] = new ApplicationIdCredentialsProvider(BingMapKey);

            // The trip-offers service is named by a setting; the main timer keeps IncomingTripOffers
            // filled once login has started it.
            string tripOffersUrl = System.Configuration.ConfigurationManager.AppSettings["TripOffersUrl"];
            // The offers service address is exported as an environment variable only when the
            // setting has a value. This happens before the TripOfferTool is created.
            if (!string.IsNullOrEmpty(tripOffersUrl))
            {
                Environment.SetEnvironmentVariable(DaltaLio.SDK.AppEnvironment.URL_SETTING, tripOffersUrl);
            }
            tripOfferTool = new SVInfrastructure.SvShared.TripOfferTool(DaltaLio.SDK.AppEnvironment.PRODUCTION);
            // The timer is created here but not started; StartTripOfferPolling starts it after
            // login. Its Tick handler is the only code here that fills IncomingTripOffers.
            tripOfferMainTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            tripOfferMainTimer.Tick += tripOfferMainTimer_Tick;
        }

        #region Trip offers

        public SVInfrastructure.SvShared.TripOfferTool tripOfferTool { get; set; }

        /// <summary>
        /// Refreshes IncomingTripOffers every minute after login; the trip offers window stops it
        /// while it is open and starts it again when it closes.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer tripOfferMainTimer { get; set; }

        /// <summary>The client's key for the trip-offers service.</summary>
        public string TripOfferApiKey
        {
            // Null until ClientData is set, which also keeps the offers timer from fetching.
            get { return ClientData == null ? null : ClientData.APIKey; }
        }

        /// <summary>The first page of the offers queue, shared with the trip offers window.</summary>
        public List<DaltaLio.Models.TripModel> IncomingTripOffers { get; } = new List<DaltaLio.Models.TripModel>();

        public List<Guid> AcceptedTripOfferGuids { get; } = new List<Guid>();

        public List<Guid> RejectedTripOfferGuids { get; } = new List<Guid>();

        /// <summary>
        /// Stops fetches from overlapping. DispatcherTimer ticks run on the UI thread, but the
        /// await lets another tick start while a request is still pending.
        /// </summary>
        private bool _fetchingTripOffers;

        /// <summary>Starts the offers timer after login when the client has a key for the service.</summary>
        public void StartTripOfferPolling()
        {
            // Fetches once right away, so the list is filled at login instead of a minute later,
            // then starts the one-minute timer. With no key, neither happens.
            if (!string.IsNullOrEmpty(TripOfferApiKey))
            {
                tripOfferMainTimer_Tick(this, EventArgs.Empty);
                tripOfferMainTimer.Start();
            }
        }

        /// <summary>
        /// Reads page 1 of the offers queue for the client's key and replaces the shared list with
        /// it. The list is cleared only after the request returns, so a failed request keeps the
        /// previous offers. A null page or null data leaves the list empty. The flag is reset in
        /// finally, so a failure does not block later ticks.
        /// </summary>
        private async void tripOfferMainTimer_Tick(object sender, EventArgs e)
        {
            if (_fetchingTripOffers || string.IsNullOrEmpty(TripOfferApiKey))
            {
                return;
            }
            _fetchingTripOffers = true;
            try
            {
                DaltaLio.Models.PagedResultModel<DaltaLio.Models.TripModelDetailed> page = await tripOfferTool.GetTripsInOfferQueueForApiAsync(TripOfferApiKey, 1);
                IncomingTripOffers.Clear();
                if (page != null && page.Data != null)
                {
                    IncomingTripOffers.AddRange(page.Data);
                }
            }
            catch
            {
                // an unreachable service leaves the last list; the next tick tries again
            }
            finally
            {
                _fetchingTripOffers = false;
            }
        }

        #endregion

        #region Login, web login and update check

        /// <summary>Read by the backup: when set, the workbook gets no Unscheduled sheet. Nothing sets it yet.</summary>
        public bool IsPrinoVoOnly { get; set; }

        public string LoginId { get; set; }

        public string LoginPassword { get; set; }

        /// <summary>The bearer token of the last login; SimpleMessageInspector sends and refreshes it.</summary>
        public JwtTokenResource JwtToken { get; set; }

        public bool WebLoginSuccessful { get; set; }

        /// <summary>Set when the session is ended for the user (expired token), so no backup is written on close.</summary>
        public bool isForcedClose { get; set; }

        private bool? _canRenderWebComponent;

        /// <summary>True when the WebView2 runtime is installed, so the web login and web pages can show.</summary>
        public bool CanRenderWebComponent
        {
            get
            {
                // Checked once per run. The first read asks WebView2 for the installed runtime
                // version and caches the answer. A missing runtime throws, and false is cached.
                if (!_canRenderWebComponent.HasValue)
                {
                    try
                    {
                        _canRenderWebComponent = !string.IsNullOrEmpty(Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString());
                    }
                    catch
                    {
                        _canRenderWebComponent = false;
                    }
                }
                return _canRenderWebComponent.Value;
            }
        }

        /// <summary>The folder the program runs from; the MSI updater and its version file sit there.</summary>
        public string ApplicationDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>Where the installer's version file and package are published (a setting).</summary>
        public string MSIRemoteUrl
        {
            // Read from the app configuration on every access; null when the key is absent.
            get { return System.Configuration.ConfigurationManager.AppSettings["MSIRemoteUrl"]; }
        }

        public string MSIRemoteFile
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["MSIRemoteFile"]; }
        }

        /// <summary>The user's data folder for this program (settings file, web view data); made on first use.</summary>
        public string AppDataFolder
        {
            get
            {
                // Builds a fixed folder path under the user's local application data.
                // CreateDirectory does nothing when the folder already exists, so each read
                // returns an existing folder.
                string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalbeVan");
                System.IO.Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The WebView2 user data folder.</summary>
        public string WebDirectory
        {
            get { return System.IO.Path.Combine(AppDataFolder, "WebView2"); }
        }

        #endregion

        ObservableCollection<DriverNoShowReason> _driverNoShowReasons = new ObservableCollection<DriverNoShowReason>();
        /// <summary>Filled from the startup info at login.</summary>
        public ObservableCollection<DriverNoShowReason> DriverNoShowReasons
        {
            get { return _driverNoShowReasons; }
            // A null assignment is replaced by an empty collection, so DriverNoShowReasons and
            // DriverNoShowReasonStringList never give null.
            set { _driverNoShowReasons = value ?? new ObservableCollection<DriverNoShowReason>(); }
        }

        /// <summary>
        /// The highest keys handed out so far for rows not yet saved; new rows take the next one
        /// as a negative id (SupportingData's capacity details).
        /// </summary>
        public class IdNumbers
        {
            public int MaxCapColateralKeyNo { get; set; }
        }

        public IdNumbers MaxIdNumbersTable { get; } = new IdNumbers();

        public IEnumerable<string> DriverNoShowReasonStringList
        {
            // A deferred LINQ query that reads the collection each time it is enumerated, so
            // reasons added later appear.
            get { return DriverNoShowReasons.Select(x => x.Reason); }
        }

        #region Handling Unhandled Exception

        void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ShowUnhandeledException(e);
        }

        /// <summary>
        /// Marks every unhandled UI-thread exception as handled, so WPF does not end the program.
        /// The counter rises only while a user is logged in, no report is being sent, and fewer
        /// than 100 exceptions have been counted, so it never exceeds 100. The empty catch keeps
        /// the handler itself from throwing.
        /// </summary>
        private void ShowUnhandeledException(System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                // indicate we've handled the error, this removes the WPF popup message
                e.Handled = true;

                if (e.Exception != null && !_sendingExceptionReport && User != null && _numExceptionForClient < 100)
                {
                    _numExceptionForClient++;
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Clears the sending flag when the report call completes, so ShowUnhandeledException
        /// counts exceptions again.
        /// </summary>
        private void emailErrorClient_EmailClientErrorCompleted(object sender, CymeVel.ReportService.EmailClientErrorCompletedEventArgs e)
        {
            _sendingExceptionReport = false;
        }
        /// <summary>
        /// Gets or sets allow time keeping
        /// </summary>
        public bool AllowTimeKeeping { get; set; }

        public bool AllowTimeZoneCalcForWillCall { get; set; }

        /// <summary>
        /// Gets or sets ProximityAlertsMinutesBeforeETA, default is 15 min.
        /// </summary>
        public int _ProximityAlertsMinutesBeforeETA { get; set; }

        string handleUnhandedExcptions;
        public string HandleUnhandedExcptions
        {
            set
            {
                handleUnhandedExcptions = value;
            }
            get
            {
                return handleUnhandedExcptions;
            }
        }

        /// <summary>
        /// SET BY SETTINGS, ALLOW CHARGE UPDATE
        /// </summary>
        public bool ChargeControlAllowUpdate { get; set; }

        /// <summary>
        /// SET BY SETTING, SHOW DEFAULT DRIVER
        /// </summary>
        public bool ShowDefaultDriver { get; set; }

        // active employees that are service techs, filled by the EmployeeList setter
        ObservableCollection<NEmployee> _DriverList;


        #region BackupRestore
        /// <summary>
        /// The FundingSourceList setter searches this list for the "[BRK]" source. It must be
        /// assigned before that list for the brokerage id to reach the user.
        /// </summary>
        public List<FundingSource> CompleteFundingSourceList { get; set; }
        #endregion BackupRestore
        // logisticare
        public int LogisticareDownloadNotificationCode { get; internal set; }

        /// <summary>
        /// Returns true if an active funding source named LogistiCare
        /// (optionally the one with the given id) has UseATMSNewApi set.
        /// </summary>
        public bool IsLogisticareUseNewAPI(int? fundingSourceId = null)
        {
            // Matches on the upper-cased name containing the fixed text, so letter case does not
            // matter, among active non-"[BRK]" sources with UseATMSNewApi above 0. With an id,
            // only that source counts; without one, any match does. With no funding sources
            // loaded, the result is false.
            bool logisticareUseNewAPI = false;
            if (fundingSourceId == null)
            {
                logisticareUseNewAPI = (from FundingSource fundingSource in this.ActiveFundingSourceList
                                        where fundingSource.Name.ToUpper().Contains("LOGISTICARE") &&
                                        fundingSource.UseATMSNewApi > 0
                                        select fundingSource).ToList().Count > 0;
            }
            else
            {
                logisticareUseNewAPI = (from FundingSource fundingSource in this.ActiveFundingSourceList
                                        where fundingSource.Name.ToUpper().Contains("LOGISTICARE") &&
                                        fundingSource.FundingSourceId == (int)fundingSourceId &&
                                        fundingSource.UseATMSNewApi > 0
                                        select fundingSource).ToList().Count > 0;
            }
            return logisticareUseNewAPI;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Only the service bus tool is cleaned up on exit, and only when one was created.
            if (ServiceBusTool != null)
            {
                ServiceBusTool.Cleanup();
            }
        }

        /// <summary>
        /// Holds DateTime.MinValue until it is assigned.
        /// </summary>
        DateTime _modiveCareStartDate = DateTime.MinValue; //the date from which ModivCare is used instead of LogistiCare
        public DateTime ModivCareStartDate
        {
            get
            {
                return _modiveCareStartDate;
            }
            set
            {
                _modiveCareStartDate = value;
            }
        }
    }
}
