namespace CymeVel.SVServiceReference2
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SVServiceReference2.IService2")]
    public interface IService2
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/Login", ReplyAction="http://tempuri.org/IService2/LoginResponse")]
        System.Collections.ObjectModel.ObservableCollection<SchEvent> Login(out string errorMessage, out int retMDCId, out int runId, int mdcId, string forDate, string email, string run, string vehicle);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/Login", ReplyAction="http://tempuri.org/IService2/LoginResponse")]
        System.IAsyncResult BeginLogin(int mdcId, string forDate, string email, string run, string vehicle, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SchEvent> EndLogin(out string errorMessage, out int retMDCId, out int runId, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/Logoff", ReplyAction="http://tempuri.org/IService2/LogoffResponse")]
        void Logoff(int mdcId, int runId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/Logoff", ReplyAction="http://tempuri.org/IService2/LogoffResponse")]
        System.IAsyncResult BeginLogoff(int mdcId, int runId, string userName, System.AsyncCallback callback, object asyncState);
        
        void EndLogoff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/Hibernate", ReplyAction="http://tempuri.org/IService2/HibernateResponse")]
        void Hibernate(int mdcId, int runId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/Hibernate", ReplyAction="http://tempuri.org/IService2/HibernateResponse")]
        System.IAsyncResult BeginHibernate(int mdcId, int runId, string userName, System.AsyncCallback callback, object asyncState);
        
        void EndHibernate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/Ping", ReplyAction="http://tempuri.org/IService2/PingResponse")]
        System.Collections.ObjectModel.ObservableCollection<SchEvent> Ping(out string dispatchMessage, out int dispatchMessageId, [System.ServiceModel.MessageParameterAttribute(Name="ping")] GPSPing ping1);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/Ping", ReplyAction="http://tempuri.org/IService2/PingResponse")]
        System.IAsyncResult BeginPing(GPSPing ping, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SchEvent> EndPing(out string dispatchMessage, out int dispatchMessageId, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/SendMessage", ReplyAction="http://tempuri.org/IService2/SendMessageResponse")]
        System.Collections.ObjectModel.ObservableCollection<SchEvent> SendMessage(out string dispatchMessage, out int dispatchMessageId, WM7Message msg);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/SendMessage", ReplyAction="http://tempuri.org/IService2/SendMessageResponse")]
        System.IAsyncResult BeginSendMessage(WM7Message msg, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SchEvent> EndSendMessage(out string dispatchMessage, out int dispatchMessageId, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/PerformSchEventAction", ReplyAction="http://tempuri.org/IService2/PerformSchEventActionResponse")]
        bool PerformSchEventAction(out string errorMsg, SchEventAction schEventAction);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/PerformSchEventAction", ReplyAction="http://tempuri.org/IService2/PerformSchEventActionResponse")]
        System.IAsyncResult BeginPerformSchEventAction(SchEventAction schEventAction, System.AsyncCallback callback, object asyncState);
        
        bool EndPerformSchEventAction(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetCannedMessages", ReplyAction="http://tempuri.org/IService2/GetCannedMessagesResponse")]
        System.Collections.ObjectModel.ObservableCollection<CannedMessage> GetCannedMessages(string userName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetCannedMessages", ReplyAction="http://tempuri.org/IService2/GetCannedMessagesResponse")]
        System.IAsyncResult BeginGetCannedMessages(string userName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<CannedMessage> EndGetCannedMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/SendCannedMessage", ReplyAction="http://tempuri.org/IService2/SendCannedMessageResponse")]
        void SendCannedMessage(DriverMessage1 message);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/SendCannedMessage", ReplyAction="http://tempuri.org/IService2/SendCannedMessageResponse")]
        System.IAsyncResult BeginSendCannedMessage(DriverMessage1 message, System.AsyncCallback callback, object asyncState);
        
        void EndSendCannedMessage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetTomorrow", ReplyAction="http://tempuri.org/IService2/GetTomorrowResponse")]
        Tomorrow GetTomorrow(string userName, string strTomorrowDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetTomorrow", ReplyAction="http://tempuri.org/IService2/GetTomorrowResponse")]
        System.IAsyncResult BeginGetTomorrow(string userName, string strTomorrowDate, System.AsyncCallback callback, object asyncState);
        
        Tomorrow EndGetTomorrow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/SaveSignature", ReplyAction="http://tempuri.org/IService2/SaveSignatureResponse")]
        bool SaveSignature(out string errorString, Signature sig);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/SaveSignature", ReplyAction="http://tempuri.org/IService2/SaveSignatureResponse")]
        System.IAsyncResult BeginSaveSignature(Signature sig, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveSignature(out string errorString, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/SaveDefaultPassengerSignature", ReplyAction="http://tempuri.org/IService2/SaveDefaultPassengerSignatureResponse")]
        bool SaveDefaultPassengerSignature(out string errorMessage, string token, int scheduleViewerClientId, Signature signature);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/SaveDefaultPassengerSignature", ReplyAction="http://tempuri.org/IService2/SaveDefaultPassengerSignatureResponse")]
        System.IAsyncResult BeginSaveDefaultPassengerSignature(string token, int scheduleViewerClientId, Signature signature, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveDefaultPassengerSignature(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetSignature", ReplyAction="http://tempuri.org/IService2/GetSignatureResponse")]
        Signature GetSignature(int svClientId, System.Guid tripGUID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetSignature", ReplyAction="http://tempuri.org/IService2/GetSignatureResponse")]
        System.IAsyncResult BeginGetSignature(int svClientId, System.Guid tripGUID, System.AsyncCallback callback, object asyncState);
        
        Signature EndGetSignature(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetSignatures", ReplyAction="http://tempuri.org/IService2/GetSignaturesResponse")]
        System.Collections.ObjectModel.ObservableCollection<Signature> GetSignatures(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetSignatures", ReplyAction="http://tempuri.org/IService2/GetSignaturesResponse")]
        System.IAsyncResult BeginGetSignatures(int svClientId, System.Collections.ObjectModel.ObservableCollection<System.Guid> tripGUID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Signature> EndGetSignatures(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/DoTripAction", ReplyAction="http://tempuri.org/IService2/DoTripActionResponse")]
        void DoTripAction(TripAction tripAction);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/DoTripAction", ReplyAction="http://tempuri.org/IService2/DoTripActionResponse")]
        System.IAsyncResult BeginDoTripAction(TripAction tripAction, System.AsyncCallback callback, object asyncState);
        
        void EndDoTripAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetPhoneNumbers", ReplyAction="http://tempuri.org/IService2/GetPhoneNumbersResponse")]
        System.Collections.ObjectModel.ObservableCollection<PhoneNumber> GetPhoneNumbers(int svClientId, PhoneNumberType phoneNumberType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetPhoneNumbers", ReplyAction="http://tempuri.org/IService2/GetPhoneNumbersResponse")]
        System.IAsyncResult BeginGetPhoneNumbers(int svClientId, PhoneNumberType phoneNumberType, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<PhoneNumber> EndGetPhoneNumbers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetPhoneNumbersByEmail", ReplyAction="http://tempuri.org/IService2/GetPhoneNumbersByEmailResponse")]
        System.Collections.ObjectModel.ObservableCollection<PhoneNumber> GetPhoneNumbersByEmail(string email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetPhoneNumbersByEmail", ReplyAction="http://tempuri.org/IService2/GetPhoneNumbersByEmailResponse")]
        System.IAsyncResult BeginGetPhoneNumbersByEmail(string email, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<PhoneNumber> EndGetPhoneNumbersByEmail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/AddNewPhoneNumber", ReplyAction="http://tempuri.org/IService2/AddNewPhoneNumberResponse")]
        bool AddNewPhoneNumber(out string errorMessage, int svClientId, PhoneNumber phoneNumberToAdd);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/AddNewPhoneNumber", ReplyAction="http://tempuri.org/IService2/AddNewPhoneNumberResponse")]
        System.IAsyncResult BeginAddNewPhoneNumber(int svClientId, PhoneNumber phoneNumberToAdd, System.AsyncCallback callback, object asyncState);
        
        bool EndAddNewPhoneNumber(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/DeletePhoneNumber", ReplyAction="http://tempuri.org/IService2/DeletePhoneNumberResponse")]
        bool DeletePhoneNumber(out string errorMessage, int svClientId, System.Guid phoneNumberId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/DeletePhoneNumber", ReplyAction="http://tempuri.org/IService2/DeletePhoneNumberResponse")]
        System.IAsyncResult BeginDeletePhoneNumber(int svClientId, System.Guid phoneNumberId, System.AsyncCallback callback, object asyncState);
        
        bool EndDeletePhoneNumber(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/UpdatePhoneNumber", ReplyAction="http://tempuri.org/IService2/UpdatePhoneNumberResponse")]
        bool UpdatePhoneNumber(out string errorMessage, int svClientId, PhoneNumber phoneNumberToUpdate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/UpdatePhoneNumber", ReplyAction="http://tempuri.org/IService2/UpdatePhoneNumberResponse")]
        System.IAsyncResult BeginUpdatePhoneNumber(int svClientId, PhoneNumber phoneNumberToUpdate, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdatePhoneNumber(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetSettings1", ReplyAction="http://tempuri.org/IService2/GetSettings1Response")]
        System.Collections.ObjectModel.ObservableCollection<Setting1> GetSettings1(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetSettings1", ReplyAction="http://tempuri.org/IService2/GetSettings1Response")]
        System.IAsyncResult BeginGetSettings1(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetSettings1(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetNotificationSettings", ReplyAction="http://tempuri.org/IService2/GetNotificationSettingsResponse")]
        System.Collections.ObjectModel.ObservableCollection<Setting1> GetNotificationSettings(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetNotificationSettings", ReplyAction="http://tempuri.org/IService2/GetNotificationSettingsResponse")]
        System.IAsyncResult BeginGetNotificationSettings(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetNotificationSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetAllNotificationSettings", ReplyAction="http://tempuri.org/IService2/GetAllNotificationSettingsResponse")]
        System.Collections.ObjectModel.ObservableCollection<Setting1> GetAllNotificationSettings(int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetAllNotificationSettings", ReplyAction="http://tempuri.org/IService2/GetAllNotificationSettingsResponse")]
        System.IAsyncResult BeginGetAllNotificationSettings(int svClientId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Setting1> EndGetAllNotificationSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/UpdateSetting", ReplyAction="http://tempuri.org/IService2/UpdateSettingResponse")]
        bool UpdateSetting(out string errorMsg, int svClientId, string userName, Setting1 mySetting);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/UpdateSetting", ReplyAction="http://tempuri.org/IService2/UpdateSettingResponse")]
        System.IAsyncResult BeginUpdateSetting(int svClientId, string userName, Setting1 mySetting, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateSetting(out string errorMsg, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/Login1", ReplyAction="http://tempuri.org/IService2/Login1Response")]
        LoginResponse Login1(int mdcId, string forDate, string email, string run, string vehicle);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/Login1", ReplyAction="http://tempuri.org/IService2/Login1Response")]
        System.IAsyncResult BeginLogin1(int mdcId, string forDate, string email, string run, string vehicle, System.AsyncCallback callback, object asyncState);
        
        LoginResponse EndLogin1(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/UpdateMDCSVIds", ReplyAction="http://tempuri.org/IService2/UpdateMDCSVIdsResponse")]
        bool UpdateMDCSVIds(out string errorMessage, int svClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/UpdateMDCSVIds", ReplyAction="http://tempuri.org/IService2/UpdateMDCSVIdsResponse")]
        System.IAsyncResult BeginUpdateMDCSVIds(int svClientId, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateMDCSVIds(out string errorMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/UpdateEventLatLon", ReplyAction="http://tempuri.org/IService2/UpdateEventLatLonResponse")]
        void UpdateEventLatLon(string token, int svClientId, int serviceId, double lon, double lat);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/UpdateEventLatLon", ReplyAction="http://tempuri.org/IService2/UpdateEventLatLonResponse")]
        System.IAsyncResult BeginUpdateEventLatLon(string token, int svClientId, int serviceId, double lon, double lat, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateEventLatLon(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetUrlForDefaultSignature", ReplyAction="http://tempuri.org/IService2/GetUrlForDefaultSignatureResponse")]
        string GetUrlForDefaultSignature(string token, int scheduleViewerClientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService2/GetUrlForDefaultSignature", ReplyAction="http://tempuri.org/IService2/GetUrlForDefaultSignatureResponse")]
        System.IAsyncResult BeginGetUrlForDefaultSignature(string token, int scheduleViewerClientId, System.AsyncCallback callback, object asyncState);
        
        string EndGetUrlForDefaultSignature(System.IAsyncResult result);
    }
}
