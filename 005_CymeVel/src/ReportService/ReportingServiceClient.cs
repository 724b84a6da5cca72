/*
 * A client proxy for the reporting service contract, built on ClientBase<IReportingService>, with
 * each call sent through the channel that ClientBase manages. The operations here come in up to
 * three styles: a synchronous method that forwards to the channel and waits for the reply, a
 * Begin/End pair that forwards to the channel's asynchronous pattern, and an XxxAsync method that
 * reports through a Completed event. For the event style, ClientBase.InvokeAsync runs the OnBegin
 * helper, which reads the argument array by position and calls Begin; then the OnEnd helper, which
 * calls End and wraps the result in an array; then the OnCompleted helper, which raises the typed
 * event. The three delegates per operation are created on first use and kept in fields of the
 * instance, and argument positions in each Async method must match its OnBegin helper.
 */
namespace CymeVel.ReportService {
    
    
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<IReportingService>, IReportingService {
        
        /// <summary>
        /// Takes the binding and address from the application configuration endpoint for
        /// IReportingService; ClientBase fails here when the configuration holds no such endpoint
        /// or more than one, so this constructor needs exactly one.
        /// </summary>
        public ReportingServiceClient() {
        }
        
        /// <summary>
        /// Picks the configuration endpoint whose name matches endpointConfigurationName, which is
        /// how a config with several endpoints for this contract is disambiguated.
        /// </summary>
        public ReportingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Binding and behaviors still come from the named configuration endpoint, but the address
        /// string given here is used in place of the configured address.
        /// </summary>
        public ReportingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, except the caller supplies a ready EndpointAddress, which
        /// can carry identity and headers besides the URI.
        /// </summary>
        public ReportingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Reads no configuration at all: the binding and address passed in fully define the
        /// endpoint, so this is the overload to use when settings are built in code.
        /// </summary>
        public ReportingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Raised only by OnGetReport1TripsCompleted, after a GetReport1TripsAsync call finishes; a
        /// handler attached after the call finishes does not see that result.
        /// </summary>
        public event System.EventHandler<GetReport1TripsCompletedEventArgs> GetReport1TripsCompleted;
        
        /// <summary>
        /// GetChangeDetail and GetChangeDetail1 have separate events raised from separate helpers,
        /// so a handler on one never receives results of the other, even though their arguments
        /// have the same shape.
        /// </summary>
        public event System.EventHandler<GetChangeDetailCompletedEventArgs> GetChangeDetailCompleted;
        
        public event System.EventHandler<GetChangeDetail1CompletedEventArgs> GetChangeDetail1Completed;
        
        public event System.EventHandler<GetChangeLogByTripGuidsCompletedEventArgs> GetChangeLogByTripGuidsCompleted;
        
        public event System.EventHandler<GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs> GetRunIdsForFundingSourceAndDateRangeCompleted;
        
        public event System.EventHandler<GetDispatchMessagesCompletedEventArgs> GetDispatchMessagesCompleted;
        
        public event System.EventHandler<CopyChangeLogToChangeLog1CompletedEventArgs> CopyChangeLogToChangeLog1Completed;
        
        public event System.EventHandler<ImportLogisticareTripsCompletedEventArgs> ImportLogisticareTripsCompleted;
        
        public event System.EventHandler<InsertOrUpdateLogisticareCustomersCompletedEventArgs> InsertOrUpdateLogisticareCustomersCompleted;
        
        public event System.EventHandler<InsertOrUpdateLogisticareCustomerCompletedEventArgs> InsertOrUpdateLogisticareCustomerCompleted;
        
        public event System.EventHandler<InsertOrUpdateFundingSourceCompletedEventArgs> InsertOrUpdateFundingSourceCompleted;
        
        public event System.EventHandler<UploadLogisticareTripCompletedEventArgs> UploadLogisticareTripCompleted;
        
        public event System.EventHandler<NumTripCountedAgainstAuthCompletedEventArgs> NumTripCountedAgainstAuthCompleted;
        
        public event System.EventHandler<GetTempateScheduleCompletedEventArgs> GetTempateScheduleCompleted;
        
        public event System.EventHandler<GetTempateScheduleNewCompletedEventArgs> GetTempateScheduleNewCompleted;
        
        public event System.EventHandler<GetTripAuthReportItemsCompletedEventArgs> GetTripAuthReportItemsCompleted;
        
        public event System.EventHandler<GetUnauthorizedTripsForAuthCompletedEventArgs> GetUnauthorizedTripsForAuthCompleted;
        
        public event System.EventHandler<GetSpecificTripCompletedEventArgs> GetSpecificTripCompleted;
        
        public event System.EventHandler<GetSpecificTripsCompletedEventArgs> GetSpecificTripsCompleted;
        
        public event System.EventHandler<GetUnauthorizedTripsForAuthsCompletedEventArgs> GetUnauthorizedTripsForAuthsCompleted;
        
        public event System.EventHandler<ChangeTripAuthCompletedEventArgs> ChangeTripAuthCompleted;
        
        public event System.EventHandler<GetOTPStatsCompletedEventArgs> GetOTPStatsCompleted;
        
        public event System.EventHandler<GetOTPHourMetricTripsCompletedEventArgs> GetOTPHourMetricTripsCompleted;
        
        /// <summary>
        /// Events typed with plain AsyncCompletedEventArgs carry only Error, Cancelled and
        /// UserState, with no result value for the handler to read.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddAddressExcludeCompleted;
        
        public event System.EventHandler<GetDistinctCalendarTripLocationsCompletedEventArgs> GetDistinctCalendarTripLocationsCompleted;
        
        public event System.EventHandler<RescheduleCalendarTripsForLocationCompletedEventArgs> RescheduleCalendarTripsForLocationCompleted;
        
        public event System.EventHandler<GetVehicleLoginCountsCompletedEventArgs> GetVehicleLoginCountsCompleted;
        
        public event System.EventHandler<GetVehicleLoginCountDetailCompletedEventArgs> GetVehicleLoginCountDetailCompleted;
        
        public event System.EventHandler<GetChargeInfoForFundingSourceBillingItemCompletedEventArgs> GetChargeInfoForFundingSourceBillingItemCompleted;
        
        public event System.EventHandler<QuickGetOrAddFundingSourceByNameCompletedEventArgs> QuickGetOrAddFundingSourceByNameCompleted;
        
        public event System.EventHandler<DoMTMImportCompletedEventArgs> DoMTMImportCompleted;
        
        public event System.EventHandler<CheckTripAuthForDateCompletedEventArgs> CheckTripAuthForDateCompleted;
        
        public event System.EventHandler<UpdateRunFromTimeCompletedEventArgs> UpdateRunFromTimeCompleted;
        
        public event System.EventHandler<UpdateRunToTimeCompletedEventArgs> UpdateRunToTimeCompleted;
        
        public event System.EventHandler<CancelRunUnscheduleTripsCompletedEventArgs> CancelRunUnscheduleTripsCompleted;
        
        public event System.EventHandler<GetColDefsCompletedEventArgs> GetColDefsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveColDefsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteColDefsForEmployeeCompleted;
        
        public event System.EventHandler<GetDriverSchedulesCompletedEventArgs> GetDriverSchedulesCompleted;
        
        public event System.EventHandler<EmailClientErrorCompletedEventArgs> EmailClientErrorCompleted;
        
        public event System.EventHandler<GetLastPingForVehicleCompletedEventArgs> GetLastPingForVehicleCompleted;
        
        public event System.EventHandler<SaveTripSheetDefCompletedEventArgs> SaveTripSheetDefCompleted;
        
        public event System.EventHandler<GetTripSheetDefsCompletedEventArgs> GetTripSheetDefsCompleted;
        
        public event System.EventHandler<GetBrokerageFundingSourcesCompletedEventArgs> GetBrokerageFundingSourcesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetBrokerageFundingSourceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateTripChargesForFundingSourceCompleted;
        
        public event System.EventHandler<SaveEmployeeImageCompletedEventArgs> SaveEmployeeImageCompleted;
        
        public event System.EventHandler<SaveVehicleImageCompletedEventArgs> SaveVehicleImageCompleted;
        
        public event System.EventHandler<GoogleAddressMatchCompletedEventArgs> GoogleAddressMatchCompleted;
        
        public event System.EventHandler<GoogleReverseGeocodeCompletedEventArgs> GoogleReverseGeocodeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteZipCodeGroupCompleted;
        
        public event System.EventHandler<GetZipCodeGroupsCompletedEventArgs> GetZipCodeGroupsCompleted;
        
        public event System.EventHandler<SaveZipCodeGroupCompletedEventArgs> SaveZipCodeGroupCompleted;
        
        public event System.EventHandler<GetZipInfoCompletedEventArgs> GetZipInfoCompleted;
        
        public event System.EventHandler<GetEmployeeBreakMinutesCompletedEventArgs> GetEmployeeBreakMinutesCompleted;
        
        public event System.EventHandler<DownloadFileCompletedEventArgs> DownloadFileCompleted;
        
        public event System.EventHandler<GetCustomerByClientCodeCompletedEventArgs> GetCustomerByClientCodeCompleted;
        
        public event System.EventHandler<GetCustomerByCustomerIdCompletedEventArgs> GetCustomerByCustomerIdCompleted;
        
        public event System.EventHandler<GetAuthInfoCompletedEventArgs> GetAuthInfoCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SyncCalendarChargesCompleted;
        
        public event System.EventHandler<GetBatchSchScriptsCompletedEventArgs> GetBatchSchScriptsCompleted;
        
        public event System.EventHandler<DeleteBatchScheduleScriptCompletedEventArgs> DeleteBatchScheduleScriptCompleted;
        
        public event System.EventHandler<InsertUpdateBatchScheduleScriptCompletedEventArgs> InsertUpdateBatchScheduleScriptCompleted;
        
        public event System.EventHandler<SendMessageToSpecificVersionCompletedEventArgs> SendMessageToSpecificVersionCompleted;
        
        public event System.EventHandler<GetMobileVesionsStatsForDateCompletedEventArgs> GetMobileVesionsStatsForDateCompleted;
        
        public event System.EventHandler<GetRunDistanceBasedOnGPSCompletedEventArgs> GetRunDistanceBasedOnGPSCompleted;
        
        public event System.EventHandler<UpdateRunPullinPulloutCompletedEventArgs> UpdateRunPullinPulloutCompleted;
        
        public event System.EventHandler<GetUnperformedRunsCompletedEventArgs> GetUnperformedRunsCompleted;
        
        public event System.EventHandler<GetEmployeeTimeByDateCompletedEventArgs> GetEmployeeTimeByDateCompleted;
        
        public event System.EventHandler<GetCustomImportDefsCompletedEventArgs> GetCustomImportDefsCompleted;
        
        public event System.EventHandler<DeleteCustomImportDefCompletedEventArgs> DeleteCustomImportDefCompleted;
        
        public event System.EventHandler<UpdateCustomTripSheetDefCompletedEventArgs> UpdateCustomTripSheetDefCompleted;
        
        public event System.EventHandler<AddNewCustomTripSheetDefCompletedEventArgs> AddNewCustomTripSheetDefCompleted;
        
        public event System.EventHandler<GetZipInfoByStateCompletedEventArgs> GetZipInfoByStateCompleted;
        
        public event System.EventHandler<GetZipCodeStatesCompletedEventArgs> GetZipCodeStatesCompleted;
        
        public event System.EventHandler<GetKPIForDateCompletedEventArgs> GetKPIForDateCompleted;
        
        public event System.EventHandler<GetEmployeeSignaturesCompletedEventArgs> GetEmployeeSignaturesCompleted;
        
        public event System.EventHandler<GetLogisticareCompletedTripsCompletedEventArgs> GetLogisticareCompletedTripsCompleted;
        
        public event System.EventHandler<InsertBreakCompletedEventArgs> InsertBreakCompleted;
        
        public event System.EventHandler<ChangeTripCustomerIdCompletedEventArgs> ChangeTripCustomerIdCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateRunChargesCompleted;
        
        public event System.EventHandler<GetNotifyPreviewCompletedEventArgs> GetNotifyPreviewCompleted;
        
        public event System.EventHandler<SendAllTestNotificationsCompletedEventArgs> SendAllTestNotificationsCompleted;
        
        public event System.EventHandler<UpdateCustomersNotificationSettingCompletedEventArgs> UpdateCustomersNotificationSettingCompleted;
        
        public event System.EventHandler<ProcessNextDayNotificationsByCustomersCompletedEventArgs> ProcessNextDayNotificationsByCustomersCompleted;
        
        public event System.EventHandler<GetAllTSNotificationLogCompletedEventArgs> GetAllTSNotificationLogCompleted;
        
        public event System.EventHandler<GetDaysTSNotificationLogByDateCompletedEventArgs> GetDaysTSNotificationLogByDateCompleted;
        
        public event System.EventHandler<GetPriorDayNotificationsCompletedEventArgs> GetPriorDayNotificationsCompleted;
        
        public event System.EventHandler<GetAllPriorDayNotificationsCompletedEventArgs> GetAllPriorDayNotificationsCompleted;
        
        public event System.EventHandler<GetNotificationTemplatesCompletedEventArgs> GetNotificationTemplatesCompleted;
        
        public event System.EventHandler<UpdateNotificationTemplateCompletedEventArgs> UpdateNotificationTemplateCompleted;
        
        public event System.EventHandler<GetAllTwilioNumbersCompletedEventArgs> GetAllTwilioNumbersCompleted;
        
        public event System.EventHandler<GetSmsUsageByClientCompletedEventArgs> GetSmsUsageByClientCompleted;
        
        public event System.EventHandler<GetSmsUsagePerPhoneNumberCompletedEventArgs> GetSmsUsagePerPhoneNumberCompleted;
        
        public event System.EventHandler<GetNotificationSchedulesCompletedEventArgs> GetNotificationSchedulesCompleted;
        
        public event System.EventHandler<UpdateNotificationScheduleCompletedEventArgs> UpdateNotificationScheduleCompleted;
        
        public event System.EventHandler<DeleteNotificationTemplateCompletedEventArgs> DeleteNotificationTemplateCompleted;
        
        public event System.EventHandler<UpdateTripNotificationStatusCompletedEventArgs> UpdateTripNotificationStatusCompleted;
        
        public event System.EventHandler<SendTestFacilityEmailsCompletedEventArgs> SendTestFacilityEmailsCompleted;
        
        public event System.EventHandler<SendFacilityEmailsCompletedEventArgs> SendFacilityEmailsCompleted;
        
        public event System.EventHandler<GetRunStatsCompletedEventArgs> GetRunStatsCompleted;
        
        public event System.EventHandler<GetSettingsChangeDetailCompletedEventArgs> GetSettingsChangeDetailCompleted;
        
        public event System.EventHandler<SaveUserAPIClientMapCompletedEventArgs> SaveUserAPIClientMapCompleted;
        
        public event System.EventHandler<GetUserAPIClientMapCompletedEventArgs> GetUserAPIClientMapCompleted;
        
        public event System.EventHandler<IsRunTodayAndPulledOutCompletedEventArgs> IsRunTodayAndPulledOutCompleted;
        
        public event System.EventHandler<SendScheduledNotificationsCompletedEventArgs> SendScheduledNotificationsCompleted;
        
        public event System.EventHandler<SaveTripBillingHistoryCompletedEventArgs> SaveTripBillingHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CopyCalendarTripChargesForDateRangeCompleted;
        
        public event System.EventHandler<GetNEmployeeLiteByIdCompletedEventArgs> GetNEmployeeLiteByIdCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteReportDefCompleted;
        
        public event System.EventHandler<HowManyFutureCalendarTripsScheduledCompletedEventArgs> HowManyFutureCalendarTripsScheduledCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetModivCareStartDateCompleted;
        
        public event System.EventHandler<GetModivCareStartDateCompletedEventArgs> GetModivCareStartDateCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the reply arrives; base.Channel yields the channel
        /// ClientBase manages for this instance, and faults or communication failures surface here
        /// as exceptions thrown to the caller.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NorvaRel.Report1Trip> GetReport1Trips(int svClientId, string forDate) {
            // The service receives svClientId and forDate exactly as given; forDate is a string,
            // so any parsing or format checks happen on the service side, not in this proxy.
            return base.Channel.GetReport1Trips(svClientId, forDate);
        }
        
        /// <summary>
        /// Starts the call and returns at once; the callback runs when the reply is ready, and it
        /// may run on a different thread from the caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReport1Trips(int svClientId, string forDate, System.AsyncCallback callback, object asyncState) {
            // asyncState is not read by the proxy; it returns on the IAsyncResult so the callback
            // can recover its own context.
            return base.Channel.BeginGetReport1Trips(svClientId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetReport1Trips; it waits if the call has not
        /// finished, and errors from the remote call are thrown here rather than from Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<NorvaRel.Report1Trip> EndGetReport1Trips(System.IAsyncResult result) {
            // Also called by OnEndGetReport1Trips, so the event path and the Begin/End path share
            // this single place where results and errors come out of the channel.
            return base.Channel.EndGetReport1Trips(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in GetReport1TripsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetReport1Trips(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 holds svClientId as a boxed int; the unboxing cast succeeds because the
            // array was filled from an int parameter, and would throw if another type were placed
            // there.
            int svClientId = ((int)(inValues[0]));
            // Index 1 is forDate; a null string stays null through this cast.
            string forDate = ((string)(inValues[1]));
            // Passing callback and asyncState on unchanged lets ClientBase learn when the call
            // finishes and then run OnEndGetReport1Trips.
            return this.BeginGetReport1Trips(svClientId, forDate, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the channel call completes; what it returns becomes the Results array of the
        /// completion args handed to OnGetReport1TripsCompleted.
        /// </summary>
        private object[] OnEndGetReport1Trips(System.IAsyncResult result) {
            // If the remote call failed, EndGetReport1Trips throws here, and ClientBase records
            // that exception as the Error of the completion args instead of letting it reach the
            // caller.
            System.Collections.ObjectModel.ObservableCollection<NorvaRel.Report1Trip> retVal = this.EndGetReport1Trips(result);
            // The array has exactly one element, the returned collection, which
            // GetReport1TripsCompletedEventArgs receives through e.Results.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback given to InvokeAsync, posted through the synchronization
        /// context ClientBase captured when the call started, so in a UI application handlers run
        /// on the UI thread.
        /// </summary>
        private void OnGetReport1TripsCompleted(object state) {
            // With no handler attached the completion is dropped: neither the result nor an error
            // is reported anywhere.
            if ((this.GetReport1TripsCompleted != null)) {
                // ClientBase passes its InvokeAsyncCompletedEventArgs as the state object, which
                // is why this cast holds; it holds the results array, error, cancellation flag and
                // user state.
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                // A failed call reaches handlers only through Error on these args, never as an
                // exception at the GetReport1TripsAsync call site.
                this.GetReport1TripsCompleted(this, new GetReport1TripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell concurrent calls made through this
        /// overload apart by UserState.
        /// </summary>
        public void GetReport1TripsAsync(int svClientId, string forDate) {
            // Forwards to the overload below, so both overloads share one code path.
            this.GetReport1TripsAsync(svClientId, forDate, null);
        }
        
        /// <summary>
        /// Returns without waiting; the outcome, including any error, arrives only through
        /// GetReport1TripsCompleted, and userState comes back unchanged as UserState in that event.
        /// </summary>
        public void GetReport1TripsAsync(int svClientId, string forDate, object userState) {
            // The three delegates are built on the first call and reused by later calls on this
            // instance, so repeated calls allocate no new delegates.
            if ((this.onBeginGetReport1TripsDelegate == null)) {
                this.onBeginGetReport1TripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetReport1Trips);
            }
            // The end delegate unwraps the reply into the object array that InvokeAsync passes on
            // to the completion step.
            if ((this.onEndGetReport1TripsDelegate == null)) {
                this.onEndGetReport1TripsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetReport1Trips);
            }
            // The completion delegate is a SendOrPostCallback because ClientBase posts completion
            // through the synchronization context, not by calling it directly on the I/O thread.
            if ((this.onGetReport1TripsCompletedDelegate == null)) {
                this.onGetReport1TripsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReport1TripsCompleted);
            }
            // The order in this array sets the indices OnBeginGetReport1Trips reads: with
            // svClientId 7, inValues[0] is a boxed 7 and inValues[1] is forDate, so reordering
            // here without changing that helper breaks the casts.
            base.InvokeAsync(this.onBeginGetReport1TripsDelegate, new object[] {
                        svClientId,
                        forDate}, this.onEndGetReport1TripsDelegate, this.onGetReport1TripsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Seven arguments travel to the service; objectGuid is nullable, so callers can leave it
        /// unset and rely on objectId or fallbackRowKeyId, whatever the service does with them.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeDetail(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId) {
            return base.Channel.GetChangeDetail(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId);
        }
        
        /// <summary>
        /// Begin half of GetChangeDetail; takes the same seven arguments plus callback and
        /// asyncState, and EndGetChangeDetail must be called with the IAsyncResult it returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChangeDetail(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChangeDetail(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion if needed, returns the change log collection, and rethrows any
        /// failure of the remote call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeDetail(System.IAsyncResult result) {
            return base.Channel.EndGetChangeDetail(result);
        }
        
        /// <summary>
        /// Unpacks the seven-element array from GetChangeDetailAsync; each index must match that
        /// method's array order.
        /// </summary>
        private System.IAsyncResult OnBeginGetChangeDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string sFromDate = ((string)(inValues[1]));
            string sToDate = ((string)(inValues[2]));
            // Index 3 holds a boxed ETableName, because the array is filled from the enum-typed
            // tableName parameter.
            SVModel.ChangeLog.ETableName tableName = ((SVModel.ChangeLog.ETableName)(inValues[3]));
            int objectId = ((int)(inValues[4]));
            // When objectGuid was null, the array holds null, and casting null to Nullable<Guid>
            // yields an empty nullable without throwing; a set Guid unboxes with HasValue true.
            System.Nullable<System.Guid> objectGuid = ((System.Nullable<System.Guid>)(inValues[5]));
            string fallbackRowKeyId = ((string)(inValues[6]));
            // All seven values go to BeginGetChangeDetail in their declared order, with
            // ClientBase's callback and state passed on.
            return this.BeginGetChangeDetail(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection as the single element of the results array read by
        /// GetChangeDetailCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetChangeDetail(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> retVal = this.EndGetChangeDetail(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same delivery as the other completion helpers: posted through the captured context,
        /// skipped when no handler is attached, and errors given to handlers through Error.
        /// </summary>
        private void OnGetChangeDetailCompleted(object state) {
            if ((this.GetChangeDetailCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChangeDetailCompleted(this, new GetChangeDetailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload; forwards all seven arguments in order to the overload below.
        /// </summary>
        public void GetChangeDetailAsync(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId) {
            this.GetChangeDetailAsync(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, null);
        }
        
        /// <summary>
        /// Builds its three delegates once per instance, then queues the call and returns without
        /// waiting for the service.
        /// </summary>
        public void GetChangeDetailAsync(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, object userState) {
            if ((this.onBeginGetChangeDetailDelegate == null)) {
                this.onBeginGetChangeDetailDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetChangeDetail);
            }
            if ((this.onEndGetChangeDetailDelegate == null)) {
                this.onEndGetChangeDetailDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetChangeDetail);
            }
            if ((this.onGetChangeDetailCompletedDelegate == null)) {
                this.onGetChangeDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChangeDetailCompleted);
            }
            // Seven values in parameter order; adding, removing or reordering a parameter means
            // changing the indices in OnBeginGetChangeDetail to match.
            base.InvokeAsync(this.onBeginGetChangeDetailDelegate, new object[] {
                        svClientId,
                        sFromDate,
                        sToDate,
                        tableName,
                        objectId,
                        objectGuid,
                        fallbackRowKeyId}, this.onEndGetChangeDetailDelegate, this.onGetChangeDetailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same parameter list and return type as GetChangeDetail but calls a different contract
        /// operation, GetChangeDetail1, with its own Begin/End pair, delegates and event.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeDetail1(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId) {
            return base.Channel.GetChangeDetail1(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId);
        }
        
        /// <summary>
        /// Begin half of GetChangeDetail1; its IAsyncResult must go to EndGetChangeDetail1, not
        /// EndGetChangeDetail, since the two are separate channel operations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChangeDetail1(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChangeDetail1(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeDetail1(System.IAsyncResult result) {
            return base.Channel.EndGetChangeDetail1(result);
        }
        
        /// <summary>
        /// Same seven-index layout as OnBeginGetChangeDetail, including the enum at index 3 and the
        /// nullable Guid at index 5, but it must stay in step with GetChangeDetail1Async's array.
        /// </summary>
        private System.IAsyncResult OnBeginGetChangeDetail1(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string sFromDate = ((string)(inValues[1]));
            string sToDate = ((string)(inValues[2]));
            SVModel.ChangeLog.ETableName tableName = ((SVModel.ChangeLog.ETableName)(inValues[3]));
            int objectId = ((int)(inValues[4]));
            System.Nullable<System.Guid> objectGuid = ((System.Nullable<System.Guid>)(inValues[5]));
            string fallbackRowKeyId = ((string)(inValues[6]));
            return this.BeginGetChangeDetail1(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, callback, asyncState);
        }
        
        private object[] OnEndGetChangeDetail1(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> retVal = this.EndGetChangeDetail1(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetChangeDetail1Completed only; subscribers to GetChangeDetailCompleted are not
        /// notified for this operation.
        /// </summary>
        private void OnGetChangeDetail1Completed(object state) {
            if ((this.GetChangeDetail1Completed != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChangeDetail1Completed(this, new GetChangeDetail1CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload of GetChangeDetail1Async.
        /// </summary>
        public void GetChangeDetail1Async(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId) {
            this.GetChangeDetail1Async(svClientId, sFromDate, sToDate, tableName, objectId, objectGuid, fallbackRowKeyId, null);
        }
        
        /// <summary>
        /// Uses its own delegate fields, so a GetChangeDetail call in flight and a GetChangeDetail1
        /// call in flight each complete through their own helpers.
        /// </summary>
        public void GetChangeDetail1Async(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, object userState) {
            if ((this.onBeginGetChangeDetail1Delegate == null)) {
                this.onBeginGetChangeDetail1Delegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetChangeDetail1);
            }
            if ((this.onEndGetChangeDetail1Delegate == null)) {
                this.onEndGetChangeDetail1Delegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetChangeDetail1);
            }
            if ((this.onGetChangeDetail1CompletedDelegate == null)) {
                this.onGetChangeDetail1CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChangeDetail1Completed);
            }
            // Array order here sets the indices that OnBeginGetChangeDetail1 reads.
            base.InvokeAsync(this.onBeginGetChangeDetail1Delegate, new object[] {
                        svClientId,
                        sFromDate,
                        sToDate,
                        tableName,
                        objectId,
                        objectGuid,
                        fallbackRowKeyId}, this.onEndGetChangeDetail1Delegate, this.onGetChangeDetail1CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the trip Guid collection with the date-time strings; the collection is serialized
        /// into the request, and whatever the service does with an empty or null collection is
        /// decided there.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeLogByTripGuids(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids) {
            return base.Channel.GetChangeLogByTripGuids(svClientId, sFromDateTime, sToDateTime, tripGuids);
        }
        
        /// <summary>
        /// Begin half of GetChangeLogByTripGuids; tripGuids is passed by reference to the channel
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChangeLogByTripGuids(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChangeLogByTripGuids(svClientId, sFromDateTime, sToDateTime, tripGuids, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the change log entries for the finished call and rethrows any remote failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeLogByTripGuids(System.IAsyncResult result) {
            return base.Channel.EndGetChangeLogByTripGuids(result);
        }
        
        /// <summary>
        /// Reads the four positional values that GetChangeLogByTripGuidsAsync packed, in that
        /// method's order.
        /// </summary>
        private System.IAsyncResult OnBeginGetChangeLogByTripGuids(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int svClientId = ((int)(inValues[0]));
            string sFromDateTime = ((string)(inValues[1]));
            string sToDateTime = ((string)(inValues[2]));
            // The cast accepts null, so a null tripGuids passes through to
            // BeginGetChangeLogByTripGuids unchanged.
            System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids = ((System.Collections.ObjectModel.ObservableCollection<System.Guid>)(inValues[3]));
            return this.BeginGetChangeLogByTripGuids(svClientId, sFromDateTime, sToDateTime, tripGuids, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array, which GetChangeLogByTripGuidsCompletedEventArgs receives
        /// through e.Results.
        /// </summary>
        private object[] OnEndGetChangeLogByTripGuids(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> retVal = this.EndGetChangeLogByTripGuids(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs after the call completes; a failed call shows up as Error on the event args, and
        /// nothing runs when no handler is attached.
        /// </summary>
        private void OnGetChangeLogByTripGuidsCompleted(object state) {
            if ((this.GetChangeLogByTripGuidsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChangeLogByTripGuidsCompleted(this, new GetChangeLogByTripGuidsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload; forwards the four arguments in order.
        /// </summary>
        public void GetChangeLogByTripGuidsAsync(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids) {
            this.GetChangeLogByTripGuidsAsync(svClientId, sFromDateTime, sToDateTime, tripGuids, null);
        }
        
        /// <summary>
        /// Lazily creates and caches this operation's three delegates, then queues the call through
        /// InvokeAsync.
        /// </summary>
        public void GetChangeLogByTripGuidsAsync(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, object userState) {
            if ((this.onBeginGetChangeLogByTripGuidsDelegate == null)) {
                this.onBeginGetChangeLogByTripGuidsDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetChangeLogByTripGuids);
            }
            if ((this.onEndGetChangeLogByTripGuidsDelegate == null)) {
                this.onEndGetChangeLogByTripGuidsDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetChangeLogByTripGuids);
            }
            if ((this.onGetChangeLogByTripGuidsCompletedDelegate == null)) {
                this.onGetChangeLogByTripGuidsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChangeLogByTripGuidsCompleted);
            }
            // Indices 0 to 3 here must match the reads in OnBeginGetChangeLogByTripGuids; the
            // collection is stored by reference, not copied.
            base.InvokeAsync(this.onBeginGetChangeLogByTripGuidsDelegate, new object[] {
                        svClientId,
                        sFromDateTime,
                        sToDateTime,
                        tripGuids}, this.onEndGetChangeLogByTripGuidsDelegate, this.onGetChangeLogByTripGuidsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Besides the returned run ids, the reply fills two out parameters: the funding source
        /// billing items and an error message string, so callers should read errorMsg as well as
        /// the return value.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate) {
            // Out arguments are assigned from the service reply when this channel call returns.
            return base.Channel.GetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, svClientId, fundingSourceIds, fromDate, toDate);
        }
        
        /// <summary>
        /// Takes only the input arguments; the out values are not available until
        /// EndGetRunIdsForFundingSourceAndDateRange is called.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRunIdsForFundingSourceAndDateRange(int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunIdsForFundingSourceAndDateRange(svClientId, fundingSourceIds, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// Gives back both out values and the run ids from the finished call; it waits if the call
        /// is still running and rethrows any remote failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<int> EndGetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, System.IAsyncResult result) {
            // The out parameters are passed straight to the channel's End method, which assigns
            // them from the reply tied to this IAsyncResult.
            return base.Channel.EndGetRunIdsForFundingSourceAndDateRange(out fundingSourceBillingItems, out errorMsg, result);
        }
    }
}
