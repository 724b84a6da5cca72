/*
 * Wraps the IService1 operations for work roles, customers, trips, GPS and run ids on the client
 * proxy. Each operation is offered as a Begin/End pair and as an event-based ...Async call, and
 * most are also offered as a blocking call. The blocking and Begin/End forms go straight to the
 * channel. An ...Async call packs its arguments into an object array and hands them to
 * ClientBase.InvokeAsync, which runs the matching OnBegin adapter, then the OnEnd adapter once the
 * reply arrives, and finally posts the OnCompleted handler that raises the public ...Completed
 * event. The adapter delegates are created on first use and cached per client instance.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUpdatedRunIds(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstractList, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel and returns at once. The IAsyncResult it returns must
            // later be passed to EndGetUpdatedRunIds. callback runs when the reply or a failure
            // arrives, and asyncState comes back unchanged on the IAsyncResult.
            return base.Channel.BeginGetUpdatedRunIds(token, svClientId, runAbstractList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetUpdatedRunIds(System.IAsyncResult result) {
            // Completes a call started by BeginGetUpdatedRunIds and yields the list of ids. A
            // service fault or communication failure is thrown from this call, not from Begin.
            return base.Channel.EndGetUpdatedRunIds(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this adapter with the array built in GetUpdatedRunIdsAsync. It unpacks
        /// the untyped values by position and starts the typed Begin call. Positions 0, 1 and 2
        /// must match the order in which that array was filled. Unboxing inValues[1] needs a boxed
        /// int exactly, or it throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetUpdatedRunIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstractList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract>)(inValues[2]));
            return this.BeginGetUpdatedRunIds(token, svClientId, runAbstractList, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this when the operation finishes. The single return value is wrapped
        /// in a one-element array, which becomes the Results of the completion args. If
        /// EndGetUpdatedRunIds throws, InvokeAsync records the exception as the Error and no
        /// results are produced.
        /// </summary>
        private object[] OnEndGetUpdatedRunIds(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<int> retVal = this.EndGetUpdatedRunIds(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SynchronizationContext that was current when GetUpdatedRunIdsAsync was
        /// called, so handlers run on the caller's context, for example a UI thread. state is the
        /// InvokeAsyncCompletedEventArgs that InvokeAsync built.
        /// </summary>
        private void OnGetUpdatedRunIdsCompleted(object state) {
            // With no subscribers, the result and any error of the call are dropped without
            // notice.
            if ((this.GetUpdatedRunIdsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Re-wraps the generic args in the operation's typed args. Results, Error,
                // Cancelled and UserState pass through unchanged, so a handler must check Error
                // before reading the result.
                this.GetUpdatedRunIdsCompleted(this, new GetUpdatedRunIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUpdatedRunIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstractList) {
            // Passes null as userState, so handlers of this call see a null UserState and cannot
            // tell overlapping calls apart by it.
            this.GetUpdatedRunIdsAsync(token, svClientId, runAbstractList, null);
        }
        
        /// <remarks/>
        public void GetUpdatedRunIdsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.RunAbstract> runAbstractList, object userState) {
            // Each of the three adapter delegates is created on the first call and kept in a
            // field, so later calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetUpdatedRunIdsDelegate == null)) {
                this.onBeginGetUpdatedRunIdsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetUpdatedRunIds);
            }
            if ((this.onEndGetUpdatedRunIdsDelegate == null)) {
                this.onEndGetUpdatedRunIdsDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetUpdatedRunIds);
            }
            if ((this.onGetUpdatedRunIdsCompletedDelegate == null)) {
                this.onGetUpdatedRunIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUpdatedRunIdsCompleted);
            }
            // Returns at once. InvokeAsync runs OnBeginGetUpdatedRunIds with this array, then
            // OnEndGetUpdatedRunIds when the call completes, then posts
            // OnGetUpdatedRunIdsCompleted with userState. The element order here is the order the
            // Begin adapter reads.
            base.InvokeAsync(this.onBeginGetUpdatedRunIdsDelegate, new object[] {
                        token,
                        svClientId,
                        runAbstractList}, this.onEndGetUpdatedRunIdsDelegate, this.onGetUpdatedRunIdsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service replies and returns the sv_Service it sends back. Faults are
        /// thrown from this call.
        /// </summary>
        public CymeVel.SVServiceReference.sv_Service UnperformEvent(string token, int svClientId, int serviceId, string userName) {
            return base.Channel.UnperformEvent(token, svClientId, serviceId, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnperformEvent(string token, int svClientId, int serviceId, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts UnperformEvent without blocking. The four operation arguments go to the
            // channel in the same order as in the blocking call.
            return base.Channel.BeginUnperformEvent(token, svClientId, serviceId, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CymeVel.SVServiceReference.sv_Service EndUnperformEvent(System.IAsyncResult result) {
            // Finishes a pending UnperformEvent. The result argument must be the IAsyncResult
            // returned by BeginUnperformEvent.
            return base.Channel.EndUnperformEvent(result);
        }
        
        /// <summary>
        /// Reads four positions: strings at 0 and 3, ints at 1 and 2. Example: the array { token,
        /// 5, 12, userName } becomes svClientId 5 and serviceId 12. If the two ints were swapped in
        /// UnperformEventAsync, the wrong ids would reach the service without any error.
        /// </summary>
        private System.IAsyncResult OnBeginUnperformEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int serviceId = ((int)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUnperformEvent(token, svClientId, serviceId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Produces the one-element result array for UnperformEventCompletedEventArgs. If the call
        /// failed, End throws here and InvokeAsync turns that into the Error.
        /// </summary>
        private object[] OnEndUnperformEvent(System.IAsyncResult result) {
            CymeVel.SVServiceReference.sv_Service retVal = this.EndUnperformEvent(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises UnperformEventCompleted on the context captured by UnperformEventAsync, if anyone
        /// has subscribed.
        /// </summary>
        private void OnUnperformEventCompleted(object state) {
            if ((this.UnperformEventCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UnperformEventCompleted(this, new UnperformEventCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UnperformEventAsync(string token, int svClientId, int serviceId, string userName) {
            // Forwards with a null userState.
            this.UnperformEventAsync(token, svClientId, serviceId, userName, null);
        }
        
        /// <remarks/>
        public void UnperformEventAsync(string token, int svClientId, int serviceId, string userName, object userState) {
            // Creates the three UnperformEvent adapters on first use and reuses them on every
            // later call on this client.
            if ((this.onBeginUnperformEventDelegate == null)) {
                this.onBeginUnperformEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUnperformEvent);
            }
            if ((this.onEndUnperformEventDelegate == null)) {
                this.onEndUnperformEventDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUnperformEvent);
            }
            if ((this.onUnperformEventCompletedDelegate == null)) {
                this.onUnperformEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnperformEventCompleted);
            }
            // The array order token, svClientId, serviceId, userName is the contract with
            // OnBeginUnperformEvent.
            base.InvokeAsync(this.onBeginUnperformEventDelegate, new object[] {
                        token,
                        svClientId,
                        serviceId,
                        userName}, this.onEndUnperformEventDelegate, this.onUnperformEventCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards all eight search arguments to the channel unchanged, in order. How empty or
        /// null hints and fundingSourceId are treated is decided by the service, not here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetCustomersWithHint(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive) {
            return base.Channel.GetCustomersWithHint(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomersWithHint(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, System.AsyncCallback callback, object asyncState) {
            // The Begin form takes the same eight arguments, followed by the callback and state.
            return base.Channel.BeginGetCustomersWithHint(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetCustomersWithHint(System.IAsyncResult result) {
            // Returns the customer collection of a completed BeginGetCustomersWithHint, or throws
            // the failure of that call.
            return base.Channel.EndGetCustomersWithHint(result);
        }
        
        /// <summary>
        /// Unpacks eight positions. The four hint strings are at 2 to 5, fundingSourceId unboxes as
        /// int at 6, and includeInactive unboxes as bool at 7. A null hint string casts fine, but a
        /// missing int or bool would throw during unboxing.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomersWithHint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string firstNameHint = ((string)(inValues[2]));
            string lastNameHint = ((string)(inValues[3]));
            string phoneHint = ((string)(inValues[4]));
            string policyNumberHint = ((string)(inValues[5]));
            int fundingSourceId = ((int)(inValues[6]));
            bool includeInactive = ((bool)(inValues[7]));
            return this.BeginGetCustomersWithHint(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection as element 0 of the result array.
        /// </summary>
        private object[] OnEndGetCustomersWithHint(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetCustomersWithHint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Typed completion for the hint search. It is skipped entirely when
        /// GetCustomersWithHintCompleted has no handlers.
        /// </summary>
        private void OnGetCustomersWithHintCompleted(object state) {
            if ((this.GetCustomersWithHintCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersWithHintCompleted(this, new GetCustomersWithHintCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomersWithHintAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive) {
            // Null userState overload of the hint search.
            this.GetCustomersWithHintAsync(token, svClientId, firstNameHint, lastNameHint, phoneHint, policyNumberHint, fundingSourceId, includeInactive, null);
        }
        
        /// <remarks/>
        public void GetCustomersWithHintAsync(string token, int svClientId, string firstNameHint, string lastNameHint, string phoneHint, string policyNumberHint, int fundingSourceId, bool includeInactive, object userState) {
            // The hint-search adapters are created lazily and then cached for the life of this
            // client instance.
            if ((this.onBeginGetCustomersWithHintDelegate == null)) {
                this.onBeginGetCustomersWithHintDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomersWithHint);
            }
            if ((this.onEndGetCustomersWithHintDelegate == null)) {
                this.onEndGetCustomersWithHintDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomersWithHint);
            }
            if ((this.onGetCustomersWithHintCompletedDelegate == null)) {
                this.onGetCustomersWithHintCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersWithHintCompleted);
            }
            // Eight values go into the array, in the exact order OnBeginGetCustomersWithHint reads
            // them back. Adding a parameter means changing both places together.
            base.InvokeAsync(this.onBeginGetCustomersWithHintDelegate, new object[] {
                        token,
                        svClientId,
                        firstNameHint,
                        lastNameHint,
                        phoneHint,
                        policyNumberHint,
                        fundingSourceId,
                        includeInactive}, this.onEndGetCustomersWithHintDelegate, this.onGetCustomersWithHintCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the customer collection for the given token and svClientId.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> GetCustomers(string token, int svClientId) {
            return base.Channel.GetCustomers(token, svClientId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomers(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of GetCustomers. Pair it with EndGetCustomers.
            return base.Channel.BeginGetCustomers(token, svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> EndGetCustomers(System.IAsyncResult result) {
            // Ends GetCustomers and returns its collection.
            return base.Channel.EndGetCustomers(result);
        }
        
        /// <summary>
        /// Two positions: the token string at 0 and the svClientId int at 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetCustomers(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array holding the customer collection.
        /// </summary>
        private object[] OnEndGetCustomers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> retVal = this.EndGetCustomers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the generic completion args to GetCustomersCompleted handlers as
        /// GetCustomersCompletedEventArgs.
        /// </summary>
        private void OnGetCustomersCompleted(object state) {
            if ((this.GetCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersCompleted(this, new GetCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomersAsync(string token, int svClientId) {
            // userState defaults to null.
            this.GetCustomersAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetCustomersAsync(string token, int svClientId, object userState) {
            // Same lazy caching of the Begin, End and completion delegates as the other
            // operations, held in GetCustomers-specific fields.
            if ((this.onBeginGetCustomersDelegate == null)) {
                this.onBeginGetCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomers);
            }
            if ((this.onEndGetCustomersDelegate == null)) {
                this.onEndGetCustomersDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomers);
            }
            if ((this.onGetCustomersCompletedDelegate == null)) {
                this.onGetCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersCompleted);
            }
            // Packs token and svClientId for OnBeginGetCustomers.
            base.InvokeAsync(this.onBeginGetCustomersDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetCustomersDelegate, this.onGetCustomersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks and returns the single Customer the service sends for customerId.
        /// </summary>
        public SVModel.Customer GetCustomerFromMRMSById(string token, int svClientId, int customerId) {
            return base.Channel.GetCustomerFromMRMSById(token, svClientId, customerId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerFromMRMSById(string token, int svClientId, int customerId, System.AsyncCallback callback, object asyncState) {
            // Begins GetCustomerFromMRMSById. customerId is the third operation argument, after
            // token and svClientId.
            return base.Channel.BeginGetCustomerFromMRMSById(token, svClientId, customerId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.Customer EndGetCustomerFromMRMSById(System.IAsyncResult result) {
            // Ends GetCustomerFromMRMSById and returns its Customer.
            return base.Channel.EndGetCustomerFromMRMSById(result);
        }
        
        /// <summary>
        /// Positions 1 and 2 are both ints, so a swapped order in the Async method would compile
        /// and run but send svClientId as customerId and customerId as svClientId.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomerFromMRMSById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            return this.BeginGetCustomerFromMRMSById(token, svClientId, customerId, callback, asyncState);
        }
        
        /// <summary>
        /// The returned Customer becomes the only result element.
        /// </summary>
        private object[] OnEndGetCustomerFromMRMSById(System.IAsyncResult result) {
            SVModel.Customer retVal = this.EndGetCustomerFromMRMSById(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCustomerFromMRMSByIdCompleted when it has handlers. The Customer is reached
        /// through the typed args built from e.Results.
        /// </summary>
        private void OnGetCustomerFromMRMSByIdCompleted(object state) {
            if ((this.GetCustomerFromMRMSByIdCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerFromMRMSByIdCompleted(this, new GetCustomerFromMRMSByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCustomerFromMRMSByIdAsync(string token, int svClientId, int customerId) {
            // Calls the userState overload with null.
            this.GetCustomerFromMRMSByIdAsync(token, svClientId, customerId, null);
        }
        
        /// <remarks/>
        public void GetCustomerFromMRMSByIdAsync(string token, int svClientId, int customerId, object userState) {
            // Creates the three delegates the first time this operation is called asynchronously
            // on this client.
            if ((this.onBeginGetCustomerFromMRMSByIdDelegate == null)) {
                this.onBeginGetCustomerFromMRMSByIdDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetCustomerFromMRMSById);
            }
            if ((this.onEndGetCustomerFromMRMSByIdDelegate == null)) {
                this.onEndGetCustomerFromMRMSByIdDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetCustomerFromMRMSById);
            }
            if ((this.onGetCustomerFromMRMSByIdCompletedDelegate == null)) {
                this.onGetCustomerFromMRMSByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerFromMRMSByIdCompleted);
            }
            // Array order token, svClientId, customerId, matching the reads in
            // OnBeginGetCustomerFromMRMSById.
            base.InvokeAsync(this.onBeginGetCustomerFromMRMSByIdDelegate, new object[] {
                        token,
                        svClientId,
                        customerId}, this.onEndGetCustomerFromMRMSByIdDelegate, this.onGetCustomerFromMRMSByIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the string the service produces for token and value.
        /// </summary>
        public string GetData(string token, int value) {
            return base.Channel.GetData(token, value);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetData(string token, int value, System.AsyncCallback callback, object asyncState) {
            // Starts GetData on the channel.
            return base.Channel.BeginGetData(token, value, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetData(System.IAsyncResult result) {
            // Finishes GetData and returns its string.
            return base.Channel.EndGetData(result);
        }
        
        /// <summary>
        /// Unpacks the token at 0 and value at 1 (an int).
        /// </summary>
        private System.IAsyncResult OnBeginGetData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int value = ((int)(inValues[1]));
            return this.BeginGetData(token, value, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string result, which may be null, as element 0.
        /// </summary>
        private object[] OnEndGetData(System.IAsyncResult result) {
            string retVal = this.EndGetData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers GetData's outcome to GetDataCompleted handlers on the captured context.
        /// </summary>
        private void OnGetDataCompleted(object state) {
            if ((this.GetDataCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataCompleted(this, new GetDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDataAsync(string token, int value) {
            // Null userState overload.
            this.GetDataAsync(token, value, null);
        }
        
        /// <remarks/>
        public void GetDataAsync(string token, int value, object userState) {
            // Lazy creation of the GetData adapters, reused on later calls.
            if ((this.onBeginGetDataDelegate == null)) {
                this.onBeginGetDataDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetData);
            }
            if ((this.onEndGetDataDelegate == null)) {
                this.onEndGetDataDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetData);
            }
            if ((this.onGetDataCompletedDelegate == null)) {
                this.onGetDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataCompleted);
            }
            // token and value are packed in the order OnBeginGetData expects.
            base.InvokeAsync(this.onBeginGetDataDelegate, new object[] {
                        token,
                        value}, this.onEndGetDataDelegate, this.onGetDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with an out parameter first. The bool result and errorMsg both come from
        /// the service reply.
        /// </summary>
        public bool UpdateWorkerRoleTask(out string errorMsg, string token, int svClientId, SVModel.WorkerRoleTask task) {
            return base.Channel.UpdateWorkerRoleTask(out errorMsg, token, svClientId, task);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateWorkerRoleTask(string token, int svClientId, SVModel.WorkerRoleTask task, System.AsyncCallback callback, object asyncState) {
            // The Begin form has no errorMsg. Out values exist only once the call completes, so
            // they are returned by EndUpdateWorkerRoleTask.
            return base.Channel.BeginUpdateWorkerRoleTask(token, svClientId, task, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateWorkerRoleTask(out string errorMsg, System.IAsyncResult result) {
            // Returns the bool and fills errorMsg from the completed call.
            return base.Channel.EndUpdateWorkerRoleTask(out errorMsg, result);
        }
        
        /// <summary>
        /// Three positions: token, the svClientId int and the WorkerRoleTask object, cast by
        /// reference.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateWorkerRoleTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.WorkerRoleTask task = ((SVModel.WorkerRoleTask)(inValues[2]));
            return this.BeginUpdateWorkerRoleTask(token, svClientId, task, callback, asyncState);
        }
        
        /// <summary>
        /// errorMsg is set to null before the call, and End assigns the value from the reply.
        /// </summary>
        private object[] OnEndUpdateWorkerRoleTask(System.IAsyncResult result) {
            string errorMsg = null;
            bool retVal = this.EndUpdateWorkerRoleTask(out errorMsg, result);
            // Out values come first and the return value last: errorMsg is element 0 and retVal
            // element 1. Whatever reads e.Results relies on this order.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateWorkerRoleTaskCompleted with both the message and the bool, carried in the
        /// two-element Results.
        /// </summary>
        private void OnUpdateWorkerRoleTaskCompleted(object state) {
            if ((this.UpdateWorkerRoleTaskCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateWorkerRoleTaskCompleted(this, new UpdateWorkerRoleTaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateWorkerRoleTaskAsync(string token, int svClientId, SVModel.WorkerRoleTask task) {
            // Forwards with null userState.
            this.UpdateWorkerRoleTaskAsync(token, svClientId, task, null);
        }
        
        /// <remarks/>
        public void UpdateWorkerRoleTaskAsync(string token, int svClientId, SVModel.WorkerRoleTask task, object userState) {
            // Builds and caches the UpdateWorkerRoleTask adapter delegates on first use.
            if ((this.onBeginUpdateWorkerRoleTaskDelegate == null)) {
                this.onBeginUpdateWorkerRoleTaskDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginUpdateWorkerRoleTask);
            }
            if ((this.onEndUpdateWorkerRoleTaskDelegate == null)) {
                this.onEndUpdateWorkerRoleTaskDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndUpdateWorkerRoleTask);
            }
            if ((this.onUpdateWorkerRoleTaskCompletedDelegate == null)) {
                this.onUpdateWorkerRoleTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateWorkerRoleTaskCompleted);
            }
            // Only the three in-arguments are packed. errorMsg is an output, so it is not part of
            // inValues.
            base.InvokeAsync(this.onBeginUpdateWorkerRoleTaskDelegate, new object[] {
                        token,
                        svClientId,
                        task}, this.onEndUpdateWorkerRoleTaskDelegate, this.onUpdateWorkerRoleTaskCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of all worker role tasks. The token is the only argument.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.WorkerRoleTask> GetWorkRolesTasks(string token) {
            return base.Channel.GetWorkRolesTasks(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWorkRolesTasks(string token, System.AsyncCallback callback, object asyncState) {
            // Begins GetWorkRolesTasks with only the token plus callback and state.
            return base.Channel.BeginGetWorkRolesTasks(token, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.WorkerRoleTask> EndGetWorkRolesTasks(System.IAsyncResult result) {
            // Ends GetWorkRolesTasks and returns the task collection.
            return base.Channel.EndGetWorkRolesTasks(result);
        }
        
        /// <summary>
        /// The inValues array has one element, the token at position 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetWorkRolesTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginGetWorkRolesTasks(token, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array holding the task collection.
        /// </summary>
        private object[] OnEndGetWorkRolesTasks(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.WorkerRoleTask> retVal = this.EndGetWorkRolesTasks(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Typed completion for GetWorkRolesTasks, skipped when no handler is attached.
        /// </summary>
        private void OnGetWorkRolesTasksCompleted(object state) {
            if ((this.GetWorkRolesTasksCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkRolesTasksCompleted(this, new GetWorkRolesTasksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetWorkRolesTasksAsync(string token) {
            // userState is null in this overload.
            this.GetWorkRolesTasksAsync(token, null);
        }
        
        /// <remarks/>
        public void GetWorkRolesTasksAsync(string token, object userState) {
            // Caches the GetWorkRolesTasks delegates after their first creation.
            if ((this.onBeginGetWorkRolesTasksDelegate == null)) {
                this.onBeginGetWorkRolesTasksDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetWorkRolesTasks);
            }
            if ((this.onEndGetWorkRolesTasksDelegate == null)) {
                this.onEndGetWorkRolesTasksDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetWorkRolesTasks);
            }
            if ((this.onGetWorkRolesTasksCompletedDelegate == null)) {
                this.onGetWorkRolesTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkRolesTasksCompleted);
            }
            // A one-element array holding just the token.
            base.InvokeAsync(this.onBeginGetWorkRolesTasksDelegate, new object[] {
                        token}, this.onEndGetWorkRolesTasksDelegate, this.onGetWorkRolesTasksCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking GPS query. fromDateTime and toDateTime are strings passed through without any
        /// parsing or checking here, so the date format is up to the caller and the service.
        /// errorString is an out value from the reply.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> GetGPS(out string errorString, string token, int svClientId, int vehicleId, int employeeId, string fromDateTime, string toDateTime) {
            return base.Channel.GetGPS(out errorString, token, svClientId, vehicleId, employeeId, fromDateTime, toDateTime);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGPS(string token, int svClientId, int vehicleId, int employeeId, string fromDateTime, string toDateTime, System.AsyncCallback callback, object asyncState) {
            // Begins the GPS query with the six in-arguments. errorString only appears at End.
            return base.Channel.BeginGetGPS(token, svClientId, vehicleId, employeeId, fromDateTime, toDateTime, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> EndGetGPS(out string errorString, System.IAsyncResult result) {
            // Completes the GPS query, filling errorString and returning the collection of pings.
            return base.Channel.EndGetGPS(out errorString, result);
        }
        
        /// <summary>
        /// Six positions: token at 0, three ints at 1 to 3 (svClientId, vehicleId, employeeId), and
        /// the two date strings at 4 and 5. Swapping vehicleId and employeeId would not fail any
        /// cast.
        /// </summary>
        private System.IAsyncResult OnBeginGetGPS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int vehicleId = ((int)(inValues[2]));
            int employeeId = ((int)(inValues[3]));
            string fromDateTime = ((string)(inValues[4]));
            string toDateTime = ((string)(inValues[5]));
            return this.BeginGetGPS(token, svClientId, vehicleId, employeeId, fromDateTime, toDateTime, callback, asyncState);
        }
        
        /// <summary>
        /// errorString starts as null and is assigned by EndGetGPS.
        /// </summary>
        private object[] OnEndGetGPS(System.IAsyncResult result) {
            string errorString = null;
            System.Collections.ObjectModel.ObservableCollection<SVModel.GPSPing> retVal = this.EndGetGPS(out errorString, result);
            // The results are errorString first, then the ping collection, the same
            // out-before-return order used for UpdateWorkerRoleTask.
            return new object[] {
                    errorString,
                    retVal};
        }
        
        /// <summary>
        /// Passes the two-element results to GetGPSCompleted handlers.
        /// </summary>
        private void OnGetGPSCompleted(object state) {
            if ((this.GetGPSCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGPSCompleted(this, new GetGPSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetGPSAsync(string token, int svClientId, int vehicleId, int employeeId, string fromDateTime, string toDateTime) {
            // Forwards all six arguments with a null userState.
            this.GetGPSAsync(token, svClientId, vehicleId, employeeId, fromDateTime, toDateTime, null);
        }
        
        /// <remarks/>
        public void GetGPSAsync(string token, int svClientId, int vehicleId, int employeeId, string fromDateTime, string toDateTime, object userState) {
            // GPS adapter delegates are created once per client and reused.
            if ((this.onBeginGetGPSDelegate == null)) {
                this.onBeginGetGPSDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetGPS);
            }
            if ((this.onEndGetGPSDelegate == null)) {
                this.onEndGetGPSDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetGPS);
            }
            if ((this.onGetGPSCompletedDelegate == null)) {
                this.onGetGPSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGPSCompleted);
            }
            // The six values are packed in the same order OnBeginGetGPS unpacks them.
            base.InvokeAsync(this.onBeginGetGPSDelegate, new object[] {
                        token,
                        svClientId,
                        vehicleId,
                        employeeId,
                        fromDateTime,
                        toDateTime}, this.onEndGetGPSDelegate, this.onGetGPSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking schedule change for one trip, identified by tripGUID. msg is an out value and
        /// the bool is the service's result. dowTemplate and the date strings go to the service as
        /// given.
        /// </summary>
        public bool CalendarTripSchChange(out string msg, string token, int svClientId, System.Guid tripGUID, string dowTemplate, string fromDate, string toDate, string userName) {
            return base.Channel.CalendarTripSchChange(out msg, token, svClientId, tripGUID, dowTemplate, fromDate, toDate, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCalendarTripSchChange(string token, int svClientId, System.Guid tripGUID, string dowTemplate, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts CalendarTripSchChange with its seven in-arguments. msg is returned by End.
            return base.Channel.BeginCalendarTripSchChange(token, svClientId, tripGUID, dowTemplate, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCalendarTripSchChange(out string msg, System.IAsyncResult result) {
            // Finishes the schedule change, returning the bool and setting msg.
            return base.Channel.EndCalendarTripSchChange(out msg, result);
        }
        
        /// <summary>
        /// Seven positions. tripGUID at 2 is a boxed Guid, which must unbox as Guid exactly. The
        /// strings are at 3 to 6 and the svClientId int is at 1.
        /// </summary>
        private System.IAsyncResult OnBeginCalendarTripSchChange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            string dowTemplate = ((string)(inValues[3]));
            string fromDate = ((string)(inValues[4]));
            string toDate = ((string)(inValues[5]));
            string userName = ((string)(inValues[6]));
            return this.BeginCalendarTripSchChange(token, svClientId, tripGUID, dowTemplate, fromDate, toDate, userName, callback, asyncState);
        }
        
        /// <summary>
        /// msg is initialised to null and filled by EndCalendarTripSchChange.
        /// </summary>
        private object[] OnEndCalendarTripSchChange(System.IAsyncResult result) {
            string msg = null;
            bool retVal = this.EndCalendarTripSchChange(out msg, result);
            // msg is element 0 and the bool is element 1, following the out-before-return
            // ordering.
            return new object[] {
                    msg,
                    retVal};
        }
        
        /// <summary>
        /// Raises CalendarTripSchChangeCompleted with the message, the result, any error and the
        /// caller's userState.
        /// </summary>
        private void OnCalendarTripSchChangeCompleted(object state) {
            if ((this.CalendarTripSchChangeCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.CalendarTripSchChangeCompleted(this, new CalendarTripSchChangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CalendarTripSchChangeAsync(string token, int svClientId, System.Guid tripGUID, string dowTemplate, string fromDate, string toDate, string userName) {
            // Calls the full overload with null userState.
            this.CalendarTripSchChangeAsync(token, svClientId, tripGUID, dowTemplate, fromDate, toDate, userName, null);
        }
        
        /// <remarks/>
        public void CalendarTripSchChangeAsync(string token, int svClientId, System.Guid tripGUID, string dowTemplate, string fromDate, string toDate, string userName, object userState) {
            // Lazily creates and caches the three CalendarTripSchChange adapters on this client
            // instance.
            if ((this.onBeginCalendarTripSchChangeDelegate == null)) {
                this.onBeginCalendarTripSchChangeDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginCalendarTripSchChange);
            }
            if ((this.onEndCalendarTripSchChangeDelegate == null)) {
                this.onEndCalendarTripSchChangeDelegate = new System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.EndOperationDelegate(this.OnEndCalendarTripSchChange);
            }
            if ((this.onCalendarTripSchChangeCompletedDelegate == null)) {
                this.onCalendarTripSchChangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCalendarTripSchChangeCompleted);
            }
            // The array order token, svClientId, tripGUID, dowTemplate, fromDate, toDate, userName
            // must stay aligned with the positions read in OnBeginCalendarTripSchChange.
            base.InvokeAsync(this.onBeginCalendarTripSchChangeDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID,
                        dowTemplate,
                        fromDate,
                        toDate,
                        userName}, this.onEndCalendarTripSchChangeDelegate, this.onCalendarTripSchChangeCompletedDelegate, userState);
        }
    }
}
