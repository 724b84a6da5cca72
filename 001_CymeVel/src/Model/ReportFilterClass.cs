/*
 * Holds report filter criteria: an optional date range, funding source and customer, each of which
 * may be null.
 */
using SVModel;
using System;

namespace CymeVel.Model
{
    public class ReportFilterClass
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public FundingSource FundingSource { get; set; }

        public Customer Customer { get; set; }
    }
}
