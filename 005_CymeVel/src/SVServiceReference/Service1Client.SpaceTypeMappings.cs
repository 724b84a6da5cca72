/*
 * Wraps remote service operations for space-type mappings, pending driver actions and the
 * UpdateBrkTimes operation, and exposes each in up to three calling styles on one partial client
 * class. The blocking form forwards straight to the channel held by ClientBase, and the Begin/End
 * pair forwards the IAsyncResult pattern to that same channel. The ...Async form hands
 * ClientBase.InvokeAsync three lazily cached delegates: an On-Begin adapter that unpacks a
 * positional object array and calls Begin, an On-End adapter that calls End and packs any return
 * value into an array, and an On-Completed callback that raises the matching event. The delegate
 * fields and events they use are shared members of this partial class.
 */
namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        /// <summary>
        /// Completion callback for UpdateBrkTimesAsync. InvokeAsync posts it through the
        /// AsyncOperation it created when the call started, so in an app with a synchronization
        /// context (a UI thread, for example) the event handlers run on that captured context
        /// rather than on the channel's I/O thread.
        /// </summary>
        private void OnUpdateBrkTimesCompleted(object state) {
            // With no subscriber the outcome, including any error, is dropped here: nothing is
            // raised and nothing is thrown to the code that started the call.
            if ((this.UpdateBrkTimesCompleted != null)) {
                // The posted state is the InvokeAsyncCompletedEventArgs that InvokeAsync built
                // from the end step, so this cast matches what it sends.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is passed through as the array returned by the end step, together with
                // the error, the cancel flag and the caller's userState, so a handler can match
                // the reply to the call that asked for it.
                this.UpdateBrkTimesCompleted(this, new UpdateBrkTimesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload that passes a null userState; a caller that starts several
        /// overlapping UpdateBrkTimes calls then cannot tell their completions apart by UserState.
        /// </summary>
        public void UpdateBrkTimesAsync(string token, int svClientId, int pickupServiceEventId, int dropoffServiceEventId, string pickupTimeValue, string dropoffTimeValue, string userName) {
            this.UpdateBrkTimesAsync(token, svClientId, pickupServiceEventId, dropoffServiceEventId, pickupTimeValue, dropoffTimeValue, userName, null);
        }
        
        /// <summary>
        /// Returns at once; the reply arrives later through UpdateBrkTimesCompleted. The seven
        /// arguments are boxed into the array below in a fixed order, and the begin adapter reads
        /// them back by index, so the two orders must stay in step.
        /// </summary>
        public void UpdateBrkTimesAsync(string token, int svClientId, int pickupServiceEventId, int dropoffServiceEventId, string pickupTimeValue, string dropoffTimeValue, string userName, object userState) {
            // Each delegate is created once, on the first call, and kept in a field; later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginUpdateBrkTimesDelegate == null)) {
                this.onBeginUpdateBrkTimesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateBrkTimes);
            }
            if ((this.onEndUpdateBrkTimesDelegate == null)) {
                this.onEndUpdateBrkTimesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateBrkTimes);
            }
            // The completion handler is wrapped as a SendOrPostCallback because InvokeAsync does
            // not call it directly but posts it through the AsyncOperation's synchronization
            // context.
            if ((this.onUpdateBrkTimesCompletedDelegate == null)) {
                this.onUpdateBrkTimesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateBrkTimesCompleted);
            }
            // InvokeAsync calls the begin delegate with this array, calls the end delegate once
            // the channel finishes, then posts the completion delegate with the results, error and
            // userState. An exception thrown in the begin or end step is caught by InvokeAsync and
            // delivered as e.Error instead of reaching this caller.
            this.InvokeAsync(this.onBeginUpdateBrkTimesDelegate, new object[] {
                        token,
                        svClientId,
                        pickupServiceEventId,
                        dropoffServiceEventId,
                        pickupTimeValue,
                        dropoffTimeValue,
                        userName}, this.onEndUpdateBrkTimesDelegate, this.onUpdateBrkTimesCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call: the calling thread waits on the channel until the service replies, and
        /// the reply's collection is returned as is. A fault or communication failure surfaces here
        /// as an exception.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> GetSpaceTypeMappings(string token, int svClientId, int fundingsourceId)
        {
            return base.Channel.GetSpaceTypeMappings(token, svClientId, fundingsourceId);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced only hides this member from IntelliSense under default editor
        /// settings; it stays public and remains part of IService1.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpaceTypeMappings(string token, int svClientId, int fundingsourceId, System.AsyncCallback callback, object asyncState)
        {
            // Starts the request and returns an IAsyncResult at once; the callback fires when the
            // reply is ready, and EndGetSpaceTypeMappings must then be called with this same
            // IAsyncResult to obtain the collection or the exception.
            return base.Channel.BeginGetSpaceTypeMappings(token, svClientId, fundingsourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> EndGetSpaceTypeMappings(System.IAsyncResult result)
        {
            // If the operation has not finished yet, this waits for it; any fault raised by the
            // service is thrown from here rather than from Begin.
            return base.Channel.EndGetSpaceTypeMappings(result);
        }
        
        /// <summary>
        /// Begin adapter handed to InvokeAsync. It unpacks the argument array built in
        /// GetSpaceTypeMappingsAsync by position: index 0 is the token, index 1 is svClientId, and
        /// index 2 is fundingsourceId.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpaceTypeMappings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            // Casting object to int unboxes the value. This works because the Async method boxed
            // an int at index 1; a boxed long or a null at that slot would throw
            // InvalidCastException or NullReferenceException.
            int svClientId = ((int)(inValues[1]));
            int fundingsourceId = ((int)(inValues[2]));
            return this.BeginGetSpaceTypeMappings(token, svClientId, fundingsourceId, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter. It finishes the call and wraps the single return value in a one-element
        /// array, which InvokeAsync stores as Results on the args it posts to the completion
        /// callback.
        /// </summary>
        private object[] OnEndGetSpaceTypeMappings(System.IAsyncResult result)
        {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> retVal = this.EndGetSpaceTypeMappings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSpaceTypeMappingsCompleted on the posted context. The typed event args receive
        /// the one-element results array from the end adapter along with the error, cancel flag and
        /// userState.
        /// </summary>
        private void OnGetSpaceTypeMappingsCompleted(object state)
        {
            // No subscriber means the fetched collection is simply discarded.
            if ((this.GetSpaceTypeMappingsCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpaceTypeMappingsCompleted(this, new GetSpaceTypeMappingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState, for callers that start only one call at a time or do not
        /// need to correlate replies.
        /// </summary>
        public void GetSpaceTypeMappingsAsync(string token, int svClientId, int fundingsourceId) {
            this.GetSpaceTypeMappingsAsync(token, svClientId, fundingsourceId, null);
        }
        
        /// <summary>
        /// The array below holds token, svClientId and fundingsourceId at indexes 0, 1 and 2,
        /// exactly as OnBeginGetSpaceTypeMappings expects them.
        /// </summary>
        public void GetSpaceTypeMappingsAsync(string token, int svClientId, int fundingsourceId, object userState)
        {
            // Lazy creation means the first Async call pays for building all three delegates;
            // later calls skip these branches.
            if ((this.onBeginGetSpaceTypeMappingsDelegate == null))
            {
                this.onBeginGetSpaceTypeMappingsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetSpaceTypeMappings);
            }
            if ((this.onEndGetSpaceTypeMappingsDelegate == null))
            {
                this.onEndGetSpaceTypeMappingsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetSpaceTypeMappings);
            }
            if ((this.onGetSpaceTypeMappingsCompletedDelegate == null))
            {
                this.onGetSpaceTypeMappingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpaceTypeMappingsCompleted);
            }
            // For example, GetSpaceTypeMappingsAsync("t", 7, 3) builds the array {"t", 7, 3}. The
            // begin adapter casts 7 and 3 back to int, the end adapter returns {collection}, and
            // the completion callback raises the event with that array as Results.
            this.InvokeAsync(this.onBeginGetSpaceTypeMappingsDelegate, new object[] {
                        token,
                        svClientId,
                        fundingsourceId}, this.onEndGetSpaceTypeMappingsDelegate, this.onGetSpaceTypeMappingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as GetSpaceTypeMappings, but no funding-source id is sent, so the only inputs
        /// are the token and svClientId.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> GetAllBrokerageSpaceTypeMappingsForClient(string token, int svClientId)
        {
            return base.Channel.GetAllBrokerageSpaceTypeMappingsForClient(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllBrokerageSpaceTypeMappingsForClient(string token, int svClientId, System.AsyncCallback callback, object asyncState)
        {
            // The callback and asyncState go to the channel unchanged, and asyncState comes back
            // on the IAsyncResult that End needs.
            return base.Channel.BeginGetAllBrokerageSpaceTypeMappingsForClient(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> EndGetAllBrokerageSpaceTypeMappingsForClient(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllBrokerageSpaceTypeMappingsForClient(result);
        }
        
        /// <summary>
        /// Two-entry argument array: the token is at index 0 and svClientId at index 1. Adding a
        /// parameter means updating both this method and the array built in the Async method.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllBrokerageSpaceTypeMappingsForClient(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllBrokerageSpaceTypeMappingsForClient(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Like the other result-returning operations, the collection goes into slot 0 of a
        /// one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetAllBrokerageSpaceTypeMappingsForClient(System.IAsyncResult result)
        {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> retVal = this.EndGetAllBrokerageSpaceTypeMappingsForClient(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The completed args carry the array whose slot 0 holds the collection returned by the end
        /// adapter.
        /// </summary>
        private void OnGetAllBrokerageSpaceTypeMappingsForClientCompleted(object state)
        {
            if ((this.GetAllBrokerageSpaceTypeMappingsForClientCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllBrokerageSpaceTypeMappingsForClientCompleted(this, new GetAllBrokerageSpaceTypeMappingsForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllBrokerageSpaceTypeMappingsForClientAsync(string token, int svClientId) {
            this.GetAllBrokerageSpaceTypeMappingsForClientAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Delegates for this operation are cached in their own fields, separate from those of the
        /// funding-source variant, so the two operations never share begin or end adapters.
        /// </summary>
        public void GetAllBrokerageSpaceTypeMappingsForClientAsync(string token, int svClientId, object userState)
        {
            if ((this.onBeginGetAllBrokerageSpaceTypeMappingsForClientDelegate == null))
            {
                this.onBeginGetAllBrokerageSpaceTypeMappingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetAllBrokerageSpaceTypeMappingsForClient);
            }
            if ((this.onEndGetAllBrokerageSpaceTypeMappingsForClientDelegate == null))
            {
                this.onEndGetAllBrokerageSpaceTypeMappingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetAllBrokerageSpaceTypeMappingsForClient);
            }
            if ((this.onGetAllBrokerageSpaceTypeMappingsForClientCompletedDelegate == null))
            {
                this.onGetAllBrokerageSpaceTypeMappingsForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllBrokerageSpaceTypeMappingsForClientCompleted);
            }
            // Only two values are boxed here, matching the two reads in
            // OnBeginGetAllBrokerageSpaceTypeMappingsForClient.
            this.InvokeAsync(this.onBeginGetAllBrokerageSpaceTypeMappingsForClientDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllBrokerageSpaceTypeMappingsForClientDelegate, this.onGetAllBrokerageSpaceTypeMappingsForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the mappings collection together with the funding-source id and returns nothing.
        /// The call blocks until the service acknowledges it or fails.
        /// </summary>
        public void UpdateSpaceTypeMappings(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, int fundingsourceId)
        {
            base.Channel.UpdateSpaceTypeMappings(token, svClientId, mappings, fundingsourceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSpaceTypeMappings(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, int fundingsourceId, System.AsyncCallback callback, object asyncState)
        {
            // The collection is passed by reference to the channel, which serializes it when the
            // message is sent.
            return base.Channel.BeginUpdateSpaceTypeMappings(token, svClientId, mappings, fundingsourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateSpaceTypeMappings(System.IAsyncResult result)
        {
            base.Channel.EndUpdateSpaceTypeMappings(result);
        }
        
        /// <summary>
        /// The argument array has four slots: token at 0, svClientId at 1, the mappings collection
        /// at 2 (cast back to its collection type), and fundingsourceId at 3. Note that the
        /// funding-source id follows the collection, unlike in the read operations.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSpaceTypeMappings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping>)(inValues[2]));
            int fundingsourceId = ((int)(inValues[3]));
            return this.BeginUpdateSpaceTypeMappings(token, svClientId, mappings, fundingsourceId, callback, asyncState);
        }
        
        /// <summary>
        /// Because the operation is void, the end adapter returns null. InvokeAsync then has no
        /// results to carry, which is why the completion callback below builds plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndUpdateSpaceTypeMappings(System.IAsyncResult result)
        {
            this.EndUpdateSpaceTypeMappings(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdateSpaceTypeMappingsCompleted with only error, cancel and userState
        /// information, since there is no result to report.
        /// </summary>
        private void OnUpdateSpaceTypeMappingsCompleted(object state)
        {
            if ((this.UpdateSpaceTypeMappingsCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers should check Error and Cancelled to learn whether the update succeeded,
                // because these args have no Results.
                this.UpdateSpaceTypeMappingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSpaceTypeMappingsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, int fundingsourceId) {
            this.UpdateSpaceTypeMappingsAsync(token, svClientId, mappings, fundingsourceId, null);
        }
        
        /// <summary>
        /// The collection reference goes into slot 2 of the array, in the same order as the
        /// blocking and Begin signatures.
        /// </summary>
        public void UpdateSpaceTypeMappingsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, int fundingsourceId, object userState)
        {
            if ((this.onBeginUpdateSpaceTypeMappingsDelegate == null))
            {
                this.onBeginUpdateSpaceTypeMappingsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateSpaceTypeMappings);
            }
            if ((this.onEndUpdateSpaceTypeMappingsDelegate == null))
            {
                this.onEndUpdateSpaceTypeMappingsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateSpaceTypeMappings);
            }
            if ((this.onUpdateSpaceTypeMappingsCompletedDelegate == null))
            {
                this.onUpdateSpaceTypeMappingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSpaceTypeMappingsCompleted);
            }
            this.InvokeAsync(this.onBeginUpdateSpaceTypeMappingsDelegate, new object[] {
                        token,
                        svClientId,
                        mappings,
                        fundingsourceId}, this.onEndUpdateSpaceTypeMappingsDelegate, this.onUpdateSpaceTypeMappingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a funding-source id and a currentBroker string along with the token and client id;
        /// it is void and blocks until the service replies.
        /// </summary>
        public void DeleteSpaceTypeMappingsForFundingSource(string token, int svClientId, int fundingSourceId, string currentBroker)
        {
            base.Channel.DeleteSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId, currentBroker);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSpaceTypeMappingsForFundingSource(string token, int svClientId, int fundingSourceId, string currentBroker, System.AsyncCallback callback, object asyncState)
        {
            // All four inputs are forwarded in the order the contract declares them; callback and
            // asyncState are appended for the IAsyncResult pattern.
            return base.Channel.BeginDeleteSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId, currentBroker, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSpaceTypeMappingsForFundingSource(System.IAsyncResult result)
        {
            base.Channel.EndDeleteSpaceTypeMappingsForFundingSource(result);
        }
        
        /// <summary>
        /// Four-slot array. The two strings are at indexes 0 and 3 (token and currentBroker), and
        /// the two ints are at 1 and 2. Swapping the int order in the Async method would not fail
        /// the casts but would silently send the ids swapped.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteSpaceTypeMappingsForFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            string currentBroker = ((string)(inValues[3]));
            return this.BeginDeleteSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId, currentBroker, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null is returned and no Results reach the completion callback.
        /// </summary>
        private object[] OnEndDeleteSpaceTypeMappingsForFundingSource(System.IAsyncResult result)
        {
            this.EndDeleteSpaceTypeMappingsForFundingSource(result);
            return null;
        }
        
        /// <summary>
        /// Signals completion through AsyncCompletedEventArgs; a failure in the delete arrives as
        /// Error, not as an exception on the starting thread.
        /// </summary>
        private void OnDeleteSpaceTypeMappingsForFundingSourceCompleted(object state)
        {
            if ((this.DeleteSpaceTypeMappingsForFundingSourceCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSpaceTypeMappingsForFundingSourceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteSpaceTypeMappingsForFundingSourceAsync(string token, int svClientId, int fundingSourceId, string currentBroker) {
            this.DeleteSpaceTypeMappingsForFundingSourceAsync(token, svClientId, fundingSourceId, currentBroker, null);
        }
        
        /// <summary>
        /// Builds and caches this operation's three delegates, then packs token, svClientId,
        /// fundingSourceId and currentBroker in the order the begin adapter reads them.
        /// </summary>
        public void DeleteSpaceTypeMappingsForFundingSourceAsync(string token, int svClientId, int fundingSourceId, string currentBroker, object userState)
        {
            if ((this.onBeginDeleteSpaceTypeMappingsForFundingSourceDelegate == null))
            {
                this.onBeginDeleteSpaceTypeMappingsForFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteSpaceTypeMappingsForFundingSource);
            }
            if ((this.onEndDeleteSpaceTypeMappingsForFundingSourceDelegate == null))
            {
                this.onEndDeleteSpaceTypeMappingsForFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteSpaceTypeMappingsForFundingSource);
            }
            if ((this.onDeleteSpaceTypeMappingsForFundingSourceCompletedDelegate == null))
            {
                this.onDeleteSpaceTypeMappingsForFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSpaceTypeMappingsForFundingSourceCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteSpaceTypeMappingsForFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        currentBroker}, this.onEndDeleteSpaceTypeMappingsForFundingSourceDelegate, this.onDeleteSpaceTypeMappingsForFundingSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike DeleteSpaceTypeMappingsForFundingSource, this one takes no currentBroker
        /// argument, so only the token and the two ids are sent.
        /// </summary>
        public void DeleteAllSpaceTypeMappingsForFundingSource(string token, int svClientId, int fundingSourceId)
        {
            base.Channel.DeleteAllSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteAllSpaceTypeMappingsForFundingSource(string token, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteAllSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteAllSpaceTypeMappingsForFundingSource(System.IAsyncResult result)
        {
            base.Channel.EndDeleteAllSpaceTypeMappingsForFundingSource(result);
        }
        
        /// <summary>
        /// Three-slot array: the token at 0, svClientId at 1 and fundingSourceId at 2. Both ints
        /// are unboxed, so each slot must hold a boxed int.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteAllSpaceTypeMappingsForFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            return this.BeginDeleteAllSpaceTypeMappingsForFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// The void end step returns null, as do the other void operations in this class.
        /// </summary>
        private object[] OnEndDeleteAllSpaceTypeMappingsForFundingSource(System.IAsyncResult result)
        {
            this.EndDeleteAllSpaceTypeMappingsForFundingSource(result);
            return null;
        }
        
        /// <summary>
        /// A missing subscriber means a failed delete goes unnoticed by async callers.
        /// </summary>
        private void OnDeleteAllSpaceTypeMappingsForFundingSourceCompleted(object state)
        {
            if ((this.DeleteAllSpaceTypeMappingsForFundingSourceCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteAllSpaceTypeMappingsForFundingSourceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteAllSpaceTypeMappingsForFundingSourceAsync(string token, int svClientId, int fundingSourceId) {
            this.DeleteAllSpaceTypeMappingsForFundingSourceAsync(token, svClientId, fundingSourceId, null);
        }
        
        /// <summary>
        /// Uses its own cached delegate fields, so the two delete variants do not interfere when
        /// both are in flight.
        /// </summary>
        public void DeleteAllSpaceTypeMappingsForFundingSourceAsync(string token, int svClientId, int fundingSourceId, object userState)
        {
            if ((this.onBeginDeleteAllSpaceTypeMappingsForFundingSourceDelegate == null))
            {
                this.onBeginDeleteAllSpaceTypeMappingsForFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteAllSpaceTypeMappingsForFundingSource);
            }
            if ((this.onEndDeleteAllSpaceTypeMappingsForFundingSourceDelegate == null))
            {
                this.onEndDeleteAllSpaceTypeMappingsForFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteAllSpaceTypeMappingsForFundingSource);
            }
            if ((this.onDeleteAllSpaceTypeMappingsForFundingSourceCompletedDelegate == null))
            {
                this.onDeleteAllSpaceTypeMappingsForFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteAllSpaceTypeMappingsForFundingSourceCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteAllSpaceTypeMappingsForFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId}, this.onEndDeleteAllSpaceTypeMappingsForFundingSourceDelegate, this.onDeleteAllSpaceTypeMappingsForFundingSourceCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking fetch of pending driver merge models for a client, with daysLimit passed to the
        /// service unchanged; no range check is made on the client side.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ModivcarePendingDriverMergeModel> GetLogisticarePendingDriverActions(string token, int svClientId, int daysLimit)
        {
            return base.Channel.GetLogisticarePendingDriverActions(token, svClientId, daysLimit);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLogisticarePendingDriverActions(string token, int svClientId, int daysLimit, System.AsyncCallback callback, object asyncState)
        {
            // Begin form of the same fetch; daysLimit travels with the token and client id to the
            // channel.
            return base.Channel.BeginGetLogisticarePendingDriverActions(token, svClientId, daysLimit, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ModivcarePendingDriverMergeModel> EndGetLogisticarePendingDriverActions(System.IAsyncResult result)
        {
            return base.Channel.EndGetLogisticarePendingDriverActions(result);
        }
        
        /// <summary>
        /// Three-slot array: the token at 0, svClientId at 1 and daysLimit at 2, mirroring the
        /// array built in GetLogisticarePendingDriverActionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetLogisticarePendingDriverActions(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int daysLimit = ((int)(inValues[2]));
            return this.BeginGetLogisticarePendingDriverActions(token, svClientId, daysLimit, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the returned collection into slot 0 of a one-element array for the completed event
        /// args.
        /// </summary>
        private object[] OnEndGetLogisticarePendingDriverActions(System.IAsyncResult result)
        {
            System.Collections.ObjectModel.ObservableCollection<ModivcarePendingDriverMergeModel> retVal = this.EndGetLogisticarePendingDriverActions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The typed completed args receive the results array, so handlers read the collection from
        /// it after checking Error.
        /// </summary>
        private void OnGetLogisticarePendingDriverActionsCompleted(object state)
        {
            if ((this.GetLogisticarePendingDriverActionsCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLogisticarePendingDriverActionsCompleted(this, new GetLogisticarePendingDriverActionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLogisticarePendingDriverActionsAsync(string token, int svClientId, int daysLimit) {
            this.GetLogisticarePendingDriverActionsAsync(token, svClientId, daysLimit, null);
        }
        
        /// <summary>
        /// Creates the three delegates on first use, then starts the call with the boxed token,
        /// client id and day limit.
        /// </summary>
        public void GetLogisticarePendingDriverActionsAsync(string token, int svClientId, int daysLimit, object userState)
        {
            if ((this.onBeginGetLogisticarePendingDriverActionsDelegate == null))
            {
                this.onBeginGetLogisticarePendingDriverActionsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetLogisticarePendingDriverActions);
            }
            if ((this.onEndGetLogisticarePendingDriverActionsDelegate == null))
            {
                this.onEndGetLogisticarePendingDriverActionsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetLogisticarePendingDriverActions);
            }
            if ((this.onGetLogisticarePendingDriverActionsCompletedDelegate == null))
            {
                this.onGetLogisticarePendingDriverActionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLogisticarePendingDriverActionsCompleted);
            }
            this.InvokeAsync(this.onBeginGetLogisticarePendingDriverActionsDelegate, new object[] {
                        token,
                        svClientId,
                        daysLimit}, this.onEndGetLogisticarePendingDriverActionsDelegate, this.onGetLogisticarePendingDriverActionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a single pending driver merge model back to the service together with the token
        /// and client id; it is void and blocks until the reply.
        /// </summary>
        public void DeleteLogisticarePendingDriverAction(string token, int svClientId, ModivcarePendingDriverMergeModel action)
        {
            base.Channel.DeleteLogisticarePendingDriverAction(token, svClientId, action);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteLogisticarePendingDriverAction(string token, int svClientId, ModivcarePendingDriverMergeModel action, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteLogisticarePendingDriverAction(token, svClientId, action, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteLogisticarePendingDriverAction(System.IAsyncResult result)
        {
            base.Channel.EndDeleteLogisticarePendingDriverAction(result);
        }
        
        /// <summary>
        /// Index 2 holds the model object itself; the cast only checks its type, so a null at that
        /// slot passes through to Begin unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteLogisticarePendingDriverAction(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            ModivcarePendingDriverMergeModel action = ((ModivcarePendingDriverMergeModel)(inValues[2]));
            return this.BeginDeleteLogisticarePendingDriverAction(token, svClientId, action, callback, asyncState);
        }
        
        /// <summary>
        /// Null is returned because the delete has no result; the completion reports only the
        /// outcome.
        /// </summary>
        private object[] OnEndDeleteLogisticarePendingDriverAction(System.IAsyncResult result)
        {
            this.EndDeleteLogisticarePendingDriverAction(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteLogisticarePendingDriverActionCompleted with AsyncCompletedEventArgs; the
        /// model that was sent is not echoed back, so callers that need it should pass it as
        /// userState.
        /// </summary>
        private void OnDeleteLogisticarePendingDriverActionCompleted(object state)
        {
            if ((this.DeleteLogisticarePendingDriverActionCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteLogisticarePendingDriverActionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteLogisticarePendingDriverActionAsync(string token, int svClientId, ModivcarePendingDriverMergeModel action) {
            this.DeleteLogisticarePendingDriverActionAsync(token, svClientId, action, null);
        }
        
        /// <summary>
        /// The same model reference goes into slot 2 of the array, matching the begin adapter's
        /// read.
        /// </summary>
        public void DeleteLogisticarePendingDriverActionAsync(string token, int svClientId, ModivcarePendingDriverMergeModel action, object userState)
        {
            if ((this.onBeginDeleteLogisticarePendingDriverActionDelegate == null))
            {
                this.onBeginDeleteLogisticarePendingDriverActionDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteLogisticarePendingDriverAction);
            }
            if ((this.onEndDeleteLogisticarePendingDriverActionDelegate == null))
            {
                this.onEndDeleteLogisticarePendingDriverActionDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteLogisticarePendingDriverAction);
            }
            if ((this.onDeleteLogisticarePendingDriverActionCompletedDelegate == null))
            {
                this.onDeleteLogisticarePendingDriverActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteLogisticarePendingDriverActionCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteLogisticarePendingDriverActionDelegate, new object[] {
                        token,
                        svClientId,
                        action}, this.onEndDeleteLogisticarePendingDriverActionDelegate, this.onDeleteLogisticarePendingDriverActionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a pending driver model together with an employeeId, the id it is to be merged
        /// into. It is void and blocks until the service replies.
        /// </summary>
        public void MergeLogisticarePendingDriverExisting(string token, int svClientId, ModivcarePendingDriverMergeModel action, int employeeId)
        {
            base.Channel.MergeLogisticarePendingDriverExisting(token, svClientId, action, employeeId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeLogisticarePendingDriverExisting(string token, int svClientId, ModivcarePendingDriverMergeModel action, int employeeId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMergeLogisticarePendingDriverExisting(token, svClientId, action, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeLogisticarePendingDriverExisting(System.IAsyncResult result)
        {
            base.Channel.EndMergeLogisticarePendingDriverExisting(result);
        }
        
        /// <summary>
        /// Four-slot array: the token at 0, svClientId at 1, the model at 2 and employeeId at 3.
        /// Both the client id and the employee id are ints, so a swap between them would not be
        /// caught by the casts.
        /// </summary>
        private System.IAsyncResult OnBeginMergeLogisticarePendingDriverExisting(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            ModivcarePendingDriverMergeModel action = ((ModivcarePendingDriverMergeModel)(inValues[2]));
            int employeeId = ((int)(inValues[3]));
            return this.BeginMergeLogisticarePendingDriverExisting(token, svClientId, action, employeeId, callback, asyncState);
        }
        
        /// <summary>
        /// Void merge, so the end adapter returns null and the completion callback carries no
        /// Results.
        /// </summary>
        private object[] OnEndMergeLogisticarePendingDriverExisting(System.IAsyncResult result)
        {
            this.EndMergeLogisticarePendingDriverExisting(result);
            return null;
        }
        
        /// <summary>
        /// Failure of the merge reaches subscribers only through Error; without a subscriber it is
        /// dropped.
        /// </summary>
        private void OnMergeLogisticarePendingDriverExistingCompleted(object state)
        {
            if ((this.MergeLogisticarePendingDriverExistingCompleted != null))
            {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeLogisticarePendingDriverExistingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MergeLogisticarePendingDriverExistingAsync(string token, int svClientId, ModivcarePendingDriverMergeModel action, int employeeId) {
            this.MergeLogisticarePendingDriverExistingAsync(token, svClientId, action, employeeId, null);
        }
        
        /// <summary>
        /// Last operation in this part of the class. It follows the same pattern: cache the
        /// delegates, box the four arguments in begin-adapter order, and hand everything to
        /// InvokeAsync together with userState.
        /// </summary>
        public void MergeLogisticarePendingDriverExistingAsync(string token, int svClientId, ModivcarePendingDriverMergeModel action, int employeeId, object userState)
        {
            if ((this.onBeginMergeLogisticarePendingDriverExistingDelegate == null))
            {
                this.onBeginMergeLogisticarePendingDriverExistingDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginMergeLogisticarePendingDriverExisting);
            }
            if ((this.onEndMergeLogisticarePendingDriverExistingDelegate == null))
            {
                this.onEndMergeLogisticarePendingDriverExistingDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndMergeLogisticarePendingDriverExisting);
            }
            if ((this.onMergeLogisticarePendingDriverExistingCompletedDelegate == null))
            {
                this.onMergeLogisticarePendingDriverExistingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeLogisticarePendingDriverExistingCompleted);
            }
            this.InvokeAsync(this.onBeginMergeLogisticarePendingDriverExistingDelegate, new object[] {
                        token,
                        svClientId,
                        action,
                        employeeId}, this.onEndMergeLogisticarePendingDriverExistingDelegate, this.onMergeLogisticarePendingDriverExistingCompletedDelegate, userState);
        }
    }
}
