/*
 * Models trip completion data: TripCompletion holds one trip's pickup and dropoff timestamps and
 * coordinates, vehicle, driver, billing, signature and copay. TripCompletionResult groups rejected
 * trips as TripCompletionResponse items, each repeating those fields and adding failure reasons
 * plus log code and index. Coordinate and ResultStatus are shared building blocks.
 */
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    public class TripCompletionResult
    {
        public List<TripCompletionResponse> BadTrips { get; set; }
    }
    /// <summary>
    /// Repeats every TripCompletion property rather than inheriting from it, so a field added or
    /// renamed in one class must be changed in the other to keep them matching.
    /// </summary>
    public class TripCompletionResponse
    {
        /// <summary>
        /// Dates and timestamps are plain strings, so no format is checked here.
        /// </summary>
        public string TripDate { get; set; }
        public string TripID { get; set; }
        public string PUTimeStamp { get; set; }
        public Coordinate PUCoordinates { get; set; }
        public string DOTimeStamp { get; set; }
        public Coordinate DOCoordinates { get; set; }
        public string RiderCallTimeStamp { get; set; }
        public string VehicleVin { get; set; }
        public string DriverLicenseNum { get; set; }
        public string DriverName { get; set; }
        /// <summary>
        /// Being int, the billed amount holds whole numbers only.
        /// </summary>
        public int BilledAmount { get; set; }
        public string BillingNote { get; set; }
        public string RiderSignatureReceived { get; set; }

        public string SignatureImage { get; set; }
        /// <summary>
        /// Nullable, so an absent copay stays null instead of becoming zero.
        /// </summary>
        public int? Copay { get; set; }

        /// <summary>
        /// Each entry pairs a status and sub-status code with free-text reason for this trip.
        /// </summary>
        public List<ResultStatus> FailedReasons { get; set; }

        public string LogNotifyCode { get; set; }

        public string LogIndex { get; set; }
    }
    public class TripCompletion
    {
        public string TripDate { get; set; }
        public string TripID { get; set; }
        public string PUTimeStamp { get; set; }
        public Coordinate PUCoordinates { get; set; }
        public string DOTimeStamp { get; set; }
        public Coordinate DOCoordinates { get; set; }
        public string RiderCallTimeStamp { get; set; }
        public string VehicleVin { get; set; }
        public string DriverLicenseNum { get; set; }
        public string DriverName { get; set; }
        public int BilledAmount { get; set; }
        public string BillingNote { get; set; }
        public string RiderSignatureReceived { get; set; }

        public string SignatureImage { get; set; }
        public int? Copay { get; set; }
    }


    public class Coordinate
    {
        /// <summary>
        /// Nullable, so a missing latitude or longitude stays null rather than reading as zero.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }

    public class ResultStatus
    {
        public string StatusCode { get; set; }
        /// <summary>
        /// A more detailed description code of the status associated with the result. See Driver App data dictionary for possible enum values. Possible values are Arrived , ClientNoShow , CantLocate,SBSBCompleted,SBSBArrived,SBSBCompleted(ScheduleBackSplitBillTrip),SBSBCantLocate,SBSBClientNoShow
        /// </summary>
        public string SubStatusCode { get; set; }
        /// <summary>
        /// Reason (free form text) for the completion problems, provided by the driver through the driver app.
        /// </summary>
        public string Reason { get; set; }
    }
}
