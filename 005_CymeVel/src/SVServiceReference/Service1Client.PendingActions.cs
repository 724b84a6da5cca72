namespace CymeVel.SVServiceReference {
    
    /// <remarks/>
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        /// <summary>
        /// Blocks the calling thread until the service replies. Service faults surface here as
        /// exceptions; this client does not check token or svClientId.
        /// </summary>
        public void MergeLogisticarePendingDriverNew(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel action, SVModel.NEmployee employee, string altEmail, string userName) {
            base.Channel.MergeLogisticarePendingDriverNew(token, svClientId, action, employee, altEmail, userName);
        }
        
        /// <summary>
        /// Hidden from default IntelliSense listings. It returns at once, and the result must be
        /// passed to the matching End method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeLogisticarePendingDriverNew(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel action, SVModel.NEmployee employee, string altEmail, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeLogisticarePendingDriverNew(token, svClientId, action, employee, altEmail, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeLogisticarePendingDriverNew(System.IAsyncResult result) {
            base.Channel.EndMergeLogisticarePendingDriverNew(result);
        }

        /// <summary>
        /// Unpacks the argument array built in MergeLogisticarePendingDriverNewAsync. The indexes
        /// must match the order of that array; a mismatch fails the cast with InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginMergeLogisticarePendingDriverNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing a null or a non-int value here throws, so the Async overload must always
            // place an int at index 1.
            int svClientId = ((int)(inValues[1]));
            CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel action = ((CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel)(inValues[2]));
            SVModel.NEmployee employee = ((SVModel.NEmployee)(inValues[3]));
            string altEmail = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginMergeLogisticarePendingDriverNew(token, svClientId, action, employee, altEmail, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no return or out values. The completed handler
        /// builds plain AsyncCompletedEventArgs and never reads e.Results.
        /// </summary>
        private object[] OnEndMergeLogisticarePendingDriverNew(System.IAsyncResult result) {
            // Any fault from the service is rethrown here. ClientBase then delivers it as e.Error
            // instead of letting it escape to the caller.
            this.EndMergeLogisticarePendingDriverNew(result);
            return null;
        }
        
        /// <summary>
        /// Runs through SendOrPostCallback on the context captured at the Async call, for example a
        /// UI thread. Handlers can touch that context's objects without marshalling.
        /// </summary>
        private void OnMergeLogisticarePendingDriverNewCompleted(object state) {
            // With no subscribers the outcome, including any error, is dropped without notice.
            if ((this.MergeLogisticarePendingDriverNewCompleted != null)) {
                // ClientBase always passes its own InvokeAsyncCompletedEventArgs as the state, so
                // this cast holds for callbacks it schedules.
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeLogisticarePendingDriverNewCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MergeLogisticarePendingDriverNewAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel action, SVModel.NEmployee employee, string altEmail, string userName) {
            // Passes null as the user state, so e.UserState is null in the completed handler.
            this.MergeLogisticarePendingDriverNewAsync(token, svClientId, action, employee, altEmail, userName, null);
        }
        
        public void MergeLogisticarePendingDriverNewAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingDriverMergeModel action, SVModel.NEmployee employee, string altEmail, string userName, object userState) {
            // The three delegates are created on first use and kept in fields. Later calls on this
            // client reuse the same instances.
            if ((this.onBeginMergeLogisticarePendingDriverNewDelegate == null)) {
                this.onBeginMergeLogisticarePendingDriverNewDelegate = new BeginOperationDelegate(this.OnBeginMergeLogisticarePendingDriverNew);
            }
            if ((this.onEndMergeLogisticarePendingDriverNewDelegate == null)) {
                this.onEndMergeLogisticarePendingDriverNewDelegate = new EndOperationDelegate(this.OnEndMergeLogisticarePendingDriverNew);
            }
            if ((this.onMergeLogisticarePendingDriverNewCompletedDelegate == null)) {
                this.onMergeLogisticarePendingDriverNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeLogisticarePendingDriverNewCompleted);
            }
            // The arguments are packed (ints boxed) in the exact order the begin callback unpacks
            // them. ClientBase.InvokeAsync runs begin and end off the caller's thread, then posts
            // the completed callback through the synchronization context captured here.
            base.InvokeAsync(this.onBeginMergeLogisticarePendingDriverNewDelegate, new object[] {
                        token,
                        svClientId,
                        action,
                        employee,
                        altEmail,
                        userName}, this.onEndMergeLogisticarePendingDriverNewDelegate, this.onMergeLogisticarePendingDriverNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// daysLimit is passed through unchanged, with no range check on this side. Any limit is
        /// applied by the service.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel> GetLogisticarePendingVehicleActions(string token, int svClientId, int daysLimit) {
            return base.Channel.GetLogisticarePendingVehicleActions(token, svClientId, daysLimit);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLogisticarePendingVehicleActions(string token, int svClientId, int daysLimit, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogisticarePendingVehicleActions(token, svClientId, daysLimit, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel> EndGetLogisticarePendingVehicleActions(System.IAsyncResult result) {
            return base.Channel.EndGetLogisticarePendingVehicleActions(result);
        }

        /// <summary>
        /// Index order is token, svClientId, daysLimit, matching the array built in
        /// GetLogisticarePendingVehicleActionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetLogisticarePendingVehicleActions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int daysLimit = ((int)(inValues[2]));
            return this.BeginGetLogisticarePendingVehicleActions(token, svClientId, daysLimit, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value as element 0 of Results.
        /// GetLogisticarePendingVehicleActionsCompletedEventArgs receives that array.
        /// </summary>
        private object[] OnEndGetLogisticarePendingVehicleActions(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel> retVal = this.EndGetLogisticarePendingVehicleActions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The collection from the service is reachable only through the typed event args. When
        /// e.Error is set, no collection was read from the reply.
        /// </summary>
        private void OnGetLogisticarePendingVehicleActionsCompleted(object state) {
            if ((this.GetLogisticarePendingVehicleActionsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLogisticarePendingVehicleActionsCompleted(this, new GetLogisticarePendingVehicleActionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLogisticarePendingVehicleActionsAsync(string token, int svClientId, int daysLimit) {
            this.GetLogisticarePendingVehicleActionsAsync(token, svClientId, daysLimit, null);
        }
        
        /// <summary>
        /// userState comes back as e.UserState, so callers can tell apart overlapping requests that
        /// share one completed event.
        /// </summary>
        public void GetLogisticarePendingVehicleActionsAsync(string token, int svClientId, int daysLimit, object userState) {
            if ((this.onBeginGetLogisticarePendingVehicleActionsDelegate == null)) {
                this.onBeginGetLogisticarePendingVehicleActionsDelegate = new BeginOperationDelegate(this.OnBeginGetLogisticarePendingVehicleActions);
            }
            if ((this.onEndGetLogisticarePendingVehicleActionsDelegate == null)) {
                this.onEndGetLogisticarePendingVehicleActionsDelegate = new EndOperationDelegate(this.OnEndGetLogisticarePendingVehicleActions);
            }
            if ((this.onGetLogisticarePendingVehicleActionsCompletedDelegate == null)) {
                this.onGetLogisticarePendingVehicleActionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLogisticarePendingVehicleActionsCompleted);
            }
            // Three values are packed here, and OnBeginGetLogisticarePendingVehicleActions reads
            // indexes 0 to 2.
            base.InvokeAsync(this.onBeginGetLogisticarePendingVehicleActionsDelegate, new object[] {
                        token,
                        svClientId,
                        daysLimit}, this.onEndGetLogisticarePendingVehicleActionsDelegate, this.onGetLogisticarePendingVehicleActionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole action model is sent to the service, which identifies what to delete from it.
        /// This method only forwards it.
        /// </summary>
        public void DeleteLogisticarePendingVehicleAction(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action) {
            base.Channel.DeleteLogisticarePendingVehicleAction(token, svClientId, action);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteLogisticarePendingVehicleAction(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteLogisticarePendingVehicleAction(token, svClientId, action, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteLogisticarePendingVehicleAction(System.IAsyncResult result) {
            base.Channel.EndDeleteLogisticarePendingVehicleAction(result);
        }

        /// <summary>
        /// Index 2 must hold a ModivcarePendingVehicleMergeModel or null. Null passes the reference
        /// cast and reaches the service unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteLogisticarePendingVehicleAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action = ((CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel)(inValues[2]));
            return this.BeginDeleteLogisticarePendingVehicleAction(token, svClientId, action, callback, asyncState);
        }
        
        /// <summary>
        /// There is nothing to return for a delete, so Results stays null for the completed event.
        /// </summary>
        private object[] OnEndDeleteLogisticarePendingVehicleAction(System.IAsyncResult result) {
            this.EndDeleteLogisticarePendingVehicleAction(result);
            return null;
        }
        
        private void OnDeleteLogisticarePendingVehicleActionCompleted(object state) {
            if ((this.DeleteLogisticarePendingVehicleActionCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteLogisticarePendingVehicleActionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteLogisticarePendingVehicleActionAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action) {
            this.DeleteLogisticarePendingVehicleActionAsync(token, svClientId, action, null);
        }
        
        /// <summary>
        /// Same pattern as the other Async methods: the delegates are lazily cached, then the
        /// operation is queued through ClientBase.InvokeAsync.
        /// </summary>
        public void DeleteLogisticarePendingVehicleActionAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, object userState) {
            if ((this.onBeginDeleteLogisticarePendingVehicleActionDelegate == null)) {
                this.onBeginDeleteLogisticarePendingVehicleActionDelegate = new BeginOperationDelegate(this.OnBeginDeleteLogisticarePendingVehicleAction);
            }
            if ((this.onEndDeleteLogisticarePendingVehicleActionDelegate == null)) {
                this.onEndDeleteLogisticarePendingVehicleActionDelegate = new EndOperationDelegate(this.OnEndDeleteLogisticarePendingVehicleAction);
            }
            if ((this.onDeleteLogisticarePendingVehicleActionCompletedDelegate == null)) {
                this.onDeleteLogisticarePendingVehicleActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteLogisticarePendingVehicleActionCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteLogisticarePendingVehicleActionDelegate, new object[] {
                        token,
                        svClientId,
                        action}, this.onEndDeleteLogisticarePendingVehicleActionDelegate, this.onDeleteLogisticarePendingVehicleActionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// vehicleId names an existing vehicle to merge the pending action into. The id is not
        /// checked on this side.
        /// </summary>
        public void MergeLogisticarePendingVehicleExisting(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, int vehicleId) {
            base.Channel.MergeLogisticarePendingVehicleExisting(token, svClientId, action, vehicleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeLogisticarePendingVehicleExisting(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, int vehicleId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeLogisticarePendingVehicleExisting(token, svClientId, action, vehicleId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeLogisticarePendingVehicleExisting(System.IAsyncResult result) {
            base.Channel.EndMergeLogisticarePendingVehicleExisting(result);
        }

        /// <summary>
        /// Four values are unpacked in the order token, svClientId, action, vehicleId. Index 3 must
        /// be a boxed int.
        /// </summary>
        private System.IAsyncResult OnBeginMergeLogisticarePendingVehicleExisting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action = ((CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel)(inValues[2]));
            int vehicleId = ((int)(inValues[3]));
            return this.BeginMergeLogisticarePendingVehicleExisting(token, svClientId, action, vehicleId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so Results is null.
        /// </summary>
        private object[] OnEndMergeLogisticarePendingVehicleExisting(System.IAsyncResult result) {
            this.EndMergeLogisticarePendingVehicleExisting(result);
            return null;
        }
        
        private void OnMergeLogisticarePendingVehicleExistingCompleted(object state) {
            if ((this.MergeLogisticarePendingVehicleExistingCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeLogisticarePendingVehicleExistingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MergeLogisticarePendingVehicleExistingAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, int vehicleId) {
            this.MergeLogisticarePendingVehicleExistingAsync(token, svClientId, action, vehicleId, null);
        }
        
        /// <summary>
        /// Keep this packing order identical to the unpacking in
        /// OnBeginMergeLogisticarePendingVehicleExisting.
        /// </summary>
        public void MergeLogisticarePendingVehicleExistingAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, int vehicleId, object userState) {
            if ((this.onBeginMergeLogisticarePendingVehicleExistingDelegate == null)) {
                this.onBeginMergeLogisticarePendingVehicleExistingDelegate = new BeginOperationDelegate(this.OnBeginMergeLogisticarePendingVehicleExisting);
            }
            if ((this.onEndMergeLogisticarePendingVehicleExistingDelegate == null)) {
                this.onEndMergeLogisticarePendingVehicleExistingDelegate = new EndOperationDelegate(this.OnEndMergeLogisticarePendingVehicleExisting);
            }
            if ((this.onMergeLogisticarePendingVehicleExistingCompletedDelegate == null)) {
                this.onMergeLogisticarePendingVehicleExistingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeLogisticarePendingVehicleExistingCompleted);
            }
            base.InvokeAsync(this.onBeginMergeLogisticarePendingVehicleExistingDelegate, new object[] {
                        token,
                        svClientId,
                        action,
                        vehicleId}, this.onEndMergeLogisticarePendingVehicleExistingDelegate, this.onMergeLogisticarePendingVehicleExistingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the Existing variant, this sends a full Vehicle model instead of an id.
        /// </summary>
        public void MergeLogisticarePendingVehicleNew(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, SVModel.Vehicle vehicle) {
            base.Channel.MergeLogisticarePendingVehicleNew(token, svClientId, action, vehicle);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeLogisticarePendingVehicleNew(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, SVModel.Vehicle vehicle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeLogisticarePendingVehicleNew(token, svClientId, action, vehicle, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeLogisticarePendingVehicleNew(System.IAsyncResult result) {
            base.Channel.EndMergeLogisticarePendingVehicleNew(result);
        }

        /// <summary>
        /// Index 3 carries the Vehicle object; a null here is passed on to the service as is.
        /// </summary>
        private System.IAsyncResult OnBeginMergeLogisticarePendingVehicleNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action = ((CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel)(inValues[2]));
            SVModel.Vehicle vehicle = ((SVModel.Vehicle)(inValues[3]));
            return this.BeginMergeLogisticarePendingVehicleNew(token, svClientId, action, vehicle, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so Results is null.
        /// </summary>
        private object[] OnEndMergeLogisticarePendingVehicleNew(System.IAsyncResult result) {
            this.EndMergeLogisticarePendingVehicleNew(result);
            return null;
        }
        
        private void OnMergeLogisticarePendingVehicleNewCompleted(object state) {
            if ((this.MergeLogisticarePendingVehicleNewCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeLogisticarePendingVehicleNewCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MergeLogisticarePendingVehicleNewAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, SVModel.Vehicle vehicle) {
            this.MergeLogisticarePendingVehicleNewAsync(token, svClientId, action, vehicle, null);
        }
        
        /// <summary>
        /// The delegates are created once per client instance and reused on later calls.
        /// </summary>
        public void MergeLogisticarePendingVehicleNewAsync(string token, int svClientId, CymeVel.SVServiceReference.ModivcarePendingVehicleMergeModel action, SVModel.Vehicle vehicle, object userState) {
            if ((this.onBeginMergeLogisticarePendingVehicleNewDelegate == null)) {
                this.onBeginMergeLogisticarePendingVehicleNewDelegate = new BeginOperationDelegate(this.OnBeginMergeLogisticarePendingVehicleNew);
            }
            if ((this.onEndMergeLogisticarePendingVehicleNewDelegate == null)) {
                this.onEndMergeLogisticarePendingVehicleNewDelegate = new EndOperationDelegate(this.OnEndMergeLogisticarePendingVehicleNew);
            }
            if ((this.onMergeLogisticarePendingVehicleNewCompletedDelegate == null)) {
                this.onMergeLogisticarePendingVehicleNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeLogisticarePendingVehicleNewCompleted);
            }
            base.InvokeAsync(this.onBeginMergeLogisticarePendingVehicleNewDelegate, new object[] {
                        token,
                        svClientId,
                        action,
                        vehicle}, this.onEndMergeLogisticarePendingVehicleNewDelegate, this.onMergeLogisticarePendingVehicleNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the key string generated by the service. brokerage and fundingsourceId are
        /// forwarded without any check.
        /// </summary>
        public string GenerateBrokerAPIKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId) {
            return base.Channel.GenerateBrokerAPIKey(token, svClientId, brokerage, fundingsourceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGenerateBrokerAPIKey(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateBrokerAPIKey(token, svClientId, brokerage, fundingsourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGenerateBrokerAPIKey(System.IAsyncResult result) {
            return base.Channel.EndGenerateBrokerAPIKey(result);
        }

        /// <summary>
        /// Index 2 is unboxed as BrokerageType. An enum value boxed as its own type unboxes here,
        /// while a different boxed type throws.
        /// </summary>
        private System.IAsyncResult OnBeginGenerateBrokerAPIKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Brokerage.BrokerageType brokerage = ((SVModel.Brokerage.BrokerageType)(inValues[2]));
            int fundingsourceId = ((int)(inValues[3]));
            return this.BeginGenerateBrokerAPIKey(token, svClientId, brokerage, fundingsourceId, callback, asyncState);
        }
        
        /// <summary>
        /// The key is element 0 of Results, which GenerateBrokerAPIKeyCompletedEventArgs receives.
        /// </summary>
        private object[] OnEndGenerateBrokerAPIKey(System.IAsyncResult result) {
            string retVal = this.EndGenerateBrokerAPIKey(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// When e.Error is set, the reply carried no key.
        /// </summary>
        private void OnGenerateBrokerAPIKeyCompleted(object state) {
            if ((this.GenerateBrokerAPIKeyCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateBrokerAPIKeyCompleted(this, new GenerateBrokerAPIKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GenerateBrokerAPIKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId) {
            this.GenerateBrokerAPIKeyAsync(token, svClientId, brokerage, fundingsourceId, null);
        }
        
        /// <summary>
        /// The packing order token, svClientId, brokerage, fundingsourceId must match
        /// OnBeginGenerateBrokerAPIKey.
        /// </summary>
        public void GenerateBrokerAPIKeyAsync(string token, int svClientId, SVModel.Brokerage.BrokerageType brokerage, int fundingsourceId, object userState) {
            if ((this.onBeginGenerateBrokerAPIKeyDelegate == null)) {
                this.onBeginGenerateBrokerAPIKeyDelegate = new BeginOperationDelegate(this.OnBeginGenerateBrokerAPIKey);
            }
            if ((this.onEndGenerateBrokerAPIKeyDelegate == null)) {
                this.onEndGenerateBrokerAPIKeyDelegate = new EndOperationDelegate(this.OnEndGenerateBrokerAPIKey);
            }
            if ((this.onGenerateBrokerAPIKeyCompletedDelegate == null)) {
                this.onGenerateBrokerAPIKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateBrokerAPIKeyCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateBrokerAPIKeyDelegate, new object[] {
                        token,
                        svClientId,
                        brokerage,
                        fundingsourceId}, this.onEndGenerateBrokerAPIKeyDelegate, this.onGenerateBrokerAPIKeyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The customer list comes back through an out parameter as well as the return value.
        /// Callers get both from one round trip.
        /// </summary>
        public SVModel.NSchTrip GetRecurringTrip(out System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string token, int svClientId, System.Guid recurringPickupId, System.Guid recurringDropoffId, System.Guid clientId) {
            return base.Channel.GetRecurringTrip(out custList, token, svClientId, recurringPickupId, recurringDropoffId, clientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRecurringTrip(string token, int svClientId, System.Guid recurringPickupId, System.Guid recurringDropoffId, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRecurringTrip(token, svClientId, recurringPickupId, recurringDropoffId, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchTrip EndGetRecurringTrip(out System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, System.IAsyncResult result) {
            return base.Channel.EndGetRecurringTrip(out custList, result);
        }

        /// <summary>
        /// Only the five input values are unpacked. custList is not part of this array because it
        /// is an output.
        /// </summary>
        private System.IAsyncResult OnBeginGetRecurringTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The Guids are value types, so a null at indexes 2 to 4 would throw on unboxing
            // instead of passing through.
            System.Guid recurringPickupId = ((System.Guid)(inValues[2]));
            System.Guid recurringDropoffId = ((System.Guid)(inValues[3]));
            System.Guid clientId = ((System.Guid)(inValues[4]));
            return this.BeginGetRecurringTrip(token, svClientId, recurringPickupId, recurringDropoffId, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the results of GetRecurringTrip for the event-based path. The array order is
        /// custList first, then the returned trip. GetRecurringTripCompletedEventArgs receives this
        /// array as e.Results, so any index lookups into Results must stay in step with this order.
        /// </summary>
        private object[] OnEndGetRecurringTrip(System.IAsyncResult result) {
            // The End call below always assigns the out parameter. This initial value, the type's
            // default (null for the collection), only meets C# definite-assignment rules and is
            // never read.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<SVModel.Customer>>();
            SVModel.NSchTrip retVal = this.EndGetRecurringTrip(out custList, result);
            return new object[] {
                    custList,
                    retVal};
        }
        
        /// <summary>
        /// GetRecurringTripCompletedEventArgs gets the two-element Results array built in
        /// OnEndGetRecurringTrip.
        /// </summary>
        private void OnGetRecurringTripCompleted(object state) {
            if ((this.GetRecurringTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRecurringTripCompleted(this, new GetRecurringTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRecurringTripAsync(string token, int svClientId, System.Guid recurringPickupId, System.Guid recurringDropoffId, System.Guid clientId) {
            this.GetRecurringTripAsync(token, svClientId, recurringPickupId, recurringDropoffId, clientId, null);
        }
        
        /// <summary>
        /// The array holds five inputs in the same order as the synchronous signature, leaving out
        /// the out parameter.
        /// </summary>
        public void GetRecurringTripAsync(string token, int svClientId, System.Guid recurringPickupId, System.Guid recurringDropoffId, System.Guid clientId, object userState) {
            if ((this.onBeginGetRecurringTripDelegate == null)) {
                this.onBeginGetRecurringTripDelegate = new BeginOperationDelegate(this.OnBeginGetRecurringTrip);
            }
            if ((this.onEndGetRecurringTripDelegate == null)) {
                this.onEndGetRecurringTripDelegate = new EndOperationDelegate(this.OnEndGetRecurringTrip);
            }
            if ((this.onGetRecurringTripCompletedDelegate == null)) {
                this.onGetRecurringTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRecurringTripCompleted);
            }
            base.InvokeAsync(this.onBeginGetRecurringTripDelegate, new object[] {
                        token,
                        svClientId,
                        recurringPickupId,
                        recurringDropoffId,
                        clientId}, this.onEndGetRecurringTripDelegate, this.onGetRecurringTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the stored text-box positions for the given client.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> GetHICFTextBoxPositions(string token, int svClientId) {
            return base.Channel.GetHICFTextBoxPositions(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHICFTextBoxPositions(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHICFTextBoxPositions(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> EndGetHICFTextBoxPositions(System.IAsyncResult result) {
            return base.Channel.EndGetHICFTextBoxPositions(result);
        }

        /// <summary>
        /// Two values are unpacked, token and svClientId, in the order GetHICFTextBoxPositionsAsync
        /// packs them.
        /// </summary>
        private System.IAsyncResult OnBeginGetHICFTextBoxPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetHICFTextBoxPositions(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// The position list is element 0 of Results.
        /// </summary>
        private object[] OnEndGetHICFTextBoxPositions(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> retVal = this.EndGetHICFTextBoxPositions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHICFTextBoxPositionsCompleted(object state) {
            if ((this.GetHICFTextBoxPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHICFTextBoxPositionsCompleted(this, new GetHICFTextBoxPositionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHICFTextBoxPositionsAsync(string token, int svClientId) {
            this.GetHICFTextBoxPositionsAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// The cached delegates and the InvokeAsync call follow the same pattern as the other
        /// operations in this class.
        /// </summary>
        public void GetHICFTextBoxPositionsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetHICFTextBoxPositionsDelegate == null)) {
                this.onBeginGetHICFTextBoxPositionsDelegate = new BeginOperationDelegate(this.OnBeginGetHICFTextBoxPositions);
            }
            if ((this.onEndGetHICFTextBoxPositionsDelegate == null)) {
                this.onEndGetHICFTextBoxPositionsDelegate = new EndOperationDelegate(this.OnEndGetHICFTextBoxPositions);
            }
            if ((this.onGetHICFTextBoxPositionsCompletedDelegate == null)) {
                this.onGetHICFTextBoxPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHICFTextBoxPositionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetHICFTextBoxPositionsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetHICFTextBoxPositionsDelegate, this.onGetHICFTextBoxPositionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole list is sent in one call; this method neither filters it nor checks it for
        /// duplicates.
        /// </summary>
        public void UpdateHICFTextBoxPositions(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> textBoxPosList) {
            base.Channel.UpdateHICFTextBoxPositions(token, svClientId, textBoxPosList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateHICFTextBoxPositions(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> textBoxPosList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateHICFTextBoxPositions(token, svClientId, textBoxPosList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateHICFTextBoxPositions(System.IAsyncResult result) {
            base.Channel.EndUpdateHICFTextBoxPositions(result);
        }

        /// <summary>
        /// Index 2 must hold the position collection or null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateHICFTextBoxPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> textBoxPosList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos>)(inValues[2]));
            return this.BeginUpdateHICFTextBoxPositions(token, svClientId, textBoxPosList, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so Results is null and the completed event carries only error, cancel
        /// and user state.
        /// </summary>
        private object[] OnEndUpdateHICFTextBoxPositions(System.IAsyncResult result) {
            this.EndUpdateHICFTextBoxPositions(result);
            return null;
        }
        
        private void OnUpdateHICFTextBoxPositionsCompleted(object state) {
            if ((this.UpdateHICFTextBoxPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateHICFTextBoxPositionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state, so e.UserState is null in
        /// UpdateHICFTextBoxPositionsCompleted.
        /// </summary>
        public void UpdateHICFTextBoxPositionsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.HICFATextBoxPos> textBoxPosList) {
            this.UpdateHICFTextBoxPositionsAsync(token, svClientId, textBoxPosList, null);
        }
    }
}
