/*
 * Flat trip record with member, appointment, vehicle, pickup, dropoff and billing details. Every
 * field is held as a string, including counts, flags, mileage, cost and dates. Callers must parse
 * and check each value themselves, since no format is enforced here.
 */
namespace CymeVel.Model.MTM
{
    public class Trip
    {
        public string memberId { get; set; }
        public string memberLastName { get; set; }
        public string memberFirstName { get; set; }
        public string memberAge { get; set; }
        public string memberPhoneNumber { get; set; }
        public string memberAlternatePhoneNumber { get; set; }
        public string providerTripId { get; set; }
        /// <summary>
        /// The text is not checked as a date, so its format has to be known and parsed by whoever
        /// reads it.
        /// </summary>
        public string appointmentDateTime { get; set; }
        public string appointmentDayOfWeek { get; set; }
        public string tripStatus { get; set; }
        public string vehicleType { get; set; }
        public string tripType { get; set; }
        /// <summary>
        /// The flag is kept as text, so any test of it depends on the exact string values stored.
        /// </summary>
        public string wheelchairFlag { get; set; }
        public string crutchWalkerCaneFlag { get; set; }
        public string numberOfCarSeatsRequired { get; set; }
        public string additionalPassengerCount { get; set; }
        public string additionalPassengerWithAppointmentCount { get; set; }
        /// <summary>
        /// Mileage and cost are text, so any arithmetic needs parsing first, and the culture used
        /// affects the decimal separator.
        /// </summary>
        public string tripMileage { get; set; }
        public string tripCost { get; set; }
        public string pickupAddress1 { get; set; }
        public string pickupAddress2 { get; set; }
        public string pickupCity { get; set; }
        public string pickupState { get; set; }
        public string pickupZipCode { get; set; }
        public string dropName { get; set; }
        public string dropAddress1 { get; set; }
        public string dropAddress2 { get; set; }
        public string dropCity { get; set; }
        public string dropState { get; set; }
        public string dropZipCode { get; set; }
        public string dropPhoneNumber { get; set; }
        public string specialNeeds { get; set; }
        public string instructions { get; set; }
        public string requiresAttendant { get; set; }
        public string tripStatusDate { get; set; }
        public string copay { get; set; }
        public string confirmedAppointmentTime { get; set; }
        public string serviceAnimals { get; set; }
        /// <summary>
        /// The time zone is only text; nothing here applies it to appointmentDateTime.
        /// </summary>
        public string timeZone { get; set; }
        public string nyctTripNumber { get; set; }
        public string levelOfService { get; set; }
        public string passengerType { get; set; }
    }
}
