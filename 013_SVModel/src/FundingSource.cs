/*
 * Holds the settings of one funding source as a bindable object: identity, contact and address
 * data, trip-import options, signature and odometer requirements, billing and EDI fields,
 * integration values and compensation options. Every property is backed by a private field and
 * raises PropertyChanged through OnPropertyChanged after each assignment, even when the new value
 * equals the old one. No property validates, derives or updates another. Callers must therefore
 * keep related values consistent themselves, such as AddressLocation against Latitude and
 * Longitude, or a flag against its date.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
    public class FundingSource : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The members take the implicit values 0, 1 and 2, so a new FundingSource reads Estimated
        /// until DistChargeCalcMode is set; inserting or reordering members shifts those numbers
        /// for anything that stored them as integers.
        /// </summary>
        public enum DistanceChargeCalcMode
        {
            Estimated,
            Imported,
            Routed
        };
        /// <summary>
        /// FundingSourceId is a plain int, so an instance that was never assigned one reads 0
        /// rather than null.
        /// </summary>
        private int _FundingSourceId;
        public int FundingSourceId { get { return _FundingSourceId; } set { _FundingSourceId = value; OnPropertyChanged("FundingSourceId"); } }

        /// <summary>
        /// The backing field is named rowId, but the notification uses the property name RowId,
        /// which is the name listeners match on.
        /// </summary>
        private Guid rowId;
        public Guid RowId { get { return rowId; } set { rowId = value; OnPropertyChanged("RowId"); } }

        private string _Name;
        /// <summary>
        /// Name and ShortName are separate strings; neither is derived from the other.
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private string _Comment;
        public string Comment { get { return _Comment; } set { _Comment = value; OnPropertyChanged("Comment"); } }

        /// <summary>
        /// Setting AddressLocation replaces the reference and notifies listeners. Changes made
        /// inside the referenced object do not raise this class's PropertyChanged, and nothing here
        /// copies its data into Latitude, Longitude or AddressSummary.
        /// </summary>
        private SchAlgoLib.Model.NAddressLocation _AddressLocation;
        public SchAlgoLib.Model.NAddressLocation AddressLocation { get { return _AddressLocation; } set { _AddressLocation = value; OnPropertyChanged("AddressLocation"); } }

        private string _Phone;
        public string Phone { get { return _Phone; } set { _Phone = value; OnPropertyChanged("Phone"); } }
        private string _Fax;
        public string Fax { get { return _Fax; } set { _Fax = value; OnPropertyChanged("Fax"); } }
        private string _Email;
        public string Email { get { return _Email; } set { _Email = value; OnPropertyChanged("Email"); } }
        private string _Contact1FirstName;
        public string Contact1FirstName { get { return _Contact1FirstName; } set { _Contact1FirstName = value; OnPropertyChanged("Contact1FirstName"); } }
        private string _Contact1LastName;
        public string Contact1LastName { get { return _Contact1LastName; } set { _Contact1LastName = value; OnPropertyChanged("Contact1LastName"); } }
        private string _Contact1MiddleName;
        public string Contact1MiddleName { get { return _Contact1MiddleName; } set { _Contact1MiddleName = value; OnPropertyChanged("Contact1MiddleName"); } }
        private string _Contact2FirstName;
        public string Contact2FirstName { get { return _Contact2FirstName; } set { _Contact2FirstName = value; OnPropertyChanged("Contact2FirstName"); } }
        private string _Contact2LastName;
        public string Contact2LastName { get { return _Contact2LastName; } set { _Contact2LastName = value; OnPropertyChanged("Contact2LastName"); } }
        private string _Contact2MiddleName;
        public string Contact2MiddleName { get { return _Contact2MiddleName; } set { _Contact2MiddleName = value; OnPropertyChanged("Contact2MiddleName"); } }
        private string _AccountNumber;
        public string AccountNumber { get { return _AccountNumber; } set { _AccountNumber = value; OnPropertyChanged("AccountNumber"); } }
        /// <summary>
        /// Latitude and Longitude are independent doubles that default to 0 and are not derived
        /// from AddressLocation; a caller that changes one source of position must update the other
        /// itself.
        /// </summary>
        private double _Latitude;
        public double Latitude { get { return _Latitude; } set { _Latitude = value; OnPropertyChanged("Latitude"); } }
        private double _Longitude;
        public double Longitude { get { return _Longitude; } set { _Longitude = value; OnPropertyChanged("Longitude"); } }
        private string _AddressSummary;
        public string AddressSummary { get { return _AddressSummary; } set { _AddressSummary = value; OnPropertyChanged("AddressSummary"); } }
        private string _ShortName;
        public string ShortName { get { return _ShortName; } set { _ShortName = value; OnPropertyChanged("ShortName"); } }

        private string _MailingAddressName;
        public string MailingAddressName { get { return _MailingAddressName; } set { _MailingAddressName = value; OnPropertyChanged("MailingAddressName"); } }
        private string _MailingAddressAttn;
        public string MailingAddressAttn { get { return _MailingAddressAttn; } set { _MailingAddressAttn = value; OnPropertyChanged("MailingAddressAttn"); } }

        /// <summary>
        /// Inactive is only a stored flag; none of the other settings here read it.
        /// </summary>
        private bool _Inactive;
        public bool Inactive { get { return _Inactive; } set { _Inactive = value; OnPropertyChanged("Inactive"); } }
        private bool _RequiresSignature;
        public bool RequiresSignature { get { return _RequiresSignature; } set { _RequiresSignature = value; OnPropertyChanged("RequiresSignature"); } }
        private bool _UseSecondaryTaxId;
        public bool UseSecondaryTaxId { get { return _UseSecondaryTaxId; } set { _UseSecondaryTaxId = value; OnPropertyChanged("UseSecondaryTaxId"); } }
        private bool _CopyClientCodeToAuth;
        public bool CopyClientCodeToAuth { get { return _CopyClientCodeToAuth; } set { _CopyClientCodeToAuth = value; OnPropertyChanged("CopyClientCodeToAuth"); } }
        private bool _ShowDriverCharges;
        public bool ShowDriverCharges { get { return _ShowDriverCharges; } set { _ShowDriverCharges = value; OnPropertyChanged("ShowDriverCharges"); } }
        /// <summary>
        /// Holds one of the three DistanceChargeCalcMode values; the setter does no range check, so
        /// an integer cast outside 0 to 2 is stored as given.
        /// </summary>
        private DistanceChargeCalcMode _DistChargeCalcMode;
        public DistanceChargeCalcMode DistChargeCalcMode { get { return _DistChargeCalcMode; } set { _DistChargeCalcMode = value; OnPropertyChanged("DistChargeCalcMode"); } }
        private bool _RequireAuthorization;
        public bool RequireAuthorization { get { return _RequireAuthorization; } set { _RequireAuthorization = value; OnPropertyChanged("RequireAuthorization"); } }
        private bool _ImportCalcPickupTime;
        public bool ImportCalcPickupTime { get { return _ImportCalcPickupTime; } set { _ImportCalcPickupTime = value; OnPropertyChanged("ImportCalcPickupTime"); } }
        /// <summary>
        /// ImportPickupTimeOffset is a non-nullable int that defaults to 0, while the return-trip
        /// offset below is nullable, so for that offset null and 0 remain distinguishable.
        /// </summary>
        private int _ImportPickupTimeOffset;
        public int ImportPickupTimeOffset { get { return _ImportPickupTimeOffset; } set { _ImportPickupTimeOffset = value; OnPropertyChanged("ImportPickupTimeOffset"); } }
        /// <summary>
        /// The two return-trip will-call flags are stored independently; nothing here relates one
        /// to the other.
        /// </summary>
        private bool _ImportReturnTripDoNotAllowWillCall;
        public bool ImportReturnTripDoNotAllowWillCall { get { return _ImportReturnTripDoNotAllowWillCall; } set { _ImportReturnTripDoNotAllowWillCall = value; OnPropertyChanged("ImportReturnTripDoNotAllowWillCall"); } }
        private bool _ImportReturnTripMakeAllWillCall;
        public bool ImportReturnTripMakeAllWillCall { get { return _ImportReturnTripMakeAllWillCall; } set { _ImportReturnTripMakeAllWillCall = value; OnPropertyChanged("ImportReturnTripMakeAllWillCall"); } }
        private int? _ImportReturnTripTimeOffsetFromAppt;
        public int? ImportReturnTripTimeOffsetFromAppt { get { return _ImportReturnTripTimeOffsetFromAppt; } set { _ImportReturnTripTimeOffsetFromAppt = value; OnPropertyChanged("ImportReturnTripTimeOffsetFromAppt"); } }
        private bool _RequiresOdometer;
        public bool RequiresOdometer { get { return _RequiresOdometer; } set { _RequiresOdometer = value; OnPropertyChanged("RequiresOdometer"); } }
        /// <summary>
        /// RequireSignatureDropoff, RequireDriverSignature and RequireDriverSignatureDropoff are
        /// separate from RequiresSignature above; each flag is set and read on its own, with no
        /// relation implied.
        /// </summary>
        private bool _RequireSignatureDropoff;
        public bool RequireSignatureDropoff { get { return _RequireSignatureDropoff; } set { _RequireSignatureDropoff = value; OnPropertyChanged("RequireSignatureDropoff"); } }
        private bool _RequireDriverSignature;
        public bool RequireDriverSignature { get { return _RequireDriverSignature; } set { _RequireDriverSignature = value; OnPropertyChanged("RequireDriverSignature"); } }
        private bool _RequireDriverSignatureDropoff;
        public bool RequireDriverSignatureDropoff { get { return _RequireDriverSignatureDropoff; } set { _RequireDriverSignatureDropoff = value; OnPropertyChanged("RequireDriverSignatureDropoff"); } }
        private bool _DisableSmartphoneDisplay;
        public bool DisableSmartphoneDisplay { get { return _DisableSmartphoneDisplay; } set { _DisableSmartphoneDisplay = value; OnPropertyChanged("DisableSmartphoneDisplay"); } }
        /// <summary>
        /// DefaultPOS and DefaultProcedureCode are stored as free strings with no format checks.
        /// </summary>
        private string _DefaultPOS;
        public string DefaultPOS { get { return _DefaultPOS; } set { _DefaultPOS = value; OnPropertyChanged("DefaultPOS"); } }
        private string _DefaultProcedureCode;
        public string DefaultProcedureCode { get { return _DefaultProcedureCode; } set { _DefaultProcedureCode = value; OnPropertyChanged("DefaultProcedureCode"); } }
        /// <summary>
        /// The type is nullable, so an absent link reads as null rather than as a default Guid.
        /// </summary>
        private Guid? _AddlCoRowId;
        public Guid? AddlCoRowId { get { return _AddlCoRowId; } set { _AddlCoRowId = value; OnPropertyChanged("AddlCoRowId"); } }
        //EDI below
        private bool _EDIIncludeUMPI;
        /// <summary>
        /// The EDI flags and strings between these markers are plain stored values; the identifiers
        /// are kept as strings, so no numeric parsing or format check happens here.
        /// </summary>
        public bool EDIIncludeUMPI { get { return _EDIIncludeUMPI; } set { _EDIIncludeUMPI = value; OnPropertyChanged("EDIIncludeUMPI"); } }
        private bool _EDIOneLinePerTrip;
        public bool EDIOneLinePerTrip { get { return _EDIOneLinePerTrip; } set { _EDIOneLinePerTrip = value; OnPropertyChanged("EDIOneLinePerTrip"); } }
        private bool _EDIExcludeHospitalToDate;
        public bool EDIExcludeHospitalToDate { get { return _EDIExcludeHospitalToDate; } set { _EDIExcludeHospitalToDate = value; OnPropertyChanged("EDIExcludeHospitalToDate"); } }
        private bool _EDIExcludeAmbulanceInfo;
        public bool EDIExcludeAmbulanceInfo { get { return _EDIExcludeAmbulanceInfo; } set { _EDIExcludeAmbulanceInfo = value; OnPropertyChanged("EDIExcludeAmbulanceInfo"); } }
        private bool _DeleteChargesUponDriverCancel;
        public bool DeleteChargesUponDriverCancel { get { return _DeleteChargesUponDriverCancel; } set { _DeleteChargesUponDriverCancel = value; OnPropertyChanged("DeleteChargesUponDriverCancel"); } }
        private string _EDIClearingHouseId;
        public string EDIClearingHouseId { get { return _EDIClearingHouseId; } set { _EDIClearingHouseId = value; OnPropertyChanged("EDIClearingHouseId"); } }
        private string _EDIKnownAsName;
        public string EDIKnownAsName { get { return _EDIKnownAsName; } set { _EDIKnownAsName = value; OnPropertyChanged("EDIKnownAsName"); } }
        private string _EDIOrgName;
        public string EDIOrgName { get { return _EDIOrgName; } set { _EDIOrgName = value; OnPropertyChanged("EDIOrgName"); } }
        private string _EDIPayerName;
        public string EDIPayerName { get { return _EDIPayerName; } set { _EDIPayerName = value; OnPropertyChanged("EDIPayerName"); } }
        private string _EDIQualifier;
        public string EDIQualifier { get { return _EDIQualifier; } set { _EDIQualifier = value; OnPropertyChanged("EDIQualifier"); } }
        private string _EDIProviderPayerId;
        public string EDIProviderPayerId { get { return _EDIProviderPayerId; } set { _EDIProviderPayerId = value; OnPropertyChanged("EDIProviderPayerId"); } }
        //EDI above
        private bool _AllowDupeAuthPerFundingSource;
        public bool AllowDupeAuthPerFundingSource { get { return _AllowDupeAuthPerFundingSource; } set { _AllowDupeAuthPerFundingSource = value; OnPropertyChanged("AllowDupeAuthPerFundingSource"); } }
        /// <summary>
        /// The ATMS values are held as ordinary strings; assigning one raises PropertyChanged
        /// carrying only the property name, never the value.
        /// </summary>
        private string _ATMSAPIKey;
        public string ATMSAPIKey { get { return _ATMSAPIKey; } set { _ATMSAPIKey = value; OnPropertyChanged("ATMSAPIKey"); } }
        private string _ATMSUserName;
        public string ATMSUserName { get { return _ATMSUserName; } set { _ATMSUserName = value; OnPropertyChanged("ATMSUserName"); } }
        private string _ATMSStateAbbr;
        public string ATMSStateAbbr { get { return _ATMSStateAbbr; } set { _ATMSStateAbbr = value; OnPropertyChanged("ATMSStateAbbr"); } }
        private string _PassengerAgreement;
        public string PassengerAgreement { get { return _PassengerAgreement; } set { _PassengerAgreement = value; OnPropertyChanged("PassengerAgreement"); } }
        /// <summary>
        /// ViolationSetId is nullable, so a funding source can exist with no set assigned.
        /// </summary>
        private int? _ViolationSetId;
        public int? ViolationSetId { get { return _ViolationSetId; } set { _ViolationSetId = value; OnPropertyChanged("ViolationSetId"); } }
        /// <summary>
        /// UseATMSNewApi is a byte rather than a bool, so it can hold any value from 0 to 255; this
        /// class gives none of them a meaning, and the value defaults to 0.
        /// </summary>
        private byte _UseATMSNewApi;
        public byte UseATMSNewApi { get { return _UseATMSNewApi; } set { _UseATMSNewApi = value; OnPropertyChanged("UseATMSNewApi"); } }
        private string _Brokerage;
        public string Brokerage { get { return _Brokerage; } set { _Brokerage = value; OnPropertyChanged("Brokerage"); } }
        private bool _IsPayee;
        public bool IsPayee { get { return _IsPayee; } set { _IsPayee = value; OnPropertyChanged("IsPayee"); } }
        /// <summary>
        /// DriverCompPercent is nullable, so null is distinct from 0. ShowDriverComp below is
        /// stored separately and is not tied to whether a percentage exists.
        /// </summary>
        private double? _driverCompPercent;
        public double? DriverCompPercent { get { return _driverCompPercent; } set { _driverCompPercent = value; OnPropertyChanged("DriverCompPercent"); } }
        private bool _showDriverComp;
        public bool ShowDriverComp { get { return _showDriverComp; } set { _showDriverComp = value; OnPropertyChanged("ShowDriverComp"); } }
        /// <summary>
        /// Replacing the BrokerageAPIKeys object notifies listeners; edits made to the object it
        /// holds do not pass through this setter.
        /// </summary>
        private SVModel.BrokerageAPIKeys _brokerageAPIKeys;
        public SVModel.BrokerageAPIKeys BrokerageAPIKeys { get { return _brokerageAPIKeys; } set { _brokerageAPIKeys = value; OnPropertyChanged("BrokerageAPIKeys"); } }
        private bool _allowProximityAlerts;
        public bool AllowProximityAlerts { get { return _allowProximityAlerts; } set { _allowProximityAlerts = value; OnPropertyChanged("AllowProximityAlerts"); } }
        /// <summary>
        /// DsaSigned, DsaSignedDate and DsaSignedBy are independent. The date is a non-nullable
        /// DateTime that reads DateTime.MinValue until set, and setting the flag does not fill in
        /// the date or the signer.
        /// </summary>
        private bool _dsaSigned;
        public bool DsaSigned { get { return _dsaSigned; } set { _dsaSigned = value; OnPropertyChanged("DsaSigned"); } }
        private DateTime _dsaSignedDate;
        public DateTime DsaSignedDate { get { return _dsaSignedDate; } set { _dsaSignedDate = value; OnPropertyChanged("DsaSignedDate"); } }
        private string _dsaSignedBy;
        public string DsaSignedBy { get { return _dsaSignedBy; } set { _dsaSignedBy = value; OnPropertyChanged("DsaSignedBy"); } }
        private bool _requiresIdScan;
        public bool RequiresIdScan { get { return _requiresIdScan; } set { _requiresIdScan = value; OnPropertyChanged("RequiresIdScan"); } }

        private string _vectorcareFacilityId;
        public string VectorcareFacilityId { get { return _vectorcareFacilityId; } set { _vectorcareFacilityId = value; OnPropertyChanged("VectorcareFacilityId"); } }

        /// <summary>
        /// TimeZoneId is stored as a string; nothing here resolves it or checks it against known
        /// time zones.
        /// </summary>
        private string _timeZoneId;
        public string TimeZoneId { get { return _timeZoneId; } set { _timeZoneId = value; OnPropertyChanged("TimeZoneId"); } }

        /// <summary>
        /// Every setter in this class raises this event; handlers receive this instance as the
        /// sender and the property name in the event arguments.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers must pass the property's exact name as a literal. Renaming a property without
        /// updating its string leaves listeners watching a name that is never raised.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // Taking a local copy of the delegate first means an unsubscribe on another thread
            // after the null check cannot turn the call into a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously, in subscription order, on the thread that assigned
                // the property; an exception from one handler stops the rest and propagates out of
                // the setter.
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
