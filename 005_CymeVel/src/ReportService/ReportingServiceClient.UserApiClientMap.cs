/*
 * Exposes a set of remote report-service operations in up to three forms: a blocking call, an
 * advanced Begin/End pair, and an event-based Async call with a Completed event. All of them
 * forward to the ClientBase channel. In the event-based form, the public Async method caches three
 * delegates in fields, packs its arguments into an object array and hands everything to
 * ClientBase.InvokeAsync. The OnBegin helper unpacks that array by position into the Begin call,
 * and the OnEnd helper wraps the End result into a new array. The OnCompleted helper turns that
 * array into the operation's event args, so array order must agree at every step of one operation.
 */
namespace CymeVel.ReportService {
    using System;
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Starts the save of an API user-client map list without blocking. The order token,
        /// SVClientId, employeeId, apiMapList set below is the order the matching OnBegin helper
        /// must read back by index. Every call shares the same cached delegates, so userState is
        /// what lets a Completed handler tell overlapping saves apart.
        /// </summary>
        public void SaveUserAPIClientMapAsync(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList, object userState) {
            // Each delegate is built only on first use and then reused by later calls. The null
            // checks are not locked, so two threads racing here could each build one; both would
            // wrap the same method, and the last assignment stays.
            if ((this.onBeginSaveUserAPIClientMapDelegate == null)) {
                this.onBeginSaveUserAPIClientMapDelegate = new BeginOperationDelegate(this.OnBeginSaveUserAPIClientMap);
            }
            if ((this.onEndSaveUserAPIClientMapDelegate == null)) {
                this.onEndSaveUserAPIClientMapDelegate = new EndOperationDelegate(this.OnEndSaveUserAPIClientMap);
            }
            if ((this.onSaveUserAPIClientMapCompletedDelegate == null)) {
                // SendOrPostCallback is the shape ClientBase needs for the final step. ClientBase
                // posts this callback through the synchronization context captured when the call
                // started, so the Completed handler runs there, for example on a UI thread.
                this.onSaveUserAPIClientMapCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveUserAPIClientMapCompleted);
            }
            // InvokeAsync first calls the begin delegate with this array. When the reply arrives,
            // it calls the end delegate to get the results array. It then posts the completion
            // callback with an InvokeAsyncCompletedEventArgs that carries those results, any
            // exception, the cancel flag and userState.
            base.InvokeAsync(this.onBeginSaveUserAPIClientMapDelegate, new object[] {
                        token,
                        SVClientId,
                        employeeId,
                        apiMapList}, this.onEndSaveUserAPIClientMapDelegate, this.onSaveUserAPIClientMapCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that waits until the service replies or the channel throws, for example on
        /// timeout or a fault. The first call through Channel also opens the client if it was not
        /// opened explicitly.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> GetUserAPIClientMap(string token, int SVClientId, int employeeId) {
            return base.Channel.GetUserAPIClientMap(token, SVClientId, employeeId);
        }
        
        /// <summary>
        /// The Advanced browsable state keeps this Begin/End pair out of default IntelliSense
        /// lists. It is the raw asynchronous pattern that GetUserAPIClientMapAsync is built on.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserAPIClientMap(string token, int SVClientId, int employeeId, System.AsyncCallback callback, object asyncState) {
            // callback fires once the reply is in. asyncState comes back unchanged on the returned
            // IAsyncResult, which the caller must keep for the End call.
            return base.Channel.BeginGetUserAPIClientMap(token, SVClientId, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> EndGetUserAPIClientMap(System.IAsyncResult result) {
            // Needs the IAsyncResult returned by BeginGetUserAPIClientMap. It blocks if the call
            // has not finished yet, and any failure from the remote call is thrown here rather
            // than at Begin.
            return base.Channel.EndGetUserAPIClientMap(result);
        }
        
        /// <summary>
        /// Runs inside InvokeAsync. The indices must match the array built in
        /// GetUserAPIClientMapAsync: for {"abc", 7, 42}, token is "abc", SVClientId is 7 and
        /// employeeId is 42. The int casts unbox, so a slot holding another boxed type, such as a
        /// long 7, throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserAPIClientMap(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int SVClientId = ((int)(inValues[1]));
            int employeeId = ((int)(inValues[2]));
            return this.BeginGetUserAPIClientMap(token, SVClientId, employeeId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value so InvokeAsync can hand it on as Results. A null list from
        /// the channel stays null at index 0.
        /// </summary>
        private object[] OnEndGetUserAPIClientMap(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> retVal = this.EndGetUserAPIClientMap(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// state is the InvokeAsyncCompletedEventArgs built by InvokeAsync. With no subscriber, the
        /// result is dropped without a cast. Results is passed on even when Error is set, so a
        /// handler must check Error before it reads the list.
        /// </summary>
        private void OnGetUserAPIClientMapCompleted(object state) {
            if ((this.GetUserAPIClientMapCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserAPIClientMapCompleted(this, new GetUserAPIClientMapCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. Handlers then see null UserState and cannot tell overlapping
        /// calls apart by it.
        /// </summary>
        public void GetUserAPIClientMapAsync(string token, int SVClientId, int employeeId) {
            this.GetUserAPIClientMapAsync(token, SVClientId, employeeId, null);
        }
        
        /// <summary>
        /// Only the argument array and userState change from call to call. The three delegates are
        /// built once and shared by every later call to this method.
        /// </summary>
        public void GetUserAPIClientMapAsync(string token, int SVClientId, int employeeId, object userState) {
            if ((this.onBeginGetUserAPIClientMapDelegate == null)) {
                this.onBeginGetUserAPIClientMapDelegate = new BeginOperationDelegate(this.OnBeginGetUserAPIClientMap);
            }
            if ((this.onEndGetUserAPIClientMapDelegate == null)) {
                this.onEndGetUserAPIClientMapDelegate = new EndOperationDelegate(this.OnEndGetUserAPIClientMap);
            }
            if ((this.onGetUserAPIClientMapCompletedDelegate == null)) {
                this.onGetUserAPIClientMapCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserAPIClientMapCompleted);
            }
            // Three slots, with token first. OnBeginGetUserAPIClientMap reads them back by these
            // exact positions, so adding a parameter means changing both places.
            base.InvokeAsync(this.onBeginGetUserAPIClientMapDelegate, new object[] {
                        token,
                        SVClientId,
                        employeeId}, this.onEndGetUserAPIClientMapDelegate, this.onGetUserAPIClientMapCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the service's bool for the given run. The flag is not
        /// interpreted here.
        /// </summary>
        public bool IsRunTodayAndPulledOut(string token, int SVClientId, int runId) {
            return base.Channel.IsRunTodayAndPulledOut(token, SVClientId, runId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsRunTodayAndPulledOut(string token, int SVClientId, int runId, System.AsyncCallback callback, object asyncState) {
            // Starts the check without waiting. The reply must be collected with
            // EndIsRunTodayAndPulledOut using the returned IAsyncResult.
            return base.Channel.BeginIsRunTodayAndPulledOut(token, SVClientId, runId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsRunTodayAndPulledOut(System.IAsyncResult result) {
            // Blocks until the reply is in, then returns the bool or rethrows the call's failure.
            return base.Channel.EndIsRunTodayAndPulledOut(result);
        }
        
        /// <summary>
        /// Index 2 holds runId here, not an employee id as in the nearby lookups. The order must
        /// match the array in IsRunTodayAndPulledOutAsync: for {"abc", 7, 15}, runId is 15.
        /// </summary>
        private System.IAsyncResult OnBeginIsRunTodayAndPulledOut(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int SVClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            return this.BeginIsRunTodayAndPulledOut(token, SVClientId, runId, callback, asyncState);
        }
        
        /// <summary>
        /// The bool result is boxed into slot 0. The event args built in
        /// OnIsRunTodayAndPulledOutCompleted receive it as Results.
        /// </summary>
        private object[] OnEndIsRunTodayAndPulledOut(System.IAsyncResult result) {
            bool retVal = this.EndIsRunTodayAndPulledOut(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the context captured at call time. If Error is set, the Results passed along
        /// carry no usable flag.
        /// </summary>
        private void OnIsRunTodayAndPulledOutCompleted(object state) {
            if ((this.IsRunTodayAndPulledOutCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsRunTodayAndPulledOutCompleted(this, new IsRunTodayAndPulledOutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, the same as the overload below with null.
        /// </summary>
        public void IsRunTodayAndPulledOutAsync(string token, int SVClientId, int runId) {
            this.IsRunTodayAndPulledOutAsync(token, SVClientId, runId, null);
        }
        
        /// <summary>
        /// The cached delegates are shared by all concurrent check calls. Only the per-call
        /// argument array and userState differ.
        /// </summary>
        public void IsRunTodayAndPulledOutAsync(string token, int SVClientId, int runId, object userState) {
            if ((this.onBeginIsRunTodayAndPulledOutDelegate == null)) {
                this.onBeginIsRunTodayAndPulledOutDelegate = new BeginOperationDelegate(this.OnBeginIsRunTodayAndPulledOut);
            }
            if ((this.onEndIsRunTodayAndPulledOutDelegate == null)) {
                this.onEndIsRunTodayAndPulledOutDelegate = new EndOperationDelegate(this.OnEndIsRunTodayAndPulledOut);
            }
            if ((this.onIsRunTodayAndPulledOutCompletedDelegate == null)) {
                this.onIsRunTodayAndPulledOutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsRunTodayAndPulledOutCompleted);
            }
            // Slots are token, SVClientId and runId, in the order OnBeginIsRunTodayAndPulledOut
            // reads them.
            base.InvokeAsync(this.onBeginIsRunTodayAndPulledOutDelegate, new object[] {
                        token,
                        SVClientId,
                        runId}, this.onEndIsRunTodayAndPulledOutDelegate, this.onIsRunTodayAndPulledOutCompletedDelegate, userState);
        }
        
        /// <summary>
        /// errorMsg is an out parameter filled from the reply, next to the bool result. It comes
        /// first in this signature but is missing from the Begin form.
        /// </summary>
        public bool SendScheduledNotifications(out string errorMsg, string token, int svClientId, int notificationSchId) {
            return base.Channel.SendScheduledNotifications(out errorMsg, token, svClientId, notificationSchId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendScheduledNotifications(string token, int svClientId, int notificationSchId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendScheduledNotifications(token, svClientId, notificationSchId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSendScheduledNotifications(out string errorMsg, System.IAsyncResult result) {
            // Fills errorMsg and returns the bool from the same completed call. It must get the
            // IAsyncResult from BeginSendScheduledNotifications.
            return base.Channel.EndSendScheduledNotifications(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads token, svClientId and notificationSchId from slots 0 to 2. The array is built in
        /// SendScheduledNotificationsAsync, and errorMsg is never in it because it is output only.
        /// </summary>
        private System.IAsyncResult OnBeginSendScheduledNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int notificationSchId = ((int)(inValues[2]));
            return this.BeginSendScheduledNotifications(token, svClientId, notificationSchId, callback, asyncState);
        }
        
        private object[] OnEndSendScheduledNotifications(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(string), which is null. This is
            // only a starting value that the out argument below overwrites.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSendScheduledNotifications(out errorMsg, result);
            // errorMsg goes in before retVal, so Results[0] is the message and Results[1] is the
            // bool. SendScheduledNotificationsCompletedEventArgs receives this array and must read
            // it in that order.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Hands the two-slot results array to the event args. A handler that reads them without
        /// checking Error first gets no valid message or flag after a failure.
        /// </summary>
        private void OnSendScheduledNotificationsCompleted(object state) {
            if ((this.SendScheduledNotificationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendScheduledNotificationsCompleted(this, new SendScheduledNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendScheduledNotificationsAsync(string token, int svClientId, int notificationSchId) {
            this.SendScheduledNotificationsAsync(token, svClientId, notificationSchId, null);
        }
        
        /// <summary>
        /// Only the three inputs go into the array. errorMsg comes back later through the results,
        /// not through this call.
        /// </summary>
        public void SendScheduledNotificationsAsync(string token, int svClientId, int notificationSchId, object userState) {
            if ((this.onBeginSendScheduledNotificationsDelegate == null)) {
                this.onBeginSendScheduledNotificationsDelegate = new BeginOperationDelegate(this.OnBeginSendScheduledNotifications);
            }
            if ((this.onEndSendScheduledNotificationsDelegate == null)) {
                this.onEndSendScheduledNotificationsDelegate = new EndOperationDelegate(this.OnEndSendScheduledNotifications);
            }
            if ((this.onSendScheduledNotificationsCompletedDelegate == null)) {
                this.onSendScheduledNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendScheduledNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginSendScheduledNotificationsDelegate, new object[] {
                        token,
                        svClientId,
                        notificationSchId}, this.onEndSendScheduledNotificationsDelegate, this.onSendScheduledNotificationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole billingHistoryList with userName in one call. errorMsg and the bool come
        /// back together, and the same out-then-return pattern applies as in
        /// SendScheduledNotifications.
        /// </summary>
        public bool SaveTripBillingHistory(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName) {
            return base.Channel.SaveTripBillingHistory(out errorMsg, token, svClientId, billingHistoryList, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveTripBillingHistory(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveTripBillingHistory(token, svClientId, billingHistoryList, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveTripBillingHistory(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndSaveTripBillingHistory(out errorMsg, result);
        }
        
        /// <summary>
        /// Four slots. The collection at index 2 is cast back with a reference cast, so a null list
        /// passes through as null, while a list of another element type throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSaveTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginSaveTripBillingHistory(token, svClientId, billingHistoryList, userName, callback, asyncState);
        }
        
        private object[] OnEndSaveTripBillingHistory(System.IAsyncResult result) {
            // A null placeholder that EndSaveTripBillingHistory replaces through its out
            // parameter.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSaveTripBillingHistory(out errorMsg, result);
            // Same order as the send operation: message at index 0, bool at index 1, which is the
            // order SaveTripBillingHistoryCompletedEventArgs receives.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raised only when someone has subscribed. Otherwise the reply, including errorMsg, is
        /// discarded.
        /// </summary>
        private void OnSaveTripBillingHistoryCompleted(object state) {
            if ((this.SaveTripBillingHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveTripBillingHistoryCompleted(this, new SaveTripBillingHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveTripBillingHistoryAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName) {
            this.SaveTripBillingHistoryAsync(token, svClientId, billingHistoryList, userName, null);
        }
        
        public void SaveTripBillingHistoryAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName, object userState) {
            if ((this.onBeginSaveTripBillingHistoryDelegate == null)) {
                this.onBeginSaveTripBillingHistoryDelegate = new BeginOperationDelegate(this.OnBeginSaveTripBillingHistory);
            }
            if ((this.onEndSaveTripBillingHistoryDelegate == null)) {
                this.onEndSaveTripBillingHistoryDelegate = new EndOperationDelegate(this.OnEndSaveTripBillingHistory);
            }
            if ((this.onSaveTripBillingHistoryCompletedDelegate == null)) {
                this.onSaveTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveTripBillingHistoryCompleted);
            }
            // Slot order token, svClientId, billingHistoryList, userName must match
            // OnBeginSaveTripBillingHistory; userName is last, at index 3.
            base.InvokeAsync(this.onBeginSaveTripBillingHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        billingHistoryList,
                        userName}, this.onEndSaveTripBillingHistoryDelegate, this.onSaveTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no token and gets the date range as strings. They are sent as given with no
        /// parsing or range check here, and this void call reports failure only by throwing.
        /// </summary>
        public void CopyCalendarTripChargesForDateRange(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName) {
            base.Channel.CopyCalendarTripChargesForDateRange(svClientId, fundingSourceId, fromDate, toDate, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCopyCalendarTripChargesForDateRange(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the copy without waiting. Completion can be detected only by calling
            // EndCopyCalendarTripChargesForDateRange, since there is no return value.
            return base.Channel.BeginCopyCalendarTripChargesForDateRange(svClientId, fundingSourceId, fromDate, toDate, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCopyCalendarTripChargesForDateRange(System.IAsyncResult result) {
            base.Channel.EndCopyCalendarTripChargesForDateRange(result);
        }
        
        /// <summary>
        /// Five slots in the order svClientId, fundingSourceId, fromDate, toDate, userName.
        /// fromDate and toDate are both strings, so swapping their positions would still cast
        /// without error yet send the range reversed.
        /// </summary>
        private System.IAsyncResult OnBeginCopyCalendarTripChargesForDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int fundingSourceId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginCopyCalendarTripChargesForDateRange(svClientId, fundingSourceId, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// With no return value, null goes to InvokeAsync as the results array. That is why the
        /// completion below uses plain AsyncCompletedEventArgs without Results.
        /// </summary>
        private object[] OnEndCopyCalendarTripChargesForDateRange(System.IAsyncResult result) {
            this.EndCopyCalendarTripChargesForDateRange(result);
            return null;
        }
        
        /// <summary>
        /// Only Error, Cancelled and UserState are available to the handler. A null Error is the
        /// only sign that the copy went through.
        /// </summary>
        private void OnCopyCalendarTripChargesForDateRangeCompleted(object state) {
            if ((this.CopyCalendarTripChargesForDateRangeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CopyCalendarTripChargesForDateRangeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CopyCalendarTripChargesForDateRangeAsync(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName) {
            this.CopyCalendarTripChargesForDateRangeAsync(svClientId, fundingSourceId, fromDate, toDate, userName, null);
        }
        
        /// <summary>
        /// Unlike the token-based operations, the array starts with svClientId.
        /// </summary>
        public void CopyCalendarTripChargesForDateRangeAsync(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, object userState) {
            if ((this.onBeginCopyCalendarTripChargesForDateRangeDelegate == null)) {
                this.onBeginCopyCalendarTripChargesForDateRangeDelegate = new BeginOperationDelegate(this.OnBeginCopyCalendarTripChargesForDateRange);
            }
            if ((this.onEndCopyCalendarTripChargesForDateRangeDelegate == null)) {
                this.onEndCopyCalendarTripChargesForDateRangeDelegate = new EndOperationDelegate(this.OnEndCopyCalendarTripChargesForDateRange);
            }
            if ((this.onCopyCalendarTripChargesForDateRangeCompletedDelegate == null)) {
                this.onCopyCalendarTripChargesForDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyCalendarTripChargesForDateRangeCompleted);
            }
            base.InvokeAsync(this.onBeginCopyCalendarTripChargesForDateRangeDelegate, new object[] {
                        svClientId,
                        fundingSourceId,
                        fromDate,
                        toDate,
                        userName}, this.onEndCopyCalendarTripChargesForDateRangeDelegate, this.onCopyCalendarTripChargesForDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking lookup of one SVModel.NEmployeeLite by employee id, with svClientId and token
        /// sent alongside.
        /// </summary>
        public SVModel.NEmployeeLite GetNEmployeeLiteById(string token, int svClientId, int employeeId) {
            return base.Channel.GetNEmployeeLiteById(token, svClientId, employeeId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNEmployeeLiteById(string token, int svClientId, int employeeId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNEmployeeLiteById(token, svClientId, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeLite EndGetNEmployeeLiteById(System.IAsyncResult result) {
            return base.Channel.EndGetNEmployeeLiteById(result);
        }
        
        /// <summary>
        /// Order token, svClientId, employeeId, as built in GetNEmployeeLiteByIdAsync. The same
        /// shape as the user-client map lookup, but the two are not interchangeable because each
        /// reads its own array.
        /// </summary>
        private System.IAsyncResult OnBeginGetNEmployeeLiteById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int employeeId = ((int)(inValues[2]));
            return this.BeginGetNEmployeeLiteById(token, svClientId, employeeId, callback, asyncState);
        }
        
        /// <summary>
        /// The single result object is wrapped at index 0 for
        /// GetNEmployeeLiteByIdCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetNEmployeeLiteById(System.IAsyncResult result) {
            SVModel.NEmployeeLite retVal = this.EndGetNEmployeeLiteById(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivered on the caller's captured context. Check Error before using the employee in
        /// Results.
        /// </summary>
        private void OnGetNEmployeeLiteByIdCompleted(object state) {
            if ((this.GetNEmployeeLiteByIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetNEmployeeLiteByIdCompleted(this, new GetNEmployeeLiteByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNEmployeeLiteByIdAsync(string token, int svClientId, int employeeId) {
            this.GetNEmployeeLiteByIdAsync(token, svClientId, employeeId, null);
        }
        
        /// <summary>
        /// Builds the three delegates on first use. The same instances serve each later lookup.
        /// </summary>
        public void GetNEmployeeLiteByIdAsync(string token, int svClientId, int employeeId, object userState) {
            if ((this.onBeginGetNEmployeeLiteByIdDelegate == null)) {
                this.onBeginGetNEmployeeLiteByIdDelegate = new BeginOperationDelegate(this.OnBeginGetNEmployeeLiteById);
            }
            if ((this.onEndGetNEmployeeLiteByIdDelegate == null)) {
                this.onEndGetNEmployeeLiteByIdDelegate = new EndOperationDelegate(this.OnEndGetNEmployeeLiteById);
            }
            if ((this.onGetNEmployeeLiteByIdCompletedDelegate == null)) {
                this.onGetNEmployeeLiteByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNEmployeeLiteByIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetNEmployeeLiteByIdDelegate, new object[] {
                        token,
                        svClientId,
                        employeeId}, this.onEndGetNEmployeeLiteByIdDelegate, this.onGetNEmployeeLiteByIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes by Guid id. The id is passed through unchecked, and the void call signals
        /// failure only by throwing.
        /// </summary>
        public void DeleteReportDef(string token, int svClientId, System.Guid defId) {
            base.Channel.DeleteReportDef(token, svClientId, defId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteReportDef(string token, int svClientId, System.Guid defId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteReportDef(token, svClientId, defId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteReportDef(System.IAsyncResult result) {
            base.Channel.EndDeleteReportDef(result);
        }
        
        private System.IAsyncResult OnBeginDeleteReportDef(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // This is an unboxing cast, so the slot must hold a boxed Guid. A string form of the
            // id there throws InvalidCastException.
            System.Guid defId = ((System.Guid)(inValues[2]));
            return this.BeginDeleteReportDef(token, svClientId, defId, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing to return, so null takes the place of a results array.
        /// </summary>
        private object[] OnEndDeleteReportDef(System.IAsyncResult result) {
            this.EndDeleteReportDef(result);
            return null;
        }
        
        /// <summary>
        /// Plain AsyncCompletedEventArgs, because the delete has no result. Error tells the handler
        /// whether it failed.
        /// </summary>
        private void OnDeleteReportDefCompleted(object state) {
            if ((this.DeleteReportDefCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteReportDefCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteReportDefAsync(string token, int svClientId, System.Guid defId) {
            this.DeleteReportDefAsync(token, svClientId, defId, null);
        }
        
        /// <summary>
        /// Slots are token, svClientId and defId, with the Guid boxed at index 2 for
        /// OnBeginDeleteReportDef to unbox.
        /// </summary>
        public void DeleteReportDefAsync(string token, int svClientId, System.Guid defId, object userState) {
            if ((this.onBeginDeleteReportDefDelegate == null)) {
                this.onBeginDeleteReportDefDelegate = new BeginOperationDelegate(this.OnBeginDeleteReportDef);
            }
            if ((this.onEndDeleteReportDefDelegate == null)) {
                this.onEndDeleteReportDefDelegate = new EndOperationDelegate(this.OnEndDeleteReportDef);
            }
            if ((this.onDeleteReportDefCompletedDelegate == null)) {
                this.onDeleteReportDefCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteReportDefCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteReportDefDelegate, new object[] {
                        token,
                        svClientId,
                        defId}, this.onEndDeleteReportDefDelegate, this.onDeleteReportDefCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the service's int count for the given recurringParentId.
        /// </summary>
        public int HowManyFutureCalendarTripsScheduled(string token, int svClientId, System.Guid recurringParentId) {
            return base.Channel.HowManyFutureCalendarTripsScheduled(token, svClientId, recurringParentId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHowManyFutureCalendarTripsScheduled(string token, int svClientId, System.Guid recurringParentId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHowManyFutureCalendarTripsScheduled(token, svClientId, recurringParentId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndHowManyFutureCalendarTripsScheduled(System.IAsyncResult result) {
            return base.Channel.EndHowManyFutureCalendarTripsScheduled(result);
        }
        
        private System.IAsyncResult OnBeginHowManyFutureCalendarTripsScheduled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // recurringParentId is unboxed from slot 2 and must be a boxed Guid, as placed there
            // by HowManyFutureCalendarTripsScheduledAsync.
            System.Guid recurringParentId = ((System.Guid)(inValues[2]));
            return this.BeginHowManyFutureCalendarTripsScheduled(token, svClientId, recurringParentId, callback, asyncState);
        }
        
        /// <summary>
        /// The int count is boxed at index 0. Failures come through e.Error, not through any count
        /// value set here.
        /// </summary>
        private object[] OnEndHowManyFutureCalendarTripsScheduled(System.IAsyncResult result) {
            int retVal = this.EndHowManyFutureCalendarTripsScheduled(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// HowManyFutureCalendarTripsScheduledCompletedEventArgs receives the one-slot array as
        /// Results.
        /// </summary>
        private void OnHowManyFutureCalendarTripsScheduledCompleted(object state) {
            if ((this.HowManyFutureCalendarTripsScheduledCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.HowManyFutureCalendarTripsScheduledCompleted(this, new HowManyFutureCalendarTripsScheduledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HowManyFutureCalendarTripsScheduledAsync(string token, int svClientId, System.Guid recurringParentId) {
            this.HowManyFutureCalendarTripsScheduledAsync(token, svClientId, recurringParentId, null);
        }
        
        /// <summary>
        /// The same lazy delegate setup as the other operations. The cached fields belong to this
        /// operation alone.
        /// </summary>
        public void HowManyFutureCalendarTripsScheduledAsync(string token, int svClientId, System.Guid recurringParentId, object userState) {
            if ((this.onBeginHowManyFutureCalendarTripsScheduledDelegate == null)) {
                this.onBeginHowManyFutureCalendarTripsScheduledDelegate = new BeginOperationDelegate(this.OnBeginHowManyFutureCalendarTripsScheduled);
            }
            if ((this.onEndHowManyFutureCalendarTripsScheduledDelegate == null)) {
                this.onEndHowManyFutureCalendarTripsScheduledDelegate = new EndOperationDelegate(this.OnEndHowManyFutureCalendarTripsScheduled);
            }
            if ((this.onHowManyFutureCalendarTripsScheduledCompletedDelegate == null)) {
                this.onHowManyFutureCalendarTripsScheduledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHowManyFutureCalendarTripsScheduledCompleted);
            }
            base.InvokeAsync(this.onBeginHowManyFutureCalendarTripsScheduledDelegate, new object[] {
                        token,
                        svClientId,
                        recurringParentId}, this.onEndHowManyFutureCalendarTripsScheduledDelegate, this.onHowManyFutureCalendarTripsScheduledCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends startDate as given. No conversion to UTC or local time happens here, so the Kind
        /// the caller sets goes on to the serializer.
        /// </summary>
        public void SetModivCareStartDate(string token, int svClientId, System.DateTime startDate) {
            base.Channel.SetModivCareStartDate(token, svClientId, startDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetModivCareStartDate(string token, int svClientId, System.DateTime startDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetModivCareStartDate(token, svClientId, startDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetModivCareStartDate(System.IAsyncResult result) {
            base.Channel.EndSetModivCareStartDate(result);
        }
        
        private System.IAsyncResult OnBeginSetModivCareStartDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Unboxes slot 2 as DateTime. A date passed as a string would throw
            // InvalidCastException.
            System.DateTime startDate = ((System.DateTime)(inValues[2]));
            return this.BeginSetModivCareStartDate(token, svClientId, startDate, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the results array is null and the completion event carries no value.
        /// </summary>
        private object[] OnEndSetModivCareStartDate(System.IAsyncResult result) {
            this.EndSetModivCareStartDate(result);
            return null;
        }
        
        /// <summary>
        /// The handler learns only whether the set failed (Error), was cancelled, and which
        /// userState it belongs to.
        /// </summary>
        private void OnSetModivCareStartDateCompleted(object state) {
            if ((this.SetModivCareStartDateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetModivCareStartDateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetModivCareStartDateAsync(string token, int svClientId, System.DateTime startDate) {
            this.SetModivCareStartDateAsync(token, svClientId, startDate, null);
        }
        
        public void SetModivCareStartDateAsync(string token, int svClientId, System.DateTime startDate, object userState) {
            if ((this.onBeginSetModivCareStartDateDelegate == null)) {
                this.onBeginSetModivCareStartDateDelegate = new BeginOperationDelegate(this.OnBeginSetModivCareStartDate);
            }
            if ((this.onEndSetModivCareStartDateDelegate == null)) {
                this.onEndSetModivCareStartDateDelegate = new EndOperationDelegate(this.OnEndSetModivCareStartDate);
            }
            if ((this.onSetModivCareStartDateCompletedDelegate == null)) {
                this.onSetModivCareStartDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetModivCareStartDateCompleted);
            }
            // Slots are token, svClientId and startDate, in the order OnBeginSetModivCareStartDate
            // reads them.
            base.InvokeAsync(this.onBeginSetModivCareStartDateDelegate, new object[] {
                        token,
                        svClientId,
                        startDate}, this.onEndSetModivCareStartDateDelegate, this.onSetModivCareStartDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the stored start date for svClientId. It returns the DateTime exactly
        /// as the channel deserialized it.
        /// </summary>
        public System.DateTime GetModivCareStartDate(string token, int svClientId) {
            return base.Channel.GetModivCareStartDate(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetModivCareStartDate(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // Takes only token and svClientId, plus the usual callback and state for the
            // asynchronous pattern.
            return base.Channel.BeginGetModivCareStartDate(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.DateTime EndGetModivCareStartDate(System.IAsyncResult result) {
            // Returns the date from a completed Begin call, or rethrows that call's failure.
            return base.Channel.EndGetModivCareStartDate(result);
        }
        
        /// <summary>
        /// Reads only slots 0 and 1: token, then svClientId. Any array passed in must use that
        /// order, and extra slots are ignored.
        /// </summary>
        private System.IAsyncResult OnBeginGetModivCareStartDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetModivCareStartDate(token, svClientId, callback, asyncState);
        }
    }
}
