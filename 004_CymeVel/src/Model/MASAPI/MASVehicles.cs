/*
 * Maps the vehicle list XML reply: a TPResponse root with a listVehicles element, whose vehicles
 * wrapper holds one vehicle element per MASVehicle.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {
    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPListVehicleResponse
    {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("listVehicles")]
        public ListVehicleResponse response { get; set; }

    }

    public class ListVehicleResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        /// <summary>
        /// An empty wrapper gives an empty array, while a missing one leaves null.
        /// </summary>
        [XmlArrayItemAttribute("vehicle", typeof(MASVehicle))]
        [XmlArray(ElementName = "vehicles")]
        public MASVehicle[] vehicles { get; set; }
    }
}
