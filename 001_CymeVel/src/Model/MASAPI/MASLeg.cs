/*
 * Maps one trip leg to XML for serialization, each property bound to an element of the same name.
 * Pickup and dropoff are each split into separate date, time, address, detail, city, state and zip
 * strings, with mileage the only numeric member.
 */
using System.Xml;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// When serialized as the document root, the element is named leg.
    /// </summary>
    [XmlRoot("leg")]
    public class MASLeg
    {
        [XmlElement("leg_id")]
        public string leg_id { get; set; }
        /// <summary>
        /// Date and time stay separate strings, so their format is not validated here.
        /// </summary>
        [XmlElement("pickup_date")]
        public string pickup_date { get; set; }
        [XmlElement("pickup_time")]
        public string pickup_time { get; set; }
        [XmlElement("pickup_address")]
        public string pickup_address { get; set; }
        [XmlElement("pickup_detail")]
        public string pickup_detail { get; set; }
        /// <summary>
        /// pickup_city
        /// </summary>
        [XmlElement("pickup_city")]
        public string pickup_city { get; set; }
        [XmlElement("pickup_state")]
        public string pickup_state { get; set; }
        [XmlElement("pickup_zip")]
        public string pickup_zip { get; set; }
        [XmlElement("dropoff_date")]
        public string dropoff_date { get; set; }
        [XmlElement("dropoff_time")]
        public string dropoff_time { get; set; }
        [XmlElement("dropoff_address")]
        public string dropoff_address { get; set; }
        [XmlElement("dropoff_detail")]
        public string dropoff_detail { get; set; }
        [XmlElement("dropoff_city")]
        public string dropoff_city { get; set; }
        [XmlElement("dropoff_state")]
        public string dropoff_state { get; set; }
        [XmlElement("dropoff_zip")]
        public string dropoff_zip { get; set; }
        [XmlElement("instructions")]
        public string instructions { get; set; }

        /// <summary>
        /// As a float, text that is empty or not a number makes XmlSerializer fail to read the leg.
        /// </summary>
        [XmlElement("mileage")]
        public float mileage { get; set; }
        /// <summary>
        /// Kept as a string, so any flag value passes through unchecked.
        /// </summary>
        [XmlElement("changed")]
        public string changed { get; set; }


    }
}
