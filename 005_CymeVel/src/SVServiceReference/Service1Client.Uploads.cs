/*
 * Sends uploads to the IService1 contract. Each operation sends a token, an integer client id and
 * one or two observable collections, and none returns a value. Each operation comes in up to three
 * forms: a blocking call straight on base.Channel, a Begin/End pair on the same channel for the
 * IAsyncResult pattern, and an event-based XxxAsync method. The XxxAsync form packs its arguments
 * into an object array and hands ClientBase.InvokeAsync three cached delegates. Those delegates
 * unpack the array into the Begin call, finish with the End call, and raise the matching Completed
 * event, so the order of values in each packed array must stay in step with the indexes its
 * OnBegin method reads.
 */
namespace CymeVel.SVServiceReference {
    #region 
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        /// <summary>
        /// Finishes a call started by BeginUploadCapTypeDetail and must be given the IAsyncResult
        /// that Begin returned; a fault from the service or channel is thrown here, not at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadCapTypeDetail(System.IAsyncResult result) {
            // The operation has no output, so this call only waits for completion and rethrows any
            // failure.
            base.Channel.EndUploadCapTypeDetail(result);
        }
        
        /// <summary>
        /// Begin delegate given to InvokeAsync: it receives the object array built in
        /// UploadCapTypeDetailAsync and unpacks it by position, index 0 token, 1 client id, 2
        /// capacity type, 3 detail list.
        /// </summary>
        private System.IAsyncResult OnBeginUploadCapTypeDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            // The id was boxed when the array was built, so this cast unboxes it and throws
            // InvalidCastException if index 1 holds anything but a boxed int.
            int svClientId = ((int)(inValues[1]));
            // Index 2 is a string like index 0, so swapping token and capType when packing would
            // pass both casts and send the values in the wrong parameters.
            string capType = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capDetailList = ((System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity>)(inValues[3]));
            // Goes through this class's own Begin method, so the event-based path ends at the same
            // base.Channel call as a direct Begin caller.
            return this.BeginUploadCapTypeDetail(token, svClientId, capType, capDetailList, callback, asyncState);
        }

        /// <summary>
        /// End delegate: completes the call and returns null because the operation has no outputs,
        /// leaving nothing in the Results of the completion args.
        /// </summary>
        private object[] OnEndUploadCapTypeDetail(System.IAsyncResult result) {
            // An exception thrown here is caught by InvokeAsync and delivered to
            // OnUploadCapTypeDetailCompleted as the Error of the completion args instead of
            // reaching the code that started the call.
            this.EndUploadCapTypeDetail(result);
            return null;
        }

        /// <summary>
        /// Completion callback that InvokeAsync posts through the synchronization context captured
        /// when the call started, so on a client with a UI context the event handlers run on that
        /// context.
        /// </summary>
        private void OnUploadCapTypeDetailCompleted(object state) {
            // With no subscriber the outcome, including any Error, is not reported anywhere.
            if ((this.UploadCapTypeDetailCompleted != null)) {
                // The state passed to this callback by InvokeAsync is the
                // InvokeAsyncCompletedEventArgs it built for this call, which is what makes the
                // cast hold.
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are forwarded; the Results array is left out
                // because the End delegate returns null.
                this.UploadCapTypeDetailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers of overlapping calls started through this overload
        /// cannot tell them apart by UserState.
        /// </summary>
        public void UploadCapTypeDetailAsync(string token, int svClientId, string capType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capDetailList) {
            this.UploadCapTypeDetailAsync(token, svClientId, capType, capDetailList, null);
        }
        
        /// <summary>
        /// Starts the upload without blocking and reports the outcome through
        /// UploadCapTypeDetailCompleted; userState comes back unchanged as UserState, letting a
        /// caller match several pending uploads to their completions.
        /// </summary>
        public void UploadCapTypeDetailAsync(string token, int svClientId, string capType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capDetailList, object userState) {
            // Each of the three delegates is created on first use and kept in a field, so later
            // calls reuse it instead of allocating a new one.
            if ((this.onBeginUploadCapTypeDetailDelegate == null)) {
                this.onBeginUploadCapTypeDetailDelegate = new BeginOperationDelegate(this.OnBeginUploadCapTypeDetail);
            }
            if ((this.onEndUploadCapTypeDetailDelegate == null)) {
                this.onEndUploadCapTypeDetailDelegate = new EndOperationDelegate(this.OnEndUploadCapTypeDetail);
            }
            if ((this.onUploadCapTypeDetailCompletedDelegate == null)) {
                this.onUploadCapTypeDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadCapTypeDetailCompleted);
            }
            // The array order must match the indexes OnBeginUploadCapTypeDetail reads: token, id,
            // capacity type, then list.
            base.InvokeAsync(this.onBeginUploadCapTypeDetailDelegate, new object[] {
                        token,
                        svClientId,
                        capType,
                        capDetailList}, this.onEndUploadCapTypeDetailDelegate, this.onUploadCapTypeDetailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread for the length of the channel call; failures arrive as
        /// exceptions here, not through UploadEmployeesCompleted.
        /// </summary>
        public void UploadEmployees(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empList) {
            base.Channel.UploadEmployees(token, svClientId, empList);
        }
        
        /// <summary>
        /// Starts the employee upload on the channel and returns at once; callback, if given, runs
        /// when the call finishes, and asyncState is exposed as AsyncState on the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadEmployees(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadEmployees(token, svClientId, empList, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginUploadEmployees and is where a failed call
        /// throws.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadEmployees(System.IAsyncResult result) {
            base.Channel.EndUploadEmployees(result);
        }
        
        /// <summary>
        /// Unpacks index 0 token, 1 client id, 2 employee list, the order UploadEmployeesAsync
        /// packs them in.
        /// </summary>
        private System.IAsyncResult OnBeginUploadEmployees(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // A list of the wrong element type at index 2 fails this cast with
            // InvalidCastException, which reaches InvokeAsync instead of the service.
            System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee>)(inValues[2]));
            return this.BeginUploadEmployees(token, svClientId, empList, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is nothing to hand back; calling the End method is still
        /// required so that errors are observed.
        /// </summary>
        private object[] OnEndUploadEmployees(System.IAsyncResult result) {
            this.EndUploadEmployees(result);
            return null;
        }
        
        /// <summary>
        /// Turns the ClientBase completion args into the public AsyncCompletedEventArgs for
        /// UploadEmployeesCompleted.
        /// </summary>
        private void OnUploadEmployeesCompleted(object state) {
            // No handler means the result and any Error are not reported anywhere.
            if ((this.UploadEmployeesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadEmployeesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the full overload with a null userState.
        /// </summary>
        public void UploadEmployeesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empList) {
            this.UploadEmployeesAsync(token, svClientId, empList, null);
        }
        
        /// <summary>
        /// Event-based employee upload; the outcome is reported through UploadEmployeesCompleted
        /// with userState echoed back.
        /// </summary>
        public void UploadEmployeesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.NEmployee> empList, object userState) {
            // The delegates are built lazily and cached in fields so that repeated uploads reuse
            // them.
            if ((this.onBeginUploadEmployeesDelegate == null)) {
                this.onBeginUploadEmployeesDelegate = new BeginOperationDelegate(this.OnBeginUploadEmployees);
            }
            if ((this.onEndUploadEmployeesDelegate == null)) {
                this.onEndUploadEmployeesDelegate = new EndOperationDelegate(this.OnEndUploadEmployees);
            }
            if ((this.onUploadEmployeesCompletedDelegate == null)) {
                this.onUploadEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadEmployeesCompleted);
            }
            // Packing order token, id, list has to agree with OnBeginUploadEmployees.
            base.InvokeAsync(this.onBeginUploadEmployeesDelegate, new object[] {
                        token,
                        svClientId,
                        empList}, this.onEndUploadEmployeesDelegate, this.onUploadEmployeesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous vehicle upload; the caller's thread waits on the channel and failures are
        /// thrown here.
        /// </summary>
        public void UploadVehicles(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicList) {
            base.Channel.UploadVehicles(token, svClientId, vehicList);
        }
        
        /// <summary>
        /// Starts the vehicle upload on the channel; pair it with EndUploadVehicles on the
        /// IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadVehicles(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadVehicles(token, svClientId, vehicList, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginUploadVehicles and surfaces any failure of the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadVehicles(System.IAsyncResult result) {
            base.Channel.EndUploadVehicles(result);
        }
        
        /// <summary>
        /// Begin delegate for UploadVehiclesAsync: index 0 token, 1 client id, 2 vehicle list.
        /// </summary>
        private System.IAsyncResult OnBeginUploadVehicles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle>)(inValues[2]));
            return this.BeginUploadVehicles(token, svClientId, vehicList, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call and yields null because the operation returns nothing.
        /// </summary>
        private object[] OnEndUploadVehicles(System.IAsyncResult result) {
            this.EndUploadVehicles(result);
            return null;
        }
        
        /// <summary>
        /// Raises UploadVehiclesCompleted with Error, Cancelled and UserState from the completion
        /// args.
        /// </summary>
        private void OnUploadVehiclesCompleted(object state) {
            // Skipped entirely when nobody subscribes, so errors then go unreported.
            if ((this.UploadVehiclesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadVehiclesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; null is passed through.
        /// </summary>
        public void UploadVehiclesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicList) {
            this.UploadVehiclesAsync(token, svClientId, vehicList, null);
        }
        
        /// <summary>
        /// Event-based vehicle upload, completed through UploadVehiclesCompleted.
        /// </summary>
        public void UploadVehiclesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Vehicle> vehicList, object userState) {
            // Lazily creates and caches the Begin, End and completion delegates for the vehicle
            // upload.
            if ((this.onBeginUploadVehiclesDelegate == null)) {
                this.onBeginUploadVehiclesDelegate = new BeginOperationDelegate(this.OnBeginUploadVehicles);
            }
            if ((this.onEndUploadVehiclesDelegate == null)) {
                this.onEndUploadVehiclesDelegate = new EndOperationDelegate(this.OnEndUploadVehicles);
            }
            if ((this.onUploadVehiclesCompletedDelegate == null)) {
                this.onUploadVehiclesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadVehiclesCompleted);
            }
            // token, svClientId, vehicList in that order, as OnBeginUploadVehicles expects.
            base.InvokeAsync(this.onBeginUploadVehiclesDelegate, new object[] {
                        token,
                        svClientId,
                        vehicList}, this.onEndUploadVehiclesDelegate, this.onUploadVehiclesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends two collections in one call, templates first and NRun items second; the order of
        /// the two lists must be kept in every form of this operation.
        /// </summary>
        public void UploadRunTemplates(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> runTemplateList1) {
            base.Channel.UploadRunTemplates(token, svClientId, runTemplateList, runTemplateList1);
        }
        
        /// <summary>
        /// Starts the two-list upload on the channel and returns an IAsyncResult for
        /// EndUploadRunTemplates.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadRunTemplates(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> runTemplateList1, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadRunTemplates(token, svClientId, runTemplateList, runTemplateList1, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginUploadRunTemplates and is where a fault from the call is thrown.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadRunTemplates(System.IAsyncResult result) {
            base.Channel.EndUploadRunTemplates(result);
        }
        
        /// <summary>
        /// Unpacks four values: index 0 token, 1 client id, 2 template list, 3 NRun list.
        /// </summary>
        private System.IAsyncResult OnBeginUploadRunTemplates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            // Indexes 2 and 3 hold collections of different element types, so packing them in the
            // wrong order fails these casts instead of sending swapped data.
            System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate>)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> runTemplateList1 = ((System.Collections.ObjectModel.ObservableCollection<SVModel.NRun>)(inValues[3]));
            return this.BeginUploadRunTemplates(token, svClientId, runTemplateList, runTemplateList1, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the two-list upload and returns null, having no outputs.
        /// </summary>
        private object[] OnEndUploadRunTemplates(System.IAsyncResult result) {
            this.EndUploadRunTemplates(result);
            return null;
        }
        
        /// <summary>
        /// Reports the outcome of UploadRunTemplatesAsync through UploadRunTemplatesCompleted,
        /// forwarding only Error, Cancelled and UserState.
        /// </summary>
        private void OnUploadRunTemplatesCompleted(object state) {
            // Without a handler the completion, including any failure, is dropped.
            if ((this.UploadRunTemplatesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadRunTemplatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the full overload with userState set to null.
        /// </summary>
        public void UploadRunTemplatesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> runTemplateList1) {
            this.UploadRunTemplatesAsync(token, svClientId, runTemplateList, runTemplateList1, null);
        }
        
        /// <summary>
        /// Event-based upload of both lists; completion arrives on UploadRunTemplatesCompleted with
        /// userState echoed back.
        /// </summary>
        public void UploadRunTemplatesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, System.Collections.ObjectModel.ObservableCollection<SVModel.NRun> runTemplateList1, object userState) {
            // The three delegates are created once and kept for reuse.
            if ((this.onBeginUploadRunTemplatesDelegate == null)) {
                this.onBeginUploadRunTemplatesDelegate = new BeginOperationDelegate(this.OnBeginUploadRunTemplates);
            }
            if ((this.onEndUploadRunTemplatesDelegate == null)) {
                this.onEndUploadRunTemplatesDelegate = new EndOperationDelegate(this.OnEndUploadRunTemplates);
            }
            if ((this.onUploadRunTemplatesCompletedDelegate == null)) {
                this.onUploadRunTemplatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadRunTemplatesCompleted);
            }
            // Four entries in the order OnBeginUploadRunTemplates reads them: token, id, template
            // list, NRun list.
            base.InvokeAsync(this.onBeginUploadRunTemplatesDelegate, new object[] {
                        token,
                        svClientId,
                        runTemplateList,
                        runTemplateList1}, this.onEndUploadRunTemplatesDelegate, this.onUploadRunTemplatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A separate operation from UploadRunTemplates that sends only the template list; it uses
        /// its own channel method, delegates and completion event.
        /// </summary>
        public void UploadRunTemplates1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList) {
            base.Channel.UploadRunTemplates1(token, svClientId, runTemplateList);
        }
        
        /// <summary>
        /// Starts the single-list template upload on the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadRunTemplates1(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadRunTemplates1(token, svClientId, runTemplateList, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginUploadRunTemplates1; failures surface here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadRunTemplates1(System.IAsyncResult result) {
            base.Channel.EndUploadRunTemplates1(result);
        }
        
        /// <summary>
        /// Unpacks index 0 token, 1 client id, 2 template list, matching UploadRunTemplates1Async.
        /// </summary>
        private System.IAsyncResult OnBeginUploadRunTemplates1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate>)(inValues[2]));
            return this.BeginUploadRunTemplates1(token, svClientId, runTemplateList, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call and returns null because nothing comes back.
        /// </summary>
        private object[] OnEndUploadRunTemplates1(System.IAsyncResult result) {
            this.EndUploadRunTemplates1(result);
            return null;
        }
        
        /// <summary>
        /// Raises UploadRunTemplates1Completed, not UploadRunTemplatesCompleted, so handlers of the
        /// two operations stay apart.
        /// </summary>
        private void OnUploadRunTemplates1Completed(object state) {
            // No subscriber means the completion and any error are not reported.
            if ((this.UploadRunTemplates1Completed != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadRunTemplates1Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void UploadRunTemplates1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList) {
            this.UploadRunTemplates1Async(token, svClientId, runTemplateList, null);
        }
        
        /// <summary>
        /// Event-based single-list template upload reporting through UploadRunTemplates1Completed.
        /// </summary>
        public void UploadRunTemplates1Async(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.ServiceWorkTemplate> runTemplateList, object userState) {
            // Delegates for this operation are cached in their own fields, separate from those of
            // UploadRunTemplates.
            if ((this.onBeginUploadRunTemplates1Delegate == null)) {
                this.onBeginUploadRunTemplates1Delegate = new BeginOperationDelegate(this.OnBeginUploadRunTemplates1);
            }
            if ((this.onEndUploadRunTemplates1Delegate == null)) {
                this.onEndUploadRunTemplates1Delegate = new EndOperationDelegate(this.OnEndUploadRunTemplates1);
            }
            if ((this.onUploadRunTemplates1CompletedDelegate == null)) {
                this.onUploadRunTemplates1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadRunTemplates1Completed);
            }
            // Order token, id, list must agree with OnBeginUploadRunTemplates1.
            base.InvokeAsync(this.onBeginUploadRunTemplates1Delegate, new object[] {
                        token,
                        svClientId,
                        runTemplateList}, this.onEndUploadRunTemplates1Delegate, this.onUploadRunTemplates1CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking upload of funding sources; exceptions from the channel come straight to the
        /// caller.
        /// </summary>
        public void UploadFundingSources(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> fundingSourceList) {
            base.Channel.UploadFundingSources(token, svClientId, fundingSourceList);
        }
        
        /// <summary>
        /// Begins the funding source upload; the returned IAsyncResult goes to
        /// EndUploadFundingSources.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadFundingSources(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> fundingSourceList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadFundingSources(token, svClientId, fundingSourceList, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the funding source upload and throws if the call failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadFundingSources(System.IAsyncResult result) {
            base.Channel.EndUploadFundingSources(result);
        }
        
        /// <summary>
        /// Index 0 token, 1 client id, 2 funding source list, the layout UploadFundingSourcesAsync
        /// builds.
        /// </summary>
        private System.IAsyncResult OnBeginUploadFundingSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> fundingSourceList = ((System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource>)(inValues[2]));
            return this.BeginUploadFundingSources(token, svClientId, fundingSourceList, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no outputs; the End call still has to run so
        /// errors are caught.
        /// </summary>
        private object[] OnEndUploadFundingSources(System.IAsyncResult result) {
            this.EndUploadFundingSources(result);
            return null;
        }
        
        /// <summary>
        /// Forwards Error, Cancelled and UserState to UploadFundingSourcesCompleted subscribers.
        /// </summary>
        private void OnUploadFundingSourcesCompleted(object state) {
            // When nobody subscribes, the outcome is not reported.
            if ((this.UploadFundingSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadFundingSourcesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the full overload with a null userState.
        /// </summary>
        public void UploadFundingSourcesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> fundingSourceList) {
            this.UploadFundingSourcesAsync(token, svClientId, fundingSourceList, null);
        }
        
        /// <summary>
        /// Event-based funding source upload.
        /// </summary>
        public void UploadFundingSourcesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> fundingSourceList, object userState) {
            // Builds each delegate once and keeps it, so repeated calls do not allocate new ones.
            if ((this.onBeginUploadFundingSourcesDelegate == null)) {
                this.onBeginUploadFundingSourcesDelegate = new BeginOperationDelegate(this.OnBeginUploadFundingSources);
            }
            if ((this.onEndUploadFundingSourcesDelegate == null)) {
                this.onEndUploadFundingSourcesDelegate = new EndOperationDelegate(this.OnEndUploadFundingSources);
            }
            if ((this.onUploadFundingSourcesCompletedDelegate == null)) {
                this.onUploadFundingSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadFundingSourcesCompleted);
            }
            // Three entries, token, id, list, in the order OnBeginUploadFundingSources reads.
            base.InvokeAsync(this.onBeginUploadFundingSourcesDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceList}, this.onEndUploadFundingSourcesDelegate, this.onUploadFundingSourcesCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a collection of BillingItem, passed in the parameter named runTemplateList1, to
        /// the UpdloadBillingItems channel operation.
        /// </summary>
        public void UpdloadBillingItems(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> runTemplateList1) {
            base.Channel.UpdloadBillingItems(token, svClientId, runTemplateList1);
        }
        
        /// <summary>
        /// Begins the billing item upload; the result must go to EndUpdloadBillingItems.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdloadBillingItems(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> runTemplateList1, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdloadBillingItems(token, svClientId, runTemplateList1, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginUpdloadBillingItems and throws if the call failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdloadBillingItems(System.IAsyncResult result) {
            base.Channel.EndUpdloadBillingItems(result);
        }
        
        /// <summary>
        /// Index 0 token, 1 client id, 2 BillingItem collection, as packed by
        /// UpdloadBillingItemsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUpdloadBillingItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> runTemplateList1 = ((System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem>)(inValues[2]));
            return this.BeginUpdloadBillingItems(token, svClientId, runTemplateList1, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and yields null, since nothing is returned.
        /// </summary>
        private object[] OnEndUpdloadBillingItems(System.IAsyncResult result) {
            this.EndUpdloadBillingItems(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdloadBillingItemsCompleted with the error, cancellation flag and user state of
        /// the call.
        /// </summary>
        private void OnUpdloadBillingItemsCompleted(object state) {
            // Skipped without subscribers, leaving any failure unreported.
            if ((this.UpdloadBillingItemsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdloadBillingItemsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Calls the full overload with userState null.
        /// </summary>
        public void UpdloadBillingItemsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> runTemplateList1) {
            this.UpdloadBillingItemsAsync(token, svClientId, runTemplateList1, null);
        }
        
        /// <summary>
        /// Event-based billing item upload completed through UpdloadBillingItemsCompleted.
        /// </summary>
        public void UpdloadBillingItemsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> runTemplateList1, object userState) {
            // Lazily creates and caches the three delegates for this operation.
            if ((this.onBeginUpdloadBillingItemsDelegate == null)) {
                this.onBeginUpdloadBillingItemsDelegate = new BeginOperationDelegate(this.OnBeginUpdloadBillingItems);
            }
            if ((this.onEndUpdloadBillingItemsDelegate == null)) {
                this.onEndUpdloadBillingItemsDelegate = new EndOperationDelegate(this.OnEndUpdloadBillingItems);
            }
            if ((this.onUpdloadBillingItemsCompletedDelegate == null)) {
                this.onUpdloadBillingItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdloadBillingItemsCompleted);
            }
            // token, id, BillingItem collection in the order OnBeginUpdloadBillingItems expects.
            base.InvokeAsync(this.onBeginUpdloadBillingItemsDelegate, new object[] {
                        token,
                        svClientId,
                        runTemplateList1}, this.onEndUpdloadBillingItemsDelegate, this.onUpdloadBillingItemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking upload of FundingSourceBillingItem records; the channel call's exceptions reach
        /// the caller directly.
        /// </summary>
        public void UploadFundingSourceBillingItems(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems) {
            base.Channel.UploadFundingSourceBillingItems(token, svClientId, fundingSourceBillingItems);
        }
        
        /// <summary>
        /// Starts the upload and returns an IAsyncResult for EndUploadFundingSourceBillingItems.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadFundingSourceBillingItems(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadFundingSourceBillingItems(token, svClientId, fundingSourceBillingItems, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call begun above and is where failures are thrown.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadFundingSourceBillingItems(System.IAsyncResult result) {
            base.Channel.EndUploadFundingSourceBillingItems(result);
        }
        
        /// <summary>
        /// Unpacks token, client id and the FundingSourceBillingItem list from indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginUploadFundingSourceBillingItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems = ((System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem>)(inValues[2]));
            return this.BeginUploadFundingSourceBillingItems(token, svClientId, fundingSourceBillingItems, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null since the operation has no outputs.
        /// </summary>
        private object[] OnEndUploadFundingSourceBillingItems(System.IAsyncResult result) {
            this.EndUploadFundingSourceBillingItems(result);
            return null;
        }
        
        /// <summary>
        /// Turns the completion args into AsyncCompletedEventArgs for
        /// UploadFundingSourceBillingItemsCompleted.
        /// </summary>
        private void OnUploadFundingSourceBillingItemsCompleted(object state) {
            // Without subscribers the completion and any error are dropped.
            if ((this.UploadFundingSourceBillingItemsCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadFundingSourceBillingItemsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Defaults userState to null.
        /// </summary>
        public void UploadFundingSourceBillingItemsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems) {
            this.UploadFundingSourceBillingItemsAsync(token, svClientId, fundingSourceBillingItems, null);
        }
        
        /// <summary>
        /// Event-based upload of funding source billing items.
        /// </summary>
        public void UploadFundingSourceBillingItemsAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, object userState) {
            // Delegates are made on first call and reused afterwards.
            if ((this.onBeginUploadFundingSourceBillingItemsDelegate == null)) {
                this.onBeginUploadFundingSourceBillingItemsDelegate = new BeginOperationDelegate(this.OnBeginUploadFundingSourceBillingItems);
            }
            if ((this.onEndUploadFundingSourceBillingItemsDelegate == null)) {
                this.onEndUploadFundingSourceBillingItemsDelegate = new EndOperationDelegate(this.OnEndUploadFundingSourceBillingItems);
            }
            if ((this.onUploadFundingSourceBillingItemsCompletedDelegate == null)) {
                this.onUploadFundingSourceBillingItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadFundingSourceBillingItemsCompleted);
            }
            // Packing order token, id, list must match OnBeginUploadFundingSourceBillingItems.
            base.InvokeAsync(this.onBeginUploadFundingSourceBillingItemsDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceBillingItems}, this.onEndUploadFundingSourceBillingItemsDelegate, this.onUploadFundingSourceBillingItemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking upload of NCapcityType records; failures are thrown to the caller.
        /// </summary>
        public void UploadCapcities(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capTypeList) {
            base.Channel.UploadCapcities(token, svClientId, capTypeList);
        }
        
        /// <summary>
        /// Starts the capacity type upload; finish it with EndUploadCapcities.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCapcities(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capTypeList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCapcities(token, svClientId, capTypeList, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginUploadCapcities and rethrows any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadCapcities(System.IAsyncResult result) {
            base.Channel.EndUploadCapcities(result);
        }
        
        /// <summary>
        /// Index 0 token, 1 client id, 2 NCapcityType list, as UploadCapcitiesAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginUploadCapcities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capTypeList = ((System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType>)(inValues[2]));
            return this.BeginUploadCapcities(token, svClientId, capTypeList, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and returns null, the operation having no result.
        /// </summary>
        private object[] OnEndUploadCapcities(System.IAsyncResult result) {
            this.EndUploadCapcities(result);
            return null;
        }
        
        /// <summary>
        /// Reports the outcome of UploadCapcitiesAsync to UploadCapcitiesCompleted subscribers.
        /// </summary>
        private void OnUploadCapcitiesCompleted(object state) {
            // With no subscriber nothing is reported, including errors.
            if ((this.UploadCapcitiesCompleted != null)) {
                System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadCapcitiesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Full overload with userState null.
        /// </summary>
        public void UploadCapcitiesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capTypeList) {
            this.UploadCapcitiesAsync(token, svClientId, capTypeList, null);
        }
        
        /// <summary>
        /// Event-based capacity type upload.
        /// </summary>
        public void UploadCapcitiesAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NCapcityType> capTypeList, object userState) {
            // Creates the three delegates on first use and keeps them for later calls.
            if ((this.onBeginUploadCapcitiesDelegate == null)) {
                this.onBeginUploadCapcitiesDelegate = new BeginOperationDelegate(this.OnBeginUploadCapcities);
            }
            if ((this.onEndUploadCapcitiesDelegate == null)) {
                this.onEndUploadCapcitiesDelegate = new EndOperationDelegate(this.OnEndUploadCapcities);
            }
            if ((this.onUploadCapcitiesCompletedDelegate == null)) {
                this.onUploadCapcitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadCapcitiesCompleted);
            }
            // token, id, list, matching the indexes in OnBeginUploadCapcities.
            base.InvokeAsync(this.onBeginUploadCapcitiesDelegate, new object[] {
                        token,
                        svClientId,
                        capTypeList}, this.onEndUploadCapcitiesDelegate, this.onUploadCapcitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same kinds of arguments as UploadCapTypeDetail, a capacity type string and an
        /// NSpaceTypeCapacity list, but calls the separate UploadCapcityDetail channel operation.
        /// </summary>
        public void UploadCapcityDetail(string token, int svClientId, string capacityType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capTypeDetailList) {
            base.Channel.UploadCapcityDetail(token, svClientId, capacityType, capTypeDetailList);
        }
        
        /// <summary>
        /// Begins UploadCapcityDetail on the channel; the returned IAsyncResult must be passed to
        /// EndUploadCapcityDetail.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCapcityDetail(string token, int svClientId, string capacityType, System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCapacity> capTypeDetailList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCapcityDetail(token, svClientId, capacityType, capTypeDetailList, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by BeginUploadCapcityDetail; a fault from the service or
        /// channel is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadCapcityDetail(System.IAsyncResult result) {
            base.Channel.EndUploadCapcityDetail(result);
        }
    }
    #endregion
}
