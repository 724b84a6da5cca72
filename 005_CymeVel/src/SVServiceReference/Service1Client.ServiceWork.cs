/*
 * Extends the generated WCF client proxy with calls for text box positions, service work days and
 * templates, runs looked up by an MDC login, trip cancellation checks and clearing an MDC login.
 * Most operations here can be reached three ways: a blocking call forwarded to base.Channel, a
 * Begin/End pair in the IAsyncResult pattern, and an event-based XxxAsync method. The event-based
 * path packs the arguments into an object array and passes it to ClientBase.InvokeAsync with three
 * delegates. InvokeAsync runs the OnBegin helper to unpack the array and start the Begin call,
 * then the OnEnd helper to finish it and pack the results. It then posts the OnCompleted helper,
 * which raises the matching Completed event. The delegate fields are shared per-operation state,
 * built on first use and reused by later calls, and array positions must agree between the side
 * that packs and the side that unpacks.
 */
namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        /// <remarks/>
        public void UpdateHICFTextBoxPositionsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> textBoxPosList, object userState) {
            // The begin delegate is built only on the first call and cached in a field, so
            // repeated calls reuse one delegate instead of allocating a new one each time.
            if ((this.onBeginUpdateHICFTextBoxPositionsDelegate == null)) {
                this.onBeginUpdateHICFTextBoxPositionsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateHICFTextBoxPositions);
            }
            // The end delegate turns the finished call into the result array that the completion
            // callback later receives through e.Results.
            if ((this.onEndUpdateHICFTextBoxPositionsDelegate == null)) {
                this.onEndUpdateHICFTextBoxPositionsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateHICFTextBoxPositions);
            }
            // The completion callback is a SendOrPostCallback because InvokeAsync posts it through
            // the AsyncOperation it creates, so handlers run on the synchronization context
            // captured when the call started, such as a UI thread.
            if ((this.onUpdateHICFTextBoxPositionsCompletedDelegate == null)) {
                this.onUpdateHICFTextBoxPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateHICFTextBoxPositionsCompleted);
            }
            // The array order token, svClientId, textBoxPosList is the only link to the begin
            // helper, which reads the values back by position; userState is not in the array and
            // is echoed back unchanged in the completion event arguments.
            base.InvokeAsync(this.onBeginUpdateHICFTextBoxPositionsDelegate, new object[] {
                        token,
                        svClientId,
                        textBoxPosList}, this.onEndUpdateHICFTextBoxPositionsDelegate, this.onUpdateHICFTextBoxPositionsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateHICFTextBoxPosition(string token, int svClientId, SVModel.HICFATextBoxPos textBoxPos) {
            // Blocks until the service replies; faults and communication errors surface here as
            // thrown exceptions, while the event-based path reports them through e.Error.
            base.Channel.UpdateHICFTextBoxPosition(token, svClientId, textBoxPos);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateHICFTextBoxPosition(string token, int svClientId, SVModel.HICFATextBoxPos textBoxPos, System.AsyncCallback callback, object asyncState) {
            // Starts the call without waiting; the returned IAsyncResult must later be passed to
            // EndUpdateHICFTextBoxPosition, and callback runs once the reply is ready.
            return base.Channel.BeginUpdateHICFTextBoxPosition(token, svClientId, textBoxPos, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateHICFTextBoxPosition(System.IAsyncResult result) {
            // Completes the call started by BeginUpdateHICFTextBoxPosition; the operation returns
            // nothing, but any fault from the service is rethrown here.
            base.Channel.EndUpdateHICFTextBoxPosition(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in UpdateHICFTextBoxPositionAsync; index 0 is
        /// the token, 1 the client id and 2 the position object.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateHICFTextBoxPosition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // The id was boxed when the array was built, and unboxing needs the exact type, so the
            // array slot must hold an int, not a long or another numeric type.
            int svClientId = ((int)(inValues[1]));
            SVModel.HICFATextBoxPos textBoxPos = ((SVModel.HICFATextBoxPos)(inValues[2]));
            // Passes InvokeAsync's own callback and state through, so the framework can tell when
            // this call finishes.
            return this.BeginUpdateHICFTextBoxPosition(token, svClientId, textBoxPos, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call, then returns null because the operation has no return value or out
        /// parameters to pack.
        /// </summary>
        private object[] OnEndUpdateHICFTextBoxPosition(System.IAsyncResult result) {
            this.EndUpdateHICFTextBoxPosition(result);
            return null;
        }
        
        /// <summary>
        /// state is the InvokeAsyncCompletedEventArgs that InvokeAsync built after the end helper
        /// ran or after an exception was caught.
        /// </summary>
        private void OnUpdateHICFTextBoxPositionCompleted(object state) {
            // When nobody has subscribed, the outcome, including any error, is dropped without
            // notice.
            if ((this.UpdateHICFTextBoxPositionCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is used because a void operation has no results
                // array to expose, so handlers see only Error, Cancelled and UserState.
                this.UpdateHICFTextBoxPositionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateHICFTextBoxPositionAsync(string token, int svClientId, SVModel.HICFATextBoxPos textBoxPos) {
            // Overload without user state: passes null, so handlers get null in e.UserState and
            // cannot tell concurrent calls apart by it.
            this.UpdateHICFTextBoxPositionAsync(token, svClientId, textBoxPos, null);
        }
        
        /// <remarks/>
        public void UpdateHICFTextBoxPositionAsync(string token, int svClientId, SVModel.HICFATextBoxPos textBoxPos, object userState) {
            // Same lazy caching as the other operations: each of the three delegates is created
            // once per client instance and reused by later calls.
            if ((this.onBeginUpdateHICFTextBoxPositionDelegate == null)) {
                this.onBeginUpdateHICFTextBoxPositionDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateHICFTextBoxPosition);
            }
            if ((this.onEndUpdateHICFTextBoxPositionDelegate == null)) {
                this.onEndUpdateHICFTextBoxPositionDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateHICFTextBoxPosition);
            }
            if ((this.onUpdateHICFTextBoxPositionCompletedDelegate == null)) {
                this.onUpdateHICFTextBoxPositionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateHICFTextBoxPositionCompleted);
            }
            // The three values go in the order the begin helper reads them: token at 0, svClientId
            // at 1, textBoxPos at 2.
            base.InvokeAsync(this.onBeginUpdateHICFTextBoxPositionDelegate, new object[] {
                        token,
                        svClientId,
                        textBoxPos}, this.onEndUpdateHICFTextBoxPositionDelegate, this.onUpdateHICFTextBoxPositionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkDay> GetServiceWorkDays(string token, int svClientId, int workTemplateId) {
            // Synchronous fetch of the work days for one template; the collection is returned as
            // the service sent it, with no filtering or copying here.
            return base.Channel.GetServiceWorkDays(token, svClientId, workTemplateId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceWorkDays(string token, int svClientId, int workTemplateId, System.AsyncCallback callback, object asyncState) {
            // Begins the work-day fetch; the collection only becomes available when the same
            // IAsyncResult is handed to EndGetServiceWorkDays.
            return base.Channel.BeginGetServiceWorkDays(token, svClientId, workTemplateId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkDay> EndGetServiceWorkDays(System.IAsyncResult result) {
            // Returns the collection from the reply to the Begin call that produced result, or
            // rethrows a fault raised by the service.
            return base.Channel.EndGetServiceWorkDays(result);
        }
        
        /// <summary>
        /// Unpacks the three values in the order GetServiceWorkDaysAsync packed them; both ids at
        /// indices 1 and 2 must be boxed ints.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceWorkDays(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int workTemplateId = ((int)(inValues[2]));
            // The result is not read here; it is collected later by the end helper through the
            // IAsyncResult this returns.
            return this.BeginGetServiceWorkDays(token, svClientId, workTemplateId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array, so the collection ends up at index
        /// 0 of e.Results in the completion callback.
        /// </summary>
        private object[] OnEndGetServiceWorkDays(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkDay> retVal = this.EndGetServiceWorkDays(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context after the end helper or after a failure,
        /// and forwards everything InvokeAsync collected.
        /// </summary>
        private void OnGetServiceWorkDaysCompleted(object state) {
            if ((this.GetServiceWorkDaysCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the array built by OnEndGetServiceWorkDays, holding the collection
                // at index 0; when the call failed, e.Error carries the exception instead.
                this.GetServiceWorkDaysCompleted(this, new GetServiceWorkDaysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetServiceWorkDaysAsync(string token, int svClientId, int workTemplateId) {
            // Convenience overload that starts the fetch with null user state.
            this.GetServiceWorkDaysAsync(token, svClientId, workTemplateId, null);
        }
        
        /// <remarks/>
        public void GetServiceWorkDaysAsync(string token, int svClientId, int workTemplateId, object userState) {
            // Begin, end and completion delegates for this operation are separate fields, so the
            // cache of one operation never affects another.
            if ((this.onBeginGetServiceWorkDaysDelegate == null)) {
                this.onBeginGetServiceWorkDaysDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetServiceWorkDays);
            }
            if ((this.onEndGetServiceWorkDaysDelegate == null)) {
                this.onEndGetServiceWorkDaysDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetServiceWorkDays);
            }
            if ((this.onGetServiceWorkDaysCompletedDelegate == null)) {
                this.onGetServiceWorkDaysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceWorkDaysCompleted);
            }
            // token, svClientId and workTemplateId fill indices 0, 1 and 2, the same order the
            // begin helper casts them back in.
            base.InvokeAsync(this.onBeginGetServiceWorkDaysDelegate, new object[] {
                        token,
                        svClientId,
                        workTemplateId}, this.onEndGetServiceWorkDaysDelegate, this.onGetServiceWorkDaysCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SVModel.ServiceWorkTemplate GetRunByMDCLogin(string token, int svClientId, string mdcLogin) {
            // Blocking lookup of the run bound to an MDC login; the service answers with a single
            // ServiceWorkTemplate object.
            return base.Channel.GetRunByMDCLogin(token, svClientId, mdcLogin);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunByMDCLogin(string token, int svClientId, string mdcLogin, System.AsyncCallback callback, object asyncState) {
            // Starts the login lookup; callback and asyncState come back with the IAsyncResult
            // when the reply arrives.
            return base.Channel.BeginGetRunByMDCLogin(token, svClientId, mdcLogin, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.ServiceWorkTemplate EndGetRunByMDCLogin(System.IAsyncResult result) {
            // Returns the ServiceWorkTemplate from the completed call, or rethrows any fault
            // raised by the service.
            return base.Channel.EndGetRunByMDCLogin(result);
        }
        
        /// <summary>
        /// mdcLogin is read from index 2 as a string; the cast fails if the array built in
        /// GetRunByMDCLoginAsync is reordered.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunByMDCLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string mdcLogin = ((string)(inValues[2]));
            // Forwards to the public Begin method, so both asynchronous paths share one route into
            // the channel.
            return this.BeginGetRunByMDCLogin(token, svClientId, mdcLogin, callback, asyncState);
        }
        
        private object[] OnEndGetRunByMDCLogin(System.IAsyncResult result) {
            SVModel.ServiceWorkTemplate retVal = this.EndGetRunByMDCLogin(result);
            // A one-element array; whatever consumes e.Results must read the template from index
            // 0.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted by InvokeAsync once the lookup ends, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void OnGetRunByMDCLoginCompleted(object state) {
            if ((this.GetRunByMDCLoginCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Results, error, cancel flag and user state pass through as they are; when
                // e.Error is set, no template was produced by the end helper.
                this.GetRunByMDCLoginCompleted(this, new GetRunByMDCLoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetRunByMDCLoginAsync(string token, int svClientId, string mdcLogin) {
            // Starts the lookup with null user state.
            this.GetRunByMDCLoginAsync(token, svClientId, mdcLogin, null);
        }
        
        /// <remarks/>
        public void GetRunByMDCLoginAsync(string token, int svClientId, string mdcLogin, object userState) {
            // On first use each delegate is bound to its private helper, then kept for every later
            // GetRunByMDCLoginAsync call on this client.
            if ((this.onBeginGetRunByMDCLoginDelegate == null)) {
                this.onBeginGetRunByMDCLoginDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRunByMDCLogin);
            }
            if ((this.onEndGetRunByMDCLoginDelegate == null)) {
                this.onEndGetRunByMDCLoginDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRunByMDCLogin);
            }
            if ((this.onGetRunByMDCLoginCompletedDelegate == null)) {
                this.onGetRunByMDCLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunByMDCLoginCompleted);
            }
            // Order token, svClientId, mdcLogin matches the unpacking in OnBeginGetRunByMDCLogin.
            base.InvokeAsync(this.onBeginGetRunByMDCLoginDelegate, new object[] {
                        token,
                        svClientId,
                        mdcLogin}, this.onEndGetRunByMDCLoginDelegate, this.onGetRunByMDCLoginCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool GetIsTripCancelled(string token, int svClientId, System.Guid tripGuid) {
            // Returns the service's yes/no answer for the trip identified by tripGuid; transport
            // failures throw rather than returning false.
            return base.Channel.GetIsTripCancelled(token, svClientId, tripGuid);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIsTripCancelled(string token, int svClientId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            // Starts the trip check; the bool is only available through EndGetIsTripCancelled.
            return base.Channel.BeginGetIsTripCancelled(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetIsTripCancelled(System.IAsyncResult result) {
            // Completes the check and returns the bool the service sent.
            return base.Channel.EndGetIsTripCancelled(result);
        }
        
        /// <summary>
        /// Index 2 holds a boxed Guid, index 0 the token and index 1 the client id.
        /// </summary>
        private System.IAsyncResult OnBeginGetIsTripCancelled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Guid is a value type, so this is an unboxing cast that needs a Guid in the slot; a
            // string form of the id would throw InvalidCastException.
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            return this.BeginGetIsTripCancelled(token, svClientId, tripGuid, callback, asyncState);
        }
        
        private object[] OnEndGetIsTripCancelled(System.IAsyncResult result) {
            bool retVal = this.EndGetIsTripCancelled(result);
            // The bool is boxed into index 0 of the results array.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Receives the outcome of the trip check on the context captured when the call was
        /// started.
        /// </summary>
        private void OnGetIsTripCancelledCompleted(object state) {
            if ((this.GetIsTripCancelledCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // If the call failed, e.Error is set and index 0 of the results does not hold an
                // answer from the service.
                this.GetIsTripCancelledCompleted(this, new GetIsTripCancelledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetIsTripCancelledAsync(string token, int svClientId, System.Guid tripGuid) {
            // Starts the trip check with null user state.
            this.GetIsTripCancelledAsync(token, svClientId, tripGuid, null);
        }
        
        /// <remarks/>
        public void GetIsTripCancelledAsync(string token, int svClientId, System.Guid tripGuid, object userState) {
            // First-call setup of the cached begin delegate; later calls skip the allocation.
            if ((this.onBeginGetIsTripCancelledDelegate == null)) {
                this.onBeginGetIsTripCancelledDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetIsTripCancelled);
            }
            if ((this.onEndGetIsTripCancelledDelegate == null)) {
                this.onEndGetIsTripCancelledDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetIsTripCancelled);
            }
            if ((this.onGetIsTripCancelledCompletedDelegate == null)) {
                this.onGetIsTripCancelledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIsTripCancelledCompleted);
            }
            // The Guid is boxed as it goes into the array and unboxed by the begin helper at index
            // 2.
            base.InvokeAsync(this.onBeginGetIsTripCancelledDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid}, this.onEndGetIsTripCancelledDelegate, this.onGetIsTripCancelledCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool CreateServiceWorkDay(out string errorMsg, string token, int svClientId, int templateWokrDayId, string forDate, string userName) {
            // errorMsg is an out value filled from the reply, alongside the bool the call returns.
            return base.Channel.CreateServiceWorkDay(out errorMsg, token, svClientId, templateWokrDayId, forDate, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateServiceWorkDay(string token, int svClientId, int templateWokrDayId, string forDate, string userName, System.AsyncCallback callback, object asyncState) {
            // The Begin form takes no errorMsg; the out value only appears when the call is
            // completed through EndCreateServiceWorkDay.
            return base.Channel.BeginCreateServiceWorkDay(token, svClientId, templateWokrDayId, forDate, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCreateServiceWorkDay(out string errorMsg, System.IAsyncResult result) {
            // Returns the bool and hands back errorMsg through the out parameter, both taken from
            // the same finished call.
            return base.Channel.EndCreateServiceWorkDay(out errorMsg, result);
        }
        
        /// <summary>
        /// Five positional values: token 0, svClientId 1, templateWokrDayId 2, forDate 3, userName
        /// 4.
        /// </summary>
        private System.IAsyncResult OnBeginCreateServiceWorkDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int templateWokrDayId = ((int)(inValues[2]));
            // forDate travels as a string and is passed on unchanged; no date parsing or format
            // check happens on this side.
            string forDate = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginCreateServiceWorkDay(token, svClientId, templateWokrDayId, forDate, userName, callback, asyncState);
        }
        
        private object[] OnEndCreateServiceWorkDay(System.IAsyncResult result) {
            // GetDefaultValueForInitialization gives the local the default for string, null,
            // before EndCreateServiceWorkDay overwrites it through out.
            string errorMsg = this.GetDefaultValueForInitialization<string>();            bool retVal = this.EndCreateServiceWorkDay(out errorMsg, result);
            // Two results: errorMsg at index 0 and the bool at index 1, so anything reading
            // e.Results must use those positions and not assume the return value comes first.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Posted after the create call ends; the results array carries both the message and the
        /// flag.
        /// </summary>
        private void OnCreateServiceWorkDayCompleted(object state) {
            if ((this.CreateServiceWorkDayCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Passes the two-element results array built in OnEndCreateServiceWorkDay; on
                // failure e.Error holds the exception instead.
                this.CreateServiceWorkDayCompleted(this, new CreateServiceWorkDayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateServiceWorkDayAsync(string token, int svClientId, int templateWokrDayId, string forDate, string userName) {
            // Starts the create call with null user state.
            this.CreateServiceWorkDayAsync(token, svClientId, templateWokrDayId, forDate, userName, null);
        }
        
        /// <remarks/>
        public void CreateServiceWorkDayAsync(string token, int svClientId, int templateWokrDayId, string forDate, string userName, object userState) {
            // The cached delegates for this operation live in their own fields, created once per
            // client instance.
            if ((this.onBeginCreateServiceWorkDayDelegate == null)) {
                this.onBeginCreateServiceWorkDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginCreateServiceWorkDay);
            }
            if ((this.onEndCreateServiceWorkDayDelegate == null)) {
                this.onEndCreateServiceWorkDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndCreateServiceWorkDay);
            }
            if ((this.onCreateServiceWorkDayCompletedDelegate == null)) {
                this.onCreateServiceWorkDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateServiceWorkDayCompleted);
            }
            // The five arguments are packed in the same order that OnBeginCreateServiceWorkDay
            // unpacks them.
            base.InvokeAsync(this.onBeginCreateServiceWorkDayDelegate, new object[] {
                        token,
                        svClientId,
                        templateWokrDayId,
                        forDate,
                        userName}, this.onEndCreateServiceWorkDayDelegate, this.onCreateServiceWorkDayCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> GetServiceWorkTemplates(string token, int svClientId) {
            // Blocking fetch of every work template for the client id, returned as an
            // ObservableCollection.
            return base.Channel.GetServiceWorkTemplates(token, svClientId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceWorkTemplates(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // Begins the template fetch with only the token and client id.
            return base.Channel.BeginGetServiceWorkTemplates(token, svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> EndGetServiceWorkTemplates(System.IAsyncResult result) {
            // Returns the template collection from the completed call, or rethrows a fault raised
            // by the service.
            return base.Channel.EndGetServiceWorkTemplates(result);
        }
        
        /// <summary>
        /// Only two slots are read here, matching the two-element array from
        /// GetServiceWorkTemplatesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceWorkTemplates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetServiceWorkTemplates(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetServiceWorkTemplates(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> retVal = this.EndGetServiceWorkTemplates(result);
            // The collection goes to index 0 of e.Results.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the finished template fetch to subscribers, if any.
        /// </summary>
        private void OnGetServiceWorkTemplatesCompleted(object state) {
            if ((this.GetServiceWorkTemplatesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the one-element array from OnEndGetServiceWorkTemplates, or the
                // error fields are set when the call failed.
                this.GetServiceWorkTemplatesCompleted(this, new GetServiceWorkTemplatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetServiceWorkTemplatesAsync(string token, int svClientId) {
            // Starts the fetch with null user state.
            this.GetServiceWorkTemplatesAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetServiceWorkTemplatesAsync(string token, int svClientId, object userState) {
            // Same create-once pattern; the three delegates are reused by every later
            // GetServiceWorkTemplatesAsync call.
            if ((this.onBeginGetServiceWorkTemplatesDelegate == null)) {
                this.onBeginGetServiceWorkTemplatesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetServiceWorkTemplates);
            }
            if ((this.onEndGetServiceWorkTemplatesDelegate == null)) {
                this.onEndGetServiceWorkTemplatesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetServiceWorkTemplates);
            }
            if ((this.onGetServiceWorkTemplatesCompletedDelegate == null)) {
                this.onGetServiceWorkTemplatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceWorkTemplatesCompleted);
            }
            // A two-element array: token at index 0, svClientId at index 1.
            base.InvokeAsync(this.onBeginGetServiceWorkTemplatesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetServiceWorkTemplatesDelegate, this.onGetServiceWorkTemplatesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void AddNewServiceWorkTemplate(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName) {
            // Sends the new template along with userName; the operation returns nothing, so
            // success is shown only by the absence of an exception.
            base.Channel.AddNewServiceWorkTemplate(token, svClientId, workTemplate, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewServiceWorkTemplate(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the add call; completion must go through EndAddNewServiceWorkTemplate with
            // the returned IAsyncResult.
            return base.Channel.BeginAddNewServiceWorkTemplate(token, svClientId, workTemplate, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewServiceWorkTemplate(System.IAsyncResult result) {
            // Completes the add call and rethrows any fault from the service.
            base.Channel.EndAddNewServiceWorkTemplate(result);
        }
        
        /// <summary>
        /// workTemplate is at index 2 and userName at index 3; swapping them in the packing array
        /// would make these casts fail.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewServiceWorkTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.ServiceWorkTemplate workTemplate = ((SVModel.ServiceWorkTemplate)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAddNewServiceWorkTemplate(token, svClientId, workTemplate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// No results to pack for a void operation, so the helper only completes the call and
        /// returns null.
        /// </summary>
        private object[] OnEndAddNewServiceWorkTemplate(System.IAsyncResult result) {
            this.EndAddNewServiceWorkTemplate(result);
            return null;
        }
        
        /// <summary>
        /// Raised once the add call ends; subscribers learn of a failure only through e.Error.
        /// </summary>
        private void OnAddNewServiceWorkTemplateCompleted(object state) {
            if ((this.AddNewServiceWorkTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Uses plain AsyncCompletedEventArgs because the add operation returns no data.
                this.AddNewServiceWorkTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewServiceWorkTemplateAsync(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName) {
            // Starts the add call with null user state.
            this.AddNewServiceWorkTemplateAsync(token, svClientId, workTemplate, userName, null);
        }
        
        /// <remarks/>
        public void AddNewServiceWorkTemplateAsync(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName, object userState) {
            // Caches the begin delegate for the add operation on first use.
            if ((this.onBeginAddNewServiceWorkTemplateDelegate == null)) {
                this.onBeginAddNewServiceWorkTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginAddNewServiceWorkTemplate);
            }
            if ((this.onEndAddNewServiceWorkTemplateDelegate == null)) {
                this.onEndAddNewServiceWorkTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndAddNewServiceWorkTemplate);
            }
            if ((this.onAddNewServiceWorkTemplateCompletedDelegate == null)) {
                this.onAddNewServiceWorkTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewServiceWorkTemplateCompleted);
            }
            // Order token, svClientId, workTemplate, userName matches
            // OnBeginAddNewServiceWorkTemplate.
            base.InvokeAsync(this.onBeginAddNewServiceWorkTemplateDelegate, new object[] {
                        token,
                        svClientId,
                        workTemplate,
                        userName}, this.onEndAddNewServiceWorkTemplateDelegate, this.onAddNewServiceWorkTemplateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateServiceWorkTemplate(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName) {
            // Sends the edited template with userName; like the add call it returns nothing, so a
            // failure shows only as an exception.
            base.Channel.UpdateServiceWorkTemplate(token, svClientId, workTemplate, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServiceWorkTemplate(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName, System.AsyncCallback callback, object asyncState) {
            // Begins the update; the same IAsyncResult must be passed to
            // EndUpdateServiceWorkTemplate.
            return base.Channel.BeginUpdateServiceWorkTemplate(token, svClientId, workTemplate, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateServiceWorkTemplate(System.IAsyncResult result) {
            // Completes the update and rethrows any fault from the service.
            base.Channel.EndUpdateServiceWorkTemplate(result);
        }
        
        /// <summary>
        /// Reads the four packed values back in their fixed order, template at index 2 and user
        /// name at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateServiceWorkTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.ServiceWorkTemplate workTemplate = ((SVModel.ServiceWorkTemplate)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateServiceWorkTemplate(token, svClientId, workTemplate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation: completes the call and returns null as the results array.
        /// </summary>
        private object[] OnEndUpdateServiceWorkTemplate(System.IAsyncResult result) {
            this.EndUpdateServiceWorkTemplate(result);
            return null;
        }
        
        /// <summary>
        /// Raised after the update ends, carrying only error, cancel and user state.
        /// </summary>
        private void OnUpdateServiceWorkTemplateCompleted(object state) {
            if ((this.UpdateServiceWorkTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // No results are exposed because the end helper returned null.
                this.UpdateServiceWorkTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateServiceWorkTemplateAsync(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName) {
            // Starts the update with null user state.
            this.UpdateServiceWorkTemplateAsync(token, svClientId, workTemplate, userName, null);
        }
        
        /// <remarks/>
        public void UpdateServiceWorkTemplateAsync(string token, int svClientId, SVModel.ServiceWorkTemplate workTemplate, string userName, object userState) {
            // Lazily creates and caches the begin delegate for the update operation.
            if ((this.onBeginUpdateServiceWorkTemplateDelegate == null)) {
                this.onBeginUpdateServiceWorkTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateServiceWorkTemplate);
            }
            if ((this.onEndUpdateServiceWorkTemplateDelegate == null)) {
                this.onEndUpdateServiceWorkTemplateDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateServiceWorkTemplate);
            }
            if ((this.onUpdateServiceWorkTemplateCompletedDelegate == null)) {
                this.onUpdateServiceWorkTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServiceWorkTemplateCompleted);
            }
            // The four arguments are packed in the order the begin helper expects.
            base.InvokeAsync(this.onBeginUpdateServiceWorkTemplateDelegate, new object[] {
                        token,
                        svClientId,
                        workTemplate,
                        userName}, this.onEndUpdateServiceWorkTemplateDelegate, this.onUpdateServiceWorkTemplateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool ClearMDCLoginForRun(string token, int svClientId, string login, string userName) {
            // Returns the service's bool for clearing the run bound to login; userName is passed
            // alongside it.
            return base.Channel.ClearMDCLoginForRun(token, svClientId, login, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClearMDCLoginForRun(string token, int svClientId, string login, string userName, System.AsyncCallback callback, object asyncState) {
            // Begins the clear call; the bool is read later through EndClearMDCLoginForRun.
            return base.Channel.BeginClearMDCLoginForRun(token, svClientId, login, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndClearMDCLoginForRun(System.IAsyncResult result) {
            // Returns the bool from the completed clear call, or rethrows a fault.
            return base.Channel.EndClearMDCLoginForRun(result);
        }
        
        /// <summary>
        /// Both login at index 2 and userName at index 3 are strings, so swapping them in the
        /// packing array would not cause a cast error here.
        /// </summary>
        private System.IAsyncResult OnBeginClearMDCLoginForRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string login = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginClearMDCLoginForRun(token, svClientId, login, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool into index 0 of the results array.
        /// </summary>
        private object[] OnEndClearMDCLoginForRun(System.IAsyncResult result) {
            bool retVal = this.EndClearMDCLoginForRun(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted when the clear call ends, on the captured synchronization context.
        /// </summary>
        private void OnClearMDCLoginForRunCompleted(object state) {
            if ((this.ClearMDCLoginForRunCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Passes the one-element results array along with the error, cancel and user state
                // fields.
                this.ClearMDCLoginForRunCompleted(this, new ClearMDCLoginForRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ClearMDCLoginForRunAsync(string token, int svClientId, string login, string userName) {
            // Starts the clear call with null user state.
            this.ClearMDCLoginForRunAsync(token, svClientId, login, userName, null);
        }
        
        /// <remarks/>
        public void ClearMDCLoginForRunAsync(string token, int svClientId, string login, string userName, object userState) {
            // Caches the begin delegate for the clear operation on first use.
            if ((this.onBeginClearMDCLoginForRunDelegate == null)) {
                this.onBeginClearMDCLoginForRunDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginClearMDCLoginForRun);
            }
            if ((this.onEndClearMDCLoginForRunDelegate == null)) {
                this.onEndClearMDCLoginForRunDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndClearMDCLoginForRun);
            }
            if ((this.onClearMDCLoginForRunCompletedDelegate == null)) {
                this.onClearMDCLoginForRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearMDCLoginForRunCompleted);
            }
            // Order token, svClientId, login, userName; two adjacent string values mean only this
            // order keeps login and user name apart.
            base.InvokeAsync(this.onBeginClearMDCLoginForRunDelegate, new object[] {
                        token,
                        svClientId,
                        login,
                        userName}, this.onEndClearMDCLoginForRunDelegate, this.onClearMDCLoginForRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateServiceWorkDay(string token, int svClientId, SVModel.ServiceWorkDay workDay, string userName) {
            // Sends the edited work day with userName and returns nothing; a failure shows only as
            // a thrown exception.
            base.Channel.UpdateServiceWorkDay(token, svClientId, workDay, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServiceWorkDay(string token, int svClientId, SVModel.ServiceWorkDay workDay, string userName, System.AsyncCallback callback, object asyncState) {
            // Begins the work-day update; completion goes through EndUpdateServiceWorkDay with the
            // returned IAsyncResult.
            return base.Channel.BeginUpdateServiceWorkDay(token, svClientId, workDay, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateServiceWorkDay(System.IAsyncResult result) {
            // Completes the work-day update and rethrows any fault from the service.
            base.Channel.EndUpdateServiceWorkDay(result);
        }
    }
}
