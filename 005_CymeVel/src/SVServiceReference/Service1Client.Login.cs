/*
 * Client-side proxy operations that forward each call through the WCF channel inherited from
 * ClientBase<IService1>. They cover trip billing history notes, deletes and inserts, several login
 * variants, a token refresh, password reset logins, password changes and reset token requests.
 * Most operations come in up to three forms: a blocking call, a Begin/End pair, and an Async
 * method that raises a Completed event. The Async form packs its arguments into an object array
 * and hands three cached delegates to ClientBase.InvokeAsync. InvokeAsync then calls the OnBegin
 * helper to unpack and start the call and the OnEnd helper to collect the reply. It finally posts
 * the OnCompleted helper, which turns the result into event arguments and raises the event.
 */
namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {        
        /// <summary>
        /// Short overload: forwards to the five-argument form with a null userState, so a Completed
        /// handler sees UserState as null and cannot tell concurrent calls apart by that value.
        /// </summary>
        public void UpdateTripBillingHistoryNoteAsync(string token, int svClientId, int tripBillingHistoryId, string note) {
            this.UpdateTripBillingHistoryNoteAsync(token, svClientId, tripBillingHistoryId, note, null);
        }
        
        /// <summary>
        /// Starts the note update without blocking and reports the outcome through the matching
        /// Completed event. The three delegate fields are built on the first call and reused after
        /// that, so repeated calls do not allocate new delegates.
        /// </summary>
        public void UpdateTripBillingHistoryNoteAsync(string token, int svClientId, int tripBillingHistoryId, string note, object userState) {
            // Each delegate field is tested separately and filled only when still null; once set,
            // it keeps pointing at the same private helper for the life of this client.
            if ((this.onBeginUpdateTripBillingHistoryNoteDelegate == null)) {
                this.onBeginUpdateTripBillingHistoryNoteDelegate = new BeginOperationDelegate(this.OnBeginUpdateTripBillingHistoryNote);
            }
            if ((this.onEndUpdateTripBillingHistoryNoteDelegate == null)) {
                this.onEndUpdateTripBillingHistoryNoteDelegate = new EndOperationDelegate(this.OnEndUpdateTripBillingHistoryNote);
            }
            if ((this.onUpdateTripBillingHistoryNoteCompletedDelegate == null)) {
                this.onUpdateTripBillingHistoryNoteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTripBillingHistoryNoteCompleted);
            }
            // The array order here is the contract with the OnBegin helper, which reads the values
            // back by index: token at 0, svClientId at 1, tripBillingHistoryId at 2, note at 3.
            this.InvokeAsync(this.onBeginUpdateTripBillingHistoryNoteDelegate, new object[] {
                        token,
                        svClientId,
                        tripBillingHistoryId,
                        note}, this.onEndUpdateTripBillingHistoryNoteDelegate, this.onUpdateTripBillingHistoryNoteCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call: the calling thread waits for the service reply. Nothing is returned, so
        /// success is signalled only by the absence of an exception from the channel.
        /// </summary>
        public void DeleteTripBillingHistory(string token, int svClientId, int tripBillingHistoryId) {
            base.Channel.DeleteTripBillingHistory(token, svClientId, tripBillingHistoryId);
        }
        
        /// <summary>
        /// Starts the delete under the Begin/End async pattern and returns at once. The caller must
        /// later pass the returned IAsyncResult to EndDeleteTripBillingHistory to finish the call.
        /// The Advanced editor-browsable flag lets IDEs hide this pair from default completion
        /// lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTripBillingHistory(string token, int svClientId, int tripBillingHistoryId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteTripBillingHistory(token, svClientId, tripBillingHistoryId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginDeleteTripBillingHistory. It blocks if the reply has
        /// not arrived yet and rethrows any failure the service call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteTripBillingHistory(System.IAsyncResult result) {
            base.Channel.EndDeleteTripBillingHistory(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the packed array. The casts must match the packing order in
        /// DeleteTripBillingHistoryAsync: a value that is not a boxed int at index 1 or 2 would
        /// fail the unboxing cast with InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int tripBillingHistoryId = ((int)(inValues[2]));
            return this.BeginDeleteTripBillingHistory(token, svClientId, tripBillingHistoryId, callback, asyncState);
        }

        /// <summary>
        /// The operation has no return value, so null is handed back. This is why the Completed
        /// handler below builds plain AsyncCompletedEventArgs rather than a type carrying results.
        /// </summary>
        private object[] OnEndDeleteTripBillingHistory(System.IAsyncResult result) {
            this.EndDeleteTripBillingHistory(result);
            return null;
        }
        
        /// <summary>
        /// Runs through the synchronization context captured when InvokeAsync was called. If no
        /// handler is attached, the outcome, including any error, is dropped without being raised
        /// anywhere.
        /// </summary>
        private void OnDeleteTripBillingHistoryCompleted(object state) {
            if ((this.DeleteTripBillingHistoryCompleted != null)) {
                // The state object is the completion record built by ClientBase; only its Error,
                // Cancelled and UserState are copied, since Results is null for this void
                // operation.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteTripBillingHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that supplies a null userState to the full form.
        /// </summary>
        public void DeleteTripBillingHistoryAsync(string token, int svClientId, int tripBillingHistoryId) {
            this.DeleteTripBillingHistoryAsync(token, svClientId, tripBillingHistoryId, null);
        }
        
        /// <summary>
        /// Async entry point for the delete. It lazily creates and caches its three delegates, then
        /// returns at once while the call proceeds in the background.
        /// </summary>
        public void DeleteTripBillingHistoryAsync(string token, int svClientId, int tripBillingHistoryId, object userState) {
            if ((this.onBeginDeleteTripBillingHistoryDelegate == null)) {
                this.onBeginDeleteTripBillingHistoryDelegate = new BeginOperationDelegate(this.OnBeginDeleteTripBillingHistory);
            }
            if ((this.onEndDeleteTripBillingHistoryDelegate == null)) {
                this.onEndDeleteTripBillingHistoryDelegate = new EndOperationDelegate(this.OnEndDeleteTripBillingHistory);
            }
            if ((this.onDeleteTripBillingHistoryCompletedDelegate == null)) {
                this.onDeleteTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTripBillingHistoryCompleted);
            }
            // Packs three values; OnBeginDeleteTripBillingHistory reads exactly indices 0 to 2, so
            // adding a parameter means changing both places together.
            this.InvokeAsync(this.onBeginDeleteTripBillingHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        tripBillingHistoryId}, this.onEndDeleteTripBillingHistoryDelegate, this.onDeleteTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking insert of a trip billing history record. The tbh object and userName are passed
        /// through unchanged to the channel.
        /// </summary>
        public void AddNewTripBillingHistory(string token, int svClientId, SVModel.TripBillingHistory tbh, string userName) {
            base.Channel.AddNewTripBillingHistory(token, svClientId, tbh, userName);
        }
        
        /// <summary>
        /// Begin half of the insert. The returned IAsyncResult must be given to
        /// EndAddNewTripBillingHistory to observe completion or errors.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewTripBillingHistory(string token, int svClientId, SVModel.TripBillingHistory tbh, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewTripBillingHistory(token, svClientId, tbh, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the insert started by BeginAddNewTripBillingHistory. It blocks until the reply
        /// arrives and rethrows any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewTripBillingHistory(System.IAsyncResult result) {
            base.Channel.EndAddNewTripBillingHistory(result);
        }
        
        /// <summary>
        /// Unpacks the four values placed by AddNewTripBillingHistoryAsync: token at 0, svClientId
        /// at 1, tbh at 2, userName at 3.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // A reference cast, so a null element passes through as a null tbh instead of
            // throwing; only an object of another type would fail here.
            SVModel.TripBillingHistory tbh = ((SVModel.TripBillingHistory)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAddNewTripBillingHistory(token, svClientId, tbh, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there are no results to forward; null becomes Results in the
        /// completion record.
        /// </summary>
        private object[] OnEndAddNewTripBillingHistory(System.IAsyncResult result) {
            this.EndAddNewTripBillingHistory(result);
            return null;
        }
        
        /// <summary>
        /// Raises AddNewTripBillingHistoryCompleted with only error, cancellation and user state.
        /// Callers must check Error to learn whether the insert failed.
        /// </summary>
        private void OnAddNewTripBillingHistoryCompleted(object state) {
            if ((this.AddNewTripBillingHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewTripBillingHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void AddNewTripBillingHistoryAsync(string token, int svClientId, SVModel.TripBillingHistory tbh, string userName) {
            this.AddNewTripBillingHistoryAsync(token, svClientId, tbh, userName, null);
        }
        
        /// <summary>
        /// Event-based form of the insert. After the first call it reuses the cached delegates and
        /// passes the four arguments through InvokeAsync.
        /// </summary>
        public void AddNewTripBillingHistoryAsync(string token, int svClientId, SVModel.TripBillingHistory tbh, string userName, object userState) {
            if ((this.onBeginAddNewTripBillingHistoryDelegate == null)) {
                this.onBeginAddNewTripBillingHistoryDelegate = new BeginOperationDelegate(this.OnBeginAddNewTripBillingHistory);
            }
            if ((this.onEndAddNewTripBillingHistoryDelegate == null)) {
                this.onEndAddNewTripBillingHistoryDelegate = new EndOperationDelegate(this.OnEndAddNewTripBillingHistory);
            }
            if ((this.onAddNewTripBillingHistoryCompletedDelegate == null)) {
                this.onAddNewTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewTripBillingHistoryCompleted);
            }
            // Order must mirror OnBeginAddNewTripBillingHistory's indices; swapping token and
            // userName here would not fail the casts, since both are strings, and would silently
            // send the wrong values.
            this.InvokeAsync(this.onBeginAddNewTripBillingHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        tbh,
                        userName}, this.onEndAddNewTripBillingHistoryDelegate, this.onAddNewTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking login taking a token, the credentials and the host address. It returns whatever
        /// NEmployeeForLogin the service sends back.
        /// </summary>
        public SVModel.NEmployeeForLogin Login(string token, string email, string password, string hostIpAddress) {
            return base.Channel.Login(token, email, password, hostIpAddress);
        }
        
        /// <summary>
        /// Begin half of Login; pair it with EndLogin using the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogin(string token, string email, string password, string hostIpAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(token, email, password, hostIpAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a Login call and returns the NEmployeeForLogin reply, rethrowing any failure
        /// from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeForLogin EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        /// <summary>
        /// All four values are strings, so a mix-up in packing order would pass the casts
        /// unnoticed. The order must stay token, email, password, hostIpAddress.
        /// </summary>
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string hostIpAddress = ((string)(inValues[3]));
            return this.BeginLogin(token, email, password, hostIpAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single reply in a one-element array. ClientBase stores that array as Results,
        /// which OnLoginCompleted hands to LoginCompletedEventArgs.
        /// </summary>
        private object[] OnEndLogin(System.IAsyncResult result) {
            SVModel.NEmployeeForLogin retVal = this.EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises LoginCompleted only when a handler is attached; otherwise the reply is discarded.
        /// </summary>
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Unlike the void operations, the full Results array is forwarded so the event
                // arguments can expose the login reply.
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginAsync(string token, string email, string password, string hostIpAddress) {
            this.LoginAsync(token, email, password, hostIpAddress, null);
        }
        
        /// <summary>
        /// Event-based login: reuses or creates the three delegates, then hands the packed
        /// credentials to InvokeAsync and returns immediately.
        /// </summary>
        public void LoginAsync(string token, string email, string password, string hostIpAddress, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            // Packing order token, email, password, hostIpAddress matches the indices read in
            // OnBeginLogin.
            this.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        token,
                        email,
                        password,
                        hostIpAddress}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same parameters and return type as Login but calls a separate LoginV2 operation on the
        /// channel. The two are not interchangeable unless the service treats them alike.
        /// </summary>
        public SVModel.NEmployeeForLogin LoginV2(string token, string email, string password, string hostIPAddress) {
            return base.Channel.LoginV2(token, email, password, hostIPAddress);
        }
        
        /// <summary>
        /// Begin half of LoginV2; finish with EndLoginV2.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginV2(string token, string email, string password, string hostIPAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginV2(token, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the NEmployeeForLogin reply for a LoginV2 call started with BeginLoginV2.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeForLogin EndLoginV2(System.IAsyncResult result) {
            return base.Channel.EndLoginV2(result);
        }
        
        /// <summary>
        /// Reads back the four strings packed by LoginV2Async, in the order token, email, password,
        /// hostIPAddress.
        /// </summary>
        private System.IAsyncResult OnBeginLoginV2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string hostIPAddress = ((string)(inValues[3]));
            return this.BeginLoginV2(token, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array carrying the LoginV2 reply to LoginV2CompletedEventArgs.
        /// </summary>
        private object[] OnEndLoginV2(System.IAsyncResult result) {
            SVModel.NEmployeeForLogin retVal = this.EndLoginV2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posts the LoginV2 outcome to subscribers; nothing happens when the event has no handler.
        /// </summary>
        private void OnLoginV2Completed(object state) {
            if ((this.LoginV2Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginV2Completed(this, new LoginV2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginV2Async(string token, string email, string password, string hostIPAddress) {
            this.LoginV2Async(token, email, password, hostIPAddress, null);
        }
        
        /// <summary>
        /// Event-based LoginV2 using its own cached delegate trio, separate from the Login
        /// delegates.
        /// </summary>
        public void LoginV2Async(string token, string email, string password, string hostIPAddress, object userState) {
            if ((this.onBeginLoginV2Delegate == null)) {
                this.onBeginLoginV2Delegate = new BeginOperationDelegate(this.OnBeginLoginV2);
            }
            if ((this.onEndLoginV2Delegate == null)) {
                this.onEndLoginV2Delegate = new EndOperationDelegate(this.OnEndLoginV2);
            }
            if ((this.onLoginV2CompletedDelegate == null)) {
                this.onLoginV2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginV2Completed);
            }
            // Four values in the same order OnBeginLoginV2 expects.
            this.InvokeAsync(this.onBeginLoginV2Delegate, new object[] {
                        token,
                        email,
                        password,
                        hostIPAddress}, this.onEndLoginV2Delegate, this.onLoginV2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Login variant with no token argument and a different reply type, NEmployeeLoginResult.
        /// Credentials and host address are the only inputs.
        /// </summary>
        public SVModel.NEmployeeLoginResult LoginV3(string email, string password, string hostIPAddress) {
            return base.Channel.LoginV3(email, password, hostIPAddress);
        }
        
        /// <summary>
        /// Begin half of LoginV3; the IAsyncResult must be passed to EndLoginV3.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginV3(string email, string password, string hostIPAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginV3(email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Completes LoginV3 and returns the NEmployeeLoginResult, rethrowing channel failures.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeLoginResult EndLoginV3(System.IAsyncResult result) {
            return base.Channel.EndLoginV3(result);
        }
        
        /// <summary>
        /// With no token, indices shift: email at 0, password at 1, hostIPAddress at 2. In Login,
        /// email is at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginLoginV3(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string hostIPAddress = ((string)(inValues[2]));
            return this.BeginLoginV3(email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the NEmployeeLoginResult for LoginV3CompletedEventArgs.
        /// </summary>
        private object[] OnEndLoginV3(System.IAsyncResult result) {
            SVModel.NEmployeeLoginResult retVal = this.EndLoginV3(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises LoginV3Completed when subscribed, forwarding results, error, cancellation and
        /// user state.
        /// </summary>
        private void OnLoginV3Completed(object state) {
            if ((this.LoginV3Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginV3Completed(this, new LoginV3CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginV3Async(string email, string password, string hostIPAddress) {
            this.LoginV3Async(email, password, hostIPAddress, null);
        }
        
        /// <summary>
        /// Event-based LoginV3; packs three values and returns without waiting for the reply.
        /// </summary>
        public void LoginV3Async(string email, string password, string hostIPAddress, object userState) {
            if ((this.onBeginLoginV3Delegate == null)) {
                this.onBeginLoginV3Delegate = new BeginOperationDelegate(this.OnBeginLoginV3);
            }
            if ((this.onEndLoginV3Delegate == null)) {
                this.onEndLoginV3Delegate = new EndOperationDelegate(this.OnEndLoginV3);
            }
            if ((this.onLoginV3CompletedDelegate == null)) {
                this.onLoginV3CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginV3Completed);
            }
            // Three-element array matching OnBeginLoginV3's indices 0 to 2.
            this.InvokeAsync(this.onBeginLoginV3Delegate, new object[] {
                        email,
                        password,
                        hostIPAddress}, this.onEndLoginV3Delegate, this.onLoginV3CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same inputs and reply type as LoginV3 but calls the LoginV4 operation on the channel.
        /// </summary>
        public SVModel.NEmployeeLoginResult LoginV4(string email, string password, string hostIPAddress) {
            return base.Channel.LoginV4(email, password, hostIPAddress);
        }

        /// <summary>
        /// Begin half of LoginV4; complete it with EndLoginV4.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginV4(string email, string password, string hostIPAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginV4(email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the NEmployeeLoginResult for a finished LoginV4 call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeLoginResult EndLoginV4(System.IAsyncResult result) {
            return base.Channel.EndLoginV4(result);
        }
        
        /// <summary>
        /// Same three-slot layout as LoginV3: email, password, hostIPAddress.
        /// </summary>
        private System.IAsyncResult OnBeginLoginV4(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string hostIPAddress = ((string)(inValues[2]));
            return this.BeginLoginV4(email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array passed on to LoginV4CompletedEventArgs.
        /// </summary>
        private object[] OnEndLoginV4(System.IAsyncResult result) {
            SVModel.NEmployeeLoginResult retVal = this.EndLoginV4(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the LoginV4 outcome to subscribers on the captured synchronization context.
        /// </summary>
        private void OnLoginV4Completed(object state) {
            if ((this.LoginV4Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginV4Completed(this, new LoginV4CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginV4Async(string email, string password, string hostIPAddress) {
            this.LoginV4Async(email, password, hostIPAddress, null);
        }
        
        /// <summary>
        /// Event-based LoginV4 with its own lazily created delegates.
        /// </summary>
        public void LoginV4Async(string email, string password, string hostIPAddress, object userState) {
            if ((this.onBeginLoginV4Delegate == null)) {
                this.onBeginLoginV4Delegate = new BeginOperationDelegate(this.OnBeginLoginV4);
            }
            if ((this.onEndLoginV4Delegate == null)) {
                this.onEndLoginV4Delegate = new EndOperationDelegate(this.OnEndLoginV4);
            }
            if ((this.onLoginV4CompletedDelegate == null)) {
                this.onLoginV4CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginV4Completed);
            }
            // Order must stay email, password, hostIPAddress to match OnBeginLoginV4.
            this.InvokeAsync(this.onBeginLoginV4Delegate, new object[] {
                        email,
                        password,
                        hostIPAddress}, this.onEndLoginV4Delegate, this.onLoginV4CompletedDelegate, userState);
        }

        /// <summary>
        /// Exchanges a refresh token for a new JwtTokenResource through a single-argument call. No
        /// other credentials are sent.
        /// </summary>
        public SVModel.JwtTokenResource RefreshLoginUsingRefreshToken(string refreshToken) {
            return base.Channel.RefreshLoginUsingRefreshToken(refreshToken);
        }
        
        /// <summary>
        /// Begin half of the refresh; finish with EndRefreshLoginUsingRefreshToken.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRefreshLoginUsingRefreshToken(string refreshToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRefreshLoginUsingRefreshToken(refreshToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the JwtTokenResource for a finished refresh call and rethrows any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.JwtTokenResource EndRefreshLoginUsingRefreshToken(System.IAsyncResult result) {
            return base.Channel.EndRefreshLoginUsingRefreshToken(result);
        }
        
        /// <summary>
        /// Only one value is packed, so only index 0 is read.
        /// </summary>
        private System.IAsyncResult OnBeginRefreshLoginUsingRefreshToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string refreshToken = ((string)(inValues[0]));
            return this.BeginRefreshLoginUsingRefreshToken(refreshToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the JwtTokenResource so RefreshLoginUsingRefreshTokenCompletedEventArgs can expose
        /// it.
        /// </summary>
        private object[] OnEndRefreshLoginUsingRefreshToken(System.IAsyncResult result) {
            SVModel.JwtTokenResource retVal = this.EndRefreshLoginUsingRefreshToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the refresh Completed event when a handler is attached; without one, the new
        /// token is not delivered anywhere.
        /// </summary>
        private void OnRefreshLoginUsingRefreshTokenCompleted(object state) {
            if ((this.RefreshLoginUsingRefreshTokenCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.RefreshLoginUsingRefreshTokenCompleted(this, new RefreshLoginUsingRefreshTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void RefreshLoginUsingRefreshTokenAsync(string refreshToken) {
            this.RefreshLoginUsingRefreshTokenAsync(refreshToken, null);
        }
        
        /// <summary>
        /// Event-based refresh; the caller gets the new token only through
        /// RefreshLoginUsingRefreshTokenCompleted.
        /// </summary>
        public void RefreshLoginUsingRefreshTokenAsync(string refreshToken, object userState) {
            if ((this.onBeginRefreshLoginUsingRefreshTokenDelegate == null)) {
                this.onBeginRefreshLoginUsingRefreshTokenDelegate = new BeginOperationDelegate(this.OnBeginRefreshLoginUsingRefreshToken);
            }
            if ((this.onEndRefreshLoginUsingRefreshTokenDelegate == null)) {
                this.onEndRefreshLoginUsingRefreshTokenDelegate = new EndOperationDelegate(this.OnEndRefreshLoginUsingRefreshToken);
            }
            if ((this.onRefreshLoginUsingRefreshTokenCompletedDelegate == null)) {
                this.onRefreshLoginUsingRefreshTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRefreshLoginUsingRefreshTokenCompleted);
            }
            // A one-element array; OnBeginRefreshLoginUsingRefreshToken reads it back at index 0.
            this.InvokeAsync(this.onBeginRefreshLoginUsingRefreshTokenDelegate, new object[] {
                        refreshToken}, this.onEndRefreshLoginUsingRefreshTokenDelegate, this.onRefreshLoginUsingRefreshTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Login variant that takes a registration code before the credentials and returns
        /// NEmployeeLoginResult.
        /// </summary>
        public SVModel.NEmployeeLoginResult LoginWithPasswordReset(string registrationCode, string email, string password, string hostIPAddress) {
            return base.Channel.LoginWithPasswordReset(registrationCode, email, password, hostIPAddress);
        }
        
        /// <summary>
        /// Begin half of LoginWithPasswordReset; complete with EndLoginWithPasswordReset.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginWithPasswordReset(string registrationCode, string email, string password, string hostIPAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithPasswordReset(registrationCode, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the NEmployeeLoginResult for the finished call, rethrowing channel failures.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeLoginResult EndLoginWithPasswordReset(System.IAsyncResult result) {
            return base.Channel.EndLoginWithPasswordReset(result);
        }
        
        /// <summary>
        /// Four string slots: registrationCode at 0, email at 1, password at 2, hostIPAddress at 3.
        /// None of them is type-checked against its meaning.
        /// </summary>
        private System.IAsyncResult OnBeginLoginWithPasswordReset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string registrationCode = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string hostIPAddress = ((string)(inValues[3]));
            return this.BeginLoginWithPasswordReset(registrationCode, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array for LoginWithPasswordResetCompletedEventArgs.
        /// </summary>
        private object[] OnEndLoginWithPasswordReset(System.IAsyncResult result) {
            SVModel.NEmployeeLoginResult retVal = this.EndLoginWithPasswordReset(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises LoginWithPasswordResetCompleted when a handler is attached.
        /// </summary>
        private void OnLoginWithPasswordResetCompleted(object state) {
            if ((this.LoginWithPasswordResetCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithPasswordResetCompleted(this, new LoginWithPasswordResetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginWithPasswordResetAsync(string registrationCode, string email, string password, string hostIPAddress) {
            this.LoginWithPasswordResetAsync(registrationCode, email, password, hostIPAddress, null);
        }

        /// <summary>
        /// Event-based form; packs the four strings and returns at once.
        /// </summary>
        public void LoginWithPasswordResetAsync(string registrationCode, string email, string password, string hostIPAddress, object userState) {
            if ((this.onBeginLoginWithPasswordResetDelegate == null)) {
                this.onBeginLoginWithPasswordResetDelegate = new BeginOperationDelegate(this.OnBeginLoginWithPasswordReset);
            }
            if ((this.onEndLoginWithPasswordResetDelegate == null)) {
                this.onEndLoginWithPasswordResetDelegate = new EndOperationDelegate(this.OnEndLoginWithPasswordReset);
            }
            if ((this.onLoginWithPasswordResetCompletedDelegate == null)) {
                this.onLoginWithPasswordResetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithPasswordResetCompleted);
            }
            // Order must match OnBeginLoginWithPasswordReset's indices.
            this.InvokeAsync(this.onBeginLoginWithPasswordResetDelegate, new object[] {
                        registrationCode,
                        email,
                        password,
                        hostIPAddress}, this.onEndLoginWithPasswordResetDelegate, this.onLoginWithPasswordResetCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Extends LoginWithPasswordReset with an IsNewDesktop flag passed straight through to the
        /// service.
        /// </summary>
        public SVModel.NEmployeeLoginResult LoginWithPasswordResetV2(string registrationCode, string email, string password, string hostIPAddress, bool IsNewDesktop) {
            return base.Channel.LoginWithPasswordResetV2(registrationCode, email, password, hostIPAddress, IsNewDesktop);
        }
        
        /// <summary>
        /// Begin half of LoginWithPasswordResetV2; finish with EndLoginWithPasswordResetV2.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginWithPasswordResetV2(string registrationCode, string email, string password, string hostIPAddress, bool IsNewDesktop, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithPasswordResetV2(registrationCode, email, password, hostIPAddress, IsNewDesktop, callback, asyncState);
        }
        
        /// <summary>
        /// Completes LoginWithPasswordResetV2 and returns its NEmployeeLoginResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployeeLoginResult EndLoginWithPasswordResetV2(System.IAsyncResult result) {
            return base.Channel.EndLoginWithPasswordResetV2(result);
        }
        
        /// <summary>
        /// Unpacks five values; the first four are strings as in LoginWithPasswordReset.
        /// </summary>
        private System.IAsyncResult OnBeginLoginWithPasswordResetV2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string registrationCode = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string hostIPAddress = ((string)(inValues[3]));
            // Index 4 must hold a boxed bool. For example, if the array ever carried the int 1
            // there, this unboxing cast would throw InvalidCastException instead of reading true.
            bool IsNewDesktop = ((bool)(inValues[4]));
            return this.BeginLoginWithPasswordResetV2(registrationCode, email, password, hostIPAddress, IsNewDesktop, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply for LoginWithPasswordResetV2CompletedEventArgs.
        /// </summary>
        private object[] OnEndLoginWithPasswordResetV2(System.IAsyncResult result) {
            SVModel.NEmployeeLoginResult retVal = this.EndLoginWithPasswordResetV2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the V2 Completed event with results, error, cancellation and user state.
        /// </summary>
        private void OnLoginWithPasswordResetV2Completed(object state) {
            if ((this.LoginWithPasswordResetV2Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithPasswordResetV2Completed(this, new LoginWithPasswordResetV2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void LoginWithPasswordResetV2Async(string registrationCode, string email, string password, string hostIPAddress, bool IsNewDesktop) {
            this.LoginWithPasswordResetV2Async(registrationCode, email, password, hostIPAddress, IsNewDesktop, null);
        }
        
        /// <summary>
        /// Event-based V2 form with its own cached delegates.
        /// </summary>
        public void LoginWithPasswordResetV2Async(string registrationCode, string email, string password, string hostIPAddress, bool IsNewDesktop, object userState) {
            if ((this.onBeginLoginWithPasswordResetV2Delegate == null)) {
                this.onBeginLoginWithPasswordResetV2Delegate = new BeginOperationDelegate(this.OnBeginLoginWithPasswordResetV2);
            }
            if ((this.onEndLoginWithPasswordResetV2Delegate == null)) {
                this.onEndLoginWithPasswordResetV2Delegate = new EndOperationDelegate(this.OnEndLoginWithPasswordResetV2);
            }
            if ((this.onLoginWithPasswordResetV2CompletedDelegate == null)) {
                this.onLoginWithPasswordResetV2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithPasswordResetV2Completed);
            }
            // The bool is boxed into slot 4 here, which is what OnBeginLoginWithPasswordResetV2
            // unboxes.
            this.InvokeAsync(this.onBeginLoginWithPasswordResetV2Delegate, new object[] {
                        registrationCode,
                        email,
                        password,
                        hostIPAddress,
                        IsNewDesktop}, this.onEndLoginWithPasswordResetV2Delegate, this.onLoginWithPasswordResetV2CompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking password change that sends both the old and new password with a token. It
        /// returns the service's bool reply.
        /// </summary>
        public bool ResetPassword(string token, string email, string oldPassword, string newPassword) {
            return base.Channel.ResetPassword(token, email, oldPassword, newPassword);
        }
        
        /// <summary>
        /// Begin half of ResetPassword; finish with EndResetPassword.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResetPassword(string token, string email, string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetPassword(token, email, oldPassword, newPassword, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool reply for a finished ResetPassword call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndResetPassword(System.IAsyncResult result) {
            return base.Channel.EndResetPassword(result);
        }
        
        /// <summary>
        /// Four string slots: token, email, oldPassword, newPassword; swapping the two passwords
        /// when packing would pass every cast.
        /// </summary>
        private System.IAsyncResult OnBeginResetPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string oldPassword = ((string)(inValues[2]));
            string newPassword = ((string)(inValues[3]));
            return this.BeginResetPassword(token, email, oldPassword, newPassword, callback, asyncState);
        }
        
        /// <summary>
        /// The bool reply is boxed into a one-element array so it can travel through ClientBase's
        /// object-typed Results.
        /// </summary>
        private object[] OnEndResetPassword(System.IAsyncResult result) {
            bool retVal = this.EndResetPassword(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ResetPasswordCompleted with the boxed result when a handler is attached.
        /// </summary>
        private void OnResetPasswordCompleted(object state) {
            if ((this.ResetPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.ResetPasswordCompleted(this, new ResetPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Short overload with a null userState.
        /// </summary>
        public void ResetPasswordAsync(string token, string email, string oldPassword, string newPassword) {
            this.ResetPasswordAsync(token, email, oldPassword, newPassword, null);
        }

        /// <summary>
        /// Event-based password change using its own cached delegate trio.
        /// </summary>
        public void ResetPasswordAsync(string token, string email, string oldPassword, string newPassword, object userState) {
            if ((this.onBeginResetPasswordDelegate == null)) {
                this.onBeginResetPasswordDelegate = new BeginOperationDelegate(this.OnBeginResetPassword);
            }
            if ((this.onEndResetPasswordDelegate == null)) {
                this.onEndResetPasswordDelegate = new EndOperationDelegate(this.OnEndResetPassword);
            }
            if ((this.onResetPasswordCompletedDelegate == null)) {
                this.onResetPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetPasswordCompleted);
            }
            // Order matches OnBeginResetPassword's indices 0 to 3.
            this.InvokeAsync(this.onBeginResetPasswordDelegate, new object[] {
                        token,
                        email,
                        oldPassword,
                        newPassword}, this.onEndResetPasswordDelegate, this.onResetPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends a token and a username and returns the string the service
        /// replies with.
        /// </summary>
        public string GeneratePasswordResetToken(string token, string username) {
            return base.Channel.GeneratePasswordResetToken(token, username);
        }
        
        /// <summary>
        /// Begin half of the reset token request; it returns an IAsyncResult for the caller to
        /// complete later.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGeneratePasswordResetToken(string token, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePasswordResetToken(token, username, callback, asyncState);
        }
    }
}
