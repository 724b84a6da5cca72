/*
 * Client-side wrappers for a set of remote reporting-service operations. Each operation can be
 * called in three ways: a blocking call that forwards to the WCF channel, a Begin/End pair over
 * the channel's asynchronous methods, and an event-based Async method built on
 * ClientBase.InvokeAsync. On the event-based path, the Async method packs its arguments into an
 * object array. A private OnBegin helper unpacks them by position and calls Begin, an OnEnd helper
 * calls End and packs the reply (error message first where the operation has one), and an
 * OnCompleted helper raises the matching Completed event. The three delegates per operation are
 * cached in instance fields on first use and shared by every later call on this client.
 */
namespace CymeVel.ReportService {
    using System.ServiceModel;
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Starts the employee-signature request without blocking, so the reply arrives through the
        /// completion callback rather than as a return value. userState comes back unchanged in the
        /// completed event args, which lets a caller match replies to requests that overlap.
        /// </summary>
        public void GetEmployeeSignaturesAsync(string token, int svClientId, int employeeId, object userState) {
            // Each of the three delegates is built only while its field is still null and is then
            // kept. Repeated calls reuse the same instances instead of allocating new ones each
            // time.
            if ((this.onBeginGetEmployeeSignaturesDelegate == null)) {
                this.onBeginGetEmployeeSignaturesDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetEmployeeSignatures);
            }
            if ((this.onEndGetEmployeeSignaturesDelegate == null)) {
                this.onEndGetEmployeeSignaturesDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetEmployeeSignatures);
            }
            if ((this.onGetEmployeeSignaturesCompletedDelegate == null)) {
                this.onGetEmployeeSignaturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeSignaturesCompleted);
            }
            // InvokeAsync calls the begin delegate with this array and later the end delegate. It
            // then posts the completion callback through the synchronization context captured when
            // the operation started, so handlers usually run on the starting thread, such as a UI
            // thread. The order token, svClientId, employeeId is the order the begin helper reads
            // back by index.
            base.InvokeAsync(this.onBeginGetEmployeeSignaturesDelegate, new object[] {
                        token,
                        svClientId,
                        employeeId}, this.onEndGetEmployeeSignaturesDelegate, this.onGetEmployeeSignaturesCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the service replies. Communication failures and service faults come out of
        /// the channel call as exceptions, not as a null result.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareCompletedTrip> GetLogisticareCompletedTrips(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime) {
            return base.Channel.GetLogisticareCompletedTrips(token, svClientId, tripGUIDList, useArriveTime);
        }
        
        /// <summary>
        /// Marked Advanced so editors hide it from default completion lists. Together with
        /// EndGetLogisticareCompletedTrips it forms the IAsyncResult pair that the event-based path
        /// is built on: the callback fires when the reply is ready, and asyncState rides along on
        /// the IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLogisticareCompletedTrips(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogisticareCompletedTrips(token, svClientId, tripGUIDList, useArriveTime, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from the matching Begin call and returns the trip list. Any error
        /// from the call is rethrown here, so End must run even when only the error matters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareCompletedTrip> EndGetLogisticareCompletedTrips(System.IAsyncResult result) {
            return base.Channel.EndGetLogisticareCompletedTrips(result);
        }
        
        /// <summary>
        /// Serves only as the begin delegate for InvokeAsync. Indexes 0 to 3 mirror the array built
        /// in GetLogisticareCompletedTripsAsync. Unboxing an element as the wrong type, for example
        /// reading a boxed bool where an int is expected, throws InvalidCastException before any
        /// request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetLogisticareCompletedTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            bool useArriveTime = ((bool)(inValues[3]));
            return this.BeginGetLogisticareCompletedTrips(token, svClientId, tripGUIDList, useArriveTime, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array, so the completed event args see
        /// the trip list at Results index 0. If End throws, InvokeAsync catches the exception and
        /// reports it as Error instead of producing results.
        /// </summary>
        private object[] OnEndGetLogisticareCompletedTrips(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareCompletedTrip> retVal = this.EndGetLogisticareCompletedTrips(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the completion callback, with state being the InvokeAsyncCompletedEventArgs that
        /// InvokeAsync built. When no handler is subscribed, the reply and any error are discarded
        /// without notice.
        /// </summary>
        private void OnGetLogisticareCompletedTripsCompleted(object state) {
            if ((this.GetLogisticareCompletedTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // The sender passed is this client instance, so one handler attached to several
                // clients can tell them apart.
                this.GetLogisticareCompletedTripsCompleted(this, new GetLogisticareCompletedTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Handlers then can't tell overlapping
        /// requests apart from the event args alone.
        /// </summary>
        public void GetLogisticareCompletedTripsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime) {
            this.GetLogisticareCompletedTripsAsync(token, svClientId, tripGUIDList, useArriveTime, null);
        }
        
        /// <summary>
        /// Follows the same lazy-delegate and InvokeAsync sequence as the other Async methods. The
        /// four arguments are boxed in exactly the order OnBeginGetLogisticareCompletedTrips
        /// unpacks them: token, svClientId, tripGUIDList, useArriveTime.
        /// </summary>
        public void GetLogisticareCompletedTripsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime, object userState) {
            if ((this.onBeginGetLogisticareCompletedTripsDelegate == null)) {
                this.onBeginGetLogisticareCompletedTripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetLogisticareCompletedTrips);
            }
            if ((this.onEndGetLogisticareCompletedTripsDelegate == null)) {
                this.onEndGetLogisticareCompletedTripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetLogisticareCompletedTrips);
            }
            if ((this.onGetLogisticareCompletedTripsCompletedDelegate == null)) {
                this.onGetLogisticareCompletedTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLogisticareCompletedTripsCompleted);
            }
            base.InvokeAsync(this.onBeginGetLogisticareCompletedTripsDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUIDList,
                        useArriveTime}, this.onEndGetLogisticareCompletedTripsDelegate, this.onGetLogisticareCompletedTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the trip from the service and, through the out parameter, the error message
        /// text. The channel call fills errorMsg, so it is assigned whenever this method returns
        /// normally.
        /// </summary>
        public SVModel.NSchTrip InsertBreak(out string errorMsg, string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId) {
            return base.Channel.InsertBreak(out errorMsg, wcfToken, svClientId, runId, breakMinutes, userName, breakStartTime, beforeServiceId);
        }
        
        /// <summary>
        /// The begin form has no errorMsg parameter, because an out value can't exist until the
        /// reply has arrived. The message comes back only from EndInsertBreak.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertBreak(string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertBreak(wcfToken, svClientId, runId, breakMinutes, userName, breakStartTime, beforeServiceId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginInsertBreak call, yielding the error message through the out parameter
        /// and the trip as the return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchTrip EndInsertBreak(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndInsertBreak(out errorMsg, result);
        }
        
        /// <summary>
        /// Unpacks seven arguments by position. breakMinutes is boxed as a double because
        /// InsertBreakAsync declares it double: a caller passing 30 has it converted to 30.0 before
        /// boxing, so the cast here succeeds. A boxed int at index 3 would make this cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginInsertBreak(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string wcfToken = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            double breakMinutes = ((double)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string breakStartTime = ((string)(inValues[5]));
            // beforeServiceId is the last element, index 6, matching its place at the end of the
            // array in InsertBreakAsync.
            int beforeServiceId = ((int)(inValues[6]));
            return this.BeginInsertBreak(wcfToken, svClientId, runId, breakMinutes, userName, breakStartTime, beforeServiceId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the out value before the return value, so Results[0] is errorMsg and Results[1] is
        /// the trip. Anything that reads Results by position depends on this order.
        /// </summary>
        private object[] OnEndInsertBreak(System.IAsyncResult result) {
            string errorMsg;
            SVModel.NSchTrip retVal = this.EndInsertBreak(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for InsertBreak. It does nothing when InsertBreakCompleted has no
        /// subscribers, so an error from the service then goes unseen.
        /// </summary>
        private void OnInsertBreakCompleted(object state) {
            if ((this.InsertBreakCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertBreakCompleted(this, new InsertBreakCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void InsertBreakAsync(string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId) {
            this.InsertBreakAsync(wcfToken, svClientId, runId, breakMinutes, userName, breakStartTime, beforeServiceId, null);
        }
        
        /// <summary>
        /// breakStartTime travels as a string and is neither parsed nor checked on this side, so
        /// any format problem shows up only in the service's reply.
        /// </summary>
        public void InsertBreakAsync(string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId, object userState) {
            if ((this.onBeginInsertBreakDelegate == null)) {
                this.onBeginInsertBreakDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginInsertBreak);
            }
            if ((this.onEndInsertBreakDelegate == null)) {
                this.onEndInsertBreakDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndInsertBreak);
            }
            if ((this.onInsertBreakCompletedDelegate == null)) {
                this.onInsertBreakCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertBreakCompleted);
            }
            // The seven values are boxed in the order OnBeginInsertBreak reads them, with
            // breakMinutes at index 3 as a double.
            base.InvokeAsync(this.onBeginInsertBreakDelegate, new object[] {
                        wcfToken,
                        svClientId,
                        runId,
                        breakMinutes,
                        userName,
                        breakStartTime,
                        beforeServiceId}, this.onEndInsertBreakDelegate, this.onInsertBreakCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's bool result, with errorMsg filled through the out parameter. The
        /// trip is identified by its Guid, and userName is sent along with the request.
        /// </summary>
        public bool ChangeTripCustomerId(out string errorMsg, string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName) {
            return base.Channel.ChangeTripCustomerId(out errorMsg, wcfToken, svClientId, tripGUID, newCustomerId, userName);
        }
        
        /// <summary>
        /// Begin half of the asynchronous pair. errorMsg is not part of the request and is read
        /// back only through EndChangeTripCustomerId.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeTripCustomerId(string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeTripCustomerId(wcfToken, svClientId, tripGUID, newCustomerId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool result and sets errorMsg from the completed call, rethrowing any error
        /// that occurred.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndChangeTripCustomerId(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndChangeTripCustomerId(out errorMsg, result);
        }
        
        /// <summary>
        /// Index 2 holds a boxed Guid, which is a value type, so it unboxes only as Guid. The order
        /// of all five elements matches ChangeTripCustomerIdAsync.
        /// </summary>
        private System.IAsyncResult OnBeginChangeTripCustomerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string wcfToken = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            int newCustomerId = ((int)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginChangeTripCustomerId(wcfToken, svClientId, tripGUID, newCustomerId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is errorMsg and Results[1] is the boxed bool, the same out-first layout used
        /// by the other operations that have an error message.
        /// </summary>
        private object[] OnEndChangeTripCustomerId(System.IAsyncResult result) {
            string errorMsg;
            bool retVal = this.EndChangeTripCustomerId(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for ChangeTripCustomerId. The reply is dropped when no handler is
        /// attached.
        /// </summary>
        private void OnChangeTripCustomerIdCompleted(object state) {
            if ((this.ChangeTripCustomerIdCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeTripCustomerIdCompleted(this, new ChangeTripCustomerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void ChangeTripCustomerIdAsync(string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName) {
            this.ChangeTripCustomerIdAsync(wcfToken, svClientId, tripGUID, newCustomerId, userName, null);
        }
        
        /// <summary>
        /// Builds the three delegates on first use, then hands the five boxed arguments to
        /// InvokeAsync in the order OnBeginChangeTripCustomerId unpacks them.
        /// </summary>
        public void ChangeTripCustomerIdAsync(string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName, object userState) {
            if ((this.onBeginChangeTripCustomerIdDelegate == null)) {
                this.onBeginChangeTripCustomerIdDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginChangeTripCustomerId);
            }
            if ((this.onEndChangeTripCustomerIdDelegate == null)) {
                this.onEndChangeTripCustomerIdDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndChangeTripCustomerId);
            }
            if ((this.onChangeTripCustomerIdCompletedDelegate == null)) {
                this.onChangeTripCustomerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeTripCustomerIdCompleted);
            }
            base.InvokeAsync(this.onBeginChangeTripCustomerIdDelegate, new object[] {
                        wcfToken,
                        svClientId,
                        tripGUID,
                        newCustomerId,
                        userName}, this.onEndChangeTripCustomerIdDelegate, this.onChangeTripCustomerIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike most operations here, this one takes no token and returns nothing. The two dates
        /// are strings that are passed without parsing, so their format is left to the service, and
        /// failures surface only as exceptions from the channel.
        /// </summary>
        public void UpdateRunCharges(int svClientId, string fromDate, string toDate, string userName) {
            base.Channel.UpdateRunCharges(svClientId, fromDate, toDate, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRunCharges(int svClientId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunCharges(svClientId, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns nothing, but must still be called to finish the operation and to rethrow any
        /// error from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateRunCharges(System.IAsyncResult result) {
            base.Channel.EndUpdateRunCharges(result);
        }
        
        /// <summary>
        /// svClientId sits at index 0 here, not at index 1 as in the token-taking operations. This
        /// matches the array built in UpdateRunChargesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateRunCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string fromDate = ((string)(inValues[1]));
            string toDate = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateRunCharges(svClientId, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// With no reply value, it returns null as the result array. The End call still runs so
        /// that an error from the service reaches InvokeAsync and then the Error property.
        /// </summary>
        private object[] OnEndUpdateRunCharges(System.IAsyncResult result) {
            this.EndUpdateRunCharges(result);
            return null;
        }
        
        private void OnUpdateRunChargesCompleted(object state) {
            if ((this.UpdateRunChargesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Uses the plain AsyncCompletedEventArgs because there are no results. Handlers
                // get only Error, Cancelled and UserState.
                this.UpdateRunChargesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void UpdateRunChargesAsync(int svClientId, string fromDate, string toDate, string userName) {
            this.UpdateRunChargesAsync(svClientId, fromDate, toDate, userName, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use and boxes svClientId, fromDate, toDate and userName in
        /// that order for OnBeginUpdateRunCharges.
        /// </summary>
        public void UpdateRunChargesAsync(int svClientId, string fromDate, string toDate, string userName, object userState) {
            if ((this.onBeginUpdateRunChargesDelegate == null)) {
                this.onBeginUpdateRunChargesDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginUpdateRunCharges);
            }
            if ((this.onEndUpdateRunChargesDelegate == null)) {
                this.onEndUpdateRunChargesDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndUpdateRunCharges);
            }
            if ((this.onUpdateRunChargesCompletedDelegate == null)) {
                this.onUpdateRunChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunChargesCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateRunChargesDelegate, new object[] {
                        svClientId,
                        fromDate,
                        toDate,
                        userName}, this.onEndUpdateRunChargesDelegate, this.onUpdateRunChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a list of strings for the given trips, with errorMsg filled through the out
        /// parameter. useTemplatePrefix is passed straight through to the service.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> GetNotifyPreview(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix) {
            return base.Channel.GetNotifyPreview(out errorMsg, token, svClientId, tripGUIDList, useTemplatePrefix);
        }
        
        /// <summary>
        /// Begin half of the preview request. The error message is not sent and comes back only
        /// from EndGetNotifyPreview.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNotifyPreview(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNotifyPreview(token, svClientId, tripGUIDList, useTemplatePrefix, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string list and sets errorMsg from the completed call, rethrowing any error
        /// that occurred.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<string> EndGetNotifyPreview(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetNotifyPreview(out errorMsg, result);
        }
        
        /// <summary>
        /// Unpacks four arguments in the order GetNotifyPreviewAsync packs them. The trip list sits
        /// at index 2 and the template prefix at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginGetNotifyPreview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            string useTemplatePrefix = ((string)(inValues[3]));
            return this.BeginGetNotifyPreview(token, svClientId, tripGUIDList, useTemplatePrefix, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is errorMsg and Results[1] is the list of strings, so code reading Results by
        /// position depends on this order.
        /// </summary>
        private object[] OnEndGetNotifyPreview(System.IAsyncResult result) {
            string errorMsg;
            System.Collections.ObjectModel.ObservableCollection<string> retVal = this.EndGetNotifyPreview(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetNotifyPreview. The reply is discarded when no handler is
        /// subscribed.
        /// </summary>
        private void OnGetNotifyPreviewCompleted(object state) {
            if ((this.GetNotifyPreviewCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNotifyPreviewCompleted(this, new GetNotifyPreviewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void GetNotifyPreviewAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix) {
            this.GetNotifyPreviewAsync(token, svClientId, tripGUIDList, useTemplatePrefix, null);
        }
        
        /// <summary>
        /// Same lazy-delegate setup as the other operations, then InvokeAsync with the four
        /// arguments in begin-helper order.
        /// </summary>
        public void GetNotifyPreviewAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix, object userState) {
            if ((this.onBeginGetNotifyPreviewDelegate == null)) {
                this.onBeginGetNotifyPreviewDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetNotifyPreview);
            }
            if ((this.onEndGetNotifyPreviewDelegate == null)) {
                this.onEndGetNotifyPreviewDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetNotifyPreview);
            }
            if ((this.onGetNotifyPreviewCompletedDelegate == null)) {
                this.onGetNotifyPreviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNotifyPreviewCompleted);
            }
            base.InvokeAsync(this.onBeginGetNotifyPreviewDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUIDList,
                        useTemplatePrefix}, this.onEndGetNotifyPreviewDelegate, this.onGetNotifyPreviewCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns a single string and has no errorMsg out parameter. Any message text therefore
        /// has to arrive in that string, or the failure arrives as an exception.
        /// </summary>
        public string SendAllTestNotifications(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix) {
            return base.Channel.SendAllTestNotifications(token, svClientId, customerId, toPhoneNumber, toEmail, tripGUIDList, previewNotificationType, useTemplatePrefix);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendAllTestNotifications(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendAllTestNotifications(token, svClientId, customerId, toPhoneNumber, toEmail, tripGUIDList, previewNotificationType, useTemplatePrefix, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendAllTestNotifications(System.IAsyncResult result) {
            return base.Channel.EndSendAllTestNotifications(result);
        }

        /// <summary>
        /// Unpacks eight positional arguments. toPhoneNumber and toEmail are neighbouring strings,
        /// and so are previewNotificationType and useTemplatePrefix. Swapping either pair in the
        /// packing array would still unbox without error but would send the values to the wrong
        /// parameters.
        /// </summary>
        private System.IAsyncResult OnBeginSendAllTestNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            string toPhoneNumber = ((string)(inValues[3]));
            string toEmail = ((string)(inValues[4]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[5]));
            string previewNotificationType = ((string)(inValues[6]));
            string useTemplatePrefix = ((string)(inValues[7]));
            return this.BeginSendAllTestNotifications(token, svClientId, customerId, toPhoneNumber, toEmail, tripGUIDList, previewNotificationType, useTemplatePrefix, callback, asyncState);
        }

        /// <summary>
        /// Wraps the returned string as the only result, at Results index 0.
        /// </summary>
        private object[] OnEndSendAllTestNotifications(System.IAsyncResult result) {
            string retVal = this.EndSendAllTestNotifications(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for SendAllTestNotifications. When nothing is subscribed, the
        /// returned string and any error are lost.
        /// </summary>
        private void OnSendAllTestNotificationsCompleted(object state) {
            if ((this.SendAllTestNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendAllTestNotificationsCompleted(this, new SendAllTestNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void SendAllTestNotificationsAsync(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix) {
            this.SendAllTestNotificationsAsync(token, svClientId, customerId, toPhoneNumber, toEmail, tripGUIDList, previewNotificationType, useTemplatePrefix, null);
        }

        /// <summary>
        /// Caches the delegates on first use and boxes all eight arguments in the order
        /// OnBeginSendAllTestNotifications reads them.
        /// </summary>
        public void SendAllTestNotificationsAsync(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix, object userState) {
            if ((this.onBeginSendAllTestNotificationsDelegate == null)) {
                this.onBeginSendAllTestNotificationsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginSendAllTestNotifications);
            }
            if ((this.onEndSendAllTestNotificationsDelegate == null)) {
                this.onEndSendAllTestNotificationsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndSendAllTestNotifications);
            }
            if ((this.onSendAllTestNotificationsCompletedDelegate == null)) {
                this.onSendAllTestNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendAllTestNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginSendAllTestNotificationsDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        toPhoneNumber,
                        toEmail,
                        tripGUIDList,
                        previewNotificationType,
                        useTemplatePrefix}, this.onEndSendAllTestNotificationsDelegate, this.onSendAllTestNotificationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a list of customer ids together with one settingType and one updVal in a single
        /// request. The bool result and errorMsg both come from the service.
        /// </summary>
        public bool UpdateCustomersNotificationSetting(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal) {
            return base.Channel.UpdateCustomersNotificationSetting(out errorMsg, token, svClientId, customerIdList, settingType, updVal);
        }

        /// <summary>
        /// Begin half of the setting update. errorMsg is read back only through
        /// EndUpdateCustomersNotificationSetting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCustomersNotificationSetting(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCustomersNotificationSetting(token, svClientId, customerIdList, settingType, updVal, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateCustomersNotificationSetting(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateCustomersNotificationSetting(out errorMsg, result);
        }

        /// <summary>
        /// settingType arrives as a boxed enum. Unboxing accepts the enum type or its underlying
        /// integral type, so the value packed by the Async method must stay typed as
        /// SVModel.Customer.NotificationSetting or that integral type.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCustomersNotificationSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> customerIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            SVModel.Customer.NotificationSetting settingType = ((SVModel.Customer.NotificationSetting)(inValues[3]));
            bool updVal = ((bool)(inValues[4]));
            return this.BeginUpdateCustomersNotificationSetting(token, svClientId, customerIdList, settingType, updVal, callback, asyncState);
        }

        /// <summary>
        /// Results[0] is errorMsg and Results[1] is the boxed bool, following the out-first layout.
        /// </summary>
        private object[] OnEndUpdateCustomersNotificationSetting(System.IAsyncResult result) {
            string errorMsg;
            bool retVal = this.EndUpdateCustomersNotificationSetting(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// Completion callback for UpdateCustomersNotificationSetting. It does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnUpdateCustomersNotificationSettingCompleted(object state) {
            if ((this.UpdateCustomersNotificationSettingCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCustomersNotificationSettingCompleted(this, new UpdateCustomersNotificationSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState to the overload that takes one.
        /// </summary>
        public void UpdateCustomersNotificationSettingAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal) {
            this.UpdateCustomersNotificationSettingAsync(token, svClientId, customerIdList, settingType, updVal, null);
        }

        /// <summary>
        /// Builds the three delegates on first use and then boxes token, svClientId,
        /// customerIdList, settingType and updVal in begin-helper order.
        /// </summary>
        public void UpdateCustomersNotificationSettingAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal, object userState) {
            if ((this.onBeginUpdateCustomersNotificationSettingDelegate == null)) {
                this.onBeginUpdateCustomersNotificationSettingDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginUpdateCustomersNotificationSetting);
            }
            if ((this.onEndUpdateCustomersNotificationSettingDelegate == null)) {
                this.onEndUpdateCustomersNotificationSettingDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndUpdateCustomersNotificationSetting);
            }
            if ((this.onUpdateCustomersNotificationSettingCompletedDelegate == null)) {
                this.onUpdateCustomersNotificationSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCustomersNotificationSettingCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateCustomersNotificationSettingDelegate, new object[] {
                        token,
                        svClientId,
                        customerIdList,
                        settingType,
                        updVal}, this.onEndUpdateCustomersNotificationSettingDelegate, this.onUpdateCustomersNotificationSettingCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns one string from the service with no errorMsg out parameter. serviceDate is
        /// handed to the channel without any change to its value or Kind on this side.
        /// </summary>
        public string ProcessNextDayNotificationsByCustomers(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix) {
            return base.Channel.ProcessNextDayNotificationsByCustomers(token, svClientId, serviceDate, customerIdList, notificationType, userName, useTemplatePrefix);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginProcessNextDayNotificationsByCustomers(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProcessNextDayNotificationsByCustomers(token, svClientId, serviceDate, customerIdList, notificationType, userName, useTemplatePrefix, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndProcessNextDayNotificationsByCustomers(System.IAsyncResult result) {
            return base.Channel.EndProcessNextDayNotificationsByCustomers(result);
        }

        /// <summary>
        /// Index 2 unboxes as DateTime and index 3 as the list of int customer ids. The three
        /// trailing strings follow in the order notificationType, userName, useTemplatePrefix.
        /// </summary>
        private System.IAsyncResult OnBeginProcessNextDayNotificationsByCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime serviceDate = ((System.DateTime)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<int> customerIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[3]));
            string notificationType = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            string useTemplatePrefix = ((string)(inValues[6]));
            return this.BeginProcessNextDayNotificationsByCustomers(token, svClientId, serviceDate, customerIdList, notificationType, userName, useTemplatePrefix, callback, asyncState);
        }

        /// <summary>
        /// Wraps the returned string as the only result, at Results index 0.
        /// </summary>
        private object[] OnEndProcessNextDayNotificationsByCustomers(System.IAsyncResult result) {
            string retVal = this.EndProcessNextDayNotificationsByCustomers(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for ProcessNextDayNotificationsByCustomers. The reply is dropped
        /// when no handler is subscribed.
        /// </summary>
        private void OnProcessNextDayNotificationsByCustomersCompleted(object state) {
            if ((this.ProcessNextDayNotificationsByCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.ProcessNextDayNotificationsByCustomersCompleted(this, new ProcessNextDayNotificationsByCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState to the overload that takes one, so overlapping runs can't be
        /// told apart from the event args.
        /// </summary>
        public void ProcessNextDayNotificationsByCustomersAsync(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix) {
            this.ProcessNextDayNotificationsByCustomersAsync(token, svClientId, serviceDate, customerIdList, notificationType, userName, useTemplatePrefix, null);
        }
    }
}
