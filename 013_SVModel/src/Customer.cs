/*
 * Defines a customer record and two import-definition types as property bags that raise
 * PropertyChanged on every assignment, so any bound view or listener sees each edit as it happens.
 * Customer keeps each value in a private field and exposes it through a setter that stores the
 * value and then notifies under the property's own name. The one derived value held in state is
 * NameSummary, which is rebuilt whenever the last, first or middle name is set. DateOfBirthString
 * is computed on each read. CustomImportDef holds a named import with a header and a list of
 * CustomImportDefMapping entries, each pairing a MapFrom value with a MapTo value plus per-mapping
 * options.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
    /// <summary>
    /// Customer implements change notification and the IBriviRel interface; the Name and Id members
    /// near the end are the only ones not tied to a named backing field with its own notification.
    /// </summary>
    public class Customer : INotifyPropertyChanged, SVModel.BriviRel.IBriviRel
    {
        /// <summary>
        /// Nested enum, so it is referenced as Customer.Field; with no explicit values Ambulatory
        /// is 0, Stretcher 1 and Wheelchair 2, so reordering the members changes any stored number.
        /// </summary>
        public enum Field
        {
            Ambulatory,
            Stretcher,
            Wheelchair,
        }
        /// <summary>
        /// Members take implicit values from Voice as 0 through Proximity as 4; inserting or
        /// reordering members shifts those numbers.
        /// </summary>
        public enum NotificationSetting
        {
            Voice,
            Email,
            Text,
            OptOut,
            Proximity
        }
        private int _CustomerId;
        /// <summary>
        /// Required only rejects null, and an int is never null, so any value, 0 included,
        /// satisfies this attribute when validated.
        /// </summary>
        [Required]
        public int CustomerId
        {
            get { return _CustomerId; }
            set
            {
                // Each setter in this class stores first and notifies second, with no equality
                // check, so assigning the same value again still raises PropertyChanged.
                this._CustomerId = value;
              
                OnPropertyChanged("CustomerId");
            }
        }
        private Guid rowId;
        public Guid RowId
        {
            get { return this.rowId; }
            set
            {
                this.rowId = value;
                OnPropertyChanged("RowId");
            }
        }
        /// <summary>
        /// Longitude and Latitude are plain doubles that start at 0, so an unset coordinate reads
        /// as 0 and cannot be told apart from a real zero by value alone.
        /// </summary>
        private double _Longitude;
        public double Longitude
        {
            get { return _Longitude; }
            set { this._Longitude = value; OnPropertyChanged("Longitude"); }
        }

        private double _Latitude;
        public double Latitude
        {
            get { return _Latitude; }
            set { this._Latitude = value; OnPropertyChanged("Latitude"); }
        }
        private string _NameSummary;
        /// <summary>
        /// NameSummary can be set directly, but the next assignment to LastName, FirstName or
        /// MiddleName overwrites it through UpdateNameSummary.
        /// </summary>
        public string NameSummary
        {
            get { return _NameSummary; }
            set { this._NameSummary = value; OnPropertyChanged("NameSummary"); }
        }
        private string _AddressSummary;
        public string AddressSummary
        {
            get { return _AddressSummary; }
            set { this._AddressSummary = value; OnPropertyChanged("AddressSummary"); }
        }
        private string _customerName;
        /// <summary>
        /// MaxLength is metadata read by validators or data mappings; the setter itself stores a
        /// string of any length without truncating it.
        /// </summary>
        [MaxLength(50)]
        public string CustomerName
        {
            get { return _customerName; }
            set { this._customerName = value; OnPropertyChanged("CustomerName"); }
        }
        private string _address;
        [MaxLength(256)]
        public string Address
        {
            get { return _address; }
            set { this._address = value; OnPropertyChanged("Address"); }
        }
        private string _address1;
        [MaxLength(256)]
        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; OnPropertyChanged("Address1"); }
        }
        private string _locationName;
        [MaxLength(50)]
        public string LocationName
        {
            get { return _locationName; }
            set { _locationName = value; OnPropertyChanged("LocationName"); }
        }
        private string _lastName;
        [Required, MaxLength(50)]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // UpdateNameSummary runs before this property's own notification, so listeners
                // receive NameSummary first and LastName second.
                this._lastName = value; UpdateNameSummary(); OnPropertyChanged("LastName");
            }
        }
        private string _firstName;
        [Required, MaxLength(50)]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                this._firstName = value;
                // Rebuilds the summary from the new first name together with the stored last and
                // middle names.
                UpdateNameSummary();
                OnPropertyChanged("FirstName");
            }
        }
        private string _middleName;
        [MaxLength(50)]
        public string MiddleName
        {
            get { return _middleName; }
            // A middle-name change also refreshes NameSummary, because the summary includes it.
            set { this._middleName = value; UpdateNameSummary(); OnPropertyChanged("MiddleName"); }
        }
        /// <summary>
        /// Builds NameSummary as "Last, First Middle" from the three backing fields, substituting
        /// an empty string for any null name so the concatenation never yields the text of a null.
        /// </summary>
        protected void UpdateNameSummary()
        {
            var firstName = _firstName != null ? _firstName : string.Empty;
            var lastName = _lastName != null ? _lastName : string.Empty;
            var middleName = _middleName != null ? _middleName : string.Empty;
            // Trim removes only outer spaces: last "Smith", first "Ann", middle null gives "Smith,
            // Ann " and then "Smith, Ann"; with all three null the result is ",", since the comma
            // is not trimmed.
            this.NameSummary = (lastName + ", " + firstName + " " + middleName).Trim();
        }
        private string _salutation;
        [MaxLength(50)]
        public string Salutation
        {
            get { return _salutation; }
            set { this._salutation = value; OnPropertyChanged("Salutation"); }
        }
        private string _phone;
        [MaxLength(50)]
        public string Phone
        {
            get { return _phone; }
            set
            {
                this._phone = value;
                OnPropertyChanged("Phone");
            }
        }
        private string _fax;
        [MaxLength(50)]
        public string Fax
        {
            get { return _fax; }
            set
            {
                this._fax = value;
                OnPropertyChanged("Fax");
            }
        }
        private string _email;
        [MaxLength(100)]
        public string Email
        {
            get { return _email; }
            set { this._email = value; OnPropertyChanged("Email"); }
        }
        private string _city;
        [MaxLength(100)]
        public string City
        {
            get { return _city; }
            set { this._city = value; OnPropertyChanged("City"); }
        }
        private string _state;
        [MaxLength(50)]
        public string State
        {
            get { return _state; }
            set { this._state = value; OnPropertyChanged("State"); }
        }
        private string _zip;
        [MaxLength(50)]
        public string Zip
        {
            get { return _zip; }
            set { this._zip = value; OnPropertyChanged("Zip"); }
        }
        private string _mobilePhone;
        [MaxLength(50)]
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set { this._mobilePhone = value; OnPropertyChanged("MobilePhone"); }
        }

        private string _altContactFirstName;
        [MaxLength(50)]
        public string AltContactFirstName
        {
            get { return _altContactFirstName; }
            set { this._altContactFirstName = value; OnPropertyChanged("AltContactFirstName"); }
        }
        private string _altContactLastName;
        [MaxLength(50)]
        public string AltContactLastName
        {
            get { return _altContactLastName; }
            set { this._altContactLastName = value; OnPropertyChanged("AltContactLastName"); }
        }
        private string _altContactMiddleName;
        [MaxLength(50)]
        public string AltContactMiddleName
        {
            get { return _altContactMiddleName; }
            set { this._altContactMiddleName = value; OnPropertyChanged("AltContactMiddleName"); }
        }
        private string _altContactSalutation;
        [MaxLength(50)]
        public string AltContactSalutation
        {
            get { return _altContactSalutation; }
            set { this._altContactSalutation = value; OnPropertyChanged("AltContactSalutation"); }
        }
        private string _spaceType;
        [Required, MaxLength(50)]
        public string SpaceType
        {
            get { return _spaceType; }
            set
            {
                this._spaceType = value;
                OnPropertyChanged("SpaceType");
            }
        }
        private string _clientCode;
        [Required, MaxLength(50)]
        public string ClientCode
        {
            get { return _clientCode; }
            set
            {
                this._clientCode = value;
                OnPropertyChanged("ClientCode");
            }
        }
        private DateTime? _dob;
        /// <summary>
        /// Nullable, so "no date of birth" is null rather than a default date; DateOfBirthString
        /// depends on that distinction.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return _dob; }
            set
            {
                this._dob = value;
                OnPropertyChanged("DateOfBirth");
            }
        }
        /// <summary>
        /// Read-only and computed on each get; it raises no notification of its own, and the
        /// DateOfBirth setter announces only "DateOfBirth".
        /// </summary>
        public string DateOfBirthString
        {
            get
            {
                // An unset date gives null rather than an empty string.
                if (!_dob.HasValue) return null;
                // The custom pattern gives a four-digit year, two-digit month and two-digit day
                // joined by hyphens, with the hyphens written literally.
                return _dob.Value.ToString("yyyy-MM-dd");
            }
        }
        private int? _fundingSourceId;
        /// <summary>
        /// Because this int is nullable, Required rejects an unset value during validation, unlike
        /// the non-nullable CustomerId.
        /// </summary>
        [Required]
        public int? FundingSourceId
        {
            get { return _fundingSourceId; }
            set
            {
                this._fundingSourceId = value;
                OnPropertyChanged("FundingSourceId");
            }
        }
        private string _fundingSourceName;
        public string FundingSourceName
        {
            get { return _fundingSourceName; }
            set { this._fundingSourceName = value; OnPropertyChanged("FundingSourceName"); }
        }
        private string _policyNumber;
        public string PolicyNumber
        {
            get { return _policyNumber; }
            set { this._policyNumber = value; OnPropertyChanged("PolicyNumber"); }
        }

        private string _Assistance;
        public string Assistance
        {
            get { return _Assistance; }
            set
            {
                this._Assistance = value;

                OnPropertyChanged("Assistance");
            }
        }

        private bool _Attendant;
        public bool Attendant
        {
            get { return _Attendant; }
            set
            {
                this._Attendant = value;

                OnPropertyChanged("Attendant");
            }
        }

        private string _Comment;
        [MaxLength(1500)]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                this._Comment = value;
                OnPropertyChanged("Comment");
            }
        }
        private string _PrivateComment;
        [MaxLength(1500)]
        public string PrivateComment
        {
            get { return _PrivateComment; }
            set
            {
                this._PrivateComment = value;
                OnPropertyChanged("PrivateComment");
            }
        }


        private string _SSN;
        public string SSN
        {
            get { return _SSN; }
            set
            {
                this._SSN = value;

                OnPropertyChanged("SSN");
            }
        }

        private bool _IsMale;
        /// <summary>
        /// IsMale and IsFemale are independent flags; neither setter changes the other, so both may
        /// be true or both false at once.
        /// </summary>
        public bool IsMale
        {
            get { return _IsMale; }
            set
            {
                this._IsMale = value;

                OnPropertyChanged("IsMale");
            }
        }

        private bool _IsFemale;
        public bool IsFemale
        {
            get { return _IsFemale; }
            set
            {
                this._IsFemale = value;

                OnPropertyChanged("IsFemale");
            }
        }
        private bool _Medicare;
        public bool Medicare
        {
            get { return _Medicare; }
            set
            {
                this._Medicare = value;

                OnPropertyChanged("Medicare");
            }
        }

        private DateTime? _InsuranceIssueFromDate;
        /// <summary>
        /// The From and To insurance dates are set separately, and neither setter checks that From
        /// is on or before To.
        /// </summary>
        public DateTime? InsuranceIssueFromDate
        {
            get { return _InsuranceIssueFromDate; }
            set
            {
                this._InsuranceIssueFromDate = value;

                OnPropertyChanged("InsuranceIssueFromDate");
            }
        }
        private DateTime? _InsuranceIssueToDate;
        public DateTime? InsuranceIssueToDate
        {
            get { return _InsuranceIssueToDate; }
            set
            {
                this._InsuranceIssueToDate = value;

                OnPropertyChanged("InsuranceIssueToDate");
            }
        }

        private string _LegacyCustomerId;
        public string LegacyCustomerId
        {
            get { return _LegacyCustomerId; }
            set { this._LegacyCustomerId = value; OnPropertyChanged("LegacyCustomerId"); }
        }
        private int? _LegacyFundingSourceId;
        public int? LegacyFundingSourceId
        {
            get { return this._LegacyFundingSourceId; }
            set { this._LegacyFundingSourceId = value; OnPropertyChanged("LegacyFundingSourceId"); }
        }

        private string _ServiceLevel;
        public string ServiceLevel
        {
            get
            {
                return _ServiceLevel;
            }
            set { this._ServiceLevel = value; OnPropertyChanged("ServiceLevel"); }
        }

        private CreBy _CreByObject;
        /// <summary>
        /// Replacing the CreBy instance notifies "CreByObject"; changes made inside the existing
        /// instance do not raise an event from Customer.
        /// </summary>
        public CreBy CreByObject
        {
            get { return _CreByObject; }
            set { _CreByObject = value; OnPropertyChanged("CreByObject"); }
        }

        private int? _DefaultDriverId;
        /// <summary>
        /// Nullable so a customer can have no default driver; null and 0 are distinct values.
        /// </summary>
        public int? DefaultDriverId
        {
            get { return _DefaultDriverId; }
            set
            {
                this._DefaultDriverId = value;

                OnPropertyChanged("DefaultDriverId");
            }
        }

        private bool _Alert;
        public bool Alert
        {
            get { return _Alert; }
            set
            {
                this._Alert = value;

                OnPropertyChanged("Alert");
            }
        }
        private string _MailingAddressTo;
        [MaxLength(256)]
        public string MailingAddressTo
        {
            get { return _MailingAddressTo; }
            set
            {
                this._MailingAddressTo = value;
                OnPropertyChanged("MailingAddressTo");
            }
        }
        private string _MailingAddress;
        [MaxLength(256)]
        public string MailingAddress
        {
            get { return _MailingAddress; }
            set
            {
                this._MailingAddress = value;
                OnPropertyChanged("MailingAddress");
            }
        }
        private string _MailingAddress1;
        [MaxLength(256)]
        public string MailingAddress1
        {
            get { return _MailingAddress1; }
            set
            {
                this._MailingAddress1 = value;
                OnPropertyChanged("MailingAddress1");
            }
        }
        private string _MailingCity;
        [MaxLength(100)]
        public string MailingCity
        {
            get { return _MailingCity; }
            set
            {
                this._MailingCity = value;
                OnPropertyChanged("MailingCity");
            }
        }
        private string _MailingState;
        [MaxLength(50)]
        public string MailingState
        {
            get { return _MailingState; }
            set
            {
                this._MailingState = value;
                OnPropertyChanged("MailingState");
            }
        }
        private string _MailingZip;
        [MaxLength(50)]
        public string MailingZip
        {
            get { return _MailingZip; }
            set
            {
                this._MailingZip = value;
                OnPropertyChanged("MailingZip");
            }
        }

        private string _MailingPhone;
        [MaxLength(50)]
        public string MailingPhone
        {
            get { return _MailingPhone; }
            set
            {
                this._MailingPhone = value;
                OnPropertyChanged("MailingPhone");
            }
        }

        private string _ClientDefined1;
        [MaxLength(256)]
        public string ClientDefined1
        {
            get { return _ClientDefined1; }
            set
            {
                _ClientDefined1 = value;
                OnPropertyChanged("ClientDefined1");
            }
        }
        private string _ClientDefined2;
        [MaxLength(256)]
        public string ClientDefined2
        {
            get { return _ClientDefined2; }
            set
            {
                _ClientDefined2 = value;
                OnPropertyChanged("ClientDefined2");
            }
        }
        private string _ClientDefined3;
        [MaxLength(256)]
        public string ClientDefined3
        {
            get { return _ClientDefined3; }
            set
            {
                _ClientDefined3 = value;
                OnPropertyChanged("ClientDefined3");
            }
        }
        private string _ClientDefined4;
        [MaxLength(256)]
        public string ClientDefined4
        {
            get { return _ClientDefined4; }
            set
            {
                _ClientDefined4 = value;
                OnPropertyChanged("ClientDefined4");
            }
        }

        private bool _EmailNotifyInactive;
        /// <summary>
        /// The per-channel inactive flags for email, text and voice and the OptOutNotification flag
        /// below are stored separately; setting any one of them leaves the others unchanged.
        /// </summary>
        public bool EmailNotifyInactive
        {
            get
            {
                return _EmailNotifyInactive;
            }
            set
            {
                _EmailNotifyInactive = value;
                OnPropertyChanged("EmailNotifyInactive");
            }
        }

        private bool _TextNotifyInactive;
        public bool TextNotifyInactive
        {
            get
            {
                return _TextNotifyInactive;
            }
            set
            {
                _TextNotifyInactive = value;
                OnPropertyChanged("TextNotifyInactive");
            }
        }

        private bool _VoiceNotifyInactive;
        public bool VoiceNotifyInactive
        {
            get
            {
                return _VoiceNotifyInactive;
            }
            set
            {
                _VoiceNotifyInactive = value;
                OnPropertyChanged("VoiceNotifyInactive");
            }
        }

        private bool _OptOutNotification;
        /// <summary>
        /// Opting out does not clear OptOutNotificationReason or any channel flag; each keeps
        /// whatever was last assigned.
        /// </summary>
        public bool OptOutNotification
        {
            get
            {
                return _OptOutNotification;
            }
            set
            {
                _OptOutNotification = value;
                OnPropertyChanged("OptOutNotification");
            }
        }
        private string _TwilioFromNumber;
        public string TwilioFromNumber
        {
            get
            {
                return _TwilioFromNumber;
            }
            set
            {
                _TwilioFromNumber = value;
                OnPropertyChanged("TwilioFromNumber");
            }
        }


        private string _OptOutNotificationReason;
        public string OptOutNotificationReason
        {
            get
            {
                return _OptOutNotificationReason;
            }
            set
            {
                _OptOutNotificationReason = value;
                OnPropertyChanged("OptOutNotificationReason");
            }
        }



        private bool _Inactive;
        public bool Inactive
        {
            get
            {
                return _Inactive;
            }
            set
            {
                _Inactive = value;
                OnPropertyChanged("Inactive");
            }
        }

        private string _ICD9Codes;
        /// <summary>
        /// Stored as a single string capped at 50 characters by the attribute, not as a list, so
        /// any separation of several codes lives in the text itself.
        /// </summary>
        [MaxLength(50)]
        public string ICD9Codes
        {
            get { return _ICD9Codes; }
            set { this._ICD9Codes = value; OnPropertyChanged("ICD9Codes"); }
        }
        private string _languageCode;
        public string LanguageCode
        {
            get { return _languageCode; }
            set
            {
                this._languageCode = value;
                OnPropertyChanged("LanguageCode");
            }
        }

        private bool? _sameDayATR;
        /// <summary>
        /// Nullable bool with three states; null means not set and is distinct from false.
        /// </summary>
        public bool? SameDayATR
        {
            get { return _sameDayATR; }
            set
            {
                this._sameDayATR = value;
                OnPropertyChanged("SameDayATR");
            }
        }

        private string _notificationsPhone;
        [MaxLength(50)]
        public string NotificationsPhone
        {
            get { return _notificationsPhone; }
            set
            {
                this._notificationsPhone = value;
                OnPropertyChanged("NotificationsPhone");
            }
        }
        /// <summary>
        /// Auto-property with no backing field, so assigning it raises no PropertyChanged event.
        /// </summary>
        public int ScheduleViewerClientId { get; set; }


        /// <summary>
        /// Raised by every notifying setter in Customer, carrying the property name as a literal
        /// string; renaming a property without updating its string breaks listeners bound by name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means the null check and the call use the same
            // handler list even if a subscriber is removed between the two steps.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

      /// <summary>
      /// Alias over CustomerName with no field of its own; setting Name goes through the
      /// CustomerName setter, so listeners get "CustomerName", never "Name".
      /// </summary>
      public string Name {
get {
return CustomerName;
}
set {
// The MaxLength(50) on CustomerName also bounds values written through Name, since both share one
// field.
CustomerName = value;
}
}

      /// <summary>
      /// Id and SpaceTypeDescription are auto-properties that raise no notification; Id is a string
      /// and is not kept in step with the integer CustomerId.
      /// </summary>
      public string Id { get; set; }

      public string SpaceTypeDescription { get; set; }
    }

    /// <summary>
    /// Describes one import setup: a name, a header, a list of field mappings, and whether return
    /// trips are created automatically; it notifies the same way Customer does.
    /// </summary>
    public class CustomImportDef : INotifyPropertyChanged
    {
        private string _Name;
        /// <summary>
        /// Auto-property, so unlike the other members of this class a change to the row id raises
        /// no PropertyChanged.
        /// </summary>
        public System.Guid CustomImportRowId { get; set; }
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _Header;
        public string Header
        {
            get
            {
                return _Header;
            }
            set
            {
                _Header = value;
                OnPropertyChanged("Header");
            }
        }
        private List<CustomImportDefMapping> _FieldMapping;
        /// <summary>
        /// The event fires only when the whole list is replaced; adding, removing or editing
        /// entries inside a List&lt;T&gt; raises nothing here.
        /// </summary>
        public List<CustomImportDefMapping> FieldMapping
        {
            get
            {
                return _FieldMapping;
            }
            set
            {
                _FieldMapping = value;
                // The list reference is stored as given, so null is accepted and callers reading
                // FieldMapping must allow for it.
                OnPropertyChanged("FieldMapping");
            }
        }

        private bool _AutomaticallyCreateReturnTrip;
        /// <summary>
        /// Defaults to false, so a new definition does not create return trips unless this is set.
        /// </summary>
        public bool AutomaticallyCreateReturnTrip
        {
            get
            {
                return _AutomaticallyCreateReturnTrip;
            }
            set
            {
                _AutomaticallyCreateReturnTrip = value;
                OnPropertyChanged("AutomaticallyCreateReturnTrip");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same copy-then-invoke pattern as Customer.OnPropertyChanged, for listeners on this
        /// definition.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// One entry in CustomImportDef.FieldMapping, pairing MapFrom with MapTo and holding option
    /// values, each alongside a Show flag, all notifying on set.
    /// </summary>
    public class CustomImportDefMapping : INotifyPropertyChanged
    {

        private string _MapFrom;
        public string MapFrom
        {
            get
            {
                return _MapFrom;
            }
            set
            {
                _MapFrom = value;
                OnPropertyChanged("MapFrom");
            }
        }

        private string _MapTo;
        public string MapTo
        {
            get
            {
                return _MapTo;
            }
            set
            {
                _MapTo = value;
                OnPropertyChanged("MapTo");
            }
        }

        /// <summary>
        /// Each Show flag here is a separate bool, so setting a Show flag does not alter its paired
        /// value, and the reverse also holds.
        /// </summary>
        private bool _ShowIncludeCustomer;
        public bool ShowIncludeCustomer
        {
            get
            {
                return _ShowIncludeCustomer;
            }
            set
            {
                _ShowIncludeCustomer = value;
                OnPropertyChanged("ShowIncludeCustomer");
            }
        }
        /// <summary>
        /// Backing store for IncludeCustomer, declared as a private auto-property instead of a
        /// field; it behaves the same for get and set.
        /// </summary>
        private bool? _IncludeCustomer { get; set; }
        public bool? IncludeCustomer
        {
            get
            {
                return _IncludeCustomer;
            }
            set
            {
                _IncludeCustomer = value;
                OnPropertyChanged("IncludeCustomer");
            }
        }

        private bool? _OneApptPerClient;
        /// <summary>
        /// Nullable, so a mapping can leave this option unset (null), distinct from explicitly true
        /// or false.
        /// </summary>
        public bool? OneApptPerClient
        {
            get
            {
                return _OneApptPerClient;
            }
            set
            {
                _OneApptPerClient = value;
                OnPropertyChanged("OneApptPerClient");
            }
        } private bool _ShowOneApptPerClient;
        public bool ShowOneApptPerClient
        {
            get
            {
                return _ShowOneApptPerClient;
            }
            set
            {
                _ShowOneApptPerClient = value;
                OnPropertyChanged("ShowOneApptPerClient");
            }
        }


        private string _DefaultPickupReqTime;
        /// <summary>
        /// Kept as text; no time parsing or format check happens in this setter, so any string,
        /// empty included, is stored.
        /// </summary>
        public string DefaultPickupReqTime
        {
            get
            {
                return _DefaultPickupReqTime;
            }
            set
            {
                _DefaultPickupReqTime = value;
                OnPropertyChanged("DefaultPickupReqTime");
            }
        }
        private bool _ShowDefaultPickupReqTime;
        public bool ShowDefaultPickupReqTime
        {
            get
            {
                return _ShowDefaultPickupReqTime;
            }
            set
            {
                _ShowDefaultPickupReqTime = value;
                OnPropertyChanged("ShowDefaultPickupReqTime");
            }
        }
        private bool _ShowDefaultSpaceTypeLabel;
        /// <summary>
        /// Stored and notified like the other Show flags, but no default space type value sits
        /// beside it in this class.
        /// </summary>
        public bool ShowDefaultSpaceTypeLabel
        {
            get
            {
                return _ShowDefaultSpaceTypeLabel;
            }
            set
            {
                _ShowDefaultSpaceTypeLabel = value;
                OnPropertyChanged("ShowDefaultSpaceTypeLabel");

            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies listeners on this mapping only; a change here does not raise an event on the
        /// owning CustomImportDef.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
