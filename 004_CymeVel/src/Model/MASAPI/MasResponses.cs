/*
 * Root classes for XmlSerializer replies, all named TPResponse, so the caller has to pick the
 * class that matches the call made; each maps one child element such as startSession, endSession,
 * PullRoster or updateDriver to a typed response. Most carry callStatus and callMessage beside it,
 * but the two PullRoster roots have neither. The typed responses hold status text plus call data:
 * a session id, trip arrays, driver login details or an updated vehicle record.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPStartSessionResponse {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("startSession")]
        public StartSessionResponse response {get; set;}
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPEndSessionResponse
    {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("endSession")]
        public EndSessionResponse response { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPGetTripsResponse
    {
        /// <summary>
        /// Reads PullRoster into GetTripsResponse, whose trips are MASTrip; TPGetTripRosterV5 reads
        /// the same element name into PullTripsRoster instead.
        /// </summary>
        [XmlElement("PullRoster")]
        public GetTripsResponse response { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPGetTripRosterV5 {
        [XmlElement("PullRoster")]
        public PullTripsRoster response { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPGetTripRosterResponseV5 {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("tripRoster")]
        public GetTripsRosterResponseV5 response { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPUpdateDriverResponse 
    {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("updateDriver")]
        public UpdateDriverResponse response { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPAddDriverResponse {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        /// <summary>
        /// No XmlElement attribute, so the child element has to be named newDriver exactly.
        /// </summary>
        public AddDriverResponse newDriver { get; set; }
    }

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPUpdateVehicleResponse 
    {
        public String callStatus { get; set; }
        public String callMessage { get; set; }
        [XmlElement("VehicleUpdate")]
        public UpdateVehicleResponse response { get; set; }
    }

    public class StartSessionResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        /// <summary>
        /// The value MASUpdateVehicleLocationRequest sends as its sessionIdentifier; null if the
        /// element is absent.
        /// </summary>
        public String sessionIdentifier { get; set; }
    }

    public class EndSessionResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }

        public TimeSpan durration { get; set; }
    }

    public class GetTripsResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }

        [XmlArrayItemAttribute("trip", typeof(MASTrip))]
        [XmlArray(ElementName = "trips")]
        public MASTrip[] trips { get; set; }
    }

    public class GetTripsRosterResponseV5 {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        /// <summary>
        /// XmlElement on an array means trip elements sit directly under tripRoster with no
        /// wrapper, unlike the trips wrapper used by GetTripsResponse.
        /// </summary>
        [XmlElement("trip", typeof(MASTripV5))]
        public MASTripV5[] trips { get; set; }
    }

    public class UpdateDriverResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
    }

    public class AddDriverResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }

        public DriverLogin DriverLogin { get; set; }
    }

    public class UpdateVehicleResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        /// <summary>
        /// The updated vehicle is read from a record element.
        /// </summary>
        [XmlElement("record")]
        public MASVehicleResponseV3 record { get; set; }
    }
}
