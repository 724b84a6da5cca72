/*
 * Holds one client company's account data as plain auto-properties with no validation or logic:
 * contact details, notification switches, connection and billing settings, and audit stamps. Its
 * only behavior is Name, which reads and writes CompanyName so that IBriviRel consumers see the
 * company name. Id is a separate string, and nothing here links it to ScheduleViewerClientId.
 */
using System;
using SchAlgoLib.Model;
using SVModel.BriviRel;

namespace SVModel
{
    /// <summary>
    /// Account record and settings for one client company, exposed through IBriviRel.
    /// </summary>
    public class SVClient : IBriviRel
    {
        public int ScheduleViewerClientId { get; set; }
        public string CompanyName { get; set; }
        public NAddressLocation MailingAddress { get; set; }
        public string ContactFirst { get; set; }
        public string ContactLast { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string CreBy { get; set; }
        public DateTime CreDateTime { get; set; }
        public string ModBy { get; set; }
        /// <summary>
        /// Nullable, unlike CreDateTime, so an unset modification time reads as null while an unset
        /// creation time reads as DateTime.MinValue.
        /// </summary>
        public DateTime? ModDateTime { get; set; }
        public byte[] image { get; set; }
        public string LogoFileUrl { get; set; }
        public bool AllowService { get; set; }
        public bool IsNEMT { get; set; }
        public string TimeZoneId { get; set; }
        public int? PhoneServerPort { get; set; }
        public bool Inactive { get; set; }
        public string ConnectionString { get; set; }
        public string ConnectionString2 { get; set; }
        public string LoginMessage { get; set; }
        public string APIKey { get; set; }
        public bool IsNotificationsEnabled { get; set; }
        public bool IsNotificationsV2Enabled { get; set; }
        public bool IsVehicleInspectionEnabled { get; set; }

        public bool EmailNotify { get; set; }
        public bool TextNotify { get; set; }
        public bool VoiceNotify { get; set; }
        public bool AtrNotify { get; set; }

        public string WebsiteURL { get; set; }
        public string TwilioAccountSid { get; set; }
        public bool IsProximityAlertsEnabled { get; set; }

        /// <summary>
        /// None is the last member, so an UpdateNotifyType that was never assigned holds the
        /// default value 0, which is UpdateEmailNotify, not None.
        /// </summary>
        public enum UpdateNotificationType
        {
            UpdateEmailNotify, UpdateTextNotify, UpdateVoiceNotify, UpdateAtrNotify, None
        }
        public UpdateNotificationType UpdateNotifyType { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string AdminEmail { get; set; }
        /// <summary>
        /// An alias for CompanyName, required by IBriviRel; setting either property changes both.
        /// </summary>
        public string Name
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        public string Id { get; set; }

        public int LastMonthBillableTripCount { get; set; }
		public bool ZenDriveEnabled { get; set; }

        public string ServiceBusConnectionString { get; set; }

        public string QuickBooksCustomerId { get; set; }
        /// <summary>
        /// TripCost is a short, so it holds values only up to 32767; MinimumCost is an int and
        /// MonthlyMinimum a decimal, and nothing here relates the three.
        /// </summary>
        public short TripCost { get; set; }
        public bool HasBillingConsiderations { get; set; }
        public string BillingNotes { get; set; }

        public bool IsAutomatedBillingEnabled { get; set; }
        public int MinimumCost { get; set; }
        /// <summary>
        /// DefaultValueAttribute only records 0 as metadata for serializers and designers; it does
        /// not set the property, which is 0m anyway as the decimal default.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public decimal MonthlyMinimum { get; set; }
    }
}
