namespace CymeVel.SVServiceReference2 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service2Client : System.ServiceModel.ClientBase<IService2>, IService2 {
        
        private BeginOperationDelegate onBeginLoginDelegate;
        
        private EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private BeginOperationDelegate onBeginLogoffDelegate;
        
        private EndOperationDelegate onEndLogoffDelegate;
        
        private System.Threading.SendOrPostCallback onLogoffCompletedDelegate;
        
        private BeginOperationDelegate onBeginHibernateDelegate;
        
        private EndOperationDelegate onEndHibernateDelegate;
        
        private System.Threading.SendOrPostCallback onHibernateCompletedDelegate;
        
        private BeginOperationDelegate onBeginPingDelegate;
        
        private EndOperationDelegate onEndPingDelegate;
        
        private System.Threading.SendOrPostCallback onPingCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendMessageDelegate;
        
        private EndOperationDelegate onEndSendMessageDelegate;
        
        private System.Threading.SendOrPostCallback onSendMessageCompletedDelegate;
        
        private BeginOperationDelegate onBeginPerformSchEventActionDelegate;
        
        private EndOperationDelegate onEndPerformSchEventActionDelegate;
        
        private System.Threading.SendOrPostCallback onPerformSchEventActionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCannedMessagesDelegate;
        
        private EndOperationDelegate onEndGetCannedMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetCannedMessagesCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendCannedMessageDelegate;
        
        private EndOperationDelegate onEndSendCannedMessageDelegate;
        
        private System.Threading.SendOrPostCallback onSendCannedMessageCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTomorrowDelegate;
        
        private EndOperationDelegate onEndGetTomorrowDelegate;
        
        private System.Threading.SendOrPostCallback onGetTomorrowCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveSignatureDelegate;
        
        private EndOperationDelegate onEndSaveSignatureDelegate;
        
        private System.Threading.SendOrPostCallback onSaveSignatureCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveDefaultPassengerSignatureDelegate;
        
        private EndOperationDelegate onEndSaveDefaultPassengerSignatureDelegate;
        
        private System.Threading.SendOrPostCallback onSaveDefaultPassengerSignatureCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSignatureDelegate;
        
        private EndOperationDelegate onEndGetSignatureDelegate;
        
        private System.Threading.SendOrPostCallback onGetSignatureCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSignaturesDelegate;
        
        private EndOperationDelegate onEndGetSignaturesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSignaturesCompletedDelegate;
        
        private BeginOperationDelegate onBeginDoTripActionDelegate;
        
        private EndOperationDelegate onEndDoTripActionDelegate;
        
        private System.Threading.SendOrPostCallback onDoTripActionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPhoneNumbersDelegate;
        
        private EndOperationDelegate onEndGetPhoneNumbersDelegate;
        
        private System.Threading.SendOrPostCallback onGetPhoneNumbersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPhoneNumbersByEmailDelegate;
        
        private EndOperationDelegate onEndGetPhoneNumbersByEmailDelegate;
        
        private System.Threading.SendOrPostCallback onGetPhoneNumbersByEmailCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddNewPhoneNumberDelegate;
        
        private EndOperationDelegate onEndAddNewPhoneNumberDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewPhoneNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeletePhoneNumberDelegate;
        
        private EndOperationDelegate onEndDeletePhoneNumberDelegate;
        
        private System.Threading.SendOrPostCallback onDeletePhoneNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdatePhoneNumberDelegate;
        
        private EndOperationDelegate onEndUpdatePhoneNumberDelegate;
        
        private System.Threading.SendOrPostCallback onUpdatePhoneNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSettings1Delegate;
        
        private EndOperationDelegate onEndGetSettings1Delegate;
        
        private System.Threading.SendOrPostCallback onGetSettings1CompletedDelegate;
        
        private BeginOperationDelegate onBeginGetNotificationSettingsDelegate;
        
        private EndOperationDelegate onEndGetNotificationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetNotificationSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAllNotificationSettingsDelegate;
        
        private EndOperationDelegate onEndGetAllNotificationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllNotificationSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateSettingDelegate;
        
        private EndOperationDelegate onEndUpdateSettingDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSettingCompletedDelegate;
        
        private BeginOperationDelegate onBeginLogin1Delegate;
        
        private EndOperationDelegate onEndLogin1Delegate;
        
        private System.Threading.SendOrPostCallback onLogin1CompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateMDCSVIdsDelegate;
        
        private EndOperationDelegate onEndUpdateMDCSVIdsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMDCSVIdsCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateEventLatLonDelegate;
        
        private EndOperationDelegate onEndUpdateEventLatLonDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEventLatLonCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUrlForDefaultSignatureDelegate;
        
        private EndOperationDelegate onEndGetUrlForDefaultSignatureDelegate;
        
        private System.Threading.SendOrPostCallback onGetUrlForDefaultSignatureCompletedDelegate;
        
        public Service2Client() {
        }
        
        public Service2Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service2Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service2Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service2Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoffCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> HibernateCompleted;
        
        public event System.EventHandler<PingCompletedEventArgs> PingCompleted;
        
        public event System.EventHandler<SendMessageCompletedEventArgs> SendMessageCompleted;
        
        public event System.EventHandler<PerformSchEventActionCompletedEventArgs> PerformSchEventActionCompleted;
        
        public event System.EventHandler<GetCannedMessagesCompletedEventArgs> GetCannedMessagesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendCannedMessageCompleted;
        
        public event System.EventHandler<GetTomorrowCompletedEventArgs> GetTomorrowCompleted;
        
        public event System.EventHandler<SaveSignatureCompletedEventArgs> SaveSignatureCompleted;
        
        public event System.EventHandler<SaveDefaultPassengerSignatureCompletedEventArgs> SaveDefaultPassengerSignatureCompleted;
        
        public event System.EventHandler<GetSignatureCompletedEventArgs> GetSignatureCompleted;
        
        public event System.EventHandler<GetSignaturesCompletedEventArgs> GetSignaturesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DoTripActionCompleted;
        
        public event System.EventHandler<GetPhoneNumbersCompletedEventArgs> GetPhoneNumbersCompleted;
        
        public event System.EventHandler<GetPhoneNumbersByEmailCompletedEventArgs> GetPhoneNumbersByEmailCompleted;
        
        public event System.EventHandler<AddNewPhoneNumberCompletedEventArgs> AddNewPhoneNumberCompleted;
        
        public event System.EventHandler<DeletePhoneNumberCompletedEventArgs> DeletePhoneNumberCompleted;
        
        public event System.EventHandler<UpdatePhoneNumberCompletedEventArgs> UpdatePhoneNumberCompleted;
        
        public event System.EventHandler<GetSettings1CompletedEventArgs> GetSettings1Completed;
        
        public event System.EventHandler<GetNotificationSettingsCompletedEventArgs> GetNotificationSettingsCompleted;
        
        public event System.EventHandler<GetAllNotificationSettingsCompletedEventArgs> GetAllNotificationSettingsCompleted;
        
        public event System.EventHandler<UpdateSettingCompletedEventArgs> UpdateSettingCompleted;
        
        public event System.EventHandler<Login1CompletedEventArgs> Login1Completed;
        
        public event System.EventHandler<UpdateMDCSVIdsCompletedEventArgs> UpdateMDCSVIdsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateEventLatLonCompleted;
        
        public event System.EventHandler<GetUrlForDefaultSignatureCompletedEventArgs> GetUrlForDefaultSignatureCompleted;
        
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> Login(out string errorMessage, out int retMDCId, out int runId, int mdcId, string forDate, string email, string run, string vehicle) {
            return base.Channel.Login(out errorMessage, out retMDCId, out runId, mdcId, forDate, email, run, vehicle);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogin(int mdcId, string forDate, string email, string run, string vehicle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(mdcId, forDate, email, run, vehicle, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> EndLogin(out string errorMessage, out int retMDCId, out int runId, System.IAsyncResult result) {
            return base.Channel.EndLogin(out errorMessage, out retMDCId, out runId, result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int mdcId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            string email = ((string)(inValues[2]));
            string run = ((string)(inValues[3]));
            string vehicle = ((string)(inValues[4]));
            return this.BeginLogin(mdcId, forDate, email, run, vehicle, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            string errorMessage;
            int retMDCId;
            int runId;
            System.Collections.ObjectModel.ObservableCollection<SchEvent> retVal = this.EndLogin(out errorMessage, out retMDCId, out runId, result);
            return new object[] {
                    errorMessage,
                    retMDCId,
                    runId,
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginAsync(int mdcId, string forDate, string email, string run, string vehicle) {
            this.LoginAsync(mdcId, forDate, email, run, vehicle, null);
        }
        
        public void LoginAsync(int mdcId, string forDate, string email, string run, string vehicle, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        mdcId,
                        forDate,
                        email,
                        run,
                        vehicle}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        public void Logoff(int mdcId, int runId, string userName) {
            base.Channel.Logoff(mdcId, runId, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogoff(int mdcId, int runId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogoff(mdcId, runId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLogoff(System.IAsyncResult result) {
            base.Channel.EndLogoff(result);
        }
        
        private System.IAsyncResult OnBeginLogoff(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int mdcId = ((int)(inValues[0]));
            int runId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginLogoff(mdcId, runId, userName, callback, asyncState);
        }
        
        private object[] OnEndLogoff(System.IAsyncResult result) {
            this.EndLogoff(result);
            return null;
        }
        
        private void OnLogoffCompleted(object state) {
            if ((this.LogoffCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoffCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoffAsync(int mdcId, int runId, string userName) {
            this.LogoffAsync(mdcId, runId, userName, null);
        }
        
        public void LogoffAsync(int mdcId, int runId, string userName, object userState) {
            if ((this.onBeginLogoffDelegate == null)) {
                this.onBeginLogoffDelegate = new BeginOperationDelegate(this.OnBeginLogoff);
            }
            if ((this.onEndLogoffDelegate == null)) {
                this.onEndLogoffDelegate = new EndOperationDelegate(this.OnEndLogoff);
            }
            if ((this.onLogoffCompletedDelegate == null)) {
                this.onLogoffCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoffCompleted);
            }
            base.InvokeAsync(this.onBeginLogoffDelegate, new object[] {
                        mdcId,
                        runId,
                        userName}, this.onEndLogoffDelegate, this.onLogoffCompletedDelegate, userState);
        }
        
        public void Hibernate(int mdcId, int runId, string userName) {
            base.Channel.Hibernate(mdcId, runId, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHibernate(int mdcId, int runId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHibernate(mdcId, runId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndHibernate(System.IAsyncResult result) {
            base.Channel.EndHibernate(result);
        }
        
        private System.IAsyncResult OnBeginHibernate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int mdcId = ((int)(inValues[0]));
            int runId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginHibernate(mdcId, runId, userName, callback, asyncState);
        }
        
        private object[] OnEndHibernate(System.IAsyncResult result) {
            this.EndHibernate(result);
            return null;
        }
        
        private void OnHibernateCompleted(object state) {
            if ((this.HibernateCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.HibernateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HibernateAsync(int mdcId, int runId, string userName) {
            this.HibernateAsync(mdcId, runId, userName, null);
        }
        
        public void HibernateAsync(int mdcId, int runId, string userName, object userState) {
            if ((this.onBeginHibernateDelegate == null)) {
                this.onBeginHibernateDelegate = new BeginOperationDelegate(this.OnBeginHibernate);
            }
            if ((this.onEndHibernateDelegate == null)) {
                this.onEndHibernateDelegate = new EndOperationDelegate(this.OnEndHibernate);
            }
            if ((this.onHibernateCompletedDelegate == null)) {
                this.onHibernateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHibernateCompleted);
            }
            base.InvokeAsync(this.onBeginHibernateDelegate, new object[] {
                        mdcId,
                        runId,
                        userName}, this.onEndHibernateDelegate, this.onHibernateCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> Ping(out string dispatchMessage, out int dispatchMessageId, GPSPing ping1) {
            return base.Channel.Ping(out dispatchMessage, out dispatchMessageId, ping1);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPing(GPSPing ping, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPing(ping, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> EndPing(out string dispatchMessage, out int dispatchMessageId, System.IAsyncResult result) {
            return base.Channel.EndPing(out dispatchMessage, out dispatchMessageId, result);
        }
        
        private System.IAsyncResult OnBeginPing(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GPSPing ping = ((GPSPing)(inValues[0]));
            return this.BeginPing(ping, callback, asyncState);
        }
        
        private object[] OnEndPing(System.IAsyncResult result) {
            string dispatchMessage;
            int dispatchMessageId;
            System.Collections.ObjectModel.ObservableCollection<SchEvent> retVal = this.EndPing(out dispatchMessage, out dispatchMessageId, result);
            return new object[] {
                    dispatchMessage,
                    dispatchMessageId,
                    retVal};
        }
        
        private void OnPingCompleted(object state) {
            if ((this.PingCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.PingCompleted(this, new PingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PingAsync(GPSPing ping) {
            this.PingAsync(ping, null);
        }
        
        public void PingAsync(GPSPing ping, object userState) {
            if ((this.onBeginPingDelegate == null)) {
                this.onBeginPingDelegate = new BeginOperationDelegate(this.OnBeginPing);
            }
            if ((this.onEndPingDelegate == null)) {
                this.onEndPingDelegate = new EndOperationDelegate(this.OnEndPing);
            }
            if ((this.onPingCompletedDelegate == null)) {
                this.onPingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPingCompleted);
            }
            base.InvokeAsync(this.onBeginPingDelegate, new object[] {
                        ping}, this.onEndPingDelegate, this.onPingCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> SendMessage(out string dispatchMessage, out int dispatchMessageId, WM7Message msg) {
            return base.Channel.SendMessage(out dispatchMessage, out dispatchMessageId, msg);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendMessage(WM7Message msg, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMessage(msg, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchEvent> EndSendMessage(out string dispatchMessage, out int dispatchMessageId, System.IAsyncResult result) {
            return base.Channel.EndSendMessage(out dispatchMessage, out dispatchMessageId, result);
        }
        
        private System.IAsyncResult OnBeginSendMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WM7Message msg = ((WM7Message)(inValues[0]));
            return this.BeginSendMessage(msg, callback, asyncState);
        }
        
        private object[] OnEndSendMessage(System.IAsyncResult result) {
            string dispatchMessage;
            int dispatchMessageId;
            System.Collections.ObjectModel.ObservableCollection<SchEvent> retVal = this.EndSendMessage(out dispatchMessage, out dispatchMessageId, result);
            return new object[] {
                    dispatchMessage,
                    dispatchMessageId,
                    retVal};
        }
        
        private void OnSendMessageCompleted(object state) {
            if ((this.SendMessageCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.SendMessageCompleted(this, new SendMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendMessageAsync(WM7Message msg) {
            this.SendMessageAsync(msg, null);
        }
        
        public void SendMessageAsync(WM7Message msg, object userState) {
            if ((this.onBeginSendMessageDelegate == null)) {
                this.onBeginSendMessageDelegate = new BeginOperationDelegate(this.OnBeginSendMessage);
            }
            if ((this.onEndSendMessageDelegate == null)) {
                this.onEndSendMessageDelegate = new EndOperationDelegate(this.OnEndSendMessage);
            }
            if ((this.onSendMessageCompletedDelegate == null)) {
                this.onSendMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendMessageCompleted);
            }
            base.InvokeAsync(this.onBeginSendMessageDelegate, new object[] {
                        msg}, this.onEndSendMessageDelegate, this.onSendMessageCompletedDelegate, userState);
        }
        
        public bool PerformSchEventAction(out string errorMsg, SchEventAction schEventAction) {
            return base.Channel.PerformSchEventAction(out errorMsg, schEventAction);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPerformSchEventAction(SchEventAction schEventAction, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPerformSchEventAction(schEventAction, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndPerformSchEventAction(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndPerformSchEventAction(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginPerformSchEventAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SchEventAction schEventAction = ((SchEventAction)(inValues[0]));
            return this.BeginPerformSchEventAction(schEventAction, callback, asyncState);
        }
        
        private object[] OnEndPerformSchEventAction(System.IAsyncResult result) {
            string errorMsg;
            bool retVal = this.EndPerformSchEventAction(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnPerformSchEventActionCompleted(object state) {
            if ((this.PerformSchEventActionCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.PerformSchEventActionCompleted(this, new PerformSchEventActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PerformSchEventActionAsync(SchEventAction schEventAction) {
            this.PerformSchEventActionAsync(schEventAction, null);
        }
        
        public void PerformSchEventActionAsync(SchEventAction schEventAction, object userState) {
            if ((this.onBeginPerformSchEventActionDelegate == null)) {
                this.onBeginPerformSchEventActionDelegate = new BeginOperationDelegate(this.OnBeginPerformSchEventAction);
            }
            if ((this.onEndPerformSchEventActionDelegate == null)) {
                this.onEndPerformSchEventActionDelegate = new EndOperationDelegate(this.OnEndPerformSchEventAction);
            }
            if ((this.onPerformSchEventActionCompletedDelegate == null)) {
                this.onPerformSchEventActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPerformSchEventActionCompleted);
            }
            base.InvokeAsync(this.onBeginPerformSchEventActionDelegate, new object[] {
                        schEventAction}, this.onEndPerformSchEventActionDelegate, this.onPerformSchEventActionCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<CannedMessage> GetCannedMessages(string userName) {
            return base.Channel.GetCannedMessages(userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCannedMessages(string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCannedMessages(userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<CannedMessage> EndGetCannedMessages(System.IAsyncResult result) {
            return base.Channel.EndGetCannedMessages(result);
        }
        
        private System.IAsyncResult OnBeginGetCannedMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            return this.BeginGetCannedMessages(userName, callback, asyncState);
        }
        
        private object[] OnEndGetCannedMessages(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<CannedMessage> retVal = this.EndGetCannedMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCannedMessagesCompleted(object state) {
            if ((this.GetCannedMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCannedMessagesCompleted(this, new GetCannedMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCannedMessagesAsync(string userName) {
            this.GetCannedMessagesAsync(userName, null);
        }
        
        public void GetCannedMessagesAsync(string userName, object userState) {
            if ((this.onBeginGetCannedMessagesDelegate == null)) {
                this.onBeginGetCannedMessagesDelegate = new BeginOperationDelegate(this.OnBeginGetCannedMessages);
            }
            if ((this.onEndGetCannedMessagesDelegate == null)) {
                this.onEndGetCannedMessagesDelegate = new EndOperationDelegate(this.OnEndGetCannedMessages);
            }
            if ((this.onGetCannedMessagesCompletedDelegate == null)) {
                this.onGetCannedMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCannedMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCannedMessagesDelegate, new object[] {
                        userName}, this.onEndGetCannedMessagesDelegate, this.onGetCannedMessagesCompletedDelegate, userState);
        }
        
        public void SendCannedMessage(DriverMessage1 message) {
            base.Channel.SendCannedMessage(message);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendCannedMessage(DriverMessage1 message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendCannedMessage(message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendCannedMessage(System.IAsyncResult result) {
            base.Channel.EndSendCannedMessage(result);
        }
        
        private System.IAsyncResult OnBeginSendCannedMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DriverMessage1 message = ((DriverMessage1)(inValues[0]));
            return this.BeginSendCannedMessage(message, callback, asyncState);
        }
        
        private object[] OnEndSendCannedMessage(System.IAsyncResult result) {
            this.EndSendCannedMessage(result);
            return null;
        }
        
        private void OnSendCannedMessageCompleted(object state) {
            if ((this.SendCannedMessageCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.SendCannedMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendCannedMessageAsync(DriverMessage1 message) {
            this.SendCannedMessageAsync(message, null);
        }
        
        public void SendCannedMessageAsync(DriverMessage1 message, object userState) {
            if ((this.onBeginSendCannedMessageDelegate == null)) {
                this.onBeginSendCannedMessageDelegate = new BeginOperationDelegate(this.OnBeginSendCannedMessage);
            }
            if ((this.onEndSendCannedMessageDelegate == null)) {
                this.onEndSendCannedMessageDelegate = new EndOperationDelegate(this.OnEndSendCannedMessage);
            }
            if ((this.onSendCannedMessageCompletedDelegate == null)) {
                this.onSendCannedMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendCannedMessageCompleted);
            }
            base.InvokeAsync(this.onBeginSendCannedMessageDelegate, new object[] {
                        message}, this.onEndSendCannedMessageDelegate, this.onSendCannedMessageCompletedDelegate, userState);
        }
        
        public Tomorrow GetTomorrow(string userName, string strTomorrowDate) {
            return base.Channel.GetTomorrow(userName, strTomorrowDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTomorrow(string userName, string strTomorrowDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTomorrow(userName, strTomorrowDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Tomorrow EndGetTomorrow(System.IAsyncResult result) {
            return base.Channel.EndGetTomorrow(result);
        }
        
        private System.IAsyncResult OnBeginGetTomorrow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string strTomorrowDate = ((string)(inValues[1]));
            return this.BeginGetTomorrow(userName, strTomorrowDate, callback, asyncState);
        }
        
        private object[] OnEndGetTomorrow(System.IAsyncResult result) {
            Tomorrow retVal = this.EndGetTomorrow(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTomorrowCompleted(object state) {
            if ((this.GetTomorrowCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTomorrowCompleted(this, new GetTomorrowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTomorrowAsync(string userName, string strTomorrowDate) {
            this.GetTomorrowAsync(userName, strTomorrowDate, null);
        }
        
        public void GetTomorrowAsync(string userName, string strTomorrowDate, object userState) {
            if ((this.onBeginGetTomorrowDelegate == null)) {
                this.onBeginGetTomorrowDelegate = new BeginOperationDelegate(this.OnBeginGetTomorrow);
            }
            if ((this.onEndGetTomorrowDelegate == null)) {
                this.onEndGetTomorrowDelegate = new EndOperationDelegate(this.OnEndGetTomorrow);
            }
            if ((this.onGetTomorrowCompletedDelegate == null)) {
                this.onGetTomorrowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTomorrowCompleted);
            }
            base.InvokeAsync(this.onBeginGetTomorrowDelegate, new object[] {
                        userName,
                        strTomorrowDate}, this.onEndGetTomorrowDelegate, this.onGetTomorrowCompletedDelegate, userState);
        }
        
        public bool SaveSignature(out string errorString, Signature sig) {
            return base.Channel.SaveSignature(out errorString, sig);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveSignature(Signature sig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveSignature(sig, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveSignature(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndSaveSignature(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginSaveSignature(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Signature sig = ((Signature)(inValues[0]));
            return this.BeginSaveSignature(sig, callback, asyncState);
        }
        
        private object[] OnEndSaveSignature(System.IAsyncResult result) {
            string errorString;
            bool retVal = this.EndSaveSignature(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnSaveSignatureCompleted(object state) {
            if ((this.SaveSignatureCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveSignatureCompleted(this, new SaveSignatureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveSignatureAsync(Signature sig) {
            this.SaveSignatureAsync(sig, null);
        }
        
        public void SaveSignatureAsync(Signature sig, object userState) {
            if ((this.onBeginSaveSignatureDelegate == null)) {
                this.onBeginSaveSignatureDelegate = new BeginOperationDelegate(this.OnBeginSaveSignature);
            }
            if ((this.onEndSaveSignatureDelegate == null)) {
                this.onEndSaveSignatureDelegate = new EndOperationDelegate(this.OnEndSaveSignature);
            }
            if ((this.onSaveSignatureCompletedDelegate == null)) {
                this.onSaveSignatureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveSignatureCompleted);
            }
            base.InvokeAsync(this.onBeginSaveSignatureDelegate, new object[] {
                        sig}, this.onEndSaveSignatureDelegate, this.onSaveSignatureCompletedDelegate, userState);
        }
        
        public bool SaveDefaultPassengerSignature(out string errorMessage, string token, int scheduleViewerClientId, Signature signature) {
            return base.Channel.SaveDefaultPassengerSignature(out errorMessage, token, scheduleViewerClientId, signature);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveDefaultPassengerSignature(string token, int scheduleViewerClientId, Signature signature, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveDefaultPassengerSignature(token, scheduleViewerClientId, signature, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveDefaultPassengerSignature(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndSaveDefaultPassengerSignature(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginSaveDefaultPassengerSignature(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            Signature signature = ((Signature)(inValues[2]));
            return this.BeginSaveDefaultPassengerSignature(token, scheduleViewerClientId, signature, callback, asyncState);
        }
        
        private object[] OnEndSaveDefaultPassengerSignature(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndSaveDefaultPassengerSignature(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnSaveDefaultPassengerSignatureCompleted(object state) {
            if ((this.SaveDefaultPassengerSignatureCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveDefaultPassengerSignatureCompleted(this, new SaveDefaultPassengerSignatureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveDefaultPassengerSignatureAsync(string token, int scheduleViewerClientId, Signature signature) {
            this.SaveDefaultPassengerSignatureAsync(token, scheduleViewerClientId, signature, null);
        }
        
        public void SaveDefaultPassengerSignatureAsync(string token, int scheduleViewerClientId, Signature signature, object userState) {
            if ((this.onBeginSaveDefaultPassengerSignatureDelegate == null)) {
                this.onBeginSaveDefaultPassengerSignatureDelegate = new BeginOperationDelegate(this.OnBeginSaveDefaultPassengerSignature);
            }
            if ((this.onEndSaveDefaultPassengerSignatureDelegate == null)) {
                this.onEndSaveDefaultPassengerSignatureDelegate = new EndOperationDelegate(this.OnEndSaveDefaultPassengerSignature);
            }
            if ((this.onSaveDefaultPassengerSignatureCompletedDelegate == null)) {
                this.onSaveDefaultPassengerSignatureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveDefaultPassengerSignatureCompleted);
            }
            base.InvokeAsync(this.onBeginSaveDefaultPassengerSignatureDelegate, new object[] {
                        token,
                        scheduleViewerClientId,
                        signature}, this.onEndSaveDefaultPassengerSignatureDelegate, this.onSaveDefaultPassengerSignatureCompletedDelegate, userState);
        }
        
        public Signature GetSignature(int svClientId, System.Guid tripGUID) {
            return base.Channel.GetSignature(svClientId, tripGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSignature(int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSignature(svClientId, tripGUID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Signature EndGetSignature(System.IAsyncResult result) {
            return base.Channel.EndGetSignature(result);
        }
        
        private System.IAsyncResult OnBeginGetSignature(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid tripGUID = ((System.Guid)(inValues[1]));
            return this.BeginGetSignature(svClientId, tripGUID, callback, asyncState);
        }
        
        private object[] OnEndGetSignature(System.IAsyncResult result) {
            Signature retVal = this.EndGetSignature(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSignatureCompleted(object state) {
            if ((this.GetSignatureCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSignatureCompleted(this, new GetSignatureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSignatureAsync(int svClientId, System.Guid tripGUID) {
            this.GetSignatureAsync(svClientId, tripGUID, null);
        }
        
        public void GetSignatureAsync(int svClientId, System.Guid tripGUID, object userState) {
            if ((this.onBeginGetSignatureDelegate == null)) {
                this.onBeginGetSignatureDelegate = new BeginOperationDelegate(this.OnBeginGetSignature);
            }
            if ((this.onEndGetSignatureDelegate == null)) {
                this.onEndGetSignatureDelegate = new EndOperationDelegate(this.OnEndGetSignature);
            }
            if ((this.onGetSignatureCompletedDelegate == null)) {
                this.onGetSignatureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSignatureCompleted);
            }
            base.InvokeAsync(this.onBeginGetSignatureDelegate, new object[] {
                        svClientId,
                        tripGUID}, this.onEndGetSignatureDelegate, this.onGetSignatureCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Signature> GetSignatures(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID) {
            return base.Channel.GetSignatures(svClientId, tripGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSignatures(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSignatures(svClientId, tripGUID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Signature> EndGetSignatures(System.IAsyncResult result) {
            return base.Channel.EndGetSignatures(result);
        }
        
        private System.IAsyncResult OnBeginGetSignatures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            return this.BeginGetSignatures(svClientId, tripGUID, callback, asyncState);
        }
        
        private object[] OnEndGetSignatures(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Signature> retVal = this.EndGetSignatures(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSignaturesCompleted(object state) {
            if ((this.GetSignaturesCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSignaturesCompleted(this, new GetSignaturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSignaturesAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID) {
            this.GetSignaturesAsync(svClientId, tripGUID, null);
        }
        
        public void GetSignaturesAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID, object userState) {
            if ((this.onBeginGetSignaturesDelegate == null)) {
                this.onBeginGetSignaturesDelegate = new BeginOperationDelegate(this.OnBeginGetSignatures);
            }
            if ((this.onEndGetSignaturesDelegate == null)) {
                this.onEndGetSignaturesDelegate = new EndOperationDelegate(this.OnEndGetSignatures);
            }
            if ((this.onGetSignaturesCompletedDelegate == null)) {
                this.onGetSignaturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSignaturesCompleted);
            }
            base.InvokeAsync(this.onBeginGetSignaturesDelegate, new object[] {
                        svClientId,
                        tripGUID}, this.onEndGetSignaturesDelegate, this.onGetSignaturesCompletedDelegate, userState);
        }
        
        public void DoTripAction(TripAction tripAction) {
            base.Channel.DoTripAction(tripAction);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoTripAction(TripAction tripAction, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoTripAction(tripAction, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDoTripAction(System.IAsyncResult result) {
            base.Channel.EndDoTripAction(result);
        }
        
        private System.IAsyncResult OnBeginDoTripAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TripAction tripAction = ((TripAction)(inValues[0]));
            return this.BeginDoTripAction(tripAction, callback, asyncState);
        }
        
        private object[] OnEndDoTripAction(System.IAsyncResult result) {
            this.EndDoTripAction(result);
            return null;
        }
        
        private void OnDoTripActionCompleted(object state) {
            if ((this.DoTripActionCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.DoTripActionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DoTripActionAsync(TripAction tripAction) {
            this.DoTripActionAsync(tripAction, null);
        }
        
        public void DoTripActionAsync(TripAction tripAction, object userState) {
            if ((this.onBeginDoTripActionDelegate == null)) {
                this.onBeginDoTripActionDelegate = new BeginOperationDelegate(this.OnBeginDoTripAction);
            }
            if ((this.onEndDoTripActionDelegate == null)) {
                this.onEndDoTripActionDelegate = new EndOperationDelegate(this.OnEndDoTripAction);
            }
            if ((this.onDoTripActionCompletedDelegate == null)) {
                this.onDoTripActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoTripActionCompleted);
            }
            base.InvokeAsync(this.onBeginDoTripActionDelegate, new object[] {
                        tripAction}, this.onEndDoTripActionDelegate, this.onDoTripActionCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<PhoneNumber> GetPhoneNumbers(int svClientId, PhoneNumberType phoneNumberType) {
            return base.Channel.GetPhoneNumbers(svClientId, phoneNumberType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPhoneNumbers(int svClientId, PhoneNumberType phoneNumberType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPhoneNumbers(svClientId, phoneNumberType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<PhoneNumber> EndGetPhoneNumbers(System.IAsyncResult result) {
            return base.Channel.EndGetPhoneNumbers(result);
        }
        
        private System.IAsyncResult OnBeginGetPhoneNumbers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            PhoneNumberType phoneNumberType = ((PhoneNumberType)(inValues[1]));
            return this.BeginGetPhoneNumbers(svClientId, phoneNumberType, callback, asyncState);
        }
        
        private object[] OnEndGetPhoneNumbers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PhoneNumber> retVal = this.EndGetPhoneNumbers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPhoneNumbersCompleted(object state) {
            if ((this.GetPhoneNumbersCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPhoneNumbersCompleted(this, new GetPhoneNumbersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPhoneNumbersAsync(int svClientId, PhoneNumberType phoneNumberType) {
            this.GetPhoneNumbersAsync(svClientId, phoneNumberType, null);
        }
        
        public void GetPhoneNumbersAsync(int svClientId, PhoneNumberType phoneNumberType, object userState) {
            if ((this.onBeginGetPhoneNumbersDelegate == null)) {
                this.onBeginGetPhoneNumbersDelegate = new BeginOperationDelegate(this.OnBeginGetPhoneNumbers);
            }
            if ((this.onEndGetPhoneNumbersDelegate == null)) {
                this.onEndGetPhoneNumbersDelegate = new EndOperationDelegate(this.OnEndGetPhoneNumbers);
            }
            if ((this.onGetPhoneNumbersCompletedDelegate == null)) {
                this.onGetPhoneNumbersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPhoneNumbersCompleted);
            }
            base.InvokeAsync(this.onBeginGetPhoneNumbersDelegate, new object[] {
                        svClientId,
                        phoneNumberType}, this.onEndGetPhoneNumbersDelegate, this.onGetPhoneNumbersCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<PhoneNumber> GetPhoneNumbersByEmail(string email) {
            return base.Channel.GetPhoneNumbersByEmail(email);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPhoneNumbersByEmail(string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPhoneNumbersByEmail(email, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<PhoneNumber> EndGetPhoneNumbersByEmail(System.IAsyncResult result) {
            return base.Channel.EndGetPhoneNumbersByEmail(result);
        }
        
        private System.IAsyncResult OnBeginGetPhoneNumbersByEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            return this.BeginGetPhoneNumbersByEmail(email, callback, asyncState);
        }
        
        private object[] OnEndGetPhoneNumbersByEmail(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PhoneNumber> retVal = this.EndGetPhoneNumbersByEmail(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPhoneNumbersByEmailCompleted(object state) {
            if ((this.GetPhoneNumbersByEmailCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPhoneNumbersByEmailCompleted(this, new GetPhoneNumbersByEmailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPhoneNumbersByEmailAsync(string email) {
            this.GetPhoneNumbersByEmailAsync(email, null);
        }
        
        public void GetPhoneNumbersByEmailAsync(string email, object userState) {
            if ((this.onBeginGetPhoneNumbersByEmailDelegate == null)) {
                this.onBeginGetPhoneNumbersByEmailDelegate = new BeginOperationDelegate(this.OnBeginGetPhoneNumbersByEmail);
            }
            if ((this.onEndGetPhoneNumbersByEmailDelegate == null)) {
                this.onEndGetPhoneNumbersByEmailDelegate = new EndOperationDelegate(this.OnEndGetPhoneNumbersByEmail);
            }
            if ((this.onGetPhoneNumbersByEmailCompletedDelegate == null)) {
                this.onGetPhoneNumbersByEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPhoneNumbersByEmailCompleted);
            }
            base.InvokeAsync(this.onBeginGetPhoneNumbersByEmailDelegate, new object[] {
                        email}, this.onEndGetPhoneNumbersByEmailDelegate, this.onGetPhoneNumbersByEmailCompletedDelegate, userState);
        }
        
        public bool AddNewPhoneNumber(out string errorMessage, int svClientId, PhoneNumber phoneNumberToAdd) {
            return base.Channel.AddNewPhoneNumber(out errorMessage, svClientId, phoneNumberToAdd);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewPhoneNumber(int svClientId, PhoneNumber phoneNumberToAdd, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewPhoneNumber(svClientId, phoneNumberToAdd, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewPhoneNumber(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndAddNewPhoneNumber(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginAddNewPhoneNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            PhoneNumber phoneNumberToAdd = ((PhoneNumber)(inValues[1]));
            return this.BeginAddNewPhoneNumber(svClientId, phoneNumberToAdd, callback, asyncState);
        }
        
        private object[] OnEndAddNewPhoneNumber(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndAddNewPhoneNumber(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnAddNewPhoneNumberCompleted(object state) {
            if ((this.AddNewPhoneNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewPhoneNumberCompleted(this, new AddNewPhoneNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewPhoneNumberAsync(int svClientId, PhoneNumber phoneNumberToAdd) {
            this.AddNewPhoneNumberAsync(svClientId, phoneNumberToAdd, null);
        }
        
        public void AddNewPhoneNumberAsync(int svClientId, PhoneNumber phoneNumberToAdd, object userState) {
            if ((this.onBeginAddNewPhoneNumberDelegate == null)) {
                this.onBeginAddNewPhoneNumberDelegate = new BeginOperationDelegate(this.OnBeginAddNewPhoneNumber);
            }
            if ((this.onEndAddNewPhoneNumberDelegate == null)) {
                this.onEndAddNewPhoneNumberDelegate = new EndOperationDelegate(this.OnEndAddNewPhoneNumber);
            }
            if ((this.onAddNewPhoneNumberCompletedDelegate == null)) {
                this.onAddNewPhoneNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewPhoneNumberCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewPhoneNumberDelegate, new object[] {
                        svClientId,
                        phoneNumberToAdd}, this.onEndAddNewPhoneNumberDelegate, this.onAddNewPhoneNumberCompletedDelegate, userState);
        }
        
        public bool DeletePhoneNumber(out string errorMessage, int svClientId, System.Guid phoneNumberId) {
            return base.Channel.DeletePhoneNumber(out errorMessage, svClientId, phoneNumberId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeletePhoneNumber(int svClientId, System.Guid phoneNumberId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeletePhoneNumber(svClientId, phoneNumberId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeletePhoneNumber(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndDeletePhoneNumber(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginDeletePhoneNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid phoneNumberId = ((System.Guid)(inValues[1]));
            return this.BeginDeletePhoneNumber(svClientId, phoneNumberId, callback, asyncState);
        }
        
        private object[] OnEndDeletePhoneNumber(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndDeletePhoneNumber(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnDeletePhoneNumberCompleted(object state) {
            if ((this.DeletePhoneNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.DeletePhoneNumberCompleted(this, new DeletePhoneNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeletePhoneNumberAsync(int svClientId, System.Guid phoneNumberId) {
            this.DeletePhoneNumberAsync(svClientId, phoneNumberId, null);
        }
        
        public void DeletePhoneNumberAsync(int svClientId, System.Guid phoneNumberId, object userState) {
            if ((this.onBeginDeletePhoneNumberDelegate == null)) {
                this.onBeginDeletePhoneNumberDelegate = new BeginOperationDelegate(this.OnBeginDeletePhoneNumber);
            }
            if ((this.onEndDeletePhoneNumberDelegate == null)) {
                this.onEndDeletePhoneNumberDelegate = new EndOperationDelegate(this.OnEndDeletePhoneNumber);
            }
            if ((this.onDeletePhoneNumberCompletedDelegate == null)) {
                this.onDeletePhoneNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeletePhoneNumberCompleted);
            }
            base.InvokeAsync(this.onBeginDeletePhoneNumberDelegate, new object[] {
                        svClientId,
                        phoneNumberId}, this.onEndDeletePhoneNumberDelegate, this.onDeletePhoneNumberCompletedDelegate, userState);
        }
        
        public bool UpdatePhoneNumber(out string errorMessage, int svClientId, PhoneNumber phoneNumberToUpdate) {
            return base.Channel.UpdatePhoneNumber(out errorMessage, svClientId, phoneNumberToUpdate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdatePhoneNumber(int svClientId, PhoneNumber phoneNumberToUpdate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePhoneNumber(svClientId, phoneNumberToUpdate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdatePhoneNumber(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdatePhoneNumber(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginUpdatePhoneNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            PhoneNumber phoneNumberToUpdate = ((PhoneNumber)(inValues[1]));
            return this.BeginUpdatePhoneNumber(svClientId, phoneNumberToUpdate, callback, asyncState);
        }
        
        private object[] OnEndUpdatePhoneNumber(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndUpdatePhoneNumber(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnUpdatePhoneNumberCompleted(object state) {
            if ((this.UpdatePhoneNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePhoneNumberCompleted(this, new UpdatePhoneNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdatePhoneNumberAsync(int svClientId, PhoneNumber phoneNumberToUpdate) {
            this.UpdatePhoneNumberAsync(svClientId, phoneNumberToUpdate, null);
        }
        
        public void UpdatePhoneNumberAsync(int svClientId, PhoneNumber phoneNumberToUpdate, object userState) {
            if ((this.onBeginUpdatePhoneNumberDelegate == null)) {
                this.onBeginUpdatePhoneNumberDelegate = new BeginOperationDelegate(this.OnBeginUpdatePhoneNumber);
            }
            if ((this.onEndUpdatePhoneNumberDelegate == null)) {
                this.onEndUpdatePhoneNumberDelegate = new EndOperationDelegate(this.OnEndUpdatePhoneNumber);
            }
            if ((this.onUpdatePhoneNumberCompletedDelegate == null)) {
                this.onUpdatePhoneNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePhoneNumberCompleted);
            }
            base.InvokeAsync(this.onBeginUpdatePhoneNumberDelegate, new object[] {
                        svClientId,
                        phoneNumberToUpdate}, this.onEndUpdatePhoneNumberDelegate, this.onUpdatePhoneNumberCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Setting1> GetSettings1(int svClientId) {
            return base.Channel.GetSettings1(svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSettings1(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettings1(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetSettings1(System.IAsyncResult result) {
            return base.Channel.EndGetSettings1(result);
        }
        
        private System.IAsyncResult OnBeginGetSettings1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetSettings1(svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetSettings1(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Setting1> retVal = this.EndGetSettings1(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSettings1Completed(object state) {
            if ((this.GetSettings1Completed != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSettings1Completed(this, new GetSettings1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSettings1Async(int svClientId) {
            this.GetSettings1Async(svClientId, null);
        }
        
        public void GetSettings1Async(int svClientId, object userState) {
            if ((this.onBeginGetSettings1Delegate == null)) {
                this.onBeginGetSettings1Delegate = new BeginOperationDelegate(this.OnBeginGetSettings1);
            }
            if ((this.onEndGetSettings1Delegate == null)) {
                this.onEndGetSettings1Delegate = new EndOperationDelegate(this.OnEndGetSettings1);
            }
            if ((this.onGetSettings1CompletedDelegate == null)) {
                this.onGetSettings1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettings1Completed);
            }
            base.InvokeAsync(this.onBeginGetSettings1Delegate, new object[] {
                        svClientId}, this.onEndGetSettings1Delegate, this.onGetSettings1CompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Setting1> GetNotificationSettings(int svClientId) {
            return base.Channel.GetNotificationSettings(svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNotificationSettings(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNotificationSettings(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetNotificationSettings(System.IAsyncResult result) {
            return base.Channel.EndGetNotificationSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetNotificationSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetNotificationSettings(svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetNotificationSettings(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Setting1> retVal = this.EndGetNotificationSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNotificationSettingsCompleted(object state) {
            if ((this.GetNotificationSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNotificationSettingsCompleted(this, new GetNotificationSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNotificationSettingsAsync(int svClientId) {
            this.GetNotificationSettingsAsync(svClientId, null);
        }
        
        public void GetNotificationSettingsAsync(int svClientId, object userState) {
            if ((this.onBeginGetNotificationSettingsDelegate == null)) {
                this.onBeginGetNotificationSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetNotificationSettings);
            }
            if ((this.onEndGetNotificationSettingsDelegate == null)) {
                this.onEndGetNotificationSettingsDelegate = new EndOperationDelegate(this.OnEndGetNotificationSettings);
            }
            if ((this.onGetNotificationSettingsCompletedDelegate == null)) {
                this.onGetNotificationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNotificationSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetNotificationSettingsDelegate, new object[] {
                        svClientId}, this.onEndGetNotificationSettingsDelegate, this.onGetNotificationSettingsCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Setting1> GetAllNotificationSettings(int svClientId) {
            return base.Channel.GetAllNotificationSettings(svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllNotificationSettings(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllNotificationSettings(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetAllNotificationSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAllNotificationSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetAllNotificationSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetAllNotificationSettings(svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetAllNotificationSettings(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Setting1> retVal = this.EndGetAllNotificationSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllNotificationSettingsCompleted(object state) {
            if ((this.GetAllNotificationSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllNotificationSettingsCompleted(this, new GetAllNotificationSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllNotificationSettingsAsync(int svClientId) {
            this.GetAllNotificationSettingsAsync(svClientId, null);
        }
        
        public void GetAllNotificationSettingsAsync(int svClientId, object userState) {
            if ((this.onBeginGetAllNotificationSettingsDelegate == null)) {
                this.onBeginGetAllNotificationSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetAllNotificationSettings);
            }
            if ((this.onEndGetAllNotificationSettingsDelegate == null)) {
                this.onEndGetAllNotificationSettingsDelegate = new EndOperationDelegate(this.OnEndGetAllNotificationSettings);
            }
            if ((this.onGetAllNotificationSettingsCompletedDelegate == null)) {
                this.onGetAllNotificationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllNotificationSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllNotificationSettingsDelegate, new object[] {
                        svClientId}, this.onEndGetAllNotificationSettingsDelegate, this.onGetAllNotificationSettingsCompletedDelegate, userState);
        }
        
        public bool UpdateSetting(out string errorMsg, int svClientId, string userName, Setting1 mySetting) {
            return base.Channel.UpdateSetting(out errorMsg, svClientId, userName, mySetting);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSetting(int svClientId, string userName, Setting1 mySetting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSetting(svClientId, userName, mySetting, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateSetting(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateSetting(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginUpdateSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string userName = ((string)(inValues[1]));
            Setting1 mySetting = ((Setting1)(inValues[2]));
            return this.BeginUpdateSetting(svClientId, userName, mySetting, callback, asyncState);
        }
        
        private object[] OnEndUpdateSetting(System.IAsyncResult result) {
            string errorMsg;
            bool retVal = this.EndUpdateSetting(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnUpdateSettingCompleted(object state) {
            if ((this.UpdateSettingCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSettingCompleted(this, new UpdateSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSettingAsync(int svClientId, string userName, Setting1 mySetting) {
            this.UpdateSettingAsync(svClientId, userName, mySetting, null);
        }
        
        public void UpdateSettingAsync(int svClientId, string userName, Setting1 mySetting, object userState) {
            if ((this.onBeginUpdateSettingDelegate == null)) {
                this.onBeginUpdateSettingDelegate = new BeginOperationDelegate(this.OnBeginUpdateSetting);
            }
            if ((this.onEndUpdateSettingDelegate == null)) {
                this.onEndUpdateSettingDelegate = new EndOperationDelegate(this.OnEndUpdateSetting);
            }
            if ((this.onUpdateSettingCompletedDelegate == null)) {
                this.onUpdateSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSettingCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateSettingDelegate, new object[] {
                        svClientId,
                        userName,
                        mySetting}, this.onEndUpdateSettingDelegate, this.onUpdateSettingCompletedDelegate, userState);
        }
        
        public LoginResponse Login1(int mdcId, string forDate, string email, string run, string vehicle) {
            return base.Channel.Login1(mdcId, forDate, email, run, vehicle);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogin1(int mdcId, string forDate, string email, string run, string vehicle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin1(mdcId, forDate, email, run, vehicle, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LoginResponse EndLogin1(System.IAsyncResult result) {
            return base.Channel.EndLogin1(result);
        }
        
        private System.IAsyncResult OnBeginLogin1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int mdcId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            string email = ((string)(inValues[2]));
            string run = ((string)(inValues[3]));
            string vehicle = ((string)(inValues[4]));
            return this.BeginLogin1(mdcId, forDate, email, run, vehicle, callback, asyncState);
        }
        
        private object[] OnEndLogin1(System.IAsyncResult result) {
            LoginResponse retVal = this.EndLogin1(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLogin1Completed(object state) {
            if ((this.Login1Completed != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.Login1Completed(this, new Login1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void Login1Async(int mdcId, string forDate, string email, string run, string vehicle) {
            this.Login1Async(mdcId, forDate, email, run, vehicle, null);
        }
        
        public void Login1Async(int mdcId, string forDate, string email, string run, string vehicle, object userState) {
            if ((this.onBeginLogin1Delegate == null)) {
                this.onBeginLogin1Delegate = new BeginOperationDelegate(this.OnBeginLogin1);
            }
            if ((this.onEndLogin1Delegate == null)) {
                this.onEndLogin1Delegate = new EndOperationDelegate(this.OnEndLogin1);
            }
            if ((this.onLogin1CompletedDelegate == null)) {
                this.onLogin1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogin1Completed);
            }
            base.InvokeAsync(this.onBeginLogin1Delegate, new object[] {
                        mdcId,
                        forDate,
                        email,
                        run,
                        vehicle}, this.onEndLogin1Delegate, this.onLogin1CompletedDelegate, userState);
        }
        
        public bool UpdateMDCSVIds(out string errorMessage, int svClientId) {
            return base.Channel.UpdateMDCSVIds(out errorMessage, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateMDCSVIds(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMDCSVIds(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateMDCSVIds(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateMDCSVIds(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginUpdateMDCSVIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginUpdateMDCSVIds(svClientId, callback, asyncState);
        }
        
        private object[] OnEndUpdateMDCSVIds(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndUpdateMDCSVIds(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnUpdateMDCSVIdsCompleted(object state) {
            if ((this.UpdateMDCSVIdsCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMDCSVIdsCompleted(this, new UpdateMDCSVIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateMDCSVIdsAsync(int svClientId) {
            this.UpdateMDCSVIdsAsync(svClientId, null);
        }
        
        public void UpdateMDCSVIdsAsync(int svClientId, object userState) {
            if ((this.onBeginUpdateMDCSVIdsDelegate == null)) {
                this.onBeginUpdateMDCSVIdsDelegate = new BeginOperationDelegate(this.OnBeginUpdateMDCSVIds);
            }
            if ((this.onEndUpdateMDCSVIdsDelegate == null)) {
                this.onEndUpdateMDCSVIdsDelegate = new EndOperationDelegate(this.OnEndUpdateMDCSVIds);
            }
            if ((this.onUpdateMDCSVIdsCompletedDelegate == null)) {
                this.onUpdateMDCSVIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMDCSVIdsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateMDCSVIdsDelegate, new object[] {
                        svClientId}, this.onEndUpdateMDCSVIdsDelegate, this.onUpdateMDCSVIdsCompletedDelegate, userState);
        }
        
        public void UpdateEventLatLon(string token, int svClientId, int serviceId, double lon, double lat) {
            base.Channel.UpdateEventLatLon(token, svClientId, serviceId, lon, lat);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEventLatLon(string token, int svClientId, int serviceId, double lon, double lat, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateEventLatLon(token, svClientId, serviceId, lon, lat, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateEventLatLon(System.IAsyncResult result) {
            base.Channel.EndUpdateEventLatLon(result);
        }
        
        private System.IAsyncResult OnBeginUpdateEventLatLon(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceId = ((int)(inValues[2]));
            double lon = ((double)(inValues[3]));
            double lat = ((double)(inValues[4]));
            return this.BeginUpdateEventLatLon(token, svClientId, serviceId, lon, lat, callback, asyncState);
        }
        
        private object[] OnEndUpdateEventLatLon(System.IAsyncResult result) {
            this.EndUpdateEventLatLon(result);
            return null;
        }
        
        private void OnUpdateEventLatLonCompleted(object state) {
            if ((this.UpdateEventLatLonCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEventLatLonCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateEventLatLonAsync(string token, int svClientId, int serviceId, double lon, double lat) {
            this.UpdateEventLatLonAsync(token, svClientId, serviceId, lon, lat, null);
        }
        
        public void UpdateEventLatLonAsync(string token, int svClientId, int serviceId, double lon, double lat, object userState) {
            if ((this.onBeginUpdateEventLatLonDelegate == null)) {
                this.onBeginUpdateEventLatLonDelegate = new BeginOperationDelegate(this.OnBeginUpdateEventLatLon);
            }
            if ((this.onEndUpdateEventLatLonDelegate == null)) {
                this.onEndUpdateEventLatLonDelegate = new EndOperationDelegate(this.OnEndUpdateEventLatLon);
            }
            if ((this.onUpdateEventLatLonCompletedDelegate == null)) {
                this.onUpdateEventLatLonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEventLatLonCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateEventLatLonDelegate, new object[] {
                        token,
                        svClientId,
                        serviceId,
                        lon,
                        lat}, this.onEndUpdateEventLatLonDelegate, this.onUpdateEventLatLonCompletedDelegate, userState);
        }
        
        public string GetUrlForDefaultSignature(string token, int scheduleViewerClientId) {
            return base.Channel.GetUrlForDefaultSignature(token, scheduleViewerClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUrlForDefaultSignature(string token, int scheduleViewerClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUrlForDefaultSignature(token, scheduleViewerClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetUrlForDefaultSignature(System.IAsyncResult result) {
            return base.Channel.EndGetUrlForDefaultSignature(result);
        }
        
        private System.IAsyncResult OnBeginGetUrlForDefaultSignature(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            return this.BeginGetUrlForDefaultSignature(token, scheduleViewerClientId, callback, asyncState);
        }
        
        private object[] OnEndGetUrlForDefaultSignature(System.IAsyncResult result) {
            string retVal = this.EndGetUrlForDefaultSignature(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUrlForDefaultSignatureCompleted(object state) {
            if ((this.GetUrlForDefaultSignatureCompleted != null)) {
                System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUrlForDefaultSignatureCompleted(this, new GetUrlForDefaultSignatureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUrlForDefaultSignatureAsync(string token, int scheduleViewerClientId) {
            this.GetUrlForDefaultSignatureAsync(token, scheduleViewerClientId, null);
        }
        
        public void GetUrlForDefaultSignatureAsync(string token, int scheduleViewerClientId, object userState) {
            if ((this.onBeginGetUrlForDefaultSignatureDelegate == null)) {
                this.onBeginGetUrlForDefaultSignatureDelegate = new BeginOperationDelegate(this.OnBeginGetUrlForDefaultSignature);
            }
            if ((this.onEndGetUrlForDefaultSignatureDelegate == null)) {
                this.onEndGetUrlForDefaultSignatureDelegate = new EndOperationDelegate(this.OnEndGetUrlForDefaultSignature);
            }
            if ((this.onGetUrlForDefaultSignatureCompletedDelegate == null)) {
                this.onGetUrlForDefaultSignatureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUrlForDefaultSignatureCompleted);
            }
            base.InvokeAsync(this.onBeginGetUrlForDefaultSignatureDelegate, new object[] {
                        token,
                        scheduleViewerClientId}, this.onEndGetUrlForDefaultSignatureDelegate, this.onGetUrlForDefaultSignatureCompletedDelegate, userState);
        }
    }
}
