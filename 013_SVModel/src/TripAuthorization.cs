/*
 * Holds a trip authorization for one customer and funding source over FromDate to ToDate, with a
 * trip limit, an optional mileage cap, and remaining, past, future and unauthorized figures as
 * plain properties; nothing here computes or checks them.
 */
using System;

namespace SVModel
{
    public class TripAuthorization
    {
        public Guid AuthId { get; set; }
        public int CustomerId { get; set; }
        public int FundingSourceId { get; set; }
        public int NumTrip { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string ProcedureCode { get; set; }
        public string Description { get; set; }
        public string AuthNo { get; set; }
        public string CaseManagerName { get; set; }
        public string CaseManagerPhone { get; set; }
        public string Comment { get; set; }
        public string CreBy { get; set; }
        public DateTime CreDateTime { get; set; }

        public string FundingSourceName { get; set; }
        public string CustomerName { get; set; }

        public enum TripCountInterval
        {
            Total, Monthly
        }
        /// <summary>
        /// An unassigned CountInterval reads as Total, the enum's zero value.
        /// </summary>
        public TripCountInterval CountInterval { get; set; }
        /// <summary>
        /// Null mileage fields mean no value was assigned; nothing here ties ChargedMilesRemaining
        /// to MaxChargedMiles.
        /// </summary>
        public float? MaxChargedMiles { get; set; }

        public int TripsRemaining { get; set; }
        public float? ChargedMilesRemaining { get; set; }

        public float? PastPerformedMiles { get; set; }
        public float? FutureMiles { get; set; }
        public float? UnauthroizedMiles { get; set; }
        public int? PastPerformedTrips { get; set; }
        public int? FutureTrips { get; set; }
        public int? UnauthorizedTrips { get; set; }
    }
}
