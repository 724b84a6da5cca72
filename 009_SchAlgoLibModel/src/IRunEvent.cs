using System;
using System.Linq;

namespace SchAlgoLib.Model
{
    public interface IRunEvent
    {
        /// <summary>
        /// Trip Type
        /// </summary>
        RunEventEnum.RunEventTripType TripType { get; set; }

        /// <summary>
        /// Service Id
        /// </summary>
        int ServiceId { get; set; }
        /// <summary>
        /// Funding Source Id
        /// </summary>
        int FundingSourceId { get; set; }
        /// <summary>
        /// Payee for actual Funding Source Id
        /// </summary>
        int? PayeeFundingSourceId { get; set; }

        /// <summary>
        /// Run Event Type: Pullout, Pullin, Pickup, Dropoff or Runstop.
        /// </summary>
        RunEventEnum.RunEventType EventType { get; set; }

        /// <summary>
        /// Space Type which trip requires: Seat, WC, Bariatric WC, Other, etc
        /// </summary>
        String SpaceType { get; set; }
        /// <summary>
        /// String for a list of space types for additional passengers
        /// </summary>
        string AdditionalPassengerString { get; set; }

        /// <summary>
        /// Trip unique identifier (should match on both pickup and dropoff events)
        /// </summary>
        Guid TripGUID { get; set; }
        /// <summary>
        /// No Sooner Than value for the trip
        /// </summary>
        DateTime? NoSoonerThan { get; set; }
        /// <summary>
        /// No Later Than value for the trip
        /// </summary>
        DateTime? NoLaterThan { get; set; }
        /// <summary>
        /// Actual arrival time to the stop location 
        /// </summary>
        DateTime? ArriveDateTime { get; set; }
        /// <summary>
        /// Actual stop performed time at the stop location
        /// </summary>
        DateTime? PerformDateTime { get; set; }
        /// <summary>
        /// Stop Estimated Time of Arrival
        /// </summary>
        DateTime? ETA { get; set; }
        /// <summary>
        /// Trip request time from the original trip 
        /// </summary>
        DateTime? ReqTime { get; set; }
        /// <summary>
        /// Is trip canceled on run?
        /// </summary>
        bool IsCanceled { get; set; }

        /// <summary>
        /// Event location
        /// </summary>
        NAddressLocation EventLocation { get; set; }
        /// <summary>
        /// Estimated distance (miles) from the previous event location
        /// </summary>
        double Distance { get; set; }
        /// <summary>
        /// Sequence of the event in the run
        /// </summary>
        int EventSequence { get; set; }
        /// <summary>
        /// Capacity violation flag
        /// </summary>
        bool HasCapacityViolation { get; set; }
        /// <summary>
        /// OBT violation flag
        /// </summary>
        bool HasOBTViolation { get; set; }
        /// <summary>
        /// Pickup / Dropoff (Sch Due or Sch Early) Violation
        /// </summary>
        bool HasSchLateViolation { get; set; }
        /// <summary>
        /// Pickup or dropoff scheduled earlier than allowed.
        /// </summary>
        bool HasSchEarlyViolation { get; set; }

        /// <summary>
        /// Violation times
        /// </summary>
        Double SchLateViolationTotalMinutes { get; set; }
        /// <summary>
        /// Minutes beyond the allowed window for each violation kind; a value only matters when its
        /// flag is set.
        /// </summary>
        Double SchEarlyViolationTotalMinutes { get; set; }
        Double OBTViolationTotalMinutes { get; set; }

        /// <summary>
        /// Travel time to this event, with a text form for display.
        /// </summary>
        TimeSpan TravelTime { get; set; }
        String TravelTimeString { get; set; }

        /// <summary>
        /// Occupancy on-board after the event performed 
        /// </summary>
        int OnBoard { get; set; }

        /// <summary>
        /// Display text for this event's violations.
        /// </summary>
        string Violation { get; set; }

        /// <summary>
        /// Actual arrive GPS location
        /// </summary>
        double? ArriveLat { get; set; }
        /// <summary>
        /// Paired with ArriveLat; both are null until an arrival is recorded.
        /// </summary>
        double? ArriveLon { get; set; }

        int? CustomerId { get; set; }

        /// <summary>
        /// Actual perform GPS location
        /// </summary>
        double? PerformLat { get; set; }
        /// <summary>
        /// Paired with PerformLat; both are null until the stop is performed.
        /// </summary>
        double? PerformLon { get; set; }

        /// <summary>
        /// Run Id
        /// </summary>
        int RunId { get; set; }

        /// <summary>
        /// Does driver requested to cancel on run?
        /// </summary>
        bool DriverReqCancel { get; set; }


        /// <summary>
        /// Free text about the stop.
        /// </summary>
        String Comment { get; set; }

        /// <summary>
        /// Display name and contact phone for the stop.
        /// </summary>
        String EventName { get; set; }
        String Phone { get; set; }
    }
}
