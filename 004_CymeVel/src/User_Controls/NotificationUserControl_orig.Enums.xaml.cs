/*
 * Declares five private enumerations nested in the partial class NotificationUserControl_orig, so
 * only that class's other parts can use them. No member sets an explicit value, so each member's
 * value is its position, starting at zero.
 */
namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl_orig.xaml
    /// </summary>
    public partial class NotificationUserControl_orig
    {
        #region Variables
        #region Global
        /// <summary>
        /// The seventeen members run from 0 to 16, so inserting or reordering members shifts every
        /// later value.
        /// </summary>
        private enum notificationFields
        {
            FirstName,
            LastName,
            PickupDateTime,
            PickupDate,
            PickupTime,
            PickupAddress,
            DropoffAddress,
            DropoffDateTime,
            DropoffDate,
            DropoffTime,
            CompanyName,
            CompanyAddress,
            CompanyPhone,
            CompanyEmail,
            TripDetailsTable,
            FacilityTable,
            ShortUrl
        }

        /// <summary>
        /// All comes first, so it is also the default value of an unassigned field of this type.
        /// </summary>
        private enum processNotifications
        {
            All, Email, Voice, SMS, Facility, ProximityVoice, ProximityText
        }

        private enum setupNotificationTab
        {
            EmailTab,
            VoiceTab,
            TextTab,
            ProximityVoiceTab,
            ProximityTextTab,
            FacilityTab
        }

        private enum NotificationSettingsType
        {
            EmailSettingsType,
            OtherSettingsType
        }

        /// <summary>
        /// An unassigned field of this type defaults to SubjectFieldIsActive.
        /// </summary>
        private enum activeField
        {
            SubjectFieldIsActive,
            EmailBodyIsActive,
            OtherFieldActive,
            FacilitySubjectFieldIsActive,
            FacilityEmailBodyIsActive
        }

        #endregion Global
        #endregion
    }
}
