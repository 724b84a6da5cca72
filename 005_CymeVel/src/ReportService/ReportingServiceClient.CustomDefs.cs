namespace CymeVel.ReportService {
    using System;
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        private void OnGetUnperformedRunsCompleted(object state) {
            // With no subscriber the completion is dropped, and so is any e.Error. A failed call
            // goes unnoticed unless something listens to this event.
            if ((this.GetUnperformedRunsCompleted != null)) {
                // InvokeAsync sends its InvokeAsyncCompletedEventArgs through the
                // SendOrPostCallback, so this cast always matches what ClientBase passes in. The
                // handler runs on the synchronization context captured when the call started, for
                // example the UI thread.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUnperformedRunsCompleted(this, new GetUnperformedRunsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This forwards a null userState, so GetUnperformedRunsCompleted handlers get null in
        /// e.UserState.
        /// </summary>
        public void GetUnperformedRunsAsync(string token, int svClientId, string forDate) {
            this.GetUnperformedRunsAsync(token, svClientId, forDate, null);
        }
        
        public void GetUnperformedRunsAsync(string token, int svClientId, string forDate, object userState) {
            if ((this.onBeginGetUnperformedRunsDelegate == null)) {
                // The three delegates are built on first use and kept for the life of the client.
                // Two threads racing here only build equivalent delegates, and either one works.
                this.onBeginGetUnperformedRunsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetUnperformedRuns);
            }
            if ((this.onEndGetUnperformedRunsDelegate == null)) {
                this.onEndGetUnperformedRunsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetUnperformedRuns);
            }
            if ((this.onGetUnperformedRunsCompletedDelegate == null)) {
                this.onGetUnperformedRunsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnperformedRunsCompleted);
            }
            // The order of this array is the contract with OnBeginGetUnperformedRuns, which reads
            // the values back by index.
            base.InvokeAsync(this.onBeginGetUnperformedRunsDelegate, new object[] {
                        token,
                        svClientId,
                        forDate}, this.onEndGetUnperformedRunsDelegate, this.onGetUnperformedRunsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks the calling thread until the reply arrives. errorMsg carries the service's
        /// own error text next to the result rather than throwing it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeTimeByDate> GetEmployeeTimeByDate(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate) {
            return base.Channel.GetEmployeeTimeByDate(out errorMsg, token, svClientId, employeeIds, fromDate, toDate);
        }
        
        /// <summary>
        /// Advanced hides this from ordinary IntelliSense, leaving the Async method and Completed
        /// event as the usual path. Every Begin call must be matched by an End call on the same
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployeeTimeByDate(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeTimeByDate(token, svClientId, employeeIds, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// This must receive the IAsyncResult returned by BeginGetEmployeeTimeByDate. errorMsg is
        /// only filled once the reply has been read here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeTimeByDate> EndGetEmployeeTimeByDate(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeTimeByDate(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginGetEmployeeTimeByDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // These indexes must match the array built in GetEmployeeTimeByDateAsync. fromDate and
            // toDate are both strings, so swapping them in only one place still compiles and
            // casts, but the range goes out reversed.
            string token = ((string)(inValues[0]));
            // svClientId travels boxed as object. The unbox must name exactly int, so changing the
            // parameter type in only one place throws InvalidCastException here at run time.
            int svClientId = ((int)(inValues[1]));
            // The array holds the caller's collection by reference. Edits made to employeeIds
            // before the request is written out can therefore reach the service.
            System.Collections.ObjectModel.ObservableCollection<int> employeeIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            return this.BeginGetEmployeeTimeByDate(token, svClientId, employeeIds, fromDate, toDate, callback, asyncState);
        }
        
        private object[] OnEndGetEmployeeTimeByDate(System.IAsyncResult result) {
            string errorMsg;
            errorMsg = base.GetDefaultValueForInitialization<string>();
            // If the service call fails, this throws. InvokeAsync catches the exception and
            // reports it as e.Error, with no result array.
            System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeTimeByDate> retVal = this.EndGetEmployeeTimeByDate(out errorMsg, result);
            // This array becomes e.Results unchanged, with errorMsg at index 0 and the collection
            // at index 1. It goes as-is into GetEmployeeTimeByDateCompletedEventArgs, so
            // reordering it here shifts what every handler reads.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnGetEmployeeTimeByDateCompleted(object state) {
            if ((this.GetEmployeeTimeByDateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeeTimeByDateCompleted(this, new GetEmployeeTimeByDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeeTimeByDateAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate) {
            // A null userState is allowed. It is only handed back unchanged in the completed
            // event, so a handler can tell overlapping calls apart.
            this.GetEmployeeTimeByDateAsync(token, svClientId, employeeIds, fromDate, toDate, null);
        }
        
        public void GetEmployeeTimeByDateAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate, object userState) {
            if ((this.onBeginGetEmployeeTimeByDateDelegate == null)) {
                this.onBeginGetEmployeeTimeByDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetEmployeeTimeByDate);
            }
            if ((this.onEndGetEmployeeTimeByDateDelegate == null)) {
                this.onEndGetEmployeeTimeByDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetEmployeeTimeByDate);
            }
            if ((this.onGetEmployeeTimeByDateCompletedDelegate == null)) {
                this.onGetEmployeeTimeByDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeTimeByDateCompleted);
            }
            // Five values go in this order, and OnBeginGetEmployeeTimeByDate reads them back by
            // position 0 through 4.
            base.InvokeAsync(this.onBeginGetEmployeeTimeByDateDelegate, new object[] {
                        token,
                        svClientId,
                        employeeIds,
                        fromDate,
                        toDate}, this.onEndGetEmployeeTimeByDateDelegate, this.onGetEmployeeTimeByDateCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CustomImportDef> GetCustomImportDefs(out string errorMsg, string token, int svClientId) {
            return base.Channel.GetCustomImportDefs(out errorMsg, token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomImportDefs(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomImportDefs(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CustomImportDef> EndGetCustomImportDefs(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetCustomImportDefs(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginGetCustomImportDefs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Indexes 0 and 1 must match the two-value array built in GetCustomImportDefsAsync.
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetCustomImportDefs(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetCustomImportDefs(System.IAsyncResult result) {
            string errorMsg;
            errorMsg = base.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.CustomImportDef> retVal = this.EndGetCustomImportDefs(out errorMsg, result);
            // errorMsg sits at index 0 and the definitions at index 1. Handlers of
            // GetCustomImportDefsCompleted see this same layout.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnGetCustomImportDefsCompleted(object state) {
            if ((this.GetCustomImportDefsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomImportDefsCompleted(this, new GetCustomImportDefsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomImportDefsAsync(string token, int svClientId) {
            this.GetCustomImportDefsAsync(token, svClientId, null);
        }
        
        public void GetCustomImportDefsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetCustomImportDefsDelegate == null)) {
                this.onBeginGetCustomImportDefsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetCustomImportDefs);
            }
            if ((this.onEndGetCustomImportDefsDelegate == null)) {
                this.onEndGetCustomImportDefsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetCustomImportDefs);
            }
            if ((this.onGetCustomImportDefsCompletedDelegate == null)) {
                this.onGetCustomImportDefsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomImportDefsCompleted);
            }
            // Only two values are packed, so OnBeginGetCustomImportDefs must not read past index
            // 1.
            base.InvokeAsync(this.onBeginGetCustomImportDefsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetCustomImportDefsDelegate, this.onGetCustomImportDefsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The bool and errorString both come from the service. Any reading of false versus the
        /// error text is decided there, not here.
        /// </summary>
        public bool DeleteCustomImportDef(out string errorString, string token, int svClientId, System.Guid customImportRowId) {
            return base.Channel.DeleteCustomImportDef(out errorString, token, svClientId, customImportRowId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCustomImportDef(string token, int svClientId, System.Guid customImportRowId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCustomImportDef(token, svClientId, customImportRowId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteCustomImportDef(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndDeleteCustomImportDef(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginDeleteCustomImportDef(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Guid is a value type and is boxed in the array, so the unbox must name System.Guid
            // exactly.
            System.Guid customImportRowId = ((System.Guid)(inValues[2]));
            return this.BeginDeleteCustomImportDef(token, svClientId, customImportRowId, callback, asyncState);
        }
        
        private object[] OnEndDeleteCustomImportDef(System.IAsyncResult result) {
            string errorString;
            errorString = base.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteCustomImportDef(out errorString, result);
            // Same layout as the other operations with an out string: errorString at index 0, the
            // bool at index 1.
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnDeleteCustomImportDefCompleted(object state) {
            if ((this.DeleteCustomImportDefCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCustomImportDefCompleted(this, new DeleteCustomImportDefCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCustomImportDefAsync(string token, int svClientId, System.Guid customImportRowId) {
            this.DeleteCustomImportDefAsync(token, svClientId, customImportRowId, null);
        }
        
        public void DeleteCustomImportDefAsync(string token, int svClientId, System.Guid customImportRowId, object userState) {
            if ((this.onBeginDeleteCustomImportDefDelegate == null)) {
                this.onBeginDeleteCustomImportDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginDeleteCustomImportDef);
            }
            if ((this.onEndDeleteCustomImportDefDelegate == null)) {
                this.onEndDeleteCustomImportDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndDeleteCustomImportDef);
            }
            if ((this.onDeleteCustomImportDefCompletedDelegate == null)) {
                this.onDeleteCustomImportDefCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCustomImportDefCompleted);
            }
            // customImportRowId is boxed into this array and unboxed in
            // OnBeginDeleteCustomImportDef, so its position 2 must stay in step on both sides.
            base.InvokeAsync(this.onBeginDeleteCustomImportDefDelegate, new object[] {
                        token,
                        svClientId,
                        customImportRowId}, this.onEndDeleteCustomImportDefDelegate, this.onDeleteCustomImportDefCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Update and add both take a CustomImportDef. The service decides how an update tells
        /// which stored definition to change.
        /// </summary>
        public bool UpdateCustomTripSheetDef(out string errorString, string token, int svClientId, SVModel.CustomImportDef customTripSheetDef) {
            return base.Channel.UpdateCustomTripSheetDef(out errorString, token, svClientId, customTripSheetDef);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCustomTripSheetDef(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCustomTripSheetDef(token, svClientId, customTripSheetDef, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateCustomTripSheetDef(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndUpdateCustomTripSheetDef(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginUpdateCustomTripSheetDef(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The definition is held by reference in the array, so changes the caller makes before
            // the request is written out can be sent.
            SVModel.CustomImportDef customTripSheetDef = ((SVModel.CustomImportDef)(inValues[2]));
            return this.BeginUpdateCustomTripSheetDef(token, svClientId, customTripSheetDef, callback, asyncState);
        }
        
        private object[] OnEndUpdateCustomTripSheetDef(System.IAsyncResult result) {
            string errorString;
            errorString = base.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateCustomTripSheetDef(out errorString, result);
            // errorString at index 0 and the bool at index 1, as
            // UpdateCustomTripSheetDefCompletedEventArgs receives them.
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnUpdateCustomTripSheetDefCompleted(object state) {
            if ((this.UpdateCustomTripSheetDefCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCustomTripSheetDefCompleted(this, new UpdateCustomTripSheetDefCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateCustomTripSheetDefAsync(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef) {
            this.UpdateCustomTripSheetDefAsync(token, svClientId, customTripSheetDef, null);
        }
        
        public void UpdateCustomTripSheetDefAsync(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, object userState) {
            if ((this.onBeginUpdateCustomTripSheetDefDelegate == null)) {
                this.onBeginUpdateCustomTripSheetDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginUpdateCustomTripSheetDef);
            }
            if ((this.onEndUpdateCustomTripSheetDefDelegate == null)) {
                this.onEndUpdateCustomTripSheetDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndUpdateCustomTripSheetDef);
            }
            if ((this.onUpdateCustomTripSheetDefCompletedDelegate == null)) {
                this.onUpdateCustomTripSheetDefCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCustomTripSheetDefCompleted);
            }
            // Three values in this order. OnBeginUpdateCustomTripSheetDef reads token, svClientId
            // and the definition by index.
            base.InvokeAsync(this.onBeginUpdateCustomTripSheetDefDelegate, new object[] {
                        token,
                        svClientId,
                        customTripSheetDef}, this.onEndUpdateCustomTripSheetDefDelegate, this.onUpdateCustomTripSheetDefCompletedDelegate, userState);
        }
        
        public bool AddNewCustomTripSheetDef(out string errorString, string token, int svClientId, SVModel.CustomImportDef customTripSheetDef) {
            return base.Channel.AddNewCustomTripSheetDef(out errorString, token, svClientId, customTripSheetDef);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewCustomTripSheetDef(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewCustomTripSheetDef(token, svClientId, customTripSheetDef, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewCustomTripSheetDef(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndAddNewCustomTripSheetDef(out errorString, result);
        }
        
        private System.IAsyncResult OnBeginAddNewCustomTripSheetDef(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Index 2 must hold a CustomImportDef, otherwise the cast throws InvalidCastException
            // on the calling thread when the operation starts.
            SVModel.CustomImportDef customTripSheetDef = ((SVModel.CustomImportDef)(inValues[2]));
            return this.BeginAddNewCustomTripSheetDef(token, svClientId, customTripSheetDef, callback, asyncState);
        }
        
        private object[] OnEndAddNewCustomTripSheetDef(System.IAsyncResult result) {
            string errorString;
            errorString = base.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndAddNewCustomTripSheetDef(out errorString, result);
            // errorString at index 0 and the bool at index 1, as
            // AddNewCustomTripSheetDefCompletedEventArgs receives them.
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnAddNewCustomTripSheetDefCompleted(object state) {
            if ((this.AddNewCustomTripSheetDefCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewCustomTripSheetDefCompleted(this, new AddNewCustomTripSheetDefCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewCustomTripSheetDefAsync(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef) {
            this.AddNewCustomTripSheetDefAsync(token, svClientId, customTripSheetDef, null);
        }
        
        public void AddNewCustomTripSheetDefAsync(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, object userState) {
            if ((this.onBeginAddNewCustomTripSheetDefDelegate == null)) {
                this.onBeginAddNewCustomTripSheetDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginAddNewCustomTripSheetDef);
            }
            if ((this.onEndAddNewCustomTripSheetDefDelegate == null)) {
                this.onEndAddNewCustomTripSheetDefDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndAddNewCustomTripSheetDef);
            }
            if ((this.onAddNewCustomTripSheetDefCompletedDelegate == null)) {
                this.onAddNewCustomTripSheetDefCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewCustomTripSheetDefCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewCustomTripSheetDefDelegate, new object[] {
                        token,
                        svClientId,
                        customTripSheetDef}, this.onEndAddNewCustomTripSheetDefDelegate, this.onAddNewCustomTripSheetDefCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This operation has no out error string, so a service-side failure can only surface as an
        /// exception from the channel.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> GetZipInfoByState(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList) {
            return base.Channel.GetZipInfoByState(token, svClientId, stateList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetZipInfoByState(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZipInfoByState(token, svClientId, stateList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> EndGetZipInfoByState(System.IAsyncResult result) {
            return base.Channel.EndGetZipInfoByState(result);
        }
        
        private System.IAsyncResult OnBeginGetZipInfoByState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The state list is held by reference in the array, so edits made to it before the
            // request is written out can reach the service.
            System.Collections.ObjectModel.ObservableCollection<string> stateList = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[2]));
            return this.BeginGetZipInfoByState(token, svClientId, stateList, callback, asyncState);
        }
        
        private object[] OnEndGetZipInfoByState(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> retVal = this.EndGetZipInfoByState(result);
            // There is no out parameter here, so the array has one element and the collection sits
            // at index 0. Operations that also return an error string put their result at index 1
            // instead.
            return new object[] {
                    retVal};
        }
        
        private void OnGetZipInfoByStateCompleted(object state) {
            if ((this.GetZipInfoByStateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZipInfoByStateCompleted(this, new GetZipInfoByStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetZipInfoByStateAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList) {
            this.GetZipInfoByStateAsync(token, svClientId, stateList, null);
        }
        
        public void GetZipInfoByStateAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList, object userState) {
            if ((this.onBeginGetZipInfoByStateDelegate == null)) {
                this.onBeginGetZipInfoByStateDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetZipInfoByState);
            }
            if ((this.onEndGetZipInfoByStateDelegate == null)) {
                this.onEndGetZipInfoByStateDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetZipInfoByState);
            }
            if ((this.onGetZipInfoByStateCompletedDelegate == null)) {
                this.onGetZipInfoByStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZipInfoByStateCompleted);
            }
            base.InvokeAsync(this.onBeginGetZipInfoByStateDelegate, new object[] {
                        token,
                        svClientId,
                        stateList}, this.onEndGetZipInfoByStateDelegate, this.onGetZipInfoByStateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Like GetZipInfoByState, this has no out error string, so failures arrive only as
        /// exceptions or as e.Error in the async path.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.StateSelect> GetZipCodeStates(string token, int svClientId) {
            return base.Channel.GetZipCodeStates(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetZipCodeStates(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZipCodeStates(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.StateSelect> EndGetZipCodeStates(System.IAsyncResult result) {
            return base.Channel.EndGetZipCodeStates(result);
        }
        
        private System.IAsyncResult OnBeginGetZipCodeStates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetZipCodeStates(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetZipCodeStates(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.StateSelect> retVal = this.EndGetZipCodeStates(result);
            // A single-element array with the collection at index 0, matching the operation's lack
            // of an out parameter.
            return new object[] {
                    retVal};
        }
        
        private void OnGetZipCodeStatesCompleted(object state) {
            if ((this.GetZipCodeStatesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZipCodeStatesCompleted(this, new GetZipCodeStatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetZipCodeStatesAsync(string token, int svClientId) {
            this.GetZipCodeStatesAsync(token, svClientId, null);
        }
        
        public void GetZipCodeStatesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetZipCodeStatesDelegate == null)) {
                this.onBeginGetZipCodeStatesDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetZipCodeStates);
            }
            if ((this.onEndGetZipCodeStatesDelegate == null)) {
                this.onEndGetZipCodeStatesDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetZipCodeStates);
            }
            if ((this.onGetZipCodeStatesCompletedDelegate == null)) {
                this.onGetZipCodeStatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZipCodeStatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetZipCodeStatesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetZipCodeStatesDelegate, this.onGetZipCodeStatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// forDate is passed as a string, and its expected format is set by the service, not
        /// checked here.
        /// </summary>
        public SVModel.KPI.KPIByDay GetKPIForDate(out string errorMessage, string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod) {
            return base.Channel.GetKPIForDate(out errorMessage, token, svClientId, forDate, mileCalcMetod);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKPIForDate(string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKPIForDate(token, svClientId, forDate, mileCalcMetod, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.KPI.KPIByDay EndGetKPIForDate(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndGetKPIForDate(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetKPIForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            // The enum travels boxed at position 3 and must match the fourth entry of the array
            // built in GetKPIForDateAsync.
            SVModel.RunCharge.MileChargeCalMethod mileCalcMetod = ((SVModel.RunCharge.MileChargeCalMethod)(inValues[3]));
            return this.BeginGetKPIForDate(token, svClientId, forDate, mileCalcMetod, callback, asyncState);
        }
        
        private object[] OnEndGetKPIForDate(System.IAsyncResult result) {
            string errorMessage;
            errorMessage = base.GetDefaultValueForInitialization<string>();
            SVModel.KPI.KPIByDay retVal = this.EndGetKPIForDate(out errorMessage, result);
            // errorMessage at index 0 and the KPIByDay at index 1, as
            // GetKPIForDateCompletedEventArgs receives them.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnGetKPIForDateCompleted(object state) {
            if ((this.GetKPIForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetKPIForDateCompleted(this, new GetKPIForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetKPIForDateAsync(string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod) {
            this.GetKPIForDateAsync(token, svClientId, forDate, mileCalcMetod, null);
        }
        
        public void GetKPIForDateAsync(string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, object userState) {
            if ((this.onBeginGetKPIForDateDelegate == null)) {
                this.onBeginGetKPIForDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetKPIForDate);
            }
            if ((this.onEndGetKPIForDateDelegate == null)) {
                this.onEndGetKPIForDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetKPIForDate);
            }
            if ((this.onGetKPIForDateCompletedDelegate == null)) {
                this.onGetKPIForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKPIForDateCompleted);
            }
            // Four values in this order. OnBeginGetKPIForDate reads the enum from index 3.
            base.InvokeAsync(this.onBeginGetKPIForDateDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        mileCalcMetod}, this.onEndGetKPIForDateDelegate, this.onGetKPIForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The signatures come back as plain strings. errorMsg carries any error text from the
        /// service alongside them.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> GetEmployeeSignatures(out string errorMsg, string token, int svClientId, int employeeId) {
            return base.Channel.GetEmployeeSignatures(out errorMsg, token, svClientId, employeeId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployeeSignatures(string token, int svClientId, int employeeId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeSignatures(token, svClientId, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<string> EndGetEmployeeSignatures(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeSignatures(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginGetEmployeeSignatures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // employeeId and svClientId are both int at positions 2 and 1. Swapping them in only
            // one place casts fine but queries the wrong ids.
            int employeeId = ((int)(inValues[2]));
            return this.BeginGetEmployeeSignatures(token, svClientId, employeeId, callback, asyncState);
        }
        
        private object[] OnEndGetEmployeeSignatures(System.IAsyncResult result) {
            string errorMsg;
            errorMsg = base.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<string> retVal = this.EndGetEmployeeSignatures(out errorMsg, result);
            // errorMsg at index 0 and the string collection at index 1, as
            // GetEmployeeSignaturesCompletedEventArgs receives them.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnGetEmployeeSignaturesCompleted(object state) {
            if ((this.GetEmployeeSignaturesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeeSignaturesCompleted(this, new GetEmployeeSignaturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeeSignaturesAsync(string token, int svClientId, int employeeId) {
            // This forwards a null userState to the overload that takes one. The completed event
            // then carries null as its UserState.
            this.GetEmployeeSignaturesAsync(token, svClientId, employeeId, null);
        }
    }
}
