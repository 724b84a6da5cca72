/*
 * Exposes remote reporting operations over a WCF channel, each in three forms: a blocking call, a
 * Begin/End pair and an event-based Async method. The blocking and Begin/End members call
 * base.Channel directly. The Async form boxes its arguments into an object array and passes it to
 * ClientBase.InvokeAsync with three delegates. Those delegates unpack the array and call Begin,
 * then call End and repack the outputs into a result array, then raise the matching Completed
 * event through the caller's synchronization context. Each operation creates its delegates the
 * first time its Async method runs and reuses them on later calls.
 */
namespace CymeVel.ReportService {
    using System.ServiceModel;


    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {

        /// <summary>
        /// Blocks the calling thread until the service replies. Faults and communication failures
        /// reach the caller as exceptions thrown here, not through the returned int.
        /// </summary>
        public int QuickGetOrAddFundingSourceByName(int svClientId, string fundingSourceName) {
            return base.Channel.QuickGetOrAddFundingSourceByName(svClientId, fundingSourceName);
        }
        
        /// <summary>
        /// The Advanced attribute hides this method from IntelliSense under default settings. The
        /// IAsyncResult it returns must later be passed to EndQuickGetOrAddFundingSourceByName on
        /// this same client to get the int or the exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginQuickGetOrAddFundingSourceByName(int svClientId, string fundingSourceName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQuickGetOrAddFundingSourceByName(svClientId, fundingSourceName, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the call has not finished yet. Any fault raised during the call is thrown from
        /// here, not from the Begin method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int  EndQuickGetOrAddFundingSourceByName(System.IAsyncResult result) {
            return base.Channel.EndQuickGetOrAddFundingSourceByName(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in QuickGetOrAddFundingSourceByNameAsync.
        /// Index 0 must hold the boxed int and index 1 the name. Otherwise the unboxing cast throws
        /// InvalidCastException before any request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginQuickGetOrAddFundingSourceByName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string fundingSourceName = ((string)(inValues[1]));
            return this.BeginQuickGetOrAddFundingSourceByName(svClientId, fundingSourceName, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array. InvokeAsync hands that array back
        /// as e.Results to the completed callback.
        /// </summary>
        private object[] OnEndQuickGetOrAddFundingSourceByName(System.IAsyncResult result) {
            int retVal = this.EndQuickGetOrAddFundingSourceByName(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts, so under a UI
        /// synchronization context it runs on the thread that started the call. If no handler is
        /// subscribed, the outcome is dropped, including any error.
        /// </summary>
        private void OnQuickGetOrAddFundingSourceByNameCompleted(object state) {
            if ((this.QuickGetOrAddFundingSourceByNameCompleted != null)) {
                // InvokeAsync passes its InvokeAsyncCompletedEventArgs as the state object. Its
                // Results, Error, Cancelled and UserState go unchanged into the typed event args.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.QuickGetOrAddFundingSourceByNameCompleted(this, new QuickGetOrAddFundingSourceByNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell apart overlapping calls made through
        /// this overload.
        /// </summary>
        public void QuickGetOrAddFundingSourceByNameAsync(int svClientId, string fundingSourceName) {
            this.QuickGetOrAddFundingSourceByNameAsync(svClientId, fundingSourceName, null);
        }
        
        /// <summary>
        /// Returns at once; the result arrives only through
        /// QuickGetOrAddFundingSourceByNameCompleted. userState comes back as e.UserState, which
        /// lets a handler match each reply to its request.
        /// </summary>
        public void QuickGetOrAddFundingSourceByNameAsync(int svClientId, string fundingSourceName, object userState) {
            // Each of the three delegates is built on first use and kept in its field. Later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginQuickGetOrAddFundingSourceByNameDelegate == null)) {
                this.onBeginQuickGetOrAddFundingSourceByNameDelegate = new BeginOperationDelegate(this.OnBeginQuickGetOrAddFundingSourceByName);
            }
            if ((this.onEndQuickGetOrAddFundingSourceByNameDelegate == null)) {
                this.onEndQuickGetOrAddFundingSourceByNameDelegate = new EndOperationDelegate(this.OnEndQuickGetOrAddFundingSourceByName);
            }
            if ((this.onQuickGetOrAddFundingSourceByNameCompletedDelegate == null)) {
                this.onQuickGetOrAddFundingSourceByNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQuickGetOrAddFundingSourceByNameCompleted);
            }
            // The order of values in this array sets the indices that
            // OnBeginQuickGetOrAddFundingSourceByName reads. Adding or reordering parameters means
            // changing both places together.
            this.InvokeAsync(this.onBeginQuickGetOrAddFundingSourceByNameDelegate, new object[] {
                        svClientId,
                        fundingSourceName}, this.onEndQuickGetOrAddFundingSourceByNameDelegate, this.onQuickGetOrAddFundingSourceByNameCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The bool result and errorMsg both come from the service reply. errorMsg is assigned by
        /// the channel call itself, and all six inputs, including the FTP credentials, are passed
        /// through unchanged.
        /// </summary>
        public bool  DoMTMImport(out System.String errorMsg, int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1) {
            return base.Channel.DoMTMImport(out errorMsg, svClientId, ftpAddress, ftpUserName, ftpPassword, emailAddress, userString1);
        }
        
        /// <summary>
        /// Takes only the inputs. The errorMsg out parameter moves to EndDoMTMImport, which is the
        /// one place both outputs can be read.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginDoMTMImport(int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoMTMImport(svClientId, ftpAddress, ftpUserName, ftpPassword, emailAddress, userString1, callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult from BeginDoMTMImport. It assigns errorMsg and returns the bool
        /// together, and it rethrows any fault from the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool  EndDoMTMImport(out System.String errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDoMTMImport(out errorMsg, result);
        }
        
        /// <summary>
        /// Unpacks six slots in the order DoMTMImportAsync packs them: client id, FTP address, FTP
        /// user, FTP password, email address, then userString1.
        /// </summary>
        private System.IAsyncResult OnBeginDoMTMImport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string ftpAddress = ((string)(inValues[1]));
            string ftpUserName = ((string)(inValues[2]));
            string ftpPassword = ((string)(inValues[3]));
            string emailAddress = ((string)(inValues[4]));
            string userString1 = ((string)(inValues[5]));
            return this.BeginDoMTMImport(svClientId, ftpAddress, ftpUserName, ftpPassword, emailAddress, userString1, callback, asyncState);
        }
        
        private object[] OnEndDoMTMImport(System.IAsyncResult result) {
            // GetDefaultValueForInitialization gives default(string), which is null.
            // EndDoMTMImport overwrites it before it is read.
            System.String errorMsg = this.GetDefaultValueForInitialization<System.String>();
            bool retVal = this.EndDoMTMImport(out errorMsg, result);
            // The out value goes at index 0 and the bool at index 1. Any reader of e.Results for
            // this operation depends on that order.
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        /// <summary>
        /// Does nothing without a subscriber. Otherwise it passes e.Results, holding the message
        /// and then the bool, to DoMTMImportCompletedEventArgs along with the error, cancel flag
        /// and user state.
        /// </summary>
        private void OnDoMTMImportCompleted(object state) {
            if ((this.DoMTMImportCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DoMTMImportCompleted(this, new DoMTMImportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState; the call runs in the background exactly as in the longer
        /// overload.
        /// </summary>
        public void DoMTMImportAsync(int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1) {
            this.DoMTMImportAsync(svClientId, ftpAddress, ftpUserName, ftpPassword, emailAddress, userString1, null);
        }
        
        /// <summary>
        /// Returns before the import request completes. The bool and errorMsg arrive later in
        /// DoMTMImportCompleted, or e.Error is set if the call threw.
        /// </summary>
        public void DoMTMImportAsync(int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1, object userState) {
            if ((this.onBeginDoMTMImportDelegate == null)) {
                this.onBeginDoMTMImportDelegate = new BeginOperationDelegate(this.OnBeginDoMTMImport);
            }
            if ((this.onEndDoMTMImportDelegate == null)) {
                this.onEndDoMTMImportDelegate = new EndOperationDelegate(this.OnEndDoMTMImport);
            }
            if ((this.onDoMTMImportCompletedDelegate == null)) {
                this.onDoMTMImportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoMTMImportCompleted);
            }
            // Boxes the six arguments in the order OnBeginDoMTMImport unpacks them. svClientId is
            // boxed here and unboxed there as an int.
            this.InvokeAsync(this.onBeginDoMTMImportDelegate, new object[] {
                        svClientId,
                        ftpAddress,
                        ftpUserName,
                        ftpPassword,
                        emailAddress,
                        userString1}, this.onEndDoMTMImportDelegate, this.onDoMTMImportCompletedDelegate, userState);
        }
        
        /// <summary>
        /// forDate is sent as a string. No parsing or checking happens on this side, so its format
        /// is whatever the service accepts.
        /// </summary>
        public bool  CheckTripAuthForDate(out System.String message, int svClientId, string forDate) {
            return base.Channel.CheckTripAuthForDate(out message, svClientId, forDate);
        }
        
        /// <summary>
        /// As with the other Begin methods, the out message is not a parameter here. It is only
        /// available from EndCheckTripAuthForDate.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginCheckTripAuthForDate(int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckTripAuthForDate(svClientId, forDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool  EndCheckTripAuthForDate(out System.String message, System.IAsyncResult result) {
            return base.Channel.EndCheckTripAuthForDate(out message, result);
        }
        
        /// <summary>
        /// Index 0 unboxes to int and index 1 casts to string. A null forDate casts to null without
        /// error and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginCheckTripAuthForDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            return this.BeginCheckTripAuthForDate(svClientId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// If the service returns false with the text "x", the array is {"x", false}: e.Results[0]
        /// holds the message and e.Results[1] the flag.
        /// </summary>
        private object[] OnEndCheckTripAuthForDate(System.IAsyncResult result) {
            System.String message = this.GetDefaultValueForInitialization<System.String>();
            bool retVal = this.EndCheckTripAuthForDate(out message, result);
            return new object[] {
                    message,
                    retVal};
        }
        
        /// <summary>
        /// Skipped entirely when CheckTripAuthForDateCompleted has no handlers, even if the call
        /// ended in an error.
        /// </summary>
        private void OnCheckTripAuthForDateCompleted(object state) {
            if ((this.CheckTripAuthForDateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckTripAuthForDateCompleted(this, new CheckTripAuthForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckTripAuthForDateAsync(int svClientId, string forDate) {
            this.CheckTripAuthForDateAsync(svClientId, forDate, null);
        }
        
        /// <summary>
        /// The three delegates are created on the first call and kept. Any userState given here
        /// travels through InvokeAsync untouched and comes back as e.UserState.
        /// </summary>
        public void CheckTripAuthForDateAsync(int svClientId, string forDate, object userState) {
            if ((this.onBeginCheckTripAuthForDateDelegate == null)) {
                this.onBeginCheckTripAuthForDateDelegate = new BeginOperationDelegate(this.OnBeginCheckTripAuthForDate);
            }
            if ((this.onEndCheckTripAuthForDateDelegate == null)) {
                this.onEndCheckTripAuthForDateDelegate = new EndOperationDelegate(this.OnEndCheckTripAuthForDate);
            }
            if ((this.onCheckTripAuthForDateCompletedDelegate == null)) {
                this.onCheckTripAuthForDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckTripAuthForDateCompleted);
            }
            // Array order: svClientId at 0, forDate at 1, matching the casts in
            // OnBeginCheckTripAuthForDate.
            this.InvokeAsync(this.onBeginCheckTripAuthForDateDelegate, new object[] {
                        svClientId,
                        forDate}, this.onEndCheckTripAuthForDateDelegate, this.onCheckTripAuthForDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends runId, a dateTime string and userName, and gets back a bool plus a message. The
        /// client does not interpret or format dateTime.
        /// </summary>
        public bool  UpdateRunFromTime(out System.String message, int svClientId, int runId, string dateTime, string userName) {
            return base.Channel.UpdateRunFromTime(out message, svClientId, runId, dateTime, userName);
        }
        
        /// <summary>
        /// Same arguments as the blocking call minus the out message, which is produced only by
        /// EndUpdateRunFromTime.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginUpdateRunFromTime(int svClientId, int runId, string dateTime, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunFromTime(svClientId, runId, dateTime, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool  EndUpdateRunFromTime(out System.String message, System.IAsyncResult result) {
            return base.Channel.EndUpdateRunFromTime(out message, result);
        }
        
        /// <summary>
        /// Unpacks four values: two ints by unboxing, then two strings by casting. The order must
        /// match the array in UpdateRunFromTimeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateRunFromTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int runId = ((int)(inValues[1]));
            string dateTime = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateRunFromTime(svClientId, runId, dateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// message starts as null and is filled by EndUpdateRunFromTime. The result array places it
        /// before the bool.
        /// </summary>
        private object[] OnEndUpdateRunFromTime(System.IAsyncResult result) {
            System.String message = this.GetDefaultValueForInitialization<System.String>();
            bool retVal = this.EndUpdateRunFromTime(out message, result);
            return new object[] {
                    message,
                    retVal};
        }
        
        /// <summary>
        /// Builds UpdateRunFromTimeCompletedEventArgs from the posted state only when a handler is
        /// attached.
        /// </summary>
        private void OnUpdateRunFromTimeCompleted(object state) {
            if ((this.UpdateRunFromTimeCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRunFromTimeCompleted(this, new UpdateRunFromTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateRunFromTimeAsync(int svClientId, int runId, string dateTime, string userName) {
            this.UpdateRunFromTimeAsync(svClientId, runId, dateTime, userName, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completed delegates on first use, then queues the call through
        /// InvokeAsync and returns without waiting.
        /// </summary>
        public void UpdateRunFromTimeAsync(int svClientId, int runId, string dateTime, string userName, object userState) {
            if ((this.onBeginUpdateRunFromTimeDelegate == null)) {
                this.onBeginUpdateRunFromTimeDelegate = new BeginOperationDelegate(this.OnBeginUpdateRunFromTime);
            }
            if ((this.onEndUpdateRunFromTimeDelegate == null)) {
                this.onEndUpdateRunFromTimeDelegate = new EndOperationDelegate(this.OnEndUpdateRunFromTime);
            }
            if ((this.onUpdateRunFromTimeCompletedDelegate == null)) {
                this.onUpdateRunFromTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunFromTimeCompleted);
            }
            // Order is svClientId, runId, dateTime, userName. Swapping the two ints would still
            // cast fine but would send the wrong values.
            this.InvokeAsync(this.onBeginUpdateRunFromTimeDelegate, new object[] {
                        svClientId,
                        runId,
                        dateTime,
                        userName}, this.onEndUpdateRunFromTimeDelegate, this.onUpdateRunFromTimeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same argument shape as UpdateRunFromTime but a separate service operation. It returns a
        /// bool with an explanatory message through the out parameter.
        /// </summary>
        public bool  UpdateRunToTime(out System.String message, int svClientId, int runId, string dateTime, string userName) {
            return base.Channel.UpdateRunToTime(out message, svClientId, runId, dateTime, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginUpdateRunToTime(int svClientId, int runId, string dateTime, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunToTime(svClientId, runId, dateTime, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool  EndUpdateRunToTime(out System.String message, System.IAsyncResult result) {
            return base.Channel.EndUpdateRunToTime(out message, result);
        }
        
        /// <summary>
        /// Unpacks the four values placed by UpdateRunToTimeAsync. A boxed value of the wrong type
        /// at index 0 or 1 throws InvalidCastException here.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateRunToTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int runId = ((int)(inValues[1]));
            string dateTime = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginUpdateRunToTime(svClientId, runId, dateTime, userName, callback, asyncState);
        }
        
        /// <summary>
        /// Collects both outputs of EndUpdateRunToTime into an array ordered message then bool.
        /// </summary>
        private object[] OnEndUpdateRunToTime(System.IAsyncResult result) {
            System.String message = this.GetDefaultValueForInitialization<System.String>();
            bool retVal = this.EndUpdateRunToTime(out message, result);
            return new object[] {
                    message,
                    retVal};
        }
        
        /// <summary>
        /// The posted state is the InvokeAsyncCompletedEventArgs created by InvokeAsync; its fields
        /// feed UpdateRunToTimeCompletedEventArgs.
        /// </summary>
        private void OnUpdateRunToTimeCompleted(object state) {
            if ((this.UpdateRunToTimeCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRunToTimeCompleted(this, new UpdateRunToTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateRunToTimeAsync(int svClientId, int runId, string dateTime, string userName) {
            this.UpdateRunToTimeAsync(svClientId, runId, dateTime, userName, null);
        }
        
        /// <summary>
        /// Begins the call without blocking. Completion, with results or an error, is reported only
        /// through UpdateRunToTimeCompleted.
        /// </summary>
        public void UpdateRunToTimeAsync(int svClientId, int runId, string dateTime, string userName, object userState) {
            if ((this.onBeginUpdateRunToTimeDelegate == null)) {
                this.onBeginUpdateRunToTimeDelegate = new BeginOperationDelegate(this.OnBeginUpdateRunToTime);
            }
            if ((this.onEndUpdateRunToTimeDelegate == null)) {
                this.onEndUpdateRunToTimeDelegate = new EndOperationDelegate(this.OnEndUpdateRunToTime);
            }
            if ((this.onUpdateRunToTimeCompletedDelegate == null)) {
                this.onUpdateRunToTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunToTimeCompleted);
            }
            // Matches the unpacking order in OnBeginUpdateRunToTime: client id, run id, dateTime,
            // userName.
            this.InvokeAsync(this.onBeginUpdateRunToTimeDelegate, new object[] {
                        svClientId,
                        runId,
                        dateTime,
                        userName}, this.onEndUpdateRunToTimeDelegate, this.onUpdateRunToTimeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a client id, a run id and a user name, and returns the service's bool with a
        /// message in the out parameter.
        /// </summary>
        public bool  CancelRunUnscheduleTrips(out System.String message, int svClientId, int runId, string userName) {
            return base.Channel.CancelRunUnscheduleTrips(out message, svClientId, runId, userName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginCancelRunUnscheduleTrips(int svClientId, int runId, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelRunUnscheduleTrips(svClientId, runId, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool  EndCancelRunUnscheduleTrips(out System.String message, System.IAsyncResult result) {
            return base.Channel.EndCancelRunUnscheduleTrips(out message, result);
        }
        
        /// <summary>
        /// Three slots are read: two ints, then the user name string, in the order
        /// CancelRunUnscheduleTripsAsync writes them.
        /// </summary>
        private System.IAsyncResult OnBeginCancelRunUnscheduleTrips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int runId = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            return this.BeginCancelRunUnscheduleTrips(svClientId, runId, userName, callback, asyncState);
        }
        
        /// <summary>
        /// As in the other message-returning operations, message sits at index 0 of the result
        /// array and the bool at index 1.
        /// </summary>
        private object[] OnEndCancelRunUnscheduleTrips(System.IAsyncResult result) {
            System.String message = this.GetDefaultValueForInitialization<System.String>();
            bool retVal = this.EndCancelRunUnscheduleTrips(out message, result);
            return new object[] {
                    message,
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results, e.Error, e.Cancelled and e.UserState on to
        /// CancelRunUnscheduleTripsCompletedEventArgs when a handler exists.
        /// </summary>
        private void OnCancelRunUnscheduleTripsCompleted(object state) {
            if ((this.CancelRunUnscheduleTripsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelRunUnscheduleTripsCompleted(this, new CancelRunUnscheduleTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelRunUnscheduleTripsAsync(int svClientId, int runId, string userName) {
            this.CancelRunUnscheduleTripsAsync(svClientId, runId, userName, null);
        }
        
        /// <summary>
        /// Creates the operation's three delegates once and reuses them. The call then runs through
        /// InvokeAsync and reports back via CancelRunUnscheduleTripsCompleted.
        /// </summary>
        public void CancelRunUnscheduleTripsAsync(int svClientId, int runId, string userName, object userState) {
            if ((this.onBeginCancelRunUnscheduleTripsDelegate == null)) {
                this.onBeginCancelRunUnscheduleTripsDelegate = new BeginOperationDelegate(this.OnBeginCancelRunUnscheduleTrips);
            }
            if ((this.onEndCancelRunUnscheduleTripsDelegate == null)) {
                this.onEndCancelRunUnscheduleTripsDelegate = new EndOperationDelegate(this.OnEndCancelRunUnscheduleTrips);
            }
            if ((this.onCancelRunUnscheduleTripsCompletedDelegate == null)) {
                this.onCancelRunUnscheduleTripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelRunUnscheduleTripsCompleted);
            }
            // svClientId, runId, userName in this order, matching the three casts in
            // OnBeginCancelRunUnscheduleTrips.
            this.InvokeAsync(this.onBeginCancelRunUnscheduleTripsDelegate, new object[] {
                        svClientId,
                        runId,
                        userName}, this.onEndCancelRunUnscheduleTripsDelegate, this.onCancelRunUnscheduleTripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the column definitions the service holds for this client, employee and grid
        /// name, as an ObservableCollection of DatagridColDef.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> GetColDefs(int svClientId, int employeeId, string dataGridName) {
            return base.Channel.GetColDefs(svClientId, employeeId, dataGridName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginGetColDefs(int svClientId, int employeeId, string dataGridName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetColDefs(svClientId, employeeId, dataGridName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> EndGetColDefs(System.IAsyncResult result) {
            return base.Channel.EndGetColDefs(result);
        }
        
        /// <summary>
        /// Unboxes the two ids and casts the grid name. dataGridName may be null, since a string
        /// cast of null succeeds.
        /// </summary>
        private System.IAsyncResult OnBeginGetColDefs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            string dataGridName = ((string)(inValues[2]));
            return this.BeginGetColDefs(svClientId, employeeId, dataGridName, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection reference in a one-element array. The collection is passed
        /// along as is, not copied.
        /// </summary>
        private object[] OnEndGetColDefs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> retVal = this.EndGetColDefs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands the single-element e.Results to GetColDefsCompletedEventArgs when
        /// GetColDefsCompleted has subscribers.
        /// </summary>
        private void OnGetColDefsCompleted(object state) {
            if ((this.GetColDefsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetColDefsCompleted(this, new GetColDefsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetColDefsAsync(int svClientId, int employeeId, string dataGridName) {
            this.GetColDefsAsync(svClientId, employeeId, dataGridName, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completed delegates for GetColDefs, then starts the call
        /// without waiting for the reply.
        /// </summary>
        public void GetColDefsAsync(int svClientId, int employeeId, string dataGridName, object userState) {
            if ((this.onBeginGetColDefsDelegate == null)) {
                this.onBeginGetColDefsDelegate = new BeginOperationDelegate(this.OnBeginGetColDefs);
            }
            if ((this.onEndGetColDefsDelegate == null)) {
                this.onEndGetColDefsDelegate = new EndOperationDelegate(this.OnEndGetColDefs);
            }
            if ((this.onGetColDefsCompletedDelegate == null)) {
                this.onGetColDefsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetColDefsCompleted);
            }
            // Order is svClientId, employeeId, dataGridName, which is the order OnBeginGetColDefs
            // reads.
            this.InvokeAsync(this.onBeginGetColDefsDelegate, new object[] {
                        svClientId,
                        employeeId,
                        dataGridName}, this.onEndGetColDefsDelegate, this.onGetColDefsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns nothing. Returning normally means the channel call finished without throwing; a
        /// fault surfaces as an exception.
        /// </summary>
        public void  SaveColDefs(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs) {
            base.Channel.SaveColDefs(svClientId, employeeId, dataGridName, colDefs);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginSaveColDefs(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveColDefs(svClientId, employeeId, dataGridName, colDefs, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void  EndSaveColDefs(System.IAsyncResult result) {
            base.Channel.EndSaveColDefs(result);
        }
        
        /// <summary>
        /// Index 3 is cast back to the collection type. The array holds a reference, so this is the
        /// same collection the caller passed to SaveColDefsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSaveColDefs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            string dataGridName = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs = ((System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef>)(inValues[3]));
            return this.BeginSaveColDefs(svClientId, employeeId, dataGridName, colDefs, callback, asyncState);
        }
        
        /// <summary>
        /// With no outputs, this returns null instead of an array. OnSaveColDefsCompleted never
        /// reads e.Results, so that null is never touched.
        /// </summary>
        private object[] OnEndSaveColDefs(System.IAsyncResult result) {
            this.EndSaveColDefs(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs with only Error, Cancelled and UserState, because the
        /// operation has no result to expose.
        /// </summary>
        private void OnSaveColDefsCompleted(object state) {
            if ((this.SaveColDefsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveColDefsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveColDefsAsync(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs) {
            this.SaveColDefsAsync(svClientId, employeeId, dataGridName, colDefs, null);
        }
        
        /// <summary>
        /// Builds the delegates on first use and queues the save. The outcome is reported only
        /// through SaveColDefsCompleted.
        /// </summary>
        public void SaveColDefsAsync(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs, object userState) {
            if ((this.onBeginSaveColDefsDelegate == null)) {
                this.onBeginSaveColDefsDelegate = new BeginOperationDelegate(this.OnBeginSaveColDefs);
            }
            if ((this.onEndSaveColDefsDelegate == null)) {
                this.onEndSaveColDefsDelegate = new EndOperationDelegate(this.OnEndSaveColDefs);
            }
            if ((this.onSaveColDefsCompletedDelegate == null)) {
                this.onSaveColDefsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveColDefsCompleted);
            }
            // The colDefs reference is stored last, at index 3, after the two ids and the grid
            // name.
            this.InvokeAsync(this.onBeginSaveColDefsDelegate, new object[] {
                        svClientId,
                        employeeId,
                        dataGridName,
                        colDefs}, this.onEndSaveColDefsDelegate, this.onSaveColDefsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only the client and employee ids. Unlike GetColDefs and SaveColDefs, no grid name
        /// is passed.
        /// </summary>
        public void  DeleteColDefsForEmployee(int svClientId, int employeeId) {
            base.Channel.DeleteColDefsForEmployee(svClientId, employeeId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginDeleteColDefsForEmployee(int svClientId, int employeeId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteColDefsForEmployee(svClientId, employeeId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void  EndDeleteColDefsForEmployee(System.IAsyncResult result) {
            base.Channel.EndDeleteColDefsForEmployee(result);
        }
        
        /// <summary>
        /// Reads just the two boxed ints placed by DeleteColDefsForEmployeeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteColDefsForEmployee(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            int employeeId = ((int)(inValues[1]));
            return this.BeginDeleteColDefsForEmployee(svClientId, employeeId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no outputs. Any fault thrown by
        /// EndDeleteColDefsForEmployee is caught by InvokeAsync and reported as e.Error.
        /// </summary>
        private object[] OnEndDeleteColDefsForEmployee(System.IAsyncResult result) {
            this.EndDeleteColDefsForEmployee(result);
            return null;
        }
        
        /// <summary>
        /// Raises a bare AsyncCompletedEventArgs, since there are no results to carry.
        /// </summary>
        private void OnDeleteColDefsForEmployeeCompleted(object state) {
            if ((this.DeleteColDefsForEmployeeCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteColDefsForEmployeeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteColDefsForEmployeeAsync(int svClientId, int employeeId) {
            this.DeleteColDefsForEmployeeAsync(svClientId, employeeId, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, then a background call that reports
        /// through DeleteColDefsForEmployeeCompleted.
        /// </summary>
        public void DeleteColDefsForEmployeeAsync(int svClientId, int employeeId, object userState) {
            if ((this.onBeginDeleteColDefsForEmployeeDelegate == null)) {
                this.onBeginDeleteColDefsForEmployeeDelegate = new BeginOperationDelegate(this.OnBeginDeleteColDefsForEmployee);
            }
            if ((this.onEndDeleteColDefsForEmployeeDelegate == null)) {
                this.onEndDeleteColDefsForEmployeeDelegate = new EndOperationDelegate(this.OnEndDeleteColDefsForEmployee);
            }
            if ((this.onDeleteColDefsForEmployeeCompletedDelegate == null)) {
                this.onDeleteColDefsForEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteColDefsForEmployeeCompleted);
            }
            // Only two values go into the array: svClientId, then employeeId.
            this.InvokeAsync(this.onBeginDeleteColDefsForEmployeeDelegate, new object[] {
                        svClientId,
                        employeeId}, this.onEndDeleteColDefsForEmployeeDelegate, this.onDeleteColDefsForEmployeeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a DriverSchedule collection along with the client id and date string, and returns
        /// the collection the service sends back.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> GetDriverSchedules(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules) {
            return base.Channel.GetDriverSchedules(svClientId, forDate, driverSchedules);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult  BeginGetDriverSchedules(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDriverSchedules(svClientId, forDate, driverSchedules, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> EndGetDriverSchedules(System.IAsyncResult result) {
            return base.Channel.EndGetDriverSchedules(result);
        }
        
        /// <summary>
        /// Index 2 is cast back to the DriverSchedule collection. The cast does not copy, so it is
        /// the same reference the caller supplied.
        /// </summary>
        private System.IAsyncResult OnBeginGetDriverSchedules(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string forDate = ((string)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules = ((System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule>)(inValues[2]));
            return this.BeginGetDriverSchedules(svClientId, forDate, driverSchedules, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the returned collection in a one-element array for
        /// GetDriverSchedulesCompletedEventArgs to receive as e.Results.
        /// </summary>
        private object[] OnEndGetDriverSchedules(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> retVal = this.EndGetDriverSchedules(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Only raises GetDriverSchedulesCompleted when a handler is attached. The state is
        /// InvokeAsync's completed-args object.
        /// </summary>
        private void OnGetDriverSchedulesCompleted(object state) {
            if ((this.GetDriverSchedulesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDriverSchedulesCompleted(this, new GetDriverSchedulesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the four-argument overload with a null userState.
        /// </summary>
        public void GetDriverSchedulesAsync(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules) {
            this.GetDriverSchedulesAsync(svClientId, forDate, driverSchedules, null);
        }
    }
}
