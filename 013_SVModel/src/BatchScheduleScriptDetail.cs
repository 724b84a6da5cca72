/*
 * One step of a batch schedule script. It holds a sequence number and the filters it applies: time
 * window, space types, funding sources, zip codes, runs and other strings. It also holds a
 * violation set name, a load-balance flag, optional customer and calendar template ids, and a
 * zip-code constraint string.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class BatchScheduleScriptDetail
    {
        public Guid BatchScheduleScriptDetailRowId { get; set; }
        public int Sequence { get; set; }
        public DateTime? FromTimeFilter { get; set; }
        public DateTime? ToTimeFilter { get; set; }
        public List<string> SpaceTypeFilter { get; set; }
        public List<NameIdPair> FundingSourceFilter { get; set; }
        public List<string> OtherFilter { get; set; }
        public List<string> ZipCodeFilter { get; set; }
        public List<NameIdPair> RunFilter { get; set; }
        public string ViolationSet { get; set; }
        public bool AttemptLoadBallance { get; set; }
        public Guid? CustomerTemplateId { get; set; }
        public Guid? CalendarTemplateId { get; set; }
        public string ZipCodeConstraint { get; set; }
    }
}
