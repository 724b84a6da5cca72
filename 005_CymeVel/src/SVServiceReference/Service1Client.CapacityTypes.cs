namespace CymeVel.SVServiceReference {
    using System;
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        /// <summary>
        /// InvokeAsync hands back the same array built in UpdateCapacityDetailRowAsync. Each index
        /// here must match that array's order. Reordering either side throws InvalidCastException
        /// or passes a value to the wrong parameter.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCapacityDetailRow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // The int arrives boxed, and unboxing needs the exact type. It must be packed as int,
            // not as long or short, or this cast throws.
            int svClientId =((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            SchAlgoLib.Model.NSpaceTypeCapacity spaceTypeCapacity = ((SchAlgoLib.Model.NSpaceTypeCapacity)(inValues[3]));
            return this.BeginUpdateCapacityDetailRow(token, svClientId, capacityType, spaceTypeCapacity, callback, asyncState);
        }
        
        /// <summary>
        /// Returning null is how a void operation reports that it has no results. The completed
        /// handler then builds plain AsyncCompletedEventArgs and never reads Results.
        /// </summary>
        private object[] OnEndUpdateCapacityDetailRow(System.IAsyncResult result) {
            this.EndUpdateCapacityDetailRow(result);
            return null;
        }
        
        /// <summary>
        /// ClientBase posts this callback to the synchronization context captured when the Async
        /// call started. A UI handler therefore runs on the thread that began the call, not on the
        /// thread that received the reply.
        /// </summary>
        private void OnUpdateCapacityDetailRowCompleted(object state) {
            // With no subscriber the outcome is dropped, including any error. A failed update then
            // goes unnoticed.
            if ((this.UpdateCapacityDetailRowCompleted != null)) {
                // The state is the InvokeAsyncCompletedEventArgs built by ClientBase. Its Error
                // holds any exception thrown while ending the call, so failures reach the handler
                // instead of being thrown on the caller's thread.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCapacityDetailRowCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateCapacityDetailRowAsync(string token, int svClientId, string capacityType, SchAlgoLib.Model.NSpaceTypeCapacity spaceTypeCapacity) {
            this.UpdateCapacityDetailRowAsync(token, svClientId, capacityType, spaceTypeCapacity, null);
        }
        
        /// <summary>
        /// userState comes back unchanged as UserState in the completed event. Pass distinct values
        /// to tell apart several calls of this operation that are in flight at once.
        /// </summary>
        public void UpdateCapacityDetailRowAsync(string token, int svClientId, string capacityType, SchAlgoLib.Model.NSpaceTypeCapacity spaceTypeCapacity, object userState) {
            // The three delegates are created on first use and kept for the life of this client.
            // Later calls reuse them instead of allocating new ones.
            if ((this.onBeginUpdateCapacityDetailRowDelegate == null)) {
                this.onBeginUpdateCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateCapacityDetailRow);
            }
            if ((this.onEndUpdateCapacityDetailRowDelegate == null)) {
                this.onEndUpdateCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateCapacityDetailRow);
            }
            if ((this.onUpdateCapacityDetailRowCompletedDelegate == null)) {
                this.onUpdateCapacityDetailRowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCapacityDetailRowCompleted);
            }
            // The order of this array fixes the indexes read in OnBeginUpdateCapacityDetailRow:
            // token 0, svClientId 1, capacityType 2, spaceTypeCapacity 3.
            base.InvokeAsync(this.onBeginUpdateCapacityDetailRowDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType,
                        spaceTypeCapacity}, this.onEndUpdateCapacityDetailRowDelegate, this.onUpdateCapacityDetailRowCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies or the call faults. A fault surfaces
        /// here as an exception.
        /// </summary>
        public void DeleteCapacityDetailRow(string token, int svClientId, string capacityType, int sequence) {
            base.Channel.DeleteCapacityDetailRow(token, svClientId, capacityType, sequence);
        }
        
        /// <summary>
        /// Hidden from ordinary IntelliSense lists. Every Begin call must be matched by one End
        /// call with the returned IAsyncResult to collect the outcome.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCapacityDetailRow(string token, int svClientId, string capacityType, int sequence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCapacityDetailRow(token, svClientId, capacityType, sequence, callback, asyncState);
        }
        
        /// <summary>
        /// Any fault from the service call is thrown from here, not from the Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteCapacityDetailRow(System.IAsyncResult result) {
            base.Channel.EndDeleteCapacityDetailRow(result);
        }
        
        /// <summary>
        /// Reads the array built in DeleteCapacityDetailRowAsync. The indexes 0 to 3 must stay in
        /// step with the order of that array.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCapacityDetailRow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            // sequence is packed as a boxed int, so the unboxing cast has to stay int.
            int sequence = ((int)(inValues[3]));
            return this.BeginDeleteCapacityDetailRow(token, svClientId, capacityType, sequence, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation, so no result array. A failure thrown by EndDeleteCapacityDetailRow
        /// goes to the completed event's Error.
        /// </summary>
        private object[] OnEndDeleteCapacityDetailRow(System.IAsyncResult result) {
            this.EndDeleteCapacityDetailRow(result);
            return null;
        }
        
        /// <summary>
        /// Builds plain AsyncCompletedEventArgs because there is no result. Error, Cancelled and
        /// UserState are copied across unchanged.
        /// </summary>
        private void OnDeleteCapacityDetailRowCompleted(object state) {
            if ((this.DeleteCapacityDetailRowCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCapacityDetailRowCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCapacityDetailRowAsync(string token, int svClientId, string capacityType, int sequence) {
            this.DeleteCapacityDetailRowAsync(token, svClientId, capacityType, sequence, null);
        }
        
        /// <summary>
        /// Reuses cached delegates. The array order below must match the indexes read in
        /// OnBeginDeleteCapacityDetailRow.
        /// </summary>
        public void DeleteCapacityDetailRowAsync(string token, int svClientId, string capacityType, int sequence, object userState) {
            if ((this.onBeginDeleteCapacityDetailRowDelegate == null)) {
                this.onBeginDeleteCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteCapacityDetailRow);
            }
            if ((this.onEndDeleteCapacityDetailRowDelegate == null)) {
                this.onEndDeleteCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteCapacityDetailRow);
            }
            if ((this.onDeleteCapacityDetailRowCompletedDelegate == null)) {
                this.onDeleteCapacityDetailRowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCapacityDetailRowCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCapacityDetailRowDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType,
                        sequence}, this.onEndDeleteCapacityDetailRowDelegate, this.onDeleteCapacityDetailRowCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The isPrimitive flag is sent to the service as given. Its effect is decided there, not
        /// in this client.
        /// </summary>
        public void AddNewCapacityDetailRow(string token, int svClientId, string capacityType, bool isPrimitive) {
            base.Channel.AddNewCapacityDetailRow(token, svClientId, capacityType, isPrimitive);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewCapacityDetailRow(string token, int svClientId, string capacityType, bool isPrimitive, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewCapacityDetailRow(token, svClientId, capacityType, isPrimitive, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewCapacityDetailRow(System.IAsyncResult result) {
            base.Channel.EndAddNewCapacityDetailRow(result);
        }
        
        /// <summary>
        /// Index 3 holds a boxed bool from AddNewCapacityDetailRowAsync. Unboxing to any other type
        /// throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewCapacityDetailRow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            bool isPrimitive = ((bool)(inValues[3]));
            return this.BeginAddNewCapacityDetailRow(token, svClientId, capacityType, isPrimitive, callback, asyncState);
        }
        
        /// <summary>
        /// No result to return, so null. Completion is reported through
        /// AddNewCapacityDetailRowCompleted.
        /// </summary>
        private object[] OnEndAddNewCapacityDetailRow(System.IAsyncResult result) {
            this.EndAddNewCapacityDetailRow(result);
            return null;
        }
        
        private void OnAddNewCapacityDetailRowCompleted(object state) {
            if ((this.AddNewCapacityDetailRowCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewCapacityDetailRowCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewCapacityDetailRowAsync(string token, int svClientId, string capacityType, bool isPrimitive) {
            this.AddNewCapacityDetailRowAsync(token, svClientId, capacityType, isPrimitive, null);
        }
        
        /// <summary>
        /// The bool is boxed into position 3 of the array below, which is where
        /// OnBeginAddNewCapacityDetailRow reads it.
        /// </summary>
        public void AddNewCapacityDetailRowAsync(string token, int svClientId, string capacityType, bool isPrimitive, object userState) {
            if ((this.onBeginAddNewCapacityDetailRowDelegate == null)) {
                this.onBeginAddNewCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewCapacityDetailRow);
            }
            if ((this.onEndAddNewCapacityDetailRowDelegate == null)) {
                this.onEndAddNewCapacityDetailRowDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewCapacityDetailRow);
            }
            if ((this.onAddNewCapacityDetailRowCompletedDelegate == null)) {
                this.onAddNewCapacityDetailRowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewCapacityDetailRowCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewCapacityDetailRowDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType,
                        isPrimitive}, this.onEndAddNewCapacityDetailRowDelegate, this.onAddNewCapacityDetailRowCompletedDelegate, userState);
        }
        
        public void DeleteCapacityType(string token, int svClientId, string capacityType) {
            base.Channel.DeleteCapacityType(token, svClientId, capacityType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCapacityType(string token, int svClientId, string capacityType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCapacityType(token, svClientId, capacityType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteCapacityType(System.IAsyncResult result) {
            base.Channel.EndDeleteCapacityType(result);
        }
        
        /// <summary>
        /// Only three values are packed for this operation. Reading an index beyond 2 would throw
        /// IndexOutOfRangeException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCapacityType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            string capacityType = ((string)(inValues[2]));
            return this.BeginDeleteCapacityType(token, svClientId, capacityType, callback, asyncState);
        }
        
        private object[] OnEndDeleteCapacityType(System.IAsyncResult result) {
            this.EndDeleteCapacityType(result);
            return null;
        }
        
        private void OnDeleteCapacityTypeCompleted(object state) {
            if ((this.DeleteCapacityTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCapacityTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCapacityTypeAsync(string token, int svClientId, string capacityType) {
            this.DeleteCapacityTypeAsync(token, svClientId, capacityType, null);
        }
        
        /// <summary>
        /// The array built here has three entries, matching the three reads in
        /// OnBeginDeleteCapacityType.
        /// </summary>
        public void DeleteCapacityTypeAsync(string token, int svClientId, string capacityType, object userState) {
            if ((this.onBeginDeleteCapacityTypeDelegate == null)) {
                this.onBeginDeleteCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteCapacityType);
            }
            if ((this.onEndDeleteCapacityTypeDelegate == null)) {
                this.onEndDeleteCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteCapacityType);
            }
            if ((this.onDeleteCapacityTypeCompletedDelegate == null)) {
                this.onDeleteCapacityTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCapacityTypeCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCapacityTypeDelegate, new object[] {
                        token,
                        svClientId,
                        capacityType}, this.onEndDeleteCapacityTypeDelegate, this.onDeleteCapacityTypeCompletedDelegate, userState);
        }
        
        public void UpdateCapacityType(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType) {
            base.Channel.UpdateCapacityType(token, svClientId, capType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCapacityType(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCapacityType(token, svClientId, capType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateCapacityType(System.IAsyncResult result) {
            base.Channel.EndUpdateCapacityType(result);
        }
        
        /// <summary>
        /// capType is a reference type, so this cast also accepts null. A null value is passed on
        /// to the service as null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCapacityType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            SchAlgoLib.Model.NCapcityType capType = ((SchAlgoLib.Model.NCapcityType)(inValues[2]));
            return this.BeginUpdateCapacityType(token, svClientId, capType, callback, asyncState);
        }
        
        private object[] OnEndUpdateCapacityType(System.IAsyncResult result) {
            this.EndUpdateCapacityType(result);
            return null;
        }
        
        private void OnUpdateCapacityTypeCompleted(object state) {
            if ((this.UpdateCapacityTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCapacityTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateCapacityTypeAsync(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType) {
            this.UpdateCapacityTypeAsync(token, svClientId, capType, null);
        }
        
        /// <summary>
        /// Same caching pattern as the other Async methods. The array order fixes the indexes read
        /// in OnBeginUpdateCapacityType.
        /// </summary>
        public void UpdateCapacityTypeAsync(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType, object userState) {
            if ((this.onBeginUpdateCapacityTypeDelegate == null)) {
                this.onBeginUpdateCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateCapacityType);
            }
            if ((this.onEndUpdateCapacityTypeDelegate == null)) {
                this.onEndUpdateCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateCapacityType);
            }
            if ((this.onUpdateCapacityTypeCompletedDelegate == null)) {
                this.onUpdateCapacityTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCapacityTypeCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateCapacityTypeDelegate, new object[] {
                        token,
                        svClientId,
                        capType}, this.onEndUpdateCapacityTypeDelegate, this.onUpdateCapacityTypeCompletedDelegate, userState);
        }
        
        public void AddNewCapacityType(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType) {
            base.Channel.AddNewCapacityType(token, svClientId, capType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewCapacityType(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewCapacityType(token, svClientId, capType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddNewCapacityType(System.IAsyncResult result) {
            base.Channel.EndAddNewCapacityType(result);
        }
        
        /// <summary>
        /// Same layout as the update path: token, svClientId, capType at indexes 0, 1, 2.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewCapacityType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            SchAlgoLib.Model.NCapcityType capType = ((SchAlgoLib.Model.NCapcityType)(inValues[2]));
            return this.BeginAddNewCapacityType(token, svClientId, capType, callback, asyncState);
        }
        
        private object[] OnEndAddNewCapacityType(System.IAsyncResult result) {
            this.EndAddNewCapacityType(result);
            return null;
        }
        
        private void OnAddNewCapacityTypeCompleted(object state) {
            if ((this.AddNewCapacityTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewCapacityTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewCapacityTypeAsync(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType) {
            this.AddNewCapacityTypeAsync(token, svClientId, capType, null);
        }
        
        /// <summary>
        /// The delegates cached here are separate from the update delegates, so each operation
        /// keeps its own callbacks.
        /// </summary>
        public void AddNewCapacityTypeAsync(string token, int svClientId, SchAlgoLib.Model.NCapcityType capType, object userState) {
            if ((this.onBeginAddNewCapacityTypeDelegate == null)) {
                this.onBeginAddNewCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewCapacityType);
            }
            if ((this.onEndAddNewCapacityTypeDelegate == null)) {
                this.onEndAddNewCapacityTypeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewCapacityType);
            }
            if ((this.onAddNewCapacityTypeCompletedDelegate == null)) {
                this.onAddNewCapacityTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewCapacityTypeCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewCapacityTypeDelegate, new object[] {
                        token,
                        svClientId,
                        capType}, this.onEndAddNewCapacityTypeDelegate, this.onAddNewCapacityTypeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// fromDistance and toDistance are passed to the service as given. The client does no range
        /// or order check, so a reversed pair reaches the service unchanged.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> GetSpeeds(string token, int svClientId, float fromDistance, float toDistance) {
            return base.Channel.GetSpeeds(token, svClientId, fromDistance, toDistance);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpeeds(string token, int svClientId, float fromDistance, float toDistance, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpeeds(token, svClientId, fromDistance, toDistance, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> EndGetSpeeds(System.IAsyncResult result) {
            return base.Channel.EndGetSpeeds(result);
        }
        
        /// <summary>
        /// Indexes 2 and 3 must hold boxed floats. If a double were packed there, the unbox would
        /// throw even for a value like 1.5.
        /// </summary>
        private System.IAsyncResult OnBeginGetSpeeds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            float fromDistance = ((float)(inValues[2]));
            float toDistance = ((float)(inValues[3]));
            return this.BeginGetSpeeds(token, svClientId, fromDistance, toDistance, callback, asyncState);
        }
        
        /// <summary>
        /// Value-returning operations wrap the result in a one-element array. That array arrives as
        /// e.Results in OnGetSpeedsCompleted.
        /// </summary>
        private object[] OnEndGetSpeeds(System.IAsyncResult result) {
            // If EndGetSpeeds throws, InvokeAsync records the exception as Error and this array is
            // never built.
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.Speed> retVal = this.EndGetSpeeds(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the void operations, this passes e.Results on to GetSpeedsCompletedEventArgs so
        /// the handler can reach the collection.
        /// </summary>
        private void OnGetSpeedsCompleted(object state) {
            if ((this.GetSpeedsCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpeedsCompleted(this, new GetSpeedsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSpeedsAsync(string token, int svClientId, float fromDistance, float toDistance) {
            this.GetSpeedsAsync(token, svClientId, fromDistance, toDistance, null);
        }
        
        /// <summary>
        /// Packs four values in the order token, svClientId, fromDistance, toDistance. For example,
        /// 0f and 10f end up at indexes 2 and 3.
        /// </summary>
        public void GetSpeedsAsync(string token, int svClientId, float fromDistance, float toDistance, object userState) {
            if ((this.onBeginGetSpeedsDelegate == null)) {
                this.onBeginGetSpeedsDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetSpeeds);
            }
            if ((this.onEndGetSpeedsDelegate == null)) {
                this.onEndGetSpeedsDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetSpeeds);
            }
            if ((this.onGetSpeedsCompletedDelegate == null)) {
                this.onGetSpeedsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpeedsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSpeedsDelegate, new object[] {
                        token,
                        svClientId,
                        fromDistance,
                        toDistance}, this.onEndGetSpeedsDelegate, this.onGetSpeedsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// speedMPH is sent as a float. The client does no conversion or range check on it.
        /// </summary>
        public void UpdateSpeed(string token, int svClientId, int speedId, float speedMPH) {
            base.Channel.UpdateSpeed(token, svClientId, speedId, speedMPH);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSpeed(string token, int svClientId, int speedId, float speedMPH, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSpeed(token, svClientId, speedId, speedMPH, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateSpeed(System.IAsyncResult result) {
            base.Channel.EndUpdateSpeed(result);
        }
        
        /// <summary>
        /// Index 3 must be a boxed float packed by UpdateSpeedAsync, or the unbox throws.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSpeed(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            int speedId = ((int)(inValues[2]));
            float speedMPH = ((float)(inValues[3]));
            return this.BeginUpdateSpeed(token, svClientId, speedId, speedMPH, callback, asyncState);
        }
        
        private object[] OnEndUpdateSpeed(System.IAsyncResult result) {
            this.EndUpdateSpeed(result);
            return null;
        }
        
        private void OnUpdateSpeedCompleted(object state) {
            if ((this.UpdateSpeedCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSpeedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSpeedAsync(string token, int svClientId, int speedId, float speedMPH) {
            this.UpdateSpeedAsync(token, svClientId, speedId, speedMPH, null);
        }
        
        public void UpdateSpeedAsync(string token, int svClientId, int speedId, float speedMPH, object userState) {
            if ((this.onBeginUpdateSpeedDelegate == null)) {
                this.onBeginUpdateSpeedDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateSpeed);
            }
            if ((this.onEndUpdateSpeedDelegate == null)) {
                this.onEndUpdateSpeedDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateSpeed);
            }
            if ((this.onUpdateSpeedCompletedDelegate == null)) {
                this.onUpdateSpeedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSpeedCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateSpeedDelegate, new object[] {
                        token,
                        svClientId,
                        speedId,
                        speedMPH}, this.onEndUpdateSpeedDelegate, this.onUpdateSpeedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The bool comes straight from the service. What false means is decided there, and it is
        /// not turned into an exception here.
        /// </summary>
        public bool UploadTrip(string token, int svClientId, SVModel.NSchTrip schTrip, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges) {
            return base.Channel.UploadTrip(token, svClientId, schTrip, tripCharges);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadTrip(string token, int svClientId, SVModel.NSchTrip schTrip, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadTrip(token, svClientId, schTrip, tripCharges, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUploadTrip(System.IAsyncResult result) {
            return base.Channel.EndUploadTrip(result);
        }
        
        /// <summary>
        /// Both schTrip and tripCharges are reference types, so null entries pass these casts and
        /// are sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginUploadTrip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            SVModel.NSchTrip schTrip = ((SVModel.NSchTrip)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges = ((System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>)(inValues[3]));
            return this.BeginUploadTrip(token, svClientId, schTrip, tripCharges, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into a one-element array. Results[0] therefore holds true or false
        /// only when the call succeeded.
        /// </summary>
        private object[] OnEndUploadTrip(System.IAsyncResult result) {
            bool retVal = this.EndUploadTrip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards e.Results to UploadTripCompletedEventArgs. When Error is set, the results array
        /// was never produced.
        /// </summary>
        private void OnUploadTripCompleted(object state) {
            if ((this.UploadTripCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadTripCompleted(this, new UploadTripCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadTripAsync(string token, int svClientId, SVModel.NSchTrip schTrip, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges) {
            this.UploadTripAsync(token, svClientId, schTrip, tripCharges, null);
        }
        
        /// <summary>
        /// The array below carries the collection as the caller passed it. The order must match the
        /// reads in OnBeginUploadTrip.
        /// </summary>
        public void UploadTripAsync(string token, int svClientId, SVModel.NSchTrip schTrip, System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge> tripCharges, object userState) {
            if ((this.onBeginUploadTripDelegate == null)) {
                this.onBeginUploadTripDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUploadTrip);
            }
            if ((this.onEndUploadTripDelegate == null)) {
                this.onEndUploadTripDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUploadTrip);
            }
            if ((this.onUploadTripCompletedDelegate == null)) {
                this.onUploadTripCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadTripCompleted);
            }
            base.InvokeAsync(this.onBeginUploadTripDelegate, new object[] {
                        token,
                        svClientId,
                        schTrip,
                        tripCharges}, this.onEndUploadTripDelegate, this.onUploadTripCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The result can be null as well as a date, so callers must handle a missing value.
        /// </summary>
        public System.Nullable<System.DateTime> GetNowForClient(string token, int svClientId) {
            return base.Channel.GetNowForClient(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNowForClient(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNowForClient(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Nullable<System.DateTime> EndGetNowForClient(System.IAsyncResult result) {
            return base.Channel.EndGetNowForClient(result);
        }
        
        /// <summary>
        /// Only token and svClientId are packed for this operation, at indexes 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetNowForClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            return this.BeginGetNowForClient(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetNowForClient(System.IAsyncResult result) {
            // A null result is still null once boxed into the array below. So Results[0] is a null
            // reference, not a boxed empty value, and readers must cast it to DateTime? and not to
            // DateTime.
            System.Nullable<System.DateTime> retVal = this.EndGetNowForClient(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results on. Results[0] may be null when the service returned no date.
        /// </summary>
        private void OnGetNowForClientCompleted(object state) {
            if ((this.GetNowForClientCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNowForClientCompleted(this, new GetNowForClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNowForClientAsync(string token, int svClientId) {
            this.GetNowForClientAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// The array has two entries, matching the two reads in OnBeginGetNowForClient.
        /// </summary>
        public void GetNowForClientAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetNowForClientDelegate == null)) {
                this.onBeginGetNowForClientDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetNowForClient);
            }
            if ((this.onEndGetNowForClientDelegate == null)) {
                this.onEndGetNowForClientDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetNowForClient);
            }
            if ((this.onGetNowForClientCompletedDelegate == null)) {
                this.onGetNowForClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNowForClientCompleted);
            }
            base.InvokeAsync(this.onBeginGetNowForClientDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetNowForClientDelegate, this.onGetNowForClientCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the collection the service sends. Whether it can be empty or null depends on the
        /// service reply.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NCapacityTypeDetail> GetAllCapacityTypeDetail(string token, int svClientId) {
            return base.Channel.GetAllCapacityTypeDetail(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllCapacityTypeDetail(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllCapacityTypeDetail(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NCapacityTypeDetail> EndGetAllCapacityTypeDetail(System.IAsyncResult result) {
            return base.Channel.EndGetAllCapacityTypeDetail(result);
        }
        
        /// <summary>
        /// Reads token and svClientId at indexes 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllCapacityTypeDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId =((int)(inValues[1]));
            return this.BeginGetAllCapacityTypeDetail(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the collection in a one-element array, following the same result convention as the
        /// other value-returning operations.
        /// </summary>
        private object[] OnEndGetAllCapacityTypeDetail(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NCapacityTypeDetail> retVal = this.EndGetAllCapacityTypeDetail(result);
            return new object[] {
                    retVal};
        }
    }
}
