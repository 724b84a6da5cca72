/*
 * Holds an employee's profile, roles, permissions, linked id lists and image data as one bindable
 * object. Most properties write a backing field and then raise PropertyChanged with their own
 * name. The first, last and middle name setters also rebuild the cached NameSummary through
 * UpdateNameSummary before they notify. The auto-properties (ValvavioID, EmployeeName and those
 * declared after it) carry values without any notification, and no setter validates, copies or
 * compares its input.
 */
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SVModel
{
	public class NEmployee : INotifyPropertyChanged
	{
		int _EmployeeId;
		/// <summary>
		/// Until it is set, RowId reads as Guid.Empty.
		/// </summary>
		Guid rowId;
		int _SVClientId;
		string _SVClientName;
		string _firstName;
		string _lastName;
		string _middileName;
		NAddressLocation _HomeAddress;

		string _Email;
		string _ValidEmail;
		string _HomePhone;
		string _MobilePhone;
		bool _IsServiceTech;
		bool _IsDesignConsultant;
		bool _IsProjectCoordinator;
		bool _IsProjectManager;
		string _ExcludeLinks;
		string _Password;
		string _MDCLogin;
		bool _Inactive;
		string _DLNumber;
		bool _HideChargeInfo;
		bool _AllowScheduleEdit;
		string _SmartphonePassCode;
		bool _IsBrokerageUser;
		int? _BrokerageFundingSourceId;
		/// <summary>
		/// The list fields start as null, not as empty lists, so readers must handle null until a
		/// setter assigns a list.
		/// </summary>
		List<int> _FundingSourceIds;
		List<int> _PayeeIds;
		List<int> _VehicleIds;
		List<TripOther> _RestrictToTripOther;
		List<string> _restrictToLocationNames;
		bool _NonAdminViewTripHistory;
		string _nameSummary;
		string _ImageURL;
		string _ImageBase64String;
		string _SignatureImageURL;
		string _SignatureImageBase64String;
		bool _AllowTimeKeeping;
		bool _IsLogisticareMatch;
		bool _HasLogisticareSignatureOnFile;
		string _LoginMessage;
		string _LogisticareId;
		string _SoutheastransId;
		bool _AllowAudibleAlert;
		DateTime? _DriversLicenseExpirationDate;
		string _DriversLicenseState;
		bool _ZenDriveEnabled;
		bool _fairmaticsEnabled;
		string _timeZoneId;
		string _logisticareCredentialingStatus;
		string _UMPI;
		bool _IsDesktopUser;
		bool _IsWebAdmin;


		public int EmployeeId
		{
			get { return _EmployeeId; }
			set
			{
				_EmployeeId = value;
				OnPropertyChanged("EmployeeId");
			}
		}

		public Guid RowId
		{
			get { return rowId; }
			set
			{
				rowId = value;
				OnPropertyChanged("RowId");
			}
		}

		public int SVClientId
		{
			get { return _SVClientId; }
			set
			{
				_SVClientId = value;
				OnPropertyChanged("SVClientId");
			}
		}

		public string SVClientName
		{
			get { return _SVClientName; }
			set
			{
				_SVClientName = value;
				OnPropertyChanged("SVClientName");
			}
		}

		public string FirstName
		{
			get { return _firstName; }
			set
			{
				_firstName = value;
				// The summary is rebuilt before the notification, so a FirstName handler that
				// reads NameSummary already sees the new text. UpdateNameSummary writes the
				// backing field directly, so no NameSummary notification is raised here.
				UpdateNameSummary();
				OnPropertyChanged("FirstName");
			}
		}

		public string LastName
		{
			get { return _lastName; }
			set
			{
				_lastName = value;
				// Each rebuild reads all three current name fields, so the order in which first,
				// last and middle names are set does not change the final summary.
				UpdateNameSummary();
				OnPropertyChanged("LastName");
			}
		}

		public string MiddleName
		{
			get { return _middileName; }
			set
			{
				_middileName = value;
				UpdateNameSummary();
				OnPropertyChanged("MiddleName");
			}
		}

		/// <summary>
		/// Only replacing the HomeAddress value raises a notification from this object.
		/// </summary>
		public NAddressLocation HomeAddress
		{
			get { return _HomeAddress; }
			set
			{
				_HomeAddress = value;
				OnPropertyChanged("HomeAddress");
			}
		}

		public string Email
		{
			get { return _Email; }
			set
			{
				_Email = value;
				OnPropertyChanged("Email");
			}
		}

		public string ValidEmail
		{
			get { return _ValidEmail; }
			set
			{
				_ValidEmail = value;
				OnPropertyChanged("ValidEmail");
			}
		}

		public string HomePhone
		{
			get { return _HomePhone; }
			set
			{
				_HomePhone = value;
				OnPropertyChanged("HomePhone");
			}
		}

		public string MobilePhone
		{
			get { return _MobilePhone; }
			set
			{
				_MobilePhone = value;
				OnPropertyChanged("MobilePhone");
			}
		}

		public bool IsServiceTech
		{
			get { return _IsServiceTech; }
			set
			{
				_IsServiceTech = value;
				OnPropertyChanged("IsServiceTech");
			}
		}

		public bool IsDesignConsultant
		{
			get { return _IsDesignConsultant; }
			set
			{
				_IsDesignConsultant = value;
				OnPropertyChanged("IsDesignConsultant");
			}
		}

		public bool IsProjectCoordinator
		{
			get { return _IsProjectCoordinator; }
			set
			{
				_IsProjectCoordinator = value;
				OnPropertyChanged("IsProjectCoordinator");
			}
		}

		public bool IsProjectManager
		{
			get { return _IsProjectManager; }
			set
			{
				_IsProjectManager = value;
				OnPropertyChanged("IsProjectManager");
			}
		}

		public string ExcludeLinks
		{
			get { return _ExcludeLinks; }
			set
			{
				_ExcludeLinks = value;
				OnPropertyChanged("ExcludeLinks");
			}
		}

		public string Password
		{
			get { return _Password; }
			set
			{
				_Password = value;
				OnPropertyChanged("Password");
			}
		}

		public string MDCLogin
		{
			get { return _MDCLogin; }
			set
			{
				_MDCLogin = value;
				OnPropertyChanged("MDCLogin");
			}
		}


		public bool Inactive
		{
			get { return _Inactive; }
			set
			{
				_Inactive = value;
				OnPropertyChanged("Inactive");
			}
		}

		public string DLNumber
		{
			get { return _DLNumber; }
			set
			{
				_DLNumber = value;
				OnPropertyChanged("DLNumber");
			}
		}

		public bool HideChargeInfo
		{
			get { return _HideChargeInfo; }
			set
			{
				_HideChargeInfo = value;
				OnPropertyChanged("HideChargeInfo");
			}
		}

		public bool AllowScheduleEdit
		{
			get { return _AllowScheduleEdit; }
			set
			{
				_AllowScheduleEdit = value;
				OnPropertyChanged("AllowScheduleEdit");
			}
		}

		public string SmartphonePassCode
		{
			get { return _SmartphonePassCode; }
			set
			{
				_SmartphonePassCode = value;
				OnPropertyChanged("SmartphonePassCode");
			}
		}

		public bool IsBrokerageUser
		{
			get { return _IsBrokerageUser; }
			set
			{
				_IsBrokerageUser = value;
				OnPropertyChanged("IsBrokerageUser");
			}
		}

		public int? BrokerageFundingSourceId
		{
			get { return _BrokerageFundingSourceId; }
			set
			{
				_BrokerageFundingSourceId = value;
				OnPropertyChanged("BrokerageFundingSourceId");
			}
		}

		public List<int> FundingSourceIds
		{
			get { return _FundingSourceIds; }
			set
			{
				// The setter keeps the caller's list reference. Later adds or removes on that list
				// change what this property returns, but they raise no PropertyChanged.
				_FundingSourceIds = value;
				OnPropertyChanged("FundingSourceIds");
			}
		}

		public List<int> PayeeIds
		{
			get { return _PayeeIds; }
			set
			{
				_PayeeIds = value;
				OnPropertyChanged("PayeeIds");
			}
		}

		public List<int> VehicleIds
		{
			get { return _VehicleIds; }
			set
			{
				_VehicleIds = value;
				OnPropertyChanged("VehicleIds");
			}
		}

		/// <summary>
		/// The same reference and null rules as FundingSourceIds apply here.
		/// </summary>
		public List<TripOther> RestrictToTripOther
		{
			get { return _RestrictToTripOther; }
			set
			{
				_RestrictToTripOther = value;
				OnPropertyChanged("RestrictToTripOther");
			}
		}

		public List<String> RestrictToLocationNames
		{
			get { return _restrictToLocationNames; }
			set
			{
				_restrictToLocationNames = value;
				OnPropertyChanged("RestrictToLocationNames");
			}
		}

		public bool NonAdminViewTripHistory
		{
			get { return _NonAdminViewTripHistory; }
			set
			{
				_NonAdminViewTripHistory = value;
				OnPropertyChanged("NonAdminViewTripHistory");
			}
		}

		public string NameSummary
		{
			get { return _nameSummary; }
			// A NameSummary assigned here lasts only until the next first, last or middle name
			// assignment, which rebuilds it from the name fields.
			set
			{
				_nameSummary = value;
				OnPropertyChanged("NameSummary");
			}
		}

		public string ImageURL
		{
			get { return _ImageURL; }
			set
			{
				_ImageURL = value;
				OnPropertyChanged("ImageURL");
			}
		}

		public string ImageBase64String
		{
			get { return _ImageBase64String; }
			set
			{
				_ImageBase64String = value;
				OnPropertyChanged("ImageBase64String");
			}
		}

		public string SignatureImageURL
		{
			get { return _SignatureImageURL; }
			set
			{
				_SignatureImageURL = value;
				OnPropertyChanged("SignatureImageURL");
			}
		}

		public string SignatureImageBase64String
		{
			get { return _SignatureImageBase64String; }
			set
			{
				_SignatureImageBase64String = value;
				OnPropertyChanged("SignatureImageBase64String");
			}
		}

		public bool AllowTimeKeeping
		{
			get { return _AllowTimeKeeping; }
			set
			{
				_AllowTimeKeeping = value;
				OnPropertyChanged("AllowTimeKeeping");
			}
		}

		public bool IsLogisticareMatch
		{
			get { return _IsLogisticareMatch; }
			set
			{
				_IsLogisticareMatch = value;
				OnPropertyChanged("IsLogisticareMatch");
			}
		}

		public bool HasLogisticareSignatureOnFile
		{
			get { return _HasLogisticareSignatureOnFile; }
			set
			{
				_HasLogisticareSignatureOnFile = value;
				OnPropertyChanged("HasLogisticareSignatureOnFile");
			}
		}

		public string LoginMessage
		{
			get { return _LoginMessage; }
			set
			{
				_LoginMessage = value;
				OnPropertyChanged("LoginMessage");
			}
		}

		public string LogisticareID
		{
			get { return _LogisticareId; }
			set
			{
				_LogisticareId = value;
				OnPropertyChanged("LogisticareID");
			}
		}

		public string SoutheastransID
		{
			get { return _SoutheastransId; }
			set
			{
				_SoutheastransId = value;
				OnPropertyChanged("SoutheastransID");
			}
		}

		/// <summary>
		/// The driver's id with the Valvavio broker; trip change exports write it for the driver.
		/// </summary>
		public string ValvavioID { get; set; }

		public bool AllowAudibleAlert
		{
			get { return _AllowAudibleAlert; }
			set
			{
				_AllowAudibleAlert = value;
				OnPropertyChanged("AllowAudibleAlert");
			}
		}

		public DateTime? DriversLicenseExpirationDate
		{
			get { return _DriversLicenseExpirationDate; }
			set
			{
				_DriversLicenseExpirationDate = value;
				OnPropertyChanged("DriversLicenseExpirationDate");
			}
		}

		public string DriversLicenseState
		{
			get { return _DriversLicenseState; }
			set
			{
				_DriversLicenseState = value;
				// From this property on, the name is passed with nameof, so renaming the property
				// updates the string too. The literal names above must be edited by hand to stay
				// in step.
				OnPropertyChanged(nameof(DriversLicenseState));
			}
		}

		public bool ZenDriveEnabled
		{
			get { return _ZenDriveEnabled; }
			set
			{
				_ZenDriveEnabled = value;
				OnPropertyChanged(nameof(ZenDriveEnabled));
			}
		}

		public bool FairmaticsEnabled
		{
			get { return _fairmaticsEnabled; }
			set 
			{
				_fairmaticsEnabled = value;
				OnPropertyChanged(nameof(FairmaticsEnabled));
			}
		}

		public string TimeZoneId
		{
			get { return _timeZoneId; }
			set
			{
				_timeZoneId = value;
				OnPropertyChanged(nameof(TimeZoneId));
			}
		}

		public string LogisticareCredentialingStatus
		{
			get { return _logisticareCredentialingStatus; }
			set
			{
				_logisticareCredentialingStatus = value;
				OnPropertyChanged(nameof(LogisticareCredentialingStatus));
			}
		}

		public string UMPI
		{
			get { return _UMPI; }
			set
			{
				_UMPI = value;
				OnPropertyChanged(nameof(UMPI));
			}
		}

		public bool IsDesktopUser
		{
			get { return _IsDesktopUser; }
			set
			{
				_IsDesktopUser = value;
				OnPropertyChanged(nameof(IsDesktopUser));
			}
		}

		public bool IsWebAdmin
		{
			get { return _IsWebAdmin; }
			set
			{
				_IsWebAdmin = value;
				OnPropertyChanged(nameof(IsWebAdmin));
			}
		}


		// WEbTIMEKEEPING
		public string EmployeeName { get; set; }
		/// <summary>
		/// These auto-properties raise no PropertyChanged, so bound views will not refresh when
		/// their values change.
		/// </summary>
		public string TotalShiftTime { get; set; }
		public string TotalBreakTime { get; set; }
		public EmployeeEventEmployeeSummary TimekeepingSummary { get; set; }
		public string TotalNonBreakTime { get; set; }


		/// <summary>
		/// Like the timekeeping values above, these four are plain auto-properties with no
		/// notification. The two date-times are null until set.
		/// </summary>
		public string CreBy { get; set; }
		public DateTime? CreDateTime { get; set; }
		public string LastModBy { get; set; }
		public DateTime? LastModDateTime { get; set; }

		/// <summary>
		/// Builds the text as last name, comma, first name, space, middle name, with null treated
		/// like an empty string. The comma is added only when a last name came first, and the space
		/// only when the running text is non-empty. Example: last "Last", first "First", middle
		/// null gives "Last", then "Last, ", then "Last, First", then "Last, First ", trimmed to
		/// "Last, First".
		/// </summary>
		private void UpdateNameSummary()
		{
			// A null last name and an empty one behave alike: both leave the text empty, so the
			// comma is skipped.
			_nameSummary = _lastName == null ? string.Empty : _lastName;
			_nameSummary += _nameSummary.Length > 0 ? ", " : string.Empty;
			_nameSummary += _firstName == null ? string.Empty : _firstName;
			// With only a last name, the text grows from "Last, " to "Last,  ", and Trim leaves
			// "Last," with the comma kept.
			_nameSummary += _nameSummary.Length > 0 ? " " : string.Empty;
			_nameSummary += _middileName == null ? string.Empty : _middileName;
			// Trim only affects the ends. With last "Last", no first name and middle "Mid", the
			// result keeps a double space: "Last,  Mid".
			_nameSummary = _nameSummary.Trim();
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Copying PropertyChanged to a local before the null test keeps an unsubscribe on another
		/// thread from causing a null call. With no subscribers, nothing happens.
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
