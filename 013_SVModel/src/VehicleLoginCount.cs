/*
 * Per-vehicle login totals: login count plus distinct days and distinct devices.
 */
namespace SVModel
{
    public class VehicleLoginCount
    {
        public string VehicleName { get; set; }
        public int VehicleId { get; set; }
        public int NumLogin { get; set; }
        public int DistinctDays { get; set; }
        public int DistinctDevices { get; set; }
    };
}
