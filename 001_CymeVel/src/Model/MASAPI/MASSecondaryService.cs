/*
 * Describes one secondary service as XML: a service element holding its name, procedure code,
 * modifier and rate.
 */
using System.Xml;
using System.Xml.Serialization;


namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// Secendary service attributes which are submitting to MAS.
    /// </summary>
    [XmlRoot("service")]
    public class MASSecondaryService
    {
        [XmlElement("service_name")]
        public string service_name { get; set; }
        [XmlElement("service_procedure_code")]
        public string service_procedure_code { get; set; }
        [XmlElement("service_procedure_code_modifier")]
        public string service_procedure_code_modifier { get; set; }

        /// <summary>
        /// Float, so non-numeric rate text fails deserialization.
        /// </summary>
        [XmlElement("service_rate")]
        public float service_rate { get; set; }

    }
}
