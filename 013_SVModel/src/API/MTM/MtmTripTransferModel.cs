/*
 * Mirrors one trip record exchanged as JSON, binding every property to a camelCase name through
 * Newtonsoft's JsonProperty so C# names can change without changing the wire format. It groups
 * member identity and contact fields, pickup and drop address blocks with coordinates and sort
 * orders, service flags, and trip cost, mileage and status. SyncingTripsModels holds lists of
 * these records. Value-type fields fall back to zero or false when the JSON omits them, while the
 * two nullable time fields stay null.
 */
using Newtonsoft.Json;
using System;
namespace SVModel.API.MTM
{
    public class MtmTripTransferModel
    {
        [JsonProperty(PropertyName = "additionalPassengerCount")]
        public int AdditionalPassengerCount { get; set; }
        [JsonProperty(PropertyName = "ageOnDayOfTrip")]
        public int AgeOnDayOfTrip { get; set; }
        /// <summary>
        /// Nullable, so a trip with no appointment time deserializes as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "appointmentTime")]
        public DateTime? AppointmentTime { get; set; }
        [JsonProperty(PropertyName = "driverDropNotes")]
        public string DriverDropNotes { get; set; }
        [JsonProperty(PropertyName = "driverPickNotes")]
        public string DriverPickNotes { get; set; }
        [JsonProperty(PropertyName = "dropAddress1")]
        public string DropAddress1 { get; set; }
        [JsonProperty(PropertyName = "dropAddress2")]
        public string DropAddress2 { get; set; }
        [JsonProperty(PropertyName = "dropCity")]
        public string DropCity { get; set; }
        [JsonProperty(PropertyName = "dropCommonName")]
        public string DropCommonName { get; set; }
        [JsonProperty(PropertyName = "dropSortOrder")]
        public int DropSortOrder { get; set; }
        [JsonProperty(PropertyName = "dropState")]
        public string DropState { get; set; }
        [JsonProperty(PropertyName = "dropZip")]
        public string DropZip { get; set; }
        /// <summary>
        /// Plain doubles: a missing coordinate reads as 0, so a 0/0 position cannot be told apart
        /// from an absent one.
        /// </summary>
        [JsonProperty(PropertyName = "dropLatitude")]
        public double DropLatitude { get; set; }
        [JsonProperty(PropertyName = "dropLongitude")]
        public double DropLongitude { get; set; }
        [JsonProperty(PropertyName = "enrouteLocator")]
        public bool EnrouteLocator { get; set; }
        [JsonProperty(PropertyName = "isWheelChair")]
        public bool IsWheelChair { get; set; }
        [JsonProperty(PropertyName = "isWillCall")]
        public bool IsWillCall { get; set; }
        [JsonProperty(PropertyName = "levelOfService")]
        public string LevelOfService { get; set; }
        [JsonProperty(PropertyName = "medicalNumber")]
        public string MedicalNumber { get; set; }
        [JsonProperty(PropertyName = "memberFirstName")]
        public string MemberFirstName { get; set; }
        [JsonProperty(PropertyName = "memberLastName")]
        public string MemberLastName { get; set; }
        [JsonProperty(PropertyName = "memberPhoneNumber")]
        public string MemberPhoneNumber { get; set; }
        [JsonProperty(PropertyName = "memberSecondaryNumber")]
        public string MemberSecondaryNumber { get; set; }
        [JsonProperty(PropertyName = "mfTripId")]
        public int MfTripId { get; set; }
        [JsonProperty(PropertyName = "modeOfTransportation")]
        public string ModeOfTransportation { get; set; }
        [JsonProperty(PropertyName = "passengerTypeDescription")]
        public string PassengerTypeDescription { get; set; }
        /// <summary>
        /// Bound to MtmSpaceType, so a JSON integer maps to the member at that position. For
        /// example, 5 becomes WheelChair and 2 becomes Ambulatory.
        /// </summary>
        [JsonProperty(PropertyName = "passengerTypeId")]
        public SpaceTypeMappings.MTM.MtmSpaceType PassengerTypeId { get; set; }
        [JsonProperty(PropertyName = "personId")]
        public string PersonId { get; set; }
        [JsonProperty(PropertyName = "pickAddress1")]
        public string PickAddress1 { get; set; }
        [JsonProperty(PropertyName = "pickAddress2")]
        public string PickAddress2 { get; set; }
        [JsonProperty(PropertyName = "pickCity")]
        public string PickCity { get; set; }
        [JsonProperty(PropertyName = "pickCommonName")]
        public string PickCommonName { get; set; }
        [JsonProperty(PropertyName = "pickMfStopId")]
        public int PickMfStopId { get; set; }
        [JsonProperty(PropertyName = "pickSortOrder")]
        public int PickSortOrder { get; set; }
        [JsonProperty(PropertyName = "pickState")]
        public string PickState { get; set; }
        /// <summary>
        /// Longitude is declared before latitude here, unlike the drop block; JSON binding goes by
        /// name, so the order has no effect.
        /// </summary>
        [JsonProperty(PropertyName = "pickLongitude")]
        public double PickLongitude { get; set; }
        [JsonProperty(PropertyName = "pickLatitude")]
        public double PickLatitude { get; set; }
        [JsonProperty(PropertyName = "pickZip")]
        public string PickZip { get; set; }
        /// <summary>
        /// The same JSON name under which MTmTurnbackRequest sends its AuthNo.
        /// </summary>
        [JsonProperty(PropertyName = "providerTripId")]
        public string ProviderTripId { get; set; }
        /// <summary>
        /// Nullable like AppointmentTime; it stays null when the JSON has no requested pickup time.
        /// </summary>
        [JsonProperty(PropertyName = "requestedPickTime")]
        public DateTime? RequestedPickTime { get; set; }
        [JsonProperty(PropertyName = "requiresAttendant")]
        public bool RequiresAttendant { get; set; }
        /// <summary>
        /// Typed as Object, so Newtonsoft keeps whatever JSON shape arrives: a JObject or JArray
        /// for structured values, a primitive otherwise. Callers must inspect it themselves.
        /// </summary>
        [JsonProperty(PropertyName = "specialNeeds")]
        public Object SpecialNeeds { get; set; }
        [JsonProperty(PropertyName = "timeZone")]
        public string TimeZone { get; set; }
        /// <summary>
        /// Cost and miles are plain doubles that read as 0 when omitted.
        /// </summary>
        [JsonProperty(PropertyName = "tripCost")]
        public double TripCost { get; set; }
        [JsonProperty(PropertyName = "tripMiles")]
        public double TripMiles { get; set; }
        /// <summary>
        /// Kept as a plain int rather than TripStatusEnum, so any status number in the JSON is
        /// stored as is, including ones with no named member.
        /// </summary>
        [JsonProperty(PropertyName = "tripStatusId")]
        public int TripStatusId { get; set; }
        [JsonProperty(PropertyName = "tripType")]
        public string TripType { get; set; }
        [JsonProperty(PropertyName = "vehicleType")]
        public string VehicleType { get; set; }

    }
}
