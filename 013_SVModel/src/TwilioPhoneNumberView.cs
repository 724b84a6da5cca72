using System;

namespace SVModel
{
    /// <summary>
    /// A phone number with its usage, for the notification settings view.
    /// </summary>
    public class TwilioPhoneNumberView
    {
        public int ScheduleViewerClientId { get; set; }
        public string PhoneNumber { get; set; }
        public string Purpose { get; set; }
        public DateTime CreDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsNumberReleased { get; set; }
        public int CustomerCount { get; set; }
        public int MaxDailyCount { get; set; }
    }
}
