using System;

namespace SVModel
{
    /// <summary>
    /// A phone number the client sends notifications from.
    /// </summary>
    public class TwilioPhoneNumbers
    {
        public int ScheduleViewerClientId { get; set; }
        public string PhoneNumber { get; set; }
        public string UsedFor { get; set; }
        public DateTime CreDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsNumberReleased { get; set; }
    }
}
