/*
 * Wraps a WCF channel for IService1 and offers each operation in three ways: a blocking call, a
 * Begin/End pair, and an event-based Async method. The event-based path runs through
 * ClientBase.InvokeAsync with three cached delegates per operation. The OnBegin delegate takes the
 * arguments back out of a positional object array and calls the Begin method. The OnEnd delegate
 * calls the End method and packs any results into a new array. The completion callback casts its
 * state to InvokeAsyncCompletedEventArgs and raises the operation's Completed event with typed
 * arguments. Argument positions in each array must match between the Async method that builds it
 * and the OnBegin handler that reads it.
 */
namespace CymeVel.SVServiceReference {
    
    
    /// <remarks/>
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync was given, once the GetSVClients call
        /// has finished or failed. Its state argument is the InvokeAsyncCompletedEventArgs built by
        /// ClientBase.
        /// </summary>
        private void OnGetSVClientsCompleted(object state) {
            // With no subscriber attached, the outcome is dropped, including any error, because
            // nothing else watches this call.
            if ((this.GetSVClientsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // The raw Results array goes to GetSVClientsCompletedEventArgs unchanged, along
                // with the error, the cancel flag and the caller's userState. That type turns the
                // array into a typed result.
                this.GetSVClientsCompleted(this, new GetSVClientsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSVClientsAsync(string token) {
            // Same call as the two-argument overload, with a null userState, so handlers cannot
            // tell concurrent GetSVClients calls apart by state.
            this.GetSVClientsAsync(token, null);
        }

        /// <remarks/>
        public void GetSVClientsAsync(string token, object userState) {
            // Each of the three delegates is built on first use and stored in a field. Later calls
            // on the same client reuse those objects instead of allocating new ones.
            if ((this.onBeginGetSVClientsDelegate == null)) {
                this.onBeginGetSVClientsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetSVClients);
            }
            if ((this.onEndGetSVClientsDelegate == null)) {
                this.onEndGetSVClientsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetSVClients);
            }
            if ((this.onGetSVClientsCompletedDelegate == null)) {
                this.onGetSVClientsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSVClientsCompleted);
            }
            // The token is the only input and sits at index 0 of the array. The matching begin
            // handler must read it from that index.
            this.InvokeAsync(this.onBeginGetSVClientsDelegate, new object[] {
                        token}, this.onEndGetSVClientsDelegate, this.onGetSVClientsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateSVClient(string token, SVModel.SVClient updClient) {
            // Blocks until the service replies. A fault or channel failure surfaces here as an
            // exception, not as a return value.
            base.Channel.UpdateSVClient(token, updClient);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSVClient(string token, SVModel.SVClient updClient, System.AsyncCallback callback, object asyncState) {
            // Starts the update without blocking. The caller must later pass the returned
            // IAsyncResult to EndUpdateSVClient to finish the call and see any error.
            return base.Channel.BeginUpdateSVClient(token, updClient, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateSVClient(System.IAsyncResult result) {
            // Completes the call begun by BeginUpdateSVClient. A failure that happened while the
            // call was in flight is raised here.
            base.Channel.EndUpdateSVClient(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in UpdateSVClientAsync: index 0 is the token
        /// and index 1 is the client object. If the order there changes, these casts fail or pick
        /// up the wrong value.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSVClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            SVModel.SVClient updClient = ((SVModel.SVClient)(inValues[1]));
            return this.BeginUpdateSVClient(token, updClient, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns nothing, so null is handed back as the result array. The
        /// completion handler never reads Results for this operation.
        /// </summary>
        private object[] OnEndUpdateSVClient(System.IAsyncResult result) {
            this.EndUpdateSVClient(result);
            return null;
        }
        
        /// <summary>
        /// Completion handler for UpdateSVClient. Since there is no return value, it raises the
        /// event with plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnUpdateSVClientCompleted(object state) {
            if ((this.UpdateSVClientCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Only the error, the cancel flag and userState reach subscribers. A handler
                // should check Error before assuming the update succeeded.
                this.UpdateSVClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateSVClientAsync(string token, SVModel.SVClient updClient) {
            // Forwards to the userState overload with null.
            this.UpdateSVClientAsync(token, updClient, null);
        }
        
        /// <remarks/>
        public void UpdateSVClientAsync(string token, SVModel.SVClient updClient, object userState) {
            // Lazily builds and caches the begin, end and completion delegates for UpdateSVClient,
            // as the other Async methods do for their operations.
            if ((this.onBeginUpdateSVClientDelegate == null)) {
                this.onBeginUpdateSVClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateSVClient);
            }
            if ((this.onEndUpdateSVClientDelegate == null)) {
                this.onEndUpdateSVClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateSVClient);
            }
            if ((this.onUpdateSVClientCompletedDelegate == null)) {
                this.onUpdateSVClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSVClientCompleted);
            }
            // Packs the token first and updClient second. OnBeginUpdateSVClient unpacks them in
            // the same order.
            this.InvokeAsync(this.onBeginUpdateSVClientDelegate, new object[] {
                        token,
                        updClient}, this.onEndUpdateSVClientDelegate, this.onUpdateSVClientCompletedDelegate, userState);
        }

        /// <remarks/>
        public void UpdateNotifySetting(string token, int svClientId, SVModel.SVClient.UpdateNotificationType updateNotifyType, bool value) {
            // Sends a single notification setting for one client id. The enum value chooses which
            // setting and the bool gives its new state; the call blocks until the service answers.
            base.Channel.UpdateNotifySetting(token, svClientId, updateNotifyType, value);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateNotifySetting(string token, int svClientId, SVModel.SVClient.UpdateNotificationType updateNotifyType, bool value, System.AsyncCallback callback, object asyncState) {
            // Starts the notification update. The result must be passed to EndUpdateNotifySetting
            // to complete it.
            return base.Channel.BeginUpdateNotifySetting(token, svClientId, updateNotifyType, value, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateNotifySetting(System.IAsyncResult result) {
            // Finishes the notification update and raises any error from the service call.
            base.Channel.EndUpdateNotifySetting(result);
        }
        
        /// <summary>
        /// Reads four positional values from the array built in UpdateNotifySettingAsync. For
        /// example, with {token, 42, type, true} it unboxes 42 as svClientId and true as value.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateNotifySetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // An unboxing cast: it succeeds only when index 1 holds a boxed int, which the typed
            // parameter of UpdateNotifySettingAsync guarantees.
            int svClientId = ((int)(inValues[1]));
            // The enum arrives boxed as its own type, so it unboxes straight back to
            // UpdateNotificationType.
            SVModel.SVClient.UpdateNotificationType updateNotifyType = ((SVModel.SVClient.UpdateNotificationType)(inValues[2]));
            bool value = ((bool)(inValues[3]));
            return this.BeginUpdateNotifySetting(token, svClientId, updateNotifyType, value, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there is no result array to return.
        /// </summary>
        private object[] OnEndUpdateNotifySetting(System.IAsyncResult result) {
            this.EndUpdateNotifySetting(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdateNotifySettingCompleted with the error, cancel and userState of the finished
        /// call. Nothing happens when no handler is attached.
        /// </summary>
        private void OnUpdateNotifySettingCompleted(object state) {
            if ((this.UpdateNotifySettingCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateNotifySettingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateNotifySettingAsync(string token, int svClientId, SVModel.SVClient.UpdateNotificationType updateNotifyType, bool value) {
            // Uses a null userState.
            this.UpdateNotifySettingAsync(token, svClientId, updateNotifyType, value, null);
        }
        
        /// <remarks/>
        public void UpdateNotifySettingAsync(string token, int svClientId, SVModel.SVClient.UpdateNotificationType updateNotifyType, bool value, object userState) {
            // Each delegate is created once per client instance and then reused by later calls.
            if ((this.onBeginUpdateNotifySettingDelegate == null)) {
                this.onBeginUpdateNotifySettingDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateNotifySetting);
            }
            if ((this.onEndUpdateNotifySettingDelegate == null)) {
                this.onEndUpdateNotifySettingDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateNotifySetting);
            }
            if ((this.onUpdateNotifySettingCompletedDelegate == null)) {
                this.onUpdateNotifySettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateNotifySettingCompleted);
            }
            // The order token, svClientId, updateNotifyType, value sets indexes 0 to 3 for
            // OnBeginUpdateNotifySetting.
            this.InvokeAsync(this.onBeginUpdateNotifySettingDelegate, new object[] {
                        token,
                        svClientId,
                        updateNotifyType,
                        value}, this.onEndUpdateNotifySettingDelegate, this.onUpdateNotifySettingCompletedDelegate, userState);
        }

        /// <remarks/>
        public bool AddNewSVClient(out string errorMessage, string token, SVModel.SVClient newClient) {
            // Adds a client and returns the service's bool outcome. errorMessage is filled from
            // the reply through the channel's out parameter.
            return base.Channel.AddNewSVClient(out errorMessage, token, newClient);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewSVClient(string token, SVModel.SVClient newClient, System.AsyncCallback callback, object asyncState) {
            // Takes no errorMessage parameter: in the Begin/End pattern, out values only come back
            // from the End call.
            return base.Channel.BeginAddNewSVClient(token, newClient, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewSVClient(out string errorMessage, System.IAsyncResult result) {
            // Returns the success flag and fills errorMessage from the finished reply.
            return base.Channel.EndAddNewSVClient(out errorMessage, result);
        }
        
        /// <summary>
        /// Index 0 is the token and index 1 is the new client, matching the array built in
        /// AddNewSVClientAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewSVClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            SVModel.SVClient newClient = ((SVModel.SVClient)(inValues[1]));
            return this.BeginAddNewSVClient(token, newClient, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the out parameter and the return value into one result array for InvokeAsync to
        /// deliver.
        /// </summary>
        private object[] OnEndAddNewSVClient(System.IAsyncResult result) {
            // Seeds errorMessage with the default for string before the out call overwrites it.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            // Any failure of the remote call is raised here. ClientBase then reports it through
            // the completion event's Error rather than as a result.
            bool retVal = this.EndAddNewSVClient(out errorMessage, result);
            // The position of each value is what AddNewSVClientCompletedEventArgs receives as
            // e.Results: errorMessage at index 0, the bool outcome at index 1. Swapping them would
            // break that type's reading of the array.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Completion handler for AddNewSVClient. Unlike the void operations, it passes the result
        /// array on.
        /// </summary>
        private void OnAddNewSVClientCompleted(object state) {
            if ((this.AddNewSVClientCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // The two-element array from OnEndAddNewSVClient reaches
                // AddNewSVClientCompletedEventArgs through e.Results.
                this.AddNewSVClientCompleted(this, new AddNewSVClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewSVClientAsync(string token, SVModel.SVClient newClient) {
            // Passes null as userState.
            this.AddNewSVClientAsync(token, newClient, null);
        }
        
        /// <remarks/>
        public void AddNewSVClientAsync(string token, SVModel.SVClient newClient, object userState) {
            // Lazily creates and caches the begin delegate; the end and completion delegates below
            // follow the same rule.
            if ((this.onBeginAddNewSVClientDelegate == null)) {
                this.onBeginAddNewSVClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewSVClient);
            }
            if ((this.onEndAddNewSVClientDelegate == null)) {
                this.onEndAddNewSVClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewSVClient);
            }
            if ((this.onAddNewSVClientCompletedDelegate == null)) {
                this.onAddNewSVClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewSVClientCompleted);
            }
            // The token goes at index 0 and newClient at index 1. OnBeginAddNewSVClient depends on
            // this order.
            this.InvokeAsync(this.onBeginAddNewSVClientDelegate, new object[] {
                        token,
                        newClient}, this.onEndAddNewSVClientDelegate, this.onAddNewSVClientCompletedDelegate, userState);
        }

        /// <remarks/>
        public void SendEmail(string token, string fromAddress, string toAddress, string subject, string body) {
            // Passes the sender, recipient, subject and body strings to the service unchanged and
            // blocks until it replies. Nothing is checked or formatted on this side.
            base.Channel.SendEmail(token, fromAddress, toAddress, subject, body);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendEmail(string token, string fromAddress, string toAddress, string subject, string body, System.AsyncCallback callback, object asyncState) {
            // Starts the email request. EndSendEmail must be called with the returned
            // IAsyncResult.
            return base.Channel.BeginSendEmail(token, fromAddress, toAddress, subject, body, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendEmail(System.IAsyncResult result) {
            // Finishes the email request and raises any service error.
            base.Channel.EndSendEmail(result);
        }
        
        /// <summary>
        /// Reads five strings by position: token, fromAddress, toAddress, subject, body. Mixing up
        /// the order would send, for instance, the subject as the recipient without any cast
        /// failing, since every slot is a string.
        /// </summary>
        private System.IAsyncResult OnBeginSendEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string fromAddress = ((string)(inValues[1]));
            string toAddress = ((string)(inValues[2]));
            string subject = ((string)(inValues[3]));
            string body = ((string)(inValues[4]));
            return this.BeginSendEmail(token, fromAddress, toAddress, subject, body, callback, asyncState);
        }
        
        /// <summary>
        /// No return value, so the result array is null.
        /// </summary>
        private object[] OnEndSendEmail(System.IAsyncResult result) {
            this.EndSendEmail(result);
            return null;
        }
        
        /// <summary>
        /// Reports only the error, the cancel state and userState. A subscriber learns about
        /// success only from a null Error.
        /// </summary>
        private void OnSendEmailCompleted(object state) {
            if ((this.SendEmailCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SendEmailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SendEmailAsync(string token, string fromAddress, string toAddress, string subject, string body) {
            // Delegates with a null userState.
            this.SendEmailAsync(token, fromAddress, toAddress, subject, body, null);
        }
        
        /// <remarks/>
        public void SendEmailAsync(string token, string fromAddress, string toAddress, string subject, string body, object userState) {
            // Builds the cached begin delegate on the first SendEmailAsync call only.
            if ((this.onBeginSendEmailDelegate == null)) {
                this.onBeginSendEmailDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginSendEmail);
            }
            if ((this.onEndSendEmailDelegate == null)) {
                this.onEndSendEmailDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndSendEmail);
            }
            if ((this.onSendEmailCompletedDelegate == null)) {
                this.onSendEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendEmailCompleted);
            }
            // Array order must match the five reads in OnBeginSendEmail exactly. All five are
            // strings, so a mismatch would not be caught by the casts.
            this.InvokeAsync(this.onBeginSendEmailDelegate, new object[] {
                        token,
                        fromAddress,
                        toAddress,
                        subject,
                        body}, this.onEndSendEmailDelegate, this.onSendEmailCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> GetCustomerUniqueTripAddresses(string token, int svClientId, int customerId, string sinceDate) {
            // sinceDate travels as a string exactly as given. Any parsing or format rules belong
            // to the service, not to this proxy.
            return base.Channel.GetCustomerUniqueTripAddresses(token, svClientId, customerId, sinceDate);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerUniqueTripAddresses(string token, int svClientId, int customerId, string sinceDate, System.AsyncCallback callback, object asyncState) {
            // Starts the address query. The collection is obtained later from
            // EndGetCustomerUniqueTripAddresses.
            return base.Channel.BeginGetCustomerUniqueTripAddresses(token, svClientId, customerId, sinceDate, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> EndGetCustomerUniqueTripAddresses(System.IAsyncResult result) {
            // Returns the collection deserialized from the reply, or raises the service's error.
            return base.Channel.EndGetCustomerUniqueTripAddresses(result);
        }
        
        /// <summary>
        /// Index 1 is svClientId and index 2 is customerId. Both are ints, so swapping them in the
        /// Async method would pass the casts yet query the wrong ids.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomerUniqueTripAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            string sinceDate = ((string)(inValues[3]));
            return this.BeginGetCustomerUniqueTripAddresses(token, svClientId, customerId, sinceDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single returned collection in a one-element array, so the completed event args
        /// find it at index 0.
        /// </summary>
        private object[] OnEndGetCustomerUniqueTripAddresses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> retVal = this.EndGetCustomerUniqueTripAddresses(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion handler that passes the one-element result array to
        /// GetCustomerUniqueTripAddressesCompletedEventArgs.
        /// </summary>
        private void OnGetCustomerUniqueTripAddressesCompleted(object state) {
            if ((this.GetCustomerUniqueTripAddressesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // If the call failed, e.Error is set and the args are still built from whatever
                // e.Results holds.
                this.GetCustomerUniqueTripAddressesCompleted(this, new GetCustomerUniqueTripAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomerUniqueTripAddressesAsync(string token, int svClientId, int customerId, string sinceDate) {
            // Uses a null userState.
            this.GetCustomerUniqueTripAddressesAsync(token, svClientId, customerId, sinceDate, null);
        }
        
        /// <remarks/>
        public void GetCustomerUniqueTripAddressesAsync(string token, int svClientId, int customerId, string sinceDate, object userState) {
            // Creates the three delegates on first use and keeps them for later calls.
            if ((this.onBeginGetCustomerUniqueTripAddressesDelegate == null)) {
                this.onBeginGetCustomerUniqueTripAddressesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetCustomerUniqueTripAddresses);
            }
            if ((this.onEndGetCustomerUniqueTripAddressesDelegate == null)) {
                this.onEndGetCustomerUniqueTripAddressesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetCustomerUniqueTripAddresses);
            }
            if ((this.onGetCustomerUniqueTripAddressesCompletedDelegate == null)) {
                this.onGetCustomerUniqueTripAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerUniqueTripAddressesCompleted);
            }
            // The order token, svClientId, customerId, sinceDate must match indexes 0 to 3 in
            // OnBeginGetCustomerUniqueTripAddresses.
            this.InvokeAsync(this.onBeginGetCustomerUniqueTripAddressesDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        sinceDate}, this.onEndGetCustomerUniqueTripAddressesDelegate, this.onGetCustomerUniqueTripAddressesCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetTripsForDate(string token, int svClientId, string schDate, bool includeUnschdeduled) {
            // Fetches trips for one date string, for one client id. The bool parameter is passed
            // through under its name as spelled.
            return base.Channel.GetTripsForDate(token, svClientId, schDate, includeUnschdeduled);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripsForDate(string token, int svClientId, string schDate, bool includeUnschdeduled, System.AsyncCallback callback, object asyncState) {
            // Starts the trip query without blocking.
            return base.Channel.BeginGetTripsForDate(token, svClientId, schDate, includeUnschdeduled, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetTripsForDate(System.IAsyncResult result) {
            // Returns the trip collection, or raises the error from the call.
            return base.Channel.EndGetTripsForDate(result);
        }
        
        /// <summary>
        /// Unpacks four values: token and schDate as strings, svClientId as int,
        /// includeUnschdeduled as bool, at indexes 0 to 3.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripsForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string schDate = ((string)(inValues[2]));
            bool includeUnschdeduled = ((bool)(inValues[3]));
            return this.BeginGetTripsForDate(token, svClientId, schDate, includeUnschdeduled, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the trip collection at index 0 of a new array for
        /// GetTripsForDateCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetTripsForDate(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetTripsForDate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTripsForDateCompleted with typed args built from the result array, the error,
        /// the cancel flag and userState.
        /// </summary>
        private void OnGetTripsForDateCompleted(object state) {
            if ((this.GetTripsForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTripsForDateCompleted(this, new GetTripsForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTripsForDateAsync(string token, int svClientId, string schDate, bool includeUnschdeduled) {
            // Null userState variant.
            this.GetTripsForDateAsync(token, svClientId, schDate, includeUnschdeduled, null);
        }
        
        /// <remarks/>
        public void GetTripsForDateAsync(string token, int svClientId, string schDate, bool includeUnschdeduled, object userState) {
            // Cached on first use, like the end and completion delegates below.
            if ((this.onBeginGetTripsForDateDelegate == null)) {
                this.onBeginGetTripsForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetTripsForDate);
            }
            if ((this.onEndGetTripsForDateDelegate == null)) {
                this.onEndGetTripsForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetTripsForDate);
            }
            if ((this.onGetTripsForDateCompletedDelegate == null)) {
                this.onGetTripsForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripsForDateCompleted);
            }
            // Packing order here defines the indexes read in OnBeginGetTripsForDate.
            this.InvokeAsync(this.onBeginGetTripsForDateDelegate, new object[] {
                        token,
                        svClientId,
                        schDate,
                        includeUnschdeduled}, this.onEndGetTripsForDateDelegate, this.onGetTripsForDateCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> GetUniqueAppointmentLocationsWithHint(string token, int svClientId, string sHint) {
            // Sends a hint string with the client id and returns the matching address locations.
            // How the hint is matched is decided by the service.
            return base.Channel.GetUniqueAppointmentLocationsWithHint(token, svClientId, sHint);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUniqueAppointmentLocationsWithHint(string token, int svClientId, string sHint, System.AsyncCallback callback, object asyncState) {
            // Starts the location query. Call EndGetUniqueAppointmentLocationsWithHint to get the
            // collection.
            return base.Channel.BeginGetUniqueAppointmentLocationsWithHint(token, svClientId, sHint, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> EndGetUniqueAppointmentLocationsWithHint(System.IAsyncResult result) {
            // Returns the deserialized location collection, or raises the call's error.
            return base.Channel.EndGetUniqueAppointmentLocationsWithHint(result);
        }
        
        /// <summary>
        /// Index 0 is the token, index 1 the client id, index 2 the hint, matching
        /// GetUniqueAppointmentLocationsWithHintAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetUniqueAppointmentLocationsWithHint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string sHint = ((string)(inValues[2]));
            return this.BeginGetUniqueAppointmentLocationsWithHint(token, svClientId, sHint, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a one-element array so the collection is at Results index 0.
        /// </summary>
        private object[] OnEndGetUniqueAppointmentLocationsWithHint(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> retVal = this.EndGetUniqueAppointmentLocationsWithHint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion handler for the hint query. Nothing is raised without subscribers.
        /// </summary>
        private void OnGetUniqueAppointmentLocationsWithHintCompleted(object state) {
            if ((this.GetUniqueAppointmentLocationsWithHintCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Builds GetUniqueAppointmentLocationsWithHintCompletedEventArgs from the raw
                // Results array and the call's status.
                this.GetUniqueAppointmentLocationsWithHintCompleted(this, new GetUniqueAppointmentLocationsWithHintCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUniqueAppointmentLocationsWithHintAsync(string token, int svClientId, string sHint) {
            // Forwards with userState set to null.
            this.GetUniqueAppointmentLocationsWithHintAsync(token, svClientId, sHint, null);
        }
        
        /// <remarks/>
        public void GetUniqueAppointmentLocationsWithHintAsync(string token, int svClientId, string sHint, object userState) {
            // First call creates the begin delegate; later calls reuse it.
            if ((this.onBeginGetUniqueAppointmentLocationsWithHintDelegate == null)) {
                this.onBeginGetUniqueAppointmentLocationsWithHintDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetUniqueAppointmentLocationsWithHint);
            }
            if ((this.onEndGetUniqueAppointmentLocationsWithHintDelegate == null)) {
                this.onEndGetUniqueAppointmentLocationsWithHintDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetUniqueAppointmentLocationsWithHint);
            }
            if ((this.onGetUniqueAppointmentLocationsWithHintCompletedDelegate == null)) {
                this.onGetUniqueAppointmentLocationsWithHintCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUniqueAppointmentLocationsWithHintCompleted);
            }
            // Token, svClientId and sHint are packed in the order
            // OnBeginGetUniqueAppointmentLocationsWithHint reads them.
            this.InvokeAsync(this.onBeginGetUniqueAppointmentLocationsWithHintDelegate, new object[] {
                        token,
                        svClientId,
                        sHint}, this.onEndGetUniqueAppointmentLocationsWithHintDelegate, this.onGetUniqueAppointmentLocationsWithHintCompletedDelegate, userState);
        }

        /// <remarks/>
        public SVModel.Customer GetSpecificCustomer(string token, int svClientId, int customerId) {
            // Returns one customer for the given client and customer ids, blocking until the
            // service replies.
            return base.Channel.GetSpecificCustomer(token, svClientId, customerId);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpecificCustomer(string token, int svClientId, int customerId, System.AsyncCallback callback, object asyncState) {
            // Starts the single-customer lookup asynchronously.
            return base.Channel.BeginGetSpecificCustomer(token, svClientId, customerId, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.Customer EndGetSpecificCustomer(System.IAsyncResult result) {
            // Returns the customer object from the reply, or raises the error.
            return base.Channel.EndGetSpecificCustomer(result);
        }
        
        /// <summary>
        /// Both ids are ints at indexes 1 and 2. The casts cannot detect if their order were
        /// swapped in GetSpecificCustomerAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpecificCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            return this.BeginGetSpecificCustomer(token, svClientId, customerId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single customer in a one-element array for the completed event args.
        /// </summary>
        private object[] OnEndGetSpecificCustomer(System.IAsyncResult result) {
            SVModel.Customer retVal = this.EndGetSpecificCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSpecificCustomerCompleted with typed args built from the result array.
        /// </summary>
        private void OnGetSpecificCustomerCompleted(object state) {
            if ((this.GetSpecificCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpecificCustomerCompleted(this, new GetSpecificCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSpecificCustomerAsync(string token, int svClientId, int customerId) {
            // Null userState.
            this.GetSpecificCustomerAsync(token, svClientId, customerId, null);
        }
        
        /// <remarks/>
        public void GetSpecificCustomerAsync(string token, int svClientId, int customerId, object userState) {
            // The three delegates for this operation are built only once per client instance.
            if ((this.onBeginGetSpecificCustomerDelegate == null)) {
                this.onBeginGetSpecificCustomerDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetSpecificCustomer);
            }
            if ((this.onEndGetSpecificCustomerDelegate == null)) {
                this.onEndGetSpecificCustomerDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetSpecificCustomer);
            }
            if ((this.onGetSpecificCustomerCompletedDelegate == null)) {
                this.onGetSpecificCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpecificCustomerCompleted);
            }
            // Order token, svClientId, customerId feeds indexes 0, 1, 2 of
            // OnBeginGetSpecificCustomer.
            this.InvokeAsync(this.onBeginGetSpecificCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        customerId}, this.onEndGetSpecificCustomerDelegate, this.onGetSpecificCustomerCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> GetHICFAValues(string token, int svClientId) {
            // Returns the HICFAValues collection for one client id, blocking until the reply
            // arrives.
            return base.Channel.GetHICFAValues(token, svClientId);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHICFAValues(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // Starts the HICFA values query. EndGetHICFAValues returns the collection.
            return base.Channel.BeginGetHICFAValues(token, svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> EndGetHICFAValues(System.IAsyncResult result) {
            // Returns the collection or raises the service's error.
            return base.Channel.EndGetHICFAValues(result);
        }
        
        /// <summary>
        /// Only two inputs: the token at index 0 and svClientId at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetHICFAValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetHICFAValues(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the collection at index 0 of the result array.
        /// </summary>
        private object[] OnEndGetHICFAValues(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> retVal = this.EndGetHICFAValues(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetHICFAValuesCompleted with typed args carrying the collection, or with Error
        /// set if the call failed.
        /// </summary>
        private void OnGetHICFAValuesCompleted(object state) {
            if ((this.GetHICFAValuesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHICFAValuesCompleted(this, new GetHICFAValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetHICFAValuesAsync(string token, int svClientId) {
            // Forwards with a null userState.
            this.GetHICFAValuesAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetHICFAValuesAsync(string token, int svClientId, object userState) {
            // Builds the begin delegate once and stores it for reuse.
            if ((this.onBeginGetHICFAValuesDelegate == null)) {
                this.onBeginGetHICFAValuesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetHICFAValues);
            }
            if ((this.onEndGetHICFAValuesDelegate == null)) {
                this.onEndGetHICFAValuesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetHICFAValues);
            }
            if ((this.onGetHICFAValuesCompletedDelegate == null)) {
                this.onGetHICFAValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHICFAValuesCompleted);
            }
            // Packs the token and svClientId in the order OnBeginGetHICFAValues expects.
            this.InvokeAsync(this.onBeginGetHICFAValuesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetHICFAValuesDelegate, this.onGetHICFAValuesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateHICFAValues(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> hValues) {
            // Sends the whole collection as one argument and blocks until the service replies;
            // there is no return value.
            base.Channel.UpdateHICFAValues(token, svClientId, hValues);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateHICFAValues(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> hValues, System.AsyncCallback callback, object asyncState) {
            // Starts the HICFA update. The caller must complete it with EndUpdateHICFAValues.
            return base.Channel.BeginUpdateHICFAValues(token, svClientId, hValues, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateHICFAValues(System.IAsyncResult result) {
            // Finishes the update and raises any error from the service.
            base.Channel.EndUpdateHICFAValues(result);
        }
        
        /// <summary>
        /// Unpacks the token, the client id and the collection from indexes 0 to 2 of the array.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateHICFAValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // A reference cast: a null entry at index 2 passes through as a null collection rather
            // than failing.
            System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> hValues = ((System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues>)(inValues[2]));
            return this.BeginUpdateHICFAValues(token, svClientId, hValues, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there is no result array to return.
        /// </summary>
        private object[] OnEndUpdateHICFAValues(System.IAsyncResult result) {
            this.EndUpdateHICFAValues(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdateHICFAValuesCompleted with only status information, since the update returns
        /// no data.
        /// </summary>
        private void OnUpdateHICFAValuesCompleted(object state) {
            if ((this.UpdateHICFAValuesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateHICFAValuesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateHICFAValuesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFAValues> hValues) {
            // Forwards to the overload that takes a userState, with null.
            this.UpdateHICFAValuesAsync(token, svClientId, hValues, null);
        }
    }
}
