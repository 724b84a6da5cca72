namespace CymeVel.SVServiceReference {
    public partial class Service1Client : System.ServiceModel.ClientBase<SVServiceReference.IService1>, SVServiceReference.IService1 {

        /// <summary>
        /// The array order here (token, svClientId, templateId, forDate) must match the order
        /// OnBeginScheduleFromTemplate reads inValues. Note that templateId comes before forDate
        /// here, while the MatchTemplateRun calls put forDate first.
        /// </summary>
        public void ScheduleFromTemplateAsync(string token, int svClientId, System.Guid templateId, string forDate, object userState) {
            // Each delegate is built once per client instance on first use and then reused. Two
            // racing callers would only build equivalent delegates, so the missing lock loses
            // nothing.
            if ((this.onBeginScheduleFromTemplateDelegate == null)) {
                this.onBeginScheduleFromTemplateDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginScheduleFromTemplate);
            }
            if ((this.onEndScheduleFromTemplateDelegate == null)) {
                this.onEndScheduleFromTemplateDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndScheduleFromTemplate);
            }
            if ((this.onScheduleFromTemplateCompletedDelegate == null)) {
                this.onScheduleFromTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnScheduleFromTemplateCompleted);
            }
            // InvokeAsync starts the Begin/End pair off the caller's thread. It posts the
            // completed callback through the synchronization context that is current at this call,
            // so with a UI context the Completed event is raised on the UI thread.
            base.InvokeAsync(this.onBeginScheduleFromTemplateDelegate, new object[] {
                        token,
                        svClientId,
                        templateId,
                        forDate}, this.onEndScheduleFromTemplateDelegate, this.onScheduleFromTemplateCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that waits for the reply. Faults surface here as exceptions, not through a
        /// Completed event.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> MatchTemplateRun(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId) {
            return base.Channel.MatchTemplateRun(token, svClientId, forDate, templateId, templateRunId);
        }

        /// <summary>
        /// Hidden from IntelliSense by the attribute. The event-based MatchTemplateRunAsync reaches
        /// it through OnBeginMatchTemplateRun.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMatchTemplateRun(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMatchTemplateRun(token, svClientId, forDate, templateId, templateRunId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> EndMatchTemplateRun(System.IAsyncResult result) {
            return base.Channel.EndMatchTemplateRun(result);
        }

        /// <summary>
        /// Unpacks in the order MatchTemplateRunAsync packed: 0 token, 1 svClientId, 2 forDate, 3
        /// templateId, 4 templateRunId. Unboxing to int or Guid needs the exact boxed type, so a
        /// shifted index throws InvalidCastException instead of sending wrong data.
        /// </summary>
        private System.IAsyncResult OnBeginMatchTemplateRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Guid templateId = ((System.Guid)(inValues[3]));
            int templateRunId = ((int)(inValues[4]));
            return this.BeginMatchTemplateRun(token, svClientId, forDate, templateId, templateRunId, callback, asyncState);
        }

        /// <summary>
        /// The one-element array becomes e.Results. MatchTemplateRunCompletedEventArgs receives it,
        /// so the result must stay at index 0.
        /// </summary>
        private object[] OnEndMatchTemplateRun(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Guid> retVal = this.EndMatchTemplateRun(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The state is the InvokeAsyncCompletedEventArgs built by InvokeAsync. With no subscriber,
        /// the result and any error are dropped without notice. A handler added after this runs
        /// never sees this call.
        /// </summary>
        private void OnMatchTemplateRunCompleted(object state) {
            if ((this.MatchTemplateRunCompleted != null)) {
                // Error, Cancelled and UserState are passed through unchanged. Handlers must check
                // Error before reading the result, because a failed call has no valid result.
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MatchTemplateRunCompleted(this, new MatchTemplateRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping calls of this overload
        /// apart.
        /// </summary>
        public void MatchTemplateRunAsync(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId) {
            this.MatchTemplateRunAsync(token, svClientId, forDate, templateId, templateRunId, null);
        }

        public void MatchTemplateRunAsync(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, object userState) {
            if ((this.onBeginMatchTemplateRunDelegate == null)) {
                this.onBeginMatchTemplateRunDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginMatchTemplateRun);
            }
            if ((this.onEndMatchTemplateRunDelegate == null)) {
                this.onEndMatchTemplateRunDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndMatchTemplateRun);
            }
            if ((this.onMatchTemplateRunCompletedDelegate == null)) {
                this.onMatchTemplateRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMatchTemplateRunCompleted);
            }
            // The packed order is forDate, then templateId, then templateRunId.
            // OnBeginMatchTemplateRun reads the same positions.
            base.InvokeAsync(this.onBeginMatchTemplateRunDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        templateId,
                        templateRunId}, this.onEndMatchTemplateRunDelegate, this.onMatchTemplateRunCompletedDelegate, userState);
        }

        /// <summary>
        /// matchMinutesBefore and matchMinutesAfter are sent as given. No range or sign check
        /// happens on this side, and forDate stays text with no parsing here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> MatchTemplateRunNew(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, int matchMinutesBefore, int matchMinutesAfter, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripsToSch) {
            return base.Channel.MatchTemplateRunNew(token, svClientId, forDate, templateId, templateRunId, matchMinutesBefore, matchMinutesAfter, tripsToSch);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMatchTemplateRunNew(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, int matchMinutesBefore, int matchMinutesAfter, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripsToSch, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMatchTemplateRunNew(token, svClientId, forDate, templateId, templateRunId, matchMinutesBefore, matchMinutesAfter, tripsToSch, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Guid> EndMatchTemplateRunNew(System.IAsyncResult result) {
            return base.Channel.EndMatchTemplateRunNew(result);
        }

        /// <summary>
        /// Positions 4, 5 and 6 are all int (templateRunId, matchMinutesBefore, matchMinutesAfter).
        /// Swapping any two in the packing or here still unboxes and silently sends the wrong
        /// values.
        /// </summary>
        private System.IAsyncResult OnBeginMatchTemplateRunNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            string forDate = ((string)(inValues[2]));
            System.Guid templateId = ((System.Guid)(inValues[3]));
            int templateRunId = ((int)(inValues[4]));
            int matchMinutesBefore = ((int)(inValues[5]));
            int matchMinutesAfter = ((int)(inValues[6]));
            // The collection arrives by reference. Nothing here copies it, so the caller's
            // tripsToSch should stay unchanged until the call completes.
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripsToSch = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[7]));
            return this.BeginMatchTemplateRunNew(token, svClientId, forDate, templateId, templateRunId, matchMinutesBefore, matchMinutesAfter, tripsToSch, callback, asyncState);
        }

        /// <summary>
        /// e.Results holds the returned Guid collection at index 0 for
        /// MatchTemplateRunNewCompletedEventArgs.
        /// </summary>
        private object[] OnEndMatchTemplateRunNew(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Guid> retVal = this.EndMatchTemplateRunNew(result);
            return new object[] {
                    retVal};
        }

        private void OnMatchTemplateRunNewCompleted(object state) {
            if ((this.MatchTemplateRunNewCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MatchTemplateRunNewCompleted(this, new MatchTemplateRunNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Same as the overload below, with a null userState.
        /// </summary>
        public void MatchTemplateRunNewAsync(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, int matchMinutesBefore, int matchMinutesAfter, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripsToSch) {
            this.MatchTemplateRunNewAsync(token, svClientId, forDate, templateId, templateRunId, matchMinutesBefore, matchMinutesAfter, tripsToSch, null);
        }

        public void MatchTemplateRunNewAsync(string token, int svClientId, string forDate, System.Guid templateId, int templateRunId, int matchMinutesBefore, int matchMinutesAfter, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripsToSch, object userState) {
            if ((this.onBeginMatchTemplateRunNewDelegate == null)) {
                this.onBeginMatchTemplateRunNewDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginMatchTemplateRunNew);
            }
            if ((this.onEndMatchTemplateRunNewDelegate == null)) {
                this.onEndMatchTemplateRunNewDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndMatchTemplateRunNew);
            }
            if ((this.onMatchTemplateRunNewCompletedDelegate == null)) {
                this.onMatchTemplateRunNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMatchTemplateRunNewCompleted);
            }
            // Eight values in the order token, svClientId, forDate, templateId, templateRunId,
            // matchMinutesBefore, matchMinutesAfter, tripsToSch. This must match the indices read
            // in OnBeginMatchTemplateRunNew.
            base.InvokeAsync(this.onBeginMatchTemplateRunNewDelegate, new object[] {
                        token,
                        svClientId,
                        forDate,
                        templateId,
                        templateRunId,
                        matchMinutesBefore,
                        matchMinutesAfter,
                        tripsToSch}, this.onEndMatchTemplateRunNewDelegate, this.onMatchTemplateRunNewCompletedDelegate, userState);
        }

        /// <summary>
        /// errorMsg is an out value, so it is set from the reply. It travels alongside the returned
        /// collection and is not sent to the service.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetTemplateScheduleRunIds(out string errorMsg, string token, int svClientId, System.Guid templateId) {
            return base.Channel.GetTemplateScheduleRunIds(out errorMsg, token, svClientId, templateId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTemplateScheduleRunIds(string token, int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTemplateScheduleRunIds(token, svClientId, templateId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetTemplateScheduleRunIds(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetTemplateScheduleRunIds(out errorMsg, result);
        }

        /// <summary>
        /// Only the three in-values are packed: 0 token, 1 svClientId, 2 templateId.
        /// </summary>
        private System.IAsyncResult OnBeginGetTemplateScheduleRunIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid templateId = ((System.Guid)(inValues[2]));
            return this.BeginGetTemplateScheduleRunIds(token, svClientId, templateId, callback, asyncState);
        }

        private object[] OnEndGetTemplateScheduleRunIds(System.IAsyncResult result) {
            string errorMsg;
            // The default value is only a placeholder. It is replaced by the End call's out value,
            // and if End throws, the array below is never built.
            errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<int> retVal = this.EndGetTemplateScheduleRunIds(out errorMsg, result);
            // Out values come first in declaration order, and the return value comes last. For
            // example, Results[0] is errorMsg and Results[1] is the run-id collection. The
            // completed event args receive these positions as they stand.
            return new object[] {
                    errorMsg,
                    retVal};
        }

        private void OnGetTemplateScheduleRunIdsCompleted(object state) {
            if ((this.GetTemplateScheduleRunIdsCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTemplateScheduleRunIdsCompleted(this, new GetTemplateScheduleRunIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetTemplateScheduleRunIdsAsync(string token, int svClientId, System.Guid templateId) {
            this.GetTemplateScheduleRunIdsAsync(token, svClientId, templateId, null);
        }

        public void GetTemplateScheduleRunIdsAsync(string token, int svClientId, System.Guid templateId, object userState) {
            if ((this.onBeginGetTemplateScheduleRunIdsDelegate == null)) {
                this.onBeginGetTemplateScheduleRunIdsDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetTemplateScheduleRunIds);
            }
            if ((this.onEndGetTemplateScheduleRunIdsDelegate == null)) {
                this.onEndGetTemplateScheduleRunIdsDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetTemplateScheduleRunIds);
            }
            if ((this.onGetTemplateScheduleRunIdsCompletedDelegate == null)) {
                this.onGetTemplateScheduleRunIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTemplateScheduleRunIdsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTemplateScheduleRunIdsDelegate, new object[] {
                        token,
                        svClientId,
                        templateId}, this.onEndGetTemplateScheduleRunIdsDelegate, this.onGetTemplateScheduleRunIdsCompletedDelegate, userState);
        }

        /// <summary>
        /// Same shape as GetTemplateScheduleRunIds: errorMsg comes back as an out value, and only
        /// token, svClientId and templateId are sent.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetTemplateScheduleNewRunIds(out string errorMsg, string token, int svClientId, System.Guid templateId) {
            return base.Channel.GetTemplateScheduleNewRunIds(out errorMsg, token, svClientId, templateId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTemplateScheduleNewRunIds(string token, int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTemplateScheduleNewRunIds(token, svClientId, templateId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetTemplateScheduleNewRunIds(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetTemplateScheduleNewRunIds(out errorMsg, result);
        }

        private System.IAsyncResult OnBeginGetTemplateScheduleNewRunIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Guid templateId = ((System.Guid)(inValues[2]));
            return this.BeginGetTemplateScheduleNewRunIds(token, svClientId, templateId, callback, asyncState);
        }

        /// <summary>
        /// The Results layout is errorMsg at 0 and the collection at 1. It must match
        /// GetTemplateScheduleNewRunIdsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetTemplateScheduleNewRunIds(System.IAsyncResult result) {
            string errorMsg;
            // The placeholder is overwritten by the End call before it is read.
            errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<int> retVal = this.EndGetTemplateScheduleNewRunIds(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// With no subscriber, both errorMsg and the collection are discarded.
        /// </summary>
        private void OnGetTemplateScheduleNewRunIdsCompleted(object state) {
            if ((this.GetTemplateScheduleNewRunIdsCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTemplateScheduleNewRunIdsCompleted(this, new GetTemplateScheduleNewRunIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetTemplateScheduleNewRunIdsAsync(string token, int svClientId, System.Guid templateId) {
            this.GetTemplateScheduleNewRunIdsAsync(token, svClientId, templateId, null);
        }

        public void GetTemplateScheduleNewRunIdsAsync(string token, int svClientId, System.Guid templateId, object userState) {
            if ((this.onBeginGetTemplateScheduleNewRunIdsDelegate == null)) {
                this.onBeginGetTemplateScheduleNewRunIdsDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetTemplateScheduleNewRunIds);
            }
            if ((this.onEndGetTemplateScheduleNewRunIdsDelegate == null)) {
                this.onEndGetTemplateScheduleNewRunIdsDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetTemplateScheduleNewRunIds);
            }
            if ((this.onGetTemplateScheduleNewRunIdsCompletedDelegate == null)) {
                this.onGetTemplateScheduleNewRunIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTemplateScheduleNewRunIdsCompleted);
            }
            // Three in-values packed in the order OnBeginGetTemplateScheduleNewRunIds reads them.
            base.InvokeAsync(this.onBeginGetTemplateScheduleNewRunIdsDelegate, new object[] {
                        token,
                        svClientId,
                        templateId}, this.onEndGetTemplateScheduleNewRunIdsDelegate, this.onGetTemplateScheduleNewRunIdsCompletedDelegate, userState);
        }

        /// <summary>
        /// Eleven inputs, several of the same type: svClientId and workDayId are both int, and the
        /// last four are bool. All are forwarded unchanged. Both collections go to the service as
        /// given, and there is no null or empty check here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.RunCharge> GetRunChargesForSpecificRun(out string errorMsg, string token, int svClientId, int workDayId, SVModel.RunCharge.RunChargeType chargeType, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, bool justStandingTrips, bool oneRowPerCapEvent, bool justPerformed, bool useActualTime) {
            return base.Channel.GetRunChargesForSpecificRun(out errorMsg, token, svClientId, workDayId, chargeType, fundingSourceId, fundingSourceBillingItems, mileCalcMetod, justStandingTrips, oneRowPerCapEvent, justPerformed, useActualTime);
        }

        /// <summary>
        /// errorMsg is returned only by EndGetRunChargesForSpecificRun, so it is not part of this
        /// signature.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunChargesForSpecificRun(string token, int svClientId, int workDayId, SVModel.RunCharge.RunChargeType chargeType, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, bool justStandingTrips, bool oneRowPerCapEvent, bool justPerformed, bool useActualTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunChargesForSpecificRun(token, svClientId, workDayId, chargeType, fundingSourceId, fundingSourceBillingItems, mileCalcMetod, justStandingTrips, oneRowPerCapEvent, justPerformed, useActualTime, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.RunCharge> EndGetRunChargesForSpecificRun(out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetRunChargesForSpecificRun(out errorMsg, result);
        }

        /// <summary>
        /// Index map: 0 token, 1 svClientId, 2 workDayId, 3 chargeType, 4 fundingSourceId, 5
        /// fundingSourceBillingItems, 6 mileCalcMetod, 7 justStandingTrips, 8 oneRowPerCapEvent, 9
        /// justPerformed, 10 useActualTime.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunChargesForSpecificRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            int workDayId = ((int)(inValues[2]));
            // Unboxing to an enum accepts a value boxed as that enum or as its underlying type.
            // Any other boxed type throws InvalidCastException.
            SVModel.RunCharge.RunChargeType chargeType = ((SVModel.RunCharge.RunChargeType)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<int> fundingSourceId = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems = ((System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem>)(inValues[5]));
            SVModel.RunCharge.MileChargeCalMethod mileCalcMetod = ((SVModel.RunCharge.MileChargeCalMethod)(inValues[6]));
            // Indices 7 to 10 are all bool. A reorder here or in the packing array compiles, runs
            // and sends the wrong flags without any error.
            bool justStandingTrips = ((bool)(inValues[7]));
            bool oneRowPerCapEvent = ((bool)(inValues[8]));
            bool justPerformed = ((bool)(inValues[9]));
            bool useActualTime = ((bool)(inValues[10]));
            return this.BeginGetRunChargesForSpecificRun(token, svClientId, workDayId, chargeType, fundingSourceId, fundingSourceBillingItems, mileCalcMetod, justStandingTrips, oneRowPerCapEvent, justPerformed, useActualTime, callback, asyncState);
        }

        /// <summary>
        /// Results are errorMsg at 0 and the RunCharge collection at 1.
        /// </summary>
        private object[] OnEndGetRunChargesForSpecificRun(System.IAsyncResult result) {
            string errorMsg;
            // The placeholder is overwritten by the End call's out value.
            errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<SVModel.RunCharge> retVal = this.EndGetRunChargesForSpecificRun(out errorMsg, result);
            return new object[] {
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// With no subscriber, the computed charges and any error are lost.
        /// </summary>
        private void OnGetRunChargesForSpecificRunCompleted(object state) {
            if ((this.GetRunChargesForSpecificRunCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunChargesForSpecificRunCompleted(this, new GetRunChargesForSpecificRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRunChargesForSpecificRunAsync(string token, int svClientId, int workDayId, SVModel.RunCharge.RunChargeType chargeType, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, bool justStandingTrips, bool oneRowPerCapEvent, bool justPerformed, bool useActualTime) {
            // Same as the overload below, with a null userState.
            this.GetRunChargesForSpecificRunAsync(token, svClientId, workDayId, chargeType, fundingSourceId, fundingSourceBillingItems, mileCalcMetod, justStandingTrips, oneRowPerCapEvent, justPerformed, useActualTime, null);
        }

        public void GetRunChargesForSpecificRunAsync(string token, int svClientId, int workDayId, SVModel.RunCharge.RunChargeType chargeType, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceId, System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, bool justStandingTrips, bool oneRowPerCapEvent, bool justPerformed, bool useActualTime, object userState) {
            if ((this.onBeginGetRunChargesForSpecificRunDelegate == null)) {
                this.onBeginGetRunChargesForSpecificRunDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRunChargesForSpecificRun);
            }
            if ((this.onEndGetRunChargesForSpecificRunDelegate == null)) {
                this.onEndGetRunChargesForSpecificRunDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRunChargesForSpecificRun);
            }
            if ((this.onGetRunChargesForSpecificRunCompletedDelegate == null)) {
                this.onGetRunChargesForSpecificRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunChargesForSpecificRunCompleted);
            }
            // Packing order must match the index map in OnBeginGetRunChargesForSpecificRun,
            // especially for the four trailing bools.
            base.InvokeAsync(this.onBeginGetRunChargesForSpecificRunDelegate, new object[] {
                        token,
                        svClientId,
                        workDayId,
                        chargeType,
                        fundingSourceId,
                        fundingSourceBillingItems,
                        mileCalcMetod,
                        justStandingTrips,
                        oneRowPerCapEvent,
                        justPerformed,
                        useActualTime}, this.onEndGetRunChargesForSpecificRunDelegate, this.onGetRunChargesForSpecificRunCompletedDelegate, userState);
        }

        /// <summary>
        /// Two out values come back: fundingSourceBillingItems and errorMsg. fromDate and toDate
        /// are passed as text, with no parsing or ordering check on this side.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate) {
            return base.Channel.GetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, token, svClientId, fundingSourceIds, fromDate, toDate);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunIdsForFundingSourceAndDateRange(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunIdsForFundingSourceAndDateRange(token, svClientId, fundingSourceIds, fromDate, toDate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, System.IAsyncResult result) {
            return base.Channel.EndGetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, result);
        }

        /// <summary>
        /// 0 token, 1 svClientId, 2 fundingSourceIds, 3 fromDate, 4 toDate. fromDate and toDate are
        /// both strings, so swapping them unboxes cleanly and sends a reversed range.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunIdsForFundingSourceAndDateRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            string fromDate = ((string)(inValues[3]));
            string toDate = ((string)(inValues[4]));
            return this.BeginGetRunIdsForFundingSourceAndDateRange(token, svClientId, fundingSourceIds, fromDate, toDate, callback, asyncState);
        }

        private object[] OnEndGetRunIdsForFundingSourceAndDateRange(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems;
            // Both placeholders are replaced by the End call's out values before the array is
            // built.
            fundingSourceBillingItems = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection< SVModel.FundingSourceBillingItem>>();
            string errorMsg;
            errorMsg = this.GetDefaultValueForInitialization<string>();
            System.Collections.ObjectModel.ObservableCollection<int> retVal = this.EndGetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, result);
            // Three slots, with the out values first in declaration order and the return value
            // last: 0 fundingSourceBillingItems, 1 errorMsg, 2 run ids.
            // GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs receives this layout.
            return new object[] {
                    fundingSourceBillingItems,
                    errorMsg,
                    retVal};
        }

        /// <summary>
        /// With no subscriber, both the run ids and the billing items are discarded.
        /// </summary>
        private void OnGetRunIdsForFundingSourceAndDateRangeCompleted(object state) {
            if ((this.GetRunIdsForFundingSourceAndDateRangeCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunIdsForFundingSourceAndDateRangeCompleted(this, new GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRunIdsForFundingSourceAndDateRangeAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate) {
            this.GetRunIdsForFundingSourceAndDateRangeAsync(token, svClientId, fundingSourceIds, fromDate, toDate, null);
        }

        public void GetRunIdsForFundingSourceAndDateRangeAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate, object userState) {
            if ((this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate == null)) {
                this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginGetRunIdsForFundingSourceAndDateRange);
            }
            if ((this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate == null)) {
                this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndGetRunIdsForFundingSourceAndDateRange);
            }
            if ((this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate == null)) {
                this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunIdsForFundingSourceAndDateRangeCompleted);
            }
            // Packed in the order OnBeginGetRunIdsForFundingSourceAndDateRange reads it. fromDate
            // must precede toDate.
            base.InvokeAsync(this.onBeginGetRunIdsForFundingSourceAndDateRangeDelegate, new object[] {
                        token,
                        svClientId,
                        fundingSourceIds,
                        fromDate,
                        toDate}, this.onEndGetRunIdsForFundingSourceAndDateRangeDelegate, this.onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns a bool together with the out value message. The list of customer ids is sent as
        /// given, with no null, empty or duplicate check here.
        /// </summary>
        public bool MergeCustomers(out string message, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string userName) {
            return base.Channel.MergeCustomers(out message, token, svClientId, customerIdList, userName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeCustomers(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeCustomers(token, svClientId, customerIdList, userName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndMergeCustomers(out string message, System.IAsyncResult result) {
            return base.Channel.EndMergeCustomers(out message, result);
        }

        /// <summary>
        /// 0 token, 1 svClientId, 2 customerIdList, 3 userName. token and userName are both
        /// strings, so a swap would not throw.
        /// </summary>
        private System.IAsyncResult OnBeginMergeCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            int svClientId = ((int)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> customerIdList = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            string userName = ((string)(inValues[3]));
            return this.BeginMergeCustomers(token, svClientId, customerIdList, userName, callback, asyncState);
        }

        /// <summary>
        /// Results are message at 0 and the bool at 1.
        /// </summary>
        private object[] OnEndMergeCustomers(System.IAsyncResult result) {
            string message;
            // The placeholder is overwritten by the End call's out value.
            message = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndMergeCustomers(out message, result);
            return new object[] {
                    message,
                    retVal};
        }

        /// <summary>
        /// With no subscriber, the outcome of the merge is not reported to any caller.
        /// </summary>
        private void OnMergeCustomersCompleted(object state) {
            if ((this.MergeCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SVServiceReference.IService1>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeCustomersCompleted(this, new MergeCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void MergeCustomersAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string userName) {
            this.MergeCustomersAsync(token, svClientId, customerIdList, userName, null);
        }

        /// <summary>
        /// The customer id collection is stored by reference in the array below. Nothing here
        /// copies it, so it should not change until the call completes.
        /// </summary>
        public void MergeCustomersAsync(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string userName, object userState) {
            if ((this.onBeginMergeCustomersDelegate == null)) {
                this.onBeginMergeCustomersDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.BeginOperationDelegate(this.OnBeginMergeCustomers);
            }
            if ((this.onEndMergeCustomersDelegate == null)) {
                this.onEndMergeCustomersDelegate = new System.ServiceModel.ClientBase<SVServiceReference.IService1>.EndOperationDelegate(this.OnEndMergeCustomers);
            }
            if ((this.onMergeCustomersCompletedDelegate == null)) {
                this.onMergeCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeCustomersCompleted);
            }
            // Packed in the same order OnBeginMergeCustomers unpacks.
            base.InvokeAsync(this.onBeginMergeCustomersDelegate, new object[] {
                        token,
                        svClientId,
                        customerIdList,
                        userName}, this.onEndMergeCustomersDelegate, this.onMergeCustomersCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that returns a bool with errorMsg as an out value.
        /// </summary>
        public bool DriverCancelTrip(out string errorMsg, string token, int svClientId, System.Guid tripGUID) {
            return base.Channel.DriverCancelTrip(out errorMsg, token, svClientId, tripGUID);
        }

        /// <summary>
        /// errorMsg is absent here, because out values only come back from the End half of the
        /// pair.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDriverCancelTrip(string token, int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDriverCancelTrip(token, svClientId, tripGUID, callback, asyncState);
        }
    }
}
