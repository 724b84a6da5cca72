/*
 * Holds one template's identity, type and audit fields as plain properties with no checks.
 * CreDateTime and ModDateTime are not nullable and read DateTime.MinValue until set.
 */
using System;

namespace SVModel
{
    /// <summary>
    /// A notification message template in one language.
    /// </summary>
    public class NotificationTemplate
    {
        public int ScheduleViewerClientId { get; set; }
        public string PrefixCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TemplateType { get; set; }
        public string LanguageCode { get; set; }
        public bool IsResponseRequired { get; set; }
        public string CreBy { get; set; }
        public DateTime CreDateTime { get; set; }
        public string ModBy { get; set; }
        public DateTime ModDateTime { get; set; }
    }
}
