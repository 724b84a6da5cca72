/*
 * Name-value pair for one configuration entry: Type picks the entry from SettingType, Value holds
 * its data as text, and Description explains it. The class also declares the list of entries in
 * SettingType and NotificationSettingType, constants that give how many of each exist, and
 * PickupTimeCalcModeValue, which names two modes.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Setting", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class Setting
    {
        /// <summary>
        /// Equals the number of SettingType members, whose values run from 0 to 45; adding a member
        /// without raising this constant leaves the count one short.
        /// </summary>
        public const int NUM_SETTINGS = 46;
        /// <summary>
        /// Matches the seven NotificationSettingType members, numbered 0 to 6.
        /// </summary>
        public const int NOTIFICATION_NUM_SETTINGS = 7;

        /// <summary>
        /// Holds a SettingType value; notification entries are a separate enum and do not fit in
        /// this member.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SettingType Type { get; set; }

        /// <summary>
        /// Always text, whatever the setting means, so numbers, flags and templates must each be
        /// converted by whoever reads them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// Two values, 0 and 1, in declaration order; StaticValue is the default for an unset
        /// variable of this type.
        /// </summary>
        public enum PickupTimeCalcModeValue
        {
            [EnumMember]
            StaticValue,
            [EnumMember]
            CalculateValue
        }

        /// <summary>
        /// Members are numbered from 0 in declaration order, so a setting's position is its
        /// identity wherever it is stored as a number; the trailing comma after the last member
        /// lets a new entry be appended at the end without renumbering the others.
        /// </summary>
        public enum SettingType
        {
            [EnumMember]
            PickupTimeCalcMode,
            [EnumMember]
            ReqPickupTimeOffsetMinutes,
            [EnumMember]
            MileageRoundingDecimalPrecision,
            [EnumMember]
            ReturnTripTimeOffsetMinutes,
            [EnumMember]
            WillCallReqTimeOffset,
            [EnumMember]
            SmartphoneAutoArriveDistanceMiles,
            [EnumMember]
            SmartphoneIncludeTripDistance,
            [EnumMember]
            SmartphoneHidePhoneNumbers,
            [EnumMember]
            CalendarCreateDaysInAdvance,
            [EnumMember]
            RemoteAccessCode,
            [EnumMember]
            TimeFormatString,
            [EnumMember]
            RequireClientDOB,
            [EnumMember]
            SmartphoneAllowDriverEventMove,
            [EnumMember]
            SmartphoneTimeFormatString,
            [EnumMember]
            SmartphoneDriverSigMessage,
            [EnumMember]
            SmartphoneDisableShowETA,
            [EnumMember]
            ShowDefaultDriver,
            [EnumMember]
            DispatchDisableDriverReorderMessage,
            [EnumMember]
            RequireClientPhoneNumber,
            [EnumMember]
            AllowTimeKeeping,
            [EnumMember]
            AllowDriverInitiatedBreak,
            [EnumMember]
            DriverSignatureOnPullOut,
            [EnumMember]
            DriverSignatureOnPullIn,
            [EnumMember]
            RoutedDistanceNormalization,
            [EnumMember]
            ChargeControlLockCharges,
            [EnumMember]
            TimeKeepingRequireOdometer,
            [EnumMember]
            DisplayDispatchMessageGlobaly,
            [EnumMember]
            MobileDisableCommentPopup,
            [EnumMember]
            ShowFundingSourceForRun,
            [EnumMember]
            RoutedDistanceCalculationMethod,
            [EnumMember]
            MobileDriverGPSUpdateSeconds,
            [EnumMember]
            DisableDispatchRefresh,
            [EnumMember]
            DisableDispatchLoginLogoutPopup,
            [EnumMember]
            AllowTimeZoneCalcForWillCall,
            [EnumMember]
            MobileEnableInspections,
            [EnumMember]
            TripSchLateAlertOffsetMinutes,
            [EnumMember]
            KilometerOrMile,
            [EnumMember]
            RollingTimeclock,
            [EnumMember]
            ProximityAlertsMinutesBeforeETA,
            [EnumMember]
            ProximityAlertsTriggerETAorSPUT,
            [EnumMember]
            EnableAutoConfirmDryRun,
            [EnumMember]
            EnableAutoCancelReturn,
            [EnumMember]
            AllowWebhooks,
            [EnumMember]
            EnableCapacitySpaceTypes,
            [EnumMember]
            EnableModivCareRideReceipt,
            /// <summary>
            /// Last member, value 45, which is NUM_SETTINGS minus one.
            /// </summary>
            [EnumMember]
            DefaultNotificationLanguage,
        }

        /// <summary>
        /// Starts explicitly at 0 and counts up, so NotifyTextProxSMSTemplate is 6.
        /// </summary>
        public enum NotificationSettingType
        {
            [EnumMember]
            NotifyEmailSubjectTemplate = 0,
            [EnumMember]
            NotifyEmailBodyTemplate,
            [EnumMember]
            NotifyEmailReplyToAddress,
            [EnumMember]
            NotifyVoiceTemplate,
            [EnumMember]
            NotifyTextSMSTemplate,
            [EnumMember]
            NotifyProxVoiceTemplate,
            [EnumMember]
            NotifyTextProxSMSTemplate
        }
    }
}
