using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// The length and character limits in the member comments are not enforced here; values go out
    /// exactly as set. status is a bool and statusType is an int, and both describe
    /// Active/Inactive, so they have to be set to agree (true with 1, false with 0). The license
    /// and service dates are strings, so no parsing or past/future check happens here.
    /// transportationProviderId is nullable, so a driver may carry no provider id.
    /// </summary>
    public class Driver
    {
        /// <summary>
        /// This id is a string, unlike the int Id on ATMSVehicle.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// The last name of the Driver. 30 Characters. Cannot be Blank. Cannot contain any special characters (e.g. Carriage return ("#$%^&), etc.). Cannot exceed 30 chars.
        /// </summary>
        public string lastName { get; set; }

        /// <summary>
        /// The first name of the Driver.30 Characters. Cannot be Blank. Cannot contain any special characters (e.g. Carriage return ("#$%^&), etc.). Cannot exceed 30 Chars.
        /// </summary>
        public string firstName { get; set; }

        /// <summary>
        /// The middle name of the Driver. 30 Characters. Can be blank. Cannot contain any special characters (e.g. Carriage return ("#$%^&), etc.). Cannot exceed 30 Chars. Valid Entries: Any alphanumeric character.
        /// </summary>
        public string middleName { get; set; }

        /// <summary>
        /// The unique driver's license number. 15 Characters. Cannot contain any special characters (e.g. Carriage return ("#$%^&), etc.) Cannot exceed 15 Chars.
        /// </summary>
        public string driverLicenseNumber { get; set; }

        /// <summary>
        /// The state that issued the driver's license associated with the driver. 2 Alphabetic Characters. Cannot be Blank. Cannot contain any special characters (e.g. Carriage return ("#$%^&), etc.). Cannot exceed 2 Chars.
        /// </summary>
        public string driverLicenseState { get; set; }

        /// <summary>
        /// The expiration date of this driver's license. DateTime (ISO 8601 format).
        /// </summary>
        public string driverLicenseExpiration { get; set; }

        /// <summary>
        /// The status of the driver (Active is 1, Inactive is 0).
        /// </summary>
        public bool status { get; set; }

        /// <summary>
        /// The reason this driver's status is set to the current value. Effective status value is the value associated with the most recent Begin/ EndServiceDate. String Format associated with inactive status value: (Code 1:CodeDescription1) separator (Code 2:CodeDescription2). 255 Characters. 
        /// </summary>
        public string statusReason { get; set; }

        /// <summary>
        /// The enumerated status type. Valid Values: 1=Active, 0=Inactive.
        /// </summary>
        public int statusType { get; set; }

        /// <summary>
        /// The start date associated with the driver's service.The Begin Service Date for a driver indicates the time, in the past or the present, when the driver becomes active. If the driver's status is set to Active, the driver's Begin Service Date should change to current date (in the past or present). Cannot be in the future. Effective status setting is determined using driver's Begin/End Service Date. Status (Active or Inactive) is valid for a driver based on the driver's Begin/End Service Date value.
        /// </summary>
        public string beginServiceDate { get; set; }

        /// <summary>
        /// The end date associated with a driver's service.The End Service Date for a driver indicates the time, in the past or the future when the driver becomes inactive. If the driver's status is set to Inactive(todate or future date), the driver's End Service Date should change to current date (in the past or present).
        /// </summary>
        public string endServiceDate { get; set; }

        /// <summary>
        /// States whether or not the driver has a signature on file or has declined to have their signature recorded in the system. Valid Entries: Yes, No, Declined.
        /// </summary>
        public bool hasSignatureOnFile { get; set; }

        /// <summary>
        /// The TransportationProviderId assigned to this driver.
        /// </summary>
        public int? transportationProviderId { get; set; }
    }

    /// <summary>
    /// Wrapper for the driver list. Drivers can be null as well as empty, so check both before
    /// iterating.
    /// </summary>
    public class DriverList
    {
        public List<Driver> Drivers { get; set; }
    }
}
