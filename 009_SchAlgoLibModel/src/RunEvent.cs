/*
 * RunEvent is the concrete IRunEvent, with auto-properties only and no constructor, so every
 * reference-typed and nullable member starts null until a caller sets it. The members from
 * DriverEmployeeId down are not part of IRunEvent and can be reached only through the class type.
 */
using System;
using System.Collections.Generic;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// Serializing an event also serializes its EventLocation and the SpaceCountList entries, so
    /// those types must be serializable.
    /// </summary>
    [Serializable]
    public class RunEvent : IRunEvent
    {
        
        public RunEventEnum.RunEventTripType TripType { get; set; }

        public int ServiceId { get; set; }
        public int FundingSourceId { get; set; }
        public int? PayeeFundingSourceId { get; set; }
        public RunEventEnum.RunEventType EventType { get; set; }
        public string SpaceType { get; set; }
        public string AdditionalPassengerString { get; set; }
        public Guid TripGUID { get; set; }
        public DateTime? NoSoonerThan { get; set; }
        public DateTime? NoLaterThan { get; set; }
        public DateTime? ArriveDateTime { get; set; }
        public DateTime? PerformDateTime { get; set; }
        public DateTime? ETA { get; set; }
        public DateTime? ReqTime { get; set; }

        public bool IsCanceled { get; set; }

        public NAddressLocation EventLocation { get; set; }
        /// <summary>
        /// Run.UpdateEstimatedDistance sums this for every event except PullIn and PullOut ones;
        /// EventType is the only filter, so IsCanceled does not drop an event's distance from the
        /// total.
        /// </summary>
        public double Distance { get; set; }
        public int EventSequence { get; set; }
        public bool HasCapacityViolation { get; set; }
        public bool HasOBTViolation { get; set; }
        public bool HasSchLateViolation { get; set; }
        public bool HasSchEarlyViolation { get; set; }
        public double SchLateViolationTotalMinutes { get; set; }
        public double SchEarlyViolationTotalMinutes { get; set; }
        public double OBTViolationTotalMinutes { get; set; }
        public TimeSpan TravelTime { get; set; }
        public string TravelTimeString { get; set; }
        public int OnBoard { get; set; }
        public string Violation { get; set; }
        public double? ArriveLat { get; set; }
        public double? ArriveLon { get; set; }
        public int? CustomerId { get; set; }
        public double? PerformLat { get; set; }
        public double? PerformLon { get; set; }
        public int RunId { get; set; }
        public bool DriverReqCancel { get; set; }

        public string Comment { get; set; }
        public string EventName { get; set; }
        public string Phone { get; set; }

        public int? DriverEmployeeId { get; set; }
        public decimal? TripCharge { get; set; }
        /// <summary>
        /// This is typed as List&lt;NSpaceTypeCount&gt;, whereas Trip holds
        /// List&lt;ISpaceTypeCount&gt;; because List&lt;T&gt; is invariant, one cannot be assigned
        /// to the other without building a new list.
        /// </summary>
        public List<NSpaceTypeCount> SpaceCountList { get; set; }
        public DateTime ServiceDate { get; set; }
        public int? Odometer { get; set; }
        public double? ImportDistanceDouble { get; set; }
        public int ImportDistance { get; set; }
        public DateTime? GPSArriveDateTime { get; set; }
        public string AuthNo { get; set; }
        public string Other { get; set; }

    }

    
}
