using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// LicenseExpires is a non-nullable DateTime, so a missing value becomes DateTime.MinValue, not
    /// null. The service dates are nullable, and null means no date. The documented length and VIN
    /// rules are not checked here.
    /// </summary>
    public class ATMSVehicle
    {
        /// <summary>
        /// The ID of the Vehicle. Unique ID assigned to this vehicle.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The vehicle number for the vehicle. 15 Characters. Cannot exceed 15 chars. No special characters allowed (e.g. Carriage return ("#$%^&), etc.).
        /// </summary>
        public string VehicleNumber { get; set; }
        /// <summary>
        ///  The Vehicle Identification number (VIN) associated with the vehicle. 17 Character VIN. No special characters are allowed (e.g. Carriage return ("#$%^&), etc.). Each vehicle must have a unique VIN.
        /// </summary>
        public string VIN { get; set; }
        /// <summary>
        /// The current status of the vehicle. True for Active, False for Inactive.
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// Licenese plate number.
        /// </summary>
        public string LicensePlate { get; set; }
        /// <summary>
        /// Licenes plate state.
        /// </summary>
        public string LicenseState { get; set; }
        /// <summary>
        /// Licenese plate expires date.
        /// </summary>
        public DateTime LicenseExpires { get; set; }
        /// <summary>
        /// The starting date that this vehicle is available to be assigned active trips.
        /// </summary>
        public DateTime? BeginServiceDate { get; set; }
        /// <summary>
        /// The end date that this vehicle has been in service to perform trips.
        /// </summary>
        public DateTime? EndServiceDate { get; set; }
        /// <summary>
        /// The type of vehicle.
        /// </summary>
        public string VehicleType { get; set; }
        /// <summary>
        /// The TransportationProviderId that owns rights to this vehicle.
        /// </summary>
        public int TransportationProviderId { get; set; }

        /// <summary>
        /// IsSelected is not among the documented vehicle fields. As a public property it is
        /// serialized with them by default.
        /// </summary>
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// Vehicles can be null as well as empty.
    /// </summary>
    public class VehicleList
    {
        public List<ATMSVehicle> Vehicles { get; set; }
    }
}
