/*
 * Holds one payment history entry for a trip: invoice and authorization numbers, estimated, billed
 * and paid amounts as decimals, status and note text, and a nullable trip GUID.
 */
using System;

namespace SVModel
{
    public class TripPayment
    {
        public string InvoiceNumber { get; set; }

        public string AuthorizationNumber { get; set; }

        public decimal EstimatedAmount { get; set; }

        public decimal BilledAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public string HistoryType { get; set; }

        public string Note { get; set; }

        public string Status { get; set; }

        public Guid? TripGuid { get; set; }
    }
}
