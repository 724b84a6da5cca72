#pragma warning disable 1591

namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        /// <summary>
        /// Begin/End form the asynchronous pattern on the channel. End must receive the
        /// IAsyncResult returned by this Begin, and a service fault or communication error is
        /// thrown from End, not from Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNumberOfTripsFromMTMMessageForOneDay(int scheduleviewerClientId, SVModel.FundingSource fundingSource, System.DateTime forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNumberOfTripsFromMTMMessageForOneDay(scheduleviewerClientId, fundingSource, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply arrives if the call started by Begin has not finished. Any fault
        /// from the service is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.API.MTM.SyncingTripsModels EndGetNumberOfTripsFromMTMMessageForOneDay(System.IAsyncResult result) {
            return base.Channel.EndGetNumberOfTripsFromMTMMessageForOneDay(result);
        }
        
        /// <summary>
        /// Adapter that ClientBase.InvokeAsync calls with the packed argument array. It only
        /// unpacks and forwards to the public Begin method.
        /// </summary>
        private System.IAsyncResult OnBeginGetNumberOfTripsFromMTMMessageForOneDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The slots read here must follow the order of the array built in
            // GetNumberOfTripsFromMTMMessageForOneDayAsync: client id at 0, funding source at 1,
            // date at 2. Each cast unboxes, so a slot holding another type throws
            // InvalidCastException. That includes a long in the int slot or a DateTime? that is
            // null.
            int scheduleviewerClientId = ((int)(inValues[0]));
            SVModel.FundingSource fundingSource = ((SVModel.FundingSource)(inValues[1]));
            System.DateTime forDate = ((System.DateTime)(inValues[2]));
            return this.BeginGetNumberOfTripsFromMTMMessageForOneDay(scheduleviewerClientId, fundingSource, forDate, callback, asyncState);
        }
        
        private object[] OnEndGetNumberOfTripsFromMTMMessageForOneDay(System.IAsyncResult result) {
            // The result is wrapped in a one-element array because ClientBase carries operation
            // results as object[]. This array reaches the completed event args as e.Results.
            SVModel.API.MTM.SyncingTripsModels retVal = this.EndGetNumberOfTripsFromMTMMessageForOneDay(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The state is the InvokeAsyncCompletedEventArgs that ClientBase fills in after the End
        /// call, carrying Results, Error, Cancelled and the caller's user state. If no handler is
        /// subscribed, the result and any error are discarded without notice.
        /// </summary>
        private void OnGetNumberOfTripsFromMTMMessageForOneDayCompleted(object state) {
            if ((this.GetNumberOfTripsFromMTMMessageForOneDayCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNumberOfTripsFromMTMMessageForOneDayCompleted(this, new GetNumberOfTripsFromMTMMessageForOneDayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This overload passes a null user state. Concurrent calls started through it all raise
        /// the same Completed event and cannot be told apart in the handler.
        /// </summary>
        public void GetNumberOfTripsFromMTMMessageForOneDayAsync(int scheduleviewerClientId, SVModel.FundingSource fundingSource, System.DateTime forDate) {
            this.GetNumberOfTripsFromMTMMessageForOneDayAsync(scheduleviewerClientId, fundingSource, forDate, null);
        }
        
        public void GetNumberOfTripsFromMTMMessageForOneDayAsync(int scheduleviewerClientId, SVModel.FundingSource fundingSource, System.DateTime forDate, object userState) {
            // The begin, end and completed delegates are created on the first call and reused by
            // later calls on the same client instance.
            if ((this.onBeginGetNumberOfTripsFromMTMMessageForOneDayDelegate == null)) {
                this.onBeginGetNumberOfTripsFromMTMMessageForOneDayDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetNumberOfTripsFromMTMMessageForOneDay);
            }
            if ((this.onEndGetNumberOfTripsFromMTMMessageForOneDayDelegate == null)) {
                this.onEndGetNumberOfTripsFromMTMMessageForOneDayDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetNumberOfTripsFromMTMMessageForOneDay);
            }
            if ((this.onGetNumberOfTripsFromMTMMessageForOneDayCompletedDelegate == null)) {
                this.onGetNumberOfTripsFromMTMMessageForOneDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNumberOfTripsFromMTMMessageForOneDayCompleted);
            }
            // InvokeAsync captures the caller's synchronization context and posts the completed
            // callback through it. When this is called from a UI thread, the Completed event is
            // raised back on that thread. The array built here is what
            // OnBeginGetNumberOfTripsFromMTMMessageForOneDay unpacks by position, so adding,
            // removing or reordering a parameter means changing both places the same way.
            base.InvokeAsync(this.onBeginGetNumberOfTripsFromMTMMessageForOneDayDelegate, new object[] {
                        scheduleviewerClientId,
                        fundingSource,
                        forDate}, this.onEndGetNumberOfTripsFromMTMMessageForOneDayDelegate, this.onGetNumberOfTripsFromMTMMessageForOneDayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous call that blocks the calling thread for the whole round trip and throws on a
        /// fault. Calling it from a UI thread freezes that thread until the reply or a timeout. The
        /// token and ids are forwarded unchanged, with no local check for null or range.
        /// </summary>
        public bool UpdateWillCallStatus(string token, int svClientId, SVModel.NSchTrip nSchTrip, string userName) {
            return base.Channel.UpdateWillCallStatus(token, svClientId, nSchTrip, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateWillCallStatus(string token, int svClientId, SVModel.NSchTrip nSchTrip, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateWillCallStatus(token, svClientId, nSchTrip, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateWillCallStatus(System.IAsyncResult result) {
            return base.Channel.EndUpdateWillCallStatus(result);
        }
        
        private System.IAsyncResult OnBeginUpdateWillCallStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Order must match the array in UpdateWillCallStatusAsync: token 0, client id 1, trip
            // 2, user name 3. Swapping the two strings would not fail the casts and would send
            // them to the wrong parameters.
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NSchTrip nSchTrip = ((SVModel.NSchTrip)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateWillCallStatus(token, svClientId, nSchTrip, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateWillCallStatus(System.IAsyncResult result) {
            // The bool is boxed into a one-element result array for the completed event args.
            bool retVal = this.EndUpdateWillCallStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, the bool result and any error from the call are dropped.
        /// </summary>
        private void OnUpdateWillCallStatusCompleted(object state) {
            if ((this.UpdateWillCallStatusCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateWillCallStatusCompleted(this, new UpdateWillCallStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateWillCallStatusAsync(string token, int svClientId, SVModel.NSchTrip nSchTrip, string userName) {
            this.UpdateWillCallStatusAsync(token, svClientId, nSchTrip, userName, null);
        }
        
        /// <summary>
        /// The user state is handed back unchanged in the Completed event args. It is the only way
        /// to match a result to one of several overlapping calls.
        /// </summary>
        public void UpdateWillCallStatusAsync(string token, int svClientId, SVModel.NSchTrip nSchTrip, string userName, object userState) {
            if ((this.onBeginUpdateWillCallStatusDelegate == null)) {
                this.onBeginUpdateWillCallStatusDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateWillCallStatus);
            }
            if ((this.onEndUpdateWillCallStatusDelegate == null)) {
                this.onEndUpdateWillCallStatusDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateWillCallStatus);
            }
            if ((this.onUpdateWillCallStatusCompletedDelegate == null)) {
                this.onUpdateWillCallStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateWillCallStatusCompleted);
            }
            // Packing order here defines the slot layout OnBeginUpdateWillCallStatus reads.
            base.InvokeAsync(this.onBeginUpdateWillCallStatusDelegate, new object[] {
                        token,
                        svClientId,
                        nSchTrip,
                        userName}, this.onEndUpdateWillCallStatusDelegate, this.onUpdateWillCallStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's string answer as is. No interpretation of an empty or null string
        /// is made on the client.
        /// </summary>
        public string CheckIfSpaceTypeIsBeingUsed(string token, int svClientId, SchAlgoLib.Model.NSpaceType spaceType) {
            return base.Channel.CheckIfSpaceTypeIsBeingUsed(token, svClientId, spaceType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckIfSpaceTypeIsBeingUsed(string token, int svClientId, SchAlgoLib.Model.NSpaceType spaceType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckIfSpaceTypeIsBeingUsed(token, svClientId, spaceType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCheckIfSpaceTypeIsBeingUsed(System.IAsyncResult result) {
            return base.Channel.EndCheckIfSpaceTypeIsBeingUsed(result);
        }
        
        /// <summary>
        /// Slots follow CheckIfSpaceTypeIsBeingUsedAsync: token 0, client id 1, space type 2. A
        /// null space type passes the reference cast and is forwarded as null.
        /// </summary>
        private System.IAsyncResult OnBeginCheckIfSpaceTypeIsBeingUsed(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NSpaceType spaceType = ((SchAlgoLib.Model.NSpaceType)(inValues[2]));
            return this.BeginCheckIfSpaceTypeIsBeingUsed(token, svClientId, spaceType, callback, asyncState);
        }
        
        private object[] OnEndCheckIfSpaceTypeIsBeingUsed(System.IAsyncResult result) {
            string retVal = this.EndCheckIfSpaceTypeIsBeingUsed(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Drops the string result and any error when nothing is subscribed.
        /// </summary>
        private void OnCheckIfSpaceTypeIsBeingUsedCompleted(object state) {
            if ((this.CheckIfSpaceTypeIsBeingUsedCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckIfSpaceTypeIsBeingUsedCompleted(this, new CheckIfSpaceTypeIsBeingUsedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckIfSpaceTypeIsBeingUsedAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType spaceType) {
            this.CheckIfSpaceTypeIsBeingUsedAsync(token, svClientId, spaceType, null);
        }
        
        /// <summary>
        /// Delegates are cached per instance, as in the other Async methods. Only the argument
        /// array differs.
        /// </summary>
        public void CheckIfSpaceTypeIsBeingUsedAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType spaceType, object userState) {
            if ((this.onBeginCheckIfSpaceTypeIsBeingUsedDelegate == null)) {
                this.onBeginCheckIfSpaceTypeIsBeingUsedDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginCheckIfSpaceTypeIsBeingUsed);
            }
            if ((this.onEndCheckIfSpaceTypeIsBeingUsedDelegate == null)) {
                this.onEndCheckIfSpaceTypeIsBeingUsedDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndCheckIfSpaceTypeIsBeingUsed);
            }
            if ((this.onCheckIfSpaceTypeIsBeingUsedCompletedDelegate == null)) {
                this.onCheckIfSpaceTypeIsBeingUsedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckIfSpaceTypeIsBeingUsedCompleted);
            }
            base.InvokeAsync(this.onBeginCheckIfSpaceTypeIsBeingUsedDelegate, new object[] {
                        token,
                        svClientId,
                        spaceType}, this.onEndCheckIfSpaceTypeIsBeingUsedDelegate, this.onCheckIfSpaceTypeIsBeingUsedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both ints are forwarded as given. A zero or negative funding source id is not rejected
        /// on the client.
        /// </summary>
        public string CheckIfFundingSourceIsBeingUsed(string token, int svClientId, int fundingSourceId) {
            return base.Channel.CheckIfFundingSourceIsBeingUsed(token, svClientId, fundingSourceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckIfFundingSourceIsBeingUsed(string token, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckIfFundingSourceIsBeingUsed(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCheckIfFundingSourceIsBeingUsed(System.IAsyncResult result) {
            return base.Channel.EndCheckIfFundingSourceIsBeingUsed(result);
        }
        
        /// <summary>
        /// Slots follow CheckIfFundingSourceIsBeingUsedAsync: token 0, client id 1, funding source
        /// id 2. Both ids are unboxed as int, so a slot boxed as another numeric type throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginCheckIfFundingSourceIsBeingUsed(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            return this.BeginCheckIfFundingSourceIsBeingUsed(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        private object[] OnEndCheckIfFundingSourceIsBeingUsed(System.IAsyncResult result) {
            string retVal = this.EndCheckIfFundingSourceIsBeingUsed(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckIfFundingSourceIsBeingUsedCompleted(object state) {
            if ((this.CheckIfFundingSourceIsBeingUsedCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckIfFundingSourceIsBeingUsedCompleted(this, new CheckIfFundingSourceIsBeingUsedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckIfFundingSourceIsBeingUsedAsync(string token, int svClientId, int fundingSourceId) {
            this.CheckIfFundingSourceIsBeingUsedAsync(token, svClientId, fundingSourceId, null);
        }
        
        /// <summary>
        /// The same event serves every call. With overlapping calls, pass a distinct user state to
        /// tell the results apart.
        /// </summary>
        public void CheckIfFundingSourceIsBeingUsedAsync(string token, int svClientId, int fundingSourceId, object userState) {
            if ((this.onBeginCheckIfFundingSourceIsBeingUsedDelegate == null)) {
                this.onBeginCheckIfFundingSourceIsBeingUsedDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginCheckIfFundingSourceIsBeingUsed);
            }
            if ((this.onEndCheckIfFundingSourceIsBeingUsedDelegate == null)) {
                this.onEndCheckIfFundingSourceIsBeingUsedDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndCheckIfFundingSourceIsBeingUsed);
            }
            if ((this.onCheckIfFundingSourceIsBeingUsedCompletedDelegate == null)) {
                this.onCheckIfFundingSourceIsBeingUsedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckIfFundingSourceIsBeingUsedCompleted);
            }
            base.InvokeAsync(this.onBeginCheckIfFundingSourceIsBeingUsedDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId}, this.onEndCheckIfFundingSourceIsBeingUsedDelegate, this.onCheckIfFundingSourceIsBeingUsedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole collection in one call and returns the collection the service sends
        /// back. An empty or null collection is forwarded without a client-side check.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> CreateBulkTripBillingHistory(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> tripPayments) {
            return base.Channel.CreateBulkTripBillingHistory(token, scheduleViewerClientId, tripPayments);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateBulkTripBillingHistory(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> tripPayments, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateBulkTripBillingHistory(token, scheduleViewerClientId, tripPayments, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> EndCreateBulkTripBillingHistory(System.IAsyncResult result) {
            return base.Channel.EndCreateBulkTripBillingHistory(result);
        }
        
        /// <summary>
        /// The collection is read from slot 2 with a reference cast. A null there is forwarded as
        /// null, and any other collection type throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginCreateBulkTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> tripPayments = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment>)(inValues[2]));
            return this.BeginCreateBulkTripBillingHistory(token, scheduleViewerClientId, tripPayments, callback, asyncState);
        }
        
        private object[] OnEndCreateBulkTripBillingHistory(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> retVal = this.EndCreateBulkTripBillingHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised with the returned payments as the result, or with Error set if the call failed.
        /// </summary>
        private void OnCreateBulkTripBillingHistoryCompleted(object state) {
            if ((this.CreateBulkTripBillingHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateBulkTripBillingHistoryCompleted(this, new CreateBulkTripBillingHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateBulkTripBillingHistoryAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> tripPayments) {
            this.CreateBulkTripBillingHistoryAsync(token, scheduleViewerClientId, tripPayments, null);
        }
        
        /// <summary>
        /// The collection is only referenced from the argument array until the call is sent.
        /// Changing it on another thread before then changes what is sent.
        /// </summary>
        public void CreateBulkTripBillingHistoryAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripPayment> tripPayments, object userState) {
            if ((this.onBeginCreateBulkTripBillingHistoryDelegate == null)) {
                this.onBeginCreateBulkTripBillingHistoryDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginCreateBulkTripBillingHistory);
            }
            if ((this.onEndCreateBulkTripBillingHistoryDelegate == null)) {
                this.onEndCreateBulkTripBillingHistoryDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndCreateBulkTripBillingHistory);
            }
            if ((this.onCreateBulkTripBillingHistoryCompletedDelegate == null)) {
                this.onCreateBulkTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateBulkTripBillingHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginCreateBulkTripBillingHistoryDelegate, new object[] {
                        token,
                        scheduleViewerClientId,
                        tripPayments}, this.onEndCreateBulkTripBillingHistoryDelegate, this.onCreateBulkTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches settings for one employee within one client. Both ids are forwarded unchanged.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> GetAllEmployeeBrokerSettings(string token, int scheduleViewerClientId, int employeeId) {
            return base.Channel.GetAllEmployeeBrokerSettings(token, scheduleViewerClientId, employeeId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllEmployeeBrokerSettings(string token, int scheduleViewerClientId, int employeeId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllEmployeeBrokerSettings(token, scheduleViewerClientId, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> EndGetAllEmployeeBrokerSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAllEmployeeBrokerSettings(result);
        }
        
        /// <summary>
        /// Slots follow GetAllEmployeeBrokerSettingsAsync: token 0, client id 1, employee id 2. The
        /// two ints are unboxed by position, so swapping them in the packing array would go
        /// undetected here.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllEmployeeBrokerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            int employeeId = ((int)(inValues[2]));
            return this.BeginGetAllEmployeeBrokerSettings(token, scheduleViewerClientId, employeeId, callback, asyncState);
        }
        
        private object[] OnEndGetAllEmployeeBrokerSettings(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> retVal = this.EndGetAllEmployeeBrokerSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a subscriber, the fetched settings and any error are dropped.
        /// </summary>
        private void OnGetAllEmployeeBrokerSettingsCompleted(object state) {
            if ((this.GetAllEmployeeBrokerSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllEmployeeBrokerSettingsCompleted(this, new GetAllEmployeeBrokerSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllEmployeeBrokerSettingsAsync(string token, int scheduleViewerClientId, int employeeId) {
            this.GetAllEmployeeBrokerSettingsAsync(token, scheduleViewerClientId, employeeId, null);
        }
        
        public void GetAllEmployeeBrokerSettingsAsync(string token, int scheduleViewerClientId, int employeeId, object userState) {
            if ((this.onBeginGetAllEmployeeBrokerSettingsDelegate == null)) {
                this.onBeginGetAllEmployeeBrokerSettingsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetAllEmployeeBrokerSettings);
            }
            if ((this.onEndGetAllEmployeeBrokerSettingsDelegate == null)) {
                this.onEndGetAllEmployeeBrokerSettingsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetAllEmployeeBrokerSettings);
            }
            if ((this.onGetAllEmployeeBrokerSettingsCompletedDelegate == null)) {
                this.onGetAllEmployeeBrokerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllEmployeeBrokerSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllEmployeeBrokerSettingsDelegate, new object[] {
                        token,
                        scheduleViewerClientId,
                        employeeId}, this.onEndGetAllEmployeeBrokerSettingsDelegate, this.onGetAllEmployeeBrokerSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Client-wide variant that takes no employee id. It returns every setting the service
        /// holds for the client.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> GetAllEmployeeBrokerSettingsForClient(string token, int scheduleViewerClientId) {
            return base.Channel.GetAllEmployeeBrokerSettingsForClient(token, scheduleViewerClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllEmployeeBrokerSettingsForClient(string token, int scheduleViewerClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllEmployeeBrokerSettingsForClient(token, scheduleViewerClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> EndGetAllEmployeeBrokerSettingsForClient(System.IAsyncResult result) {
            return base.Channel.EndGetAllEmployeeBrokerSettingsForClient(result);
        }
        
        /// <summary>
        /// Only two slots are read, matching the two-element array in
        /// GetAllEmployeeBrokerSettingsForClientAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllEmployeeBrokerSettingsForClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            return this.BeginGetAllEmployeeBrokerSettingsForClient(token, scheduleViewerClientId, callback, asyncState);
        }
        
        private object[] OnEndGetAllEmployeeBrokerSettingsForClient(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> retVal = this.EndGetAllEmployeeBrokerSettingsForClient(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllEmployeeBrokerSettingsForClientCompleted(object state) {
            if ((this.GetAllEmployeeBrokerSettingsForClientCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllEmployeeBrokerSettingsForClientCompleted(this, new GetAllEmployeeBrokerSettingsForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllEmployeeBrokerSettingsForClientAsync(string token, int scheduleViewerClientId) {
            this.GetAllEmployeeBrokerSettingsForClientAsync(token, scheduleViewerClientId, null);
        }
        
        public void GetAllEmployeeBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, object userState) {
            if ((this.onBeginGetAllEmployeeBrokerSettingsForClientDelegate == null)) {
                this.onBeginGetAllEmployeeBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetAllEmployeeBrokerSettingsForClient);
            }
            if ((this.onEndGetAllEmployeeBrokerSettingsForClientDelegate == null)) {
                this.onEndGetAllEmployeeBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetAllEmployeeBrokerSettingsForClient);
            }
            if ((this.onGetAllEmployeeBrokerSettingsForClientCompletedDelegate == null)) {
                this.onGetAllEmployeeBrokerSettingsForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllEmployeeBrokerSettingsForClientCompleted);
            }
            // The array has two elements, one fewer than the per-employee variant.
            // OnBeginGetAllEmployeeBrokerSettingsForClient reads exactly slots 0 and 1.
            base.InvokeAsync(this.onBeginGetAllEmployeeBrokerSettingsForClientDelegate, new object[] {
                        token,
                        scheduleViewerClientId}, this.onEndGetAllEmployeeBrokerSettingsForClientDelegate, this.onGetAllEmployeeBrokerSettingsForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Batch add-or-update in one round trip. Per-item outcomes are whatever the service puts
        /// in the returned BatchUpdateResult.
        /// </summary>
        public SVModel.BatchUpdateResult BatchAddUpdateEmployeeBrokerSettingsForClient(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> employeeBrokerSettings) {
            return base.Channel.BatchAddUpdateEmployeeBrokerSettingsForClient(token, scheduleViewerClientId, employeeBrokerSettings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBatchAddUpdateEmployeeBrokerSettingsForClient(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> employeeBrokerSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBatchAddUpdateEmployeeBrokerSettingsForClient(token, scheduleViewerClientId, employeeBrokerSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.BatchUpdateResult EndBatchAddUpdateEmployeeBrokerSettingsForClient(System.IAsyncResult result) {
            return base.Channel.EndBatchAddUpdateEmployeeBrokerSettingsForClient(result);
        }
        
        /// <summary>
        /// Slots follow BatchAddUpdateEmployeeBrokerSettingsForClientAsync: token 0, client id 1,
        /// settings collection 2.
        /// </summary>
        private System.IAsyncResult OnBeginBatchAddUpdateEmployeeBrokerSettingsForClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int scheduleViewerClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> employeeBrokerSettings = ((System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting>)(inValues[2]));
            return this.BeginBatchAddUpdateEmployeeBrokerSettingsForClient(token, scheduleViewerClientId, employeeBrokerSettings, callback, asyncState);
        }
        
        private object[] OnEndBatchAddUpdateEmployeeBrokerSettingsForClient(System.IAsyncResult result) {
            SVModel.BatchUpdateResult retVal = this.EndBatchAddUpdateEmployeeBrokerSettingsForClient(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The BatchUpdateResult reaches the handler through the completed event args. With no
        /// subscriber it is discarded.
        /// </summary>
        private void OnBatchAddUpdateEmployeeBrokerSettingsForClientCompleted(object state) {
            if ((this.BatchAddUpdateEmployeeBrokerSettingsForClientCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.BatchAddUpdateEmployeeBrokerSettingsForClientCompleted(this, new BatchAddUpdateEmployeeBrokerSettingsForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BatchAddUpdateEmployeeBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> employeeBrokerSettings) {
            this.BatchAddUpdateEmployeeBrokerSettingsForClientAsync(token, scheduleViewerClientId, employeeBrokerSettings, null);
        }
        
        /// <summary>
        /// Delegates are cached on first use. Later calls only build a new argument array.
        /// </summary>
        public void BatchAddUpdateEmployeeBrokerSettingsForClientAsync(string token, int scheduleViewerClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeBrokerSetting> employeeBrokerSettings, object userState) {
            if ((this.onBeginBatchAddUpdateEmployeeBrokerSettingsForClientDelegate == null)) {
                this.onBeginBatchAddUpdateEmployeeBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginBatchAddUpdateEmployeeBrokerSettingsForClient);
            }
            if ((this.onEndBatchAddUpdateEmployeeBrokerSettingsForClientDelegate == null)) {
                this.onEndBatchAddUpdateEmployeeBrokerSettingsForClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndBatchAddUpdateEmployeeBrokerSettingsForClient);
            }
            if ((this.onBatchAddUpdateEmployeeBrokerSettingsForClientCompletedDelegate == null)) {
                this.onBatchAddUpdateEmployeeBrokerSettingsForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBatchAddUpdateEmployeeBrokerSettingsForClientCompleted);
            }
            base.InvokeAsync(this.onBeginBatchAddUpdateEmployeeBrokerSettingsForClientDelegate, new object[] {
                        token,
                        scheduleViewerClientId,
                        employeeBrokerSettings}, this.onEndBatchAddUpdateEmployeeBrokerSettingsForClientDelegate, this.onBatchAddUpdateEmployeeBrokerSettingsForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Single-item counterpart of the batch call. It returns the service's bool as is and
        /// throws on a fault.
        /// </summary>
        public bool AddOrUpdateEmployeeBrokerSetting(string token, int scheduleViewerClientId, SVModel.EmployeeBrokerSetting setting) {
            return base.Channel.AddOrUpdateEmployeeBrokerSetting(token, scheduleViewerClientId, setting);
        }
        
        /// <summary>
        /// Starts the same call without blocking. Its result and any fault are obtained by passing
        /// the returned IAsyncResult to the matching End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddOrUpdateEmployeeBrokerSetting(string token, int scheduleViewerClientId, SVModel.EmployeeBrokerSetting setting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOrUpdateEmployeeBrokerSetting(token, scheduleViewerClientId, setting, callback, asyncState);
        }
    }
}

#pragma warning restore 1591
