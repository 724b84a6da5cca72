using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// TripCount is a separate field from Trips. Nothing here makes it equal Trips.Count, and Trips
    /// may be null.
    /// </summary>
    public class ATMSGetTripsResponse
    {
        public int TripCount{ get; set; }
        public int NotificationCode { get; set; }
        public List<ATMSTrip> Trips { get; set; }
    }

    /// <summary>
    /// The nullable ints (Escorts, Attendants, CarSeats, Copay) are null when the trip has none.
    /// Miles and TripStatus are plain ints, so a missing value reads as 0. TripStatus is a numeric
    /// code; the mapping from the names listed in its comment to numbers is not defined here.
    /// </summary>
    public class ATMSTrip
    {
        /// <summary>
        /// Region is kept as text with no fixed set of values.
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// The level of service code for the trip.
        /// </summary>
        public string LevelOfService { get; set; }

        /// <summary>
        /// The description of the level of service.
        /// </summary>
        public string LevelOfServiceDescription { get; set; }

        /// <summary>
        /// The description of the level of service group or type of trip (Ambulatory vs Non-Ambulatory).
        /// </summary>
        public string LevelOfServiceGroupDescription { get; set; }

        /// <summary>
        /// Free form text that is used to identify the number of days the trip was prescheduled. Examples: "3 days" or "1 week". The valid values will be determined during implementation.
        /// </summary>
        public string PrescheduleDays { get; set; }

        /// <summary>
        /// The time the member is required to be at their destination.
        /// </summary>
        public DateTime? AppointmentTime { get; set; }

        /// <summary>
        /// The additional escorts (greater than or equal to one) traveling with member. Or blank, if the trip does not have any escorts.
        /// </summary>
        public int? Escorts { get; set; }

        /// <summary>
        /// The additional attendant(s) (greater than or equal to one) accompanying the member. Or blank, if the trip does not have any attendants.
        /// </summary>
        public int? Attendants { get; set; }

        /// <summary>
        /// If the trip is using resources other than ambulatory, they are listed here. Values include Car Seat or High Back Car Seat. Or blank, if the trip does not require any additional resources.
        /// </summary>
        public int? CarSeats { get; set; }

        /// <summary>
        /// The customer's responsibility for trip cost.
        /// </summary>
        public int? Copay { get; set; }

        /// <summary>
        /// If the transportation manager has entered any comments or instructions in the Transportation Provider (TP) field in TMS, those comments are listed here. A valid value is used by transportation provider. If there are no comments listed on the trip ticket, this element will exist, but will be empty.
        /// </summary>
        public string CommentsForTP { get; set; }

        /// <summary>
        /// The loaded miles calculated with routing software for the trip.
        /// </summary>
        public int Miles { get; set; }

        /// <summary>
        /// Despite its type name, this holds only the trip's Id and its date as an MM/DD/YYYY
        /// string, not as a DateTime.
        /// </summary>
        public TripStatusObject Trip { get; set; }
        public Rider Rider { get; set; }
        /// <summary>
        /// PickUp and DropOff share the Location shape; either may be null.
        /// </summary>
        public Location PickUp { get; set; }
        public Location DropOff { get; set; }

        /// <summary>
        /// The current trip status. (Waitlisted, Premanifested, Booked, AtDestination, At Pickup, Cancelled, No Show, InRoute, Incomplete, Completed). Any trip that has an AssignmentStatus of Changed will not be displayed trip query results (GetTrips). To get the updated work (assigned) data use GetTripAssignmentChanges or GetTripAssignmentChangesWithExtendedData.
        /// </summary>
        public int TripStatus { get; set; }

        /// <summary>
        /// WillCall and UnableToSign default to false when absent.
        /// </summary>
        public bool WillCall { get; set; }

        public bool UnableToSign { get; set; }

        /// <summary>
        /// AdditionalFields may be null; check it before reading member or provider data.
        /// </summary>
        public AdditionalFields AdditionalFields { get; set; }
    }

    /// <summary>
    /// ProviderCode is a plain int, so a missing value reads as 0. PrescheduleCode and the city
    /// codes are nullable, and null carries meaning for the city codes.
    /// </summary>
    public class AdditionalFields
    {
        public int? PrescheduleCode { get; set; }
        public int ProviderCode { get; set; }
        /// <summary>
        /// Prior Authorization.
        /// </summary>
        public string PriorAuthorization { get; set; }
        /// <summary>
        /// member's Medicaid identifier.
        /// </summary>
        public string MemberNumber { get; set; }
        /// <summary>
        /// The State/City Entity Code for the pickup location. A valid value is used by the transportation provider. A null value within the trip data that is returned indicates that the State/City Entity Code was not found (trip was not matched to a city).
        /// </summary>
        public int? PUStateCityCode { get; set; }
        /// <summary>
        /// The State/City Entity Code for the drop off location. A valid value is used by the transportation provider. A null value within the trip data that is returned indicates that the State/City Entity Code was not found (trip was not matched to a city).
        /// </summary>
        public int? DOStateCityCode { get; set; }
        /// <summary>
        /// Type of assistance.
        /// </summary>
        public string AssistanceType { get; set; }
        /// <summary>
        /// The full name of the rendering, ordering or referring provider. When present, this identifies the person who authorized this service. The provider may be member's personal physician, a specialist, a clinic, or any medical, dental, behavioral health, or other condition that is approved to receive reimbursement under Medicaid program.
        /// </summary>
        public string OrderingMedicalProviderName { get; set; }
        /// <summary>
        /// National Provider Identifier (NPI) about who prescribed the procedure and normally should follow up with the member upon arrival. Identification of the rendering provider as it appears on the claim form when required.
        /// </summary>
        public string OrderingMedicalProviderNPI { get; set; }
        /// <summary>
        /// Procedure codes are held as one string and are not split here.
        /// </summary>
        public string ProcedureCodes { get; set; }
    }

    /// <summary>
    /// Despite the name, this holds no status, only the trip's Id and date text.
    /// </summary>
    public class TripStatusObject
    {
        /// <summary>
        /// Id is a string, so it is compared as text.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// MM/DD/YYYY
        /// </summary>
        public string Date { get; set; }
    }

    /// <summary>
    /// A pickup or drop-off point with its facility, unit, contact phone and time.
    /// </summary>
    public class Location
    {
        public string FacilityName { get; set; }
        public Address Address { get; set; }
        public string Apartment { get; set; }
        public string Building { get; set; }

        /// <summary>
        /// The phone number at this location.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// The phone number extension.
        /// </summary>
        public string PhoneExt { get; set; }

        /// <summary>
        /// Time is nullable and null when the broker gives no time for this point.
        /// </summary>
        public DateTime? Time { get; set; }
        public string Directions { get; set; }

        /// <summary>
        /// The name of the physician that prescribed the visit to this location or the complete name of the referring and/or ordering provider. When present, this identifies the individual who authorized this service. The provider may be member's personal physician, a specialist, a clinic, or any medical, dental, behavioral health, or other condition that is approved to receive reimbursement under Medicaid program.
        /// </summary>
        public string PhysicianName { get; set; }
    }
}
