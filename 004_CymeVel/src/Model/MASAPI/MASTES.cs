/*
 * Maps vehicle records from XML: MASVehicle takes its id from an attribute of the vehicle element
 * and the rest from child elements named exactly like its properties. MASVehicleResponse and
 * MASVehicleResponseV3 hold update results; the V3 form adds typed vehicleId and vehicleStatus
 * fields.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {
    public class MASVehicle {
         /// <summary>
         /// 536178
         /// </summary>
        [XmlAttribute()]
        public string id { get; set; }
        
        /// <summary>
        /// "Active or InActive"
        /// </summary>
        public string Status { get; set; }
        public string Vehicle_Type { get; set; }
        public string License { get; set; }
        public string Expiration { get; set; }
        public string Vehicle_Name { get; set; }
        public string MedicaidCountyNumber { get; set; }

    }

    public class MASVehicleResponse {
        public String VehicleName { get; set; }
        public String UpdateStatus { get; set; }
    }

    public class MASVehicleResponseV3{
        public int vehicleId { get; set; }
        public String updateStatus { get; set; }
        public String vehicleName { get; set; }
        public String vehicleType { get; set; }
        /// <summary>
        /// A plain bool, so the XML text has to be true, false, 1 or 0 or deserialization fails.
        /// </summary>
        public bool vehicleStatus { get; set; }
        public String vehicleRegistration { get; set; }
        public String vehicleRegistrationExpiration { get; set; }
        public String dateModified { get; set; }
    }
}
