namespace CymeVel.ReportService {
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Same lazy-delegate pattern as the other Async methods. token and svClientId are packed
        /// at indices 0 and 1 for OnBeginGetSmsUsagePerPhoneNumber.
        /// </summary>
        public void GetSmsUsagePerPhoneNumberAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetSmsUsagePerPhoneNumberDelegate == null)) {
                this.onBeginGetSmsUsagePerPhoneNumberDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetSmsUsagePerPhoneNumber);
            }
            if ((this.onEndGetSmsUsagePerPhoneNumberDelegate == null)) {
                this.onEndGetSmsUsagePerPhoneNumberDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetSmsUsagePerPhoneNumber);
            }
            if ((this.onGetSmsUsagePerPhoneNumberCompletedDelegate == null)) {
                this.onGetSmsUsagePerPhoneNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSmsUsagePerPhoneNumberCompleted);
            }
            // userState travels unchanged to the completed event. It is not passed to the service.
            base.InvokeAsync(this.onBeginGetSmsUsagePerPhoneNumberDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetSmsUsagePerPhoneNumberDelegate, this.onGetSmsUsagePerPhoneNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the reply arrives. errorMsg and the returned collection both come from that
        /// single reply.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationSchedule> GetNotificationSchedules(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetNotificationSchedules(out errorMsg, token, svClientId);
        }
        
        /// <summary>
        /// Begin and End form the APM pair for this operation. They are marked Advanced so that
        /// default IntelliSense lists hide them. EndGetNotificationSchedules must receive the
        /// IAsyncResult returned by this Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNotificationSchedules(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNotificationSchedules(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationSchedule> EndGetNotificationSchedules(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetNotificationSchedules(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginGetNotificationSchedules(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetNotificationSchedules(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// errorMsg goes first and the collection second. This array becomes e.Results for
        /// GetNotificationSchedulesCompletedEventArgs, so reordering it changes which value each
        /// index of Results holds.
        /// </summary>
        private object[] OnEndGetNotificationSchedules(System.IAsyncResult result) {
            // The starting value is always replaced by the out argument of the End call below;
            // only that value is returned.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationSchedule> retVal = this.EndGetNotificationSchedules(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback given to InvokeAsync, which posts it to the
        /// synchronization context captured when the Async method was called, such as a UI thread.
        /// With no subscriber, the results, any Error and the Cancelled flag are dropped without
        /// being reported anywhere.
        /// </summary>
        private void OnGetNotificationSchedulesCompleted(object state) {
            if ((this.GetNotificationSchedulesCompleted != null)) {
                // ClientBase hands its own InvokeAsyncCompletedEventArgs in as the state object.
                // The cast holds only because this method is used solely as the completion
                // callback of InvokeAsync.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNotificationSchedulesCompleted(this, new GetNotificationSchedulesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so the completed event reports null as UserState. Callers that
        /// need to tell overlapping calls apart must use the overload that takes one.
        /// </summary>
        public void GetNotificationSchedulesAsync(string token, int svClientId) {
            this.GetNotificationSchedulesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// The three delegates are created on first use and kept in fields, so later calls on this
        /// client reuse them instead of allocating new ones. InvokeAsync runs the begin delegate
        /// with the packed arguments, then the end delegate when the reply arrives, then the
        /// completion callback.
        /// </summary>
        public void GetNotificationSchedulesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetNotificationSchedulesDelegate == null)) {
                this.onBeginGetNotificationSchedulesDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetNotificationSchedules);
            }
            if ((this.onEndGetNotificationSchedulesDelegate == null)) {
                this.onEndGetNotificationSchedulesDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetNotificationSchedules);
            }
            if ((this.onGetNotificationSchedulesCompletedDelegate == null)) {
                this.onGetNotificationSchedulesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNotificationSchedulesCompleted);
            }
            // This array is the contract with OnBeginGetNotificationSchedules: token at 0,
            // svClientId at 1. A missing element would fail with IndexOutOfRangeException when the
            // begin delegate runs.
            base.InvokeAsync(this.onBeginGetNotificationSchedulesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetNotificationSchedulesDelegate, this.onGetNotificationSchedulesCompletedDelegate, userState);
        }
        
        public string UpdateNotificationSchedule(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule) {
            return base.Channel.UpdateNotificationSchedule(token, svClientId, userName, notificationSchedule);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateNotificationSchedule(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateNotificationSchedule(token, svClientId, userName, notificationSchedule, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUpdateNotificationSchedule(System.IAsyncResult result) {
            return base.Channel.EndUpdateNotificationSchedule(result);
        }
        
        /// <summary>
        /// Slot 3 is cast to NotificationSchedule. A null element passes the cast and reaches the
        /// service as null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateNotificationSchedule(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            SVModel.NotificationSchedule notificationSchedule = ((SVModel.NotificationSchedule)(inValues[3]));
            return this.BeginUpdateNotificationSchedule(token, svClientId, userName, notificationSchedule, callback, asyncState);
        }
        
        /// <summary>
        /// The update operation has no out parameters, so the result array holds only the returned
        /// string, at index 0.
        /// </summary>
        private object[] OnEndUpdateNotificationSchedule(System.IAsyncResult result) {
            string retVal = this.EndUpdateNotificationSchedule(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards Error and Cancelled unchanged. With no handler attached, the returned string
        /// and any failure are discarded.
        /// </summary>
        private void OnUpdateNotificationScheduleCompleted(object state) {
            if ((this.UpdateNotificationScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateNotificationScheduleCompleted(this, new UpdateNotificationScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateNotificationScheduleAsync(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule) {
            this.UpdateNotificationScheduleAsync(token, svClientId, userName, notificationSchedule, null);
        }
        
        /// <summary>
        /// Array order must match OnBeginUpdateNotificationSchedule: token, svClientId, userName,
        /// notificationSchedule.
        /// </summary>
        public void UpdateNotificationScheduleAsync(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule, object userState) {
            if ((this.onBeginUpdateNotificationScheduleDelegate == null)) {
                this.onBeginUpdateNotificationScheduleDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginUpdateNotificationSchedule);
            }
            if ((this.onEndUpdateNotificationScheduleDelegate == null)) {
                this.onEndUpdateNotificationScheduleDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndUpdateNotificationSchedule);
            }
            if ((this.onUpdateNotificationScheduleCompletedDelegate == null)) {
                this.onUpdateNotificationScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateNotificationScheduleCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateNotificationScheduleDelegate, new object[] {
                        token,
                        svClientId,
                        userName,
                        notificationSchedule}, this.onEndUpdateNotificationScheduleDelegate, this.onUpdateNotificationScheduleCompletedDelegate, userState);
        }
        
        public string DeleteNotificationTemplate(string token, int svClientId, string prefix) {
            return base.Channel.DeleteNotificationTemplate(token, svClientId, prefix);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteNotificationTemplate(string token, int svClientId, string prefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteNotificationTemplate(token, svClientId, prefix, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndDeleteNotificationTemplate(System.IAsyncResult result) {
            return base.Channel.EndDeleteNotificationTemplate(result);
        }
        
        /// <summary>
        /// The three slots follow DeleteNotificationTemplateAsync: token, svClientId, prefix.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteNotificationTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string prefix = ((string)(inValues[2]));
            return this.BeginDeleteNotificationTemplate(token, svClientId, prefix, callback, asyncState);
        }
        
        private object[] OnEndDeleteNotificationTemplate(System.IAsyncResult result) {
            string retVal = this.EndDeleteNotificationTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, a failed delete leaves no trace on the client.
        /// </summary>
        private void OnDeleteNotificationTemplateCompleted(object state) {
            if ((this.DeleteNotificationTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteNotificationTemplateCompleted(this, new DeleteNotificationTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteNotificationTemplateAsync(string token, int svClientId, string prefix) {
            this.DeleteNotificationTemplateAsync(token, svClientId, prefix, null);
        }
        
        /// <summary>
        /// prefix is packed at index 2, the slot OnBeginDeleteNotificationTemplate reads it from.
        /// </summary>
        public void DeleteNotificationTemplateAsync(string token, int svClientId, string prefix, object userState) {
            if ((this.onBeginDeleteNotificationTemplateDelegate == null)) {
                this.onBeginDeleteNotificationTemplateDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginDeleteNotificationTemplate);
            }
            if ((this.onEndDeleteNotificationTemplateDelegate == null)) {
                this.onEndDeleteNotificationTemplateDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndDeleteNotificationTemplate);
            }
            if ((this.onDeleteNotificationTemplateCompletedDelegate == null)) {
                this.onDeleteNotificationTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteNotificationTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteNotificationTemplateDelegate, new object[] {
                        token,
                        svClientId,
                        prefix}, this.onEndDeleteNotificationTemplateDelegate, this.onDeleteNotificationTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The status travels as free text, and serviceDate as a DateTime whose Kind is left as the
        /// caller set it. No conversion happens in this client.
        /// </summary>
        public string UpdateTripNotificationStatus(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid) {
            return base.Channel.UpdateTripNotificationStatus(token, svClientId, serviceDate, customerId, notificationStatus, userName, tripGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTripNotificationStatus(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateTripNotificationStatus(token, svClientId, serviceDate, customerId, notificationStatus, userName, tripGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUpdateTripNotificationStatus(System.IAsyncResult result) {
            return base.Channel.EndUpdateTripNotificationStatus(result);
        }
        
        /// <summary>
        /// svClientId, serviceDate, customerId and tripGuid arrive boxed. Unboxing needs the exact
        /// type, so a long in place of an int, or a DateTimeOffset in place of the DateTime, throws
        /// InvalidCastException. The index order must match the array built in
        /// UpdateTripNotificationStatusAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTripNotificationStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime serviceDate = ((System.DateTime)(inValues[2]));
            int customerId = ((int)(inValues[3]));
            string notificationStatus = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            System.Guid tripGuid = ((System.Guid)(inValues[6]));
            return this.BeginUpdateTripNotificationStatus(token, svClientId, serviceDate, customerId, notificationStatus, userName, tripGuid, callback, asyncState);
        }
        
        private object[] OnEndUpdateTripNotificationStatus(System.IAsyncResult result) {
            string retVal = this.EndUpdateTripNotificationStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Error and Cancelled are copied from the ClientBase args. The string result reaches
        /// handlers only through e.Results.
        /// </summary>
        private void OnUpdateTripNotificationStatusCompleted(object state) {
            if ((this.UpdateTripNotificationStatusCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTripNotificationStatusCompleted(this, new UpdateTripNotificationStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateTripNotificationStatusAsync(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid) {
            this.UpdateTripNotificationStatusAsync(token, svClientId, serviceDate, customerId, notificationStatus, userName, tripGuid, null);
        }
        
        /// <summary>
        /// Reuses cached delegates across calls. Only the argument array and userState differ from
        /// one invocation to the next.
        /// </summary>
        public void UpdateTripNotificationStatusAsync(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid, object userState) {
            if ((this.onBeginUpdateTripNotificationStatusDelegate == null)) {
                this.onBeginUpdateTripNotificationStatusDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginUpdateTripNotificationStatus);
            }
            if ((this.onEndUpdateTripNotificationStatusDelegate == null)) {
                this.onEndUpdateTripNotificationStatusDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndUpdateTripNotificationStatus);
            }
            if ((this.onUpdateTripNotificationStatusCompletedDelegate == null)) {
                this.onUpdateTripNotificationStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTripNotificationStatusCompleted);
            }
            // This order is what OnBeginUpdateTripNotificationStatus unpacks. Adding or moving a
            // parameter means changing both places, and the sync and Begin signatures too.
            base.InvokeAsync(this.onBeginUpdateTripNotificationStatusDelegate, new object[] {
                        token,
                        svClientId,
                        serviceDate,
                        customerId,
                        notificationStatus,
                        userName,
                        tripGuid}, this.onEndUpdateTripNotificationStatusDelegate, this.onUpdateTripNotificationStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// commonLocList may hold any number of Guids. An empty or null list is sent as given, and
        /// the service decides what that means.
        /// </summary>
        public string SendTestFacilityEmails(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix) {
            return base.Channel.SendTestFacilityEmails(token, svClientId, serviceDate, commonLocList, toEmail, useTemplatePrefix);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendTestFacilityEmails(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendTestFacilityEmails(token, svClientId, serviceDate, commonLocList, toEmail, useTemplatePrefix, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendTestFacilityEmails(System.IAsyncResult result) {
            return base.Channel.EndSendTestFacilityEmails(result);
        }
        
        /// <summary>
        /// Index order mirrors the array in SendTestFacilityEmailsAsync: serviceDate at 2,
        /// commonLocList at 3. The two facility-email operations take these arguments in different
        /// orders, and each unpacker must follow its own packer.
        /// </summary>
        private System.IAsyncResult OnBeginSendTestFacilityEmails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.DateTime serviceDate = ((System.DateTime)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[3]));
            string toEmail = ((string)(inValues[4]));
            string useTemplatePrefix = ((string)(inValues[5]));
            return this.BeginSendTestFacilityEmails(token, svClientId, serviceDate, commonLocList, toEmail, useTemplatePrefix, callback, asyncState);
        }
        
        private object[] OnEndSendTestFacilityEmails(System.IAsyncResult result) {
            string retVal = this.EndSendTestFacilityEmails(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The returned string and any failure reach the caller only through this event. Nothing is
        /// raised when no handler is attached.
        /// </summary>
        private void OnSendTestFacilityEmailsCompleted(object state) {
            if ((this.SendTestFacilityEmailsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendTestFacilityEmailsCompleted(this, new SendTestFacilityEmailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendTestFacilityEmailsAsync(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix) {
            this.SendTestFacilityEmailsAsync(token, svClientId, serviceDate, commonLocList, toEmail, useTemplatePrefix, null);
        }
        
        public void SendTestFacilityEmailsAsync(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix, object userState) {
            if ((this.onBeginSendTestFacilityEmailsDelegate == null)) {
                this.onBeginSendTestFacilityEmailsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginSendTestFacilityEmails);
            }
            if ((this.onEndSendTestFacilityEmailsDelegate == null)) {
                this.onEndSendTestFacilityEmailsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndSendTestFacilityEmails);
            }
            if ((this.onSendTestFacilityEmailsCompletedDelegate == null)) {
                this.onSendTestFacilityEmailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendTestFacilityEmailsCompleted);
            }
            // serviceDate is at index 2 and commonLocList at index 3, matching
            // OnBeginSendTestFacilityEmails.
            base.InvokeAsync(this.onBeginSendTestFacilityEmailsDelegate, new object[] {
                        token,
                        svClientId,
                        serviceDate,
                        commonLocList,
                        toEmail,
                        useTemplatePrefix}, this.onEndSendTestFacilityEmailsDelegate, this.onSendTestFacilityEmailsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The argument order differs from SendTestFacilityEmails: the location list comes before
        /// serviceDate. Named arguments at call sites avoid mixing them up.
        /// </summary>
        public string SendFacilityEmails(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName) {
            return base.Channel.SendFacilityEmails(token, svClientId, commonLocList, serviceDate, useTemplatePrefix, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendFacilityEmails(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendFacilityEmails(token, svClientId, commonLocList, serviceDate, useTemplatePrefix, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendFacilityEmails(System.IAsyncResult result) {
            return base.Channel.EndSendFacilityEmails(result);
        }
        
        /// <summary>
        /// Slots are read by position, so this order must match the array built in
        /// SendFacilityEmailsAsync, where commonLocList comes before serviceDate.
        /// SendTestFacilityEmails puts those two the other way round. Copying indices from one
        /// unpacker to the other would unbox a collection as a DateTime and throw
        /// InvalidCastException on the begin path.
        /// </summary>
        private System.IAsyncResult OnBeginSendFacilityEmails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            System.DateTime serviceDate = ((System.DateTime)(inValues[3]));
            string useTemplatePrefix = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginSendFacilityEmails(token, svClientId, commonLocList, serviceDate, useTemplatePrefix, userName, callback, asyncState);
        }
        
        private object[] OnEndSendFacilityEmails(System.IAsyncResult result) {
            string retVal = this.EndSendFacilityEmails(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same completion handling as the test-email call. Without a subscriber, the result of the
        /// send is lost.
        /// </summary>
        private void OnSendFacilityEmailsCompleted(object state) {
            if ((this.SendFacilityEmailsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendFacilityEmailsCompleted(this, new SendFacilityEmailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendFacilityEmailsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName) {
            this.SendFacilityEmailsAsync(token, svClientId, commonLocList, serviceDate, useTemplatePrefix, userName, null);
        }
        
        public void SendFacilityEmailsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName, object userState) {
            if ((this.onBeginSendFacilityEmailsDelegate == null)) {
                this.onBeginSendFacilityEmailsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginSendFacilityEmails);
            }
            if ((this.onEndSendFacilityEmailsDelegate == null)) {
                this.onEndSendFacilityEmailsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndSendFacilityEmails);
            }
            if ((this.onSendFacilityEmailsCompletedDelegate == null)) {
                this.onSendFacilityEmailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendFacilityEmailsCompleted);
            }
            // commonLocList comes before serviceDate here, the reverse of
            // SendTestFacilityEmailsAsync; OnBeginSendFacilityEmails reads the slots in exactly
            // this order.
            base.InvokeAsync(this.onBeginSendFacilityEmailsDelegate, new object[] {
                        token,
                        svClientId,
                        commonLocList,
                        serviceDate,
                        useTemplatePrefix,
                        userName}, this.onEndSendFacilityEmailsDelegate, this.onSendFacilityEmailsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The UTC bounds pass through as text, with no parsing or range check here. Their format
        /// is whatever the service accepts, and a malformed value is caught only on the far side.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.API.RunStat> GetRunStats(out string errorMsg, string token, int svClientId, string fromUTCDateTime, string toUTCDateTime) {
            return base.Channel.GetRunStats(out errorMsg, token, svClientId, fromUTCDateTime, toUTCDateTime);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunStats(string token, int svClientId, string fromUTCDateTime, string toUTCDateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunStats(token, svClientId, fromUTCDateTime, toUTCDateTime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.API.RunStat> EndGetRunStats(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetRunStats(out errorMsg, result);
        }
        
        /// <summary>
        /// The bounds stay strings on the async path as well. Slot 2 is fromUTCDateTime and slot 3
        /// is toUTCDateTime, matching GetRunStatsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunStats(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string fromUTCDateTime = ((string)(inValues[2]));
            string toUTCDateTime = ((string)(inValues[3]));
            return this.BeginGetRunStats(token, svClientId, fromUTCDateTime, toUTCDateTime, callback, asyncState);
        }
        
        /// <summary>
        /// Same layout as the schedules call: errorMsg at index 0 and the run stats at index 1,
        /// handed on as e.Results to GetRunStatsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetRunStats(System.IAsyncResult result) {
            // The initial value never survives, because EndGetRunStats always assigns the out
            // parameter.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.API.RunStat> retVal = this.EndGetRunStats(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetRunStatsCompleted with both errorMsg and the stats in Results, or with Error
        /// set if the call failed.
        /// </summary>
        private void OnGetRunStatsCompleted(object state) {
            if ((this.GetRunStatsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunStatsCompleted(this, new GetRunStatsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRunStatsAsync(string token, int svClientId, string fromUTCDateTime, string toUTCDateTime) {
            this.GetRunStatsAsync(token, svClientId, fromUTCDateTime, toUTCDateTime, null);
        }
        
        /// <summary>
        /// fromUTCDateTime and toUTCDateTime keep their order at indices 2 and 3. Swapping them
        /// here without changing OnBeginGetRunStats would silently reverse the range, since both
        /// are strings and the casts still succeed.
        /// </summary>
        public void GetRunStatsAsync(string token, int svClientId, string fromUTCDateTime, string toUTCDateTime, object userState) {
            if ((this.onBeginGetRunStatsDelegate == null)) {
                this.onBeginGetRunStatsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetRunStats);
            }
            if ((this.onEndGetRunStatsDelegate == null)) {
                this.onEndGetRunStatsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetRunStats);
            }
            if ((this.onGetRunStatsCompletedDelegate == null)) {
                this.onGetRunStatsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunStatsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRunStatsDelegate, new object[] {
                        token,
                        svClientId,
                        fromUTCDateTime,
                        toUTCDateTime}, this.onEndGetRunStatsDelegate, this.onGetRunStatsCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetSettingsChangeDetail(string token, int SVClientId) {
            return base.Channel.GetSettingsChangeDetail(token, SVClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSettingsChangeDetail(string token, int SVClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettingsChangeDetail(token, SVClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetSettingsChangeDetail(System.IAsyncResult result) {
            return base.Channel.EndGetSettingsChangeDetail(result);
        }
        
        /// <summary>
        /// Reads the two slots GetSettingsChangeDetailAsync packs: token, then SVClientId.
        /// </summary>
        private System.IAsyncResult OnBeginGetSettingsChangeDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int SVClientId = ((int)(inValues[1]));
            return this.BeginGetSettingsChangeDetail(token, SVClientId, callback, asyncState);
        }
        
        /// <summary>
        /// A single-element array, since this operation has no errorMsg out parameter, unlike
        /// GetNotificationSchedules and GetRunStats.
        /// </summary>
        private object[] OnEndGetSettingsChangeDetail(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> retVal = this.EndGetSettingsChangeDetail(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Results carries the change-log collection at index 0 when the call succeeds.
        /// </summary>
        private void OnGetSettingsChangeDetailCompleted(object state) {
            if ((this.GetSettingsChangeDetailCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingsChangeDetailCompleted(this, new GetSettingsChangeDetailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSettingsChangeDetailAsync(string token, int SVClientId) {
            this.GetSettingsChangeDetailAsync(token, SVClientId, null);
        }
        
        /// <summary>
        /// The parameter is spelled SVClientId here but still occupies index 1, like svClientId in
        /// the other operations.
        /// </summary>
        public void GetSettingsChangeDetailAsync(string token, int SVClientId, object userState) {
            if ((this.onBeginGetSettingsChangeDetailDelegate == null)) {
                this.onBeginGetSettingsChangeDetailDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetSettingsChangeDetail);
            }
            if ((this.onEndGetSettingsChangeDetailDelegate == null)) {
                this.onEndGetSettingsChangeDetailDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetSettingsChangeDetail);
            }
            if ((this.onGetSettingsChangeDetailCompletedDelegate == null)) {
                this.onGetSettingsChangeDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingsChangeDetailCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingsChangeDetailDelegate, new object[] {
                        token,
                        SVClientId}, this.onEndGetSettingsChangeDetailDelegate, this.onGetSettingsChangeDetailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The service returns a collection of maps rather than a status string. Callers get it
        /// back from the same reply that carried apiMapList out.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> SaveUserAPIClientMap(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList) {
            return base.Channel.SaveUserAPIClientMap(token, SVClientId, employeeId, apiMapList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveUserAPIClientMap(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveUserAPIClientMap(token, SVClientId, employeeId, apiMapList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> EndSaveUserAPIClientMap(System.IAsyncResult result) {
            return base.Channel.EndSaveUserAPIClientMap(result);
        }
        
        /// <summary>
        /// Index 2 is employeeId and index 3 is the map list, in step with the array this client
        /// builds for SaveUserAPIClientMap.
        /// </summary>
        private System.IAsyncResult OnBeginSaveUserAPIClientMap(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int SVClientId = ((int)(inValues[1]));
            int employeeId = ((int)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap>)(inValues[3]));
            return this.BeginSaveUserAPIClientMap(token, SVClientId, employeeId, apiMapList, callback, asyncState);
        }
        
        /// <summary>
        /// Single-element result: the collection returned by the service sits at index 0 of
        /// e.Results.
        /// </summary>
        private object[] OnEndSaveUserAPIClientMap(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> retVal = this.EndSaveUserAPIClientMap(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Results carries the saved map collection at index 0 when the call succeeds.
        /// </summary>
        private void OnSaveUserAPIClientMapCompleted(object state) {
            if ((this.SaveUserAPIClientMapCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveUserAPIClientMapCompleted(this, new SaveUserAPIClientMapCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards a null userState, as the other short overloads do, so completion handlers
        /// cannot tell concurrent saves apart by UserState.
        /// </summary>
        public void SaveUserAPIClientMapAsync(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList) {
            this.SaveUserAPIClientMapAsync(token, SVClientId, employeeId, apiMapList, null);
        }
    }
}
