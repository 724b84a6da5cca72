using SVModel;
using System.Collections.Generic;

namespace CymeVel.Model
{
    public class VehicleMergeModel
    {
        public BrokerageVehicle BrokerageVehicle { get; set; }
        public IEnumerable<GalbevanVehicle> Vehicles { get; set; }
        public string Brokerage { get; set; }
        /// <summary>
        /// Starts as an empty GalbevanVehicle rather than null until a match is assigned.
        /// </summary>
        public GalbevanVehicle MatchedVehicle { get; set; } = new GalbevanVehicle();
    }
}
