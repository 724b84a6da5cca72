namespace CymeVel.ReportService {
    using System;

    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>, CymeVel.ReportService.IReportingService {
        
        /// <summary>
        /// Packs the nine out values and the return value into the Results array, out values first
        /// in declaration order and the return value last. A reader of Results must index by this
        /// order: 0 is used visits, 8 is the auth error text, 9 is the trip collection, 10 items in
        /// all. Reordering the out locals or the array shifts every index a consumer relies on.
        /// </summary>
        private object[] OnEndGetAuthInfo(System.IAsyncResult result) {
            int usedVisitsC_1_Out;
            float usedAmountC_2_Out;
            int remainVisitsC_3_Out;
            float remainAmountC_4_Out;
            int meetRequiredVisitC_5_Out;
            float remainRequiredAmountC_6_Out;
            int remainVisitsNextWeekC_7_Out;
            float remainAmountNextWeekC_8_Out;
            string authError_9_Out;
            // The out arguments must be listed in the same order the channel's End method declares
            // them, with the IAsyncResult last. That end-method signature is what ties each local
            // to its value.
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetAuthInfo(out usedVisitsC_1_Out, out usedAmountC_2_Out, out remainVisitsC_3_Out, out remainAmountC_4_Out, out meetRequiredVisitC_5_Out, out remainRequiredAmountC_6_Out, out remainVisitsNextWeekC_7_Out, out remainAmountNextWeekC_8_Out, out authError_9_Out, result);
            return new object[] {
                    usedVisitsC_1_Out,
                    usedAmountC_2_Out,
                    remainVisitsC_3_Out,
                    remainAmountC_4_Out,
                    meetRequiredVisitC_5_Out,
                    remainRequiredAmountC_6_Out,
                    remainVisitsNextWeekC_7_Out,
                    remainAmountNextWeekC_8_Out,
                    authError_9_Out,
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback through the synchronization context captured when the
        /// call began, so handlers run on the caller's thread context, such as a UI thread. With no
        /// subscriber the result, including any error, is silently dropped.
        /// </summary>
        private void OnGetAuthInfoCompleted(object state) {
            if ((this.GetAuthInfoCompleted != null)) {
                // The state posted by ClientBase.InvokeAsync is always an
                // InvokeAsyncCompletedEventArgs, so this cast holds for every callback routed
                // here.
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAuthInfoCompleted(this, new GetAuthInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Callers that start overlapping
        /// requests need the other overload to tell the completions apart.
        /// </summary>
        public void GetAuthInfoAsync(int svClientId, string authNo, int fundingSourceId) {
            this.GetAuthInfoAsync(svClientId, authNo, fundingSourceId, null);
        }
        
        public void GetAuthInfoAsync(int svClientId, string authNo, int fundingSourceId, object userState) {
            // The three delegates are created on first use and reused on later calls. Each
            // operation keeps its own trio so begin, end and completion stay paired.
            if ((this.onBeginGetAuthInfoDelegate == null)) {
                this.onBeginGetAuthInfoDelegate = new BeginOperationDelegate(this.OnBeginGetAuthInfo);
            }
            if ((this.onEndGetAuthInfoDelegate == null)) {
                this.onEndGetAuthInfoDelegate = new EndOperationDelegate(this.OnEndGetAuthInfo);
            }
            if ((this.onGetAuthInfoCompletedDelegate == null)) {
                this.onGetAuthInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAuthInfoCompleted);
            }
            // The order of this input array must match the indices OnBeginGetAuthInfo unpacks.
            // Value-type arguments are boxed here and must be unboxed to exactly the same type
            // there.
            base.InvokeAsync(this.onBeginGetAuthInfoDelegate, new object[] {
                        svClientId,
                        authNo,
                        fundingSourceId}, this.onEndGetAuthInfoDelegate, this.onGetAuthInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call on the channel with no result. Faults surface as exceptions on the calling
        /// thread.
        /// </summary>
        public void SyncCalendarCharges(string token, int svClientId, int fundingSourceId, string forDate) {
            base.Channel.SyncCalendarCharges(token, svClientId, fundingSourceId, forDate);
        }
        
        /// <summary>
        /// Marked Advanced so editors hide the Begin/End pair behind the event-based methods. It
        /// stays public for callers that want the IAsyncResult pattern directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSyncCalendarCharges(string token, int svClientId, int fundingSourceId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSyncCalendarCharges(token, svClientId, fundingSourceId, forDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSyncCalendarCharges(System.IAsyncResult result) {
            base.Channel.EndSyncCalendarCharges(result);
        }
        
        /// <summary>
        /// Unpacks the array built in SyncCalendarChargesAsync by position: token 0, client id 1,
        /// funding source 2, date 3. Swapping entries there makes these casts throw
        /// InvalidCastException, or pass the wrong string silently when two string slots trade
        /// places.
        /// </summary>
        private System.IAsyncResult OnBeginSyncCalendarCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            string forDate = ((string)(inValues[3]));
            return this.BeginSyncCalendarCharges(token, svClientId, fundingSourceId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns nothing, so there is no Results array. Null is returned and the
        /// completed handler reads only error, cancel and user state.
        /// </summary>
        private object[] OnEndSyncCalendarCharges(System.IAsyncResult result) {
            this.EndSyncCalendarCharges(result);
            return null;
        }
        
        private void OnSyncCalendarChargesCompleted(object state) {
            if ((this.SyncCalendarChargesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // A plain AsyncCompletedEventArgs is raised because there are no results to
                // expose.
                this.SyncCalendarChargesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SyncCalendarChargesAsync(string token, int svClientId, int fundingSourceId, string forDate) {
            this.SyncCalendarChargesAsync(token, svClientId, fundingSourceId, forDate, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations. The four-element array order is what
        /// OnBeginSyncCalendarCharges expects.
        /// </summary>
        public void SyncCalendarChargesAsync(string token, int svClientId, int fundingSourceId, string forDate, object userState) {
            if ((this.onBeginSyncCalendarChargesDelegate == null)) {
                this.onBeginSyncCalendarChargesDelegate = new BeginOperationDelegate(this.OnBeginSyncCalendarCharges);
            }
            if ((this.onEndSyncCalendarChargesDelegate == null)) {
                this.onEndSyncCalendarChargesDelegate = new EndOperationDelegate(this.OnEndSyncCalendarCharges);
            }
            if ((this.onSyncCalendarChargesCompletedDelegate == null)) {
                this.onSyncCalendarChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSyncCalendarChargesCompleted);
            }
            base.InvokeAsync(this.onBeginSyncCalendarChargesDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        forDate}, this.onEndSyncCalendarChargesDelegate, this.onSyncCalendarChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous fetch. The returned ObservableCollection is whatever the channel
        /// deserialized.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.BatchScheduleScript> GetBatchSchScripts(string token, int svClientId) {
            return base.Channel.GetBatchSchScripts(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBatchSchScripts(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBatchSchScripts(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.BatchScheduleScript> EndGetBatchSchScripts(System.IAsyncResult result) {
            return base.Channel.EndGetBatchSchScripts(result);
        }
        
        /// <summary>
        /// Two inputs: token at index 0, client id at index 1. The int cast requires a boxed int,
        /// not any other numeric type.
        /// </summary>
        private System.IAsyncResult OnBeginGetBatchSchScripts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetBatchSchScripts(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// A single-element Results array, so the collection is at index 0.
        /// </summary>
        private object[] OnEndGetBatchSchScripts(System.IAsyncResult result) {
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.BatchScheduleScript> retVal = this.EndGetBatchSchScripts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBatchSchScriptsCompleted(object state) {
            if ((this.GetBatchSchScriptsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBatchSchScriptsCompleted(this, new GetBatchSchScriptsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBatchSchScriptsAsync(string token, int svClientId) {
            this.GetBatchSchScriptsAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// The token and client id order here must match the unpacking in
        /// OnBeginGetBatchSchScripts.
        /// </summary>
        public void GetBatchSchScriptsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetBatchSchScriptsDelegate == null)) {
                this.onBeginGetBatchSchScriptsDelegate = new BeginOperationDelegate(this.OnBeginGetBatchSchScripts);
            }
            if ((this.onEndGetBatchSchScriptsDelegate == null)) {
                this.onEndGetBatchSchScriptsDelegate = new EndOperationDelegate(this.OnEndGetBatchSchScripts);
            }
            if ((this.onGetBatchSchScriptsCompletedDelegate == null)) {
                this.onGetBatchSchScriptsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBatchSchScriptsCompleted);
            }
            base.InvokeAsync(this.onBeginGetBatchSchScriptsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetBatchSchScriptsDelegate, this.onGetBatchSchScriptsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The out error message comes first in the synchronous signature. The async pair drops it
        /// from Begin and returns it from End instead.
        /// </summary>
        public bool DeleteBatchScheduleScript(out string errorMsg, string token, int svClientId, string scriptRowId, string userName) {
            return base.Channel.DeleteBatchScheduleScript(out errorMsg, token, svClientId, scriptRowId, userName);
        }
        
        /// <summary>
        /// The error message is not an input, so Begin takes only the four request values.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteBatchScheduleScript(string token, int svClientId, string scriptRowId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteBatchScheduleScript(token, svClientId, scriptRowId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteBatchScheduleScript(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDeleteBatchScheduleScript(out errorMsg, result);
        }
        
        /// <summary>
        /// Four inputs by position: token 0, client id 1, script row id 2, user name 3. Indices 0,
        /// 2 and 3 are all strings, so a reorder there would not throw; it would send the wrong
        /// values.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteBatchScheduleScript(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string scriptRowId = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginDeleteBatchScheduleScript(token, svClientId, scriptRowId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results layout is the error message at index 0 and the success flag at index 1, two
        /// items in all. Readers of Results depend on this order.
        /// </summary>
        private object[] OnEndDeleteBatchScheduleScript(System.IAsyncResult result) {
            string errorMsg_1_Out;
            bool retVal = this.EndDeleteBatchScheduleScript(out errorMsg_1_Out, result);
            return new object[] {
                    errorMsg_1_Out,
                    retVal};
        }
        
        private void OnDeleteBatchScheduleScriptCompleted(object state) {
            if ((this.DeleteBatchScheduleScriptCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteBatchScheduleScriptCompleted(this, new DeleteBatchScheduleScriptCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteBatchScheduleScriptAsync(string token, int svClientId, string scriptRowId, string userName) {
            this.DeleteBatchScheduleScriptAsync(token, svClientId, scriptRowId, userName, null);
        }
        
        /// <summary>
        /// Array order must stay token, client id, row id, user name to match
        /// OnBeginDeleteBatchScheduleScript.
        /// </summary>
        public void DeleteBatchScheduleScriptAsync(string token, int svClientId, string scriptRowId, string userName, object userState) {
            if ((this.onBeginDeleteBatchScheduleScriptDelegate == null)) {
                this.onBeginDeleteBatchScheduleScriptDelegate = new BeginOperationDelegate(this.OnBeginDeleteBatchScheduleScript);
            }
            if ((this.onEndDeleteBatchScheduleScriptDelegate == null)) {
                this.onEndDeleteBatchScheduleScriptDelegate = new EndOperationDelegate(this.OnEndDeleteBatchScheduleScript);
            }
            if ((this.onDeleteBatchScheduleScriptCompletedDelegate == null)) {
                this.onDeleteBatchScheduleScriptCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteBatchScheduleScriptCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteBatchScheduleScriptDelegate, new object[] {
                        token,
                        svClientId,
                        scriptRowId,
                        userName}, this.onEndDeleteBatchScheduleScriptDelegate, this.onDeleteBatchScheduleScriptCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous insert-or-update. The bool result and the out error message come back
        /// together from the channel.
        /// </summary>
        public bool InsertUpdateBatchScheduleScript(out string errorMessage, string token, int svClientId, SVModel.BatchScheduleScript script, string userName) {
            return base.Channel.InsertUpdateBatchScheduleScript(out errorMessage, token, svClientId, script, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertUpdateBatchScheduleScript(string token, int svClientId, SVModel.BatchScheduleScript script, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertUpdateBatchScheduleScript(token, svClientId, script, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndInsertUpdateBatchScheduleScript(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndInsertUpdateBatchScheduleScript(out errorMessage, result);
        }
        
        /// <summary>
        /// The script object sits at index 2. Its cast fails if another value type lands there
        /// after a reorder.
        /// </summary>
        private System.IAsyncResult OnBeginInsertUpdateBatchScheduleScript(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.BatchScheduleScript script = ((SVModel.BatchScheduleScript)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginInsertUpdateBatchScheduleScript(token, svClientId, script, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Same two-slot Results layout as delete: error message at 0, flag at 1.
        /// </summary>
        private object[] OnEndInsertUpdateBatchScheduleScript(System.IAsyncResult result) {
            string errorMessage_1_Out;
            bool retVal = this.EndInsertUpdateBatchScheduleScript(out errorMessage_1_Out, result);
            return new object[] {
                    errorMessage_1_Out,
                    retVal};
        }
        
        private void OnInsertUpdateBatchScheduleScriptCompleted(object state) {
            if ((this.InsertUpdateBatchScheduleScriptCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertUpdateBatchScheduleScriptCompleted(this, new InsertUpdateBatchScheduleScriptCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertUpdateBatchScheduleScriptAsync(string token, int svClientId, SVModel.BatchScheduleScript script, string userName) {
            this.InsertUpdateBatchScheduleScriptAsync(token, svClientId, script, userName, null);
        }
        
        /// <summary>
        /// Array order is token, client id, script, user name, matching
        /// OnBeginInsertUpdateBatchScheduleScript.
        /// </summary>
        public void InsertUpdateBatchScheduleScriptAsync(string token, int svClientId, SVModel.BatchScheduleScript script, string userName, object userState) {
            if ((this.onBeginInsertUpdateBatchScheduleScriptDelegate == null)) {
                this.onBeginInsertUpdateBatchScheduleScriptDelegate = new BeginOperationDelegate(this.OnBeginInsertUpdateBatchScheduleScript);
            }
            if ((this.onEndInsertUpdateBatchScheduleScriptDelegate == null)) {
                this.onEndInsertUpdateBatchScheduleScriptDelegate = new EndOperationDelegate(this.OnEndInsertUpdateBatchScheduleScript);
            }
            if ((this.onInsertUpdateBatchScheduleScriptCompletedDelegate == null)) {
                this.onInsertUpdateBatchScheduleScriptCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertUpdateBatchScheduleScriptCompleted);
            }
            // The script is placed in the array by reference, so changes made to it before the
            // request is serialized may be sent.
            base.InvokeAsync(this.onBeginInsertUpdateBatchScheduleScriptDelegate, new object[] {
                        token,
                        svClientId,
                        script,
                        userName}, this.onEndInsertUpdateBatchScheduleScriptDelegate, this.onInsertUpdateBatchScheduleScriptCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a string from the service. The client ids collection is passed as the caller's
        /// instance.
        /// </summary>
        public string SendMessageToSpecificVersion(string token, global::System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message) {
            return base.Channel.SendMessageToSpecificVersion(token, svClientIds, mobileVersion, message);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendMessageToSpecificVersion(string token, global::System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMessageToSpecificVersion(token, svClientIds, mobileVersion, message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendMessageToSpecificVersion(System.IAsyncResult result) {
            return base.Channel.EndSendMessageToSpecificVersion(result);
        }
        
        /// <summary>
        /// The collection at index 1 must be an ObservableCollection&lt;int&gt;; another list type
        /// fails the cast.
        /// </summary>
        private System.IAsyncResult OnBeginSendMessageToSpecificVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            global::System.Collections.ObjectModel.ObservableCollection<int> svClientIds = ((global::System.Collections.ObjectModel.ObservableCollection<int>)(inValues[1]));
            string mobileVersion = ((string)(inValues[2]));
            string message = ((string)(inValues[3]));
            return this.BeginSendMessageToSpecificVersion(token, svClientIds, mobileVersion, message, callback, asyncState);
        }
        
        /// <summary>
        /// Single-slot Results holding the returned string at index 0.
        /// </summary>
        private object[] OnEndSendMessageToSpecificVersion(System.IAsyncResult result) {
            string retVal = this.EndSendMessageToSpecificVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSendMessageToSpecificVersionCompleted(object state) {
            if ((this.SendMessageToSpecificVersionCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendMessageToSpecificVersionCompleted(this, new SendMessageToSpecificVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendMessageToSpecificVersionAsync(string token, global::System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message) {
            this.SendMessageToSpecificVersionAsync(token, svClientIds, mobileVersion, message, null);
        }
        
        /// <summary>
        /// The collection is stored by reference in the input array, so mutating it before the
        /// request is serialized may change what is sent.
        /// </summary>
        public void SendMessageToSpecificVersionAsync(string token, global::System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message, object userState) {
            if ((this.onBeginSendMessageToSpecificVersionDelegate == null)) {
                this.onBeginSendMessageToSpecificVersionDelegate = new BeginOperationDelegate(this.OnBeginSendMessageToSpecificVersion);
            }
            if ((this.onEndSendMessageToSpecificVersionDelegate == null)) {
                this.onEndSendMessageToSpecificVersionDelegate = new EndOperationDelegate(this.OnEndSendMessageToSpecificVersion);
            }
            if ((this.onSendMessageToSpecificVersionCompletedDelegate == null)) {
                this.onSendMessageToSpecificVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendMessageToSpecificVersionCompleted);
            }
            // Array order is token, ids, version, message, matching
            // OnBeginSendMessageToSpecificVersion.
            base.InvokeAsync(this.onBeginSendMessageToSpecificVersionDelegate, new object[] {
                        token,
                        svClientIds,
                        mobileVersion,
                        message}, this.onEndSendMessageToSpecificVersionDelegate, this.onSendMessageToSpecificVersionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The out error message comes first in the synchronous form, like the other operations
        /// that report one.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.MobileVersionStat> GetMobileVesionsStatsForDate(out string errorMessage, string token, string forDate) {
            return base.Channel.GetMobileVesionsStatsForDate(out errorMessage, token, forDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMobileVesionsStatsForDate(string token, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMobileVesionsStatsForDate(token, forDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.MobileVersionStat> EndGetMobileVesionsStatsForDate(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndGetMobileVesionsStatsForDate(out errorMessage, result);
        }
        
        /// <summary>
        /// Both inputs are strings, token at 0 and date at 1. Swapping them would not throw; it
        /// would send the date as the token.
        /// </summary>
        private System.IAsyncResult OnBeginGetMobileVesionsStatsForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            return this.BeginGetMobileVesionsStatsForDate(token, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Results holds the error message at index 0 and the stats collection at index 1.
        /// </summary>
        private object[] OnEndGetMobileVesionsStatsForDate(System.IAsyncResult result) {
            string errorMessage_1_Out;
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.MobileVersionStat> retVal = this.EndGetMobileVesionsStatsForDate(out errorMessage_1_Out, result);
            return new object[] {
                    errorMessage_1_Out,
                    retVal};
        }
        
        private void OnGetMobileVesionsStatsForDateCompleted(object state) {
            if ((this.GetMobileVesionsStatsForDateCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMobileVesionsStatsForDateCompleted(this, new GetMobileVesionsStatsForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMobileVesionsStatsForDateAsync(string token, string forDate) {
            this.GetMobileVesionsStatsForDateAsync(token, forDate, null);
        }
        
        /// <summary>
        /// Array order is token then date, matching OnBeginGetMobileVesionsStatsForDate.
        /// </summary>
        public void GetMobileVesionsStatsForDateAsync(string token, string forDate, object userState) {
            if ((this.onBeginGetMobileVesionsStatsForDateDelegate == null)) {
                this.onBeginGetMobileVesionsStatsForDateDelegate = new BeginOperationDelegate(this.OnBeginGetMobileVesionsStatsForDate);
            }
            if ((this.onEndGetMobileVesionsStatsForDateDelegate == null)) {
                this.onEndGetMobileVesionsStatsForDateDelegate = new EndOperationDelegate(this.OnEndGetMobileVesionsStatsForDate);
            }
            if ((this.onGetMobileVesionsStatsForDateCompletedDelegate == null)) {
                this.onGetMobileVesionsStatsForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMobileVesionsStatsForDateCompleted);
            }
            base.InvokeAsync(this.onBeginGetMobileVesionsStatsForDateDelegate, new object[] {
                        token,
                        forDate}, this.onEndGetMobileVesionsStatsForDateDelegate, this.onGetMobileVesionsStatsForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a double distance along with an out error message.
        /// </summary>
        public double GetRunDistanceBasedOnGPS(out string errorMessage, string token, int svClientId, int runId) {
            return base.Channel.GetRunDistanceBasedOnGPS(out errorMessage, token, svClientId, runId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunDistanceBasedOnGPS(string token, int svClientId, int runId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunDistanceBasedOnGPS(token, svClientId, runId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public double EndGetRunDistanceBasedOnGPS(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndGetRunDistanceBasedOnGPS(out errorMessage, result);
        }
        
        /// <summary>
        /// Inputs by position: token 0, client id 1, run id 2. Indices 1 and 2 are both ints, so a
        /// swap passes the cast and sends the wrong ids.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunDistanceBasedOnGPS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            return this.BeginGetRunDistanceBasedOnGPS(token, svClientId, runId, callback, asyncState);
        }
        
        /// <summary>
        /// The double is boxed at index 1 after the error message at index 0. Readers must unbox it
        /// as double.
        /// </summary>
        private object[] OnEndGetRunDistanceBasedOnGPS(System.IAsyncResult result) {
            string errorMessage_1_Out;
            double retVal = this.EndGetRunDistanceBasedOnGPS(out errorMessage_1_Out, result);
            return new object[] {
                    errorMessage_1_Out,
                    retVal};
        }
        
        private void OnGetRunDistanceBasedOnGPSCompleted(object state) {
            if ((this.GetRunDistanceBasedOnGPSCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunDistanceBasedOnGPSCompleted(this, new GetRunDistanceBasedOnGPSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRunDistanceBasedOnGPSAsync(string token, int svClientId, int runId) {
            this.GetRunDistanceBasedOnGPSAsync(token, svClientId, runId, null);
        }
        
        /// <summary>
        /// Array order is token, client id, run id, matching OnBeginGetRunDistanceBasedOnGPS.
        /// </summary>
        public void GetRunDistanceBasedOnGPSAsync(string token, int svClientId, int runId, object userState) {
            if ((this.onBeginGetRunDistanceBasedOnGPSDelegate == null)) {
                this.onBeginGetRunDistanceBasedOnGPSDelegate = new BeginOperationDelegate(this.OnBeginGetRunDistanceBasedOnGPS);
            }
            if ((this.onEndGetRunDistanceBasedOnGPSDelegate == null)) {
                this.onEndGetRunDistanceBasedOnGPSDelegate = new EndOperationDelegate(this.OnEndGetRunDistanceBasedOnGPS);
            }
            if ((this.onGetRunDistanceBasedOnGPSCompletedDelegate == null)) {
                this.onGetRunDistanceBasedOnGPSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunDistanceBasedOnGPSCompleted);
            }
            base.InvokeAsync(this.onBeginGetRunDistanceBasedOnGPSDelegate, new object[] {
                        token,
                        svClientId,
                        runId}, this.onEndGetRunDistanceBasedOnGPSDelegate, this.onGetRunDistanceBasedOnGPSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Updates one run field named by theField, with the new value passed as a string.
        /// </summary>
        public bool UpdateRunPullinPullout(out string errorMessage, string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName) {
            return base.Channel.UpdateRunPullinPullout(out errorMessage, token, svClientId, runId, theField, value, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRunPullinPullout(string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunPullinPullout(token, svClientId, runId, theField, value, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateRunPullinPullout(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateRunPullinPullout(out errorMessage, result);
        }
        
        /// <summary>
        /// Six inputs by position. theField at index 3 must be a boxed SVModel.NSchEvent.Field,
        /// since unboxing to the enum type fails for a boxed int. Value at 4 and user name at 5 are
        /// both strings, so swapping them would not throw.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateRunPullinPullout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            SVModel.NSchEvent.Field theField = ((SVModel.NSchEvent.Field)(inValues[3]));
            string value = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateRunPullinPullout(token, svClientId, runId, theField, value, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Results holds the error message at index 0 and the success flag at index 1.
        /// </summary>
        private object[] OnEndUpdateRunPullinPullout(System.IAsyncResult result) {
            string errorMessage_1_Out;
            bool retVal = this.EndUpdateRunPullinPullout(out errorMessage_1_Out, result);
            return new object[] {
                    errorMessage_1_Out,
                    retVal};
        }
        
        private void OnUpdateRunPullinPulloutCompleted(object state) {
            if ((this.UpdateRunPullinPulloutCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRunPullinPulloutCompleted(this, new UpdateRunPullinPulloutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateRunPullinPulloutAsync(string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName) {
            this.UpdateRunPullinPulloutAsync(token, svClientId, runId, theField, value, userName, null);
        }
        
        /// <summary>
        /// Array order is token, client id, run id, field, value, user name, matching
        /// OnBeginUpdateRunPullinPullout.
        /// </summary>
        public void UpdateRunPullinPulloutAsync(string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName, object userState) {
            if ((this.onBeginUpdateRunPullinPulloutDelegate == null)) {
                this.onBeginUpdateRunPullinPulloutDelegate = new BeginOperationDelegate(this.OnBeginUpdateRunPullinPullout);
            }
            if ((this.onEndUpdateRunPullinPulloutDelegate == null)) {
                this.onEndUpdateRunPullinPulloutDelegate = new EndOperationDelegate(this.OnEndUpdateRunPullinPullout);
            }
            if ((this.onUpdateRunPullinPulloutCompletedDelegate == null)) {
                this.onUpdateRunPullinPulloutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunPullinPulloutCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateRunPullinPulloutDelegate, new object[] {
                        token,
                        svClientId,
                        runId,
                        theField,
                        value,
                        userName}, this.onEndUpdateRunPullinPulloutDelegate, this.onUpdateRunPullinPulloutCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous fetch of runs for one client and date. The date travels as a string in
        /// whatever format the service accepts.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.UnperformedRun> GetUnperformedRuns(string token, int svClientId, string forDate) {
            return base.Channel.GetUnperformedRuns(token, svClientId, forDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUnperformedRuns(string token, int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnperformedRuns(token, svClientId, forDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.UnperformedRun> EndGetUnperformedRuns(System.IAsyncResult result) {
            return base.Channel.EndGetUnperformedRuns(result);
        }
        
        /// <summary>
        /// Inputs by position: token 0, client id 1, date 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetUnperformedRuns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            return this.BeginGetUnperformedRuns(token, svClientId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Single-slot Results holding the collection at index 0.
        /// </summary>
        private object[] OnEndGetUnperformedRuns(System.IAsyncResult result) {
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.UnperformedRun> retVal = this.EndGetUnperformedRuns(result);
            return new object[] {
                    retVal};
        }
    }
}
