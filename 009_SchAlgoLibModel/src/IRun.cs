using System;
using System.Collections.Generic;
using System.Linq;

namespace SchAlgoLib.Model
{
    public interface IRun
    {
        /// <summary>
        /// Current GPS ping for OBT algorithm
        /// </summary>
        IGPSPing LastPing { get; set; }
        /// <summary>
        /// Run Id from the database
        /// </summary>
        int RunId { get; set; }
        /// <summary>
        /// Run number (Name)
        /// </summary>
        string RunName { get; set; }
        /// <summary>
        /// Run summary
        /// </summary>
        string Summary { get; set; }
        /// <summary>
        /// Vehicle run is sart from
        /// </summary>
        int VehicleId { get; set; }
        /// <summary>
        /// Driver/Scheduler
        /// </summary>
        int EmployeeId { get; set; }
        /// <summary>
        /// Vehicle name (Number)
        /// </summary>
        string VehicleName { get; set; }
        /// <summary>
        /// Vehicle VIN
        /// </summary>
        string VehicleVIN { get; set; }
        /// <summary>
        /// Vehicle license plate
        /// </summary>
        string VehicleLPNum { get; set; }
        /// <summary>
        /// List of IRunEvents that consists a run
        /// </summary>
        List<IRunEvent> Events { get; set; }
        /// <summary>
        /// Which capacity type should be used
        /// </summary>
        String CapacityType { get; set; }
        /// <summary>
        /// Estimated distance for in move
        /// </summary>
        double EstimatedDistanceInMiles { get; set; }
        /// <summary>
        /// Estimate distance including empty move
        /// </summary>
        double TotalEstimatedDistanceInMiles { get; set; }
        /// <summary>
        /// Capacity violation flag
        /// </summary>
        bool HasCapacityViolation { get; set; }
        /// <summary>
        /// OBT violation flag
        /// </summary>
        bool HasOBTViolation { get; set; }
        /// <summary>
        /// Total number of OBT violation minutes (late minutes)
        /// </summary>
        double OBTViolationTotalMinutes { get; set; }
        /// <summary>
        /// Dropoff (due) late pass allowed?
        /// </summary>
        bool HasApptDropoffAllowedSchLateViolation { get; set; }
        /// <summary>
        /// Pickup late pass allowed?
        /// </summary>
        bool HasApptPickupAllowedSchLateViolation { get; set; }
        /// <summary>
        /// Pickup early pass allowed?
        /// </summary>
        bool HasApptPickupAllowedSchEarlyViolation { get; set; }
        /// <summary>
        /// Return late pass allowed?
        /// </summary>
        bool HasReturnPickupAllowedSchLateViolation { get; set; }
        /// <summary>
        /// Return early pass allowed?
        /// </summary>
        bool HasReturnPickupAllowedSchEarlyViolation { get; set; }

        /// <summary>
        /// Late dropoff pass total minutes
        /// </summary>
        double ApptDropoffSchLateViolationTotalMinute { get; set; }
        /// <summary>
        /// Late Pickup pass total minute
        /// </summary>
        double ApptPickupSchLateViolationTotalMinutes { get; set; }
        /// <summary>
        /// Early pickup pass total minutes
        /// </summary>
        double ApptPickupSchEarlyViolationTotalMinutes { get; set; }
        /// <summary>
        /// Late return pass total minutes
        /// </summary>
        double ReturnPickupSchLateViolationTotalMinutes { get; set; }
        /// <summary>
        /// Early return pass total minutes
        /// </summary>
        double ReturnPickupSchEarlyViolationTotalMinutes { get; set; }
        /// <summary>
        /// Number of trips on the run
        /// </summary>
        int NumTrip { get;  }
        /// <summary>
        /// Slack time calculated for available run capacity based on run profile
        /// </summary>
        TimeSpan Slack { get; set; }
        /// <summary>
        /// Departure garage
        /// </summary>
        NAddressLocation GarageAddressLocation { get; set; }
        /// <summary>
        /// Ending garage
        /// </summary>
        NAddressLocation ToGarageAddressLocation { get; set; }
        /// <summary>
        /// Date Time of first event from and to event
        /// </summary>
        DateTime FromDateTime { get; set; }
        /// <summary>
        /// End counterpart of FromDateTime.
        /// </summary>
        DateTime ToDateTime { get; set; }

        /// <summary>
        /// Vehicle type for vehicle qualified to trips in this run
        /// </summary>
        Guid? VehicleGroupId { get; set; }

        /// <summary>
        /// Date/Time of Pullout event if it exists otherwise is null
        /// </summary>
        DateTime? PulloutDateTime { get; set; }
        /// <summary>
        /// Date/Time of Pullin event if it exists otherwise is null
        /// </summary>
        DateTime? PullinDateTime { get; set; }

        /// <summary>
        /// List of exclusive to Funding Source IDs
        /// </summary>
        List<int> ExclusiveToFundingSourceIds { get; set; }

        /// <summary>
        /// Run status cancellation
        /// </summary>
        bool IsCanceled { get; set; }


        /// <summary>
        /// Violation string for the run
        /// </summary>
        string ViolationString { get; set; }

        /// <summary>
        /// Rebuilds Summary and ViolationString from the current events and flags; the Run class
        /// does nothing when Events is null.
        /// </summary>
        void UpdateSummary();
        /// <summary>
        /// Recomputes EstimatedDistanceInMiles from the event distances, leaving out pullout and
        /// pullin.
        /// </summary>
        void UpdateEstimatedDistance();
    }
}
