/*
 * Client-side calls for seven remote operations of the IService1 contract: three searches that
 * return a collection of customers from name, phone and policy-number hint strings, a fetch of one
 * schedule day, and three variants of a scheduled-trip update. Every operation can be called as a
 * blocking method or as a Begin/End pair on the WCF channel, and all but the last also have an
 * ...Async method that reports through a ...Completed event. On that event path, the ...Async
 * method creates three delegates once and keeps them in per-operation fields, packs its arguments
 * into an object array and hands everything to ClientBase.InvokeAsync. The OnBegin helper unpacks
 * that array by position, the OnEnd helper puts out values and the return value into a results
 * array, and the OnCompleted helper wraps those results in the operation's own event-args type.
 * Packing and unpacking positions must stay in step, because the arrays carry no names.
 */
namespace CymeVel.SVServiceReference {
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetCustomersWithHintForDataTab(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive) {
            // Blocking form: waits for the reply and returns the deserialised customer list as it
            // stands. A service fault or communication failure comes back as an exception thrown
            // from this call, not through an event.
            return base.Channel.GetCustomersWithHintForDataTab(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomersWithHintForDataTab(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, System.AsyncCallback callback, object asyncState) {
            // Starts the request without blocking the caller. The returned IAsyncResult must later
            // be passed to EndGetCustomersWithHintForDataTab to get the customers. callback runs
            // once the reply is ready, and asyncState is carried along in the IAsyncResult.
            return base.Channel.BeginGetCustomersWithHintForDataTab(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetCustomersWithHintForDataTab(System.IAsyncResult result) {
            // Completes a call begun by BeginGetCustomersWithHintForDataTab and must receive the
            // IAsyncResult that Begin returned. A fault raised by the service is thrown here, not
            // in the Begin call.
            return base.Channel.EndGetCustomersWithHintForDataTab(result);
        }
        
        /// <summary>
        /// Called by ClientBase.InvokeAsync with the array built in
        /// GetCustomersWithHintForDataTabAsync, so every index here must match the position used
        /// there. For example, inValues[1] holds the boxed svClientId and the (int) cast unboxes
        /// it. If only one side were reordered, a type mismatch would throw InvalidCastException,
        /// while two same-typed strings such as firstNameHint and lastNameHint would be swapped
        /// silently.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomersWithHintForDataTab(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string firstNameHint = ((string)(inValues[2]));
            string lastNameHint = ((string)(inValues[3]));
            string phoneHint = ((string)(inValues[4]));
            string policyNumberHint = ((string)(inValues[5]));
            int fundingSourceId = ((int)(inValues[6]));
            bool includeInactive = ((bool)(inValues[7]));
            return this.BeginGetCustomersWithHintForDataTab(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, callback, asyncState);
        }
        
        private object[] OnEndGetCustomersWithHintForDataTab(System.IAsyncResult result) {
            // Runs after the reply has arrived. The single customer collection becomes element 0
            // of the results array, which InvokeAsync later exposes to the completion callback as
            // e.Results.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetCustomersWithHintForDataTab(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback through the synchronization context captured when the
        /// Async call started. For a caller on a UI thread, the Completed handler therefore runs
        /// back on that thread.
        /// </summary>
        private void OnGetCustomersWithHintForDataTabCompleted(object state) {
            // If no handler is attached, the results are dropped here; nothing else keeps them.
            if ((this.GetCustomersWithHintForDataTabCompleted != null)) {
                // state is the object ClientBase built after the End step. It holds the results
                // array, any exception thrown by the End call, the cancelled flag and the caller's
                // userState.
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Passes the four values on unchanged, inside the operation-specific args type
                // that subscribers of this event receive.
                this.GetCustomersWithHintForDataTabCompleted(this, new GetCustomersWithHintForDataTabCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomersWithHintForDataTabAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive) {
            // Forwards with a null userState. Every call made through this overload therefore
            // carries the same UserState, and handlers cannot tell overlapping calls apart by it.
            this.GetCustomersWithHintForDataTabAsync(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, null);
        }
        
        /// <remarks/>
        public void GetCustomersWithHintForDataTabAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, object userState) {
            // The three delegates are created on first use and stored on this client instance, so
            // later calls reuse the same objects instead of allocating new ones.
            if ((this.onBeginGetCustomersWithHintForDataTabDelegate == null)) {
                this.onBeginGetCustomersWithHintForDataTabDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomersWithHintForDataTab);
            }
            if ((this.onEndGetCustomersWithHintForDataTabDelegate == null)) {
                this.onEndGetCustomersWithHintForDataTabDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomersWithHintForDataTab);
            }
            if ((this.onGetCustomersWithHintForDataTabCompletedDelegate == null)) {
                this.onGetCustomersWithHintForDataTabCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersWithHintForDataTabCompleted);
            }
            // InvokeAsync calls the begin delegate with this array, then the end delegate when the
            // reply is in, then posts the completion delegate. The element order here fixes the
            // indexes read in OnBeginGetCustomersWithHintForDataTab: index 6 is fundingSourceId
            // and index 7 is includeInactive.
            base.InvokeAsync(this.onBeginGetCustomersWithHintForDataTabDelegate, new object[] {
                        token,
                        svClientId,
                        firstNameHint,
                        lastNameHint,
                        phoneHint,
                        policyNumberHint,
                        fundingSourceId,
                        includeInactive}, this.onEndGetCustomersWithHintForDataTabDelegate, this.onGetCustomersWithHintForDataTabCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetCustomersWithHint2(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, string spaceType, bool isEmailFilterEnabled, bool isVoiceFilterEnabled, bool isTextFilterEnabled, bool isOptoutFilterEnabled, bool isEmailNotifyInactive, bool isVoiceNotifyInactive, bool isTextNotifyInactive, bool isOptoutNotifications) {
            // Seventeen arguments go straight to the channel: the eight used by the data-tab
            // search, followed by spaceType and eight boolean flags. They are passed in
            // declaration order.
            return base.Channel.GetCustomersWithHint2(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, spaceType, isEmailFilterEnabled, isVoiceFilterEnabled, isTextFilterEnabled, isOptoutFilterEnabled, isEmailNotifyInactive, isVoiceNotifyInactive, isTextNotifyInactive, isOptoutNotifications);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomersWithHint2(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, string spaceType, bool isEmailFilterEnabled, bool isVoiceFilterEnabled, bool isTextFilterEnabled, bool isOptoutFilterEnabled, bool isEmailNotifyInactive, bool isVoiceNotifyInactive, bool isTextNotifyInactive, bool isOptoutNotifications, System.AsyncCallback callback, object asyncState) {
            // The argument order must match the contract method exactly. With eight adjacent bool
            // parameters after spaceType, swapping two flags still compiles and only changes the
            // request that is sent.
            return base.Channel.BeginGetCustomersWithHint2(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, spaceType, isEmailFilterEnabled, isVoiceFilterEnabled, isTextFilterEnabled, isOptoutFilterEnabled, isEmailNotifyInactive, isVoiceNotifyInactive, isTextNotifyInactive, isOptoutNotifications, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetCustomersWithHint2(System.IAsyncResult result) {
            // Returns the customer list for a call started by BeginGetCustomersWithHint2. Faults
            // surface as exceptions at this point.
            return base.Channel.EndGetCustomersWithHint2(result);
        }
        
        /// <summary>
        /// Indexes 0 to 7 follow the same layout as the data-tab search. Index 8 is spaceType, and
        /// indexes 9 to 16 are the eight flags in the order GetCustomersWithHint2Async packs them.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomersWithHint2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string firstNameHint = ((string)(inValues[2]));
            string lastNameHint = ((string)(inValues[3]));
            string phoneHint = ((string)(inValues[4]));
            string policyNumberHint = ((string)(inValues[5]));
            int fundingSourceId = ((int)(inValues[6]));
            bool includeInactive = ((bool)(inValues[7]));
            // From index 8 on, the layout goes beyond the data-tab search, so this unpacking
            // cannot be replaced by OnBeginGetCustomersWithHintForDataTab.
            string spaceType = ((string)(inValues[8]));
            bool isEmailFilterEnabled = ((bool)(inValues[9]));
            bool isVoiceFilterEnabled = ((bool)(inValues[10]));
            bool isTextFilterEnabled = ((bool)(inValues[11]));
            bool isOptoutFilterEnabled = ((bool)(inValues[12]));
            bool isEmailNotifyInactive = ((bool)(inValues[13]));
            bool isVoiceNotifyInactive = ((bool)(inValues[14]));
            bool isTextNotifyInactive = ((bool)(inValues[15]));
            // Index 16 is the last of the seventeen packed values. An array shorter than that
            // would throw IndexOutOfRangeException before the request is started.
            bool isOptoutNotifications = ((bool)(inValues[16]));
            return this.BeginGetCustomersWithHint2(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, spaceType, isEmailFilterEnabled, isVoiceFilterEnabled, isTextFilterEnabled, isOptoutFilterEnabled, isEmailNotifyInactive, isVoiceNotifyInactive, isTextNotifyInactive, isOptoutNotifications, callback, asyncState);
        }
        
        private object[] OnEndGetCustomersWithHint2(System.IAsyncResult result) {
            // Wraps the single return value as element 0 of the results; this operation has no out
            // values.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetCustomersWithHint2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context, like the other completion callbacks, and is skipped
        /// entirely when GetCustomersWithHint2Completed has no subscribers.
        /// </summary>
        private void OnGetCustomersWithHint2Completed(object state) {
            if ((this.GetCustomersWithHint2Completed != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersWithHint2Completed(this, new GetCustomersWithHint2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomersWithHint2Async(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, string spaceType, bool isEmailFilterEnabled, bool isVoiceFilterEnabled, bool isTextFilterEnabled, bool isOptoutFilterEnabled, bool isEmailNotifyInactive, bool isVoiceNotifyInactive, bool isTextNotifyInactive, bool isOptoutNotifications) {
            // Uses null as userState, like the other short Async overloads.
            this.GetCustomersWithHint2Async(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, spaceType, isEmailFilterEnabled, isVoiceFilterEnabled, isTextFilterEnabled, isOptoutFilterEnabled, isEmailNotifyInactive, isVoiceNotifyInactive, isTextNotifyInactive, isOptoutNotifications, null);
        }
        
        /// <remarks/>
        public void GetCustomersWithHint2Async(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, string spaceType, bool isEmailFilterEnabled, bool isVoiceFilterEnabled, bool isTextFilterEnabled, bool isOptoutFilterEnabled, bool isEmailNotifyInactive, bool isVoiceNotifyInactive, bool isTextNotifyInactive, bool isOptoutNotifications, object userState) {
            // Each of the three delegate fields is filled once per client and reused by later
            // GetCustomersWithHint2Async calls.
            if ((this.onBeginGetCustomersWithHint2Delegate == null)) {
                this.onBeginGetCustomersWithHint2Delegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomersWithHint2);
            }
            if ((this.onEndGetCustomersWithHint2Delegate == null)) {
                this.onEndGetCustomersWithHint2Delegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomersWithHint2);
            }
            if ((this.onGetCustomersWithHint2CompletedDelegate == null)) {
                this.onGetCustomersWithHint2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersWithHint2Completed);
            }
            // A seventeen-element array whose positions are the contract for
            // OnBeginGetCustomersWithHint2. For example, isEmailFilterEnabled sits at index 9 and
            // isOptoutNotifications at index 16.
            base.InvokeAsync(this.onBeginGetCustomersWithHint2Delegate, new object[] {
                        token,
                        svClientId,
                        firstNameHint,
                        lastNameHint,
                        phoneHint,
                        policyNumberHint,
                        fundingSourceId,
                        includeInactive,
                        spaceType,
                        isEmailFilterEnabled,
                        isVoiceFilterEnabled,
                        isTextFilterEnabled,
                        isOptoutFilterEnabled,
                        isEmailNotifyInactive,
                        isVoiceNotifyInactive,
                        isTextNotifyInactive,
                        isOptoutNotifications}, this.onEndGetCustomersWithHint2Delegate, this.onGetCustomersWithHint2CompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetCustomersWithHintForWheresMyRide(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, System.Collections.ObjectModel.ObservableCollection<string> restrictToLocations, System.Collections.ObjectModel.ObservableCollection<string> restrictToTripOther, bool forTodayOrTomorrow, System.Collections.ObjectModel.ObservableCollection<int> restrictToFundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> restrictToPayeeFundingSourceIds) {
            // Unlike the other two searches, this one takes no single fundingSourceId. It takes
            // collections of locations, trip-other values, funding-source ids and payee
            // funding-source ids, plus a forTodayOrTomorrow flag. No check is made here on null or
            // empty collections; they are sent as given.
            return base.Channel.GetCustomersWithHintForWheresMyRide(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, restrictToLocations, restrictToTripOther, forTodayOrTomorrow, restrictToFundingSourceIds, restrictToPayeeFundingSourceIds);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomersWithHintForWheresMyRide(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, System.Collections.ObjectModel.ObservableCollection<string> restrictToLocations, System.Collections.ObjectModel.ObservableCollection<string> restrictToTripOther, bool forTodayOrTomorrow, System.Collections.ObjectModel.ObservableCollection<int> restrictToFundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> restrictToPayeeFundingSourceIds, System.AsyncCallback callback, object asyncState) {
            // Starts the same eleven-argument request without blocking; callback fires when the
            // reply is ready.
            return base.Channel.BeginGetCustomersWithHintForWheresMyRide(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, restrictToLocations, restrictToTripOther, forTodayOrTomorrow, restrictToFundingSourceIds, restrictToPayeeFundingSourceIds, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetCustomersWithHintForWheresMyRide(System.IAsyncResult result) {
            // Finishes the call begun by BeginGetCustomersWithHintForWheresMyRide and returns its
            // customer collection.
            return base.Channel.EndGetCustomersWithHintForWheresMyRide(result);
        }
        
        /// <summary>
        /// Indexes 6, 7, 9 and 10 hold collections and are cast back as references, so a null
        /// element simply becomes a null argument. Index 8 is a boxed bool; it cannot be null here
        /// because it was packed from a bool parameter.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomersWithHintForWheresMyRide(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string firstNameHint = ((string)(inValues[2]));
            string lastNameHint = ((string)(inValues[3]));
            string phoneHint = ((string)(inValues[4]));
            string policyNumberHint = ((string)(inValues[5]));
            System.Collections.ObjectModel.ObservableCollection<string> restrictToLocations = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[6]));
            System.Collections.ObjectModel.ObservableCollection<string> restrictToTripOther = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[7]));
            bool forTodayOrTomorrow = ((bool)(inValues[8]));
            System.Collections.ObjectModel.ObservableCollection<int> restrictToFundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[9]));
            System.Collections.ObjectModel.ObservableCollection<int> restrictToPayeeFundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[10]));
            return this.BeginGetCustomersWithHintForWheresMyRide(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, restrictToLocations, restrictToTripOther, forTodayOrTomorrow, restrictToFundingSourceIds, restrictToPayeeFundingSourceIds, callback, asyncState);
        }
        
        private object[] OnEndGetCustomersWithHintForWheresMyRide(System.IAsyncResult result) {
            // The returned collection becomes the only element of the results array.
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetCustomersWithHintForWheresMyRide(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers results, error, cancellation flag and userState to
        /// GetCustomersWithHintForWheresMyRideCompleted subscribers, if there are any.
        /// </summary>
        private void OnGetCustomersWithHintForWheresMyRideCompleted(object state) {
            if ((this.GetCustomersWithHintForWheresMyRideCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersWithHintForWheresMyRideCompleted(this, new GetCustomersWithHintForWheresMyRideCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomersWithHintForWheresMyRideAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, System.Collections.ObjectModel.ObservableCollection<string> restrictToLocations, System.Collections.ObjectModel.ObservableCollection<string> restrictToTripOther, bool forTodayOrTomorrow, System.Collections.ObjectModel.ObservableCollection<int> restrictToFundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> restrictToPayeeFundingSourceIds) {
            // Short overload: passes null as userState.
            this.GetCustomersWithHintForWheresMyRideAsync(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, restrictToLocations, restrictToTripOther, forTodayOrTomorrow, restrictToFundingSourceIds, restrictToPayeeFundingSourceIds, null);
        }
        
        /// <remarks/>
        public void GetCustomersWithHintForWheresMyRideAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, System.Collections.ObjectModel.ObservableCollection<string> restrictToLocations, System.Collections.ObjectModel.ObservableCollection<string> restrictToTripOther, bool forTodayOrTomorrow, System.Collections.ObjectModel.ObservableCollection<int> restrictToFundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> restrictToPayeeFundingSourceIds, object userState) {
            // The first call creates the three delegates; later calls on the same client reuse
            // them.
            if ((this.onBeginGetCustomersWithHintForWheresMyRideDelegate == null)) {
                this.onBeginGetCustomersWithHintForWheresMyRideDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomersWithHintForWheresMyRide);
            }
            if ((this.onEndGetCustomersWithHintForWheresMyRideDelegate == null)) {
                this.onEndGetCustomersWithHintForWheresMyRideDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomersWithHintForWheresMyRide);
            }
            if ((this.onGetCustomersWithHintForWheresMyRideCompletedDelegate == null)) {
                this.onGetCustomersWithHintForWheresMyRideCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersWithHintForWheresMyRideCompleted);
            }
            // Eleven elements in signature order, so index 8 carries forTodayOrTomorrow and index
            // 10 carries restrictToPayeeFundingSourceIds.
            base.InvokeAsync(this.onBeginGetCustomersWithHintForWheresMyRideDelegate, new object[] {
                        token,
                        svClientId,
                        firstNameHint,
                        lastNameHint,
                        phoneHint,
                        policyNumberHint,
                        restrictToLocations,
                        restrictToTripOther,
                        forTodayOrTomorrow,
                        restrictToFundingSourceIds,
                        restrictToPayeeFundingSourceIds}, this.onEndGetCustomersWithHintForWheresMyRideDelegate, this.onGetCustomersWithHintForWheresMyRideCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SVModel.NSchDay GetSchDay(out string errorMessage, string token, int svClientId, string forDate, System.Guid clientId, bool includeCanceledTrips) {
            // Returns the schedule day for forDate and sets errorMessage from the reply. forDate
            // travels as a string, and this side does not parse or check it.
            return base.Channel.GetSchDay(out errorMessage, token, svClientId, forDate, clientId, includeCanceledTrips);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSchDay(string token, int svClientId, string forDate, System.Guid clientId, bool includeCanceledTrips, System.AsyncCallback callback, object asyncState) {
            // errorMessage is absent here. In the Begin/End pattern, out values belong to the End
            // call, because they exist only once the reply has arrived.
            return base.Channel.BeginGetSchDay(token, svClientId, forDate, clientId, includeCanceledTrips, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetSchDay(out string errorMessage, System.IAsyncResult result) {
            // Supplies both the NSchDay and the errorMessage out value for a call started by
            // BeginGetSchDay.
            return base.Channel.EndGetSchDay(out errorMessage, result);
        }
        
        /// <summary>
        /// Index 3 is a boxed Guid and the cast unboxes it. Index 2 is the date string, not a
        /// DateTime.
        /// </summary>
        private System.IAsyncResult OnBeginGetSchDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Guid clientId = ((System.Guid)(inValues[3]));
            bool includeCanceledTrips = ((bool)(inValues[4]));
            return this.BeginGetSchDay(token, svClientId, forDate, clientId, includeCanceledTrips, callback, asyncState);
        }
        
        private object[] OnEndGetSchDay(System.IAsyncResult result) {
            // GetDefaultValueForInitialization yields default(string), which is null. It only
            // satisfies definite assignment; EndGetSchDay overwrites it.
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            SVModel.NSchDay retVal = this.EndGetSchDay(out errorMessage, result);
            // Out values come before the return value, so e.Results[0] is errorMessage and
            // e.Results[1] is the NSchDay.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Hands the two-element results on to GetSchDayCompleted subscribers wrapped in
        /// GetSchDayCompletedEventArgs; with no subscribers nothing happens.
        /// </summary>
        private void OnGetSchDayCompleted(object state) {
            if ((this.GetSchDayCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchDayCompleted(this, new GetSchDayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSchDayAsync(string token, int svClientId, string forDate, System.Guid clientId, bool includeCanceledTrips) {
            // Forwards with a null userState.
            this.GetSchDayAsync(token, svClientId, forDate, clientId, includeCanceledTrips, null);
        }
        
        /// <remarks/>
        public void GetSchDayAsync(string token, int svClientId, string forDate, System.Guid clientId, bool includeCanceledTrips, object userState) {
            // Delegates are built once and kept in fields for reuse across GetSchDayAsync calls.
            if ((this.onBeginGetSchDayDelegate == null)) {
                this.onBeginGetSchDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetSchDay);
            }
            if ((this.onEndGetSchDayDelegate == null)) {
                this.onEndGetSchDayDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetSchDay);
            }
            if ((this.onGetSchDayCompletedDelegate == null)) {
                this.onGetSchDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchDayCompleted);
            }
            // Five inputs only: the errorMessage out value is not sent, and it reappears in the
            // results array built by OnEndGetSchDay.
            base.InvokeAsync(this.onBeginGetSchDayDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        clientId,
                        includeCanceledTrips}, this.onEndGetSchDayDelegate, this.onGetSchDayCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public string UpdateSchTrip(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Sends the trip, the customer and userName for the given day and returns the
            // service's string reply. Of the three update variants, this is the only one with no
            // out values; all three take the same six inputs.
            return base.Channel.UpdateSchTrip(token, svClientId, forDate, schTrip, updateCust, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSchTrip(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the string-returning update without waiting for the reply.
            return base.Channel.BeginUpdateSchTrip(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUpdateSchTrip(System.IAsyncResult result) {
            // Returns the string reply of a call begun by BeginUpdateSchTrip.
            return base.Channel.EndUpdateSchTrip(result);
        }
        
        /// <summary>
        /// Same six-element layout as UpdateSchTrip1 and UpdateSchTrip2: token, svClientId,
        /// forDate, schTrip, updateCust, userName at indexes 0 to 5.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSchTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[3]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateSchTrip(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateSchTrip(System.IAsyncResult result) {
            // The string reply is the only result, so it lands at e.Results[0].
            string retVal = this.EndUpdateSchTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps the results in UpdateSchTripCompletedEventArgs for subscribers.
        /// </summary>
        private void OnUpdateSchTripCompleted(object state) {
            if ((this.UpdateSchTripCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSchTripCompleted(this, new UpdateSchTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateSchTripAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Uses a null userState.
            this.UpdateSchTripAsync(token, svClientId, forDate, schTrip, updateCust, userName, null);
        }
        
        /// <remarks/>
        public void UpdateSchTripAsync(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, object userState) {
            // Lazily creates and caches the begin, end and completion delegates for UpdateSchTrip.
            if ((this.onBeginUpdateSchTripDelegate == null)) {
                this.onBeginUpdateSchTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateSchTrip);
            }
            if ((this.onEndUpdateSchTripDelegate == null)) {
                this.onEndUpdateSchTripDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateSchTrip);
            }
            if ((this.onUpdateSchTripCompletedDelegate == null)) {
                this.onUpdateSchTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSchTripCompleted);
            }
            // Argument order here must match the indexes read in OnBeginUpdateSchTrip.
            base.InvokeAsync(this.onBeginUpdateSchTripDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        schTrip,
                        updateCust,
                        userName}, this.onEndUpdateSchTripDelegate, this.onUpdateSchTripCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Guid UpdateSchTrip1(out string errorMessage, string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Same inputs as UpdateSchTrip, but the reply is a Guid together with an errorMessage
            // out value. The Guid is a value type, so it always has some value even when
            // errorMessage is set.
            return base.Channel.UpdateSchTrip1(out errorMessage, token, svClientId, forDate, schTrip, updateCust, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSchTrip1(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, System.AsyncCallback callback, object asyncState) {
            // Begin half of UpdateSchTrip1. Like the other Begin methods, it leaves out the out
            // parameter.
            return base.Channel.BeginUpdateSchTrip1(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Guid EndUpdateSchTrip1(out string errorMessage, System.IAsyncResult result) {
            // Returns the Guid and fills errorMessage once the reply for BeginUpdateSchTrip1 is
            // available.
            return base.Channel.EndUpdateSchTrip1(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks the six shared update inputs by index, exactly as OnBeginUpdateSchTrip does, but
        /// starts UpdateSchTrip1 instead.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSchTrip1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[3]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateSchTrip1(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateSchTrip1(System.IAsyncResult result) {
            // Placeholder null for the out argument; EndUpdateSchTrip1 assigns the real value.
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            System.Guid retVal = this.EndUpdateSchTrip1(out errorMessage, result);
            // Results are [errorMessage, retVal], with the Guid boxed as an object at index 1.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateSchTrip1Completed with the packed results when anyone subscribes.
        /// </summary>
        private void OnUpdateSchTrip1Completed(object state) {
            if ((this.UpdateSchTrip1Completed != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSchTrip1Completed(this, new UpdateSchTrip1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateSchTrip1Async(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Short overload passing null as userState.
            this.UpdateSchTrip1Async(token, svClientId, forDate, schTrip, updateCust, userName, null);
        }
        
        /// <remarks/>
        public void UpdateSchTrip1Async(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, object userState) {
            // Caches the three UpdateSchTrip1 delegates on first use.
            if ((this.onBeginUpdateSchTrip1Delegate == null)) {
                this.onBeginUpdateSchTrip1Delegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateSchTrip1);
            }
            if ((this.onEndUpdateSchTrip1Delegate == null)) {
                this.onEndUpdateSchTrip1Delegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateSchTrip1);
            }
            if ((this.onUpdateSchTrip1CompletedDelegate == null)) {
                this.onUpdateSchTrip1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSchTrip1Completed);
            }
            // Six inputs in the order OnBeginUpdateSchTrip1 reads them.
            base.InvokeAsync(this.onBeginUpdateSchTrip1Delegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        schTrip,
                        updateCust,
                        userName}, this.onEndUpdateSchTrip1Delegate, this.onUpdateSchTrip1CompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateSchTrip2(out string errorMsg, out string updateCalendarTripToDate, string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Returns a bool plus two out strings, errorMsg and updateCalendarTripToDate, all
            // taken from the same reply.
            return base.Channel.UpdateSchTrip2(out errorMsg, out updateCalendarTripToDate, token, svClientId, forDate, schTrip, updateCust, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSchTrip2(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName, System.AsyncCallback callback, object asyncState) {
            // Only the six inputs are passed here; both out strings arrive with EndUpdateSchTrip2.
            return base.Channel.BeginUpdateSchTrip2(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateSchTrip2(out string errorMsg, out string updateCalendarTripToDate, System.IAsyncResult result) {
            // Sets both out strings and returns the bool for a call started by
            // BeginUpdateSchTrip2.
            return base.Channel.EndUpdateSchTrip2(out errorMsg, out updateCalendarTripToDate, result);
        }
        
        /// <summary>
        /// Reads the same six-element layout as the other two update variants.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSchTrip2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[3]));
            SVModel.Customer updateCust = ((SVModel.Customer)(inValues[4]));
            string userName = ((string)(inValues[5]));
            return this.BeginUpdateSchTrip2(token, svClientId, forDate, schTrip, updateCust, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateSchTrip2(System.IAsyncResult result) {
            // Both out arguments start as default(string) and are overwritten by
            // EndUpdateSchTrip2.
            string errorMsg = base.GetDefaultValueForInitialization<string>();
            string updateCalendarTripToDate = base.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateSchTrip2(out errorMsg, out updateCalendarTripToDate, result);
            // Three-element results: e.Results[0] is errorMsg, e.Results[1] is
            // updateCalendarTripToDate, and e.Results[2] is the boxed bool.
            return new object[] {
                    errorMsg,
                    updateCalendarTripToDate,
                    retVal};
        }
        
        /// <summary>
        /// Wraps the three results in UpdateSchTrip2CompletedEventArgs and raises
        /// UpdateSchTrip2Completed if it has subscribers.
        /// </summary>
        private void OnUpdateSchTrip2Completed(object state) {
            if ((this.UpdateSchTrip2Completed != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSchTrip2Completed(this, new UpdateSchTrip2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateSchTrip2Async(string token, int svClientId, string forDate, SVModel.NSchTrip schTrip, SVModel.Customer updateCust, string userName) {
            // Forwards to the overload that takes userState, passing null.
            this.UpdateSchTrip2Async(token, svClientId, forDate, schTrip, updateCust, userName, null);
        }
    }
}
