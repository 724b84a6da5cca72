/*
 * Plain data types for trips, riders, locations and trip completion, nested by reference: Rider
 * holds a Name, Location holds an Address, and completion records hold two Coordinate values.
 * TripCompletion carries the fields of one finished trip, and TripCompletionResponse repeats every
 * one of them and adds FailedReasons plus two log fields. TripCompletionResult gathers those
 * responses into BadTrips. Dates and timestamps are mostly strings, so these types never check
 * their format.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI {
    public class TripStatusObject {
        public string Id { get; set; }
        /// <summary>
        /// Kept as a string, so any date format passes through unparsed.
        /// </summary>
        public string Date { get; set; }
    }

    public class Rider {
        public int Code { get; set; }
        public Name Name { get; set; }
        public string DOB { get; set; }
        public int Age { get; set; }
        public string Sex { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Nullable, unlike Age, so an unknown weight stays null instead of reading as 0.
        /// </summary>
        public int? Weight { get; set; }
    }

    public class Name {
        public string LastName { set; get; }
        public string FirstName { set; get; }
        public string MiddleName { set; get; }
    }

    public class Address {
        public string FullStreet { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }

    public class Location {
        public string FacilityName { set; get; }
        public Address Address { set; get; }
        public string Apartment { set; get; }
        public string Building { set; get; }
        public string Phone { set; get; }
        public string PhoneExt { set; get; }
        /// <summary>
        /// Nullable, so a location without a set time holds null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? Time { set; get; }
        public string Directions { set; get; }
        public string PhysicianName { set; get; }
    }

    public class TripCompletionResult {
        public List<TripCompletionResponse> BadTrips { get; set; }
    }

    /// <summary>
    /// Has the same fields as TripCompletion, copied rather than inherited, so a field added to one
    /// has to be added to the other by hand; the last three members carry why the trip failed.
    /// </summary>
    public class TripCompletionResponse {
        public string TripDate { get; set; }
        public string TripID { get; set; }
        public string PUTimeStamp { get; set; }
        public Coordinate PUCoordinates { get; set; }
        public string DOTimeStamp { get; set; }
        public Coordinate DOCoordinates { get; set; }
        public string RiderCallTimeStamp { get; set; }
        public string VehicleVin { get; set; }
        public string DriverLicenseNum { get; set; }
        public string DriverName { get; set; }
        public int BilledAmount { get; set; }
        public string BillingNote { get; set; }
        public string RiderSignatureReceived { get; set; }
        public string SignatureImage { get; set; }
        public int? Copay { get; set; }
        /// <summary>
        /// One ResultStatus per failure; the list is null until assigned.
        /// </summary>
        public List<ResultStatus> FailedReasons { get; set; }
        public string LogNotifyCode { get; set; }
        public string LogIndex { get; set; }

    }

    public class TripCompletion
    {
        public string TripDate { get; set; }
        public string TripID { get; set; }
        public string PUTimeStamp { get; set; }
        public Coordinate PUCoordinates { get; set; }
        public string DOTimeStamp { get; set; }
        public Coordinate DOCoordinates { get; set; }
        public string RiderCallTimeStamp { get; set; }
        public string VehicleVin { get; set; }
        public string DriverLicenseNum { get; set; }
        public string DriverName { get; set; }
        public int BilledAmount { get; set; }
        public string BillingNote { get; set; }
        public string RiderSignatureReceived { get; set; }
        public string SignatureImage { get; set; }
        public int? Copay { get; set; }
    }

    public class Coordinate {
        /// <summary>
        /// Nullable decimals, so a missing position stays null instead of becoming 0,0.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }

    public class ResultStatus {
        public string StatusCode { get; set; }
        public string SubStatusCode { get; set; }
        public string Reason { get; set; }
    }
}
