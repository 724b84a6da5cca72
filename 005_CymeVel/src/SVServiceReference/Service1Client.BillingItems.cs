/*
 * Exposes the billing-item, funding-source and funding-source billing-item operations of IService1
 * on the Service1Client proxy in three forms: blocking calls, Begin/End pairs and event-based
 * XxxAsync calls. Every blocking call and every Begin/End pair forwards straight to base.Channel.
 * Each full XxxAsync overload builds three delegates on first use, packs its arguments into an
 * object array and passes them to ClientBase.InvokeAsync. InvokeAsync then calls the OnBegin
 * method, which unpacks the array and starts the call. It next calls the OnEnd method, which
 * finishes the call and packs the results into an object array, and finally the OnCompleted
 * method, which raises the matching Completed event. Array positions tie each operation's three
 * methods together, so moving an argument or result in one method means moving it in the others.
 */
namespace CymeVel.SVServiceReference {
    /// <remarks/>
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBillingItems(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel and returns its IAsyncResult without waiting for the
            // reply. The caller must later pass that same IAsyncResult to EndGetBillingItems to
            // get the collection or to see any fault.
            return base.Channel.BeginGetBillingItems(token, svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> EndGetBillingItems(System.IAsyncResult result) {
            // Blocks until the call started by BeginGetBillingItems finishes, then returns the
            // channel's ObservableCollection of BillingItem. A fault from the service is thrown
            // here, not in Begin.
            return base.Channel.EndGetBillingItems(result);
        }
        
        /// <summary>
        /// Adapter that InvokeAsync calls with the array built in GetBillingItemsAsync. Index 0
        /// must be the token string and index 1 the boxed client id. For example, {"t", 7} becomes
        /// token "t" and svClientId 7.
        /// </summary>
        private System.IAsyncResult OnBeginGetBillingItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing to int needs inValues[1] to hold a boxed int. A null there throws
            // NullReferenceException, and a boxed long throws InvalidCastException.
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetBillingItems(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetBillingItems(System.IAsyncResult result) {
            // Runs once the channel call completes. An exception from EndGetBillingItems is caught
            // by InvokeAsync and reported as the Error of the completed event args, so it does not
            // propagate to the caller.
            System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> retVal = this.EndGetBillingItems(result);
            // This one-element array becomes e.Results in the completion callback, so the
            // collection sits at index 0.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync invokes with an InvokeAsyncCompletedEventArgs as
        /// state. It rewraps Results, Error, Cancelled and UserState into
        /// GetBillingItemsCompletedEventArgs for subscribers.
        /// </summary>
        private void OnGetBillingItemsCompleted(object state) {
            // With no subscriber attached, the result and any error of this call are dropped here.
            if ((this.GetBillingItemsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBillingItemsCompleted(this, new GetBillingItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBillingItemsAsync(string token, int svClientId) {
            // Forwards with a null userState, so subscribers see a null UserState and cannot tell
            // overlapping calls made through this overload apart by it.
            this.GetBillingItemsAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetBillingItemsAsync(string token, int svClientId, object userState) {
            // The three delegates are created on the first call and kept in fields. Later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetBillingItemsDelegate == null)) {
                this.onBeginGetBillingItemsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetBillingItems);
            }
            if ((this.onEndGetBillingItemsDelegate == null)) {
                this.onEndGetBillingItemsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetBillingItems);
            }
            if ((this.onGetBillingItemsCompletedDelegate == null)) {
                this.onGetBillingItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBillingItemsCompleted);
            }
            // The argument order in this array must match the indexes read back in
            // OnBeginGetBillingItems. userState travels untouched to the completed event's
            // UserState.
            base.InvokeAsync(this.onBeginGetBillingItemsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetBillingItemsDelegate, this.onGetBillingItemsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateBillingItem(string token, int svClientId, SVModel.BillingItem bi) {
            // Blocks until the service replies. Nothing is returned, so the only sign of failure
            // is an exception.
            base.Channel.UpdateBillingItem(token, svClientId, bi);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateBillingItem(string token, int svClientId, SVModel.BillingItem bi, System.AsyncCallback callback, object asyncState) {
            // Sends the BillingItem along with token and client id and returns at once. The
            // outcome is known only after EndUpdateBillingItem.
            return base.Channel.BeginUpdateBillingItem(token, svClientId, bi, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateBillingItem(System.IAsyncResult result) {
            // Even with no return value, End must be called with the Begin result, because this is
            // where the call finishes and any fault is thrown.
            base.Channel.EndUpdateBillingItem(result);
        }
        
        /// <summary>
        /// Unpacks the three-slot array from UpdateBillingItemAsync. Index 2 is cast to
        /// BillingItem, so a null entry passes through as null while an object of another type
        /// throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.BillingItem bi = ((SVModel.BillingItem)(inValues[2]));
            return this.BeginUpdateBillingItem(token, svClientId, bi, callback, asyncState);
        }
        
        private object[] OnEndUpdateBillingItem(System.IAsyncResult result) {
            // End is called only to finish the call and raise any error. Returning null leaves
            // Results empty, and OnUpdateBillingItemCompleted never reads Results.
            this.EndUpdateBillingItem(result);
            return null;
        }
        
        private void OnUpdateBillingItemCompleted(object state) {
            if ((this.UpdateBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs suffice because the operation returns nothing.
                // Subscribers learn the outcome from Error and Cancelled alone.
                this.UpdateBillingItemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateBillingItemAsync(string token, int svClientId, SVModel.BillingItem bi) {
            this.UpdateBillingItemAsync(token, svClientId, bi, null);
        }
        
        /// <remarks/>
        public void UpdateBillingItemAsync(string token, int svClientId, SVModel.BillingItem bi, object userState) {
            // Same lazy, once-only delegate setup as GetBillingItemsAsync, with separate fields
            // for this operation.
            if ((this.onBeginUpdateBillingItemDelegate == null)) {
                this.onBeginUpdateBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateBillingItem);
            }
            if ((this.onEndUpdateBillingItemDelegate == null)) {
                this.onEndUpdateBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateBillingItem);
            }
            if ((this.onUpdateBillingItemCompletedDelegate == null)) {
                this.onUpdateBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateBillingItemCompleted);
            }
            // Three-slot array in token, svClientId, bi order. OnBeginUpdateBillingItem reads it
            // back by those indexes.
            base.InvokeAsync(this.onBeginUpdateBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        bi}, this.onEndUpdateBillingItemDelegate, this.onUpdateBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateFundingSource(string token, int svClientId, SVModel.FundingSource fs, string userName) {
            // Sends the FundingSource together with userName after the token and client id.
            // Nothing is returned, so failure shows only as an exception.
            base.Channel.UpdateFundingSource(token, svClientId, fs, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateFundingSource(string token, int svClientId, SVModel.FundingSource fs, string userName, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult at once. EndUpdateFundingSource must later
            // receive it to finish the call.
            return base.Channel.BeginUpdateFundingSource(token, svClientId, fs, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateFundingSource(System.IAsyncResult result) {
            // Finishes the call and throws any fault the service reported. There is no value to
            // return.
            base.Channel.EndUpdateFundingSource(result);
        }
        
        /// <summary>
        /// Unpacks a four-slot array: index 2 is the FundingSource and index 3 the userName. Both
        /// are reference casts, so nulls pass through unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.FundingSource fs = ((SVModel.FundingSource)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateFundingSource(token, svClientId, fs, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateFundingSource(System.IAsyncResult result) {
            // Returning null means the completed event carries no Results, which matches the plain
            // AsyncCompletedEventArgs built in OnUpdateFundingSourceCompleted.
            this.EndUpdateFundingSource(result);
            return null;
        }
        
        private void OnUpdateFundingSourceCompleted(object state) {
            if ((this.UpdateFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState reach subscribers, because this operation
                // produces no value.
                this.UpdateFundingSourceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateFundingSourceAsync(string token, int svClientId, SVModel.FundingSource fs, string userName) {
            this.UpdateFundingSourceAsync(token, svClientId, fs, userName, null);
        }
        
        /// <remarks/>
        public void UpdateFundingSourceAsync(string token, int svClientId, SVModel.FundingSource fs, string userName, object userState) {
            // Creates this operation's three delegates on first use only.
            if ((this.onBeginUpdateFundingSourceDelegate == null)) {
                this.onBeginUpdateFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateFundingSource);
            }
            if ((this.onEndUpdateFundingSourceDelegate == null)) {
                this.onEndUpdateFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateFundingSource);
            }
            if ((this.onUpdateFundingSourceCompletedDelegate == null)) {
                this.onUpdateFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateFundingSourceCompleted);
            }
            // Order is token, svClientId, fs, userName. Any change here must be mirrored in the
            // indexes used by OnBeginUpdateFundingSource.
            base.InvokeAsync(this.onBeginUpdateFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fs,
                        userName}, this.onEndUpdateFundingSourceDelegate, this.onUpdateFundingSourceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool UpdateFundingSourceBillingItem(out string errorMessage, string token, int svClientId, SVModel.FundingSourceBillingItem fs, string userName) {
            // Unlike the void updates, this returns a bool and also passes back error text through
            // errorMessage, which the channel assigns from the reply.
            return base.Channel.UpdateFundingSourceBillingItem(out errorMessage, token, svClientId, fs, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateFundingSourceBillingItem(string token, int svClientId, SVModel.FundingSourceBillingItem fs, string userName, System.AsyncCallback callback, object asyncState) {
            // Begin has no out parameter. The error text becomes available only from the matching
            // End call.
            return base.Channel.BeginUpdateFundingSourceBillingItem(token, svClientId, fs, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateFundingSourceBillingItem(out string errorMessage, System.IAsyncResult result) {
            // The bool and errorMessage both come from this single End call, so both belong to the
            // call whose IAsyncResult is passed in.
            return base.Channel.EndUpdateFundingSourceBillingItem(out errorMessage, result);
        }
        
        /// <summary>
        /// Four-slot unpacking like OnBeginUpdateFundingSource, but index 2 must hold a
        /// FundingSourceBillingItem rather than a FundingSource.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateFundingSourceBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.FundingSourceBillingItem fs = ((SVModel.FundingSourceBillingItem)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateFundingSourceBillingItem(token, svClientId, fs, userName, callback, asyncState);
        }
        
        private object[] OnEndUpdateFundingSourceBillingItem(System.IAsyncResult result) {
            // GetDefaultValueForInitialization<string> returns null, the default for string. The
            // out argument on the next line overwrites it.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndUpdateFundingSourceBillingItem(out errorMessage, result);
            // Results holds the out value first and the return value second, so e.Results[0] is
            // the error text and e.Results[1] the boxed bool. Swapping them changes which index
            // carries each value.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnUpdateFundingSourceBillingItemCompleted(object state) {
            if ((this.UpdateFundingSourceBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Passes the whole two-element Results array to
                // UpdateFundingSourceBillingItemCompletedEventArgs, together with error,
                // cancellation and user state.
                this.UpdateFundingSourceBillingItemCompleted(this, new UpdateFundingSourceBillingItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateFundingSourceBillingItemAsync(string token, int svClientId, SVModel.FundingSourceBillingItem fs, string userName) {
            // Null userState, as in the other short overloads.
            this.UpdateFundingSourceBillingItemAsync(token, svClientId, fs, userName, null);
        }
        
        /// <remarks/>
        public void UpdateFundingSourceBillingItemAsync(string token, int svClientId, SVModel.FundingSourceBillingItem fs, string userName, object userState) {
            // Builds this operation's delegates once and keeps them in fields for later calls.
            if ((this.onBeginUpdateFundingSourceBillingItemDelegate == null)) {
                this.onBeginUpdateFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateFundingSourceBillingItem);
            }
            if ((this.onEndUpdateFundingSourceBillingItemDelegate == null)) {
                this.onEndUpdateFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateFundingSourceBillingItem);
            }
            if ((this.onUpdateFundingSourceBillingItemCompletedDelegate == null)) {
                this.onUpdateFundingSourceBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateFundingSourceBillingItemCompleted);
            }
            // Four-slot array matching the indexes read in OnBeginUpdateFundingSourceBillingItem.
            base.InvokeAsync(this.onBeginUpdateFundingSourceBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        fs,
                        userName}, this.onEndUpdateFundingSourceBillingItemDelegate, this.onUpdateFundingSourceBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void AddNewBillingItem(string token, int svClientId, SVModel.BillingItem bi) {
            // Adds a BillingItem and returns nothing. By contrast, AddNewFundingSource returns a
            // FundingSource from the service.
            base.Channel.AddNewBillingItem(token, svClientId, bi);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewBillingItem(string token, int svClientId, SVModel.BillingItem bi, System.AsyncCallback callback, object asyncState) {
            // Starts the add and returns at once. EndAddNewBillingItem reports completion or the
            // fault.
            return base.Channel.BeginAddNewBillingItem(token, svClientId, bi, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewBillingItem(System.IAsyncResult result) {
            // Must be called with the IAsyncResult from BeginAddNewBillingItem to finish the call.
            base.Channel.EndAddNewBillingItem(result);
        }
        
        /// <summary>
        /// Index 2 is cast to BillingItem. A wrong type in that slot throws InvalidCastException
        /// before any call is made.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.BillingItem bi = ((SVModel.BillingItem)(inValues[2]));
            return this.BeginAddNewBillingItem(token, svClientId, bi, callback, asyncState);
        }
        
        private object[] OnEndAddNewBillingItem(System.IAsyncResult result) {
            // Called only for completion and error. Returning null leaves Results empty for
            // OnAddNewBillingItemCompleted.
            this.EndAddNewBillingItem(result);
            return null;
        }
        
        private void OnAddNewBillingItemCompleted(object state) {
            if ((this.AddNewBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Subscribers get only Error, Cancelled and UserState, since the add returns
                // nothing.
                this.AddNewBillingItemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewBillingItemAsync(string token, int svClientId, SVModel.BillingItem bi) {
            this.AddNewBillingItemAsync(token, svClientId, bi, null);
        }
        
        /// <remarks/>
        public void AddNewBillingItemAsync(string token, int svClientId, SVModel.BillingItem bi, object userState) {
            // Delegates for this operation are created on first call and reused afterwards.
            if ((this.onBeginAddNewBillingItemDelegate == null)) {
                this.onBeginAddNewBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewBillingItem);
            }
            if ((this.onEndAddNewBillingItemDelegate == null)) {
                this.onEndAddNewBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewBillingItem);
            }
            if ((this.onAddNewBillingItemCompletedDelegate == null)) {
                this.onAddNewBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewBillingItemCompleted);
            }
            // token, svClientId and bi in that order, matching OnBeginAddNewBillingItem.
            base.InvokeAsync(this.onBeginAddNewBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        bi}, this.onEndAddNewBillingItemDelegate, this.onAddNewBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SVModel.FundingSource AddNewFundingSource(string token, int svClientId, SVModel.FundingSource fs, string userName) {
            // Returns the FundingSource the service sends back, which is deserialized from the
            // reply and is a different object from the fs passed in.
            return base.Channel.AddNewFundingSource(token, svClientId, fs, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewFundingSource(string token, int svClientId, SVModel.FundingSource fs, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the add with the same four arguments as the blocking call.
            return base.Channel.BeginAddNewFundingSource(token, svClientId, fs, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.FundingSource EndAddNewFundingSource(System.IAsyncResult result) {
            // Returns the FundingSource from the reply, or throws the fault the service reported.
            return base.Channel.EndAddNewFundingSource(result);
        }
        
        /// <summary>
        /// Four-slot unpacking: fs at index 2, userName at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.FundingSource fs = ((SVModel.FundingSource)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginAddNewFundingSource(token, svClientId, fs, userName, callback, asyncState);
        }
        
        private object[] OnEndAddNewFundingSource(System.IAsyncResult result) {
            // Any exception thrown here is turned by InvokeAsync into the Error of the completed
            // event.
            SVModel.FundingSource retVal = this.EndAddNewFundingSource(result);
            // The returned FundingSource becomes e.Results[0].
            return new object[] {
                    retVal};
        }
        
        private void OnAddNewFundingSourceCompleted(object state) {
            if ((this.AddNewFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Hands Results to AddNewFundingSourceCompletedEventArgs, where the new
                // FundingSource sits at index 0.
                this.AddNewFundingSourceCompleted(this, new AddNewFundingSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewFundingSourceAsync(string token, int svClientId, SVModel.FundingSource fs, string userName) {
            this.AddNewFundingSourceAsync(token, svClientId, fs, userName, null);
        }
        
        /// <remarks/>
        public void AddNewFundingSourceAsync(string token, int svClientId, SVModel.FundingSource fs, string userName, object userState) {
            // Creates the three delegates only when their fields are still null.
            if ((this.onBeginAddNewFundingSourceDelegate == null)) {
                this.onBeginAddNewFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewFundingSource);
            }
            if ((this.onEndAddNewFundingSourceDelegate == null)) {
                this.onEndAddNewFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewFundingSource);
            }
            if ((this.onAddNewFundingSourceCompletedDelegate == null)) {
                this.onAddNewFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewFundingSourceCompleted);
            }
            // Array order must match the indexes read back in OnBeginAddNewFundingSource.
            base.InvokeAsync(this.onBeginAddNewFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fs,
                        userName}, this.onEndAddNewFundingSourceDelegate, this.onAddNewFundingSourceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool AddNewFundingSourceBillingItem(out string errorMessage, string token, int svClientId, SVModel.FundingSourceBillingItem fsBi, string UserName) {
            // Same shape as UpdateFundingSourceBillingItem: a bool result plus errorMessage as an
            // out value, with fsBi and UserName sent after token and client id.
            return base.Channel.AddNewFundingSourceBillingItem(out errorMessage, token, svClientId, fsBi, UserName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewFundingSourceBillingItem(string token, int svClientId, SVModel.FundingSourceBillingItem fsBi, string UserName, System.AsyncCallback callback, object asyncState) {
            // The Begin form drops errorMessage. The error text is recovered in
            // EndAddNewFundingSourceBillingItem.
            return base.Channel.BeginAddNewFundingSourceBillingItem(token, svClientId, fsBi, UserName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNewFundingSourceBillingItem(out string errorMessage, System.IAsyncResult result) {
            // Returns the bool and fills errorMessage from the same reply.
            return base.Channel.EndAddNewFundingSourceBillingItem(out errorMessage, result);
        }
        
        /// <summary>
        /// Index 2 must be a FundingSourceBillingItem and index 3 the UserName string.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewFundingSourceBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.FundingSourceBillingItem fsBi = ((SVModel.FundingSourceBillingItem)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginAddNewFundingSourceBillingItem(token, svClientId, fsBi, UserName, callback, asyncState);
        }
        
        private object[] OnEndAddNewFundingSourceBillingItem(System.IAsyncResult result) {
            // Starts as null, the default for string, before the out call replaces it.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndAddNewFundingSourceBillingItem(out errorMessage, result);
            // Out value first, return value second: e.Results[0] is the error text and
            // e.Results[1] the boxed bool.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        private void OnAddNewFundingSourceBillingItemCompleted(object state) {
            if ((this.AddNewFundingSourceBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Passes both Results slots to AddNewFundingSourceBillingItemCompletedEventArgs.
                this.AddNewFundingSourceBillingItemCompleted(this, new AddNewFundingSourceBillingItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewFundingSourceBillingItemAsync(string token, int svClientId, SVModel.FundingSourceBillingItem fsBi, string UserName) {
            this.AddNewFundingSourceBillingItemAsync(token, svClientId, fsBi, UserName, null);
        }
        
        /// <remarks/>
        public void AddNewFundingSourceBillingItemAsync(string token, int svClientId, SVModel.FundingSourceBillingItem fsBi, string UserName, object userState) {
            // Lazy, once-only delegate setup for this operation.
            if ((this.onBeginAddNewFundingSourceBillingItemDelegate == null)) {
                this.onBeginAddNewFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewFundingSourceBillingItem);
            }
            if ((this.onEndAddNewFundingSourceBillingItemDelegate == null)) {
                this.onEndAddNewFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewFundingSourceBillingItem);
            }
            if ((this.onAddNewFundingSourceBillingItemCompletedDelegate == null)) {
                this.onAddNewFundingSourceBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewFundingSourceBillingItemCompleted);
            }
            // token, svClientId, fsBi, UserName, in the order
            // OnBeginAddNewFundingSourceBillingItem reads them.
            base.InvokeAsync(this.onBeginAddNewFundingSourceBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        fsBi,
                        UserName}, this.onEndAddNewFundingSourceBillingItemDelegate, this.onAddNewFundingSourceBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool DeleteBillingItem(out string errorMsg, string token, int svClientId, int billingItemId) {
            // Deletes by integer id and returns a bool, passing error text back through errorMsg.
            return base.Channel.DeleteBillingItem(out errorMsg, token, svClientId, billingItemId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteBillingItem(string token, int svClientId, int billingItemId, System.AsyncCallback callback, object asyncState) {
            // Sends only the ids and token. errorMsg is available from EndDeleteBillingItem.
            return base.Channel.BeginDeleteBillingItem(token, svClientId, billingItemId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteBillingItem(out string errorMsg, System.IAsyncResult result) {
            // Gives both the bool and errorMsg for the call tied to this IAsyncResult.
            return base.Channel.EndDeleteBillingItem(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginDeleteBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // billingItemId is unboxed from index 2, so that slot must hold a boxed int.
            int billingItemId = ((int)(inValues[2]));
            return this.BeginDeleteBillingItem(token, svClientId, billingItemId, callback, asyncState);
        }
        
        private object[] OnEndDeleteBillingItem(System.IAsyncResult result) {
            // errorMsg starts as null and is overwritten by the out argument below.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteBillingItem(out errorMsg, result);
            // Results order is errorMsg then the bool, the same layout as the other
            // bool-with-message operations.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnDeleteBillingItemCompleted(object state) {
            if ((this.DeleteBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // DeleteBillingItemCompletedEventArgs receives the two-slot Results array.
                this.DeleteBillingItemCompleted(this, new DeleteBillingItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteBillingItemAsync(string token, int svClientId, int billingItemId) {
            this.DeleteBillingItemAsync(token, svClientId, billingItemId, null);
        }
        
        /// <remarks/>
        public void DeleteBillingItemAsync(string token, int svClientId, int billingItemId, object userState) {
            // Builds this operation's delegates on first use only.
            if ((this.onBeginDeleteBillingItemDelegate == null)) {
                this.onBeginDeleteBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteBillingItem);
            }
            if ((this.onEndDeleteBillingItemDelegate == null)) {
                this.onEndDeleteBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteBillingItem);
            }
            if ((this.onDeleteBillingItemCompletedDelegate == null)) {
                this.onDeleteBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteBillingItemCompleted);
            }
            // token, svClientId, billingItemId. The id is boxed as an int here and unboxed in
            // OnBeginDeleteBillingItem.
            base.InvokeAsync(this.onBeginDeleteBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        billingItemId}, this.onEndDeleteBillingItemDelegate, this.onDeleteBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool DeleteFundingSource(out string errorMsg, string token, int svClientId, int fundingSourceId) {
            // Deletes a funding source by id and returns a bool with error text in errorMsg, like
            // DeleteBillingItem.
            return base.Channel.DeleteFundingSource(out errorMsg, token, svClientId, fundingSourceId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteFundingSource(string token, int svClientId, int fundingSourceId, System.AsyncCallback callback, object asyncState) {
            // Starts the delete and returns the channel's IAsyncResult.
            return base.Channel.BeginDeleteFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteFundingSource(out string errorMsg, System.IAsyncResult result) {
            // Returns the bool and the error text from the reply tied to this IAsyncResult.
            return base.Channel.EndDeleteFundingSource(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginDeleteFundingSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Index 2 must be a boxed int. A null there throws NullReferenceException.
            int fundingSourceId = ((int)(inValues[2]));
            return this.BeginDeleteFundingSource(token, svClientId, fundingSourceId, callback, asyncState);
        }
        
        private object[] OnEndDeleteFundingSource(System.IAsyncResult result) {
            // Default null string, replaced by the out value.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteFundingSource(out errorMsg, result);
            // errorMsg goes to index 0 and the bool to index 1 of Results.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnDeleteFundingSourceCompleted(object state) {
            if ((this.DeleteFundingSourceCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Rewraps Results for DeleteFundingSourceCompletedEventArgs.
                this.DeleteFundingSourceCompleted(this, new DeleteFundingSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteFundingSourceAsync(string token, int svClientId, int fundingSourceId) {
            this.DeleteFundingSourceAsync(token, svClientId, fundingSourceId, null);
        }
        
        /// <remarks/>
        public void DeleteFundingSourceAsync(string token, int svClientId, int fundingSourceId, object userState) {
            // Delegates for this operation are created once and kept in fields.
            if ((this.onBeginDeleteFundingSourceDelegate == null)) {
                this.onBeginDeleteFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteFundingSource);
            }
            if ((this.onEndDeleteFundingSourceDelegate == null)) {
                this.onEndDeleteFundingSourceDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteFundingSource);
            }
            if ((this.onDeleteFundingSourceCompletedDelegate == null)) {
                this.onDeleteFundingSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteFundingSourceCompleted);
            }
            // Array order must match the indexes read in OnBeginDeleteFundingSource.
            base.InvokeAsync(this.onBeginDeleteFundingSourceDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId}, this.onEndDeleteFundingSourceDelegate, this.onDeleteFundingSourceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int DeleteFundingSourceBillingItem(string token, int svClientId, int fundingSourceBillingItemId, string userName) {
            // Unlike the other deletes, this returns an int and has no error-message out
            // parameter. The code here passes the int through without interpreting it.
            return base.Channel.DeleteFundingSourceBillingItem(token, svClientId, fundingSourceBillingItemId, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteFundingSourceBillingItem(string token, int svClientId, int fundingSourceBillingItemId, string userName, System.AsyncCallback callback, object asyncState) {
            // Starts the delete with the id and userName and returns at once.
            return base.Channel.BeginDeleteFundingSourceBillingItem(token, svClientId, fundingSourceBillingItemId, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndDeleteFundingSourceBillingItem(System.IAsyncResult result) {
            // Returns the int result, or throws the service fault.
            return base.Channel.EndDeleteFundingSourceBillingItem(result);
        }
        
        private System.IAsyncResult OnBeginDeleteFundingSourceBillingItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Index 2 is unboxed as the int id and index 3 cast to the userName string.
            int fundingSourceBillingItemId = ((int)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginDeleteFundingSourceBillingItem(token, svClientId, fundingSourceBillingItemId, userName, callback, asyncState);
        }
        
        private object[] OnEndDeleteFundingSourceBillingItem(System.IAsyncResult result) {
            // The int is boxed into Results at index 0.
            int retVal = this.EndDeleteFundingSourceBillingItem(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteFundingSourceBillingItemCompleted(object state) {
            if ((this.DeleteFundingSourceBillingItemCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // DeleteFundingSourceBillingItemCompletedEventArgs receives the one-element
                // Results array.
                this.DeleteFundingSourceBillingItemCompleted(this, new DeleteFundingSourceBillingItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteFundingSourceBillingItemAsync(string token, int svClientId, int fundingSourceBillingItemId, string userName) {
            this.DeleteFundingSourceBillingItemAsync(token, svClientId, fundingSourceBillingItemId, userName, null);
        }
        
        /// <remarks/>
        public void DeleteFundingSourceBillingItemAsync(string token, int svClientId, int fundingSourceBillingItemId, string userName, object userState) {
            // This operation's delegates are set up once, on first use.
            if ((this.onBeginDeleteFundingSourceBillingItemDelegate == null)) {
                this.onBeginDeleteFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteFundingSourceBillingItem);
            }
            if ((this.onEndDeleteFundingSourceBillingItemDelegate == null)) {
                this.onEndDeleteFundingSourceBillingItemDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteFundingSourceBillingItem);
            }
            if ((this.onDeleteFundingSourceBillingItemCompletedDelegate == null)) {
                this.onDeleteFundingSourceBillingItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteFundingSourceBillingItemCompleted);
            }
            // token, svClientId, fundingSourceBillingItemId, userName, in the order
            // OnBeginDeleteFundingSourceBillingItem reads them.
            base.InvokeAsync(this.onBeginDeleteFundingSourceBillingItemDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceBillingItemId,
                        userName}, this.onEndDeleteFundingSourceBillingItemDelegate, this.onDeleteFundingSourceBillingItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> GetTripCharges(string token, int svClientId, System.Guid tripGuid) {
            // Blocks until the channel returns the charges for tripGuid as an ObservableCollection
            // of TripCharge. A service fault is thrown here.
            return base.Channel.GetTripCharges(token, svClientId, tripGuid);
        }
    }
}
