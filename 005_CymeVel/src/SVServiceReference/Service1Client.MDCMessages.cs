namespace CymeVel.SVServiceReference {
    using System;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.ServiceModel;


    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {

        public void UpdateTripFieldAsync(string token, int svClientId, string userName, SVModel.NSchTrip.Field theField, System.Guid tripGUID, string value, object userState) {
            // The three delegates are created on the first call and then reused by every later
            // call on this client instance. The null checks only skip rebuilding them; they do not
            // limit how many calls can be pending at once.
            if ((this.onBeginUpdateTripFieldDelegate == null)) {
                this.onBeginUpdateTripFieldDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateTripField);
            }
            if ((this.onEndUpdateTripFieldDelegate == null)) {
                this.onEndUpdateTripFieldDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateTripField);
            }
            if ((this.onUpdateTripFieldCompletedDelegate == null)) {
                this.onUpdateTripFieldCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTripFieldCompleted);
            }
            // The object array order (token, svClientId, userName, theField, tripGUID, value) is
            // the contract with the begin handler, which reads these values back by position.
            base.InvokeAsync(this.onBeginUpdateTripFieldDelegate, new object[] {
                        token,
                        svClientId,
                        userName,
                        theField,
                        tripGUID,
                        value}, this.onEndUpdateTripFieldDelegate, this.onUpdateTripFieldCompletedDelegate, userState);
        }

        public SVModel.MDCMessage AddNewMDCMessage(string token, int svClientId, SVModel.MDCMessage message) {
            // This blocks the calling thread until the service replies. Service faults and
            // communication failures surface here as exceptions thrown to the caller.
            return base.Channel.AddNewMDCMessage(token, svClientId, message);
        }

        /// <summary>
        /// Hidden from IntelliSense so callers prefer the event-based AddNewMDCMessageAsync. The
        /// Begin/End pair stays usable for code that needs IAsyncResult directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewMDCMessage(string token, int svClientId, SVModel.MDCMessage message, System.AsyncCallback callback, object asyncState) {
            // The callback and asyncState are passed straight to the channel. The caller must
            // later call EndAddNewMDCMessage with the IAsyncResult returned here.
            return base.Channel.BeginAddNewMDCMessage(token, svClientId, message, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.MDCMessage EndAddNewMDCMessage(System.IAsyncResult result) {
            // This must receive the IAsyncResult from the matching Begin call. Any service fault
            // from the call is thrown here, not from Begin.
            return base.Channel.EndAddNewMDCMessage(result);
        }

        private System.IAsyncResult OnBeginAddNewMDCMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // These indexes must match the order of the array built in AddNewMDCMessageAsync. If
            // that array is reordered, the casts here throw InvalidCastException or pass swapped
            // arguments.
            string token = ((string)(inValues[0]));
            // This unboxes the boxed int. It only works because the array element was stored as an
            // int, not as another numeric type.
            int svClientId = ((int)(inValues[1]));
            SVModel.MDCMessage message = ((SVModel.MDCMessage)(inValues[2]));
            return this.BeginAddNewMDCMessage(token, svClientId, message, callback, asyncState);
        }

        private object[] OnEndAddNewMDCMessage(System.IAsyncResult result) {
            SVModel.MDCMessage retVal = this.EndAddNewMDCMessage(result);
            // The result is placed at index 0 of a one-element array.
            // AddNewMDCMessageCompletedEventArgs receives this array as e.Results, so the position
            // must stay 0.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// This runs after the end handler has captured the result or the exception, so it never
        /// calls the channel itself.
        /// </summary>
        private void OnAddNewMDCMessageCompleted(object state) {
            // With no subscriber the completion is dropped, including any error in e.Error. An
            // async call made without a handler attached gives no sign that it failed.
            if ((this.AddNewMDCMessageCompleted != null)) {
                // ClientBase hands back an InvokeAsyncCompletedEventArgs as the state object, so
                // this cast holds for every completion routed through InvokeAsync.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are passed through unchanged. A caller that
                // supplied a userState gets the same object back here to match the reply to its
                // request.
                this.AddNewMDCMessageCompleted(this, new AddNewMDCMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddNewMDCMessageAsync(string token, int svClientId, SVModel.MDCMessage message) {
            // Passing null as userState means completions of several overlapping calls cannot be
            // told apart by UserState.
            this.AddNewMDCMessageAsync(token, svClientId, message, null);
        }

        public void AddNewMDCMessageAsync(string token, int svClientId, SVModel.MDCMessage message, object userState) {
            if ((this.onBeginAddNewMDCMessageDelegate == null)) {
                this.onBeginAddNewMDCMessageDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewMDCMessage);
            }
            if ((this.onEndAddNewMDCMessageDelegate == null)) {
                this.onEndAddNewMDCMessageDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewMDCMessage);
            }
            if ((this.onAddNewMDCMessageCompletedDelegate == null)) {
                this.onAddNewMDCMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewMDCMessageCompleted);
            }
            // InvokeAsync posts the completed callback through the synchronization context
            // captured when the call started. Calls started on a UI thread therefore raise
            // AddNewMDCMessageCompleted on that thread.
            base.InvokeAsync(this.onBeginAddNewMDCMessageDelegate, new object[] {
                        token,
                        svClientId,
                        message}, this.onEndAddNewMDCMessageDelegate, this.onAddNewMDCMessageCompletedDelegate, userState);
        }

        public void DeleteMDCMessage(string token, int svClientId, int messageId) {
            base.Channel.DeleteMDCMessage(token, svClientId, messageId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMDCMessage(string token, int svClientId, int messageId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMDCMessage(token, svClientId, messageId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteMDCMessage(System.IAsyncResult result) {
            base.Channel.EndDeleteMDCMessage(result);
        }

        private System.IAsyncResult OnBeginDeleteMDCMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The positions 0, 1 and 2 mirror the array built in DeleteMDCMessageAsync. Both are
            // ints at positions 1 and 2, so swapping them would not throw but would send the wrong
            // ids.
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int messageId = ((int)(inValues[2]));
            return this.BeginDeleteMDCMessage(token, svClientId, messageId, callback, asyncState);
        }

        private object[] OnEndDeleteMDCMessage(System.IAsyncResult result) {
            this.EndDeleteMDCMessage(result);
            // For one-way-result operations the end handler returns null. The completed handler
            // therefore builds a plain AsyncCompletedEventArgs and never reads e.Results.
            return null;
        }

        /// <summary>
        /// Delete returns nothing, so subscribers get only error, cancellation and user state.
        /// </summary>
        private void OnDeleteMDCMessageCompleted(object state) {
            if ((this.DeleteMDCMessageCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMDCMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteMDCMessageAsync(string token, int svClientId, int messageId) {
            this.DeleteMDCMessageAsync(token, svClientId, messageId, null);
        }

        public void DeleteMDCMessageAsync(string token, int svClientId, int messageId, object userState) {
            if ((this.onBeginDeleteMDCMessageDelegate == null)) {
                this.onBeginDeleteMDCMessageDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginDeleteMDCMessage);
            }
            if ((this.onEndDeleteMDCMessageDelegate == null)) {
                this.onEndDeleteMDCMessageDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndDeleteMDCMessage);
            }
            if ((this.onDeleteMDCMessageCompletedDelegate == null)) {
                this.onDeleteMDCMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMDCMessageCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMDCMessageDelegate, new object[] {
                        token,
                        svClientId,
                        messageId}, this.onEndDeleteMDCMessageDelegate, this.onDeleteMDCMessageCompletedDelegate, userState);
        }

        public void UploadMDCMessages(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> mdcMessages, SVModel.MDCMessage.Type messageType) {
            base.Channel.UploadMDCMessages(token, svClientId, mdcMessages, messageType);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadMDCMessages(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> mdcMessages, SVModel.MDCMessage.Type messageType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadMDCMessages(token, svClientId, mdcMessages, messageType, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadMDCMessages(System.IAsyncResult result) {
            base.Channel.EndUploadMDCMessages(result);
        }

        private System.IAsyncResult OnBeginUploadMDCMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The collection instance stored in the argument array is the one handed to the Begin
            // call. Changing it before the call starts affects what is sent.
            System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> mdcMessages = ((System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage>)(inValues[2]));
            // The enum value was boxed as SVModel.MDCMessage.Type. The cast requires that exact
            // enum type in slot 3.
            SVModel.MDCMessage.Type messageType = ((SVModel.MDCMessage.Type)(inValues[3]));
            return this.BeginUploadMDCMessages(token, svClientId, mdcMessages, messageType, callback, asyncState);
        }

        private object[] OnEndUploadMDCMessages(System.IAsyncResult result) {
            this.EndUploadMDCMessages(result);
            return null;
        }

        private void OnUploadMDCMessagesCompleted(object state) {
            if ((this.UploadMDCMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadMDCMessagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UploadMDCMessagesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> mdcMessages, SVModel.MDCMessage.Type messageType) {
            this.UploadMDCMessagesAsync(token, svClientId, mdcMessages, messageType, null);
        }

        public void UploadMDCMessagesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> mdcMessages, SVModel.MDCMessage.Type messageType, object userState) {
            if ((this.onBeginUploadMDCMessagesDelegate == null)) {
                this.onBeginUploadMDCMessagesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUploadMDCMessages);
            }
            if ((this.onEndUploadMDCMessagesDelegate == null)) {
                this.onEndUploadMDCMessagesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUploadMDCMessages);
            }
            if ((this.onUploadMDCMessagesCompletedDelegate == null)) {
                this.onUploadMDCMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadMDCMessagesCompleted);
            }
            // Four arguments are packed here. OnBeginUploadMDCMessages reads them back at indexes
            // 0 to 3 in this same order.
            base.InvokeAsync(this.onBeginUploadMDCMessagesDelegate, new object[] {
                        token,
                        svClientId,
                        mdcMessages,
                        messageType}, this.onEndUploadMDCMessagesDelegate, this.onUploadMDCMessagesCompletedDelegate, userState);
        }

        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> GetMDCMessages(string token, int svClientId) {
            // The collection returned is whatever the channel produced. It may be empty, and
            // nothing here substitutes an empty collection for null.
            return base.Channel.GetMDCMessages(token, svClientId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMDCMessages(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMDCMessages(token, svClientId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> EndGetMDCMessages(System.IAsyncResult result) {
            return base.Channel.EndGetMDCMessages(result);
        }

        private System.IAsyncResult OnBeginGetMDCMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetMDCMessages(token, svClientId, callback, asyncState);
        }

        private object[] OnEndGetMDCMessages(System.IAsyncResult result) {
            // The collection is boxed as a single object at index 0.
            // GetMDCMessagesCompletedEventArgs is built from this array.
            System.Collections.ObjectModel.ObservableCollection<SVModel.MDCMessage> retVal = this.EndGetMDCMessages(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMDCMessagesCompleted(object state) {
            if ((this.GetMDCMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMDCMessagesCompleted(this, new GetMDCMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetMDCMessagesAsync(string token, int svClientId) {
            // This overload uses a null userState. It goes through the same cached delegates as
            // the four-argument form.
            this.GetMDCMessagesAsync(token, svClientId, null);
        }

        public void GetMDCMessagesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetMDCMessagesDelegate == null)) {
                this.onBeginGetMDCMessagesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetMDCMessages);
            }
            if ((this.onEndGetMDCMessagesDelegate == null)) {
                this.onEndGetMDCMessagesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetMDCMessages);
            }
            if ((this.onGetMDCMessagesCompletedDelegate == null)) {
                this.onGetMDCMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMDCMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetMDCMessagesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetMDCMessagesDelegate, this.onGetMDCMessagesCompletedDelegate, userState);
        }

        public void UpdateMDCMessageText(string token, int svClientId, SVModel.MDCMessage msg) {
            base.Channel.UpdateMDCMessageText(token, svClientId, msg);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateMDCMessageText(string token, int svClientId, SVModel.MDCMessage msg, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMDCMessageText(token, svClientId, msg, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateMDCMessageText(System.IAsyncResult result) {
            base.Channel.EndUpdateMDCMessageText(result);
        }

        private System.IAsyncResult OnBeginUpdateMDCMessageText(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.MDCMessage msg = ((SVModel.MDCMessage)(inValues[2]));
            return this.BeginUpdateMDCMessageText(token, svClientId, msg, callback, asyncState);
        }

        private object[] OnEndUpdateMDCMessageText(System.IAsyncResult result) {
            this.EndUpdateMDCMessageText(result);
            return null;
        }

        private void OnUpdateMDCMessageTextCompleted(object state) {
            if ((this.UpdateMDCMessageTextCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMDCMessageTextCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateMDCMessageTextAsync(string token, int svClientId, SVModel.MDCMessage msg) {
            this.UpdateMDCMessageTextAsync(token, svClientId, msg, null);
        }

        public void UpdateMDCMessageTextAsync(string token, int svClientId, SVModel.MDCMessage msg, object userState) {
            if ((this.onBeginUpdateMDCMessageTextDelegate == null)) {
                this.onBeginUpdateMDCMessageTextDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateMDCMessageText);
            }
            if ((this.onEndUpdateMDCMessageTextDelegate == null)) {
                this.onEndUpdateMDCMessageTextDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateMDCMessageText);
            }
            if ((this.onUpdateMDCMessageTextCompletedDelegate == null)) {
                this.onUpdateMDCMessageTextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMDCMessageTextCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateMDCMessageTextDelegate, new object[] {
                        token,
                        svClientId,
                        msg}, this.onEndUpdateMDCMessageTextDelegate, this.onUpdateMDCMessageTextCompletedDelegate, userState);
        }

        /// <summary>
        /// serviceDate is sent as a plain string with no parsing or validation on the client side.
        /// Its format is whatever the service expects.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessage> GetNonAcknowegedMessagesForDate(string token, int svClientId, string serviceDate) {
            return base.Channel.GetNonAcknowegedMessagesForDate(token, svClientId, serviceDate);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNonAcknowegedMessagesForDate(string token, int svClientId, string serviceDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNonAcknowegedMessagesForDate(token, svClientId, serviceDate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessage> EndGetNonAcknowegedMessagesForDate(System.IAsyncResult result) {
            return base.Channel.EndGetNonAcknowegedMessagesForDate(result);
        }

        private System.IAsyncResult OnBeginGetNonAcknowegedMessagesForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The date arrives as a string at index 2, matching the array built in
            // GetNonAcknowegedMessagesForDateAsync.
            string serviceDate = ((string)(inValues[2]));
            return this.BeginGetNonAcknowegedMessagesForDate(token, svClientId, serviceDate, callback, asyncState);
        }

        private object[] OnEndGetNonAcknowegedMessagesForDate(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessage> retVal = this.EndGetNonAcknowegedMessagesForDate(result);
            return new object[] {
                    retVal};
        }

        private void OnGetNonAcknowegedMessagesForDateCompleted(object state) {
            if ((this.GetNonAcknowegedMessagesForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNonAcknowegedMessagesForDateCompleted(this, new GetNonAcknowegedMessagesForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetNonAcknowegedMessagesForDateAsync(string token, int svClientId, string serviceDate) {
            this.GetNonAcknowegedMessagesForDateAsync(token, svClientId, serviceDate, null);
        }

        public void GetNonAcknowegedMessagesForDateAsync(string token, int svClientId, string serviceDate, object userState) {
            if ((this.onBeginGetNonAcknowegedMessagesForDateDelegate == null)) {
                this.onBeginGetNonAcknowegedMessagesForDateDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetNonAcknowegedMessagesForDate);
            }
            if ((this.onEndGetNonAcknowegedMessagesForDateDelegate == null)) {
                this.onEndGetNonAcknowegedMessagesForDateDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetNonAcknowegedMessagesForDate);
            }
            if ((this.onGetNonAcknowegedMessagesForDateCompletedDelegate == null)) {
                this.onGetNonAcknowegedMessagesForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNonAcknowegedMessagesForDateCompleted);
            }
            base.InvokeAsync(this.onBeginGetNonAcknowegedMessagesForDateDelegate, new object[] {
                        token,
                        svClientId,
                        serviceDate}, this.onEndGetNonAcknowegedMessagesForDateDelegate, this.onGetNonAcknowegedMessagesForDateCompletedDelegate, userState);
        }

        /// <summary>
        /// Despite the shared stem, this operation takes a list of run ids, not a date. It returns
        /// a single DispatchGetMessagesResponse rather than a collection.
        /// </summary>
        public SVModel.DispatchGetMessagesResponse GetNonAcknowegedMessagesForDate1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList) {
            return base.Channel.GetNonAcknowegedMessagesForDate1(token, svClientId, runIdList);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNonAcknowegedMessagesForDate1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNonAcknowegedMessagesForDate1(token, svClientId, runIdList, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.DispatchGetMessagesResponse EndGetNonAcknowegedMessagesForDate1(System.IAsyncResult result) {
            return base.Channel.EndGetNonAcknowegedMessagesForDate1(result);
        }

        private System.IAsyncResult OnBeginGetNonAcknowegedMessagesForDate1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // The list is cast back to ObservableCollection<int>. A different collection type
            // placed at index 2 would fail here.
            System.Collections.ObjectModel.ObservableCollection<int> runIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            return this.BeginGetNonAcknowegedMessagesForDate1(token, svClientId, runIdList, callback, asyncState);
        }

        private object[] OnEndGetNonAcknowegedMessagesForDate1(System.IAsyncResult result) {
            // The response object is wrapped alone in a one-element array for
            // GetNonAcknowegedMessagesForDate1CompletedEventArgs.
            SVModel.DispatchGetMessagesResponse retVal = this.EndGetNonAcknowegedMessagesForDate1(result);
            return new object[] {
                    retVal};
        }

        private void OnGetNonAcknowegedMessagesForDate1Completed(object state) {
            if ((this.GetNonAcknowegedMessagesForDate1Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNonAcknowegedMessagesForDate1Completed(this, new GetNonAcknowegedMessagesForDate1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetNonAcknowegedMessagesForDate1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList) {
            this.GetNonAcknowegedMessagesForDate1Async(token, svClientId, runIdList, null);
        }

        public void GetNonAcknowegedMessagesForDate1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> runIdList, object userState) {
            // These delegate fields are separate from those of GetNonAcknowegedMessagesForDate.
            // The two operations never share begin, end or completed handlers.
            if ((this.onBeginGetNonAcknowegedMessagesForDate1Delegate == null)) {
                this.onBeginGetNonAcknowegedMessagesForDate1Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetNonAcknowegedMessagesForDate1);
            }
            if ((this.onEndGetNonAcknowegedMessagesForDate1Delegate == null)) {
                this.onEndGetNonAcknowegedMessagesForDate1Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetNonAcknowegedMessagesForDate1);
            }
            if ((this.onGetNonAcknowegedMessagesForDate1CompletedDelegate == null)) {
                this.onGetNonAcknowegedMessagesForDate1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNonAcknowegedMessagesForDate1Completed);
            }
            base.InvokeAsync(this.onBeginGetNonAcknowegedMessagesForDate1Delegate, new object[] {
                        token,
                        svClientId,
                        runIdList}, this.onEndGetNonAcknowegedMessagesForDate1Delegate, this.onGetNonAcknowegedMessagesForDate1CompletedDelegate, userState);
        }

        /// <summary>
        /// This returns the zip code list for the given client id as delivered by the service, in
        /// its order.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ZipCode> GetZipCodes(string token, int svClientId) {
            return base.Channel.GetZipCodes(token, svClientId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetZipCodes(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZipCodes(token, svClientId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ZipCode> EndGetZipCodes(System.IAsyncResult result) {
            return base.Channel.EndGetZipCodes(result);
        }

        private System.IAsyncResult OnBeginGetZipCodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetZipCodes(token, svClientId, callback, asyncState);
        }

        private object[] OnEndGetZipCodes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ZipCode> retVal = this.EndGetZipCodes(result);
            return new object[] {
                    retVal};
        }

        private void OnGetZipCodesCompleted(object state) {
            if ((this.GetZipCodesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZipCodesCompleted(this, new GetZipCodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetZipCodesAsync(string token, int svClientId) {
            this.GetZipCodesAsync(token, svClientId, null);
        }

        public void GetZipCodesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetZipCodesDelegate == null)) {
                this.onBeginGetZipCodesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetZipCodes);
            }
            if ((this.onEndGetZipCodesDelegate == null)) {
                this.onEndGetZipCodesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetZipCodes);
            }
            if ((this.onGetZipCodesCompletedDelegate == null)) {
                this.onGetZipCodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZipCodesCompleted);
            }
            base.InvokeAsync(this.onBeginGetZipCodesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetZipCodesDelegate, this.onGetZipCodesCompletedDelegate, userState);
        }

        /// <summary>
        /// No return value, so success is known only when no exception is thrown.
        /// </summary>
        public void UpdateZipCode(string token, int svClientId, SVModel.ZipCode zipCode) {
            base.Channel.UpdateZipCode(token, svClientId, zipCode);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateZipCode(string token, int svClientId, SVModel.ZipCode zipCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateZipCode(token, svClientId, zipCode, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateZipCode(System.IAsyncResult result) {
            base.Channel.EndUpdateZipCode(result);
        }

        private System.IAsyncResult OnBeginUpdateZipCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.ZipCode zipCode = ((SVModel.ZipCode)(inValues[2]));
            return this.BeginUpdateZipCode(token, svClientId, zipCode, callback, asyncState);
        }

        private object[] OnEndUpdateZipCode(System.IAsyncResult result) {
            this.EndUpdateZipCode(result);
            return null;
        }

        /// <summary>
        /// Update has no result payload, so completion reports only error, cancellation and user
        /// state.
        /// </summary>
        private void OnUpdateZipCodeCompleted(object state) {
            if ((this.UpdateZipCodeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateZipCodeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateZipCodeAsync(string token, int svClientId, SVModel.ZipCode zipCode) {
            this.UpdateZipCodeAsync(token, svClientId, zipCode, null);
        }

        public void UpdateZipCodeAsync(string token, int svClientId, SVModel.ZipCode zipCode, object userState) {
            if ((this.onBeginUpdateZipCodeDelegate == null)) {
                this.onBeginUpdateZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateZipCode);
            }
            if ((this.onEndUpdateZipCodeDelegate == null)) {
                this.onEndUpdateZipCodeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateZipCode);
            }
            if ((this.onUpdateZipCodeCompletedDelegate == null)) {
                this.onUpdateZipCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateZipCodeCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateZipCodeDelegate, new object[] {
                        token,
                        svClientId,
                        zipCode}, this.onEndUpdateZipCodeDelegate, this.onUpdateZipCodeCompletedDelegate, userState);
        }

        /// <summary>
        /// The returned int comes from the service. Nothing here checks its value.
        /// </summary>
        public int AddNewZipCode(string token, int svClientId, SVModel.ZipCode zipCode) {
            return base.Channel.AddNewZipCode(token, svClientId, zipCode);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewZipCode(string token, int svClientId, SVModel.ZipCode zipCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewZipCode(token, svClientId, zipCode, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndAddNewZipCode(System.IAsyncResult result) {
            return base.Channel.EndAddNewZipCode(result);
        }

        private System.IAsyncResult OnBeginAddNewZipCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.ZipCode zipCode = ((SVModel.ZipCode)(inValues[2]));
            return this.BeginAddNewZipCode(token, svClientId, zipCode, callback, asyncState);
        }

        private object[] OnEndAddNewZipCode(System.IAsyncResult result) {
            // The int result is boxed into the result array. AddNewZipCodeCompletedEventArgs
            // receives it at index 0.
            int retVal = this.EndAddNewZipCode(result);
            return new object[] {
                    retVal};
        }

        private void OnAddNewZipCodeCompleted(object state) {
            if ((this.AddNewZipCodeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Results carries the boxed int from OnEndAddNewZipCode. If the call failed,
                // e.Error is set instead.
                this.AddNewZipCodeCompleted(this, new AddNewZipCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This forwards with a null userState to the overload that takes one. Completions of
        /// overlapping calls made this way cannot be matched by UserState.
        /// </summary>
        public void AddNewZipCodeAsync(string token, int svClientId, SVModel.ZipCode zipCode) {
            this.AddNewZipCodeAsync(token, svClientId, zipCode, null);
        }
    }
}
