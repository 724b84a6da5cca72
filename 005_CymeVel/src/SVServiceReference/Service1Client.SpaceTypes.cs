/*
 * Exposes the space-type, capacity and vehicle operations of IService1 through the WCF channel
 * that ClientBase holds, each in three calling styles: a blocking call on base.Channel, a
 * Begin/End pair for the IAsyncResult pattern, and an event-based Async method. On the event-based
 * path, XxxAsync packs its arguments into an object array in parameter order and hands it to
 * ClientBase.InvokeAsync with three cached delegates. OnBeginXxx unpacks that array by index and
 * starts the Begin call. OnEndXxx finishes it and packs any out value and return value into a
 * result array, or null for void operations. OnXxxCompleted then turns the InvokeAsync state into
 * event args and raises XxxCompleted. Per-operation delegate fields and each Completed event's
 * subscribers are the state shared across calls on one client instance.
 */
namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        /// <summary>
        /// Begin adapter for the upload operation, called by ClientBase.InvokeAsync with the array
        /// built in UploadCapcityDetailAsync; it must read the same indexes in the same order that
        /// array was filled, or the casts below throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginUploadCapcityDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // Unboxing cast: the slot must hold a boxed int exactly, so the Async method must put
            // the int argument here and nothing else.
            int svClientId = ((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            // The whole collection reference is passed on as it was put in the array; the channel
            // serializes it when the request is sent.
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capTypeDetailList = ((System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity>)(inValues[3]));
            return this.BeginUploadCapcityDetail(token, svClientId, capacityType, capTypeDetailList, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter for a void operation: EndUploadCapcityDetail is called for its side effects
        /// and for any exception, which InvokeAsync catches and reports through Error, and null is
        /// returned because there is no result to pass on.
        /// </summary>
        private object[] OnEndUploadCapcityDetail(System.IAsyncResult result) {
            this.EndUploadCapcityDetail(result);
            return null;
        }
        
        /// <summary>
        /// Runs through the AsyncOperation that InvokeAsync created, so on a thread with a
        /// SynchronizationContext, such as a UI thread, handlers run on the thread that started the
        /// call.
        /// </summary>
        private void OnUploadCapcityDetailCompleted(object state) {
            // With no subscriber the outcome, including any error, is dropped without notice.
            if ((this.UploadCapcityDetailCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is enough here because the void operation has no
                // Results to expose; callers check Error and Cancelled.
                this.UploadCapcityDetailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without caller state; passes null, so handlers see a null UserState.
        /// </summary>
        public void UploadCapcityDetailAsync(string token, int svClientId, string capacityType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capTypeDetailList) {
            this.UploadCapcityDetailAsync(token, svClientId, capacityType, capTypeDetailList, null);
        }
        
        /// <summary>
        /// Starts the upload without blocking and reports the outcome only through
        /// UploadCapcityDetailCompleted; the userState comes back unchanged as UserState and lets a
        /// caller tell overlapping calls apart.
        /// </summary>
        public void UploadCapcityDetailAsync(string token, int svClientId, string capacityType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capTypeDetailList, object userState) {
            // The three delegates are created on first use and kept in fields, so later calls on
            // the same client reuse them instead of allocating new ones.
            if ((this.onBeginUploadCapcityDetailDelegate == null)) {
                this.onBeginUploadCapcityDetailDelegate = new BeginOperationDelegate(this.OnBeginUploadCapcityDetail);
            }
            if ((this.onEndUploadCapcityDetailDelegate == null)) {
                this.onEndUploadCapcityDetailDelegate = new EndOperationDelegate(this.OnEndUploadCapcityDetail);
            }
            if ((this.onUploadCapcityDetailCompletedDelegate == null)) {
                this.onUploadCapcityDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadCapcityDetailCompleted);
            }
            // The array order here (token at 0, svClientId at 1, capacityType at 2, list at 3) is
            // the contract OnBeginUploadCapcityDetail reads back; reordering either side breaks
            // the casts.
            this.InvokeAsync(this.onBeginUploadCapcityDetailDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType,
                        capTypeDetailList}, this.onEndUploadCapcityDetailDelegate, this.onUploadCapcityDetailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: waits for the service reply and returns its collection of capacity types;
        /// communication failures and service faults surface here as exceptions.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> GetCapacityTypes(string token, int svClientId) {
            return base.Channel.GetCapacityTypes(token, svClientId);
        }
        
        /// <summary>
        /// Advanced editor visibility hides the Begin/End pair from default IntelliSense listings;
        /// the pair is still public and callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCapacityTypes(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCapacityTypes(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginGetCapacityTypes; it blocks until the reply
        /// arrives if called before completion and rethrows any failure of the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> EndGetCapacityTypes(System.IAsyncResult result) {
            return base.Channel.EndGetCapacityTypes(result);
        }
        
        /// <summary>
        /// Reads the two slots filled by GetCapacityTypesAsync: index 0 as the token string and
        /// index 1 as the boxed client id.
        /// </summary>
        private System.IAsyncResult OnBeginGetCapacityTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetCapacityTypes(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array; GetCapacityTypesCompletedEventArgs
        /// receives this array as e.Results.
        /// </summary>
        private object[] OnEndGetCapacityTypes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> retVal = this.EndGetCapacityTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If EndGetCapacityTypes threw, InvokeAsync passes null Results and sets Error, so
        /// handlers must check Error before reading the result.
        /// </summary>
        private void OnGetCapacityTypesCompleted(object state) {
            if ((this.GetCapacityTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCapacityTypesCompleted(this, new GetCapacityTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCapacityTypesAsync(string token, int svClientId) {
            this.GetCapacityTypesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Same lazy-delegate and packing pattern as the upload operation, with a two-element
        /// argument array.
        /// </summary>
        public void GetCapacityTypesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetCapacityTypesDelegate == null)) {
                this.onBeginGetCapacityTypesDelegate = new BeginOperationDelegate(this.OnBeginGetCapacityTypes);
            }
            if ((this.onEndGetCapacityTypesDelegate == null)) {
                this.onEndGetCapacityTypesDelegate = new EndOperationDelegate(this.OnEndGetCapacityTypes);
            }
            if ((this.onGetCapacityTypesCompletedDelegate == null)) {
                this.onGetCapacityTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCapacityTypesCompleted);
            }
            // Array order token then svClientId matches what OnBeginGetCapacityTypes reads back.
            this.InvokeAsync(this.onBeginGetCapacityTypesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetCapacityTypesDelegate, this.onGetCapacityTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of a vehicle: the service's bool result is returned and its message
        /// comes back through the out parameter errorMessage.
        /// </summary>
        public bool UpdateVehicle(out string errorMessage, string token, int svClientId, SVModel.Vehicle vehic, string UserName) {
            return base.Channel.UpdateVehicle(out errorMessage, token, svClientId, vehic, UserName);
        }
        
        /// <summary>
        /// The out parameter is absent from Begin because its value only exists once the call
        /// completes; it is returned from EndUpdateVehicle instead.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateVehicle(string token, int svClientId, SVModel.Vehicle vehic, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateVehicle(token, svClientId, vehic, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Supplies both parts of the reply: the message as the out argument and the success flag
        /// as the return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateVehicle(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndUpdateVehicle(out errorMessage, result);
        }
        
        /// <summary>
        /// Unpacks four slots: 0 token, 1 boxed client id, 2 the vehicle object, 3 the user name,
        /// matching UpdateVehicleAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Vehicle vehic = ((SVModel.Vehicle)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginUpdateVehicle(token, svClientId, vehic, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the out message first and the bool second, so e.Results for this operation is, for
        /// example, {"not found", false} when the service reports failure with that message.
        /// </summary>
        private object[] OnEndUpdateVehicle(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndUpdateVehicle(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// UpdateVehicleCompletedEventArgs receives the two-element Results array whose order was
        /// set in OnEndUpdateVehicle.
        /// </summary>
        private void OnUpdateVehicleCompleted(object state) {
            if ((this.UpdateVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateVehicleCompleted(this, new UpdateVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateVehicleAsync(string token, int svClientId, SVModel.Vehicle vehic, string UserName) {
            this.UpdateVehicleAsync(token, svClientId, vehic, UserName, null);
        }
        
        /// <summary>
        /// Starts the update without blocking; success flag and message reach the caller only
        /// through UpdateVehicleCompleted.
        /// </summary>
        public void UpdateVehicleAsync(string token, int svClientId, SVModel.Vehicle vehic, string UserName, object userState) {
            if ((this.onBeginUpdateVehicleDelegate == null)) {
                this.onBeginUpdateVehicleDelegate = new BeginOperationDelegate(this.OnBeginUpdateVehicle);
            }
            if ((this.onEndUpdateVehicleDelegate == null)) {
                this.onEndUpdateVehicleDelegate = new EndOperationDelegate(this.OnEndUpdateVehicle);
            }
            if ((this.onUpdateVehicleCompletedDelegate == null)) {
                this.onUpdateVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateVehicleCompleted);
            }
            // Order token, svClientId, vehic, UserName must stay in step with
            // OnBeginUpdateVehicle.
            this.InvokeAsync(this.onBeginUpdateVehicleDelegate, new object[] {
                        token,
                        svClientId,
                        vehic,
                        UserName}, this.onEndUpdateVehicleDelegate, this.onUpdateVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking add with no return value; success is signalled only by returning without an
        /// exception.
        /// </summary>
        public void AddNewVehicle(string token, int svClientId, SVModel.Vehicle vehicToAdd, string UserName) {
            base.Channel.AddNewVehicle(token, svClientId, vehicToAdd, UserName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewVehicle(string token, int svClientId, SVModel.Vehicle vehicToAdd, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewVehicle(token, svClientId, vehicToAdd, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the add; rethrows any failure of the call and has no result to return.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewVehicle(System.IAsyncResult result) {
            base.Channel.EndAddNewVehicle(result);
        }
        
        /// <summary>
        /// Reads the four slots packed by AddNewVehicleAsync, with the vehicle to add at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Vehicle vehicToAdd = ((SVModel.Vehicle)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginAddNewVehicle(token, svClientId, vehicToAdd, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the result array is null and AddNewVehicleCompleted gets plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndAddNewVehicle(System.IAsyncResult result) {
            this.EndAddNewVehicle(result);
            return null;
        }
        
        /// <summary>
        /// The handler learns of a failed add only through e.Error, since the operation carries no
        /// result value.
        /// </summary>
        private void OnAddNewVehicleCompleted(object state) {
            if ((this.AddNewVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewVehicleCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewVehicleAsync(string token, int svClientId, SVModel.Vehicle vehicToAdd, string UserName) {
            this.AddNewVehicleAsync(token, svClientId, vehicToAdd, UserName, null);
        }
        
        /// <summary>
        /// Builds or reuses the three AddNewVehicle delegates, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void AddNewVehicleAsync(string token, int svClientId, SVModel.Vehicle vehicToAdd, string UserName, object userState) {
            if ((this.onBeginAddNewVehicleDelegate == null)) {
                this.onBeginAddNewVehicleDelegate = new BeginOperationDelegate(this.OnBeginAddNewVehicle);
            }
            if ((this.onEndAddNewVehicleDelegate == null)) {
                this.onEndAddNewVehicleDelegate = new EndOperationDelegate(this.OnEndAddNewVehicle);
            }
            if ((this.onAddNewVehicleCompletedDelegate == null)) {
                this.onAddNewVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewVehicleCompleted);
            }
            this.InvokeAsync(this.onBeginAddNewVehicleDelegate, new object[] {
                        token,
                        svClientId,
                        vehicToAdd,
                        UserName}, this.onEndAddNewVehicleDelegate, this.onAddNewVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes by numeric vehicle id; the bool result and the out message come from the service
        /// reply.
        /// </summary>
        public bool DeleteVehicle(out string errorMessage, string token, int svClientId, int vehicId) {
            return base.Channel.DeleteVehicle(out errorMessage, token, svClientId, vehicId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteVehicle(string token, int svClientId, int vehicId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteVehicle(token, svClientId, vehicId, callback, asyncState);
        }
        
        /// <summary>
        /// Like EndUpdateVehicle, hands back the message through out and the flag as the return
        /// value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteVehicle(out string errorMessage, System.IAsyncResult result) {
            return base.Channel.EndDeleteVehicle(out errorMessage, result);
        }
        
        /// <summary>
        /// Index 2 is unboxed as the int vehicle id; passing anything other than a boxed int there
        /// throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int vehicId = ((int)(inValues[2]));
            return this.BeginDeleteVehicle(token, svClientId, vehicId, callback, asyncState);
        }
        
        /// <summary>
        /// Worked example: DeleteVehicleAsync("t", 5, 42) packs {"t", 5, 42}; if the service
        /// answers false with "in use", this returns {"in use", false}.
        /// </summary>
        private object[] OnEndDeleteVehicle(System.IAsyncResult result) {
            string errorMessage;
            bool retVal = this.EndDeleteVehicle(out errorMessage, result);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// DeleteVehicleCompletedEventArgs wraps the two-element Results built in
        /// OnEndDeleteVehicle, message first.
        /// </summary>
        private void OnDeleteVehicleCompleted(object state) {
            if ((this.DeleteVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteVehicleCompleted(this, new DeleteVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteVehicleAsync(string token, int svClientId, int vehicId) {
            this.DeleteVehicleAsync(token, svClientId, vehicId, null);
        }
        
        /// <summary>
        /// Three-value argument array: token, svClientId and vehicId, in that order.
        /// </summary>
        public void DeleteVehicleAsync(string token, int svClientId, int vehicId, object userState) {
            if ((this.onBeginDeleteVehicleDelegate == null)) {
                this.onBeginDeleteVehicleDelegate = new BeginOperationDelegate(this.OnBeginDeleteVehicle);
            }
            if ((this.onEndDeleteVehicleDelegate == null)) {
                this.onEndDeleteVehicleDelegate = new EndOperationDelegate(this.OnEndDeleteVehicle);
            }
            if ((this.onDeleteVehicleCompletedDelegate == null)) {
                this.onDeleteVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteVehicleCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteVehicleDelegate, new object[] {
                        token,
                        svClientId,
                        vehicId}, this.onEndDeleteVehicleDelegate, this.onDeleteVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of all space types for the given client id, returned as an observable
        /// collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> GetSpaceTypes(string token, int svClientId) {
            return base.Channel.GetSpaceTypes(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpaceTypes(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpaceTypes(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetSpaceTypes and rethrows any failure of the
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> EndGetSpaceTypes(System.IAsyncResult result) {
            return base.Channel.EndGetSpaceTypes(result);
        }
        
        /// <summary>
        /// Reads token and client id from slots 0 and 1 of the array packed by GetSpaceTypesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpaceTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetSpaceTypes(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array holding the returned collection, read by
        /// GetSpaceTypesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetSpaceTypes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceType> retVal = this.EndGetSpaceTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers must check Error first: on failure Results is null and the event args cannot
        /// supply the collection.
        /// </summary>
        private void OnGetSpaceTypesCompleted(object state) {
            if ((this.GetSpaceTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpaceTypesCompleted(this, new GetSpaceTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSpaceTypesAsync(string token, int svClientId) {
            this.GetSpaceTypesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Same pattern as GetCapacityTypesAsync, feeding the GetSpaceTypes delegates.
        /// </summary>
        public void GetSpaceTypesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetSpaceTypesDelegate == null)) {
                this.onBeginGetSpaceTypesDelegate = new BeginOperationDelegate(this.OnBeginGetSpaceTypes);
            }
            if ((this.onEndGetSpaceTypesDelegate == null)) {
                this.onEndGetSpaceTypesDelegate = new EndOperationDelegate(this.OnEndGetSpaceTypes);
            }
            if ((this.onGetSpaceTypesCompletedDelegate == null)) {
                this.onGetSpaceTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpaceTypesCompleted);
            }
            this.InvokeAsync(this.onBeginGetSpaceTypesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetSpaceTypesDelegate, this.onGetSpaceTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of one space type; no result is returned, so success means no exception.
        /// </summary>
        public void UpdateSpaceType(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username) {
            base.Channel.UpdateSpaceType(token, svClientId, updSpaceType, username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSpaceType(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSpaceType(token, svClientId, updSpaceType, username, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the update call and rethrows any failure reported by the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateSpaceType(System.IAsyncResult result) {
            base.Channel.EndUpdateSpaceType(result);
        }
        
        /// <summary>
        /// Slot 2 carries the NSpaceType to update and slot 3 the user name, as packed by
        /// UpdateSpaceTypeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSpaceType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NSpaceType updSpaceType = ((SchAlgoLib.Model.NSpaceType)(inValues[2]));
            string username = ((string)(inValues[3]));
            return this.BeginUpdateSpaceType(token, svClientId, updSpaceType, username, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation: returns null results, so only Error and Cancelled are meaningful to
        /// handlers.
        /// </summary>
        private object[] OnEndUpdateSpaceType(System.IAsyncResult result) {
            this.EndUpdateSpaceType(result);
            return null;
        }
        
        private void OnUpdateSpaceTypeCompleted(object state) {
            if ((this.UpdateSpaceTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSpaceTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username) {
            this.UpdateSpaceTypeAsync(token, svClientId, updSpaceType, username, null);
        }
        
        /// <summary>
        /// Starts the space-type update without blocking; the outcome arrives through
        /// UpdateSpaceTypeCompleted.
        /// </summary>
        public void UpdateSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username, object userState) {
            if ((this.onBeginUpdateSpaceTypeDelegate == null)) {
                this.onBeginUpdateSpaceTypeDelegate = new BeginOperationDelegate(this.OnBeginUpdateSpaceType);
            }
            if ((this.onEndUpdateSpaceTypeDelegate == null)) {
                this.onEndUpdateSpaceTypeDelegate = new EndOperationDelegate(this.OnEndUpdateSpaceType);
            }
            if ((this.onUpdateSpaceTypeCompletedDelegate == null)) {
                this.onUpdateSpaceTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSpaceTypeCompleted);
            }
            // Order token, svClientId, updSpaceType, username must match OnBeginUpdateSpaceType.
            this.InvokeAsync(this.onBeginUpdateSpaceTypeDelegate, new object[] {
                        token,
                        svClientId,
                        updSpaceType,
                        username}, this.onEndUpdateSpaceTypeDelegate, this.onUpdateSpaceTypeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Adds a space type; the parameter named updSpaceType holds the new space type.
        /// </summary>
        public void AddNewSpaceType(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username) {
            base.Channel.AddNewSpaceType(token, svClientId, updSpaceType, username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewSpaceType(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewSpaceType(token, svClientId, updSpaceType, username, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the add call; any service fault or communication error is rethrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewSpaceType(System.IAsyncResult result) {
            base.Channel.EndAddNewSpaceType(result);
        }
        
        /// <summary>
        /// Reads the same four slots, in the same order, that AddNewSpaceTypeAsync packs.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewSpaceType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NSpaceType updSpaceType = ((SchAlgoLib.Model.NSpaceType)(inValues[2]));
            string username = ((string)(inValues[3]));
            return this.BeginAddNewSpaceType(token, svClientId, updSpaceType, username, callback, asyncState);
        }
        
        /// <summary>
        /// Null result array, because the add returns nothing.
        /// </summary>
        private object[] OnEndAddNewSpaceType(System.IAsyncResult result) {
            this.EndAddNewSpaceType(result);
            return null;
        }
        
        private void OnAddNewSpaceTypeCompleted(object state) {
            if ((this.AddNewSpaceTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewSpaceTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username) {
            this.AddNewSpaceTypeAsync(token, svClientId, updSpaceType, username, null);
        }
        
        /// <summary>
        /// Lazy delegate setup and InvokeAsync call for the add operation.
        /// </summary>
        public void AddNewSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, string username, object userState) {
            if ((this.onBeginAddNewSpaceTypeDelegate == null)) {
                this.onBeginAddNewSpaceTypeDelegate = new BeginOperationDelegate(this.OnBeginAddNewSpaceType);
            }
            if ((this.onEndAddNewSpaceTypeDelegate == null)) {
                this.onEndAddNewSpaceTypeDelegate = new EndOperationDelegate(this.OnEndAddNewSpaceType);
            }
            if ((this.onAddNewSpaceTypeCompletedDelegate == null)) {
                this.onAddNewSpaceTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewSpaceTypeCompleted);
            }
            this.InvokeAsync(this.onBeginAddNewSpaceTypeDelegate, new object[] {
                        token,
                        svClientId,
                        updSpaceType,
                        username}, this.onEndAddNewSpaceTypeDelegate, this.onAddNewSpaceTypeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes by passing the whole NSpaceType object rather than an id; the out parameter msg
        /// carries the service's message alongside the bool result.
        /// </summary>
        public bool DeleteSpaceType(out string msg, string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType) {
            return base.Channel.DeleteSpaceType(out msg, token, svClientId, updSpaceType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSpaceType(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSpaceType(token, svClientId, updSpaceType, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the flag and writes the message to msg once the call finishes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteSpaceType(out string msg, System.IAsyncResult result) {
            return base.Channel.EndDeleteSpaceType(out msg, result);
        }
        
        /// <summary>
        /// Three slots: token, client id, and the space type object at index 2.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteSpaceType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NSpaceType updSpaceType = ((SchAlgoLib.Model.NSpaceType)(inValues[2]));
            return this.BeginDeleteSpaceType(token, svClientId, updSpaceType, callback, asyncState);
        }
        
        /// <summary>
        /// Message first, flag second in the result array that DeleteSpaceTypeCompletedEventArgs
        /// receives.
        /// </summary>
        private object[] OnEndDeleteSpaceType(System.IAsyncResult result) {
            string msg;
            bool retVal = this.EndDeleteSpaceType(out msg, result);
            return new object[] {
                    msg,
                    retVal};
        }
        
        /// <summary>
        /// As with the other delete, the handler gets both values through the event args only when
        /// Error is null.
        /// </summary>
        private void OnDeleteSpaceTypeCompleted(object state) {
            if ((this.DeleteSpaceTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSpaceTypeCompleted(this, new DeleteSpaceTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType) {
            this.DeleteSpaceTypeAsync(token, svClientId, updSpaceType, null);
        }
        
        /// <summary>
        /// Packs three arguments and starts the delete through InvokeAsync.
        /// </summary>
        public void DeleteSpaceTypeAsync(string token, int svClientId, SchAlgoLib.Model.NSpaceType updSpaceType, object userState) {
            if ((this.onBeginDeleteSpaceTypeDelegate == null)) {
                this.onBeginDeleteSpaceTypeDelegate = new BeginOperationDelegate(this.OnBeginDeleteSpaceType);
            }
            if ((this.onEndDeleteSpaceTypeDelegate == null)) {
                this.onEndDeleteSpaceTypeDelegate = new EndOperationDelegate(this.OnEndDeleteSpaceType);
            }
            if ((this.onDeleteSpaceTypeCompletedDelegate == null)) {
                this.onDeleteSpaceTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSpaceTypeCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteSpaceTypeDelegate, new object[] {
                        token,
                        svClientId,
                        updSpaceType}, this.onEndDeleteSpaceTypeDelegate, this.onDeleteSpaceTypeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of capacity-matrix rows for the given capacity type string, which is
        /// passed through unchanged.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CapacityMatrixRow> GetCapacityMatrix(string token, int svClientId, string capacityType) {
            return base.Channel.GetCapacityMatrix(token, svClientId, capacityType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCapacityMatrix(string token, int svClientId, string capacityType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCapacityMatrix(token, svClientId, capacityType, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any failure of the matrix call; otherwise returns the row collection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.CapacityMatrixRow> EndGetCapacityMatrix(System.IAsyncResult result) {
            return base.Channel.EndGetCapacityMatrix(result);
        }
        
        /// <summary>
        /// Reads capacityType from slot 2 as a string, following token and client id.
        /// </summary>
        private System.IAsyncResult OnBeginGetCapacityMatrix(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            return this.BeginGetCapacityMatrix(token, svClientId, capacityType, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array holding the matrix rows.
        /// </summary>
        private object[] OnEndGetCapacityMatrix(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.CapacityMatrixRow> retVal = this.EndGetCapacityMatrix(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// GetCapacityMatrixCompletedEventArgs receives the Results array built in
        /// OnEndGetCapacityMatrix.
        /// </summary>
        private void OnGetCapacityMatrixCompleted(object state) {
            if ((this.GetCapacityMatrixCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCapacityMatrixCompleted(this, new GetCapacityMatrixCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCapacityMatrixAsync(string token, int svClientId, string capacityType) {
            this.GetCapacityMatrixAsync(token, svClientId, capacityType, null);
        }
        
        /// <summary>
        /// Same lazy setup as the other operations, with three arguments packed.
        /// </summary>
        public void GetCapacityMatrixAsync(string token, int svClientId, string capacityType, object userState) {
            if ((this.onBeginGetCapacityMatrixDelegate == null)) {
                this.onBeginGetCapacityMatrixDelegate = new BeginOperationDelegate(this.OnBeginGetCapacityMatrix);
            }
            if ((this.onEndGetCapacityMatrixDelegate == null)) {
                this.onEndGetCapacityMatrixDelegate = new EndOperationDelegate(this.OnEndGetCapacityMatrix);
            }
            if ((this.onGetCapacityMatrixCompletedDelegate == null)) {
                this.onGetCapacityMatrixCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCapacityMatrixCompleted);
            }
            // Argument order token, svClientId, capacityType matches OnBeginGetCapacityMatrix.
            this.InvokeAsync(this.onBeginGetCapacityMatrixDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType}, this.onEndGetCapacityMatrixDelegate, this.onGetCapacityMatrixCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends one capacity row for the given capacity type; blocking and void, so failures
        /// surface only as exceptions.
        /// </summary>
        public void UpdateCapacityDetailRow(string token, int svClientId, string capacityType, SchAlgoLib.Model.NSpaceTypeCapacity spaceTypeCapacity) {
            base.Channel.UpdateCapacityDetailRow(token, svClientId, capacityType, spaceTypeCapacity);
        }
        
        /// <summary>
        /// IAsyncResult form of the row update; the caller must pass the returned handle to
        /// EndUpdateCapacityDetailRow.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCapacityDetailRow(string token, int svClientId, string capacityType, SchAlgoLib.Model.NSpaceTypeCapacity spaceTypeCapacity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCapacityDetailRow(token, svClientId, capacityType, spaceTypeCapacity, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the row update and rethrows any failure of the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateCapacityDetailRow(System.IAsyncResult result) {
            base.Channel.EndUpdateCapacityDetailRow(result);
        }
    }
}
