/*
 * A plain data carrier with no logic: every property is a string or a nullable value type, so any
 * field can be left null and a caller can set only the fields it means to change. Nothing here
 * checks a value or ties one field to another.
 */
using System;

namespace DaltaLio.Models
{
    /// <summary>
    /// Partial update of a trip offer's customer: CustomerModel's fields, with null for "not given".
    /// </summary>
    public class UpdateTripOfferCustomerModel
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Contact1Last { get; set; }
        public string Contact1First { get; set; }
        public string Contact1Middle { get; set; }
        public string Contact1Salutation { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        /// <summary>
        /// Coordinates here are float?, which is single precision, while the service update model
        /// stores its lon and lat as double?.
        /// </summary>
        public float? lon { get; set; }
        public float? lat { get; set; }
        public string MobilePhone { get; set; }
        public string Contact2Last { get; set; }
        public string Contact2First { get; set; }
        public string Contact2Middle { get; set; }
        public string Contact2Salutation { get; set; }
        /// <summary>
        /// A DateTime? keeps whatever DateTimeKind the caller assigns, and this class converts
        /// nothing, so the Utc suffix on later names is not enforced here.
        /// </summary>
        public DateTime? DOB { get; set; }
        public string PolicyNumber { get; set; }
        public string Assistance { get; set; }
        public bool? Attendant { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// IsMale and IsFemale are separate flags, and setting one does not change the other.
        /// </summary>
        public bool? IsMale { get; set; }
        public bool? IsFemale { get; set; }
        /// <summary>
        /// From and To are independent values, and the class does not check that From comes before
        /// To.
        /// </summary>
        public DateTime? InsuranceIssueFromUtc { get; set; }
        public DateTime? InsuranceIssueToUtc { get; set; }
        public bool? Medicare { get; set; }
        public string ClientCode { get; set; }
        public string ServiceLevel { get; set; }
        public string PrivateComment { get; set; }
        public string MailingAddressTo { get; set; }
        public string MailingAddress { get; set; }
        public string MailingAddress1 { get; set; }
        public string MailingCity { get; set; }
        public string MailingState { get; set; }
        public string MailingZip { get; set; }
        public string MailingPhone { get; set; }
        public string ICD9Codes { get; set; }
        public string LocationName { get; set; }
        public bool? CanEmailNotify { get; set; }
        public bool? CanTextNotify { get; set; }
        public bool? CanVoiceNotify { get; set; }
        /// <summary>
        /// OptOutNotifications stands apart from the three Can...Notify flags above, and no
        /// property here sets or clears the others.
        /// </summary>
        public bool? OptOutNotifications { get; set; }
        public string OptOutNotificationReason { get; set; }
        public string LanguageCode { get; set; }
        public bool? SameDayATR { get; set; }
        public string SpaceType { get; set; }
        public string CustomerName { get; set; }
    }
}
