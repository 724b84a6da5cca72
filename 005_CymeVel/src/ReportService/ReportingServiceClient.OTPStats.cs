/*
 * Client-side proxy for a reporting service, where each operation comes in three forms over the
 * same channel: a blocking call, a Begin/End pair, and an event-based ...Async call. The blocking
 * and Begin/End forms forward straight to base.Channel. The ...Async form packs its arguments into
 * an object array and passes it to ClientBase.InvokeAsync together with three delegates kept in
 * fields. The first, OnBegin..., unpacks the array by position and calls the matching Begin
 * method. The second, OnEnd..., calls End and packs the return value and any out values into a
 * result array, and the third, On...Completed, raises the operation's Completed event with that
 * array. Because one method writes each array and another reads it by index, the order and types
 * of its entries must stay aligned across the methods of an operation.
 */
namespace CymeVel.ReportService {
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Completion callback for GetOTPStatsAsync. ClientBase invokes it through the
        /// SendOrPostCallback once the call has finished, and it rewraps the base event args'
        /// Results, Error, Cancelled flag and UserState into the operation-specific args type.
        /// </summary>
        private void OnGetOTPStatsCompleted(object state) {
            // When nothing has subscribed to the event, the outcome of the call, including any
            // Error, is not reported anywhere.
            if ((this.GetOTPStatsCompleted != null)) {
                // ClientBase hands its InvokeAsyncCompletedEventArgs over as the untyped state
                // object, so this cast holds for callbacks that arrive through InvokeAsync.
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Results is the object array that the end delegate produced, and it is passed on
                // unchanged together with the error and cancellation information.
                this.GetOTPStatsCompleted(this, new GetOTPStatsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOTPStatsAsync(int svClientId, string fromDate, string toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, System.Guid clientId) {
            // This overload passes null as userState, so handlers cannot use UserState to tell
            // apart overlapping calls made through it.
            this.GetOTPStatsAsync(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, clientId, null);
        }
        
        /// <remarks/>
        public void GetOTPStatsAsync(int svClientId, string fromDate, string toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, System.Guid clientId, object userState) {
            // Each of the three delegates is created on first use and kept in a field, so later
            // calls on the same client instance reuse them instead of allocating new ones.
            if ((this.onBeginGetOTPStatsDelegate == null)) {
                // OnBeginGetOTPStats receives the array built below and has to read it back in the
                // same positional order.
                this.onBeginGetOTPStatsDelegate = new BeginOperationDelegate(this.OnBeginGetOTPStats);
            }
            if ((this.onEndGetOTPStatsDelegate == null)) {
                this.onEndGetOTPStatsDelegate = new EndOperationDelegate(this.OnEndGetOTPStats);
            }
            if ((this.onGetOTPStatsCompletedDelegate == null)) {
                // SendOrPostCallback is the shape ClientBase uses to post completion to the
                // synchronization context captured when the call started, so the Completed event
                // is raised there, for example on a UI thread if the call began on one.
                this.onGetOTPStatsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOTPStatsCompleted);
            }
            // The array order is the contract with the begin delegate, from svClientId at index 0
            // through clientId at index 10. Here fromDate and toDate travel as strings, unlike the
            // DateTime values that GetOTPHourMetricTrips below uses.
            base.InvokeAsync(this.onBeginGetOTPStatsDelegate, new object[] {
                        svClientId,
                        fromDate,
                        toDate,
                        fundingSourceIds,
                        templateRunIdList,
                        driverEmployeeIdList,
                        vehicleIdList,
                        spaceTypeList,
                        customerId,
                        otpSetup,
                        clientId}, this.onEndGetOTPStatsDelegate, this.onGetOTPStatsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.OTPTrip> GetOTPHourMetricTrips(int svClientId, System.DateTime fromDate, System.DateTime toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, int hour, global::SVModel.OTPStat.OTPHourMetric metric) {
            // This is a blocking call: it returns only after the service replies, and a fault from
            // the channel surfaces as an exception on the calling thread.
            return base.Channel.GetOTPHourMetricTrips(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, hour, metric);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOTPHourMetricTrips(int svClientId, System.DateTime fromDate, System.DateTime toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, int hour, global::SVModel.OTPStat.OTPHourMetric metric, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. The callback fires when it completes, and
            // asyncState comes back on the IAsyncResult. That same IAsyncResult must later be
            // handed to EndGetOTPHourMetricTrips to collect the trips.
            return base.Channel.BeginGetOTPHourMetricTrips(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, hour, metric, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.OTPTrip> EndGetOTPHourMetricTrips(System.IAsyncResult result) {
            // Returns the trip collection for a Begin call and waits if the call is still running.
            // An error from the call is thrown here, not from Begin.
            return base.Channel.EndGetOTPHourMetricTrips(result);
        }
        
        /// <summary>
        /// Begin delegate for GetOTPHourMetricTripsAsync. It unpacks the twelve positional values
        /// packed by that method, casts each one back to its parameter type and starts the channel
        /// call.
        /// </summary>
        private System.IAsyncResult OnBeginGetOTPHourMetricTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Value types are unboxed, and unboxing needs the exact boxed type: an int at index 0
            // unboxes cleanly, while a boxed long in the same slot would throw
            // InvalidCastException.
            int svClientId = ((int)(inValues[0]));
            // Indices 1 and 2 must hold boxed DateTime values. A string date, of the kind
            // GetOTPStatsAsync packs, would fail this cast.
            System.DateTime fromDate = ((System.DateTime)(inValues[1]));
            System.DateTime toDate = ((System.DateTime)(inValues[2]));
            // Reference casts let null through, so a filter list passed as null reaches the
            // service as null rather than as an empty collection.
            global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds = ((global::System.Collections.ObjectModel.ObservableCollection<int>)(inValues[3]));
            global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList = ((global::System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList = ((global::System.Collections.ObjectModel.ObservableCollection<int>)(inValues[5]));
            global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList = ((global::System.Collections.ObjectModel.ObservableCollection<int>)(inValues[6]));
            global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList = ((global::System.Collections.ObjectModel.ObservableCollection<string>)(inValues[7]));
            // customerId at index 8 and hour at index 10 are both ints. If their places in the
            // packing array were swapped, both casts would still succeed but the service would
            // receive the two numbers the wrong way round.
            int customerId = ((int)(inValues[8]));
            global::SVModel.OTPSetup otpSetup = ((global::SVModel.OTPSetup)(inValues[9]));
            int hour = ((int)(inValues[10]));
            // metric is the last input, at index 11, and comes directly before the callback
            // arguments that ClientBase supplies.
            global::SVModel.OTPStat.OTPHourMetric metric = ((global::SVModel.OTPStat.OTPHourMetric)(inValues[11]));
            // callback and asyncState come from ClientBase rather than from the caller, and they
            // let InvokeAsync run the end delegate when the channel completes.
            return this.BeginGetOTPHourMetricTrips(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, hour, metric, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for GetOTPHourMetricTripsAsync. It collects the trip collection and wraps
        /// it in a one-element array, so Results carries it at index 0.
        /// </summary>
        private object[] OnEndGetOTPHourMetricTrips(System.IAsyncResult result) {
            // If the service call failed, this throws, and ClientBase reports the exception
            // through Error on the completed args instead of using a result array.
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.OTPTrip> retVal = this.EndGetOTPHourMetricTrips(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetOTPHourMetricTripsAsync, which turns the base args into
        /// GetOTPHourMetricTripsCompletedEventArgs for subscribers.
        /// </summary>
        private void OnGetOTPHourMetricTripsCompleted(object state) {
            // The null check avoids invoking an event that has no handlers; in that case the
            // result is discarded.
            if ((this.GetOTPHourMetricTripsCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // The trip collection travels inside e.Results as element 0, exactly as
                // OnEndGetOTPHourMetricTrips placed it.
                this.GetOTPHourMetricTripsCompleted(this, new GetOTPHourMetricTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOTPHourMetricTripsAsync(int svClientId, System.DateTime fromDate, System.DateTime toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, int hour, global::SVModel.OTPStat.OTPHourMetric metric) {
            // Delegates to the full overload with a null userState.
            this.GetOTPHourMetricTripsAsync(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, hour, metric, null);
        }
        
        /// <remarks/>
        public void GetOTPHourMetricTripsAsync(int svClientId, System.DateTime fromDate, System.DateTime toDate, global::System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, global::System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, global::System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, global::System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, global::System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, global::SVModel.OTPSetup otpSetup, int hour, global::SVModel.OTPStat.OTPHourMetric metric, object userState) {
            // These are the same lazy, once-per-instance delegate set-up steps as in
            // GetOTPStatsAsync, but for the hour-metric operation.
            if ((this.onBeginGetOTPHourMetricTripsDelegate == null)) {
                this.onBeginGetOTPHourMetricTripsDelegate = new BeginOperationDelegate(this.OnBeginGetOTPHourMetricTrips);
            }
            if ((this.onEndGetOTPHourMetricTripsDelegate == null)) {
                this.onEndGetOTPHourMetricTripsDelegate = new EndOperationDelegate(this.OnEndGetOTPHourMetricTrips);
            }
            if ((this.onGetOTPHourMetricTripsCompletedDelegate == null)) {
                // The completion callback is posted to the context captured by InvokeAsync, so
                // Completed handlers run there and not on the channel's I/O thread.
                this.onGetOTPHourMetricTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOTPHourMetricTripsCompleted);
            }
            // The twelve values are packed in the order OnBeginGetOTPHourMetricTrips reads them,
            // with fromDate and toDate boxed as DateTime and hour placed after otpSetup.
            base.InvokeAsync(this.onBeginGetOTPHourMetricTripsDelegate, new object[] {
                        svClientId,
                        fromDate,
                        toDate,
                        fundingSourceIds,
                        templateRunIdList,
                        driverEmployeeIdList,
                        vehicleIdList,
                        spaceTypeList,
                        customerId,
                        otpSetup,
                        hour,
                        metric}, this.onEndGetOTPHourMetricTripsDelegate, this.onGetOTPHourMetricTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void AddAddressExclude(string token, int svClientId, int customerId, string addressSummary) {
            // Forwards the token, ids and address text to the service. Nothing is returned, so the
            // caller gets no value back from this call.
            base.Channel.AddAddressExclude(token, svClientId, customerId, addressSummary);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAddressExclude(string token, int svClientId, int customerId, string addressSummary, System.AsyncCallback callback, object asyncState) {
            // Starts the exclusion call without blocking. EndAddAddressExclude must be called with
            // the returned IAsyncResult to finish it and to observe any fault.
            return base.Channel.BeginAddAddressExclude(token, svClientId, customerId, addressSummary, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddAddressExclude(System.IAsyncResult result) {
            // Has no result to return, but it finishes the call and rethrows any error raised
            // while the call ran.
            base.Channel.EndAddAddressExclude(result);
        }
        
        /// <summary>
        /// Begin delegate for AddAddressExcludeAsync. It reads four values, with token first.
        /// </summary>
        private System.IAsyncResult OnBeginAddAddressExclude(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // token is at index 0 here, so svClientId moves to index 1, unlike the OTP operations,
            // where svClientId leads the array.
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            // addressSummary is the last input, at index 3. A null value is allowed through the
            // cast and sent as is.
            string addressSummary = ((string)(inValues[3]));
            return this.BeginAddAddressExclude(token, svClientId, customerId, addressSummary, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for a call with no return value or out values.
        /// </summary>
        private object[] OnEndAddAddressExclude(System.IAsyncResult result) {
            // This is still called so that the call is completed and any fault is thrown for
            // ClientBase to pass on as Error.
            this.EndAddAddressExclude(result);
            // Returning null is acceptable because the completed callback below builds plain
            // AsyncCompletedEventArgs and never reads Results.
            return null;
        }
        
        /// <summary>
        /// Completion callback for AddAddressExcludeAsync.
        /// </summary>
        private void OnAddAddressExcludeCompleted(object state) {
            if ((this.AddAddressExcludeCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Uses the base AsyncCompletedEventArgs because there is no result to carry, only
                // Error, Cancelled and UserState.
                this.AddAddressExcludeCompleted(this, new global::System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddAddressExcludeAsync(string token, int svClientId, int customerId, string addressSummary) {
            // Delegates to the full overload with a null userState.
            this.AddAddressExcludeAsync(token, svClientId, customerId, addressSummary, null);
        }
        
        /// <remarks/>
        public void AddAddressExcludeAsync(string token, int svClientId, int customerId, string addressSummary, object userState) {
            // The begin, end and completion delegates are created once and reused for every later
            // AddAddressExcludeAsync call on this client.
            if ((this.onBeginAddAddressExcludeDelegate == null)) {
                this.onBeginAddAddressExcludeDelegate = new BeginOperationDelegate(this.OnBeginAddAddressExclude);
            }
            if ((this.onEndAddAddressExcludeDelegate == null)) {
                this.onEndAddAddressExcludeDelegate = new EndOperationDelegate(this.OnEndAddAddressExclude);
            }
            if ((this.onAddAddressExcludeCompletedDelegate == null)) {
                this.onAddAddressExcludeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAddressExcludeCompleted);
            }
            // Packs token, svClientId, customerId and addressSummary at indices 0 to 3, matching
            // the reads in OnBeginAddAddressExclude.
            base.InvokeAsync(this.onBeginAddAddressExcludeDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        addressSummary}, this.onEndAddAddressExcludeDelegate, this.onAddAddressExcludeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.NAddressLocationWithCount> GetDistinctCalendarTripLocations(string token, int svClientId, string forDate) {
            // Blocking call that returns the collection of locations and counts for the given
            // forDate. The date is sent as a string exactly as passed in.
            return base.Channel.GetDistinctCalendarTripLocations(token, svClientId, forDate);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDistinctCalendarTripLocations(string token, int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. The collection is only available from
            // EndGetDistinctCalendarTripLocations with the returned IAsyncResult.
            return base.Channel.BeginGetDistinctCalendarTripLocations(token, svClientId, forDate, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.NAddressLocationWithCount> EndGetDistinctCalendarTripLocations(System.IAsyncResult result) {
            // Waits for the call if needed and returns the collection, or throws the error the
            // call produced.
            return base.Channel.EndGetDistinctCalendarTripLocations(result);
        }
        
        /// <summary>
        /// Begin delegate for GetDistinctCalendarTripLocationsAsync. It reads token, svClientId and
        /// forDate from indices 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginGetDistinctCalendarTripLocations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // forDate is cast as a string, so the packing side must put a string there and not a
            // DateTime.
            string forDate = ((string)(inValues[2]));
            return this.BeginGetDistinctCalendarTripLocations(token, svClientId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection as element 0 of the result array.
        /// </summary>
        private object[] OnEndGetDistinctCalendarTripLocations(System.IAsyncResult result) {
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.NAddressLocationWithCount> retVal = this.EndGetDistinctCalendarTripLocations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetDistinctCalendarTripLocationsAsync.
        /// </summary>
        private void OnGetDistinctCalendarTripLocationsCompleted(object state) {
            if ((this.GetDistinctCalendarTripLocationsCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Hands e.Results on unchanged, so the location collection is at index 0 for the
                // args class to read.
                this.GetDistinctCalendarTripLocationsCompleted(this, new GetDistinctCalendarTripLocationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDistinctCalendarTripLocationsAsync(string token, int svClientId, string forDate) {
            // Delegates to the full overload with a null userState.
            this.GetDistinctCalendarTripLocationsAsync(token, svClientId, forDate, null);
        }
        
        /// <remarks/>
        public void GetDistinctCalendarTripLocationsAsync(string token, int svClientId, string forDate, object userState) {
            // Same lazy creation of the three delegates, scoped to this operation so that it never
            // shares delegates with another one.
            if ((this.onBeginGetDistinctCalendarTripLocationsDelegate == null)) {
                this.onBeginGetDistinctCalendarTripLocationsDelegate = new BeginOperationDelegate(this.OnBeginGetDistinctCalendarTripLocations);
            }
            if ((this.onEndGetDistinctCalendarTripLocationsDelegate == null)) {
                this.onEndGetDistinctCalendarTripLocationsDelegate = new EndOperationDelegate(this.OnEndGetDistinctCalendarTripLocations);
            }
            if ((this.onGetDistinctCalendarTripLocationsCompletedDelegate == null)) {
                this.onGetDistinctCalendarTripLocationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDistinctCalendarTripLocationsCompleted);
            }
            // The three values are packed in the order the begin delegate reads them.
            base.InvokeAsync(this.onBeginGetDistinctCalendarTripLocationsDelegate, new object[] {
                        token,
                        svClientId,
                        forDate}, this.onEndGetDistinctCalendarTripLocationsDelegate, this.onGetDistinctCalendarTripLocationsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool RescheduleCalendarTripsForLocation(out string returnMessage, string token, int svClientId, string fromDate, string toDate, global::SchAlgoLib.Model.NAddressLocation forLocation, string userName) {
            // Besides the bool result, returnMessage is filled in by the service. Both arrive
            // together once the blocking call returns.
            return base.Channel.RescheduleCalendarTripsForLocation(out returnMessage, token, svClientId, fromDate, toDate, forLocation, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRescheduleCalendarTripsForLocation(string token, int svClientId, string fromDate, string toDate, global::SchAlgoLib.Model.NAddressLocation forLocation, string userName, System.AsyncCallback callback, object asyncState) {
            // Begin takes only the inputs, because returnMessage is not part of the request; it
            // comes back through EndRescheduleCalendarTripsForLocation.
            return base.Channel.BeginRescheduleCalendarTripsForLocation(token, svClientId, fromDate, toDate, forLocation, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndRescheduleCalendarTripsForLocation(out string returnMessage, System.IAsyncResult result) {
            // End supplies both the bool and returnMessage, throwing instead if the call failed.
            return base.Channel.EndRescheduleCalendarTripsForLocation(out returnMessage, result);
        }
        
        /// <summary>
        /// Begin delegate for RescheduleCalendarTripsForLocationAsync. It unpacks six inputs, and
        /// returnMessage is not among them.
        /// </summary>
        private System.IAsyncResult OnBeginRescheduleCalendarTripsForLocation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // fromDate and toDate at indices 2 and 3 are strings, like the other token-based
            // operations in this class.
            string fromDate = ((string)(inValues[2]));
            string toDate = ((string)(inValues[3]));
            // forLocation at index 4 must be a SchAlgoLib NAddressLocation or null, otherwise the
            // cast throws before any request is sent.
            global::SchAlgoLib.Model.NAddressLocation forLocation = ((global::SchAlgoLib.Model.NAddressLocation)(inValues[4]));
            // userName is the last input, at index 5, and is passed to the service as given.
            string userName = ((string)(inValues[5]));
            return this.BeginRescheduleCalendarTripsForLocation(token, svClientId, fromDate, toDate, forLocation, userName, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for the rescheduling call. It collects both outputs and packs them as
        /// returnMessage followed by the bool.
        /// </summary>
        private object[] OnEndRescheduleCalendarTripsForLocation(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(string), which is null. The End
            // call below then assigns the service's message.
            string returnMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndRescheduleCalendarTripsForLocation(out returnMessage, result);
            // The array layout is message first and success flag second, so Results[0] is
            // returnMessage and Results[1] is the bool. The completed args depend on this order.
            return new object[] {
                    returnMessage,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for RescheduleCalendarTripsForLocationAsync.
        /// </summary>
        private void OnRescheduleCalendarTripsForLocationCompleted(object state) {
            if ((this.RescheduleCalendarTripsForLocationCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // The two-element Results array goes into
                // RescheduleCalendarTripsForLocationCompletedEventArgs unchanged.
                this.RescheduleCalendarTripsForLocationCompleted(this, new RescheduleCalendarTripsForLocationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RescheduleCalendarTripsForLocationAsync(string token, int svClientId, string fromDate, string toDate, global::SchAlgoLib.Model.NAddressLocation forLocation, string userName) {
            // Delegates to the full overload with a null userState.
            this.RescheduleCalendarTripsForLocationAsync(token, svClientId, fromDate, toDate, forLocation, userName, null);
        }
        
        /// <remarks/>
        public void RescheduleCalendarTripsForLocationAsync(string token, int svClientId, string fromDate, string toDate, global::SchAlgoLib.Model.NAddressLocation forLocation, string userName, object userState) {
            // The delegates are created on first use and then reused for every later rescheduling
            // call on this client instance.
            if ((this.onBeginRescheduleCalendarTripsForLocationDelegate == null)) {
                this.onBeginRescheduleCalendarTripsForLocationDelegate = new BeginOperationDelegate(this.OnBeginRescheduleCalendarTripsForLocation);
            }
            if ((this.onEndRescheduleCalendarTripsForLocationDelegate == null)) {
                this.onEndRescheduleCalendarTripsForLocationDelegate = new EndOperationDelegate(this.OnEndRescheduleCalendarTripsForLocation);
            }
            if ((this.onRescheduleCalendarTripsForLocationCompletedDelegate == null)) {
                this.onRescheduleCalendarTripsForLocationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRescheduleCalendarTripsForLocationCompleted);
            }
            // Packs six inputs in the order OnBeginRescheduleCalendarTripsForLocation reads them.
            // The out message has no slot here because it only comes back in the result array.
            base.InvokeAsync(this.onBeginRescheduleCalendarTripsForLocationDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        forLocation,
                        userName}, this.onEndRescheduleCalendarTripsForLocationDelegate, this.onRescheduleCalendarTripsForLocationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginCount> GetVehicleLoginCounts(string token, int svClientId, bool byVehicle, string fromDate, string toDate) {
            // Blocking call. token, svClientId, byVehicle and the two string dates go to the
            // service in this order, and the collection it returns is handed back directly.
            return base.Channel.GetVehicleLoginCounts(token, svClientId, byVehicle, fromDate, toDate);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVehicleLoginCounts(string token, int svClientId, bool byVehicle, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. EndGetVehicleLoginCounts must later be given the
            // returned IAsyncResult.
            return base.Channel.BeginGetVehicleLoginCounts(token, svClientId, byVehicle, fromDate, toDate, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginCount> EndGetVehicleLoginCounts(System.IAsyncResult result) {
            // Returns the login-count collection once the call has finished, or throws its error.
            return base.Channel.EndGetVehicleLoginCounts(result);
        }
        
        /// <summary>
        /// Begin delegate for GetVehicleLoginCountsAsync. It reads five values.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleLoginCounts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // byVehicle at index 2 must be a boxed bool, and anything else throws
            // InvalidCastException on unboxing.
            bool byVehicle = ((bool)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            return this.BeginGetVehicleLoginCounts(token, svClientId, byVehicle, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the login-count collection as element 0 of the result array.
        /// </summary>
        private object[] OnEndGetVehicleLoginCounts(System.IAsyncResult result) {
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginCount> retVal = this.EndGetVehicleLoginCounts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetVehicleLoginCountsAsync.
        /// </summary>
        private void OnGetVehicleLoginCountsCompleted(object state) {
            if ((this.GetVehicleLoginCountsCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Results passes through to GetVehicleLoginCountsCompletedEventArgs with the
                // collection at index 0.
                this.GetVehicleLoginCountsCompleted(this, new GetVehicleLoginCountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVehicleLoginCountsAsync(string token, int svClientId, bool byVehicle, string fromDate, string toDate) {
            // Delegates to the full overload with a null userState.
            this.GetVehicleLoginCountsAsync(token, svClientId, byVehicle, fromDate, toDate, null);
        }
        
        /// <remarks/>
        public void GetVehicleLoginCountsAsync(string token, int svClientId, bool byVehicle, string fromDate, string toDate, object userState) {
            // Lazy, once-per-instance delegate set-up for this operation.
            if ((this.onBeginGetVehicleLoginCountsDelegate == null)) {
                this.onBeginGetVehicleLoginCountsDelegate = new BeginOperationDelegate(this.OnBeginGetVehicleLoginCounts);
            }
            if ((this.onEndGetVehicleLoginCountsDelegate == null)) {
                this.onEndGetVehicleLoginCountsDelegate = new EndOperationDelegate(this.OnEndGetVehicleLoginCounts);
            }
            if ((this.onGetVehicleLoginCountsCompletedDelegate == null)) {
                this.onGetVehicleLoginCountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleLoginCountsCompleted);
            }
            // Packs token, svClientId, byVehicle, fromDate and toDate at indices 0 to 4.
            base.InvokeAsync(this.onBeginGetVehicleLoginCountsDelegate, new object[] {
                        token,
                        svClientId,
                        byVehicle,
                        fromDate,
                        toDate}, this.onEndGetVehicleLoginCountsDelegate, this.onGetVehicleLoginCountsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginDetail> GetVehicleLoginCountDetail(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate) {
            // Blocking call that adds vehicleId to the inputs used by GetVehicleLoginCounts and
            // returns the detail collection.
            return base.Channel.GetVehicleLoginCountDetail(token, svClientId, byVehicle, vehicleId, fromDate, toDate);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVehicleLoginCountDetail(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            // Starts the detail call without blocking. Its result is collected through
            // EndGetVehicleLoginCountDetail.
            return base.Channel.BeginGetVehicleLoginCountDetail(token, svClientId, byVehicle, vehicleId, fromDate, toDate, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginDetail> EndGetVehicleLoginCountDetail(System.IAsyncResult result) {
            // Returns the detail collection for a finished call, or throws its error.
            return base.Channel.EndGetVehicleLoginCountDetail(result);
        }
        
        /// <summary>
        /// Begin delegate for GetVehicleLoginCountDetailAsync. It reads six values.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleLoginCountDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            bool byVehicle = ((bool)(inValues[2]));
            // vehicleId sits at index 3, between byVehicle and fromDate, so the two dates shift to
            // indices 4 and 5 compared with GetVehicleLoginCounts.
            int vehicleId = ((int)(inValues[3]));
            string fromDate = ((string)(inValues[4]));
            string toDate = ((string)(inValues[5]));
            return this.BeginGetVehicleLoginCountDetail(token, svClientId, byVehicle, vehicleId, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the detail collection as element 0 of the result array.
        /// </summary>
        private object[] OnEndGetVehicleLoginCountDetail(System.IAsyncResult result) {
            global::System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginDetail> retVal = this.EndGetVehicleLoginCountDetail(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetVehicleLoginCountDetailAsync.
        /// </summary>
        private void OnGetVehicleLoginCountDetailCompleted(object state) {
            if ((this.GetVehicleLoginCountDetailCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // Results passes through unchanged to
                // GetVehicleLoginCountDetailCompletedEventArgs.
                this.GetVehicleLoginCountDetailCompleted(this, new GetVehicleLoginCountDetailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVehicleLoginCountDetailAsync(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate) {
            // Delegates to the full overload with a null userState.
            this.GetVehicleLoginCountDetailAsync(token, svClientId, byVehicle, vehicleId, fromDate, toDate, null);
        }
        
        /// <remarks/>
        public void GetVehicleLoginCountDetailAsync(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate, object userState) {
            // The delegates are created once and reused for every later detail call made on this
            // client.
            if ((this.onBeginGetVehicleLoginCountDetailDelegate == null)) {
                this.onBeginGetVehicleLoginCountDetailDelegate = new BeginOperationDelegate(this.OnBeginGetVehicleLoginCountDetail);
            }
            if ((this.onEndGetVehicleLoginCountDetailDelegate == null)) {
                this.onEndGetVehicleLoginCountDetailDelegate = new EndOperationDelegate(this.OnEndGetVehicleLoginCountDetail);
            }
            if ((this.onGetVehicleLoginCountDetailCompletedDelegate == null)) {
                this.onGetVehicleLoginCountDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleLoginCountDetailCompleted);
            }
            // Packs the six inputs, with vehicleId at index 3, in the order the begin delegate
            // expects.
            base.InvokeAsync(this.onBeginGetVehicleLoginCountDetailDelegate, new object[] {
                        token,
                        svClientId,
                        byVehicle,
                        vehicleId,
                        fromDate,
                        toDate}, this.onEndGetVehicleLoginCountDetailDelegate, this.onGetVehicleLoginCountDetailCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int GetChargeInfoForFundingSourceBillingItem(out string fromDate, out string toDate, int svClientId, int billingItemId) {
            // Only svClientId and billingItemId are inputs. The service returns an int and fills
            // in fromDate and toDate as out values.
            return base.Channel.GetChargeInfoForFundingSourceBillingItem(out fromDate, out toDate, svClientId, billingItemId);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChargeInfoForFundingSourceBillingItem(int svClientId, int billingItemId, System.AsyncCallback callback, object asyncState) {
            // Begin sends only the two ids; the two dates are outputs and appear only when End is
            // called.
            return base.Channel.BeginGetChargeInfoForFundingSourceBillingItem(svClientId, billingItemId, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetChargeInfoForFundingSourceBillingItem(out string fromDate, out string toDate, System.IAsyncResult result) {
            // End supplies the int result and both out dates, or throws the error from the call.
            return base.Channel.EndGetChargeInfoForFundingSourceBillingItem(out fromDate, out toDate, result);
        }
        
        /// <summary>
        /// Begin delegate for GetChargeInfoForFundingSourceBillingItemAsync. The array holds just
        /// two ints, because fromDate and toDate are not inputs.
        /// </summary>
        private System.IAsyncResult OnBeginGetChargeInfoForFundingSourceBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            // billingItemId at index 1 must be a boxed int for the unboxing cast to succeed.
            int billingItemId = ((int)(inValues[1]));
            return this.BeginGetChargeInfoForFundingSourceBillingItem(svClientId, billingItemId, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate that packs three results: fromDate, toDate and then the int return value.
        /// </summary>
        private object[] OnEndGetChargeInfoForFundingSourceBillingItem(System.IAsyncResult result) {
            // Both date strings start as default(string), which is null, until the End call
            // assigns them.
            string fromDate = this.GetDefaultValueForInitialization<string>();
            string toDate = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndGetChargeInfoForFundingSourceBillingItem(out fromDate, out toDate, result);
            // With this layout, Results[0] and Results[1] are the dates and Results[2] is the int,
            // and the completed args read them at those positions.
            return new object[] {
                    fromDate,
                    toDate,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for GetChargeInfoForFundingSourceBillingItemAsync.
        /// </summary>
        private void OnGetChargeInfoForFundingSourceBillingItemCompleted(object state) {
            if ((this.GetChargeInfoForFundingSourceBillingItemCompleted != null)) {
                global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // The three-element Results array passes into
                // GetChargeInfoForFundingSourceBillingItemCompletedEventArgs unchanged.
                this.GetChargeInfoForFundingSourceBillingItemCompleted(this, new GetChargeInfoForFundingSourceBillingItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetChargeInfoForFundingSourceBillingItemAsync(int svClientId, int billingItemId) {
            // Delegates to the full overload with a null userState.
            this.GetChargeInfoForFundingSourceBillingItemAsync(svClientId, billingItemId, null);
        }
        
        /// <remarks/>
        public void GetChargeInfoForFundingSourceBillingItemAsync(int svClientId, int billingItemId, object userState) {
            // Lazy creation of this operation's begin, end and completion delegates, which are
            // reused after the first call.
            if ((this.onBeginGetChargeInfoForFundingSourceBillingItemDelegate == null)) {
                this.onBeginGetChargeInfoForFundingSourceBillingItemDelegate = new BeginOperationDelegate(this.OnBeginGetChargeInfoForFundingSourceBillingItem);
            }
            if ((this.onEndGetChargeInfoForFundingSourceBillingItemDelegate == null)) {
                this.onEndGetChargeInfoForFundingSourceBillingItemDelegate = new EndOperationDelegate(this.OnEndGetChargeInfoForFundingSourceBillingItem);
            }
            if ((this.onGetChargeInfoForFundingSourceBillingItemCompletedDelegate == null)) {
                this.onGetChargeInfoForFundingSourceBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChargeInfoForFundingSourceBillingItemCompleted);
            }
            // Only the two ids are packed. The out dates arrive later, in the result array built
            // by OnEndGetChargeInfoForFundingSourceBillingItem.
            base.InvokeAsync(this.onBeginGetChargeInfoForFundingSourceBillingItemDelegate, new object[] {
                        svClientId,
                        billingItemId}, this.onEndGetChargeInfoForFundingSourceBillingItemDelegate, this.onGetChargeInfoForFundingSourceBillingItemCompletedDelegate, userState);
        }
    }
}
