#pragma warning disable 1591

namespace CymeVel.ReportService {
    /// <remarks/>
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        /// <remarks/>
        public void NumTripCountedAgainstAuthAsync(int svClientId, System.Guid authID, object userState) {
            // The three delegates are created once per client instance and then reused by every
            // later call to this operation. Each one is bound to this client's own handler
            // methods.
            if ((this.onBeginNumTripCountedAgainstAuthDelegate == null)) {
                this.onBeginNumTripCountedAgainstAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginNumTripCountedAgainstAuth);
            }
            if ((this.onEndNumTripCountedAgainstAuthDelegate == null)) {
                this.onEndNumTripCountedAgainstAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndNumTripCountedAgainstAuth);
            }
            if ((this.onNumTripCountedAgainstAuthCompletedDelegate == null)) {
                this.onNumTripCountedAgainstAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnNumTripCountedAgainstAuthCompleted);
            }
            // InvokeAsync calls the begin delegate with the object array and then the end
            // delegate. It posts the completion callback through the synchronization context
            // captured when the call starts, so handlers run on the starting thread's context,
            // such as a UI thread. Faults from the service reach handlers through e.Error and are
            // not thrown from here.
            base.InvokeAsync(this.onBeginNumTripCountedAgainstAuthDelegate, new object[] {
                        svClientId,
                        authID}, this.onEndNumTripCountedAgainstAuthDelegate, this.onNumTripCountedAgainstAuthCompletedDelegate, userState);
        }

        /// <remarks/>
        public SVModel.NSchDay GetTempateSchedule(int svClientId, System.Guid templateId) {
            // This is a blocking call over the channel. Communication and fault exceptions from
            // the service propagate directly to the caller.
            return base.Channel.GetTempateSchedule(svClientId, templateId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTempateSchedule(int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState) {
            // Begin and End are hidden from the default editor listing, but they stay public for
            // callers using the IAsyncResult pattern. End must be given the IAsyncResult returned
            // here.
            return base.Channel.BeginGetTempateSchedule(svClientId, templateId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetTempateSchedule(System.IAsyncResult result) {
            // Blocks until the reply arrives if it has not already. Any fault from the service is
            // thrown here rather than from Begin.
            return base.Channel.EndGetTempateSchedule(result);
        }
        
        /// <summary>
        /// Adapts the untyped InvokeAsync arguments back into the typed Begin call.
        /// </summary>
        private System.IAsyncResult OnBeginGetTempateSchedule(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in GetTempateScheduleAsync, so index 0 must be the int
            // and index 1 the Guid.
            int svClientId = ((int)(inValues[0]));
            System.Guid templateId = ((System.Guid)(inValues[1]));
            return this.BeginGetTempateSchedule(svClientId, templateId, callback, asyncState);
        }
        
        /// <summary>
        /// Runs when the channel completes and converts the typed result into the object array that
        /// InvokeAsync hands to the completed callback.
        /// </summary>
        private object[] OnEndGetTempateSchedule(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetTempateSchedule(result);
            // The result is wrapped as a one-element array, because InvokeAsync passes every
            // result as an object array of outputs.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the typed event from the generic completion data.
        /// </summary>
        private void OnGetTempateScheduleCompleted(object state) {
            // Without a subscriber the result is dropped. Nothing else observes e.Error, so a
            // failed call with no handler goes unnoticed.
            if ((this.GetTempateScheduleCompleted != null)) {
                // InvokeAsync always passes an InvokeAsyncCompletedEventArgs as the state, which
                // carries the end method's object array together with the error, cancel flag and
                // caller state.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTempateScheduleCompleted(this, new GetTempateScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTempateScheduleAsync(int svClientId, System.Guid templateId) {
            // With no user state, overlapping calls cannot be told apart in the completed handler.
            this.GetTempateScheduleAsync(svClientId, templateId, null);
        }
        
        /// <remarks/>
        public void GetTempateScheduleAsync(int svClientId, System.Guid templateId, object userState) {
            // Lazily creates the begin, end and completion delegates for this operation on first
            // use.
            if ((this.onBeginGetTempateScheduleDelegate == null)) {
                this.onBeginGetTempateScheduleDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetTempateSchedule);
            }
            if ((this.onEndGetTempateScheduleDelegate == null)) {
                this.onEndGetTempateScheduleDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetTempateSchedule);
            }
            if ((this.onGetTempateScheduleCompletedDelegate == null)) {
                this.onGetTempateScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTempateScheduleCompleted);
            }
            base.InvokeAsync(this.onBeginGetTempateScheduleDelegate, new object[] {
                        svClientId,
                        templateId}, this.onEndGetTempateScheduleDelegate, this.onGetTempateScheduleCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SVModel.NSchDay GetTempateScheduleNew(int svClientId, System.Guid templateId) {
            // Same signature and result type as GetTempateSchedule, but it goes to a separate
            // service operation, so the two are not interchangeable on the server side.
            return base.Channel.GetTempateScheduleNew(svClientId, templateId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTempateScheduleNew(int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTempateScheduleNew(svClientId, templateId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchDay EndGetTempateScheduleNew(System.IAsyncResult result) {
            return base.Channel.EndGetTempateScheduleNew(result);
        }
        
        /// <summary>
        /// Index 0 is svClientId and index 1 is templateId, as packed by
        /// GetTempateScheduleNewAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetTempateScheduleNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid templateId = ((System.Guid)(inValues[1]));
            return this.BeginGetTempateScheduleNew(svClientId, templateId, callback, asyncState);
        }
        
        /// <summary>
        /// Single-element results array, so the completed event reads the schedule at index 0.
        /// </summary>
        private object[] OnEndGetTempateScheduleNew(System.IAsyncResult result) {
            SVModel.NSchDay retVal = this.EndGetTempateScheduleNew(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Does nothing when no handler is attached to GetTempateScheduleNewCompleted.
        /// </summary>
        private void OnGetTempateScheduleNewCompleted(object state) {
            if ((this.GetTempateScheduleNewCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTempateScheduleNewCompleted(this, new GetTempateScheduleNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTempateScheduleNewAsync(int svClientId, System.Guid templateId) {
            // Passes null user state into the full overload.
            this.GetTempateScheduleNewAsync(svClientId, templateId, null);
        }
        
        /// <remarks/>
        public void GetTempateScheduleNewAsync(int svClientId, System.Guid templateId, object userState) {
            // The delegates are cached on first use and shared by every later
            // GetTempateScheduleNewAsync call on this client.
            if ((this.onBeginGetTempateScheduleNewDelegate == null)) {
                this.onBeginGetTempateScheduleNewDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetTempateScheduleNew);
            }
            if ((this.onEndGetTempateScheduleNewDelegate == null)) {
                this.onEndGetTempateScheduleNewDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetTempateScheduleNew);
            }
            if ((this.onGetTempateScheduleNewCompletedDelegate == null)) {
                this.onGetTempateScheduleNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTempateScheduleNewCompleted);
            }
            base.InvokeAsync(this.onBeginGetTempateScheduleNewDelegate, new object[] {
                        svClientId,
                        templateId}, this.onEndGetTempateScheduleNewDelegate, this.onGetTempateScheduleNewCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthReportItem> GetTripAuthReportItems(int svClientId) {
            // Returns the report items for one client id as a single blocking call.
            return base.Channel.GetTripAuthReportItems(svClientId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripAuthReportItems(int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripAuthReportItems(svClientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthReportItem> EndGetTripAuthReportItems(System.IAsyncResult result) {
            return base.Channel.EndGetTripAuthReportItems(result);
        }
        
        /// <summary>
        /// This operation takes a single argument, so inValues holds only svClientId at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetTripAuthReportItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            return this.BeginGetTripAuthReportItems(svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetTripAuthReportItems(System.IAsyncResult result) {
            // The collection is passed through as received from the channel.
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthReportItem> retVal = this.EndGetTripAuthReportItems(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTripAuthReportItemsCompleted only when a handler is attached.
        /// </summary>
        private void OnGetTripAuthReportItemsCompleted(object state) {
            if ((this.GetTripAuthReportItemsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTripAuthReportItemsCompleted(this, new GetTripAuthReportItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTripAuthReportItemsAsync(int svClientId) {
            // Passes null user state into the full overload.
            this.GetTripAuthReportItemsAsync(svClientId, null);
        }
        
        /// <remarks/>
        public void GetTripAuthReportItemsAsync(int svClientId, object userState) {
            // Caches the three delegates on the first asynchronous call.
            if ((this.onBeginGetTripAuthReportItemsDelegate == null)) {
                this.onBeginGetTripAuthReportItemsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetTripAuthReportItems);
            }
            if ((this.onEndGetTripAuthReportItemsDelegate == null)) {
                this.onEndGetTripAuthReportItemsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetTripAuthReportItems);
            }
            if ((this.onGetTripAuthReportItemsCompletedDelegate == null)) {
                this.onGetTripAuthReportItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripAuthReportItemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTripAuthReportItemsDelegate, new object[] {
                        svClientId}, this.onEndGetTripAuthReportItemsDelegate, this.onGetTripAuthReportItemsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetUnauthorizedTripsForAuth(out double excessmiles, int svClientId, System.Guid tripAuthRowId) {
            // Two values return from one call: the trip collection as the return value and
            // excessmiles through the out parameter.
            return base.Channel.GetUnauthorizedTripsForAuth(out excessmiles, svClientId, tripAuthRowId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUnauthorizedTripsForAuth(int svClientId, System.Guid tripAuthRowId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnauthorizedTripsForAuth(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetUnauthorizedTripsForAuth(out double excessmiles, System.IAsyncResult result) {
            // The out value is only available from End, because Begin has no out parameter. Both
            // results are set by the same completed call.
            return base.Channel.EndGetUnauthorizedTripsForAuth(out excessmiles, result);
        }
        
        /// <summary>
        /// Unpacks svClientId at index 0 and tripAuthRowId at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetUnauthorizedTripsForAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid tripAuthRowId = ((System.Guid)(inValues[1]));
            return this.BeginGetUnauthorizedTripsForAuth(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        private object[] OnEndGetUnauthorizedTripsForAuth(System.IAsyncResult result) {
            // The value is only a placeholder so the out argument is definitely assigned before
            // the call. EndGetUnauthorizedTripsForAuth always overwrites it, or throws before this
            // array is built.
            double excessmiles = this.GetDefaultValueForInitialization<double>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetUnauthorizedTripsForAuth(out excessmiles, result);
            // Array order is the contract with the completed event, because e.Results reaches
            // GetUnauthorizedTripsForAuthCompletedEventArgs in exactly this order: index 0 is
            // excessmiles and index 1 is the trip collection. Swapping them would make both
            // results come back as the wrong type.
            return new object[] {
                    excessmiles,
                    retVal};
        }
        
        /// <summary>
        /// Raises the completed event with both outputs carried in e.Results.
        /// </summary>
        private void OnGetUnauthorizedTripsForAuthCompleted(object state) {
            if ((this.GetUnauthorizedTripsForAuthCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUnauthorizedTripsForAuthCompleted(this, new GetUnauthorizedTripsForAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUnauthorizedTripsForAuthAsync(int svClientId, System.Guid tripAuthRowId) {
            // Passes null user state into the full overload.
            this.GetUnauthorizedTripsForAuthAsync(svClientId, tripAuthRowId, null);
        }
        
        /// <remarks/>
        public void GetUnauthorizedTripsForAuthAsync(int svClientId, System.Guid tripAuthRowId, object userState) {
            // Cached delegates for the trips-for-authorization operation.
            if ((this.onBeginGetUnauthorizedTripsForAuthDelegate == null)) {
                this.onBeginGetUnauthorizedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetUnauthorizedTripsForAuth);
            }
            if ((this.onEndGetUnauthorizedTripsForAuthDelegate == null)) {
                this.onEndGetUnauthorizedTripsForAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetUnauthorizedTripsForAuth);
            }
            if ((this.onGetUnauthorizedTripsForAuthCompletedDelegate == null)) {
                this.onGetUnauthorizedTripsForAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnauthorizedTripsForAuthCompleted);
            }
            // Only the two inputs are packed here. excessmiles is an output and appears only in
            // the results array.
            base.InvokeAsync(this.onBeginGetUnauthorizedTripsForAuthDelegate, new object[] {
                        svClientId,
                        tripAuthRowId}, this.onEndGetUnauthorizedTripsForAuthDelegate, this.onGetUnauthorizedTripsForAuthCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SVModel.NSchTrip GetSpecificTrip(int svClientId, System.Guid tripGUID) {
            // Fetches one trip by its Guid within the given client.
            return base.Channel.GetSpecificTrip(svClientId, tripGUID);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpecificTrip(int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpecificTrip(svClientId, tripGUID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NSchTrip EndGetSpecificTrip(System.IAsyncResult result) {
            return base.Channel.EndGetSpecificTrip(result);
        }
        
        /// <summary>
        /// Index 0 is the int client id and index 1 is the trip Guid.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpecificTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Guid tripGUID = ((System.Guid)(inValues[1]));
            return this.BeginGetSpecificTrip(svClientId, tripGUID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single trip as Results[0].
        /// </summary>
        private object[] OnEndGetSpecificTrip(System.IAsyncResult result) {
            SVModel.NSchTrip retVal = this.EndGetSpecificTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSpecificTripCompleted only when a handler is attached.
        /// </summary>
        private void OnGetSpecificTripCompleted(object state) {
            if ((this.GetSpecificTripCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpecificTripCompleted(this, new GetSpecificTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSpecificTripAsync(int svClientId, System.Guid tripGUID) {
            // Passes null user state into the full overload.
            this.GetSpecificTripAsync(svClientId, tripGUID, null);
        }
        
        /// <remarks/>
        public void GetSpecificTripAsync(int svClientId, System.Guid tripGUID, object userState) {
            // Cached delegates for GetSpecificTrip.
            if ((this.onBeginGetSpecificTripDelegate == null)) {
                this.onBeginGetSpecificTripDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetSpecificTrip);
            }
            if ((this.onEndGetSpecificTripDelegate == null)) {
                this.onEndGetSpecificTripDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetSpecificTrip);
            }
            if ((this.onGetSpecificTripCompletedDelegate == null)) {
                this.onGetSpecificTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpecificTripCompleted);
            }
            base.InvokeAsync(this.onBeginGetSpecificTripDelegate, new object[] {
                        svClientId,
                        tripGUID}, this.onEndGetSpecificTripDelegate, this.onGetSpecificTripCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetSpecificTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            // The Guid list is sent as given. This method neither checks nor filters it for an
            // empty list or duplicate ids.
            return base.Channel.GetSpecificTrips(svClientId, tripGUIDList);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpecificTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpecificTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetSpecificTrips(System.IAsyncResult result) {
            return base.Channel.EndGetSpecificTrips(result);
        }
        
        private System.IAsyncResult OnBeginGetSpecificTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            // The list instance is passed on as a reference, not rebuilt. Changes made to it after
            // GetSpecificTripsAsync returns may still be visible when the request is serialized.
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            return this.BeginGetSpecificTrips(svClientId, tripGUIDList, callback, asyncState);
        }
        
        /// <summary>
        /// The trip collection becomes Results[0].
        /// </summary>
        private object[] OnEndGetSpecificTrips(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetSpecificTrips(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSpecificTripsCompleted only when a handler is attached.
        /// </summary>
        private void OnGetSpecificTripsCompleted(object state) {
            if ((this.GetSpecificTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpecificTripsCompleted(this, new GetSpecificTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSpecificTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList) {
            this.GetSpecificTripsAsync(svClientId, tripGUIDList, null);
        }
        
        /// <remarks/>
        public void GetSpecificTripsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, object userState) {
            // Cached delegates for GetSpecificTrips.
            if ((this.onBeginGetSpecificTripsDelegate == null)) {
                this.onBeginGetSpecificTripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetSpecificTrips);
            }
            if ((this.onEndGetSpecificTripsDelegate == null)) {
                this.onEndGetSpecificTripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetSpecificTrips);
            }
            if ((this.onGetSpecificTripsCompletedDelegate == null)) {
                this.onGetSpecificTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpecificTripsCompleted);
            }
            // The list instance placed in this array is the one later read back in
            // OnBeginGetSpecificTrips.
            base.InvokeAsync(this.onBeginGetSpecificTripsDelegate, new object[] {
                        svClientId,
                        tripGUIDList}, this.onEndGetSpecificTripsDelegate, this.onGetSpecificTripsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.AuthTripCollection> GetUnauthorizedTripsForAuths(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId) {
            // Sends a list of authorization row ids and returns one AuthTripCollection entry per
            // result, as the service produces them.
            return base.Channel.GetUnauthorizedTripsForAuths(svClientId, tripAuthRowId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUnauthorizedTripsForAuths(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnauthorizedTripsForAuths(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.AuthTripCollection> EndGetUnauthorizedTripsForAuths(System.IAsyncResult result) {
            return base.Channel.EndGetUnauthorizedTripsForAuths(result);
        }
        
        /// <summary>
        /// Index 1 holds the id list, cast back to the same ObservableCollection type that was
        /// packed.
        /// </summary>
        private System.IAsyncResult OnBeginGetUnauthorizedTripsForAuths(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[1]));
            return this.BeginGetUnauthorizedTripsForAuths(svClientId, tripAuthRowId, callback, asyncState);
        }
        
        /// <summary>
        /// The result collection becomes Results[0].
        /// </summary>
        private object[] OnEndGetUnauthorizedTripsForAuths(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.AuthTripCollection> retVal = this.EndGetUnauthorizedTripsForAuths(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUnauthorizedTripsForAuthsCompleted only when a handler is attached.
        /// </summary>
        private void OnGetUnauthorizedTripsForAuthsCompleted(object state) {
            if ((this.GetUnauthorizedTripsForAuthsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUnauthorizedTripsForAuthsCompleted(this, new GetUnauthorizedTripsForAuthsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUnauthorizedTripsForAuthsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId) {
            this.GetUnauthorizedTripsForAuthsAsync(svClientId, tripAuthRowId, null);
        }
        
        /// <remarks/>
        public void GetUnauthorizedTripsForAuthsAsync(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId, object userState) {
            // Cached delegates for the multi-authorization variant.
            if ((this.onBeginGetUnauthorizedTripsForAuthsDelegate == null)) {
                this.onBeginGetUnauthorizedTripsForAuthsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetUnauthorizedTripsForAuths);
            }
            if ((this.onEndGetUnauthorizedTripsForAuthsDelegate == null)) {
                this.onEndGetUnauthorizedTripsForAuthsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetUnauthorizedTripsForAuths);
            }
            if ((this.onGetUnauthorizedTripsForAuthsCompletedDelegate == null)) {
                this.onGetUnauthorizedTripsForAuthsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnauthorizedTripsForAuthsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUnauthorizedTripsForAuthsDelegate, new object[] {
                        svClientId,
                        tripAuthRowId}, this.onEndGetUnauthorizedTripsForAuthsDelegate, this.onGetUnauthorizedTripsForAuthsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool ChangeTripAuth(out string errorMessage, int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName) {
            // The bool reports the outcome, and errorMessage carries the service's text for it.
            // Callers need both values, so the out value must not be ignored.
            return base.Channel.ChangeTripAuth(out errorMessage, svClientId, fromTripAuthId, toTripAuthId, tripGUIDList, userName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeTripAuth(int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName, System.AsyncCallback callback, object asyncState) {
            // Begin sends the user name along with the move. There is no out parameter until End.
            return base.Channel.BeginChangeTripAuth(svClientId, fromTripAuthId, toTripAuthId, tripGUIDList, userName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndChangeTripAuth(out string errorMessage, System.IAsyncResult result) {
            // errorMessage is filled here, from the same reply as the bool.
            return base.Channel.EndChangeTripAuth(out errorMessage, result);
        }
        
        private System.IAsyncResult OnBeginChangeTripAuth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The indexes 0 to 4 mirror the order in which ChangeTripAuthAsync fills its object
            // array. Adding or moving a parameter means changing both places together, or these
            // unboxing casts throw InvalidCastException.
            int svClientId = ((int)(inValues[0]));
            System.Guid fromTripAuthId = ((System.Guid)(inValues[1]));
            System.Guid toTripAuthId = ((System.Guid)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[3]));
            string userName = ((string)(inValues[4]));
            return this.BeginChangeTripAuth(svClientId, fromTripAuthId, toTripAuthId, tripGUIDList, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the two-output results array for the ChangeTripAuth completed event.
        /// </summary>
        private object[] OnEndChangeTripAuth(System.IAsyncResult result) {
            // Placeholder for definite assignment only. EndChangeTripAuth replaces it with
            // whatever message the service returned, which may itself be null.
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndChangeTripAuth(out errorMessage, result);
            // Results order is errorMessage at index 0 and the bool outcome at index 1.
            // ChangeTripAuthCompletedEventArgs receives this array unchanged, so the two positions
            // must stay in step.
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises ChangeTripAuthCompleted only when a handler is attached.
        /// </summary>
        private void OnChangeTripAuthCompleted(object state) {
            if ((this.ChangeTripAuthCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeTripAuthCompleted(this, new ChangeTripAuthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ChangeTripAuthAsync(int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName) {
            this.ChangeTripAuthAsync(svClientId, fromTripAuthId, toTripAuthId, tripGUIDList, userName, null);
        }
        
        /// <remarks/>
        public void ChangeTripAuthAsync(int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName, object userState) {
            // Cached delegates for ChangeTripAuth.
            if ((this.onBeginChangeTripAuthDelegate == null)) {
                this.onBeginChangeTripAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginChangeTripAuth);
            }
            if ((this.onEndChangeTripAuthDelegate == null)) {
                this.onEndChangeTripAuthDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndChangeTripAuth);
            }
            if ((this.onChangeTripAuthCompletedDelegate == null)) {
                this.onChangeTripAuthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeTripAuthCompleted);
            }
            // The order of these five values must match the indexes read in OnBeginChangeTripAuth.
            base.InvokeAsync(this.onBeginChangeTripAuthDelegate, new object[] {
                        svClientId,
                        fromTripAuthId,
                        toTripAuthId,
                        tripGUIDList,
                        userName}, this.onEndChangeTripAuthDelegate, this.onChangeTripAuthCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.OTPStat> GetOTPStats(int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, System.Guid clientId) {
            // fromDate and toDate travel as strings and are not parsed here, so any format rules
            // belong to the service. The id lists and otpSetup are sent as given.
            return base.Channel.GetOTPStats(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, clientId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOTPStats(int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, System.Guid clientId, System.AsyncCallback callback, object asyncState) {
            // Same eleven inputs as the blocking call, plus the callback and state.
            return base.Channel.BeginGetOTPStats(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, clientId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.OTPStat> EndGetOTPStats(System.IAsyncResult result) {
            // Must receive the IAsyncResult from BeginGetOTPStats.
            return base.Channel.EndGetOTPStats(result);
        }
        
        /// <summary>
        /// Adapts the untyped argument array back to BeginGetOTPStats.
        /// </summary>
        private System.IAsyncResult OnBeginGetOTPStats(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Eleven values arrive here, at indexes 0 to 10, in the order GetOTPStats takes its
            // parameters. A mismatch with the packing side only shows up at run time as a failed
            // cast.
            int svClientId = ((int)(inValues[0]));
            string fromDate = ((string)(inValues[1]));
            string toDate = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[5]));
            System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[6]));
            System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[7]));
            int customerId = ((int)(inValues[8]));
            SVModel.OTPSetup otpSetup = ((SVModel.OTPSetup)(inValues[9]));
            System.Guid clientId = ((System.Guid)(inValues[10]));
            return this.BeginGetOTPStats(svClientId, fromDate, toDate, fundingSourceIds, templateRunIdList, driverEmployeeIdList, vehicleIdList, spaceTypeList, customerId, otpSetup, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the statistics collection as Results[0].
        /// </summary>
        private object[] OnEndGetOTPStats(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.OTPStat> retVal = this.EndGetOTPStats(result);
            return new object[] {
                    retVal};
        }
    }
}

#pragma warning restore 1591
