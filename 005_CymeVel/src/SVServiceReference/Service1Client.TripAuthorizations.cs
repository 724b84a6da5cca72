namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// Passes a null userState, so Completed handlers see e.UserState as null. Callers that
        /// start several of these at once and need to tell the completions apart should pass a
        /// userState of their own.
        /// </summary>
        public void GetCalendarTripsForFundingSourceAsync(string token, int svClientId, int fundingSourceId) {
            this.GetCalendarTripsForFundingSourceAsync(token, svClientId, fundingSourceId, null);
        }
        
        public void GetCalendarTripsForFundingSourceAsync(string token, int svClientId, int fundingSourceId, object userState) {
            // Delegates are built on first use and cached on the instance, so later calls reuse
            // them. If two calls race past the null check, each builds an equivalent delegate, so
            // whichever one is stored behaves the same.
            if ((this.onBeginGetCalendarTripsForFundingSourceDelegate == null)) {
                this.onBeginGetCalendarTripsForFundingSourceDelegate = new BeginOperationDelegate(this.OnBeginGetCalendarTripsForFundingSource);
            }
            if ((this.onEndGetCalendarTripsForFundingSourceDelegate == null)) {
                this.onEndGetCalendarTripsForFundingSourceDelegate = new EndOperationDelegate(this.OnEndGetCalendarTripsForFundingSource);
            }
            if ((this.onGetCalendarTripsForFundingSourceCompletedDelegate == null)) {
                this.onGetCalendarTripsForFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCalendarTripsForFundingSourceCompleted);
            }
            // The arguments travel as an object[] whose positions are the only contract with
            // OnBeginGetCalendarTripsForFundingSource: index 0 is token, 1 is svClientId, 2 is
            // fundingSourceId. InvokeAsync posts the completion through the synchronization
            // context captured when it was called, so Completed handlers run on the caller's
            // context rather than on the channel's I/O thread.
            this.InvokeAsync(this.onBeginGetCalendarTripsForFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId}, this.onEndGetCalendarTripsForFundingSourceDelegate, this.onGetCalendarTripsForFundingSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Dates are sent as strings, and employeeIdList is forwarded as the caller's collection.
        /// An empty or null list reaches the service unchanged.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> GetLoginLogs(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList) {
            return base.Channel.GetLoginLogs(token, svClientId, fromDate, toDate, employeeIdList);
        }
        
        /// <summary>
        /// Advanced hides the Begin/End pair from default editor listings, since callers normally
        /// use the Async method and Completed event instead. Each Begin must be matched by exactly
        /// one End with its IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLoginLogs(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLoginLogs(token, svClientId, fromDate, toDate, employeeIdList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> EndGetLoginLogs(System.IAsyncResult result) {
            return base.Channel.EndGetLoginLogs(result);
        }
        
        private System.IAsyncResult OnBeginGetLoginLogs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing needs the exact type. This works because every Async overload packs
            // svClientId from an int parameter. Placing any other numeric type at index 1 would
            // throw InvalidCastException here, on the begin path rather than at the call site.
            int svClientId = ((int)(inValues[1]));
            // fromDate and toDate are both strings, so a mismatch between the order packed in
            // GetLoginLogsAsync and the indices read here would not fail any cast. The two dates
            // would reach the service swapped. Keep indices 2 and 3 aligned with the packing
            // order.
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<int> employeeIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            return this.BeginGetLoginLogs(token, svClientId, fromDate, toDate, employeeIdList, callback, asyncState);
        }
        
        private object[] OnEndGetLoginLogs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> retVal = this.EndGetLoginLogs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLoginLogsCompleted(object state) {
            // With no handler attached, the outcome is dropped here, including any e.Error. A
            // failure of the service call is then never surfaced to whoever called
            // GetLoginLogsAsync.
            if ((this.GetLoginLogsCompleted != null)) {
                // The cast holds because InvokeAsync always hands its completion callback an
                // InvokeAsyncCompletedEventArgs as the state.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLoginLogsCompleted(this, new GetLoginLogsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState, so completions from concurrent calls of this overload cannot be told
        /// apart by e.UserState.
        /// </summary>
        public void GetLoginLogsAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList) {
            this.GetLoginLogsAsync(token, svClientId, fromDate, toDate, employeeIdList, null);
        }
        
        public void GetLoginLogsAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList, object userState) {
            if ((this.onBeginGetLoginLogsDelegate == null)) {
                this.onBeginGetLoginLogsDelegate = new BeginOperationDelegate(this.OnBeginGetLoginLogs);
            }
            if ((this.onEndGetLoginLogsDelegate == null)) {
                this.onEndGetLoginLogsDelegate = new EndOperationDelegate(this.OnEndGetLoginLogs);
            }
            if ((this.onGetLoginLogsCompletedDelegate == null)) {
                this.onGetLoginLogsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLoginLogsCompleted);
            }
            // Packing order here defines the indices OnBeginGetLoginLogs reads: token, svClientId,
            // fromDate, toDate, employeeIdList at 0 through 4.
            this.InvokeAsync(this.onBeginGetLoginLogsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        employeeIdList}, this.onEndGetLoginLogsDelegate, this.onGetLoginLogsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The time bounds are plain strings. Their format is set by the caller and sent untouched,
        /// with no parsing or validation in the proxy.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> GetLoginLogsForAddress(string token, int svClientId, string fromDateTime, string toDateTime, string ipAddress) {
            return base.Channel.GetLoginLogsForAddress(token, svClientId, fromDateTime, toDateTime, ipAddress);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLoginLogsForAddress(string token, int svClientId, string fromDateTime, string toDateTime, string ipAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLoginLogsForAddress(token, svClientId, fromDateTime, toDateTime, ipAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> EndGetLoginLogsForAddress(System.IAsyncResult result) {
            return base.Channel.EndGetLoginLogsForAddress(result);
        }
        
        private System.IAsyncResult OnBeginGetLoginLogsForAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Indices 2, 3 and 4 are all strings, so fromDateTime, toDateTime and ipAddress can be
            // silently interchanged by an ordering slip. Only GetLoginLogsForAddressAsync's
            // packing order guards them.
            string fromDateTime = ((string)(inValues[2]));
            string toDateTime = ((string)(inValues[3]));
            string ipAddress = ((string)(inValues[4]));
            return this.BeginGetLoginLogsForAddress(token, svClientId, fromDateTime, toDateTime, ipAddress, callback, asyncState);
        }
        
        private object[] OnEndGetLoginLogsForAddress(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.LoginLog> retVal = this.EndGetLoginLogsForAddress(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLoginLogsForAddressCompleted(object state) {
            if ((this.GetLoginLogsForAddressCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLoginLogsForAddressCompleted(this, new GetLoginLogsForAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLoginLogsForAddressAsync(string token, int svClientId, string fromDateTime, string toDateTime, string ipAddress) {
            this.GetLoginLogsForAddressAsync(token, svClientId, fromDateTime, toDateTime, ipAddress, null);
        }
        
        public void GetLoginLogsForAddressAsync(string token, int svClientId, string fromDateTime, string toDateTime, string ipAddress, object userState) {
            if ((this.onBeginGetLoginLogsForAddressDelegate == null)) {
                this.onBeginGetLoginLogsForAddressDelegate = new BeginOperationDelegate(this.OnBeginGetLoginLogsForAddress);
            }
            if ((this.onEndGetLoginLogsForAddressDelegate == null)) {
                this.onEndGetLoginLogsForAddressDelegate = new EndOperationDelegate(this.OnEndGetLoginLogsForAddress);
            }
            if ((this.onGetLoginLogsForAddressCompletedDelegate == null)) {
                this.onGetLoginLogsForAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLoginLogsForAddressCompleted);
            }
            // Packing order defines the indices OnBeginGetLoginLogsForAddress reads. Three
            // adjacent strings make this the easiest place to introduce a silent swap.
            this.InvokeAsync(this.onBeginGetLoginLogsForAddressDelegate, new object[] {
                        token,
                        svClientId,
                        fromDateTime,
                        toDateTime,
                        ipAddress}, this.onEndGetLoginLogsForAddressDelegate, this.onGetLoginLogsForAddressCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.RemoteIPAddress> GetRemoteIPAddresses(string token, int svClientId) {
            return base.Channel.GetRemoteIPAddresses(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRemoteIPAddresses(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRemoteIPAddresses(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.RemoteIPAddress> EndGetRemoteIPAddresses(System.IAsyncResult result) {
            return base.Channel.EndGetRemoteIPAddresses(result);
        }
        
        /// <summary>
        /// Only two slots, token and svClientId, so this array must never be packed with extra
        /// filters.
        /// </summary>
        private System.IAsyncResult OnBeginGetRemoteIPAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetRemoteIPAddresses(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetRemoteIPAddresses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.RemoteIPAddress> retVal = this.EndGetRemoteIPAddresses(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The result collection arrives through e.Results at index 0, as returned by
        /// OnEndGetRemoteIPAddresses.
        /// </summary>
        private void OnGetRemoteIPAddressesCompleted(object state) {
            if ((this.GetRemoteIPAddressesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRemoteIPAddressesCompleted(this, new GetRemoteIPAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRemoteIPAddressesAsync(string token, int svClientId) {
            this.GetRemoteIPAddressesAsync(token, svClientId, null);
        }
        
        public void GetRemoteIPAddressesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetRemoteIPAddressesDelegate == null)) {
                this.onBeginGetRemoteIPAddressesDelegate = new BeginOperationDelegate(this.OnBeginGetRemoteIPAddresses);
            }
            if ((this.onEndGetRemoteIPAddressesDelegate == null)) {
                this.onEndGetRemoteIPAddressesDelegate = new EndOperationDelegate(this.OnEndGetRemoteIPAddresses);
            }
            if ((this.onGetRemoteIPAddressesCompletedDelegate == null)) {
                this.onGetRemoteIPAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRemoteIPAddressesCompleted);
            }
            this.InvokeAsync(this.onBeginGetRemoteIPAddressesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetRemoteIPAddressesDelegate, this.onGetRemoteIPAddressesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The operation returns nothing. On the synchronous path, a failure shows up only as an
        /// exception thrown from the channel call.
        /// </summary>
        public void UpdateRemoteIPAddress(string token, int svClientId, string ipAddress, bool isAllowed, string name) {
            base.Channel.UpdateRemoteIPAddress(token, svClientId, ipAddress, isAllowed, name);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRemoteIPAddress(string token, int svClientId, string ipAddress, bool isAllowed, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRemoteIPAddress(token, svClientId, ipAddress, isAllowed, name, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateRemoteIPAddress(System.IAsyncResult result) {
            base.Channel.EndUpdateRemoteIPAddress(result);
        }
        
        private System.IAsyncResult OnBeginUpdateRemoteIPAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string ipAddress = ((string)(inValues[2]));
            // isAllowed is a boxed bool at index 3. Unboxing it throws if anything other than a
            // bool is packed there, and a null would fail too, since bool is not nullable.
            bool isAllowed = ((bool)(inValues[3]));
            string name = ((string)(inValues[4]));
            return this.BeginUpdateRemoteIPAddress(token, svClientId, ipAddress, isAllowed, name, callback, asyncState);
        }
        
        private object[] OnEndUpdateRemoteIPAddress(System.IAsyncResult result) {
            this.EndUpdateRemoteIPAddress(result);
            // Null is returned because the operation yields no values.
            // OnUpdateRemoteIPAddressCompleted builds plain AsyncCompletedEventArgs and never
            // reads e.Results, so both places must change together if the operation ever gains a
            // return value.
            return null;
        }
        
        /// <summary>
        /// Without a subscriber, the completion is discarded along with any error. For this void
        /// operation the event is the only way an async caller learns whether the update failed.
        /// </summary>
        private void OnUpdateRemoteIPAddressCompleted(object state) {
            if ((this.UpdateRemoteIPAddressCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRemoteIPAddressCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateRemoteIPAddressAsync(string token, int svClientId, string ipAddress, bool isAllowed, string name) {
            this.UpdateRemoteIPAddressAsync(token, svClientId, ipAddress, isAllowed, name, null);
        }
        
        public void UpdateRemoteIPAddressAsync(string token, int svClientId, string ipAddress, bool isAllowed, string name, object userState) {
            if ((this.onBeginUpdateRemoteIPAddressDelegate == null)) {
                this.onBeginUpdateRemoteIPAddressDelegate = new BeginOperationDelegate(this.OnBeginUpdateRemoteIPAddress);
            }
            if ((this.onEndUpdateRemoteIPAddressDelegate == null)) {
                this.onEndUpdateRemoteIPAddressDelegate = new EndOperationDelegate(this.OnEndUpdateRemoteIPAddress);
            }
            if ((this.onUpdateRemoteIPAddressCompletedDelegate == null)) {
                this.onUpdateRemoteIPAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRemoteIPAddressCompleted);
            }
            // isAllowed is boxed at index 3. OnBeginUpdateRemoteIPAddress unboxes it with a
            // non-nullable bool cast.
            this.InvokeAsync(this.onBeginUpdateRemoteIPAddressDelegate, new object[] {
                        token,
                        svClientId,
                        ipAddress,
                        isAllowed,
                        name}, this.onEndUpdateRemoteIPAddressDelegate, this.onUpdateRemoteIPAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The outcome of the synchronous call is split between the bool return and errorMsg, which
        /// the channel fills through the out parameter. The Begin form takes no errorMsg; it only
        /// comes back from the matching End call.
        /// </summary>
        public bool AddNewTripAutorization(out string errorMsg, string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName) {
            return base.Channel.AddNewTripAutorization(out errorMsg, token, svClientId, tripAuth, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewTripAutorization(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewTripAutorization(token, svClientId, tripAuth, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewTripAutorization(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndAddNewTripAutorization(out errorMsg, result);
        }
        
        /// <summary>
        /// tripAuth is read at index 2 and userName at index 3, mirroring the packing in
        /// AddNewTripAutorizationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewTripAutorization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripAuthorization tripAuth = ((SVModel.TripAuthorization)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAddNewTripAutorization(token, svClientId, tripAuth, userName, callback, asyncState);
        }
        
        private object[] OnEndAddNewTripAutorization(System.IAsyncResult result) {
            // errorMsg is initialized only so it holds a value before the call.
            // EndAddNewTripAutorization always overwrites it through the out argument, so this
            // initial value never reaches the caller.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndAddNewTripAutorization(out errorMsg, result);
            // The completed event args receive this array as e.Results, so errorMsg sits at index
            // 0 and the success flag at index 1. Reordering the entries here without changing
            // whatever reads Results would hand a bool where a string is expected.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnAddNewTripAutorizationCompleted(object state) {
            if ((this.AddNewTripAutorizationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNewTripAutorizationCompleted(this, new AddNewTripAutorizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewTripAutorizationAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName) {
            this.AddNewTripAutorizationAsync(token, svClientId, tripAuth, userName, null);
        }
        
        public void AddNewTripAutorizationAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName, object userState) {
            if ((this.onBeginAddNewTripAutorizationDelegate == null)) {
                this.onBeginAddNewTripAutorizationDelegate = new BeginOperationDelegate(this.OnBeginAddNewTripAutorization);
            }
            if ((this.onEndAddNewTripAutorizationDelegate == null)) {
                this.onEndAddNewTripAutorizationDelegate = new EndOperationDelegate(this.OnEndAddNewTripAutorization);
            }
            if ((this.onAddNewTripAutorizationCompletedDelegate == null)) {
                this.onAddNewTripAutorizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewTripAutorizationCompleted);
            }
            this.InvokeAsync(this.onBeginAddNewTripAutorizationDelegate, new object[] {
                        token,
                        svClientId,
                        tripAuth,
                        userName}, this.onEndAddNewTripAutorizationDelegate, this.onAddNewTripAutorizationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as the add call: a bool result plus errorMsg through the out parameter. Both
        /// must be read to know why an update was refused.
        /// </summary>
        public bool UpdateNewTripAutorization(out string errorMsg, string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName) {
            return base.Channel.UpdateNewTripAutorization(out errorMsg, token, svClientId, tripAuth, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateNewTripAutorization(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateNewTripAutorization(token, svClientId, tripAuth, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateNewTripAutorization(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndUpdateNewTripAutorization(out errorMsg, result);
        }
        
        /// <summary>
        /// Same four-slot layout as the add operation. Both are packed in the same order by their
        /// Async methods.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateNewTripAutorization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripAuthorization tripAuth = ((SVModel.TripAuthorization)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateNewTripAutorization(token, svClientId, tripAuth, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateNewTripAutorization(System.IAsyncResult result) {
            // Overwritten by the out argument of EndUpdateNewTripAutorization, so the initial
            // value is never observed.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateNewTripAutorization(out errorMsg, result);
            // Same layout as the add operation: errorMsg at index 0 of e.Results, the bool result
            // at index 1. Keep both operations in step if either changes.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnUpdateNewTripAutorizationCompleted(object state) {
            if ((this.UpdateNewTripAutorizationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateNewTripAutorizationCompleted(this, new UpdateNewTripAutorizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateNewTripAutorizationAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName) {
            this.UpdateNewTripAutorizationAsync(token, svClientId, tripAuth, userName, null);
        }
        
        public void UpdateNewTripAutorizationAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, string userName, object userState) {
            if ((this.onBeginUpdateNewTripAutorizationDelegate == null)) {
                this.onBeginUpdateNewTripAutorizationDelegate = new BeginOperationDelegate(this.OnBeginUpdateNewTripAutorization);
            }
            if ((this.onEndUpdateNewTripAutorizationDelegate == null)) {
                this.onEndUpdateNewTripAutorizationDelegate = new EndOperationDelegate(this.OnEndUpdateNewTripAutorization);
            }
            if ((this.onUpdateNewTripAutorizationCompletedDelegate == null)) {
                this.onUpdateNewTripAutorizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateNewTripAutorizationCompleted);
            }
            this.InvokeAsync(this.onBeginUpdateNewTripAutorizationDelegate, new object[] {
                        token,
                        svClientId,
                        tripAuth,
                        userName}, this.onEndUpdateNewTripAutorizationDelegate, this.onUpdateNewTripAutorizationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// customerId, fundingSourceId and forDate are passed through unchanged, including nulls.
        /// This proxy applies no filtering or defaults of its own.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> GetTripAuthorizations(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> forDate) {
            return base.Channel.GetTripAuthorizations(token, svClientId, customerId, fundingSourceId, forDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripAuthorizations(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripAuthorizations(token, svClientId, customerId, fundingSourceId, forDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> EndGetTripAuthorizations(System.IAsyncResult result) {
            return base.Channel.EndGetTripAuthorizations(result);
        }
        
        private System.IAsyncResult OnBeginGetTripAuthorizations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // A null customerId is boxed as a null reference and unboxes back to an empty
            // Nullable<int>. An absent filter therefore survives the object[] round trip and
            // reaches the service as null.
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[2]));
            System.Nullable<int> fundingSourceId = ((System.Nullable<int>)(inValues[3]));
            System.Nullable<System.DateTime> forDate = ((System.Nullable<System.DateTime>)(inValues[4]));
            return this.BeginGetTripAuthorizations(token, svClientId, customerId, fundingSourceId, forDate, callback, asyncState);
        }
        
        private object[] OnEndGetTripAuthorizations(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> retVal = this.EndGetTripAuthorizations(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTripAuthorizationsCompleted(object state) {
            if ((this.GetTripAuthorizationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTripAuthorizationsCompleted(this, new GetTripAuthorizationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTripAuthorizationsAsync(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> forDate) {
            this.GetTripAuthorizationsAsync(token, svClientId, customerId, fundingSourceId, forDate, null);
        }
        
        public void GetTripAuthorizationsAsync(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> forDate, object userState) {
            if ((this.onBeginGetTripAuthorizationsDelegate == null)) {
                this.onBeginGetTripAuthorizationsDelegate = new BeginOperationDelegate(this.OnBeginGetTripAuthorizations);
            }
            if ((this.onEndGetTripAuthorizationsDelegate == null)) {
                this.onEndGetTripAuthorizationsDelegate = new EndOperationDelegate(this.OnEndGetTripAuthorizations);
            }
            if ((this.onGetTripAuthorizationsCompletedDelegate == null)) {
                this.onGetTripAuthorizationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripAuthorizationsCompleted);
            }
            // Nullable arguments are boxed here. A value without HasValue becomes a null entry in
            // the array, which OnBeginGetTripAuthorizations unboxes back to null.
            this.InvokeAsync(this.onBeginGetTripAuthorizationsDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        fundingSourceId,
                        forDate}, this.onEndGetTripAuthorizationsDelegate, this.onGetTripAuthorizationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both range ends may be null and are forwarded as is. The proxy does no check that
        /// fromDate precedes toDate.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> GetTripAuthorizationsForDateRange(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate) {
            return base.Channel.GetTripAuthorizationsForDateRange(token, svClientId, customerId, fundingSourceId, fromDate, toDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripAuthorizationsForDateRange(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripAuthorizationsForDateRange(token, svClientId, customerId, fundingSourceId, fromDate, toDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> EndGetTripAuthorizationsForDateRange(System.IAsyncResult result) {
            return base.Channel.EndGetTripAuthorizationsForDateRange(result);
        }
        
        /// <summary>
        /// Six positional slots. Index 5 exists only for this operation, so it cannot share an
        /// unpacking helper with GetTripAuthorizations.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripAuthorizationsForDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[2]));
            System.Nullable<int> fundingSourceId = ((System.Nullable<int>)(inValues[3]));
            // fromDate and toDate share the type DateTime?, so unboxing cannot catch them being
            // read in the wrong order. Keep indices 4 and 5 matched to
            // GetTripAuthorizationsForDateRangeAsync.
            System.Nullable<System.DateTime> fromDate = ((System.Nullable<System.DateTime>)(inValues[4]));
            System.Nullable<System.DateTime> toDate = ((System.Nullable<System.DateTime>)(inValues[5]));
            return this.BeginGetTripAuthorizationsForDateRange(token, svClientId, customerId, fundingSourceId, fromDate, toDate, callback, asyncState);
        }
        
        private object[] OnEndGetTripAuthorizationsForDateRange(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthorization> retVal = this.EndGetTripAuthorizationsForDateRange(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTripAuthorizationsForDateRangeCompleted(object state) {
            if ((this.GetTripAuthorizationsForDateRangeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTripAuthorizationsForDateRangeCompleted(this, new GetTripAuthorizationsForDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTripAuthorizationsForDateRangeAsync(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate) {
            this.GetTripAuthorizationsForDateRangeAsync(token, svClientId, customerId, fundingSourceId, fromDate, toDate, null);
        }
        
        public void GetTripAuthorizationsForDateRangeAsync(string token, int svClientId, System.Nullable<int> customerId, System.Nullable<int> fundingSourceId, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, object userState) {
            if ((this.onBeginGetTripAuthorizationsForDateRangeDelegate == null)) {
                this.onBeginGetTripAuthorizationsForDateRangeDelegate = new BeginOperationDelegate(this.OnBeginGetTripAuthorizationsForDateRange);
            }
            if ((this.onEndGetTripAuthorizationsForDateRangeDelegate == null)) {
                this.onEndGetTripAuthorizationsForDateRangeDelegate = new EndOperationDelegate(this.OnEndGetTripAuthorizationsForDateRange);
            }
            if ((this.onGetTripAuthorizationsForDateRangeCompletedDelegate == null)) {
                this.onGetTripAuthorizationsForDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripAuthorizationsForDateRangeCompleted);
            }
            this.InvokeAsync(this.onBeginGetTripAuthorizationsForDateRangeDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        fundingSourceId,
                        fromDate,
                        toDate}, this.onEndGetTripAuthorizationsForDateRangeDelegate, this.onGetTripAuthorizationsForDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the channel returns the result.
        /// </summary>
        public SVModel.NSchDay GetPerformedTripsForAuth(string token, int svClientId, SVModel.TripAuthorization tripAuth) {
            return base.Channel.GetPerformedTripsForAuth(token, svClientId, tripAuth);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPerformedTripsForAuth(string token, int svClientId, SVModel.TripAuthorization tripAuth, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPerformedTripsForAuth(token, svClientId, tripAuth, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetPerformedTripsForAuth(System.IAsyncResult result) {
            return base.Channel.EndGetPerformedTripsForAuth(result);
        }
        
        /// <summary>
        /// Index layout matches the packing used for this operation: token at 0, svClientId at 1,
        /// tripAuth at 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetPerformedTripsForAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripAuthorization tripAuth = ((SVModel.TripAuthorization)(inValues[2]));
            return this.BeginGetPerformedTripsForAuth(token, svClientId, tripAuth, callback, asyncState);
        }
    }
}
