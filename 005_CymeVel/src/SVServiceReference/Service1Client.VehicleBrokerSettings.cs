namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        /// <summary>
        /// Each service operation has three forms here: a blocking call through Channel, a
        /// Begin/End pair, and an event-based XxxAsync method that ClientBase runs through
        /// InvokeAsync. The Begin/End members are marked Advanced, so editors that honour
        /// EditorBrowsable may hide them from completion lists. They stay public and callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddOrUpdateEmployeeBrokerSetting(System.IAsyncResult result) {
            // Pass the IAsyncResult returned by the matching Begin call. A fault or timeout from
            // the service is thrown here, not from Begin.
            return base.Channel.EndAddOrUpdateEmployeeBrokerSetting(result);
        }
        
        /// <summary>
        /// InvokeAsync hands back the object[] built in AddOrUpdateEmployeeBrokerSettingAsync.
        /// Index 0 is the token, 1 is the client id and 2 is the setting, so both sides must keep
        /// the same order. Slot 1 is unboxed: it must hold a boxed int, and a null there throws
        /// instead of giving zero.
        /// </summary>
        private System.IAsyncResult OnBeginAddOrUpdateEmployeeBrokerSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            SVModel.EmployeeBrokerSetting setting = ((SVModel.EmployeeBrokerSetting)(inValues[2]));
            return this.BeginAddOrUpdateEmployeeBrokerSetting(token, scheduleViewerClientId, setting, callback, asyncState);
        }
        
        /// <summary>
        /// This one-element array becomes e.Results, which the completed handler passes into the
        /// event args. The bool travels to subscribers only through it.
        /// </summary>
        private object[] OnEndAddOrUpdateEmployeeBrokerSetting(System.IAsyncResult result) {
            bool retVal = this.EndAddOrUpdateEmployeeBrokerSetting(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// ClientBase posts this callback to the synchronization context captured when the Async
        /// method was called. On a UI thread, handlers therefore run on that thread. With no
        /// subscriber, both the result and any error are dropped without notice.
        /// </summary>
        private void OnAddOrUpdateEmployeeBrokerSettingCompleted(object state) {
            if ((this.AddOrUpdateEmployeeBrokerSettingCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddOrUpdateEmployeeBrokerSettingCompleted(this, new AddOrUpdateEmployeeBrokerSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// UserState is null here, so a handler cannot tell overlapping calls apart by UserState.
        /// </summary>
        public void AddOrUpdateEmployeeBrokerSettingAsync(string token, int scheduleViewerClientId, SVModel.EmployeeBrokerSetting setting) {
            this.AddOrUpdateEmployeeBrokerSettingAsync(token, scheduleViewerClientId, setting, null);
        }
        
        /// <summary>
        /// The three delegates are created on first use and kept on this client instance for every
        /// later call of this operation. Each one is bound to this instance's OnBegin, OnEnd and
        /// OnCompleted methods.
        /// </summary>
        public void AddOrUpdateEmployeeBrokerSettingAsync(string token, int scheduleViewerClientId, SVModel.EmployeeBrokerSetting setting, object userState) {
            if ((this.onBeginAddOrUpdateEmployeeBrokerSettingDelegate == null)) {
                this.onBeginAddOrUpdateEmployeeBrokerSettingDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginAddOrUpdateEmployeeBrokerSetting);
            }
            if ((this.onEndAddOrUpdateEmployeeBrokerSettingDelegate == null)) {
                this.onEndAddOrUpdateEmployeeBrokerSettingDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndAddOrUpdateEmployeeBrokerSetting);
            }
            if ((this.onAddOrUpdateEmployeeBrokerSettingCompletedDelegate == null)) {
                this.onAddOrUpdateEmployeeBrokerSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddOrUpdateEmployeeBrokerSettingCompleted);
            }
            // The element order here must match the indices read back in
            // OnBeginAddOrUpdateEmployeeBrokerSetting.
            base.InvokeAsync(this.onBeginAddOrUpdateEmployeeBrokerSettingDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    setting}, this.onEndAddOrUpdateEmployeeBrokerSettingDelegate, this.onAddOrUpdateEmployeeBrokerSettingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This is a blocking call. ClientBase opens the channel on first use if it is not open
        /// yet, and service faults surface here as exceptions.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> GetAllVehicleBrokerSettings(string token, int scheduleViewerClientId, int vehicleId) {
            return base.Channel.GetAllVehicleBrokerSettings(token, scheduleViewerClientId, vehicleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllVehicleBrokerSettings(string token, int scheduleViewerClientId, int vehicleId, System.AsyncCallback callback, object asyncState) {
            // The callback runs when the reply arrives, and it may run on a thread other than the
            // caller's. Call EndGetAllVehicleBrokerSettings with the same IAsyncResult to get the
            // collection.
            return base.Channel.BeginGetAllVehicleBrokerSettings(token, scheduleViewerClientId, vehicleId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> EndGetAllVehicleBrokerSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAllVehicleBrokerSettings(result);
        }
        
        /// <summary>
        /// Slot 2 holds the vehicle id as a boxed int. Like the client id, it must not be null or
        /// another numeric type, because unboxing needs the exact type.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllVehicleBrokerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            int vehicleId = ((int)(inValues[2]));
            return this.BeginGetAllVehicleBrokerSettings(token, scheduleViewerClientId, vehicleId, callback, asyncState);
        }
        
        private object[] OnEndGetAllVehicleBrokerSettings(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> retVal = this.EndGetAllVehicleBrokerSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The collection reaches subscribers through e.Results. With no handler attached, the
        /// fetched list is discarded.
        /// </summary>
        private void OnGetAllVehicleBrokerSettingsCompleted(object state) {
            if ((this.GetAllVehicleBrokerSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllVehicleBrokerSettingsCompleted(this, new GetAllVehicleBrokerSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllVehicleBrokerSettingsAsync(string token, int scheduleViewerClientId, int vehicleId) {
            this.GetAllVehicleBrokerSettingsAsync(token, scheduleViewerClientId, vehicleId, null);
        }
        
        /// <summary>
        /// The argument array below must stay in the order token, client id, vehicle id, to match
        /// OnBeginGetAllVehicleBrokerSettings.
        /// </summary>
        public void GetAllVehicleBrokerSettingsAsync(string token, int scheduleViewerClientId, int vehicleId, object userState) {
            if ((this.onBeginGetAllVehicleBrokerSettingsDelegate == null)) {
                this.onBeginGetAllVehicleBrokerSettingsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetAllVehicleBrokerSettings);
            }
            if ((this.onEndGetAllVehicleBrokerSettingsDelegate == null)) {
                this.onEndGetAllVehicleBrokerSettingsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetAllVehicleBrokerSettings);
            }
            if ((this.onGetAllVehicleBrokerSettingsCompletedDelegate == null)) {
                this.onGetAllVehicleBrokerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllVehicleBrokerSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllVehicleBrokerSettingsDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    vehicleId}, this.onEndGetAllVehicleBrokerSettingsDelegate, this.onGetAllVehicleBrokerSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This variant takes no vehicle id, so the argument array for its async form has two
        /// elements.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> GetAllVehicleBrokerSettingsForClient(string token, int scheduleViewerClientId) {
            return base.Channel.GetAllVehicleBrokerSettingsForClient(token, scheduleViewerClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllVehicleBrokerSettingsForClient(string token, int scheduleViewerClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllVehicleBrokerSettingsForClient(token, scheduleViewerClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> EndGetAllVehicleBrokerSettingsForClient(System.IAsyncResult result) {
            return base.Channel.EndGetAllVehicleBrokerSettingsForClient(result);
        }
        
        /// <summary>
        /// Only indices 0 and 1 exist for this operation. Reading index 2 would throw
        /// IndexOutOfRangeException.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllVehicleBrokerSettingsForClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            return this.BeginGetAllVehicleBrokerSettingsForClient(token, scheduleViewerClientId, callback, asyncState);
        }
        
        private object[] OnEndGetAllVehicleBrokerSettingsForClient(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> retVal = this.EndGetAllVehicleBrokerSettingsForClient(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllVehicleBrokerSettingsForClientCompleted(object state) {
            if ((this.GetAllVehicleBrokerSettingsForClientCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllVehicleBrokerSettingsForClientCompleted(this, new GetAllVehicleBrokerSettingsForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllVehicleBrokerSettingsForClientAsync(string token, int scheduleViewerClientId) {
            this.GetAllVehicleBrokerSettingsForClientAsync(token, scheduleViewerClientId, null);
        }
        
        /// <summary>
        /// This builds a two-element array, token and client id, matching the indices read in
        /// OnBeginGetAllVehicleBrokerSettingsForClient.
        /// </summary>
        public void GetAllVehicleBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, object userState) {
            if ((this.onBeginGetAllVehicleBrokerSettingsForClientDelegate == null)) {
                this.onBeginGetAllVehicleBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetAllVehicleBrokerSettingsForClient);
            }
            if ((this.onEndGetAllVehicleBrokerSettingsForClientDelegate == null)) {
                this.onEndGetAllVehicleBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetAllVehicleBrokerSettingsForClient);
            }
            if ((this.onGetAllVehicleBrokerSettingsForClientCompletedDelegate == null)) {
                this.onGetAllVehicleBrokerSettingsForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllVehicleBrokerSettingsForClientCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllVehicleBrokerSettingsForClientDelegate, new object[] {
                    token,
                    scheduleViewerClientId}, this.onEndGetAllVehicleBrokerSettingsForClientDelegate, this.onGetAllVehicleBrokerSettingsForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole collection goes in one request, and a single BatchUpdateResult comes back for
        /// the batch.
        /// </summary>
        public SVModel.BatchUpdateResult BatchAddUpdateVehicleBrokerSettingsForClient(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> vehicleBrokerSettings) {
            return base.Channel.BatchAddUpdateVehicleBrokerSettingsForClient(token, scheduleViewerClientId, vehicleBrokerSettings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBatchAddUpdateVehicleBrokerSettingsForClient(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> vehicleBrokerSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBatchAddUpdateVehicleBrokerSettingsForClient(token, scheduleViewerClientId, vehicleBrokerSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.BatchUpdateResult EndBatchAddUpdateVehicleBrokerSettingsForClient(System.IAsyncResult result) {
            return base.Channel.EndBatchAddUpdateVehicleBrokerSettingsForClient(result);
        }
        
        /// <summary>
        /// Slot 2 is a reference type, so a null collection passes this cast unchanged. Only the
        /// int in slot 1 is unboxed.
        /// </summary>
        private System.IAsyncResult OnBeginBatchAddUpdateVehicleBrokerSettingsForClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> vehicleBrokerSettings = ((System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting>)(inValues[2]));
            return this.BeginBatchAddUpdateVehicleBrokerSettingsForClient(token, scheduleViewerClientId, vehicleBrokerSettings, callback, asyncState);
        }
        
        private object[] OnEndBatchAddUpdateVehicleBrokerSettingsForClient(System.IAsyncResult result) {
            SVModel.BatchUpdateResult retVal = this.EndBatchAddUpdateVehicleBrokerSettingsForClient(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The BatchUpdateResult is carried in e.Results. An error from End is carried in e.Error
        /// instead.
        /// </summary>
        private void OnBatchAddUpdateVehicleBrokerSettingsForClientCompleted(object state) {
            if ((this.BatchAddUpdateVehicleBrokerSettingsForClientCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.BatchAddUpdateVehicleBrokerSettingsForClientCompleted(this, new BatchAddUpdateVehicleBrokerSettingsForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BatchAddUpdateVehicleBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> vehicleBrokerSettings) {
            this.BatchAddUpdateVehicleBrokerSettingsForClientAsync(token, scheduleViewerClientId, vehicleBrokerSettings, null);
        }
        
        /// <summary>
        /// The same collection instance is placed in the argument array, not a copy.
        /// </summary>
        public void BatchAddUpdateVehicleBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleBrokerSetting> vehicleBrokerSettings, object userState) {
            if ((this.onBeginBatchAddUpdateVehicleBrokerSettingsForClientDelegate == null)) {
                this.onBeginBatchAddUpdateVehicleBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginBatchAddUpdateVehicleBrokerSettingsForClient);
            }
            if ((this.onEndBatchAddUpdateVehicleBrokerSettingsForClientDelegate == null)) {
                this.onEndBatchAddUpdateVehicleBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndBatchAddUpdateVehicleBrokerSettingsForClient);
            }
            if ((this.onBatchAddUpdateVehicleBrokerSettingsForClientCompletedDelegate == null)) {
                this.onBatchAddUpdateVehicleBrokerSettingsForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBatchAddUpdateVehicleBrokerSettingsForClientCompleted);
            }
            base.InvokeAsync(this.onBeginBatchAddUpdateVehicleBrokerSettingsForClientDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    vehicleBrokerSettings}, this.onEndBatchAddUpdateVehicleBrokerSettingsForClientDelegate, this.onBatchAddUpdateVehicleBrokerSettingsForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This returns the service's bool result directly, and service faults arrive as
        /// exceptions.
        /// </summary>
        public bool AddOrUpdateVehicleBrokerSetting(string token, int scheduleViewerClientId, SVModel.VehicleBrokerSetting setting) {
            return base.Channel.AddOrUpdateVehicleBrokerSetting(token, scheduleViewerClientId, setting);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddOrUpdateVehicleBrokerSetting(string token, int scheduleViewerClientId, SVModel.VehicleBrokerSetting setting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOrUpdateVehicleBrokerSetting(token, scheduleViewerClientId, setting, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddOrUpdateVehicleBrokerSetting(System.IAsyncResult result) {
            return base.Channel.EndAddOrUpdateVehicleBrokerSetting(result);
        }
        
        /// <summary>
        /// The layout matches the employee variant: token, client id, setting, with the setting as
        /// a VehicleBrokerSetting. Putting the wrong setting type in slot 2 makes this cast throw
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginAddOrUpdateVehicleBrokerSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            SVModel.VehicleBrokerSetting setting = ((SVModel.VehicleBrokerSetting)(inValues[2]));
            return this.BeginAddOrUpdateVehicleBrokerSetting(token, scheduleViewerClientId, setting, callback, asyncState);
        }
        
        private object[] OnEndAddOrUpdateVehicleBrokerSetting(System.IAsyncResult result) {
            bool retVal = this.EndAddOrUpdateVehicleBrokerSetting(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The bool from OnEndAddOrUpdateVehicleBrokerSetting is carried in e.Results.
        /// </summary>
        private void OnAddOrUpdateVehicleBrokerSettingCompleted(object state) {
            if ((this.AddOrUpdateVehicleBrokerSettingCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddOrUpdateVehicleBrokerSettingCompleted(this, new AddOrUpdateVehicleBrokerSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddOrUpdateVehicleBrokerSettingAsync(string token, int scheduleViewerClientId, SVModel.VehicleBrokerSetting setting) {
            this.AddOrUpdateVehicleBrokerSettingAsync(token, scheduleViewerClientId, setting, null);
        }
        
        /// <summary>
        /// The argument order must stay token, client id, setting, to match
        /// OnBeginAddOrUpdateVehicleBrokerSetting.
        /// </summary>
        public void AddOrUpdateVehicleBrokerSettingAsync(string token, int scheduleViewerClientId, SVModel.VehicleBrokerSetting setting, object userState) {
            if ((this.onBeginAddOrUpdateVehicleBrokerSettingDelegate == null)) {
                this.onBeginAddOrUpdateVehicleBrokerSettingDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginAddOrUpdateVehicleBrokerSetting);
            }
            if ((this.onEndAddOrUpdateVehicleBrokerSettingDelegate == null)) {
                this.onEndAddOrUpdateVehicleBrokerSettingDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndAddOrUpdateVehicleBrokerSetting);
            }
            if ((this.onAddOrUpdateVehicleBrokerSettingCompletedDelegate == null)) {
                this.onAddOrUpdateVehicleBrokerSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddOrUpdateVehicleBrokerSettingCompleted);
            }
            base.InvokeAsync(this.onBeginAddOrUpdateVehicleBrokerSettingDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    setting}, this.onEndAddOrUpdateVehicleBrokerSettingDelegate, this.onAddOrUpdateVehicleBrokerSettingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The trip is identified by a Guid, not an int id.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.WebhookCallLog> GetWebhookCallResultsByTripGuid(string token, int scheduleViewerClientId, System.Guid tripGuid) {
            return base.Channel.GetWebhookCallResultsByTripGuid(token, scheduleViewerClientId, tripGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWebhookCallResultsByTripGuid(string token, int scheduleViewerClientId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWebhookCallResultsByTripGuid(token, scheduleViewerClientId, tripGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.WebhookCallLog> EndGetWebhookCallResultsByTripGuid(System.IAsyncResult result) {
            return base.Channel.EndGetWebhookCallResultsByTripGuid(result);
        }
        
        /// <summary>
        /// Guid is a value type, so slot 2 must hold a boxed Guid. A null there, or a string form
        /// of the Guid, throws at this unboxing.
        /// </summary>
        private System.IAsyncResult OnBeginGetWebhookCallResultsByTripGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            return this.BeginGetWebhookCallResultsByTripGuid(token, scheduleViewerClientId, tripGuid, callback, asyncState);
        }
        
        private object[] OnEndGetWebhookCallResultsByTripGuid(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.WebhookCallLog> retVal = this.EndGetWebhookCallResultsByTripGuid(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The WebhookCallLog collection is carried in e.Results.
        /// </summary>
        private void OnGetWebhookCallResultsByTripGuidCompleted(object state) {
            if ((this.GetWebhookCallResultsByTripGuidCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWebhookCallResultsByTripGuidCompleted(this, new GetWebhookCallResultsByTripGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWebhookCallResultsByTripGuidAsync(string token, int scheduleViewerClientId, System.Guid tripGuid) {
            this.GetWebhookCallResultsByTripGuidAsync(token, scheduleViewerClientId, tripGuid, null);
        }
        
        /// <summary>
        /// The argument array order is token, client id, trip Guid.
        /// </summary>
        public void GetWebhookCallResultsByTripGuidAsync(string token, int scheduleViewerClientId, System.Guid tripGuid, object userState) {
            if ((this.onBeginGetWebhookCallResultsByTripGuidDelegate == null)) {
                this.onBeginGetWebhookCallResultsByTripGuidDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetWebhookCallResultsByTripGuid);
            }
            if ((this.onEndGetWebhookCallResultsByTripGuidDelegate == null)) {
                this.onEndGetWebhookCallResultsByTripGuidDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetWebhookCallResultsByTripGuid);
            }
            if ((this.onGetWebhookCallResultsByTripGuidCompletedDelegate == null)) {
                this.onGetWebhookCallResultsByTripGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWebhookCallResultsByTripGuidCompleted);
            }
            base.InvokeAsync(this.onBeginGetWebhookCallResultsByTripGuidDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    tripGuid}, this.onEndGetWebhookCallResultsByTripGuidDelegate, this.onGetWebhookCallResultsByTripGuidCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This operation returns nothing, so only an exception signals failure.
        /// </summary>
        public void BulkAddTripBillingHistory(string token, int scheduleViewerClientId, string userName, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistories) {
            base.Channel.BulkAddTripBillingHistory(token, scheduleViewerClientId, userName, tripBillingHistories);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBulkAddTripBillingHistory(string token, int scheduleViewerClientId, string userName, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBulkAddTripBillingHistory(token, scheduleViewerClientId, userName, tripBillingHistories, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndBulkAddTripBillingHistory(System.IAsyncResult result) {
            base.Channel.EndBulkAddTripBillingHistory(result);
        }
        
        /// <summary>
        /// This is the only operation here with four arguments of this shape. Slot 2 is the user
        /// name string and slot 3 is the collection.
        /// </summary>
        private System.IAsyncResult OnBeginBulkAddTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistories = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>)(inValues[3]));
            return this.BeginBulkAddTripBillingHistory(token, scheduleViewerClientId, userName, tripBillingHistories, callback, asyncState);
        }
        
        private object[] OnEndBulkAddTripBillingHistory(System.IAsyncResult result) {
            // This call exists only so a fault becomes an exception that ClientBase records as the
            // completion error.
            this.EndBulkAddTripBillingHistory(result);
            // Null is returned because there is no result. The completed handler builds a plain
            // AsyncCompletedEventArgs with no Results.
            return null;
        }
        
        /// <summary>
        /// Subscribers see only Error, Cancelled and UserState here. Check Error to tell success
        /// from failure.
        /// </summary>
        private void OnBulkAddTripBillingHistoryCompleted(object state) {
            if ((this.BulkAddTripBillingHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.BulkAddTripBillingHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BulkAddTripBillingHistoryAsync(string token, int scheduleViewerClientId, string userName, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistories) {
            this.BulkAddTripBillingHistoryAsync(token, scheduleViewerClientId, userName, tripBillingHistories, null);
        }
        
        /// <summary>
        /// The argument order must stay token, client id, user name, collection.
        /// </summary>
        public void BulkAddTripBillingHistoryAsync(string token, int scheduleViewerClientId, string userName, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistories, object userState) {
            if ((this.onBeginBulkAddTripBillingHistoryDelegate == null)) {
                this.onBeginBulkAddTripBillingHistoryDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginBulkAddTripBillingHistory);
            }
            if ((this.onEndBulkAddTripBillingHistoryDelegate == null)) {
                this.onEndBulkAddTripBillingHistoryDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndBulkAddTripBillingHistory);
            }
            if ((this.onBulkAddTripBillingHistoryCompletedDelegate == null)) {
                this.onBulkAddTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBulkAddTripBillingHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginBulkAddTripBillingHistoryDelegate, new object[] {
                    token,
                    scheduleViewerClientId,
                    userName,
                    tripBillingHistories}, this.onEndBulkAddTripBillingHistoryDelegate, this.onBulkAddTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the other operations, the client id is not the second argument. The order is
        /// token, receipt collection, client id, funding source id. The returned dictionary is
        /// keyed by Guid.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, string> BatchSendLogisticareRideReceipts(string token, System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel> modivcareRideReceiptModels, int svClientId, int fundingSourceId) {
            return base.Channel.BatchSendLogisticareRideReceipts(token, modivcareRideReceiptModels, svClientId, fundingSourceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBatchSendLogisticareRideReceipts(string token, System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel> modivcareRideReceiptModels, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBatchSendLogisticareRideReceipts(token, modivcareRideReceiptModels, svClientId, fundingSourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<System.Guid, string> EndBatchSendLogisticareRideReceipts(System.IAsyncResult result) {
            return base.Channel.EndBatchSendLogisticareRideReceipts(result);
        }
        
        /// <summary>
        /// The indices differ from the other operations: the collection is at 1, svClientId at 2
        /// and fundingSourceId at 3. Swapping the two ints would not fail the casts, so a mix-up
        /// would go through without an error.
        /// </summary>
        private System.IAsyncResult OnBeginBatchSendLogisticareRideReceipts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel> modivcareRideReceiptModels = ((System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel>)(inValues[1]));
            int svClientId = ((int)(inValues[2]));
            int fundingSourceId = ((int)(inValues[3]));
            return this.BeginBatchSendLogisticareRideReceipts(token, modivcareRideReceiptModels, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <summary>
        /// The Dictionary&lt;Guid, string&gt; is carried in e.Results.
        /// </summary>
        private object[] OnEndBatchSendLogisticareRideReceipts(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<System.Guid, string> retVal = this.EndBatchSendLogisticareRideReceipts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnBatchSendLogisticareRideReceiptsCompleted(object state) {
            if ((this.BatchSendLogisticareRideReceiptsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.BatchSendLogisticareRideReceiptsCompleted(this, new BatchSendLogisticareRideReceiptsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BatchSendLogisticareRideReceiptsAsync(string token, System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel> modivcareRideReceiptModels, int svClientId, int fundingSourceId) {
            this.BatchSendLogisticareRideReceiptsAsync(token, modivcareRideReceiptModels, svClientId, fundingSourceId, null);
        }
        
        /// <summary>
        /// The array order must match OnBeginBatchSendLogisticareRideReceipts: token, receipt
        /// collection, svClientId, fundingSourceId.
        /// </summary>
        public void BatchSendLogisticareRideReceiptsAsync(string token, System.Collections.ObjectModel.ObservableCollection<SVModel.API.Logisticare.ModivcareRideReceiptModel> modivcareRideReceiptModels, int svClientId, int fundingSourceId, object userState) {
            if ((this.onBeginBatchSendLogisticareRideReceiptsDelegate == null)) {
                this.onBeginBatchSendLogisticareRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginBatchSendLogisticareRideReceipts);
            }
            if ((this.onEndBatchSendLogisticareRideReceiptsDelegate == null)) {
                this.onEndBatchSendLogisticareRideReceiptsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndBatchSendLogisticareRideReceipts);
            }
            if ((this.onBatchSendLogisticareRideReceiptsCompletedDelegate == null)) {
                this.onBatchSendLogisticareRideReceiptsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBatchSendLogisticareRideReceiptsCompleted);
            }
            base.InvokeAsync(this.onBeginBatchSendLogisticareRideReceiptsDelegate, new object[] {
                    token,
                    modivcareRideReceiptModels,
                    svClientId,
                    fundingSourceId}, this.onEndBatchSendLogisticareRideReceiptsDelegate, this.onBatchSendLogisticareRideReceiptsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This takes a whole SVClient object, unlike the other operations here, which take an int
        /// client id. It is a blocking call, and service faults surface as exceptions.
        /// </summary>
        public SVModel.Agreements GetClientAgreements(string token, SVModel.SVClient client, string agreementName) {
            return base.Channel.GetClientAgreements(token, client, agreementName);
        }
    }
}
