/*
 * Plain data holder for one completed trip, with flat get/set properties and no logic; pickup and
 * dropoff each carry a timestamp string, a coordinate and an optional odometer reading.
 */
namespace SVModel
{
    /// <summary>
    /// A trip completion as the SETrans broker takes it. Times are text; amounts are in cents.
    /// </summary>
    public class SETransCompletedTrip
    {
        public string TripID { get; set; }
        public string TripDate { get; set; }
        public int BilledAmount { get; set; }
        public int Copay { get; set; }
        public string BillingNote { get; set; }
        public string DriverName { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverLastName { get; set; }
        public string DriverLicenseNum { get; set; }
        public string SouthEastransDriverId { get; set; }
        public string VehicleVin { get; set; }
        public string PUTimeStamp { get; set; }
        public LogisticareCoordinate PUCoordinates { get; set; }
        /// <summary>
        /// The odometer readings are nullable, unlike the int amounts, so a missing reading stays
        /// null rather than 0.
        /// </summary>
        public int? PUOdometer { get; set; }
        public string DOTimeStamp { get; set; }
        public LogisticareCoordinate DOCoordinates { get; set; }
        public int? DOOdometer { get; set; }
        public string RiderCallTimeStamp { get; set; }
        public string RiderSignatureReceived { get; set; }
        public string SignatureImage { get; set; }
    }
}
