/*
 * Wraps remote operations for password-reset tokens, password reset, login, employee lists,
 * employee updates and additions, and client lists. Each operation is exposed three ways: a
 * blocking call, a Begin/End pair, and an event-based Async call. The blocking and Begin/End
 * members forward straight to the IService1 channel that ClientBase supplies. Each Async member
 * packs its arguments into an object array and hands three private callbacks to
 * ClientBase.InvokeAsync. OnBegin* unpacks the array by index, OnEnd* repacks the reply as
 * e.Results, and On*Completed raises the matching event. Slot positions must agree across the
 * Async method, both callbacks and the event args that receive e.Results.
 */
namespace CymeVel.SVServiceReference {
    using System;

    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        /// <summary>
        /// Completes a GeneratePasswordResetToken call started with its Begin counterpart and
        /// returns the string reply. The IAsyncResult passed in must be the one that Begin
        /// returned. Failures of the remote call are raised from this End call, not from Begin.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGeneratePasswordResetToken(System.IAsyncResult result) {
            return base.Channel.EndGeneratePasswordResetToken(result);
        }
        
        /// <summary>
        /// Begin callback for InvokeAsync. It receives the array built in
        /// GeneratePasswordResetTokenAsync and casts each slot back to its parameter type. Both
        /// slots are strings, so if the packing order and this reading order drift apart, no cast
        /// fails and the service silently gets token and username swapped.
        /// </summary>
        private System.IAsyncResult OnBeginGeneratePasswordResetToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            return this.BeginGeneratePasswordResetToken(token, username, callback, asyncState);
        }
        
        /// <summary>
        /// End callback for InvokeAsync. ClientBase passes the array returned here along as
        /// e.Results, so the string reply sits at index 0 for
        /// GeneratePasswordResetTokenCompletedEventArgs.
        /// </summary>
        private object[] OnEndGeneratePasswordResetToken(System.IAsyncResult result) {
            string retVal = this.EndGeneratePasswordResetToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts once the operation has
        /// finished. With no subscriber to GeneratePasswordResetTokenCompleted, the reply and any
        /// error are dropped without notice.
        /// </summary>
        private void OnGeneratePasswordResetTokenCompleted(object state) {
            if ((this.GeneratePasswordResetTokenCompleted != null)) {
                // ClientBase hands its InvokeAsyncCompletedEventArgs in as the untyped state. This
                // cast is the only way to reach Results, Error, Cancelled and UserState.
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are carried over unchanged into the typed args,
                // so a handler sees the same userState object that was given to the Async call.
                this.GeneratePasswordResetTokenCompleted(this, new GeneratePasswordResetTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. UserState is the only per-call tag
        /// returned in the completed event, so with null, two overlapping calls cannot be told
        /// apart in the handler.
        /// </summary>
        public void GeneratePasswordResetTokenAsync(string token, string username) {
            this.GeneratePasswordResetTokenAsync(token, username, null);
        }
        
        /// <summary>
        /// Starts the event-based call and returns at once. The reply arrives only through
        /// GeneratePasswordResetTokenCompleted.
        /// </summary>
        public void GeneratePasswordResetTokenAsync(string token, string username, object userState) {
            // Each of the three delegates is created on the first Async call and then reused on
            // every later call on this client instance, because of the null checks.
            if ((this.onBeginGeneratePasswordResetTokenDelegate == null)) {
                this.onBeginGeneratePasswordResetTokenDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGeneratePasswordResetToken);
            }
            if ((this.onEndGeneratePasswordResetTokenDelegate == null)) {
                this.onEndGeneratePasswordResetTokenDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGeneratePasswordResetToken);
            }
            if ((this.onGeneratePasswordResetTokenCompletedDelegate == null)) {
                this.onGeneratePasswordResetTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGeneratePasswordResetTokenCompleted);
            }
            // The order of this array fixes the indices OnBeginGeneratePasswordResetToken reads:
            // token at 0, username at 1. userState travels with the call and comes back as
            // e.UserState.
            base.InvokeAsync(this.onBeginGeneratePasswordResetTokenDelegate, new object[] {
                        token,
                        username}, this.onEndGeneratePasswordResetTokenDelegate, this.onGeneratePasswordResetTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// V2 of the token request takes the same two strings but returns a PasswordResetTokenModel
        /// instead of a string. Like every blocking member here, it holds the calling thread until
        /// the channel replies or throws.
        /// </summary>
        public PasswordResetTokenModel GeneratePasswordResetTokenV2(string token, string username) {
            return base.Channel.GeneratePasswordResetTokenV2(token, username);
        }
        
        /// <summary>
        /// Starts the V2 request without blocking. callback runs when the reply is ready, and
        /// asyncState is handed back on the returned IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGeneratePasswordResetTokenV2(string token, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePasswordResetTokenV2(token, username, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginGeneratePasswordResetTokenV2. Passing one from
        /// the non-V2 Begin would mismatch the operation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public PasswordResetTokenModel EndGeneratePasswordResetTokenV2(System.IAsyncResult result) {
            return base.Channel.EndGeneratePasswordResetTokenV2(result);
        }
        
        /// <summary>
        /// Reads the same two string slots as the non-V2 callback, 0 token and 1 username. As
        /// there, a swap at the packing site would not throw.
        /// </summary>
        private System.IAsyncResult OnBeginGeneratePasswordResetTokenV2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            return this.BeginGeneratePasswordResetTokenV2(token, username, callback, asyncState);
        }
        
        /// <summary>
        /// Places the PasswordResetTokenModel at index 0 of e.Results for
        /// GeneratePasswordResetTokenV2CompletedEventArgs.
        /// </summary>
        private object[] OnEndGeneratePasswordResetTokenV2(System.IAsyncResult result) {
            PasswordResetTokenModel retVal = this.EndGeneratePasswordResetTokenV2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same dispatch as the non-V2 handler, but raises GeneratePasswordResetTokenV2Completed. A
        /// handler attached only to the non-V2 event never hears about V2 replies.
        /// </summary>
        private void OnGeneratePasswordResetTokenV2Completed(object state) {
            if ((this.GeneratePasswordResetTokenV2Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GeneratePasswordResetTokenV2Completed(this, new GeneratePasswordResetTokenV2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GeneratePasswordResetTokenV2Async(string token, string username) {
            this.GeneratePasswordResetTokenV2Async(token, username, null);
        }
        
        /// <summary>
        /// Mirrors GeneratePasswordResetTokenAsync but uses its own three cached delegates and
        /// event. The V1 and V2 replies therefore stay on separate events, even when both calls are
        /// in flight.
        /// </summary>
        public void GeneratePasswordResetTokenV2Async(string token, string username, object userState) {
            if ((this.onBeginGeneratePasswordResetTokenV2Delegate == null)) {
                this.onBeginGeneratePasswordResetTokenV2Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGeneratePasswordResetTokenV2);
            }
            if ((this.onEndGeneratePasswordResetTokenV2Delegate == null)) {
                this.onEndGeneratePasswordResetTokenV2Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGeneratePasswordResetTokenV2);
            }
            if ((this.onGeneratePasswordResetTokenV2CompletedDelegate == null)) {
                this.onGeneratePasswordResetTokenV2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGeneratePasswordResetTokenV2Completed);
            }
            // Same two-slot layout as the non-V2 call, token then username, read back by
            // OnBeginGeneratePasswordResetTokenV2.
            base.InvokeAsync(this.onBeginGeneratePasswordResetTokenV2Delegate, new object[] {
                        token,
                        username}, this.onEndGeneratePasswordResetTokenV2Delegate, this.onGeneratePasswordResetTokenV2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends four strings and returns the service's bool answer. All four share one type, so
        /// the compiler cannot catch two of them passed in the wrong order.
        /// </summary>
        public bool ResetPasswordFromToken(string token, string passwordToken, string username, string newPassword) {
            return base.Channel.ResetPasswordFromToken(token, passwordToken, username, newPassword);
        }
        
        /// <summary>
        /// Non-blocking start of the reset. The bool answer is only available from
        /// EndResetPasswordFromToken with the IAsyncResult returned here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResetPasswordFromToken(string token, string passwordToken, string username, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetPasswordFromToken(token, passwordToken, username, newPassword, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndResetPasswordFromToken(System.IAsyncResult result) {
            return base.Channel.EndResetPasswordFromToken(result);
        }
        
        /// <summary>
        /// Unpacks four string slots in the order ResetPasswordFromTokenAsync packs them: 0 token,
        /// 1 passwordToken, 2 username, 3 newPassword.
        /// </summary>
        private System.IAsyncResult OnBeginResetPasswordFromToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string passwordToken = ((string)(inValues[1]));
            string username = ((string)(inValues[2]));
            string newPassword = ((string)(inValues[3]));
            return this.BeginResetPasswordFromToken(token, passwordToken, username, newPassword, callback, asyncState);
        }
        
        /// <summary>
        /// The bool reply is boxed into index 0 of e.Results. A false result is still a normal
        /// completion, distinct from a call that ends with Error set.
        /// </summary>
        private object[] OnEndResetPasswordFromToken(System.IAsyncResult result) {
            bool retVal = this.EndResetPasswordFromToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ResetPasswordFromTokenCompleted with the boxed bool. Nothing is raised when no
        /// handler is attached.
        /// </summary>
        private void OnResetPasswordFromTokenCompleted(object state) {
            if ((this.ResetPasswordFromTokenCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.ResetPasswordFromTokenCompleted(this, new ResetPasswordFromTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetPasswordFromTokenAsync(string token, string passwordToken, string username, string newPassword) {
            this.ResetPasswordFromTokenAsync(token, passwordToken, username, newPassword, null);
        }
        
        /// <summary>
        /// Event-based reset. newPassword is held in the argument array until
        /// OnBeginResetPasswordFromToken passes it to the channel.
        /// </summary>
        public void ResetPasswordFromTokenAsync(string token, string passwordToken, string username, string newPassword, object userState) {
            if ((this.onBeginResetPasswordFromTokenDelegate == null)) {
                this.onBeginResetPasswordFromTokenDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginResetPasswordFromToken);
            }
            if ((this.onEndResetPasswordFromTokenDelegate == null)) {
                this.onEndResetPasswordFromTokenDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndResetPasswordFromToken);
            }
            if ((this.onResetPasswordFromTokenCompletedDelegate == null)) {
                this.onResetPasswordFromTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetPasswordFromTokenCompleted);
            }
            // Packs the four strings in the order OnBeginResetPasswordFromToken reads them.
            // Reordering here without changing that method sends each value in the wrong slot.
            base.InvokeAsync(this.onBeginResetPasswordFromTokenDelegate, new object[] {
                        token,
                        passwordToken,
                        username,
                        newPassword}, this.onEndResetPasswordFromTokenDelegate, this.onResetPasswordFromTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking login. Besides the returned NEmployee, the service supplies isValidPassword and
        /// requiredAccessCode through the out parameters, which are assigned when the channel call
        /// returns.
        /// </summary>
        public SVModel.NEmployee LoginSL(out bool isValidPassword, out string requiredAccessCode, string token, string email, string password, string hostIPAddress) {
            return base.Channel.LoginSL(out isValidPassword, out requiredAccessCode, token, email, password, hostIPAddress);
        }
        
        /// <summary>
        /// The Begin form takes only the four input strings. The two out values do not exist until
        /// EndLoginSL completes the call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoginSL(string token, string email, string password, string hostIPAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginSL(token, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a login started by BeginLoginSL and returns both out values alongside the
        /// NEmployee. The out values are only usable if this returns without throwing.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.NEmployee EndLoginSL(out bool isValidPassword, out string requiredAccessCode, System.IAsyncResult result) {
            return base.Channel.EndLoginSL(out isValidPassword, out requiredAccessCode, result);
        }
        
        /// <summary>
        /// Unpacks the four inputs. The out parameters get no slots here because they belong only
        /// to the reply.
        /// </summary>
        private System.IAsyncResult OnBeginLoginSL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string hostIPAddress = ((string)(inValues[3]));
            return this.BeginLoginSL(token, email, password, hostIPAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Collects all three reply values into e.Results in a fixed order: 0 isValidPassword, 1
        /// requiredAccessCode, 2 the NEmployee. For example, a reply of true, null and an employee
        /// becomes [true, null, employee]. LoginSLCompletedEventArgs receives exactly this array,
        /// so its indices must match this order.
        /// </summary>
        private object[] OnEndLoginSL(System.IAsyncResult result) {
            // Declared without values. C# requires EndLoginSL to assign both out parameters before
            // they are placed in the array below.
            bool isValidPassword;
            string requiredAccessCode;
            SVModel.NEmployee retVal = this.EndLoginSL(out isValidPassword, out requiredAccessCode, result);
            return new object[] {
                    isValidPassword,
                    requiredAccessCode,
                    retVal};
        }
        
        /// <summary>
        /// Raises LoginSLCompleted with the three-slot Results array built in OnEndLoginSL.
        /// </summary>
        private void OnLoginSLCompleted(object state) {
            if ((this.LoginSLCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginSLCompleted(this, new LoginSLCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginSLAsync(string token, string email, string password, string hostIPAddress) {
            this.LoginSLAsync(token, email, password, hostIPAddress, null);
        }
        
        /// <summary>
        /// Event-based login. It starts the call and returns at once, and the NEmployee and both
        /// out values arrive together through LoginSLCompleted.
        /// </summary>
        public void LoginSLAsync(string token, string email, string password, string hostIPAddress, object userState) {
            if ((this.onBeginLoginSLDelegate == null)) {
                this.onBeginLoginSLDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginLoginSL);
            }
            if ((this.onEndLoginSLDelegate == null)) {
                this.onEndLoginSLDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndLoginSL);
            }
            if ((this.onLoginSLCompletedDelegate == null)) {
                this.onLoginSLCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginSLCompleted);
            }
            // Slot order is token, email, password, hostIPAddress, matching the four casts in
            // OnBeginLoginSL. All four are strings, so an ordering slip would not throw.
            base.InvokeAsync(this.onBeginLoginSLDelegate, new object[] {
                        token,
                        email,
                        password,
                        hostIPAddress}, this.onEndLoginSLDelegate, this.onLoginSLCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the employees for svClientId. The reply comes back typed as an
        /// ObservableCollection, so it can be bound to a view that tracks later additions and
        /// removals.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> GetEmployees(string token, int svClientId) {
            return base.Channel.GetEmployees(token, svClientId);
        }
        
        /// <summary>
        /// Non-blocking start of the employee fetch. The collection is returned by EndGetEmployees.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployees(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployees(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> EndGetEmployees(System.IAsyncResult result) {
            return base.Channel.EndGetEmployees(result);
        }
        
        /// <summary>
        /// Slot 1 is unboxed with an int cast, which succeeds only if the boxed value is exactly an
        /// int. GetEmployeesAsync boxes its int parameter, so this holds as long as that packing is
        /// kept.
        /// </summary>
        private System.IAsyncResult OnBeginGetEmployees(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetEmployees(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Places the employee collection at index 0 of e.Results for
        /// GetEmployeesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetEmployees(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> retVal = this.EndGetEmployees(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetEmployeesCompleted. Error and Cancelled are passed through, so a handler can
        /// tell a failed fetch from an empty collection.
        /// </summary>
        private void OnGetEmployeesCompleted(object state) {
            if ((this.GetEmployeesCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeesCompleted(this, new GetEmployeesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeesAsync(string token, int svClientId) {
            this.GetEmployeesAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// svClientId is boxed into the argument array here and unboxed again in
        /// OnBeginGetEmployees.
        /// </summary>
        public void GetEmployeesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetEmployeesDelegate == null)) {
                this.onBeginGetEmployeesDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetEmployees);
            }
            if ((this.onEndGetEmployeesDelegate == null)) {
                this.onEndGetEmployeesDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetEmployees);
            }
            if ((this.onGetEmployeesCompletedDelegate == null)) {
                this.onGetEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeesCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetEmployeesDelegate, this.onGetEmployeesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Quick variant with the same inputs and return type as GetEmployees, but calling a
        /// separate channel operation. Any difference in what comes back is set on the service
        /// side, not in this client.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> GetEmployeesQuick(string token, int svClientId) {
            return base.Channel.GetEmployeesQuick(token, svClientId);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployeesQuick(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeesQuick(token, svClientId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> EndGetEmployeesQuick(System.IAsyncResult result) {
            return base.Channel.EndGetEmployeesQuick(result);
        }
        
        /// <summary>
        /// Same two-slot layout as OnBeginGetEmployees: token string at 0, boxed int at 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetEmployeesQuick(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetEmployeesQuick(token, svClientId, callback, asyncState);
        }
        
        /// <summary>
        /// Places the quick collection at index 0 of e.Results for
        /// GetEmployeesQuickCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetEmployeesQuick(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> retVal = this.EndGetEmployeesQuick(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetEmployeesQuickCompleted, which is separate from GetEmployeesCompleted. A
        /// handler on one event does not see replies for the other.
        /// </summary>
        private void OnGetEmployeesQuickCompleted(object state) {
            if ((this.GetEmployeesQuickCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeesQuickCompleted(this, new GetEmployeesQuickCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeesQuickAsync(string token, int svClientId) {
            this.GetEmployeesQuickAsync(token, svClientId, null);
        }
        
        /// <summary>
        /// Uses its own delegates and event, so a quick fetch and a full fetch running at the same
        /// time report through different events.
        /// </summary>
        public void GetEmployeesQuickAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetEmployeesQuickDelegate == null)) {
                this.onBeginGetEmployeesQuickDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginGetEmployeesQuick);
            }
            if ((this.onEndGetEmployeesQuickDelegate == null)) {
                this.onEndGetEmployeesQuickDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndGetEmployeesQuick);
            }
            if ((this.onGetEmployeesQuickCompletedDelegate == null)) {
                this.onGetEmployeesQuickCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeesQuickCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeesQuickDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetEmployeesQuickDelegate, this.onGetEmployeesQuickCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the edited NEmployee together with svClientId and UserName, and returns the
        /// service's LoginResult as the outcome.
        /// </summary>
        public SVModel.LoginResult UpdateEmployee(string token, int svClientId, SVModel.NEmployee updEmployee, string UserName) {
            return base.Channel.UpdateEmployee(token, svClientId, updEmployee, UserName);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateEmployee(string token, int svClientId, SVModel.NEmployee updEmployee, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateEmployee(token, svClientId, updEmployee, UserName, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.LoginResult EndUpdateEmployee(System.IAsyncResult result) {
            return base.Channel.EndUpdateEmployee(result);
        }
        
        /// <summary>
        /// Slot 2 is cast to NEmployee. A null reference passes the cast as null and is handed to
        /// the channel as it is.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateEmployee(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NEmployee updEmployee = ((SVModel.NEmployee)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginUpdateEmployee(token, svClientId, updEmployee, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Places the LoginResult at index 0 of e.Results for UpdateEmployeeCompletedEventArgs.
        /// </summary>
        private object[] OnEndUpdateEmployee(System.IAsyncResult result) {
            SVModel.LoginResult retVal = this.EndUpdateEmployee(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateEmployeeCompleted with the LoginResult, or with Error set if the call
        /// failed.
        /// </summary>
        private void OnUpdateEmployeeCompleted(object state) {
            if ((this.UpdateEmployeeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEmployeeCompleted(this, new UpdateEmployeeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateEmployeeAsync(string token, int svClientId, SVModel.NEmployee updEmployee, string UserName) {
            this.UpdateEmployeeAsync(token, svClientId, updEmployee, UserName, null);
        }
        
        /// <summary>
        /// Packs four values of three types into the array. The int and the NEmployee are cast back
        /// by type in OnBeginUpdateEmployee, so moving either of them throws there instead of
        /// sending wrong data.
        /// </summary>
        public void UpdateEmployeeAsync(string token, int svClientId, SVModel.NEmployee updEmployee, string UserName, object userState) {
            if ((this.onBeginUpdateEmployeeDelegate == null)) {
                this.onBeginUpdateEmployeeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginUpdateEmployee);
            }
            if ((this.onEndUpdateEmployeeDelegate == null)) {
                this.onEndUpdateEmployeeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndUpdateEmployee);
            }
            if ((this.onUpdateEmployeeCompletedDelegate == null)) {
                this.onUpdateEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEmployeeCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateEmployeeDelegate, new object[] {
                        token,
                        svClientId,
                        updEmployee,
                        UserName}, this.onEndUpdateEmployeeDelegate, this.onUpdateEmployeeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Adds an employee under svClientId. altemail and UserName are sent as separate strings
        /// beside the NEmployee, and the reply is an AddUserResult.
        /// </summary>
        public SVModel.AddUserResult AddNewEmployee(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            return base.Channel.AddNewEmployee(token, svClientId, newEmployee, altemail, UserName);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewEmployee(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewEmployee(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.AddUserResult EndAddNewEmployee(System.IAsyncResult result) {
            return base.Channel.EndAddNewEmployee(result);
        }
        
        /// <summary>
        /// Five slots: 0 token, 1 svClientId as int, 2 NEmployee, 3 altemail, 4 UserName. Slots 3
        /// and 4 are both strings, so swapping them at the packing site would not throw.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewEmployee(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NEmployee newEmployee = ((SVModel.NEmployee)(inValues[2]));
            string altemail = ((string)(inValues[3]));
            string UserName = ((string)(inValues[4]));
            return this.BeginAddNewEmployee(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        /// <summary>
        /// Places the AddUserResult at index 0 of e.Results for AddNewEmployeeCompletedEventArgs.
        /// </summary>
        private object[] OnEndAddNewEmployee(System.IAsyncResult result) {
            SVModel.AddUserResult retVal = this.EndAddNewEmployee(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNewEmployeeCompleted(object state) {
            if ((this.AddNewEmployeeCompleted != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewEmployeeCompleted(this, new AddNewEmployeeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewEmployeeAsync(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            this.AddNewEmployeeAsync(token, svClientId, newEmployee, altemail, UserName, null);
        }
        
        /// <summary>
        /// Event-based add. The five values are packed in the order OnBeginAddNewEmployee reads
        /// them.
        /// </summary>
        public void AddNewEmployeeAsync(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, object userState) {
            if ((this.onBeginAddNewEmployeeDelegate == null)) {
                this.onBeginAddNewEmployeeDelegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewEmployee);
            }
            if ((this.onEndAddNewEmployeeDelegate == null)) {
                this.onEndAddNewEmployeeDelegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewEmployee);
            }
            if ((this.onAddNewEmployeeCompletedDelegate == null)) {
                this.onAddNewEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewEmployeeCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewEmployeeDelegate, new object[] {
                        token,
                        svClientId,
                        newEmployee,
                        altemail,
                        UserName}, this.onEndAddNewEmployeeDelegate, this.onAddNewEmployeeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// V2 has the same signature and result type as AddNewEmployee but calls its own channel
        /// operation. Which of the versions runs is decided only by which method is called.
        /// </summary>
        public SVModel.AddUserResult AddNewEmployeeV2(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            return base.Channel.AddNewEmployeeV2(token, svClientId, newEmployee, altemail, UserName);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewEmployeeV2(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewEmployeeV2(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.AddUserResult EndAddNewEmployeeV2(System.IAsyncResult result) {
            return base.Channel.EndAddNewEmployeeV2(result);
        }
        
        /// <summary>
        /// Same five-slot layout as OnBeginAddNewEmployee, so one packing order serves every
        /// version.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewEmployeeV2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NEmployee newEmployee = ((SVModel.NEmployee)(inValues[2]));
            string altemail = ((string)(inValues[3]));
            string UserName = ((string)(inValues[4]));
            return this.BeginAddNewEmployeeV2(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        private object[] OnEndAddNewEmployeeV2(System.IAsyncResult result) {
            SVModel.AddUserResult retVal = this.EndAddNewEmployeeV2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AddNewEmployeeV2Completed. Replies of the other AddNewEmployee versions arrive on
        /// their own events.
        /// </summary>
        private void OnAddNewEmployeeV2Completed(object state) {
            if ((this.AddNewEmployeeV2Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewEmployeeV2Completed(this, new AddNewEmployeeV2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewEmployeeV2Async(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            this.AddNewEmployeeV2Async(token, svClientId, newEmployee, altemail, UserName, null);
        }
        
        /// <summary>
        /// Uses its own three cached delegates, so V2 adds in flight never mix their completions
        /// with V1 or V3.
        /// </summary>
        public void AddNewEmployeeV2Async(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, object userState) {
            if ((this.onBeginAddNewEmployeeV2Delegate == null)) {
                this.onBeginAddNewEmployeeV2Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewEmployeeV2);
            }
            if ((this.onEndAddNewEmployeeV2Delegate == null)) {
                this.onEndAddNewEmployeeV2Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewEmployeeV2);
            }
            if ((this.onAddNewEmployeeV2CompletedDelegate == null)) {
                this.onAddNewEmployeeV2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewEmployeeV2Completed);
            }
            base.InvokeAsync(this.onBeginAddNewEmployeeV2Delegate, new object[] {
                        token,
                        svClientId,
                        newEmployee,
                        altemail,
                        UserName}, this.onEndAddNewEmployeeV2Delegate, this.onAddNewEmployeeV2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// V3 again keeps the same inputs and AddUserResult reply, routed to a third channel
        /// operation.
        /// </summary>
        public SVModel.AddUserResult AddNewEmployeeV3(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            return base.Channel.AddNewEmployeeV3(token, svClientId, newEmployee, altemail, UserName);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNewEmployeeV3(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewEmployeeV3(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public SVModel.AddUserResult EndAddNewEmployeeV3(System.IAsyncResult result) {
            return base.Channel.EndAddNewEmployeeV3(result);
        }
        
        /// <summary>
        /// Same five-slot layout as the other AddNewEmployee versions.
        /// </summary>
        private System.IAsyncResult OnBeginAddNewEmployeeV3(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.NEmployee newEmployee = ((SVModel.NEmployee)(inValues[2]));
            string altemail = ((string)(inValues[3]));
            string UserName = ((string)(inValues[4]));
            return this.BeginAddNewEmployeeV3(token, svClientId, newEmployee, altemail, UserName, callback, asyncState);
        }
        
        private object[] OnEndAddNewEmployeeV3(System.IAsyncResult result) {
            SVModel.AddUserResult retVal = this.EndAddNewEmployeeV3(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AddNewEmployeeV3Completed with the AddUserResult or the error.
        /// </summary>
        private void OnAddNewEmployeeV3Completed(object state) {
            if ((this.AddNewEmployeeV3Completed != null)) {
                System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.AddNewEmployeeV3Completed(this, new AddNewEmployeeV3CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNewEmployeeV3Async(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName) {
            this.AddNewEmployeeV3Async(token, svClientId, newEmployee, altemail, UserName, null);
        }
        
        /// <summary>
        /// Event-based V3 add with its own cached delegates and event.
        /// </summary>
        public void AddNewEmployeeV3Async(string token, int svClientId, SVModel.NEmployee newEmployee, string altemail, string UserName, object userState) {
            if ((this.onBeginAddNewEmployeeV3Delegate == null)) {
                this.onBeginAddNewEmployeeV3Delegate = new System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate(this.OnBeginAddNewEmployeeV3);
            }
            if ((this.onEndAddNewEmployeeV3Delegate == null)) {
                this.onEndAddNewEmployeeV3Delegate = new System.ServiceModel.ClientBase<IService1>.EndOperationDelegate(this.OnEndAddNewEmployeeV3);
            }
            if ((this.onAddNewEmployeeV3CompletedDelegate == null)) {
                this.onAddNewEmployeeV3CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewEmployeeV3Completed);
            }
            base.InvokeAsync(this.onBeginAddNewEmployeeV3Delegate, new object[] {
                        token,
                        svClientId,
                        newEmployee,
                        altemail,
                        UserName}, this.onEndAddNewEmployeeV3Delegate, this.onAddNewEmployeeV3CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the client list, needing only the token string.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVClient> GetSVClients(string token) {
            return base.Channel.GetSVClients(token);
        }
        
        /// <summary>
        /// Non-blocking start of the client-list fetch. The collection comes back from
        /// EndGetSVClients.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSVClients(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSVClients(token, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVClient> EndGetSVClients(System.IAsyncResult result) {
            return base.Channel.EndGetSVClients(result);
        }
        
        /// <summary>
        /// The only callback here with a single input slot: index 0 holds the token.
        /// </summary>
        private System.IAsyncResult OnBeginGetSVClients(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginGetSVClients(token, callback, asyncState);
        }
        
        /// <summary>
        /// Places the client collection at index 0 of the Results array that ClientBase passes on.
        /// </summary>
        private object[] OnEndGetSVClients(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.SVClient> retVal = this.EndGetSVClients(result);
            return new object[] {
                    retVal};
        }
    }
}
