using System.Xml;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// Every field is a string, so dates, counts and flags are written exactly as set, with no
    /// format or length check here. The class has no XmlRoot, so if it is serialized as the
    /// document root the element is named after the class. Wire names come from the XmlElement
    /// attributes, so renaming a property leaves the XML unchanged.
    /// </summary>
    public class MASCustomer
    {
        /// <summary>
        /// Trip status (call back).
        /// </summary>
        [XmlElement("trip_status")]
        public string trip_status { get; set; }

        /// <summary>
        /// External trip unique ID, 50 character maximal.
        /// </summary>
        [XmlElement("invoice_number")]
        public string invoice_number { get; set; }

        /// <summary>
        /// First name, 25 character maximal.
        /// </summary>
        [XmlElement("recipient_first")]
        public string recipient_first { get; set; }
        /// <summary>
        /// Middle name, 25 character maximal.
        /// </summary>
        [XmlElement("recipient_middle")]
        public string recipient_middle { get; set; }
        /// <summary>
        /// Last name, 25 character maximal.
        /// </summary>
        [XmlElement("recipient_last")]
        public string recipient_last { get; set; }
        /// <summary>
        /// MEDICAID number, 25 character maximal.
        /// </summary>
        [XmlElement("medicaid_number")]
        public string medicaid_number { get; set; }
        /// <summary>
        /// Gender (M/F)
        /// </summary>
        [XmlElement("gender")]
        public string gender { get; set; }
        /// <summary>
        /// Phone number
        /// </summary>
        [XmlElement("recipient_phone")]
        public string recipient_phone { get; set; }
        /// <summary>
        /// Birthday format (MM-DD-YY)
        /// </summary>
        [XmlElement("birthdate")]
        public string birthdate { get; set; }

        /// <summary>
        /// Medical provider, 25 character maximal.
        /// </summary>
        [XmlElement("medical_provider")]
        public string medical_provider { get; set; }
        
        
        
        /// <summary>
        /// MAS will provide the LOGO-ID
        /// </summary>
        [XmlElement("provider_id")]
        public string provider_id { get; set; }

        /// <summary>
        /// Prescription doctor NPI id, 10 character maximal.
        /// </summary>
        [XmlElement("provider_npi_number")]
        public string provider_npi_number { get; set; }
        /// <summary>
        /// Transport provider name.
        /// </summary>
        [XmlElement("transport_provider_name")]
        public string transport_provider_name { get; set; }
        /// <summary>
        /// I for non emergency. S for stretcher.
        /// </summary>
        [XmlElement("transport_type")]
        public string transport_type { get; set; }
        /// <summary>
        /// The code of standing service.
        /// </summary>
        [XmlElement("procedure_code")]
        public string procedure_code { get; set; }
        /// <summary>
        /// standing service modifier.
        /// </summary>
        [XmlElement("procedure_code_modifier")]
        public string procedure_code_modifier { get; set; }
        /// <summary>
        /// YYYYMMDD format.
        /// </summary>
        [XmlElement("service_starts")]
        public string service_starts { get; set; }
        /// <summary>
        /// YYYYMMDD format.
        /// </summary>
        [XmlElement("service_ends")]
        public string service_ends { get; set; }
        /// <summary>
        /// Standing order, approval counts and day lists are kept as text. A value such as "3" is
        /// never parsed or range-checked here.
        /// </summary>
        [XmlElement("standing_order")]
        public string standing_order { get; set; }

        [XmlElement("trips_approved")]
        public string trips_approved { get; set; }

        [XmlElement("days_approved")]
        public string days_approved { get; set; }

        [XmlElement("wheelchair")]
        public string wheelchair { get; set; }

        /// <summary>
        /// XML element names are case-sensitive. Keep the capital N in contact_Name, or the element
        /// will not match.
        /// </summary>
        [XmlElement("contact_Name")]
        public string contact_Name { get; set; }

        [XmlElement("contact_phone")]
        public string contact_phone { get; set; }

        /// <summary>
        /// The county number is a string, so leading zeros are kept.
        /// </summary>
        [XmlElement("medicaid_county_number")]
        public string medicaid_county_number { get; set; }
    }
}
