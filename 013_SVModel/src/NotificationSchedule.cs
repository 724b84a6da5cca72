/*
 * Holds one notification schedule's settings as plain properties. Nothing here checks that the
 * dates, channels or days agree with each other.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// When and how rider notifications are sent: the template, the channels, the week days and the
    /// funding sources.
    /// </summary>
    public class NotificationSchedule
    {
        public int ScheduleViewerClientId { get; set; }
        public string TemplatePrefixCode { get; set; }
        public string Template { get; set; }
        public string Frequency { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpireDate { get; set; }
        /// <summary>
        /// ExpireDate is not nullable, so it reads DateTime.MinValue until it is set, whether
        /// DoesSchTaskExpire is true or not.
        /// </summary>
        public bool DoesSchTaskExpire { get; set; }
        public int NumberDaysInAdvance { get; set; }
        public bool IsEnabled { get; set; }
        public bool Locked { get; set; }
        public bool EmailNotify { get; set; }
        public bool SmsNotify { get; set; }
        public bool VoiceNotify { get; set; }
        /// <summary>
        /// These are seven separate flags, one per day. All false means no day is selected, and
        /// nothing here rejects that.
        /// </summary>
        public bool RunOnSunday { get; set; }
        public bool RunOnMonday { get; set; }
        public bool RunOnTuesday { get; set; }
        public bool RunOnWednesday { get; set; }
        public bool RunOnThursday { get; set; }
        public bool RunOnFriday { get; set; }
        public bool RunOnSaturday { get; set; }
        /// <summary>
        /// The funding source appears three ways here: as an id, as a string list and as a list of
        /// objects. Each is kept separately.
        /// </summary>
        public int FundingSourceId { get; set; }
        public string FundingSourceName { get; set; }
        public string FundingSourceStringList { get; set; }
        public List<FundingSource> FundingSourceList { get; set; }
        public string TimeZoneId { get; set; }
        public string CreBy { get; set; }
        public DateTime CreDateTime { get; set; }
        public string ModBy { get; set; }
        public DateTime ModDateTime { get; set; }
    }
}
