namespace CymeVel.BrokerageService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BrokerageService.IBrokerageService")]
    public interface IBrokerageService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/UnassignTrips", ReplyAction="http://tempuri.org/IBrokerageService/UnassignTripsResponse")]
        bool UnassignTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/UnassignTrips", ReplyAction="http://tempuri.org/IBrokerageService/UnassignTripsResponse")]
        System.IAsyncResult BeginUnassignTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState);
        
        bool EndUnassignTrips(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/GetProviderDailyStats", ReplyAction="http://tempuri.org/IBrokerageService/GetProviderDailyStatsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> GetProviderDailyStats(out string errorMessage, int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/GetProviderDailyStats", ReplyAction="http://tempuri.org/IBrokerageService/GetProviderDailyStatsResponse")]
        System.IAsyncResult BeginGetProviderDailyStats(int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.ProviderDailyStat> EndGetProviderDailyStats(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/RejectTrips", ReplyAction="http://tempuri.org/IBrokerageService/RejectTripsResponse")]
        bool RejectTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/RejectTrips", ReplyAction="http://tempuri.org/IBrokerageService/RejectTripsResponse")]
        System.IAsyncResult BeginRejectTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, System.AsyncCallback callback, object asyncState);
        
        bool EndRejectTrips(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/AssignTrips", ReplyAction="http://tempuri.org/IBrokerageService/AssignTripsResponse")]
        bool AssignTrips(out string errorString, int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/AssignTrips", ReplyAction="http://tempuri.org/IBrokerageService/AssignTripsResponse")]
        System.IAsyncResult BeginAssignTrips(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUIDList, string providerName, System.AsyncCallback callback, object asyncState);
        
        bool EndAssignTrips(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/GetVehicleGroups", ReplyAction="http://tempuri.org/IBrokerageService/GetVehicleGroupsResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> GetVehicleGroups(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/GetVehicleGroups", ReplyAction="http://tempuri.org/IBrokerageService/GetVehicleGroupsResponse")]
        System.IAsyncResult BeginGetVehicleGroups(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.VehicleGroup> EndGetVehicleGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/AddNewVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/AddNewVehicleGroupResponse")]
        bool AddNewVehicleGroup(out string errorMessage, int svClientId, SVModel.VehicleGroup vehicGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/AddNewVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/AddNewVehicleGroupResponse")]
        System.IAsyncResult BeginAddNewVehicleGroup(int svClientId, SVModel.VehicleGroup vehicGroup, System.AsyncCallback callback, object asyncState);
        
        bool EndAddNewVehicleGroup(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/UpdateVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/UpdateVehicleGroupResponse")]
        bool UpdateVehicleGroup(out string errorMessage, int svClientId, SVModel.VehicleGroup vehicGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/UpdateVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/UpdateVehicleGroupResponse")]
        System.IAsyncResult BeginUpdateVehicleGroup(int svClientId, SVModel.VehicleGroup vehicGroup, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateVehicleGroup(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/DeleteVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/DeleteVehicleGroupResponse")]
        bool DeleteVehicleGroup(out string errorMessage, int svClientId, System.Guid vehicGroupId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/DeleteVehicleGroup", ReplyAction="http://tempuri.org/IBrokerageService/DeleteVehicleGroupResponse")]
        System.IAsyncResult BeginDeleteVehicleGroup(int svClientId, System.Guid vehicGroupId, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteVehicleGroup(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/SetEmployeeVehilceIds", ReplyAction="http://tempuri.org/IBrokerageService/SetEmployeeVehilceIdsResponse")]
        bool SetEmployeeVehilceIds(out string errorMessage, int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/SetEmployeeVehilceIds", ReplyAction="http://tempuri.org/IBrokerageService/SetEmployeeVehilceIdsResponse")]
        System.IAsyncResult BeginSetEmployeeVehilceIds(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, System.AsyncCallback callback, object asyncState);
        
        bool EndSetEmployeeVehilceIds(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/SetEmployeeFundingSourceIds", ReplyAction="http://tempuri.org/IBrokerageService/SetEmployeeFundingSourceIdsResponse")]
        bool SetEmployeeFundingSourceIds(out string errorMessage, int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/SetEmployeeFundingSourceIds", ReplyAction="http://tempuri.org/IBrokerageService/SetEmployeeFundingSourceIdsResponse")]
        System.IAsyncResult BeginSetEmployeeFundingSourceIds(int svClientId, int employeeId, System.Collections.ObjectModel.ObservableCollection<int> vehicleIds, System.AsyncCallback callback, object asyncState);
        
        bool EndSetEmployeeFundingSourceIds(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/GetTimeZones", ReplyAction="http://tempuri.org/IBrokerageService/GetTimeZonesResponse")]
        System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> GetTimeZones();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/GetTimeZones", ReplyAction="http://tempuri.org/IBrokerageService/GetTimeZonesResponse")]
        System.IAsyncResult BeginGetTimeZones(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SVModel.SVTimeZoneInfo> EndGetTimeZones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/EnqueueRunBatchScriptForDate", ReplyAction="http://tempuri.org/IBrokerageService/EnqueueRunBatchScriptForDateResponse")]
        bool EnqueueRunBatchScriptForDate(out string errorString, int svClientId, System.Guid batchScriptId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/EnqueueRunBatchScriptForDate", ReplyAction="http://tempuri.org/IBrokerageService/EnqueueRunBatchScriptForDateResponse")]
        System.IAsyncResult BeginEnqueueRunBatchScriptForDate(int svClientId, System.Guid batchScriptId, string forDate, System.AsyncCallback callback, object asyncState);
        
        bool EndEnqueueRunBatchScriptForDate(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrokerageService/LoadSchedule", ReplyAction="http://tempuri.org/IBrokerageService/LoadScheduleResponse")]
        void LoadSchedule(int svClientId, string forDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBrokerageService/LoadSchedule", ReplyAction="http://tempuri.org/IBrokerageService/LoadScheduleResponse")]
        System.IAsyncResult BeginLoadSchedule(int svClientId, string forDate, System.AsyncCallback callback, object asyncState);
        
        void EndLoadSchedule(System.IAsyncResult result);
    }
}
