/*
 * Relays dispatch notifications between this desktop client and a shared service bus topic. A
 * ServiceBusTool is passed in and owns the bus connection, and this class subscribes to its
 * receive events and re-raises each one as its own event. Trip and run notifications are filtered
 * first, so that messages this same instance sent are not raised again; driver, GPS and run-login
 * notifications pass through unfiltered. The outgoing methods each build a BrokeredMessage with an
 * "Action" property and the sender's subscription name and hash, then hand it to a background
 * thread that sends it on the ServiceBusTool's TopicClient. Lock and unlock notices also keep the
 * LockedTrips list current.
 */
using CymeVel.Model;
using Microsoft.ServiceBus.Messaging;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows = System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// Every instance is tied to one ServiceBusTool for its whole life, because the constructor
    /// subscribes to it and the shown code never unsubscribes, so the ServiceBusTool's event lists
    /// keep this instance reachable for as long as it lives.
    /// </summary>
    public class LocalServiceBusTool
    {
        #region events
        /// <summary>
        /// Public events that forward bus notifications. Each is raised with a TripMsgInfo when it
        /// comes from a filtered handler, or with the raw sender object when it comes from a
        /// pass-through handler, so subscribers must check which kind they are given.
        /// </summary>
        public event TripLock OnTripLock;
        public event TripUnlock OnTripUnlock;
        public event TripChange OnTripChange;
        public event RunReorder OnRunReorder;
        public event TripUnschedule OnTripUnschedule;
        public event TripForce OnTripForce;
        /// <summary>
        /// This event is declared with the TripForce delegate type rather than TripAddNew, so its
        /// handlers must match the TripForce signature.
        /// </summary>
        public event TripForce OnTripAddNew;
        public event DriverRequestCancel OnDriverRequestCancel;
        public event EventArrive OnEventArrive;
        public event EventPerform OnEventPerform;
        public event RunPullout OnRunPullout;
        /// <summary>
        /// This event is declared with the RunPullout delegate type rather than RunPullIn.
        /// </summary>
        public event RunPullout OnRunPullIn;
        public event GPS OnGPS;
        public event DriverMessage OnDriverMessage;
        public event RunLogin OnRunLogin;
        public event DriverReorder OnDriverReorder;
        public event DriverInsertBreak OnDriverInsertBreak;
        public event DriverAckMessage OnDriverAckMessage;
        public event RunChange OnRunChange;
        public event TripScheduled OnTripScheduled;
        public event TripCanceled OnTripCanceled;
        public event TripUnCanceled OnTripUnCanceled;
        public event TripWillCallReady OnTripWillCallReady;
        public event BatchScheduleComplete OnBatchScheduleComplete;
        public event TripDryRun OnTripDryRun;

        /// <summary>
        /// Every delegate in this region has the same single object parameter, so a handler written
        /// for one of these events fits any of the others.
        /// </summary>
        public delegate void TripDryRun(object sender);
        public delegate void BatchScheduleComplete(object sender);
        public delegate void TripWillCallReady(object sender);
        public delegate void TripUnCanceled(object sender);
        public delegate void TripCanceled(object sender);
        public delegate void RunChange(object sender);
        public delegate void DriverAckMessage(object sender);
        public delegate void DriverInsertBreak(object sender);
        public delegate void DriverReorder(object sender);
        public delegate void RunLogin(object sender);
        public delegate void DriverRequestCancel(object sender);
        public delegate void DriverMessage(object sender);
        public delegate void GPS(object sender);
        public delegate void RunPullIn(object sender);
        public delegate void RunPullout(object sender);
        public delegate void EventPerform(object sender);
        public delegate void EventArrive(object sender);
        public delegate void TripAddNew(object sender);
        public delegate void TripForce(object sender);
        public delegate void TripUnschedule(object sender);
        public delegate void RunReorder(object sender);
        public delegate void TripUnlock(object sender);
        public delegate void TripLock(object sender);
        public delegate void TripChange(object sender);
        public delegate void TripScheduled(object sender);
        #endregion events

        /// <summary>
        /// This object is static, so every instance in the process takes the same lock, and only
        /// one Send runs at a time across all of them.
        /// </summary>
        private static Object _syncRoot = new Object();
        /// <summary>
        /// This value is taken once, in the constructor, from this object's own GetHashCode. It
        /// goes out as the "Hash" property on outgoing messages and is compared with
        /// TripMsgInfo.Hash on incoming ones to recognise this instance's own messages.
        /// </summary>
        private int _hashCode;
        private ServiceBusTool _sbTool;
        /// <summary>
        /// This property reads straight through to the wrapped ServiceBusTool and holds no value of
        /// its own.
        /// </summary>
        public string LocalServiceBusUserName
        {
            get { return _sbTool.LocalServiceBusUserName;  }
        }
        /// <summary>
        /// Holds the GUIDs of trips that other clients have locked. It is filled by the lock
        /// handler and emptied by the unlock handler. The public setter lets callers replace the
        /// list, and a replaced list must not be null or the handlers will throw.
        /// </summary>
        public List<Guid> LockedTrips { get; set; }
        /// <summary>
        /// The constructor does not set this property, so it stays null until a caller assigns it.
        /// </summary>
        public List<int> OrderedEventList { get; set; }
        /// <summary>
        /// Set from every add-new-trip message that arrives, including this instance's own, so it
        /// always reflects the most recent one.
        /// </summary>
        public string AddNewTripMessageServiceBusUserName { get; private set; }
        /// <summary>
        /// The hash and LockedTrips are set before any handler is attached, so a message delivered
        /// straight away still finds both ready. A null sbTool throws at the first event
        /// subscription.
        /// </summary>
        public LocalServiceBusTool(ServiceBusTool sbTool)
        {
          
            _sbTool = sbTool;

            _hashCode = this.GetHashCode();
            this.LockedTrips = new List<Guid>();
            sbTool.SBOnTripChange += new ServiceBusTool.SBTripChange(ServiceBusTool_OnTripChange);
            sbTool.SBOnTripLock += new ServiceBusTool.SBTripLock(ServiceBusTool_OnTripLock);
            sbTool.SBOnTripUnlock += new ServiceBusTool.SBTripUnlock(ServiceBusTool_OnTripUnlock);
            sbTool.SBOnRunReorder += new ServiceBusTool.SBRunReorder(SbTool_SBOnRunReorder);
            sbTool.SBOnTripUnschedule += new ServiceBusTool.SBTripUnschedule(SbTool_SBOnTripUnschedule);
            sbTool.SBOnTripForce += new ServiceBusTool.SBTripForce(SbTool_SBOnTripForce);
            sbTool.SBOnTripAddNew += new ServiceBusTool.SBTripAddNew(SbTool_SBOnTripAddNew);
            sbTool.SBOnEventArrive += new ServiceBusTool.SBEventArrive(SbTool_SBOnEventArrive);
            sbTool.SBOnEventPerform += new ServiceBusTool.SBEventPerform(SbTool_SBOnEventPerform);
            sbTool.SBOnRunPullout += new ServiceBusTool.SBRunPullout(SbTool_SBOnRunPullout);
            sbTool.SBOnRunPullin += new ServiceBusTool.SBRunPullin(SbTool_SBOnRunPullin);
            sbTool.SBOnGPS += new ServiceBusTool.SBGPS(SbTool_SBOnGPS);
            sbTool.SBOnSBDriverMessage += new ServiceBusTool.SBDriverMessage(SbTool_SBOnSBDriverMessage);
            sbTool.SBOnRunLogin += new ServiceBusTool.SBRunLogin(SbTool_SBOnRunLogin);
            sbTool.SBOnDriverRequestCancel += new ServiceBusTool.SBDriverRequestCancel(SbTool_SBOnDriverRequestCancel);
            sbTool.SBOnDriverReorder += new ServiceBusTool.SBDriverReorder(SbTool_SBOnDriverReorder);
            sbTool.SBOnDriverInsertedBreak += new ServiceBusTool.SBDriverInsertedBreak(SbTool_SBOnDriverInsertedBreak);
            sbTool.SBDOnDriverAckMessage += new ServiceBusTool.SBDriverAckMessage(SbTool_SBDOnDriverAckMessage);
            sbTool.SBDOnRunChange += new ServiceBusTool.SBRunChange(SbTool_SBDOnRunChange);
            sbTool.SBDOnSBMsgAck += new ServiceBusTool.SBMsgAck(SbTool_SBDOnSBMsgAck);
            sbTool.SBOnTripCanceled += new ServiceBusTool.SBTripCanceled(SbTool_SBOnTripCanceled);
            sbTool.SBOnTripUnCanceled += new ServiceBusTool.SBTripUnCanceled(SbTool_SBOnTripUnCanceled);
            sbTool.SBOnTripScheduled += new ServiceBusTool.SBTripScheduled(SbTool_SBOnTripScheduled);
            sbTool.SBOnTripWillCallToReady += new ServiceBusTool.SBTripWillCallToReady(SbTool_SBOnTripWillCallToReady);
            sbTool.SBOnBatchScheduleComplete += new ServiceBusTool.SBBatchScheduleComplete(SbTool_SBOnBatchScheduleComplete);
            sbTool.SBDOnTripDryRun += new ServiceBusTool.SBTripDryRun(SbTool_SBDOnTripDryRun);
        }

        private void SbTool_SBDOnTripDryRun(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            // Echo filter. The event is raised unless both the subscription name and the hash
            // match this instance. For example, a message from the same subscription but with a
            // different hash, such as one from another LocalServiceBusTool that shares the same
            // ServiceBusTool, is still raised. The cast above throws InvalidCastException if the
            // sender is not a TripMsgInfo.
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripDryRun != null)
                    OnTripDryRun(msgInfo);
            }
        }

        private void SbTool_SBOnBatchScheduleComplete(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnBatchScheduleComplete != null)
                    OnBatchScheduleComplete(msgInfo);
            }
        }

        private void SbTool_SBOnTripWillCallToReady(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripWillCallReady != null)
                    OnTripWillCallReady(msgInfo);
            }
        }

        private void SbTool_SBOnTripScheduled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripScheduled != null)
                    OnTripScheduled(msgInfo);
            }
        }

        private void SbTool_SBOnTripUnCanceled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripUnCanceled != null)
                    OnTripUnCanceled(msgInfo);
            }
        }

        private void SbTool_SBOnTripCanceled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripCanceled != null)
                    OnTripCanceled(msgInfo);
            }
        }

        /// <summary>
        /// A message-acknowledge notice passes the echo filter and is then raised through
        /// OnDriverAckMessage, the same event used by the unfiltered driver-ack handler below.
        /// Subscribers therefore receive both kinds on one event.
        /// </summary>
        private void SbTool_SBDOnSBMsgAck(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnDriverAckMessage != null)
                    OnDriverAckMessage(msgInfo);
            }
        }

        private void SbTool_SBDOnRunChange(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnRunChange != null)
                    OnRunChange(msgInfo);
            }
        }

        /// <summary>
        /// Pass-through handler: it does no cast and no echo filtering, and the sender is forwarded
        /// exactly as the ServiceBusTool supplied it. The handlers from here to the GPS, pull-in,
        /// pull-out, perform and arrive handlers below follow this same pattern.
        /// </summary>
        private void SbTool_SBDOnDriverAckMessage(object sender)
        {
            if (OnDriverAckMessage != null)
                OnDriverAckMessage(sender);
        }

        private void SbTool_SBOnDriverInsertedBreak(object sender)
        {
            if (OnDriverInsertBreak != null)
                OnDriverInsertBreak(sender);
        }

        private void SbTool_SBOnDriverReorder(object sender)
        {
            if (OnDriverReorder != null)
                OnDriverReorder(sender);
        }

        private void SbTool_SBOnDriverRequestCancel(object sender)
        {
            if (OnDriverRequestCancel != null)
                OnDriverRequestCancel(sender);
        }

        private void SbTool_SBOnRunLogin(object sender)
        {
            if (OnRunLogin != null)
                OnRunLogin(sender);
        }

        private void SbTool_SBOnSBDriverMessage(object sender)
        {
            if (OnDriverMessage != null)
                OnDriverMessage(sender);
        }

        private void SbTool_SBOnGPS(object sender)
        {
            if (OnGPS != null)
                OnGPS(sender);
        }

        private void SbTool_SBOnRunPullin(object sender)
        {
            if (OnRunPullIn != null)
                OnRunPullIn(sender);
        }

        private void SbTool_SBOnRunPullout(object sender)
        {
            if (OnRunPullout != null)
                OnRunPullout(sender);
        }

        private void SbTool_SBOnEventPerform(object sender)
        {
            if (OnEventPerform != null)
                OnEventPerform(sender);
        }

        private void SbTool_SBOnEventArrive(object sender)
        {
            if (OnEventArrive != null)
                OnEventArrive(sender);
        }

        /// <summary>
        /// The add-new handler is the only filtered handler that does work before the echo filter
        /// runs.
        /// </summary>
        private void SbTool_SBOnTripAddNew(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            // Takes the third dash-separated part of the subscription name. For example, "a-b-c-d"
            // gives "c". A name with fewer than two dashes makes the index throw
            // IndexOutOfRangeException before the event can be raised, and a null name throws
            // NullReferenceException.
            AddNewTripMessageServiceBusUserName = (msgInfo.SubscriptionName.Split('-'))[2];

            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripAddNew != null)
                    OnTripAddNew(msgInfo);
            }
        }

        private void SbTool_SBOnTripForce(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripForce != null)
                    OnTripForce(msgInfo);
            }
        }

        private void SbTool_SBOnTripUnschedule(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripUnschedule != null)
                    OnTripUnschedule(msgInfo);
            }
        }

        private void SbTool_SBOnRunReorder(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnRunReorder != null)
                    OnRunReorder(msgInfo);
            }
        }

        /// <summary>
        /// When another client unlocks a trip, its GUID is dropped from LockedTrips before
        /// subscribers hear of it.
        /// </summary>
        void ServiceBusTool_OnTripUnlock(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                // SingleOrDefault returns Guid.Empty when the GUID is absent, so the Remove below
                // then changes nothing unless the list holds Guid.Empty. It throws
                // InvalidOperationException if the GUID appears more than once, which the lock
                // handler avoids by adding each GUID only once.
                Guid removeThis = (from x in this.LockedTrips where x == msgInfo.TripGUID select x).SingleOrDefault();
                this.LockedTrips.Remove(removeThis);
                if (OnTripUnlock != null)
                    OnTripUnlock(msgInfo);
            }
        }
        /// <summary>
        /// Records a lock from another client in LockedTrips and then raises OnTripLock. A repeated
        /// lock for the same trip still raises the event, but the GUID is not added a second time.
        /// </summary>
        void ServiceBusTool_OnTripLock(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                // This check keeps LockedTrips free of duplicates, which the SingleOrDefault in
                // the unlock handler depends on.
                if (((from x in this.LockedTrips where x == msgInfo.TripGUID select x).Count()) == 0)
                {
                    this.LockedTrips.Add(msgInfo.TripGUID);
                }
                if (OnTripLock != null)
                    OnTripLock(msgInfo);
            }
        }
        void ServiceBusTool_OnTripChange(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (msgInfo.SubscriptionName != _sbTool.SubscriptionName || msgInfo.Hash != _hashCode)
            {
                if (OnTripChange != null)
                    OnTripChange(msgInfo);
            }
        }

        /// <summary>
        /// Sending happens on a new thread, so the caller, typically the UI, does not wait on
        /// network I/O. As a result, a send has not necessarily happened when this method returns.
        /// </summary>
        private void SendMessage(BrokeredMessage msg)
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(SendMessageThreadStart));
            thread.Start(msg);
        }
        /// <summary>
        /// The thread entry point for sending. The parameter must be a BrokeredMessage, because the
        /// cast happens inside the try and a wrong type is swallowed like any other failure.
        /// </summary>
        private void SendMessageThreadStart(object msg)
        {
            // The static lock means that only one send runs at a time. It does not decide which
            // waiting thread goes next, so two messages queued in quick succession may reach the
            // topic in either order.
            lock (_syncRoot)
            {
                try
                {
                    // Any exception from Send is swallowed, so a failed message is dropped with no
                    // retry and no report. Without this catch, an unhandled exception on this
                    // worker thread would end the process.
                    _sbTool.TopicClient.Send((BrokeredMessage)msg);
                }
                catch
                {
                    // Kind of problematic, but we don't really care
                }
            }
        }

        /// <summary>
        /// Holds the trip this instance has most recently asked to lock, or Guid.Empty when none is
        /// held. LockTrip reads and replaces it.
        /// </summary>
        Guid _curTripLock = Guid.Empty;

        /// <summary>
        /// Moves this client's single trip lock to tripGUID. Tracing it with the current lock as A:
        /// calling it with B sends Lock(B) and Unlock(A) and leaves B current; calling it with A
        /// again sends only Lock(A); calling it with Guid.Empty sends only Unlock(A) and clears the
        /// lock. Unlike the other senders, these messages have no "Source" property.
        /// </summary>
        public void LockTrip(Guid tripGUID)
        {
            // This two-part gate appears in every sender and in UpdateTrip. The method does
            // nothing unless the ServiceBusTool reports a beta client and the application's
            // DisableDispatchRefresh flag is true. The cast to App throws if the current
            // application is of another type.
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage unlockMsg = null;
            List<BrokeredMessage> theMessages = new List<BrokeredMessage>();


            // An unlock is needed only when a different trip is already held. Re-locking the
            // current trip sends no unlock.
            if (_curTripLock != Guid.Empty && _curTripLock != tripGUID)
            {
                unlockMsg = new BrokeredMessage();
                unlockMsg.CorrelationId = _sbTool.SVClientId;
                unlockMsg.Properties.Add("TripGUID", _curTripLock);
                unlockMsg.Properties.Add("Action", "Unlock");
                unlockMsg.Properties.Add("Sub", _sbTool.SubscriptionName);
                unlockMsg.Properties.Add("Hash", _hashCode);
                // Service Bus drops a message that stays undelivered for five minutes, so stale
                // lock and unlock notices expire instead of arriving late. Every sender below uses
                // the same time-to-live.
                unlockMsg.TimeToLive = TimeSpan.FromMinutes(5);
                theMessages.Add(unlockMsg);
            }

            if (tripGUID != Guid.Empty)
            {
                BrokeredMessage lockMsg = new BrokeredMessage();
                lockMsg.CorrelationId = _sbTool.SVClientId;
                lockMsg.Properties.Add("TripGUID", tripGUID);
                lockMsg.Properties.Add("Action", "Lock");
                lockMsg.Properties.Add("Sub", _sbTool.SubscriptionName);
                lockMsg.Properties.Add("Hash", _hashCode);
                lockMsg.TimeToLive = TimeSpan.FromMinutes(5);
                theMessages.Add(lockMsg);

                // The lock message goes onto its send thread before the unlock message does.
                // Because each message has its own thread, the two can still reach the topic in
                // either order.
                SendMessage(lockMsg);
            }

            // The field is updated whether or not any message was built, so passing Guid.Empty
            // always leaves no trip held.
            _curTripLock = tripGUID;
            if (unlockMsg != null)
            {
                SendMessage(unlockMsg);
            }
        }
        // Tell the server side that trip has been updated
        public void SendTripChanged(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            // The sender methods below share one message layout: CorrelationId is the client id,
            // "Action" names the change, and "Sub" and "Hash" carry this instance's subscription
            // name and hash, the same pair the receive handlers compare. "TripGUID" is always
            // present, and it is set to Guid.Empty when no single trip is involved.
            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripChange");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        // Tell the server side that trip has been canceled
        public void SendTripCanceled(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripCancel");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }
        /// <summary>
        /// Announces that a trip was uncancelled. It builds the same message layout as the cancel
        /// notice, with only the "Action" value changed.
        /// </summary>
        public void SendTripUnCanceled(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripUncancel");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        /// <summary>
        /// Besides the trip, this notice carries the id and display name of the run the trip was
        /// scheduled on.
        /// </summary>
        public void SendTripScheduled(Guid tripGUID, int runId, string runName)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripScheduled");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("RunId", runId);
            msg.Properties.Add("RunName", runName);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        /// <summary>
        /// Passes the trip to the ServiceBusTool's own update path behind the same beta and refresh
        /// gate, rather than building a message here.
        /// </summary>
        internal void UpdateTrip(SchTrip myTrip)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            _sbTool.SBUpdateTrip(myTrip);
        }

        /// <summary>
        /// A run-level notice, so "TripGUID" is Guid.Empty and "RunId" identifies what changed.
        /// </summary>
        internal void SendRunChanged(int runId)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", Guid.Empty);
            msg.Properties.Add("Action", "RunChange");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("RunId", runId);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        /// <summary>
        /// The run the trip was removed from goes out as "RunId", and eventId goes out under the
        /// property name "ServiceId".
        /// </summary>
        internal void SendUnschedule(int unscheduledRunId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripUnschedule");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("RunId", unscheduledRunId);
            msg.Properties.Add("ServiceId", eventId);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);

        }

        /// <summary>
        /// A null reqTime is sent as an empty string. Otherwise it is sent as the DateTime's
        /// ToString output, which follows the current culture's format.
        /// </summary>
        internal void SendWillCallToReady(Guid tripGUID, DateTime? reqTime)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "WillCallToReady");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("ReqTime", reqTime.HasValue ? reqTime.Value.ToString() : string.Empty);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        /// <summary>
        /// The date is sent as ToShortDateString, which also follows the current culture. Receivers
        /// need to parse it with a matching culture.
        /// </summary>
        internal void SendBatchScheduleComplete(DateTime serviceDate)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", Guid.Empty);
            msg.Properties.Add("Action", "BatchScheduleComplete");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("ServiceDate", serviceDate.ToShortDateString());
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }



        /// <summary>
        /// This method is not behind the beta and refresh gate: it always asks the ServiceBusTool
        /// to build the newly added trips and returns its list.
        /// </summary>
        internal List<SchTrip> GetAddedTrips()
        {
            return _sbTool.CreateNewlyAddedTrips();
        }

        /// <summary>
        /// Sends a dispatch-message acknowledgement. It carries the message's run, its service id
        /// or 0 when none is set, the dispatch message id, whether the message was a cancel, the
        /// acknowledging user name, and a timestamp string from UtilTool.NowForClient.
        /// </summary>
        internal void SendMsgAck(MDCDispatchMessage myMessage, bool bWasACancel, string userName)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", Guid.Empty);
            msg.Properties.Add("Action", "MsgAck");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("RunId", myMessage.RunId);
            msg.Properties.Add("WasCancelMsg", bWasACancel);
            msg.Properties.Add("ServiceId", myMessage.ServiceId.HasValue ? myMessage.ServiceId.Value : 0);
            msg.Properties.Add("UserName", userName);
            msg.Properties.Add("DateTimeString", UtilTool.NowForClient().ToString());
            msg.Properties.Add("DispatchMessageId", myMessage.DispatchMessageId);
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

        /// <summary>
        /// Announces a dry run for a trip. It uses the common layout and adds a client-time
        /// timestamp string.
        /// </summary>
        internal void SendTripDryRun(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient())
                return;
            if (!((App)Windows.Application.Current).DisableDispatchRefresh)
                return;

            BrokeredMessage msg = new BrokeredMessage();
            msg.CorrelationId = _sbTool.SVClientId;
            msg.Properties.Add("TripGUID", tripGUID);
            msg.Properties.Add("Action", "TripDryRun");
            msg.Properties.Add("Sub", _sbTool.SubscriptionName);
            msg.Properties.Add("Hash", _hashCode);
            msg.Properties.Add("DateTimeString", UtilTool.NowForClient().ToString());
            msg.Properties.Add("Source", "Desktop");
            msg.TimeToLive = TimeSpan.FromMinutes(5);

            SendMessage(msg);
        }

    }

}
