using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// A trip in details mode, 
    /// <example> <code>
    /// var trip = new MASTripV5{
    ///     invoiceNumber = 0,
    ///     tripLegId = "tripLegId",
    ///     tripLegStatus = 0,
    ///     status = "status",
    ///     daysUntilAttestationOverdue = 0,
    ///     attested = "attested",
    ///     tripLegSequence = 0,
    ///     timesDaysApproved = 0,
    ///     quantTripsApproved = 0,
    ///     medicaidNumber = "medicaidNumber",
    ///     medicaidCountyNumber = 0,
    ///     medicaidCountyName = "name",
    ///     medProviderNPI = "NPI",
    ///     medCompanyName = "companyName",
    ///     firstName = "John",
    ///     lastName = "doe",
    ///     middleInitial = "",
    ///     gender = "male",
    ///     DOB = "",
    ///     recipientPhone = "",
    ///     callerName = "",
    ///     callerPhone = "",
    ///     vendorExported = "",
    ///     wheelchairService = "",
    ///     primaryProcedureCode = "",
    ///     primaryProcedureCodeModifier = "",
    ///     pickupDate = "",
    ///     pickupTime = "",
    ///     pickupAddress = new RosterAddress{},
    ///     dropoffDate = "",
    ///     dropoffTime = "",
    ///     dropoffAddress = new RosterAddress{},
    ///     GPS = new RosterGPS{},
    ///     primaryRate = 0.00m,
    ///     calculatedTripMileage = 0.00m,
    ///     totalTripCost = 0.00m,
    ///     legMileage = 0.00m,
    ///     legCost = 0.00m,
    ///     transportType = "",
    ///     serviceType = "",
    ///     changedSinceLastViewed = "",
    ///     vehicleId = "",
    ///     driverId = "",
    ///     instructions = new RosterInstructions{}
    /// }
    /// </code> </example>
    /// </summary>
    [XmlRoot("trip")]
    public class MASTripV5
    {
        /// <summary>
        /// The int fields read as 0 when their element is missing, so 0 cannot be told apart from
        /// an absent value. An empty or non-numeric element makes deserialization throw.
        /// </summary>
        [XmlElement("invoiceNumber")]
        public int invoiceNumber { get; set; }
        /// <summary>
        /// Kept as text, so the leg id passes through in whatever form the broker sends it, with no
        /// parsing.
        /// </summary>
        [XmlElement("tripLegId")]
        public string tripLegId { get; set; }
        [XmlElement("tripLegStatus")]
        public int tripLegStatus { get; set; }
        [XmlElement("status")]
        public string status { get; set; }
        [XmlElement("daysUntilAttestationOverdue")]
        public int daysUntilAttestationOverdue { get; set; }
        /// <summary>
        /// This is raw text, so any value is accepted. RosterExistingActions.attested is a bool and
        /// accepts only true, false, 1 or 0.
        /// </summary>
        [XmlElement("attested")]
        public string attested { get; set; }
        [XmlElement("tripLegSequence")]
        public int tripLegSequence { get; set; }
        [XmlElement("timesDaysApproved")]
        public int timesDaysApproved { get; set; }
        [XmlElement("quantTripsApproved")]
        public int quantTripsApproved { get; set; }
        [XmlElement("medicaidNumber")]
        public string medicaidNumber { get; set; }
        [XmlElement("medicaidCountyNumber")]
        public int medicaidCountyNumber { get; set; }
        [XmlElement("medicaidCountyName")]
        public string medicaidCountyName { get; set; }
        [XmlElement("medProviderNPI")]
        public string medProviderNPI { get; set; }
        [XmlElement("medCompanyName")]
        public string medCompanyName { get; set; }
        [XmlElement("firstName")]
        public string firstName { get; set; }
        [XmlElement("lastName")]
        public string lastName { get; set; }
        [XmlElement("middleInitial")]
        public string middleInitial { get; set; }
        [XmlElement("gender")]
        public string gender { get; set; }
        /// <summary>
        /// Dates and times here are plain strings. Their format is whatever the XML carries, and it
        /// is neither checked nor converted during deserialization.
        /// </summary>
        [XmlElement("DOB")]
        public string DOB { get; set; }
        [XmlElement("recipientPhone")]
        public string recipientPhone { get; set; }
        [XmlElement("callerName")]
        public string callerName { get; set; }
        [XmlElement("callerPhone")]
        public string callerPhone { get; set; }
        /// <summary>
        /// These flags are kept as text, not bool, so unexpected values never cause a parse error.
        /// </summary>
        [XmlElement("vendorExported")]
        public string vendorExported { get; set; }
        [XmlElement("wheelchairService")]
        public string wheelchairService { get; set; }
        [XmlElement("primaryProcedureCode")]
        public string primaryProcedureCode { get; set; }
        [XmlElement("primaryProcedureCodeModifier")]
        public string primaryProcedureCodeModifier { get; set; }
        [XmlElement("pickupDate")]
        public string pickupDate { get; set; }
        [XmlElement("pickupTime")]
        public string pickupTime { get; set; }
        /// <summary>
        /// A null address writes no element, and a missing element leaves this null. Readers of
        /// pickupAddress and dropoffAddress must handle null.
        /// </summary>
        [XmlElement("pickupAddress")]
        public RosterAddress pickupAddress { get; set; }
        [XmlElement("dropoffDate")]
        public string dropoffDate { get; set; }
        [XmlElement("dropoffTime")]
        public string dropoffTime { get; set; }
        [XmlElement("dropoffAddress")]
        public RosterAddress dropoffAddress { get; set; }
        /// <summary>
        /// XML names are case-sensitive, so the element must be spelled "GPS" exactly or this stays
        /// null.
        /// </summary>
        [XmlElement("GPS")]
        public RosterGPS GPS { get; set; }
        /// <summary>
        /// Unlike the int fields, these nullable decimals stay null when their element is missing.
        /// A null value is written as an element marked xsi:nil rather than left out.
        /// </summary>
        [XmlElement("primaryRate")]
        public decimal? primaryRate { get; set; }
        [XmlElement("calculatedTripMileage")]
        public decimal? calculatedTripMileage { get; set; }
        [XmlElement("totalTripCost")]
        public decimal? totalTripCost { get; set; }
        [XmlElement("legMileage")]
        public decimal? legMileage { get; set; }
        [XmlElement("legCost")]
        public decimal? legCost { get; set; }
        [XmlElement("transportType")]
        public string transportType { get; set; }
        [XmlElement("serviceType")]
        public string serviceType { get; set; }
        [XmlElement("changedSinceLastViewed")]
        public string changedSinceLastViewed { get; set; }
        [XmlElement("vehicleId")]
        public string vehicleId { get; set; }
        [XmlElement("driverId")]
        public string driverId { get; set; }
        /// <summary>
        /// A missing instructions element leaves this null, not an empty RosterInstructions.
        /// </summary>
        [XmlElement("instructions")]
        public RosterInstructions instructions { get; set; }

    }

    /// <summary>
    /// Roster Address in details mode,
    /// <example> <code>
    /// var rosterAddress = new RosterAddress{
    ///     addressId = 0,
    ///     addressDetailId = 0,
    ///     address = "",
    ///     address2 = "",
    ///     city = "",
    ///     state = "",
    ///     zip = "",
    ///     detail = "",
    ///     lat = "",
    ///     lon = ""
    /// }
    /// </code> </example>
    /// </summary>
    public class RosterAddress
    {
        /// <summary>
        /// Both ids read as 0 when missing, so 0 also marks an absent id.
        /// </summary>
        [XmlElement("addressId")]
        public int addressId { get; set; }
        [XmlElement("addressDetailId")]
        public int addressDetailId { get; set; }
        [XmlElement("address")]
        public string address { get; set; }
        [XmlElement("address2")]
        public string address2 { get; set; }
        [XmlElement("city")]
        public string city { get; set; }
        [XmlElement("state")]
        public string state { get; set; }
        [XmlElement("zip")]
        public string zip { get; set; }
        [XmlElement("detail")]
        public string detail { get; set; }
        /// <summary>
        /// Coordinates are strings, so an empty or malformed value survives deserialization. It
        /// must be parsed and checked where it is used.
        /// </summary>
        [XmlElement("lat")]
        public string lat { get; set; }
        [XmlElement("lon")]
        public string lon { get; set; }
    }

    /// <summary>
    /// Roster GPS in details mode,
    /// <example> <code>
    /// var gps = new RosterGPS{
    ///     TrackingStatus = "status",
    ///     dispatchTimestamp = "timestamp",
    ///     dispatchLat ="Latitude",
    ///     dispatchLon = "Longitude",
    ///     pickupTimestamp = "timestamp",
    ///     pickupLat = "Latitude",
    ///     pickupLon = "Longitude",
    ///     startTimestamp = "timestamp",
    ///     startLat = "Latitude",
    ///     startLon = "Longitude",
    ///     dropoffTimestamp = "timestamp",
    ///     dropoffLat = "Latitude",
    ///     dropoffLon = "Longitude",
    ///     endTimestamp = "timestamp",
    ///     endLat = "Latitude",
    ///     endLon = "Longitude",
    ///     noshowTimestamp = "timestamp",
    ///     noshowLat = "Latitude",
    ///     noshowLon = "Longitude"
    /// }
    /// </code> </example>
    /// </summary>
    public class RosterGPS
    {
        /// <summary>
        /// This element name starts with a capital letter, unlike the rest, and the match is
        /// case-sensitive. Each stage has its own timestamp, latitude and longitude as text. A
        /// stage that has not happened leaves nulls, and null strings are left out when
        /// serializing.
        /// </summary>
        [XmlElement("TrackingStatus")]
        public string TrackingStatus { get; set; }
        [XmlElement("dispatchTimestamp")]
        public string dispatchTimestamp { get; set; }
        [XmlElement("dispatchLat")]
        public string dispatchLat { get; set; }
        [XmlElement("dispatchLon")]
        public string dispatchLon { get; set; }
        [XmlElement("pickupTimestamp")]
        public string pickupTimestamp { get; set; }
        [XmlElement("pickupLat")]
        public string pickupLat { get; set; }
        [XmlElement("pickupLon")]
        public string pickupLon { get; set; }
        [XmlElement("startTimestamp")]
        public string startTimestamp { get; set; }
        [XmlElement("startLat")]
        public string startLat { get; set; }
        [XmlElement("startLon")]
        public string startLon { get; set; }
        [XmlElement("dropoffTimestamp")]
        public string dropoffTimestamp { get; set; }
        [XmlElement("dropoffLat")]
        public string dropoffLat { get; set; }
        [XmlElement("dropoffLon")]
        public string dropoffLon { get; set; }
        [XmlElement("endTimestamp")]
        public string endTimestamp { get; set; }
        [XmlElement("endLat")]
        public string endLat { get; set; }
        [XmlElement("endLon")]
        public string endLon { get; set; }
        [XmlElement("noshowTimestamp")]
        public string noshowTimestamp { get; set; }
        [XmlElement("noshowLat")]
        public string noshowLat { get; set; }
        [XmlElement("noshowLon")]
        public string noshowLon { get; set; }
    }

    /// <summary>
    /// Existing Actions in details mode,
    /// <example> <code>
    /// var ExistingActions = new RosterExistingActions{
    ///     openCorrection = true,
    ///     attested = false,
    ///     priorAuthorizationNumber = 0
    /// }
    /// </code> </example>
    /// </summary>
    public class RosterExistingActions
    {
        /// <summary>
        /// These are bool, so the XML must hold true, false, 1 or 0. Any other text makes
        /// deserialization throw.
        /// </summary>
        [XmlElement("openCorrection")]
        public bool openCorrection { get; set; }
        [XmlElement("attested")]
        public bool attested { get; set; }
        /// <summary>
        /// A number outside the int range, or a non-numeric value, makes deserialization throw. A
        /// missing element reads as 0.
        /// </summary>
        [XmlElement("priorAuthorizationNumber")]
        public int priorAuthorizationNumber { get; set; }
    }
    /// <summary>
    /// Secondary Services in details mode,
    /// </summary>
    [XmlRoot("service")]
    public class MASRosterSecondaryService
    {
        /// <summary>
        /// Service name i.e escort
        /// </summary>
        [XmlElement("service_name")]
        public string service_name { get; set; }

        /// <summary>
        /// Procedure code i.e Z1122
        /// </summary>
        [XmlElement("service_procedure_code")]
        public string service_procedure_code { get; set; }
        /// <summary>
        /// The special requirement of the code i.e UA
        /// </summary>
        [XmlElement("service_procedure_code_modifier")]
        public string service_procedure_code_modifier { get; set; }
        /// <summary>
        /// Service rate i.e 1.1
        /// </summary>
        [XmlElement("service_rate")]
        public decimal service_rate { get; set; }
        /// <summary>
        /// Corrosponding leg id
        /// </summary>
        [XmlElement("service_leg_id")]
        public int service_leg_id { get; set; }


        /// <summary>
        /// The quantity of this service i.e 1
        /// </summary>

        [XmlElement("service_quantity")]
        public decimal service_quantity { get; set; }


    }

    /// <summary>
    /// Roster instructions in details mode,
    /// <example> <code>
    /// var instructions = new RosterInstructions{
    ///     enrolleeMobility = "",
    ///     enrolleeOnOxygen = "",
    ///     additionalRiders = "",
    ///     carSeats = "",
    ///     serviceAnimal = "",
    ///     enrolleeWeight = "",
    ///     stairsOverLimit = "",
    ///     wheelchairType = "",
    ///     enrolleeOnVentilator = "",
    ///     vendorSuppliesOxygen = "",
    ///     ambulanceNotes = "",
    ///     orthoCushion = "",
    ///     legLift = ""
    /// }
    /// </code> </example>
    /// </summary>
    public class RosterInstructions
    {
        /// <summary>
        /// Every instruction is kept as text, so none is validated or converted here. A missing
        /// element leaves null.
        /// </summary>
        [XmlElement("enrolleeMobility")]
        public string enrolleeMobility { get; set; }
        [XmlElement("enrolleeOnOxygen")]
        public string enrolleeOnOxygen { get; set; }
        [XmlElement("additionalRiders")]
        public string additionalRiders { get; set; }
        [XmlElement("carSeats")]
        public string carSeats { get; set; }
        [XmlElement("serviceAnimal")]
        public string serviceAnimal { get; set; }
        [XmlElement("enrolleeWeight")]
        public string enrolleeWeight { get; set; }
        [XmlElement("stairsOverLimit")]
        public string stairsOverLimit { get; set; }
        [XmlElement("wheelchairType")]
        public string wheelchairType { get; set; }
        [XmlElement("enrolleeOnVentilator")]
        public string enrolleeOnVentilator { get; set; }
        [XmlElement("vendorSuppliesOxygen")]
        public string vendorSuppliesOxygen { get; set; }
        [XmlElement("ambulanceNotes")]
        public string ambulanceNotes { get; set; }
        [XmlElement("orthoCushion")]
        public string orthoCushion { get; set; }
        [XmlElement("legLift")]
        public string legLift { get; set; }
    }

    /// <summary>
    /// UponArrival object in details mode,
    /// </summary>
    [XmlRoot("uponArrival")]
    public class RosterUponArrival
    {
        /// <summary>
        /// uponArrivalId id.
        /// </summary>
        [XmlElement("uponArrivalId")]
        public int uponArrivalId { get; set; }

        /// <summary>
        /// This is the text of a child element named "value", not the text content of uponArrival
        /// itself.
        /// </summary>
        [XmlElement("value")]
        public string value { get; set; }
    }

    /// <summary>
    /// roster log in details mode.
    /// </summary>
    [XmlRoot("log")]
    public class RosterLog
    {
        /// <summary>
        /// XmlArray and XmlArrayItem with the same name nest the items: a wrapper entry holds one
        /// inner entry per RosterEntry, as in log/entry/entry. A null array writes no wrapper, and
        /// a missing wrapper reads back as null.
        /// </summary>
        [XmlArray("entry"), XmlArrayItem(ElementName = "entry")]
        public RosterEntry[] entry { get; set; }
    }

    /// <summary>
    /// log entry object in details mode.
    /// </summary>
    public class RosterEntry
    {
        /// <summary>
        /// The text must be in xs:dateTime form, or deserialization throws. A missing element gives
        /// DateTime.MinValue.
        /// </summary>
        [XmlElement("datetime")]
        public DateTime datetime { get; set; }
        [XmlElement("action")]
        public string action { get; set; }
        [XmlElement("firstName")]
        public string firstName { get; set; }
        [XmlElement("lastName")]
        public string lastName { get; set; }
    }
}
