/*
 * Forwards a set of service operations (calendar trip updates, copying calendar trip charges,
 * scheduled-trip lookups, id updates, a queue test, code lookups and time updates) from this
 * client to the WCF channel. Each operation can be called three ways: a blocking call that returns
 * the reply directly, a Begin/End pair that hands back an IAsyncResult, and an event-based Async
 * method. The Async method passes its arguments as an object array to ClientBase.InvokeAsync.
 * InvokeAsync calls the OnBegin adapter, later calls the OnEnd adapter to pack the reply into an
 * object array, and finally posts the OnCompleted handler, which raises the matching Completed
 * event. The three adapter delegates for each operation are cached in fields on this client and
 * shared by every later call to that operation.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// Begin adapter for the event-based calendar-trip update: it turns the object array built
        /// by UpdateCalendarTripForDate2Async back into typed arguments. Unlike most operations
        /// here it carries no token. The index order 0..4 must match the order of the array built
        /// in that method.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCalendarTripForDate2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Each cast here unboxes the value, so the slot must hold exactly an int; a boxed long
            // or short would throw InvalidCastException. The typed parameters of the Async method
            // guarantee the right types.
            int svClientId = ((int)(inValues[0]));
            System.Guid calendarTripGUID = ((System.Guid)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            string forDate = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginUpdateCalendarTripForDate2(svClientId, calendarTripGUID, customerId, forDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter: InvokeAsync calls it once the reply arrives. It collects the out parameter
        /// and the return value into one array, because the completion path can carry only a single
        /// object[] of results.
        /// </summary>
        private object[] OnEndUpdateCalendarTripForDate2(System.IAsyncResult result) {
            // GetDefaultValueForInitialization<string> gives default(string), which is null. The
            // End call always overwrites it; if End throws, InvokeAsync records the exception as
            // the Error and this array is never built.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateCalendarTripForDate2(out errorMsg, result);
            // The order of the results is errorMsg at index 0 and the bool result at index 1. This
            // array reaches the completed event args as e.Results, so any code that reads it by
            // position depends on this order.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Completion handler posted by InvokeAsync through the synchronization context that was
        /// current when the Async call started, so a call started on a UI thread raises the event
        /// back on that thread.
        /// </summary>
        private void OnUpdateCalendarTripForDate2Completed(object state) {
            // With no subscriber the reply is dropped silently. Errors are delivered only through
            // the event args, so they are lost in that case too.
            if ((this.UpdateCalendarTripForDate2Completed != null)) {
                // The state object is always the InvokeAsyncCompletedEventArgs that InvokeAsync
                // built, so this cast is expected to succeed.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCalendarTripForDate2Completed(this, new UpdateCalendarTripForDate2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload with a null userState. The caller then cannot tell overlapping
        /// calls apart by their UserState in the Completed event.
        /// </summary>
        public void UpdateCalendarTripForDate2Async(int svClientId, System.Guid calendarTripGUID, int customerId, string forDate, string userName) {
            this.UpdateCalendarTripForDate2Async(svClientId, calendarTripGUID, customerId, forDate, userName, null);
        }
        
        /// <summary>
        /// Event-based entry point. The three delegates are created on first use and reused
        /// afterwards, so repeated calls allocate only the argument array. The result comes back
        /// through UpdateCalendarTripForDate2Completed and is not returned here.
        /// </summary>
        public void UpdateCalendarTripForDate2Async(int svClientId, System.Guid calendarTripGUID, int customerId, string forDate, string userName, object userState) {
            // Lazy initialisation without a lock; two threads racing here would each create an
            // equivalent delegate, and either one works.
            if ((this.onBeginUpdateCalendarTripForDate2Delegate == null)) {
                this.onBeginUpdateCalendarTripForDate2Delegate = new BeginOperationDelegate(this.OnBeginUpdateCalendarTripForDate2);
            }
            if ((this.onEndUpdateCalendarTripForDate2Delegate == null)) {
                this.onEndUpdateCalendarTripForDate2Delegate = new EndOperationDelegate(this.OnEndUpdateCalendarTripForDate2);
            }
            if ((this.onUpdateCalendarTripForDate2CompletedDelegate == null)) {
                this.onUpdateCalendarTripForDate2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCalendarTripForDate2Completed);
            }
            // The array order (svClientId, calendarTripGUID, customerId, forDate, userName) is the
            // contract with OnBeginUpdateCalendarTripForDate2. For example, a call with (7, g, 42,
            // d, u) yields {7, g, 42, d, u}, and the adapter reads 7 from index 0 and 42 from
            // index 2.
            base.InvokeAsync(this.onBeginUpdateCalendarTripForDate2Delegate, new object[] {
                        svClientId,
                        calendarTripGUID,
                        customerId,
                        forDate,
                        userName}, this.onEndUpdateCalendarTripForDate2Delegate, this.onUpdateCalendarTripForDate2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: it waits for the service reply and returns its bool, with the service's
        /// error text in errorMsg. Channel faults and timeouts surface as exceptions, not as a
        /// false result.
        /// </summary>
        public bool CopyCalendarTripChargesToDailyTrips(out string errorMsg, string token, int svClientId, int fundingSourceId, string forDate, string userName) {
            return base.Channel.CopyCalendarTripChargesToDailyTrips(out errorMsg, token, svClientId, fundingSourceId, forDate, userName);
        }

        /// <summary>
        /// Start of the IAsyncResult pattern; the attribute hides it from IntelliSense in other
        /// assemblies. Each Begin call must be paired with EndCopyCalendarTripChargesToDailyTrips
        /// using the returned IAsyncResult to get the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCopyCalendarTripChargesToDailyTrips(string token, int svClientId, int fundingSourceId, string forDate, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyCalendarTripChargesToDailyTrips(token, svClientId, fundingSourceId, forDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Begin call and blocks if the reply is not in yet. errorMsg is filled only
        /// here, not by the Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCopyCalendarTripChargesToDailyTrips(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndCopyCalendarTripChargesToDailyTrips(out errorMsg, result);
        }

        /// <summary>
        /// Unpacks the five arguments in the order that CopyCalendarTripChargesToDailyTripsAsync
        /// writes them: token, svClientId, fundingSourceId, forDate, userName.
        /// </summary>
        private System.IAsyncResult OnBeginCopyCalendarTripChargesToDailyTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            string forDate = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginCopyCalendarTripChargesToDailyTrips(token, svClientId, fundingSourceId, forDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Same packing as the other bool operations: errorMsg at index 0 and the bool result at
        /// index 1.
        /// </summary>
        private object[] OnEndCopyCalendarTripChargesToDailyTrips(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndCopyCalendarTripChargesToDailyTrips(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Wraps the raw results, error, cancel flag and userState into the operation's own event
        /// args and raises CopyCalendarTripChargesToDailyTripsCompleted.
        /// </summary>
        private void OnCopyCalendarTripChargesToDailyTripsCompleted(object state) {
            if ((this.CopyCalendarTripChargesToDailyTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CopyCalendarTripChargesToDailyTripsCompleted(this, new CopyCalendarTripChargesToDailyTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Delegates to the full overload with no userState.
        /// </summary>
        public void CopyCalendarTripChargesToDailyTripsAsync(string token, int svClientId, int fundingSourceId, string forDate, string userName) {
            this.CopyCalendarTripChargesToDailyTripsAsync(token, svClientId, fundingSourceId, forDate, userName, null);
        }
        
        /// <summary>
        /// The three cached delegates link this operation to the Begin, End and completion steps.
        /// The reply arrives later through CopyCalendarTripChargesToDailyTripsCompleted.
        /// </summary>
        public void CopyCalendarTripChargesToDailyTripsAsync(string token, int svClientId, int fundingSourceId, string forDate, string userName, object userState) {
            if ((this.onBeginCopyCalendarTripChargesToDailyTripsDelegate == null)) {
                this.onBeginCopyCalendarTripChargesToDailyTripsDelegate = new BeginOperationDelegate(this.OnBeginCopyCalendarTripChargesToDailyTrips);
            }
            if ((this.onEndCopyCalendarTripChargesToDailyTripsDelegate == null)) {
                this.onEndCopyCalendarTripChargesToDailyTripsDelegate = new EndOperationDelegate(this.OnEndCopyCalendarTripChargesToDailyTrips);
            }
            if ((this.onCopyCalendarTripChargesToDailyTripsCompletedDelegate == null)) {
                this.onCopyCalendarTripChargesToDailyTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyCalendarTripChargesToDailyTripsCompleted);
            }
            // Positions in this array must stay aligned with the indices read in
            // OnBeginCopyCalendarTripChargesToDailyTrips. Inserting a new argument means changing
            // both places.
            base.InvokeAsync(this.onBeginCopyCalendarTripChargesToDailyTripsDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        forDate,
                        userName}, this.onEndCopyCalendarTripChargesToDailyTripsDelegate, this.onCopyCalendarTripChargesToDailyTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query that returns a single SVModel.NSchDay for the range fromDate..toDate. The
        /// dates travel as strings, so their format is whatever the service parses.
        /// </summary>
        public SVModel.NSchDay GetSchTripsAsSchDayCommonLocations(string token, int svClientId, string fromDate, string toDate, System.Guid clientId) {
            return base.Channel.GetSchTripsAsSchDayCommonLocations(token, svClientId, fromDate, toDate, clientId);
        }

        /// <summary>
        /// Asynchronous start of the same query; it must be finished with
        /// EndGetSchTripsAsSchDayCommonLocations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchTripsAsSchDayCommonLocations(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchTripsAsSchDayCommonLocations(token, svClientId, fromDate, toDate, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the NSchDay reply. This operation has no out parameters, so the return value is
        /// the only result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetSchTripsAsSchDayCommonLocations(System.IAsyncResult result) {
            return base.Channel.EndGetSchTripsAsSchDayCommonLocations(result);
        }

        /// <summary>
        /// Unpacks token, svClientId, fromDate, toDate and clientId by position.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchTripsAsSchDayCommonLocations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // The Guid is a value type and is unboxed here, so this slot must hold a System.Guid,
            // not its string form.
            System.Guid clientId = ((System.Guid)(inValues[4]));
            return this.BeginGetSchTripsAsSchDayCommonLocations(token, svClientId, fromDate, toDate, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// This results array has a single element, the NSchDay at index 0, because the operation
        /// has no out parameters.
        /// </summary>
        private object[] OnEndGetSchTripsAsSchDayCommonLocations(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetSchTripsAsSchDayCommonLocations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSchTripsAsSchDayCommonLocationsCompleted. When e.Error is set, e.Results is
        /// null, so a consumer has to check the error before reading the result.
        /// </summary>
        private void OnGetSchTripsAsSchDayCommonLocationsCompleted(object state) {
            if ((this.GetSchTripsAsSchDayCommonLocationsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchTripsAsSchDayCommonLocationsCompleted(this, new GetSchTripsAsSchDayCommonLocationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState.
        /// </summary>
        public void GetSchTripsAsSchDayCommonLocationsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId) {
            this.GetSchTripsAsSchDayCommonLocationsAsync(token, svClientId, fromDate, toDate, clientId, null);
        }

        /// <summary>
        /// Event-based form of the query; the delegates are created once per client and reused.
        /// </summary>
        public void GetSchTripsAsSchDayCommonLocationsAsync(string token, int svClientId, string fromDate, string toDate, System.Guid clientId, object userState) {
            if ((this.onBeginGetSchTripsAsSchDayCommonLocationsDelegate == null)) {
                this.onBeginGetSchTripsAsSchDayCommonLocationsDelegate = new BeginOperationDelegate(this.OnBeginGetSchTripsAsSchDayCommonLocations);
            }
            if ((this.onEndGetSchTripsAsSchDayCommonLocationsDelegate == null)) {
                this.onEndGetSchTripsAsSchDayCommonLocationsDelegate = new EndOperationDelegate(this.OnEndGetSchTripsAsSchDayCommonLocations);
            }
            if ((this.onGetSchTripsAsSchDayCommonLocationsCompletedDelegate == null)) {
                this.onGetSchTripsAsSchDayCommonLocationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchTripsAsSchDayCommonLocationsCompleted);
            }
            // clientId goes last, matching index 4 in OnBeginGetSchTripsAsSchDayCommonLocations.
            base.InvokeAsync(this.onBeginGetSchTripsAsSchDayCommonLocationsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        clientId}, this.onEndGetSchTripsAsSchDayCommonLocationsDelegate, this.onGetSchTripsAsSchDayCommonLocationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a collection of SVModel.Vehicle to the service in one call and blocks for the bool
        /// result and errorMsg. The collection is serialised as it stands at call time.
        /// </summary>
        public bool UpdateLogisticareIds(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicsToUpdate, string userName) {
            return base.Channel.UpdateLogisticareIds(out errorMsg, token, svClientId, vehicsToUpdate, userName);
        }

        /// <summary>
        /// Begin half for the vehicle-id update; vehicsToUpdate is handed to the channel as passed
        /// in.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateLogisticareIds(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicsToUpdate, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateLogisticareIds(token, svClientId, vehicsToUpdate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the vehicle-id update and yields errorMsg and the bool result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateLogisticareIds(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateLogisticareIds(out errorMsg, result);
        }

        /// <summary>
        /// Unpacks the four arguments written by UpdateLogisticareIdsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateLogisticareIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // A reference cast rather than an unboxing: a null collection passes through as null,
            // while a collection of another type throws InvalidCastException.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicsToUpdate = ((System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle>)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateLogisticareIds(token, svClientId, vehicsToUpdate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Packs errorMsg and the bool result in the same two-slot layout as the other update
        /// operations.
        /// </summary>
        private object[] OnEndUpdateLogisticareIds(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateLogisticareIds(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Forwards the completion to UpdateLogisticareIdsCompleted when a handler is attached.
        /// </summary>
        private void OnUpdateLogisticareIdsCompleted(object state) {
            if ((this.UpdateLogisticareIdsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateLogisticareIdsCompleted(this, new UpdateLogisticareIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload with no userState.
        /// </summary>
        public void UpdateLogisticareIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicsToUpdate, string userName) {
            this.UpdateLogisticareIdsAsync(token, svClientId, vehicsToUpdate, userName, null);
        }

        /// <summary>
        /// The collection is stored in the argument array and serialised only when the Begin
        /// adapter runs. Changes made to it between this call and that point can therefore be
        /// included in the request.
        /// </summary>
        public void UpdateLogisticareIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicsToUpdate, string userName, object userState) {
            if ((this.onBeginUpdateLogisticareIdsDelegate == null)) {
                this.onBeginUpdateLogisticareIdsDelegate = new BeginOperationDelegate(this.OnBeginUpdateLogisticareIds);
            }
            if ((this.onEndUpdateLogisticareIdsDelegate == null)) {
                this.onEndUpdateLogisticareIdsDelegate = new EndOperationDelegate(this.OnEndUpdateLogisticareIds);
            }
            if ((this.onUpdateLogisticareIdsCompletedDelegate == null)) {
                this.onUpdateLogisticareIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateLogisticareIdsCompleted);
            }
            // Order token, svClientId, vehicsToUpdate, userName, matching indices 0..3 of the
            // Begin adapter.
            base.InvokeAsync(this.onBeginUpdateLogisticareIdsDelegate, new object[] {
                        token,
                        svClientId,
                        vehicsToUpdate,
                        userName}, this.onEndUpdateLogisticareIdsDelegate, this.onUpdateLogisticareIdsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as the vehicle-id update, but carries SVModel.NEmployee items. It blocks for
        /// the bool result and errorMsg.
        /// </summary>
        public bool UpdateEmployeeBrokerIds(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empsToUpdate, string userName) {
            return base.Channel.UpdateEmployeeBrokerIds(out errorMsg, token, svClientId, empsToUpdate, userName);
        }

        /// <summary>
        /// Begin half of the employee id update; pair it with EndUpdateEmployeeBrokerIds.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEmployeeBrokerIds(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empsToUpdate, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateEmployeeBrokerIds(token, svClientId, empsToUpdate, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateEmployeeBrokerIds(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateEmployeeBrokerIds(out errorMsg, result);
        }

        /// <summary>
        /// Rebuilds the typed arguments from the four-element array of
        /// UpdateEmployeeBrokerIdsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateEmployeeBrokerIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empsToUpdate = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee>)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateEmployeeBrokerIds(token, svClientId, empsToUpdate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// errorMsg goes to index 0 and the bool result to index 1.
        /// </summary>
        private object[] OnEndUpdateEmployeeBrokerIds(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateEmployeeBrokerIds(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateEmployeeBrokerIdsCompleted with the packed results, or with the error
        /// captured from the End call.
        /// </summary>
        private void OnUpdateEmployeeBrokerIdsCompleted(object state) {
            if ((this.UpdateEmployeeBrokerIdsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEmployeeBrokerIdsCompleted(this, new UpdateEmployeeBrokerIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateEmployeeBrokerIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empsToUpdate, string userName) {
            this.UpdateEmployeeBrokerIdsAsync(token, svClientId, empsToUpdate, userName, null);
        }

        /// <summary>
        /// Event-based employee update; the reply is delivered only through
        /// UpdateEmployeeBrokerIdsCompleted.
        /// </summary>
        public void UpdateEmployeeBrokerIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empsToUpdate, string userName, object userState) {
            if ((this.onBeginUpdateEmployeeBrokerIdsDelegate == null)) {
                this.onBeginUpdateEmployeeBrokerIdsDelegate = new BeginOperationDelegate(this.OnBeginUpdateEmployeeBrokerIds);
            }
            if ((this.onEndUpdateEmployeeBrokerIdsDelegate == null)) {
                this.onEndUpdateEmployeeBrokerIdsDelegate = new EndOperationDelegate(this.OnEndUpdateEmployeeBrokerIds);
            }
            if ((this.onUpdateEmployeeBrokerIdsCompletedDelegate == null)) {
                this.onUpdateEmployeeBrokerIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEmployeeBrokerIdsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateEmployeeBrokerIdsDelegate, new object[] {
                        token,
                        svClientId,
                        empsToUpdate,
                        userName}, this.onEndUpdateEmployeeBrokerIdsDelegate, this.onUpdateEmployeeBrokerIdsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends two parallel string collections, fieldsToUpdate and newValues, for one calendar
        /// trip GUID. Nothing on this side checks that they have the same length or matching order;
        /// they are passed to the service exactly as given.
        /// </summary>
        public bool UpdateFieldsForFutureCalendarTrips(out string errorMsg, string token, int svClientId, System.Guid calendarTripGUID, System.Collections.ObjectModel.ObservableCollection<string> fieldsToUpdate, System.Collections.ObjectModel.ObservableCollection<string> newValues, bool unchSchRelatedChanges, string userName) {
            return base.Channel.UpdateFieldsForFutureCalendarTrips(out errorMsg, token, svClientId, calendarTripGUID, fieldsToUpdate, newValues, unchSchRelatedChanges, userName);
        }
        
        /// <summary>
        /// Begin half with seven operation arguments plus the callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateFieldsForFutureCalendarTrips(string token, int svClientId, System.Guid calendarTripGUID, System.Collections.ObjectModel.ObservableCollection<string> fieldsToUpdate, System.Collections.ObjectModel.ObservableCollection<string> newValues, bool unchSchRelatedChanges, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateFieldsForFutureCalendarTrips(token, svClientId, calendarTripGUID, fieldsToUpdate, newValues, unchSchRelatedChanges, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateFieldsForFutureCalendarTrips(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateFieldsForFutureCalendarTrips(out errorMsg, result);
        }

        /// <summary>
        /// Seven-slot unpacking; the indices follow the order of the array built in
        /// UpdateFieldsForFutureCalendarTripsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateFieldsForFutureCalendarTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Index 2 must hold a boxed Guid; unboxing anything else throws.
            System.Guid calendarTripGUID = ((System.Guid)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<string> fieldsToUpdate = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<string> newValues = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[4]));
            // unchSchRelatedChanges sits at index 5 between the collections and userName. Swapping
            // any two neighbouring slots compiles, but the casts then fail at run time.
            bool unchSchRelatedChanges = ((bool)(inValues[5]));
            string userName = ((string)(inValues[6]));
            return this.BeginUpdateFieldsForFutureCalendarTrips(token, svClientId, calendarTripGUID, fieldsToUpdate, newValues, unchSchRelatedChanges, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results layout: errorMsg at index 0 and the bool result at index 1.
        /// </summary>
        private object[] OnEndUpdateFieldsForFutureCalendarTrips(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateFieldsForFutureCalendarTrips(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateFieldsForFutureCalendarTripsCompleted; the handler runs on the captured
        /// synchronization context.
        /// </summary>
        private void OnUpdateFieldsForFutureCalendarTripsCompleted(object state) {
            if ((this.UpdateFieldsForFutureCalendarTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateFieldsForFutureCalendarTripsCompleted(this, new UpdateFieldsForFutureCalendarTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState.
        /// </summary>
        public void UpdateFieldsForFutureCalendarTripsAsync(string token, int svClientId, System.Guid calendarTripGUID, System.Collections.ObjectModel.ObservableCollection<string> fieldsToUpdate, System.Collections.ObjectModel.ObservableCollection<string> newValues, bool unchSchRelatedChanges, string userName) {
            this.UpdateFieldsForFutureCalendarTripsAsync(token, svClientId, calendarTripGUID, fieldsToUpdate, newValues, unchSchRelatedChanges, userName, null);
        }
        
        /// <summary>
        /// Event-based field update; the cached delegates are shared by every call made on this
        /// client.
        /// </summary>
        public void UpdateFieldsForFutureCalendarTripsAsync(string token, int svClientId, System.Guid calendarTripGUID, System.Collections.ObjectModel.ObservableCollection<string> fieldsToUpdate, System.Collections.ObjectModel.ObservableCollection<string> newValues, bool unchSchRelatedChanges, string userName, object userState) {
            if ((this.onBeginUpdateFieldsForFutureCalendarTripsDelegate == null)) {
                this.onBeginUpdateFieldsForFutureCalendarTripsDelegate = new BeginOperationDelegate(this.OnBeginUpdateFieldsForFutureCalendarTrips);
            }
            if ((this.onEndUpdateFieldsForFutureCalendarTripsDelegate == null)) {
                this.onEndUpdateFieldsForFutureCalendarTripsDelegate = new EndOperationDelegate(this.OnEndUpdateFieldsForFutureCalendarTrips);
            }
            if ((this.onUpdateFieldsForFutureCalendarTripsCompletedDelegate == null)) {
                this.onUpdateFieldsForFutureCalendarTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateFieldsForFutureCalendarTripsCompleted);
            }
            // The order here defines the indices 0..6 read by
            // OnBeginUpdateFieldsForFutureCalendarTrips.
            base.InvokeAsync(this.onBeginUpdateFieldsForFutureCalendarTripsDelegate, new object[] {
                        token,
                        svClientId,
                        calendarTripGUID,
                        fieldsToUpdate,
                        newValues,
                        unchSchRelatedChanges,
                        userName}, this.onEndUpdateFieldsForFutureCalendarTripsDelegate, this.onUpdateFieldsForFutureCalendarTripsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call with no return value and no out parameters. It returns once the channel
        /// call completes, and failures surface only as exceptions.
        /// </summary>
        public void TestQueue(int msgNum, double durationSleep) {
            base.Channel.TestQueue(msgNum, durationSleep);
        }

        /// <summary>
        /// Begin half of TestQueue; it passes msgNum and durationSleep through unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTestQueue(int msgNum, double durationSleep, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestQueue(msgNum, durationSleep, callback, asyncState);
        }
        
        /// <summary>
        /// void End: calling it still matters, because a service fault for this call is thrown from
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTestQueue(System.IAsyncResult result) {
            base.Channel.EndTestQueue(result);
        }

        /// <summary>
        /// Unpacks msgNum as an int and durationSleep as a double. A boxed int in slot 1 would fail
        /// to unbox as a double, so TestQueueAsync keeps the double type of that value.
        /// </summary>
        private System.IAsyncResult OnBeginTestQueue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int msgNum = ((int)(inValues[0]));
            double durationSleep = ((double)(inValues[1]));
            return this.BeginTestQueue(msgNum, durationSleep, callback, asyncState);
        }
        
        /// <summary>
        /// With no outputs there is nothing to pack, so null is returned and the Completed event
        /// carries no Results.
        /// </summary>
        private object[] OnEndTestQueue(System.IAsyncResult result) {
            this.EndTestQueue(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, since there is no result to expose, only the
        /// error, cancel flag and userState.
        /// </summary>
        private void OnTestQueueCompleted(object state) {
            if ((this.TestQueueCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is ignored here; it would be null anyway, because OnEndTestQueue
                // returns null.
                this.TestQueueCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload with no userState.
        /// </summary>
        public void TestQueueAsync(int msgNum, double durationSleep) {
            this.TestQueueAsync(msgNum, durationSleep, null);
        }

        /// <summary>
        /// Event-based TestQueue; completion is reported through TestQueueCompleted.
        /// </summary>
        public void TestQueueAsync(int msgNum, double durationSleep, object userState) {
            if ((this.onBeginTestQueueDelegate == null)) {
                this.onBeginTestQueueDelegate = new BeginOperationDelegate(this.OnBeginTestQueue);
            }
            if ((this.onEndTestQueueDelegate == null)) {
                this.onEndTestQueueDelegate = new EndOperationDelegate(this.OnEndTestQueue);
            }
            if ((this.onTestQueueCompletedDelegate == null)) {
                this.onTestQueueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestQueueCompleted);
            }
            // Two-element array: msgNum at index 0 and durationSleep at index 1.
            base.InvokeAsync(this.onBeginTestQueueDelegate, new object[] {
                        msgNum,
                        durationSleep}, this.onEndTestQueueDelegate, this.onTestQueueCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking lookup by svClientId, cityName and stateAbbr. It returns a bool plus four out
        /// strings: the city, county and state codes and errorMsg.
        /// </summary>
        public bool GetFIPSCodes(out string cityCode, out string countyCode, out string stateCode, out string errorMsg, int svClientId, string cityName, string stateAbbr) {
            return base.Channel.GetFIPSCodes(out cityCode, out countyCode, out stateCode, out errorMsg, svClientId, cityName, stateAbbr);
        }

        /// <summary>
        /// Begin half of GetFIPSCodes; the codes are returned only by EndGetFIPSCodes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFIPSCodes(int svClientId, string cityName, string stateAbbr, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFIPSCodes(svClientId, cityName, stateAbbr, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the lookup and assigns all four out strings together with the bool result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetFIPSCodes(out string cityCode, out string countyCode, out string stateCode, out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetFIPSCodes(out cityCode, out countyCode, out stateCode, out errorMsg, result);
        }

        /// <summary>
        /// Three-slot unpacking: svClientId, cityName, stateAbbr.
        /// </summary>
        private System.IAsyncResult OnBeginGetFIPSCodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string cityName = ((string)(inValues[1]));
            string stateAbbr = ((string)(inValues[2]));
            return this.BeginGetFIPSCodes(svClientId, cityName, stateAbbr, callback, asyncState);
        }
        
        /// <summary>
        /// All four out values start as null and are overwritten by the End call before being
        /// packed.
        /// </summary>
        private object[] OnEndGetFIPSCodes(System.IAsyncResult result) {
            string cityCode = this.GetDefaultValueForInitialization<string>();
            string countyCode = this.GetDefaultValueForInitialization<string>();
            string stateCode = this.GetDefaultValueForInitialization<string>();
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndGetFIPSCodes(out cityCode, out countyCode, out stateCode, out errorMsg, result);
            // This is the widest results layout in the file: cityCode at 0, countyCode at 1,
            // stateCode at 2, errorMsg at 3 and the bool result at 4. The result sits last, after
            // all the out values, which is the same rule that puts it at index 1 for the other
            // bool operations.
            return new object[] {
                    cityCode,
                    countyCode,
                    stateCode,
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetFIPSCodesCompleted with the five-element results array, or with the error if
        /// the End call threw.
        /// </summary>
        private void OnGetFIPSCodesCompleted(object state) {
            if ((this.GetFIPSCodesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFIPSCodesCompleted(this, new GetFIPSCodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState.
        /// </summary>
        public void GetFIPSCodesAsync(int svClientId, string cityName, string stateAbbr) {
            this.GetFIPSCodesAsync(svClientId, cityName, stateAbbr, null);
        }
        
        /// <summary>
        /// Event-based lookup; it shares the delegate caching and the posting behaviour of the
        /// other operations.
        /// </summary>
        public void GetFIPSCodesAsync(int svClientId, string cityName, string stateAbbr, object userState) {
            if ((this.onBeginGetFIPSCodesDelegate == null)) {
                this.onBeginGetFIPSCodesDelegate = new BeginOperationDelegate(this.OnBeginGetFIPSCodes);
            }
            if ((this.onEndGetFIPSCodesDelegate == null)) {
                this.onEndGetFIPSCodesDelegate = new EndOperationDelegate(this.OnEndGetFIPSCodes);
            }
            if ((this.onGetFIPSCodesCompletedDelegate == null)) {
                this.onGetFIPSCodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFIPSCodesCompleted);
            }
            // Array order svClientId, cityName, stateAbbr, matching indices 0..2 of
            // OnBeginGetFIPSCodes.
            base.InvokeAsync(this.onBeginGetFIPSCodesDelegate, new object[] {
                        svClientId,
                        cityName,
                        stateAbbr}, this.onEndGetFIPSCodesDelegate, this.onGetFIPSCodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of pickup and dropoff times for two service event ids. The times are
        /// passed as strings, and the out parameter here is named errorMessage rather than
        /// errorMsg.
        /// </summary>
        public bool UpdateBrkTimes(out string errorMessage, string token, int svClientId, int pickupServiceEventId, int dropoffServiceEventId, string pickupTimeValue, string dropoffTimeValue, string userName) {
            return base.Channel.UpdateBrkTimes(out errorMessage, token, svClientId, pickupServiceEventId, dropoffServiceEventId, pickupTimeValue, dropoffTimeValue, userName);
        }
        
        /// <summary>
        /// Begin half with seven operation arguments; pair it with EndUpdateBrkTimes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateBrkTimes(string token, int svClientId, int pickupServiceEventId, int dropoffServiceEventId, string pickupTimeValue, string dropoffTimeValue, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateBrkTimes(token, svClientId, pickupServiceEventId, dropoffServiceEventId, pickupTimeValue, dropoffTimeValue, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the time update and yields errorMessage and the bool result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateBrkTimes(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateBrkTimes(out errorMessage, result);
        }

        /// <summary>
        /// Unpacks seven slots. pickupServiceEventId at index 2 and dropoffServiceEventId at index
        /// 3 are both ints, and so are the time strings at 4 and 5 both strings, so swapping either
        /// pair would not throw and would go unnoticed.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateBrkTimes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int pickupServiceEventId = ((int)(inValues[2]));
            int dropoffServiceEventId = ((int)(inValues[3]));
            string pickupTimeValue = ((string)(inValues[4]));
            string dropoffTimeValue = ((string)(inValues[5]));
            string userName = ((string)(inValues[6]));
            return this.BeginUpdateBrkTimes(token, svClientId, pickupServiceEventId, dropoffServiceEventId, pickupTimeValue, dropoffTimeValue, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Packs errorMessage at index 0 and the bool result at index 1, the same two-slot layout
        /// as the other update operations.
        /// </summary>
        private object[] OnEndUpdateBrkTimes(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateBrkTimes(out errorMessage, result);
            // The array literal fixes the result positions read through e.Results.
            return new object[] {
                    errorMessage,
                    retVal};
        }
    }
}
