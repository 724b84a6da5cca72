/*
 * Data shapes for driver records and a list that wraps them. Driver keeps its id, license data and
 * dates as strings, so any date check or parsing is left to callers. Its status is a bool, kept
 * beside a separate integer statusType and a free-text statusReason.
 */
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    public class Driver
    {
        public string id { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string driverLicenseNumber { get; set; }
        public string driverLicenseState { get; set; }
        public string driverLicenseExpiration { get; set; }
        public bool status { get; set; }
        public string statusReason { get; set; }
        public int statusType { get; set; }
        public string beginServiceDate { get; set; }
        public string endServiceDate { get; set; }
        public bool hasSignatureOnFile { get; set; }
        /// <summary>
        /// Nullable, so a missing provider id stays null instead of becoming 0.
        /// </summary>
        public int? transportationProviderId { get; set; }
    }

    public class DriverList
    {
        public List<Driver> Drivers { get; set; }
    }
}
