/*
 * Sends IService1 operations on zip codes, run and message acknowledgements, dispatch messages,
 * vehicle pings and run updates to base.Channel, offering up to three calling styles per
 * operation. The plain method blocks on the channel call, and the Begin/End pair forwards the
 * asynchronous-pattern calls unchanged. The XxxAsync method hands ClientBase.InvokeAsync three
 * delegates that form a chain: the OnBeginXxx delegate receives the packed argument array, the
 * OnEndXxx delegate runs when the channel call finishes, and the packed results go to the
 * OnXxxCompleted callback, which raises the matching Completed event. The order in which XxxAsync
 * packs arguments must match the order in which OnBeginXxx unpacks them. The order in which
 * OnEndXxx packs results is the order seen by readers of e.Results. The delegate fields for each
 * operation are shared by all calls on this client and are built on first use.
 */
namespace CymeVel.SVServiceReference {
    using SVModel;
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        /// <summary>
        /// Starts the zip-code add without waiting for a result. Each of the three delegate fields
        /// is created the first time it is found null and reused on every later call. InvokeAsync
        /// then receives token, svClientId and zipCode at indices 0, 1 and 2, together with the
        /// begin, end and completion delegates and userState. Success or failure is reported later
        /// through the completion delegate, never by this method's return.
        /// </summary>
        public void AddNewZipCodeAsync(string token, int svClientId, SVModel.ZipCode zipCode, object userState) {
            // The null checks mean one allocation per delegate per client instance instead of
            // three new delegates on every call.
            if ((this.onBeginAddNewZipCodeDelegate == null)) {
                this.onBeginAddNewZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewZipCode);
            }
            if ((this.onEndAddNewZipCodeDelegate == null)) {
                this.onEndAddNewZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewZipCode);
            }
            if ((this.onAddNewZipCodeCompletedDelegate == null)) {
                this.onAddNewZipCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewZipCodeCompleted);
            }
            // The position of each value in this array is the contract with OnBeginAddNewZipCode,
            // which reads the values back by index.
            this.InvokeAsync(this.onBeginAddNewZipCodeDelegate, new object[] {
                        token,
                        svClientId,
                        zipCode}, this.onEndAddNewZipCodeDelegate, this.onAddNewZipCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the channel call returns. A service fault or
        /// communication failure surfaces as an exception thrown from this call rather than through
        /// DeleteZipCodeCompleted.
        /// </summary>
        public void DeleteZipCode(string token, int svClientId, int zipCodeId) {
            base.Channel.DeleteZipCode(token, svClientId, zipCodeId);
        }
        
        /// <summary>
        /// Forwards to the channel's Begin method. The IAsyncResult it returns must later be passed
        /// to EndDeleteZipCode to finish the call and observe any error. The Advanced browsable
        /// state keeps this pair out of default IntelliSense listings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteZipCode(string token, int svClientId, int zipCodeId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteZipCode(token, svClientId, zipCodeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteZipCode(System.IAsyncResult result) {
            // In the Begin/End style, this is where an error from the service call is thrown. The
            // operation has no result, so nothing is returned.
            base.Channel.EndDeleteZipCode(result);
        }
        
        /// <summary>
        /// Unpacks the array built by DeleteZipCodeAsync: index 0 is the token, 1 the client id and
        /// 2 the zip code id. The int casts are unboxing conversions, so each slot must hold
        /// exactly a boxed int. A shifted or retyped slot throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteZipCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int zipCodeId = ((int)(inValues[2]));
            return this.BeginDeleteZipCode(token, svClientId, zipCodeId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the delete has no result. The completion callback therefore
        /// receives a null Results array.
        /// </summary>
        private object[] OnEndDeleteZipCode(System.IAsyncResult result) {
            this.EndDeleteZipCode(result);
            return null;
        }
        
        /// <summary>
        /// Called through the SendOrPostCallback that InvokeAsync is given, with state holding the
        /// completion arguments. If DeleteZipCodeCompleted has no subscriber, no event is raised
        /// and this method surfaces no outcome, not even an error. Otherwise Error, Cancelled and
        /// UserState are copied into a plain AsyncCompletedEventArgs, since there is no result to
        /// carry.
        /// </summary>
        private void OnDeleteZipCodeCompleted(object state) {
            if ((this.DeleteZipCodeCompleted != null)) {
                // The cast depends on InvokeAsync handing its completion arguments to this
                // callback as the state object.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteZipCodeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping deletes apart by UserState.
        /// </summary>
        public void DeleteZipCodeAsync(string token, int svClientId, int zipCodeId) {
            this.DeleteZipCodeAsync(token, svClientId, zipCodeId, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate set-up as the zip-code add. The three values are packed in
        /// the order OnBeginDeleteZipCode reads them: token, client id, zip code id.
        /// </summary>
        public void DeleteZipCodeAsync(string token, int svClientId, int zipCodeId, object userState) {
            if ((this.onBeginDeleteZipCodeDelegate == null)) {
                this.onBeginDeleteZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteZipCode);
            }
            if ((this.onEndDeleteZipCodeDelegate == null)) {
                this.onEndDeleteZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteZipCode);
            }
            if ((this.onDeleteZipCodeCompletedDelegate == null)) {
                this.onDeleteZipCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteZipCodeCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteZipCodeDelegate, new object[] {
                        token,
                        svClientId,
                        zipCodeId}, this.onEndDeleteZipCodeDelegate, this.onDeleteZipCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the token, client id, run id and user name to the channel and
        /// returns nothing. Failures are thrown to the caller.
        /// </summary>
        public void AcknowlegeUnAcknowlegeForRun(string token, int svClientId, int runId, string userName) {
            base.Channel.AcknowlegeUnAcknowlegeForRun(token, svClientId, runId, userName);
        }
        
        /// <summary>
        /// Begin half of the asynchronous pattern. The channel invokes callback when the call
        /// finishes, and asyncState is handed back on the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAcknowlegeUnAcknowlegeForRun(string token, int svClientId, int runId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAcknowlegeUnAcknowlegeForRun(token, svClientId, runId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAcknowlegeUnAcknowlegeForRun(System.IAsyncResult result) {
            // Rethrows here any error from the channel call started by
            // BeginAcknowlegeUnAcknowlegeForRun.
            base.Channel.EndAcknowlegeUnAcknowlegeForRun(result);
        }
        
        /// <summary>
        /// Reads four slots. token and userName are cast to string, so a null in either passes
        /// through. svClientId and runId at indices 1 and 2 must be boxed ints.
        /// </summary>
        private System.IAsyncResult OnBeginAcknowlegeUnAcknowlegeForRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAcknowlegeUnAcknowlegeForRun(token, svClientId, runId, userName, callback, asyncState);
        }
        
        private object[] OnEndAcknowlegeUnAcknowlegeForRun(System.IAsyncResult result) {
            // Completes the channel call. Any error is thrown here before the null return, and
            // that exception is what reaches the completion callback as Error.
            this.EndAcknowlegeUnAcknowlegeForRun(result);
            return null;
        }
        
        /// <summary>
        /// Raises AcknowlegeUnAcknowlegeForRunCompleted with only the error, cancellation flag and
        /// user state, because the operation has no result.
        /// </summary>
        private void OnAcknowlegeUnAcknowlegeForRunCompleted(object state) {
            if ((this.AcknowlegeUnAcknowlegeForRunCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AcknowlegeUnAcknowlegeForRunCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AcknowlegeUnAcknowlegeForRunAsync(string token, int svClientId, int runId, string userName) {
            // Overload without userState. It forwards null so the packing logic lives in one
            // place.
            this.AcknowlegeUnAcknowlegeForRunAsync(token, svClientId, runId, userName, null);
        }
        
        /// <summary>
        /// Packs token, svClientId, runId and userName at indices 0 to 3, matching the reads in
        /// OnBeginAcknowlegeUnAcknowlegeForRun.
        /// </summary>
        public void AcknowlegeUnAcknowlegeForRunAsync(string token, int svClientId, int runId, string userName, object userState) {
            if ((this.onBeginAcknowlegeUnAcknowlegeForRunDelegate == null)) {
                this.onBeginAcknowlegeUnAcknowlegeForRunDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAcknowlegeUnAcknowlegeForRun);
            }
            if ((this.onEndAcknowlegeUnAcknowlegeForRunDelegate == null)) {
                this.onEndAcknowlegeUnAcknowlegeForRunDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAcknowlegeUnAcknowlegeForRun);
            }
            if ((this.onAcknowlegeUnAcknowlegeForRunCompletedDelegate == null)) {
                this.onAcknowlegeUnAcknowlegeForRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAcknowlegeUnAcknowlegeForRunCompleted);
            }
            this.InvokeAsync(this.onBeginAcknowlegeUnAcknowlegeForRunDelegate, new object[] {
                        token,
                        svClientId,
                        runId,
                        userName}, this.onEndAcknowlegeUnAcknowlegeForRunDelegate, this.onAcknowlegeUnAcknowlegeForRunCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the MDCDispatchMessage collection and, through the out parameter, a GPSPing.
        /// lastPing comes first in the signature but is only written by the channel; nothing is
        /// read from the caller's variable.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> GetAllMessagesForRun(out GPSPing lastPing, string token, int svClientId, int runId) {
            return base.Channel.GetAllMessagesForRun(out lastPing, token, svClientId, runId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllMessagesForRun(string token, int svClientId, int runId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllMessagesForRun(token, svClientId, runId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> EndGetAllMessagesForRun(out GPSPing lastPing, System.IAsyncResult result) {
            // Produces lastPing together with the returned collection once the IAsyncResult from
            // BeginGetAllMessagesForRun is supplied.
            return base.Channel.EndGetAllMessagesForRun(out lastPing, result);
        }
        
        /// <summary>
        /// Three slots: token as string, then the client id and run id as boxed ints at indices 1
        /// and 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllMessagesForRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            return this.BeginGetAllMessagesForRun(token, svClientId, runId, callback, asyncState);
        }
        
        private object[] OnEndGetAllMessagesForRun(System.IAsyncResult result) {
            // Seeds lastPing with GetDefaultValueForInitialization, which yields the default for
            // GPSPing. The End call then overwrites it through its out argument.
            GPSPing lastPing = this.GetDefaultValueForInitialization<GPSPing>();
            System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> retVal = this.EndGetAllMessagesForRun(out lastPing, result);
            // Packs the out value first and the return value last: index 0 holds lastPing and
            // index 1 the message collection. This array becomes e.Results in
            // OnGetAllMessagesForRunCompleted.
            return new object[] {
                    lastPing,
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results to GetAllMessagesForRunCompletedEventArgs. When the End call threw,
        /// e.Error is set and OnEndGetAllMessagesForRun never built a results array.
        /// </summary>
        private void OnGetAllMessagesForRunCompleted(object state) {
            if ((this.GetAllMessagesForRunCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllMessagesForRunCompleted(this, new GetAllMessagesForRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllMessagesForRunAsync(string token, int svClientId, int runId) {
            this.GetAllMessagesForRunAsync(token, svClientId, runId, null);
        }
        
        /// <summary>
        /// Builds the three delegates on first use. It then packs token, svClientId and runId at
        /// indices 0 to 2 for OnBeginGetAllMessagesForRun.
        /// </summary>
        public void GetAllMessagesForRunAsync(string token, int svClientId, int runId, object userState) {
            if ((this.onBeginGetAllMessagesForRunDelegate == null)) {
                this.onBeginGetAllMessagesForRunDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetAllMessagesForRun);
            }
            if ((this.onEndGetAllMessagesForRunDelegate == null)) {
                this.onEndGetAllMessagesForRunDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetAllMessagesForRun);
            }
            if ((this.onGetAllMessagesForRunCompletedDelegate == null)) {
                this.onGetAllMessagesForRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllMessagesForRunCompleted);
            }
            this.InvokeAsync(this.onBeginGetAllMessagesForRunDelegate, new object[] {
                        token,
                        svClientId,
                        runId}, this.onEndGetAllMessagesForRunDelegate, this.onGetAllMessagesForRunCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of messages for a run id and a service id. Unlike GetAllMessagesForRun,
        /// it has no out value, so its asynchronous results array has a single slot.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> GetDriverMessagesForRunAndEvent(string token, int svClientId, int runId, int serviceId) {
            return base.Channel.GetDriverMessagesForRunAndEvent(token, svClientId, runId, serviceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDriverMessagesForRunAndEvent(string token, int svClientId, int runId, int serviceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDriverMessagesForRunAndEvent(token, svClientId, runId, serviceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> EndGetDriverMessagesForRunAndEvent(System.IAsyncResult result) {
            return base.Channel.EndGetDriverMessagesForRunAndEvent(result);
        }
        
        /// <summary>
        /// Four slots: token as string, then svClientId, runId and serviceId as boxed ints at
        /// indices 1, 2 and 3.
        /// </summary>
        private System.IAsyncResult OnBeginGetDriverMessagesForRunAndEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            int serviceId = ((int)(inValues[3]));
            return this.BeginGetDriverMessagesForRunAndEvent(token, svClientId, runId, serviceId, callback, asyncState);
        }
        
        private object[] OnEndGetDriverMessagesForRunAndEvent(System.IAsyncResult result) {
            // The returned collection becomes index 0 of a one-element results array.
            System.Collections.ObjectModel.ObservableCollection<MDCDispatchMessage> retVal = this.EndGetDriverMessagesForRunAndEvent(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDriverMessagesForRunAndEventCompleted with e.Results, which holds the
        /// collection packed by OnEndGetDriverMessagesForRunAndEvent. Nothing is raised when no
        /// handler is attached.
        /// </summary>
        private void OnGetDriverMessagesForRunAndEventCompleted(object state) {
            if ((this.GetDriverMessagesForRunAndEventCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDriverMessagesForRunAndEventCompleted(this, new GetDriverMessagesForRunAndEventCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDriverMessagesForRunAndEventAsync(string token, int svClientId, int runId, int serviceId) {
            this.GetDriverMessagesForRunAndEventAsync(token, svClientId, runId, serviceId, null);
        }
        
        /// <summary>
        /// Packs token, svClientId, runId and serviceId in the order
        /// OnBeginGetDriverMessagesForRunAndEvent unpacks them. It reuses the three cached
        /// delegates after the first call.
        /// </summary>
        public void GetDriverMessagesForRunAndEventAsync(string token, int svClientId, int runId, int serviceId, object userState) {
            if ((this.onBeginGetDriverMessagesForRunAndEventDelegate == null)) {
                this.onBeginGetDriverMessagesForRunAndEventDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetDriverMessagesForRunAndEvent);
            }
            if ((this.onEndGetDriverMessagesForRunAndEventDelegate == null)) {
                this.onEndGetDriverMessagesForRunAndEventDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetDriverMessagesForRunAndEvent);
            }
            if ((this.onGetDriverMessagesForRunAndEventCompletedDelegate == null)) {
                this.onGetDriverMessagesForRunAndEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDriverMessagesForRunAndEventCompleted);
            }
            this.InvokeAsync(this.onBeginGetDriverMessagesForRunAndEventDelegate, new object[] {
                        token,
                        svClientId,
                        runId,
                        serviceId}, this.onEndGetDriverMessagesForRunAndEventDelegate, this.onGetDriverMessagesForRunAndEventCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with the same four-value shape as AcknowlegeUnAcknowlegeForRun, but it
        /// sends a message id where that call sends a run id.
        /// </summary>
        public void AcknowlegeSpecificMessage(string token, int svClientId, int messageId, string userName) {
            base.Channel.AcknowlegeSpecificMessage(token, svClientId, messageId, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAcknowlegeSpecificMessage(string token, int svClientId, int messageId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAcknowlegeSpecificMessage(token, svClientId, messageId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAcknowlegeSpecificMessage(System.IAsyncResult result) {
            base.Channel.EndAcknowlegeSpecificMessage(result);
        }
        
        /// <summary>
        /// Index 2 here is messageId. Reusing the run-level unpacking pattern with the wrong index
        /// would send the wrong id without any cast error, since both are ints.
        /// </summary>
        private System.IAsyncResult OnBeginAcknowlegeSpecificMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int messageId = ((int)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAcknowlegeSpecificMessage(token, svClientId, messageId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// No result to pack. The completion callback gets null Results, and the event uses plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndAcknowlegeSpecificMessage(System.IAsyncResult result) {
            this.EndAcknowlegeSpecificMessage(result);
            return null;
        }
        
        /// <summary>
        /// Raises AcknowlegeSpecificMessageCompleted with error, cancellation and user state only.
        /// </summary>
        private void OnAcknowlegeSpecificMessageCompleted(object state) {
            if ((this.AcknowlegeSpecificMessageCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AcknowlegeSpecificMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AcknowlegeSpecificMessageAsync(string token, int svClientId, int messageId, string userName) {
            this.AcknowlegeSpecificMessageAsync(token, svClientId, messageId, userName, null);
        }
        
        /// <summary>
        /// Packs token, svClientId, messageId and userName at indices 0 to 3, matching
        /// OnBeginAcknowlegeSpecificMessage.
        /// </summary>
        public void AcknowlegeSpecificMessageAsync(string token, int svClientId, int messageId, string userName, object userState) {
            if ((this.onBeginAcknowlegeSpecificMessageDelegate == null)) {
                this.onBeginAcknowlegeSpecificMessageDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAcknowlegeSpecificMessage);
            }
            if ((this.onEndAcknowlegeSpecificMessageDelegate == null)) {
                this.onEndAcknowlegeSpecificMessageDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAcknowlegeSpecificMessage);
            }
            if ((this.onAcknowlegeSpecificMessageCompletedDelegate == null)) {
                this.onAcknowlegeSpecificMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAcknowlegeSpecificMessageCompleted);
            }
            this.InvokeAsync(this.onBeginAcknowlegeSpecificMessageDelegate, new object[] {
                        token,
                        svClientId,
                        messageId,
                        userName}, this.onEndAcknowlegeSpecificMessageDelegate, this.onAcknowlegeSpecificMessageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a list of run ids, a message string, a user name, two bool flags and a double to
        /// the channel. It returns the service's string unchanged.
        /// </summary>
        public string AddNewMDCDispatchMessage(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, string strMessage, string userName, bool isBreakStart, bool isBreakEnd, double breakMinutes) {
            return base.Channel.AddNewMDCDispatchMessage(token, svClientId, runIdList, strMessage, userName, isBreakStart, isBreakEnd, breakMinutes);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewMDCDispatchMessage(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, string strMessage, string userName, bool isBreakStart, bool isBreakEnd, double breakMinutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewMDCDispatchMessage(token, svClientId, runIdList, strMessage, userName, isBreakStart, isBreakEnd, breakMinutes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAddNewMDCDispatchMessage(System.IAsyncResult result) {
            return base.Channel.EndAddNewMDCDispatchMessage(result);
        }
        
        /// <summary>
        /// Eight slots: index 2 is the ObservableCollection&lt;int&gt; run list, 5 and 6 must be
        /// boxed bools, and 7 a boxed double. Unboxing is exact, so a slot holding a boxed int or
        /// float at index 7 would throw InvalidCastException. AddNewMDCDispatchMessageAsync stores
        /// a double parameter there, which keeps the types aligned.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewMDCDispatchMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> runIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            string strMessage = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            bool isBreakStart = ((bool)(inValues[5]));
            bool isBreakEnd = ((bool)(inValues[6]));
            double breakMinutes = ((double)(inValues[7]));
            return this.BeginAddNewMDCDispatchMessage(token, svClientId, runIdList, strMessage, userName, isBreakStart, isBreakEnd, breakMinutes, callback, asyncState);
        }
        
        private object[] OnEndAddNewMDCDispatchMessage(System.IAsyncResult result) {
            // The returned string goes into index 0 of the results array read by
            // AddNewMDCDispatchMessageCompletedEventArgs.
            string retVal = this.EndAddNewMDCDispatchMessage(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If AddNewMDCDispatchMessageCompleted has handlers, wraps e.Results, e.Error, e.Cancelled
        /// and e.UserState in AddNewMDCDispatchMessageCompletedEventArgs.
        /// </summary>
        private void OnAddNewMDCDispatchMessageCompleted(object state) {
            if ((this.AddNewMDCDispatchMessageCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewMDCDispatchMessageCompleted(this, new AddNewMDCDispatchMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewMDCDispatchMessageAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, string strMessage, string userName, bool isBreakStart, bool isBreakEnd, double breakMinutes) {
            this.AddNewMDCDispatchMessageAsync(token, svClientId, runIdList, strMessage, userName, isBreakStart, isBreakEnd, breakMinutes, null);
        }
        
        /// <summary>
        /// Packs all eight arguments in signature order. The array holds a reference to the
        /// caller's runIdList, not a copy of it.
        /// </summary>
        public void AddNewMDCDispatchMessageAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, string strMessage, string userName, bool isBreakStart, bool isBreakEnd, double breakMinutes, object userState) {
            if ((this.onBeginAddNewMDCDispatchMessageDelegate == null)) {
                this.onBeginAddNewMDCDispatchMessageDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewMDCDispatchMessage);
            }
            if ((this.onEndAddNewMDCDispatchMessageDelegate == null)) {
                this.onEndAddNewMDCDispatchMessageDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewMDCDispatchMessage);
            }
            if ((this.onAddNewMDCDispatchMessageCompletedDelegate == null)) {
                this.onAddNewMDCDispatchMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewMDCDispatchMessageCompleted);
            }
            this.InvokeAsync(this.onBeginAddNewMDCDispatchMessageDelegate, new object[] {
                        token,
                        svClientId,
                        runIdList,
                        strMessage,
                        userName,
                        isBreakStart,
                        isBreakEnd,
                        breakMinutes}, this.onEndAddNewMDCDispatchMessageDelegate, this.onAddNewMDCDispatchMessageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of GPSPing values for the ids in VehicleIdList, returned as an
        /// ObservableCollection&lt;GPSPing&gt;.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<GPSPing> GetLastPingForVehicles(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> VehicleIdList) {
            return base.Channel.GetLastPingForVehicles(token, svClientId, VehicleIdList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLastPingForVehicles(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> VehicleIdList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLastPingForVehicles(token, svClientId, VehicleIdList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<GPSPing> EndGetLastPingForVehicles(System.IAsyncResult result) {
            return base.Channel.EndGetLastPingForVehicles(result);
        }
        
        /// <summary>
        /// Three slots: token, client id, and the vehicle id collection at index 2, which is passed
        /// through by reference.
        /// </summary>
        private System.IAsyncResult OnBeginGetLastPingForVehicles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> VehicleIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            return this.BeginGetLastPingForVehicles(token, svClientId, VehicleIdList, callback, asyncState);
        }
        
        private object[] OnEndGetLastPingForVehicles(System.IAsyncResult result) {
            // The ping collection becomes index 0 of the results array.
            System.Collections.ObjectModel.ObservableCollection<GPSPing> retVal = this.EndGetLastPingForVehicles(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetLastPingForVehiclesCompleted with GetLastPingForVehiclesCompletedEventArgs
        /// built from the single-slot results.
        /// </summary>
        private void OnGetLastPingForVehiclesCompleted(object state) {
            if ((this.GetLastPingForVehiclesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLastPingForVehiclesCompleted(this, new GetLastPingForVehiclesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLastPingForVehiclesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> VehicleIdList) {
            this.GetLastPingForVehiclesAsync(token, svClientId, VehicleIdList, null);
        }
        
        /// <summary>
        /// Packs token, svClientId and VehicleIdList at indices 0 to 2 for
        /// OnBeginGetLastPingForVehicles.
        /// </summary>
        public void GetLastPingForVehiclesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> VehicleIdList, object userState) {
            if ((this.onBeginGetLastPingForVehiclesDelegate == null)) {
                this.onBeginGetLastPingForVehiclesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetLastPingForVehicles);
            }
            if ((this.onEndGetLastPingForVehiclesDelegate == null)) {
                this.onEndGetLastPingForVehiclesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetLastPingForVehicles);
            }
            if ((this.onGetLastPingForVehiclesCompletedDelegate == null)) {
                this.onGetLastPingForVehiclesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLastPingForVehiclesCompleted);
            }
            this.InvokeAsync(this.onBeginGetLastPingForVehiclesDelegate, new object[] {
                        token,
                        svClientId,
                        VehicleIdList}, this.onEndGetLastPingForVehiclesDelegate, this.onGetLastPingForVehiclesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes five inputs and returns an NRun collection plus four out values:
        /// unschTripsToToDelete, unschTripsToAdd, lastPings and runBreakInfo, the last being a
        /// Dictionary&lt;int, RunBreakInfo&gt;. All four are filled by the channel.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NRun> GetUpdatedRuns1(out System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripsToToDelete, out NSchDay unschTripsToAdd, out System.Collections.ObjectModel.ObservableCollection<GPSPing> lastPings, out System.Collections.Generic.Dictionary<int, RunBreakInfo> runBreakInfo, string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList, System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripGuids) {
            return base.Channel.GetUpdatedRuns1(out unschTripsToToDelete, out unschTripsToAdd, out lastPings, out runBreakInfo, token, svClientId, forDate, runAbstractList, unschTripGuids);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUpdatedRuns1(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList, System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripGuids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUpdatedRuns1(token, svClientId, forDate, runAbstractList, unschTripGuids, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<NRun> EndGetUpdatedRuns1(out System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripsToToDelete, out NSchDay unschTripsToAdd, out System.Collections.ObjectModel.ObservableCollection<GPSPing> lastPings, out System.Collections.Generic.Dictionary<int, RunBreakInfo> runBreakInfo, System.IAsyncResult result) {
            return base.Channel.EndGetUpdatedRuns1(out unschTripsToToDelete, out unschTripsToAdd, out lastPings, out runBreakInfo, result);
        }
        
        /// <summary>
        /// Index 2 is forDate, a string rather than a DateTime, so its format is whatever the
        /// caller passed. Indices 3 and 4 hold the RunAbstract and Guid collections.
        /// </summary>
        private System.IAsyncResult OnBeginGetUpdatedRuns1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList = ((System.Collections.ObjectModel.ObservableCollection<RunAbstract>)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripGuids = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[4]));
            return this.BeginGetUpdatedRuns1(token, svClientId, forDate, runAbstractList, unschTripGuids, callback, asyncState);
        }
        
        private object[] OnEndGetUpdatedRuns1(System.IAsyncResult result) {
            // Each out local starts from GetDefaultValueForInitialization, which gives its type's
            // default (null for the collection and dictionary types). The End call then replaces
            // it.
            System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripsToToDelete = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<System.Guid>>();
            NSchDay unschTripsToAdd = this.GetDefaultValueForInitialization<NSchDay>();
            System.Collections.ObjectModel.ObservableCollection<GPSPing> lastPings = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<GPSPing>>();
            System.Collections.Generic.Dictionary<int, RunBreakInfo> runBreakInfo = this.GetDefaultValueForInitialization<System.Collections.Generic.Dictionary<int, RunBreakInfo>>();
            System.Collections.ObjectModel.ObservableCollection<NRun> retVal = this.EndGetUpdatedRuns1(out unschTripsToToDelete, out unschTripsToAdd, out lastPings, out runBreakInfo, result);
            // Results order is 0 unschTripsToToDelete, 1 unschTripsToAdd, 2 lastPings, 3
            // runBreakInfo and 4 the NRun collection. Reordering these entries shifts every index
            // read through e.Results in GetUpdatedRuns1CompletedEventArgs.
            return new object[] {
                    unschTripsToToDelete,
                    unschTripsToAdd,
                    lastPings,
                    runBreakInfo,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUpdatedRuns1Completed with the five-slot results array. If the End call threw,
        /// only e.Error carries the outcome.
        /// </summary>
        private void OnGetUpdatedRuns1Completed(object state) {
            if ((this.GetUpdatedRuns1Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUpdatedRuns1Completed(this, new GetUpdatedRuns1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUpdatedRuns1Async(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList, System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripGuids) {
            this.GetUpdatedRuns1Async(token, svClientId, forDate, runAbstractList, unschTripGuids, null);
        }
        
        /// <summary>
        /// Packs token, svClientId, forDate, runAbstractList and unschTripGuids at indices 0 to 4.
        /// This matches the reads in OnBeginGetUpdatedRuns1.
        /// </summary>
        public void GetUpdatedRuns1Async(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList, System.Collections.ObjectModel.ObservableCollection<System.Guid> unschTripGuids, object userState) {
            if ((this.onBeginGetUpdatedRuns1Delegate == null)) {
                this.onBeginGetUpdatedRuns1Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetUpdatedRuns1);
            }
            if ((this.onEndGetUpdatedRuns1Delegate == null)) {
                this.onEndGetUpdatedRuns1Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetUpdatedRuns1);
            }
            if ((this.onGetUpdatedRuns1CompletedDelegate == null)) {
                this.onGetUpdatedRuns1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUpdatedRuns1Completed);
            }
            this.InvokeAsync(this.onBeginGetUpdatedRuns1Delegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        runAbstractList,
                        unschTripGuids}, this.onEndGetUpdatedRuns1Delegate, this.onGetUpdatedRuns1CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends a RunAbstract list and returns the
        /// ObservableCollection&lt;int&gt; given back by the channel.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetUpdatedRunIds(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<RunAbstract> runAbstractList) {
            return base.Channel.GetUpdatedRunIds(token, svClientId, runAbstractList);
        }
    }
}
