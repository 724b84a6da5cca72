namespace CymeVel.SVServiceReference {
    
    
    public partial class Service1Client : System.ServiceModel.ClientBase<CymeVel.SVServiceReference.IService1>, CymeVel.SVServiceReference.IService1 {
        
        public void UpdateCustomerAsync(string token, int svClientId, SVModel.Customer custToUpdate, string userName, object userState) {
            if ((this.onBeginUpdateCustomerDelegate == null)) {
                this.onBeginUpdateCustomerDelegate = new BeginOperationDelegate(this.OnBeginUpdateCustomer);
            }
            if ((this.onEndUpdateCustomerDelegate == null)) {
                this.onEndUpdateCustomerDelegate = new EndOperationDelegate(this.OnEndUpdateCustomer);
            }
            if ((this.onUpdateCustomerCompletedDelegate == null)) {
                this.onUpdateCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        custToUpdate,
                        userName}, this.onEndUpdateCustomerDelegate, this.onUpdateCustomerCompletedDelegate, userState);
        }
        
        public int InsertCustomer(string token, int svClientId, SVModel.Customer custToInsert) {
            return base.Channel.InsertCustomer(token, svClientId, custToInsert);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertCustomer(string token, int svClientId, SVModel.Customer custToInsert, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertCustomer(token, svClientId, custToInsert, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndInsertCustomer(System.IAsyncResult result) {
            return base.Channel.EndInsertCustomer(result);
        }
        
        private System.IAsyncResult OnBeginInsertCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SVModel.Customer custToInsert = ((SVModel.Customer)(inValues[2]));
            return this.BeginInsertCustomer(token, svClientId, custToInsert, callback, asyncState);
        }
        
        private object[] OnEndInsertCustomer(System.IAsyncResult result) {
            int retVal = this.EndInsertCustomer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnInsertCustomerCompleted(object state) {
            if ((this.InsertCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.InsertCustomerCompleted(this, new InsertCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertCustomerAsync(string token, int svClientId, SVModel.Customer custToInsert) {
            this.InsertCustomerAsync(token, svClientId, custToInsert, null);
        }
        
        public void InsertCustomerAsync(string token, int svClientId, SVModel.Customer custToInsert, object userState) {
            if ((this.onBeginInsertCustomerDelegate == null)) {
                this.onBeginInsertCustomerDelegate = new BeginOperationDelegate(this.OnBeginInsertCustomer);
            }
            if ((this.onEndInsertCustomerDelegate == null)) {
                this.onEndInsertCustomerDelegate = new EndOperationDelegate(this.OnEndInsertCustomer);
            }
            if ((this.onInsertCustomerCompletedDelegate == null)) {
                this.onInsertCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginInsertCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        custToInsert}, this.onEndInsertCustomerDelegate, this.onInsertCustomerCompletedDelegate, userState);
        }
        
        public void DeleteCustomer(string token, int svClientId, int customerId) {
            base.Channel.DeleteCustomer(token, svClientId, customerId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCustomer(string token, int svClientId, int customerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCustomer(token, svClientId, customerId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteCustomer(System.IAsyncResult result) {
            base.Channel.EndDeleteCustomer(result);
        }
        
        private System.IAsyncResult OnBeginDeleteCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            return this.BeginDeleteCustomer(token, svClientId, customerId, callback, asyncState);
        }
        
        private object[] OnEndDeleteCustomer(System.IAsyncResult result) {
            this.EndDeleteCustomer(result);
            return null;
        }
        
        private void OnDeleteCustomerCompleted(object state) {
            if ((this.DeleteCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCustomerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCustomerAsync(string token, int svClientId, int customerId) {
            this.DeleteCustomerAsync(token, svClientId, customerId, null);
        }
        
        public void DeleteCustomerAsync(string token, int svClientId, int customerId, object userState) {
            if ((this.onBeginDeleteCustomerDelegate == null)) {
                this.onBeginDeleteCustomerDelegate = new BeginOperationDelegate(this.OnBeginDeleteCustomer);
            }
            if ((this.onEndDeleteCustomerDelegate == null)) {
                this.onEndDeleteCustomerDelegate = new EndOperationDelegate(this.OnEndDeleteCustomer);
            }
            if ((this.onDeleteCustomerCompletedDelegate == null)) {
                this.onDeleteCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        customerId}, this.onEndDeleteCustomerDelegate, this.onDeleteCustomerCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> GetTimeZones() {
            return base.Channel.GetTimeZones();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTimeZones(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTimeZones(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> EndGetTimeZones(System.IAsyncResult result) {
            return base.Channel.EndGetTimeZones(result);
        }
        
        private System.IAsyncResult OnBeginGetTimeZones(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetTimeZones(callback, asyncState);
        }
        
        private object[] OnEndGetTimeZones(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> retVal = this.EndGetTimeZones(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTimeZonesCompleted(object state) {
            if ((this.GetTimeZonesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTimeZonesCompleted(this, new GetTimeZonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTimeZonesAsync() {
            this.GetTimeZonesAsync(null);
        }
        
        public void GetTimeZonesAsync(object userState) {
            if ((this.onBeginGetTimeZonesDelegate == null)) {
                this.onBeginGetTimeZonesDelegate = new BeginOperationDelegate(this.OnBeginGetTimeZones);
            }
            if ((this.onEndGetTimeZonesDelegate == null)) {
                this.onEndGetTimeZonesDelegate = new EndOperationDelegate(this.OnEndGetTimeZones);
            }
            if ((this.onGetTimeZonesCompletedDelegate == null)) {
                this.onGetTimeZonesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTimeZonesCompleted);
            }
            base.InvokeAsync(this.onBeginGetTimeZonesDelegate, null, this.onEndGetTimeZonesDelegate, this.onGetTimeZonesCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NViolationSet> GetViolationSets(string token, int svClientId) {
            return base.Channel.GetViolationSets(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetViolationSets(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetViolationSets(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NViolationSet> EndGetViolationSets(System.IAsyncResult result) {
            return base.Channel.EndGetViolationSets(result);
        }
        
        private System.IAsyncResult OnBeginGetViolationSets(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetViolationSets(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetViolationSets(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NViolationSet> retVal = this.EndGetViolationSets(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetViolationSetsCompleted(object state) {
            if ((this.GetViolationSetsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetViolationSetsCompleted(this, new GetViolationSetsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetViolationSetsAsync(string token, int svClientId) {
            this.GetViolationSetsAsync(token, svClientId, null);
        }
        
        public void GetViolationSetsAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetViolationSetsDelegate == null)) {
                this.onBeginGetViolationSetsDelegate = new BeginOperationDelegate(this.OnBeginGetViolationSets);
            }
            if ((this.onEndGetViolationSetsDelegate == null)) {
                this.onEndGetViolationSetsDelegate = new EndOperationDelegate(this.OnEndGetViolationSets);
            }
            if ((this.onGetViolationSetsCompletedDelegate == null)) {
                this.onGetViolationSetsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetViolationSetsCompleted);
            }
            base.InvokeAsync(this.onBeginGetViolationSetsDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetViolationSetsDelegate, this.onGetViolationSetsCompletedDelegate, userState);
        }

        public void UpdateViolationSet(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName) {
            base.Channel.UpdateViolationSet(token, svClientId, vioSet, UserName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateViolationSet(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateViolationSet(token, svClientId, vioSet, UserName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateViolationSet(System.IAsyncResult result) {
            base.Channel.EndUpdateViolationSet(result);
        }
        
        private System.IAsyncResult OnBeginUpdateViolationSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NViolationSet vioSet = ((SchAlgoLib.Model.NViolationSet)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginUpdateViolationSet(token, svClientId, vioSet, UserName, callback, asyncState);
        }
        
        private object[] OnEndUpdateViolationSet(System.IAsyncResult result) {
            this.EndUpdateViolationSet(result);
            return null;
        }
        
        private void OnUpdateViolationSetCompleted(object state) {
            if ((this.UpdateViolationSetCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateViolationSetCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName) {
            this.UpdateViolationSetAsync(token, svClientId, vioSet, UserName, null);
        }
        
        public void UpdateViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName, object userState) {
            if ((this.onBeginUpdateViolationSetDelegate == null)) {
                this.onBeginUpdateViolationSetDelegate = new BeginOperationDelegate(this.OnBeginUpdateViolationSet);
            }
            if ((this.onEndUpdateViolationSetDelegate == null)) {
                this.onEndUpdateViolationSetDelegate = new EndOperationDelegate(this.OnEndUpdateViolationSet);
            }
            if ((this.onUpdateViolationSetCompletedDelegate == null)) {
                this.onUpdateViolationSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateViolationSetCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateViolationSetDelegate, new object[] {
                        token,
                        svClientId,
                        vioSet,
                        UserName}, this.onEndUpdateViolationSetDelegate, this.onUpdateViolationSetCompletedDelegate, userState);
        }
        
        public bool DeleteViolationSet(out string errorMsg, string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet) {
            return base.Channel.DeleteViolationSet(out errorMsg, token, svClientId, vioSet);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteViolationSet(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteViolationSet(token, svClientId, vioSet, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteViolationSet(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndDeleteViolationSet(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginDeleteViolationSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NViolationSet vioSet = ((SchAlgoLib.Model.NViolationSet)(inValues[2]));
            return this.BeginDeleteViolationSet(token, svClientId, vioSet, callback, asyncState);
        }
        
        private object[] OnEndDeleteViolationSet(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndDeleteViolationSet(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnDeleteViolationSetCompleted(object state) {
            if ((this.DeleteViolationSetCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteViolationSetCompleted(this, new DeleteViolationSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet) {
            this.DeleteViolationSetAsync(token, svClientId, vioSet, null);
        }
        
        public void DeleteViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, object userState) {
            if ((this.onBeginDeleteViolationSetDelegate == null)) {
                this.onBeginDeleteViolationSetDelegate = new BeginOperationDelegate(this.OnBeginDeleteViolationSet);
            }
            if ((this.onEndDeleteViolationSetDelegate == null)) {
                this.onEndDeleteViolationSetDelegate = new EndOperationDelegate(this.OnEndDeleteViolationSet);
            }
            if ((this.onDeleteViolationSetCompletedDelegate == null)) {
                this.onDeleteViolationSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteViolationSetCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteViolationSetDelegate, new object[] {
                        token,
                        svClientId,
                        vioSet}, this.onEndDeleteViolationSetDelegate, this.onDeleteViolationSetCompletedDelegate, userState);
        }
        
        public bool InsertViolationSet(out string errorMsg, string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName) {
            return base.Channel.InsertViolationSet(out errorMsg, token, svClientId, vioSet, UserName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertViolationSet(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertViolationSet(token, svClientId, vioSet, UserName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndInsertViolationSet(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndInsertViolationSet(out errorMsg, result);
        }
        
        private System.IAsyncResult OnBeginInsertViolationSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            SchAlgoLib.Model.NViolationSet vioSet = ((SchAlgoLib.Model.NViolationSet)(inValues[2]));
            string UserName = ((string)(inValues[3]));
            return this.BeginInsertViolationSet(token, svClientId, vioSet, UserName, callback, asyncState);
        }
        
        private object[] OnEndInsertViolationSet(System.IAsyncResult result) {
            string errorMsg = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndInsertViolationSet(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }
        
        private void OnInsertViolationSetCompleted(object state) {
            if ((this.InsertViolationSetCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.InsertViolationSetCompleted(this, new InsertViolationSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName) {
            this.InsertViolationSetAsync(token, svClientId, vioSet, UserName, null);
        }
        
        public void InsertViolationSetAsync(string token, int svClientId, SchAlgoLib.Model.NViolationSet vioSet, string UserName, object userState) {
            if ((this.onBeginInsertViolationSetDelegate == null)) {
                this.onBeginInsertViolationSetDelegate = new BeginOperationDelegate(this.OnBeginInsertViolationSet);
            }
            if ((this.onEndInsertViolationSetDelegate == null)) {
                this.onEndInsertViolationSetDelegate = new EndOperationDelegate(this.OnEndInsertViolationSet);
            }
            if ((this.onInsertViolationSetCompletedDelegate == null)) {
                this.onInsertViolationSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertViolationSetCompleted);
            }
            base.InvokeAsync(this.onBeginInsertViolationSetDelegate, new object[] {
                        token,
                        svClientId,
                        vioSet,
                        UserName}, this.onEndInsertViolationSetDelegate, this.onInsertViolationSetCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetTripsForCustomer(string token, int svClientId, int customerId, string fromDate, string toDate) {
            return base.Channel.GetTripsForCustomer(token, svClientId, customerId, fromDate, toDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTripsForCustomer(string token, int svClientId, int customerId, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTripsForCustomer(token, svClientId, customerId, fromDate, toDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetTripsForCustomer(System.IAsyncResult result) {
            return base.Channel.EndGetTripsForCustomer(result);
        }
        
        private System.IAsyncResult OnBeginGetTripsForCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int customerId = ((int)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            return this.BeginGetTripsForCustomer(token, svClientId, customerId, fromDate, toDate, callback, asyncState);
        }
        
        private object[] OnEndGetTripsForCustomer(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> retVal = this.EndGetTripsForCustomer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTripsForCustomerCompleted(object state) {
            if ((this.GetTripsForCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTripsForCustomerCompleted(this, new GetTripsForCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTripsForCustomerAsync(string token, int svClientId, int customerId, string fromDate, string toDate) {
            this.GetTripsForCustomerAsync(token, svClientId, customerId, fromDate, toDate, null);
        }
        
        public void GetTripsForCustomerAsync(string token, int svClientId, int customerId, string fromDate, string toDate, object userState) {
            if ((this.onBeginGetTripsForCustomerDelegate == null)) {
                this.onBeginGetTripsForCustomerDelegate = new BeginOperationDelegate(this.OnBeginGetTripsForCustomer);
            }
            if ((this.onEndGetTripsForCustomerDelegate == null)) {
                this.onEndGetTripsForCustomerDelegate = new EndOperationDelegate(this.OnEndGetTripsForCustomer);
            }
            if ((this.onGetTripsForCustomerCompletedDelegate == null)) {
                this.onGetTripsForCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTripsForCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginGetTripsForCustomerDelegate, new object[] {
                        token,
                        svClientId,
                        customerId,
                        fromDate,
                        toDate}, this.onEndGetTripsForCustomerDelegate, this.onGetTripsForCustomerCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> GetFundingSources(string token, int svClientId) {
            return base.Channel.GetFundingSources(token, svClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFundingSources(string token, int svClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFundingSources(token, svClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> EndGetFundingSources(System.IAsyncResult result) {
            return base.Channel.EndGetFundingSources(result);
        }
        
        private System.IAsyncResult OnBeginGetFundingSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            return this.BeginGetFundingSources(token, svClientId, callback, asyncState);
        }
        
        private object[] OnEndGetFundingSources(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSource> retVal = this.EndGetFundingSources(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFundingSourcesCompleted(object state) {
            if ((this.GetFundingSourcesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFundingSourcesCompleted(this, new GetFundingSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFundingSourcesAsync(string token, int svClientId) {
            this.GetFundingSourcesAsync(token, svClientId, null);
        }
        
        public void GetFundingSourcesAsync(string token, int svClientId, object userState) {
            if ((this.onBeginGetFundingSourcesDelegate == null)) {
                this.onBeginGetFundingSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetFundingSources);
            }
            if ((this.onEndGetFundingSourcesDelegate == null)) {
                this.onEndGetFundingSourcesDelegate = new EndOperationDelegate(this.OnEndGetFundingSources);
            }
            if ((this.onGetFundingSourcesCompletedDelegate == null)) {
                this.onGetFundingSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFundingSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetFundingSourcesDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetFundingSourcesDelegate, this.onGetFundingSourcesCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> GetFundingSourceBillingItems(string token, int svClientId, int fundingSourceId, string fromDate, string toDate) {
            return base.Channel.GetFundingSourceBillingItems(token, svClientId, fundingSourceId, fromDate, toDate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFundingSourceBillingItems(string token, int svClientId, int fundingSourceId, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFundingSourceBillingItems(token, svClientId, fundingSourceId, fromDate, toDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> EndGetFundingSourceBillingItems(System.IAsyncResult result) {
            return base.Channel.EndGetFundingSourceBillingItems(result);
        }
        
        private System.IAsyncResult OnBeginGetFundingSourceBillingItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int fundingSourceId = ((int)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            return this.BeginGetFundingSourceBillingItems(token, svClientId, fundingSourceId, fromDate, toDate, callback, asyncState);
        }
        
        private object[] OnEndGetFundingSourceBillingItems(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> retVal = this.EndGetFundingSourceBillingItems(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFundingSourceBillingItemsCompleted(object state) {
            if ((this.GetFundingSourceBillingItemsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFundingSourceBillingItemsCompleted(this, new GetFundingSourceBillingItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFundingSourceBillingItemsAsync(string token, int svClientId, int fundingSourceId, string fromDate, string toDate) {
            this.GetFundingSourceBillingItemsAsync(token, svClientId, fundingSourceId, fromDate, toDate, null);
        }
        
        public void GetFundingSourceBillingItemsAsync(string token, int svClientId, int fundingSourceId, string fromDate, string toDate, object userState) {
            if ((this.onBeginGetFundingSourceBillingItemsDelegate == null)) {
                this.onBeginGetFundingSourceBillingItemsDelegate = new BeginOperationDelegate(this.OnBeginGetFundingSourceBillingItems);
            }
            if ((this.onEndGetFundingSourceBillingItemsDelegate == null)) {
                this.onEndGetFundingSourceBillingItemsDelegate = new EndOperationDelegate(this.OnEndGetFundingSourceBillingItems);
            }
            if ((this.onGetFundingSourceBillingItemsCompletedDelegate == null)) {
                this.onGetFundingSourceBillingItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFundingSourceBillingItemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetFundingSourceBillingItemsDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceId,
                        fromDate,
                        toDate}, this.onEndGetFundingSourceBillingItemsDelegate, this.onGetFundingSourceBillingItemsCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SVModel.BillingItem> GetBillingItems(string token, int svClientId) {
            return base.Channel.GetBillingItems(token, svClientId);
        }
    }
}
