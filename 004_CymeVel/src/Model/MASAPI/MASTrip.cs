/*
 * XmlSerializer mappings for two shapes of trip lists. MASTrip reads a trip as a header element
 * plus legs and secondary_services wrappers, while PullTripsRoster and MASRoster read a roster
 * whose trips have a MASRosterHeader and MASRosterLeg items. Every header field is text, but the
 * leg fields mileage, changed, sequence and leg_status are typed, so text that does not parse as
 * those types makes the whole deserialization fail.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {
    /// <summary>
    /// XmlRoot applies only when a MASTrip is the document root; inside a list the XmlArrayItem
    /// name trip is used.
    /// </summary>
    [XmlRoot(ElementName ="trip")]
    public class MASTrip {
        /// <summary>
        /// The XML element is header although the property is customer; the attribute, not the
        /// property name, decides the match.
        /// </summary>
        [XmlElement("header")]
        public MASCustomer customer { get; set; }

        [XmlArrayItemAttribute("leg", typeof(MASLeg))]
        [XmlArray(ElementName = "legs")]
        public MASLeg[] legs { get; set; }

        [XmlArrayItemAttribute("secondary_service", typeof(MASSecondaryService))]
        [XmlArray(ElementName = "secondary_services")]
        public MASSecondaryService[] secondary_services { get; set; }
    }

    public class PullTripsRoster {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }

        /// <summary>
        /// Reads a trips wrapper whose trip children become MASRoster objects, not MASTrip.
        /// </summary>
        [XmlArrayItemAttribute("trip", typeof(MASRoster))]
        [XmlArray(ElementName = "trips")]
        public MASRoster[] trips { get; set; }
    }

    [XmlRoot(ElementName = "trip")]
    public class MASRoster {
        [XmlElement("header")]
        public MASRosterHeader header { get; set; }

        [XmlArrayItemAttribute("leg", typeof(MASRosterLeg))]
        [XmlArray(ElementName = "legs")]
        public MASRosterLeg[] legs { get; set; }
    }

    public class MASRosterHeader {
        /// <summary>
        /// Each element name is spelled out to match its property, so renaming a property keeps the
        /// XML name unchanged.
        /// </summary>
        [XmlElement("invoice_number")]
        public String invoice_number { get; set; }
        [XmlElement("trip_status")]
        public String trip_status { get; set; }
        [XmlElement("attestation_status")]
        public String attestation_status { get; set; }
        [XmlElement("pa_number")]
        public String pa_number { get; set; }
        [XmlElement("pa_export_date")]
        public string pa_export_date { get; set; }
        [XmlElement("medicaid_number")]
        public string medicaid_number { get; set; }
        [XmlElement("medical_provider")]
        public string medical_provider { get; set; }
        [XmlElement("provider_id")]
        public string provider_id { get; set; }
        [XmlElement("provider_npi_number")]
        public string provider_npi_number { get; set; }
        [XmlElement("transport_provider_name")]
        public string transport_provider_name { get; set; }
        [XmlElement("transport_type")]
        public string transport_type { get; set; }
        [XmlElement("procedure_code")]
        public string procedure_code { get; set; }
        [XmlElement("procedure_code_modifier")]
        public string procedure_code_modifier { get; set; }
        [XmlElement("service_date")]
        public string service_date { get; set; }
        [XmlElement("medicaid_county_number")]
        public string medicaid_county_number { get; set; }
        [XmlElement("driver_and_vehicle_required")]
        public string driver_and_vehicle_required { get; set; }
    }

    [XmlRoot(ElementName ="leg")]
    public class MASRosterLeg {
        [XmlElement("leg_id")]
        public String leg_id { get; set; }
        [XmlElement("pickup_timestamp")]
        public String pickup_timestamp { get; set; }
        [XmlElement("pickup_lat")]
        public String pickup_lat { get; set; }
        [XmlElement("pickup_long")]
        public String pickup_long { get; set; }
        [XmlElement("dropoff_timestamp")]
        public String dropoff_timestamp { get; set; }
        [XmlElement("dropoff_lat")]
        public String dropoff_lat { get; set; }
        [XmlElement("dropoff_long")]
        public String dropoff_long { get; set; }
        /// <summary>
        /// Parsed as float, so a non-numeric value throws during deserialization, while a missing
        /// element leaves 0.
        /// </summary>
        [XmlElement("mileage")]
        public float mileage { get; set; }
        /// <summary>
        /// Parsed as an XML boolean: true, false, 1 or 0.
        /// </summary>
        [XmlElement("changed")]
        public bool changed { get; set; }
        [XmlElement("sequence")]
        public int sequence { get; set; }
        [XmlElement("leg_status")]
        public int leg_status { get; set; }
    }
}
