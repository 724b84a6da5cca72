/*
 * Client-side calls for notification logs, prior-day notifications, notification templates, phone
 * numbers and SMS usage, each forwarded to the service channel that ClientBase holds. Most
 * operations come in three forms: a blocking call, a Begin/End pair in the IAsyncResult pattern,
 * and an event-based Async method that drives that pair through ClientBase.InvokeAsync. On the
 * event path, the Async method packs its arguments into an object array, OnBegin unpacks them by
 * position and calls Begin, OnEnd calls End and packs the outputs, and OnCompleted wraps them in
 * typed event args and raises the Completed event.
 */
namespace CymeVel.ReportService {
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>, CymeVel.ReportService.IReportingService {
        
        /// <summary>
        /// Starts the next-day notification operation without blocking. The seven arguments go into
        /// the array in the order token, svClientId, serviceDate, customerIdList, notificationType,
        /// userName, useTemplatePrefix, and the begin handler bound here must read them back at
        /// those same indexes. userState is handed back on the completion event args, so a caller
        /// running several of these at once can match each result to its request.
        /// </summary>
        public void ProcessNextDayNotificationsByCustomersAsync(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix, object userState) {
            // Each of the three delegates is created only on the first call. The field keeps it,
            // so later calls on the same client instance reuse that delegate instead of allocating
            // a new one.
            if ((this.onBeginProcessNextDayNotificationsByCustomersDelegate == null)) {
                this.onBeginProcessNextDayNotificationsByCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginProcessNextDayNotificationsByCustomers);
            }
            if ((this.onEndProcessNextDayNotificationsByCustomersDelegate == null)) {
                this.onEndProcessNextDayNotificationsByCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndProcessNextDayNotificationsByCustomers);
            }
            if ((this.onProcessNextDayNotificationsByCustomersCompletedDelegate == null)) {
                // InvokeAsync needs the completion step as a SendOrPostCallback. It posts that
                // callback through the synchronization context captured when the call starts, so
                // on a UI thread the Completed handler runs back on that thread.
                this.onProcessNextDayNotificationsByCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessNextDayNotificationsByCustomersCompleted);
            }
            // InvokeAsync returns at once. It calls the begin delegate with this array and runs
            // the end delegate when the reply arrives. It then posts the completion callback with
            // the results, any exception, the cancellation flag and userState.
            base.InvokeAsync(this.onBeginProcessNextDayNotificationsByCustomersDelegate, new object[] {
                        token,
                        svClientId,
                        serviceDate,
                        customerIdList,
                        notificationType,
                        userName,
                        useTemplatePrefix}, this.onEndProcessNextDayNotificationsByCustomersDelegate, this.onProcessNextDayNotificationsByCustomersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. The service's error text comes back
        /// in errorMsg, apart from the returned collection. Nothing here catches exceptions, so a
        /// communication or fault exception from the channel reaches the caller directly.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> GetAllTSNotificationLog(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetAllTSNotificationLog(out errorMsg, token, svClientId);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this method from IntelliSense under default settings. The
        /// method only hands token and svClientId to the channel's begin call. The IAsyncResult it
        /// returns must later be passed to EndGetAllTSNotificationLog to collect the collection and
        /// error text.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllTSNotificationLog(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllTSNotificationLog(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from the matching Begin call. Under the IAsyncResult pattern it
        /// waits if the call has not finished, then returns the collection and fills errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> EndGetAllTSNotificationLog(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetAllTSNotificationLog(out errorMsg, result);
        }
        
        /// <summary>
        /// Adapter with the BeginOperationDelegate signature that InvokeAsync expects. inValues is
        /// the array built in GetAllTSNotificationLogAsync, so index 0 must be the token string and
        /// index 1 the boxed client id. If an element has the wrong type, the cast throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllTSNotificationLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing requires the element to be a boxed int exactly. A boxed long or short here
            // would fail the cast even though its value fits.
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllTSNotificationLog(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter with the EndOperationDelegate signature. InvokeAsync calls it once the reply has
        /// arrived, and the array it returns becomes the Results of the completion event args.
        /// </summary>
        private object[] OnEndGetAllTSNotificationLog(System.IAsyncResult result) {
            // The initial value is only there to give the local a value. The End call overwrites
            // it through its out parameter.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> retVal = this.EndGetAllTSNotificationLog(out errorMsg, result);
            // The order is fixed: index 0 holds the error message and index 1 the collection. Any
            // code that reads Results relies on those positions.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Runs after OnEnd, through the captured synchronization context. If no handler is
        /// attached to GetAllTSNotificationLogCompleted, the results are dropped without notice. If
        /// End threw, e.Error carries the exception into the new args, together with the
        /// cancellation flag and userState.
        /// </summary>
        private void OnGetAllTSNotificationLogCompleted(object state) {
            if ((this.GetAllTSNotificationLogCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by InvokeAsync. Casting it is
                // how this method reaches Results, Error, Cancelled and UserState.
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllTSNotificationLogCompleted(this, new GetAllTSNotificationLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Without a state object, overlapping
        /// calls raise the same event and can be told apart only by their results.
        /// </summary>
        public void GetAllTSNotificationLogAsync(string token, int svClientId) {
            this.GetAllTSNotificationLogAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Uses the same lazy-delegate setup and InvokeAsync call as the other Async methods here.
        /// The array has two elements, token then svClientId, which matches what
        /// OnBeginGetAllTSNotificationLog reads.
        /// </summary>
        public void GetAllTSNotificationLogAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetAllTSNotificationLogDelegate == null)) {
                this.onBeginGetAllTSNotificationLogDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetAllTSNotificationLog);
            }
            if ((this.onEndGetAllTSNotificationLogDelegate == null)) {
                this.onEndGetAllTSNotificationLogDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetAllTSNotificationLog);
            }
            if ((this.onGetAllTSNotificationLogCompletedDelegate == null)) {
                this.onGetAllTSNotificationLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllTSNotificationLogCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllTSNotificationLogDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllTSNotificationLogDelegate, this.onGetAllTSNotificationLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call for logs in a date range. Nothing here checks that fromDate comes before
        /// toDate, and both values reach the service unchanged, including their time of day and
        /// DateTimeKind.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> GetDaysTSNotificationLogByDate(out string errorMsg, string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            return base.Channel.GetDaysTSNotificationLogByDate(out errorMsg, token, svClientId, fromDate, toDate);
        }
        
        /// <summary>
        /// Forwards all four inputs plus the callback and state to the channel. The returned
        /// IAsyncResult is what EndGetDaysTSNotificationLogByDate needs later.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDaysTSNotificationLogByDate(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDaysTSNotificationLogByDate(token, svClientId, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetDaysTSNotificationLogByDate. The collection is
        /// returned and the service's error text lands in errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> EndGetDaysTSNotificationLogByDate(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetDaysTSNotificationLogByDate(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads four positions: 0 token, 1 svClientId, 2 fromDate, 3 toDate. For example,
        /// GetDaysTSNotificationLogByDateAsync(t, 7, d1, d2) builds { t, 7, d1, d2 }. Swapping the
        /// two dates in either method would silently reverse the range, because both casts still
        /// succeed.
        /// </summary>
        private System.IAsyncResult OnBeginGetDaysTSNotificationLogByDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime fromDate = ((System.DateTime)(inValues[2]));
            System.DateTime toDate = ((System.DateTime)(inValues[3]));
            return this.BeginGetDaysTSNotificationLogByDate(token, svClientId, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the End outputs for InvokeAsync the same way as the other list operations: the
        /// error message first, then the collection.
        /// </summary>
        private object[] OnEndGetDaysTSNotificationLogByDate(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> retVal = this.EndGetDaysTSNotificationLogByDate(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDaysTSNotificationLogByDateCompleted only when a handler is attached. The
        /// typed args receive the raw Results array along with Error, Cancelled and UserState.
        /// </summary>
        private void OnGetDaysTSNotificationLogByDateCompleted(object state) {
            if ((this.GetDaysTSNotificationLogByDateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDaysTSNotificationLogByDateCompleted(this, new GetDaysTSNotificationLogByDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes null as userState. This is fine when only one range query is in flight at a time
        /// on this client.
        /// </summary>
        public void GetDaysTSNotificationLogByDateAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            this.GetDaysTSNotificationLogByDateAsync(token, svClientId, fromDate, toDate, null);
        }

        /// <summary>
        /// Builds a four-element array in the order token, svClientId, fromDate, toDate. Each
        /// DateTime is boxed into the object array, and OnBeginGetDaysTSNotificationLogByDate
        /// unboxes it at the same index.
        /// </summary>
        public void GetDaysTSNotificationLogByDateAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, object userState) {
            if ((this.onBeginGetDaysTSNotificationLogByDateDelegate == null)) {
                this.onBeginGetDaysTSNotificationLogByDateDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetDaysTSNotificationLogByDate);
            }
            if ((this.onEndGetDaysTSNotificationLogByDateDelegate == null)) {
                this.onEndGetDaysTSNotificationLogByDateDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetDaysTSNotificationLogByDate);
            }
            if ((this.onGetDaysTSNotificationLogByDateCompletedDelegate == null)) {
                this.onGetDaysTSNotificationLogByDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDaysTSNotificationLogByDateCompleted);
            }
            base.InvokeAsync(this.onBeginGetDaysTSNotificationLogByDateDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate}, this.onEndGetDaysTSNotificationLogByDateDelegate, this.onGetDaysTSNotificationLogByDateCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that returns prior-day notification rows for a date range. Like the other
        /// list calls, it reports the service's error text through errorMsg rather than through an
        /// exception.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> GetPriorDayNotifications(out string errorMsg, string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            return base.Channel.GetPriorDayNotifications(out errorMsg, token, svClientId, fromDate, toDate);
        }

        /// <summary>
        /// IAsyncResult-style start of the prior-day query. The caller owns the returned handle and
        /// must pass it to EndGetPriorDayNotifications.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPriorDayNotifications(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPriorDayNotifications(token, svClientId, fromDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// Ends the prior-day query and returns its collection, with the service's error text
        /// written into errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> EndGetPriorDayNotifications(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetPriorDayNotifications(out errorMsg, result);
        }

        /// <summary>
        /// Casts the inValues array built by GetPriorDayNotificationsAsync. It relies on the same
        /// four-slot order as the range log query: 0 token, 1 svClientId, 2 fromDate, 3 toDate.
        /// </summary>
        private System.IAsyncResult OnBeginGetPriorDayNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime fromDate = ((System.DateTime)(inValues[2]));
            System.DateTime toDate = ((System.DateTime)(inValues[3]));
            return this.BeginGetPriorDayNotifications(token, svClientId, fromDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// Returns { errorMsg, collection }. Keeping the error message at index 0 matches the
        /// layout of every other list operation in this class.
        /// </summary>
        private object[] OnEndGetPriorDayNotifications(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> retVal = this.EndGetPriorDayNotifications(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// When End threw, e.Error is set and Results is not filled with the two-element array.
        /// Handlers should check Error before using the outcome.
        /// </summary>
        private void OnGetPriorDayNotificationsCompleted(object state) {
            if ((this.GetPriorDayNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPriorDayNotificationsCompleted(this, new GetPriorDayNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState. It forwards null so the full overload can do the delegate
        /// setup and invocation.
        /// </summary>
        public void GetPriorDayNotificationsAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            this.GetPriorDayNotificationsAsync(token, svClientId, fromDate, toDate, null);
        }

        /// <summary>
        /// Caches the three prior-day delegates on first use, then queues the call through
        /// InvokeAsync with the four inputs in index order.
        /// </summary>
        public void GetPriorDayNotificationsAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, object userState) {
            if ((this.onBeginGetPriorDayNotificationsDelegate == null)) {
                this.onBeginGetPriorDayNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetPriorDayNotifications);
            }
            if ((this.onEndGetPriorDayNotificationsDelegate == null)) {
                this.onEndGetPriorDayNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetPriorDayNotifications);
            }
            if ((this.onGetPriorDayNotificationsCompletedDelegate == null)) {
                this.onGetPriorDayNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPriorDayNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPriorDayNotificationsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate}, this.onEndGetPriorDayNotificationsDelegate, this.onGetPriorDayNotificationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for prior-day notifications with no date range. Only token and svClientId
        /// go to the service.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> GetAllPriorDayNotifications(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetAllPriorDayNotifications(out errorMsg, token, svClientId);
        }

        /// <summary>
        /// Starts the unfiltered prior-day query on the channel and returns the handle needed by
        /// EndGetAllPriorDayNotifications.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllPriorDayNotifications(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllPriorDayNotifications(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Finishes the unfiltered prior-day query. It fills errorMsg and returns the collection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> EndGetAllPriorDayNotifications(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetAllPriorDayNotifications(out errorMsg, result);
        }

        /// <summary>
        /// Two-slot unpacking: index 0 is the token and index 1 the boxed client id, matching the
        /// array built in GetAllPriorDayNotificationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllPriorDayNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllPriorDayNotifications(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Converts the End call's out parameter and return value into the object array that
        /// InvokeAsync stores as Results.
        /// </summary>
        private object[] OnEndGetAllPriorDayNotifications(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> retVal = this.EndGetAllPriorDayNotifications(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// The event args type differs from GetPriorDayNotificationsCompleted's even though both
        /// carry prior-day rows. Subscribers to each event get their own typed args.
        /// </summary>
        private void OnGetAllPriorDayNotificationsCompleted(object state) {
            if ((this.GetAllPriorDayNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllPriorDayNotificationsCompleted(this, new GetAllPriorDayNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void GetAllPriorDayNotificationsAsync(string token, int svClientId) {
            this.GetAllPriorDayNotificationsAsync(token, svClientId, null);
        }

        /// <summary>
        /// Same three-delegate caching as the other operations. The fields are specific to this
        /// operation, so its callbacks never mix with those of the date-range variant.
        /// </summary>
        public void GetAllPriorDayNotificationsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetAllPriorDayNotificationsDelegate == null)) {
                this.onBeginGetAllPriorDayNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetAllPriorDayNotifications);
            }
            if ((this.onEndGetAllPriorDayNotificationsDelegate == null)) {
                this.onEndGetAllPriorDayNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetAllPriorDayNotifications);
            }
            if ((this.onGetAllPriorDayNotificationsCompletedDelegate == null)) {
                this.onGetAllPriorDayNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllPriorDayNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllPriorDayNotificationsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllPriorDayNotificationsDelegate, this.onGetAllPriorDayNotificationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that returns the notification templates for one client, with any
        /// service-side error text in errorMsg.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationTemplate> GetNotificationTemplates(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetNotificationTemplates(out errorMsg, token, svClientId);
        }
        
        /// <summary>
        /// Starts the template lookup on the channel. The returned IAsyncResult identifies this
        /// call to EndGetNotificationTemplates.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNotificationTemplates(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNotificationTemplates(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the template lookup started by BeginGetNotificationTemplates and returns the
        /// templates.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationTemplate> EndGetNotificationTemplates(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetNotificationTemplates(out errorMsg, result);
        }
        
        /// <summary>
        /// Index 0 must be the token and index 1 the client id, in the order
        /// GetNotificationTemplatesAsync writes them.
        /// </summary>
        private System.IAsyncResult OnBeginGetNotificationTemplates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetNotificationTemplates(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End, which under the IAsyncResult pattern does not block here because InvokeAsync
        /// calls this only after the reply has arrived. It then packs the error message and
        /// templates in that order.
        /// </summary>
        private object[] OnEndGetNotificationTemplates(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationTemplate> retVal = this.EndGetNotificationTemplates(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetNotificationTemplatesCompleted. If nothing is subscribed, the fetched
        /// templates are not kept anywhere.
        /// </summary>
        private void OnGetNotificationTemplatesCompleted(object state) {
            if ((this.GetNotificationTemplatesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNotificationTemplatesCompleted(this, new GetNotificationTemplatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetNotificationTemplatesAsync(string token, int svClientId) {
            this.GetNotificationTemplatesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Creates the template delegates once per client instance and hands a two-element argument
        /// array to InvokeAsync.
        /// </summary>
        public void GetNotificationTemplatesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetNotificationTemplatesDelegate == null)) {
                this.onBeginGetNotificationTemplatesDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetNotificationTemplates);
            }
            if ((this.onEndGetNotificationTemplatesDelegate == null)) {
                this.onEndGetNotificationTemplatesDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetNotificationTemplates);
            }
            if ((this.onGetNotificationTemplatesCompletedDelegate == null)) {
                this.onGetNotificationTemplatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNotificationTemplatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetNotificationTemplatesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetNotificationTemplatesDelegate, this.onGetNotificationTemplatesCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends one template for update along with the acting user name. Unlike the list calls
        /// there is no out error message: the service's reply comes back only as the returned
        /// string.
        /// </summary>
        public string UpdateNotificationTemplate(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData) {
            return base.Channel.UpdateNotificationTemplate(token, svClientId, userName, templateData);
        }

        /// <summary>
        /// Starts the template update. Four inputs are forwarded: token, svClientId, userName and
        /// templateData.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateNotificationTemplate(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateNotificationTemplate(token, svClientId, userName, templateData, callback, asyncState);
        }

        /// <summary>
        /// Takes only the IAsyncResult, because this operation has no out parameter. It returns the
        /// service's string reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUpdateNotificationTemplate(System.IAsyncResult result) {
            return base.Channel.EndUpdateNotificationTemplate(result);
        }

        /// <summary>
        /// Reads four slots: 0 token, 1 svClientId, 2 userName, 3 templateData. The template object
        /// at index 3 is cast straight to NotificationTemplate, so a null element passes the cast
        /// and is forwarded as null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateNotificationTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            SVModel.NotificationTemplate templateData = ((SVModel.NotificationTemplate)(inValues[3]));
            return this.BeginUpdateNotificationTemplate(token, svClientId, userName, templateData, callback, asyncState);
        }

        /// <summary>
        /// Because End has no out value, the result array has one element. Index 0 is the reply
        /// string, not an error message as in the list operations.
        /// </summary>
        private object[] OnEndUpdateNotificationTemplate(System.IAsyncResult result) {
            string retVal = this.EndUpdateNotificationTemplate(result);
            return new object[1] { retVal };
        }

        /// <summary>
        /// Wraps the one-element Results array in UpdateNotificationTemplateCompletedEventArgs and
        /// raises the event when a handler is attached.
        /// </summary>
        private void OnUpdateNotificationTemplateCompleted(object state) {
            if ((this.UpdateNotificationTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateNotificationTemplateCompleted(this, new UpdateNotificationTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards to the full overload with null userState.
        /// </summary>
        public void UpdateNotificationTemplateAsync(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData) {
            this.UpdateNotificationTemplateAsync(token, svClientId, userName, templateData, null);
        }

        /// <summary>
        /// Argument order in this array is token, svClientId, userName, templateData. Reordering it
        /// without changing OnBeginUpdateNotificationTemplate would make the string cast at index 2
        /// meet the template object and throw.
        /// </summary>
        public void UpdateNotificationTemplateAsync(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData, object userState) {
            if ((this.onBeginUpdateNotificationTemplateDelegate == null)) {
                this.onBeginUpdateNotificationTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginUpdateNotificationTemplate);
            }
            if ((this.onEndUpdateNotificationTemplateDelegate == null)) {
                this.onEndUpdateNotificationTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndUpdateNotificationTemplate);
            }
            if ((this.onUpdateNotificationTemplateCompletedDelegate == null)) {
                this.onUpdateNotificationTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateNotificationTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateNotificationTemplateDelegate, new object[] {
                        token,
                        svClientId,
                        userName,
                        templateData}, this.onEndUpdateNotificationTemplateDelegate, this.onUpdateNotificationTemplateCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for the client's phone-number list. The error text arrives separately in
        /// errorMsg.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TwilioPhoneNumbers> GetAllTwilioNumbers(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetAllTwilioNumbers(out errorMsg, token, svClientId);
        }

        /// <summary>
        /// Starts the phone-number lookup through the channel's begin method and returns its
        /// handle.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllTwilioNumbers(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllTwilioNumbers(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Ends the phone-number lookup, returning the list and writing the service's error text to
        /// errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TwilioPhoneNumbers> EndGetAllTwilioNumbers(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetAllTwilioNumbers(out errorMsg, result);
        }

        /// <summary>
        /// Same two-slot layout as the other client-wide queries: token at 0, client id at 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllTwilioNumbers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllTwilioNumbers(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Packs { errorMsg, numbers } for InvokeAsync, so Results always has two elements when End
        /// returns normally.
        /// </summary>
        private object[] OnEndGetAllTwilioNumbers(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.TwilioPhoneNumbers> retVal = this.EndGetAllTwilioNumbers(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// Raises GetAllTwilioNumbersCompleted with the packed results, or skips the call when no
        /// handler is attached.
        /// </summary>
        private void OnGetAllTwilioNumbersCompleted(object state) {
            if ((this.GetAllTwilioNumbersCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllTwilioNumbersCompleted(this, new GetAllTwilioNumbersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void GetAllTwilioNumbersAsync(string token, int svClientId) {
            this.GetAllTwilioNumbersAsync(token, svClientId, null);
        }

        /// <summary>
        /// Caches the three phone-number delegates and queues the call. InvokeAsync later routes
        /// the reply through OnEndGetAllTwilioNumbers and then OnGetAllTwilioNumbersCompleted.
        /// </summary>
        public void GetAllTwilioNumbersAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetAllTwilioNumbersDelegate == null)) {
                this.onBeginGetAllTwilioNumbersDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetAllTwilioNumbers);
            }
            if ((this.onEndGetAllTwilioNumbersDelegate == null)) {
                this.onEndGetAllTwilioNumbersDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetAllTwilioNumbers);
            }
            if ((this.onGetAllTwilioNumbersCompletedDelegate == null)) {
                this.onGetAllTwilioNumbersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllTwilioNumbersCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllTwilioNumbersDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllTwilioNumbersDelegate, this.onGetAllTwilioNumbersCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for daily SMS usage rows for one client, with the service's error text in
        /// errorMsg.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SmsDailyUsage> GetSmsUsageByClient(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetSmsUsageByClient(out errorMsg, token, svClientId);
        }

        /// <summary>
        /// Begins the SMS usage query on the channel, forwarding the callback and state unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSmsUsageByClient(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSmsUsageByClient(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Finishes the SMS usage query and returns the daily rows.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SmsDailyUsage> EndGetSmsUsageByClient(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetSmsUsageByClient(out errorMsg, result);
        }

        /// <summary>
        /// Unpacks token from index 0 and client id from index 1, as written by
        /// GetSmsUsageByClientAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSmsUsageByClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetSmsUsageByClient(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Calls End and returns the error message at index 0 and the usage collection at index 1.
        /// </summary>
        private object[] OnEndGetSmsUsageByClient(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.SmsDailyUsage> retVal = this.EndGetSmsUsageByClient(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// Raises GetSmsUsageByClientCompleted only if subscribed. Error and Cancelled are passed
        /// through unchanged from InvokeAsync.
        /// </summary>
        private void OnGetSmsUsageByClientCompleted(object state) {
            if ((this.GetSmsUsageByClientCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSmsUsageByClientCompleted(this, new GetSmsUsageByClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void GetSmsUsageByClientAsync(string token, int svClientId) {
            this.GetSmsUsageByClientAsync(token, svClientId, null);
        }

        /// <summary>
        /// Lazy creation of the SMS usage delegates, followed by one InvokeAsync call with the two
        /// inputs.
        /// </summary>
        public void GetSmsUsageByClientAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetSmsUsageByClientDelegate == null)) {
                this.onBeginGetSmsUsageByClientDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.BeginOperationDelegate(this.OnBeginGetSmsUsageByClient);
            }
            if ((this.onEndGetSmsUsageByClientDelegate == null)) {
                this.onEndGetSmsUsageByClientDelegate = new System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.EndOperationDelegate(this.OnEndGetSmsUsageByClient);
            }
            if ((this.onGetSmsUsageByClientCompletedDelegate == null)) {
                this.onGetSmsUsageByClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSmsUsageByClientCompleted);
            }
            base.InvokeAsync(this.onBeginGetSmsUsageByClientDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetSmsUsageByClientDelegate, this.onGetSmsUsageByClientCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for SMS usage broken down by phone number. Only token and svClientId are
        /// sent.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SmsPhoneUsage> GetSmsUsagePerPhoneNumber(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetSmsUsagePerPhoneNumber(out errorMsg, token, svClientId);
        }

        /// <summary>
        /// Starts the per-number usage query and returns the handle for
        /// EndGetSmsUsagePerPhoneNumber.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSmsUsagePerPhoneNumber(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSmsUsagePerPhoneNumber(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Ends the per-number usage query, returning the rows and filling errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SmsPhoneUsage> EndGetSmsUsagePerPhoneNumber(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetSmsUsagePerPhoneNumber(out errorMsg, result);
        }

        /// <summary>
        /// Two-slot unpacking that matches the array order token, svClientId.
        /// </summary>
        private System.IAsyncResult OnBeginGetSmsUsagePerPhoneNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetSmsUsagePerPhoneNumber(token, svClientId, callback, asyncState);
        }

        /// <summary>
        /// Packs the per-number results in the same { errorMsg, collection } layout as the other
        /// list operations.
        /// </summary>
        private object[] OnEndGetSmsUsagePerPhoneNumber(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.SmsPhoneUsage> retVal = this.EndGetSmsUsagePerPhoneNumber(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// Raises GetSmsUsagePerPhoneNumberCompleted with typed args when a handler is attached.
        /// Otherwise the results are discarded.
        /// </summary>
        private void OnGetSmsUsagePerPhoneNumberCompleted(object state) {
            if ((this.GetSmsUsagePerPhoneNumberCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSmsUsagePerPhoneNumberCompleted(this, new GetSmsUsagePerPhoneNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards to the overload that takes userState, passing null, so the result of this call
        /// cannot be told apart by state from other pending calls of the same operation.
        /// </summary>
        public void GetSmsUsagePerPhoneNumberAsync(string token, int svClientId) {
            this.GetSmsUsagePerPhoneNumberAsync(token, svClientId, null);
        }
    }
}
