namespace CymeVel.BrokerageService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal interface IBrokerageServiceChannel : IBrokerageService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UnassignTripsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UnassignTripsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorString {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetProviderDailyStatsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetProviderDailyStatsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat>)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class RejectTripsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RejectTripsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorString {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AssignTripsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AssignTripsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorString {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetVehicleGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetVehicleGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddNewVehicleGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AddNewVehicleGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UpdateVehicleGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UpdateVehicleGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class DeleteVehicleGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DeleteVehicleGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class SetEmployeeVehilceIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetEmployeeVehilceIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class SetEmployeeFundingSourceIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetEmployeeFundingSourceIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetTimeZonesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetTimeZonesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class EnqueueRunBatchScriptForDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EnqueueRunBatchScriptForDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string errorString {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BrokerageServiceClient : System.ServiceModel.ClientBase<IBrokerageService>, IBrokerageService {
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginUnassignTripsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndUnassignTripsDelegate;
        
        private System.Threading.SendOrPostCallback onUnassignTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginGetProviderDailyStatsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndGetProviderDailyStatsDelegate;
        
        private System.Threading.SendOrPostCallback onGetProviderDailyStatsCompletedDelegate;

        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginRejectTripsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndRejectTripsDelegate;
        
        private System.Threading.SendOrPostCallback onRejectTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginAssignTripsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndAssignTripsDelegate;
        
        private System.Threading.SendOrPostCallback onAssignTripsCompletedDelegate;

        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginGetVehicleGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndGetVehicleGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginAddNewVehicleGroupDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndAddNewVehicleGroupDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewVehicleGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginUpdateVehicleGroupDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndUpdateVehicleGroupDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateVehicleGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginDeleteVehicleGroupDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndDeleteVehicleGroupDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteVehicleGroupCompletedDelegate;

        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginSetEmployeeVehilceIdsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndSetEmployeeVehilceIdsDelegate;
        
        private System.Threading.SendOrPostCallback onSetEmployeeVehilceIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginSetEmployeeFundingSourceIdsDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndSetEmployeeFundingSourceIdsDelegate;
        
        private System.Threading.SendOrPostCallback onSetEmployeeFundingSourceIdsCompletedDelegate;

        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginGetTimeZonesDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndGetTimeZonesDelegate;
        
        private System.Threading.SendOrPostCallback onGetTimeZonesCompletedDelegate;

        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginEnqueueRunBatchScriptForDateDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndEnqueueRunBatchScriptForDateDelegate;
        
        private System.Threading.SendOrPostCallback onEnqueueRunBatchScriptForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate onBeginLoadScheduleDelegate;
        
        private System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate onEndLoadScheduleDelegate;
        
        private System.Threading.SendOrPostCallback onLoadScheduleCompletedDelegate;

        /// <remarks/>
        public event System.EventHandler<UnassignTripsCompletedEventArgs> UnassignTripsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetProviderDailyStatsCompletedEventArgs> GetProviderDailyStatsCompleted;

        /// <remarks/>
        public event System.EventHandler<RejectTripsCompletedEventArgs> RejectTripsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AssignTripsCompletedEventArgs> AssignTripsCompleted;

        /// <remarks/>
        public event System.EventHandler<GetVehicleGroupsCompletedEventArgs> GetVehicleGroupsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddNewVehicleGroupCompletedEventArgs> AddNewVehicleGroupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateVehicleGroupCompletedEventArgs> UpdateVehicleGroupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<DeleteVehicleGroupCompletedEventArgs> DeleteVehicleGroupCompleted;

        /// <remarks/>
        public event System.EventHandler<SetEmployeeVehilceIdsCompletedEventArgs> SetEmployeeVehilceIdsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetEmployeeFundingSourceIdsCompletedEventArgs> SetEmployeeFundingSourceIdsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTimeZonesCompletedEventArgs> GetTimeZonesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<EnqueueRunBatchScriptForDateCompletedEventArgs> EnqueueRunBatchScriptForDateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoadScheduleCompleted;

        /// <remarks/>
        public BrokerageServiceClient() {
        }
        
        /// <remarks/>
        public BrokerageServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public BrokerageServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public BrokerageServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public BrokerageServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public bool UnassignTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            return base.Channel.UnassignTrips(out errorString, svClientId, tripGUIDList);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnassignTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnassignTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUnassignTrips(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndUnassignTrips(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginUnassignTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            return this.BeginUnassignTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        private object[] OnEndUnassignTrips(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUnassignTrips(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnUnassignTripsCompleted(object state) {
            if ((this.UnassignTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.UnassignTripsCompleted(this, new UnassignTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UnassignTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            this.UnassignTripsAsync(svClientId, tripGUIDList, null);
        }
        
        /// <remarks/>
        public void UnassignTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, object userState) {
            if ((this.onBeginUnassignTripsDelegate == null)) {
                this.onBeginUnassignTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginUnassignTrips);
            }
            if ((this.onEndUnassignTripsDelegate == null)) {
                this.onEndUnassignTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndUnassignTrips);
            }
            if ((this.onUnassignTripsCompletedDelegate == null)) {
                this.onUnassignTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnassignTripsCompleted);
            }
            base.InvokeAsync(this.onBeginUnassignTripsDelegate, new object[] {
                        svClientId,
                        tripGUIDList}, this.onEndUnassignTripsDelegate, this.onUnassignTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> GetProviderDailyStats(out string errorMessage, int svClientId, string forDate) {
            return base.Channel.GetProviderDailyStats(out errorMessage, svClientId, forDate);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProviderDailyStats(int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProviderDailyStats(svClientId, forDate, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> EndGetProviderDailyStats(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndGetProviderDailyStats(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetProviderDailyStats(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            return this.BeginGetProviderDailyStats(svClientId, forDate, callback, asyncState);
        }
        
        private object[] OnEndGetProviderDailyStats(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> retVal = this.EndGetProviderDailyStats(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnGetProviderDailyStatsCompleted(object state) {
            if ((this.GetProviderDailyStatsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProviderDailyStatsCompleted(this, new GetProviderDailyStatsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetProviderDailyStatsAsync(int svClientId, string forDate) {
            this.GetProviderDailyStatsAsync(svClientId, forDate, null);
        }
        
        /// <remarks/>
        public void GetProviderDailyStatsAsync(int svClientId, string forDate, object userState) {
            if ((this.onBeginGetProviderDailyStatsDelegate == null)) {
                this.onBeginGetProviderDailyStatsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginGetProviderDailyStats);
            }
            if ((this.onEndGetProviderDailyStatsDelegate == null)) {
                this.onEndGetProviderDailyStatsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndGetProviderDailyStats);
            }
            if ((this.onGetProviderDailyStatsCompletedDelegate == null)) {
                this.onGetProviderDailyStatsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProviderDailyStatsCompleted);
            }
            base.InvokeAsync(this.onBeginGetProviderDailyStatsDelegate, new object[] {
                        svClientId,
                        forDate}, this.onEndGetProviderDailyStatsDelegate, this.onGetProviderDailyStatsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool RejectTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            return base.Channel.RejectTrips(out errorString, svClientId, tripGUIDList);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRejectTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRejectTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndRejectTrips(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndRejectTrips(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginRejectTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            return this.BeginRejectTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        private object[] OnEndRejectTrips(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndRejectTrips(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnRejectTripsCompleted(object state) {
            if ((this.RejectTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.RejectTripsCompleted(this, new RejectTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RejectTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            this.RejectTripsAsync(svClientId, tripGUIDList, null);
        }
        
        /// <remarks/>
        public void RejectTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, object userState) {
            if ((this.onBeginRejectTripsDelegate == null)) {
                this.onBeginRejectTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginRejectTrips);
            }
            if ((this.onEndRejectTripsDelegate == null)) {
                this.onEndRejectTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndRejectTrips);
            }
            if ((this.onRejectTripsCompletedDelegate == null)) {
                this.onRejectTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRejectTripsCompleted);
            }
            base.InvokeAsync(this.onBeginRejectTripsDelegate, new object[] {
                        svClientId,
                        tripGUIDList}, this.onEndRejectTripsDelegate, this.onRejectTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool AssignTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName) {
            return base.Channel.AssignTrips(out errorString, svClientId, tripGUIDList, providerName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAssignTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAssignTrips(svClientId, tripGUIDList, providerName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAssignTrips(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndAssignTrips(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginAssignTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            string providerName = ((string)(inValues[2]));
            return this.BeginAssignTrips(svClientId, tripGUIDList, providerName, callback, asyncState);
        }
        
        private object[] OnEndAssignTrips(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndAssignTrips(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnAssignTripsCompleted(object state) {
            if ((this.AssignTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.AssignTripsCompleted(this, new AssignTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AssignTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName) {
            this.AssignTripsAsync(svClientId, tripGUIDList, providerName, null);
        }
        
        /// <remarks/>
        public void AssignTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName, object userState) {
            if ((this.onBeginAssignTripsDelegate == null)) {
                this.onBeginAssignTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginAssignTrips);
            }
            if ((this.onEndAssignTripsDelegate == null)) {
                this.onEndAssignTripsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndAssignTrips);
            }
            if ((this.onAssignTripsCompletedDelegate == null)) {
                this.onAssignTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAssignTripsCompleted);
            }
            base.InvokeAsync(this.onBeginAssignTripsDelegate, new object[] {
                        svClientId,
                        tripGUIDList,
                        providerName}, this.onEndAssignTripsDelegate, this.onAssignTripsCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> GetVehicleGroups(int svClientId) {
            return base.Channel.GetVehicleGroups(svClientId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVehicleGroups(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleGroups(svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> EndGetVehicleGroups(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetVehicleGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetVehicleGroups(svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetVehicleGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> retVal = this.EndGetVehicleGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleGroupsCompleted(object state) {
            if ((this.GetVehicleGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleGroupsCompleted(this, new GetVehicleGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVehicleGroupsAsync(int svClientId) {
            this.GetVehicleGroupsAsync(svClientId, null);
        }
        
        /// <remarks/>
        public void GetVehicleGroupsAsync(int svClientId, object userState) {
            if ((this.onBeginGetVehicleGroupsDelegate == null)) {
                this.onBeginGetVehicleGroupsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginGetVehicleGroups);
            }
            if ((this.onEndGetVehicleGroupsDelegate == null)) {
                this.onEndGetVehicleGroupsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndGetVehicleGroups);
            }
            if ((this.onGetVehicleGroupsCompletedDelegate == null)) {
                this.onGetVehicleGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleGroupsDelegate, new object[] {
                        svClientId}, this.onEndGetVehicleGroupsDelegate, this.onGetVehicleGroupsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool AddNewVehicleGroup(out string errorMessage, int svClientId, SVModel.VehicleGroup vehicGroup) {
            return base.Channel.AddNewVehicleGroup(out errorMessage, svClientId, vehicGroup);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewVehicleGroup(int svClientId, SVModel.VehicleGroup vehicGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewVehicleGroup(svClientId, vehicGroup, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewVehicleGroup(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndAddNewVehicleGroup(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginAddNewVehicleGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SVModel.VehicleGroup vehicGroup = ((SVModel.VehicleGroup)(inValues[1]));
            return this.BeginAddNewVehicleGroup(svClientId, vehicGroup, callback, asyncState);
        }
        
        private object[] OnEndAddNewVehicleGroup(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndAddNewVehicleGroup(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnAddNewVehicleGroupCompleted(object state) {
            if ((this.AddNewVehicleGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewVehicleGroupCompleted(this, new AddNewVehicleGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewVehicleGroupAsync(int svClientId, SVModel.VehicleGroup vehicGroup) {
            this.AddNewVehicleGroupAsync(svClientId, vehicGroup, null);
        }
        
        /// <remarks/>
        public void AddNewVehicleGroupAsync(int svClientId, SVModel.VehicleGroup vehicGroup, object userState) {
            if ((this.onBeginAddNewVehicleGroupDelegate == null)) {
                this.onBeginAddNewVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginAddNewVehicleGroup);
            }
            if ((this.onEndAddNewVehicleGroupDelegate == null)) {
                this.onEndAddNewVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndAddNewVehicleGroup);
            }
            if ((this.onAddNewVehicleGroupCompletedDelegate == null)) {
                this.onAddNewVehicleGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewVehicleGroupCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewVehicleGroupDelegate, new object[] {
                        svClientId,
                        vehicGroup}, this.onEndAddNewVehicleGroupDelegate, this.onAddNewVehicleGroupCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateVehicleGroup(out string errorMessage, int svClientId, SVModel.VehicleGroup vehicGroup) {
            return base.Channel.UpdateVehicleGroup(out errorMessage, svClientId, vehicGroup);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateVehicleGroup(int svClientId, SVModel.VehicleGroup vehicGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateVehicleGroup(svClientId, vehicGroup, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateVehicleGroup(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateVehicleGroup(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginUpdateVehicleGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SVModel.VehicleGroup vehicGroup = ((SVModel.VehicleGroup)(inValues[1]));
            return this.BeginUpdateVehicleGroup(svClientId, vehicGroup, callback, asyncState);
        }
        
        private object[] OnEndUpdateVehicleGroup(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateVehicleGroup(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnUpdateVehicleGroupCompleted(object state) {
            if ((this.UpdateVehicleGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateVehicleGroupCompleted(this, new UpdateVehicleGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateVehicleGroupAsync(int svClientId, SVModel.VehicleGroup vehicGroup) {
            this.UpdateVehicleGroupAsync(svClientId, vehicGroup, null);
        }
        
        /// <remarks/>
        public void UpdateVehicleGroupAsync(int svClientId, SVModel.VehicleGroup vehicGroup, object userState) {
            if ((this.onBeginUpdateVehicleGroupDelegate == null)) {
                this.onBeginUpdateVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginUpdateVehicleGroup);
            }
            if ((this.onEndUpdateVehicleGroupDelegate == null)) {
                this.onEndUpdateVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndUpdateVehicleGroup);
            }
            if ((this.onUpdateVehicleGroupCompletedDelegate == null)) {
                this.onUpdateVehicleGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateVehicleGroupCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateVehicleGroupDelegate, new object[] {
                        svClientId,
                        vehicGroup}, this.onEndUpdateVehicleGroupDelegate, this.onUpdateVehicleGroupCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool DeleteVehicleGroup(out string errorMessage, int svClientId, System.Guid vehicGroupId) {
            return base.Channel.DeleteVehicleGroup(out errorMessage, svClientId, vehicGroupId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteVehicleGroup(int svClientId, System.Guid vehicGroupId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteVehicleGroup(svClientId, vehicGroupId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteVehicleGroup(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndDeleteVehicleGroup(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginDeleteVehicleGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid vehicGroupId = ((System.Guid)(inValues[1]));
            return this.BeginDeleteVehicleGroup(svClientId, vehicGroupId, callback, asyncState);
        }
        
        private object[] OnEndDeleteVehicleGroup(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteVehicleGroup(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnDeleteVehicleGroupCompleted(object state) {
            if ((this.DeleteVehicleGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteVehicleGroupCompleted(this, new DeleteVehicleGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteVehicleGroupAsync(int svClientId, System.Guid vehicGroupId) {
            this.DeleteVehicleGroupAsync(svClientId, vehicGroupId, null);
        }
        
        /// <remarks/>
        public void DeleteVehicleGroupAsync(int svClientId, System.Guid vehicGroupId, object userState) {
            if ((this.onBeginDeleteVehicleGroupDelegate == null)) {
                this.onBeginDeleteVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginDeleteVehicleGroup);
            }
            if ((this.onEndDeleteVehicleGroupDelegate == null)) {
                this.onEndDeleteVehicleGroupDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndDeleteVehicleGroup);
            }
            if ((this.onDeleteVehicleGroupCompletedDelegate == null)) {
                this.onDeleteVehicleGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteVehicleGroupCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteVehicleGroupDelegate, new object[] {
                        svClientId,
                        vehicGroupId}, this.onEndDeleteVehicleGroupDelegate, this.onDeleteVehicleGroupCompletedDelegate, userState);
        }

        /// <remarks/>
        public bool SetEmployeeVehilceIds(out string errorMessage, int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds) {
            return base.Channel.SetEmployeeVehilceIds(out errorMessage, svClientId, employeeId, vehicleIds);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEmployeeVehilceIds(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEmployeeVehilceIds(svClientId, employeeId, vehicleIds, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetEmployeeVehilceIds(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndSetEmployeeVehilceIds(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginSetEmployeeVehilceIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> vehicleIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            return this.BeginSetEmployeeVehilceIds(svClientId, employeeId, vehicleIds, callback, asyncState);
        }
        
        private object[] OnEndSetEmployeeVehilceIds(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSetEmployeeVehilceIds(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnSetEmployeeVehilceIdsCompleted(object state) {
            if ((this.SetEmployeeVehilceIdsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetEmployeeVehilceIdsCompleted(this, new SetEmployeeVehilceIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetEmployeeVehilceIdsAsync(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds) {
            this.SetEmployeeVehilceIdsAsync(svClientId, employeeId, vehicleIds, null);
        }
        
        /// <remarks/>
        public void SetEmployeeVehilceIdsAsync(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, object userState) {
            if ((this.onBeginSetEmployeeVehilceIdsDelegate == null)) {
                this.onBeginSetEmployeeVehilceIdsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginSetEmployeeVehilceIds);
            }
            if ((this.onEndSetEmployeeVehilceIdsDelegate == null)) {
                this.onEndSetEmployeeVehilceIdsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndSetEmployeeVehilceIds);
            }
            if ((this.onSetEmployeeVehilceIdsCompletedDelegate == null)) {
                this.onSetEmployeeVehilceIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEmployeeVehilceIdsCompleted);
            }
            base.InvokeAsync(this.onBeginSetEmployeeVehilceIdsDelegate, new object[] {
                        svClientId,
                        employeeId,
                        vehicleIds}, this.onEndSetEmployeeVehilceIdsDelegate, this.onSetEmployeeVehilceIdsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool SetEmployeeFundingSourceIds(out string errorMessage, int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds) {
            return base.Channel.SetEmployeeFundingSourceIds(out errorMessage, svClientId, employeeId, vehicleIds);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEmployeeFundingSourceIds(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEmployeeFundingSourceIds(svClientId, employeeId, vehicleIds, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetEmployeeFundingSourceIds(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndSetEmployeeFundingSourceIds(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginSetEmployeeFundingSourceIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> vehicleIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            return this.BeginSetEmployeeFundingSourceIds(svClientId, employeeId, vehicleIds, callback, asyncState);
        }
        
        private object[] OnEndSetEmployeeFundingSourceIds(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSetEmployeeFundingSourceIds(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnSetEmployeeFundingSourceIdsCompleted(object state) {
            if ((this.SetEmployeeFundingSourceIdsCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetEmployeeFundingSourceIdsCompleted(this, new SetEmployeeFundingSourceIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetEmployeeFundingSourceIdsAsync(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds) {
            this.SetEmployeeFundingSourceIdsAsync(svClientId, employeeId, vehicleIds, null);
        }
        
        /// <remarks/>
        public void SetEmployeeFundingSourceIdsAsync(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, object userState) {
            if ((this.onBeginSetEmployeeFundingSourceIdsDelegate == null)) {
                this.onBeginSetEmployeeFundingSourceIdsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginSetEmployeeFundingSourceIds);
            }
            if ((this.onEndSetEmployeeFundingSourceIdsDelegate == null)) {
                this.onEndSetEmployeeFundingSourceIdsDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndSetEmployeeFundingSourceIds);
            }
            if ((this.onSetEmployeeFundingSourceIdsCompletedDelegate == null)) {
                this.onSetEmployeeFundingSourceIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEmployeeFundingSourceIdsCompleted);
            }
            base.InvokeAsync(this.onBeginSetEmployeeFundingSourceIdsDelegate, new object[] {
                        svClientId,
                        employeeId,
                        vehicleIds}, this.onEndSetEmployeeFundingSourceIdsDelegate, this.onSetEmployeeFundingSourceIdsCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> GetTimeZones() {
            return base.Channel.GetTimeZones();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTimeZones(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTimeZones(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> EndGetTimeZones(System.IAsyncResult result) {
            return base.Channel.EndGetTimeZones(result);
        }
        
        private System.IAsyncResult OnBeginGetTimeZones(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetTimeZones(callback, asyncState);
        }
        
        private object[] OnEndGetTimeZones(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> retVal = this.EndGetTimeZones(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTimeZonesCompleted(object state) {
            if ((this.GetTimeZonesCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTimeZonesCompleted(this, new GetTimeZonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTimeZonesAsync() {
            this.GetTimeZonesAsync(null);
        }
        
        /// <remarks/>
        public void GetTimeZonesAsync(object userState) {
            if ((this.onBeginGetTimeZonesDelegate == null)) {
                this.onBeginGetTimeZonesDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginGetTimeZones);
            }
            if ((this.onEndGetTimeZonesDelegate == null)) {
                this.onEndGetTimeZonesDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndGetTimeZones);
            }
            if ((this.onGetTimeZonesCompletedDelegate == null)) {
                this.onGetTimeZonesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTimeZonesCompleted);
            }
            base.InvokeAsync(this.onBeginGetTimeZonesDelegate, null, this.onEndGetTimeZonesDelegate, this.onGetTimeZonesCompletedDelegate, userState);
        }

        /// <remarks/>
        public bool EnqueueRunBatchScriptForDate(out string errorString, int svClientId, System.Guid batchScriptId, string forDate) {
            return base.Channel.EnqueueRunBatchScriptForDate(out errorString, svClientId, batchScriptId, forDate);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnqueueRunBatchScriptForDate(int svClientId, System.Guid batchScriptId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnqueueRunBatchScriptForDate(svClientId, batchScriptId, forDate, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndEnqueueRunBatchScriptForDate(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndEnqueueRunBatchScriptForDate(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginEnqueueRunBatchScriptForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid batchScriptId = ((System.Guid)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            return this.BeginEnqueueRunBatchScriptForDate(svClientId, batchScriptId, forDate, callback, asyncState);
        }
        
        private object[] OnEndEnqueueRunBatchScriptForDate(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndEnqueueRunBatchScriptForDate(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnEnqueueRunBatchScriptForDateCompleted(object state) {
            if ((this.EnqueueRunBatchScriptForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.EnqueueRunBatchScriptForDateCompleted(this, new EnqueueRunBatchScriptForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EnqueueRunBatchScriptForDateAsync(int svClientId, System.Guid batchScriptId, string forDate) {
            this.EnqueueRunBatchScriptForDateAsync(svClientId, batchScriptId, forDate, null);
        }
        
        /// <remarks/>
        public void EnqueueRunBatchScriptForDateAsync(int svClientId, System.Guid batchScriptId, string forDate, object userState) {
            if ((this.onBeginEnqueueRunBatchScriptForDateDelegate == null)) {
                this.onBeginEnqueueRunBatchScriptForDateDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginEnqueueRunBatchScriptForDate);
            }
            if ((this.onEndEnqueueRunBatchScriptForDateDelegate == null)) {
                this.onEndEnqueueRunBatchScriptForDateDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndEnqueueRunBatchScriptForDate);
            }
            if ((this.onEnqueueRunBatchScriptForDateCompletedDelegate == null)) {
                this.onEnqueueRunBatchScriptForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnqueueRunBatchScriptForDateCompleted);
            }
            base.InvokeAsync(this.onBeginEnqueueRunBatchScriptForDateDelegate, new object[] {
                        svClientId,
                        batchScriptId,
                        forDate}, this.onEndEnqueueRunBatchScriptForDateDelegate, this.onEnqueueRunBatchScriptForDateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void LoadSchedule(int svClientId, string forDate) {
            base.Channel.LoadSchedule(svClientId, forDate);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadSchedule(int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadSchedule(svClientId, forDate, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLoadSchedule(System.IAsyncResult result) {
            base.Channel.EndLoadSchedule(result);
        }
        
        private System.IAsyncResult OnBeginLoadSchedule(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            return this.BeginLoadSchedule(svClientId, forDate, callback, asyncState);
        }
        
        private object[] OnEndLoadSchedule(System.IAsyncResult result) {
            this.EndLoadSchedule(result);
            return null;
        }
        
        private void OnLoadScheduleCompleted(object state) {
            if ((this.LoadScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IBrokerageService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadScheduleCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LoadScheduleAsync(int svClientId, string forDate) {
            this.LoadScheduleAsync(svClientId, forDate, null);
        }
        
        /// <remarks/>
        public void LoadScheduleAsync(int svClientId, string forDate, object userState) {
            if ((this.onBeginLoadScheduleDelegate == null)) {
                this.onBeginLoadScheduleDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.BeginOperationDelegate(this.OnBeginLoadSchedule);
            }
            if ((this.onEndLoadScheduleDelegate == null)) {
                this.onEndLoadScheduleDelegate = new System.ServiceModel.ClientBase<IBrokerageService>.EndOperationDelegate(this.OnEndLoadSchedule);
            }
            if ((this.onLoadScheduleCompletedDelegate == null)) {
                this.onLoadScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadScheduleCompleted);
            }
            base.InvokeAsync(this.onBeginLoadScheduleDelegate, new object[] {
                        svClientId,
                        forDate}, this.onEndLoadScheduleDelegate, this.onLoadScheduleCompletedDelegate, userState);
        }
    }
}
