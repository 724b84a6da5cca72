/*
 * Wraps a set of trip-scheduling and customer operations on the WCF client, and offers each one in
 * up to three call styles: a blocking method that forwards straight to base.Channel, a Begin/End
 * pair that follows the channel's asynchronous pattern, and an event-based XAsync method. On the
 * event path, XAsync caches three delegates per operation and passes ClientBase.InvokeAsync the
 * arguments boxed into an object[]. InvokeAsync calls OnBeginX, which unpacks that array by
 * position into BeginX, and then OnEndX, which calls EndX and boxes any out value and return value
 * into a new object[]. Last, OnXCompleted runs through the posted completion callback and raises
 * the XCompleted event. The argument order in each XAsync array must match the indexes read in
 * OnBeginX, and the order in which OnEndX packs its results is what e.Results carries into the
 * completed event args.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <remarks/>
        public void UpdateSchTrip2Async(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, object userState) {
            // Each of the three delegates is built only the first time this method runs on a
            // client instance and is reused after that. The begin delegate points at
            // OnBeginUpdateSchTrip2, the end delegate at OnEndUpdateSchTrip2, and the completion
            // callback at OnUpdateSchTrip2Completed, which InvokeAsync posts after the end step
            // has run.
            if ((this.onBeginUpdateSchTrip2Delegate == null)) {
                this.onBeginUpdateSchTrip2Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateSchTrip2);
            }
            if ((this.onEndUpdateSchTrip2Delegate == null)) {
                this.onEndUpdateSchTrip2Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateSchTrip2);
            }
            if ((this.onUpdateSchTrip2CompletedDelegate == null)) {
                this.onUpdateSchTrip2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSchTrip2Completed);
            }
            // The six arguments are boxed in a fixed order, from token at index 0 to userName at
            // index 5, and OnBeginUpdateSchTrip2 reads inValues by these positions. userState is
            // not placed in the array; it travels with the operation and comes back as
            // e.UserState.
            this.InvokeAsync(this.onBeginUpdateSchTrip2Delegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        schTrip,
                        updateCust,
                        userName}, this.onEndUpdateSchTrip2Delegate, this.onUpdateSchTrip2CompletedDelegate, userState);
        }

        /// <remarks/>
        public bool UpdateCalendarTripForDate(out string errorMsg, string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, bool removeCalendarTrip) {
            // Blocks the calling thread until the channel returns or throws. Both the bool and
            // errorMsg come straight from the channel, and nothing here checks or changes them.
            return base.Channel.UpdateCalendarTripForDate(out errorMsg, token, svClientId, forDate, schTrip, updateCust, userName, removeCalendarTrip);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCalendarTripForDate(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, bool removeCalendarTrip, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel and returns at once. The channel invokes callback
            // when the reply is ready, and asyncState is available on the returned IAsyncResult.
            // Pass that IAsyncResult to EndUpdateCalendarTripForDate to get the bool and errorMsg.
            return base.Channel.BeginUpdateCalendarTripForDate(token, svClientId, forDate, schTrip, updateCust, userName, removeCalendarTrip, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateCalendarTripForDate(out string errorMsg, System.IAsyncResult result) {
            // Completes a call begun with BeginUpdateCalendarTripForDate. If the call failed, the
            // channel's exception is raised here rather than at Begin.
            return base.Channel.EndUpdateCalendarTripForDate(out errorMsg, result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in UpdateCalendarTripForDateAsync, and each
        /// cast reads the slot that code filled. For example, inValues[6] is the boxed
        /// removeCalendarTrip. Unboxing it to bool throws InvalidCastException if the packing order
        /// ever shifts, and NullReferenceException if that slot holds null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCalendarTripForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[3]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[4]));
            string userName = ((string)(inValues[5]));
            bool removeCalendarTrip = ((bool)(inValues[6]));
            return this.BeginUpdateCalendarTripForDate(token, svClientId, forDate, schTrip, updateCust, userName, removeCalendarTrip, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the channel signals completion. It turns the out parameter
        /// and the return value into the object[] that InvokeAsync later exposes as e.Results.
        /// </summary>
        private object[] OnEndUpdateCalendarTripForDate(System.IAsyncResult result) {
            // Starts as default(string), which is null, and is replaced by the out argument when
            // EndUpdateCalendarTripForDate returns. If End throws, the exception leaves this
            // method and InvokeAsync reports it as e.Error.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateCalendarTripForDate(out errorMsg, result);
            // Slot order is errorMsg first and the bool second. A call that returns true with a
            // null errorMsg yields { null, true }, and the completed event args read these
            // positions.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// This runs through the SendOrPostCallback that InvokeAsync posts, so if a synchronization
        /// context was captured, such as a UI thread's, handlers run on it. If no handler is
        /// subscribed, nothing is raised, and this method reports neither the outcome nor any
        /// e.Error.
        /// </summary>
        private void OnUpdateCalendarTripForDateCompleted(object state) {
            if ((this.UpdateCalendarTripForDateCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that InvokeAsync built. Its Results
                // holds the array from OnEndUpdateCalendarTripForDate, or null when the end step
                // threw.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCalendarTripForDateCompleted(this, new UpdateCalendarTripForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateCalendarTripForDateAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, bool removeCalendarTrip) {
            // Passes null as userState, so UserState in the completed event is null and
            // overlapping calls cannot be told apart by it.
            this.UpdateCalendarTripForDateAsync(token, svClientId, forDate, schTrip, updateCust, userName, removeCalendarTrip, null);
        }
        
        /// <remarks/>
        public void UpdateCalendarTripForDateAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, bool removeCalendarTrip, object userState) {
            // Caching the delegates in fields means repeated calls reuse the same three objects
            // instead of allocating new ones each time.
            if ((this.onBeginUpdateCalendarTripForDateDelegate == null)) {
                this.onBeginUpdateCalendarTripForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateCalendarTripForDate);
            }
            if ((this.onEndUpdateCalendarTripForDateDelegate == null)) {
                this.onEndUpdateCalendarTripForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateCalendarTripForDate);
            }
            if ((this.onUpdateCalendarTripForDateCompletedDelegate == null)) {
                this.onUpdateCalendarTripForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCalendarTripForDateCompleted);
            }
            // Seven values in a fixed order: token 0, svClientId 1, forDate 2, schTrip 3,
            // updateCust 4, userName 5, removeCalendarTrip 6. svClientId and removeCalendarTrip
            // are boxed here and unboxed again in OnBeginUpdateCalendarTripForDate.
            this.InvokeAsync(this.onBeginUpdateCalendarTripForDateDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        schTrip,
                        updateCust,
                        userName,
                        removeCalendarTrip}, this.onEndUpdateCalendarTripForDateDelegate, this.onUpdateCalendarTripForDateCompletedDelegate, userState);
        }

        /// <remarks/>
        public SVModel.NSchTrip AddNewSchTrip(out string errorMessage, string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Blocks until the service replies, then returns the NSchTrip the service sends back
            // together with errorMessage. Neither value is checked here before it is handed to the
            // caller.
            return base.Channel.AddNewSchTrip(out errorMessage, token, svClientId, forDate, schTrip, updateCust, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewSchTrip(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts AddNewSchTrip on the channel without blocking. The result must go to
            // EndAddNewSchTrip to obtain the trip and errorMessage.
            return base.Channel.BeginAddNewSchTrip(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchTrip EndAddNewSchTrip(out string errorMessage, System.IAsyncResult result) {
            // Completes the call and raises any failure from the channel at this point.
            return base.Channel.EndAddNewSchTrip(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks the six-slot array from AddNewSchTripAsync. Unlike the calendar operation, this
        /// array has no bool at index 6, so the two arrays are not interchangeable even though
        /// their first six slots line up.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewSchTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[3]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginAddNewSchTrip(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Packs errorMessage into slot 0 and the returned trip into slot 1.
        /// </summary>
        private object[] OnEndAddNewSchTrip(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            // If the service returns null for the trip, slot 1 is null but the array still has two
            // entries, so readers of e.Results must allow for a null trip.
            SVModel.NSchTrip retVal = this.EndAddNewSchTrip(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises AddNewSchTripCompleted only when a handler is attached. The event args receive
        /// e.Results, which is null if the end step threw.
        /// </summary>
        private void OnAddNewSchTripCompleted(object state) {
            if ((this.AddNewSchTripCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewSchTripCompleted(this, new AddNewSchTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewSchTripAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Uses null as userState.
            this.AddNewSchTripAsync(token, svClientId, forDate, schTrip, updateCust, userName, null);
        }
        
        /// <remarks/>
        public void AddNewSchTripAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, object userState) {
            // The delegates are created once per client instance and reused on later calls.
            if ((this.onBeginAddNewSchTripDelegate == null)) {
                this.onBeginAddNewSchTripDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewSchTrip);
            }
            if ((this.onEndAddNewSchTripDelegate == null)) {
                this.onEndAddNewSchTripDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewSchTrip);
            }
            if ((this.onAddNewSchTripCompletedDelegate == null)) {
                this.onAddNewSchTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewSchTripCompleted);
            }
            // Six values in the same order that OnBeginAddNewSchTrip reads them: token,
            // svClientId, forDate, schTrip, updateCust, userName.
            this.InvokeAsync(this.onBeginAddNewSchTripDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        schTrip,
                        updateCust,
                        userName}, this.onEndAddNewSchTripDelegate, this.onAddNewSchTripCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> AddNewSchTrips(out string errorMessage, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> tripList, SVModel.Customer updateCust, string userName) {
            // Sends the whole tripList in one call and receives a collection of Guids plus
            // errorMessage. Nothing here pairs the returned Guids with entries in tripList.
            return base.Channel.AddNewSchTrips(out errorMessage, token, svClientId, tripList, updateCust, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewSchTrips(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> tripList, SVModel.Customer updateCust, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the batch add on the channel. Call EndAddNewSchTrips with the result to
            // collect the Guids.
            return base.Channel.BeginAddNewSchTrips(token, svClientId, tripList, updateCust, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> EndAddNewSchTrips(out string errorMessage, System.IAsyncResult result) {
            // Completes the batch add. Failures surface here as exceptions from the channel.
            return base.Channel.EndAddNewSchTrips(out errorMessage, result);
        }
        
        /// <summary>
        /// Because this operation has no forDate, the indexes shift by one compared with
        /// AddNewSchTrip: tripList is at index 2, updateCust at 3 and userName at 4.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewSchTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> tripList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip>)(inValues[2]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginAddNewSchTrips(token, svClientId, tripList, updateCust, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The results array is errorMessage in slot 0 and the Guid collection in slot 1.
        /// </summary>
        private object[] OnEndAddNewSchTrips(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<System.Guid> retVal = this.EndAddNewSchTrips(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raised only when a subscriber exists. The results array from OnEndAddNewSchTrips is
        /// passed on as e.Results.
        /// </summary>
        private void OnAddNewSchTripsCompleted(object state) {
            if ((this.AddNewSchTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewSchTripsCompleted(this, new AddNewSchTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewSchTripsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> tripList, SVModel.Customer updateCust, string userName) {
            // Forwards with a null userState.
            this.AddNewSchTripsAsync(token, svClientId, tripList, updateCust, userName, null);
        }
        
        /// <remarks/>
        public void AddNewSchTripsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> tripList, SVModel.Customer updateCust, string userName, object userState) {
            // The begin, end and completed delegates are created lazily and then reused.
            if ((this.onBeginAddNewSchTripsDelegate == null)) {
                this.onBeginAddNewSchTripsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewSchTrips);
            }
            if ((this.onEndAddNewSchTripsDelegate == null)) {
                this.onEndAddNewSchTripsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewSchTrips);
            }
            if ((this.onAddNewSchTripsCompletedDelegate == null)) {
                this.onAddNewSchTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewSchTripsCompleted);
            }
            // Five values: token, svClientId, tripList, updateCust, userName.
            // OnBeginAddNewSchTrips reads them at indexes 0 to 4.
            this.InvokeAsync(this.onBeginAddNewSchTripsDelegate, new object[] {
                        token,
                        svClientId,
                        tripList,
                        updateCust,
                        userName}, this.onEndAddNewSchTripsDelegate, this.onAddNewSchTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UnscheduleTrips1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, int unschRunId, string userName) {
            // Returns nothing, so a failure shows up only as an exception from the channel.
            base.Channel.UnscheduleTrips1(token, svClientId, tripGUIDs, unschRunId, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnscheduleTrips1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, int unschRunId, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the unschedule call without blocking. The call is finished only when
            // EndUnscheduleTrips1 is called with the result.
            return base.Channel.BeginUnscheduleTrips1(token, svClientId, tripGUIDs, unschRunId, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUnscheduleTrips1(System.IAsyncResult result) {
            // Has no return value, but it is still where a failed call throws.
            base.Channel.EndUnscheduleTrips1(result);
        }
        
        /// <summary>
        /// unschRunId at index 3 is unboxed to int, so a null in that slot throws
        /// NullReferenceException. tripGUIDs sits at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginUnscheduleTrips1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[2]));
            int unschRunId = ((int)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginUnscheduleTrips1(token, svClientId, tripGUIDs, unschRunId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no out values and no return value, so null is handed back as the
        /// results.
        /// </summary>
        private object[] OnEndUnscheduleTrips1(System.IAsyncResult result) {
            // End must still be called so that a failed call throws here and InvokeAsync can
            // report it as e.Error.
            this.EndUnscheduleTrips1(result);
            return null;
        }
        
        /// <summary>
        /// Because the results are null, this builds a plain AsyncCompletedEventArgs that carries
        /// only the error, the cancelled flag and the user state.
        /// </summary>
        private void OnUnscheduleTrips1Completed(object state) {
            if ((this.UnscheduleTrips1Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UnscheduleTrips1Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UnscheduleTrips1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, int unschRunId, string userName) {
            // Calls the full overload with a null userState.
            this.UnscheduleTrips1Async(token, svClientId, tripGUIDs, unschRunId, userName, null);
        }
        
        /// <remarks/>
        public void UnscheduleTrips1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, int unschRunId, string userName, object userState) {
            // Lazily creates and caches the three delegates for this operation.
            if ((this.onBeginUnscheduleTrips1Delegate == null)) {
                this.onBeginUnscheduleTrips1Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUnscheduleTrips1);
            }
            if ((this.onEndUnscheduleTrips1Delegate == null)) {
                this.onEndUnscheduleTrips1Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUnscheduleTrips1);
            }
            if ((this.onUnscheduleTrips1CompletedDelegate == null)) {
                this.onUnscheduleTrips1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnscheduleTrips1Completed);
            }
            // Five values in the order that OnBeginUnscheduleTrips1 unpacks them: token,
            // svClientId, tripGUIDs, unschRunId, userName.
            this.InvokeAsync(this.onBeginUnscheduleTrips1Delegate, new object[] {
                        token,
                        svClientId,
                        tripGUIDs,
                        unschRunId,
                        userName}, this.onEndUnscheduleTrips1Delegate, this.onUnscheduleTrips1CompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void CancelTrips(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName) {
            // Returns nothing. Failures from the channel propagate to the caller as exceptions.
            base.Channel.CancelTrips(token, svClientId, forDate, tripGUIDs, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelTrips(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the cancel call without blocking. EndCancelTrips must be called with the
            // result to complete it.
            return base.Channel.BeginCancelTrips(token, svClientId, forDate, tripGUIDs, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancelTrips(System.IAsyncResult result) {
            // Completes the cancel call and raises any failure at this point.
            base.Channel.EndCancelTrips(result);
        }
        
        /// <summary>
        /// Here forDate at index 2 pushes tripGUIDs to index 3, whereas in UnscheduleTrips1
        /// tripGUIDs sits at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginCancelTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginCancelTrips(token, svClientId, forDate, tripGUIDs, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing to return, so the results are null.
        /// </summary>
        private object[] OnEndCancelTrips(System.IAsyncResult result) {
            // Still called so that any failure is raised and InvokeAsync reports it as e.Error.
            this.EndCancelTrips(result);
            return null;
        }
        
        /// <summary>
        /// Raises the event with error, cancelled and user state only, because this operation
        /// produces no results.
        /// </summary>
        private void OnCancelTripsCompleted(object state) {
            if ((this.CancelTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelTripsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CancelTripsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName) {
            // Forwards with a null userState.
            this.CancelTripsAsync(token, svClientId, forDate, tripGUIDs, userName, null);
        }
        
        /// <remarks/>
        public void CancelTripsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName, object userState) {
            // The delegates are built on the first asynchronous cancel and reused after that.
            if ((this.onBeginCancelTripsDelegate == null)) {
                this.onBeginCancelTripsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginCancelTrips);
            }
            if ((this.onEndCancelTripsDelegate == null)) {
                this.onEndCancelTripsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndCancelTrips);
            }
            if ((this.onCancelTripsCompletedDelegate == null)) {
                this.onCancelTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelTripsCompleted);
            }
            // Packs token, svClientId, forDate, tripGUIDs and userName at indexes 0 to 4.
            this.InvokeAsync(this.onBeginCancelTripsDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        tripGUIDs,
                        userName}, this.onEndCancelTripsDelegate, this.onCancelTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteTrip(string token, int svClientId, System.Guid tripGUID, string userName) {
            // Works on a single trip identified by tripGUID rather than on a collection. Nothing
            // is returned.
            base.Channel.DeleteTrip(token, svClientId, tripGUID, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTrip(string token, int svClientId, System.Guid tripGUID, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the delete on the channel. Complete it with EndDeleteTrip.
            return base.Channel.BeginDeleteTrip(token, svClientId, tripGUID, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteTrip(System.IAsyncResult result) {
            // Completes the delete. A failed call throws here.
            base.Channel.EndDeleteTrip(result);
        }
        
        /// <summary>
        /// Unpacks the four-slot array from DeleteTripAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Guid is a struct, so this cast unboxes a copy of the value, and a null in slot 2
            // would throw NullReferenceException.
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginDeleteTrip(token, svClientId, tripGUID, userName, callback, asyncState);
        }
        
        /// <summary>
        /// No results exist, so null is returned.
        /// </summary>
        private object[] OnEndDeleteTrip(System.IAsyncResult result) {
            // Still needed so that a failure reaches InvokeAsync and appears as e.Error.
            this.EndDeleteTrip(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteTripCompleted with plain AsyncCompletedEventArgs, because no results exist.
        /// </summary>
        private void OnDeleteTripCompleted(object state) {
            if ((this.DeleteTripCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteTripCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteTripAsync(string token, int svClientId, System.Guid tripGUID, string userName) {
            // Uses null as userState.
            this.DeleteTripAsync(token, svClientId, tripGUID, userName, null);
        }
        
        /// <remarks/>
        public void DeleteTripAsync(string token, int svClientId, System.Guid tripGUID, string userName, object userState) {
            // The three delegates are cached on the first asynchronous delete.
            if ((this.onBeginDeleteTripDelegate == null)) {
                this.onBeginDeleteTripDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteTrip);
            }
            if ((this.onEndDeleteTripDelegate == null)) {
                this.onEndDeleteTripDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteTrip);
            }
            if ((this.onDeleteTripCompletedDelegate == null)) {
                this.onDeleteTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTripCompleted);
            }
            // Four values: token, svClientId, tripGUID, userName.
            this.InvokeAsync(this.onBeginDeleteTripDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID,
                        userName}, this.onEndDeleteTripDelegate, this.onDeleteTripCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UnCancelTrips(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName) {
            // Takes the same argument shape as CancelTrips. The two differ only in which channel
            // operation they reach.
            base.Channel.UnCancelTrips(token, svClientId, forDate, tripGUIDs, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnCancelTrips(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the uncancel call without blocking. Complete it with EndUnCancelTrips.
            return base.Channel.BeginUnCancelTrips(token, svClientId, forDate, tripGUIDs, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUnCancelTrips(System.IAsyncResult result) {
            // Completes the call and raises any failure.
            base.Channel.EndUnCancelTrips(result);
        }
        
        /// <summary>
        /// Uses the same index layout as OnBeginCancelTrips: forDate at 2 and tripGUIDs at 3.
        /// </summary>
        private System.IAsyncResult OnBeginUnCancelTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginUnCancelTrips(token, svClientId, forDate, tripGUIDs, userName, callback, asyncState);
        }
        
        /// <summary>
        /// No out values and no return value, so the results are null.
        /// </summary>
        private object[] OnEndUnCancelTrips(System.IAsyncResult result) {
            // Called so that any channel failure reaches InvokeAsync as e.Error.
            this.EndUnCancelTrips(result);
            return null;
        }
        
        /// <summary>
        /// Raised only when a handler is attached, and carries no results.
        /// </summary>
        private void OnUnCancelTripsCompleted(object state) {
            if ((this.UnCancelTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UnCancelTripsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UnCancelTripsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName) {
            // Forwards with a null userState.
            this.UnCancelTripsAsync(token, svClientId, forDate, tripGUIDs, userName, null);
        }
        
        /// <remarks/>
        public void UnCancelTripsAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDs, string userName, object userState) {
            // Lazily creates the three delegates used by InvokeAsync.
            if ((this.onBeginUnCancelTripsDelegate == null)) {
                this.onBeginUnCancelTripsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUnCancelTrips);
            }
            if ((this.onEndUnCancelTripsDelegate == null)) {
                this.onEndUnCancelTripsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUnCancelTrips);
            }
            if ((this.onUnCancelTripsCompletedDelegate == null)) {
                this.onUnCancelTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnCancelTripsCompleted);
            }
            // Five values in the order read by OnBeginUnCancelTrips.
            this.InvokeAsync(this.onBeginUnCancelTripsDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        tripGUIDs,
                        userName}, this.onEndUnCancelTripsDelegate, this.onUnCancelTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool EmailSchDayToDrivers(out string msg, string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> driverList, System.Guid clientId) {
            // Blocks until the service replies. msg is the out text and the bool is the return
            // value, both passed through unchanged.
            return base.Channel.EmailSchDayToDrivers(out msg, token, svClientId, forDate, driverList, clientId);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEmailSchDayToDrivers(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> driverList, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel. EndEmailSchDayToDrivers must be called with the
            // result to get msg and the bool.
            return base.Channel.BeginEmailSchDayToDrivers(token, svClientId, forDate, driverList, clientId, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndEmailSchDayToDrivers(out string msg, System.IAsyncResult result) {
            // Completes the call and raises any failure from the channel.
            return base.Channel.EndEmailSchDayToDrivers(out msg, result);
        }
        
        /// <summary>
        /// Unpacks the five-slot array from EmailSchDayToDriversAsync.
        /// </summary>
        private System.IAsyncResult OnBeginEmailSchDayToDrivers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> driverList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee>)(inValues[3]));
            // clientId at index 4 is a Guid, not the int svClientId at index 1. Swapping them in
            // the packing array would make both casts throw InvalidCastException.
            System.Guid clientId = ((System.Guid)(inValues[4]));
            return this.BeginEmailSchDayToDrivers(token, svClientId, forDate, driverList, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Uses the same layout as the other operations that have an out value: msg in slot 0 and
        /// the bool in slot 1.
        /// </summary>
        private object[] OnEndEmailSchDayToDrivers(System.IAsyncResult result) {
            string msg = this.GetDefaultValueForInitialization<string>();
            // msg starts as null and is replaced by the out argument. If End throws, no array is
            // built and the exception becomes e.Error.
            bool retVal = this.EndEmailSchDayToDrivers(out msg, result);
            return new object[] {
                    msg,
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results through to EmailSchDayToDriversCompletedEventArgs, and raises the event
        /// only if a handler is attached.
        /// </summary>
        private void OnEmailSchDayToDriversCompleted(object state) {
            if ((this.EmailSchDayToDriversCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.EmailSchDayToDriversCompleted(this, new EmailSchDayToDriversCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EmailSchDayToDriversAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> driverList, System.Guid clientId) {
            // Calls the full overload with a null userState.
            this.EmailSchDayToDriversAsync(token, svClientId, forDate, driverList, clientId, null);
        }
        
        /// <remarks/>
        public void EmailSchDayToDriversAsync(string token, int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> driverList, System.Guid clientId, object userState) {
            // The delegates are created once per client instance and reused.
            if ((this.onBeginEmailSchDayToDriversDelegate == null)) {
                this.onBeginEmailSchDayToDriversDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginEmailSchDayToDrivers);
            }
            if ((this.onEndEmailSchDayToDriversDelegate == null)) {
                this.onEndEmailSchDayToDriversDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndEmailSchDayToDrivers);
            }
            if ((this.onEmailSchDayToDriversCompletedDelegate == null)) {
                this.onEmailSchDayToDriversCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEmailSchDayToDriversCompleted);
            }
            // Five values: token, svClientId, forDate, driverList, clientId.
            this.InvokeAsync(this.onBeginEmailSchDayToDriversDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        driverList,
                        clientId}, this.onEndEmailSchDayToDriversDelegate, this.onEmailSchDayToDriversCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int UpdateCustomer(string token, int svClientId, SVModel.Customer custToUpdate, string userName) {
            // Returns an int from the service and has no out parameter.
            return base.Channel.UpdateCustomer(token, svClientId, custToUpdate, userName);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCustomer(string token, int svClientId, SVModel.Customer custToUpdate, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the update on the channel. Complete it with EndUpdateCustomer.
            return base.Channel.BeginUpdateCustomer(token, svClientId, custToUpdate, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndUpdateCustomer(System.IAsyncResult result) {
            // Completes the update and returns the service's int, or raises any failure.
            return base.Channel.EndUpdateCustomer(result);
        }
        
        /// <summary>
        /// Unpacks four slots: token, svClientId, custToUpdate, userName.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Customer custToUpdate = ((SVModel.Customer)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateCustomer(token, svClientId, custToUpdate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// With no out value, the results array has a single slot; a reply of 5 becomes { 5 }, with
        /// the int boxed.
        /// </summary>
        private object[] OnEndUpdateCustomer(System.IAsyncResult result) {
            int retVal = this.EndUpdateCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised only if a handler exists. The single-slot array is passed on as e.Results.
        /// </summary>
        private void OnUpdateCustomerCompleted(object state) {
            if ((this.UpdateCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCustomerCompleted(this, new UpdateCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateCustomerAsync(string token, int svClientId, SVModel.Customer custToUpdate, string userName) {
            // Forwards to the overload that takes userState, passing null.
            this.UpdateCustomerAsync(token, svClientId, custToUpdate, userName, null);
        }
    }
}
