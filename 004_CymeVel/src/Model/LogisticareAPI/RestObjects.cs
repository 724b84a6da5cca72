/*
 * Wrapper types for list responses: ATMSGetCancellationReasons and ATMSGetRerouteReasons each hold
 * one list of reason records, and VehicleList holds ATMSVehicle records. Each list is null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI {
    /// <summary>
    /// Response to ATMSGetCancelReasons
    /// </summary>
    public class ATMSGetCancellationReasons
    {
        public List<CancelReasons> CancellationReasons { get; set; }
    }

    /// <summary>
    /// Response to ATMSGetRerouteReasons
    /// </summary>
    public class ATMSGetRerouteReasons
    {
        public List<RerouteReason> RerouteReasons { get; set; }
    }

    public class ATMSVehicle
    {
        public int Id { get; set; }
        public string VehicleNumber { get; set; }
        public string VIN { get; set; }
        public bool Status { get; set; }
        public string LicensePlate { get; set; }
        public string LicenseState { get; set; }
        /// <summary>
        /// Not nullable, unlike the service dates, so an unset expiry holds DateTime.MinValue.
        /// </summary>
        public DateTime LicenseExpires { get; set; }
        public DateTime? BeginServiceDate { get; set; }
        public DateTime? EndServiceDate { get; set; }
        public string VehicleType { get; set; }
        public int TransportationProviderId { get; set; }

        /// <summary>
        /// A selection flag kept beside the vehicle data; false unless set.
        /// </summary>
        public bool IsSelected { get; set; }
    }

    public class VehicleList
    {
        public List<ATMSVehicle> Vehicles { get; set; }
    }
}
