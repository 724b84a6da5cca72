namespace CymeVel.SVServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginRevokeBrokerAPIKeyDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndRevokeBrokerAPIKeyDelegate;
        
        private System.Threading.SendOrPostCallback onRevokeBrokerAPIKeyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCirculationCancelReasonsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCirculationCancelReasonsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCirculationCancelReasonsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCirculationRejectReasonsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCirculationRejectReasonsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCirculationRejectReasonsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCancelCirculationTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCancelCirculationTripsDelegate;
        
        private System.Threading.SendOrPostCallback onCancelCirculationTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGenerateUrlDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGenerateUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendSimpleSMSDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendSimpleSMSDelegate;
        
        private System.Threading.SendOrPostCallback onSendSimpleSMSCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddApiImportAdjustmentFundingSourceBillingItemsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddApiImportAdjustmentFundingSourceBillingItemsDelegate;
        
        private System.Threading.SendOrPostCallback onAddApiImportAdjustmentFundingSourceBillingItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddUpdateMtmBrokerageApiKeyDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddUpdateMtmBrokerageApiKeyDelegate;
        
        private System.Threading.SendOrPostCallback onAddUpdateMtmBrokerageApiKeyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetMtmTurnBackReasonsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetMtmTurnBackReasonsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMtmTurnBackReasonsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendMtmTurnbackDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendMtmTurnbackDelegate;
        
        private System.Threading.SendOrPostCallback onSendMtmTurnbackCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendTurnbackDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendTurnbackDelegate;
        
        private System.Threading.SendOrPostCallback onSendTurnbackCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginTriggerWebhooksForWillCallChangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndTriggerWebhooksForWillCallChangeDelegate;
        
        private System.Threading.SendOrPostCallback onTriggerWebhooksForWillCallChangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendLogisticareRideReceiptsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendLogisticareRideReceiptsDelegate;
        
        private System.Threading.SendOrPostCallback onSendLogisticareRideReceiptsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetBrokeragesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetBrokeragesDelegate;
        
        private System.Threading.SendOrPostCallback onGetBrokeragesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllBrokerageSpaceTypesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllBrokerageSpaceTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllBrokerageSpaceTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetBrokerageSpaceTypesForSelectedBrokerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetBrokerageSpaceTypesForSelectedBrokerDelegate;
        
        private System.Threading.SendOrPostCallback onGetBrokerageSpaceTypesForSelectedBrokerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllMTMProviderIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllMTMProviderIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllMTMProviderIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginRevokeBrokerDSADelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndRevokeBrokerDSADelegate;
        
        private System.Threading.SendOrPostCallback onRevokeBrokerDSACompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetIncomingApiTripChangesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetIncomingApiTripChangesDelegate;
        
        private System.Threading.SendOrPostCallback onGetIncomingApiTripChangesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateAcceptanceForApiTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateAcceptanceForApiTripDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAcceptanceForApiTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateAcceptanceForApiTripListDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateAcceptanceForApiTripListDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAcceptanceForApiTripListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetVehicleForMDCLoginDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetVehicleForMDCLoginDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleForMDCLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSyncMTMTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSyncMTMTripsDelegate;
        
        private System.Threading.SendOrPostCallback onSyncMTMTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetNumberOfTripsFromMTMMessageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetNumberOfTripsFromMTMMessageDelegate;
        
        private System.Threading.SendOrPostCallback onGetNumberOfTripsFromMTMMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetNumberOfTripsFromMTMMessageForOneDayDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetNumberOfTripsFromMTMMessageForOneDayDelegate;
        
        private System.Threading.SendOrPostCallback onGetNumberOfTripsFromMTMMessageForOneDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateWillCallStatusDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateWillCallStatusDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateWillCallStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCheckIfSpaceTypeIsBeingUsedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCheckIfSpaceTypeIsBeingUsedDelegate;
        
        private System.Threading.SendOrPostCallback onCheckIfSpaceTypeIsBeingUsedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCheckIfFundingSourceIsBeingUsedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCheckIfFundingSourceIsBeingUsedDelegate;
        
        private System.Threading.SendOrPostCallback onCheckIfFundingSourceIsBeingUsedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCreateBulkTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCreateBulkTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onCreateBulkTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllEmployeeBrokerSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllEmployeeBrokerSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllEmployeeBrokerSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllEmployeeBrokerSettingsForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllEmployeeBrokerSettingsForClientDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllEmployeeBrokerSettingsForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginBatchAddUpdateEmployeeBrokerSettingsForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndBatchAddUpdateEmployeeBrokerSettingsForClientDelegate;
        
        private System.Threading.SendOrPostCallback onBatchAddUpdateEmployeeBrokerSettingsForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddOrUpdateEmployeeBrokerSettingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddOrUpdateEmployeeBrokerSettingDelegate;
        
        private System.Threading.SendOrPostCallback onAddOrUpdateEmployeeBrokerSettingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllVehicleBrokerSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllVehicleBrokerSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllVehicleBrokerSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllVehicleBrokerSettingsForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllVehicleBrokerSettingsForClientDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllVehicleBrokerSettingsForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginBatchAddUpdateVehicleBrokerSettingsForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndBatchAddUpdateVehicleBrokerSettingsForClientDelegate;
        
        private System.Threading.SendOrPostCallback onBatchAddUpdateVehicleBrokerSettingsForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddOrUpdateVehicleBrokerSettingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddOrUpdateVehicleBrokerSettingDelegate;
        
        private System.Threading.SendOrPostCallback onAddOrUpdateVehicleBrokerSettingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetWebhookCallResultsByTripGuidDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetWebhookCallResultsByTripGuidDelegate;
        
        private System.Threading.SendOrPostCallback onGetWebhookCallResultsByTripGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginBulkAddTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndBulkAddTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onBulkAddTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginBatchSendLogisticareRideReceiptsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndBatchSendLogisticareRideReceiptsDelegate;
        
        private System.Threading.SendOrPostCallback onBatchSendLogisticareRideReceiptsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetClientAgreementsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetClientAgreementsDelegate;
        
        private System.Threading.SendOrPostCallback onGetClientAgreementsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAcceptAgreementDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAcceptAgreementDelegate;
        
        private System.Threading.SendOrPostCallback onAcceptAgreementCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdatePricingForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdatePricingForClientDelegate;
        
        private System.Threading.SendOrPostCallback onUpdatePricingForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendMailUsingSendGridDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendMailUsingSendGridDelegate;
        
        private System.Threading.SendOrPostCallback onSendMailUsingSendGridCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSavePDFToBlobStorageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSavePDFToBlobStorageDelegate;
        
        private System.Threading.SendOrPostCallback onSavePDFToBlobStorageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetChangeLogForSpaceTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetChangeLogForSpaceTypeDelegate;
        
        private System.Threading.SendOrPostCallback onGetChangeLogForSpaceTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetClientBillingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetClientBillingDelegate;
        
        private System.Threading.SendOrPostCallback onGetClientBillingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateClientBillingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateClientBillingDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateClientBillingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetDriverNoShowReasonsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetDriverNoShowReasonsDelegate;
        
        private System.Threading.SendOrPostCallback onGetDriverNoShowReasonsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddDriverNoShowReasonDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddDriverNoShowReasonDelegate;
        
        private System.Threading.SendOrPostCallback onAddDriverNoShowReasonCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateDriverNoShowReasonDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateDriverNoShowReasonDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateDriverNoShowReasonCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteDriverNoShowReasonDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteDriverNoShowReasonDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDriverNoShowReasonCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRedirectUrlForNotificationsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRedirectUrlForNotificationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRedirectUrlForNotificationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRedirectUrlForAnyPageInWebAppDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRedirectUrlForAnyPageInWebAppDelegate;
        
        private System.Threading.SendOrPostCallback onGetRedirectUrlForAnyPageInWebAppCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginBatchSendRideReceiptsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndBatchSendRideReceiptsDelegate;
        
        private System.Threading.SendOrPostCallback onBatchSendRideReceiptsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRequiresIdScanFromBrokeragesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRequiresIdScanFromBrokeragesDelegate;
        
        private System.Threading.SendOrPostCallback onGetRequiresIdScanFromBrokeragesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetMASDriverAndVehicleIdDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetMASDriverAndVehicleIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetMASDriverAndVehicleIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginArriveEventDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndArriveEventDelegate;
        
        private System.Threading.SendOrPostCallback onArriveEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginPeformEventDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndPeformEventDelegate;
        
        private System.Threading.SendOrPostCallback onPeformEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRunDelegate;
        
        private System.Threading.SendOrPostCallback onGetRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRunsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRunsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRunsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchTripsAsSchDayWithStrokesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchTripsAsSchDayWithStrokesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchTripsAsSchDayWithStrokesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetChangedTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetChangedTripsDelegate;
        
        private System.Threading.SendOrPostCallback onGetChangedTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetChangedCustomersDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetChangedCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onGetChangedCustomersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLastGPSPingsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLastGPSPingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLastGPSPingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripsForDateAndFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripsForDateAndFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripsForDateAndFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchTripsForCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchTripsForCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchTripsForCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetIdsForCustomersWithTripsInDateRangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetIdsForCustomersWithTripsInDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onGetIdsForCustomersWithTripsInDateRangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddTripOtherDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddTripOtherDelegate;
        
        private System.Threading.SendOrPostCallback onAddTripOtherCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteTripOtherDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteTripOtherDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTripOtherCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateTripOtherDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateTripOtherDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTripOtherCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripOtherDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripOtherDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripOtherCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetStartupInfoDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetStartupInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetStartupInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTemplateSchedulesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTemplateSchedulesDelegate;
        
        private System.Threading.SendOrPostCallback onGetTemplateSchedulesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTemplateSchedulesNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTemplateSchedulesNewDelegate;
        
        private System.Threading.SendOrPostCallback onGetTemplateSchedulesNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCreateTemplateScheduleNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCreateTemplateScheduleNewDelegate;
        
        private System.Threading.SendOrPostCallback onCreateTemplateScheduleNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteTemplateScheduleNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteTemplateScheduleNewDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTemplateScheduleNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginScheduleFromTemplateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndScheduleFromTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onScheduleFromTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMatchTemplateRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMatchTemplateRunDelegate;
        
        private System.Threading.SendOrPostCallback onMatchTemplateRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMatchTemplateRunNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMatchTemplateRunNewDelegate;
        
        private System.Threading.SendOrPostCallback onMatchTemplateRunNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTemplateScheduleRunIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTemplateScheduleRunIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTemplateScheduleRunIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTemplateScheduleNewRunIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTemplateScheduleNewRunIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTemplateScheduleNewRunIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRunChargesForSpecificRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRunChargesForSpecificRunDelegate;
        
        private System.Threading.SendOrPostCallback onGetRunChargesForSpecificRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRunIdsForFundingSourceAndDateRangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRunIdsForFundingSourceAndDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onGetRunIdsForFundingSourceAndDateRangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMergeCustomersDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMergeCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onMergeCustomersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDriverCancelTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDriverCancelTripDelegate;
        
        private System.Threading.SendOrPostCallback onDriverCancelTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCopyChangeLogToTableStorageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCopyChangeLogToTableStorageDelegate;
        
        private System.Threading.SendOrPostCallback onCopyChangeLogToTableStorageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLocationsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLocationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLocationsWithHintDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLocationsWithHintDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocationsWithHintCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewLocationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewLocationDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteLocationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteLocationDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateLocationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateLocationDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateFutureSuspendedDatesForCalendarTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateFutureSuspendedDatesForCalendarTripDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateFutureSuspendedDatesForCalendarTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetFutureSuspendedDatesForCalendarTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetFutureSuspendedDatesForCalendarTripDelegate;
        
        private System.Threading.SendOrPostCallback onGetFutureSuspendedDatesForCalendarTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCalendarTripsForFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCalendarTripsForFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onGetCalendarTripsForFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLoginLogsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLoginLogsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLoginLogsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLoginLogsForAddressDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLoginLogsForAddressDelegate;
        
        private System.Threading.SendOrPostCallback onGetLoginLogsForAddressCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRemoteIPAddressesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRemoteIPAddressesDelegate;
        
        private System.Threading.SendOrPostCallback onGetRemoteIPAddressesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateRemoteIPAddressDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateRemoteIPAddressDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateRemoteIPAddressCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewTripAutorizationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewTripAutorizationDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewTripAutorizationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateNewTripAutorizationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateNewTripAutorizationDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateNewTripAutorizationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripAuthorizationsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripAuthorizationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripAuthorizationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripAuthorizationsForDateRangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripAuthorizationsForDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripAuthorizationsForDateRangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetPerformedTripsForAuthDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetPerformedTripsForAuthDelegate;
        
        private System.Threading.SendOrPostCallback onGetPerformedTripsForAuthCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteTripAuthDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteTripAuthDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTripAuthCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetUnauthorizedTripsForAuthDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetUnauthorizedTripsForAuthDelegate;
        
        private System.Threading.SendOrPostCallback onGetUnauthorizedTripsForAuthCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateRunOdometerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateRunOdometerDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateRunOdometerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDoBatchClaimDateRangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDoBatchClaimDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onDoBatchClaimDateRangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDoLogisticareBatchClaimForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDoLogisticareBatchClaimForDateDelegate;
        
        private System.Threading.SendOrPostCallback onDoLogisticareBatchClaimForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDoMNConnectBatchClaimForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDoMNConnectBatchClaimForDateDelegate;
        
        private System.Threading.SendOrPostCallback onDoMNConnectBatchClaimForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDoZirmedBatchClaimForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDoZirmedBatchClaimForDateDelegate;
        
        private System.Threading.SendOrPostCallback onDoZirmedBatchClaimForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLogisticareAPIGetTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLogisticareAPIGetTripsDelegate;
        
        private System.Threading.SendOrPostCallback onLogisticareAPIGetTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLogisticareAPIGetTripsIncludeUpdateModeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLogisticareAPIGetTripsIncludeUpdateModeDelegate;
        
        private System.Threading.SendOrPostCallback onLogisticareAPIGetTripsIncludeUpdateModeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLogisticareAPISubmitTripsForPaymentDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLogisticareAPISubmitTripsForPaymentDelegate;
        
        private System.Threading.SendOrPostCallback onLogisticareAPISubmitTripsForPaymentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSETransAPISubmitTripsForPaymentDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSETransAPISubmitTripsForPaymentDelegate;
        
        private System.Threading.SendOrPostCallback onSETransAPISubmitTripsForPaymentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateTripDistanceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateTripDistanceDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTripDistanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetEmployeeValidEmailDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetEmployeeValidEmailDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmployeeValidEmailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetEmployeeAuthorizationDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetEmployeeAuthorizationDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmployeeAuthorizationDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddCalendarTripForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddCalendarTripForDateDelegate;
        
        private System.Threading.SendOrPostCallback onAddCalendarTripForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateCalendarTripForDate2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateCalendarTripForDate2Delegate;
        
        private System.Threading.SendOrPostCallback onUpdateCalendarTripForDate2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCopyCalendarTripChargesToDailyTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCopyCalendarTripChargesToDailyTripsDelegate;
        
        private System.Threading.SendOrPostCallback onCopyCalendarTripChargesToDailyTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchTripsAsSchDayCommonLocationsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchTripsAsSchDayCommonLocationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchTripsAsSchDayCommonLocationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateLogisticareIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateLogisticareIdsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateLogisticareIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateEmployeeBrokerIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateEmployeeBrokerIdsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEmployeeBrokerIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateFieldsForFutureCalendarTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateFieldsForFutureCalendarTripsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateFieldsForFutureCalendarTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginTestQueueDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndTestQueueDelegate;
        
        private System.Threading.SendOrPostCallback onTestQueueCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetFIPSCodesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetFIPSCodesDelegate;
        
        private System.Threading.SendOrPostCallback onGetFIPSCodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateBrkTimesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateBrkTimesDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateBrkTimesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSpaceTypeMappingsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSpaceTypeMappingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpaceTypeMappingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllBrokerageSpaceTypeMappingsForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllBrokerageSpaceTypeMappingsForClientDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllBrokerageSpaceTypeMappingsForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSpaceTypeMappingsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSpaceTypeMappingsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSpaceTypeMappingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteSpaceTypeMappingsForFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteSpaceTypeMappingsForFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSpaceTypeMappingsForFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteAllSpaceTypeMappingsForFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteAllSpaceTypeMappingsForFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteAllSpaceTypeMappingsForFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLogisticarePendingDriverActionsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLogisticarePendingDriverActionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLogisticarePendingDriverActionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteLogisticarePendingDriverActionDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteLogisticarePendingDriverActionDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteLogisticarePendingDriverActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMergeLogisticarePendingDriverExistingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMergeLogisticarePendingDriverExistingDelegate;
        
        private System.Threading.SendOrPostCallback onMergeLogisticarePendingDriverExistingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMergeLogisticarePendingDriverNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMergeLogisticarePendingDriverNewDelegate;
        
        private System.Threading.SendOrPostCallback onMergeLogisticarePendingDriverNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLogisticarePendingVehicleActionsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLogisticarePendingVehicleActionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLogisticarePendingVehicleActionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteLogisticarePendingVehicleActionDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteLogisticarePendingVehicleActionDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteLogisticarePendingVehicleActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMergeLogisticarePendingVehicleExistingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMergeLogisticarePendingVehicleExistingDelegate;
        
        private System.Threading.SendOrPostCallback onMergeLogisticarePendingVehicleExistingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginMergeLogisticarePendingVehicleNewDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndMergeLogisticarePendingVehicleNewDelegate;
        
        private System.Threading.SendOrPostCallback onMergeLogisticarePendingVehicleNewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGenerateBrokerAPIKeyDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGenerateBrokerAPIKeyDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateBrokerAPIKeyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRecurringTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRecurringTripDelegate;
        
        private System.Threading.SendOrPostCallback onGetRecurringTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetHICFTextBoxPositionsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetHICFTextBoxPositionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetHICFTextBoxPositionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateHICFTextBoxPositionsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateHICFTextBoxPositionsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateHICFTextBoxPositionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateHICFTextBoxPositionDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateHICFTextBoxPositionDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateHICFTextBoxPositionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetServiceWorkDaysDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetServiceWorkDaysDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceWorkDaysCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRunByMDCLoginDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRunByMDCLoginDelegate;
        
        private System.Threading.SendOrPostCallback onGetRunByMDCLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetIsTripCancelledDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetIsTripCancelledDelegate;
        
        private System.Threading.SendOrPostCallback onGetIsTripCancelledCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCreateServiceWorkDayDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCreateServiceWorkDayDelegate;
        
        private System.Threading.SendOrPostCallback onCreateServiceWorkDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetServiceWorkTemplatesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetServiceWorkTemplatesDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceWorkTemplatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewServiceWorkTemplateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewServiceWorkTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewServiceWorkTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateServiceWorkTemplateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateServiceWorkTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServiceWorkTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginClearMDCLoginForRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndClearMDCLoginForRunDelegate;
        
        private System.Threading.SendOrPostCallback onClearMDCLoginForRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateServiceWorkDayDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateServiceWorkDayDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServiceWorkDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateServiceWorkDayInActiveDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateServiceWorkDayInActiveDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServiceWorkDayInActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetVehiclesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetVehiclesDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehiclesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSpecificVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSpecificVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpecificVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDoDailyTaskDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDoDailyTaskDelegate;
        
        private System.Threading.SendOrPostCallback onDoDailyTaskCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripCharGetTripBillingInfoDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripCharGetTripBillingInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripCharGetTripBillingInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateServiceCommentDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateServiceCommentDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServiceCommentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadCustomersDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onUploadCustomersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadSpaceTypesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadSpaceTypesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadSpaceTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadCapTypesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadCapTypesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadCapTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadCapTypeDetailDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadCapTypeDetailDelegate;
        
        private System.Threading.SendOrPostCallback onUploadCapTypeDetailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadEmployeesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadEmployeesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadEmployeesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadVehiclesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadVehiclesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadVehiclesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadRunTemplatesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadRunTemplatesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadRunTemplatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadRunTemplates1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadRunTemplates1Delegate;
        
        private System.Threading.SendOrPostCallback onUploadRunTemplates1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadFundingSourcesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadFundingSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadFundingSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdloadBillingItemsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdloadBillingItemsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdloadBillingItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadFundingSourceBillingItemsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadFundingSourceBillingItemsDelegate;
        
        private System.Threading.SendOrPostCallback onUploadFundingSourceBillingItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadCapcitiesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadCapcitiesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadCapcitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadCapcityDetailDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadCapcityDetailDelegate;
        
        private System.Threading.SendOrPostCallback onUploadCapcityDetailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCapacityTypesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCapacityTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetCapacityTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSpaceTypesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSpaceTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpaceTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSpaceTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSpaceTypeDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSpaceTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewSpaceTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewSpaceTypeDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewSpaceTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteSpaceTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteSpaceTypeDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSpaceTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCapacityMatrixDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCapacityMatrixDelegate;
        
        private System.Threading.SendOrPostCallback onGetCapacityMatrixCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateCapacityDetailRowDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateCapacityDetailRowDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCapacityDetailRowCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteCapacityDetailRowDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteCapacityDetailRowDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCapacityDetailRowCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewCapacityDetailRowDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewCapacityDetailRowDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewCapacityDetailRowCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteCapacityTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteCapacityTypeDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCapacityTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateCapacityTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateCapacityTypeDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCapacityTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewCapacityTypeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewCapacityTypeDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewCapacityTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSpeedsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSpeedsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpeedsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSpeedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSpeedDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSpeedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadTripDelegate;
        
        private System.Threading.SendOrPostCallback onUploadTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetNowForClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetNowForClientDelegate;
        
        private System.Threading.SendOrPostCallback onGetNowForClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllCapacityTypeDetailDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllCapacityTypeDetailDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllCapacityTypeDetailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllSpeedsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllSpeedsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllSpeedsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSaveRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSaveRunDelegate;
        
        private System.Threading.SendOrPostCallback onSaveRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSaveRunsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSaveRunsDelegate;
        
        private System.Threading.SendOrPostCallback onSaveRunsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateEventField1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateEventField1Delegate;
        
        private System.Threading.SendOrPostCallback onUpdateEventField1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateTimeZoneWillCallTimeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateTimeZoneWillCallTimeDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTimeZoneWillCallTimeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateEventFieldArrivePerformDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateEventFieldArrivePerformDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEventFieldArrivePerformCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateEventLocationDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateEventLocationDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEventLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateTripFieldDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateTripFieldDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTripFieldCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewMDCMessageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewMDCMessageDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewMDCMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteMDCMessageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteMDCMessageDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMDCMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUploadMDCMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUploadMDCMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onUploadMDCMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetMDCMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetMDCMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetMDCMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateMDCMessageTextDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateMDCMessageTextDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMDCMessageTextCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetNonAcknowegedMessagesForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetNonAcknowegedMessagesForDateDelegate;
        
        private System.Threading.SendOrPostCallback onGetNonAcknowegedMessagesForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetNonAcknowegedMessagesForDate1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetNonAcknowegedMessagesForDate1Delegate;
        
        private System.Threading.SendOrPostCallback onGetNonAcknowegedMessagesForDate1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetZipCodesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetZipCodesDelegate;
        
        private System.Threading.SendOrPostCallback onGetZipCodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateZipCodeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateZipCodeDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateZipCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewZipCodeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewZipCodeDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewZipCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteZipCodeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteZipCodeDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteZipCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAcknowlegeUnAcknowlegeForRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAcknowlegeUnAcknowlegeForRunDelegate;
        
        private System.Threading.SendOrPostCallback onAcknowlegeUnAcknowlegeForRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetAllMessagesForRunDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetAllMessagesForRunDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllMessagesForRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetDriverMessagesForRunAndEventDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetDriverMessagesForRunAndEventDelegate;
        
        private System.Threading.SendOrPostCallback onGetDriverMessagesForRunAndEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAcknowlegeSpecificMessageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAcknowlegeSpecificMessageDelegate;
        
        private System.Threading.SendOrPostCallback onAcknowlegeSpecificMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewMDCDispatchMessageDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewMDCDispatchMessageDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewMDCDispatchMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetLastPingForVehiclesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetLastPingForVehiclesDelegate;
        
        private System.Threading.SendOrPostCallback onGetLastPingForVehiclesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetUpdatedRuns1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetUpdatedRuns1Delegate;
        
        private System.Threading.SendOrPostCallback onGetUpdatedRuns1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetUpdatedRunIdsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetUpdatedRunIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUpdatedRunIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCalendarTripSchChangeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCalendarTripSchChangeDelegate;
        
        private System.Threading.SendOrPostCallback onCalendarTripSchChangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetGPSDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetGPSDelegate;
        
        private System.Threading.SendOrPostCallback onGetGPSCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetWorkRolesTasksDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetWorkRolesTasksDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkRolesTasksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateWorkerRoleTaskDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateWorkerRoleTaskDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateWorkerRoleTaskCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUnperformEventDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUnperformEventDelegate;
        
        private System.Threading.SendOrPostCallback onUnperformEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetDataDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomerFromMRMSByIdDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomerFromMRMSByIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerFromMRMSByIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersWithHintDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersWithHintDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersWithHintCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersWithHintForDataTabDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersWithHintForDataTabDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersWithHintForDataTabCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersWithHint2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersWithHint2Delegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersWithHint2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersWithHintForWheresMyRideDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersWithHintForWheresMyRideDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersWithHintForWheresMyRideCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchDayDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchDayDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSchTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSchTripDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSchTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSchTrip1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSchTrip1Delegate;
        
        private System.Threading.SendOrPostCallback onUpdateSchTrip1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSchTrip2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSchTrip2Delegate;
        
        private System.Threading.SendOrPostCallback onUpdateSchTrip2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateCalendarTripForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateCalendarTripForDateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCalendarTripForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewSchTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewSchTripDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewSchTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewSchTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewSchTripsDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewSchTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUnscheduleTrips1Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUnscheduleTrips1Delegate;
        
        private System.Threading.SendOrPostCallback onUnscheduleTrips1CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginCancelTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndCancelTripsDelegate;
        
        private System.Threading.SendOrPostCallback onCancelTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteTripDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteTripDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTripCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUnCancelTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUnCancelTripsDelegate;
        
        private System.Threading.SendOrPostCallback onUnCancelTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginEmailSchDayToDriversDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndEmailSchDayToDriversDelegate;
        
        private System.Threading.SendOrPostCallback onEmailSchDayToDriversCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginInsertCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndInsertCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onInsertCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTimeZonesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTimeZonesDelegate;
        
        private System.Threading.SendOrPostCallback onGetTimeZonesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetViolationSetsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetViolationSetsDelegate;
        
        private System.Threading.SendOrPostCallback onGetViolationSetsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateViolationSetDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateViolationSetDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateViolationSetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteViolationSetDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteViolationSetDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteViolationSetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginInsertViolationSetDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndInsertViolationSetDelegate;
        
        private System.Threading.SendOrPostCallback onInsertViolationSetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripsForCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripsForCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripsForCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetFundingSourcesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetFundingSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onGetFundingSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetFundingSourceBillingItemsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetFundingSourceBillingItemsDelegate;
        
        private System.Threading.SendOrPostCallback onGetFundingSourceBillingItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetBillingItemsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetBillingItemsDelegate;
        
        private System.Threading.SendOrPostCallback onGetBillingItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateFundingSourceBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateFundingSourceBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateFundingSourceBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewFundingSourceBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewFundingSourceBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewFundingSourceBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteFundingSourceDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteFundingSourceDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteFundingSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteFundingSourceBillingItemDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteFundingSourceBillingItemDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteFundingSourceBillingItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripChargesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripChargesDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripChargesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetPayeeTripChargesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetPayeeTripChargesDelegate;
        
        private System.Threading.SendOrPostCallback onGetPayeeTripChargesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetConsolidatedTripChargesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetConsolidatedTripChargesDelegate;
        
        private System.Threading.SendOrPostCallback onGetConsolidatedTripChargesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSaveTripChargesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSaveTripChargesDelegate;
        
        private System.Threading.SendOrPostCallback onSaveTripChargesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSavePayeeTripChargesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSavePayeeTripChargesDelegate;
        
        private System.Threading.SendOrPostCallback onSavePayeeTripChargesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteCustomersWithNoTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteCustomersWithNoTripsDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCustomersWithNoTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginIsTripScheduledDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndIsTripScheduledDelegate;
        
        private System.Threading.SendOrPostCallback onIsTripScheduledCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSaveTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSaveTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSaveTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateTripBillingHistoryNoteDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateTripBillingHistoryNoteDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTripBillingHistoryNoteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginDeleteTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndDeleteTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewTripBillingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewTripBillingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewTripBillingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginV2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginV2Delegate;
        
        private System.Threading.SendOrPostCallback onLoginV2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginV3Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginV3Delegate;
        
        private System.Threading.SendOrPostCallback onLoginV3CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginV4Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginV4Delegate;
        
        private System.Threading.SendOrPostCallback onLoginV4CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginRefreshLoginUsingRefreshTokenDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndRefreshLoginUsingRefreshTokenDelegate;
        
        private System.Threading.SendOrPostCallback onRefreshLoginUsingRefreshTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginWithPasswordResetDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginWithPasswordResetDelegate;
        
        private System.Threading.SendOrPostCallback onLoginWithPasswordResetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginWithPasswordResetV2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginWithPasswordResetV2Delegate;
        
        private System.Threading.SendOrPostCallback onLoginWithPasswordResetV2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginResetPasswordDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndResetPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onResetPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGeneratePasswordResetTokenDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGeneratePasswordResetTokenDelegate;
        
        private System.Threading.SendOrPostCallback onGeneratePasswordResetTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGeneratePasswordResetTokenV2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGeneratePasswordResetTokenV2Delegate;
        
        private System.Threading.SendOrPostCallback onGeneratePasswordResetTokenV2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginResetPasswordFromTokenDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndResetPasswordFromTokenDelegate;
        
        private System.Threading.SendOrPostCallback onResetPasswordFromTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginLoginSLDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndLoginSLDelegate;
        
        private System.Threading.SendOrPostCallback onLoginSLCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetEmployeesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetEmployeesDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmployeesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetEmployeesQuickDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetEmployeesQuickDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmployeesQuickCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateEmployeeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateEmployeeDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEmployeeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewEmployeeDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewEmployeeDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewEmployeeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewEmployeeV2Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewEmployeeV2Delegate;
        
        private System.Threading.SendOrPostCallback onAddNewEmployeeV2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewEmployeeV3Delegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewEmployeeV3Delegate;
        
        private System.Threading.SendOrPostCallback onAddNewEmployeeV3CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSVClientsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSVClientsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSVClientsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateSVClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateSVClientDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSVClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateNotifySettingDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateNotifySettingDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateNotifySettingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginAddNewSVClientDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndAddNewSVClientDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewSVClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginSendEmailDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndSendEmailDelegate;
        
        private System.Threading.SendOrPostCallback onSendEmailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomerUniqueTripAddressesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomerUniqueTripAddressesDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerUniqueTripAddressesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetTripsForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetTripsForDateDelegate;
        
        private System.Threading.SendOrPostCallback onGetTripsForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetUniqueAppointmentLocationsWithHintDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetUniqueAppointmentLocationsWithHintDelegate;
        
        private System.Threading.SendOrPostCallback onGetUniqueAppointmentLocationsWithHintCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSpecificCustomerDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSpecificCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpecificCustomerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetHICFAValuesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetHICFAValuesDelegate;
        
        private System.Threading.SendOrPostCallback onGetHICFAValuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginUpdateHICFAValuesDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndUpdateHICFAValuesDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateHICFAValuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchTripsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchTripsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetCustomersForDateDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetCustomersForDateDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersForDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetSchTripsAsSchDayDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetSchTripsAsSchDayDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchTripsAsSchDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.BeginOperationDelegate onBeginGetRecurringSchTripsDelegate;
        
        private System.ServiceModel.ClientBase<IService1>.EndOperationDelegate onEndGetRecurringSchTripsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRecurringSchTripsCompletedDelegate;
    }
}
