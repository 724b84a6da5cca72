/*
 * Exposes remote operations on runs, scheduled trips, changed trips and customers, GPS pings and
 * customer ids to client code, in three forms per operation: a blocking call, a Begin/End pair,
 * and an event-based Async call. Each blocking call and each Begin/End pair forwards straight to
 * the base class channel. Each Async method lazily creates three per-instance delegates and hands
 * them to ClientBase.InvokeAsync. InvokeAsync unpacks the argument array through the OnBegin
 * helper, collects the reply through the OnEnd helper as an object array, and posts the
 * OnCompleted helper, which raises the matching Completed event.
 */
namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        /// <summary>
        /// Runs as the End step for the GetRun async path. The service returns two values, so both
        /// are packed into one array that InvokeAsync later exposes as e.Results.
        /// </summary>
        private object[] OnEndGetRun(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customersOnRun;
            // EndGetRun returns the run and fills the customer collection through its out
            // parameter, so this one call yields both results.
            SVModel.NRun retVal = this.EndGetRun(out customersOnRun, result);
            // The customers go at index 0 and the run at index 1. This array becomes e.Results
            // unchanged, so any reader of the results depends on this order; swapping the entries
            // would hand each reader the wrong type.
            return new object[] {
                    customersOnRun,
                    retVal};
        }
        /// <summary>
        /// Posted by InvokeAsync through the synchronization context captured when GetRunAsync was
        /// called, so subscribers normally run on the caller's context, such as a UI thread.
        /// </summary>
        private void OnGetRunCompleted(object state) {
            // With no subscriber the reply, or any error, is dropped here without notice.
            if ((this.GetRunCompleted != null)) {
                // InvokeAsync always passes its own completion args as the state, so this cast
                // relies on the callback only ever being invoked by InvokeAsync.
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args. If the End step threw, Error is set, and results should not be read.
                this.GetRunCompleted(this, new GetRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        /// <remarks/>
        public void GetRunAsync(string token, int svClientId, int runId) {
            // A null user state is passed, so handlers that serve several concurrent GetRun calls
            // cannot tell them apart by e.UserState.
            this.GetRunAsync(token, svClientId, runId, null);
        }

        /// <remarks/>
        public void GetRunAsync(string token, int svClientId, int runId, object userState) {
            // The three delegates are created on first use and then reused by every later GetRun
            // call on this client instance. After the first call these checks find them set and
            // skip allocation.
            if ((this.onBeginGetRunDelegate == null)) {
                this.onBeginGetRunDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRun);
            }
            if ((this.onEndGetRunDelegate == null)) {
                this.onEndGetRunDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRun);
            }
            if ((this.onGetRunCompletedDelegate == null)) {
                this.onGetRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunCompleted);
            }
            // The three values are boxed into an array in a fixed order, 0 token, 1 svClientId, 2
            // runId. The Begin helper unpacks them by these same positions. The method returns at
            // once, and the result arrives later through GetRunCompleted.
            base.InvokeAsync(this.onBeginGetRunDelegate, new object[] {
                        token,
                        svClientId,
                        runId}, this.onEndGetRunDelegate, this.onGetRunCompletedDelegate, userState);
        }
        /// <summary>
        /// A blocking call that waits for the service reply on the calling thread. The date filters
        /// are passed as strings and are not parsed or checked on this side.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> GetRuns(string token, int svClientId, string strFromDate, string strToDate) {
            return base.Channel.GetRuns(token, svClientId, strFromDate, strToDate);
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this from IntelliSense in default settings. The Begin/End
        /// pair stays usable for callers who manage IAsyncResult themselves.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRuns(string token, int svClientId, string strFromDate, string strToDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRuns(token, svClientId, strFromDate, strToDate, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult returned by BeginGetRuns on this same client. A fault from
        /// the service surfaces as an exception thrown from this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> EndGetRuns(System.IAsyncResult result) {
            return base.Channel.EndGetRuns(result);
        }

        /// <summary>
        /// The adapter that InvokeAsync calls with the array built in GetRunsAsync. Each cast
        /// unboxes or casts one slot back to its parameter type.
        /// </summary>
        private System.IAsyncResult OnBeginGetRuns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The indices 0 to 3 match the initializer order in GetRunsAsync. If a parameter is
            // inserted there without shifting these indices, a cast here throws
            // InvalidCastException at run time instead of failing at compile time.
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string strFromDate = ((string)(inValues[2]));
            string strToDate = ((string)(inValues[3]));
            return this.BeginGetRuns(token, svClientId, strFromDate, strToDate, callback, asyncState);
        }

        /// <summary>
        /// Wraps the single returned collection as element 0, so for this operation e.Results has
        /// length 1.
        /// </summary>
        private object[] OnEndGetRuns(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> retVal = this.EndGetRuns(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Same dispatch as the other completion helpers. An exception from EndGetRuns reaches
        /// subscribers as e.Error rather than being thrown to the caller of GetRunsAsync.
        /// </summary>
        private void OnGetRunsCompleted(object state) {
            if ((this.GetRunsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunsCompleted(this, new GetRunsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetRunsAsync(string token, int svClientId, string strFromDate, string strToDate) {
            // Forwards with a null user state, which then appears as e.UserState in the
            // GetRunsCompleted handler.
            this.GetRunsAsync(token, svClientId, strFromDate, strToDate, null);
        }

        /// <remarks/>
        public void GetRunsAsync(string token, int svClientId, string strFromDate, string strToDate, object userState) {
            // Lazily binds the Begin, End and completion helpers once per client instance. Each
            // later GetRunsAsync call reuses them.
            if ((this.onBeginGetRunsDelegate == null)) {
                this.onBeginGetRunsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRuns);
            }
            if ((this.onEndGetRunsDelegate == null)) {
                this.onEndGetRunsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRuns);
            }
            if ((this.onGetRunsCompletedDelegate == null)) {
                this.onGetRunsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunsCompleted);
            }
            // Four values boxed at positions 0 to 3. OnBeginGetRuns reads strFromDate from slot 2
            // and strToDate from slot 3, so the two date strings must not be swapped here.
            base.InvokeAsync(this.onBeginGetRunsDelegate, new object[] {
                        token,
                        svClientId,
                        strFromDate,
                        strToDate}, this.onEndGetRunsDelegate, this.onGetRunsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends eleven filter values in one request: two date strings, five collections of ids or
        /// space types, a customer id and a Guid. The reply is a single NSchDay built by the
        /// service.
        /// </summary>
        public SVModel.NSchDay GetSchTripsAsSchDayWithStrokes(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> runIds, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIds, System.Collections.ObjectModel.ObservableCollection<int> vehicIds, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, System.Guid clientId) {
            return base.Channel.GetSchTripsAsSchDayWithStrokes(token, svClientId, fromDate, toDate, fundingSourceIds, runIds, driverEmployeeIds, vehicIds, spaceTypeList, customerId, clientId);
        }

        /// <summary>
        /// Adds the callback and asyncState after the eleven operation arguments. The channel
        /// invokes the callback when the reply is ready, and EndGetSchTripsAsSchDayWithStrokes then
        /// retrieves the result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchTripsAsSchDayWithStrokes(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> runIds, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIds, System.Collections.ObjectModel.ObservableCollection<int> vehicIds, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchTripsAsSchDayWithStrokes(token, svClientId, fromDate, toDate, fundingSourceIds, runIds, driverEmployeeIds, vehicIds, spaceTypeList, customerId, clientId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetSchTripsAsSchDayWithStrokes(System.IAsyncResult result) {
            return base.Channel.EndGetSchTripsAsSchDayWithStrokes(result);
        }

        /// <summary>
        /// Unpacks eleven slots, 0 through 10. Eleven matches the array length built in
        /// GetSchTripsAsSchDayWithStrokesAsync, and index 10 is the last valid slot.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchTripsAsSchDayWithStrokes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // Reference-type slots are cast rather than unboxed. A null entry in the array becomes
            // a null collection here without error, and what the service makes of it is decided
            // remotely.
            System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            System.Collections.ObjectModel.ObservableCollection<int> runIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[5]));
            System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[6]));
            System.Collections.ObjectModel.ObservableCollection<int> vehicIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[7]));
            System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[8]));
            int customerId = ((int)(inValues[9]));
            // Guid is a value type, so this is an unboxing. A null slot here would throw
            // NullReferenceException, and a slot holding another type would throw
            // InvalidCastException.
            System.Guid clientId = ((System.Guid)(inValues[10]));
            return this.BeginGetSchTripsAsSchDayWithStrokes(token, svClientId, fromDate, toDate, fundingSourceIds, runIds, driverEmployeeIds, vehicIds, spaceTypeList, customerId, clientId, callback, asyncState);
        }

        /// <summary>
        /// One NSchDay reply becomes a one-element result array at index 0.
        /// </summary>
        private object[] OnEndGetSchTripsAsSchDayWithStrokes(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetSchTripsAsSchDayWithStrokes(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetSchTripsAsSchDayWithStrokesCompleted on the context captured at call time, and
        /// only when at least one handler is attached.
        /// </summary>
        private void OnGetSchTripsAsSchDayWithStrokesCompleted(object state) {
            if ((this.GetSchTripsAsSchDayWithStrokesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchTripsAsSchDayWithStrokesCompleted(this, new GetSchTripsAsSchDayWithStrokesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetSchTripsAsSchDayWithStrokesAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> runIds, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIds, System.Collections.ObjectModel.ObservableCollection<int> vehicIds, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, System.Guid clientId) {
            // Convenience overload that supplies null as the user state for the full overload.
            this.GetSchTripsAsSchDayWithStrokesAsync(token, svClientId, fromDate, toDate, fundingSourceIds, runIds, driverEmployeeIds, vehicIds, spaceTypeList, customerId, clientId, null);
        }

        /// <remarks/>
        public void GetSchTripsAsSchDayWithStrokesAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> runIds, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIds, System.Collections.ObjectModel.ObservableCollection<int> vehicIds, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, System.Guid clientId, object userState) {
            // The same lazy, once-per-instance delegate setup as the other Async methods. Each
            // operation keeps its own three delegate fields, so operations do not share delegates.
            if ((this.onBeginGetSchTripsAsSchDayWithStrokesDelegate == null)) {
                this.onBeginGetSchTripsAsSchDayWithStrokesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetSchTripsAsSchDayWithStrokes);
            }
            if ((this.onEndGetSchTripsAsSchDayWithStrokesDelegate == null)) {
                this.onEndGetSchTripsAsSchDayWithStrokesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetSchTripsAsSchDayWithStrokes);
            }
            if ((this.onGetSchTripsAsSchDayWithStrokesCompletedDelegate == null)) {
                this.onGetSchTripsAsSchDayWithStrokesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchTripsAsSchDayWithStrokesCompleted);
            }
            // The order here is the contract with OnBeginGetSchTripsAsSchDayWithStrokes. For
            // example, customerId sits at slot 9 and clientId at slot 10, so swapping them would
            // make the Guid unboxing receive a boxed int and throw.
            base.InvokeAsync(this.onBeginGetSchTripsAsSchDayWithStrokesDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        fundingSourceIds,
                        runIds,
                        driverEmployeeIds,
                        vehicIds,
                        spaceTypeList,
                        customerId,
                        clientId}, this.onEndGetSchTripsAsSchDayWithStrokesDelegate, this.onGetSchTripsAsSchDayWithStrokesCompletedDelegate, userState);
        }

        /// <summary>
        /// forCustomerId is nullable, so callers can send no customer value at all. How the service
        /// treats an absent value is decided remotely.
        /// </summary>
        public SVModel.NSchDay GetChangedTrips(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId) {
            return base.Channel.GetChangedTrips(token, svClientId, fromDate, toDate, forCustomerId);
        }

        /// <summary>
        /// Begin half of the changed-trips pair. The IAsyncResult returned must later be passed to
        /// EndGetChangedTrips.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChangedTrips(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChangedTrips(token, svClientId, fromDate, toDate, forCustomerId, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply is available if the operation has not yet completed, then returns
        /// the NSchDay.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetChangedTrips(System.IAsyncResult result) {
            return base.Channel.EndGetChangedTrips(result);
        }

        /// <summary>
        /// Unpacks five slots in the order built by GetChangedTripsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetChangedTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // Unboxing to Nullable<int> works in both cases: a boxed null gives a null int?, and a
            // boxed 42 gives 42. A nullable argument of null is boxed as a null reference in the
            // array, so this cast is the step that turns it back into an empty int?.
            System.Nullable<int> forCustomerId = ((System.Nullable<int>)(inValues[4]));
            return this.BeginGetChangedTrips(token, svClientId, fromDate, toDate, forCustomerId, callback, asyncState);
        }

        /// <summary>
        /// Single NSchDay result at index 0.
        /// </summary>
        private object[] OnEndGetChangedTrips(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetChangedTrips(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Dispatches GetChangedTripsCompleted with the captured results, error, cancel flag and
        /// user state.
        /// </summary>
        private void OnGetChangedTripsCompleted(object state) {
            if ((this.GetChangedTripsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChangedTripsCompleted(this, new GetChangedTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetChangedTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId) {
            // Passes null as user state. Concurrent changed-trip calls made this way are then
            // distinguishable only by their results.
            this.GetChangedTripsAsync(token, svClientId, fromDate, toDate, forCustomerId, null);
        }

        /// <remarks/>
        public void GetChangedTripsAsync(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId, object userState) {
            // Creates the three GetChangedTrips delegates on first use. They live as long as this
            // client instance.
            if ((this.onBeginGetChangedTripsDelegate == null)) {
                this.onBeginGetChangedTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetChangedTrips);
            }
            if ((this.onEndGetChangedTripsDelegate == null)) {
                this.onEndGetChangedTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetChangedTrips);
            }
            if ((this.onGetChangedTripsCompletedDelegate == null)) {
                this.onGetChangedTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChangedTripsCompleted);
            }
            // Five values, including a possibly null forCustomerId, which is stored as a null
            // reference in slot 4 and restored by OnBeginGetChangedTrips.
            base.InvokeAsync(this.onBeginGetChangedTripsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        forCustomerId}, this.onEndGetChangedTripsDelegate, this.onGetChangedTripsCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the same argument shape as GetChangedTrips but returns a collection of customers
        /// instead of an NSchDay.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetChangedCustomers(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId) {
            return base.Channel.GetChangedCustomers(token, svClientId, fromDate, toDate, forCustomerId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChangedCustomers(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChangedCustomers(token, svClientId, fromDate, toDate, forCustomerId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetChangedCustomers(System.IAsyncResult result) {
            return base.Channel.EndGetChangedCustomers(result);
        }

        /// <summary>
        /// The same five-slot unpacking as OnBeginGetChangedTrips, so both Async methods must build
        /// their arrays in the same order.
        /// </summary>
        private System.IAsyncResult OnBeginGetChangedCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // Slot 4 may be null, and unboxing to int? accepts that.
            System.Nullable<int> forCustomerId = ((System.Nullable<int>)(inValues[4]));
            return this.BeginGetChangedCustomers(token, svClientId, fromDate, toDate, forCustomerId, callback, asyncState);
        }

        /// <summary>
        /// Puts the customer collection at index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetChangedCustomers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetChangedCustomers(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetChangedCustomersCompleted. A missing handler means the fetched customers are
        /// discarded.
        /// </summary>
        private void OnGetChangedCustomersCompleted(object state) {
            if ((this.GetChangedCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChangedCustomersCompleted(this, new GetChangedCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetChangedCustomersAsync(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId) {
            // Null user-state overload.
            this.GetChangedCustomersAsync(token, svClientId, fromDate, toDate, forCustomerId, null);
        }

        /// <remarks/>
        public void GetChangedCustomersAsync(string token, int svClientId, string fromDate, string toDate, System.Nullable<int> forCustomerId, object userState) {
            // Lazy setup of the changed-customers delegates, reused for every later call on this
            // instance.
            if ((this.onBeginGetChangedCustomersDelegate == null)) {
                this.onBeginGetChangedCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetChangedCustomers);
            }
            if ((this.onEndGetChangedCustomersDelegate == null)) {
                this.onEndGetChangedCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetChangedCustomers);
            }
            if ((this.onGetChangedCustomersCompletedDelegate == null)) {
                this.onGetChangedCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChangedCustomersCompleted);
            }
            // The argument order matches OnBeginGetChangedCustomers, with token at 0 and
            // forCustomerId at 4.
            base.InvokeAsync(this.onBeginGetChangedCustomersDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        forCustomerId}, this.onEndGetChangedCustomersDelegate, this.onGetChangedCustomersCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only the token and client id, and returns the ping collection from the service.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> GetLastGPSPings(string token, int svClientId) {
            return base.Channel.GetLastGPSPings(token, svClientId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLastGPSPings(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLastGPSPings(token, svClientId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> EndGetLastGPSPings(System.IAsyncResult result) {
            return base.Channel.EndGetLastGPSPings(result);
        }

        /// <summary>
        /// Two-slot unpacking: slot 0 is the token, and slot 1 is unboxed to int.
        /// </summary>
        private System.IAsyncResult OnBeginGetLastGPSPings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetLastGPSPings(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// The ping collection becomes the sole element of e.Results.
        /// </summary>
        private object[] OnEndGetLastGPSPings(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> retVal = this.EndGetLastGPSPings(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Dispatches GetLastGPSPingsCompleted through the captured context. If the End step
        /// failed, e.Error carries that exception.
        /// </summary>
        private void OnGetLastGPSPingsCompleted(object state) {
            if ((this.GetLastGPSPingsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLastGPSPingsCompleted(this, new GetLastGPSPingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetLastGPSPingsAsync(string token, int svClientId) {
            // Forwards with null user state.
            this.GetLastGPSPingsAsync(token, svClientId, null);
        }

        /// <remarks/>
        public void GetLastGPSPingsAsync(string token, int svClientId, object userState) {
            // Creates the GPS-ping delegates on first use. Each later call reuses them instead of
            // allocating new ones.
            if ((this.onBeginGetLastGPSPingsDelegate == null)) {
                this.onBeginGetLastGPSPingsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetLastGPSPings);
            }
            if ((this.onEndGetLastGPSPingsDelegate == null)) {
                this.onEndGetLastGPSPingsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetLastGPSPings);
            }
            if ((this.onGetLastGPSPingsCompletedDelegate == null)) {
                this.onGetLastGPSPingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLastGPSPingsCompleted);
            }
            // A two-element array. Adding a parameter to this operation requires matching changes
            // here and in OnBeginGetLastGPSPings.
            base.InvokeAsync(this.onBeginGetLastGPSPingsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetLastGPSPingsDelegate, this.onGetLastGPSPingsCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns the trips for one funding source on one date. The date is a string passed
        /// through unchanged.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetTripsForDateAndFundingSource(string token, int svClientId, int fundingSourceId, string schDate) {
            return base.Channel.GetTripsForDateAndFundingSource(token, svClientId, fundingSourceId, schDate);
        }

        /// <summary>
        /// Begin half. The callback and state are passed through untouched to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripsForDateAndFundingSource(string token, int svClientId, int fundingSourceId, string schDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripsForDateAndFundingSource(token, svClientId, fundingSourceId, schDate, callback, asyncState);
        }

        /// <summary>
        /// Completes the call started by BeginGetTripsForDateAndFundingSource and returns the
        /// NSchTrip collection, or throws the fault the call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetTripsForDateAndFundingSource(System.IAsyncResult result) {
            return base.Channel.EndGetTripsForDateAndFundingSource(result);
        }

        /// <summary>
        /// Unpacks four slots built by GetTripsForDateAndFundingSourceAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripsForDateAndFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // fundingSourceId comes before schDate here, at slot 2, while the date string is at
            // slot 3. This differs from the date-first layouts of the other operations.
            int fundingSourceId = ((int)(inValues[2]));
            string schDate = ((string)(inValues[3]));
            return this.BeginGetTripsForDateAndFundingSource(token, svClientId, fundingSourceId, schDate, callback, asyncState);
        }

        /// <summary>
        /// Wraps the trip collection as element 0.
        /// </summary>
        private object[] OnEndGetTripsForDateAndFundingSource(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetTripsForDateAndFundingSource(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetTripsForDateAndFundingSourceCompleted only when subscribed.
        /// </summary>
        private void OnGetTripsForDateAndFundingSourceCompleted(object state) {
            if ((this.GetTripsForDateAndFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTripsForDateAndFundingSourceCompleted(this, new GetTripsForDateAndFundingSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetTripsForDateAndFundingSourceAsync(string token, int svClientId, int fundingSourceId, string schDate) {
            // Null user-state overload.
            this.GetTripsForDateAndFundingSourceAsync(token, svClientId, fundingSourceId, schDate, null);
        }

        /// <remarks/>
        public void GetTripsForDateAndFundingSourceAsync(string token, int svClientId, int fundingSourceId, string schDate, object userState) {
            // One-time creation of this operation's three delegates per client instance.
            if ((this.onBeginGetTripsForDateAndFundingSourceDelegate == null)) {
                this.onBeginGetTripsForDateAndFundingSourceDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetTripsForDateAndFundingSource);
            }
            if ((this.onEndGetTripsForDateAndFundingSourceDelegate == null)) {
                this.onEndGetTripsForDateAndFundingSourceDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetTripsForDateAndFundingSource);
            }
            if ((this.onGetTripsForDateAndFundingSourceCompletedDelegate == null)) {
                this.onGetTripsForDateAndFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripsForDateAndFundingSourceCompleted);
            }
            // Slot order: token, svClientId, fundingSourceId, schDate. This order must match the
            // reads in OnBeginGetTripsForDateAndFundingSource.
            base.InvokeAsync(this.onBeginGetTripsForDateAndFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        schDate}, this.onEndGetTripsForDateAndFundingSourceDelegate, this.onGetTripsForDateAndFundingSourceCompletedDelegate, userState);
        }

        /// <summary>
        /// includeCanceledTrips travels as a plain bool to the service. Any filtering by it happens
        /// remotely, not in this client.
        /// </summary>
        public SVModel.NSchDay GetSchTripsForCustomer(string token, int svClientId, string fromDate, string toDate, int customerId, bool includeCanceledTrips) {
            return base.Channel.GetSchTripsForCustomer(token, svClientId, fromDate, toDate, customerId, includeCanceledTrips);
        }

        /// <summary>
        /// Begin half of the per-customer trip query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchTripsForCustomer(string token, int svClientId, string fromDate, string toDate, int customerId, bool includeCanceledTrips, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchTripsForCustomer(token, svClientId, fromDate, toDate, customerId, includeCanceledTrips, callback, asyncState);
        }

        /// <summary>
        /// Returns the NSchDay for the matching Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetSchTripsForCustomer(System.IAsyncResult result) {
            return base.Channel.EndGetSchTripsForCustomer(result);
        }

        /// <summary>
        /// Unpacks six slots, with the customer id at 4 and the flag at 5.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchTripsForCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            int customerId = ((int)(inValues[4]));
            // Unboxes a bool. If the slot held an int, for example because of a reordering in the
            // Async method, this throws InvalidCastException.
            bool includeCanceledTrips = ((bool)(inValues[5]));
            return this.BeginGetSchTripsForCustomer(token, svClientId, fromDate, toDate, customerId, includeCanceledTrips, callback, asyncState);
        }

        /// <summary>
        /// One NSchDay result at index 0.
        /// </summary>
        private object[] OnEndGetSchTripsForCustomer(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetSchTripsForCustomer(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Dispatches GetSchTripsForCustomerCompleted with the captured completion data.
        /// </summary>
        private void OnGetSchTripsForCustomerCompleted(object state) {
            if ((this.GetSchTripsForCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchTripsForCustomerCompleted(this, new GetSchTripsForCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetSchTripsForCustomerAsync(string token, int svClientId, string fromDate, string toDate, int customerId, bool includeCanceledTrips) {
            // Null user-state overload.
            this.GetSchTripsForCustomerAsync(token, svClientId, fromDate, toDate, customerId, includeCanceledTrips, null);
        }

        /// <remarks/>
        public void GetSchTripsForCustomerAsync(string token, int svClientId, string fromDate, string toDate, int customerId, bool includeCanceledTrips, object userState) {
            // Lazily creates the per-customer trip delegates.
            if ((this.onBeginGetSchTripsForCustomerDelegate == null)) {
                this.onBeginGetSchTripsForCustomerDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetSchTripsForCustomer);
            }
            if ((this.onEndGetSchTripsForCustomerDelegate == null)) {
                this.onEndGetSchTripsForCustomerDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetSchTripsForCustomer);
            }
            if ((this.onGetSchTripsForCustomerCompletedDelegate == null)) {
                this.onGetSchTripsForCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchTripsForCustomerCompleted);
            }
            // Six values in the order read by OnBeginGetSchTripsForCustomer.
            base.InvokeAsync(this.onBeginGetSchTripsForCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        customerId,
                        includeCanceledTrips}, this.onEndGetSchTripsForCustomerDelegate, this.onGetSchTripsForCustomerCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a whole collection of Customer objects rather than ids, and receives a collection
        /// of int ids back.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetIdsForCustomersWithTripsInDateRange(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customers, bool includeCanceledTrips) {
            return base.Channel.GetIdsForCustomersWithTripsInDateRange(token, svClientId, fromDate, toDate, customers, includeCanceledTrips);
        }

        /// <summary>
        /// Begin half. The customers collection is handed to the channel together with the other
        /// arguments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIdsForCustomersWithTripsInDateRange(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customers, bool includeCanceledTrips, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIdsForCustomersWithTripsInDateRange(token, svClientId, fromDate, toDate, customers, includeCanceledTrips, callback, asyncState);
        }

        /// <summary>
        /// Returns the id collection for the matching Begin call, or throws the fault the call
        /// produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetIdsForCustomersWithTripsInDateRange(System.IAsyncResult result) {
            return base.Channel.EndGetIdsForCustomersWithTripsInDateRange(result);
        }

        /// <summary>
        /// Unpacks six slots. Slot 4 is the Customer collection and slot 5 the bool flag.
        /// </summary>
        private System.IAsyncResult OnBeginGetIdsForCustomersWithTripsInDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // A reference cast, so a null collection in slot 4 passes through as null.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customers = ((System.Collections.ObjectModel.ObservableCollection<SVModel.Customer>)(inValues[4]));
            bool includeCanceledTrips = ((bool)(inValues[5]));
            return this.BeginGetIdsForCustomersWithTripsInDateRange(token, svClientId, fromDate, toDate, customers, includeCanceledTrips, callback, asyncState);
        }

        /// <summary>
        /// The id collection becomes element 0 of e.Results.
        /// </summary>
        private object[] OnEndGetIdsForCustomersWithTripsInDateRange(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<int> retVal = this.EndGetIdsForCustomersWithTripsInDateRange(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetIdsForCustomersWithTripsInDateRangeCompleted when a handler is attached, with
        /// error and cancel state included.
        /// </summary>
        private void OnGetIdsForCustomersWithTripsInDateRangeCompleted(object state) {
            if ((this.GetIdsForCustomersWithTripsInDateRangeCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIdsForCustomersWithTripsInDateRangeCompleted(this, new GetIdsForCustomersWithTripsInDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetIdsForCustomersWithTripsInDateRangeAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customers, bool includeCanceledTrips) {
            // Supplies null as the user state and forwards every other argument unchanged to the
            // overload that takes a user state.
            this.GetIdsForCustomersWithTripsInDateRangeAsync(token, svClientId, fromDate, toDate, customers, includeCanceledTrips, null);
        }
    }
}
