/*
 * Calls a remote reporting service through a WCF ClientBase proxy, offering each operation in
 * three styles: a blocking call on base.Channel, a Begin/End pair, and an event-based XxxAsync
 * method. In the event-based path, XxxAsync boxes its arguments into an object array and hands it
 * to ClientBase.InvokeAsync. That array goes to OnBeginXxx, which unpacks it by position and calls
 * BeginXxx. When the reply arrives, OnEndXxx calls EndXxx and packs the return and out values into
 * a new array. OnXxxCompleted then wraps that array as e.Results and raises the XxxCompleted
 * event. The only shared state is a set of per-operation delegate fields, built lazily on first
 * use; each array's element order must match between the code that packs it and the code that
 * unpacks it.
 */
namespace CymeVel.ReportService {
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Starts the driver-schedule call without blocking; the inputs are packed in the order
        /// svClientId, forDate, driverSchedules, and OnBeginGetDriverSchedules must read them back
        /// at indexes 0, 1 and 2 in that same order.
        /// </summary>
        public void GetDriverSchedulesAsync(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules, object userState) {
            // Each of the three delegates is created on the first call only and stored in a field,
            // so later calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetDriverSchedulesDelegate == null)) {
                this.onBeginGetDriverSchedulesDelegate = new BeginOperationDelegate(this.OnBeginGetDriverSchedules);
            }
            if ((this.onEndGetDriverSchedulesDelegate == null)) {
                this.onEndGetDriverSchedulesDelegate = new EndOperationDelegate(this.OnEndGetDriverSchedules);
            }
            if ((this.onGetDriverSchedulesCompletedDelegate == null)) {
                this.onGetDriverSchedulesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDriverSchedulesCompleted);
            }
            // InvokeAsync returns at once; the outcome, including any error, is delivered only
            // through the completion callback registered here, never as a return value of this
            // method.
            base.InvokeAsync(this.onBeginGetDriverSchedulesDelegate, new object[] {
                        svClientId,
                        forDate,
                        driverSchedules}, this.onEndGetDriverSchedulesDelegate, this.onGetDriverSchedulesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: the calling thread waits for the service's reply, and any communication
        /// failure or fault raised by the channel reaches the caller as an exception.
        /// </summary>
        public string EmailClientError(SVModel.NEmployee user, string errorMsg) {
            return base.Channel.EmailClientError(user, errorMsg);
        }
        
        /// <summary>
        /// Starts the call and returns at once; the returned IAsyncResult must later be passed to
        /// EndEmailClientError to collect the string. The Advanced attribute only hides this member
        /// from default IntelliSense listings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEmailClientError(SVModel.NEmployee user, string errorMsg, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEmailClientError(user, errorMsg, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndEmailClientError(System.IAsyncResult result) {
            return base.Channel.EndEmailClientError(result);
        }
        
        /// <summary>
        /// Matches the BeginOperationDelegate shape InvokeAsync expects and unpacks arguments by
        /// position: index 0 is the user and index 1 the message, the order in which
        /// EmailClientErrorAsync builds the array. A mismatch compiles but throws
        /// InvalidCastException at run time.
        /// </summary>
        private System.IAsyncResult OnBeginEmailClientError(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SVModel.NEmployee user = ((SVModel.NEmployee)(inValues[0]));
            string errorMsg = ((string)(inValues[1]));
            return this.BeginEmailClientError(user, errorMsg, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single string reply in a one-element array; InvokeAsync passes this array on
        /// as the Results of the completion arguments.
        /// </summary>
        private object[] OnEndEmailClientError(System.IAsyncResult result) {
            string retVal = this.EndEmailClientError(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback once the call has finished; state is the
        /// InvokeAsyncCompletedEventArgs built by ClientBase. With no subscribers the result is
        /// dropped without notice. An exception from the End call reaches subscribers through
        /// e.Error rather than being thrown.
        /// </summary>
        private void OnEmailClientErrorCompleted(object state) {
            if ((this.EmailClientErrorCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EmailClientErrorCompleted(this, new EmailClientErrorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState; a caller with several of these calls in flight at once needs
        /// the other overload to tell the completions apart.
        /// </summary>
        public void EmailClientErrorAsync(SVModel.NEmployee user, string errorMsg) {
            this.EmailClientErrorAsync(user, errorMsg, null);
        }
        
        public void EmailClientErrorAsync(SVModel.NEmployee user, string errorMsg, object userState) {
            if ((this.onBeginEmailClientErrorDelegate == null)) {
                this.onBeginEmailClientErrorDelegate = new BeginOperationDelegate(this.OnBeginEmailClientError);
            }
            if ((this.onEndEmailClientErrorDelegate == null)) {
                this.onEndEmailClientErrorDelegate = new EndOperationDelegate(this.OnEndEmailClientError);
            }
            if ((this.onEmailClientErrorCompletedDelegate == null)) {
                this.onEmailClientErrorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEmailClientErrorCompleted);
            }
            // Argument order here, user then errorMsg, is the order OnBeginEmailClientError reads
            // back at indexes 0 and 1.
            base.InvokeAsync(this.onBeginEmailClientErrorDelegate, new object[] {
                        user,
                        errorMsg}, this.onEndEmailClientErrorDelegate, this.onEmailClientErrorCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking lookup of a GPSPing for a vehicle; both arguments are ints, so passing them in
        /// swapped order compiles and runs without any error.
        /// </summary>
        public SVModel.GPSPing GetLastPingForVehicle(int svClientId, int vehicleId) {
            return base.Channel.GetLastPingForVehicle(svClientId, vehicleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLastPingForVehicle(int svClientId, int vehicleId, System.AsyncCallback callback, object asyncState) {
            // Begin half of the pair; the GPSPing is only available from EndGetLastPingForVehicle
            // with the returned IAsyncResult.
            return base.Channel.BeginGetLastPingForVehicle(svClientId, vehicleId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.GPSPing EndGetLastPingForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetLastPingForVehicle(result);
        }
        
        /// <summary>
        /// Unboxes the two ints by position, so the boxed values must be exactly int. For example
        /// inValues {42, 7} gives svClientId 42 and vehicleId 7.
        /// </summary>
        private System.IAsyncResult OnBeginGetLastPingForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int vehicleId = ((int)(inValues[1]));
            return this.BeginGetLastPingForVehicle(svClientId, vehicleId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the ping, which may be whatever the channel returned, into a one-element result
        /// array for the completion event.
        /// </summary>
        private object[] OnEndGetLastPingForVehicle(System.IAsyncResult result) {
            SVModel.GPSPing retVal = this.EndGetLastPingForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands the one-element Results array, the error, the cancel flag and the caller's
        /// userState to GetLastPingForVehicleCompletedEventArgs.
        /// </summary>
        private void OnGetLastPingForVehicleCompleted(object state) {
            if ((this.GetLastPingForVehicleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLastPingForVehicleCompleted(this, new GetLastPingForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLastPingForVehicleAsync(int svClientId, int vehicleId) {
            this.GetLastPingForVehicleAsync(svClientId, vehicleId, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, then a non-blocking call whose
        /// array order is svClientId, vehicleId.
        /// </summary>
        public void GetLastPingForVehicleAsync(int svClientId, int vehicleId, object userState) {
            if ((this.onBeginGetLastPingForVehicleDelegate == null)) {
                this.onBeginGetLastPingForVehicleDelegate = new BeginOperationDelegate(this.OnBeginGetLastPingForVehicle);
            }
            if ((this.onEndGetLastPingForVehicleDelegate == null)) {
                this.onEndGetLastPingForVehicleDelegate = new EndOperationDelegate(this.OnEndGetLastPingForVehicle);
            }
            if ((this.onGetLastPingForVehicleCompletedDelegate == null)) {
                this.onGetLastPingForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLastPingForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetLastPingForVehicleDelegate, new object[] {
                        svClientId,
                        vehicleId}, this.onEndGetLastPingForVehicleDelegate, this.onGetLastPingForVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking save that returns a bool and also fills errorString; both values come from the
        /// service reply, and errorString is the first parameter even though it is an output.
        /// </summary>
        public bool SaveTripSheetDef(out string errorString, int svClientId, SVModel.TripSheetDef myDef) {
            return base.Channel.SaveTripSheetDef(out errorString, svClientId, myDef);
        }
        
        /// <summary>
        /// Takes no errorString because out values exist only once the reply is in; they are
        /// delivered by EndSaveTripSheetDef.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveTripSheetDef(int svClientId, SVModel.TripSheetDef myDef, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveTripSheetDef(svClientId, myDef, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveTripSheetDef(out string errorString, System.IAsyncResult result) {
            return base.Channel.EndSaveTripSheetDef(out errorString, result);
        }
        
        /// <summary>
        /// Reads index 0 as the client id and index 1 as the trip sheet definition, the order
        /// SaveTripSheetDefAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginSaveTripSheetDef(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SVModel.TripSheetDef myDef = ((SVModel.TripSheetDef)(inValues[1]));
            return this.BeginSaveTripSheetDef(svClientId, myDef, callback, asyncState);
        }
        
        /// <summary>
        /// errorString starts as the default for string, which is null, and is then overwritten by
        /// the End call. The result array puts the out string at index 0 and the bool at index 1.
        /// For example a reply of false with message "x" becomes {"x", false}, and
        /// SaveTripSheetDefCompletedEventArgs receives that array as-is.
        /// </summary>
        private object[] OnEndSaveTripSheetDef(System.IAsyncResult result) {
            string errorString = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSaveTripSheetDef(out errorString, result);
            return new object[] {
                    errorString,
                    retVal};
        }
        
        /// <summary>
        /// Raises SaveTripSheetDefCompleted only when someone has subscribed; otherwise the bool
        /// and errorString are discarded.
        /// </summary>
        private void OnSaveTripSheetDefCompleted(object state) {
            if ((this.SaveTripSheetDefCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveTripSheetDefCompleted(this, new SaveTripSheetDefCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that starts the save with a null userState.
        /// </summary>
        public void SaveTripSheetDefAsync(int svClientId, SVModel.TripSheetDef myDef) {
            this.SaveTripSheetDefAsync(svClientId, myDef, null);
        }
        
        /// <summary>
        /// The array holds only the two inputs; errorString has no slot here because it is produced
        /// by OnEndSaveTripSheetDef.
        /// </summary>
        public void SaveTripSheetDefAsync(int svClientId, SVModel.TripSheetDef myDef, object userState) {
            if ((this.onBeginSaveTripSheetDefDelegate == null)) {
                this.onBeginSaveTripSheetDefDelegate = new BeginOperationDelegate(this.OnBeginSaveTripSheetDef);
            }
            if ((this.onEndSaveTripSheetDefDelegate == null)) {
                this.onEndSaveTripSheetDefDelegate = new EndOperationDelegate(this.OnEndSaveTripSheetDef);
            }
            if ((this.onSaveTripSheetDefCompletedDelegate == null)) {
                this.onSaveTripSheetDefCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveTripSheetDefCompleted);
            }
            base.InvokeAsync(this.onBeginSaveTripSheetDefDelegate, new object[] {
                        svClientId,
                        myDef}, this.onEndSaveTripSheetDefDelegate, this.onSaveTripSheetDefCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of all trip sheet definitions for one client id, returned as the
        /// collection built from the reply.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripSheetDef> GetTripSheetDefs(int svClientId) {
            return base.Channel.GetTripSheetDefs(svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripSheetDefs(int svClientId, System.AsyncCallback callback, object asyncState) {
            // Begin half of the fetch; the collection is obtained later from EndGetTripSheetDefs.
            return base.Channel.BeginGetTripSheetDefs(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripSheetDef> EndGetTripSheetDefs(System.IAsyncResult result) {
            return base.Channel.EndGetTripSheetDefs(result);
        }
        
        /// <summary>
        /// The input array for this operation has a single element, the client id at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripSheetDefs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetTripSheetDefs(svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection, which may be whatever the reply produced, into a
        /// one-element result array.
        /// </summary>
        private object[] OnEndGetTripSheetDefs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripSheetDef> retVal = this.EndGetTripSheetDefs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the collection to GetTripSheetDefsCompleted subscribers inside
        /// GetTripSheetDefsCompletedEventArgs, together with any error and the userState.
        /// </summary>
        private void OnGetTripSheetDefsCompleted(object state) {
            if ((this.GetTripSheetDefsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTripSheetDefsCompleted(this, new GetTripSheetDefsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTripSheetDefsAsync(int svClientId) {
            this.GetTripSheetDefsAsync(svClientId, null);
        }
        
        /// <summary>
        /// Packs the client id as the only element and starts the call through InvokeAsync with the
        /// cached delegates.
        /// </summary>
        public void GetTripSheetDefsAsync(int svClientId, object userState) {
            if ((this.onBeginGetTripSheetDefsDelegate == null)) {
                this.onBeginGetTripSheetDefsDelegate = new BeginOperationDelegate(this.OnBeginGetTripSheetDefs);
            }
            if ((this.onEndGetTripSheetDefsDelegate == null)) {
                this.onEndGetTripSheetDefsDelegate = new EndOperationDelegate(this.OnEndGetTripSheetDefs);
            }
            if ((this.onGetTripSheetDefsCompletedDelegate == null)) {
                this.onGetTripSheetDefsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripSheetDefsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTripSheetDefsDelegate, new object[] {
                        svClientId}, this.onEndGetTripSheetDefsDelegate, this.onGetTripSheetDefsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the brokerage funding sources for one client id.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageFundingSource> GetBrokerageFundingSources(int svClientId) {
            return base.Channel.GetBrokerageFundingSources(svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBrokerageFundingSources(int svClientId, System.AsyncCallback callback, object asyncState) {
            // Begin half; pair it with EndGetBrokerageFundingSources using the same IAsyncResult.
            return base.Channel.BeginGetBrokerageFundingSources(svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageFundingSource> EndGetBrokerageFundingSources(System.IAsyncResult result) {
            return base.Channel.EndGetBrokerageFundingSources(result);
        }
        
        /// <summary>
        /// Unboxes the single client id from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetBrokerageFundingSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetBrokerageFundingSources(svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Places the returned collection alone in the result array.
        /// </summary>
        private object[] OnEndGetBrokerageFundingSources(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageFundingSource> retVal = this.EndGetBrokerageFundingSources(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetBrokerageFundingSourcesCompleted with the one-element Results array, when
        /// there are subscribers.
        /// </summary>
        private void OnGetBrokerageFundingSourcesCompleted(object state) {
            if ((this.GetBrokerageFundingSourcesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBrokerageFundingSourcesCompleted(this, new GetBrokerageFundingSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBrokerageFundingSourcesAsync(int svClientId) {
            this.GetBrokerageFundingSourcesAsync(svClientId, null);
        }
        
        /// <summary>
        /// Starts the non-blocking fetch with a one-element input array holding only svClientId.
        /// </summary>
        public void GetBrokerageFundingSourcesAsync(int svClientId, object userState) {
            if ((this.onBeginGetBrokerageFundingSourcesDelegate == null)) {
                this.onBeginGetBrokerageFundingSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetBrokerageFundingSources);
            }
            if ((this.onEndGetBrokerageFundingSourcesDelegate == null)) {
                this.onEndGetBrokerageFundingSourcesDelegate = new EndOperationDelegate(this.OnEndGetBrokerageFundingSources);
            }
            if ((this.onGetBrokerageFundingSourcesCompletedDelegate == null)) {
                this.onGetBrokerageFundingSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrokerageFundingSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetBrokerageFundingSourcesDelegate, new object[] {
                        svClientId}, this.onEndGetBrokerageFundingSourcesDelegate, this.onGetBrokerageFundingSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with no return value; the call still waits for the service, and failures
        /// surface as exceptions.
        /// </summary>
        public void SetBrokerageFundingSource(int svClientId, int fundingSourceId, bool selected) {
            base.Channel.SetBrokerageFundingSource(svClientId, fundingSourceId, selected);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetBrokerageFundingSource(int svClientId, int fundingSourceId, bool selected, System.AsyncCallback callback, object asyncState) {
            // Begin half for a void operation; the IAsyncResult still has to be passed to
            // EndSetBrokerageFundingSource.
            return base.Channel.BeginSetBrokerageFundingSource(svClientId, fundingSourceId, selected, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetBrokerageFundingSource(System.IAsyncResult result) {
            base.Channel.EndSetBrokerageFundingSource(result);
        }
        
        /// <summary>
        /// Unboxes three values by position: two ints at indexes 0 and 1 and the bool at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginSetBrokerageFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int fundingSourceId = ((int)(inValues[1]));
            bool selected = ((bool)(inValues[2]));
            return this.BeginSetBrokerageFundingSource(svClientId, fundingSourceId, selected, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation has no result to pack, so null is returned and no Results array reaches
        /// the completion event.
        /// </summary>
        private object[] OnEndSetBrokerageFundingSource(System.IAsyncResult result) {
            this.EndSetBrokerageFundingSource(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because there is no result; subscribers can read only
        /// Error, Cancelled and UserState.
        /// </summary>
        private void OnSetBrokerageFundingSourceCompleted(object state) {
            if ((this.SetBrokerageFundingSourceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetBrokerageFundingSourceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetBrokerageFundingSourceAsync(int svClientId, int fundingSourceId, bool selected) {
            this.SetBrokerageFundingSourceAsync(svClientId, fundingSourceId, selected, null);
        }
        
        /// <summary>
        /// The selected flag is boxed as the third array element, so
        /// OnBeginSetBrokerageFundingSource must unbox it from index 2.
        /// </summary>
        public void SetBrokerageFundingSourceAsync(int svClientId, int fundingSourceId, bool selected, object userState) {
            if ((this.onBeginSetBrokerageFundingSourceDelegate == null)) {
                this.onBeginSetBrokerageFundingSourceDelegate = new BeginOperationDelegate(this.OnBeginSetBrokerageFundingSource);
            }
            if ((this.onEndSetBrokerageFundingSourceDelegate == null)) {
                this.onEndSetBrokerageFundingSourceDelegate = new EndOperationDelegate(this.OnEndSetBrokerageFundingSource);
            }
            if ((this.onSetBrokerageFundingSourceCompletedDelegate == null)) {
                this.onSetBrokerageFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetBrokerageFundingSourceCompleted);
            }
            base.InvokeAsync(this.onBeginSetBrokerageFundingSourceDelegate, new object[] {
                        svClientId,
                        fundingSourceId,
                        selected}, this.onEndSetBrokerageFundingSourceDelegate, this.onSetBrokerageFundingSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call; fromDate and toDate travel as strings without any parsing on this
        /// side, so their format is whatever the caller supplies.
        /// </summary>
        public void UpdateTripChargesForFundingSource(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName) {
            base.Channel.UpdateTripChargesForFundingSource(svClientId, fundingSourceId, fromDate, toDate, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTripChargesForFundingSource(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState) {
            // Begin half taking all five inputs; completion is collected with
            // EndUpdateTripChargesForFundingSource.
            return base.Channel.BeginUpdateTripChargesForFundingSource(svClientId, fundingSourceId, fromDate, toDate, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateTripChargesForFundingSource(System.IAsyncResult result) {
            // Completes the update; like the other void End methods, it returns nothing but throws
            // if the call failed.
            base.Channel.EndUpdateTripChargesForFundingSource(result);
        }
        
        /// <summary>
        /// Unpacks five values by position. fromDate, toDate and userName are all strings at
        /// indexes 2, 3 and 4, so packing them in the wrong order would not throw; it would
        /// silently send swapped values.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTripChargesForFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int fundingSourceId = ((int)(inValues[1]));
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginUpdateTripChargesForFundingSource(svClientId, fundingSourceId, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// No result to return for this void operation, so the result array is null.
        /// </summary>
        private object[] OnEndUpdateTripChargesForFundingSource(System.IAsyncResult result) {
            this.EndUpdateTripChargesForFundingSource(result);
            return null;
        }
        
        /// <summary>
        /// Completion carries only Error, Cancelled and UserState, so success is judged by Error
        /// being null.
        /// </summary>
        private void OnUpdateTripChargesForFundingSourceCompleted(object state) {
            if ((this.UpdateTripChargesForFundingSourceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTripChargesForFundingSourceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateTripChargesForFundingSourceAsync(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName) {
            this.UpdateTripChargesForFundingSourceAsync(svClientId, fundingSourceId, fromDate, toDate, userName, null);
        }
        
        /// <summary>
        /// The input array order, svClientId, fundingSourceId, fromDate, toDate, userName, must
        /// match the indexes read in OnBeginUpdateTripChargesForFundingSource.
        /// </summary>
        public void UpdateTripChargesForFundingSourceAsync(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, object userState) {
            if ((this.onBeginUpdateTripChargesForFundingSourceDelegate == null)) {
                this.onBeginUpdateTripChargesForFundingSourceDelegate = new BeginOperationDelegate(this.OnBeginUpdateTripChargesForFundingSource);
            }
            if ((this.onEndUpdateTripChargesForFundingSourceDelegate == null)) {
                this.onEndUpdateTripChargesForFundingSourceDelegate = new EndOperationDelegate(this.OnEndUpdateTripChargesForFundingSource);
            }
            if ((this.onUpdateTripChargesForFundingSourceCompletedDelegate == null)) {
                this.onUpdateTripChargesForFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTripChargesForFundingSourceCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateTripChargesForFundingSourceDelegate, new object[] {
                        svClientId,
                        fundingSourceId,
                        fromDate,
                        toDate,
                        userName}, this.onEndUpdateTripChargesForFundingSourceDelegate, this.onUpdateTripChargesForFundingSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking upload of an image passed as a base64 string; the call returns a bool and fills
        /// errorMessageOrImageUrl, and which of the two the string holds is decided by the service.
        /// </summary>
        public bool SaveEmployeeImage(out string errorMessageOrImageUrl, int svClientId, int employeeId, string base64image) {
            return base.Channel.SaveEmployeeImage(out errorMessageOrImageUrl, svClientId, employeeId, base64image);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveEmployeeImage(int svClientId, int employeeId, string base64image, System.AsyncCallback callback, object asyncState) {
            // Begin half has no out parameter; errorMessageOrImageUrl is only produced by
            // EndSaveEmployeeImage.
            return base.Channel.BeginSaveEmployeeImage(svClientId, employeeId, base64image, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveEmployeeImage(out string errorMessageOrImageUrl, System.IAsyncResult result) {
            return base.Channel.EndSaveEmployeeImage(out errorMessageOrImageUrl, result);
        }
        
        /// <summary>
        /// Reads the two ints at indexes 0 and 1 and the base64 string at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginSaveEmployeeImage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            string base64image = ((string)(inValues[2]));
            return this.BeginSaveEmployeeImage(svClientId, employeeId, base64image, callback, asyncState);
        }
        
        /// <summary>
        /// The out string starts as null and is overwritten by the End call. The result array puts
        /// the string at index 0 and the bool at index 1, the same layout as OnEndSaveTripSheetDef.
        /// </summary>
        private object[] OnEndSaveEmployeeImage(System.IAsyncResult result) {
            string errorMessageOrImageUrl = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSaveEmployeeImage(out errorMessageOrImageUrl, result);
            return new object[] {
                    errorMessageOrImageUrl,
                    retVal};
        }
        
        /// <summary>
        /// Raises SaveEmployeeImageCompleted with the two-element Results array when someone has
        /// subscribed.
        /// </summary>
        private void OnSaveEmployeeImageCompleted(object state) {
            if ((this.SaveEmployeeImageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveEmployeeImageCompleted(this, new SaveEmployeeImageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveEmployeeImageAsync(int svClientId, int employeeId, string base64image) {
            this.SaveEmployeeImageAsync(svClientId, employeeId, base64image, null);
        }
        
        /// <summary>
        /// The base64 string is placed in the input array as the third element, unchanged.
        /// </summary>
        public void SaveEmployeeImageAsync(int svClientId, int employeeId, string base64image, object userState) {
            if ((this.onBeginSaveEmployeeImageDelegate == null)) {
                this.onBeginSaveEmployeeImageDelegate = new BeginOperationDelegate(this.OnBeginSaveEmployeeImage);
            }
            if ((this.onEndSaveEmployeeImageDelegate == null)) {
                this.onEndSaveEmployeeImageDelegate = new EndOperationDelegate(this.OnEndSaveEmployeeImage);
            }
            if ((this.onSaveEmployeeImageCompletedDelegate == null)) {
                this.onSaveEmployeeImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveEmployeeImageCompleted);
            }
            base.InvokeAsync(this.onBeginSaveEmployeeImageDelegate, new object[] {
                        svClientId,
                        employeeId,
                        base64image}, this.onEndSaveEmployeeImageDelegate, this.onSaveEmployeeImageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as SaveEmployeeImage, with a vehicle id instead of an employee id; the bool
        /// return and out string come from the reply.
        /// </summary>
        public bool SaveVehicleImage(out string errorMessageOrImageUrl, int svClientId, int vehicleId, string base64image) {
            return base.Channel.SaveVehicleImage(out errorMessageOrImageUrl, svClientId, vehicleId, base64image);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveVehicleImage(int svClientId, int vehicleId, string base64image, System.AsyncCallback callback, object asyncState) {
            // Begin half of the vehicle image upload; the out string arrives from
            // EndSaveVehicleImage.
            return base.Channel.BeginSaveVehicleImage(svClientId, vehicleId, base64image, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSaveVehicleImage(out string errorMessageOrImageUrl, System.IAsyncResult result) {
            return base.Channel.EndSaveVehicleImage(out errorMessageOrImageUrl, result);
        }
        
        /// <summary>
        /// Unpacks the same positions as OnBeginSaveEmployeeImage: client id, vehicle id, then the
        /// base64 string.
        /// </summary>
        private System.IAsyncResult OnBeginSaveVehicleImage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int vehicleId = ((int)(inValues[1]));
            string base64image = ((string)(inValues[2]));
            return this.BeginSaveVehicleImage(svClientId, vehicleId, base64image, callback, asyncState);
        }
        
        /// <summary>
        /// The result array layout is the out string at index 0 and the bool at index 1.
        /// </summary>
        private object[] OnEndSaveVehicleImage(System.IAsyncResult result) {
            string errorMessageOrImageUrl = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndSaveVehicleImage(out errorMessageOrImageUrl, result);
            return new object[] {
                    errorMessageOrImageUrl,
                    retVal};
        }
        
        /// <summary>
        /// Forwards the two-element Results array to SaveVehicleImageCompletedEventArgs for
        /// subscribers of SaveVehicleImageCompleted.
        /// </summary>
        private void OnSaveVehicleImageCompleted(object state) {
            if ((this.SaveVehicleImageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveVehicleImageCompleted(this, new SaveVehicleImageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveVehicleImageAsync(int svClientId, int vehicleId, string base64image) {
            this.SaveVehicleImageAsync(svClientId, vehicleId, base64image, null);
        }
        
        /// <summary>
        /// Non-blocking upload; the input order is svClientId, vehicleId, base64image.
        /// </summary>
        public void SaveVehicleImageAsync(int svClientId, int vehicleId, string base64image, object userState) {
            if ((this.onBeginSaveVehicleImageDelegate == null)) {
                this.onBeginSaveVehicleImageDelegate = new BeginOperationDelegate(this.OnBeginSaveVehicleImage);
            }
            if ((this.onEndSaveVehicleImageDelegate == null)) {
                this.onEndSaveVehicleImageDelegate = new EndOperationDelegate(this.OnEndSaveVehicleImage);
            }
            if ((this.onSaveVehicleImageCompletedDelegate == null)) {
                this.onSaveVehicleImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveVehicleImageCompleted);
            }
            base.InvokeAsync(this.onBeginSaveVehicleImageDelegate, new object[] {
                        svClientId,
                        vehicleId,
                        base64image}, this.onEndSaveVehicleImageDelegate, this.onSaveVehicleImageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends an address and returns an NAddressLocation from the reply; read
        /// the match from the return value, since myAddress is passed by value.
        /// </summary>
        public SchAlgoLib.Model.NAddressLocation GoogleAddressMatch(int svClientId, SchAlgoLib.Model.NAddressLocation myAddress) {
            return base.Channel.GoogleAddressMatch(svClientId, myAddress);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGoogleAddressMatch(int svClientId, SchAlgoLib.Model.NAddressLocation myAddress, System.AsyncCallback callback, object asyncState) {
            // Begin half; the matched location is obtained from EndGoogleAddressMatch.
            return base.Channel.BeginGoogleAddressMatch(svClientId, myAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SchAlgoLib.Model.NAddressLocation EndGoogleAddressMatch(System.IAsyncResult result) {
            return base.Channel.EndGoogleAddressMatch(result);
        }
        
        /// <summary>
        /// Reads the client id at index 0 and the address object at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGoogleAddressMatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            SchAlgoLib.Model.NAddressLocation myAddress = ((SchAlgoLib.Model.NAddressLocation)(inValues[1]));
            return this.BeginGoogleAddressMatch(svClientId, myAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned location in a one-element result array.
        /// </summary>
        private object[] OnEndGoogleAddressMatch(System.IAsyncResult result) {
            SchAlgoLib.Model.NAddressLocation retVal = this.EndGoogleAddressMatch(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the location through GoogleAddressMatchCompletedEventArgs, together with any
        /// error and the caller's userState.
        /// </summary>
        private void OnGoogleAddressMatchCompleted(object state) {
            if ((this.GoogleAddressMatchCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GoogleAddressMatchCompleted(this, new GoogleAddressMatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the overload that also takes a userState, passing null.
        /// </summary>
        public void GoogleAddressMatchAsync(int svClientId, SchAlgoLib.Model.NAddressLocation myAddress) {
            this.GoogleAddressMatchAsync(svClientId, myAddress, null);
        }
    }
}
