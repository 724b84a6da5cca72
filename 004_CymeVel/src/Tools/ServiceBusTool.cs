/*
 * Connects the desktop client to a Service Bus topic for its client id, receives trip, run, driver
 * and reference-data notifications and turns each into a .NET event. Initalize sets up the topic,
 * a forwarding subscription, a per-user subscription filtered by client id, and a message pump
 * that feeds OnMessage. OnMessage reads the message properties into a TripMsgInfo, completes the
 * message, then switches on the "Action" property to pick the event. For trip changes and
 * additions it first fetches the trip through the report service and parks the result in static
 * fields, which SBUpdateTrip and CreateNewlyAddedTrips later read. Cleanup closes both clients and
 * deletes this user's subscription.
 */
using DaltaLio.SDK;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using CymeVel.Model;
using CymeVel.ReportService;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// A single instance handles one client id and one user, but the edited and added trip results
    /// are kept in static fields, so they are shared by every instance.
    /// </summary>
    public class ServiceBusTool
    {
        /// <summary>
        /// Every delegate takes one object: OnMessage passes a TripMsgInfo, OnGPSMessage a
        /// GPSMsgInfo, and Initalize passes plain status strings to InitStatusChange. Subscribers
        /// must cast the argument to the type for that event.
        /// </summary>
        public delegate void SBTripChange(object sender);
        public delegate void SBTripLock(object sender);
        public delegate void SBTripUnlock(object sender);
        public delegate void SBRunChange(object sender);
        public delegate void SBBatchScheduleComplete(object sender);
        public delegate void SBRunReorder(object sender);
        public delegate void SBRunPullout(object sender);
        public delegate void SBRunPullin(object sender);

        public delegate void SBTripUnschedule(object sender);
        public delegate void SBTripForce(object sender);
        public delegate void SBTripAddNew(object sender);
        public delegate void SBEventArrive(object sender);
        public delegate void SBEventUnarrive(object sender);
        public delegate void SBEventPerform(object sender);
        public delegate void SBEventUnperform(object sender);
        public delegate void SBGPS(object sender);
        public delegate void SBDriverRequestCancel(object sender);
        public delegate void SBDriverInsertedBreak(object sender);
        public delegate void SBDriverMessage(object sender);
        public delegate void SBRunLogin(object sender);
        public delegate void SBMsgAck(object sender);
        public delegate void SBTripScheduled(object sender);
        public delegate void SBTripCanceled(object sender);
        public delegate void SBTripUnCanceled(object sender);
        public delegate void SBTripWillCallToReady(object sender);
        public delegate void InitStatusChange(object sender);
        public delegate void SBDriverReorder(object sender);
        public delegate void SBDriverAckMessage(object sender);
        public delegate void SBTripDryRun(object sender);
        public delegate void SBTripUndoDryRun(object sender);

        public delegate void SBCreateVehicle(object sender);
        public delegate void SBUpdateVehicle(object sender);
        public delegate void SBDeleteVehicle(object sender);

        public delegate void SBCreateSpaceType(object sender);
        public delegate void SBUpdateSpaceType(object sender);
        public delegate void SBDeleteSpaceType(object sender);

        public delegate void SBCreateEmployee(object sender);
        public delegate void SBUpdateEmployee(object sender);
        public delegate void SBDeleteEmployee(object sender);

        public delegate void SBSendFundingSourceMessage(object sender);

        public delegate void SBRefreshForRouteChange(object sender);

        public delegate void SBUpdateTrips(object sender);
        public delegate void SBRemoveTrip(object sender);
        public delegate void SBRemoveTrips(object sender);

        /// <summary>
        /// Holds the subscription name chosen in Initalize. OnMessage's TripsAddNew case splits it
        /// on '-' to get this user's part, so it stays null until Initalize has run.
        /// </summary>
        private string _subName;
        /// <summary>
        /// Set in Initalize to the user name after RemoveSpecialCharacters and Trim. It is the same
        /// text used as the third dash-separated part of the subscription name.
        /// </summary>
        private string _LocalServiceBusUserName = null;
        public string SubscriptionName
        {
            get { return _subName; }
        }
        public string LocalServiceBusUserName
        {
            get { return _LocalServiceBusUserName; }
        }

        /// <summary>
        /// Created in Initalize and closed in Cleanup. It is exposed through the TopicClient
        /// property so other code can publish to this client's topic.
        /// </summary>
        private TopicClient _sendClient;
        /// <summary>
        /// Receives only messages whose CorrelationId equals the client id, because of the filter
        /// set in Initalize. Cleanup closes it and uses it being non-null to tell whether setup
        /// ran.
        /// </summary>
        private SubscriptionClient _tripsSubscriptionClient;
        private string _svClientId;
        private string _userName;

        /// <summary>
        /// The constructor appends the client id, so client 42 gets the topic "trips42".
        /// </summary>
        private string _tripsTopicName = "trips";

        public TopicClient TopicClient { get { return _sendClient; } }
        public string SVClientId
        {
            get { return _svClientId; }
        }

        /// <summary>
        /// Static, so it is shared by all instances. GetTripProxy_GetSpecificTripCompleted writes
        /// it before raising SBOnTripChange, and SBUpdateTrip reads it, so it holds the trip from
        /// the most recent lookup to complete.
        /// </summary>
        public static NSchTrip _editedTrip;
        /// <summary>
        /// Overwritten by each TripChange lookup's completion lambda just before the handler reads
        /// it. Its value therefore belongs to whichever lookup completed last.
        /// </summary>
        private TripMsgInfo _msgInfoTripChange;
        private TripMsgInfo _msgInfoTripAdd;
        /// <summary>
        /// Static list filled by the add-lookup completion handlers before SBOnTripAddNew fires.
        /// CreateNewlyAddedTrips wraps it, so it must be read from that event, after it is filled.
        /// </summary>
        public static List<NSchTrip> _addedTrips;

        public event SBTripLock SBOnTripLock;
        public event SBTripUnlock SBOnTripUnlock;
        public event SBTripChange SBOnTripChange;
        public event SBRunReorder SBOnRunReorder;
        public event SBTripUnschedule SBOnTripUnschedule;
        public event SBTripForce SBOnTripForce;
        public event SBTripAddNew SBOnTripAddNew;
        public event SBEventArrive SBOnEventArrive;
        public event SBEventUnarrive SBOnEventUnarrive;
        public event SBEventPerform SBOnEventPerform;
        public event SBEventUnperform SBOnEventUnperform;
        public event SBRunPullout SBOnRunPullout;
        public event SBRunPullin SBOnRunPullin;
        public event SBDriverRequestCancel SBOnDriverRequestCancel;
        public event SBDriverMessage SBOnSBDriverMessage;
        public event SBRunLogin SBOnRunLogin;
        public event SBRunChange SBDOnRunChange;
        public event SBTripScheduled SBOnTripScheduled;
        public event SBTripCanceled SBOnTripCanceled;
        public event SBTripUnCanceled SBOnTripUnCanceled;
        public event SBTripWillCallToReady SBOnTripWillCallToReady;
        public event SBBatchScheduleComplete SBOnBatchScheduleComplete;
        public event SBGPS SBOnGPS;
        public event SBDriverReorder SBOnDriverReorder;
        public event SBDriverInsertedBreak SBOnDriverInsertedBreak;
        public event SBDriverAckMessage SBDOnDriverAckMessage;
        public event SBMsgAck SBDOnSBMsgAck;
        public event SBTripDryRun SBDOnTripDryRun;
        public event SBTripUndoDryRun SBDOnTripUndoDryRun;

        public event SBCreateVehicle SBDOnCreateVehicle;
        public event SBUpdateVehicle SBDOnUpdateVehicle;
        public event SBDeleteVehicle SBDOnDeleteVehicle;

        public event SBCreateSpaceType SBDOnCreateSpaceType;
        public event SBUpdateSpaceType SBDOnUpdateSpaceType;
        public event SBDeleteSpaceType SBDOnDeleteSpaceType;

        public event SBCreateEmployee SBDOnCreateEmployee;
        public event SBUpdateEmployee SBDOnUpdateEmployee;
        public event SBDeleteEmployee SBDOnDeleteEmployee;

        public event SBSendFundingSourceMessage SBOnSendFundingSourceMessage;
        public event SBRefreshForRouteChange SBOnRefreshForRouteChange;
        /// <summary>
        /// Raised only from Initalize, with progress strings such as "Creating topic...". Because
        /// setup runs inside Task.Run, it fires on a worker thread.
        /// </summary>
        public event InitStatusChange OnInitStatusChange;

        public event SBUpdateTrips SBOnUpdateTrips;
        public event SBRemoveTrip SBOnRemoveTrip;
        public event SBRemoveTrips SBOnRemoveTrips;

        /// <summary>
        /// Every per-client topic gets a subscription with this fixed name. It forwards all of that
        /// topic's messages to the topic named in _allTripsTopicName.
        /// </summary>
        private static string _allTripsSubscriptionName = "AllTripsForwarding";
        private static string _allTripsTopicName = "AllTrips";
        /// <summary>
        /// Kept from Initalize so Cleanup can build a NamespaceManager to delete the subscription.
        /// </summary>
        private string _useConnString;

        /// <summary>
        /// Only stores identity data, so the object can't send or receive until Initalize has
        /// completed.
        /// </summary>
        public ServiceBusTool(int svClientId, string userName)
        {
            this._svClientId = svClientId.ToString();

            // This runs once per instance, so the topic name carries exactly one client id suffix.
            _tripsTopicName += _svClientId;

            _userName = userName;
        }

        /// <summary>
        /// Runs all setup inside Task.Run because the NamespaceManager and client calls here are
        /// synchronous. The steps must run in this order: the topic has to exist before the send
        /// client, subscriptions and subscription client are created against it. When the guard is
        /// false, nothing is set up and the clients stay null.
        /// </summary>
        public async Task Initalize(string serviceBussConnString)
        {
            await Task.Run(() =>
            {
                // Setup only happens when DisableDispatchRefresh is true; IsBetaClient returns
                // that same flag.
                if (IsBetaClient() && App.Current.DisableDispatchRefresh)
                {
                    _useConnString = serviceBussConnString;

                    // A null or empty argument falls back to the built-in connection string, so
                    // setup always has one to use.
                    if (string.IsNullOrEmpty(_useConnString))
                        _useConnString = @"Endpoint=sb://messaging-host.example/;SharedAccessKeyName=RootManageSharedAccessKey;SharedAccessKey=<shared-access-key>";

                    // This is a static ServiceBusEnvironment setting, so it switches every Service
                    // Bus client in the process to HTTPS, not just this one.
                    ServiceBusEnvironment.SystemConnectivity.Mode = ConnectivityMode.Https;

                    OnInitStatusChange?.Invoke("Creating namespace...");

                    var namespaceManager = NamespaceManager.CreateFromConnectionString(_useConnString);

                    // Creates the topic only when it is missing, so several users of the same
                    // client share one topic.
                    if (!namespaceManager.TopicExists(_tripsTopicName))
                    {
                        OnInitStatusChange?.Invoke("Creating topic...");
                        namespaceManager.CreateTopic(_tripsTopicName);
                    }

                    OnInitStatusChange?.Invoke("Creating send client...");
                    _sendClient = TopicClient.CreateFromConnectionString(_useConnString, _tripsTopicName);

                    var user = _userName;
                    // Builds the date as yyyyMMdd with zero padding, for example an 8-character
                    // text where month 3 becomes "03". With it, names created on different days
                    // never clash.
                    var dateText = DateTime.Today.Year.ToString("D4") + DateTime.Today.Month.ToString("D2") + DateTime.Today.Day.ToString("D2");

                    // The cleaned name becomes the third dash-separated part of the subscription
                    // name, which OnMessage later reads back as the message originator.
                    var userAdj = UtilTool.RemoveSpecialCharacters(user).Trim();
                    _LocalServiceBusUserName = userAdj;

                    // Creates the shared forwarding subscription once per topic. Its errors are
                    // swallowed, so a failure here, including losing a creation race with another
                    // user, does not stop setup.
                    if (!namespaceManager.SubscriptionExists(_tripsTopicName, _allTripsSubscriptionName))
                    {
                        var subDes = new SubscriptionDescription(_tripsTopicName, _allTripsSubscriptionName);

                        // Forwards every message on this client's topic to the topic named in
                        // _allTripsTopicName.
                        subDes.ForwardTo = _allTripsTopicName;

                        // The service deletes the subscription after two idle days, so forwarding
                        // subscriptions on unused topics don't last for ever.
                        subDes.AutoDeleteOnIdle = TimeSpan.FromDays(2);

                        try
                        {
                            namespaceManager.CreateSubscription(subDes);
                        }
                        catch (Exception ex)
                        { }
                    }

                    // Tries the suffixes 1 to 100 and takes the first name that doesn't exist yet,
                    // which lets one user hold several sessions on the same day. If every
                    // candidate exists, the loop ends with _subName set to the name for 100, and
                    // that is the subscription the client then opens.
                    for (var i = 1; i <= 100; i++)
                    {
                        // Example: with user "jsmith" and i = 2, the name is date + "-2-jsmith".
                        // Splitting it on '-' gives the date, "2" and "jsmith".
                        _subName = dateText + "-" + i.ToString() + "-" + userAdj;

                        // Cuts the name to 50 characters, which shortens only the user part.
                        // Example: with i = 1 the prefix is 8 + 3 = 11 characters, so a
                        // 45-character user name is cut to 39. With i = 10 the prefix grows to 12
                        // and only 38 are kept.
                        if (_subName.Length > 50)
                        { _subName = _subName.Substring(0, 50); }

                        var statusText = "Creating subscription...\r\n" + _subName;
                        OnInitStatusChange?.Invoke(statusText);

                        // An existing name belongs to another session, so the loop moves on to the
                        // next suffix rather than reusing it.
                        if (namespaceManager.SubscriptionExists(_tripsTopicName, _subName))
                            continue;

                        var subscriptionDescription = new SubscriptionDescription(_tripsTopicName, _subName);

                        subscriptionDescription.AutoDeleteOnIdle = TimeSpan.FromDays(2);

                        try
                        {
                            // The CorrelationFilter means this subscription gets only messages
                            // whose CorrelationId equals the client id string.
                            namespaceManager.CreateSubscription(subscriptionDescription, new CorrelationFilter() { CorrelationId = _svClientId });
                        }
                        catch (MessagingEntityAlreadyExistsException eae)
                        {
                            // Another session created the same name between the existence check
                            // and this call, so the loop tries the next suffix.
                            continue;
                        }

                        // Reached only after a successful creation, so _subName now names the
                        // subscription this instance owns.
                        break;
                    }

                    OnInitStatusChange?.Invoke("Creating subscription client...");
                    // Opens the subscription that the loop chose; _subName must already be final
                    // here.
                    _tripsSubscriptionClient = SubscriptionClient.CreateFromConnectionString(_useConnString, _tripsTopicName, _subName);
                    // Starts the message pump, which calls OnMessage for each message received on
                    // this subscription. Events raised from it run on the pump's threads, not the
                    // UI thread.
                    _tripsSubscriptionClient.OnMessageAsync(OnMessage);
                }
            });
        }

        /// <summary>
        /// Returns the same flag that Initalize and Cleanup also check directly, so both guards
        /// test one value.
        /// </summary>
        internal bool IsBetaClient()
        {
            return App.Current.DisableDispatchRefresh;
        }

        /// <summary>
        /// Reads every GPS field by direct cast. A missing key or a property of another type throws
        /// before CompleteAsync, so the message is then not completed here.
        /// </summary>
        private async Task OnGPSMessage(BrokeredMessage msg)
        {
            var msgInfo = new GPSMsgInfo()
            {
                DateTime = DateTime.Parse((string)msg.Properties["DateTimeString"]),
                Lat = (double)msg.Properties["Lat"],
                Lon = (double)msg.Properties["Lon"],
                RunId = (int)msg.Properties["RunId"],
                VehicleId = (int)msg.Properties["VehicleId"],
                Speed = (double)msg.Properties["Speed"],
                Direction = (string)msg.Properties["Direction"],
                Altitude = (double)msg.Properties["Altitude"],
                TimeZoneId = (string)msg.Properties["TimeZoneId"]
            };

            // The message is completed before subscribers run, so an exception in a SBOnGPS
            // handler does not bring the message back for redelivery.
            await msg.CompleteAsync();

            SBOnGPS?.Invoke(msgInfo);
        }

        /// <summary>
        /// Handles every message from the subscription. It reads the shared properties, completes
        /// the message, then picks one event by the "Action" value. Actions not listed in the
        /// switch are completed and dropped.
        /// </summary>
        private async Task OnMessage(BrokeredMessage msg)
        {
            // "Sub" and "Hash" are required. A missing key throws here, before the message is
            // completed.
            string sub = (string)msg.Properties["Sub"];
            Guid tripGuid = Guid.Empty;
            if (msg.Properties.ContainsKey("TripGUID"))
            {
                tripGuid = (Guid)msg.Properties["TripGUID"];
            }
            // Cast as int, so the property has to be stored as an Int32 for the cast to succeed.
            int hash = (int)msg.Properties["Hash"];

            // Example: a Sub value of "<date>-3-jsmith" gives "jsmith" as MsgOriginator. A value
            // with fewer than three parts throws an IndexOutOfRangeException.
            var subNameFrags = sub.Split('-');

            var msgInfo = new TripMsgInfo()
            {
                TripGUID = tripGuid,
                MsgOriginator = subNameFrags[2],
                Hash = hash,
                SubscriptionName = sub
            };

            // Any other Source value, or none at all, leaves the Source default of TripMsgInfo in
            // place.
            if (msg.Properties.ContainsKey("Source"))
            {
                if ((string)msg.Properties["Source"] == "API")
                {
                    msgInfo.Source = TripMsgInfo.MsgSource.API;
                }
                else if ((string)msg.Properties["Source"] == "Desktop")
                {
                    msgInfo.Source = TripMsgInfo.MsgSource.Desktop;
                }
            }

            // Expects a comma-separated list of GUIDs, for example "a-guid,b-guid". An empty entry
            // or malformed text throws from the Guid constructor, before the message is completed.
            if(msg.Properties.ContainsKey("TripGUIDList"))
            {
                var tripGuids = msg.Properties["TripGUIDList"].ToString().Split(',');
                msgInfo.TripGUIDList = new List<Guid>();
                foreach(var guidStr in tripGuids)
                {
                    msgInfo.TripGUIDList.Add(new Guid(guidStr));
                }
            }

            // Read before completion. Action-specific properties are read afterwards, so a missing
            // one throws after the message has already been completed.
            string action = (string)msg.Properties["Action"];

            await msg.CompleteAsync();

            // Most cases fill only the fields their action carries and raise one event.
            // TripChange, TripAddNew and TripsAddNew raise theirs later, once a report service
            // lookup completes.
            switch (action)
            {
                case "RunChange":
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    SBDOnRunChange?.Invoke(msgInfo);
                    break;

                case "DriverMessage":
                    msgInfo.MsgText = (string)msg.Properties["MsgText"];
                    msgInfo.UserName = (string)msg.Properties["UserName"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.MessageId = (int)msg.Properties["MessageId"];

                    SBOnSBDriverMessage?.Invoke(msgInfo);
                    break;

                case "Lock":
                    SBOnTripLock?.Invoke(msgInfo);
                    break;

                case "Unlock":
                    SBOnTripUnlock?.Invoke(msgInfo);
                    break;

                case "TripChange":
                    // Messages without a TripGUID are ignored for this action.
                    if (msgInfo.TripGUID != Guid.Empty)
                    {
                        // A separate copy is made for each message so the lookup's completion
                        // lambda carries this message's data, whatever later messages do to other
                        // objects.
                        var changeInfo = new TripMsgInfo()
                        {
                            TripGUID = msgInfo.TripGUID,
                            Hash = msgInfo.Hash,
                            MsgOriginator = msgInfo.MsgOriginator,
                            SubscriptionName = msgInfo.SubscriptionName,
                            Source= msgInfo.Source
                        };

                        ReportingServiceClient proxy = App.Current.GetReportServiceClient();
                        // The lambda stores the copy in _msgInfoTripChange just before the shared
                        // handler reads it. The handler then sets _editedTrip and raises
                        // SBOnTripChange.
                        proxy.GetSpecificTripCompleted += (s, e) => { _msgInfoTripChange = changeInfo; GetTripProxy_GetSpecificTripCompleted(s, e); };

                        var clientId = Convert.ToInt32(_svClientId);
                        // Reads TripGUID from the properties again; it equals msgInfo.TripGUID,
                        // which was already checked to be non-empty.
                        proxy.GetSpecificTripAsync(clientId, (Guid)msg.Properties["TripGUID"]);
                    }

                    break;

                case "RunReorder":
                    msgInfo.Extra = (string)msg.Properties["Extra"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];

                    // Extra holds "from,to" event sequence numbers. For example "3,7" gives
                    // ReorderFromEventSeq 3 and ReorderToEventSeq 7. A value with fewer than two
                    // parts, or non-numeric parts, throws.
                    var eventIdSeq = msgInfo.Extra.Split(',');

                    msgInfo.ReorderFromEventSeq = int.Parse(eventIdSeq[0]);
                    msgInfo.ReorderToEventSeq = int.Parse(eventIdSeq[1]);

                    SBOnRunReorder?.Invoke(msgInfo);
                    break;

                case "DriverReorder":
                    msgInfo.RunId = (int)msg.Properties["RunId"];

                    SBOnDriverReorder?.Invoke(msgInfo);
                    break;

                case "DriverInsertedBreak":
                    msgInfo.RunId = (int)msg.Properties["RunId"];

                    SBOnDriverInsertedBreak?.Invoke(msgInfo);
                    break;

                case "DriverAckMessage":
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.MessageId = (int)msg.Properties["MessageId"];

                    SBDOnDriverAckMessage?.Invoke(msgInfo);
                    break;

                case "TripUnschedule":
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];

                    SBOnTripUnschedule?.Invoke(msgInfo);
                    break;

                case "TripForce":
                    // Uses the same "from,to" Extra format as RunReorder. TripGUID is read again,
                    // so here it is required rather than optional.
                    msgInfo.Extra = (string)msg.Properties["Extra"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.TripGUID = (Guid)msg.Properties["TripGUID"];

                    var forceIds = msgInfo.Extra.Split(',');
                    msgInfo.ReorderFromEventSeq = int.Parse(forceIds[0]);
                    msgInfo.ReorderToEventSeq = int.Parse(forceIds[1]);

                    SBOnTripForce?.Invoke(msgInfo);
                    break;

                case "TripAddNew":
                    if (msgInfo.TripGUID != Guid.Empty)
                    {
                        // SBOnTripAddNew fires from this lookup's completion handler with this
                        // message's info.
                        var addInfo = new TripMsgInfo()
                        {
                            TripGUID = msgInfo.TripGUID,
                            Hash = msgInfo.Hash,
                            MsgOriginator = msgInfo.MsgOriginator,
                            SubscriptionName = msgInfo.SubscriptionName,
                            Source = msgInfo.Source
                        };

                        // ServiceDate is required for this action and must be text that
                        // DateTime.Parse accepts.
                        addInfo.ServiceDate = DateTime.Parse((string)msg.Properties["ServiceDate"]);

                        var proxy = App.Current.GetReportServiceClient();
                        proxy.GetSpecificTripsCompleted += (s, e) => { _msgInfoTripAdd = addInfo; GetAddedProxy_GetSpecificTripsCompleted(s, e); };

                        var clientId = Convert.ToInt32(_svClientId);

                        var list = new List<Guid>();
                        list.Add((Guid)msg.Properties["TripGUID"]); 
                        // Looks up the single GUID through the list-based call, so its completion
                        // goes through GetAddedProxy_GetSpecificTripsCompleted, the same handler
                        // that TripsAddNew uses.
                        proxy.GetSpecificTripsAsync(clientId, list.ToObservableCollection());
                    }
                    break;

                case "TripsAddNew":
                    // When TripGUIDList is missing, the action is ignored.
                    if (msgInfo.TripGUIDList != null)
                    {
                        //this can and should not ever be triggered by the same client, so don't process if it's from us
                        if (msgInfo.TripGUIDList.Count <= 0 || SubscriptionName.Split('-')[2].Equals(msgInfo.MsgOriginator))
                            break;

                        // TripGUIDList is shared with msgInfo, not copied; the lookup below sends
                        // the same GUIDs.
                        var addListInfo = new TripMsgInfo()
                        {
                            TripGUIDList = msgInfo.TripGUIDList,
                            TripGUID = msgInfo.TripGUID,
                            Hash = msgInfo.Hash,
                            MsgOriginator = msgInfo.MsgOriginator,
                            SubscriptionName = msgInfo.SubscriptionName,
                            Source = msgInfo.Source
                        };

                        addListInfo.ServiceDate = DateTime.Parse((string)msg.Properties["ServiceDate"]);

                        var proxy = App.Current.GetReportServiceClient();
                        // Like TripAddNew, the lambda puts this message's info in _msgInfoTripAdd
                        // before the handler fills _addedTrips and raises SBOnTripAddNew.
                        proxy.GetSpecificTripsCompleted += (s, e) => { _msgInfoTripAdd = addListInfo; GetAddedProxy_GetSpecificTripsCompleted(s, e); };

                        var clientId = Convert.ToInt32(_svClientId);
                        proxy.GetSpecificTripsAsync(clientId, addListInfo.TripGUIDList.ToObservableCollection());
                    }
                    break;

                case "Arrive":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);

                    // EmployeeId and Odometer are optional for Arrive and Perform. The cancel,
                    // pull and login cases below read them without this check, so there they are
                    // required.
                    if (msg.Properties.ContainsKey("EmployeeId"))
                        msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    if (msg.Properties.ContainsKey("Odometer"))
                        msgInfo.Odometer = (int?)msg.Properties["Odometer"];

                    SBOnEventArrive?.Invoke(msgInfo);
                    break;
                case "UnArrive":
                    SBOnEventUnarrive?.Invoke(msgInfo);
                    break;
                case "Perform":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);

                    if (msg.Properties.ContainsKey("EmployeeId"))
                        msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    if (msg.Properties.ContainsKey("Odometer"))
                        msgInfo.Odometer = (int?)msg.Properties["Odometer"];

                    // Perform uses ServiceId int.MinValue to mark a pull-out and int.MaxValue to
                    // mark a pull-in, and any other id for an ordinary event. So a Perform message
                    // can raise SBOnRunPullout or SBOnRunPullin, the same events as the PullOut
                    // and PullIn actions.
                    if (msgInfo.ServiceId == int.MinValue)
                    { //pullout event
                        SBOnRunPullout?.Invoke(msgInfo);
                    }
                    else if (msgInfo.ServiceId == int.MaxValue)
                    { //pullin event
                        SBOnRunPullin?.Invoke(msgInfo);
                    }
                    else
                    {
                        SBOnEventPerform?.Invoke(msgInfo);
                    }
                    break;
                case "UnPerform":
                    SBOnEventUnperform?.Invoke(msgInfo);
                    break;
                case "CancelAtDoor":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    msgInfo.Odometer = (int?)msg.Properties["Odometer"];
                    SBOnDriverRequestCancel?.Invoke(msgInfo);
                    break;
                case "CancelNoShow":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    msgInfo.Odometer = (int?)msg.Properties["Odometer"];
                    SBOnDriverRequestCancel?.Invoke(msgInfo);
                    break;
                // PullIn and PullOut carry no ServiceId, so msgInfo.ServiceId keeps its default
                // here.
                case "PullIn":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    msgInfo.Odometer = (int?)msg.Properties["Odometer"];
                    SBOnRunPullin?.Invoke(msgInfo);
                    break;
                case "PullOut":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    msgInfo.Odometer = (int?)msg.Properties["Odometer"];
                    SBOnRunPullout?.Invoke(msgInfo);
                    break;
                case "RunLogin":
                    msgInfo.Latitude = (double)msg.Properties["Lat"];
                    msgInfo.Longitude = (double)msg.Properties["Lon"];
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)msg.Properties["EmployeeId"];
                    msgInfo.Odometer = (int?)msg.Properties["Odometer"];
                    msgInfo.VehicleId = (int)msg.Properties["VehicleId"];
                    SBOnRunLogin?.Invoke(msgInfo);
                    break;
                case "MsgAck":
                    msgInfo.ServiceId = (int)msg.Properties["ServiceId"];
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.UserName = (string)msg.Properties["UserName"];
                    msgInfo.WasCancelMsg = (bool)msg.Properties["WasCancelMsg"];
                    msgInfo.DispatchMessageId = (int)msg.Properties["DispatchMessageId"];

                    SBDOnSBMsgAck?.Invoke(msgInfo);
                    break;
                case "TripScheduled":
                    msgInfo.RunId = (int)msg.Properties["RunId"];
                    msgInfo.RunName = (string)msg.Properties["RunName"];
                    SBOnTripScheduled?.Invoke(msgInfo);
                    break;
                case "TripUncancel":
                    SBOnTripUnCanceled?.Invoke(msgInfo);
                    break;
                case "TripCancel":
                    SBOnTripCanceled?.Invoke(msgInfo);
                    break;
                case "WillCallToReady":
                    // A missing key throws, but an empty or null value is allowed and gives a null
                    // ReqTime.
                    string reqTime = (string)msg.Properties["ReqTime"];
                    if (!string.IsNullOrEmpty(reqTime))
                        msgInfo.ReqTime = DateTime.Parse(reqTime);
                    else
                        msgInfo.ReqTime = null;
                    SBOnTripWillCallToReady?.Invoke(msgInfo);
                    break;
                case "BatchScheduleComplete":
                    // ServiceDate is parsed with the current culture's rules, so the sender's
                    // format has to match.
                    msgInfo.ServiceDate = DateTime.Parse((string)msg.Properties["ServiceDate"]);
                    SBOnBatchScheduleComplete?.Invoke(msgInfo);
                    break;
                case "TripDryRun":
                    SBDOnTripDryRun?.Invoke(msgInfo);
                    break;
                case "UndoDryRun":
                    SBDOnTripUndoDryRun?.Invoke(msgInfo);
                    break;
                case "CreateVehicle":
                    SBDOnCreateVehicle?.Invoke(msgInfo);
                    break;
                // Only the exact action text "UpdateteVehicle" reaches this case; the same goes
                // for "UpdateteSpaceType" below.
                case "UpdateteVehicle":
                    SBDOnUpdateVehicle?.Invoke(msgInfo);
                    break;
                case "DeleteVehicle":
                    SBDOnDeleteVehicle?.Invoke(msgInfo);
                    break;
                case "CreateSpaceType":
                    SBDOnCreateSpaceType?.Invoke(msgInfo);
                    break;
                case "UpdateteSpaceType":
                    SBDOnUpdateSpaceType?.Invoke(msgInfo);
                    break;
                case "DeleteSpaceType":
                    SBDOnDeleteSpaceType?.Invoke(msgInfo);
                    break;
                case "CreateEmployee":
                    SBDOnCreateEmployee?.Invoke(msgInfo);
                    break;
                case "UpdateEmployee":
                    SBDOnUpdateEmployee?.Invoke(msgInfo);
                    break;
                case "DeleteEmployee":
                    SBDOnDeleteEmployee?.Invoke(msgInfo);

                    // Subscribers are notified first. Then, if the deleted employee is the
                    // signed-in user, the application shuts down. A non-numeric EmployeeId skips
                    // the shutdown, but a missing key throws.
                    if (int.TryParse(msg.Properties["EmployeeId"].ToString(), out int result) && App.Current.User.EmployeeId == result)
                    {
                        // Shutdown is marshalled to the UI dispatcher because this code runs on a
                        // message pump thread.
                        App.Current.Dispatcher.Invoke(() =>
                        {
                            App.Current.Shutdown();
                        });
                    }
                    break;
                case "SendFundingSourceMessage":
                    SBOnSendFundingSourceMessage?.Invoke(msgInfo);
                    break;
                case "RefreshForRouteChanges":
                    SBOnRefreshForRouteChange?.Invoke(msgInfo);
                    break;
                case "TripsChange":
                    SBOnUpdateTrips?.Invoke(msgInfo);

                    break;
                case "TripRemoved":
                    SBOnRemoveTrip?.Invoke(msgInfo);
                    break;
                case "TripsRemoved":
                    SBOnRemoveTrips?.Invoke(msgInfo);
                    break;
            }
        }

        /// <summary>
        /// Replaces the static _addedTrips with the lookup result, then raises SBOnTripAddNew with
        /// the info that the lambda stored. Any exception, including one thrown when reading
        /// e.Result for a failed call, is swallowed, so the event then does not fire.
        /// </summary>
        private void GetAddedProxy_GetSpecificTripsCompleted(object sender, GetSpecificTripsCompletedEventArgs e)
        {
            try
            {
                // Makes a new list each time, so a reader holding the old list keeps its contents.
                _addedTrips = e.Result.ToList<NSchTrip>();
                SBOnTripAddNew?.Invoke(_msgInfoTripAdd);
            }
            catch { }
        }

        /// <summary>
        /// Same flow as the list version, but it wraps a single trip result in a new one-item list.
        /// </summary>
        private void GetAddedProxy_GetSpecificTripCompleted(object sender, GetSpecificTripCompletedEventArgs e)
        {
            try
            {
                _addedTrips = new List<NSchTrip>();
                _addedTrips.Add(e.Result);
                SBOnTripAddNew?.Invoke(_msgInfoTripAdd);
            }
            catch { }
        }

        /// <summary>
        /// Reading e.Result throws if the lookup failed; the catch then skips SBOnTripChange and
        /// leaves _editedTrip unchanged.
        /// </summary>
        private void GetTripProxy_GetSpecificTripCompleted(object sender, GetSpecificTripCompletedEventArgs e)
        {
            try
            {
                // Set before the event so that SBOnTripChange subscribers can call SBUpdateTrip,
                // which reads this field.
                _editedTrip = e.Result;
                SBOnTripChange?.Invoke(_msgInfoTripChange);
            }
            catch { }
        }

        /// <summary>
        /// Does nothing unless Initalize set up the subscription client. The order matters: the
        /// receiver is closed before its subscription is deleted, and then the send client is
        /// closed.
        /// </summary>
        public void Cleanup()
        {
            if (IsBetaClient() && App.Current.DisableDispatchRefresh)
            {
                if (_tripsSubscriptionClient != null)
                {
                    _tripsSubscriptionClient.Close();

                    // Needs _useConnString from Initalize; deleting by _subName removes only this
                    // session's subscription, not the forwarding one.
                    var ns = NamespaceManager.CreateFromConnectionString(_useConnString);
                    ns.DeleteSubscription(_tripsTopicName, _subName);

                    _sendClient.Close();
                }
            }
        }

        /// <summary>
        /// Copies the trip fetched by the last TripChange lookup onto the given SchTrip, then
        /// rebuilds its events and syncs them into the trip's run. It reads static state, so it
        /// belongs inside an SBOnTripChange handler, after _editedTrip has been set.
        /// </summary>
        public void SBUpdateTrip(SchTrip myTrip)
        {
            // Before any TripChange lookup has completed, the trip is left unchanged.
            if (_editedTrip == null)
            {
                return;
            }

            // CreDateTime changes only when the creation date text parses, but CreBy is always
            // copied when the object exists.
            if (_editedTrip.CreByObject != null)
            {
                if (DateTime.TryParse(_editedTrip.CreByObject.CreByDateTime, out var dt))
                {
                    myTrip.CreDateTime = dt;
                }
                myTrip.CreBy = _editedTrip.CreByObject.CreatedBy;
            }

            myTrip.PerformedByVehicleName = _editedTrip.PerformedByVehicleName;
            myTrip.PerformedByVehicleVIN = _editedTrip.PerformedByVehicleVIN;

            // A null driver id becomes 0.
            myTrip.DriverEmployeeId = _editedTrip.DriverEmployeeId.HasValue ? _editedTrip.DriverEmployeeId.Value : 0;

            myTrip.IsDryRun = _editedTrip.IsDryRun;

            // The list is always replaced. A null source list leaves it empty, which then gives a
            // passenger count of 0.
            myTrip.SpaceCountList = new List<ISpaceTypeCount>();

            if (_editedTrip.SpaceCountList != null)
            {
                foreach (NSpaceTypeCount spaceCount in _editedTrip.SpaceCountList)
                {
                    myTrip.SpaceCountList.Add(
                        new NSpaceTypeCount()
                        {
                            Count = spaceCount.Count,
                            SpaceType = new NSpaceType()
                            {
                                Inactive = spaceCount.SpaceType.Inactive,
                                LoadTime = spaceCount.SpaceType.LoadTime,
                                Description = spaceCount.SpaceType.Description,
                                SpaceType = spaceCount.SpaceType.SpaceType,
                                UnloadTime = spaceCount.SpaceType.UnloadTime
                            }
                        });
                }
            }

            int numPassengers;

            // Builds the passenger text from the new space counts, and returns the count through
            // numPassengers.
            myTrip.AdditionalPassengers = SchTrip.CreateAdditionalPassengersString
                (myTrip.SpaceCountList, out numPassengers);

            // A count of 0 leaves NumAdditionalPassengers as it was rather than resetting it.
            if (numPassengers > 0)
            {
                myTrip.NumAdditionalPassengers = numPassengers;
            }

            myTrip.ServiceLevel = _editedTrip.ServiceLevel;

            // The pickup event is preferred, with the dropoff as fallback; it supplies FromDate
            // and ToDate below. If both are null, reading eitherEvent throws.
            NSchEvent eitherEvent = null;

            if (_editedTrip.PickupEvent != null)
            {
                eitherEvent = _editedTrip.PickupEvent;
            }
            else
            {
                eitherEvent = _editedTrip.DropoffEvent;
            }

            myTrip.Other = _editedTrip.Other;
            myTrip.Other1 = _editedTrip.Other1;

            myTrip.OtherMulti = _editedTrip.OtherMulti;
            myTrip.NotificationStatus = _editedTrip.NotificationStatus;

            myTrip.Caller = _editedTrip.Caller;

            myTrip.WillCallStat = (SchTrip.WillCallStatus)_editedTrip.WillCallStatus;
            myTrip.WillCallTime = _editedTrip.WillCallTime;

            myTrip.FundingSourceId = _editedTrip.FundingSourceId;
            myTrip.PayeeFundingSourceId = _editedTrip.PayeeFundingSourceId;

            myTrip.EstimatedDistance = _editedTrip.EstimatedDistance;

            // Uses ImportDistanceDouble when it is positive and otherwise converts ImportDistance.
            // For example, a value of 12.5 gives 12.5, while null or 0 falls back to the converted
            // ImportDistance.
            myTrip.ImportedDistance = _editedTrip.ImportDistanceDouble.HasValue && _editedTrip.ImportDistanceDouble.Value > 0 ?
                _editedTrip.ImportDistanceDouble.Value : System.Convert.ToDouble(_editedTrip.ImportDistance);

            // Overwritten only with a positive ImportDistanceDouble; otherwise the trip keeps its
            // current routed distance.
            myTrip.RoutedDistance = _editedTrip.ImportDistanceDouble.HasValue && _editedTrip.ImportDistanceDouble.Value > 0.0 ?
                _editedTrip.ImportDistanceDouble.Value : myTrip.RoutedDistance;


            myTrip.ServiceDate = _editedTrip.ServiceDate;

            myTrip.TripCharge = _editedTrip.TripCharge;
            myTrip.PayeeTripCharge = _editedTrip.PayeeTripCharge;

            myTrip.AmountPaid = _editedTrip.AmountPaid;

            myTrip.FromDate = eitherEvent.FromDate;
            myTrip.ToDate = eitherEvent.ToDate;

            myTrip.DOWTemplate = _editedTrip.DOWTemplate;
            myTrip.RunName = _editedTrip.RunName;


            myTrip.IsCanceled = _editedTrip.IsCanceled;

            myTrip.IsUnauthorized = _editedTrip.IsUnauthorized;

            // Each event is rebuilt from the fetched event, together with trip-level fields that
            // SchEvent takes in its constructor, and then gets the trip's run id and passenger
            // text.
            if (_editedTrip.PickupEvent != null)
            {
                myTrip.PickupEvent = new SchEvent(_editedTrip.PickupEvent, _editedTrip.SpaceType, _editedTrip.AuthNo,
                    _editedTrip.Other, _editedTrip.Other1, _editedTrip.OtherMulti,
                    _editedTrip.IsCanceled,
                    _editedTrip.TripCharge, _editedTrip.PayeeTripCharge);
                myTrip.PickupEvent.RunId = _editedTrip.RunId;

                myTrip.PickupEvent.AdditionalPassengerString = myTrip.AdditionalPassengers;
            }

            if (_editedTrip.DropoffEvent != null)
            {
                myTrip.DropoffEvent = new SchEvent(_editedTrip.DropoffEvent, _editedTrip.SpaceType, _editedTrip.AuthNo,
                    _editedTrip.Other, _editedTrip.Other1, _editedTrip.OtherMulti,
                    _editedTrip.IsCanceled,
                    _editedTrip.TripCharge, _editedTrip.PayeeTripCharge);
                myTrip.DropoffEvent.RunId = _editedTrip.RunId;

                myTrip.DropoffEvent.AdditionalPassengerString = myTrip.AdditionalPassengers;

                // A dropoff with a NoLaterThan time makes the trip an appointment; without one it
                // is a return. With no dropoff, the trip type stays unchanged.
                myTrip.TheTripType = myTrip.DropoffEvent.NoLaterThan.HasValue ? RunEventEnum.TripType.Appointment : RunEventEnum.TripType.Return;
            }

            myTrip.AuthorizationNumber = _editedTrip.AuthNo;
            // Finds the run's own event objects by ServiceId and copies the new pickup and dropoff
            // data into them, so the run shows the same values as the trip.
            if (myTrip.TripRun != null)
            {
                //update run data
                var thisRunEvent = (SchEvent)myTrip.TripRun.Events.Where(x => x.ServiceId == myTrip.PickupEvent.ServiceId).Single();
                // Single throws unless exactly one event has that ServiceId. It also depends on
                // PickupEvent and DropoffEvent being non-null.
                var thatRunEvent = (SchEvent)myTrip.TripRun.Events.Where(x => x.ServiceId == myTrip.DropoffEvent.ServiceId).Single();
                
                thisRunEvent.CopyFrom(myTrip.PickupEvent);
                thatRunEvent.CopyFrom(myTrip.DropoffEvent);
            }
        }

        /// <summary>
        /// Turns the fetched trips from the last add lookup into SchTrip objects, in the same
        /// order. It is meant to be called from an SBOnTripAddNew handler.
        /// </summary>
        internal List<SchTrip> CreateNewlyAddedTrips()
        {
            var newTrips = new List<SchTrip>();

            // _addedTrips is static and null until an add lookup has completed, so calling this
            // earlier throws.
            foreach (var newTrip in _addedTrips)
            {
                newTrips.Add(new SchTrip(newTrip, newTrip.Customer));
            }

            return newTrips;
        }
    }
}
