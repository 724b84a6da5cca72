namespace CymeVel.SVServiceReference {
    [System.Runtime.Serialization.DataContractAttribute(Name="sv_Service", Namespace="http://schemas.datacontract.org/2004/07/SVManager")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class sv_Service : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ScheduleViewerClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ServiceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CustomerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SchStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SchEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SchDurationHoursField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ServiceDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> StartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> EndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte RecurringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PreferredTimeOfDayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstChoiceDayOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FirstChoiceWeekOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondChoiceDayOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double lonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double latField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ActualStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ActualEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double StartLonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double StartLatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double EndLonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double EndLatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid RecurringIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid RecurringParentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServiceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> WorkTemplateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> WorkDayIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DOWTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ServicePackageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte SchLockField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> IsWillCallField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> TripGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ServiceEventTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ReqTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> NoSoonerThanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> NoLaterThanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ETAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SpaceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ImportDistanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PurposeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> EventSequenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> IsCanceledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> FundingSourceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> TripChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> AmountPaidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuthNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServiceLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ImportDistanceDoubleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdditionalPassengersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OtherField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CallerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CreDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastModByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> LastModDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DriverEmployeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocationNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsUnauthorizedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> OdometerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> GPSArriveDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> WillCallTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PerformedByVehicleIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Other1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotificationStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> PayeeTripChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PayeeFundingSourceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ScheduledDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OtherMultiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrigOtherMultiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.ObjectModel.ObservableCollection<CymeVel.SVServiceReference.sv_EventSignature> sv_EventSignaturesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ScheduleViewerClientId {
            get {
                return this.ScheduleViewerClientIdField;
            }
            set {
                if ((this.ScheduleViewerClientIdField.Equals(value) != true)) {
                    this.ScheduleViewerClientIdField = value;
                    this.RaisePropertyChanged("ScheduleViewerClientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId {
            get {
                return this.ServiceIdField;
            }
            set {
                if ((this.ServiceIdField.Equals(value) != true)) {
                    this.ServiceIdField = value;
                    this.RaisePropertyChanged("ServiceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int CustomerId {
            get {
                return this.CustomerIdField;
            }
            set {
                if ((this.CustomerIdField.Equals(value) != true)) {
                    this.CustomerIdField = value;
                    this.RaisePropertyChanged("CustomerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.DateTime SchStartTime {
            get {
                return this.SchStartTimeField;
            }
            set {
                if ((this.SchStartTimeField.Equals(value) != true)) {
                    this.SchStartTimeField = value;
                    this.RaisePropertyChanged("SchStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.DateTime SchEndTime {
            get {
                return this.SchEndTimeField;
            }
            set {
                if ((this.SchEndTimeField.Equals(value) != true)) {
                    this.SchEndTimeField = value;
                    this.RaisePropertyChanged("SchEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public double SchDurationHours {
            get {
                return this.SchDurationHoursField;
            }
            set {
                if ((this.SchDurationHoursField.Equals(value) != true)) {
                    this.SchDurationHoursField = value;
                    this.RaisePropertyChanged("SchDurationHours");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime ServiceDate {
            get {
                return this.ServiceDateField;
            }
            set {
                if ((this.ServiceDateField.Equals(value) != true)) {
                    this.ServiceDateField = value;
                    this.RaisePropertyChanged("ServiceDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Nullable<System.DateTime> StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Nullable<System.DateTime> EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public byte Recurring {
            get {
                return this.RecurringField;
            }
            set {
                if ((this.RecurringField.Equals(value) != true)) {
                    this.RecurringField = value;
                    this.RaisePropertyChanged("Recurring");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((object.ReferenceEquals(this.IntervalField, value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public string PreferredTimeOfDay {
            get {
                return this.PreferredTimeOfDayField;
            }
            set {
                if ((object.ReferenceEquals(this.PreferredTimeOfDayField, value) != true)) {
                    this.PreferredTimeOfDayField = value;
                    this.RaisePropertyChanged("PreferredTimeOfDay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public string FirstChoiceDayOfWeek {
            get {
                return this.FirstChoiceDayOfWeekField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstChoiceDayOfWeekField, value) != true)) {
                    this.FirstChoiceDayOfWeekField = value;
                    this.RaisePropertyChanged("FirstChoiceDayOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public int FirstChoiceWeekOfMonth {
            get {
                return this.FirstChoiceWeekOfMonthField;
            }
            set {
                if ((this.FirstChoiceWeekOfMonthField.Equals(value) != true)) {
                    this.FirstChoiceWeekOfMonthField = value;
                    this.RaisePropertyChanged("FirstChoiceWeekOfMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string SecondChoiceDayOfWeek {
            get {
                return this.SecondChoiceDayOfWeekField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondChoiceDayOfWeekField, value) != true)) {
                    this.SecondChoiceDayOfWeekField = value;
                    this.RaisePropertyChanged("SecondChoiceDayOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public string Address1 {
            get {
                return this.Address1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address1Field, value) != true)) {
                    this.Address1Field = value;
                    this.RaisePropertyChanged("Address1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public string State {
            get {
                return this.StateField;
            }
            set {
                if ((object.ReferenceEquals(this.StateField, value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public string Zip {
            get {
                return this.ZipField;
            }
            set {
                if ((object.ReferenceEquals(this.ZipField, value) != true)) {
                    this.ZipField = value;
                    this.RaisePropertyChanged("Zip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public double lon {
            get {
                return this.lonField;
            }
            set {
                if ((this.lonField.Equals(value) != true)) {
                    this.lonField = value;
                    this.RaisePropertyChanged("lon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public double lat {
            get {
                return this.latField;
            }
            set {
                if ((this.latField.Equals(value) != true)) {
                    this.latField = value;
                    this.RaisePropertyChanged("lat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public System.DateTime ActualStartTime {
            get {
                return this.ActualStartTimeField;
            }
            set {
                if ((this.ActualStartTimeField.Equals(value) != true)) {
                    this.ActualStartTimeField = value;
                    this.RaisePropertyChanged("ActualStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public System.DateTime ActualEndTime {
            get {
                return this.ActualEndTimeField;
            }
            set {
                if ((this.ActualEndTimeField.Equals(value) != true)) {
                    this.ActualEndTimeField = value;
                    this.RaisePropertyChanged("ActualEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=24)]
        public double StartLon {
            get {
                return this.StartLonField;
            }
            set {
                if ((this.StartLonField.Equals(value) != true)) {
                    this.StartLonField = value;
                    this.RaisePropertyChanged("StartLon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=25)]
        public double StartLat {
            get {
                return this.StartLatField;
            }
            set {
                if ((this.StartLatField.Equals(value) != true)) {
                    this.StartLatField = value;
                    this.RaisePropertyChanged("StartLat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public double EndLon {
            get {
                return this.EndLonField;
            }
            set {
                if ((this.EndLonField.Equals(value) != true)) {
                    this.EndLonField = value;
                    this.RaisePropertyChanged("EndLon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public double EndLat {
            get {
                return this.EndLatField;
            }
            set {
                if ((this.EndLatField.Equals(value) != true)) {
                    this.EndLatField = value;
                    this.RaisePropertyChanged("EndLat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public System.Guid RecurringId {
            get {
                return this.RecurringIdField;
            }
            set {
                if ((this.RecurringIdField.Equals(value) != true)) {
                    this.RecurringIdField = value;
                    this.RaisePropertyChanged("RecurringId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public System.Guid RecurringParentId {
            get {
                return this.RecurringParentIdField;
            }
            set {
                if ((this.RecurringParentIdField.Equals(value) != true)) {
                    this.RecurringParentIdField = value;
                    this.RaisePropertyChanged("RecurringParentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public string ServiceType {
            get {
                return this.ServiceTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ServiceTypeField, value) != true)) {
                    this.ServiceTypeField = value;
                    this.RaisePropertyChanged("ServiceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=32)]
        public System.Nullable<int> WorkTemplateId {
            get {
                return this.WorkTemplateIdField;
            }
            set {
                if ((this.WorkTemplateIdField.Equals(value) != true)) {
                    this.WorkTemplateIdField = value;
                    this.RaisePropertyChanged("WorkTemplateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public System.Nullable<int> WorkDayId {
            get {
                return this.WorkDayIdField;
            }
            set {
                if ((this.WorkDayIdField.Equals(value) != true)) {
                    this.WorkDayIdField = value;
                    this.RaisePropertyChanged("WorkDayId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=34)]
        public string Comment {
            get {
                return this.CommentField;
            }
            set {
                if ((object.ReferenceEquals(this.CommentField, value) != true)) {
                    this.CommentField = value;
                    this.RaisePropertyChanged("Comment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=35)]
        public string DOWTemplate {
            get {
                return this.DOWTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DOWTemplateField, value) != true)) {
                    this.DOWTemplateField = value;
                    this.RaisePropertyChanged("DOWTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public System.Nullable<int> ServicePackageId {
            get {
                return this.ServicePackageIdField;
            }
            set {
                if ((this.ServicePackageIdField.Equals(value) != true)) {
                    this.ServicePackageIdField = value;
                    this.RaisePropertyChanged("ServicePackageId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public byte SchLock {
            get {
                return this.SchLockField;
            }
            set {
                if ((this.SchLockField.Equals(value) != true)) {
                    this.SchLockField = value;
                    this.RaisePropertyChanged("SchLock");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=38)]
        public System.Nullable<byte> IsWillCall {
            get {
                return this.IsWillCallField;
            }
            set {
                if ((this.IsWillCallField.Equals(value) != true)) {
                    this.IsWillCallField = value;
                    this.RaisePropertyChanged("IsWillCall");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=39)]
        public System.Nullable<System.Guid> TripGUID {
            get {
                return this.TripGUIDField;
            }
            set {
                if ((this.TripGUIDField.Equals(value) != true)) {
                    this.TripGUIDField = value;
                    this.RaisePropertyChanged("TripGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public System.Nullable<int> ServiceEventType {
            get {
                return this.ServiceEventTypeField;
            }
            set {
                if ((this.ServiceEventTypeField.Equals(value) != true)) {
                    this.ServiceEventTypeField = value;
                    this.RaisePropertyChanged("ServiceEventType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=41)]
        public System.Nullable<System.DateTime> ReqTime {
            get {
                return this.ReqTimeField;
            }
            set {
                if ((this.ReqTimeField.Equals(value) != true)) {
                    this.ReqTimeField = value;
                    this.RaisePropertyChanged("ReqTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=42)]
        public System.Nullable<System.DateTime> NoSoonerThan {
            get {
                return this.NoSoonerThanField;
            }
            set {
                if ((this.NoSoonerThanField.Equals(value) != true)) {
                    this.NoSoonerThanField = value;
                    this.RaisePropertyChanged("NoSoonerThan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=43)]
        public System.Nullable<System.DateTime> NoLaterThan {
            get {
                return this.NoLaterThanField;
            }
            set {
                if ((this.NoLaterThanField.Equals(value) != true)) {
                    this.NoLaterThanField = value;
                    this.RaisePropertyChanged("NoLaterThan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=44)]
        public System.Nullable<System.DateTime> ETA {
            get {
                return this.ETAField;
            }
            set {
                if ((this.ETAField.Equals(value) != true)) {
                    this.ETAField = value;
                    this.RaisePropertyChanged("ETA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=45)]
        public string SpaceType {
            get {
                return this.SpaceTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SpaceTypeField, value) != true)) {
                    this.SpaceTypeField = value;
                    this.RaisePropertyChanged("SpaceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=46)]
        public System.Nullable<int> ImportDistance {
            get {
                return this.ImportDistanceField;
            }
            set {
                if ((this.ImportDistanceField.Equals(value) != true)) {
                    this.ImportDistanceField = value;
                    this.RaisePropertyChanged("ImportDistance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=47)]
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=48)]
        public string Purpose {
            get {
                return this.PurposeField;
            }
            set {
                if ((object.ReferenceEquals(this.PurposeField, value) != true)) {
                    this.PurposeField = value;
                    this.RaisePropertyChanged("Purpose");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=49)]
        public System.Nullable<int> EventSequence {
            get {
                return this.EventSequenceField;
            }
            set {
                if ((this.EventSequenceField.Equals(value) != true)) {
                    this.EventSequenceField = value;
                    this.RaisePropertyChanged("EventSequence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=50)]
        public System.Nullable<byte> IsCanceled {
            get {
                return this.IsCanceledField;
            }
            set {
                if ((this.IsCanceledField.Equals(value) != true)) {
                    this.IsCanceledField = value;
                    this.RaisePropertyChanged("IsCanceled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=51)]
        public System.Nullable<int> FundingSourceId {
            get {
                return this.FundingSourceIdField;
            }
            set {
                if ((this.FundingSourceIdField.Equals(value) != true)) {
                    this.FundingSourceIdField = value;
                    this.RaisePropertyChanged("FundingSourceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=52)]
        public System.Nullable<decimal> TripCharge {
            get {
                return this.TripChargeField;
            }
            set {
                if ((this.TripChargeField.Equals(value) != true)) {
                    this.TripChargeField = value;
                    this.RaisePropertyChanged("TripCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=53)]
        public System.Nullable<decimal> AmountPaid {
            get {
                return this.AmountPaidField;
            }
            set {
                if ((this.AmountPaidField.Equals(value) != true)) {
                    this.AmountPaidField = value;
                    this.RaisePropertyChanged("AmountPaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=54)]
        public string AuthNo {
            get {
                return this.AuthNoField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthNoField, value) != true)) {
                    this.AuthNoField = value;
                    this.RaisePropertyChanged("AuthNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=55)]
        public string ServiceLevel {
            get {
                return this.ServiceLevelField;
            }
            set {
                if ((object.ReferenceEquals(this.ServiceLevelField, value) != true)) {
                    this.ServiceLevelField = value;
                    this.RaisePropertyChanged("ServiceLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=56)]
        public System.Nullable<double> ImportDistanceDouble {
            get {
                return this.ImportDistanceDoubleField;
            }
            set {
                if ((this.ImportDistanceDoubleField.Equals(value) != true)) {
                    this.ImportDistanceDoubleField = value;
                    this.RaisePropertyChanged("ImportDistanceDouble");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=57)]
        public string AdditionalPassengers {
            get {
                return this.AdditionalPassengersField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalPassengersField, value) != true)) {
                    this.AdditionalPassengersField = value;
                    this.RaisePropertyChanged("AdditionalPassengers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=58)]
        public string Other {
            get {
                return this.OtherField;
            }
            set {
                if ((object.ReferenceEquals(this.OtherField, value) != true)) {
                    this.OtherField = value;
                    this.RaisePropertyChanged("Other");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=59)]
        public string Caller {
            get {
                return this.CallerField;
            }
            set {
                if ((object.ReferenceEquals(this.CallerField, value) != true)) {
                    this.CallerField = value;
                    this.RaisePropertyChanged("Caller");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=60)]
        public string CreBy {
            get {
                return this.CreByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreByField, value) != true)) {
                    this.CreByField = value;
                    this.RaisePropertyChanged("CreBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=61)]
        public System.Nullable<System.DateTime> CreDateTime {
            get {
                return this.CreDateTimeField;
            }
            set {
                if ((this.CreDateTimeField.Equals(value) != true)) {
                    this.CreDateTimeField = value;
                    this.RaisePropertyChanged("CreDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=62)]
        public string LastModBy {
            get {
                return this.LastModByField;
            }
            set {
                if ((object.ReferenceEquals(this.LastModByField, value) != true)) {
                    this.LastModByField = value;
                    this.RaisePropertyChanged("LastModBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=63)]
        public System.Nullable<System.DateTime> LastModDateTime {
            get {
                return this.LastModDateTimeField;
            }
            set {
                if ((this.LastModDateTimeField.Equals(value) != true)) {
                    this.LastModDateTimeField = value;
                    this.RaisePropertyChanged("LastModDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=64)]
        public System.Nullable<int> DriverEmployeeId {
            get {
                return this.DriverEmployeeIdField;
            }
            set {
                if ((this.DriverEmployeeIdField.Equals(value) != true)) {
                    this.DriverEmployeeIdField = value;
                    this.RaisePropertyChanged("DriverEmployeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=65)]
        public string LocationName {
            get {
                return this.LocationNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LocationNameField, value) != true)) {
                    this.LocationNameField = value;
                    this.RaisePropertyChanged("LocationName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=66)]
        public System.Nullable<bool> IsUnauthorized {
            get {
                return this.IsUnauthorizedField;
            }
            set {
                if ((this.IsUnauthorizedField.Equals(value) != true)) {
                    this.IsUnauthorizedField = value;
                    this.RaisePropertyChanged("IsUnauthorized");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=67)]
        public System.Nullable<int> Odometer {
            get {
                return this.OdometerField;
            }
            set {
                if ((this.OdometerField.Equals(value) != true)) {
                    this.OdometerField = value;
                    this.RaisePropertyChanged("Odometer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=68)]
        public System.Nullable<System.DateTime> GPSArriveDateTime {
            get {
                return this.GPSArriveDateTimeField;
            }
            set {
                if ((this.GPSArriveDateTimeField.Equals(value) != true)) {
                    this.GPSArriveDateTimeField = value;
                    this.RaisePropertyChanged("GPSArriveDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=69)]
        public System.Nullable<System.DateTime> WillCallTime {
            get {
                return this.WillCallTimeField;
            }
            set {
                if ((this.WillCallTimeField.Equals(value) != true)) {
                    this.WillCallTimeField = value;
                    this.RaisePropertyChanged("WillCallTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=70)]
        public System.Nullable<int> PerformedByVehicleId {
            get {
                return this.PerformedByVehicleIdField;
            }
            set {
                if ((this.PerformedByVehicleIdField.Equals(value) != true)) {
                    this.PerformedByVehicleIdField = value;
                    this.RaisePropertyChanged("PerformedByVehicleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=71)]
        public string Other1 {
            get {
                return this.Other1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Other1Field, value) != true)) {
                    this.Other1Field = value;
                    this.RaisePropertyChanged("Other1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=72)]
        public string NotificationStatus {
            get {
                return this.NotificationStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.NotificationStatusField, value) != true)) {
                    this.NotificationStatusField = value;
                    this.RaisePropertyChanged("NotificationStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=73)]
        public System.Nullable<decimal> PayeeTripCharge {
            get {
                return this.PayeeTripChargeField;
            }
            set {
                if ((this.PayeeTripChargeField.Equals(value) != true)) {
                    this.PayeeTripChargeField = value;
                    this.RaisePropertyChanged("PayeeTripCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=74)]
        public System.Nullable<int> PayeeFundingSourceId {
            get {
                return this.PayeeFundingSourceIdField;
            }
            set {
                if ((this.PayeeFundingSourceIdField.Equals(value) != true)) {
                    this.PayeeFundingSourceIdField = value;
                    this.RaisePropertyChanged("PayeeFundingSourceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=75)]
        public System.Nullable<System.DateTime> ScheduledDateTime {
            get {
                return this.ScheduledDateTimeField;
            }
            set {
                if ((this.ScheduledDateTimeField.Equals(value) != true)) {
                    this.ScheduledDateTimeField = value;
                    this.RaisePropertyChanged("ScheduledDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=76)]
        public string OtherMulti {
            get {
                return this.OtherMultiField;
            }
            set {
                if ((object.ReferenceEquals(this.OtherMultiField, value) != true)) {
                    this.OtherMultiField = value;
                    this.RaisePropertyChanged("OtherMulti");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=77)]
        public string OrigOtherMulti {
            get {
                return this.OrigOtherMultiField;
            }
            set {
                if ((object.ReferenceEquals(this.OrigOtherMultiField, value) != true)) {
                    this.OrigOtherMultiField = value;
                    this.RaisePropertyChanged("OrigOtherMulti");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=78)]
        public System.Collections.ObjectModel.ObservableCollection<CymeVel.SVServiceReference.sv_EventSignature> sv_EventSignatures {
            get {
                return this.sv_EventSignaturesField;
            }
            set {
                if ((object.ReferenceEquals(this.sv_EventSignaturesField, value) != true)) {
                    this.sv_EventSignaturesField = value;
                    this.RaisePropertyChanged("sv_EventSignatures");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
