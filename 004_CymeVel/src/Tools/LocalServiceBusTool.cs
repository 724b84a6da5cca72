/*
 * Connects a shared ServiceBusTool to the rest of the desktop client in both directions. Incoming
 * bus notifications are raised again as this class's own events. Outgoing changes are packed into
 * BrokeredMessage objects and sent to the tool's topic. Every outgoing message carries the
 * subscription name as Sub and this instance's hash code as Hash, and the trip-level incoming
 * handlers drop a message only when both of those match, so a client skips its own broadcasts.
 * Driver-side notifications such as GPS, arrivals and pullouts are forwarded without that check.
 * Each send passes a beta/refresh gate and then runs on its own thread under a lock shared by
 * every instance.
 */
using CymeVel.Model;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// All I/O goes through the ServiceBusTool passed to the constructor. The send methods read its
    /// SubscriptionName and SVClientId when they are called, and the send thread reads its
    /// TopicClient later. A value changed on the tool therefore shows up in messages built after
    /// the change.
    /// </summary>
    public class LocalServiceBusTool
    {
        /// <summary>
        /// This object's hash code, taken once in the constructor and sent as the Hash property.
        /// Combined with the subscription name, it lets the incoming handlers recognise messages
        /// from this same instance, even when another instance uses the same subscription name.
        /// </summary>
        private int _hashCode;
        /// <summary>
        /// The shared bus tool. Its events feed every private handler below, and its TopicClient
        /// carries every outgoing message.
        /// </summary>
        ServiceBusTool _sbTool;

        /// <summary>
        /// Events raised again from the bus tool. Each passes the incoming payload as an object;
        /// for the echo-filtered handlers this is the TripMsgInfo that was checked.
        /// </summary>
        public event TripLock OnTripLock;
        public event TripUnlock OnTripUnlock;
        public event TripChange OnTripChange;
        public event RunReorder OnRunReorder;
        public event TripUnschedule OnTripUnschedule;
        public event TripForce OnTripForce;
        /// <summary>
        /// Raised by SbTool_SBOnTripAddNew, which first updates
        /// AddNewTripMessageServiceBusUserName. It is typed with the TripForce delegate, which has
        /// the same single-object signature as every other delegate here.
        /// </summary>
        public event TripForce OnTripAddNew;
        public event DriverRequestCancel OnDriverRequestCancel;
        public event EventArrive OnEventArrive;
        public event EventUnArrive OnEventUnArrive;
        public event EventPerform OnEventPerform;
        public event EventUnPerform OnEventUnPerform;
        public event RunPullout OnRunPullout;
        /// <summary>
        /// Raised for pull-in notifications. It is typed with the RunPullout delegate, which has
        /// the same signature as RunPullIn.
        /// </summary>
        public event RunPullout OnRunPullIn;
        public event GPS OnGPS;
        public event DriverMessage OnDriverMessage;
        public event RunLogin OnRunLogin;
        public event DriverReorder OnDriverReorder;
        public event DriverInsertBreak OnDriverInsertBreak;
        /// <summary>
        /// Raised from two handlers: the unfiltered driver acknowledgement and the echo-filtered
        /// MsgAck notification. Subscribers receive both kinds through this one event.
        /// </summary>
        public event DriverAckMessage OnDriverAckMessage;
        public event RunChange OnRunChange;
        public event TripScheduled OnTripScheduled;
        public event TripCanceled OnTripCanceled;
        public event TripUnCanceled OnTripUnCanceled;
        public event TripWillCallReady OnTripWillCallReady;
        public event BatchScheduleComplete OnBatchScheduleComplete;
        public event TripDryRun OnTripDryRun;
        public event TripUndoDryRun OnTripUndoDryRun;
        public event CreateVehicle OnCreateVehicle;
        public event UpdateVehicle OnUpdateVehicle;
        public event DeleteVehicle OnDeleteVehicle;
        public event CreateSpaceType OnCreateSpaceType;
        public event UpdateSpaceType OnUpdateSpaceType;
        public event DeleteSpaceType OnDeleteSpaceType;
        public event CreateEmployee OnCreateEmployee;
        public event UpdateEmployee OnUpdateEmployee;
        public event DeleteEmployee OnDeleteEmployee;
        public event FundingSourceMessage OnSendFundingSourceMessage;
        public event RefreshForRouteChange OnRefreshForRouteChange;
        public event UpdateTrips OnUpdateTrips;
        public event RemoveTrip OnRemoveTrip;
        public event RemoveTrips OnRemoveTrips;
        
        /// <summary>
        /// Static, so sends from every LocalServiceBusTool instance in the process go through one
        /// lock, not only sends from this object.
        /// </summary>
        static object _syncRoot = new object();



        /// <summary>
        /// Reads the bus tool's user name each time; nothing is cached here.
        /// </summary>
        public string LocalServiceBusUserName
        {
            get
            {
                return _sbTool.LocalServiceBusUserName;
            }
        }
      

        /// <summary>
        /// Trips that other clients have reported as locked. The incoming Lock handler adds to it
        /// and skips duplicates; the Unlock handler removes from it. It starts empty and has a
        /// public setter, so assigning a new list discards the tracking built so far.
        /// </summary>
        public List<Guid> LockedTrips { get; set; }

        public List<int> OrderedEventList { get; set; }

        /// <summary>
        /// The third dash-separated segment of the subscription name on the most recent AddNew
        /// message received, this instance's own echoes included. It stays null until the first
        /// such message arrives.
        /// </summary>
        public string AddNewTripMessageServiceBusUserName { get; private set; }

        /// <summary>
        /// The trip this instance most recently asked to lock, or Guid.Empty when none. LockTrip
        /// compares against it to decide whether the previous trip needs an Unlock message.
        /// </summary>
        private Guid curTripLock = Guid.Empty;

        /// <summary>
        /// Connects every bus tool notification to a private handler here. This class never
        /// detaches these handlers, so the bus tool keeps this object reachable and keeps calling
        /// it while the subscriptions stand. A second instance built on the same tool would receive
        /// every notification as well.
        /// </summary>
        public LocalServiceBusTool(ServiceBusTool sbTool)
        {
            _sbTool = sbTool;
            // Taken before any handler is attached, so the echo-filter value is fixed before the
            // first incoming message can be checked.
            _hashCode = this.GetHashCode();
            // Starts empty; only the incoming lock and unlock handlers in this class change its
            // contents.
            this.LockedTrips = new List<Guid>();
            // Trip change, lock and unlock come first. Of all the handlers, only the lock and
            // unlock ones also update LockedTrips.
            sbTool.SBOnTripChange += new ServiceBusTool.SBTripChange(ServiceBusTool_OnTripChange);
            sbTool.SBOnTripLock += new ServiceBusTool.SBTripLock(ServiceBusTool_OnTripLock);
            sbTool.SBOnTripUnlock += new ServiceBusTool.SBTripUnlock(ServiceBusTool_OnTripUnlock);
            sbTool.SBOnRunReorder += new ServiceBusTool.SBRunReorder(SbTool_SBOnRunReorder);
            sbTool.SBOnTripUnschedule += new ServiceBusTool.SBTripUnschedule(SbTool_SBOnTripUnschedule);
            sbTool.SBOnTripForce += new ServiceBusTool.SBTripForce(SbTool_SBOnTripForce);
            sbTool.SBOnTripAddNew += new ServiceBusTool.SBTripAddNew(SbTool_SBOnTripAddNew);
            // The handlers from here through the driver acknowledgement forward their payload as
            // is, with no cast and no echo filter.
            sbTool.SBOnEventArrive += new ServiceBusTool.SBEventArrive(SbTool_SBOnEventArrive);
            sbTool.SBOnEventUnarrive += new ServiceBusTool.SBEventUnarrive(SbTool_SBOnEventUnarrive);
            sbTool.SBOnEventPerform += new ServiceBusTool.SBEventPerform(SbTool_SBOnEventPerform);
            sbTool.SBOnEventUnperform += new ServiceBusTool.SBEventUnperform(SbTool_SBOnEventUnperform);
            sbTool.SBOnRunPullout += new ServiceBusTool.SBRunPullout(SbTool_SBOnRunPullout);
            sbTool.SBOnRunPullin += new ServiceBusTool.SBRunPullin(SbTool_SBOnRunPullin);
            sbTool.SBOnGPS += new ServiceBusTool.SBGPS(SbTool_SBOnGPS);
            sbTool.SBOnSBDriverMessage += new ServiceBusTool.SBDriverMessage(SbTool_SBOnSBDriverMessage);
            sbTool.SBOnRunLogin += new ServiceBusTool.SBRunLogin(SbTool_SBOnRunLogin);
            sbTool.SBOnDriverRequestCancel += new ServiceBusTool.SBDriverRequestCancel(SbTool_SBOnDriverRequestCancel);
            sbTool.SBOnDriverReorder += new ServiceBusTool.SBDriverReorder(SbTool_SBOnDriverReorder);
            sbTool.SBOnDriverInsertedBreak += new ServiceBusTool.SBDriverInsertedBreak(SbTool_SBOnDriverInsertedBreak);
            sbTool.SBDOnDriverAckMessage += new ServiceBusTool.SBDriverAckMessage(SbTool_SBDOnDriverAckMessage);
            // From here on the handlers apply the echo filter again, starting with run changes.
            sbTool.SBDOnRunChange += new ServiceBusTool.SBRunChange(SbTool_SBDOnRunChange);
            // The MsgAck notification is routed to OnDriverAckMessage, the same event the driver
            // acknowledgement handler above raises.
            sbTool.SBDOnSBMsgAck += new ServiceBusTool.SBMsgAck(SbTool_SBDOnSBMsgAck);
            sbTool.SBOnTripCanceled += new ServiceBusTool.SBTripCanceled(SbTool_SBOnTripCanceled);
            sbTool.SBOnTripUnCanceled += new ServiceBusTool.SBTripUnCanceled(SbTool_SBOnTripUnCanceled);
            sbTool.SBOnTripScheduled += new ServiceBusTool.SBTripScheduled(SbTool_SBOnTripScheduled);
            sbTool.SBOnTripWillCallToReady += new ServiceBusTool.SBTripWillCallToReady(SbTool_SBOnTripWillCallToReady);
            sbTool.SBOnBatchScheduleComplete += new ServiceBusTool.SBBatchScheduleComplete(SbTool_SBOnBatchScheduleComplete);
            sbTool.SBDOnTripDryRun += new ServiceBusTool.SBTripDryRun(SbTool_SBDOnTripDryRun);
            sbTool.SBDOnCreateVehicle += new ServiceBusTool.SBCreateVehicle(SbTool_SBDOnCreateVehicle);
            sbTool.SBDOnUpdateVehicle += new ServiceBusTool.SBUpdateVehicle(SbTool_SBDOnUpdateVehicle);
            sbTool.SBDOnDeleteVehicle += new ServiceBusTool.SBDeleteVehicle(SbTool_SBDOnDeleteVehicle);
            sbTool.SBDOnCreateSpaceType += new ServiceBusTool.SBCreateSpaceType(SbTool_SBDOnCreateSpaceType);
            sbTool.SBDOnUpdateSpaceType += new ServiceBusTool.SBUpdateSpaceType(SbTool_SBDOnUpdateSpaceType);
            sbTool.SBDOnDeleteSpaceType += new ServiceBusTool.SBDeleteSpaceType(SbTool_SBDOnDeleteSpaceType);
            sbTool.SBDOnCreateEmployee += new ServiceBusTool.SBCreateEmployee(SbTool_SBDOnCreateEmployee);
            sbTool.SBDOnUpdateEmployee += new ServiceBusTool.SBUpdateEmployee(SbTool_SBDOnUpdateEmployee);
            sbTool.SBDOnDeleteEmployee += new ServiceBusTool.SBDeleteEmployee(SbTool_SBDOnDeleteEmployee);
            sbTool.SBOnSendFundingSourceMessage += new ServiceBusTool.SBSendFundingSourceMessage(SbTool_SBOnSendFundingSourceMessage);
            sbTool.SBOnRefreshForRouteChange += new ServiceBusTool.SBRefreshForRouteChange(SbTool_SBOnRefreshForRouteChange);
            sbTool.SBOnUpdateTrips += new ServiceBusTool.SBUpdateTrips(SbTool_SBOnUpdateTrips);
            sbTool.SBOnRemoveTrip += new ServiceBusTool.SBRemoveTrip(SbTool_SBOnRemoveTrip);
            sbTool.SBOnRemoveTrips += new ServiceBusTool.SBRemoveTrips(SbTool_SBOnRemoveTrips);
        }

        /// <summary>
        /// Pattern shared by the filtered handlers: cast the payload to TripMsgInfo, then forward
        /// it unless its subscription name equals the bus tool's and its Hash equals _hashCode.
        /// Example with _hashCode 7: same name and Hash 42 is forwarded; same name and Hash 7 is
        /// dropped as this instance's own echo; a different name is forwarded whatever its Hash.
        /// </summary>
        private void SbTool_SBOnUpdateTrips(object sender)
        {
            // The cast throws if the bus tool passes any other type. The exception propagates back
            // into the bus tool's event invocation, and this event is not raised.
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            // Reads as "not (same subscription and same hash)"; a mismatch on either value is
            // enough to forward the message.
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                // The null check skips raising when nobody is subscribed. Subscribers run
                // synchronously on whatever thread raised the bus tool's event, so a slow
                // subscriber delays this handler's return.
                if (this.OnUpdateTrips != null)
                {
                    this.OnUpdateTrips(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a single-trip removal, passing the TripMsgInfo on.
        /// </summary>
        private void SbTool_SBOnRemoveTrip(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnRemoveTrip != null)
                {
                    this.OnRemoveTrip(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a removal that covers several trips, passing the TripMsgInfo
        /// on.
        /// </summary>
        private void SbTool_SBOnRemoveTrips(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnRemoveTrips != null)
                {
                    this.OnRemoveTrips(msgInfo);
                }
            }
        }

        /// <summary>
        /// Filters on the cast TripMsgInfo but raises the event with the original sender. Both are
        /// the same object, so subscribers can cast it back.
        /// </summary>
        private void SbTool_SBOnRefreshForRouteChange(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnRefreshForRouteChange != null)
                {
                    this.OnRefreshForRouteChange(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a funding source notification, raised with the original sender
        /// object.
        /// </summary>
        private void SbTool_SBOnSendFundingSourceMessage(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnSendFundingSourceMessage != null)
                {
                    this.OnSendFundingSourceMessage(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of an employee deletion; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnDeleteEmployee(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnDeleteEmployee != null)
                {
                    this.OnDeleteEmployee(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of an employee update; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnUpdateEmployee(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnUpdateEmployee != null)
                {
                    this.OnUpdateEmployee(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a new employee; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnCreateEmployee(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnCreateEmployee != null)
                {
                    this.OnCreateEmployee(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a space type deletion; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnDeleteSpaceType(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnDeleteSpaceType != null)
                {
                    this.OnDeleteSpaceType(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a space type update; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnUpdateSpaceType(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnUpdateSpaceType != null)
                {
                    this.OnUpdateSpaceType(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a new space type; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnCreateSpaceType(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnCreateSpaceType != null)
                {
                    this.OnCreateSpaceType(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a vehicle deletion; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnDeleteVehicle(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnDeleteVehicle != null)
                {
                    this.OnDeleteVehicle(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a vehicle update; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnUpdateVehicle(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnUpdateVehicle != null)
                {
                    this.OnUpdateVehicle(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a new vehicle; the payload is the original sender.
        /// </summary>
        private void SbTool_SBDOnCreateVehicle(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnCreateVehicle != null)
                {
                    this.OnCreateVehicle(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip dry run, passing the cast TripMsgInfo.
        /// </summary>
        private void SbTool_SBDOnTripDryRun(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripDryRun != null)
                {
                    this.OnTripDryRun(msgInfo);
                }
            }
        }
        private void SbTool_SBDOnTripUndoDryRun(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripUndoDryRun != null)
                {
                    this.OnTripUndoDryRun(sender);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a batch-schedule-complete notice, so a client that ran the
        /// batch itself does not react to its own notice.
        /// </summary>
        private void SbTool_SBOnBatchScheduleComplete(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnBatchScheduleComplete != null)
                {
                    this.OnBatchScheduleComplete(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a will-call trip becoming ready.
        /// </summary>
        private void SbTool_SBOnTripWillCallToReady(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripWillCallReady != null)
                {
                    this.OnTripWillCallReady(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip being scheduled onto a run.
        /// </summary>
        private void SbTool_SBOnTripScheduled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripScheduled != null)
                {
                    this.OnTripScheduled(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip cancellation being reversed.
        /// </summary>
        private void SbTool_SBOnTripUnCanceled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripUnCanceled != null)
                {
                    this.OnTripUnCanceled(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip cancellation.
        /// </summary>
        private void SbTool_SBOnTripCanceled(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripCanceled != null)
                {
                    this.OnTripCanceled(msgInfo);
                }
            }
        }

        /// <summary>
        /// Acknowledgements from other desktop clients pass the same echo filter, then share the
        /// OnDriverAckMessage event with driver acknowledgements. Subscribers cannot tell the two
        /// sources apart by the event alone.
        /// </summary>
        private void SbTool_SBDOnSBMsgAck(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnDriverAckMessage != null)
                {
                    this.OnDriverAckMessage(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a run-level change, with no single trip involved.
        /// </summary>
        private void SbTool_SBDOnRunChange(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnRunChange != null)
                {
                    this.OnRunChange(msgInfo);
                }
            }
        }

        /// <summary>
        /// Forwards with no cast and no echo filter, so the payload reaches subscribers in whatever
        /// type the bus tool supplied.
        /// </summary>
        private void SbTool_SBDOnDriverAckMessage(object sender)
        {
            if (this.OnDriverAckMessage != null)
            {
                this.OnDriverAckMessage(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a break inserted by a driver.
        /// </summary>
        private void SbTool_SBOnDriverInsertedBreak(object sender)
        {
            if (this.OnDriverInsertBreak != null)
            {
                this.OnDriverInsertBreak(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a driver reordering stops.
        /// </summary>
        private void SbTool_SBOnDriverReorder(object sender)
        {
            if (this.OnDriverReorder != null)
            {
                this.OnDriverReorder(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a driver's cancel request.
        /// </summary>
        private void SbTool_SBOnDriverRequestCancel(object sender)
        {
            if (this.OnDriverRequestCancel != null)
            {
                this.OnDriverRequestCancel(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a run login.
        /// </summary>
        private void SbTool_SBOnRunLogin(object sender)
        {
            if (this.OnRunLogin != null)
            {
                this.OnRunLogin(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a driver text message.
        /// </summary>
        private void SbTool_SBOnSBDriverMessage(object sender)
        {
            if (this.OnDriverMessage != null)
            {
                this.OnDriverMessage(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a GPS position. Each notification produces one synchronous call to
        /// every subscriber.
        /// </summary>
        private void SbTool_SBOnGPS(object sender)
        {
            if(this.OnGPS != null)
            {
                this.OnGPS(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a run pulling in.
        /// </summary>
        private void SbTool_SBOnRunPullin(object sender)
        {
            if (this.OnRunPullIn != null)
            {
                this.OnRunPullIn(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a run pulling out.
        /// </summary>
        private void SbTool_SBOnRunPullout(object sender)
        {
            if (this.OnRunPullout != null)
            {
                this.OnRunPullout(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a stop marked performed. The outgoing SendPerformed message is not
        /// checked against this instance's hash on its way back in.
        /// </summary>
        private void SbTool_SBOnEventPerform(object sender)
        {
            if (this.OnEventPerform != null)
            {
                this.OnEventPerform(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of a stop's performed mark being reversed.
        /// </summary>
        private void SbTool_SBOnEventUnperform(object sender)
        {
            if(this.OnEventUnPerform != null)
            {
                this.OnEventUnPerform(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of an arrival at a stop.
        /// </summary>
        private void SbTool_SBOnEventArrive(object sender)
        {
            if (this.OnEventArrive != null)
            {
                this.OnEventArrive(sender);
            }
        }

        /// <summary>
        /// Unfiltered forward of an arrival being reversed.
        /// </summary>
        private void SbTool_SBOnEventUnarrive(object sender)
        {
            if (this.OnEventUnArrive != null)
            {
                this.OnEventUnArrive(sender);
            }
        }

        /// <summary>
        /// Records the sender's name segment before the echo check, so even this instance's own
        /// echo updates AddNewTripMessageServiceBusUserName.
        /// </summary>
        private void SbTool_SBOnTripAddNew(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            // Takes the third dash-separated segment: for a subscription name shaped like x-y-z
            // the result is z. A name with fewer than three segments throws
            // IndexOutOfRangeException, and a null name throws NullReferenceException; either one
            // ends the handler before the event is raised.
            this.AddNewTripMessageServiceBusUserName = msgInfo.SubscriptionName.Split('-')[2];
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripAddNew != null)
                {
                    this.OnTripAddNew(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a forced trip placement.
        /// </summary>
        private void SbTool_SBOnTripForce(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripForce != null)
                {
                    this.OnTripForce(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip being unscheduled.
        /// </summary>
        private void SbTool_SBOnTripUnschedule(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripUnschedule != null)
                {
                    this.OnTripUnschedule(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a run's stops being reordered.
        /// </summary>
        private void SbTool_SBOnRunReorder(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnRunReorder != null)
                {
                    this.OnRunReorder(msgInfo);
                }
            }
        }

        /// <summary>
        /// Removes the trip from LockedTrips before raising OnTripUnlock, so subscribers already
        /// see the list without it.
        /// </summary>
        private void ServiceBusTool_OnTripUnlock(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                // SingleOrDefault returns Guid.Empty when the trip is not listed. It throws
                // InvalidOperationException if the trip is listed more than once, which the lock
                // handler's duplicate check prevents for the entries it adds.
                var guid = this.LockedTrips.Where(x => x == msgInfo.TripGUID).SingleOrDefault();
                // Removing a value that is not in the list leaves the list unchanged, so an Unlock
                // for an unknown trip still goes on to raise the event.
                this.LockedTrips.Remove(guid);
                if (this.OnTripUnlock != null)
                {
                    this.OnTripUnlock(msgInfo);
                }
            }
        }

        /// <summary>
        /// Adds the trip before raising OnTripLock so subscribers find it in LockedTrips. Repeated
        /// Lock messages for one trip leave a single entry but raise the event each time.
        /// </summary>
        private void ServiceBusTool_OnTripLock(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                // Membership test: the trip is added only when no existing entry matches it.
                if (this.LockedTrips.Where(x => x == msgInfo.TripGUID).Count() == 0)
                {
                    this.LockedTrips.Add(msgInfo.TripGUID);
                }
                if (this.OnTripLock != null)
                {
                    this.OnTripLock(msgInfo);
                }
            }
        }

        /// <summary>
        /// Echo-filtered forward of a trip change; it does not touch LockedTrips.
        /// </summary>
        private void ServiceBusTool_OnTripChange(object sender)
        {
            TripMsgInfo msgInfo = (TripMsgInfo)sender;
            if (!(msgInfo.SubscriptionName == _sbTool.SubscriptionName) || msgInfo.Hash != _hashCode)
            {
                if (this.OnTripChange != null)
                {
                    this.OnTripChange(msgInfo);
                }
            }
        }

        /// <summary>
        /// Starts one new thread per message and returns at once. Callers never wait on the network
        /// and never see a send failure. Each message runs on its own thread, and the lock only
        /// stops sends from overlapping, so two calls in a row are not guaranteed to reach the
        /// topic in call order.
        /// </summary>
        private void SendMessage(BrokeredMessage msg)
        {
            Thread sendMessageThread = new Thread(new ParameterizedThreadStart(SendMessageThreadStart));
            sendMessageThread.Start(msg);
        }

        /// <summary>
        /// Thread body: casts the object back to BrokeredMessage and sends it through the bus
        /// tool's TopicClient while holding _syncRoot.
        /// </summary>
        private void SendMessageThreadStart(object msg)
        {
            lock (_syncRoot)
            {
                // Any exception from the send is caught and dropped, including one from a null
                // TopicClient, so a message that fails to send is lost with no signal.
                try
                {
                    _sbTool.TopicClient.Send((BrokeredMessage)msg);
                }
                catch {  }
            }
        }
        

        /// <summary>
        /// Moves this instance's single trip lock to tripGUID. It releases the previously locked
        /// trip if that trip differs, announces the new trip unless it is Guid.Empty, and records
        /// it in curTripLock. Example with curTripLock = A: LockTrip(B) sends Lock B and Unlock A
        /// and leaves B; calling LockTrip(B) again sends only Lock B; LockTrip(Guid.Empty) sends
        /// Unlock B and clears the lock.
        /// </summary>
        public void LockTrip(Guid tripGUID)
        {
            // Every outbound method starts with this gate: nothing is sent unless the bus tool
            // reports a beta client and the running App has DisableDispatchRefresh set. The App
            // cast runs only when IsBetaClient() is true. Returning here also leaves curTripLock
            // unchanged.
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage priorTripMessage = null;
            List<BrokeredMessage> msgList = new List<BrokeredMessage>();
            // Unlock is sent only when a different trip is held. Locking the same trip again keeps
            // it and sends no Unlock.
            if (curTripLock != Guid.Empty && curTripLock != tripGUID)
            {
                priorTripMessage = new BrokeredMessage();
                // CorrelationId carries the bus tool's client id. Lock and unlock messages, unlike
                // the other messages here, add no Source property.
                priorTripMessage.CorrelationId = _sbTool.SVClientId;

                priorTripMessage.Properties.Add("TripGUID", curTripLock);
                priorTripMessage.Properties.Add("Action", "Unlock");
                priorTripMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
                priorTripMessage.Properties.Add("Hash", _hashCode);
                // A TimeToLive of five minutes makes the message expire on the topic if no
                // subscriber receives it within that time. Every message in this class uses the
                // same lifetime.
                priorTripMessage.TimeToLive = TimeSpan.FromMinutes(5);
                msgList.Add(priorTripMessage);
            }

            // Guid.Empty means release only, so no Lock message is built.
            if (tripGUID != Guid.Empty)
            {
                BrokeredMessage newTripMessage = new BrokeredMessage();
                newTripMessage.CorrelationId = _sbTool.SVClientId;
                newTripMessage.Properties.Add("TripGUID", tripGUID);
                newTripMessage.Properties.Add("Action", "Lock");
                newTripMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
                newTripMessage.Properties.Add("Hash", _hashCode);
                newTripMessage.TimeToLive = TimeSpan.FromMinutes(5);
                msgList.Add(newTripMessage);

                // The Lock thread starts before the Unlock thread. Both contend for _syncRoot, so
                // this order does not fix which message reaches the topic first.
                SendMessage(newTripMessage);
            }
            // Recorded even when tripGUID is Guid.Empty, which clears the tracked lock.
            curTripLock = tripGUID;

            if (priorTripMessage != null)
            {
                SendMessage(priorTripMessage);
            }
            
        }

        /// <summary>
        /// Tells other clients a trip changed. The message carries the trip GUID, the Desktop
        /// source tag, and the Sub and Hash that let this instance ignore its own copy.
        /// </summary>
        public void SendTripChanged(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripChangedMessage = new BrokeredMessage();
            tripChangedMessage.CorrelationId = _sbTool.SVClientId;
            tripChangedMessage.Properties.Add("TripGUID", tripGUID);
            tripChangedMessage.Properties.Add("Action", "TripChange");
            tripChangedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripChangedMessage.Properties.Add("Hash", _hashCode);
            tripChangedMessage.Properties.Add("Source", "Desktop");
            tripChangedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripChangedMessage);
        }
        
        /// <summary>
        /// Tells other clients a trip was canceled. The layout matches SendTripChanged; only the
        /// Action differs.
        /// </summary>
        public void SendTripCanceled(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripCanceledMessage = new BrokeredMessage();
            tripCanceledMessage.CorrelationId = _sbTool.SVClientId;
            tripCanceledMessage.Properties.Add("TripGUID", tripGUID);
            tripCanceledMessage.Properties.Add("Action", "TripCancel");
            tripCanceledMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripCanceledMessage.Properties.Add("Hash", _hashCode);
            tripCanceledMessage.Properties.Add("Source", "Desktop");
            tripCanceledMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripCanceledMessage);
        }

        /// <summary>
        /// Tells other clients a cancellation was reversed. The layout matches SendTripChanged;
        /// only the Action differs.
        /// </summary>
        public void SendTripUnCanceled(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripUnCanceledMessage = new BrokeredMessage();
            tripUnCanceledMessage.CorrelationId = _sbTool.SVClientId;
            tripUnCanceledMessage.Properties.Add("TripGUID", tripGUID);
            tripUnCanceledMessage.Properties.Add("Action", "TripUncancel");
            tripUnCanceledMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripUnCanceledMessage.Properties.Add("Hash", _hashCode);
            tripUnCanceledMessage.Properties.Add("Source", "Desktop");
            tripUnCanceledMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripUnCanceledMessage);
        }

        /// <summary>
        /// Tells other clients a trip was scheduled. The run id and the run name both travel
        /// alongside the trip GUID.
        /// </summary>
        public void SendTripScheduled(Guid tripGUID, int runId, string runName)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripScheduledMessage = new BrokeredMessage();
            tripScheduledMessage.CorrelationId = _sbTool.SVClientId;
            tripScheduledMessage.Properties.Add("TripGUID", tripGUID);
            tripScheduledMessage.Properties.Add("Action", "TripScheduled");
            tripScheduledMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripScheduledMessage.Properties.Add("Hash", _hashCode);
            tripScheduledMessage.Properties.Add("RunId", runId);
            tripScheduledMessage.Properties.Add("RunName", runName);
            tripScheduledMessage.Properties.Add("Source", "Desktop");
            tripScheduledMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripScheduledMessage);
        }

        /// <summary>
        /// Applies the same gate as the senders, then passes the trip object to the bus tool's own
        /// SBUpdateTrip. No BrokeredMessage is built here.
        /// </summary>
        internal void UpdateTrip(SchTrip myTrip)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            _sbTool.SBUpdateTrip(myTrip);
        }

        /// <summary>
        /// A run-level change: TripGUID is Guid.Empty and RunId names the run that changed.
        /// </summary>
        internal void SendRunChanged(int runId)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripChangedMessage = new BrokeredMessage();
            tripChangedMessage.CorrelationId = _sbTool.SVClientId;
            tripChangedMessage.Properties.Add("TripGUID", Guid.Empty);
            tripChangedMessage.Properties.Add("Action", "RunChange");
            tripChangedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripChangedMessage.Properties.Add("Hash", _hashCode);
            tripChangedMessage.Properties.Add("RunId", runId);
            tripChangedMessage.Properties.Add("Source", "Desktop");
            tripChangedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripChangedMessage);
        }

        /// <summary>
        /// Tells other clients a trip was taken off a run. RunId is the run the trip left.
        /// </summary>
        internal void SendUnschedule(int unscheduledRunId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripUnscheduledMessage = new BrokeredMessage();
            tripUnscheduledMessage.CorrelationId = _sbTool.SVClientId;
            tripUnscheduledMessage.Properties.Add("TripGUID", tripGUID);
            tripUnscheduledMessage.Properties.Add("Action", "TripUnschedule");
            tripUnscheduledMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripUnscheduledMessage.Properties.Add("Hash", _hashCode);
            tripUnscheduledMessage.Properties.Add("RunId", unscheduledRunId);
            tripUnscheduledMessage.Properties.Add("ServiceId", eventId);    //  here we pass the event Id as the serviceId, since they are one and the same
            tripUnscheduledMessage.Properties.Add("Source", "Desktop");
            tripUnscheduledMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripUnscheduledMessage);
        }

        /// <summary>
        /// A null reqTime is sent as an empty string. Otherwise DateTime.ToString() formats it in
        /// the sending machine's current culture, so receivers must parse it in a compatible
        /// culture.
        /// </summary>
        internal void SendWillCallToReady(Guid tripGUID, DateTime? reqTime)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripWillCallMessage = new BrokeredMessage();
            tripWillCallMessage.CorrelationId = _sbTool.SVClientId;
            tripWillCallMessage.Properties.Add("TripGUID", tripGUID);
            tripWillCallMessage.Properties.Add("Action", "WillCallToReady");
            tripWillCallMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripWillCallMessage.Properties.Add("Hash", _hashCode);
            tripWillCallMessage.Properties.Add("ReqTime", reqTime.HasValue? reqTime.Value.ToString(): string.Empty);
            tripWillCallMessage.Properties.Add("Source", "Desktop");
            tripWillCallMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripWillCallMessage);
        }

        /// <summary>
        /// ServiceDate is sent as ToShortDateString(), which drops the time of day and depends on
        /// the current culture. TripGUID is Guid.Empty because the notice covers a whole date.
        /// </summary>
        internal void SendBatchScheduleComplete(DateTime serviceDate)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage tripChangedMessage = new BrokeredMessage();
            tripChangedMessage.CorrelationId = _sbTool.SVClientId;
            tripChangedMessage.Properties.Add("TripGUID", Guid.Empty);
            tripChangedMessage.Properties.Add("Action", "BatchScheduleComplete");
            tripChangedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            tripChangedMessage.Properties.Add("Hash", _hashCode);
            tripChangedMessage.Properties.Add("ServiceDate", serviceDate.ToShortDateString());
            tripChangedMessage.Properties.Add("Source", "Desktop");
            tripChangedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(tripChangedMessage);
        }
        
        /// <summary>
        /// Not gated: it returns whatever the bus tool's CreateNewlyAddedTrips builds, whatever the
        /// beta and refresh flags say.
        /// </summary>
        internal List<SchTrip> GetAddedTrips()
        {
            return _sbTool.CreateNewlyAddedTrips();
        }

        /// <summary>
        /// Builds an acknowledgement of a dispatch message. It carries the run, the service, the
        /// acting user, the dispatch message id and whether the acknowledged message was a cancel.
        /// </summary>
        internal void SendMsgAck(MDCDispatchMessage myMessage, bool bWasACancel, string userName)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }

            BrokeredMessage msgAckMessage = new BrokeredMessage();
            msgAckMessage.CorrelationId = _sbTool.SVClientId;
            msgAckMessage.Properties.Add("TripGUID", Guid.Empty);
            msgAckMessage.Properties.Add("Action", "MsgAck");
            msgAckMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            msgAckMessage.Properties.Add("Hash", _hashCode);
            msgAckMessage.Properties.Add("RunId", myMessage.RunId);
            msgAckMessage.Properties.Add("WasCancelMsg", bWasACancel);
            // A null ServiceId is sent as 0.
            msgAckMessage.Properties.Add("ServiceId", myMessage.ServiceId.HasValue ? myMessage.ServiceId.Value : 0);
            msgAckMessage.Properties.Add("UserName", userName);
            // The timestamp comes from UtilTool.NowForClient() and is turned into text with the
            // current culture's default DateTime format.
            msgAckMessage.Properties.Add("DateTimeString", UtilTool.NowForClient().ToString());
            msgAckMessage.Properties.Add("DispatchMessageId", myMessage.DispatchMessageId);
            msgAckMessage.Properties.Add("Source", "Desktop");
            msgAckMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(msgAckMessage);
        }

        /// <summary>
        /// Stamps the dry run with UtilTool.NowForClient() as a string. Unlike SendUndoDryRun, it
        /// carries no RunId or ServiceId.
        /// </summary>
        internal void SendTripDryRun(Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage safeMessage = new BrokeredMessage();
            safeMessage.CorrelationId = _sbTool.SVClientId;
            safeMessage.Properties.Add("TripGUID", tripGUID);
            safeMessage.Properties.Add("Action", "TripDryRun");
            safeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            safeMessage.Properties.Add("Hash", _hashCode);
            safeMessage.Properties.Add("DateTimeString", UtilTool.NowForClient().ToString());
            safeMessage.Properties.Add("Source", "Desktop");
            safeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(safeMessage);
        }

        /// <summary>
        /// Arrive, UnArrive, Perform, UnPerform and UndoDryRun messages all use this layout: trip
        /// GUID, RunId, and the event id under ServiceId. They differ only in Action.
        /// </summary>
        internal void SendArrived(int runId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventArrivedMessage = new BrokeredMessage();
            eventArrivedMessage.CorrelationId = _sbTool.SVClientId;
            eventArrivedMessage.Properties.Add("TripGUID", tripGUID);
            eventArrivedMessage.Properties.Add("Action", "Arrive");
            eventArrivedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventArrivedMessage.Properties.Add("Hash", _hashCode);
            eventArrivedMessage.Properties.Add("RunId", runId);
            eventArrivedMessage.Properties.Add("ServiceId", eventId);
            eventArrivedMessage.Properties.Add("Source", "Desktop");
            eventArrivedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventArrivedMessage);
        }

        /// <summary>
        /// Reverses an arrival; the layout matches SendArrived.
        /// </summary>
        internal void SendUnarrived(int runId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventUnarrivedMessage = new BrokeredMessage();
            eventUnarrivedMessage.CorrelationId = _sbTool.SVClientId;
            eventUnarrivedMessage.Properties.Add("TripGUID", tripGUID);
            eventUnarrivedMessage.Properties.Add("Action", "UnArrive");
            eventUnarrivedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventUnarrivedMessage.Properties.Add("Hash", _hashCode);
            eventUnarrivedMessage.Properties.Add("RunId", runId);
            eventUnarrivedMessage.Properties.Add("ServiceId", eventId);
            eventUnarrivedMessage.Properties.Add("Source", "Desktop");
            eventUnarrivedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventUnarrivedMessage);
        }

        /// <summary>
        /// Marks a stop performed; the layout matches SendArrived.
        /// </summary>
        internal void SendPerformed(int runId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventPerformMessage = new BrokeredMessage();
            eventPerformMessage.CorrelationId = _sbTool.SVClientId;
            eventPerformMessage.Properties.Add("TripGUID", tripGUID);
            eventPerformMessage.Properties.Add("Action", "Perform");
            eventPerformMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventPerformMessage.Properties.Add("Hash", _hashCode);
            eventPerformMessage.Properties.Add("RunId", runId);
            eventPerformMessage.Properties.Add("ServiceId", eventId);
            eventPerformMessage.Properties.Add("Source", "Desktop");
            eventPerformMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventPerformMessage);
        }

        /// <summary>
        /// Reverses a performed mark; the layout matches SendArrived.
        /// </summary>
        internal void SendUnperformed(int runId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventUnperformedMessage = new BrokeredMessage();
            eventUnperformedMessage.CorrelationId = _sbTool.SVClientId;
            eventUnperformedMessage.Properties.Add("TripGUID", tripGUID);
            eventUnperformedMessage.Properties.Add("Action", "UnPerform");
            eventUnperformedMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventUnperformedMessage.Properties.Add("Hash", _hashCode);
            eventUnperformedMessage.Properties.Add("RunId", runId);
            eventUnperformedMessage.Properties.Add("ServiceId", eventId);
            eventUnperformedMessage.Properties.Add("Source", "Desktop");
            eventUnperformedMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventUnperformedMessage);
        }

        /// <summary>
        /// Reverses a dry run. Unlike SendTripDryRun, it identifies the run and event and carries
        /// no timestamp.
        /// </summary>
        internal void SendUndoDryRun(int runId, int eventId, Guid tripGUID)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage safeMessage = new BrokeredMessage();
            safeMessage.CorrelationId = _sbTool.SVClientId;
            safeMessage.Properties.Add("TripGUID", tripGUID);
            safeMessage.Properties.Add("Action", "UndoDryRun");
            safeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            safeMessage.Properties.Add("Hash", _hashCode);
            safeMessage.Properties.Add("RunId", runId);
            safeMessage.Properties.Add("ServiceId", eventId);
            safeMessage.Properties.Add("Source", "Desktop");
            safeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(safeMessage);
        }

        /// <summary>
        /// Vehicle messages carry only VehicleId and have no TripGUID property. The create, update
        /// and delete variants differ only in Action.
        /// </summary>
        internal void SendCreateVehicle(int vehicleId)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventCreateVehicleMessage = new BrokeredMessage();
            eventCreateVehicleMessage.CorrelationId = _sbTool.SVClientId;
            eventCreateVehicleMessage.Properties.Add("VehicleId", vehicleId);
            eventCreateVehicleMessage.Properties.Add("Action", "CreateVehicle");
            eventCreateVehicleMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventCreateVehicleMessage.Properties.Add("Hash", _hashCode);
            eventCreateVehicleMessage.Properties.Add("Source", "Desktop");
            eventCreateVehicleMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventCreateVehicleMessage);
        }
        /// <summary>
        /// Same layout as SendCreateVehicle with the UpdateVehicle action.
        /// </summary>
        internal void SendUpdateVehicle(int vehicleId)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventUpdateVehicleMessage = new BrokeredMessage();
            eventUpdateVehicleMessage.CorrelationId = _sbTool.SVClientId;
            eventUpdateVehicleMessage.Properties.Add("VehicleId", vehicleId);
            eventUpdateVehicleMessage.Properties.Add("Action", "UpdateVehicle");
            eventUpdateVehicleMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventUpdateVehicleMessage.Properties.Add("Hash", _hashCode);
            eventUpdateVehicleMessage.Properties.Add("Source", "Desktop");
            eventUpdateVehicleMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventUpdateVehicleMessage);
        }
        /// <summary>
        /// Same layout as SendCreateVehicle with the DeleteVehicle action.
        /// </summary>
        internal void SendDeleteVehicle(int vehicleId)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventDeleteVehicleMessage = new BrokeredMessage();
            eventDeleteVehicleMessage.CorrelationId = _sbTool.SVClientId;
            eventDeleteVehicleMessage.Properties.Add("VehicleId", vehicleId);
            eventDeleteVehicleMessage.Properties.Add("Action", "DeleteVehicle");
            eventDeleteVehicleMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventDeleteVehicleMessage.Properties.Add("Hash", _hashCode);
            eventDeleteVehicleMessage.Properties.Add("Source", "Desktop");
            eventDeleteVehicleMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventDeleteVehicleMessage);
        }

        /// <summary>
        /// Space type messages identify the type by its code string and include its description.
        /// The three variants differ only in Action.
        /// </summary>
        internal void SendCreateSpaceType(string spaceType, string description)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }

            BrokeredMessage eventCreateSpaceTypeMessage = new BrokeredMessage();
            eventCreateSpaceTypeMessage.CorrelationId = _sbTool.SVClientId;
            eventCreateSpaceTypeMessage.Properties.Add("SpaceType", spaceType);
            eventCreateSpaceTypeMessage.Properties.Add("Description", description);
            eventCreateSpaceTypeMessage.Properties.Add("Action", "CreateSpaceType");
            eventCreateSpaceTypeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventCreateSpaceTypeMessage.Properties.Add("Hash", _hashCode);
            eventCreateSpaceTypeMessage.Properties.Add("Source", "Desktop");
            eventCreateSpaceTypeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventCreateSpaceTypeMessage);
        }
        
        /// <summary>
        /// Same layout as SendCreateSpaceType with the UpdateSpaceType action.
        /// </summary>
        internal void SendUpdateSpaceType(string spaceType, string description)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }

            BrokeredMessage eventUpdateSpaceTypeMessage = new BrokeredMessage();
            eventUpdateSpaceTypeMessage.CorrelationId = _sbTool.SVClientId;
            eventUpdateSpaceTypeMessage.Properties.Add("SpaceType", spaceType);
            eventUpdateSpaceTypeMessage.Properties.Add("Description", description);
            eventUpdateSpaceTypeMessage.Properties.Add("Action", "UpdateSpaceType");
            eventUpdateSpaceTypeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventUpdateSpaceTypeMessage.Properties.Add("Hash", _hashCode);
            eventUpdateSpaceTypeMessage.Properties.Add("Source", "Desktop");
            eventUpdateSpaceTypeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventUpdateSpaceTypeMessage);
        }
        /// <summary>
        /// Same layout as SendCreateSpaceType; the description is still sent along with the
        /// deletion.
        /// </summary>
        internal void SendDeleteSpaceType(string spaceType, string description)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }

            BrokeredMessage eventDeleteSpaceTypeMessage = new BrokeredMessage();
            eventDeleteSpaceTypeMessage.CorrelationId = _sbTool.SVClientId;
            eventDeleteSpaceTypeMessage.Properties.Add("SpaceType", spaceType);
            eventDeleteSpaceTypeMessage.Properties.Add("Description", description);
            eventDeleteSpaceTypeMessage.Properties.Add("Action", "DeleteSpaceType");
            eventDeleteSpaceTypeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventDeleteSpaceTypeMessage.Properties.Add("Hash", _hashCode);
            eventDeleteSpaceTypeMessage.Properties.Add("Source", "Desktop");
            eventDeleteSpaceTypeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventDeleteSpaceTypeMessage);
        }

        /// <summary>
        /// Here the employee's name goes under the DriverName key, while the update and delete
        /// messages below put it under Name. Receivers must read the key that matches the action.
        /// </summary>
        internal void SendCreateEmployee(int employeeId, string name)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventCreateEmployeeMessage = new BrokeredMessage();
            eventCreateEmployeeMessage.CorrelationId = _sbTool.SVClientId;
            eventCreateEmployeeMessage.Properties.Add("EmployeeId", employeeId);
            eventCreateEmployeeMessage.Properties.Add("DriverName", name);
            eventCreateEmployeeMessage.Properties.Add("Action", "CreateEmployee");
            eventCreateEmployeeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventCreateEmployeeMessage.Properties.Add("Hash", _hashCode);
            eventCreateEmployeeMessage.Properties.Add("Source", "Desktop");
            eventCreateEmployeeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventCreateEmployeeMessage);
        }

        /// <summary>
        /// Sends the employee id and the name under the Name key with the UpdateEmployee action.
        /// </summary>
        internal void SendUpdateEmployee(int employeeId, string name)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventUpdateEmployeeMessage = new BrokeredMessage();
            eventUpdateEmployeeMessage.CorrelationId = _sbTool.SVClientId;
            eventUpdateEmployeeMessage.Properties.Add("EmployeeId", employeeId);
            eventUpdateEmployeeMessage.Properties.Add("Name", name);
            eventUpdateEmployeeMessage.Properties.Add("Action", "UpdateEmployee");
            eventUpdateEmployeeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventUpdateEmployeeMessage.Properties.Add("Hash", _hashCode);
            eventUpdateEmployeeMessage.Properties.Add("Source", "Desktop");
            eventUpdateEmployeeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventUpdateEmployeeMessage);
        }


        
        /// <summary>
        /// Sends the employee id and the name under the Name key with the DeleteEmployee action.
        /// </summary>
        internal void SendDeleteEmployee(int employeeId, string name)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage eventDeleteEmployeeMessage = new BrokeredMessage();
            eventDeleteEmployeeMessage.CorrelationId = _sbTool.SVClientId;
            eventDeleteEmployeeMessage.Properties.Add("EmployeeId", employeeId);
            eventDeleteEmployeeMessage.Properties.Add("Name", name);
            eventDeleteEmployeeMessage.Properties.Add("Action", "DeleteEmployee");
            eventDeleteEmployeeMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            eventDeleteEmployeeMessage.Properties.Add("Hash", _hashCode);
            eventDeleteEmployeeMessage.Properties.Add("Source", "Desktop");
            eventDeleteEmployeeMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(eventDeleteEmployeeMessage);
        }

        /// <summary>
        /// The Action is fixed for every funding source change, and the caller's actionType travels
        /// separately as ActionType.
        /// </summary>
        internal void SendFundingSourceMessage(int fundingSourceId, string actionType)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage fundingSourceMessage = new BrokeredMessage();
            fundingSourceMessage.CorrelationId = _sbTool.SVClientId;
            fundingSourceMessage.Properties.Add("FundingSourceId", fundingSourceId);
            fundingSourceMessage.Properties.Add("Action", "SendFundingSourceMessage");
            fundingSourceMessage.Properties.Add("ActionType", actionType);
            fundingSourceMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            fundingSourceMessage.Properties.Add("Hash", _hashCode);
            fundingSourceMessage.Properties.Add("Source", "Desktop");
            fundingSourceMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(fundingSourceMessage);
        }

        /// <summary>
        /// The route name travels under MsgText, and the Action string is RefreshForRouteChanges
        /// with a trailing s. Receivers must match these exact strings.
        /// </summary>
        internal void SendRefreshForRouteChange(int workTemplateId, string routeName, string actionType)
        {
            if (!_sbTool.IsBetaClient() || !((App)Application.Current).DisableDispatchRefresh) { return; }
            BrokeredMessage refreshForRouteMessage = new BrokeredMessage();
            refreshForRouteMessage.CorrelationId = _sbTool.SVClientId;
            refreshForRouteMessage.Properties.Add("WorkTemplateId", workTemplateId);
            refreshForRouteMessage.Properties.Add("Action", "RefreshForRouteChanges");
            refreshForRouteMessage.Properties.Add("ActionType", actionType);
            refreshForRouteMessage.Properties.Add("Sub", _sbTool.SubscriptionName);
            refreshForRouteMessage.Properties.Add("Hash", _hashCode);
            refreshForRouteMessage.Properties.Add("Source", "Desktop");
            refreshForRouteMessage.Properties.Add("MsgText", routeName);
            refreshForRouteMessage.TimeToLive = TimeSpan.FromMinutes(5);
            SendMessage(refreshForRouteMessage);
        }

        /// <summary>
        /// Every delegate type here has the same signature, a single object payload that handlers
        /// cast themselves; the echo-filtered events pass a TripMsgInfo.
        /// </summary>
        public delegate void TripLock(object sender);
        public delegate void TripUnlock(object sender);
        public delegate void TripChange(object sender);
        public delegate void RunReorder(object sender);
        public delegate void TripUnschedule(object sender);
        public delegate void TripForce(object sender);
        public delegate void TripAddNew(object sender);
        public delegate void DriverRequestCancel(object sender);
        public delegate void EventArrive(object sender);
        public delegate void EventUnArrive(object sender);
        public delegate void EventPerform(object sender);
        public delegate void EventUnPerform(object sender);
        public delegate void RunPullout(object sender);
        public delegate void RunPullIn(object sender);
        public delegate void GPS(object sender);
        public delegate void DriverMessage(object sender);
        public delegate void RunLogin(object sender);
        public delegate void DriverReorder(object sender);
        public delegate void DriverInsertBreak(object sender);
        public delegate void DriverAckMessage(object sender);
        public delegate void RunChange(object sender);
        public delegate void TripScheduled(object sender);
        public delegate void TripCanceled(object sender);
        public delegate void TripUnCanceled(object sender);
        public delegate void TripWillCallReady(object sender);
        public delegate void BatchScheduleComplete(object sender);
        public delegate void TripDryRun(object sender);
        public delegate void TripUndoDryRun(object sender);
        public delegate void CreateVehicle(object sender);
        public delegate void UpdateVehicle(object sender);
        public delegate void DeleteVehicle(object sender);

        public delegate void CreateSpaceType(object sender);
        public delegate void UpdateSpaceType(object sender);
        public delegate void DeleteSpaceType(object sender);

        public delegate void CreateEmployee(object sender);
        public delegate void UpdateEmployee(object sender);
        public delegate void DeleteEmployee(object sender);

        public delegate void FundingSourceMessage(object sender);

        public delegate void RefreshForRouteChange(object sender);
        public delegate void UpdateTrips(object sender);
        public delegate void RemoveTrip(object sender);
        public delegate void RemoveTrips(object sender);

    }
}
