/*
 * Forwards remote operations over the WCF channel, offering each one in three calling styles: a
 * blocking call, a Begin/End pair that goes straight to the channel's asynchronous methods, and an
 * event-based XxxAsync method. The event-based path packs its arguments into an object array and
 * passes it to ClientBase.InvokeAsync along with three delegates. InvokeAsync then calls the
 * OnBegin unpacker, then the OnEnd packer, and finally posts the OnCompleted handler through the
 * synchronization context captured when the call started. OnEnd turns the End call's out value and
 * return value into an object array, and OnCompleted passes that array as e.Results to an
 * event-args object before raising the matching Completed event. The delegate fields are the only
 * state these methods share; each is built on first use and then reused.
 */
namespace CymeVel.SVServiceReference {
    using System;

    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {

        /// <remarks/>
        public void GetIdsForCustomersWithTripsInDateRangeAsync(string token, int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> customers, bool includeCanceledTrips, object userState) {
            // The three delegates are built the first time this method runs on a client instance
            // and kept in fields, so later calls reuse the same instances instead of allocating
            // new ones.
            if ((this.onBeginGetIdsForCustomersWithTripsInDateRangeDelegate == null)) {
                this.onBeginGetIdsForCustomersWithTripsInDateRangeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetIdsForCustomersWithTripsInDateRange);
            }
            // InvokeAsync calls the End delegate once the channel reports completion; it turns the
            // reply into the results array that handlers later see as e.Results.
            if ((this.onEndGetIdsForCustomersWithTripsInDateRangeDelegate == null)) {
                this.onEndGetIdsForCustomersWithTripsInDateRangeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetIdsForCustomersWithTripsInDateRange);
            }
            // A SendOrPostCallback is the shape InvokeAsync posts through the synchronization
            // context captured at call time, so the completed handler runs on the caller's
            // context, such as a UI thread, when one exists.
            if ((this.onGetIdsForCustomersWithTripsInDateRangeCompletedDelegate == null)) {
                this.onGetIdsForCustomersWithTripsInDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIdsForCustomersWithTripsInDateRangeCompleted);
            }
            // The order of this array is a contract with the OnBegin unpacker, which reads it by
            // index: token at 0, svClientId at 1, fromDate at 2, toDate at 3, customers at 4 and
            // includeCanceledTrips at 5. The dates go in as unparsed strings, and the array holds
            // the customers collection reference that was passed in.
            base.InvokeAsync(this.onBeginGetIdsForCustomersWithTripsInDateRangeDelegate, new object[] {
                        token,
                        svClientId,
                        fromDate,
                        toDate,
                        customers,
                        includeCanceledTrips}, this.onEndGetIdsForCustomersWithTripsInDateRangeDelegate, this.onGetIdsForCustomersWithTripsInDateRangeCompletedDelegate, userState);
        }

        /// <summary>
        /// The blocking call waits on the channel for the reply. Any fault or communication
        /// exception raised by the channel propagates straight to the caller.
        /// </summary>
        public void AddTripOther(string token, int svClientId, SVModel.TripOther tripOther) {
            base.Channel.AddTripOther(token, svClientId, tripOther);
        }

        /// <summary>
        /// The Advanced attribute lets editors that honour EditorBrowsableAttribute hide this
        /// method from ordinary completion lists. The callback and asyncState go unchanged to the
        /// channel's Begin method, so the channel owns the pending operation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddTripOther(string token, int svClientId, SVModel.TripOther tripOther, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddTripOther(token, svClientId, tripOther, callback, asyncState);
        }

        /// <summary>
        /// Pass it the IAsyncResult returned by BeginAddTripOther. The operation returns no value,
        /// so ending the call is the only point where a remote fault surfaces, as an exception.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddTripOther(System.IAsyncResult result) {
            base.Channel.EndAddTripOther(result);
        }

        /// <summary>
        /// InvokeAsync calls this with the array built in AddTripOtherAsync. Each cast expects an
        /// exact type at its index, so reordering the array in one place but not the other throws
        /// InvalidCastException. Index 1 must hold a boxed int for the unboxing to succeed.
        /// </summary>
        private System.IAsyncResult OnBeginAddTripOther(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripOther tripOther = ((SVModel.TripOther)(inValues[2]));
            return this.BeginAddTripOther(token, svClientId, tripOther, callback, asyncState);
        }

        /// <summary>
        /// This operation has no return value and no out parameters, so the results array is null.
        /// Handlers of this call therefore get no e.Results, only error, cancellation and user
        /// state.
        /// </summary>
        private object[] OnEndAddTripOther(System.IAsyncResult result) {
            this.EndAddTripOther(result);
            // A null results array is what lets OnAddTripOtherCompleted use a plain
            // AsyncCompletedEventArgs instead of a typed one.
            return null;
        }

        /// <summary>
        /// This runs on the posted context after the End delegate finishes. If no handler is
        /// attached to AddTripOtherCompleted, the outcome is dropped without any notice, including
        /// any error InvokeAsync captured.
        /// </summary>
        private void OnAddTripOtherCompleted(object state) {
            if ((this.AddTripOtherCompleted != null)) {
                // The state that InvokeAsync posts is an InvokeAsyncCompletedEventArgs, so this
                // cast holds for callbacks that arrive through that path.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers should check Error before treating the call as successful, because a
                // failure in EndAddTripOther reaches them here instead of being thrown.
                this.AddTripOtherCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther) {
            // With a null userState, handlers cannot use UserState to tell apart several
            // AddTripOther calls that are in flight at once.
            this.AddTripOtherAsync(token, svClientId, tripOther, null);
        }

        /// <remarks/>
        public void AddTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther, object userState) {
            // Each null check builds its delegate only the first time AddTripOtherAsync runs on
            // this client; later calls reuse the stored one.
            if ((this.onBeginAddTripOtherDelegate == null)) {
                this.onBeginAddTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddTripOther);
            }
            if ((this.onEndAddTripOtherDelegate == null)) {
                this.onEndAddTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddTripOther);
            }
            if ((this.onAddTripOtherCompletedDelegate == null)) {
                this.onAddTripOtherCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddTripOtherCompleted);
            }
            // The three values go in the order OnBeginAddTripOther reads them. userState comes
            // back untouched to handlers as e.UserState.
            base.InvokeAsync(this.onBeginAddTripOtherDelegate, new object[] {
                        token,
                        svClientId,
                        tripOther}, this.onEndAddTripOtherDelegate, this.onAddTripOtherCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The blocking delete has the same shape as AddTripOther and sends the whole TripOther
        /// object rather than a key.
        /// </summary>
        public void DeleteTripOther(string token, int svClientId, SVModel.TripOther tripOther) {
            base.Channel.DeleteTripOther(token, svClientId, tripOther);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTripOther(string token, int svClientId, SVModel.TripOther tripOther, System.AsyncCallback callback, object asyncState) {
            // The channel's Begin method returns the IAsyncResult, which the caller must later
            // hand to EndDeleteTripOther.
            return base.Channel.BeginDeleteTripOther(token, svClientId, tripOther, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteTripOther(System.IAsyncResult result) {
            // When this runs inside the event-based path, InvokeAsync catches any exception it
            // throws and reports it as e.Error, so the exception does not reach the code that
            // called DeleteTripOtherAsync.
            base.Channel.EndDeleteTripOther(result);
        }
        
        /// <summary>
        /// Reads the array built by DeleteTripOtherAsync. A null at index 2 passes the reference
        /// cast to TripOther and is sent to the channel as null.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTripOther(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripOther tripOther = ((SVModel.TripOther)(inValues[2]));
            return this.BeginDeleteTripOther(token, svClientId, tripOther, callback, asyncState);
        }
        
        /// <summary>
        /// The delete returns nothing, so a handler can only learn the outcome from whether Error
        /// is set.
        /// </summary>
        private object[] OnEndDeleteTripOther(System.IAsyncResult result) {
            this.EndDeleteTripOther(result);
            return null;
        }
        
        /// <summary>
        /// The handler has the same shape as on the add path: with no subscriber on
        /// DeleteTripOtherCompleted, the result and any error are lost.
        /// </summary>
        private void OnDeleteTripOtherCompleted(object state) {
            if ((this.DeleteTripOtherCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteTripOtherCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther) {
            // Forwards the call with a null userState.
            this.DeleteTripOtherAsync(token, svClientId, tripOther, null);
        }
        
        /// <remarks/>
        public void DeleteTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther, object userState) {
            // The completed callback is bound to OnDeleteTripOtherCompleted, so this call raises
            // DeleteTripOtherCompleted and not the add or update event.
            if ((this.onBeginDeleteTripOtherDelegate == null)) {
                this.onBeginDeleteTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteTripOther);
            }
            if ((this.onEndDeleteTripOtherDelegate == null)) {
                this.onEndDeleteTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteTripOther);
            }
            if ((this.onDeleteTripOtherCompletedDelegate == null)) {
                this.onDeleteTripOtherCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTripOtherCompleted);
            }
            // The argument order matches the indexes that OnBeginDeleteTripOther reads.
            base.InvokeAsync(this.onBeginDeleteTripOtherDelegate, new object[] {
                        token,
                        svClientId,
                        tripOther}, this.onEndDeleteTripOtherDelegate, this.onDeleteTripOtherCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The blocking update sends the full TripOther object and returns nothing. Success is
        /// shown only by the call returning without an exception.
        /// </summary>
        public void UpdateTripOther(string token, int svClientId, SVModel.TripOther tripOther) {
            base.Channel.UpdateTripOther(token, svClientId, tripOther);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTripOther(string token, int svClientId, SVModel.TripOther tripOther, System.AsyncCallback callback, object asyncState) {
            // Hands off to the channel's asynchronous update; finish the call with
            // EndUpdateTripOther and the same IAsyncResult.
            return base.Channel.BeginUpdateTripOther(token, svClientId, tripOther, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateTripOther(System.IAsyncResult result) {
            base.Channel.EndUpdateTripOther(result);
        }
        
        /// <summary>
        /// Indexes 0 to 2 mirror the array built in UpdateTripOtherAsync: token, svClientId, then
        /// the TripOther.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateTripOther(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.TripOther tripOther = ((SVModel.TripOther)(inValues[2]));
            return this.BeginUpdateTripOther(token, svClientId, tripOther, callback, asyncState);
        }
        
        /// <summary>
        /// A null results array, as with add and delete, since the update produces no value.
        /// </summary>
        private object[] OnEndUpdateTripOther(System.IAsyncResult result) {
            this.EndUpdateTripOther(result);
            return null;
        }
        
        /// <summary>
        /// UpdateTripOtherCompleted receives an args object with no results, only error,
        /// cancellation and user state.
        /// </summary>
        private void OnUpdateTripOtherCompleted(object state) {
            if ((this.UpdateTripOtherCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTripOtherCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther) {
            // Forwards the call with a null userState.
            this.UpdateTripOtherAsync(token, svClientId, tripOther, null);
        }
        
        /// <remarks/>
        public void UpdateTripOtherAsync(string token, int svClientId, SVModel.TripOther tripOther, object userState) {
            // Builds the update delegates on first use. Each of the three is tied to this
            // operation's own OnBegin, OnEnd and OnCompleted methods.
            if ((this.onBeginUpdateTripOtherDelegate == null)) {
                this.onBeginUpdateTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateTripOther);
            }
            if ((this.onEndUpdateTripOtherDelegate == null)) {
                this.onEndUpdateTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateTripOther);
            }
            if ((this.onUpdateTripOtherCompletedDelegate == null)) {
                this.onUpdateTripOtherCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTripOtherCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateTripOtherDelegate, new object[] {
                        token,
                        svClientId,
                        tripOther}, this.onEndUpdateTripOtherDelegate, this.onUpdateTripOtherCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the ObservableCollection of TripOther taken from the channel reply. It raises
        /// CollectionChanged when the caller later changes it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripOther> GetTripOther(string token, int svClientId) {
            return base.Channel.GetTripOther(token, svClientId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripOther(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripOther(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripOther> EndGetTripOther(System.IAsyncResult result) {
            return base.Channel.EndGetTripOther(result);
        }
        
        /// <summary>
        /// This operation takes only token and svClientId, so the array from GetTripOtherAsync has
        /// two elements, and nothing beyond index 1 is read.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripOther(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetTripOther(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Places the collection as the only element of the results array, so it sits at
        /// e.Results[0]. A null reply becomes a one-element array holding null, not a null array.
        /// </summary>
        private object[] OnEndGetTripOther(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripOther> retVal = this.EndGetTripOther(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the void operations, this handler builds a typed args object so subscribers can
        /// reach the returned collection.
        /// </summary>
        private void OnGetTripOtherCompleted(object state) {
            if ((this.GetTripOtherCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // GetTripOtherCompletedEventArgs receives the raw results array together with
                // error, cancellation and user state.
                this.GetTripOtherCompleted(this, new GetTripOtherCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTripOtherAsync(string token, int svClientId) {
            // Forwards the call with a null userState.
            this.GetTripOtherAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetTripOtherAsync(string token, int svClientId, object userState) {
            // Builds the delegates for the GetTripOther round trip on first use.
            if ((this.onBeginGetTripOtherDelegate == null)) {
                this.onBeginGetTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetTripOther);
            }
            if ((this.onEndGetTripOtherDelegate == null)) {
                this.onEndGetTripOtherDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetTripOther);
            }
            if ((this.onGetTripOtherCompletedDelegate == null)) {
                this.onGetTripOtherCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripOtherCompleted);
            }
            base.InvokeAsync(this.onBeginGetTripOtherDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetTripOtherDelegate, this.onGetTripOtherCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The blocking fetch returns a single StartupObject for the given token and client id,
        /// exactly as the channel delivers it.
        /// </summary>
        public SVModel.StartupObject GetStartupInfo(string token, int svClientId) {
            return base.Channel.GetStartupInfo(token, svClientId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStartupInfo(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStartupInfo(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.StartupObject EndGetStartupInfo(System.IAsyncResult result) {
            return base.Channel.EndGetStartupInfo(result);
        }
        
        /// <summary>
        /// Same two-argument layout as GetTripOther: token at 0 and svClientId at 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetStartupInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetStartupInfo(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Same single-element packing, with the StartupObject at index 0.
        /// </summary>
        private object[] OnEndGetStartupInfo(System.IAsyncResult result) {
            SVModel.StartupObject retVal = this.EndGetStartupInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetStartupInfoCompleted with the results array wrapped in its own typed args.
        /// </summary>
        private void OnGetStartupInfoCompleted(object state) {
            if ((this.GetStartupInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStartupInfoCompleted(this, new GetStartupInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetStartupInfoAsync(string token, int svClientId) {
            // Forwards the call with a null userState.
            this.GetStartupInfoAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetStartupInfoAsync(string token, int svClientId, object userState) {
            // Builds the startup-info delegates on first use.
            if ((this.onBeginGetStartupInfoDelegate == null)) {
                this.onBeginGetStartupInfoDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetStartupInfo);
            }
            if ((this.onEndGetStartupInfoDelegate == null)) {
                this.onEndGetStartupInfoDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetStartupInfo);
            }
            if ((this.onGetStartupInfoCompletedDelegate == null)) {
                this.onGetStartupInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStartupInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetStartupInfoDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetStartupInfoDelegate, this.onGetStartupInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the channel's collection of TemplateSchedule for the given token and client id.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> GetTemplateSchedules(string token, int svClientId) {
            return base.Channel.GetTemplateSchedules(token, svClientId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTemplateSchedules(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTemplateSchedules(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> EndGetTemplateSchedules(System.IAsyncResult result) {
            return base.Channel.EndGetTemplateSchedules(result);
        }
        
        /// <summary>
        /// Unpacks the same two-element layout used by the other read operations.
        /// </summary>
        private System.IAsyncResult OnBeginGetTemplateSchedules(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetTemplateSchedules(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// The collection of schedules ends up at index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetTemplateSchedules(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> retVal = this.EndGetTemplateSchedules(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTemplateSchedulesCompleted; with no subscriber, the fetched schedules are
        /// discarded.
        /// </summary>
        private void OnGetTemplateSchedulesCompleted(object state) {
            if ((this.GetTemplateSchedulesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTemplateSchedulesCompleted(this, new GetTemplateSchedulesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTemplateSchedulesAsync(string token, int svClientId) {
            this.GetTemplateSchedulesAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetTemplateSchedulesAsync(string token, int svClientId, object userState) {
            // Builds the delegates on first use, each bound to the GetTemplateSchedules handlers
            // and not to the New variant.
            if ((this.onBeginGetTemplateSchedulesDelegate == null)) {
                this.onBeginGetTemplateSchedulesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetTemplateSchedules);
            }
            if ((this.onEndGetTemplateSchedulesDelegate == null)) {
                this.onEndGetTemplateSchedulesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetTemplateSchedules);
            }
            if ((this.onGetTemplateSchedulesCompletedDelegate == null)) {
                this.onGetTemplateSchedulesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTemplateSchedulesCompleted);
            }
            base.InvokeAsync(this.onBeginGetTemplateSchedulesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetTemplateSchedulesDelegate, this.onGetTemplateSchedulesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Has the same parameters and return type as GetTemplateSchedules but calls a separate
        /// channel operation, so switching from one to the other changes which remote operation
        /// runs.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> GetTemplateSchedulesNew(string token, int svClientId) {
            return base.Channel.GetTemplateSchedulesNew(token, svClientId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTemplateSchedulesNew(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTemplateSchedulesNew(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> EndGetTemplateSchedulesNew(System.IAsyncResult result) {
            return base.Channel.EndGetTemplateSchedulesNew(result);
        }
        
        /// <summary>
        /// Two-element unpack; the layout matches GetTemplateSchedulesNewAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetTemplateSchedulesNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetTemplateSchedulesNew(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the schedules as the only result, at index 0.
        /// </summary>
        private object[] OnEndGetTemplateSchedulesNew(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.TemplateSchedule> retVal = this.EndGetTemplateSchedulesNew(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises its own GetTemplateSchedulesNewCompleted event, separate from the one used by
        /// GetTemplateSchedules.
        /// </summary>
        private void OnGetTemplateSchedulesNewCompleted(object state) {
            if ((this.GetTemplateSchedulesNewCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTemplateSchedulesNewCompleted(this, new GetTemplateSchedulesNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTemplateSchedulesNewAsync(string token, int svClientId) {
            this.GetTemplateSchedulesNewAsync(token, svClientId, null);
        }
        
        /// <remarks/>
        public void GetTemplateSchedulesNewAsync(string token, int svClientId, object userState) {
            // Builds the delegates on first use, each bound to the New handlers.
            if ((this.onBeginGetTemplateSchedulesNewDelegate == null)) {
                this.onBeginGetTemplateSchedulesNewDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetTemplateSchedulesNew);
            }
            if ((this.onEndGetTemplateSchedulesNewDelegate == null)) {
                this.onEndGetTemplateSchedulesNewDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetTemplateSchedulesNew);
            }
            if ((this.onGetTemplateSchedulesNewCompletedDelegate == null)) {
                this.onGetTemplateSchedulesNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTemplateSchedulesNewCompleted);
            }
            base.InvokeAsync(this.onBeginGetTemplateSchedulesNewDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetTemplateSchedulesNewDelegate, this.onGetTemplateSchedulesNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The channel fills errorMessage alongside the bool result. optionalRunSelection is a
        /// collection of ints sent as given, and the client does not parse forDate.
        /// </summary>
        public bool CreateTemplateScheduleNew(out string errorMessage, string token, int svClientId, string forDate, string templateName, string desc, System.Collections.ObjectModel.ObservableCollection<int> optionalRunSelection) {
            return base.Channel.CreateTemplateScheduleNew(out errorMessage, token, svClientId, forDate, templateName, desc, optionalRunSelection);
        }
        
        /// <summary>
        /// The Begin form has no errorMessage parameter, because an out value only exists once the
        /// call has ended.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateTemplateScheduleNew(string token, int svClientId, string forDate, string templateName, string desc, System.Collections.ObjectModel.ObservableCollection<int> optionalRunSelection, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateTemplateScheduleNew(token, svClientId, forDate, templateName, desc, optionalRunSelection, callback, asyncState);
        }
        
        /// <summary>
        /// Pass it the IAsyncResult from BeginCreateTemplateScheduleNew. It returns the bool and
        /// fills errorMessage from the same reply.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCreateTemplateScheduleNew(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndCreateTemplateScheduleNew(out errorMessage, result);
        }
        
        /// <summary>
        /// Reads six values by index: token 0, svClientId 1, forDate 2, templateName 3, desc 4,
        /// optionalRunSelection 5. Indexes 2 to 4 are all strings, so reordering them would not
        /// fail a cast and would quietly send each text in the wrong field.
        /// </summary>
        private System.IAsyncResult OnBeginCreateTemplateScheduleNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            string templateName = ((string)(inValues[3]));
            string desc = ((string)(inValues[4]));
            // A null at index 5 passes this cast and is sent as a null selection.
            System.Collections.ObjectModel.ObservableCollection<int> optionalRunSelection = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[5]));
            return this.BeginCreateTemplateScheduleNew(token, svClientId, forDate, templateName, desc, optionalRunSelection, callback, asyncState);
        }
        
        private object[] OnEndCreateTemplateScheduleNew(System.IAsyncResult result) {
            // GetDefaultValueForInitialization<string>() gives default(string), which is null. The
            // out argument of the End call then overwrites it.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            // The results array puts the out value first and the return value second. For example,
            // a reply of false with message "no runs" packs as { "no runs", false }, and code that
            // reads e.Results must follow that order.
            bool retVal = this.EndCreateTemplateScheduleNew(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context and raises CreateTemplateScheduleNewCompleted with typed
        /// args built from the two-element results.
        /// </summary>
        private void OnCreateTemplateScheduleNewCompleted(object state) {
            if ((this.CreateTemplateScheduleNewCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // CreateTemplateScheduleNewCompletedEventArgs gets the whole array, message at
                // index 0 and bool at index 1.
                this.CreateTemplateScheduleNewCompleted(this, new CreateTemplateScheduleNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateTemplateScheduleNewAsync(string token, int svClientId, string forDate, string templateName, string desc, System.Collections.ObjectModel.ObservableCollection<int> optionalRunSelection) {
            // Forwards the call with a null userState.
            this.CreateTemplateScheduleNewAsync(token, svClientId, forDate, templateName, desc, optionalRunSelection, null);
        }
        
        /// <remarks/>
        public void CreateTemplateScheduleNewAsync(string token, int svClientId, string forDate, string templateName, string desc, System.Collections.ObjectModel.ObservableCollection<int> optionalRunSelection, object userState) {
            // Builds the create delegates on first use for this client.
            if ((this.onBeginCreateTemplateScheduleNewDelegate == null)) {
                this.onBeginCreateTemplateScheduleNewDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginCreateTemplateScheduleNew);
            }
            if ((this.onEndCreateTemplateScheduleNewDelegate == null)) {
                this.onEndCreateTemplateScheduleNewDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndCreateTemplateScheduleNew);
            }
            if ((this.onCreateTemplateScheduleNewCompletedDelegate == null)) {
                this.onCreateTemplateScheduleNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateTemplateScheduleNewCompleted);
            }
            // The order of these six values must match the indexes in
            // OnBeginCreateTemplateScheduleNew exactly.
            base.InvokeAsync(this.onBeginCreateTemplateScheduleNewDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        templateName,
                        desc,
                        optionalRunSelection}, this.onEndCreateTemplateScheduleNewDelegate, this.onCreateTemplateScheduleNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes by a Guid key, unlike the trip-other delete, which sends a whole object. The
        /// bool and errorMsg both come back from the channel.
        /// </summary>
        public bool DeleteTemplateScheduleNew(out string errorMsg, string token, int svClientId, System.Guid templateId) {
            return base.Channel.DeleteTemplateScheduleNew(out errorMsg, token, svClientId, templateId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTemplateScheduleNew(string token, int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState) {
            // Only the inputs travel here; errorMsg waits for EndDeleteTemplateScheduleNew.
            return base.Channel.BeginDeleteTemplateScheduleNew(token, svClientId, templateId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteTemplateScheduleNew(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDeleteTemplateScheduleNew(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads three values: token 0, svClientId 1, templateId 2.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTemplateScheduleNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Index 2 is unboxed to Guid, so any other type there throws, and a null there throws
            // NullReferenceException.
            System.Guid templateId = ((System.Guid)(inValues[2]));
            return this.BeginDeleteTemplateScheduleNew(token, svClientId, templateId, callback, asyncState);
        }
        
        private object[] OnEndDeleteTemplateScheduleNew(System.IAsyncResult result) {
            // The default here is null, and the End call's out argument replaces it.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            // As in the create path, the results are packed as { errorMsg, retVal }, so the
            // message is at index 0 and the bool at index 1.
            bool retVal = this.EndDeleteTemplateScheduleNew(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteTemplateScheduleNewCompleted with typed args wrapped around that
        /// two-element array.
        /// </summary>
        private void OnDeleteTemplateScheduleNewCompleted(object state) {
            if ((this.DeleteTemplateScheduleNewCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteTemplateScheduleNewCompleted(this, new DeleteTemplateScheduleNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteTemplateScheduleNewAsync(string token, int svClientId, System.Guid templateId) {
            // Forwards the call with a null userState.
            this.DeleteTemplateScheduleNewAsync(token, svClientId, templateId, null);
        }
        
        /// <remarks/>
        public void DeleteTemplateScheduleNewAsync(string token, int svClientId, System.Guid templateId, object userState) {
            // Builds the template-delete delegates on first use.
            if ((this.onBeginDeleteTemplateScheduleNewDelegate == null)) {
                this.onBeginDeleteTemplateScheduleNewDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteTemplateScheduleNew);
            }
            if ((this.onEndDeleteTemplateScheduleNewDelegate == null)) {
                this.onEndDeleteTemplateScheduleNewDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteTemplateScheduleNew);
            }
            if ((this.onDeleteTemplateScheduleNewCompletedDelegate == null)) {
                this.onDeleteTemplateScheduleNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTemplateScheduleNewCompleted);
            }
            // The array holds the Guid boxed at index 2, which OnBeginDeleteTemplateScheduleNew
            // unboxes.
            base.InvokeAsync(this.onBeginDeleteTemplateScheduleNewDelegate, new object[] {
                        token,
                        svClientId,
                        templateId}, this.onEndDeleteTemplateScheduleNewDelegate, this.onDeleteTemplateScheduleNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a collection of Guid values with errorMsg filled from the same reply. templateId
        /// selects the template, and forDate goes as an unparsed string.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> ScheduleFromTemplate(out string errorMsg, string token, int svClientId, System.Guid templateId, string forDate) {
            return base.Channel.ScheduleFromTemplate(out errorMsg, token, svClientId, templateId, forDate);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginScheduleFromTemplate(string token, int svClientId, System.Guid templateId, string forDate, System.AsyncCallback callback, object asyncState) {
            // Only the four inputs plus callback and state go to the channel; errorMsg and the
            // Guid collection arrive at End.
            return base.Channel.BeginScheduleFromTemplate(token, svClientId, templateId, forDate, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> EndScheduleFromTemplate(out string errorMsg, System.IAsyncResult result) {
            // Pass it the IAsyncResult from BeginScheduleFromTemplate.
            return base.Channel.EndScheduleFromTemplate(out errorMsg, result);
        }
        
        /// <summary>
        /// Reads four inputs: token 0, svClientId 1, templateId 2 (unboxed as Guid), forDate 3.
        /// </summary>
        private System.IAsyncResult OnBeginScheduleFromTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid templateId = ((System.Guid)(inValues[2]));
            string forDate = ((string)(inValues[3]));
            return this.BeginScheduleFromTemplate(token, svClientId, templateId, forDate, callback, asyncState);
        }
        
        private object[] OnEndScheduleFromTemplate(System.IAsyncResult result) {
            // A null placeholder, replaced by the End call's out value.
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<System.Guid> retVal = this.EndScheduleFromTemplate(out errorMsg, result);
            // Packs { errorMsg, collection of Guid }. The collection sits at index 1 here, whereas
            // the read-only operations above put their single result at index 0.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Raises ScheduleFromTemplateCompleted only when a handler is attached; otherwise the
        /// created ids and any message are dropped.
        /// </summary>
        private void OnScheduleFromTemplateCompleted(object state) {
            if ((this.ScheduleFromTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // ScheduleFromTemplateCompletedEventArgs receives the two-element results together
                // with error, cancellation and user state.
                this.ScheduleFromTemplateCompleted(this, new ScheduleFromTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ScheduleFromTemplateAsync(string token, int svClientId, System.Guid templateId, string forDate) {
            // Forwards the call with a null userState to the overload that accepts one.
            this.ScheduleFromTemplateAsync(token, svClientId, templateId, forDate, null);
        }
    }
}
