/*
 * Nested data types for a trip roster reply: MASTripRosterRequest wraps a TPResponse, whose
 * tripRoster holds a list of Trip records, each with pickup and dropoff TripAddress values and an
 * Instructions block. These types carry no XML attributes, so a serializer reading them matches by
 * property name alone. Nearly every field is a string, coordinates and costs included, so callers
 * have to parse them.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Model.MASAPI {
    public class MASTripRosterRequest {
        public TPResponse TPResponse { get; set; }

    }

    /// <summary>
    /// Shares its name with the XML root used by the reply types elsewhere;
    /// MASVehicleUpdateTPResponse inherits it, so changing these members changes that type too.
    /// </summary>
    public class TPResponse {
        public String mode { get; set; }
        public String callStatus { get; set; }
        public String callMessage { get; set; }

        public TripRoster tripRoster { get; set; }
    }

    public class Trip {
        public string invoiceNumber { get; set; }
        public string tripLegId { get; set; }
        public string tripLegStatus { get; set; }
        public string status { get; set; }
        public string medicaidNumber { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string middleInitial { get; set; }
        public string gender { get; set; }
        public string DOB { get; set; }
        public string recipientPhone { get; set; }
        public string pickupDate { get; set; }
        public string pickupTime { get; set; }
        public TripAddress pickupAddress { get; set; }
        public string dropoffTime { get; set; }
        public TripAddress dropoffAddress { get; set; }
        public string legMileage { get; set; }
        public string legCost { get; set; }
        public string transportType { get; set; }
        public string serviceType { get; set; }
        public Instructions instructions { get; set; }
    }

    public class TripAddress {
        public string addressId { get; set; }
        public string addressDetailId { get; set; }
        public string address { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string detail { get; set; }
        /// <summary>
        /// Latitude and longitude as strings; converting them to numbers is left to callers.
        /// </summary>
        public string lat { get; set; }
        public string lon { get; set; }
    }

    public class Instructions {
        /// <summary>
        /// Nullable booleans, so a missing flag stays null and can be told apart from false.
        /// </summary>
        public bool? additionalRiders { get; set; }
        public bool? carSeats { get; set; }
        public bool? serviceAnimal { get; set; }
        public EnrolleeWeight enrolleeWeight { get; set; }
        public bool? stairsOverLimit { get; set; }
        public WheelchairType wheelchairType { get; set; }
        public bool? enrolleeOnOxygen { get; set; }
        public bool? vendorSuppliesOxygen { get; set; }
        public bool? orthoCushion { get; set; }

    }

    public class ExistingActions {
        public string openCorrection { get; set; }
        public string attested { get; set; }
        public string priorAuthorizationNumber { get; set; }

    }

    public class TripRoster {
        public string version { get; set; }

        public string responseStatus { get; set; }
        public string responseMessage { get; set; }
        public List<Trip> trips { get; set; }
    }

    public class WheelchairType {
        public int wheelchairTypeId { get; set; }
        public string value { get; set; }
    }

    public class EnrolleeWeight {
        public int enrolleeWeightId { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Its responseStatus is an int, while the other reply types here keep it as a string.
    /// </summary>
    public class UpdateVehicleLocation {
        public String version { get; set; }
        public int responseStatus { get; set; }
        public String responseMessage { get; set; }
    }
}
