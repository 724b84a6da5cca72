/*
 * Connects this client to an Azure Service Bus topic for trip and vehicle updates, turns each
 * incoming message into a typed event, and copies fetched trip data into the local model.
 * Initalize must run first: it creates the topic, a send client and a per-session subscription
 * filtered to this client id, then registers OnMessage. OnMessage reads the message properties
 * into a TripMsgInfo and raises the event matching its "Action" value. Trip changes and additions
 * first fetch full trips from the report service; the completion handlers store them in the static
 * _editedTrip and _addedTrips before raising events. Handlers of those events then call
 * SBUpdateTrip or CreateNewlyAddedTrips to read that stored state.
 */
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using SVModel;
using SAM = SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Holds one topic connection and one subscription per instance; the fetched-trip fields are
    /// static, so they are shared across instances.
    /// </summary>
    public class ServiceBusTool
    {
        /// <summary>
        /// Every event delegate takes a single object; OnMessage passes the TripMsgInfo payload in
        /// that parameter rather than a real sender.
        /// </summary>
        public delegate void SBBatchScheduleComplete(object sender);
        public delegate void SBDriverAckMessage(object sender);
        public delegate void SBDriverInsertedBreak(object sender);
        public delegate void SBDriverMessage(object sender);
        public delegate void SBDriverReorder(object sender);
        public delegate void SBDriverRequestCancel(object sender);
        public delegate void SBEventArrive(object sender);
        public delegate void SBEventPerform(object sender);
        public delegate void SBGPS(object sender);
        public delegate void SBMsgAck(object sender);
        public delegate void SBRunChange(object sender);
        public delegate void SBRunLogin(object sender);
        public delegate void SBRunPullin(object sender);
        public delegate void SBRunPullout(object sender);
        public delegate void SBRunReorder(object sender);
        public delegate void SBTripAddNew(object sender);
        public delegate void SBTripCanceled(object sender);
        public delegate void SBTripChange(object sender);
        public delegate void SBTripDryRun(object sender);
        public delegate void SBTripForce(object sender);
        public delegate void SBTripLock(object sender);
        public delegate void SBTripScheduled(object sender);
        public delegate void SBTripUnCanceled(object sender);
        public delegate void SBTripUnlock(object sender);
        public delegate void SBTripUnschedule(object sender);
        public delegate void SBTripWillCallToReady(object sender);

        /// <summary>
        /// Raised during Initalize with a progress string, such as the name of the subscription
        /// being tried, as its argument.
        /// </summary>
        public delegate void InitStatusChange(object sender);


        /// <summary>
        /// Empty until Initalize has run; once set it has the form date-counter-user, which
        /// OnMessage splits on '-' to compare originators.
        /// </summary>
        public string SubscriptionName
        {
            get { return _subName; }
        }

        /// <summary>
        /// The user name after UtilTool.RemoveSpecialCharacters and Trim, which is the last part of
        /// the subscription name.
        /// </summary>
        public string LocalServiceBusUserName
        {
            get { return _LocalServiceBusUserName; }
        }

        /// <summary>
        /// Null until Initalize has created it; callers that publish on the topic go through this
        /// client.
        /// </summary>
        public TopicClient TopicClient
        {
            get { return _sendClient; }
        }

        public string SVClientId
        {
            get { return _svClientId; }
        }

        /// <summary>
        /// Closes this session's receiver, removes its subscription from the topic and closes the
        /// send client, so a later session starts with a fresh subscription.
        /// </summary>
        public void Cleanup()
        {
            // IsBetaClient returns DisableDispatchRefresh, so this test reduces to that one flag,
            // the same one that gates Initalize.
            if (IsBetaClient() && App.Current.DisableDispatchRefresh)
            {
                if (_tripsSubscriptionClient != null)
                {
                    _tripsSubscriptionClient.Close();

                    // Clean up
                    NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(_useConnString);
                    // Deleting by _subName removes only the subscription this instance chose
                    // during Initalize, not the shared forwarding subscription.
                    namespaceManager.DeleteSubscription(_tripsTopicName, _subName);
                    _sendClient.Close();
                }

            }
        }

        /// <summary>
        /// These events, like the ones below, carry a TripMsgInfo filled from the message
        /// properties for the matching Action.
        /// </summary>
        public event SBDriverAckMessage SBDOnDriverAckMessage;
        public event SBMsgAck SBDOnSBMsgAck;
        public event SBTripDryRun SBDOnTripDryRun;

        public event SBBatchScheduleComplete SBOnBatchScheduleComplete;
        public event SBDriverInsertedBreak SBOnDriverInsertedBreak;
        public event SBDriverMessage SBOnSBDriverMessage;
        public event SBDriverReorder SBOnDriverReorder;
        public event SBDriverRequestCancel SBOnDriverRequestCancel;
        public event SBEventArrive SBOnEventArrive;
        public event SBEventPerform SBOnEventPerform;
        public event SBGPS SBOnGPS;
        public event SBRunChange SBDOnRunChange;
        public event SBRunLogin SBOnRunLogin;
        public event SBRunPullin SBOnRunPullin;
        public event SBRunPullout SBOnRunPullout;
        public event SBRunReorder SBOnRunReorder;
        public event SBTripAddNew SBOnTripAddNew;
        public event SBTripCanceled SBOnTripCanceled;
        public event SBTripChange SBOnTripChange;
        public event SBTripForce SBOnTripForce;
        public event SBTripLock SBOnTripLock;
        public event SBTripScheduled SBOnTripScheduled;
        public event SBTripUnCanceled SBOnTripUnCanceled;
        public event SBTripUnlock SBOnTripUnlock;
        public event SBTripUnschedule SBOnTripUnschedule;
        public event SBTripWillCallToReady SBOnTripWillCallToReady;
        /// <summary>
        /// Receives the status strings that Initalize reports as it moves from one setup step to
        /// the next.
        /// </summary>
        public event InitStatusChange OnInitStatusChange;

        /// <summary>
        /// The client id is appended in the constructor, so each client id gets its own topic.
        /// </summary>
        private string _tripsTopicName = "trips";
        /// <summary>
        /// Set inside the loop in Initalize; it ends as the first free name that was created, or as
        /// the last candidate tried.
        /// </summary>
        private string _subName;
        private string _LocalServiceBusUserName;

        private TopicClient _sendClient;
        private SubscriptionClient _tripsSubscriptionClient;
        private string _svClientId;
        private string _userName;
        private string _useConnString;

        /// <summary>
        /// Written by the trip-change completion handler and read by SBUpdateTrip, so SBUpdateTrip
        /// is meaningful only after SBOnTripChange has fired.
        /// </summary>
        public static NSchTrip _editedTrip;
        /// <summary>
        /// Set inside the completion lambda right before the handler runs, so the handler raises
        /// the event with the info captured for that request.
        /// </summary>
        private TripMsgInfo _msgInfoTripChange;
        private TripMsgInfo _msgInfoTripAdd;
        /// <summary>
        /// Replaced on each add completion; CreateNewlyAddedTrips builds model trips from whatever
        /// it holds at the time.
        /// </summary>
        public static List<NSchTrip> _addedTrips;

        // Service Bus Constructor
        public ServiceBusTool(int svClientId, string userName)
        {
            // For client id 42 this gives "42", so the topic name below becomes "trips42" and the
            // correlation filter matches "42".
            _svClientId = svClientId.ToString();
            _tripsTopicName += _svClientId;
            _userName = userName;
        }

        /// <summary>
        /// // Create Topic, Subscriptions and Hook-Up Events
        /// </summary>
        public async Task Initalize(string serviceBussConnString)
        {
            // The namespace and topic calls below are synchronous, so they run on a pool thread
            // and the caller can await without blocking.
            await Task.Run(() =>
            {
                // Nothing is created when the flag is off; the clients stay null and Cleanup skips
                // its work under the same condition.
                if (IsBetaClient() && App.Current.DisableDispatchRefresh)
                {
                    _useConnString = serviceBussConnString;
                    // A null or empty argument falls back to the built-in connection string below.
                    if (string.IsNullOrEmpty(_useConnString))
                    {
                        // keyname -> dispatch
                        _useConnString = @"Endpoint=sb://messaging.example/;SharedAccessKeyName=RootManageSharedAccessKey;SharedAccessKey=<SHARED_ACCESS_KEY>";
                    }

                    // Makes the Service Bus library talk over HTTPS rather than its default
                    // connectivity mode.
                    ServiceBusEnvironment.SystemConnectivity.Mode = ConnectivityMode.Https;
                    OnInitStatusChange?.Invoke("Creating namespace...");
                    // create a namespace client object using the connection string
                    NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(_useConnString);

                    // Create Topic (if not already there)
                    if (!namespaceManager.TopicExists(_tripsTopicName))
                    {
                        // The topic is created only if it does not exist, so reruns and other
                        // users of the same client id reuse it.
                        OnInitStatusChange?.Invoke("Creating topic...");
                        namespaceManager.CreateTopic(_tripsTopicName);
                    }

                    OnInitStatusChange?.Invoke("Creating send client...");
                    // The send client is created whether or not the topic already existed.
                    _sendClient = TopicClient.CreateFromConnectionString(_useConnString, _tripsTopicName);

                    // Create Subscription (if not already there)
                    var formattedDate = DateTime.Today.Year.ToString("D4") + DateTime.Today.Month.ToString("D2") + DateTime.Today.Day.ToString("D2");
                    // The cleaned user name becomes the last dash-separated part of the
                    // subscription name, which OnMessage later reads as the message originator.
                    var validString = UtilTool.RemoveSpecialCharacters(_userName).Trim();

                    _LocalServiceBusUserName = validString;

                    // Need to add the forwarding subscription up here because if it's one below it won't get created when the first person logs in.
                    if (!namespaceManager.SubscriptionExists(_tripsTopicName, _allTripsSubscriptionName))
                    {
                        // if the subscription doesn't exist in this topic, then add it
                        var subListDesc = new SubscriptionDescription(_tripsTopicName, _allTripsSubscriptionName);
                        // Everything published to this client's topic is also forwarded to the
                        // shared "AllTrips" topic, and an idle forwarding subscription expires
                        // after two days.
                        subListDesc.ForwardTo = _allTripsTopicName;
                        subListDesc.AutoDeleteOnIdle = TimeSpan.FromDays(2);
                        // If creation fails, for example because another session created it first,
                        // initialization carries on.
                        try
                        {
                            namespaceManager.CreateSubscription(subListDesc);
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    //ssubscription can only be 50 chars max
                    for (int i = 1; i <= 100; i++)
                    {
                        // Candidate names are the eight-digit date, a dash, the counter, a dash
                        // and the user name; counter 3 gives date-3-user. The first counter with
                        // no existing subscription is used.
                        _subName = formattedDate + "-" + i.ToString() + "-" + validString;

                        // Service Bus subscription names are limited to 50 characters, so a long
                        // user name is cut and only the tail of the name is lost.
                        if (_subName.Length > 50)
                        {
                            _subName = _subName.Substring(0, 50);
                        }

                        OnInitStatusChange?.Invoke("Creating subscription...\r\n" + _subName);
                        // If the candidate exists, this counter is taken by another session today
                        // and the loop moves on to the next one.
                        if (!namespaceManager.SubscriptionExists(_tripsTopicName, _subName))
                        {
                            // if the subscription doesn't exist in this topic, then add it
                            var tripsSubDesc = new SubscriptionDescription(_tripsTopicName, _subName);
                            // A subscription left idle for two days is deleted by the service, so
                            // names from sessions that never ran Cleanup do not pile up.
                            tripsSubDesc.AutoDeleteOnIdle = TimeSpan.FromDays(2);

                            try
                            {
                                // The correlation filter delivers only messages whose
                                // CorrelationId equals this client id, so other clients' traffic
                                // on the topic is not received.
                                namespaceManager.CreateSubscription(tripsSubDesc, new CorrelationFilter() { CorrelationId = _svClientId });
                            }
                            catch (MessagingEntityAlreadyExistsException ex)
                            {
                                // assume that this is due to the optimistic locking going astray so go through the loop again to find another subscription?
                                continue;
                            }
                            // A successful create ends the search; _subName now holds the name
                            // just created.
                            break;
                        }
                    }

                    OnInitStatusChange?.Invoke("Creating subscription client...");
                    // If all 100 counters were already taken, the loop ends without creating one,
                    // and the client attaches to the last candidate, counter 100.
                    _tripsSubscriptionClient = SubscriptionClient.CreateFromConnectionString(_useConnString, _tripsTopicName, _subName);
                    // From here on, the library calls OnMessage for each message delivered to the
                    // subscription.
                    _tripsSubscriptionClient.OnMessageAsync(OnMessage);
                }
            });
        }

        /// <summary>
        /// Reads only the application's DisableDispatchRefresh setting.
        /// </summary>
        internal bool IsBetaClient()
        {
            return App.Current.DisableDispatchRefresh;
        }

        /// <summary>
        /// Builds a GPSMsgInfo from fixed property names; each cast throws if a property is missing
        /// or of another type.
        /// </summary>
        private async Task OnGPSMessage(BrokeredMessage msg)
        {
            GPSMsgInfo gMSGInfo = new GPSMsgInfo()
            {
                DateTime = DateTime.Parse((string)msg.Properties["DateTimeString"]),
                Lat = (double)(msg.Properties["Lat"]),
                Lon = (double)(msg.Properties["Lon"]),
                RunId = (int)(msg.Properties["RunId"]),
                VehicleId = (int)(msg.Properties["VehicleId"]),
                Speed = (double)(msg.Properties["Speed"]),
                Direction = (string)(msg.Properties["Direction"]),
                Altitude = (double)(msg.Properties["Altitude"]),
                TimeZoneId = (string)(msg.Properties["TimeZoneId"]),
            };
            // The message is completed before the event is raised, so a failing subscriber does
            // not cause the message to be delivered again.
            await msg.CompleteAsync();

            SBOnGPS?.Invoke(gMSGInfo);
        }

        /// <summary>
        /// Static, so every instance uses the same forwarding subscription name and target topic.
        /// </summary>
        private static string _allTripsSubscriptionName = "AllTripsForwarding";
        private static string _allTripsTopicName = "AllTrips";

        /// <summary>
        /// Reads the common properties, completes the message, then picks the event to raise from
        /// the "Action" string.
        /// </summary>
        private async Task OnMessage(BrokeredMessage msg)
        {
            // "Sub", "Hash" and "Action" are required; a missing key throws before the message is
            // completed.
            string subscription = (string)msg.Properties["Sub"];
            Guid tGUID = Guid.Empty;

            if (msg.Properties.ContainsKey("TripGUID"))
            {
                tGUID = (Guid)msg.Properties["TripGUID"];
            }

            // The hash is passed on in every TripMsgInfo for subscribers to compare; it is not
            // checked here.
            int localHash = (int)msg.Properties["Hash"];
            // For a sender name such as date-3-user, splits[2] is "user", the originator used by
            // TripsAddNew to skip its own messages.
            var splits = subscription.Split('-');
            var msgInfo = new TripMsgInfo()
            {
                TripGUID = tGUID,
                MsgOriginator = splits[2],
                Hash = localHash,
                SubscriptionName = subscription
            };

            // A source other than "API" or "Desktop", or none at all, leaves Source at its
            // default.
            if (msg.Properties.ContainsKey("Source"))
            {
                if ((string)(msg.Properties["Source"]) == "API")
                {
                    msgInfo.Source = TripMsgInfo.MsgSource.API;
                }
                else if ((string)(msg.Properties["Source"]) == "Desktop")
                {
                    msgInfo.Source = TripMsgInfo.MsgSource.Desktop;
                }
            }

            // The list is comma-separated; "g1,g2" gives two Guids, and an entry that is not a
            // valid Guid makes the Guid constructor throw.
            if (msg.Properties.ContainsKey("TripGUIDList"))
            {
                var items = msg.Properties["TripGUIDList"].ToString().Split(',');
                msgInfo.TripGUIDList = new List<Guid>();
                foreach (var item in items)
                {
                    msgInfo.TripGUIDList.Add(new Guid(item));
                }
            }

            string action = (string)(msg.Properties["Action"]);
            // Completing here removes the message before dispatch, so the fetches and events below
            // are not retried if they fail.
            await msg.CompleteAsync();

            // An Action with no matching case is completed and otherwise ignored.
            switch (action)
            {
                case "RunChange":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);

                    SBDOnRunChange?.Invoke(msgInfo);
                    break;

                case "DriverMessage":
                    msgInfo.MsgText = (string)(msg.Properties["MsgText"]);
                    msgInfo.UserName = (string)(msg.Properties["UserName"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.MessageId = (int)(msg.Properties["MessageId"]);

                    SBOnSBDriverMessage?.Invoke(msgInfo);
                    break;

                // Lock, Unlock, TripUncancel, TripCancel and TripDryRun need only the common
                // fields, so they pass msgInfo on unchanged.
                case "Lock":
                    SBOnTripLock?.Invoke(msgInfo);

                    break;

                case "Unlock":
                    SBOnTripUnlock?.Invoke(msgInfo);
                    break;

                case "TripChange":
                    // Without a trip Guid there is nothing to fetch, so no change event is raised.
                    if (msgInfo.TripGUID != Guid.Empty)
                    {
                        // A separate copy is captured for this request, so a later message that
                        // reuses or edits msgInfo does not affect what this completion reports.
                        var changeInfo = new TripMsgInfo()
                        {
                            TripGUID = msgInfo.TripGUID,
                            Hash = msgInfo.Hash,
                            MsgOriginator = msgInfo.MsgOriginator,
                            SubscriptionName = msgInfo.SubscriptionName,
                            Source = msgInfo.Source
                        };
                        var reportProxy = ((App)Application.Current).GetReportServiceClient();
                        // The lambda stores the captured info in the field first, because the
                        // named handler reads that field when it raises SBOnTripChange.
                        reportProxy.GetSpecificTripCompleted += (s, e) => { _msgInfoTripChange = changeInfo; GetTripProxy_GetSpecificTripCompleted(s, e); };
                        // Fetches the full trip asynchronously; SBOnTripChange fires only when the
                        // report service answers.
                        reportProxy.GetSpecificTripAsync(Convert.ToInt32(_svClientId), (Guid)msg.Properties["TripGUID"]);
                    }
                    break;

                case "RunReorder":
                    // Extra holds "from,to" event sequence numbers; "3,7" gives
                    // ReorderFromEventSeq 3 and ReorderToEventSeq 7.
                    msgInfo.Extra = (string)(msg.Properties["Extra"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);

                    // Fewer than two parts, or a part that is not a number, throws here and no
                    // event is raised.
                    var extraSplit = msgInfo.Extra.Split(',');
                    msgInfo.ReorderFromEventSeq = int.Parse(extraSplit[0]);
                    msgInfo.ReorderToEventSeq = int.Parse(extraSplit[1]);

                    SBOnRunReorder?.Invoke(msgInfo);
                    break;

                case "DriverReorder":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);

                    SBOnDriverReorder?.Invoke(msgInfo);
                    break;

                case "DriverInsertedBreak":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);

                    SBOnDriverInsertedBreak?.Invoke(msgInfo);
                    break;

                case "DriverAckMessage":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.MessageId = (int)(msg.Properties["MessageId"]);
                    SBDOnDriverAckMessage?.Invoke(msgInfo);
                    break;

                case "TripUnschedule":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);

                    SBOnTripUnschedule?.Invoke(msgInfo);
                    break;

                case "TripForce":
                    // Same "from,to" layout as RunReorder, plus a required TripGUID.
                    msgInfo.Extra = (string)(msg.Properties["Extra"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.TripGUID = (Guid)msg.Properties["TripGUID"];

                    var extraSplitForce = msgInfo.Extra.Split(',');
                    msgInfo.ReorderFromEventSeq = int.Parse(extraSplitForce[0]);
                    msgInfo.ReorderToEventSeq = int.Parse(extraSplitForce[1]);

                    SBOnTripForce?.Invoke(msgInfo);
                    break;

                case "TripAddNew":
                    // Asks for a single trip through the list-based call, so the same completion
                    // handler serves single and bulk additions.
                    if (msgInfo.TripGUID != Guid.Empty)
                    {

                        // This is handed to the handler when GetSpecificTripsCompleted fires for
                        // this request.
                        var addInfo = new TripMsgInfo()
                        {
                            TripGUID = msgInfo.TripGUID,
                            Hash = msgInfo.Hash,
                            MsgOriginator = msgInfo.MsgOriginator,
                            SubscriptionName = msgInfo.SubscriptionName,
                            Source = msgInfo.Source
                        };
                        // ServiceDate is required for additions and is passed to subscribers in
                        // the captured info.
                        addInfo.ServiceDate = DateTime.Parse((string)msg.Properties["ServiceDate"]);
                        var reportProxy = ((App)Application.Current).GetReportServiceClient();
                        // As with trip changes, the field is set right before the handler reads it
                        // to raise SBOnTripAddNew.
                        reportProxy.GetSpecificTripsCompleted += (s, e) => { _msgInfoTripAdd = addInfo; GetAddedProxy_GetSpecificTripsCompleted(s, e); };
                        var tripGuids = new List<Guid>();
                        tripGuids.Add((Guid)msg.Properties["TripGUID"]);
                        // The Guid list is converted to an observable collection before the report
                        // service call.
                        reportProxy.GetSpecificTripsAsync(Convert.ToInt32(_svClientId), CollectionUtils.ToObservableCollection(tripGuids));
                    }
                    break;

                case "TripsAddNew":
                    // An empty or missing list means there is nothing to fetch.
                    if (msgInfo.TripGUIDList == null || msgInfo.TripGUIDList.Count <= 0)
                    {
                        break;
                    }
                    // do not respond to ones you made. they're already there.
                    if (SubscriptionName.Split('-')[2].Equals(msgInfo.MsgOriginator))
                    {
                        // Uses the same split as in OnMessage: when this session's user part
                        // matches the sender's, the trips came from here and are not fetched
                        // again.
                        break;
                    }

                    // The captured copy keeps the Guid list and common fields for this fetch
                    // alone.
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
                    var reportProxy2 = ((App)Application.Current).GetReportServiceClient();
                    reportProxy2.GetSpecificTripsCompleted += (s, e) => { _msgInfoTripAdd = addListInfo; GetAddedProxy_GetSpecificTripsCompleted(s, e); };
                    reportProxy2.GetSpecificTripsAsync(Convert.ToInt32(_svClientId), CollectionUtils.ToObservableCollection(addListInfo.TripGUIDList));
                    break;

                case "Arrive":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    // EmployeeId and Odometer are optional for Arrive and Perform; when absent
                    // they keep their defaults.
                    if (msg.Properties.ContainsKey("EmployeeId"))
                    {
                        msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    }
                    if (msg.Properties.ContainsKey("Odometer"))
                    {
                        // Casting a boxed null to int? gives null, so a present but empty odometer
                        // is accepted.
                        msgInfo.Odometer = (int?)(msg.Properties["Odometer"]);
                    }

                    SBOnEventArrive?.Invoke(msgInfo);
                    break;

                case "Perform":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    if (msg.Properties.ContainsKey("EmployeeId"))
                    {
                        msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    }

                    if (msg.Properties.ContainsKey("Odometer"))
                    {
                        msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);
                    }

                    // The service id carries a marker: Int32.MinValue reports a pull-out,
                    // Int32.MaxValue a pull-in, and any other value a normal perform.
                    if (msgInfo.ServiceId == Int32.MinValue)
                    {
                        SBOnRunPullout?.Invoke(msgInfo);
                    }
                    else if (msgInfo.ServiceId == Int32.MaxValue)
                    {
                        SBOnRunPullin?.Invoke(msgInfo);
                    }
                    else
                    {
                        SBOnEventPerform?.Invoke(msgInfo);
                    }
                    break;

                // CancelAtDoor and CancelNoShow fill the same fields and raise the same event;
                // unlike Arrive, EmployeeId and Odometer are required.
                case "CancelAtDoor":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);

                    SBOnDriverRequestCancel?.Invoke(msgInfo);
                    break;

                case "CancelNoShow":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);

                    SBOnDriverRequestCancel?.Invoke(msgInfo);
                    break;

                // Pull-in and pull-out messages carry no ServiceId and raise the same events as
                // the Perform markers above.
                case "PullIn":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);

                    SBOnRunPullin?.Invoke(msgInfo);
                    break;

                case "PullOut":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);

                    SBOnRunPullout?.Invoke(msgInfo);
                    break;

                case "RunLogin":
                    msgInfo.Latitude = (double)(msg.Properties["Lat"]);
                    msgInfo.Longitude = (double)(msg.Properties["Lon"]);
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.EmployeeId = (int)(msg.Properties["EmployeeId"]);
                    msgInfo.Odometer = (Int32?)(msg.Properties["Odometer"]);
                    // RunLogin is the only action here that also reads a VehicleId.
                    msgInfo.VehicleId = (Int32)(msg.Properties["VehicleId"]);

                    SBOnRunLogin?.Invoke(msgInfo);
                    break;

                case "MsgAck":
                    msgInfo.ServiceId = (int)(msg.Properties["ServiceId"]);
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.EventActionTime = DateTime.Parse((string)msg.Properties["DateTimeString"]);
                    msgInfo.UserName = (string)(msg.Properties["UserName"]);
                    // WasCancelMsg and DispatchMessageId are read only for message
                    // acknowledgements.
                    msgInfo.WasCancelMsg = (bool)(msg.Properties["WasCancelMsg"]);
                    msgInfo.DispatchMessageId = (int)(msg.Properties["DispatchMessageId"]);

                    SBDOnSBMsgAck?.Invoke(msgInfo);
                    break;

                case "TripScheduled":
                    msgInfo.RunId = (int)(msg.Properties["RunId"]);
                    msgInfo.RunName = (string)(msg.Properties["RunName"]);

                    SBOnTripScheduled?.Invoke(msgInfo);
                    break;

                case "TripUncancel":
                    SBOnTripUnCanceled?.Invoke(msgInfo);
                    break;

                case "TripCancel":
                    SBOnTripCanceled?.Invoke(msgInfo);
                    break;

                case "WillCallToReady":
                    // A null or empty ReqTime clears the request time instead of failing to parse.
                    string rtimeStr = (string)(msg.Properties["ReqTime"]);
                    if (!String.IsNullOrEmpty(rtimeStr))
                    {
                        msgInfo.ReqTime = DateTime.Parse(rtimeStr);
                    }
                    else
                    {
                        msgInfo.ReqTime = null;
                    }
                    SBOnTripWillCallToReady?.Invoke(msgInfo);
                    break;

                case "BatchScheduleComplete":

                    // The date sent with a batch-schedule-complete message is passed on so
                    // subscribers can tell which service date finished.
                    msgInfo.ServiceDate = DateTime.Parse((string)msg.Properties["ServiceDate"]);
                    SBOnBatchScheduleComplete?.Invoke(msgInfo);
                    break;

                // Raised through the SBDOn-prefixed event, like RunChange, MsgAck and
                // DriverAckMessage.
                case "TripDryRun":
                    SBDOnTripDryRun?.Invoke(msgInfo);
                    break;
            }
        }

        /// <summary>
        /// Runs when a bulk trip fetch ends; it stores the result, then raises SBOnTripAddNew with
        /// the info captured for that request.
        /// </summary>
        private void GetAddedProxy_GetSpecificTripsCompleted(object sender, ReportService.GetSpecificTripsCompletedEventArgs e)
        {
            try
            {
                // Reading Result of a failed service call throws; the catch then drops it, so
                // neither _addedTrips nor any event changes.
                _addedTrips = e.Result.ToList();

                SBOnTripAddNew?.Invoke(_msgInfoTripAdd);
            }
            catch
            {
                //nothing
            }
        }

        /// <summary>
        /// Single-trip variant of the add handler, wrapping the one result in a new list before
        /// raising SBOnTripAddNew.
        /// </summary>
        private void GetAddedProxy_GetSpecificTripCompleted(object sender, ReportService.GetSpecificTripCompletedEventArgs e)
        {
            try
            {
                _addedTrips = new List<NSchTrip>();
                _addedTrips.Add(e.Result);

                SBOnTripAddNew?.Invoke(_msgInfoTripAdd);
            }
            catch
            {
                //nothing
            }
        }

        /// <summary>
        /// Stores the fetched trip for SBUpdateTrip to read, then raises SBOnTripChange; if the
        /// call failed, nothing is stored or raised.
        /// </summary>
        private void GetTripProxy_GetSpecificTripCompleted(object sender, ReportService.GetSpecificTripCompletedEventArgs e)
        {
            try
            {
                // The field is static, so a newer completion overwrites it before an older change
                // event's subscriber has read it.
                _editedTrip = e.Result;

                SBOnTripChange?.Invoke(_msgInfoTripChange);
            }
            catch
            {
                //nothing
            }
        }

        /// <summary>
        /// Updates the SchTrip object with data from the edited service trip
        /// </summary>
        /// <param name="myTrip"></param>
        public void SBUpdateTrip(Model.SchTrip myTrip)
        {
            // Creator fields are copied only when the fetched trip carries creator data, and an
            // unparsable date leaves CreDateTime unchanged.
            if (_editedTrip.CreByObject is not null)
            {
                if (DateTime.TryParse(_editedTrip.CreByObject.CreByDateTime, out DateTime creTime))
                {
                    myTrip.CreDateTime = creTime;
                }
                myTrip.CreBy = _editedTrip.CreByObject.CreatedBy;
            }

            myTrip.PerformedByVehicleName = _editedTrip.PerformedByVehicleName;

            myTrip.PerformedByVehicleVIN = _editedTrip.PerformedByVehicleVIN;

            // A null driver id becomes 0 on the model trip.
            myTrip.DriverEmployeeId = _editedTrip.DriverEmployeeId != null ? _editedTrip.DriverEmployeeId.Value : 0;
            myTrip.IsDryRun = _editedTrip.IsDryRun;

            // The list is rebuilt with new space-type objects, so the model trip shares no
            // space-count instances with the service trip.
            myTrip.SpaceCountList = new List<SAM.ISpaceTypeCount>();

            if (_editedTrip.SpaceCountList != null)
            {
                foreach (SAM.NSpaceTypeCount spaceCount in _editedTrip.SpaceCountList)
                {
                    myTrip.SpaceCountList.Add(new SAM.NSpaceTypeCount
                    {
                        Count = spaceCount.Count,
                        SpaceType = new SAM.NSpaceType
                        {
                            Inactive = spaceCount.SpaceType.Inactive,
                            LoadTime = spaceCount.SpaceType.LoadTime,
                            Description = spaceCount.SpaceType.Description,
                            SpaceType = spaceCount.SpaceType.SpaceType,
                            UnloadTime = spaceCount.SpaceType.UnloadTime,
                        },
                    });
                }
            }

            // The passenger string comes from the rebuilt list; the count is updated only when
            // positive, so a zero count leaves the previous value.
            myTrip.AdditionalPassengers = Model.SchTrip.CreateAdditionalPassengersString(myTrip.SpaceCountList, out int numAdditionalPassengers);
            if (numAdditionalPassengers > 0)
            {
                myTrip.NumAdditionalPassengers = numAdditionalPassengers;
            }

            myTrip.ServiceLevel = _editedTrip.ServiceLevel;

            // Uses the pickup event, or the dropoff event when there is no pickup, as the source
            // of the trip's FromDate and ToDate.
            var realPE = _editedTrip.PickupEvent is null ?  _editedTrip.DropoffEvent : _editedTrip.PickupEvent;

            myTrip.Other = _editedTrip.Other;
            myTrip.Other1 = _editedTrip.Other1;
            myTrip.OtherMulti = _editedTrip.OtherMulti;

            myTrip.NotificationStatus = _editedTrip.NotificationStatus;

            myTrip.Caller = _editedTrip.Caller;
            myTrip.WillCallStat = (Model.SchTrip.WillCallStatus)_editedTrip.WillCallStatus;
            myTrip.WillCallTime = _editedTrip.WillCallTime;
            myTrip.FundingSourceId = _editedTrip.FundingSourceId;
            myTrip.PayeeFundingSourceId = _editedTrip.PayeeFundingSourceId;

            myTrip.EstimatedDistance = _editedTrip.EstimatedDistance;
            // A positive ImportDistanceDouble wins; for 12.5 both distances become 12.5, otherwise
            // ImportedDistance falls back to ImportDistance converted to double.
            myTrip.ImportedDistance = _editedTrip.ImportDistanceDouble != null && _editedTrip.ImportDistanceDouble.Value > 0 ? _editedTrip.ImportDistanceDouble.Value : Convert.ToDouble(_editedTrip.ImportDistance);
            // RoutedDistance keeps its current value unless a positive ImportDistanceDouble is
            // present.
            myTrip.RoutedDistance = _editedTrip.ImportDistanceDouble != null && _editedTrip.ImportDistanceDouble.Value > 0 ? _editedTrip.ImportDistanceDouble.Value : myTrip.RoutedDistance;

            myTrip.ServiceDate = _editedTrip.ServiceDate;
            myTrip.TripCharge = _editedTrip.TripCharge;
            myTrip.PayeeTripCharge = _editedTrip.PayeeTripCharge;
            myTrip.AmountPaid = _editedTrip.AmountPaid;
            myTrip.FromDate = realPE.FromDate;
            myTrip.ToDate = realPE.ToDate;
            myTrip.DOWTemplate = _editedTrip.DOWTemplate;
            myTrip.RunName = _editedTrip.RunName;
            myTrip.IsCanceled = _editedTrip.IsCanceled;
            myTrip.IsUnauthorized = _editedTrip.IsUnauthorized;

            if (_editedTrip.PickupEvent is not null)
            {
                // Each event is rebuilt from the service event together with trip-level values
                // such as space type, auth number and charges, then given the trip's run id.
                myTrip.PickupEvent = new Model.SchEvent(_editedTrip.PickupEvent, _editedTrip.SpaceType, _editedTrip.AuthNo, _editedTrip.Other, _editedTrip.Other1, _editedTrip.OtherMulti, _editedTrip.IsCanceled, _editedTrip.TripCharge, _editedTrip.PayeeTripCharge);

                myTrip.PickupEvent.RunId = _editedTrip.RunId;
                myTrip.PickupEvent.AdditionalPassengerString = myTrip.AdditionalPassengers;
            }

            if (_editedTrip.DropoffEvent is not null)
            {
                myTrip.DropoffEvent = new Model.SchEvent(_editedTrip.DropoffEvent, _editedTrip.SpaceType, _editedTrip.AuthNo, _editedTrip.Other, _editedTrip.Other1, _editedTrip.OtherMulti, _editedTrip.IsCanceled, _editedTrip.TripCharge, _editedTrip.PayeeTripCharge);

                myTrip.DropoffEvent.RunId = _editedTrip.RunId;
                myTrip.DropoffEvent.AdditionalPassengerString = myTrip.AdditionalPassengers;

                // A dropoff with a NoLaterThan time marks the trip as an appointment trip; one
                // without marks it ADA.
                myTrip.TheTripType = myTrip.DropoffEvent.NoLaterThan.HasValue ? SchAlgoLib.Model.RunEventEnum.TripType.APPT : SchAlgoLib.Model.RunEventEnum.TripType.ADA;
            }

            myTrip.AuthorizationNumber = _editedTrip.AuthNo;

            // When the trip is on a run, the run's own event objects are updated so the run view
            // matches the rebuilt pickup and dropoff.
            if(myTrip.TripRun is not null)
            {
                // Single throws unless exactly one run event has the service id, and this needs
                // both PickupEvent and DropoffEvent to be set.
                var pe = (Model.SchEvent)myTrip.TripRun.Events.Where(x => x.ServiceId == myTrip.PickupEvent.ServiceId).Single();
                var de = (Model.SchEvent)myTrip.TripRun.Events.Where(x => x.ServiceId == myTrip.DropoffEvent.ServiceId).Single();
                pe.CopyFrom(myTrip.PickupEvent);
                de.CopyFrom(myTrip.DropoffEvent);
            }
        }

        /// <summary>
        /// Turns the trips stored by the last add completion into model trips, each built with its
        /// own customer.
        /// </summary>
        internal List<Model.SchTrip> CreateNewlyAddedTrips()
        {
            List<Model.SchTrip> newTrips = new List<Model.SchTrip>();
            //Create trips from proxy objects
            foreach (var sTrip in _addedTrips)
            {
                // Requires _addedTrips to have been set by an earlier completion.
                var newTrip = new Model.SchTrip(sTrip, sTrip.Customer);
                newTrips.Add(newTrip);
            }

            return newTrips;
        }
    }
}
