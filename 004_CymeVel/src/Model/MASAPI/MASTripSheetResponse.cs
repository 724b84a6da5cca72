using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <remarks/>
    public partial class MASCustomer
    {

        /// <remarks/>
        [XmlElement("trip_status")]
        public string trip_status { get; set; }

        /// <remarks/>
        [XmlElement("invoice_number")]
        public string invoice_number { get; set; }

        /// <remarks/>
        [XmlElement("recipient_first")]
        public string recipient_first { get; set; }

        /// <remarks/>
        [XmlElement("recipient_middle")]
        public string recipient_middle { get; set; }

        /// <remarks/>
        [XmlElement("recipient_last")]
        public string recipient_last { get; set; }

        /// <remarks/>
        [XmlElement("medicaid_number")]
        public string medicaid_number { get; set; }

        /// <remarks/>
        [XmlElement("gender")]
        public string gender { get; set; }

        /// <remarks/>
        [XmlElement("recipient_phone")]
        public string recipient_phone { get; set; }

        /// <remarks/>
        [XmlElement("birthdate")]
        public string birthdate { get; set; }

        /// <remarks/>
        [XmlElement("medical_provider")]
        public string medical_provider { get; set; }

        /// <remarks/>
        [XmlElement("provider_id")]
        public string provider_id { get; set; }

        /// <remarks/>
        [XmlElement("provider_npi_number")]
        public string provider_npi_number { get; set; }

        /// <remarks/>
        [XmlElement("transport_provider_name")]
        public string transport_provider_name { get; set; }

        /// <remarks/>
        [XmlElement("transport_type")]
        public string transport_type { get; set; }

        /// <remarks/>
        [XmlElement("procedure_code")]
        public string procedure_code { get; set; }

        /// <remarks/>
        [XmlElement("procedure_code_modifier")]
        public string procedure_code_modifier { get; set; }

        /// <remarks/>
        [XmlElement("service_starts")]
        public string service_starts { get; set; }

        /// <remarks/>
        [XmlElement("service_ends")]
        public string service_ends { get; set; }

        /// <remarks/>
        [XmlElement("standing_order")]
        public string standing_order { get; set; }

        /// <remarks/>
        [XmlElement("trips_approved")]
        public string trips_approved { get; set; }

        /// <remarks/>
        [XmlElement("days_approved")]
        public string days_approved { get; set; }

        /// <remarks/>
        [XmlElement("wheelchair")]
        public string wheelchair { get; set; }

        /// <remarks/>
        [XmlElement("contact_Name")]
        public string contact_Name { get; set; }

        /// <remarks/>
        [XmlElement("contact_phone")]
        public string contact_phone { get; set; }

        /// <remarks/>
        [XmlElement("medicaid_county_number")]
        public string medicaid_county_number { get; set; }



    }

    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("leg")]
    public partial class MASLeg
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("leg_id")]
        public string leg_id { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_date")]
        public string pickup_date { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_time")]
        public string pickup_time { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_address")]
        public string pickup_address { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_detail")]
        public string pickup_detail { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_city")]
        public string pickup_city { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_state")]
        public string pickup_state { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup_zip")]
        public string pickup_zip { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_date")]
        public string dropoff_date { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_time")]
        public string dropoff_time { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_address")]
        public string dropoff_address { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_detail")]
        public string dropoff_detail { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_city")]
        public string dropoff_city { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_state")]
        public string dropoff_state { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropoff_zip")]
        public string dropoff_zip { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("instructions")]
        public string instructions { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mileage")]
        public float mileage { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("changed")]
        public string changed { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("service")]
    public partial class MASSecondaryService
    {

        /// <remarks/>
        [XmlElement("service_name")]
        public string service_name { get; set; }

        /// <remarks/>
        [XmlElement("service_procedure_code")]
        public string service_procedure_code { get; set; }

        /// <remarks/>
        [XmlElement("service_procedure_code_modifier")]
        public string service_procedure_code_modifier { get; set; }

        /// <remarks/>
        [XmlElement("service_rate")]
        public float service_rate { get; set; }


    }
}
