namespace CymeVel.ReportService
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ReportService.IReportingService")]
    public interface IReportingService
    {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetReport1Trips", ReplyAction="http://tempuri.org/IReportingService/GetReport1TripsResponse")]
        System.Collections.ObjectModel.ObservableCollection<NorvaRel.Report1Trip> GetReport1Trips(int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetReport1Trips", ReplyAction="http://tempuri.org/IReportingService/GetReport1TripsResponse")]
        System.IAsyncResult BeginGetReport1Trips(int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<NorvaRel.Report1Trip> EndGetReport1Trips(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetChangeDetail", ReplyAction="http://tempuri.org/IReportingService/GetChangeDetailResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeDetail(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetChangeDetail", ReplyAction="http://tempuri.org/IReportingService/GetChangeDetailResponse")]
        System.IAsyncResult BeginGetChangeDetail(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeDetail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetChangeDetail1", ReplyAction="http://tempuri.org/IReportingService/GetChangeDetail1Response")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeDetail1(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetChangeDetail1", ReplyAction="http://tempuri.org/IReportingService/GetChangeDetail1Response")]
        System.IAsyncResult BeginGetChangeDetail1(int svClientId, string sFromDate, string sToDate, SVModel.ChangeLog.ETableName tableName, int objectId, System.Nullable<System.Guid> objectGuid, string fallbackRowKeyId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeDetail1(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetChangeLogByTripGuids", ReplyAction="http://tempuri.org/IReportingService/GetChangeLogByTripGuidsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetChangeLogByTripGuids(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetChangeLogByTripGuids", ReplyAction="http://tempuri.org/IReportingService/GetChangeLogByTripGuidsResponse")]
        System.IAsyncResult BeginGetChangeLogByTripGuids(int svClientId, string sFromDateTime, string sToDateTime, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGuids, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetChangeLogByTripGuids(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetRunIdsForFundingSourceAndDateRange", ReplyAction="http://tempuri.org/IReportingService/GetRunIdsForFundingSourceAndDateRangeResponse" +
            "")]
        System.Collections.ObjectModel.ObservableCollection<int> GetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetRunIdsForFundingSourceAndDateRange", ReplyAction="http://tempuri.org/IReportingService/GetRunIdsForFundingSourceAndDateRangeResponse" +
            "")]
        System.IAsyncResult BeginGetRunIdsForFundingSourceAndDateRange(int svClientId, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, string fromDate, string toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<int> EndGetRunIdsForFundingSourceAndDateRange(out System.Collections.ObjectModel.ObservableCollection<SVModel.FundingSourceBillingItem> fundingSourceBillingItems, out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetDispatchMessages", ReplyAction="http://tempuri.org/IReportingService/GetDispatchMessagesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt> GetDispatchMessages(out string errorMsg, int svClientId, int workTemplateId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetDispatchMessages", ReplyAction="http://tempuri.org/IReportingService/GetDispatchMessagesResponse")]
        System.IAsyncResult BeginGetDispatchMessages(int svClientId, int workTemplateId, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.MDCDispatchMessageExt> EndGetDispatchMessages(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/CopyChangeLogToChangeLog1", ReplyAction="http://tempuri.org/IReportingService/CopyChangeLogToChangeLog1Response")]
        int CopyChangeLogToChangeLog1(out string errorMsg, int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/CopyChangeLogToChangeLog1", ReplyAction="http://tempuri.org/IReportingService/CopyChangeLogToChangeLog1Response")]
        System.IAsyncResult BeginCopyChangeLogToChangeLog1(int svClientId, string sFromDateTime, string sToDateTime, SVModel.ChangeLog.ETableName tableName, System.AsyncCallback callback, object asyncState);
        
        int EndCopyChangeLogToChangeLog1(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/ImportLogisticareTrips", ReplyAction="http://tempuri.org/IReportingService/ImportLogisticareTripsResponse")]
        int ImportLogisticareTrips(out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/ImportLogisticareTrips", ReplyAction="http://tempuri.org/IReportingService/ImportLogisticareTripsResponse")]
        System.IAsyncResult BeginImportLogisticareTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareImportTrip> tripList, System.AsyncCallback callback, object asyncState);
        
        int EndImportLogisticareTrips(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomers", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomersResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.CustomerCode> InsertOrUpdateLogisticareCustomers(out string errorMsg, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomers", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomersResponse")]
        System.IAsyncResult BeginInsertOrUpdateLogisticareCustomers(int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.Customer> custList, string userName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.CustomerCode> EndInsertOrUpdateLogisticareCustomers(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomer", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomerResponse")]
        SVModel.CustomerCode InsertOrUpdateLogisticareCustomer(out string errorMsg, int svClientId, SVModel.Customer cust, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomer", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateLogisticareCustomerResponse")]
        System.IAsyncResult BeginInsertOrUpdateLogisticareCustomer(int svClientId, SVModel.Customer cust, string userName, System.AsyncCallback callback, object asyncState);
        
        SVModel.CustomerCode EndInsertOrUpdateLogisticareCustomer(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/InsertOrUpdateFundingSource", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateFundingSourceResponse")]
        int InsertOrUpdateFundingSource(out string errorMsg, int svClientId, string fundingSourceName, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/InsertOrUpdateFundingSource", ReplyAction="http://tempuri.org/IReportingService/InsertOrUpdateFundingSourceResponse")]
        System.IAsyncResult BeginInsertOrUpdateFundingSource(int svClientId, string fundingSourceName, string userName, System.AsyncCallback callback, object asyncState);
        
        int EndInsertOrUpdateFundingSource(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UploadLogisticareTrip", ReplyAction="http://tempuri.org/IReportingService/UploadLogisticareTripResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.OTPTrip))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NSchEventExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        bool UploadLogisticareTrip(out string errorMsg, int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UploadLogisticareTrip", ReplyAction="http://tempuri.org/IReportingService/UploadLogisticareTripResponse")]
        System.IAsyncResult BeginUploadLogisticareTrip(int svClientId, SVModel.NSchTrip trip, SVModel.Customer cust, string userName, bool unscSchRelChange, bool updateEvenPerformedTrips, System.AsyncCallback callback, object asyncState);
        
        bool EndUploadLogisticareTrip(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/NumTripCountedAgainstAuth", ReplyAction="http://tempuri.org/IReportingService/NumTripCountedAgainstAuthResponse")]
        int NumTripCountedAgainstAuth(int svClientId, System.Guid authID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/NumTripCountedAgainstAuth", ReplyAction="http://tempuri.org/IReportingService/NumTripCountedAgainstAuthResponse")]
        System.IAsyncResult BeginNumTripCountedAgainstAuth(int svClientId, System.Guid authID, System.AsyncCallback callback, object asyncState);
        
        int EndNumTripCountedAgainstAuth(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetTempateSchedule", ReplyAction="http://tempuri.org/IReportingService/GetTempateScheduleResponse")]
        SVModel.NSchDay GetTempateSchedule(int svClientId, System.Guid templateId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetTempateSchedule", ReplyAction="http://tempuri.org/IReportingService/GetTempateScheduleResponse")]
        System.IAsyncResult BeginGetTempateSchedule(int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState);
        
        SVModel.NSchDay EndGetTempateSchedule(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetTempateScheduleNew", ReplyAction="http://tempuri.org/IReportingService/GetTempateScheduleNewResponse")]
        SVModel.NSchDay GetTempateScheduleNew(int svClientId, System.Guid templateId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetTempateScheduleNew", ReplyAction="http://tempuri.org/IReportingService/GetTempateScheduleNewResponse")]
        System.IAsyncResult BeginGetTempateScheduleNew(int svClientId, System.Guid templateId, System.AsyncCallback callback, object asyncState);
        
        SVModel.NSchDay EndGetTempateScheduleNew(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetTripAuthReportItems", ReplyAction="http://tempuri.org/IReportingService/GetTripAuthReportItemsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthReportItem> GetTripAuthReportItems(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetTripAuthReportItems", ReplyAction="http://tempuri.org/IReportingService/GetTripAuthReportItemsResponse")]
        System.IAsyncResult BeginGetTripAuthReportItems(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.TripAuthReportItem> EndGetTripAuthReportItems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuth", ReplyAction="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuthResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetUnauthorizedTripsForAuth(out double excessmiles, int svClientId, System.Guid tripAuthRowId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuth", ReplyAction="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuthResponse")]
        System.IAsyncResult BeginGetUnauthorizedTripsForAuth(int svClientId, System.Guid tripAuthRowId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetUnauthorizedTripsForAuth(out double excessmiles, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetSpecificTrip", ReplyAction="http://tempuri.org/IReportingService/GetSpecificTripResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.OTPTrip))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NSchEventExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        SVModel.NSchTrip GetSpecificTrip(int svClientId, System.Guid tripGUID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetSpecificTrip", ReplyAction="http://tempuri.org/IReportingService/GetSpecificTripResponse")]
        System.IAsyncResult BeginGetSpecificTrip(int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState);
        
        SVModel.NSchTrip EndGetSpecificTrip(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetSpecificTrips", ReplyAction="http://tempuri.org/IReportingService/GetSpecificTripsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetSpecificTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetSpecificTrips", ReplyAction="http://tempuri.org/IReportingService/GetSpecificTripsResponse")]
        System.IAsyncResult BeginGetSpecificTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetSpecificTrips(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuths", ReplyAction="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuthsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.AuthTripCollection> GetUnauthorizedTripsForAuths(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuths", ReplyAction="http://tempuri.org/IReportingService/GetUnauthorizedTripsForAuthsResponse")]
        System.IAsyncResult BeginGetUnauthorizedTripsForAuths(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripAuthRowId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.AuthTripCollection> EndGetUnauthorizedTripsForAuths(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/ChangeTripAuth", ReplyAction="http://tempuri.org/IReportingService/ChangeTripAuthResponse")]
        bool ChangeTripAuth(out string errorMessage, int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/ChangeTripAuth", ReplyAction="http://tempuri.org/IReportingService/ChangeTripAuthResponse")]
        System.IAsyncResult BeginChangeTripAuth(int svClientId, System.Guid fromTripAuthId, System.Guid toTripAuthId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndChangeTripAuth(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetOTPStats", ReplyAction="http://tempuri.org/IReportingService/GetOTPStatsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.OTPStat> GetOTPStats(int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, System.Guid clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetOTPStats", ReplyAction="http://tempuri.org/IReportingService/GetOTPStatsResponse")]
        System.IAsyncResult BeginGetOTPStats(int svClientId, string fromDate, string toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, System.Guid clientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.OTPStat> EndGetOTPStats(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetOTPHourMetricTrips", ReplyAction="http://tempuri.org/IReportingService/GetOTPHourMetricTripsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.OTPTrip> GetOTPHourMetricTrips(int svClientId, System.DateTime fromDate, System.DateTime toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, int hour, SVModel.OTPStat.OTPHourMetric metric);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetOTPHourMetricTrips", ReplyAction="http://tempuri.org/IReportingService/GetOTPHourMetricTripsResponse")]
        System.IAsyncResult BeginGetOTPHourMetricTrips(int svClientId, System.DateTime fromDate, System.DateTime toDate, System.Collections.ObjectModel.ObservableCollection<int> fundingSourceIds, System.Collections.ObjectModel.ObservableCollection<int> templateRunIdList, System.Collections.ObjectModel.ObservableCollection<int> driverEmployeeIdList, System.Collections.ObjectModel.ObservableCollection<int> vehicleIdList, System.Collections.ObjectModel.ObservableCollection<string> spaceTypeList, int customerId, SVModel.OTPSetup otpSetup, int hour, SVModel.OTPStat.OTPHourMetric metric, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.OTPTrip> EndGetOTPHourMetricTrips(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/AddAddressExclude", ReplyAction="http://tempuri.org/IReportingService/AddAddressExcludeResponse")]
        void AddAddressExclude(string token, int svClientId, int customerId, string addressSummary);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/AddAddressExclude", ReplyAction="http://tempuri.org/IReportingService/AddAddressExcludeResponse")]
        System.IAsyncResult BeginAddAddressExclude(string token, int svClientId, int customerId, string addressSummary, System.AsyncCallback callback, object asyncState);
        
        void EndAddAddressExclude(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetDistinctCalendarTripLocations", ReplyAction="http://tempuri.org/IReportingService/GetDistinctCalendarTripLocationsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NAddressLocationWithCount> GetDistinctCalendarTripLocations(string token, int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetDistinctCalendarTripLocations", ReplyAction="http://tempuri.org/IReportingService/GetDistinctCalendarTripLocationsResponse")]
        System.IAsyncResult BeginGetDistinctCalendarTripLocations(string token, int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NAddressLocationWithCount> EndGetDistinctCalendarTripLocations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/RescheduleCalendarTripsForLocation", ReplyAction="http://tempuri.org/IReportingService/RescheduleCalendarTripsForLocationResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        bool RescheduleCalendarTripsForLocation(out string returnMessage, string token, int svClientId, string fromDate, string toDate, SchAlgoLib.Model.NAddressLocation forLocation, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/RescheduleCalendarTripsForLocation", ReplyAction="http://tempuri.org/IReportingService/RescheduleCalendarTripsForLocationResponse")]
        System.IAsyncResult BeginRescheduleCalendarTripsForLocation(string token, int svClientId, string fromDate, string toDate, SchAlgoLib.Model.NAddressLocation forLocation, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndRescheduleCalendarTripsForLocation(out string returnMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetVehicleLoginCounts", ReplyAction="http://tempuri.org/IReportingService/GetVehicleLoginCountsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginCount> GetVehicleLoginCounts(string token, int svClientId, bool byVehicle, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetVehicleLoginCounts", ReplyAction="http://tempuri.org/IReportingService/GetVehicleLoginCountsResponse")]
        System.IAsyncResult BeginGetVehicleLoginCounts(string token, int svClientId, bool byVehicle, string fromDate, string toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginCount> EndGetVehicleLoginCounts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetVehicleLoginCountDetail", ReplyAction="http://tempuri.org/IReportingService/GetVehicleLoginCountDetailResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginDetail> GetVehicleLoginCountDetail(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetVehicleLoginCountDetail", ReplyAction="http://tempuri.org/IReportingService/GetVehicleLoginCountDetailResponse")]
        System.IAsyncResult BeginGetVehicleLoginCountDetail(string token, int svClientId, bool byVehicle, int vehicleId, string fromDate, string toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleLoginDetail> EndGetVehicleLoginCountDetail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetChargeInfoForFundingSourceBillingItem", ReplyAction="http://tempuri.org/IReportingService/GetChargeInfoForFundingSourceBillingItemResponse" +
            "")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="numTrip")]
        int GetChargeInfoForFundingSourceBillingItem(out string fromDate, out string toDate, int svClientId, int billingItemId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetChargeInfoForFundingSourceBillingItem", ReplyAction="http://tempuri.org/IReportingService/GetChargeInfoForFundingSourceBillingItemResponse" +
            "")]
        System.IAsyncResult BeginGetChargeInfoForFundingSourceBillingItem(int svClientId, int billingItemId, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="numTrip")]
        int EndGetChargeInfoForFundingSourceBillingItem(out string fromDate, out string toDate, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/QuickGetOrAddFundingSourceByName", ReplyAction="http://tempuri.org/IReportingService/QuickGetOrAddFundingSourceByNameResponse")]
        int QuickGetOrAddFundingSourceByName(int svClientId, string fundingSourceName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/QuickGetOrAddFundingSourceByName", ReplyAction="http://tempuri.org/IReportingService/QuickGetOrAddFundingSourceByNameResponse")]
        System.IAsyncResult BeginQuickGetOrAddFundingSourceByName(int svClientId, string fundingSourceName, System.AsyncCallback callback, object asyncState);
        
        int EndQuickGetOrAddFundingSourceByName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DoMTMImport", ReplyAction="http://tempuri.org/IReportingService/DoMTMImportResponse")]
        bool DoMTMImport(out string errorMsg, int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DoMTMImport", ReplyAction="http://tempuri.org/IReportingService/DoMTMImportResponse")]
        System.IAsyncResult BeginDoMTMImport(int svClientId, string ftpAddress, string ftpUserName, string ftpPassword, string emailAddress, string userString1, System.AsyncCallback callback, object asyncState);
        
        bool EndDoMTMImport(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/CheckTripAuthForDate", ReplyAction="http://tempuri.org/IReportingService/CheckTripAuthForDateResponse")]
        bool CheckTripAuthForDate(out string message, int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/CheckTripAuthForDate", ReplyAction="http://tempuri.org/IReportingService/CheckTripAuthForDateResponse")]
        System.IAsyncResult BeginCheckTripAuthForDate(int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckTripAuthForDate(out string message, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateRunFromTime", ReplyAction="http://tempuri.org/IReportingService/UpdateRunFromTimeResponse")]
        bool UpdateRunFromTime(out string message, int svClientId, int runId, string dateTime, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateRunFromTime", ReplyAction="http://tempuri.org/IReportingService/UpdateRunFromTimeResponse")]
        System.IAsyncResult BeginUpdateRunFromTime(int svClientId, int runId, string dateTime, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateRunFromTime(out string message, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateRunToTime", ReplyAction="http://tempuri.org/IReportingService/UpdateRunToTimeResponse")]
        bool UpdateRunToTime(out string message, int svClientId, int runId, string dateTime, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateRunToTime", ReplyAction="http://tempuri.org/IReportingService/UpdateRunToTimeResponse")]
        System.IAsyncResult BeginUpdateRunToTime(int svClientId, int runId, string dateTime, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateRunToTime(out string message, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/CancelRunUnscheduleTrips", ReplyAction="http://tempuri.org/IReportingService/CancelRunUnscheduleTripsResponse")]
        bool CancelRunUnscheduleTrips(out string message, int svClientId, int runId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/CancelRunUnscheduleTrips", ReplyAction="http://tempuri.org/IReportingService/CancelRunUnscheduleTripsResponse")]
        System.IAsyncResult BeginCancelRunUnscheduleTrips(int svClientId, int runId, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndCancelRunUnscheduleTrips(out string message, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetColDefs", ReplyAction="http://tempuri.org/IReportingService/GetColDefsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> GetColDefs(int svClientId, int employeeId, string dataGridName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetColDefs", ReplyAction="http://tempuri.org/IReportingService/GetColDefsResponse")]
        System.IAsyncResult BeginGetColDefs(int svClientId, int employeeId, string dataGridName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> EndGetColDefs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveColDefs", ReplyAction="http://tempuri.org/IReportingService/SaveColDefsResponse")]
        void SaveColDefs(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveColDefs", ReplyAction="http://tempuri.org/IReportingService/SaveColDefsResponse")]
        System.IAsyncResult BeginSaveColDefs(int svClientId, int employeeId, string dataGridName, System.Collections.ObjectModel.ObservableCollection<SVModel.DatagridColDef> colDefs, System.AsyncCallback callback, object asyncState);
        
        void EndSaveColDefs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteColDefsForEmployee", ReplyAction="http://tempuri.org/IReportingService/DeleteColDefsForEmployeeResponse")]
        void DeleteColDefsForEmployee(int svClientId, int employeeId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteColDefsForEmployee", ReplyAction="http://tempuri.org/IReportingService/DeleteColDefsForEmployeeResponse")]
        System.IAsyncResult BeginDeleteColDefsForEmployee(int svClientId, int employeeId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteColDefsForEmployee(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetDriverSchedules", ReplyAction="http://tempuri.org/IReportingService/GetDriverSchedulesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> GetDriverSchedules(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetDriverSchedules", ReplyAction="http://tempuri.org/IReportingService/GetDriverSchedulesResponse")]
        System.IAsyncResult BeginGetDriverSchedules(int svClientId, string forDate, System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> driverSchedules, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.DriverSchedule> EndGetDriverSchedules(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/EmailClientError", ReplyAction="http://tempuri.org/IReportingService/EmailClientErrorResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="returnErrorMsg")]
        string EmailClientError(SVModel.NEmployee user, string errorMsg);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/EmailClientError", ReplyAction="http://tempuri.org/IReportingService/EmailClientErrorResponse")]
        System.IAsyncResult BeginEmailClientError(SVModel.NEmployee user, string errorMsg, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="returnErrorMsg")]
        string EndEmailClientError(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetLastPingForVehicle", ReplyAction="http://tempuri.org/IReportingService/GetLastPingForVehicleResponse")]
        SVModel.GPSPing GetLastPingForVehicle(int svClientId, int vehicleId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetLastPingForVehicle", ReplyAction="http://tempuri.org/IReportingService/GetLastPingForVehicleResponse")]
        System.IAsyncResult BeginGetLastPingForVehicle(int svClientId, int vehicleId, System.AsyncCallback callback, object asyncState);
        
        SVModel.GPSPing EndGetLastPingForVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/SaveTripSheetDefResponse")]
        bool SaveTripSheetDef(out string errorString, int svClientId, SVModel.TripSheetDef myDef);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/SaveTripSheetDefResponse")]
        System.IAsyncResult BeginSaveTripSheetDef(int svClientId, SVModel.TripSheetDef myDef, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveTripSheetDef(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetTripSheetDefs", ReplyAction="http://tempuri.org/IReportingService/GetTripSheetDefsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.TripSheetDef> GetTripSheetDefs(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetTripSheetDefs", ReplyAction="http://tempuri.org/IReportingService/GetTripSheetDefsResponse")]
        System.IAsyncResult BeginGetTripSheetDefs(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.TripSheetDef> EndGetTripSheetDefs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetBrokerageFundingSources", ReplyAction="http://tempuri.org/IReportingService/GetBrokerageFundingSourcesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageFundingSource> GetBrokerageFundingSources(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetBrokerageFundingSources", ReplyAction="http://tempuri.org/IReportingService/GetBrokerageFundingSourcesResponse")]
        System.IAsyncResult BeginGetBrokerageFundingSources(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.BrokerageFundingSource> EndGetBrokerageFundingSources(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SetBrokerageFundingSource", ReplyAction="http://tempuri.org/IReportingService/SetBrokerageFundingSourceResponse")]
        void SetBrokerageFundingSource(int svClientId, int fundingSourceId, bool selected);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SetBrokerageFundingSource", ReplyAction="http://tempuri.org/IReportingService/SetBrokerageFundingSourceResponse")]
        System.IAsyncResult BeginSetBrokerageFundingSource(int svClientId, int fundingSourceId, bool selected, System.AsyncCallback callback, object asyncState);
        
        void EndSetBrokerageFundingSource(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateTripChargesForFundingSource", ReplyAction="http://tempuri.org/IReportingService/UpdateTripChargesForFundingSourceResponse")]
        void UpdateTripChargesForFundingSource(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateTripChargesForFundingSource", ReplyAction="http://tempuri.org/IReportingService/UpdateTripChargesForFundingSourceResponse")]
        System.IAsyncResult BeginUpdateTripChargesForFundingSource(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateTripChargesForFundingSource(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveEmployeeImage", ReplyAction="http://tempuri.org/IReportingService/SaveEmployeeImageResponse")]
        bool SaveEmployeeImage(out string errorMessageOrImageUrl, int svClientId, int employeeId, string base64image);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveEmployeeImage", ReplyAction="http://tempuri.org/IReportingService/SaveEmployeeImageResponse")]
        System.IAsyncResult BeginSaveEmployeeImage(int svClientId, int employeeId, string base64image, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveEmployeeImage(out string errorMessageOrImageUrl, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveVehicleImage", ReplyAction="http://tempuri.org/IReportingService/SaveVehicleImageResponse")]
        bool SaveVehicleImage(out string errorMessageOrImageUrl, int svClientId, int vehicleId, string base64image);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveVehicleImage", ReplyAction="http://tempuri.org/IReportingService/SaveVehicleImageResponse")]
        System.IAsyncResult BeginSaveVehicleImage(int svClientId, int vehicleId, string base64image, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveVehicleImage(out string errorMessageOrImageUrl, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GoogleAddressMatch", ReplyAction="http://tempuri.org/IReportingService/GoogleAddressMatchResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        SchAlgoLib.Model.NAddressLocation GoogleAddressMatch(int svClientId, SchAlgoLib.Model.NAddressLocation myAddress);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GoogleAddressMatch", ReplyAction="http://tempuri.org/IReportingService/GoogleAddressMatchResponse")]
        System.IAsyncResult BeginGoogleAddressMatch(int svClientId, SchAlgoLib.Model.NAddressLocation myAddress, System.AsyncCallback callback, object asyncState);
        
        SchAlgoLib.Model.NAddressLocation EndGoogleAddressMatch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GoogleReverseGeocode", ReplyAction="http://tempuri.org/IReportingService/GoogleReverseGeocodeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        SchAlgoLib.Model.NAddressLocation GoogleReverseGeocode(int svClientId, double lat, double lon);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GoogleReverseGeocode", ReplyAction="http://tempuri.org/IReportingService/GoogleReverseGeocodeResponse")]
        System.IAsyncResult BeginGoogleReverseGeocode(int svClientId, double lat, double lon, System.AsyncCallback callback, object asyncState);
        
        SchAlgoLib.Model.NAddressLocation EndGoogleReverseGeocode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteZipCodeGroup", ReplyAction="http://tempuri.org/IReportingService/DeleteZipCodeGroupResponse")]
        void DeleteZipCodeGroup(string token, int svClientId, string rowId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteZipCodeGroup", ReplyAction="http://tempuri.org/IReportingService/DeleteZipCodeGroupResponse")]
        System.IAsyncResult BeginDeleteZipCodeGroup(string token, int svClientId, string rowId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteZipCodeGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetZipCodeGroups", ReplyAction="http://tempuri.org/IReportingService/GetZipCodeGroupsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipCodeGroup> GetZipCodeGroups(string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetZipCodeGroups", ReplyAction="http://tempuri.org/IReportingService/GetZipCodeGroupsResponse")]
        System.IAsyncResult BeginGetZipCodeGroups(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipCodeGroup> EndGetZipCodeGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveZipCodeGroup", ReplyAction="http://tempuri.org/IReportingService/SaveZipCodeGroupResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="assingedGUID")]
        System.Guid SaveZipCodeGroup(string token, int svClientId, SVModel.ZipCodeGroup zipCodeGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveZipCodeGroup", ReplyAction="http://tempuri.org/IReportingService/SaveZipCodeGroupResponse")]
        System.IAsyncResult BeginSaveZipCodeGroup(string token, int svClientId, SVModel.ZipCodeGroup zipCodeGroup, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="assingedGUID")]
        System.Guid EndSaveZipCodeGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetZipInfo", ReplyAction="http://tempuri.org/IReportingService/GetZipInfoResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> GetZipInfo(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> zipList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetZipInfo", ReplyAction="http://tempuri.org/IReportingService/GetZipInfoResponse")]
        System.IAsyncResult BeginGetZipInfo(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> zipList, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> EndGetZipInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetEmployeeBreakMinutes", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeBreakMinutesResponse")]
        System.Collections.Generic.Dictionary<int, int> GetEmployeeBreakMinutes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetEmployeeBreakMinutes", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeBreakMinutesResponse")]
        System.IAsyncResult BeginGetEmployeeBreakMinutes(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIdList, string fromDate, string toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<int, int> EndGetEmployeeBreakMinutes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DownloadFile", ReplyAction="http://tempuri.org/IReportingService/DownloadFileResponse")]
        byte[] DownloadFile(out string errorMsg, string token, int svClientId, string fileURI);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DownloadFile", ReplyAction="http://tempuri.org/IReportingService/DownloadFileResponse")]
        System.IAsyncResult BeginDownloadFile(string token, int svClientId, string fileURI, System.AsyncCallback callback, object asyncState);
        
        byte[] EndDownloadFile(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetCustomerByClientCode", ReplyAction="http://tempuri.org/IReportingService/GetCustomerByClientCodeResponse")]
        SVModel.Customer GetCustomerByClientCode(int svClientId, string clientCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetCustomerByClientCode", ReplyAction="http://tempuri.org/IReportingService/GetCustomerByClientCodeResponse")]
        System.IAsyncResult BeginGetCustomerByClientCode(int svClientId, string clientCode, System.AsyncCallback callback, object asyncState);
        
        SVModel.Customer EndGetCustomerByClientCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetCustomerByCustomerId", ReplyAction="http://tempuri.org/IReportingService/GetCustomerByCustomerIdResponse")]
        SVModel.Customer GetCustomerByCustomerId(string token, int svClientId, int customerId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetCustomerByCustomerId", ReplyAction="http://tempuri.org/IReportingService/GetCustomerByCustomerIdResponse")]
        System.IAsyncResult BeginGetCustomerByCustomerId(string token, int svClientId, int customerId, System.AsyncCallback callback, object asyncState);
        
        SVModel.Customer EndGetCustomerByCustomerId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetAuthInfo", ReplyAction="http://tempuri.org/IReportingService/GetAuthInfoResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> GetAuthInfo(out int tripsRemaining, out float milesRemaining, out int pastPerformedTrips, out float pastPerformedMiles, out int futureTrips, out float futureMiles, out int unauthourizedTrips, out float unauthorizedMiles, out string errorMsg, int svClientId, string authNo, int fundingSourceId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetAuthInfo", ReplyAction="http://tempuri.org/IReportingService/GetAuthInfoResponse")]
        System.IAsyncResult BeginGetAuthInfo(int svClientId, string authNo, int fundingSourceId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NSchTrip> EndGetAuthInfo(out int tripsRemaining, out float milesRemaining, out int pastPerformedTrips, out float pastPerformedMiles, out int futureTrips, out float futureMiles, out int unauthourizedTrips, out float unauthorizedMiles, out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SyncCalendarCharges", ReplyAction="http://tempuri.org/IReportingService/SyncCalendarChargesResponse")]
        void SyncCalendarCharges(string token, int svClientId, int fundingSourceId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SyncCalendarCharges", ReplyAction="http://tempuri.org/IReportingService/SyncCalendarChargesResponse")]
        System.IAsyncResult BeginSyncCalendarCharges(string token, int svClientId, int fundingSourceId, string forDate, System.AsyncCallback callback, object asyncState);
        
        void EndSyncCalendarCharges(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetBatchSchScripts", ReplyAction="http://tempuri.org/IReportingService/GetBatchSchScriptsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.BatchScheduleScript> GetBatchSchScripts(string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetBatchSchScripts", ReplyAction="http://tempuri.org/IReportingService/GetBatchSchScriptsResponse")]
        System.IAsyncResult BeginGetBatchSchScripts(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.BatchScheduleScript> EndGetBatchSchScripts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteBatchScheduleScript", ReplyAction="http://tempuri.org/IReportingService/DeleteBatchScheduleScriptResponse")]
        bool DeleteBatchScheduleScript(out string errorMsg, string token, int svClientId, string scriptRowId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteBatchScheduleScript", ReplyAction="http://tempuri.org/IReportingService/DeleteBatchScheduleScriptResponse")]
        System.IAsyncResult BeginDeleteBatchScheduleScript(string token, int svClientId, string scriptRowId, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteBatchScheduleScript(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/InsertUpdateBatchScheduleScript", ReplyAction="http://tempuri.org/IReportingService/InsertUpdateBatchScheduleScriptResponse")]
        bool InsertUpdateBatchScheduleScript(out string errorMessage, string token, int svClientId, SVModel.BatchScheduleScript script, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/InsertUpdateBatchScheduleScript", ReplyAction="http://tempuri.org/IReportingService/InsertUpdateBatchScheduleScriptResponse")]
        System.IAsyncResult BeginInsertUpdateBatchScheduleScript(string token, int svClientId, SVModel.BatchScheduleScript script, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndInsertUpdateBatchScheduleScript(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SendMessageToSpecificVersion", ReplyAction="http://tempuri.org/IReportingService/SendMessageToSpecificVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="returnMessage")]
        string SendMessageToSpecificVersion(string token, System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SendMessageToSpecificVersion", ReplyAction="http://tempuri.org/IReportingService/SendMessageToSpecificVersionResponse")]
        System.IAsyncResult BeginSendMessageToSpecificVersion(string token, System.Collections.ObjectModel.ObservableCollection<int> svClientIds, string mobileVersion, string message, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="returnMessage")]
        string EndSendMessageToSpecificVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetMobileVesionsStatsForDate", ReplyAction="http://tempuri.org/IReportingService/GetMobileVesionsStatsForDateResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.MobileVersionStat> GetMobileVesionsStatsForDate(out string errorMessage, string token, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetMobileVesionsStatsForDate", ReplyAction="http://tempuri.org/IReportingService/GetMobileVesionsStatsForDateResponse")]
        System.IAsyncResult BeginGetMobileVesionsStatsForDate(string token, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.MobileVersionStat> EndGetMobileVesionsStatsForDate(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetRunDistanceBasedOnGPS", ReplyAction="http://tempuri.org/IReportingService/GetRunDistanceBasedOnGPSResponse")]
        double GetRunDistanceBasedOnGPS(out string errorMessage, string token, int svClientId, int runId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetRunDistanceBasedOnGPS", ReplyAction="http://tempuri.org/IReportingService/GetRunDistanceBasedOnGPSResponse")]
        System.IAsyncResult BeginGetRunDistanceBasedOnGPS(string token, int svClientId, int runId, System.AsyncCallback callback, object asyncState);
        
        double EndGetRunDistanceBasedOnGPS(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateRunPullinPullout", ReplyAction="http://tempuri.org/IReportingService/UpdateRunPullinPulloutResponse")]
        bool UpdateRunPullinPullout(out string errorMessage, string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateRunPullinPullout", ReplyAction="http://tempuri.org/IReportingService/UpdateRunPullinPulloutResponse")]
        System.IAsyncResult BeginUpdateRunPullinPullout(string token, int svClientId, int runId, SVModel.NSchEvent.Field theField, string value, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateRunPullinPullout(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetUnperformedRuns", ReplyAction="http://tempuri.org/IReportingService/GetUnperformedRunsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.UnperformedRun> GetUnperformedRuns(string token, int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetUnperformedRuns", ReplyAction="http://tempuri.org/IReportingService/GetUnperformedRunsResponse")]
        System.IAsyncResult BeginGetUnperformedRuns(string token, int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.UnperformedRun> EndGetUnperformedRuns(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetEmployeeTimeByDate", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeTimeByDateResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeTimeByDate> GetEmployeeTimeByDate(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetEmployeeTimeByDate", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeTimeByDateResponse")]
        System.IAsyncResult BeginGetEmployeeTimeByDate(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> employeeIds, string fromDate, string toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.EmployeeTimeByDate> EndGetEmployeeTimeByDate(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetCustomImportDefs", ReplyAction="http://tempuri.org/IReportingService/GetCustomImportDefsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.CustomImportDef> GetCustomImportDefs(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetCustomImportDefs", ReplyAction="http://tempuri.org/IReportingService/GetCustomImportDefsResponse")]
        System.IAsyncResult BeginGetCustomImportDefs(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.CustomImportDef> EndGetCustomImportDefs(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteCustomImportDef", ReplyAction="http://tempuri.org/IReportingService/DeleteCustomImportDefResponse")]
        bool DeleteCustomImportDef(out string errorString, string token, int svClientId, System.Guid customImportRowId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteCustomImportDef", ReplyAction="http://tempuri.org/IReportingService/DeleteCustomImportDefResponse")]
        System.IAsyncResult BeginDeleteCustomImportDef(string token, int svClientId, System.Guid customImportRowId, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteCustomImportDef(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateCustomTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/UpdateCustomTripSheetDefResponse")]
        bool UpdateCustomTripSheetDef(out string errorString, string token, int svClientId, SVModel.CustomImportDef customTripSheetDef);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateCustomTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/UpdateCustomTripSheetDefResponse")]
        System.IAsyncResult BeginUpdateCustomTripSheetDef(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateCustomTripSheetDef(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/AddNewCustomTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/AddNewCustomTripSheetDefResponse")]
        bool AddNewCustomTripSheetDef(out string errorString, string token, int svClientId, SVModel.CustomImportDef customTripSheetDef);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/AddNewCustomTripSheetDef", ReplyAction="http://tempuri.org/IReportingService/AddNewCustomTripSheetDefResponse")]
        System.IAsyncResult BeginAddNewCustomTripSheetDef(string token, int svClientId, SVModel.CustomImportDef customTripSheetDef, System.AsyncCallback callback, object asyncState);
        
        bool EndAddNewCustomTripSheetDef(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetZipInfoByState", ReplyAction="http://tempuri.org/IReportingService/GetZipInfoByStateResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> GetZipInfoByState(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetZipInfoByState", ReplyAction="http://tempuri.org/IReportingService/GetZipInfoByStateResponse")]
        System.IAsyncResult BeginGetZipInfoByState(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<string> stateList, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ZipInfo> EndGetZipInfoByState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetZipCodeStates", ReplyAction="http://tempuri.org/IReportingService/GetZipCodeStatesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.StateSelect> GetZipCodeStates(string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetZipCodeStates", ReplyAction="http://tempuri.org/IReportingService/GetZipCodeStatesResponse")]
        System.IAsyncResult BeginGetZipCodeStates(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.StateSelect> EndGetZipCodeStates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetKPIForDate", ReplyAction="http://tempuri.org/IReportingService/GetKPIForDateResponse")]
        SVModel.KPI.KPIByDay GetKPIForDate(out string errorMessage, string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetKPIForDate", ReplyAction="http://tempuri.org/IReportingService/GetKPIForDateResponse")]
        System.IAsyncResult BeginGetKPIForDate(string token, int svClientId, string forDate, SVModel.RunCharge.MileChargeCalMethod mileCalcMetod, System.AsyncCallback callback, object asyncState);
        
        SVModel.KPI.KPIByDay EndGetKPIForDate(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetEmployeeSignatures", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeSignaturesResponse")]
        System.Collections.ObjectModel.ObservableCollection<string> GetEmployeeSignatures(out string errorMsg, string token, int svClientId, int employeeId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetEmployeeSignatures", ReplyAction="http://tempuri.org/IReportingService/GetEmployeeSignaturesResponse")]
        System.IAsyncResult BeginGetEmployeeSignatures(string token, int svClientId, int employeeId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetEmployeeSignatures(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetLogisticareCompletedTrips", ReplyAction="http://tempuri.org/IReportingService/GetLogisticareCompletedTripsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareCompletedTrip> GetLogisticareCompletedTrips(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetLogisticareCompletedTrips", ReplyAction="http://tempuri.org/IReportingService/GetLogisticareCompletedTripsResponse")]
        System.IAsyncResult BeginGetLogisticareCompletedTrips(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, bool useArriveTime, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.LogisticareCompletedTrip> EndGetLogisticareCompletedTrips(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/InsertBreak", ReplyAction="http://tempuri.org/IReportingService/InsertBreakResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.OTPTrip))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NSchEventExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SVModel.NAddressLocationWithCount))]
        SVModel.NSchTrip InsertBreak(out string errorMsg, string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/InsertBreak", ReplyAction="http://tempuri.org/IReportingService/InsertBreakResponse")]
        System.IAsyncResult BeginInsertBreak(string wcfToken, int svClientId, int runId, double breakMinutes, string userName, string breakStartTime, int beforeServiceId, System.AsyncCallback callback, object asyncState);
        
        SVModel.NSchTrip EndInsertBreak(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/ChangeTripCustomerId", ReplyAction="http://tempuri.org/IReportingService/ChangeTripCustomerIdResponse")]
        bool ChangeTripCustomerId(out string errorMsg, string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/ChangeTripCustomerId", ReplyAction="http://tempuri.org/IReportingService/ChangeTripCustomerIdResponse")]
        System.IAsyncResult BeginChangeTripCustomerId(string wcfToken, int svClientId, System.Guid tripGUID, int newCustomerId, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndChangeTripCustomerId(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateRunCharges", ReplyAction="http://tempuri.org/IReportingService/UpdateRunChargesResponse")]
        void UpdateRunCharges(int svClientId, string fromDate, string toDate, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateRunCharges", ReplyAction="http://tempuri.org/IReportingService/UpdateRunChargesResponse")]
        System.IAsyncResult BeginUpdateRunCharges(int svClientId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateRunCharges(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetNotifyPreview", ReplyAction="http://tempuri.org/IReportingService/GetNotifyPreviewResponse")]
        System.Collections.ObjectModel.ObservableCollection<string> GetNotifyPreview(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetNotifyPreview", ReplyAction="http://tempuri.org/IReportingService/GetNotifyPreviewResponse")]
        System.IAsyncResult BeginGetNotifyPreview(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string useTemplatePrefix, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetNotifyPreview(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SendAllTestNotifications", ReplyAction="http://tempuri.org/IReportingService/SendAllTestNotificationsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string SendAllTestNotifications(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SendAllTestNotifications", ReplyAction="http://tempuri.org/IReportingService/SendAllTestNotificationsResponse")]
        System.IAsyncResult BeginSendAllTestNotifications(string token, int svClientId, int customerId, string toPhoneNumber, string toEmail, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string previewNotificationType, string useTemplatePrefix, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndSendAllTestNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateCustomersNotificationSetting", ReplyAction="http://tempuri.org/IReportingService/UpdateCustomersNotificationSettingResponse")]
        bool UpdateCustomersNotificationSetting(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateCustomersNotificationSetting", ReplyAction="http://tempuri.org/IReportingService/UpdateCustomersNotificationSettingResponse")]
        System.IAsyncResult BeginUpdateCustomersNotificationSetting(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, SVModel.Customer.NotificationSetting settingType, bool updVal, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateCustomersNotificationSetting(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/ProcessNextDayNotificationsByCustomers", ReplyAction="http://tempuri.org/IReportingService/ProcessNextDayNotificationsByCustomersResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string ProcessNextDayNotificationsByCustomers(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/ProcessNextDayNotificationsByCustomers", ReplyAction="http://tempuri.org/IReportingService/ProcessNextDayNotificationsByCustomersResponse")]
        System.IAsyncResult BeginProcessNextDayNotificationsByCustomers(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<int> customerIdList, string notificationType, string userName, string useTemplatePrefix, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndProcessNextDayNotificationsByCustomers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetAllTSNotificationLog", ReplyAction="http://tempuri.org/IReportingService/GetAllTSNotificationLogResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> GetAllTSNotificationLog(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetAllTSNotificationLog", ReplyAction="http://tempuri.org/IReportingService/GetAllTSNotificationLogResponse")]
        System.IAsyncResult BeginGetAllTSNotificationLog(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> EndGetAllTSNotificationLog(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetDaysTSNotificationLogByDate", ReplyAction="http://tempuri.org/IReportingService/GetDaysTSNotificationLogByDateResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> GetDaysTSNotificationLogByDate(out string errorMsg, string token, int svClientId, System.DateTime fromDate, System.DateTime toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetDaysTSNotificationLogByDate", ReplyAction="http://tempuri.org/IReportingService/GetDaysTSNotificationLogByDateResponse")]
        System.IAsyncResult BeginGetDaysTSNotificationLogByDate(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.TSNotificationLog> EndGetDaysTSNotificationLogByDate(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetPriorDayNotifications", ReplyAction="http://tempuri.org/IReportingService/GetPriorDayNotificationsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> GetPriorDayNotifications(out string errorMsg, string token, int svClientId, System.DateTime fromDate, System.DateTime toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetPriorDayNotifications", ReplyAction="http://tempuri.org/IReportingService/GetPriorDayNotificationsResponse")]
        System.IAsyncResult BeginGetPriorDayNotifications(string token, int svClientId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> EndGetPriorDayNotifications(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetAllPriorDayNotifications", ReplyAction="http://tempuri.org/IReportingService/GetAllPriorDayNotificationsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> GetAllPriorDayNotifications(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetAllPriorDayNotifications", ReplyAction="http://tempuri.org/IReportingService/GetAllPriorDayNotificationsResponse")]
        System.IAsyncResult BeginGetAllPriorDayNotifications(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.PriorDayNotifications> EndGetAllPriorDayNotifications(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetNotificationTemplates", ReplyAction="http://tempuri.org/IReportingService/GetNotificationTemplatesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationTemplate> GetNotificationTemplates(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetNotificationTemplates", ReplyAction="http://tempuri.org/IReportingService/GetNotificationTemplatesResponse")]
        System.IAsyncResult BeginGetNotificationTemplates(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationTemplate> EndGetNotificationTemplates(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateNotificationTemplate", ReplyAction="http://tempuri.org/IReportingService/UpdateNotificationTemplateResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string UpdateNotificationTemplate(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateNotificationTemplate", ReplyAction="http://tempuri.org/IReportingService/UpdateNotificationTemplateResponse")]
        System.IAsyncResult BeginUpdateNotificationTemplate(string token, int svClientId, string userName, SVModel.NotificationTemplate templateData, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndUpdateNotificationTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetAllTwilioNumbers", ReplyAction="http://tempuri.org/IReportingService/GetAllTwilioNumbersResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.TwilioPhoneNumbers> GetAllTwilioNumbers(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetAllTwilioNumbers", ReplyAction="http://tempuri.org/IReportingService/GetAllTwilioNumbersResponse")]
        System.IAsyncResult BeginGetAllTwilioNumbers(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.TwilioPhoneNumbers> EndGetAllTwilioNumbers(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetSmsUsageByClient", ReplyAction="http://tempuri.org/IReportingService/GetSmsUsageByClientResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.SmsDailyUsage> GetSmsUsageByClient(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetSmsUsageByClient", ReplyAction="http://tempuri.org/IReportingService/GetSmsUsageByClientResponse")]
        System.IAsyncResult BeginGetSmsUsageByClient(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.SmsDailyUsage> EndGetSmsUsageByClient(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetSmsUsagePerPhoneNumber", ReplyAction="http://tempuri.org/IReportingService/GetSmsUsagePerPhoneNumberResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.SmsPhoneUsage> GetSmsUsagePerPhoneNumber(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetSmsUsagePerPhoneNumber", ReplyAction="http://tempuri.org/IReportingService/GetSmsUsagePerPhoneNumberResponse")]
        System.IAsyncResult BeginGetSmsUsagePerPhoneNumber(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.SmsPhoneUsage> EndGetSmsUsagePerPhoneNumber(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetNotificationSchedules", ReplyAction="http://tempuri.org/IReportingService/GetNotificationSchedulesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationSchedule> GetNotificationSchedules(out string errorMsg, string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetNotificationSchedules", ReplyAction="http://tempuri.org/IReportingService/GetNotificationSchedulesResponse")]
        System.IAsyncResult BeginGetNotificationSchedules(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.NotificationSchedule> EndGetNotificationSchedules(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateNotificationSchedule", ReplyAction="http://tempuri.org/IReportingService/UpdateNotificationScheduleResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string UpdateNotificationSchedule(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateNotificationSchedule", ReplyAction="http://tempuri.org/IReportingService/UpdateNotificationScheduleResponse")]
        System.IAsyncResult BeginUpdateNotificationSchedule(string token, int svClientId, string userName, SVModel.NotificationSchedule notificationSchedule, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndUpdateNotificationSchedule(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteNotificationTemplate", ReplyAction="http://tempuri.org/IReportingService/DeleteNotificationTemplateResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string DeleteNotificationTemplate(string token, int svClientId, string prefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteNotificationTemplate", ReplyAction="http://tempuri.org/IReportingService/DeleteNotificationTemplateResponse")]
        System.IAsyncResult BeginDeleteNotificationTemplate(string token, int svClientId, string prefix, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndDeleteNotificationTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/UpdateTripNotificationStatus", ReplyAction="http://tempuri.org/IReportingService/UpdateTripNotificationStatusResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string UpdateTripNotificationStatus(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/UpdateTripNotificationStatus", ReplyAction="http://tempuri.org/IReportingService/UpdateTripNotificationStatusResponse")]
        System.IAsyncResult BeginUpdateTripNotificationStatus(string token, int svClientId, System.DateTime serviceDate, int customerId, string notificationStatus, string userName, System.Guid tripGuid, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndUpdateTripNotificationStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SendTestFacilityEmails", ReplyAction="http://tempuri.org/IReportingService/SendTestFacilityEmailsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string SendTestFacilityEmails(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SendTestFacilityEmails", ReplyAction="http://tempuri.org/IReportingService/SendTestFacilityEmailsResponse")]
        System.IAsyncResult BeginSendTestFacilityEmails(string token, int svClientId, System.DateTime serviceDate, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, string toEmail, string useTemplatePrefix, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndSendTestFacilityEmails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SendFacilityEmails", ReplyAction="http://tempuri.org/IReportingService/SendFacilityEmailsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string SendFacilityEmails(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SendFacilityEmails", ReplyAction="http://tempuri.org/IReportingService/SendFacilityEmailsResponse")]
        System.IAsyncResult BeginSendFacilityEmails(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> commonLocList, System.DateTime serviceDate, string useTemplatePrefix, string userName, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="errorMsg")]
        string EndSendFacilityEmails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetRunStats", ReplyAction="http://tempuri.org/IReportingService/GetRunStatsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.API.RunStat> GetRunStats(out string errorMsg, string token, int svClientId, string fromUTCDateTime, string toUTCDateTime);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetRunStats", ReplyAction="http://tempuri.org/IReportingService/GetRunStatsResponse")]
        System.IAsyncResult BeginGetRunStats(string token, int svClientId, string fromUTCDateTime, string toUTCDateTime, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.API.RunStat> EndGetRunStats(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetSettingsChangeDetail", ReplyAction="http://tempuri.org/IReportingService/GetSettingsChangeDetailResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> GetSettingsChangeDetail(string token, int SVClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetSettingsChangeDetail", ReplyAction="http://tempuri.org/IReportingService/GetSettingsChangeDetailResponse")]
        System.IAsyncResult BeginGetSettingsChangeDetail(string token, int SVClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ChangeLog> EndGetSettingsChangeDetail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveUserAPIClientMap", ReplyAction="http://tempuri.org/IReportingService/SaveUserAPIClientMapResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> SaveUserAPIClientMap(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveUserAPIClientMap", ReplyAction="http://tempuri.org/IReportingService/SaveUserAPIClientMapResponse")]
        System.IAsyncResult BeginSaveUserAPIClientMap(string token, int SVClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> apiMapList, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> EndSaveUserAPIClientMap(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetUserAPIClientMap", ReplyAction="http://tempuri.org/IReportingService/GetUserAPIClientMapResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> GetUserAPIClientMap(string token, int SVClientId, int employeeId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetUserAPIClientMap", ReplyAction="http://tempuri.org/IReportingService/GetUserAPIClientMapResponse")]
        System.IAsyncResult BeginGetUserAPIClientMap(string token, int SVClientId, int employeeId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.APIUserClientMap> EndGetUserAPIClientMap(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/IsRunTodayAndPulledOut", ReplyAction="http://tempuri.org/IReportingService/IsRunTodayAndPulledOutResponse")]
        bool IsRunTodayAndPulledOut(string token, int SVClientId, int runId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/IsRunTodayAndPulledOut", ReplyAction="http://tempuri.org/IReportingService/IsRunTodayAndPulledOutResponse")]
        System.IAsyncResult BeginIsRunTodayAndPulledOut(string token, int SVClientId, int runId, System.AsyncCallback callback, object asyncState);
        
        bool EndIsRunTodayAndPulledOut(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SendScheduledNotifications", ReplyAction="http://tempuri.org/IReportingService/SendScheduledNotificationsResponse")]
        bool SendScheduledNotifications(out string errorMsg, string token, int svClientId, int notificationSchId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SendScheduledNotifications", ReplyAction="http://tempuri.org/IReportingService/SendScheduledNotificationsResponse")]
        System.IAsyncResult BeginSendScheduledNotifications(string token, int svClientId, int notificationSchId, System.AsyncCallback callback, object asyncState);
        
        bool EndSendScheduledNotifications(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SaveTripBillingHistory", ReplyAction="http://tempuri.org/IReportingService/SaveTripBillingHistoryResponse")]
        bool SaveTripBillingHistory(out string errorMsg, string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SaveTripBillingHistory", ReplyAction="http://tempuri.org/IReportingService/SaveTripBillingHistoryResponse")]
        System.IAsyncResult BeginSaveTripBillingHistory(string token, int svClientId, System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory> billingHistoryList, string userName, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveTripBillingHistory(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/CopyCalendarTripChargesForDateRange", ReplyAction="http://tempuri.org/IReportingService/CopyCalendarTripChargesForDateRangeResponse")]
        void CopyCalendarTripChargesForDateRange(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/CopyCalendarTripChargesForDateRange", ReplyAction="http://tempuri.org/IReportingService/CopyCalendarTripChargesForDateRangeResponse")]
        System.IAsyncResult BeginCopyCalendarTripChargesForDateRange(int svClientId, int fundingSourceId, string fromDate, string toDate, string userName, System.AsyncCallback callback, object asyncState);
        
        void EndCopyCalendarTripChargesForDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetNEmployeeLiteById", ReplyAction="http://tempuri.org/IReportingService/GetNEmployeeLiteByIdResponse")]
        SVModel.NEmployeeLite GetNEmployeeLiteById(string token, int svClientId, int employeeId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetNEmployeeLiteById", ReplyAction="http://tempuri.org/IReportingService/GetNEmployeeLiteByIdResponse")]
        System.IAsyncResult BeginGetNEmployeeLiteById(string token, int svClientId, int employeeId, System.AsyncCallback callback, object asyncState);
        
        SVModel.NEmployeeLite EndGetNEmployeeLiteById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/DeleteReportDef", ReplyAction="http://tempuri.org/IReportingService/DeleteReportDefResponse")]
        void DeleteReportDef(string token, int svClientId, System.Guid defId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/DeleteReportDef", ReplyAction="http://tempuri.org/IReportingService/DeleteReportDefResponse")]
        System.IAsyncResult BeginDeleteReportDef(string token, int svClientId, System.Guid defId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteReportDef(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/HowManyFutureCalendarTripsScheduled", ReplyAction="http://tempuri.org/IReportingService/HowManyFutureCalendarTripsScheduledResponse")]
        int HowManyFutureCalendarTripsScheduled(string token, int svClientId, System.Guid recurringParentId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/HowManyFutureCalendarTripsScheduled", ReplyAction="http://tempuri.org/IReportingService/HowManyFutureCalendarTripsScheduledResponse")]
        System.IAsyncResult BeginHowManyFutureCalendarTripsScheduled(string token, int svClientId, System.Guid recurringParentId, System.AsyncCallback callback, object asyncState);
        
        int EndHowManyFutureCalendarTripsScheduled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/SetModivCareStartDate", ReplyAction="http://tempuri.org/IReportingService/SetModivCareStartDateResponse")]
        void SetModivCareStartDate(string token, int svClientId, System.DateTime startDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/SetModivCareStartDate", ReplyAction="http://tempuri.org/IReportingService/SetModivCareStartDateResponse")]
        System.IAsyncResult BeginSetModivCareStartDate(string token, int svClientId, System.DateTime startDate, System.AsyncCallback callback, object asyncState);
        
        void EndSetModivCareStartDate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReportingService/GetModivCareStartDate", ReplyAction="http://tempuri.org/IReportingService/GetModivCareStartDateResponse")]
        System.DateTime GetModivCareStartDate(string token, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IReportingService/GetModivCareStartDate", ReplyAction="http://tempuri.org/IReportingService/GetModivCareStartDateResponse")]
        System.IAsyncResult BeginGetModivCareStartDate(string token, int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.DateTime EndGetModivCareStartDate(System.IAsyncResult result);
    }
}
