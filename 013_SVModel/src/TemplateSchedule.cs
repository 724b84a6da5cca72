/*
 * Holds a template schedule's GUID key, name and description.
 */
using System;

namespace SVModel
{
    public class TemplateSchedule
    {
        public Guid TemplateScheduleId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
