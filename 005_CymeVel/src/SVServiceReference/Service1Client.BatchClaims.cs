namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// This operation has no out values, so the array holds only the NSchDay result at index 0.
        /// GetPerformedTripsForAuthCompletedEventArgs receives exactly that array as e.Results.
        /// </summary>
        private object[] OnEndGetPerformedTripsForAuth(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetPerformedTripsForAuth(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback to the synchronization context captured when the call
        /// began. In a UI application the subscribers therefore run on that context's thread, not
        /// on the thread that finished the I/O.
        /// </summary>
        private void OnGetPerformedTripsForAuthCompleted(object state) {
            // With no subscriber the result is dropped, and so is any exception carried in
            // e.Error.
            if ((this.GetPerformedTripsForAuthCompleted != null)) {
                // The state that ClientBase posts to a completion callback is its
                // InvokeAsyncCompletedEventArgs, and this cast relies on that.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPerformedTripsForAuthCompleted(this, new GetPerformedTripsForAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState. Overlapping calls made through this overload can't be told
        /// apart in the completed handler.
        /// </summary>
        public void GetPerformedTripsForAuthAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth) {
            this.GetPerformedTripsForAuthAsync(token, svClientId, tripAuth, null);
        }
        
        public void GetPerformedTripsForAuthAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, object userState) {
            // Each of the three delegates is built on the first async call and reused by every
            // later call on this client instance.
            if ((this.onBeginGetPerformedTripsForAuthDelegate == null)) {
                this.onBeginGetPerformedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetPerformedTripsForAuth);
            }
            if ((this.onEndGetPerformedTripsForAuthDelegate == null)) {
                this.onEndGetPerformedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetPerformedTripsForAuth);
            }
            if ((this.onGetPerformedTripsForAuthCompletedDelegate == null)) {
                this.onGetPerformedTripsForAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPerformedTripsForAuthCompleted);
            }
            // The argument order token, svClientId, tripAuth is the order
            // OnBeginGetPerformedTripsForAuth reads by index, so the two must change together.
            this.InvokeAsync(this.onBeginGetPerformedTripsForAuthDelegate, new object[] {
                        token,
                        svClientId,
                        tripAuth}, this.onEndGetPerformedTripsForAuthDelegate, this.onGetPerformedTripsForAuthCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread for the whole round trip. errorMsg holds whatever text the
        /// service returns beside the bool result.
        /// </summary>
        public bool DeleteTripAuth(out string errorMsg, string token, int svClientId, SVModel.TripAuthorization tripAuth) {
            return base.Channel.DeleteTripAuth(out errorMsg, token, svClientId, tripAuth);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced only hides this from IntelliSense, and it stays public.
        /// EndDeleteTripAuth must be given the IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTripAuth(string token, int svClientId, SVModel.TripAuthorization tripAuth, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteTripAuth(token, svClientId, tripAuth, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteTripAuth(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDeleteTripAuth(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads inValues by position, in the order DeleteTripAuthAsync packed them: 0 token, 1
        /// svClientId, 2 tripAuth. A boxed value of another type at an index fails its cast with
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTripAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripAuthorization tripAuth = ((SVModel.TripAuthorization)(inValues[2]));
            return this.BeginDeleteTripAuth(token, svClientId, tripAuth, callback, asyncState);
        }
        
        /// <summary>
        /// The default only seeds the local before the out call overwrites it. If EndDeleteTripAuth
        /// throws, nothing is returned from here, and ClientBase passes the exception to the
        /// completed handler in e.Error.
        /// </summary>
        private object[] OnEndDeleteTripAuth(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteTripAuth(out errorMsg, result);
            // The out value comes first and the return value second.
            // DeleteTripAuthCompletedEventArgs gets this array as e.Results, so this order has to
            // match the indexes those args read.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnDeleteTripAuthCompleted(object state) {
            if ((this.DeleteTripAuthCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteTripAuthCompleted(this, new DeleteTripAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The null userState comes with the same limit as the other short overloads: concurrent
        /// deletes are indistinguishable in DeleteTripAuthCompleted.
        /// </summary>
        public void DeleteTripAuthAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth) {
            this.DeleteTripAuthAsync(token, svClientId, tripAuth, null);
        }
        
        public void DeleteTripAuthAsync(string token, int svClientId, SVModel.TripAuthorization tripAuth, object userState) {
            if ((this.onBeginDeleteTripAuthDelegate == null)) {
                this.onBeginDeleteTripAuthDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteTripAuth);
            }
            if ((this.onEndDeleteTripAuthDelegate == null)) {
                this.onEndDeleteTripAuthDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteTripAuth);
            }
            if ((this.onDeleteTripAuthCompletedDelegate == null)) {
                this.onDeleteTripAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTripAuthCompleted);
            }
            // The order token, svClientId, tripAuth must match OnBeginDeleteTripAuth.
            this.InvokeAsync(this.onBeginDeleteTripAuthDelegate, new object[] {
                        token,
                        svClientId,
                        tripAuth}, this.onEndDeleteTripAuthDelegate, this.onDeleteTripAuthCompletedDelegate, userState);
        }
        
        /// <summary>
        /// excessmiles comes back as an out value beside the trip list. The only inputs are the
        /// client id and the authorization's row Guid.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetUnauthorizedTripsForAuth(out double excessmiles, int svClientId, System.Guid tripAuthRowId) {
            return base.Channel.GetUnauthorizedTripsForAuth(out excessmiles, svClientId, tripAuthRowId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUnauthorizedTripsForAuth(int svClientId, System.Guid tripAuthRowId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnauthorizedTripsForAuth(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetUnauthorizedTripsForAuth(out double excessmiles, System.IAsyncResult result) {
            return base.Channel.EndGetUnauthorizedTripsForAuth(out excessmiles, result);
        }
        
        /// <summary>
        /// Two values by position: 0 svClientId as a boxed int, 1 tripAuthRowId as a boxed Guid.
        /// </summary>
        private System.IAsyncResult OnBeginGetUnauthorizedTripsForAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid tripAuthRowId = ((System.Guid)(inValues[1]));
            return this.BeginGetUnauthorizedTripsForAuth(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        /// <summary>
        /// The array order is excessmiles, then retVal.
        /// GetUnauthorizedTripsForAuthCompletedEventArgs receives it as e.Results.
        /// </summary>
        private object[] OnEndGetUnauthorizedTripsForAuth(System.IAsyncResult result) {
            double excessmiles = this.GetDefaultValueForInitialization<double>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetUnauthorizedTripsForAuth(out excessmiles, result);
            return new object[] {
                    excessmiles,
                    retVal};
        }
        
        private void OnGetUnauthorizedTripsForAuthCompleted(object state) {
            if ((this.GetUnauthorizedTripsForAuthCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUnauthorizedTripsForAuthCompleted(this, new GetUnauthorizedTripsForAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetUnauthorizedTripsForAuthAsync(int svClientId, System.Guid tripAuthRowId) {
            this.GetUnauthorizedTripsForAuthAsync(svClientId, tripAuthRowId, null);
        }
        
        public void GetUnauthorizedTripsForAuthAsync(int svClientId, System.Guid tripAuthRowId, object userState) {
            if ((this.onBeginGetUnauthorizedTripsForAuthDelegate == null)) {
                this.onBeginGetUnauthorizedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetUnauthorizedTripsForAuth);
            }
            if ((this.onEndGetUnauthorizedTripsForAuthDelegate == null)) {
                this.onEndGetUnauthorizedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetUnauthorizedTripsForAuth);
            }
            if ((this.onGetUnauthorizedTripsForAuthCompletedDelegate == null)) {
                this.onGetUnauthorizedTripsForAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnauthorizedTripsForAuthCompleted);
            }
            // This order must match OnBeginGetUnauthorizedTripsForAuth: svClientId at 0,
            // tripAuthRowId at 1.
            this.InvokeAsync(this.onBeginGetUnauthorizedTripsForAuthDelegate, new object[] {
                        svClientId,
                        tripAuthRowId}, this.onEndGetUnauthorizedTripsForAuthDelegate, this.onGetUnauthorizedTripsForAuthCompletedDelegate, userState);
        }
        
        /// <summary>
        /// isStartOdometer selects which of the run's two readings the service receives.
        /// errorString returns the service's message beside the bool result.
        /// </summary>
        public bool UpdateRunOdometer(out string errorString, string token, int svClientId, int runId, bool isStartOdometer, int odometer, string userName) {
            return base.Channel.UpdateRunOdometer(out errorString, token, svClientId, runId, isStartOdometer, odometer, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRunOdometer(string token, int svClientId, int runId, bool isStartOdometer, int odometer, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunOdometer(token, svClientId, runId, isStartOdometer, odometer, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateRunOdometer(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndUpdateRunOdometer(out errorString, result);
        }
        
        /// <summary>
        /// Six values by position: 0 token, 1 svClientId, 2 runId, 3 isStartOdometer, 4 odometer, 5
        /// userName. svClientId, runId and odometer are all ints, so swapping any two of them in
        /// UpdateRunOdometerAsync still passes every cast and sends the wrong numbers.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateRunOdometer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int runId = ((int)(inValues[2]));
            bool isStartOdometer = ((bool)(inValues[3]));
            int odometer = ((int)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateRunOdometer(token, svClientId, runId, isStartOdometer, odometer, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The array order is errorString, then retVal, and it reaches
        /// UpdateRunOdometerCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndUpdateRunOdometer(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateRunOdometer(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        private void OnUpdateRunOdometerCompleted(object state) {
            if ((this.UpdateRunOdometerCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRunOdometerCompleted(this, new UpdateRunOdometerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateRunOdometerAsync(string token, int svClientId, int runId, bool isStartOdometer, int odometer, string userName) {
            this.UpdateRunOdometerAsync(token, svClientId, runId, isStartOdometer, odometer, userName, null);
        }
        
        public void UpdateRunOdometerAsync(string token, int svClientId, int runId, bool isStartOdometer, int odometer, string userName, object userState) {
            if ((this.onBeginUpdateRunOdometerDelegate == null)) {
                this.onBeginUpdateRunOdometerDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateRunOdometer);
            }
            if ((this.onEndUpdateRunOdometerDelegate == null)) {
                this.onEndUpdateRunOdometerDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateRunOdometer);
            }
            if ((this.onUpdateRunOdometerCompletedDelegate == null)) {
                this.onUpdateRunOdometerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunOdometerCompleted);
            }
            // This order must stay index for index with OnBeginUpdateRunOdometer.
            this.InvokeAsync(this.onBeginUpdateRunOdometerDelegate, new object[] {
                        token,
                        svClientId,
                        runId,
                        isStartOdometer,
                        odometer,
                        userName}, this.onEndUpdateRunOdometerDelegate, this.onUpdateRunOdometerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both dates travel as strings, so the service alone decides their format. customerId may
        /// be null, and msg and fileNameList are both filled from the reply.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> DoBatchClaimDateRange(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileNameList, int svClientId, string claimName, bool isAmednedClaim, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            return base.Channel.DoBatchClaimDateRange(out msg, out fileNameList, svClientId, claimName, isAmednedClaim, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoBatchClaimDateRange(int svClientId, string claimName, bool isAmednedClaim, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoBatchClaimDateRange(svClientId, claimName, isAmednedClaim, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndDoBatchClaimDateRange(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileNameList, System.IAsyncResult result) {
            return base.Channel.EndDoBatchClaimDateRange(out msg, out fileNameList, result);
        }

        /// <summary>
        /// Eight values by position, from 0 svClientId to 7 actuallySubmitClaim. fromDate and
        /// toDate are both strings, svClientId and fundingSourceId are both ints, and the two bools
        /// are at 2 and 7. A swap in the packing array therefore still passes every cast.
        /// </summary>
        private System.IAsyncResult OnBeginDoBatchClaimDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string claimName = ((string)(inValues[1]));
            bool isAmednedClaim = ((bool)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            int fundingSourceId = ((int)(inValues[5]));
            // A null customerId boxes to a null reference and unboxes back to a Nullable<int> with
            // no value. A boxed 42 comes back as 42, so both cases survive the trip through
            // object[].
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[6]));
            bool actuallySubmitClaim = ((bool)(inValues[7]));
            return this.BeginDoBatchClaimDateRange(svClientId, claimName, isAmednedClaim, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        /// <summary>
        /// The results order is msg, fileNameList, retVal. DoBatchClaimDateRangeCompletedEventArgs
        /// receives this array as e.Results.
        /// </summary>
        private object[] OnEndDoBatchClaimDateRange(System.IAsyncResult result) {
            string msg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<string> fileNameList = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndDoBatchClaimDateRange(out msg, out fileNameList, result);
            return new object[] {
                    msg,
                    fileNameList,
                    retVal};
        }
        
        private void OnDoBatchClaimDateRangeCompleted(object state) {
            if ((this.DoBatchClaimDateRangeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DoBatchClaimDateRangeCompleted(this, new DoBatchClaimDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The null userState leaves concurrent claim runs indistinguishable in
        /// DoBatchClaimDateRangeCompleted.
        /// </summary>
        public void DoBatchClaimDateRangeAsync(int svClientId, string claimName, bool isAmednedClaim, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            this.DoBatchClaimDateRangeAsync(svClientId, claimName, isAmednedClaim, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, null);
        }
        
        public void DoBatchClaimDateRangeAsync(int svClientId, string claimName, bool isAmednedClaim, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, object userState) {
            if ((this.onBeginDoBatchClaimDateRangeDelegate == null)) {
                this.onBeginDoBatchClaimDateRangeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDoBatchClaimDateRange);
            }
            if ((this.onEndDoBatchClaimDateRangeDelegate == null)) {
                this.onEndDoBatchClaimDateRangeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDoBatchClaimDateRange);
            }
            if ((this.onDoBatchClaimDateRangeCompletedDelegate == null)) {
                this.onDoBatchClaimDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoBatchClaimDateRangeCompleted);
            }
            // This order must match OnBeginDoBatchClaimDateRange index for index, including
            // isAmednedClaim at 2 and actuallySubmitClaim at 7.
            this.InvokeAsync(this.onBeginDoBatchClaimDateRangeDelegate, new object[] {
                        svClientId,
                        claimName,
                        isAmednedClaim,
                        fromDate,
                        toDate,
                        fundingSourceId,
                        customerId,
                        actuallySubmitClaim}, this.onEndDoBatchClaimDateRangeDelegate, this.onDoBatchClaimDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a single forDate string. The parameter and out shape is the same as
        /// DoMNConnectBatchClaimForDate, so the two handler sets differ only in the operation they
        /// call.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> DoLogisticareBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            return base.Channel.DoLogisticareBatchClaimForDate(out msg, out fileList, svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoLogisticareBatchClaimForDate(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoLogisticareBatchClaimForDate(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndDoLogisticareBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, System.IAsyncResult result) {
            return base.Channel.EndDoLogisticareBatchClaimForDate(out msg, out fileList, result);
        }
        
        /// <summary>
        /// Five values by position: 0 svClientId, 1 forDate, 2 fundingSourceId, 3 customerId, 4
        /// actuallySubmitClaim.
        /// </summary>
        private System.IAsyncResult OnBeginDoLogisticareBatchClaimForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[3]));
            bool actuallySubmitClaim = ((bool)(inValues[4]));
            return this.BeginDoLogisticareBatchClaimForDate(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        /// <summary>
        /// The results order is msg, fileList, retVal, and it reaches
        /// DoLogisticareBatchClaimForDateCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndDoLogisticareBatchClaimForDate(System.IAsyncResult result) {
            string msg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<string> fileList = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndDoLogisticareBatchClaimForDate(out msg, out fileList, result);
            return new object[] {
                    msg,
                    fileList,
                    retVal};
        }
        
        private void OnDoLogisticareBatchClaimForDateCompleted(object state) {
            if ((this.DoLogisticareBatchClaimForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DoLogisticareBatchClaimForDateCompleted(this, new DoLogisticareBatchClaimForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DoLogisticareBatchClaimForDateAsync(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            this.DoLogisticareBatchClaimForDateAsync(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, null);
        }
        
        public void DoLogisticareBatchClaimForDateAsync(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, object userState) {
            if ((this.onBeginDoLogisticareBatchClaimForDateDelegate == null)) {
                this.onBeginDoLogisticareBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDoLogisticareBatchClaimForDate);
            }
            if ((this.onEndDoLogisticareBatchClaimForDateDelegate == null)) {
                this.onEndDoLogisticareBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDoLogisticareBatchClaimForDate);
            }
            if ((this.onDoLogisticareBatchClaimForDateCompletedDelegate == null)) {
                this.onDoLogisticareBatchClaimForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoLogisticareBatchClaimForDateCompleted);
            }
            // This order must match OnBeginDoLogisticareBatchClaimForDate.
            this.InvokeAsync(this.onBeginDoLogisticareBatchClaimForDateDelegate, new object[] {
                        svClientId,
                        forDate,
                        fundingSourceId,
                        customerId,
                        actuallySubmitClaim}, this.onEndDoLogisticareBatchClaimForDateDelegate, this.onDoLogisticareBatchClaimForDateCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> DoMNConnectBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            return base.Channel.DoMNConnectBatchClaimForDate(out msg, out fileList, svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoMNConnectBatchClaimForDate(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoMNConnectBatchClaimForDate(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndDoMNConnectBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, System.IAsyncResult result) {
            return base.Channel.EndDoMNConnectBatchClaimForDate(out msg, out fileList, result);
        }
        
        /// <summary>
        /// Same five positions as the Logisticare handler: 0 svClientId, 1 forDate, 2
        /// fundingSourceId, 3 customerId, 4 actuallySubmitClaim.
        /// </summary>
        private System.IAsyncResult OnBeginDoMNConnectBatchClaimForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[3]));
            bool actuallySubmitClaim = ((bool)(inValues[4]));
            return this.BeginDoMNConnectBatchClaimForDate(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        /// <summary>
        /// The results order is msg, fileList, retVal, and it reaches
        /// DoMNConnectBatchClaimForDateCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndDoMNConnectBatchClaimForDate(System.IAsyncResult result) {
            string msg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<string> fileList = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndDoMNConnectBatchClaimForDate(out msg, out fileList, result);
            return new object[] {
                    msg,
                    fileList,
                    retVal};
        }
        
        private void OnDoMNConnectBatchClaimForDateCompleted(object state) {
            if ((this.DoMNConnectBatchClaimForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DoMNConnectBatchClaimForDateCompleted(this, new DoMNConnectBatchClaimForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DoMNConnectBatchClaimForDateAsync(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            this.DoMNConnectBatchClaimForDateAsync(svClientId, forDate, fundingSourceId, customerId, actuallySubmitClaim, null);
        }
        
        public void DoMNConnectBatchClaimForDateAsync(int svClientId, string forDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, object userState) {
            if ((this.onBeginDoMNConnectBatchClaimForDateDelegate == null)) {
                this.onBeginDoMNConnectBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDoMNConnectBatchClaimForDate);
            }
            if ((this.onEndDoMNConnectBatchClaimForDateDelegate == null)) {
                this.onEndDoMNConnectBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDoMNConnectBatchClaimForDate);
            }
            if ((this.onDoMNConnectBatchClaimForDateCompletedDelegate == null)) {
                this.onDoMNConnectBatchClaimForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoMNConnectBatchClaimForDateCompleted);
            }
            // This order must match OnBeginDoMNConnectBatchClaimForDate.
            this.InvokeAsync(this.onBeginDoMNConnectBatchClaimForDateDelegate, new object[] {
                        svClientId,
                        forDate,
                        fundingSourceId,
                        customerId,
                        actuallySubmitClaim}, this.onEndDoMNConnectBatchClaimForDateDelegate, this.onDoMNConnectBatchClaimForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a fromDate and toDate pair, like DoBatchClaimDateRange, instead of the single
        /// forDate of the two operations above. Callers that copy a ForDate call shape need one
        /// more string argument.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> DoZirmedBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, int svClientId, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            return base.Channel.DoZirmedBatchClaimForDate(out msg, out fileList, svClientId, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoZirmedBatchClaimForDate(int svClientId, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoZirmedBatchClaimForDate(svClientId, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndDoZirmedBatchClaimForDate(out string msg, out System.Collections.ObjectModel.ObservableCollection<string> fileList, System.IAsyncResult result) {
            return base.Channel.EndDoZirmedBatchClaimForDate(out msg, out fileList, result);
        }
        
        /// <summary>
        /// Six values by position: 0 svClientId, 1 fromDate, 2 toDate, 3 fundingSourceId, 4
        /// customerId, 5 actuallySubmitClaim. The two dates are adjacent strings, so a swap would
        /// go unnoticed here.
        /// </summary>
        private System.IAsyncResult OnBeginDoZirmedBatchClaimForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string fromDate = ((string)(inValues[1]));
            string toDate = ((string)(inValues[2]));
            int fundingSourceId = ((int)(inValues[3]));
            System.Nullable<int> customerId = ((System.Nullable<int>)(inValues[4]));
            bool actuallySubmitClaim = ((bool)(inValues[5]));
            return this.BeginDoZirmedBatchClaimForDate(svClientId, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, callback, asyncState);
        }
        
        /// <summary>
        /// The results order is msg, fileList, retVal, and it reaches
        /// DoZirmedBatchClaimForDateCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndDoZirmedBatchClaimForDate(System.IAsyncResult result) {
            string msg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<string> fileList = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndDoZirmedBatchClaimForDate(out msg, out fileList, result);
            return new object[] {
                    msg,
                    fileList,
                    retVal};
        }
        
        private void OnDoZirmedBatchClaimForDateCompleted(object state) {
            if ((this.DoZirmedBatchClaimForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DoZirmedBatchClaimForDateCompleted(this, new DoZirmedBatchClaimForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DoZirmedBatchClaimForDateAsync(int svClientId, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim) {
            this.DoZirmedBatchClaimForDateAsync(svClientId, fromDate, toDate, fundingSourceId, customerId, actuallySubmitClaim, null);
        }
        
        public void DoZirmedBatchClaimForDateAsync(int svClientId, string fromDate, string toDate, int fundingSourceId, System.Nullable<int> customerId, bool actuallySubmitClaim, object userState) {
            if ((this.onBeginDoZirmedBatchClaimForDateDelegate == null)) {
                this.onBeginDoZirmedBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDoZirmedBatchClaimForDate);
            }
            if ((this.onEndDoZirmedBatchClaimForDateDelegate == null)) {
                this.onEndDoZirmedBatchClaimForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDoZirmedBatchClaimForDate);
            }
            if ((this.onDoZirmedBatchClaimForDateCompletedDelegate == null)) {
                this.onDoZirmedBatchClaimForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoZirmedBatchClaimForDateCompleted);
            }
            // This order must match OnBeginDoZirmedBatchClaimForDate, with fromDate before toDate.
            this.InvokeAsync(this.onBeginDoZirmedBatchClaimForDateDelegate, new object[] {
                        svClientId,
                        fromDate,
                        toDate,
                        fundingSourceId,
                        customerId,
                        actuallySubmitClaim}, this.onEndDoZirmedBatchClaimForDateDelegate, this.onDoZirmedBatchClaimForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks for the round trip. errorMessage comes back beside the trip list, and the user
        /// name, key and state strings are passed unchanged on each call.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> LogisticareAPIGetTrips(out string errorMessage, int svClientId, string forDate, string apiUserName, string apiKey, string forState) {
            return base.Channel.LogisticareAPIGetTrips(out errorMessage, svClientId, forDate, apiUserName, apiKey, forState);
        }
    }
}
