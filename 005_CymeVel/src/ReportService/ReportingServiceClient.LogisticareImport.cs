/*
 * Forwards a group of remote service operations to the WCF channel held by ClientBase, and offers
 * each one in three forms: a blocking call, a Begin/End pair, and an event-based Async method. The
 * blocking and Begin/End members pass their arguments straight to base.Channel. Each Async method
 * caches three delegates on first use and hands them to ClientBase.InvokeAsync. InvokeAsync boxes
 * the arguments into an object array and calls the matching OnBegin helper to start the call. When
 * the call finishes it calls the OnEnd helper, which packs the out parameters and the return value
 * into another object array, and then runs the OnCompleted helper, which raises the operation's
 * Completed event. For each operation, the position of every value in those two arrays is what
 * ties its Async method, its three private helpers and its event-args type together.
 */
namespace CymeVel.ReportService {
    using System;
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        /// <summary>
        /// Start step for InvokeAsync. It reads the boxed argument array built in
        /// GetRunIdsForFundingSourceAndDateRangeAsync by position and begins the channel call with
        /// the callback and state that InvokeAsync supplies. The layout must be: index 0 the int
        /// client id, 1 the id collection, 2 the from-date string, 3 the to-date string. If that
        /// array is ever reordered, these casts throw InvalidCastException before any request is
        /// sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunIdsForFundingSourceAndDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A boxed value only unboxes to its exact type, so index 0 must hold an int. A boxed
            // long, for example, would throw here even if its value fits in an int.
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[1]));
            // Both dates travel as strings and are not parsed or checked on the client, so the
            // format the service accepts is the caller's responsibility.
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            return this.BeginGetRunIdsForFundingSourceAndDateRange(svClientId, fundingSourceIds, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Finish step for InvokeAsync. It packs the out parameters first, in declaration order,
        /// and the return value last: index 0 is the billing items, 1 is errorMsg, 2 is the run-id
        /// collection. GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs receives this array
        /// as Results, so the positions here and the positions it reads must stay in step.
        /// </summary>
        private object[] OnEndGetRunIdsForFundingSourceAndDateRange(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems;
            string errorMsg;
            // If the service call faults, this End call throws and nothing is packed. InvokeAsync
            // then reports the exception to subscribers through the event args' Error property
            // instead of rethrowing it.
            System.Collections.ObjectModel.ObservableCollection<int> queryResult = this.EndGetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, result);
            return new object[] {
                    fundingSourceBillingItems,
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Completion step. InvokeAsync posts it through the AsyncOperation it created at call
        /// start, so handlers normally run on the synchronization context that was current when the
        /// Async method was called, such as a UI thread. With no subscribers, the results and any
        /// error are silently dropped.
        /// </summary>
        private void OnGetRunIdsForFundingSourceAndDateRangeCompleted(object state) {
            if ((this.GetRunIdsForFundingSourceAndDateRangeCompleted != null)) {
                // The state is the InvokeAsyncCompletedEventArgs that InvokeAsync builds from the
                // packed results, the captured error, the cancel flag and the caller's userState.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args object gets all four values unchanged. UserState lets a handler
                // tell apart overlapping calls: two calls started with userState "A" and "B" come
                // back carrying those same objects.
                this.GetRunIdsForFundingSourceAndDateRangeCompleted(this, new GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. When several calls overlap, the
        /// handler cannot tell their results apart by UserState.
        /// </summary>
        public void GetRunIdsForFundingSourceAndDateRangeAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate) {
            this.GetRunIdsForFundingSourceAndDateRangeAsync(svClientId, fundingSourceIds, fromDate, toDate, null);
        }
        
        public void GetRunIdsForFundingSourceAndDateRangeAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate, object userState) {
            // Each of the three delegates is created once per client instance and then reused by
            // every later call of this operation, so repeated calls allocate only the argument
            // array.
            if ((this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate == null)) {
                this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate = new BeginOperationDelegate(this.OnBeginGetRunIdsForFundingSourceAndDateRange);
            }
            if ((this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate == null)) {
                this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate = new EndOperationDelegate(this.OnEndGetRunIdsForFundingSourceAndDateRange);
            }
            if ((this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate == null)) {
                this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunIdsForFundingSourceAndDateRangeCompleted);
            }
            // The order of this array defines the indexes that
            // OnBeginGetRunIdsForFundingSourceAndDateRange reads. The method returns without
            // waiting, and the outcome reaches the caller only through the Completed event.
            base.InvokeAsync(this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate, new object[] {
                        svClientId,
                        fundingSourceIds,
                        fromDate,
                        toDate}, this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate, this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. It waits for the reply and returns the message collection, with errorMsg
        /// filled from the same reply. It takes an int template id and a date passed as a plain
        /// string.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt> GetDispatchMessages(out string errorMsg, int svClientId, int workTemplateId, string forDate) {
            return base.Channel.GetDispatchMessages(out errorMsg, svClientId, workTemplateId, forDate);
        }
        
        /// <summary>
        /// The EditorBrowsable Advanced attribute hides this from IntelliSense. A caller who uses
        /// it must pass the returned IAsyncResult to EndGetDispatchMessages to get the collection
        /// and errorMsg.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDispatchMessages(int svClientId, int workTemplateId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDispatchMessages(svClientId, workTemplateId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Following the Begin/End pattern, calling this before the operation has finished blocks
        /// until it does. A service fault is rethrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt> EndGetDispatchMessages(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetDispatchMessages(out errorMsg, result);
        }
        
        /// <summary>
        /// The argument layout is 0: int client id, 1: int template id, 2: date string. Indexes 0
        /// and 1 are both ints, so swapping them in GetDispatchMessagesAsync would not throw. It
        /// would silently send the values in each other's places.
        /// </summary>
        private System.IAsyncResult OnBeginGetDispatchMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int workTemplateId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            return this.BeginGetDispatchMessages(svClientId, workTemplateId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// There is no out parameter before errorMsg here, so Results[0] is errorMsg and Results[1]
        /// is the message collection, which is one position less than the run-id operation above.
        /// </summary>
        private object[] OnEndGetDispatchMessages(System.IAsyncResult result) {
            string errorMsg;
            System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt> queryResult = this.EndGetDispatchMessages(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Raises GetDispatchMessagesCompleted only when there are subscribers, wrapping the packed
        /// results in the operation's typed args.
        /// </summary>
        private void OnGetDispatchMessagesCompleted(object state) {
            if ((this.GetDispatchMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDispatchMessagesCompleted(this, new GetDispatchMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDispatchMessagesAsync(int svClientId, int workTemplateId, string forDate) {
            this.GetDispatchMessagesAsync(svClientId, workTemplateId, forDate, null);
        }
        
        /// <summary>
        /// Same sequence as the other Async methods: the delegates are cached lazily, then
        /// InvokeAsync runs begin, end and completed in that order.
        /// </summary>
        public void GetDispatchMessagesAsync(int svClientId, int workTemplateId, string forDate, object userState) {
            if ((this.onBeginGetDispatchMessagesDelegate == null)) {
                this.onBeginGetDispatchMessagesDelegate = new BeginOperationDelegate(this.OnBeginGetDispatchMessages);
            }
            if ((this.onEndGetDispatchMessagesDelegate == null)) {
                this.onEndGetDispatchMessagesDelegate = new EndOperationDelegate(this.OnEndGetDispatchMessages);
            }
            if ((this.onGetDispatchMessagesCompletedDelegate == null)) {
                this.onGetDispatchMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDispatchMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDispatchMessagesDelegate, new object[] {
                        svClientId,
                        workTemplateId,
                        forDate}, this.onEndGetDispatchMessagesDelegate, this.onGetDispatchMessagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. It sends two date-time strings and a table-name enum value and returns
        /// the service's int result, with errorMsg filled from the same reply.
        /// </summary>
        public int CopyChangeLogToChangeLog1(out string errorMsg, int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName) {
            return base.Channel.CopyChangeLogToChangeLog1(out errorMsg, svClientId, sFromDateTime, sToDateTime, tableName);
        }
        
        /// <summary>
        /// Begin half of the pair. The int result and errorMsg are only available from
        /// EndCopyChangeLogToChangeLog1.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCopyChangeLogToChangeLog1(int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyChangeLogToChangeLog1(svClientId, sFromDateTime, sToDateTime, tableName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCopyChangeLogToChangeLog1(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndCopyChangeLogToChangeLog1(out errorMsg, result);
        }
        
        /// <summary>
        /// Layout: 0 int client id, 1 and 2 the from and to strings, 3 the ETableName value. The
        /// two strings share a type, so swapping them would silently invert the range rather than
        /// fail.
        /// </summary>
        private System.IAsyncResult OnBeginCopyChangeLogToChangeLog1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string sFromDateTime = ((string)(inValues[1]));
            string sToDateTime = ((string)(inValues[2]));
            // The enum arrives boxed as ETableName from CopyChangeLogToChangeLog1Async, so the
            // unboxing cast matches. A boxed plain int in this slot would throw
            // InvalidCastException.
            SVModel.ChangeLog.ETableName tableName = ((SVModel.ChangeLog.ETableName)(inValues[3]));
            return this.BeginCopyChangeLogToChangeLog1(svClientId, sFromDateTime, sToDateTime, tableName, callback, asyncState);
        }
        
        /// <summary>
        /// The int result is boxed into index 1 after errorMsg at index 0.
        /// </summary>
        private object[] OnEndCopyChangeLogToChangeLog1(System.IAsyncResult result) {
            string errorMsg;
            int queryResult = this.EndCopyChangeLogToChangeLog1(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context and forwards to
        /// CopyChangeLogToChangeLog1Completed when it has subscribers.
        /// </summary>
        private void OnCopyChangeLogToChangeLog1Completed(object state) {
            if ((this.CopyChangeLogToChangeLog1Completed != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.CopyChangeLogToChangeLog1Completed(this, new CopyChangeLogToChangeLog1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void CopyChangeLogToChangeLog1Async(int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName) {
            this.CopyChangeLogToChangeLog1Async(svClientId, sFromDateTime, sToDateTime, tableName, null);
        }
        
        /// <summary>
        /// The four arguments are boxed in the order OnBeginCopyChangeLogToChangeLog1 reads them.
        /// The enum is boxed as its own type, which keeps the cast at index 3 valid.
        /// </summary>
        public void CopyChangeLogToChangeLog1Async(int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName, object userState) {
            if ((this.onBeginCopyChangeLogToChangeLog1Delegate == null)) {
                this.onBeginCopyChangeLogToChangeLog1Delegate = new BeginOperationDelegate(this.OnBeginCopyChangeLogToChangeLog1);
            }
            if ((this.onEndCopyChangeLogToChangeLog1Delegate == null)) {
                this.onEndCopyChangeLogToChangeLog1Delegate = new EndOperationDelegate(this.OnEndCopyChangeLogToChangeLog1);
            }
            if ((this.onCopyChangeLogToChangeLog1CompletedDelegate == null)) {
                this.onCopyChangeLogToChangeLog1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyChangeLogToChangeLog1Completed);
            }
            base.InvokeAsync(this.onBeginCopyChangeLogToChangeLog1Delegate, new object[] {
                        svClientId,
                        sFromDateTime,
                        sToDateTime,
                        tableName}, this.onEndCopyChangeLogToChangeLog1Delegate, this.onCopyChangeLogToChangeLog1CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. It sends the whole trip collection in one request and returns the
        /// service's int result, with errorMsg filled from the reply.
        /// </summary>
        public int ImportLogisticareTrips(out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList) {
            return base.Channel.ImportLogisticareTrips(out errorMsg, svClientId, tripList);
        }
        
        /// <summary>
        /// Begin half. The trip collection is handed to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginImportLogisticareTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportLogisticareTrips(svClientId, tripList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndImportLogisticareTrips(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndImportLogisticareTrips(out errorMsg, result);
        }
        
        /// <summary>
        /// Layout: 0 int client id, 1 the trip collection. The collection object is passed by
        /// reference through the array, not copied.
        /// </summary>
        private System.IAsyncResult OnBeginImportLogisticareTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip>)(inValues[1]));
            return this.BeginImportLogisticareTrips(svClientId, tripList, callback, asyncState);
        }
        
        /// <summary>
        /// Packs errorMsg at index 0 and the int result at index 1 for
        /// ImportLogisticareTripsCompletedEventArgs.
        /// </summary>
        private object[] OnEndImportLogisticareTrips(System.IAsyncResult result) {
            string errorMsg;
            int queryResult = this.EndImportLogisticareTrips(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Raises ImportLogisticareTripsCompleted with the packed results, or with Error set if the
        /// End call threw.
        /// </summary>
        private void OnImportLogisticareTripsCompleted(object state) {
            if ((this.ImportLogisticareTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportLogisticareTripsCompleted(this, new ImportLogisticareTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ImportLogisticareTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList) {
            this.ImportLogisticareTripsAsync(svClientId, tripList, null);
        }
        
        /// <summary>
        /// The two-element argument array must keep the client id first and the trip list second to
        /// match OnBeginImportLogisticareTrips.
        /// </summary>
        public void ImportLogisticareTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList, object userState) {
            if ((this.onBeginImportLogisticareTripsDelegate == null)) {
                this.onBeginImportLogisticareTripsDelegate = new BeginOperationDelegate(this.OnBeginImportLogisticareTrips);
            }
            if ((this.onEndImportLogisticareTripsDelegate == null)) {
                this.onEndImportLogisticareTripsDelegate = new EndOperationDelegate(this.OnEndImportLogisticareTrips);
            }
            if ((this.onImportLogisticareTripsCompletedDelegate == null)) {
                this.onImportLogisticareTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportLogisticareTripsCompleted);
            }
            base.InvokeAsync(this.onBeginImportLogisticareTripsDelegate, new object[] {
                        svClientId,
                        tripList}, this.onEndImportLogisticareTripsDelegate, this.onImportLogisticareTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form for a batch of customers. It returns a collection of CustomerCode and also
        /// sends the userName string.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CustomerCode> InsertOrUpdateLogisticareCustomers(out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName) {
            return base.Channel.InsertOrUpdateLogisticareCustomers(out errorMsg, svClientId, custList, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertOrUpdateLogisticareCustomers(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertOrUpdateLogisticareCustomers(svClientId, custList, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CustomerCode> EndInsertOrUpdateLogisticareCustomers(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndInsertOrUpdateLogisticareCustomers(out errorMsg, result);
        }
        
        /// <summary>
        /// Layout: 0 client id, 1 customer collection, 2 userName.
        /// </summary>
        private System.IAsyncResult OnBeginInsertOrUpdateLogisticareCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.Customer>)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginInsertOrUpdateLogisticareCustomers(svClientId, custList, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is errorMsg and Results[1] is the CustomerCode collection.
        /// </summary>
        private object[] OnEndInsertOrUpdateLogisticareCustomers(System.IAsyncResult result) {
            string errorMsg;
            System.Collections.ObjectModel.ObservableCollection<SVModel.CustomerCode> queryResult = this.EndInsertOrUpdateLogisticareCustomers(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Forwards to InsertOrUpdateLogisticareCustomersCompleted when it has subscribers. With no
        /// handler attached, the returned codes are lost.
        /// </summary>
        private void OnInsertOrUpdateLogisticareCustomersCompleted(object state) {
            if ((this.InsertOrUpdateLogisticareCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertOrUpdateLogisticareCustomersCompleted(this, new InsertOrUpdateLogisticareCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertOrUpdateLogisticareCustomersAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName) {
            this.InsertOrUpdateLogisticareCustomersAsync(svClientId, custList, userName, null);
        }
        
        /// <summary>
        /// This operation has its own three cached delegates, separate from the single-customer
        /// variant below, so each raises its own Completed event.
        /// </summary>
        public void InsertOrUpdateLogisticareCustomersAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName, object userState) {
            if ((this.onBeginInsertOrUpdateLogisticareCustomersDelegate == null)) {
                this.onBeginInsertOrUpdateLogisticareCustomersDelegate = new BeginOperationDelegate(this.OnBeginInsertOrUpdateLogisticareCustomers);
            }
            if ((this.onEndInsertOrUpdateLogisticareCustomersDelegate == null)) {
                this.onEndInsertOrUpdateLogisticareCustomersDelegate = new EndOperationDelegate(this.OnEndInsertOrUpdateLogisticareCustomers);
            }
            if ((this.onInsertOrUpdateLogisticareCustomersCompletedDelegate == null)) {
                this.onInsertOrUpdateLogisticareCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertOrUpdateLogisticareCustomersCompleted);
            }
            base.InvokeAsync(this.onBeginInsertOrUpdateLogisticareCustomersDelegate, new object[] {
                        svClientId,
                        custList,
                        userName}, this.onEndInsertOrUpdateLogisticareCustomersDelegate, this.onInsertOrUpdateLogisticareCustomersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Single-customer counterpart of the batch call. It returns one CustomerCode instead of a
        /// collection.
        /// </summary>
        public SVModel.CustomerCode InsertOrUpdateLogisticareCustomer(out string errorMsg, int svClientId, SVModel.Customer cust, string userName) {
            return base.Channel.InsertOrUpdateLogisticareCustomer(out errorMsg, svClientId, cust, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertOrUpdateLogisticareCustomer(int svClientId, SVModel.Customer cust, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertOrUpdateLogisticareCustomer(svClientId, cust, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.CustomerCode EndInsertOrUpdateLogisticareCustomer(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndInsertOrUpdateLogisticareCustomer(out errorMsg, result);
        }
        
        /// <summary>
        /// Layout: 0 client id, 1 the Customer object, 2 userName.
        /// </summary>
        private System.IAsyncResult OnBeginInsertOrUpdateLogisticareCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SVModel.Customer cust = ((SVModel.Customer)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginInsertOrUpdateLogisticareCustomer(svClientId, cust, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is errorMsg and Results[1] is the single CustomerCode.
        /// </summary>
        private object[] OnEndInsertOrUpdateLogisticareCustomer(System.IAsyncResult result) {
            string errorMsg;
            SVModel.CustomerCode queryResult = this.EndInsertOrUpdateLogisticareCustomer(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Raises InsertOrUpdateLogisticareCustomerCompleted, the event for the singular operation.
        /// </summary>
        private void OnInsertOrUpdateLogisticareCustomerCompleted(object state) {
            if ((this.InsertOrUpdateLogisticareCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertOrUpdateLogisticareCustomerCompleted(this, new InsertOrUpdateLogisticareCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertOrUpdateLogisticareCustomerAsync(int svClientId, SVModel.Customer cust, string userName) {
            this.InsertOrUpdateLogisticareCustomerAsync(svClientId, cust, userName, null);
        }
        
        /// <summary>
        /// Same caching and dispatch sequence as the batch variant, with a single Customer in slot
        /// 1.
        /// </summary>
        public void InsertOrUpdateLogisticareCustomerAsync(int svClientId, SVModel.Customer cust, string userName, object userState) {
            if ((this.onBeginInsertOrUpdateLogisticareCustomerDelegate == null)) {
                this.onBeginInsertOrUpdateLogisticareCustomerDelegate = new BeginOperationDelegate(this.OnBeginInsertOrUpdateLogisticareCustomer);
            }
            if ((this.onEndInsertOrUpdateLogisticareCustomerDelegate == null)) {
                this.onEndInsertOrUpdateLogisticareCustomerDelegate = new EndOperationDelegate(this.OnEndInsertOrUpdateLogisticareCustomer);
            }
            if ((this.onInsertOrUpdateLogisticareCustomerCompletedDelegate == null)) {
                this.onInsertOrUpdateLogisticareCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertOrUpdateLogisticareCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginInsertOrUpdateLogisticareCustomerDelegate, new object[] {
                        svClientId,
                        cust,
                        userName}, this.onEndInsertOrUpdateLogisticareCustomerDelegate, this.onInsertOrUpdateLogisticareCustomerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. It sends a funding-source name and a user name, both strings, and returns
        /// the service's int result.
        /// </summary>
        public int InsertOrUpdateFundingSource(out string errorMsg, int svClientId, string fundingSourceName, string userName) {
            return base.Channel.InsertOrUpdateFundingSource(out errorMsg, svClientId, fundingSourceName, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertOrUpdateFundingSource(int svClientId, string fundingSourceName, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertOrUpdateFundingSource(svClientId, fundingSourceName, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndInsertOrUpdateFundingSource(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndInsertOrUpdateFundingSource(out errorMsg, result);
        }
        
        /// <summary>
        /// Layout: 0 client id, 1 fundingSourceName, 2 userName. Both names are strings, so
        /// swapping them would not throw and would send each in the other's place.
        /// </summary>
        private System.IAsyncResult OnBeginInsertOrUpdateFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string fundingSourceName = ((string)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginInsertOrUpdateFundingSource(svClientId, fundingSourceName, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Packs errorMsg at index 0 and the int result at index 1 for
        /// InsertOrUpdateFundingSourceCompletedEventArgs.
        /// </summary>
        private object[] OnEndInsertOrUpdateFundingSource(System.IAsyncResult result) {
            string errorMsg;
            int queryResult = this.EndInsertOrUpdateFundingSource(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Forwards to InsertOrUpdateFundingSourceCompleted when it has subscribers.
        /// </summary>
        private void OnInsertOrUpdateFundingSourceCompleted(object state) {
            if ((this.InsertOrUpdateFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertOrUpdateFundingSourceCompleted(this, new InsertOrUpdateFundingSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertOrUpdateFundingSourceAsync(int svClientId, string fundingSourceName, string userName) {
            this.InsertOrUpdateFundingSourceAsync(svClientId, fundingSourceName, userName, null);
        }
        
        /// <summary>
        /// Builds the three-element argument array in the order OnBeginInsertOrUpdateFundingSource
        /// reads it.
        /// </summary>
        public void InsertOrUpdateFundingSourceAsync(int svClientId, string fundingSourceName, string userName, object userState) {
            if ((this.onBeginInsertOrUpdateFundingSourceDelegate == null)) {
                this.onBeginInsertOrUpdateFundingSourceDelegate = new BeginOperationDelegate(this.OnBeginInsertOrUpdateFundingSource);
            }
            if ((this.onEndInsertOrUpdateFundingSourceDelegate == null)) {
                this.onEndInsertOrUpdateFundingSourceDelegate = new EndOperationDelegate(this.OnEndInsertOrUpdateFundingSource);
            }
            if ((this.onInsertOrUpdateFundingSourceCompletedDelegate == null)) {
                this.onInsertOrUpdateFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertOrUpdateFundingSourceCompleted);
            }
            base.InvokeAsync(this.onBeginInsertOrUpdateFundingSourceDelegate, new object[] {
                        svClientId,
                        fundingSourceName,
                        userName}, this.onEndInsertOrUpdateFundingSourceDelegate, this.onInsertOrUpdateFundingSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form with the widest signature in this group: a trip, its customer, a user name
        /// and two bool flags. It returns a bool, with errorMsg filled from the same reply.
        /// </summary>
        public bool UploadLogisticareTrip(out string errorMsg, int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips) {
            return base.Channel.UploadLogisticareTrip(out errorMsg, svClientId, trip, cust, userName, unscSchRelChange, updateEvenPerformedTrips);
        }
        
        /// <summary>
        /// Begin half. All six inputs are forwarded unchanged, and the two flags keep their order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadLogisticareTrip(int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadLogisticareTrip(svClientId, trip, cust, userName, unscSchRelChange, updateEvenPerformedTrips, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUploadLogisticareTrip(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUploadLogisticareTrip(out errorMsg, result);
        }
        
        /// <summary>
        /// Six-slot layout: 0 client id, 1 trip, 2 customer, 3 userName, 4 unscSchRelChange, 5
        /// updateEvenPerformedTrips. Slots 4 and 5 are both bool, so swapping them in
        /// UploadLogisticareTripAsync would unbox without error and silently exchange the flags'
        /// meanings.
        /// </summary>
        private System.IAsyncResult OnBeginUploadLogisticareTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SVModel.NSchTrip trip = ((SVModel.NSchTrip)(inValues[1]));
            SVModel.Customer cust = ((SVModel.Customer)(inValues[2]));
            string userName = ((string)(inValues[3]));
            bool unscSchRelChange = ((bool)(inValues[4]));
            bool updateEvenPerformedTrips = ((bool)(inValues[5]));
            return this.BeginUploadLogisticareTrip(svClientId, trip, cust, userName, unscSchRelChange, updateEvenPerformedTrips, callback, asyncState);
        }
        
        /// <summary>
        /// The bool result is boxed into index 1 after errorMsg at index 0.
        /// </summary>
        private object[] OnEndUploadLogisticareTrip(System.IAsyncResult result) {
            string errorMsg;
            bool queryResult = this.EndUploadLogisticareTrip(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    queryResult};
        }
        
        /// <summary>
        /// Raises UploadLogisticareTripCompleted with the packed results when it has subscribers.
        /// </summary>
        private void OnUploadLogisticareTripCompleted(object state) {
            if ((this.UploadLogisticareTripCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadLogisticareTripCompleted(this, new UploadLogisticareTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload. It passes all six inputs through and adds a null userState.
        /// </summary>
        public void UploadLogisticareTripAsync(int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips) {
            this.UploadLogisticareTripAsync(svClientId, trip, cust, userName, unscSchRelChange, updateEvenPerformedTrips, null);
        }
        
        /// <summary>
        /// The argument array must list the two flags in the same order as the method parameters,
        /// because their type gives no protection against a swap.
        /// </summary>
        public void UploadLogisticareTripAsync(int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips, object userState) {
            if ((this.onBeginUploadLogisticareTripDelegate == null)) {
                this.onBeginUploadLogisticareTripDelegate = new BeginOperationDelegate(this.OnBeginUploadLogisticareTrip);
            }
            if ((this.onEndUploadLogisticareTripDelegate == null)) {
                this.onEndUploadLogisticareTripDelegate = new EndOperationDelegate(this.OnEndUploadLogisticareTrip);
            }
            if ((this.onUploadLogisticareTripCompletedDelegate == null)) {
                this.onUploadLogisticareTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadLogisticareTripCompleted);
            }
            base.InvokeAsync(this.onBeginUploadLogisticareTripDelegate, new object[] {
                        svClientId,
                        trip,
                        cust,
                        userName,
                        unscSchRelChange,
                        updateEvenPerformedTrips}, this.onEndUploadLogisticareTripDelegate, this.onUploadLogisticareTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. Unlike the other operations here it has no errorMsg out parameter and
        /// returns only the int count for the given client id and Guid.
        /// </summary>
        public int NumTripCountedAgainstAuth(int svClientId, System.Guid authID) {
            return base.Channel.NumTripCountedAgainstAuth(svClientId, authID);
        }
        
        /// <summary>
        /// Begin half. The Guid is passed by value to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginNumTripCountedAgainstAuth(int svClientId, System.Guid authID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNumTripCountedAgainstAuth(svClientId, authID, callback, asyncState);
        }
        
        /// <summary>
        /// The End call takes only the IAsyncResult, because this operation has no out parameters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndNumTripCountedAgainstAuth(System.IAsyncResult result) {
            return base.Channel.EndNumTripCountedAgainstAuth(result);
        }
        
        /// <summary>
        /// Layout: 0 int client id, 1 Guid. A Guid is a value type, so it unboxes only from a boxed
        /// Guid, not from a string form of one.
        /// </summary>
        private System.IAsyncResult OnBeginNumTripCountedAgainstAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid authID = ((System.Guid)(inValues[1]));
            return this.BeginNumTripCountedAgainstAuth(svClientId, authID, callback, asyncState);
        }
        
        /// <summary>
        /// With no out parameters, Results holds a single element: the count at index 0.
        /// </summary>
        private object[] OnEndNumTripCountedAgainstAuth(System.IAsyncResult result) {
            int queryResult = this.EndNumTripCountedAgainstAuth(result);
            return new object[] {
                    queryResult};
        }
        
        /// <summary>
        /// Raises NumTripCountedAgainstAuthCompleted with that one-element Results array.
        /// </summary>
        private void OnNumTripCountedAgainstAuthCompleted(object state) {
            if ((this.NumTripCountedAgainstAuthCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.NumTripCountedAgainstAuthCompleted(this, new NumTripCountedAgainstAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the overload that takes a userState, passing null.
        /// </summary>
        public void NumTripCountedAgainstAuthAsync(int svClientId, System.Guid authID) {
            this.NumTripCountedAgainstAuthAsync(svClientId, authID, null);
        }
    }
}
