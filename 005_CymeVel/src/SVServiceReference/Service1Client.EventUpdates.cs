/*
 * Exposes remote service operations on a client proxy, each in three call styles: a blocking call
 * forwarded straight to the channel, a Begin/End pair over the channel's asynchronous methods, and
 * an event-based XxxAsync method. The event-based path runs through ClientBase.InvokeAsync.
 * XxxAsync packs the arguments into an object array, OnBeginXxx unpacks them by position and calls
 * BeginXxx, and OnEndXxx calls EndXxx and packs any out value and return value into a results
 * array. OnXxxCompleted then raises XxxCompleted with those results. Each operation's three
 * adapter delegates live in fields that are created on first use and reused by later calls on the
 * same client instance.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {

        /// <summary>
        /// InvokeAsync posts this callback once GetAllCapacityTypeDetail finishes. The callback
        /// forwards the results array, error, cancellation flag and user state into the typed event
        /// args. If nobody has subscribed, nothing is raised, and this class reports the outcome,
        /// including any error, nowhere else.
        /// </summary>
        private void OnGetAllCapacityTypeDetailCompleted(object state) {
            if ((this.GetAllCapacityTypeDetailCompleted != null)) {
                // The cast holds because this callback is registered only through InvokeAsync,
                // which hands its own InvokeAsyncCompletedEventArgs in as the state object.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAllCapacityTypeDetailCompleted(this, new GetAllCapacityTypeDetailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetAllCapacityTypeDetailAsync(string token, int svClientId) {
            // With a null userState, handlers cannot tell overlapping calls apart through
            // UserState. Callers that start several requests at once should use the overload that
            // takes one.
            this.GetAllCapacityTypeDetailAsync(token, svClientId, null);
        }

        /// <remarks/>
        public void GetAllCapacityTypeDetailAsync(string token, int svClientId, object userState) {
            // Each adapter delegate is built only on the first call and kept in its field. Later
            // calls on the same client reuse it instead of allocating a new delegate.
            if ((this.onBeginGetAllCapacityTypeDetailDelegate == null)) {
                this.onBeginGetAllCapacityTypeDetailDelegate = new BeginOperationDelegate(this.OnBeginGetAllCapacityTypeDetail);
            }
            if ((this.onEndGetAllCapacityTypeDetailDelegate == null)) {
                this.onEndGetAllCapacityTypeDetailDelegate = new EndOperationDelegate(this.OnEndGetAllCapacityTypeDetail);
            }
            if ((this.onGetAllCapacityTypeDetailCompletedDelegate == null)) {
                this.onGetAllCapacityTypeDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllCapacityTypeDetailCompleted);
            }
            // InvokeAsync captures the current synchronization context, so the completed handler
            // runs on the thread that started the call (for example a UI thread). The argument
            // array's order must match the index order its begin adapter reads back.
            this.InvokeAsync(this.onBeginGetAllCapacityTypeDetailDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllCapacityTypeDetailDelegate, this.onGetAllCapacityTypeDetailCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> GetAllSpeeds(string token, int svClientId) {
            // Blocks until the reply arrives. Any exception the channel throws reaches the caller
            // directly, whereas on the GetAllSpeedsAsync path it arrives as Error in the completed
            // event args instead.
            return base.Channel.GetAllSpeeds(token, svClientId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllSpeeds(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // callback and asyncState pass to the channel unchanged. The IAsyncResult returned
            // here is the one EndGetAllSpeeds must later receive to collect the reply.
            return base.Channel.BeginGetAllSpeeds(token, svClientId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> EndGetAllSpeeds(System.IAsyncResult result) {
            // Waits for the call if it has not finished, then returns the collection or rethrows
            // the failure that ended the operation.
            return base.Channel.EndGetAllSpeeds(result);
        }
        
        /// <summary>
        /// Reads the arguments back by position from the array built in GetAllSpeedsAsync: token
        /// from index 0, svClientId from index 1. Index 1 is unboxed, so a null or any boxed type
        /// other than int there throws before the request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllSpeeds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllSpeeds(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// The single return value goes at index 0 of the results array. That array reaches
        /// GetAllSpeedsCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndGetAllSpeeds(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> retVal = this.EndGetAllSpeeds(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps the outcome of an event-based GetAllSpeeds call into its typed event args. The
        /// event is raised only if at least one handler is attached.
        /// </summary>
        private void OnGetAllSpeedsCompleted(object state) {
            if ((this.GetAllSpeedsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAllSpeedsCompleted(this, new GetAllSpeedsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAllSpeedsAsync(string token, int svClientId) {
            // Convenience overload that starts the call with no user state.
            this.GetAllSpeedsAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetAllSpeedsAsync(string token, int svClientId, object userState) {
            // The three delegate fields for GetAllSpeeds are filled lazily and independently.
            // After the first call, all three are reused as they are.
            if ((this.onBeginGetAllSpeedsDelegate == null)) {
                this.onBeginGetAllSpeedsDelegate = new BeginOperationDelegate(this.OnBeginGetAllSpeeds);
            }
            if ((this.onEndGetAllSpeedsDelegate == null)) {
                this.onEndGetAllSpeedsDelegate = new EndOperationDelegate(this.OnEndGetAllSpeeds);
            }
            if ((this.onGetAllSpeedsCompletedDelegate == null)) {
                this.onGetAllSpeedsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllSpeedsCompleted);
            }
            // token and svClientId are packed at indices 0 and 1 to match OnBeginGetAllSpeeds.
            // Reordering either list without the other sends mismatched values or fails the casts.
            this.InvokeAsync(this.onBeginGetAllSpeedsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllSpeedsDelegate, this.onGetAllSpeedsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public string SaveRun(string token, int svClientId, string forDate, int runId, System.Collections.ObjectModel.ObservableCollection<int> serviceIdList, string userName) {
            // Returns the service's string reply directly. Exceptions from the channel propagate
            // to the caller.
            return base.Channel.SaveRun(token, svClientId, forDate, runId, serviceIdList, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveRun(string token, int svClientId, string forDate, int runId, System.Collections.ObjectModel.ObservableCollection<int> serviceIdList, string userName, System.AsyncCallback callback, object asyncState) {
            // All six request values and the async callback/state pass through unchanged to the
            // channel's asynchronous SaveRun.
            return base.Channel.BeginSaveRun(token, svClientId, forDate, runId, serviceIdList, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSaveRun(System.IAsyncResult result) {
            // Completes a SaveRun started with BeginSaveRun and yields its string reply, or
            // rethrows the failure.
            return base.Channel.EndSaveRun(result);
        }
        
        /// <summary>
        /// Unpacks six arguments in the order SaveRunAsync packs them: token 0, svClientId 1,
        /// forDate 2, runId 3, serviceIdList 4, userName 5. The values at indices 1 and 3 are
        /// unboxed to int, so a null or a non-int in either slot throws.
        /// </summary>
        private System.IAsyncResult OnBeginSaveRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            int runId = ((int)(inValues[3]));
            // This is a reference conversion, not an unboxing. A null list therefore passes
            // through as null, unlike the int values at indices 1 and 3.
            System.Collections.ObjectModel.ObservableCollection<int> serviceIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginSaveRun(token, svClientId, forDate, runId, serviceIdList, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The string reply becomes the only element of the results array, at index 0.
        /// </summary>
        private object[] OnEndSaveRun(System.IAsyncResult result) {
            string retVal = this.EndSaveRun(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised with SaveRunCompletedEventArgs built from the results array that OnEndSaveRun
        /// produced.
        /// </summary>
        private void OnSaveRunCompleted(object state) {
            if ((this.SaveRunCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveRunCompleted(this, new SaveRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SaveRunAsync(string token, int svClientId, string forDate, int runId, System.Collections.ObjectModel.ObservableCollection<int> serviceIdList, string userName) {
            // Same as the full overload with userState set to null.
            this.SaveRunAsync(token, svClientId, forDate, runId, serviceIdList, userName, null);
        }
        
        /// <remarks/>
        public void SaveRunAsync(string token, int svClientId, string forDate, int runId, System.Collections.ObjectModel.ObservableCollection<int> serviceIdList, string userName, object userState) {
            // Creates the SaveRun adapters on first use. Each of the three fields is checked
            // separately, so any one that is still null is filled while the others are left alone.
            if ((this.onBeginSaveRunDelegate == null)) {
                this.onBeginSaveRunDelegate = new BeginOperationDelegate(this.OnBeginSaveRun);
            }
            if ((this.onEndSaveRunDelegate == null)) {
                this.onEndSaveRunDelegate = new EndOperationDelegate(this.OnEndSaveRun);
            }
            if ((this.onSaveRunCompletedDelegate == null)) {
                this.onSaveRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveRunCompleted);
            }
            // Six values are packed here, and their positions must line up with the indices read
            // in OnBeginSaveRun. For example, swapping runId and forDate would make index 2 an
            // int, and the string cast there would throw.
            this.InvokeAsync(this.onBeginSaveRunDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        runId,
                        serviceIdList,
                        userName}, this.onEndSaveRunDelegate, this.onSaveRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SaveRuns(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstracts, string userName) {
            // The operation returns nothing. Completing without an exception is the only sign of
            // success on this blocking path.
            base.Channel.SaveRuns(token, svClientId, forDate, runAbstracts, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveRuns(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstracts, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts SaveRuns on the channel; the runAbstracts collection goes through as given.
            return base.Channel.BeginSaveRuns(token, svClientId, forDate, runAbstracts, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSaveRuns(System.IAsyncResult result) {
            // Completes the call and returns nothing. Its only visible effect is rethrowing a
            // failure that ended the operation.
            base.Channel.EndSaveRuns(result);
        }
        
        /// <summary>
        /// Reads token, svClientId, forDate, runAbstracts and userName from indices 0 to 4 of the
        /// array built in SaveRunsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSaveRuns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstracts = ((System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginSaveRuns(token, svClientId, forDate, runAbstracts, userName, callback, asyncState);
        }
        
        /// <summary>
        /// SaveRuns has no return value or out parameter, so there are no results to pack. Null is
        /// returned, and OnSaveRunsCompleted never reads Results.
        /// </summary>
        private object[] OnEndSaveRuns(System.IAsyncResult result) {
            this.EndSaveRuns(result);
            return null;
        }
        
        /// <summary>
        /// Because there is nothing to deliver, a plain AsyncCompletedEventArgs is used, carrying
        /// only Error, Cancelled and UserState. Handlers learn success only from Error being null.
        /// </summary>
        private void OnSaveRunsCompleted(object state) {
            if ((this.SaveRunsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveRunsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SaveRunsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstracts, string userName) {
            // Starts SaveRuns without user state.
            this.SaveRunsAsync(token, svClientId, forDate, runAbstracts, userName, null);
        }
        
        /// <remarks/>
        public void SaveRunsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstracts, string userName, object userState) {
            // The SaveRuns adapter delegates are created here once per client and shared by all
            // later SaveRunsAsync calls.
            if ((this.onBeginSaveRunsDelegate == null)) {
                this.onBeginSaveRunsDelegate = new BeginOperationDelegate(this.OnBeginSaveRuns);
            }
            if ((this.onEndSaveRunsDelegate == null)) {
                this.onEndSaveRunsDelegate = new EndOperationDelegate(this.OnEndSaveRuns);
            }
            if ((this.onSaveRunsCompletedDelegate == null)) {
                this.onSaveRunsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveRunsCompleted);
            }
            // The five values are packed in the order OnBeginSaveRuns reads them back (indices 0
            // to 4).
            this.InvokeAsync(this.onBeginSaveRunsDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        runAbstracts,
                        userName}, this.onEndSaveRunsDelegate, this.onSaveRunsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripSchHistory> GetSchHistory(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuidList, System.DateTime schDate) {
            // Blocking history lookup for the given trip GUIDs and date. The service's collection
            // is returned as received.
            return base.Channel.GetSchHistory(token, svClientId, tripGuidList, schDate);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchHistory(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuidList, System.DateTime schDate, System.AsyncCallback callback, object asyncState) {
            // Forwards the GUID list and date unchanged to the channel's asynchronous
            // GetSchHistory.
            return base.Channel.BeginGetSchHistory(token, svClientId, tripGuidList, schDate, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripSchHistory> EndGetSchHistory(System.IAsyncResult result) {
            // Collects the history collection for an earlier BeginGetSchHistory, or rethrows its
            // failure.
            return base.Channel.EndGetSchHistory(result);
        }
        
        /// <summary>
        /// Unpacks token (0), svClientId (1), tripGuidList (2) and schDate (3). Both svClientId and
        /// schDate are value types, so a null or wrongly typed entry at index 1 or 3 throws on
        /// unboxing.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuidList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            System.DateTime schDate = ((System.DateTime)(inValues[3]));
            return this.BeginGetSchHistory(token, svClientId, tripGuidList, schDate, callback, asyncState);
        }
        
        /// <summary>
        /// Places the returned history collection at index 0 of the results array.
        /// </summary>
        private object[] OnEndGetSchHistory(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripSchHistory> retVal = this.EndGetSchHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised with GetSchHistoryCompletedEventArgs over the results from OnEndGetSchHistory,
        /// plus error, cancellation and user state.
        /// </summary>
        private void OnGetSchHistoryCompleted(object state) {
            if ((this.GetSchHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSchHistoryCompleted(this, new GetSchHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSchHistoryAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuidList, System.DateTime schDate) {
            // Overload with a null userState.
            this.GetSchHistoryAsync(token, svClientId, tripGuidList, schDate, null);
        }
        
        /// <remarks/>
        public void GetSchHistoryAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuidList, System.DateTime schDate, object userState) {
            // Creates and caches the GetSchHistory adapters on the first event-based call.
            if ((this.onBeginGetSchHistoryDelegate == null)) {
                this.onBeginGetSchHistoryDelegate = new BeginOperationDelegate(this.OnBeginGetSchHistory);
            }
            if ((this.onEndGetSchHistoryDelegate == null)) {
                this.onEndGetSchHistoryDelegate = new EndOperationDelegate(this.OnEndGetSchHistory);
            }
            if ((this.onGetSchHistoryCompletedDelegate == null)) {
                this.onGetSchHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchHistoryCompleted);
            }
            // The argument order here defines the indices OnBeginGetSchHistory relies on: the GUID
            // list sits at 2 and the date at 3.
            this.InvokeAsync(this.onBeginGetSchHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuidList,
                        schDate}, this.onEndGetSchHistoryDelegate, this.onGetSchHistoryCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateEventField1(out string errorMessage, string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName) {
            // The blocking form returns both a bool result and errorMessage through the out
            // parameter, which is filled by the channel call.
            return base.Channel.UpdateEventField1(out errorMessage, token, svClientId, serviceEventId, theField, value, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEventField1(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName, System.AsyncCallback callback, object asyncState) {
            // The begin side has no out parameter. errorMessage comes back only when the call is
            // ended.
            return base.Channel.BeginUpdateEventField1(token, svClientId, serviceEventId, theField, value, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateEventField1(out string errorMessage, System.IAsyncResult result) {
            // Completes the call, returning the bool and assigning errorMessage from the reply.
            return base.Channel.EndUpdateEventField1(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks six arguments: token 0, svClientId 1, serviceEventId 2, theField 3, value 4,
        /// userName 5. The int and enum values at 1 to 3 are unboxed and must be exactly those
        /// types.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateEventField1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceEventId = ((int)(inValues[2]));
            SVModel.NSchEvent.Field theField = ((SVModel.NSchEvent.Field)(inValues[3]));
            string value = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateEventField1(token, svClientId, serviceEventId, theField, value, userName, callback, asyncState);
        }
        
        /// <summary>
        /// errorMessage starts as default(string), which is null. EndUpdateEventField1 then assigns
        /// it through the out parameter before it is packed.
        /// </summary>
        private object[] OnEndUpdateEventField1(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateEventField1(out errorMessage, result);
            // The out value is stored before the return value: errorMessage at index 0, retVal at
            // index 1. The event args receive the array in that order.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raised with UpdateEventField1CompletedEventArgs wrapping the two-element results array,
        /// the error, the cancellation flag and the user state.
        /// </summary>
        private void OnUpdateEventField1Completed(object state) {
            if ((this.UpdateEventField1Completed != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEventField1Completed(this, new UpdateEventField1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateEventField1Async(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName) {
            // Starts UpdateEventField1 with no user state.
            this.UpdateEventField1Async(token, svClientId, serviceEventId, theField, value, userName, null);
        }
        
        /// <remarks/>
        public void UpdateEventField1Async(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName, object userState) {
            // The UpdateEventField1 adapter delegates are cached in fields after first use.
            if ((this.onBeginUpdateEventField1Delegate == null)) {
                this.onBeginUpdateEventField1Delegate = new BeginOperationDelegate(this.OnBeginUpdateEventField1);
            }
            if ((this.onEndUpdateEventField1Delegate == null)) {
                this.onEndUpdateEventField1Delegate = new EndOperationDelegate(this.OnEndUpdateEventField1);
            }
            if ((this.onUpdateEventField1CompletedDelegate == null)) {
                this.onUpdateEventField1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEventField1Completed);
            }
            // Packed in the order OnBeginUpdateEventField1 reads. errorMessage is absent because
            // it is output only.
            this.InvokeAsync(this.onBeginUpdateEventField1Delegate, new object[] {
                        token,
                        svClientId,
                        serviceEventId,
                        theField,
                        value,
                        userName}, this.onEndUpdateEventField1Delegate, this.onUpdateEventField1CompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateTimeZoneWillCallTime(out string errorMessage, string token, int svClientId, int serviceEventId, System.DateTime localTime, string value, string userName) {
            // Same shape as UpdateEventField1, except a DateTime localTime replaces the field
            // selector. errorMessage returns through the out parameter alongside the bool.
            return base.Channel.UpdateTimeZoneWillCallTime(out errorMessage, token, svClientId, serviceEventId, localTime, value, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTimeZoneWillCallTime(string token, int svClientId, int serviceEventId, System.DateTime localTime, string value, string userName, System.AsyncCallback callback, object asyncState) {
            // Sends the request asynchronously. As with the other update calls, errorMessage is
            // not part of the begin signature.
            return base.Channel.BeginUpdateTimeZoneWillCallTime(token, svClientId, serviceEventId, localTime, value, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateTimeZoneWillCallTime(out string errorMessage, System.IAsyncResult result) {
            // Ends the call, assigning errorMessage and returning the bool from the reply.
            return base.Channel.EndUpdateTimeZoneWillCallTime(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks token 0, svClientId 1, serviceEventId 2, localTime 3, value 4, userName 5. The
        /// DateTime at index 3 is unboxed, so it cannot be null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTimeZoneWillCallTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceEventId = ((int)(inValues[2]));
            System.DateTime localTime = ((System.DateTime)(inValues[3]));
            string value = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateTimeZoneWillCallTime(token, svClientId, serviceEventId, localTime, value, userName, callback, asyncState);
        }
        
        /// <summary>
        /// errorMessage is initialised to null, then overwritten by the out argument of
        /// EndUpdateTimeZoneWillCallTime.
        /// </summary>
        private object[] OnEndUpdateTimeZoneWillCallTime(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateTimeZoneWillCallTime(out errorMessage, result);
            // Result order is errorMessage at 0, then the bool at 1, matching the other
            // out-returning operations in this class.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateTimeZoneWillCallTimeCompleted with the two-value results array, provided a
        /// handler is attached.
        /// </summary>
        private void OnUpdateTimeZoneWillCallTimeCompleted(object state) {
            if ((this.UpdateTimeZoneWillCallTimeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTimeZoneWillCallTimeCompleted(this, new UpdateTimeZoneWillCallTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateTimeZoneWillCallTimeAsync(string token, int svClientId, int serviceEventId, System.DateTime localTime, string value, string userName) {
            // Overload that passes null as the user state.
            this.UpdateTimeZoneWillCallTimeAsync(token, svClientId, serviceEventId, localTime, value, userName, null);
        }
        
        /// <remarks/>
        public void UpdateTimeZoneWillCallTimeAsync(string token, int svClientId, int serviceEventId, System.DateTime localTime, string value, string userName, object userState) {
            // Lazily builds the adapters for UpdateTimeZoneWillCallTime and keeps them for reuse.
            if ((this.onBeginUpdateTimeZoneWillCallTimeDelegate == null)) {
                this.onBeginUpdateTimeZoneWillCallTimeDelegate = new BeginOperationDelegate(this.OnBeginUpdateTimeZoneWillCallTime);
            }
            if ((this.onEndUpdateTimeZoneWillCallTimeDelegate == null)) {
                this.onEndUpdateTimeZoneWillCallTimeDelegate = new EndOperationDelegate(this.OnEndUpdateTimeZoneWillCallTime);
            }
            if ((this.onUpdateTimeZoneWillCallTimeCompletedDelegate == null)) {
                this.onUpdateTimeZoneWillCallTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTimeZoneWillCallTimeCompleted);
            }
            // The six values go in at the indices OnBeginUpdateTimeZoneWillCallTime reads:
            // localTime at 3 and value at 4.
            this.InvokeAsync(this.onBeginUpdateTimeZoneWillCallTimeDelegate, new object[] {
                        token,
                        svClientId,
                        serviceEventId,
                        localTime,
                        value,
                        userName}, this.onEndUpdateTimeZoneWillCallTimeDelegate, this.onUpdateTimeZoneWillCallTimeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateEventFieldArrivePerform(out string errorMessage, string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName) {
            // Same parameter shape as UpdateEventField1: a bool result with errorMessage through
            // the out parameter.
            return base.Channel.UpdateEventFieldArrivePerform(out errorMessage, token, svClientId, serviceEventId, theField, value, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEventFieldArrivePerform(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the call; callback and asyncState are forwarded to the channel untouched.
            return base.Channel.BeginUpdateEventFieldArrivePerform(token, svClientId, serviceEventId, theField, value, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateEventFieldArrivePerform(out string errorMessage, System.IAsyncResult result) {
            // Returns the bool from the reply and assigns errorMessage.
            return base.Channel.EndUpdateEventFieldArrivePerform(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks the six arguments at the same positions as OnBeginUpdateEventField1, with
        /// theField at index 3 cast to SVModel.NSchEvent.Field.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateEventFieldArrivePerform(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceEventId = ((int)(inValues[2]));
            SVModel.NSchEvent.Field theField = ((SVModel.NSchEvent.Field)(inValues[3]));
            string value = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateEventFieldArrivePerform(token, svClientId, serviceEventId, theField, value, userName, callback, asyncState);
        }
        
        /// <summary>
        /// errorMessage begins as null and is assigned by the End call before packing.
        /// </summary>
        private object[] OnEndUpdateEventFieldArrivePerform(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateEventFieldArrivePerform(out errorMessage, result);
            // errorMessage goes in slot 0 and the bool in slot 1. This is the order
            // UpdateEventFieldArrivePerformCompletedEventArgs is handed.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises the completion event only when a handler exists; otherwise the results are
        /// discarded.
        /// </summary>
        private void OnUpdateEventFieldArrivePerformCompleted(object state) {
            if ((this.UpdateEventFieldArrivePerformCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEventFieldArrivePerformCompleted(this, new UpdateEventFieldArrivePerformCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateEventFieldArrivePerformAsync(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName) {
            // Starts the call without user state.
            this.UpdateEventFieldArrivePerformAsync(token, svClientId, serviceEventId, theField, value, userName, null);
        }
        
        /// <remarks/>
        public void UpdateEventFieldArrivePerformAsync(string token, int svClientId, int serviceEventId, SVModel.NSchEvent.Field theField, string value, string userName, object userState) {
            // Creates the UpdateEventFieldArrivePerform adapter delegates on first use.
            if ((this.onBeginUpdateEventFieldArrivePerformDelegate == null)) {
                this.onBeginUpdateEventFieldArrivePerformDelegate = new BeginOperationDelegate(this.OnBeginUpdateEventFieldArrivePerform);
            }
            if ((this.onEndUpdateEventFieldArrivePerformDelegate == null)) {
                this.onEndUpdateEventFieldArrivePerformDelegate = new EndOperationDelegate(this.OnEndUpdateEventFieldArrivePerform);
            }
            if ((this.onUpdateEventFieldArrivePerformCompletedDelegate == null)) {
                this.onUpdateEventFieldArrivePerformCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEventFieldArrivePerformCompleted);
            }
            // Arguments are packed at the positions OnBeginUpdateEventFieldArrivePerform reads,
            // token first and userName last.
            this.InvokeAsync(this.onBeginUpdateEventFieldArrivePerformDelegate, new object[] {
                        token,
                        svClientId,
                        serviceEventId,
                        theField,
                        value,
                        userName}, this.onEndUpdateEventFieldArrivePerformDelegate, this.onUpdateEventFieldArrivePerformCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateEventLocation(string token, int svClientId, int serviceEventId, SchAlgoLib.Model.NAddressLocation eventLocation) {
            // Void operation: success is signalled only by the absence of an exception.
            base.Channel.UpdateEventLocation(token, svClientId, serviceEventId, eventLocation);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEventLocation(string token, int svClientId, int serviceEventId, SchAlgoLib.Model.NAddressLocation eventLocation, System.AsyncCallback callback, object asyncState) {
            // Forwards the location object and identifiers to the channel's asynchronous
            // UpdateEventLocation.
            return base.Channel.BeginUpdateEventLocation(token, svClientId, serviceEventId, eventLocation, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateEventLocation(System.IAsyncResult result) {
            // Completes the call; there is no reply value, but a failure is rethrown here.
            base.Channel.EndUpdateEventLocation(result);
        }
        
        /// <summary>
        /// Reads token 0, svClientId 1, serviceEventId 2 and eventLocation 3. The location is a
        /// reference cast, so a null location is passed on as null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateEventLocation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceEventId = ((int)(inValues[2]));
            SchAlgoLib.Model.NAddressLocation eventLocation = ((SchAlgoLib.Model.NAddressLocation)(inValues[3]));
            return this.BeginUpdateEventLocation(token, svClientId, serviceEventId, eventLocation, callback, asyncState);
        }
        
        /// <summary>
        /// With no return value, null stands in for the results array, and the completed callback
        /// ignores it.
        /// </summary>
        private object[] OnEndUpdateEventLocation(System.IAsyncResult result) {
            this.EndUpdateEventLocation(result);
            return null;
        }
        
        /// <summary>
        /// Like SaveRuns, this reports only Error, Cancelled and UserState, through a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private void OnUpdateEventLocationCompleted(object state) {
            if ((this.UpdateEventLocationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEventLocationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateEventLocationAsync(string token, int svClientId, int serviceEventId, SchAlgoLib.Model.NAddressLocation eventLocation) {
            // Overload with userState set to null.
            this.UpdateEventLocationAsync(token, svClientId, serviceEventId, eventLocation, null);
        }
        
        /// <remarks/>
        public void UpdateEventLocationAsync(string token, int svClientId, int serviceEventId, SchAlgoLib.Model.NAddressLocation eventLocation, object userState) {
            // Caches the UpdateEventLocation adapters after the first event-based call.
            if ((this.onBeginUpdateEventLocationDelegate == null)) {
                this.onBeginUpdateEventLocationDelegate = new BeginOperationDelegate(this.OnBeginUpdateEventLocation);
            }
            if ((this.onEndUpdateEventLocationDelegate == null)) {
                this.onEndUpdateEventLocationDelegate = new EndOperationDelegate(this.OnEndUpdateEventLocation);
            }
            if ((this.onUpdateEventLocationCompletedDelegate == null)) {
                this.onUpdateEventLocationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEventLocationCompleted);
            }
            // The four values are packed in the index order OnBeginUpdateEventLocation expects.
            this.InvokeAsync(this.onBeginUpdateEventLocationDelegate, new object[] {
                        token,
                        svClientId,
                        serviceEventId,
                        eventLocation}, this.onEndUpdateEventLocationDelegate, this.onUpdateEventLocationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateTripField(out string errorMessage, string token, int svClientId, string userName, SVModel.NSchTrip.Field theField, System.Guid tripGUID, string value) {
            // The parameter order differs from the event updates: userName comes before theField,
            // and the GUID and value come last. errorMessage still returns through the out
            // parameter.
            return base.Channel.UpdateTripField(out errorMessage, token, svClientId, userName, theField, tripGUID, value);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTripField(string token, int svClientId, string userName, SVModel.NSchTrip.Field theField, System.Guid tripGUID, string value, System.AsyncCallback callback, object asyncState) {
            // Starts UpdateTripField with the same argument order as the blocking form, minus the
            // out parameter.
            return base.Channel.BeginUpdateTripField(token, svClientId, userName, theField, tripGUID, value, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateTripField(out string errorMessage, System.IAsyncResult result) {
            // Assigns errorMessage and returns the bool from the completed call.
            return base.Channel.EndUpdateTripField(out errorMessage, result);
        }
        
        /// <summary>
        /// Indices follow this operation's own order: token 0, svClientId 1, userName 2, theField
        /// 3, tripGUID 4, value 5. The Guid at 4 is unboxed and cannot be null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTripField(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            SVModel.NSchTrip.Field theField = ((SVModel.NSchTrip.Field)(inValues[3]));
            System.Guid tripGUID = ((System.Guid)(inValues[4]));
            string value = ((string)(inValues[5]));
            return this.BeginUpdateTripField(token, svClientId, userName, theField, tripGUID, value, callback, asyncState);
        }
        
        /// <summary>
        /// errorMessage starts null and is set by EndUpdateTripField through its out parameter.
        /// </summary>
        private object[] OnEndUpdateTripField(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateTripField(out errorMessage, result);
            // As elsewhere, the out value sits at index 0 and the bool result at index 1.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Wraps the two-value results in UpdateTripFieldCompletedEventArgs and raises the event if
        /// anyone is listening.
        /// </summary>
        private void OnUpdateTripFieldCompleted(object state) {
            if ((this.UpdateTripFieldCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTripFieldCompleted(this, new UpdateTripFieldCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateTripFieldAsync(string token, int svClientId, string userName, SVModel.NSchTrip.Field theField, System.Guid tripGUID, string value) {
            // Starts UpdateTripField without user state, keeping this operation's argument order.
            this.UpdateTripFieldAsync(token, svClientId, userName, theField, tripGUID, value, null);
        }
    }
}
