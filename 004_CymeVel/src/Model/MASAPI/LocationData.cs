using System;

namespace CymeVel.Model.MASAPI {
    /// <summary>
    /// The location data that will be sent over to MAS on updateVehicleLocation.
    /// </summary>
    public class LocationData {

        /// <summary>
        /// The latitude of the vehicle, in decimal degrees.
        /// </summary>
        public double lat { get; set; }

        /// <summary>
        /// The longitude of the vehicle, in decimal degrees.
        /// </summary>
        public double lng { get; set; }

        /// <summary>
        /// The speed of the vehicle.
        /// </summary>
        public double? speed { get; set; }

        /// <summary>
        /// This is obtained using Date.now().
        /// </summary>
        public long timestamp { get; set; }

        /// <summary>
        /// The accuracy of the lat/lon measurements, in meters. On Android, this is 68% confidence, and on iOS, this is 95% confidence.
        /// </summary>
        public int? accuracy { get; set; }

        /// <summary>
        /// PickUpArrived or PickupDeparted or DropOffArrived or DropOffDeparted 
        /// </summary>
        public String milestone { get; set; }
    }

}
