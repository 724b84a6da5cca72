/*
 * Records that an employee signed an agreement for a client, keeping both the agreed time and the
 * recorded time in UTC.
 */
using System;

namespace SVModel
{
    public class AgreementsSigned
    {
        public int SignedAgreementId { get; set; }
        public int SignedByEmployeeId { get; set; }
        public int ScheduleViewerClientId { get; set; }
        public DateTime AgreedOnUtc { get; set; }
        public DateTime RecordedOnUtc { get; set; }
        public int AgreementId { get; set; }
    }
}
