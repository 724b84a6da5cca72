/*
 * Defines a settable revenue, trip-count and mileage summary, so implementations hold computed KPI
 * figures under a Title.
 */
namespace SVModel.KPI
{
    public interface IKPIRevenue
    {
        decimal TripRevenue { get; set; }
        /// <summary>
        /// RunRevenue alone is nullable, so a summary can leave it unknown while TripRevenue and
        /// TotalRevenue always hold a number.
        /// </summary>
        decimal? RunRevenue { get; set; }
        decimal TotalRevenue { get; set; }
        
        decimal RevenuePerTotalMile { get; set; }
        decimal RevenuePerCapacitatedMile { get; set; }

        decimal DriverCommission { get; set; }

        int NumTrip { get; set; }
        int NumPerformedTrip { get; set; }
        int NumUnPerformedTrip { get; set; }
        int NumAdvanceCancel { get; set; }
        int NumDriverCancel { get; set; }
        int NumUnscheduledTrip { get; set; }

        string Title { get; set; }

        double CapacitatedMiles { get; set; }
        double EmptyMiles { get; set; }
        double TotalMiles { get; set; }     // Revenue + empty
    }
}
