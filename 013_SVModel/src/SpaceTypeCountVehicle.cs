/*
 * Holds vehicle and trip counts for one space type; the nullable average is stored here, not
 * computed.
 */
namespace SVModel
{
    public class SpaceTypeCountVehicle
    {
        public string SpaceType { get; set; }

        public int NumVehicle { get; set; }

        public int NumTrip { get; set; }

        public double? AvgTripPerVehicle { get; set; }
    }
}
