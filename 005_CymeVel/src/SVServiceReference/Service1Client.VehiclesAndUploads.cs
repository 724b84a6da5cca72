/*
 * Forwards a WCF service's operations on work days, vehicles, a daily task, trip billing, service
 * comments and customer, space-type and capacity uploads to the channel that ClientBase holds.
 * Most operations appear in three forms: a blocking call, a Begin/End pair in the IAsyncResult
 * pattern, and an event-based XxxAsync method. The event-based form packs its arguments into an
 * object array and passes it, with three cached delegates, to InvokeAsync. InvokeAsync then calls
 * the OnBegin helper to unpack the array and start the Begin call, the OnEnd helper to finish the
 * call and pack its values, and the OnCompleted helper to raise the Completed event. Array
 * positions are the only link between these steps, so each packing order must match its unpacking
 * order.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// InvokeAsync calls this with the array built in UpdateServiceWorkDayAsync. Index 0 is the
        /// token, 1 the client id, 2 the work day and 3 the user name. Each element is cast, not
        /// converted, so reordering that array makes these casts throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateServiceWorkDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing succeeds only if the element is a boxed int; a boxed long or a null in this
            // slot throws instead of being converted.
            int svClientId = ((int)(inValues[1]));
            SVModel.ServiceWorkDay workDay = ((SVModel.ServiceWorkDay)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateServiceWorkDay(token, svClientId, workDay, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no return value and no out values, so null is handed back as the
        /// result array. A service fault is raised by the End call here, and InvokeAsync reports it
        /// to the Completed event as Error.
        /// </summary>
        private object[] OnEndUpdateServiceWorkDay(System.IAsyncResult result) {
            this.EndUpdateServiceWorkDay(result);
            return null;
        }
        
        /// <summary>
        /// InvokeAsync posts this through the synchronization context that was current when
        /// UpdateServiceWorkDayAsync was called. When no handler is subscribed, the outcome of the
        /// call, including any error, is silently dropped.
        /// </summary>
        private void OnUpdateServiceWorkDayCompleted(object state) {
            if ((this.UpdateServiceWorkDayCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // The plain AsyncCompletedEventArgs is enough because there is nothing to return;
                // handlers should check e.Error before treating the update as done.
                this.UpdateServiceWorkDayCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state, so handlers of overlapping calls cannot tell them apart
        /// through e.UserState.
        /// </summary>
        public void UpdateServiceWorkDayAsync(string token, int svClientId, SVModel.ServiceWorkDay workDay, string userName) {
            this.UpdateServiceWorkDayAsync(token, svClientId, workDay, userName, null);
        }

        public void UpdateServiceWorkDayAsync(string token, int svClientId, SVModel.ServiceWorkDay workDay, string userName, object userState)
        {
            // Each of the three delegates is created on the first call and kept in a field, so
            // later calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginUpdateServiceWorkDayDelegate == null))
            {
                this.onBeginUpdateServiceWorkDayDelegate = new BeginOperationDelegate(this.OnBeginUpdateServiceWorkDay);
            }
            if ((this.onEndUpdateServiceWorkDayDelegate == null))
            {
                this.onEndUpdateServiceWorkDayDelegate = new EndOperationDelegate(this.OnEndUpdateServiceWorkDay);
            }
            if ((this.onUpdateServiceWorkDayCompletedDelegate == null))
            {
                this.onUpdateServiceWorkDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServiceWorkDayCompleted);
            }
            // This element order fixes the indices that OnBeginUpdateServiceWorkDay reads.
            // userState travels separately and comes back to the handler as e.UserState.
            InvokeAsync(this.onBeginUpdateServiceWorkDayDelegate, new object[] {
                        token,
                        svClientId,
                        workDay,
                        userName}, this.onEndUpdateServiceWorkDayDelegate, this.onUpdateServiceWorkDayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The blocking form returns the service's bool result and, through the out parameter, the
        /// error message the service reports alongside it.
        /// </summary>
        public bool UpdateServiceWorkDayInActive(out string errorMessage, string token, int svClientId, int workDayId, bool isInActive, string userName) {
            return base.Channel.UpdateServiceWorkDayInActive(out errorMessage, token, svClientId, workDayId, isInActive, userName);
        }
        
        /// <summary>
        /// The IAsyncResult returned here must later be passed to EndUpdateServiceWorkDayInActive
        /// to obtain the bool and the error message. The attribute only hides the member from basic
        /// editor member lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServiceWorkDayInActive(string token, int svClientId, int workDayId, bool isInActive, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateServiceWorkDayInActive(token, svClientId, workDayId, isInActive, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateServiceWorkDayInActive(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateServiceWorkDayInActive(out errorMessage, result);
        }
        
        /// <summary>
        /// Reads five slots in the order UpdateServiceWorkDayInActiveAsync packs them: token,
        /// client id, work-day id, flag, user name.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateServiceWorkDayInActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int workDayId = ((int)(inValues[2]));
            // A null at index 3 throws NullReferenceException on unboxing instead of being read as
            // false.
            bool isInActive = ((bool)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginUpdateServiceWorkDayInActive(token, svClientId, workDayId, isInActive, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateServiceWorkDayInActive(System.IAsyncResult result) {
            // Starts at default(string), which is null, and is overwritten by the End call's out
            // argument.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateServiceWorkDayInActive(out errorMessage, result);
            // Out values come first and the return value last, so Results[0] holds the error
            // message and Results[1] holds the boxed bool.
            return new object[] {
                    errorMessage,
                    retVal};
        }

        private void OnUpdateServiceWorkDayInActiveCompleted(object state)
        {
            if ((this.UpdateServiceWorkDayInActiveCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Results is handed unchanged to the typed event args. If the call failed, Error
                // is set, and Results may be null rather than holding the message and flag.
                this.UpdateServiceWorkDayInActiveCompleted(this, new UpdateServiceWorkDayInActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateServiceWorkDayInActiveAsync(string token, int svClientId, int workDayId, bool isInActive, string userName) {
            this.UpdateServiceWorkDayInActiveAsync(token, svClientId, workDayId, isInActive, userName, null);
        }
        
        /// <summary>
        /// The five arguments are packed below in the same order that
        /// OnBeginUpdateServiceWorkDayInActive unpacks them.
        /// </summary>
        public void UpdateServiceWorkDayInActiveAsync(string token, int svClientId, int workDayId, bool isInActive, string userName, object userState) {
            if ((this.onBeginUpdateServiceWorkDayInActiveDelegate == null)) {
                this.onBeginUpdateServiceWorkDayInActiveDelegate = new BeginOperationDelegate(this.OnBeginUpdateServiceWorkDayInActive);
            }
            if ((this.onEndUpdateServiceWorkDayInActiveDelegate == null)) {
                this.onEndUpdateServiceWorkDayInActiveDelegate = new EndOperationDelegate(this.OnEndUpdateServiceWorkDayInActive);
            }
            if ((this.onUpdateServiceWorkDayInActiveCompletedDelegate == null)) {
                this.onUpdateServiceWorkDayInActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServiceWorkDayInActiveCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateServiceWorkDayInActiveDelegate, new object[] {
                        token,
                        svClientId,
                        workDayId,
                        isInActive,
                        userName}, this.onEndUpdateServiceWorkDayInActiveDelegate, this.onUpdateServiceWorkDayInActiveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service returns the vehicle collection for the given client id.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> GetVehicles(string token, int svClientId) {
            return base.Channel.GetVehicles(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVehicles(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicles(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a BeginGetVehicles call and returns the collection the service sent back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> EndGetVehicles(System.IAsyncResult result) {
            return base.Channel.EndGetVehicles(result);
        }
        
        /// <summary>
        /// Index 0 is the token and index 1 the client id, matching the two-element array built in
        /// GetVehiclesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetVehicles(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// The single return value becomes Results[0], and the one-element array is what reaches
        /// GetVehiclesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetVehicles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> retVal = this.EndGetVehicles(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Like the other completion helpers, this does nothing when no handler is subscribed, so
        /// the fetched collection is then discarded.
        /// </summary>
        private void OnGetVehiclesCompleted(object state)
        {
            if ((this.GetVehiclesCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehiclesCompleted(this, new GetVehiclesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehiclesAsync(string token, int svClientId) {
            this.GetVehiclesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Without a caller-supplied userState, handlers get null for e.UserState.
        /// </summary>
        public void GetVehiclesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetVehiclesDelegate == null)) {
                this.onBeginGetVehiclesDelegate = new BeginOperationDelegate(this.OnBeginGetVehicles);
            }
            if ((this.onEndGetVehiclesDelegate == null)) {
                this.onEndGetVehiclesDelegate = new EndOperationDelegate(this.OnEndGetVehicles);
            }
            if ((this.onGetVehiclesCompletedDelegate == null)) {
                this.onGetVehiclesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehiclesCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehiclesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetVehiclesDelegate, this.onGetVehiclesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of one vehicle, selected by vehicleId within the given client id.
        /// </summary>
        public SVModel.Vehicle GetSpecificVehicle(string token, int svClientId, int vehicleId) {
            return base.Channel.GetSpecificVehicle(token, svClientId, vehicleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpecificVehicle(string token, int svClientId, int vehicleId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpecificVehicle(token, svClientId, vehicleId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.Vehicle EndGetSpecificVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetSpecificVehicle(result);
        }
        
        /// <summary>
        /// Unpacks three slots (token, client id, vehicle id) in the order GetSpecificVehicleAsync
        /// puts them.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpecificVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int vehicleId = ((int)(inValues[2]));
            return this.BeginGetSpecificVehicle(token, svClientId, vehicleId, callback, asyncState);
        }
        
        /// <summary>
        /// The vehicle is boxed into Results[0]; because it is a reference type, a null from the
        /// service passes through as a null element.
        /// </summary>
        private object[] OnEndGetSpecificVehicle(System.IAsyncResult result) {
            SVModel.Vehicle retVal = this.EndGetSpecificVehicle(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSpecificVehicleCompleted(object state)
        {
            if ((this.GetSpecificVehicleCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is passed on as it is; on failure, handlers should rely on e.Error
                // rather than the results.
                this.GetSpecificVehicleCompleted(this, new GetSpecificVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSpecificVehicleAsync(string token, int svClientId, int vehicleId) {
            this.GetSpecificVehicleAsync(token, svClientId, vehicleId, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate caching as the other operations, then starts the call
        /// through InvokeAsync.
        /// </summary>
        public void GetSpecificVehicleAsync(string token, int svClientId, int vehicleId, object userState) {
            if ((this.onBeginGetSpecificVehicleDelegate == null)) {
                this.onBeginGetSpecificVehicleDelegate = new BeginOperationDelegate(this.OnBeginGetSpecificVehicle);
            }
            if ((this.onEndGetSpecificVehicleDelegate == null)) {
                this.onEndGetSpecificVehicleDelegate = new EndOperationDelegate(this.OnEndGetSpecificVehicle);
            }
            if ((this.onGetSpecificVehicleCompletedDelegate == null)) {
                this.onGetSpecificVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpecificVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetSpecificVehicleDelegate, new object[] {
                        token,
                        svClientId,
                        vehicleId}, this.onEndGetSpecificVehicleDelegate, this.onGetSpecificVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends only the token and client id; the operation returns nothing to the client.
        /// </summary>
        public void DoDailyTask(string token, int svClientId) {
            base.Channel.DoDailyTask(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoDailyTask(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoDailyTask(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDoDailyTask(System.IAsyncResult result) {
            base.Channel.EndDoDailyTask(result);
        }
        
        /// <summary>
        /// Two slots, token then client id, as built in DoDailyTaskAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDoDailyTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginDoDailyTask(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there are no result values; any fault from the End call is still
        /// reported to the handler as Error.
        /// </summary>
        private object[] OnEndDoDailyTask(System.IAsyncResult result) {
            this.EndDoDailyTask(result);
            return null;
        }
        
        private void OnDoDailyTaskCompleted(object state) {
            if ((this.DoDailyTaskCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // The plain event args carry only the error, cancellation flag and user state.
                this.DoDailyTaskCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DoDailyTaskAsync(string token, int svClientId) {
            this.DoDailyTaskAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Shares nothing with the other operations except ClientBase; each operation has its own
        /// three cached delegates.
        /// </summary>
        public void DoDailyTaskAsync(string token, int svClientId, object userState) {
            if ((this.onBeginDoDailyTaskDelegate == null)) {
                this.onBeginDoDailyTaskDelegate = new BeginOperationDelegate(this.OnBeginDoDailyTask);
            }
            if ((this.onEndDoDailyTaskDelegate == null)) {
                this.onEndDoDailyTaskDelegate = new EndOperationDelegate(this.OnEndDoDailyTask);
            }
            if ((this.onDoDailyTaskCompletedDelegate == null)) {
                this.onDoDailyTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoDailyTaskCompleted);
            }
            base.InvokeAsync(this.onBeginDoDailyTaskDelegate, new object[] {
                        token,
                        svClientId}, this.onEndDoDailyTaskDelegate, this.onDoDailyTaskCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The Guid is the return value, and the two nullable decimals come back as out values.
        /// Either decimal may be null when the service supplies no value for it.
        /// </summary>
        public System.Guid GetTripCharGetTripBillingInfo(out System.Nullable<decimal> tripCharge, out System.Nullable<decimal> amountPaid, string token, int svClientId, System.Guid tripGUID) {
            return base.Channel.GetTripCharGetTripBillingInfo(out tripCharge, out amountPaid, token, svClientId, tripGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripCharGetTripBillingInfo(string token, int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripCharGetTripBillingInfo(token, svClientId, tripGUID, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call and fills both nullable decimals while returning the Guid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Guid EndGetTripCharGetTripBillingInfo(out System.Nullable<decimal> tripCharge, out System.Nullable<decimal> amountPaid, System.IAsyncResult result) {
            return base.Channel.EndGetTripCharGetTripBillingInfo(out tripCharge, out amountPaid, result);
        }
        
        private System.IAsyncResult OnBeginGetTripCharGetTripBillingInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Unboxing requires a boxed Guid at index 2; the array built in
            // GetTripCharGetTripBillingInfoAsync puts tripGUID there.
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            return this.BeginGetTripCharGetTripBillingInfo(token, svClientId, tripGUID, callback, asyncState);
        }
        
        private object[] OnEndGetTripCharGetTripBillingInfo(System.IAsyncResult result) {
            // Both nullable decimals start at default, which is null, and are filled by the End
            // call.
            System.Nullable<decimal> tripCharge = this.GetDefaultValueForInitialization<System.Nullable<decimal>>();
            System.Nullable<decimal> amountPaid = this.GetDefaultValueForInitialization<System.Nullable<decimal>>();
            System.Guid retVal = this.EndGetTripCharGetTripBillingInfo(out tripCharge, out amountPaid, result);
            // Out values come first in declaration order and the return value last: Results[0] is
            // tripCharge, Results[1] is amountPaid and Results[2] is the Guid. For example, a
            // charge of 40, a payment of 25 and a Guid G give {40, 25, G}.
            return new object[] {
                    tripCharge,
                    amountPaid,
                    retVal};
        }
        
        private void OnGetTripCharGetTripBillingInfoCompleted(object state) {
            if ((this.GetTripCharGetTripBillingInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // The three-element Results array reaches
                // GetTripCharGetTripBillingInfoCompletedEventArgs in the order built by
                // OnEndGetTripCharGetTripBillingInfo.
                this.GetTripCharGetTripBillingInfoCompleted(this, new GetTripCharGetTripBillingInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTripCharGetTripBillingInfoAsync(string token, int svClientId, System.Guid tripGUID) {
            this.GetTripCharGetTripBillingInfoAsync(token, svClientId, tripGUID, null);
        }
        
        /// <summary>
        /// tripGUID is boxed into the argument array here and unboxed again in
        /// OnBeginGetTripCharGetTripBillingInfo.
        /// </summary>
        public void GetTripCharGetTripBillingInfoAsync(string token, int svClientId, System.Guid tripGUID, object userState) {
            if ((this.onBeginGetTripCharGetTripBillingInfoDelegate == null)) {
                this.onBeginGetTripCharGetTripBillingInfoDelegate = new BeginOperationDelegate(this.OnBeginGetTripCharGetTripBillingInfo);
            }
            if ((this.onEndGetTripCharGetTripBillingInfoDelegate == null)) {
                this.onEndGetTripCharGetTripBillingInfoDelegate = new EndOperationDelegate(this.OnEndGetTripCharGetTripBillingInfo);
            }
            if ((this.onGetTripCharGetTripBillingInfoCompletedDelegate == null)) {
                this.onGetTripCharGetTripBillingInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripCharGetTripBillingInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetTripCharGetTripBillingInfoDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID}, this.onEndGetTripCharGetTripBillingInfoDelegate, this.onGetTripCharGetTripBillingInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a comment for one service id and returns nothing.
        /// </summary>
        public void UpdateServiceComment(string token, int svClientId, int serviceId, string strComment) {
            base.Channel.UpdateServiceComment(token, svClientId, serviceId, strComment);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServiceComment(string token, int svClientId, int serviceId, string strComment, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateServiceComment(token, svClientId, serviceId, strComment, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateServiceComment(System.IAsyncResult result) {
            base.Channel.EndUpdateServiceComment(result);
        }
        
        /// <summary>
        /// Four slots in the order token, client id, service id, comment, as packed in
        /// UpdateServiceCommentAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateServiceComment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceId = ((int)(inValues[2]));
            string strComment = ((string)(inValues[3]));
            return this.BeginUpdateServiceComment(token, svClientId, serviceId, strComment, callback, asyncState);
        }
        
        /// <summary>
        /// There are no result values, so the completion handler receives only error, cancellation
        /// and user state.
        /// </summary>
        private object[] OnEndUpdateServiceComment(System.IAsyncResult result) {
            this.EndUpdateServiceComment(result);
            return null;
        }
        
        private void OnUpdateServiceCommentCompleted(object state) {
            if ((this.UpdateServiceCommentCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateServiceCommentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateServiceCommentAsync(string token, int svClientId, int serviceId, string strComment) {
            this.UpdateServiceCommentAsync(token, svClientId, serviceId, strComment, null);
        }
        
        /// <summary>
        /// The comment string is put into the array as given, and a null comment passes straight
        /// through to the Begin call.
        /// </summary>
        public void UpdateServiceCommentAsync(string token, int svClientId, int serviceId, string strComment, object userState) {
            if ((this.onBeginUpdateServiceCommentDelegate == null)) {
                this.onBeginUpdateServiceCommentDelegate = new BeginOperationDelegate(this.OnBeginUpdateServiceComment);
            }
            if ((this.onEndUpdateServiceCommentDelegate == null)) {
                this.onEndUpdateServiceCommentDelegate = new EndOperationDelegate(this.OnEndUpdateServiceComment);
            }
            if ((this.onUpdateServiceCommentCompletedDelegate == null)) {
                this.onUpdateServiceCommentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServiceCommentCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateServiceCommentDelegate, new object[] {
                        token,
                        svClientId,
                        serviceId,
                        strComment}, this.onEndUpdateServiceCommentDelegate, this.onUpdateServiceCommentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Uploads a customer collection and returns the string the service replies with.
        /// </summary>
        public string UploadCustomers(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customerList) {
            return base.Channel.UploadCustomers(token, svClientId, customerList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCustomers(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customerList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCustomers(token, svClientId, customerList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUploadCustomers(System.IAsyncResult result) {
            return base.Channel.EndUploadCustomers(result);
        }
        
        private System.IAsyncResult OnBeginUploadCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // This is a reference cast, so Begin receives the very collection instance the caller
            // passed to UploadCustomersAsync.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customerList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.Customer>)(inValues[2]));
            return this.BeginUploadCustomers(token, svClientId, customerList, callback, asyncState);
        }
        
        /// <summary>
        /// The service's string reply becomes Results[0] for UploadCustomersCompletedEventArgs.
        /// </summary>
        private object[] OnEndUploadCustomers(System.IAsyncResult result) {
            string retVal = this.EndUploadCustomers(result);
            return new object[] {
                    retVal};
        }

        private void OnUploadCustomersCompleted(object state)
        {
            if ((this.UploadCustomersCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers see the reply through the typed args built from e.Results; when e.Error
                // is set, that reply is not available.
                this.UploadCustomersCompleted(this, new UploadCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadCustomersAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customerList) {
            this.UploadCustomersAsync(token, svClientId, customerList, null);
        }
        
        /// <summary>
        /// Packs token, client id and the customer list in the order that OnBeginUploadCustomers
        /// reads them.
        /// </summary>
        public void UploadCustomersAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customerList, object userState) {
            if ((this.onBeginUploadCustomersDelegate == null)) {
                this.onBeginUploadCustomersDelegate = new BeginOperationDelegate(this.OnBeginUploadCustomers);
            }
            if ((this.onEndUploadCustomersDelegate == null)) {
                this.onEndUploadCustomersDelegate = new EndOperationDelegate(this.OnEndUploadCustomers);
            }
            if ((this.onUploadCustomersCompletedDelegate == null)) {
                this.onUploadCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadCustomersCompleted);
            }
            base.InvokeAsync(this.onBeginUploadCustomersDelegate, new object[] {
                        token,
                        svClientId,
                        customerList}, this.onEndUploadCustomersDelegate, this.onUploadCustomersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Uploads a collection of space types and returns nothing to the client.
        /// </summary>
        public void UploadSpaceTypes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> stList) {
            base.Channel.UploadSpaceTypes(token, svClientId, stList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadSpaceTypes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> stList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadSpaceTypes(token, svClientId, stList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadSpaceTypes(System.IAsyncResult result) {
            base.Channel.EndUploadSpaceTypes(result);
        }
        
        /// <summary>
        /// Index 2 must hold an ObservableCollection of NSpaceType; a different collection type
        /// throws InvalidCastException here.
        /// </summary>
        private System.IAsyncResult OnBeginUploadSpaceTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> stList = ((System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType>)(inValues[2]));
            return this.BeginUploadSpaceTypes(token, svClientId, stList, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because no values come back; any failure is still reported to the handler
        /// as Error.
        /// </summary>
        private object[] OnEndUploadSpaceTypes(System.IAsyncResult result) {
            this.EndUploadSpaceTypes(result);
            return null;
        }
        
        private void OnUploadSpaceTypesCompleted(object state) {
            if ((this.UploadSpaceTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadSpaceTypesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadSpaceTypesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> stList) {
            this.UploadSpaceTypesAsync(token, svClientId, stList, null);
        }
        
        /// <summary>
        /// The delegates are cached per operation, and the argument array is built fresh on every
        /// call.
        /// </summary>
        public void UploadSpaceTypesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> stList, object userState) {
            if ((this.onBeginUploadSpaceTypesDelegate == null)) {
                this.onBeginUploadSpaceTypesDelegate = new BeginOperationDelegate(this.OnBeginUploadSpaceTypes);
            }
            if ((this.onEndUploadSpaceTypesDelegate == null)) {
                this.onEndUploadSpaceTypesDelegate = new EndOperationDelegate(this.OnEndUploadSpaceTypes);
            }
            if ((this.onUploadSpaceTypesCompletedDelegate == null)) {
                this.onUploadSpaceTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadSpaceTypesCompleted);
            }
            base.InvokeAsync(this.onBeginUploadSpaceTypesDelegate, new object[] {
                        token,
                        svClientId,
                        stList}, this.onEndUploadSpaceTypesDelegate, this.onUploadSpaceTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Uploads a collection of NCapcityType items and returns nothing.
        /// </summary>
        public void UploadCapTypes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capList) {
            base.Channel.UploadCapTypes(token, svClientId, capList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCapTypes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCapTypes(token, svClientId, capList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadCapTypes(System.IAsyncResult result) {
            base.Channel.EndUploadCapTypes(result);
        }
        
        /// <summary>
        /// Index 2 must hold a collection of NCapcityType items, as packed in UploadCapTypesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUploadCapTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capList = ((System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType>)(inValues[2]));
            return this.BeginUploadCapTypes(token, svClientId, capList, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there are no result values for the Completed event to carry.
        /// </summary>
        private object[] OnEndUploadCapTypes(System.IAsyncResult result) {
            this.EndUploadCapTypes(result);
            return null;
        }
        
        private void OnUploadCapTypesCompleted(object state) {
            if ((this.UploadCapTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadCapTypesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadCapTypesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capList) {
            this.UploadCapTypesAsync(token, svClientId, capList, null);
        }
        
        /// <summary>
        /// Packs token, client id and the list in the order OnBeginUploadCapTypes expects.
        /// </summary>
        public void UploadCapTypesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capList, object userState) {
            if ((this.onBeginUploadCapTypesDelegate == null)) {
                this.onBeginUploadCapTypesDelegate = new BeginOperationDelegate(this.OnBeginUploadCapTypes);
            }
            if ((this.onEndUploadCapTypesDelegate == null)) {
                this.onEndUploadCapTypesDelegate = new EndOperationDelegate(this.OnEndUploadCapTypes);
            }
            if ((this.onUploadCapTypesCompletedDelegate == null)) {
                this.onUploadCapTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadCapTypesCompleted);
            }
            base.InvokeAsync(this.onBeginUploadCapTypesDelegate, new object[] {
                        token,
                        svClientId,
                        capList}, this.onEndUploadCapTypesDelegate, this.onUploadCapTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a capacity type name together with its NSpaceTypeCapacity rows as one blocking
        /// call.
        /// </summary>
        public void UploadCapTypeDetail(string token, int svClientId, string capType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capDetailList) {
            base.Channel.UploadCapTypeDetail(token, svClientId, capType, capDetailList);
        }
        
        /// <summary>
        /// Starts the same upload in the IAsyncResult pattern; the returned IAsyncResult identifies
        /// the call that is now in progress.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCapTypeDetail(string token, int svClientId, string capType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capDetailList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCapTypeDetail(token, svClientId, capType, capDetailList, callback, asyncState);
        }
    }
}
