/*
 * Exposes trip-charge, payee trip-charge, consolidated-charge, billing-history and
 * customer-cleanup service operations on the IService1 channel, in up to three forms per
 * operation: a blocking call, a Begin/End pair, and an event-based Async method. The blocking and
 * Begin/End methods forward straight to base.Channel. The event-based path packs the arguments
 * into an object array and hands three lazily cached delegates to ClientBase.InvokeAsync.
 * InvokeAsync calls the OnBegin method to unpack the array and start the Begin call, then calls
 * the OnEnd method when the call finishes to wrap the result in an array. It then posts the
 * OnCompleted method to the synchronization context captured when the Async method ran, and that
 * method raises the matching Completed event. For each operation, the array positions, the
 * delegate fields and the event must stay in step.
 */
namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// Starts the call on the channel and returns without waiting for the reply. The
        /// IAsyncResult must later go to EndGetTripCharges, which yields the charges or throws if
        /// the call failed. The Advanced attribute hides this pair from default IntelliSense
        /// listings, which leaves the event-based form as the visible choice.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripCharges(string token, int svClientId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripCharges(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call tied to result completes, then returns the collection the service
        /// sent back. A failed call throws here, so callers of the Begin/End pair must wrap this
        /// call rather than the Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> EndGetTripCharges(System.IAsyncResult result) {
            return base.Channel.EndGetTripCharges(result);
        }
        
        /// <summary>
        /// Serves as the BeginOperationDelegate that InvokeAsync calls with the array built in
        /// GetTripChargesAsync. Slot 0 is token, slot 1 is svClientId and slot 2 is tripGuid. If
        /// that array is reordered without changing these casts, they throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing cast: the slot holds a boxed int because the array is filled straight from
            // an int parameter, so this cannot see null.
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            // Passes InvokeAsync's own callback and state through, so ClientBase learns when the
            // channel call finishes and can run the OnEnd step.
            return this.BeginGetTripCharges(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Serves as the EndOperationDelegate once the channel call finishes. InvokeAsync catches
        /// an exception thrown by EndGetTripCharges and reports it through the Error of the
        /// completed arguments instead of letting it escape.
        /// </summary>
        private object[] OnEndGetTripCharges(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> retVal = this.EndGetTripCharges(result);
            // The one-element array becomes the Results of InvokeAsyncCompletedEventArgs, which
            // puts the collection at index 0 for the typed event arguments.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback through the synchronization context captured when
        /// GetTripChargesAsync ran. Handlers therefore run on that context, such as a UI thread
        /// that started the call, and not on the thread that finished the channel call.
        /// </summary>
        private void OnGetTripChargesCompleted(object state) {
            // With no subscriber attached, both the result and any error are dropped without
            // notice. A handler must therefore be attached before the call completes, and in
            // practice before GetTripChargesAsync is called.
            if ((this.GetTripChargesCompleted != null)) {
                // The state is the InvokeAsyncCompletedEventArgs that ClientBase built from the
                // OnEnd results, any caught error, and the caller's userState.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the typed arguments.
                // UserState returns the object passed to GetTripChargesAsync, which lets a handler
                // match completions to overlapping requests.
                this.GetTripChargesCompleted(this, new GetTripChargesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers cannot tell overlapping
        /// GetTripCharges completions apart by UserState.
        /// </summary>
        public void GetTripChargesAsync(string token, int svClientId, System.Guid tripGuid) {
            this.GetTripChargesAsync(token, svClientId, tripGuid, null);
        }
        
        /// <summary>
        /// Event-based entry point: returns as soon as the call is started, and the collection
        /// arrives only through GetTripChargesCompleted.
        /// </summary>
        public void GetTripChargesAsync(string token, int svClientId, System.Guid tripGuid, object userState) {
            // The three delegates are created on first use and stored in fields, so later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetTripChargesDelegate == null)) {
                this.onBeginGetTripChargesDelegate = new BeginOperationDelegate(this.OnBeginGetTripCharges);
            }
            if ((this.onEndGetTripChargesDelegate == null)) {
                this.onEndGetTripChargesDelegate = new EndOperationDelegate(this.OnEndGetTripCharges);
            }
            if ((this.onGetTripChargesCompletedDelegate == null)) {
                this.onGetTripChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripChargesCompleted);
            }
            // The element order here (token, svClientId, tripGuid) is the contract that
            // OnBeginGetTripCharges reads back by index.
            base.InvokeAsync(this.onBeginGetTripChargesDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid}, this.onEndGetTripChargesDelegate, this.onGetTripChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form: the calling thread waits until the channel replies or fails. Calling it
        /// on a UI thread freezes that thread for the whole round trip.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> GetPayeeTripCharges(string token, int svClientId, System.Guid tripGuid) {
            return base.Channel.GetPayeeTripCharges(token, svClientId, tripGuid);
        }
        
        /// <summary>
        /// Begin half of the payee variant: it takes the same three arguments as the trip-charge
        /// call but goes to a separate channel operation. Its IAsyncResult must be finished with
        /// EndGetPayeeTripCharges.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPayeeTripCharges(string token, int svClientId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPayeeTripCharges(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the payee charges for the completed call, or throws the failure that the call
        /// hit.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> EndGetPayeeTripCharges(System.IAsyncResult result) {
            return base.Channel.EndGetPayeeTripCharges(result);
        }
        
        /// <summary>
        /// Reads slot 0 as token, slot 1 as svClientId and slot 2 as tripGuid, mirroring the array
        /// that GetPayeeTripChargesAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginGetPayeeTripCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            return this.BeginGetPayeeTripCharges(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the payee collection as the single element of the results array. An exception here
        /// becomes the completed event's Error.
        /// </summary>
        private object[] OnEndGetPayeeTripCharges(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> retVal = this.EndGetPayeeTripCharges(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context and does nothing when no handler is
        /// attached to GetPayeeTripChargesCompleted.
        /// </summary>
        private void OnGetPayeeTripChargesCompleted(object state) {
            if ((this.GetPayeeTripChargesCompleted != null)) {
                // ClientBase passes its InvokeAsyncCompletedEventArgs as the untyped state, so
                // this cast always matches what InvokeAsync posts.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPayeeTripChargesCompleted(this, new GetPayeeTripChargesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState, so handlers cannot tell overlapping payee requests apart
        /// by UserState.
        /// </summary>
        public void GetPayeeTripChargesAsync(string token, int svClientId, System.Guid tripGuid) {
            this.GetPayeeTripChargesAsync(token, svClientId, tripGuid, null);
        }
        
        /// <summary>
        /// Uses the same lazy-delegate and InvokeAsync sequence as the trip-charge form, but with
        /// its own three fields and event, so the two operations never share callbacks.
        /// </summary>
        public void GetPayeeTripChargesAsync(string token, int svClientId, System.Guid tripGuid, object userState) {
            if ((this.onBeginGetPayeeTripChargesDelegate == null)) {
                this.onBeginGetPayeeTripChargesDelegate = new BeginOperationDelegate(this.OnBeginGetPayeeTripCharges);
            }
            if ((this.onEndGetPayeeTripChargesDelegate == null)) {
                this.onEndGetPayeeTripChargesDelegate = new EndOperationDelegate(this.OnEndGetPayeeTripCharges);
            }
            if ((this.onGetPayeeTripChargesCompletedDelegate == null)) {
                this.onGetPayeeTripChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPayeeTripChargesCompleted);
            }
            // The array order (token, svClientId, tripGuid) must match the indexes read in
            // OnBeginGetPayeeTripCharges.
            base.InvokeAsync(this.onBeginGetPayeeTripChargesDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid}, this.onEndGetPayeeTripChargesDelegate, this.onGetPayeeTripChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// forDate is sent as a plain string. Its format is left entirely to the service, and
        /// nothing here parses or checks it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> GetConsolidatedTripCharges(string token, int svClientId, string forDate, int customerId) {
            return base.Channel.GetConsolidatedTripCharges(token, svClientId, forDate, customerId);
        }
        
        /// <summary>
        /// Begin half of the consolidated query, taking the date string and customerId in place of
        /// a trip GUID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetConsolidatedTripCharges(string token, int svClientId, string forDate, int customerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConsolidatedTripCharges(token, svClientId, forDate, customerId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the consolidated query and returns its charges, or throws the failure that the
        /// call hit.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> EndGetConsolidatedTripCharges(System.IAsyncResult result) {
            return base.Channel.EndGetConsolidatedTripCharges(result);
        }
        
        /// <summary>
        /// Four slots are read here: 0 is token, 1 is svClientId, 2 is forDate and 3 is customerId,
        /// matching the array that GetConsolidatedTripChargesAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginGetConsolidatedTripCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Reference cast: a null forDate from the caller passes through unchanged to the
            // channel.
            string forDate = ((string)(inValues[2]));
            int customerId = ((int)(inValues[3]));
            return this.BeginGetConsolidatedTripCharges(token, svClientId, forDate, customerId, callback, asyncState);
        }
        
        /// <summary>
        /// Places the consolidated collection at index 0 of the results array.
        /// </summary>
        private object[] OnEndGetConsolidatedTripCharges(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> retVal = this.EndGetConsolidatedTripCharges(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetConsolidatedTripChargesCompleted on the captured context, and skips the event
        /// when no handler is attached.
        /// </summary>
        private void OnGetConsolidatedTripChargesCompleted(object state) {
            if ((this.GetConsolidatedTripChargesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConsolidatedTripChargesCompleted(this, new GetConsolidatedTripChargesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetConsolidatedTripChargesAsync(string token, int svClientId, string forDate, int customerId) {
            this.GetConsolidatedTripChargesAsync(token, svClientId, forDate, customerId, null);
        }
        
        /// <summary>
        /// Both strings and both ints are boxed into one object array, so the positions rather than
        /// the types carry the meaning. Swapping svClientId and customerId here would still compile
        /// and cast correctly, yet send swapped values.
        /// </summary>
        public void GetConsolidatedTripChargesAsync(string token, int svClientId, string forDate, int customerId, object userState) {
            if ((this.onBeginGetConsolidatedTripChargesDelegate == null)) {
                this.onBeginGetConsolidatedTripChargesDelegate = new BeginOperationDelegate(this.OnBeginGetConsolidatedTripCharges);
            }
            if ((this.onEndGetConsolidatedTripChargesDelegate == null)) {
                this.onEndGetConsolidatedTripChargesDelegate = new EndOperationDelegate(this.OnEndGetConsolidatedTripCharges);
            }
            if ((this.onGetConsolidatedTripChargesCompletedDelegate == null)) {
                this.onGetConsolidatedTripChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConsolidatedTripChargesCompleted);
            }
            // Order is token, svClientId, forDate, customerId, which
            // OnBeginGetConsolidatedTripCharges depends on.
            base.InvokeAsync(this.onBeginGetConsolidatedTripChargesDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        customerId}, this.onEndGetConsolidatedTripChargesDelegate, this.onGetConsolidatedTripChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole charge collection for one trip together with userName. It returns
        /// nothing, so success shows only as the call returning without an exception.
        /// </summary>
        public void SaveTripCharges(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName) {
            base.Channel.SaveTripCharges(token, svClientId, tripGUID, tripCharges, userName);
        }
        
        /// <summary>
        /// Begin half of the save. The collection reference is handed to the channel as is, so
        /// changing it before EndSaveTripCharges may affect what is sent.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveTripCharges(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveTripCharges(token, svClientId, tripGUID, tripCharges, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the save. It has no result, but a failed save throws here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSaveTripCharges(System.IAsyncResult result) {
            base.Channel.EndSaveTripCharges(result);
        }
        
        /// <summary>
        /// Five slots are read here: 0 is token, 1 is svClientId, 2 is tripGUID, 3 is tripCharges
        /// and 4 is userName.
        /// </summary>
        private System.IAsyncResult OnBeginSaveTripCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            // Reference cast: a null collection from the caller reaches the channel as null
            // instead of failing here.
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginSaveTripCharges(token, svClientId, tripGUID, tripCharges, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operations return null from OnEnd, so the completed arguments carry no Results and
        /// only error, cancel and state information reaches the handler.
        /// </summary>
        private object[] OnEndSaveTripCharges(System.IAsyncResult result) {
            this.EndSaveTripCharges(result);
            return null;
        }
        
        /// <summary>
        /// Raises SaveTripChargesCompleted with plain AsyncCompletedEventArgs, because there is no
        /// typed result to wrap.
        /// </summary>
        private void OnSaveTripChargesCompleted(object state) {
            if ((this.SaveTripChargesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers learn about a failed save only by checking Error, since nothing is
                // thrown to the code that started the call.
                this.SaveTripChargesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SaveTripChargesAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName) {
            this.SaveTripChargesAsync(token, svClientId, tripGUID, tripCharges, userName, null);
        }
        
        /// <summary>
        /// Caches its delegates in fields separate from the payee save, so the two save paths never
        /// share callbacks or events.
        /// </summary>
        public void SaveTripChargesAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName, object userState) {
            if ((this.onBeginSaveTripChargesDelegate == null)) {
                this.onBeginSaveTripChargesDelegate = new BeginOperationDelegate(this.OnBeginSaveTripCharges);
            }
            if ((this.onEndSaveTripChargesDelegate == null)) {
                this.onEndSaveTripChargesDelegate = new EndOperationDelegate(this.OnEndSaveTripCharges);
            }
            if ((this.onSaveTripChargesCompletedDelegate == null)) {
                this.onSaveTripChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveTripChargesCompleted);
            }
            // The order is token, svClientId, tripGUID, tripCharges, userName, which
            // OnBeginSaveTripCharges reads back by index.
            base.InvokeAsync(this.onBeginSaveTripChargesDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID,
                        tripCharges,
                        userName}, this.onEndSaveTripChargesDelegate, this.onSaveTripChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking save for payee charges, with the same arguments as SaveTripCharges but going to
        /// a separate channel operation.
        /// </summary>
        public void SavePayeeTripCharges(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName) {
            base.Channel.SavePayeeTripCharges(token, svClientId, tripGUID, tripCharges, userName);
        }
        
        /// <summary>
        /// Begin half of the payee save. It must be finished with EndSavePayeeTripCharges to
        /// observe failures.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSavePayeeTripCharges(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSavePayeeTripCharges(token, svClientId, tripGUID, tripCharges, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the payee save and rethrows any failure from the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSavePayeeTripCharges(System.IAsyncResult result) {
            base.Channel.EndSavePayeeTripCharges(result);
        }
        
        /// <summary>
        /// Reads the five slots in the same order as the trip-charge save. The two methods unpack
        /// identically but call different Begin methods.
        /// </summary>
        private System.IAsyncResult OnBeginSavePayeeTripCharges(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginSavePayeeTripCharges(token, svClientId, tripGUID, tripCharges, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is nothing to report beyond success or failure.
        /// </summary>
        private object[] OnEndSavePayeeTripCharges(System.IAsyncResult result) {
            this.EndSavePayeeTripCharges(result);
            return null;
        }
        
        /// <summary>
        /// Raises SavePayeeTripChargesCompleted with the error, cancel flag and caller state only.
        /// </summary>
        private void OnSavePayeeTripChargesCompleted(object state) {
            if ((this.SavePayeeTripChargesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SavePayeeTripChargesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SavePayeeTripChargesAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName) {
            this.SavePayeeTripChargesAsync(token, svClientId, tripGUID, tripCharges, userName, null);
        }
        
        /// <summary>
        /// Lazily creates and reuses the three payee-save delegates before starting the call.
        /// </summary>
        public void SavePayeeTripChargesAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, string userName, object userState) {
            if ((this.onBeginSavePayeeTripChargesDelegate == null)) {
                this.onBeginSavePayeeTripChargesDelegate = new BeginOperationDelegate(this.OnBeginSavePayeeTripCharges);
            }
            if ((this.onEndSavePayeeTripChargesDelegate == null)) {
                this.onEndSavePayeeTripChargesDelegate = new EndOperationDelegate(this.OnEndSavePayeeTripCharges);
            }
            if ((this.onSavePayeeTripChargesCompletedDelegate == null)) {
                this.onSavePayeeTripChargesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSavePayeeTripChargesCompleted);
            }
            // The array order must match the indexes read in OnBeginSavePayeeTripCharges.
            base.InvokeAsync(this.onBeginSavePayeeTripChargesDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID,
                        tripCharges,
                        userName}, this.onEndSavePayeeTripChargesDelegate, this.onSavePayeeTripChargesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form. It returns the int the service reports unchanged, with no interpretation
        /// on this side.
        /// </summary>
        public int DeleteCustomersWithNoTrips(string token, int svClientId) {
            return base.Channel.DeleteCustomersWithNoTrips(token, svClientId);
        }
        
        /// <summary>
        /// Begin half of the cleanup call, which takes only the token and svClientId.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCustomersWithNoTrips(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCustomersWithNoTrips(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's int for the completed call, or throws its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndDeleteCustomersWithNoTrips(System.IAsyncResult result) {
            return base.Channel.EndDeleteCustomersWithNoTrips(result);
        }
        
        /// <summary>
        /// Only two slots are read here: 0 is token and 1 is svClientId.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCustomersWithNoTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginDeleteCustomersWithNoTrips(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// The int is boxed into the one-element results array that
        /// DeleteCustomersWithNoTripsCompletedEventArgs receives through e.Results.
        /// </summary>
        private object[] OnEndDeleteCustomersWithNoTrips(System.IAsyncResult result) {
            int retVal = this.EndDeleteCustomersWithNoTrips(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteCustomersWithNoTripsCompleted on the captured context, and only when a
        /// handler is attached.
        /// </summary>
        private void OnDeleteCustomersWithNoTripsCompleted(object state) {
            if ((this.DeleteCustomersWithNoTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCustomersWithNoTripsCompleted(this, new DeleteCustomersWithNoTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void DeleteCustomersWithNoTripsAsync(string token, int svClientId) {
            this.DeleteCustomersWithNoTripsAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Builds or reuses the cleanup delegates and starts the call. Its completion arrives only
        /// through DeleteCustomersWithNoTripsCompleted.
        /// </summary>
        public void DeleteCustomersWithNoTripsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginDeleteCustomersWithNoTripsDelegate == null)) {
                this.onBeginDeleteCustomersWithNoTripsDelegate = new BeginOperationDelegate(this.OnBeginDeleteCustomersWithNoTrips);
            }
            if ((this.onEndDeleteCustomersWithNoTripsDelegate == null)) {
                this.onEndDeleteCustomersWithNoTripsDelegate = new EndOperationDelegate(this.OnEndDeleteCustomersWithNoTrips);
            }
            if ((this.onDeleteCustomersWithNoTripsCompletedDelegate == null)) {
                this.onDeleteCustomersWithNoTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCustomersWithNoTripsCompleted);
            }
            // This array holds only token and svClientId, matching the two indexes read in
            // OnBeginDeleteCustomersWithNoTrips.
            base.InvokeAsync(this.onBeginDeleteCustomersWithNoTripsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndDeleteCustomersWithNoTripsDelegate, this.onDeleteCustomersWithNoTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form that returns the service's bool for the given trip GUID as is.
        /// </summary>
        public bool IsTripScheduled(string token, int svClientId, System.Guid tripGUID) {
            return base.Channel.IsTripScheduled(token, svClientId, tripGUID);
        }
        
        /// <summary>
        /// Begin half of the schedule check. It must be finished with EndIsTripScheduled.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsTripScheduled(string token, int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsTripScheduled(token, svClientId, tripGUID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool for the completed call. A failed call throws here instead of returning
        /// false.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsTripScheduled(System.IAsyncResult result) {
            return base.Channel.EndIsTripScheduled(result);
        }
        
        /// <summary>
        /// Reads slot 0 as token, slot 1 as svClientId and slot 2 as tripGUID.
        /// </summary>
        private System.IAsyncResult OnBeginIsTripScheduled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            return this.BeginIsTripScheduled(token, svClientId, tripGUID, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed as the single element of the results array.
        /// </summary>
        private object[] OnEndIsTripScheduled(System.IAsyncResult result) {
            bool retVal = this.EndIsTripScheduled(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises IsTripScheduledCompleted with the typed arguments on the captured context. With
        /// no handler, the answer is discarded.
        /// </summary>
        private void OnIsTripScheduledCompleted(object state) {
            if ((this.IsTripScheduledCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.IsTripScheduledCompleted(this, new IsTripScheduledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void IsTripScheduledAsync(string token, int svClientId, System.Guid tripGUID) {
            this.IsTripScheduledAsync(token, svClientId, tripGUID, null);
        }
        
        /// <summary>
        /// Caches the schedule-check delegates on first use and reuses them afterwards.
        /// </summary>
        public void IsTripScheduledAsync(string token, int svClientId, System.Guid tripGUID, object userState) {
            if ((this.onBeginIsTripScheduledDelegate == null)) {
                this.onBeginIsTripScheduledDelegate = new BeginOperationDelegate(this.OnBeginIsTripScheduled);
            }
            if ((this.onEndIsTripScheduledDelegate == null)) {
                this.onEndIsTripScheduledDelegate = new EndOperationDelegate(this.OnEndIsTripScheduled);
            }
            if ((this.onIsTripScheduledCompletedDelegate == null)) {
                this.onIsTripScheduledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsTripScheduledCompleted);
            }
            // The order is token, svClientId, tripGUID, as read by OnBeginIsTripScheduled.
            base.InvokeAsync(this.onBeginIsTripScheduledDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID}, this.onEndIsTripScheduledDelegate, this.onIsTripScheduledCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a collection of billing-history records for one trip with userName. Because there
        /// is no return value, only an exception signals failure.
        /// </summary>
        public void SaveTripBillingHistory(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistory, string userName) {
            base.Channel.SaveTripBillingHistory(token, svClientId, tripGUID, tripBillingHistory, userName);
        }
        
        /// <summary>
        /// Begin half of the billing-history save. The collection is passed to the channel by
        /// reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveTripBillingHistory(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistory, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveTripBillingHistory(token, svClientId, tripGUID, tripBillingHistory, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the billing-history save and rethrows any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSaveTripBillingHistory(System.IAsyncResult result) {
            base.Channel.EndSaveTripBillingHistory(result);
        }
        
        /// <summary>
        /// Five slots are read here: 0 is token, 1 is svClientId, 2 is tripGUID, 3 is the
        /// TripBillingHistory collection and 4 is userName.
        /// </summary>
        private System.IAsyncResult OnBeginSaveTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGUID = ((System.Guid)(inValues[2]));
            // This cast targets a TripBillingHistory collection. Placing a TripCharge collection
            // in this slot would throw InvalidCastException here.
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistory = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginSaveTripBillingHistory(token, svClientId, tripGUID, tripBillingHistory, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null, so the completed arguments carry no result for this void save.
        /// </summary>
        private object[] OnEndSaveTripBillingHistory(System.IAsyncResult result) {
            this.EndSaveTripBillingHistory(result);
            return null;
        }
        
        /// <summary>
        /// Raises SaveTripBillingHistoryCompleted with plain AsyncCompletedEventArgs, so handlers
        /// must check Error to detect a failed save.
        /// </summary>
        private void OnSaveTripBillingHistoryCompleted(object state) {
            if ((this.SaveTripBillingHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveTripBillingHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SaveTripBillingHistoryAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistory, string userName) {
            this.SaveTripBillingHistoryAsync(token, svClientId, tripGUID, tripBillingHistory, userName, null);
        }
        
        /// <summary>
        /// Lazily builds and reuses the billing-history save delegates before handing the call to
        /// InvokeAsync.
        /// </summary>
        public void SaveTripBillingHistoryAsync(string token, int svClientId, System.Guid tripGUID, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> tripBillingHistory, string userName, object userState) {
            if ((this.onBeginSaveTripBillingHistoryDelegate == null)) {
                this.onBeginSaveTripBillingHistoryDelegate = new BeginOperationDelegate(this.OnBeginSaveTripBillingHistory);
            }
            if ((this.onEndSaveTripBillingHistoryDelegate == null)) {
                this.onEndSaveTripBillingHistoryDelegate = new EndOperationDelegate(this.OnEndSaveTripBillingHistory);
            }
            if ((this.onSaveTripBillingHistoryCompletedDelegate == null)) {
                this.onSaveTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveTripBillingHistoryCompleted);
            }
            // The array order must stay token, svClientId, tripGUID, tripBillingHistory, userName
            // to match OnBeginSaveTripBillingHistory.
            base.InvokeAsync(this.onBeginSaveTripBillingHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        tripGUID,
                        tripBillingHistory,
                        userName}, this.onEndSaveTripBillingHistoryDelegate, this.onSaveTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the billing-history collection for one trip GUID.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> GetTripBillingHistory(string token, int svClientId, System.Guid tripGuid) {
            return base.Channel.GetTripBillingHistory(token, svClientId, tripGuid);
        }
        
        /// <summary>
        /// Begin half of the billing-history read. It must be finished with
        /// EndGetTripBillingHistory.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripBillingHistory(string token, int svClientId, System.Guid tripGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripBillingHistory(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the history collection for the completed call, or throws its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> EndGetTripBillingHistory(System.IAsyncResult result) {
            return base.Channel.EndGetTripBillingHistory(result);
        }
        
        /// <summary>
        /// Reads slot 0 as token, slot 1 as svClientId and slot 2 as tripGuid, matching
        /// GetTripBillingHistoryAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripBillingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid tripGuid = ((System.Guid)(inValues[2]));
            return this.BeginGetTripBillingHistory(token, svClientId, tripGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Places the history collection at index 0 of the results array for the typed event
        /// arguments.
        /// </summary>
        private object[] OnEndGetTripBillingHistory(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> retVal = this.EndGetTripBillingHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTripBillingHistoryCompleted on the context captured at call time, and skips
        /// the event when no handler is attached.
        /// </summary>
        private void OnGetTripBillingHistoryCompleted(object state) {
            if ((this.GetTripBillingHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTripBillingHistoryCompleted(this, new GetTripBillingHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetTripBillingHistoryAsync(string token, int svClientId, System.Guid tripGuid) {
            this.GetTripBillingHistoryAsync(token, svClientId, tripGuid, null);
        }
        
        /// <summary>
        /// Caches the billing-history read delegates on first use.
        /// </summary>
        public void GetTripBillingHistoryAsync(string token, int svClientId, System.Guid tripGuid, object userState) {
            if ((this.onBeginGetTripBillingHistoryDelegate == null)) {
                this.onBeginGetTripBillingHistoryDelegate = new BeginOperationDelegate(this.OnBeginGetTripBillingHistory);
            }
            if ((this.onEndGetTripBillingHistoryDelegate == null)) {
                this.onEndGetTripBillingHistoryDelegate = new EndOperationDelegate(this.OnEndGetTripBillingHistory);
            }
            if ((this.onGetTripBillingHistoryCompletedDelegate == null)) {
                this.onGetTripBillingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripBillingHistoryCompleted);
            }
            // The order is token, svClientId, tripGuid, as read back by
            // OnBeginGetTripBillingHistory.
            base.InvokeAsync(this.onBeginGetTripBillingHistoryDelegate, new object[] {
                        token,
                        svClientId,
                        tripGuid}, this.onEndGetTripBillingHistoryDelegate, this.onGetTripBillingHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Identifies the record by its integer tripBillingHistoryId rather than by a trip GUID,
        /// and sends the replacement note text.
        /// </summary>
        public void UpdateTripBillingHistoryNote(string token, int svClientId, int tripBillingHistoryId, string note) {
            base.Channel.UpdateTripBillingHistoryNote(token, svClientId, tripBillingHistoryId, note);
        }
        
        /// <summary>
        /// Begin half of the note update. It must be finished with EndUpdateTripBillingHistoryNote
        /// to see failures.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTripBillingHistoryNote(string token, int svClientId, int tripBillingHistoryId, string note, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateTripBillingHistoryNote(token, svClientId, tripBillingHistoryId, note, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the note update. There is no result, and a failure throws here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateTripBillingHistoryNote(System.IAsyncResult result) {
            base.Channel.EndUpdateTripBillingHistoryNote(result);
        }
        
        /// <summary>
        /// Four slots are read here: 0 is token, 1 is svClientId, 2 is tripBillingHistoryId and 3
        /// is note. Slot 2 is an int, so an unboxing cast applies.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTripBillingHistoryNote(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int tripBillingHistoryId = ((int)(inValues[2]));
            string note = ((string)(inValues[3]));
            return this.BeginUpdateTripBillingHistoryNote(token, svClientId, tripBillingHistoryId, note, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the update has no result to report.
        /// </summary>
        private object[] OnEndUpdateTripBillingHistoryNote(System.IAsyncResult result) {
            this.EndUpdateTripBillingHistoryNote(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdateTripBillingHistoryNoteCompleted with only the error, cancel flag and caller
        /// state, and only when a handler is attached.
        /// </summary>
        private void OnUpdateTripBillingHistoryNoteCompleted(object state) {
            if ((this.UpdateTripBillingHistoryNoteCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTripBillingHistoryNoteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
