using System;

namespace CymeVel.Model.MASAPI {
    /// <summary>
    /// Sent with the session string from StartSession, so a session must be started before any
    /// location update.
    /// </summary>
    public class MASUpdateVehicleLocationRequest {
        /// <summary>
        /// Unique string to identify session: String returned from the StartSession transaction.
        /// </summary>
        public String sessionIdentifier { get; set; }
        
        /// <summary>
        /// UpdateVehicleLocation
        /// </summary>
        public String call { get; set; }

        /// <summary>
        /// 2.1 or 3.0 or 4.0
        /// </summary>
        public int version { get; set; }    
        
        /// <summary>
        /// The trip leg id that has reached a milestone.
        /// </summary>
        public int legId { get; set; }

        /// <summary>
        /// The id of the vehicle being updated.
        /// </summary>
        public int vehicleId { get; set; }

        /// <summary>
        /// The id of the driver. Must be a valid driver Id.
        /// </summary>
        public int driverId { get; set; }

        /// <summary>
        /// Lat Lon data.
        /// </summary>
        public LocationData locationData { get; set; }


    }
}
