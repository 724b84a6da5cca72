/*
 * Describes one recorded change to a stored object: the table and field it touched, its prior and
 * new values as text, when it happened and the user name. The changed object is identified by an
 * integer ObjectId, an optional ObjectGuid, or both. The nested enums list table and field names.
 * TableName and FieldName are plain strings, though, so nothing in this class ties a stored name
 * to an enum member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SVModel
{
    public class ChangeLog
    {
        /// <summary>
        /// RowId is a Guid of its own, held apart from the ObjectId and ObjectGuid that point at
        /// the changed object.
        /// </summary>
        public Guid RowId { get; set; }
        /// <summary>
        /// ObjectId defaults to 0 when only ObjectGuid is used, so a 0 here does not by itself mean
        /// an object was named.
        /// </summary>
        public int ObjectId { get; set; }
        public DateTime ChangeDateTime { get; set; }
        /// <summary>
        /// Both values are strings whatever the field's real type, so the writer must turn dates,
        /// flags and numbers into text and a reader must parse them back.
        /// </summary>
        public string PriorValue { get; set; }
        public string NewValue { get; set; }
        /// <summary>
        /// Neither property is limited to the enum names, so using an enum takes a conversion to
        /// text, for example ETableName.Trip.ToString() gives "Trip".
        /// </summary>
        public string TableName { get; set; }
        public string FieldName { get; set; }

        /// <summary>
        /// Members take int values in declaration order, from Comment = 0, PickupComment = 1,
        /// DropoffComment = 2 onward. Inserting or reordering a member shifts the numbers of all
        /// those after it, which matters wherever the number rather than the name is kept. Names
        /// are case-sensitive: Inactive and InActive, and lat next to PickupLat, are separate
        /// members that a case-insensitive parse cannot tell apart.
        /// </summary>
        public enum EFieldName
        {
            Comment,
            PickupComment,
            DropoffComment,
            Run,
            DateOfBirth,
            IsCanceled,
            Phone,
            PickupPhone,
            DropoffPhone,
            Name,
            PickupName,
            DropoffName,
            PickupNoLaterThan,
            PickupNoSoonerThan,
            PickupReqTime,
            DropoffNoLaterThan,
            DropoffNoSoonerThan,
            DropoffReqTime,
            Address,
            Address1,
            City,
            State,
            Zip,
            PickupAddress,
            PickupAddress1,
            PickupCity,
            PickupState,
            PickupZip,
            DropoffAddress,
            DropoffAddress1,
            DropoffCity,
            DropoffState,
            DropoffZip,
            FirstName,
            LastName,
            MiddleName,
            lat,
            lon,
            PickupLat,
            PickupLon,
            DropoffLat,
            DropoffLon,
            StartDate,
            EndDate,
            Recurring,
            DOWTemplate,
            IsWillCall,
            SpaceType,
            ImportDistance,
            EventSequence,
            FundingSource,
            TripCharge,
            AmountPaid,
            AuthNo,
            ServiceLevel,
            ImportDistanceDouble,
            AdditionalPassengers,
            PickupArriveDateTime,
            PickupPerformDateTime,
            DropoffArriveDateTime,
            DropoffPerformDateTime,
            CalendarStartDate,
            CalendarEndDate,
            ClientCode,
            InsuranceNumber,
            MobilePhone,
            SettingValue,
            CustomerId,
            _DELETE,
            _ADD_NEW,
            PickupLocationName,
            DropoffLocationName,
            PickupSchStatus,
            DropoffSchStatus,
            DriverCancelRequest,
            ServiceDate,
            Other,
            Caller,
            PickupEventSequence,
            DropoffEventSequence,
            Driver,
            DriverPickupArrive,
            DriverPickupPerform,
            DriverDropoffArrive,
            DriverDropoffPerform,
            DriverCancel,
            DriverCancelConfirm,
            SystemPickupPerform,
            SystemDropoffPerform,
            DefaultDriver,
            Alert,
            PickupOdometer,
            DropoffOdometer,
            RunId,
            MailingAddressTo,
            MailingAddress,
            MailingAddress1,
            MailingCity,
            MailingState,
            MailingZip,
            MailingPhone,
            ClientDefined1,
            ClientDefined2,
            ClientDefined3,
            ClientDefined4,
            Inactive,
            DriverStartBreak,
            DriverEndBreak,
            Gender,
            PullOutTime,
            PullInTime,
            Vehicle,
            WillCallTime,
            DriverLogin,
            DriverGetFutureSchedule,
            Other1,
            VehicleUnassigned,
            EmailNotifyInactive,
            TextNotifyInactive,
            VoiceNotifyInactive,
            OptOutNotification,
            TwilioFromNumber,
            OptOutNotificationReason,
            ICD9Codes,
            LanguageCode,
            NotificationStatus,
            DLNumber,
            InActive,
            Email,
            MDCLogin,
            ExcludeLinks,
            HomePhone,
            IsDesignConsutant,
            IsProjectCoordinator,
            IsServiceTech,
            IsProjectManager,
            AllowTimeKeeping,
            HomeAddressLongitude,
            HomeAddressLatitude,
            ScheduleViewerClientId,
            ImageURL,
            SignatureImageURL,
            VIN,
            CapacityType,
            VehicleGroup,
            Description,
            LicencePlate,
            SuspendForDate,
            AddedForDate,
            BeginShift,
            EndShift,
            EndBreak,
            BeginBreak,
            IsUnauthorized,
            OtherMulti,
            AllowAudibleAlert,
            AllowScheduleEdit,
            DriversLicenseExpiration,
            NonAdminViewTripHistory,
            ZenDriveEnabled,
            DriversLicenseState,
            MASRegId,
            MASExpDate,
            FairmaticsEnabled,
            LoadTimeMinutes,
            UnloadTimeMinutes,
            PrimitiveSpaceType,
            IsDefaultPrimitiveSpaceType,
            PayeeTripCharge,
            DriverNoShowReason,
            UserInRole,
        };

        /// <summary>
        /// Values follow declaration order, so Trip is 0, Setting is 3 and Settings is 9. Setting
        /// and Settings are different members, so a table name must match one of them exactly.
        /// </summary>
        public enum ETableName
        {
            Trip,Customer,Run,Setting,TemplateRun,FundingSource,Employee,FSBillingItem,Vehicle,Settings,VioSet,EmployeeTime,Client,EmployeeOption,SpaceTypes
        }
        public string UserName { get; set; }
        /// <summary>
        /// ObjectGuid is nullable and stays null when an object is known only by its ObjectId.
        /// </summary>
        public Guid? ObjectGuid { get; set; }
    }
}
