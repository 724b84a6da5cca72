/*
 * Client proxy methods that send four schedule queries, plus the tail of an update call, to the
 * remote service over the WCF channel for the IService1 contract. Each query is offered in three
 * styles. A synchronous method calls base.Channel and blocks until the reply arrives. A Begin/End
 * pair exposes the channel's asynchronous pattern. An XAsync method goes through
 * ClientBase.InvokeAsync and reports back through an XCompleted event. On that event path, XAsync
 * packs the arguments into an object array, OnBeginX unpacks them by position and calls BeginX,
 * and OnEndX calls EndX and packs the outputs into an array. OnXCompleted then wraps that array in
 * an event-args object and raises the event. The three delegates each operation needs are kept in
 * fields of this client, shared by every call on it.
 */
namespace CymeVel.SVServiceReference {
    using SVModel;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        /// <summary>
        /// Starts UpdateHICFAValues without blocking. The whole collection is passed as a single
        /// element of the argument array, so the begin handler must read it from index 2. userState
        /// comes back unchanged on the completion event.
        /// </summary>
        public void UpdateHICFAValuesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<HICFAValues> hValues, object userState) {
            // Each delegate is built on the first call and then reused by every later call on this
            // client instance, so repeated calls allocate no new delegates.
            if ((this.onBeginUpdateHICFAValuesDelegate == null)) {
                this.onBeginUpdateHICFAValuesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateHICFAValues);
            }
            if ((this.onEndUpdateHICFAValuesDelegate == null)) {
                this.onEndUpdateHICFAValuesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateHICFAValues);
            }
            // The completion callback is a SendOrPostCallback because InvokeAsync delivers
            // completion through the AsyncOperation it creates, which uses the caller's
            // synchronization context when one exists.
            if ((this.onUpdateHICFAValuesCompletedDelegate == null)) {
                this.onUpdateHICFAValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateHICFAValuesCompleted);
            }
            // The order of this array (token, svClientId, hValues) is the contract with the begin
            // handler, which reads the values back by index.
            base.InvokeAsync(this.onBeginUpdateHICFAValuesDelegate, new object[] {
                        token,
                        svClientId,
                        hValues}, this.onEndUpdateHICFAValuesDelegate, this.onUpdateHICFAValuesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. The trips are the return value and
        /// the customer list arrives through custList. Service and transport errors surface as
        /// exceptions thrown from this call.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NSchTrip> GetSchTrips(out System.Collections.ObjectModel.ObservableCollection<Customer> custList, string token, int svClientId, string fromDate, string toDate, System.Guid clientId) {
            return base.Channel.GetSchTrips(out custList, token, svClientId, fromDate, toDate, clientId);
        }
        
        /// <summary>
        /// Starts the call on the channel and returns at once. The same IAsyncResult must be handed
        /// to EndGetSchTrips to collect the trips and customers. The attribute only hides this
        /// method from the default editor completion list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchTrips(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchTrips(token, svClientId, fromDate, toDate, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetSchTrips and blocks if the reply has not arrived
        /// yet. Any error from the call is rethrown here rather than in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<NSchTrip> EndGetSchTrips(out System.Collections.ObjectModel.ObservableCollection<Customer> custList, System.IAsyncResult result) {
            return base.Channel.EndGetSchTrips(out custList, result);
        }
        
        /// <summary>
        /// Reverses the packing done in GetSchTripsAsync. The indices must match that array
        /// exactly. For example, swapping svClientId and fromDate there would make the (int) cast
        /// at index 1 throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // Index 4 is unboxed as a Guid, so the caller's clientId must stay the fifth element
            // of the array.
            System.Guid clientId = ((System.Guid)(inValues[4]));
            return this.BeginGetSchTrips(token, svClientId, fromDate, toDate, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the channel call completes and turns the typed results into the untyped array
        /// that InvokeAsync stores in InvokeAsyncCompletedEventArgs.Results.
        /// </summary>
        private object[] OnEndGetSchTrips(System.IAsyncResult result) {
            // The initial value only gives the local a value before the call; EndGetSchTrips
            // overwrites it through the out parameter.
            System.Collections.ObjectModel.ObservableCollection<Customer> custList = base.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<Customer>>();
            System.Collections.ObjectModel.ObservableCollection<NSchTrip> retVal = this.EndGetSchTrips(out custList, result);
            // The out value goes first and the return value second, and that is the order
            // e.Results carries into GetSchTripsCompletedEventArgs.
            return new object[] {
                    custList,
                    retVal};
        }
        
        /// <summary>
        /// If nothing is subscribed to GetSchTripsCompleted, the result is dropped, and so is any
        /// error, because e.Error is only read inside this check.
        /// </summary>
        private void OnGetSchTripsCompleted(object state) {
            if ((this.GetSchTripsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Error and e.Cancelled are forwarded rather than thrown, so a failed call
                // reaches subscribers as an event with Error set instead of as an exception.
                this.GetSchTripsCompleted(this, new GetSchTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so every call started through this overload reports a null
        /// UserState, and overlapping calls cannot be told apart by it.
        /// </summary>
        public void GetSchTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId) {
            this.GetSchTripsAsync(token, svClientId, fromDate, toDate, clientId, null);
        }
        
        /// <summary>
        /// Returns immediately. The result arrives later through GetSchTripsCompleted with
        /// userState attached, and this method itself throws nothing that the service returns.
        /// </summary>
        public void GetSchTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, object userState) {
            if ((this.onBeginGetSchTripsDelegate == null)) {
                this.onBeginGetSchTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetSchTrips);
            }
            if ((this.onEndGetSchTripsDelegate == null)) {
                this.onEndGetSchTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetSchTrips);
            }
            if ((this.onGetSchTripsCompletedDelegate == null)) {
                this.onGetSchTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchTripsCompleted);
            }
            // Five arguments in the order token, svClientId, fromDate, toDate, clientId.
            // OnBeginGetSchTrips unpacks them by these positions. The date strings are passed
            // through unparsed.
            base.InvokeAsync(this.onBeginGetSchTripsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        clientId}, this.onEndGetSchTripsDelegate, this.onGetSchTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service returns a dictionary of customers keyed by int for the single
        /// date in schDate. The string is sent as given, with no client-side validation.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, Customer> GetCustomersForDate(string token, int svClientId, string schDate) {
            return base.Channel.GetCustomersForDate(token, svClientId, schDate);
        }
        
        /// <summary>
        /// Asynchronous start for GetCustomersForDate. It must be paired with
        /// EndGetCustomersForDate, which takes the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomersForDate(string token, int svClientId, string schDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomersForDate(token, svClientId, schDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<int, Customer> EndGetCustomersForDate(System.IAsyncResult result) {
            return base.Channel.EndGetCustomersForDate(result);
        }
        
        /// <summary>
        /// Three positional arguments, read back in the order GetCustomersForDateAsync wrote them.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomersForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string schDate = ((string)(inValues[2]));
            return this.BeginGetCustomersForDate(token, svClientId, schDate, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no out parameters, so the result array holds only the dictionary, at
        /// index 0.
        /// </summary>
        private object[] OnEndGetCustomersForDate(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<int, Customer> retVal = this.EndGetCustomersForDate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// As with the other completion handlers, the result and any error are discarded when no
        /// handler is attached.
        /// </summary>
        private void OnGetCustomersForDateCompleted(object state) {
            if ((this.GetCustomersForDateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersForDateCompleted(this, new GetCustomersForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void GetCustomersForDateAsync(string token, int svClientId, string schDate) {
            this.GetCustomersForDateAsync(token, svClientId, schDate, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other XAsync methods. The three delegate fields used
        /// here belong to this operation only.
        /// </summary>
        public void GetCustomersForDateAsync(string token, int svClientId, string schDate, object userState) {
            if ((this.onBeginGetCustomersForDateDelegate == null)) {
                this.onBeginGetCustomersForDateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomersForDate);
            }
            if ((this.onEndGetCustomersForDateDelegate == null)) {
                this.onEndGetCustomersForDateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomersForDate);
            }
            if ((this.onGetCustomersForDateCompletedDelegate == null)) {
                this.onGetCustomersForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersForDateCompleted);
            }
            // The order token, svClientId, schDate must match the indices read in
            // OnBeginGetCustomersForDate.
            base.InvokeAsync(this.onBeginGetCustomersForDateDelegate, new object[] {
                        token,
                        svClientId,
                        schDate}, this.onEndGetCustomersForDateDelegate, this.onGetCustomersForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns one NSchDay for the range instead of a trip list. includeCanceledTrips is passed
        /// straight through to the service, which decides what it filters.
        /// </summary>
        public NSchDay GetSchTripsAsSchDay(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, bool includeCanceledTrips) {
            return base.Channel.GetSchTripsAsSchDay(token, svClientId, fromDate, toDate, clientId, includeCanceledTrips);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchTripsAsSchDay(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, bool includeCanceledTrips, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchTripsAsSchDay(token, svClientId, fromDate, toDate, clientId, includeCanceledTrips, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NSchDay EndGetSchTripsAsSchDay(System.IAsyncResult result) {
            return base.Channel.EndGetSchTripsAsSchDay(result);
        }
        
        /// <summary>
        /// Reads six values. The bool at index 5 must be the sixth element, or the unboxing cast
        /// throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchTripsAsSchDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            System.Guid clientId = ((System.Guid)(inValues[4]));
            // includeCanceledTrips travels as a boxed bool; it is unboxed here and passed on to
            // BeginGetSchTripsAsSchDay.
            bool includeCanceledTrips = ((bool)(inValues[5]));
            return this.BeginGetSchTripsAsSchDay(token, svClientId, fromDate, toDate, clientId, includeCanceledTrips, callback, asyncState);
        }
        
        /// <summary>
        /// A single return value and no out parameter, so the array has one element.
        /// </summary>
        private object[] OnEndGetSchTripsAsSchDay(System.IAsyncResult result) {
            NSchDay retVal = this.EndGetSchTripsAsSchDay(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps e.Results in GetSchTripsAsSchDayCompletedEventArgs, but only when
        /// GetSchTripsAsSchDayCompleted has subscribers.
        /// </summary>
        private void OnGetSchTripsAsSchDayCompleted(object state) {
            if ((this.GetSchTripsAsSchDayCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchTripsAsSchDayCompleted(this, new GetSchTripsAsSchDayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards a null userState to the full overload.
        /// </summary>
        public void GetSchTripsAsSchDayAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, bool includeCanceledTrips) {
            this.GetSchTripsAsSchDayAsync(token, svClientId, fromDate, toDate, clientId, includeCanceledTrips, null);
        }
        
        /// <summary>
        /// Packs six arguments for InvokeAsync. Changing the parameter list means updating both
        /// this array and OnBeginGetSchTripsAsSchDay together.
        /// </summary>
        public void GetSchTripsAsSchDayAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, bool includeCanceledTrips, object userState) {
            if ((this.onBeginGetSchTripsAsSchDayDelegate == null)) {
                this.onBeginGetSchTripsAsSchDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetSchTripsAsSchDay);
            }
            if ((this.onEndGetSchTripsAsSchDayDelegate == null)) {
                this.onEndGetSchTripsAsSchDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetSchTripsAsSchDay);
            }
            if ((this.onGetSchTripsAsSchDayCompletedDelegate == null)) {
                this.onGetSchTripsAsSchDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchTripsAsSchDayCompleted);
            }
            // The positions here define the indices 0 to 5 used when unpacking.
            base.InvokeAsync(this.onBeginGetSchTripsAsSchDayDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        clientId,
                        includeCanceledTrips}, this.onEndGetSchTripsAsSchDayDelegate, this.onGetSchTripsAsSchDayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service returns the trips for the range, with the matching customers in
        /// custList. The two recurring parent ids and userName are forwarded as given.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NSchTrip> GetRecurringSchTrips(out System.Collections.ObjectModel.ObservableCollection<Customer> custList, string token, int svClientId, string fromDate, string toDate, System.Guid pickupRecurringParentId, System.Guid dropoffRecurringParentId, string userName, bool includeCanceledTrips) {
            return base.Channel.GetRecurringSchTrips(out custList, token, svClientId, fromDate, toDate, pickupRecurringParentId, dropoffRecurringParentId, userName, includeCanceledTrips);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRecurringSchTrips(string token, int svClientId, string fromDate, string toDate, System.Guid pickupRecurringParentId, System.Guid dropoffRecurringParentId, string userName, bool includeCanceledTrips, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRecurringSchTrips(token, svClientId, fromDate, toDate, pickupRecurringParentId, dropoffRecurringParentId, userName, includeCanceledTrips, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginGetRecurringSchTrips and fills custList. It must receive the IAsyncResult
        /// returned by that Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<NSchTrip> EndGetRecurringSchTrips(out System.Collections.ObjectModel.ObservableCollection<Customer> custList, System.IAsyncResult result) {
            return base.Channel.EndGetRecurringSchTrips(out custList, result);
        }
        
        /// <summary>
        /// Unpacks eight values. The casts only guard types, so values of the same type in the
        /// wrong slots pass silently.
        /// </summary>
        private System.IAsyncResult OnBeginGetRecurringSchTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // Indices 4 and 5 are both Guid. If they were packed in the wrong order, the pickup
            // and dropoff ids would be swapped with no exception.
            System.Guid pickupRecurringParentId = ((System.Guid)(inValues[4]));
            System.Guid dropoffRecurringParentId = ((System.Guid)(inValues[5]));
            string userName = ((string)(inValues[6]));
            bool includeCanceledTrips = ((bool)(inValues[7]));
            return this.BeginGetRecurringSchTrips(token, svClientId, fromDate, toDate, pickupRecurringParentId, dropoffRecurringParentId, userName, includeCanceledTrips, callback, asyncState);
        }
        
        /// <summary>
        /// As in OnEndGetSchTrips, custList is placed first and the trips second before the array
        /// is handed to the completion event.
        /// </summary>
        private object[] OnEndGetRecurringSchTrips(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Customer> custList = base.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<Customer>>();
            System.Collections.ObjectModel.ObservableCollection<NSchTrip> retVal = this.EndGetRecurringSchTrips(out custList, result);
            return new object[] {
                    custList,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetRecurringSchTripsCompleted with the two-element result array, or drops the
        /// outcome when nothing is subscribed.
        /// </summary>
        private void OnGetRecurringSchTripsCompleted(object state) {
            if ((this.GetRecurringSchTripsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRecurringSchTripsCompleted(this, new GetRecurringSchTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards null as userState.
        /// </summary>
        public void GetRecurringSchTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid pickupRecurringParentId, System.Guid dropoffRecurringParentId, string userName, bool includeCanceledTrips) {
            this.GetRecurringSchTripsAsync(token, svClientId, fromDate, toDate, pickupRecurringParentId, dropoffRecurringParentId, userName, includeCanceledTrips, null);
        }
        
        /// <summary>
        /// Reuses three delegate fields for this operation, then starts the call through
        /// InvokeAsync. The result comes back only through GetRecurringSchTripsCompleted.
        /// </summary>
        public void GetRecurringSchTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid pickupRecurringParentId, System.Guid dropoffRecurringParentId, string userName, bool includeCanceledTrips, object userState) {
            if ((this.onBeginGetRecurringSchTripsDelegate == null)) {
                this.onBeginGetRecurringSchTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRecurringSchTrips);
            }
            if ((this.onEndGetRecurringSchTripsDelegate == null)) {
                this.onEndGetRecurringSchTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRecurringSchTrips);
            }
            if ((this.onGetRecurringSchTripsCompletedDelegate == null)) {
                this.onGetRecurringSchTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRecurringSchTripsCompleted);
            }
            // Eight arguments. Their order (token, svClientId, fromDate, toDate,
            // pickupRecurringParentId, dropoffRecurringParentId, userName, includeCanceledTrips)
            // is what OnBeginGetRecurringSchTrips relies on.
            base.InvokeAsync(this.onBeginGetRecurringSchTripsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        pickupRecurringParentId,
                        dropoffRecurringParentId,
                        userName,
                        includeCanceledTrips}, this.onEndGetRecurringSchTripsDelegate, this.onGetRecurringSchTripsCompletedDelegate, userState);
        }
    }
}
