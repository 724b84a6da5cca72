/*
 * Describes a named batch schedule script. It holds its run time, the date range it covers, the
 * last dates processed, a suspend flag, how many days ahead it runs and its list of detail steps.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class BatchScheduleScript
    {
        public Guid BatchScheduleScriptRowId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime RunTime { get; set; }
        public DateTime RunDateStart { get; set; }
        public DateTime RunDateEnd { get; set; }
        public DateTime? LastDateStart { get; set; }
        public DateTime? LastDateEnd { get; set; }
        public bool IsSuspended { get; set; }
        /// <summary>
        /// Each detail carries its own Sequence number to set its place in the script.
        /// </summary>
        public List<BatchScheduleScriptDetail> ScriptDetailList { get; set; }
        public int RunDaysInAdvance { get; set; }
    }
}
