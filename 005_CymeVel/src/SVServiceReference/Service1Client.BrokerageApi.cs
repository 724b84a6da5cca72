// Service1Client's brokerage API operations and a few others, in svcutil's layout. Some signatures
// here follow the client's calls and Completed handlers rather than the service's metadata.
namespace CymeVel.SVServiceReference {
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        /// <summary>
        /// Blocking form of the call: it goes straight through the ClientBase channel and returns
        /// only when the service replies, so a service fault or communication failure is thrown to
        /// the caller here rather than reported in a Completed event.
        /// </summary>
        public void RevokeBrokerAPIKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId) {
            base.Channel.RevokeBrokerAPIKey(token, svClientId, brokerage, fundingsourceId);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pattern; the Advanced EditorBrowsable setting keeps it out
        /// of default IntelliSense lists. The callback fires when the reply arrives, and the caller
        /// must then pass the same IAsyncResult to EndRevokeBrokerAPIKey to finish the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRevokeBrokerAPIKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeBrokerAPIKey(token, svClientId, brokerage, fundingsourceId, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns nothing, so the End call only completes the exchange and rethrows
        /// any failure that the service or channel reported.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRevokeBrokerAPIKey(System.IAsyncResult result) {
            base.Channel.EndRevokeBrokerAPIKey(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the object[] that RevokeBrokerAPIKeyAsync built, so indexes
        /// 0 to 3 must stay in that array's order. For {token, 12, brokerage, 7}, svClientId is 12
        /// and fundingsourceId is 7; a value boxed as another type, such as a long, makes its
        /// unboxing cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginRevokeBrokerAPIKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Brokerage.BrokerageType brokerage = ((SVModel.Brokerage.BrokerageType)(inValues[2]));
            int fundingsourceId = ((int)(inValues[3]));
            return this.BeginRevokeBrokerAPIKey(token, svClientId, brokerage, fundingsourceId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null instead of a results array because the operation is void; the Completed
        /// step then has no results to hand on.
        /// </summary>
        private object[] OnEndRevokeBrokerAPIKey(System.IAsyncResult result) {
            this.EndRevokeBrokerAPIKey(result);
            return null;
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts through its AsyncOperation, so it
        /// runs on the synchronization context that was current when RevokeBrokerAPIKeyAsync was
        /// called, such as a UI thread. With no subscriber the outcome, including any error, goes
        /// nowhere.
        /// </summary>
        private void OnRevokeBrokerAPIKeyCompleted(object state) {
            if ((this.RevokeBrokerAPIKeyCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.RevokeBrokerAPIKeyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, which subscribers then see as
        /// e.UserState.
        /// </summary>
        public void RevokeBrokerAPIKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId) {
            this.RevokeBrokerAPIKeyAsync(token, svClientId, brokerage, fundingsourceId, null);
        }
        
        /// <summary>
        /// Event-based form: it returns at once, and the result arrives later through
        /// RevokeBrokerAPIKeyCompleted with the given userState handed back unchanged.
        /// </summary>
        public void RevokeBrokerAPIKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, object userState) {
            // Each of the three delegates is built on the first call and kept in its field, so
            // later calls on the same client reuse them instead of allocating new ones.
            if ((this.onBeginRevokeBrokerAPIKeyDelegate == null)) {
                this.onBeginRevokeBrokerAPIKeyDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginRevokeBrokerAPIKey);
            }
            if ((this.onEndRevokeBrokerAPIKeyDelegate == null)) {
                this.onEndRevokeBrokerAPIKeyDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndRevokeBrokerAPIKey);
            }
            if ((this.onRevokeBrokerAPIKeyCompletedDelegate == null)) {
                this.onRevokeBrokerAPIKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRevokeBrokerAPIKeyCompleted);
            }
            // InvokeAsync calls the begin delegate with this array; a non-fatal exception thrown
            // while starting or ending the call is caught and reported to subscribers as e.Error
            // rather than thrown from this method.
            base.InvokeAsync(this.onBeginRevokeBrokerAPIKeyDelegate, new object[] {
                        token,
                        svClientId,
                        brokerage,
                        fundingsourceId}, this.onEndRevokeBrokerAPIKeyDelegate, this.onRevokeBrokerAPIKeyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the cancel model with the user name and returns the service's
        /// cancel result model; failures are thrown to the caller.
        /// </summary>
        public SVModel.API.Logisticare.ModivcareCancelResultModel CancelCirculationTrips(string token, SVModel.API.Logisticare.ModivcareTripCancelModel model, string userName) {
            return base.Channel.CancelCirculationTrips(token, model, userName);
        }
        
        /// <summary>
        /// Starts the cancel without waiting; EndCancelCirculationTrips with the returned
        /// IAsyncResult yields the result model or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelCirculationTrips(string token, SVModel.API.Logisticare.ModivcareTripCancelModel model, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelCirculationTrips(token, model, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the result model that the service sent for this IAsyncResult; it must be given
        /// the object that BeginCancelCirculationTrips returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.API.Logisticare.ModivcareCancelResultModel EndCancelCirculationTrips(System.IAsyncResult result) {
            return base.Channel.EndCancelCirculationTrips(result);
        }
        
        /// <summary>
        /// Unpacks token, model and userName from indexes 0, 1 and 2, in the order
        /// CancelCirculationTripsAsync wrote them. The model goes on by reference.
        /// </summary>
        private System.IAsyncResult OnBeginCancelCirculationTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            SVModel.API.Logisticare.ModivcareTripCancelModel model = ((SVModel.API.Logisticare.ModivcareTripCancelModel)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginCancelCirculationTrips(token, model, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array, so the Completed event args find
        /// the result model at index 0 of e.Results.
        /// </summary>
        private object[] OnEndCancelCirculationTrips(System.IAsyncResult result) {
            SVModel.API.Logisticare.ModivcareCancelResultModel retVal = this.EndCancelCirculationTrips(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands e.Results, the error, the cancel flag and the user state to
        /// CancelCirculationTripsCompletedEventArgs; if nobody subscribed, the result model is
        /// discarded.
        /// </summary>
        private void OnCancelCirculationTripsCompleted(object state) {
            if ((this.CancelCirculationTripsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelCirculationTripsCompleted(this, new CancelCirculationTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void CancelCirculationTripsAsync(string token, SVModel.API.Logisticare.ModivcareTripCancelModel model, string userName) {
            this.CancelCirculationTripsAsync(token, model, userName, null);
        }
        
        /// <summary>
        /// Non-blocking cancel: the three delegates are made once per client, and the outcome comes
        /// back through CancelCirculationTripsCompleted.
        /// </summary>
        public void CancelCirculationTripsAsync(string token, SVModel.API.Logisticare.ModivcareTripCancelModel model, string userName, object userState) {
            if ((this.onBeginCancelCirculationTripsDelegate == null)) {
                this.onBeginCancelCirculationTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginCancelCirculationTrips);
            }
            if ((this.onEndCancelCirculationTripsDelegate == null)) {
                this.onEndCancelCirculationTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndCancelCirculationTrips);
            }
            if ((this.onCancelCirculationTripsCompletedDelegate == null)) {
                this.onCancelCirculationTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelCirculationTripsCompleted);
            }
            // The array order token, model, userName is the order OnBeginCancelCirculationTrips
            // reads by index; reordering one side without the other makes the casts fail.
            base.InvokeAsync(this.onBeginCancelCirculationTripsDelegate, new object[] {
                        token,
                        model,
                        userName}, this.onEndCancelCirculationTripsDelegate, this.onCancelCirculationTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that asks the service for a URL for the trip, valid until expirationDate,
        /// and returns it as a string. The DateTime goes as given, including its Kind.
        /// </summary>
        public string GenerateUrl(string token, System.Guid tripGuid, System.DateTime expirationDate, int svClientId) {
            return base.Channel.GenerateUrl(token, tripGuid, expirationDate, svClientId);
        }
        
        /// <summary>
        /// Starts the URL request; the string comes from EndGenerateUrl once the callback has
        /// fired.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGenerateUrl(string token, System.Guid tripGuid, System.DateTime expirationDate, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateUrl(token, tripGuid, expirationDate, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Yields the generated URL, or rethrows the service failure, for the IAsyncResult that
        /// BeginGenerateUrl returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGenerateUrl(System.IAsyncResult result) {
            return base.Channel.EndGenerateUrl(result);
        }
        
        /// <summary>
        /// Reads four values in the order GenerateUrlAsync packed them. Index 1 must hold a boxed
        /// Guid and index 2 a boxed DateTime; for {token, tripGuid, expiry, 12} svClientId becomes
        /// 12.
        /// </summary>
        private System.IAsyncResult OnBeginGenerateUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.Guid tripGuid = ((System.Guid)(inValues[1]));
            System.DateTime expirationDate = ((System.DateTime)(inValues[2]));
            int svClientId = ((int)(inValues[3]));
            return this.BeginGenerateUrl(token, tripGuid, expirationDate, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the URL as the only element, so the Completed args read it from index 0.
        /// </summary>
        private object[] OnEndGenerateUrl(System.IAsyncResult result) {
            string retVal = this.EndGenerateUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GenerateUrlCompletedEventArgs from the posted state; the URL reaches only
        /// subscribers present when the call finishes.
        /// </summary>
        private void OnGenerateUrlCompleted(object state) {
            if ((this.GenerateUrlCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateUrlCompleted(this, new GenerateUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state.
        /// </summary>
        public void GenerateUrlAsync(string token, System.Guid tripGuid, System.DateTime expirationDate, int svClientId) {
            this.GenerateUrlAsync(token, tripGuid, expirationDate, svClientId, null);
        }
        
        /// <summary>
        /// Event-based URL request; the URL comes back through GenerateUrlCompleted, together with
        /// any error and the caller's userState.
        /// </summary>
        public void GenerateUrlAsync(string token, System.Guid tripGuid, System.DateTime expirationDate, int svClientId, object userState) {
            if ((this.onBeginGenerateUrlDelegate == null)) {
                this.onBeginGenerateUrlDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGenerateUrl);
            }
            if ((this.onEndGenerateUrlDelegate == null)) {
                this.onEndGenerateUrlDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGenerateUrl);
            }
            if ((this.onGenerateUrlCompletedDelegate == null)) {
                this.onGenerateUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateUrlCompleted);
            }
            // Four arguments go in, in the order OnBeginGenerateUrl expects.
            base.InvokeAsync(this.onBeginGenerateUrlDelegate, new object[] {
                        token,
                        tripGuid,
                        expirationDate,
                        svClientId}, this.onEndGenerateUrlDelegate, this.onGenerateUrlCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking send with seven values and no token argument, unlike most calls here; sendTo,
        /// textMessage and from pass through untouched, and isText is a flag whose meaning is
        /// decided by the service.
        /// </summary>
        public void SendSimpleSMS(int svClientId, string sendTo, string textMessage, bool isText, string from, int customerId, System.DateTime serviceDate) {
            base.Channel.SendSimpleSMS(svClientId, sendTo, textMessage, isText, from, customerId, serviceDate);
        }
        
        /// <summary>
        /// Starts the send; because the operation returns nothing, EndSendSimpleSMS only completes
        /// it or surfaces a failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendSimpleSMS(int svClientId, string sendTo, string textMessage, bool isText, string from, int customerId, System.DateTime serviceDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendSimpleSMS(svClientId, sendTo, textMessage, isText, from, customerId, serviceDate, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the send started by BeginSendSimpleSMS, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendSimpleSMS(System.IAsyncResult result) {
            base.Channel.EndSendSimpleSMS(result);
        }
        
        /// <summary>
        /// Seven indexed reads in the order SendSimpleSMSAsync packs them: client id, recipient,
        /// text, flag, sender, customer id, service date. Index 3 must be a boxed bool and index 5
        /// a boxed int, or the cast throws.
        /// </summary>
        private System.IAsyncResult OnBeginSendSimpleSMS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string sendTo = ((string)(inValues[1]));
            string textMessage = ((string)(inValues[2]));
            bool isText = ((bool)(inValues[3]));
            string from = ((string)(inValues[4]));
            int customerId = ((int)(inValues[5]));
            System.DateTime serviceDate = ((System.DateTime)(inValues[6]));
            return this.BeginSendSimpleSMS(svClientId, sendTo, textMessage, isText, from, customerId, serviceDate, callback, asyncState);
        }
        
        /// <summary>
        /// Void result, so null is returned and the Completed args carry no results.
        /// </summary>
        private object[] OnEndSendSimpleSMS(System.IAsyncResult result) {
            this.EndSendSimpleSMS(result);
            return null;
        }
        
        /// <summary>
        /// Reports only error, cancel flag and user state; a failed send shows up as e.Error and
        /// nowhere else if no one subscribes.
        /// </summary>
        private void OnSendSimpleSMSCompleted(object state) {
            if ((this.SendSimpleSMSCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SendSimpleSMSCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void SendSimpleSMSAsync(int svClientId, string sendTo, string textMessage, bool isText, string from, int customerId, System.DateTime serviceDate) {
            this.SendSimpleSMSAsync(svClientId, sendTo, textMessage, isText, from, customerId, serviceDate, null);
        }
        
        /// <summary>
        /// Event-based send; the outcome is reported through SendSimpleSMSCompleted.
        /// </summary>
        public void SendSimpleSMSAsync(int svClientId, string sendTo, string textMessage, bool isText, string from, int customerId, System.DateTime serviceDate, object userState) {
            if ((this.onBeginSendSimpleSMSDelegate == null)) {
                this.onBeginSendSimpleSMSDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginSendSimpleSMS);
            }
            if ((this.onEndSendSimpleSMSDelegate == null)) {
                this.onEndSendSimpleSMSDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndSendSimpleSMS);
            }
            if ((this.onSendSimpleSMSCompletedDelegate == null)) {
                this.onSendSimpleSMSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendSimpleSMSCompleted);
            }
            // The seven values must keep this order, because OnBeginSendSimpleSMS reads them by
            // position.
            base.InvokeAsync(this.onBeginSendSimpleSMSDelegate, new object[] {
                        svClientId,
                        sendTo,
                        textMessage,
                        isText,
                        from,
                        customerId,
                        serviceDate}, this.onEndSendSimpleSMSDelegate, this.onSendSimpleSMSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with the funding source, a collection of space type names and the user
        /// name; nothing comes back, and failures are thrown.
        /// </summary>
        public void AddApiImportAdjustmentFundingSourceBillingItems(string token, int svClientId, int fundingSourceId, System.Collections.ObjectModel.ObservableCollection<string> spaceTypes, string userName) {
            base.Channel.AddApiImportAdjustmentFundingSourceBillingItems(token, svClientId, fundingSourceId, spaceTypes, userName);
        }
        
        /// <summary>
        /// Starts the request; the collection is passed on as the same object, not copied.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddApiImportAdjustmentFundingSourceBillingItems(string token, int svClientId, int fundingSourceId, System.Collections.ObjectModel.ObservableCollection<string> spaceTypes, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddApiImportAdjustmentFundingSourceBillingItems(token, svClientId, fundingSourceId, spaceTypes, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call, rethrowing a failure if there was one.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddApiImportAdjustmentFundingSourceBillingItems(System.IAsyncResult result) {
            base.Channel.EndAddApiImportAdjustmentFundingSourceBillingItems(result);
        }
        
        /// <summary>
        /// Reads five values by position; index 3 must be an ObservableCollection&lt;string&gt;,
        /// and the cast yields the caller's own instance.
        /// </summary>
        private System.IAsyncResult OnBeginAddApiImportAdjustmentFundingSourceBillingItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<string> spaceTypes = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginAddApiImportAdjustmentFundingSourceBillingItems(token, svClientId, fundingSourceId, spaceTypes, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing to return, so null, and the Completed step has no results.
        /// </summary>
        private object[] OnEndAddApiImportAdjustmentFundingSourceBillingItems(System.IAsyncResult result) {
            this.EndAddApiImportAdjustmentFundingSourceBillingItems(result);
            return null;
        }
        
        /// <summary>
        /// Reports error, cancel flag and user state through plain AsyncCompletedEventArgs; the
        /// event is the only place a failure of the async form shows up.
        /// </summary>
        private void OnAddApiImportAdjustmentFundingSourceBillingItemsCompleted(object state) {
            if ((this.AddApiImportAdjustmentFundingSourceBillingItemsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddApiImportAdjustmentFundingSourceBillingItemsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void AddApiImportAdjustmentFundingSourceBillingItemsAsync(string token, int svClientId, int fundingSourceId, System.Collections.ObjectModel.ObservableCollection<string> spaceTypes, string userName) {
            this.AddApiImportAdjustmentFundingSourceBillingItemsAsync(token, svClientId, fundingSourceId, spaceTypes, userName, null);
        }
        
        /// <summary>
        /// Event-based form; the array below holds a reference to spaceTypes, so the collection the
        /// service receives is the caller's instance.
        /// </summary>
        public void AddApiImportAdjustmentFundingSourceBillingItemsAsync(string token, int svClientId, int fundingSourceId, System.Collections.ObjectModel.ObservableCollection<string> spaceTypes, string userName, object userState) {
            if ((this.onBeginAddApiImportAdjustmentFundingSourceBillingItemsDelegate == null)) {
                this.onBeginAddApiImportAdjustmentFundingSourceBillingItemsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginAddApiImportAdjustmentFundingSourceBillingItems);
            }
            if ((this.onEndAddApiImportAdjustmentFundingSourceBillingItemsDelegate == null)) {
                this.onEndAddApiImportAdjustmentFundingSourceBillingItemsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndAddApiImportAdjustmentFundingSourceBillingItems);
            }
            if ((this.onAddApiImportAdjustmentFundingSourceBillingItemsCompletedDelegate == null)) {
                this.onAddApiImportAdjustmentFundingSourceBillingItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddApiImportAdjustmentFundingSourceBillingItemsCompleted);
            }
            // Five values, in the order OnBeginAddApiImportAdjustmentFundingSourceBillingItems
            // reads them.
            base.InvokeAsync(this.onBeginAddApiImportAdjustmentFundingSourceBillingItemsDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        spaceTypes,
                        userName}, this.onEndAddApiImportAdjustmentFundingSourceBillingItemsDelegate, this.onAddApiImportAdjustmentFundingSourceBillingItemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the brokerage as a BrokerageType enum together with the funding
        /// source id and provider id string; nothing comes back.
        /// </summary>
        public void AddUpdateMtmBrokerageApiKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, string providerId) {
            base.Channel.AddUpdateMtmBrokerageApiKey(token, svClientId, brokerage, fundingsourceId, providerId);
        }
        
        /// <summary>
        /// Starts the call; EndAddUpdateMtmBrokerageApiKey must be given the returned IAsyncResult
        /// to finish it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddUpdateMtmBrokerageApiKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, string providerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUpdateMtmBrokerageApiKey(token, svClientId, brokerage, fundingsourceId, providerId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call and surfaces any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddUpdateMtmBrokerageApiKey(System.IAsyncResult result) {
            base.Channel.EndAddUpdateMtmBrokerageApiKey(result);
        }
        
        /// <summary>
        /// Unpacks five values; index 2 is unboxed to BrokerageType, which works only if the value
        /// was boxed as that enum or as its exact underlying type.
        /// </summary>
        private System.IAsyncResult OnBeginAddUpdateMtmBrokerageApiKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Brokerage.BrokerageType brokerage = ((SVModel.Brokerage.BrokerageType)(inValues[2]));
            int fundingsourceId = ((int)(inValues[3]));
            string providerId = ((string)(inValues[4]));
            return this.BeginAddUpdateMtmBrokerageApiKey(token, svClientId, brokerage, fundingsourceId, providerId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null stands for no results.
        /// </summary>
        private object[] OnEndAddUpdateMtmBrokerageApiKey(System.IAsyncResult result) {
            this.EndAddUpdateMtmBrokerageApiKey(result);
            return null;
        }
        
        /// <summary>
        /// Passes on only error, cancel flag and user state.
        /// </summary>
        private void OnAddUpdateMtmBrokerageApiKeyCompleted(object state) {
            if ((this.AddUpdateMtmBrokerageApiKeyCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddUpdateMtmBrokerageApiKeyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void AddUpdateMtmBrokerageApiKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, string providerId) {
            this.AddUpdateMtmBrokerageApiKeyAsync(token, svClientId, brokerage, fundingsourceId, providerId, null);
        }
        
        /// <summary>
        /// Event-based form of the call; completion is reported through
        /// AddUpdateMtmBrokerageApiKeyCompleted.
        /// </summary>
        public void AddUpdateMtmBrokerageApiKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, string providerId, object userState) {
            if ((this.onBeginAddUpdateMtmBrokerageApiKeyDelegate == null)) {
                this.onBeginAddUpdateMtmBrokerageApiKeyDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginAddUpdateMtmBrokerageApiKey);
            }
            if ((this.onEndAddUpdateMtmBrokerageApiKeyDelegate == null)) {
                this.onEndAddUpdateMtmBrokerageApiKeyDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndAddUpdateMtmBrokerageApiKey);
            }
            if ((this.onAddUpdateMtmBrokerageApiKeyCompletedDelegate == null)) {
                this.onAddUpdateMtmBrokerageApiKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUpdateMtmBrokerageApiKeyCompleted);
            }
            // Array order token, svClientId, brokerage, fundingsourceId, providerId must match the
            // reads in OnBeginAddUpdateMtmBrokerageApiKey.
            base.InvokeAsync(this.onBeginAddUpdateMtmBrokerageApiKeyDelegate, new object[] {
                        token,
                        svClientId,
                        brokerage,
                        fundingsourceId,
                        providerId}, this.onEndAddUpdateMtmBrokerageApiKeyDelegate, this.onAddUpdateMtmBrokerageApiKeyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that hands the whole trip model to the service together with the token and
        /// client id; it returns nothing.
        /// </summary>
        public void TriggerWebhooksForWillCallChange(string token, int svClientId, SVModel.NSchTrip nSchTrip) {
            base.Channel.TriggerWebhooksForWillCallChange(token, svClientId, nSchTrip);
        }
        
        /// <summary>
        /// Starts the call without waiting for the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTriggerWebhooksForWillCallChange(string token, int svClientId, SVModel.NSchTrip nSchTrip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTriggerWebhooksForWillCallChange(token, svClientId, nSchTrip, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTriggerWebhooksForWillCallChange(System.IAsyncResult result) {
            base.Channel.EndTriggerWebhooksForWillCallChange(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the trip model from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginTriggerWebhooksForWillCallChange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NSchTrip nSchTrip = ((SVModel.NSchTrip)(inValues[2]));
            return this.BeginTriggerWebhooksForWillCallChange(token, svClientId, nSchTrip, callback, asyncState);
        }
        
        /// <summary>
        /// No result to pass on, so null.
        /// </summary>
        private object[] OnEndTriggerWebhooksForWillCallChange(System.IAsyncResult result) {
            this.EndTriggerWebhooksForWillCallChange(result);
            return null;
        }
        
        /// <summary>
        /// A subscriber learns of success or failure only through e.Error here.
        /// </summary>
        private void OnTriggerWebhooksForWillCallChangeCompleted(object state) {
            if ((this.TriggerWebhooksForWillCallChangeCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.TriggerWebhooksForWillCallChangeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state.
        /// </summary>
        public void TriggerWebhooksForWillCallChangeAsync(string token, int svClientId, SVModel.NSchTrip nSchTrip) {
            this.TriggerWebhooksForWillCallChangeAsync(token, svClientId, nSchTrip, null);
        }
        
        /// <summary>
        /// Event-based form; the trip object in the array is the caller's own instance.
        /// </summary>
        public void TriggerWebhooksForWillCallChangeAsync(string token, int svClientId, SVModel.NSchTrip nSchTrip, object userState) {
            if ((this.onBeginTriggerWebhooksForWillCallChangeDelegate == null)) {
                this.onBeginTriggerWebhooksForWillCallChangeDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginTriggerWebhooksForWillCallChange);
            }
            if ((this.onEndTriggerWebhooksForWillCallChangeDelegate == null)) {
                this.onEndTriggerWebhooksForWillCallChangeDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndTriggerWebhooksForWillCallChange);
            }
            if ((this.onTriggerWebhooksForWillCallChangeCompletedDelegate == null)) {
                this.onTriggerWebhooksForWillCallChangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTriggerWebhooksForWillCallChangeCompleted);
            }
            // Three values, in the order OnBeginTriggerWebhooksForWillCallChange expects.
            base.InvokeAsync(this.onBeginTriggerWebhooksForWillCallChangeDelegate, new object[] {
                        token,
                        svClientId,
                        nSchTrip}, this.onEndTriggerWebhooksForWillCallChangeDelegate, this.onTriggerWebhooksForWillCallChangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns a single Guid/string pair as the KeyValuePairOfguidstring
        /// struct.
        /// </summary>
        public CymeVel.SVServiceReference.KeyValuePairOfguidstring SendLogisticareRideReceipts(string token, SVModel.API.Logisticare.ModivcareRideReceiptModel modivcareRideReceiptModel, int svClientId, int fundingSourceId) {
            return base.Channel.SendLogisticareRideReceipts(token, modivcareRideReceiptModel, svClientId, fundingSourceId);
        }
        
        /// <summary>
        /// Starts the receipt send; the pair comes from EndSendLogisticareRideReceipts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendLogisticareRideReceipts(string token, SVModel.API.Logisticare.ModivcareRideReceiptModel modivcareRideReceiptModel, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendLogisticareRideReceipts(token, modivcareRideReceiptModel, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// Yields the pair, or rethrows the failure, for this IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CymeVel.SVServiceReference.KeyValuePairOfguidstring EndSendLogisticareRideReceipts(System.IAsyncResult result) {
            return base.Channel.EndSendLogisticareRideReceipts(result);
        }
        
        /// <summary>
        /// Reads token, receipt model, client id and funding source id from indexes 0 to 3.
        /// </summary>
        private System.IAsyncResult OnBeginSendLogisticareRideReceipts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            SVModel.API.Logisticare.ModivcareRideReceiptModel modivcareRideReceiptModel = ((SVModel.API.Logisticare.ModivcareRideReceiptModel)(inValues[1]));
            int svClientId = ((int)(inValues[2]));
            int fundingSourceId = ((int)(inValues[3]));
            return this.BeginSendLogisticareRideReceipts(token, modivcareRideReceiptModel, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// The struct result is boxed into the one-element array, so the Completed args get a copy
        /// of the pair at index 0.
        /// </summary>
        private object[] OnEndSendLogisticareRideReceipts(System.IAsyncResult result) {
            CymeVel.SVServiceReference.KeyValuePairOfguidstring retVal = this.EndSendLogisticareRideReceipts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds SendLogisticareRideReceiptsCompletedEventArgs from the results, error, cancel
        /// flag and user state.
        /// </summary>
        private void OnSendLogisticareRideReceiptsCompleted(object state) {
            if ((this.SendLogisticareRideReceiptsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SendLogisticareRideReceiptsCompleted(this, new SendLogisticareRideReceiptsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void SendLogisticareRideReceiptsAsync(string token, SVModel.API.Logisticare.ModivcareRideReceiptModel modivcareRideReceiptModel, int svClientId, int fundingSourceId) {
            this.SendLogisticareRideReceiptsAsync(token, modivcareRideReceiptModel, svClientId, fundingSourceId, null);
        }
        
        /// <summary>
        /// Event-based receipt send; the pair comes back through
        /// SendLogisticareRideReceiptsCompleted.
        /// </summary>
        public void SendLogisticareRideReceiptsAsync(string token, SVModel.API.Logisticare.ModivcareRideReceiptModel modivcareRideReceiptModel, int svClientId, int fundingSourceId, object userState) {
            if ((this.onBeginSendLogisticareRideReceiptsDelegate == null)) {
                this.onBeginSendLogisticareRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginSendLogisticareRideReceipts);
            }
            if ((this.onEndSendLogisticareRideReceiptsDelegate == null)) {
                this.onEndSendLogisticareRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndSendLogisticareRideReceipts);
            }
            if ((this.onSendLogisticareRideReceiptsCompletedDelegate == null)) {
                this.onSendLogisticareRideReceiptsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendLogisticareRideReceiptsCompleted);
            }
            // Four values, in the order the OnBegin step reads them.
            base.InvokeAsync(this.onBeginSendLogisticareRideReceiptsDelegate, new object[] {
                        token,
                        modivcareRideReceiptModel,
                        svClientId,
                        fundingSourceId}, this.onEndSendLogisticareRideReceiptsDelegate, this.onSendLogisticareRideReceiptsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the client's brokerage names as an
        /// ObservableCollection&lt;string&gt;.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> GetBrokerages(string token, int svClientId) {
            return base.Channel.GetBrokerages(token, svClientId);
        }
        
        /// <summary>
        /// Starts the lookup; EndGetBrokerages returns the collection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBrokerages(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBrokerages(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection that the service sent for this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<string> EndGetBrokerages(System.IAsyncResult result) {
            return base.Channel.EndGetBrokerages(result);
        }
        
        /// <summary>
        /// Only two inputs: the token at index 0 and the client id at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetBrokerages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetBrokerages(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the collection at index 0 for the Completed args.
        /// </summary>
        private object[] OnEndGetBrokerages(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = this.EndGetBrokerages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands the results to GetBrokeragesCompletedEventArgs; without a subscriber the list is
        /// dropped.
        /// </summary>
        private void OnGetBrokeragesCompleted(object state) {
            if ((this.GetBrokeragesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBrokeragesCompleted(this, new GetBrokeragesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetBrokeragesAsync(string token, int svClientId) {
            this.GetBrokeragesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Event-based lookup; the list arrives through GetBrokeragesCompleted.
        /// </summary>
        public void GetBrokeragesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetBrokeragesDelegate == null)) {
                this.onBeginGetBrokeragesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetBrokerages);
            }
            if ((this.onEndGetBrokeragesDelegate == null)) {
                this.onEndGetBrokeragesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetBrokerages);
            }
            if ((this.onGetBrokeragesCompletedDelegate == null)) {
                this.onGetBrokeragesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrokeragesCompleted);
            }
            // Two values, in the order OnBeginGetBrokerages reads them.
            base.InvokeAsync(this.onBeginGetBrokeragesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetBrokeragesDelegate, this.onGetBrokeragesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that takes the brokerage as a string name, such as one returned by
        /// GetBrokerages, and returns that broker's space types.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageSpaceTypes> GetBrokerageSpaceTypesForSelectedBroker(string token, int svClientId, string brokerage) {
            return base.Channel.GetBrokerageSpaceTypesForSelectedBroker(token, svClientId, brokerage);
        }
        
        /// <summary>
        /// Starts the space type lookup for one broker.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBrokerageSpaceTypesForSelectedBroker(string token, int svClientId, string brokerage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBrokerageSpaceTypesForSelectedBroker(token, svClientId, brokerage, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the space type collection for this IAsyncResult, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageSpaceTypes> EndGetBrokerageSpaceTypesForSelectedBroker(System.IAsyncResult result) {
            return base.Channel.EndGetBrokerageSpaceTypesForSelectedBroker(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the brokerage name from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetBrokerageSpaceTypesForSelectedBroker(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string brokerage = ((string)(inValues[2]));
            return this.BeginGetBrokerageSpaceTypesForSelectedBroker(token, svClientId, brokerage, callback, asyncState);
        }
        
        /// <summary>
        /// Single result at index 0.
        /// </summary>
        private object[] OnEndGetBrokerageSpaceTypesForSelectedBroker(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageSpaceTypes> retVal = this.EndGetBrokerageSpaceTypesForSelectedBroker(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetBrokerageSpaceTypesForSelectedBrokerCompleted(object state) {
            if ((this.GetBrokerageSpaceTypesForSelectedBrokerCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBrokerageSpaceTypesForSelectedBrokerCompleted(this, new GetBrokerageSpaceTypesForSelectedBrokerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as the user state.
        /// </summary>
        public void GetBrokerageSpaceTypesForSelectedBrokerAsync(string token, int svClientId, string brokerage) {
            this.GetBrokerageSpaceTypesForSelectedBrokerAsync(token, svClientId, brokerage, null);
        }
        
        /// <summary>
        /// Event-based lookup; a caller that asks about several brokers at once can tell the
        /// replies apart only by the userState it passes.
        /// </summary>
        public void GetBrokerageSpaceTypesForSelectedBrokerAsync(string token, int svClientId, string brokerage, object userState) {
            if ((this.onBeginGetBrokerageSpaceTypesForSelectedBrokerDelegate == null)) {
                this.onBeginGetBrokerageSpaceTypesForSelectedBrokerDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetBrokerageSpaceTypesForSelectedBroker);
            }
            if ((this.onEndGetBrokerageSpaceTypesForSelectedBrokerDelegate == null)) {
                this.onEndGetBrokerageSpaceTypesForSelectedBrokerDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetBrokerageSpaceTypesForSelectedBroker);
            }
            if ((this.onGetBrokerageSpaceTypesForSelectedBrokerCompletedDelegate == null)) {
                this.onGetBrokerageSpaceTypesForSelectedBrokerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrokerageSpaceTypesForSelectedBrokerCompleted);
            }
            // Three values, in the order OnBeginGetBrokerageSpaceTypesForSelectedBroker expects.
            base.InvokeAsync(this.onBeginGetBrokerageSpaceTypesForSelectedBrokerDelegate, new object[] {
                        token,
                        svClientId,
                        brokerage}, this.onEndGetBrokerageSpaceTypesForSelectedBrokerDelegate, this.onGetBrokerageSpaceTypesForSelectedBrokerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns a collection of APIBrokerageClientMap entries for the client.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIBrokerageClientMap> GetAllMTMProviderIds(string token, int svClientId) {
            return base.Channel.GetAllMTMProviderIds(token, svClientId);
        }
        
        /// <summary>
        /// Starts the lookup; the collection comes from EndGetAllMTMProviderIds.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllMTMProviderIds(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllMTMProviderIds(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIBrokerageClientMap> EndGetAllMTMProviderIds(System.IAsyncResult result) {
            return base.Channel.EndGetAllMTMProviderIds(result);
        }
        
        /// <summary>
        /// Token at index 0 and client id at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllMTMProviderIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetAllMTMProviderIds(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the collection at index 0 of the results.
        /// </summary>
        private object[] OnEndGetAllMTMProviderIds(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.APIBrokerageClientMap> retVal = this.EndGetAllMTMProviderIds(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes results, error, cancel flag and user state to
        /// GetAllMTMProviderIdsCompletedEventArgs.
        /// </summary>
        private void OnGetAllMTMProviderIdsCompleted(object state) {
            if ((this.GetAllMTMProviderIdsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllMTMProviderIdsCompleted(this, new GetAllMTMProviderIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetAllMTMProviderIdsAsync(string token, int svClientId) {
            this.GetAllMTMProviderIdsAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Event-based form; completion is reported through GetAllMTMProviderIdsCompleted.
        /// </summary>
        public void GetAllMTMProviderIdsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetAllMTMProviderIdsDelegate == null)) {
                this.onBeginGetAllMTMProviderIdsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetAllMTMProviderIds);
            }
            if ((this.onEndGetAllMTMProviderIdsDelegate == null)) {
                this.onEndGetAllMTMProviderIdsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetAllMTMProviderIds);
            }
            if ((this.onGetAllMTMProviderIdsCompletedDelegate == null)) {
                this.onGetAllMTMProviderIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllMTMProviderIdsCompleted);
            }
            // Two values, matching the reads in OnBeginGetAllMTMProviderIds.
            base.InvokeAsync(this.onBeginGetAllMTMProviderIdsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetAllMTMProviderIdsDelegate, this.onGetAllMTMProviderIdsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call; unlike RevokeBrokerAPIKey, it names the brokerage by string, not by
        /// BrokerageType, and it also sends the user name.
        /// </summary>
        public void RevokeBrokerDSA(string token, int svClientId, string brokerage, int fundingSourceId, string userName) {
            base.Channel.RevokeBrokerDSA(token, svClientId, brokerage, fundingSourceId, userName);
        }
        
        /// <summary>
        /// Starts the call without waiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRevokeBrokerDSA(string token, int svClientId, string brokerage, int fundingSourceId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeBrokerDSA(token, svClientId, brokerage, fundingSourceId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRevokeBrokerDSA(System.IAsyncResult result) {
            base.Channel.EndRevokeBrokerDSA(result);
        }
        
        /// <summary>
        /// Reads five values; index 2 is a string here, so an enum value packed there makes the
        /// cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginRevokeBrokerDSA(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string brokerage = ((string)(inValues[2]));
            int fundingSourceId = ((int)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginRevokeBrokerDSA(token, svClientId, brokerage, fundingSourceId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null.
        /// </summary>
        private object[] OnEndRevokeBrokerDSA(System.IAsyncResult result) {
            this.EndRevokeBrokerDSA(result);
            return null;
        }
        
        /// <summary>
        /// Only error, cancel flag and user state reach subscribers.
        /// </summary>
        private void OnRevokeBrokerDSACompleted(object state) {
            if ((this.RevokeBrokerDSACompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.RevokeBrokerDSACompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void RevokeBrokerDSAAsync(string token, int svClientId, string brokerage, int fundingSourceId, string userName) {
            this.RevokeBrokerDSAAsync(token, svClientId, brokerage, fundingSourceId, userName, null);
        }
        
        /// <summary>
        /// Event-based form; completion is reported through RevokeBrokerDSACompleted.
        /// </summary>
        public void RevokeBrokerDSAAsync(string token, int svClientId, string brokerage, int fundingSourceId, string userName, object userState) {
            if ((this.onBeginRevokeBrokerDSADelegate == null)) {
                this.onBeginRevokeBrokerDSADelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginRevokeBrokerDSA);
            }
            if ((this.onEndRevokeBrokerDSADelegate == null)) {
                this.onEndRevokeBrokerDSADelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndRevokeBrokerDSA);
            }
            if ((this.onRevokeBrokerDSACompletedDelegate == null)) {
                this.onRevokeBrokerDSACompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRevokeBrokerDSACompleted);
            }
            // Array order token, svClientId, brokerage, fundingSourceId, userName, as
            // OnBeginRevokeBrokerDSA reads it.
            base.InvokeAsync(this.onBeginRevokeBrokerDSADelegate, new object[] {
                        token,
                        svClientId,
                        brokerage,
                        fundingSourceId,
                        userName}, this.onEndRevokeBrokerDSADelegate, this.onRevokeBrokerDSACompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call for the changes between fromDate and toDate; both dates go as given, and
        /// the client neither checks that fromDate comes before toDate nor converts time zones.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.API.IncomingApiTripChanges> GetIncomingApiTripChanges(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            return base.Channel.GetIncomingApiTripChanges(token, svClientId, fromDate, toDate);
        }
        
        /// <summary>
        /// Starts the range query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIncomingApiTripChanges(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIncomingApiTripChanges(token, svClientId, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection of IncomingApiTripChanges for this call, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.API.IncomingApiTripChanges> EndGetIncomingApiTripChanges(System.IAsyncResult result) {
            return base.Channel.EndGetIncomingApiTripChanges(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the two dates; indexes 2 and 3 must hold boxed
        /// DateTime values.
        /// </summary>
        private System.IAsyncResult OnBeginGetIncomingApiTripChanges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime fromDate = ((System.DateTime)(inValues[2]));
            System.DateTime toDate = ((System.DateTime)(inValues[3]));
            return this.BeginGetIncomingApiTripChanges(token, svClientId, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Single result at index 0.
        /// </summary>
        private object[] OnEndGetIncomingApiTripChanges(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.API.IncomingApiTripChanges> retVal = this.EndGetIncomingApiTripChanges(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetIncomingApiTripChangesCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetIncomingApiTripChangesCompleted(object state) {
            if ((this.GetIncomingApiTripChangesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIncomingApiTripChangesCompleted(this, new GetIncomingApiTripChangesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetIncomingApiTripChangesAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate) {
            this.GetIncomingApiTripChangesAsync(token, svClientId, fromDate, toDate, null);
        }
        
        /// <summary>
        /// Event-based range query; the collection comes back through
        /// GetIncomingApiTripChangesCompleted.
        /// </summary>
        public void GetIncomingApiTripChangesAsync(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, object userState) {
            if ((this.onBeginGetIncomingApiTripChangesDelegate == null)) {
                this.onBeginGetIncomingApiTripChangesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetIncomingApiTripChanges);
            }
            if ((this.onEndGetIncomingApiTripChangesDelegate == null)) {
                this.onEndGetIncomingApiTripChangesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetIncomingApiTripChanges);
            }
            if ((this.onGetIncomingApiTripChangesCompletedDelegate == null)) {
                this.onGetIncomingApiTripChangesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIncomingApiTripChangesCompleted);
            }
            // Dates go in at positions 2 and 3, fromDate first.
            base.InvokeAsync(this.onBeginGetIncomingApiTripChangesDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate}, this.onEndGetIncomingApiTripChangesDelegate, this.onGetIncomingApiTripChangesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call for one trip Guid that returns the service's bool answer.
        /// </summary>
        public bool UpdateAcceptanceForApiTrip(string token, int svClientId, System.Guid tripGuid, string userName) {
            return base.Channel.UpdateAcceptanceForApiTrip(token, svClientId, tripGuid, userName);
        }
        
        /// <summary>
        /// Starts the call for one trip.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateAcceptanceForApiTrip(string token, int svClientId, System.Guid tripGuid, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateAcceptanceForApiTrip(token, svClientId, tripGuid, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool reply, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateAcceptanceForApiTrip(System.IAsyncResult result) {
            return base.Channel.EndUpdateAcceptanceForApiTrip(result);
        }
        
        /// <summary>
        /// Reads the token, the client id, the trip Guid at index 2 and the user name at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateAcceptanceForApiTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateAcceptanceForApiTrip(token, svClientId, tripGuid, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into the one-element results array.
        /// </summary>
        private object[] OnEndUpdateAcceptanceForApiTrip(System.IAsyncResult result) {
            bool retVal = this.EndUpdateAcceptanceForApiTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes the boxed bool on through UpdateAcceptanceForApiTripCompletedEventArgs.
        /// </summary>
        private void OnUpdateAcceptanceForApiTripCompleted(object state) {
            if ((this.UpdateAcceptanceForApiTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateAcceptanceForApiTripCompleted(this, new UpdateAcceptanceForApiTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void UpdateAcceptanceForApiTripAsync(string token, int svClientId, System.Guid tripGuid, string userName) {
            this.UpdateAcceptanceForApiTripAsync(token, svClientId, tripGuid, userName, null);
        }
        
        /// <summary>
        /// Event-based form for a single trip; for many trips, UpdateAcceptanceForApiTripList sends
        /// them in one call.
        /// </summary>
        public void UpdateAcceptanceForApiTripAsync(string token, int svClientId, System.Guid tripGuid, string userName, object userState) {
            if ((this.onBeginUpdateAcceptanceForApiTripDelegate == null)) {
                this.onBeginUpdateAcceptanceForApiTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateAcceptanceForApiTrip);
            }
            if ((this.onEndUpdateAcceptanceForApiTripDelegate == null)) {
                this.onEndUpdateAcceptanceForApiTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateAcceptanceForApiTrip);
            }
            if ((this.onUpdateAcceptanceForApiTripCompletedDelegate == null)) {
                this.onUpdateAcceptanceForApiTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateAcceptanceForApiTripCompleted);
            }
            // Four values, in the order OnBeginUpdateAcceptanceForApiTrip expects.
            base.InvokeAsync(this.onBeginUpdateAcceptanceForApiTripDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid,
                        userName}, this.onEndUpdateAcceptanceForApiTripDelegate, this.onUpdateAcceptanceForApiTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends a whole collection of trip Guids at once and returns a single
        /// bool for the batch.
        /// </summary>
        public bool UpdateAcceptanceForApiTripList(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, string userName) {
            return base.Channel.UpdateAcceptanceForApiTripList(token, svClientId, tripGuids, userName);
        }
        
        /// <summary>
        /// Starts the batch call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateAcceptanceForApiTripList(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateAcceptanceForApiTripList(token, svClientId, tripGuids, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the single bool for the batch, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateAcceptanceForApiTripList(System.IAsyncResult result) {
            return base.Channel.EndUpdateAcceptanceForApiTripList(result);
        }
        
        /// <summary>
        /// Index 2 must be an ObservableCollection&lt;Guid&gt;; the cast yields the caller's
        /// instance, not a copy.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateAcceptanceForApiTripList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateAcceptanceForApiTripList(token, svClientId, tripGuids, userName, callback, asyncState);
        }
        
        /// <summary>
        /// One bool result at index 0.
        /// </summary>
        private object[] OnEndUpdateAcceptanceForApiTripList(System.IAsyncResult result) {
            bool retVal = this.EndUpdateAcceptanceForApiTripList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds UpdateAcceptanceForApiTripListCompletedEventArgs from the posted state.
        /// </summary>
        private void OnUpdateAcceptanceForApiTripListCompleted(object state) {
            if ((this.UpdateAcceptanceForApiTripListCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateAcceptanceForApiTripListCompleted(this, new UpdateAcceptanceForApiTripListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void UpdateAcceptanceForApiTripListAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, string userName) {
            this.UpdateAcceptanceForApiTripListAsync(token, svClientId, tripGuids, userName, null);
        }
        
        /// <summary>
        /// Event-based batch form.
        /// </summary>
        public void UpdateAcceptanceForApiTripListAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, string userName, object userState) {
            if ((this.onBeginUpdateAcceptanceForApiTripListDelegate == null)) {
                this.onBeginUpdateAcceptanceForApiTripListDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateAcceptanceForApiTripList);
            }
            if ((this.onEndUpdateAcceptanceForApiTripListDelegate == null)) {
                this.onEndUpdateAcceptanceForApiTripListDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateAcceptanceForApiTripList);
            }
            if ((this.onUpdateAcceptanceForApiTripListCompletedDelegate == null)) {
                this.onUpdateAcceptanceForApiTripListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateAcceptanceForApiTripListCompleted);
            }
            // Four values, with the Guid collection at position 2.
            base.InvokeAsync(this.onBeginUpdateAcceptanceForApiTripListDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuids,
                        userName}, this.onEndUpdateAcceptanceForApiTripListDelegate, this.onUpdateAcceptanceForApiTripListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that looks up a Vehicle by MDC login string for the client.
        /// </summary>
        public SVModel.Vehicle GetVehicleForMDCLogin(string token, int svClientId, string mdcLogin) {
            return base.Channel.GetVehicleForMDCLogin(token, svClientId, mdcLogin);
        }
        
        /// <summary>
        /// Starts the vehicle lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVehicleForMDCLogin(string token, int svClientId, string mdcLogin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleForMDCLogin(token, svClientId, mdcLogin, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Vehicle, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.Vehicle EndGetVehicleForMDCLogin(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleForMDCLogin(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the login string from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleForMDCLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string mdcLogin = ((string)(inValues[2]));
            return this.BeginGetVehicleForMDCLogin(token, svClientId, mdcLogin, callback, asyncState);
        }
        
        /// <summary>
        /// Vehicle at index 0 of the results.
        /// </summary>
        private object[] OnEndGetVehicleForMDCLogin(System.IAsyncResult result) {
            SVModel.Vehicle retVal = this.EndGetVehicleForMDCLogin(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetVehicleForMDCLoginCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetVehicleForMDCLoginCompleted(object state) {
            if ((this.GetVehicleForMDCLoginCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleForMDCLoginCompleted(this, new GetVehicleForMDCLoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetVehicleForMDCLoginAsync(string token, int svClientId, string mdcLogin) {
            this.GetVehicleForMDCLoginAsync(token, svClientId, mdcLogin, null);
        }
        
        /// <summary>
        /// Event-based lookup.
        /// </summary>
        public void GetVehicleForMDCLoginAsync(string token, int svClientId, string mdcLogin, object userState) {
            if ((this.onBeginGetVehicleForMDCLoginDelegate == null)) {
                this.onBeginGetVehicleForMDCLoginDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetVehicleForMDCLogin);
            }
            if ((this.onEndGetVehicleForMDCLoginDelegate == null)) {
                this.onEndGetVehicleForMDCLoginDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetVehicleForMDCLogin);
            }
            if ((this.onGetVehicleForMDCLoginCompletedDelegate == null)) {
                this.onGetVehicleForMDCLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleForMDCLoginCompleted);
            }
            // Three values, in the order OnBeginGetVehicleForMDCLogin reads them.
            base.InvokeAsync(this.onBeginGetVehicleForMDCLoginDelegate, new object[] {
                        token,
                        svClientId,
                        mdcLogin}, this.onEndGetVehicleForMDCLoginDelegate, this.onGetVehicleForMDCLoginCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that starts with the client id and takes no token; it sends the syncing
        /// trips model, the funding source and the space type mappings.
        /// </summary>
        public void SyncMTMTrips(int scheduleviewerClientId, SVModel.API.MTM.SyncingTripsModels syncingTrips, SVModel.FundingSource fundingSource, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings) {
            base.Channel.SyncMTMTrips(scheduleviewerClientId, syncingTrips, fundingSource, mappings);
        }
        
        /// <summary>
        /// Starts the sync without waiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSyncMTMTrips(int scheduleviewerClientId, SVModel.API.MTM.SyncingTripsModels syncingTrips, SVModel.FundingSource fundingSource, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSyncMTMTrips(scheduleviewerClientId, syncingTrips, fundingSource, mappings, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void sync, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSyncMTMTrips(System.IAsyncResult result) {
            base.Channel.EndSyncMTMTrips(result);
        }
        
        /// <summary>
        /// Index 0 is the int client id, not a token; indexes 1 to 3 are the three models in the
        /// order SyncMTMTripsAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginSyncMTMTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int scheduleviewerClientId = ((int)(inValues[0]));
            SVModel.API.MTM.SyncingTripsModels syncingTrips = ((SVModel.API.MTM.SyncingTripsModels)(inValues[1]));
            SVModel.FundingSource fundingSource = ((SVModel.FundingSource)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping>)(inValues[3]));
            return this.BeginSyncMTMTrips(scheduleviewerClientId, syncingTrips, fundingSource, mappings, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null.
        /// </summary>
        private object[] OnEndSyncMTMTrips(System.IAsyncResult result) {
            this.EndSyncMTMTrips(result);
            return null;
        }
        
        /// <summary>
        /// Only error, cancel flag and user state reach subscribers.
        /// </summary>
        private void OnSyncMTMTripsCompleted(object state) {
            if ((this.SyncMTMTripsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SyncMTMTripsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void SyncMTMTripsAsync(int scheduleviewerClientId, SVModel.API.MTM.SyncingTripsModels syncingTrips, SVModel.FundingSource fundingSource, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings) {
            this.SyncMTMTripsAsync(scheduleviewerClientId, syncingTrips, fundingSource, mappings, null);
        }
        
        /// <summary>
        /// Event-based sync.
        /// </summary>
        public void SyncMTMTripsAsync(int scheduleviewerClientId, SVModel.API.MTM.SyncingTripsModels syncingTrips, SVModel.FundingSource fundingSource, System.Collections.ObjectModel.ObservableCollection<SVModel.NSpaceTypeMapping> mappings, object userState) {
            if ((this.onBeginSyncMTMTripsDelegate == null)) {
                this.onBeginSyncMTMTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginSyncMTMTrips);
            }
            if ((this.onEndSyncMTMTripsDelegate == null)) {
                this.onEndSyncMTMTripsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndSyncMTMTrips);
            }
            if ((this.onSyncMTMTripsCompletedDelegate == null)) {
                this.onSyncMTMTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSyncMTMTripsCompleted);
            }
            // Four values with the client id first, matching OnBeginSyncMTMTrips.
            base.InvokeAsync(this.onBeginSyncMTMTripsDelegate, new object[] {
                        scheduleviewerClientId,
                        syncingTrips,
                        fundingSource,
                        mappings}, this.onEndSyncMTMTripsDelegate, this.onSyncMTMTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call without a token that returns a SyncingTripsModels for the funding source.
        /// </summary>
        public SVModel.API.MTM.SyncingTripsModels GetNumberOfTripsFromMTMMessage(int scheduleviewerClientId, SVModel.FundingSource fundingSource) {
            return base.Channel.GetNumberOfTripsFromMTMMessage(scheduleviewerClientId, fundingSource);
        }
        
        /// <summary>
        /// Starts the call; the model comes from EndGetNumberOfTripsFromMTMMessage.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNumberOfTripsFromMTMMessage(int scheduleviewerClientId, SVModel.FundingSource fundingSource, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNumberOfTripsFromMTMMessage(scheduleviewerClientId, fundingSource, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the model, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.API.MTM.SyncingTripsModels EndGetNumberOfTripsFromMTMMessage(System.IAsyncResult result) {
            return base.Channel.EndGetNumberOfTripsFromMTMMessage(result);
        }
        
        /// <summary>
        /// Client id at index 0 and funding source at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetNumberOfTripsFromMTMMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int scheduleviewerClientId = ((int)(inValues[0]));
            SVModel.FundingSource fundingSource = ((SVModel.FundingSource)(inValues[1]));
            return this.BeginGetNumberOfTripsFromMTMMessage(scheduleviewerClientId, fundingSource, callback, asyncState);
        }
        
        /// <summary>
        /// Model at index 0 of the results.
        /// </summary>
        private object[] OnEndGetNumberOfTripsFromMTMMessage(System.IAsyncResult result) {
            SVModel.API.MTM.SyncingTripsModels retVal = this.EndGetNumberOfTripsFromMTMMessage(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetNumberOfTripsFromMTMMessageCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetNumberOfTripsFromMTMMessageCompleted(object state) {
            if ((this.GetNumberOfTripsFromMTMMessageCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNumberOfTripsFromMTMMessageCompleted(this, new GetNumberOfTripsFromMTMMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetNumberOfTripsFromMTMMessageAsync(int scheduleviewerClientId, SVModel.FundingSource fundingSource) {
            this.GetNumberOfTripsFromMTMMessageAsync(scheduleviewerClientId, fundingSource, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void GetNumberOfTripsFromMTMMessageAsync(int scheduleviewerClientId, SVModel.FundingSource fundingSource, object userState) {
            if ((this.onBeginGetNumberOfTripsFromMTMMessageDelegate == null)) {
                this.onBeginGetNumberOfTripsFromMTMMessageDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetNumberOfTripsFromMTMMessage);
            }
            if ((this.onEndGetNumberOfTripsFromMTMMessageDelegate == null)) {
                this.onEndGetNumberOfTripsFromMTMMessageDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetNumberOfTripsFromMTMMessage);
            }
            if ((this.onGetNumberOfTripsFromMTMMessageCompletedDelegate == null)) {
                this.onGetNumberOfTripsFromMTMMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNumberOfTripsFromMTMMessageCompleted);
            }
            // Two values, in the order OnBeginGetNumberOfTripsFromMTMMessage expects.
            base.InvokeAsync(this.onBeginGetNumberOfTripsFromMTMMessageDelegate, new object[] {
                        scheduleviewerClientId,
                        fundingSource}, this.onEndGetNumberOfTripsFromMTMMessageDelegate, this.onGetNumberOfTripsFromMTMMessageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as GetNumberOfTripsFromMTMMessage with a forDate added; only the blocking
        /// form is declared here.
        /// </summary>
        public SVModel.API.MTM.SyncingTripsModels GetNumberOfTripsFromMTMMessageForOneDay(int scheduleviewerClientId, SVModel.FundingSource fundingSource, System.DateTime forDate) {
            return base.Channel.GetNumberOfTripsFromMTMMessageForOneDay(scheduleviewerClientId, fundingSource, forDate);
        }
        
        /// <summary>
        /// Reads the token, the client id and the reason model from indexes 0 to 2, in the order
        /// UpdateDriverNoShowReasonAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateDriverNoShowReason(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            SVModel.DriverNoShowReason reason = ((SVModel.DriverNoShowReason)(inValues[2]));
            return this.BeginUpdateDriverNoShowReason(token, scheduleViewerClientId, reason, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null.
        /// </summary>
        private object[] OnEndUpdateDriverNoShowReason(System.IAsyncResult result) {
            this.EndUpdateDriverNoShowReason(result);
            return null;
        }
        
        /// <summary>
        /// Reports error, cancel flag and user state through plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnUpdateDriverNoShowReasonCompleted(object state) {
            if ((this.UpdateDriverNoShowReasonCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateDriverNoShowReasonCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void UpdateDriverNoShowReasonAsync(string token, int scheduleViewerClientId, SVModel.DriverNoShowReason reason) {
            this.UpdateDriverNoShowReasonAsync(token, scheduleViewerClientId, reason, null);
        }
        
        /// <summary>
        /// Event-based update; the reason object in the array is the caller's own instance.
        /// </summary>
        public void UpdateDriverNoShowReasonAsync(string token, int scheduleViewerClientId, SVModel.DriverNoShowReason reason, object userState) {
            if ((this.onBeginUpdateDriverNoShowReasonDelegate == null)) {
                this.onBeginUpdateDriverNoShowReasonDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateDriverNoShowReason);
            }
            if ((this.onEndUpdateDriverNoShowReasonDelegate == null)) {
                this.onEndUpdateDriverNoShowReasonDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateDriverNoShowReason);
            }
            if ((this.onUpdateDriverNoShowReasonCompletedDelegate == null)) {
                this.onUpdateDriverNoShowReasonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateDriverNoShowReasonCompleted);
            }
            // Three values, matching the reads in OnBeginUpdateDriverNoShowReason.
            base.InvokeAsync(this.onBeginUpdateDriverNoShowReasonDelegate, new object[] {
                        token,
                        scheduleViewerClientId,
                        reason}, this.onEndUpdateDriverNoShowReasonDelegate, this.onUpdateDriverNoShowReasonCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends a JwtTokenResource together with the token and returns a URL
        /// string.
        /// </summary>
        public string GetRedirectUrlForNotifications(string token, int svClientId, SVModel.JwtTokenResource jwtToken) {
            return base.Channel.GetRedirectUrlForNotifications(token, svClientId, jwtToken);
        }
        
        /// <summary>
        /// Starts the request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRedirectUrlForNotifications(string token, int svClientId, SVModel.JwtTokenResource jwtToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRedirectUrlForNotifications(token, svClientId, jwtToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the URL, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetRedirectUrlForNotifications(System.IAsyncResult result) {
            return base.Channel.EndGetRedirectUrlForNotifications(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the JwtTokenResource at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetRedirectUrlForNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.JwtTokenResource jwtToken = ((SVModel.JwtTokenResource)(inValues[2]));
            return this.BeginGetRedirectUrlForNotifications(token, svClientId, jwtToken, callback, asyncState);
        }
        
        /// <summary>
        /// URL at index 0.
        /// </summary>
        private object[] OnEndGetRedirectUrlForNotifications(System.IAsyncResult result) {
            string retVal = this.EndGetRedirectUrlForNotifications(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetRedirectUrlForNotificationsCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetRedirectUrlForNotificationsCompleted(object state) {
            if ((this.GetRedirectUrlForNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRedirectUrlForNotificationsCompleted(this, new GetRedirectUrlForNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetRedirectUrlForNotificationsAsync(string token, int svClientId, SVModel.JwtTokenResource jwtToken) {
            this.GetRedirectUrlForNotificationsAsync(token, svClientId, jwtToken, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void GetRedirectUrlForNotificationsAsync(string token, int svClientId, SVModel.JwtTokenResource jwtToken, object userState) {
            if ((this.onBeginGetRedirectUrlForNotificationsDelegate == null)) {
                this.onBeginGetRedirectUrlForNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRedirectUrlForNotifications);
            }
            if ((this.onEndGetRedirectUrlForNotificationsDelegate == null)) {
                this.onEndGetRedirectUrlForNotificationsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRedirectUrlForNotifications);
            }
            if ((this.onGetRedirectUrlForNotificationsCompletedDelegate == null)) {
                this.onGetRedirectUrlForNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRedirectUrlForNotificationsCompleted);
            }
            // Three values, in the order OnBeginGetRedirectUrlForNotifications reads them.
            base.InvokeAsync(this.onBeginGetRedirectUrlForNotificationsDelegate, new object[] {
                        token,
                        svClientId,
                        jwtToken}, this.onEndGetRedirectUrlForNotificationsDelegate, this.onGetRedirectUrlForNotificationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends a collection of trip Guids and returns a Dictionary keyed by
        /// Guid with a string per entry.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, string> BatchSendRideReceipts(string token, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, int svClientId, int fundingSourceId, string brokerage) {
            return base.Channel.BatchSendRideReceipts(token, tripGuids, svClientId, fundingSourceId, brokerage);
        }
        
        /// <summary>
        /// Starts the batch send.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBatchSendRideReceipts(string token, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, int svClientId, int fundingSourceId, string brokerage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBatchSendRideReceipts(token, tripGuids, svClientId, fundingSourceId, brokerage, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the dictionary, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<System.Guid, string> EndBatchSendRideReceipts(System.IAsyncResult result) {
            return base.Channel.EndBatchSendRideReceipts(result);
        }
        
        /// <summary>
        /// Reads five values; the Guid collection is at index 1 here, after the token, unlike the
        /// acceptance batch where it sits at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginBatchSendRideReceipts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            int svClientId = ((int)(inValues[2]));
            int fundingSourceId = ((int)(inValues[3]));
            string brokerage = ((string)(inValues[4]));
            return this.BeginBatchSendRideReceipts(token, tripGuids, svClientId, fundingSourceId, brokerage, callback, asyncState);
        }
        
        /// <summary>
        /// Dictionary at index 0 of the results.
        /// </summary>
        private object[] OnEndBatchSendRideReceipts(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<System.Guid, string> retVal = this.EndBatchSendRideReceipts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds BatchSendRideReceiptsCompletedEventArgs from the posted state.
        /// </summary>
        private void OnBatchSendRideReceiptsCompleted(object state) {
            if ((this.BatchSendRideReceiptsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.BatchSendRideReceiptsCompleted(this, new BatchSendRideReceiptsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void BatchSendRideReceiptsAsync(string token, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, int svClientId, int fundingSourceId, string brokerage) {
            this.BatchSendRideReceiptsAsync(token, tripGuids, svClientId, fundingSourceId, brokerage, null);
        }
        
        /// <summary>
        /// Event-based batch send.
        /// </summary>
        public void BatchSendRideReceiptsAsync(string token, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, int svClientId, int fundingSourceId, string brokerage, object userState) {
            if ((this.onBeginBatchSendRideReceiptsDelegate == null)) {
                this.onBeginBatchSendRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginBatchSendRideReceipts);
            }
            if ((this.onEndBatchSendRideReceiptsDelegate == null)) {
                this.onEndBatchSendRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndBatchSendRideReceipts);
            }
            if ((this.onBatchSendRideReceiptsCompletedDelegate == null)) {
                this.onBatchSendRideReceiptsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBatchSendRideReceiptsCompleted);
            }
            // Five values: token, trip Guids, client id, funding source id, brokerage name.
            base.InvokeAsync(this.onBeginBatchSendRideReceiptsDelegate, new object[] {
                        token,
                        tripGuids,
                        svClientId,
                        fundingSourceId,
                        brokerage}, this.onEndBatchSendRideReceiptsDelegate, this.onBatchSendRideReceiptsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns a Dictionary from string keys to bool flags.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> GetRequiresIdScanFromBrokerages(string token, int svClientId) {
            return base.Channel.GetRequiresIdScanFromBrokerages(token, svClientId);
        }
        
        /// <summary>
        /// Starts the lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRequiresIdScanFromBrokerages(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRequiresIdScanFromBrokerages(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the dictionary, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, bool> EndGetRequiresIdScanFromBrokerages(System.IAsyncResult result) {
            return base.Channel.EndGetRequiresIdScanFromBrokerages(result);
        }
        
        /// <summary>
        /// Token at index 0 and client id at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetRequiresIdScanFromBrokerages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetRequiresIdScanFromBrokerages(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Dictionary at index 0.
        /// </summary>
        private object[] OnEndGetRequiresIdScanFromBrokerages(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, bool> retVal = this.EndGetRequiresIdScanFromBrokerages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetRequiresIdScanFromBrokeragesCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetRequiresIdScanFromBrokeragesCompleted(object state) {
            if ((this.GetRequiresIdScanFromBrokeragesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRequiresIdScanFromBrokeragesCompleted(this, new GetRequiresIdScanFromBrokeragesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetRequiresIdScanFromBrokeragesAsync(string token, int svClientId) {
            this.GetRequiresIdScanFromBrokeragesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Event-based lookup.
        /// </summary>
        public void GetRequiresIdScanFromBrokeragesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetRequiresIdScanFromBrokeragesDelegate == null)) {
                this.onBeginGetRequiresIdScanFromBrokeragesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRequiresIdScanFromBrokerages);
            }
            if ((this.onEndGetRequiresIdScanFromBrokeragesDelegate == null)) {
                this.onEndGetRequiresIdScanFromBrokeragesDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRequiresIdScanFromBrokerages);
            }
            if ((this.onGetRequiresIdScanFromBrokeragesCompletedDelegate == null)) {
                this.onGetRequiresIdScanFromBrokeragesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRequiresIdScanFromBrokeragesCompleted);
            }
            // Two values, matching OnBeginGetRequiresIdScanFromBrokerages.
            base.InvokeAsync(this.onBeginGetRequiresIdScanFromBrokeragesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetRequiresIdScanFromBrokeragesDelegate, this.onGetRequiresIdScanFromBrokeragesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends a driver id, a vehicle id and a trip Guid and gets back a
        /// Tuple&lt;int, int&gt;.
        /// </summary>
        public System.Tuple<int, int> GetMASDriverAndVehicleId(string token, int svClientId, int driverId, int vehicleId, System.Guid tripGuid) {
            return base.Channel.GetMASDriverAndVehicleId(token, svClientId, driverId, vehicleId, tripGuid);
        }
        
        /// <summary>
        /// Starts the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMASDriverAndVehicleId(string token, int svClientId, int driverId, int vehicleId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMASDriverAndVehicleId(token, svClientId, driverId, vehicleId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the tuple, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Tuple<int, int> EndGetMASDriverAndVehicleId(System.IAsyncResult result) {
            return base.Channel.EndGetMASDriverAndVehicleId(result);
        }
        
        /// <summary>
        /// Reads five values; indexes 2 and 3 are the driver id and the vehicle id in that order,
        /// so swapping them in the packing array would go unnoticed by the casts, since both are
        /// ints.
        /// </summary>
        private System.IAsyncResult OnBeginGetMASDriverAndVehicleId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int driverId = ((int)(inValues[2]));
            int vehicleId = ((int)(inValues[3]));
            System.Guid tripGuid = ((System.Guid)(inValues[4]));
            return this.BeginGetMASDriverAndVehicleId(token, svClientId, driverId, vehicleId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Tuple at index 0.
        /// </summary>
        private object[] OnEndGetMASDriverAndVehicleId(System.IAsyncResult result) {
            System.Tuple<int, int> retVal = this.EndGetMASDriverAndVehicleId(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetMASDriverAndVehicleIdCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetMASDriverAndVehicleIdCompleted(object state) {
            if ((this.GetMASDriverAndVehicleIdCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMASDriverAndVehicleIdCompleted(this, new GetMASDriverAndVehicleIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetMASDriverAndVehicleIdAsync(string token, int svClientId, int driverId, int vehicleId, System.Guid tripGuid) {
            this.GetMASDriverAndVehicleIdAsync(token, svClientId, driverId, vehicleId, tripGuid, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void GetMASDriverAndVehicleIdAsync(string token, int svClientId, int driverId, int vehicleId, System.Guid tripGuid, object userState) {
            if ((this.onBeginGetMASDriverAndVehicleIdDelegate == null)) {
                this.onBeginGetMASDriverAndVehicleIdDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetMASDriverAndVehicleId);
            }
            if ((this.onEndGetMASDriverAndVehicleIdDelegate == null)) {
                this.onEndGetMASDriverAndVehicleIdDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetMASDriverAndVehicleId);
            }
            if ((this.onGetMASDriverAndVehicleIdCompletedDelegate == null)) {
                this.onGetMASDriverAndVehicleIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMASDriverAndVehicleIdCompleted);
            }
            // Driver id comes before vehicle id, as the OnBegin step reads them.
            base.InvokeAsync(this.onBeginGetMASDriverAndVehicleIdDelegate, new object[] {
                        token,
                        svClientId,
                        driverId,
                        vehicleId,
                        tripGuid}, this.onEndGetMASDriverAndVehicleIdDelegate, this.onGetMASDriverAndVehicleIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that takes the arrive date and time as a string; it passes through
        /// unchanged, so its format is whatever the caller writes.
        /// </summary>
        public void ArriveEvent(string token, int svClientId, int serviceId, string arriveDateTime, string userName) {
            base.Channel.ArriveEvent(token, svClientId, serviceId, arriveDateTime, userName);
        }
        
        /// <summary>
        /// Starts the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginArriveEvent(string token, int svClientId, int serviceId, string arriveDateTime, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginArriveEvent(token, svClientId, serviceId, arriveDateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndArriveEvent(System.IAsyncResult result) {
            base.Channel.EndArriveEvent(result);
        }
        
        /// <summary>
        /// Reads five values; index 3 is the date-time string, not a DateTime, so a boxed DateTime
        /// there makes the cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginArriveEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceId = ((int)(inValues[2]));
            string arriveDateTime = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginArriveEvent(token, svClientId, serviceId, arriveDateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null.
        /// </summary>
        private object[] OnEndArriveEvent(System.IAsyncResult result) {
            this.EndArriveEvent(result);
            return null;
        }
        
        /// <summary>
        /// Only error, cancel flag and user state reach subscribers.
        /// </summary>
        private void OnArriveEventCompleted(object state) {
            if ((this.ArriveEventCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.ArriveEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void ArriveEventAsync(string token, int svClientId, int serviceId, string arriveDateTime, string userName) {
            this.ArriveEventAsync(token, svClientId, serviceId, arriveDateTime, userName, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void ArriveEventAsync(string token, int svClientId, int serviceId, string arriveDateTime, string userName, object userState) {
            if ((this.onBeginArriveEventDelegate == null)) {
                this.onBeginArriveEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginArriveEvent);
            }
            if ((this.onEndArriveEventDelegate == null)) {
                this.onEndArriveEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndArriveEvent);
            }
            if ((this.onArriveEventCompletedDelegate == null)) {
                this.onArriveEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnArriveEventCompleted);
            }
            // Five values, in the order OnBeginArriveEvent reads them.
            base.InvokeAsync(this.onBeginArriveEventDelegate, new object[] {
                        token,
                        svClientId,
                        serviceId,
                        arriveDateTime,
                        userName}, this.onEndArriveEventDelegate, this.onArriveEventCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call shaped like ArriveEvent, with the perform date and time also sent as a
        /// string.
        /// </summary>
        public void PeformEvent(string token, int svClientId, int serviceId, string performDateTime, string userName) {
            base.Channel.PeformEvent(token, svClientId, serviceId, performDateTime, userName);
        }
        
        /// <summary>
        /// Starts the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPeformEvent(string token, int svClientId, int serviceId, string performDateTime, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPeformEvent(token, svClientId, serviceId, performDateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call, rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPeformEvent(System.IAsyncResult result) {
            base.Channel.EndPeformEvent(result);
        }
        
        /// <summary>
        /// Same index layout as the arrive event: the service id at index 2 and the date-time
        /// string at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginPeformEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceId = ((int)(inValues[2]));
            string performDateTime = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginPeformEvent(token, svClientId, serviceId, performDateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null.
        /// </summary>
        private object[] OnEndPeformEvent(System.IAsyncResult result) {
            this.EndPeformEvent(result);
            return null;
        }
        
        /// <summary>
        /// Reports error, cancel flag and user state.
        /// </summary>
        private void OnPeformEventCompleted(object state) {
            if ((this.PeformEventCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.PeformEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void PeformEventAsync(string token, int svClientId, int serviceId, string performDateTime, string userName) {
            this.PeformEventAsync(token, svClientId, serviceId, performDateTime, userName, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void PeformEventAsync(string token, int svClientId, int serviceId, string performDateTime, string userName, object userState) {
            if ((this.onBeginPeformEventDelegate == null)) {
                this.onBeginPeformEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginPeformEvent);
            }
            if ((this.onEndPeformEventDelegate == null)) {
                this.onEndPeformEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndPeformEvent);
            }
            if ((this.onPeformEventCompletedDelegate == null)) {
                this.onPeformEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPeformEventCompleted);
            }
            // Five values, matching OnBeginPeformEvent.
            base.InvokeAsync(this.onBeginPeformEventDelegate, new object[] {
                        token,
                        svClientId,
                        serviceId,
                        performDateTime,
                        userName}, this.onEndPeformEventDelegate, this.onPeformEventCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the run and also fills customersOnRun through an out
        /// parameter.
        /// </summary>
        public SVModel.NRun GetRun(out System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customersOnRun, string token, int svClientId, int runId) {
            return base.Channel.GetRun(out customersOnRun, token, svClientId, runId);
        }
        
        /// <summary>
        /// The Begin half takes no out parameter; the customer collection is read only when the
        /// call is finished through EndGetRun.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRun(string token, int svClientId, int runId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRun(token, svClientId, runId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the run and assigns customersOnRun from the same reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NRun EndGetRun(out System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customersOnRun, System.IAsyncResult result) {
            return base.Channel.EndGetRun(out customersOnRun, result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the run id at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            return this.BeginGetRun(token, svClientId, runId, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a driver cancel: the bool is the return value, and errorMsg comes back through
        /// the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDriverCancelTrip(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDriverCancelTrip(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the trip Guid at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginDriverCancelTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            return this.BeginDriverCancelTrip(token, svClientId, tripGUID, callback, asyncState);
        }
        
        /// <summary>
        /// errorMsg starts at default(string), which is null, and the End call then overwrites it.
        /// The array puts errorMsg at index 0 and the bool at index 1, so the Completed args must
        /// read them in that order.
        /// </summary>
        private object[] OnEndDriverCancelTrip(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDriverCancelTrip(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Builds DriverCancelTripCompletedEventArgs from the two-element results.
        /// </summary>
        private void OnDriverCancelTripCompleted(object state) {
            if ((this.DriverCancelTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DriverCancelTripCompleted(this, new DriverCancelTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void DriverCancelTripAsync(string token, int svClientId, System.Guid tripGUID) {
            this.DriverCancelTripAsync(token, svClientId, tripGUID, null);
        }
        
        /// <summary>
        /// Event-based cancel; the bool and the error message both arrive in
        /// DriverCancelTripCompleted.
        /// </summary>
        public void DriverCancelTripAsync(string token, int svClientId, System.Guid tripGUID, object userState) {
            if ((this.onBeginDriverCancelTripDelegate == null)) {
                this.onBeginDriverCancelTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginDriverCancelTrip);
            }
            if ((this.onEndDriverCancelTripDelegate == null)) {
                this.onEndDriverCancelTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndDriverCancelTrip);
            }
            if ((this.onDriverCancelTripCompletedDelegate == null)) {
                this.onDriverCancelTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDriverCancelTripCompleted);
            }
            // Three values, in the order OnBeginDriverCancelTrip reads them.
            base.InvokeAsync(this.onBeginDriverCancelTripDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID}, this.onEndDriverCancelTripDelegate, this.onDriverCancelTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with start and end dates sent as strings; it returns a bool and sets
        /// errorMsg through out.
        /// </summary>
        public bool CopyChangeLogToTableStorage(out string errorMsg, string token, int svClientId, string startDate, string endDate) {
            return base.Channel.CopyChangeLogToTableStorage(out errorMsg, token, svClientId, startDate, endDate);
        }
        
        /// <summary>
        /// Starts the copy; the out value comes only from the End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCopyChangeLogToTableStorage(string token, int svClientId, string startDate, string endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyChangeLogToTableStorage(token, svClientId, startDate, endDate, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool and assigns errorMsg from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCopyChangeLogToTableStorage(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndCopyChangeLogToTableStorage(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the two date strings from indexes 2 and 3.
        /// </summary>
        private System.IAsyncResult OnBeginCopyChangeLogToTableStorage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string startDate = ((string)(inValues[2]));
            string endDate = ((string)(inValues[3]));
            return this.BeginCopyChangeLogToTableStorage(token, svClientId, startDate, endDate, callback, asyncState);
        }
        
        /// <summary>
        /// Same layout as the driver cancel: errorMsg at index 0, the bool at index 1, with
        /// errorMsg first set to null.
        /// </summary>
        private object[] OnEndCopyChangeLogToTableStorage(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndCopyChangeLogToTableStorage(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Builds CopyChangeLogToTableStorageCompletedEventArgs from the two-element results.
        /// </summary>
        private void OnCopyChangeLogToTableStorageCompleted(object state) {
            if ((this.CopyChangeLogToTableStorageCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CopyChangeLogToTableStorageCompleted(this, new CopyChangeLogToTableStorageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void CopyChangeLogToTableStorageAsync(string token, int svClientId, string startDate, string endDate) {
            this.CopyChangeLogToTableStorageAsync(token, svClientId, startDate, endDate, null);
        }
        
        /// <summary>
        /// Event-based form.
        /// </summary>
        public void CopyChangeLogToTableStorageAsync(string token, int svClientId, string startDate, string endDate, object userState) {
            if ((this.onBeginCopyChangeLogToTableStorageDelegate == null)) {
                this.onBeginCopyChangeLogToTableStorageDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginCopyChangeLogToTableStorage);
            }
            if ((this.onEndCopyChangeLogToTableStorageDelegate == null)) {
                this.onEndCopyChangeLogToTableStorageDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndCopyChangeLogToTableStorage);
            }
            if ((this.onCopyChangeLogToTableStorageCompletedDelegate == null)) {
                this.onCopyChangeLogToTableStorageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyChangeLogToTableStorageCompleted);
            }
            // Start date before end date, in the order OnBeginCopyChangeLogToTableStorage reads
            // them.
            base.InvokeAsync(this.onBeginCopyChangeLogToTableStorageDelegate, new object[] {
                        token,
                        svClientId,
                        startDate,
                        endDate}, this.onEndCopyChangeLogToTableStorageDelegate, this.onCopyChangeLogToTableStorageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking lookup of NAddressLocation entries that match the hint string sHint.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> GetLocationsWithHint(string token, int svClientId, string sHint) {
            return base.Channel.GetLocationsWithHint(token, svClientId, sHint);
        }
        
        /// <summary>
        /// Starts the lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLocationsWithHint(string token, int svClientId, string sHint, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocationsWithHint(token, svClientId, sHint, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the location collection, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> EndGetLocationsWithHint(System.IAsyncResult result) {
            return base.Channel.EndGetLocationsWithHint(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the hint from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetLocationsWithHint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string sHint = ((string)(inValues[2]));
            return this.BeginGetLocationsWithHint(token, svClientId, sHint, callback, asyncState);
        }
        
        /// <summary>
        /// Collection at index 0.
        /// </summary>
        private object[] OnEndGetLocationsWithHint(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NAddressLocation> retVal = this.EndGetLocationsWithHint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetLocationsWithHintCompletedEventArgs; when hints are sent as the user types,
        /// replies may finish in any order, and userState is the only tag that tells them apart.
        /// </summary>
        private void OnGetLocationsWithHintCompleted(object state) {
            if ((this.GetLocationsWithHintCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLocationsWithHintCompleted(this, new GetLocationsWithHintCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetLocationsWithHintAsync(string token, int svClientId, string sHint) {
            this.GetLocationsWithHintAsync(token, svClientId, sHint, null);
        }
        
        /// <summary>
        /// Event-based lookup.
        /// </summary>
        public void GetLocationsWithHintAsync(string token, int svClientId, string sHint, object userState) {
            if ((this.onBeginGetLocationsWithHintDelegate == null)) {
                this.onBeginGetLocationsWithHintDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetLocationsWithHint);
            }
            if ((this.onEndGetLocationsWithHintDelegate == null)) {
                this.onEndGetLocationsWithHintDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetLocationsWithHint);
            }
            if ((this.onGetLocationsWithHintCompletedDelegate == null)) {
                this.onGetLocationsWithHintCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocationsWithHintCompleted);
            }
            // Three values, in the order OnBeginGetLocationsWithHint expects.
            base.InvokeAsync(this.onBeginGetLocationsWithHintDelegate, new object[] {
                        token,
                        svClientId,
                        sHint}, this.onEndGetLocationsWithHintDelegate, this.onGetLocationsWithHintCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the trip Guid, the recurring parent Guid and a collection of
        /// CalendarTripMod dates, and returns a bool.
        /// </summary>
        public bool UpdateFutureSuspendedDatesForCalendarTrip(string token, int svClientId, System.Guid tripGuid, System.Guid recurringParentId, System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> dates, string userName) {
            return base.Channel.UpdateFutureSuspendedDatesForCalendarTrip(token, svClientId, tripGuid, recurringParentId, dates, userName);
        }
        
        /// <summary>
        /// Starts the update.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateFutureSuspendedDatesForCalendarTrip(string token, int svClientId, System.Guid tripGuid, System.Guid recurringParentId, System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> dates, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateFutureSuspendedDatesForCalendarTrip(token, svClientId, tripGuid, recurringParentId, dates, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool reply, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateFutureSuspendedDatesForCalendarTrip(System.IAsyncResult result) {
            return base.Channel.EndUpdateFutureSuspendedDatesForCalendarTrip(result);
        }
        
        /// <summary>
        /// Reads six values; indexes 2 and 3 are both Guids, trip first and recurring parent
        /// second, so a swap there would pass the casts unnoticed.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateFutureSuspendedDatesForCalendarTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            System.Guid recurringParentId = ((System.Guid)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> dates = ((System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod>)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateFutureSuspendedDatesForCalendarTrip(token, svClientId, tripGuid, recurringParentId, dates, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Bool at index 0.
        /// </summary>
        private object[] OnEndUpdateFutureSuspendedDatesForCalendarTrip(System.IAsyncResult result) {
            bool retVal = this.EndUpdateFutureSuspendedDatesForCalendarTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs from the posted
        /// state.
        /// </summary>
        private void OnUpdateFutureSuspendedDatesForCalendarTripCompleted(object state) {
            if ((this.UpdateFutureSuspendedDatesForCalendarTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateFutureSuspendedDatesForCalendarTripCompleted(this, new UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void UpdateFutureSuspendedDatesForCalendarTripAsync(string token, int svClientId, System.Guid tripGuid, System.Guid recurringParentId, System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> dates, string userName) {
            this.UpdateFutureSuspendedDatesForCalendarTripAsync(token, svClientId, tripGuid, recurringParentId, dates, userName, null);
        }
        
        /// <summary>
        /// Event-based update; the dates collection goes on as the caller's instance.
        /// </summary>
        public void UpdateFutureSuspendedDatesForCalendarTripAsync(string token, int svClientId, System.Guid tripGuid, System.Guid recurringParentId, System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> dates, string userName, object userState) {
            if ((this.onBeginUpdateFutureSuspendedDatesForCalendarTripDelegate == null)) {
                this.onBeginUpdateFutureSuspendedDatesForCalendarTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateFutureSuspendedDatesForCalendarTrip);
            }
            if ((this.onEndUpdateFutureSuspendedDatesForCalendarTripDelegate == null)) {
                this.onEndUpdateFutureSuspendedDatesForCalendarTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateFutureSuspendedDatesForCalendarTrip);
            }
            if ((this.onUpdateFutureSuspendedDatesForCalendarTripCompletedDelegate == null)) {
                this.onUpdateFutureSuspendedDatesForCalendarTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateFutureSuspendedDatesForCalendarTripCompleted);
            }
            // Six values: token, client id, trip Guid, recurring parent Guid, dates, user name.
            base.InvokeAsync(this.onBeginUpdateFutureSuspendedDatesForCalendarTripDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid,
                        recurringParentId,
                        dates,
                        userName}, this.onEndUpdateFutureSuspendedDatesForCalendarTripDelegate, this.onUpdateFutureSuspendedDatesForCalendarTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the CalendarTripMod entries for a recurring parent Guid.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> GetFutureSuspendedDatesForCalendarTrip(string token, int svClientId, System.Guid recurringParentId) {
            return base.Channel.GetFutureSuspendedDatesForCalendarTrip(token, svClientId, recurringParentId);
        }
        
        /// <summary>
        /// Starts the lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFutureSuspendedDatesForCalendarTrip(string token, int svClientId, System.Guid recurringParentId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFutureSuspendedDatesForCalendarTrip(token, svClientId, recurringParentId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> EndGetFutureSuspendedDatesForCalendarTrip(System.IAsyncResult result) {
            return base.Channel.EndGetFutureSuspendedDatesForCalendarTrip(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the recurring parent Guid at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetFutureSuspendedDatesForCalendarTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid recurringParentId = ((System.Guid)(inValues[2]));
            return this.BeginGetFutureSuspendedDatesForCalendarTrip(token, svClientId, recurringParentId, callback, asyncState);
        }
        
        /// <summary>
        /// Collection at index 0.
        /// </summary>
        private object[] OnEndGetFutureSuspendedDatesForCalendarTrip(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.CalendarTripMod> retVal = this.EndGetFutureSuspendedDatesForCalendarTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetFutureSuspendedDatesForCalendarTripCompletedEventArgs from the posted state.
        /// </summary>
        private void OnGetFutureSuspendedDatesForCalendarTripCompleted(object state) {
            if ((this.GetFutureSuspendedDatesForCalendarTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFutureSuspendedDatesForCalendarTripCompleted(this, new GetFutureSuspendedDatesForCalendarTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state overload.
        /// </summary>
        public void GetFutureSuspendedDatesForCalendarTripAsync(string token, int svClientId, System.Guid recurringParentId) {
            this.GetFutureSuspendedDatesForCalendarTripAsync(token, svClientId, recurringParentId, null);
        }
        
        /// <summary>
        /// Event-based lookup.
        /// </summary>
        public void GetFutureSuspendedDatesForCalendarTripAsync(string token, int svClientId, System.Guid recurringParentId, object userState) {
            if ((this.onBeginGetFutureSuspendedDatesForCalendarTripDelegate == null)) {
                this.onBeginGetFutureSuspendedDatesForCalendarTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetFutureSuspendedDatesForCalendarTrip);
            }
            if ((this.onEndGetFutureSuspendedDatesForCalendarTripDelegate == null)) {
                this.onEndGetFutureSuspendedDatesForCalendarTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetFutureSuspendedDatesForCalendarTrip);
            }
            if ((this.onGetFutureSuspendedDatesForCalendarTripCompletedDelegate == null)) {
                this.onGetFutureSuspendedDatesForCalendarTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFutureSuspendedDatesForCalendarTripCompleted);
            }
            // Three values, matching OnBeginGetFutureSuspendedDatesForCalendarTrip.
            base.InvokeAsync(this.onBeginGetFutureSuspendedDatesForCalendarTripDelegate, new object[] {
                        token,
                        svClientId,
                        recurringParentId}, this.onEndGetFutureSuspendedDatesForCalendarTripDelegate, this.onGetFutureSuspendedDatesForCalendarTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns one NSchDay holding the calendar trips for the funding
        /// source.
        /// </summary>
        public SVModel.NSchDay GetCalendarTripsForFundingSource(string token, int svClientId, int fundingSourceId) {
            return base.Channel.GetCalendarTripsForFundingSource(token, svClientId, fundingSourceId);
        }
        
        /// <summary>
        /// Starts the lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCalendarTripsForFundingSource(string token, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCalendarTripsForFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the NSchDay, or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetCalendarTripsForFundingSource(System.IAsyncResult result) {
            return base.Channel.EndGetCalendarTripsForFundingSource(result);
        }
        
        /// <summary>
        /// Reads the token, the client id and the funding source id from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetCalendarTripsForFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            return this.BeginGetCalendarTripsForFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// NSchDay at index 0 of the results.
        /// </summary>
        private object[] OnEndGetCalendarTripsForFundingSource(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetCalendarTripsForFundingSource(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetCalendarTripsForFundingSourceCompletedEventArgs from the posted state; with no
        /// subscriber the day is dropped.
        /// </summary>
        private void OnGetCalendarTripsForFundingSourceCompleted(object state) {
            if ((this.GetCalendarTripsForFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCalendarTripsForFundingSourceCompleted(this, new GetCalendarTripsForFundingSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
