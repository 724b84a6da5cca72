/*
 * Holds one rider's notification row as plain properties, with the appointment and pickup times
 * already stored as strings. The only computed member is NameSummary, which builds a display name
 * from the three name parts.
 */
using System;

namespace SVModel
{
    /// <summary>
    /// A rider with a trip on the notification day: contact details, notification settings and
    /// what was sent.
    /// </summary>
    public class NotificationLiveProcessView
    {
        public int CustomerId { get; set; }
        public string ClientCode { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string HomePhone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string LanguageCode { get; set; }
        public int FundingSourceId { get; set; }
        public string FundingSourceName { get; set; }
        public string AppointmentTime { get; set; }
        public string AppointmentTimeSecondLeg { get; set; }
        public string PickupTime { get; set; }
        public string PickupPhone { get; set; }
        public string NotificationStatus { get; set; }
        /// <summary>
        /// Opt-out state comes both as bools and as per-channel ints; nothing here relates
        /// OptOutNotification, IsOptOut and the three opt-out ints to each other.
        /// </summary>
        public bool OptOutNotification { get; set; }
        public bool IsOptOut { get; set; }
        public bool? OutForDelivery { get; set; }
        public bool EmailNotifyInactive { get; set; }
        public bool TextNotifyInactive { get; set; }
        public bool VoiceNotifyInactive { get; set; }
        public int NotificationEmailOptout { get; set; }
        public int NotificationTextOptout { get; set; }
        public int NotificationVoiceOptout { get; set; }
        public int MessageEmailCount { get; set; }
        public int MessageTextCount { get; set; }
        public int MessageVoiceCount { get; set; }
        public DateTime? SentDateTime { get; set; }

        /// <summary>
        /// "Last, First Middle", leaving out the parts that are empty.
        /// </summary>
        public string NameSummary
        {
            get
            {
                // The comma is added only when both LastName and FirstName are non-empty, and a
                // space always goes before MiddleName; Trim then removes spaces at the ends.
                // Examples: Smith, Ann, null gives "Smith, Ann " and then "Smith, Ann". Null, Ann,
                // B gives "Ann B". Smith, null, B gives "Smith B". All null gives "".
                string summary = string.IsNullOrEmpty(LastName) ? string.Empty : LastName;
                summary += summary.Length > 0 && !string.IsNullOrEmpty(FirstName) ? ", " : string.Empty;
                summary += FirstName ?? string.Empty;
                summary += " " + (MiddleName ?? string.Empty);
                return summary.Trim();
            }
        }
    }
}
