/*
 * Holds one pickup or dropoff of a trip: which trip and rider it belongs to, its kind and leg, its
 * place and time window, and what was recorded when it was done. The two string properties at the
 * end turn the window bounds into text and give an empty string while a bound is null.
 */
using System;
using SchAlgoLib.Model;

namespace SVModel
{
    /// <summary>
    /// A pickup or dropoff of a scheduled trip, as the service stores it. Times are local to the
    /// client; the nullable ones stay null until set.
    /// </summary>
    public class NSchEvent
    {
        public enum Field
        {
            EventId,
            EventName,
            Phone,
            Comment,
            ReqTime,
            NoSoonerThan,
            NoLaterThan,
            ArriveDateTime,
            PerformDateTime,
            WillCallTime,
            DriverEmployeeId,
            PerformedByVehicleId,
            Odometer,
            DropoffCancel
        }

        public int ServiceId { get; set; }
        public Guid TripGUID { get; set; }
        public int? CustomerId { get; set; }
        /// <summary>
        /// Typed as RunEventType, so PullOut and PullIn values also fit here, besides Pickup and
        /// Dropoff.
        /// </summary>
        public RunEventEnum.RunEventType EventType { get; set; }
        /// <summary>
        /// Tells whether the event is on the leg to an appointment or on the leg after it.
        /// </summary>
        public RunEventEnum.RunEventTripType TripType { get; set; }
        public string EventName { get; set; }
        public NAddressLocation EventLocation { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
        public int EventSequence { get; set; }
        /// <summary>
        /// ReqTime, NoSoonerThan and NoLaterThan are separate values; nothing in this class checks
        /// that the requested time lies between the two bounds.
        /// </summary>
        public DateTime? ReqTime { get; set; }
        public DateTime? NoSoonerThan { get; set; }
        public DateTime? NoLaterThan { get; set; }
        public DateTime? ETA { get; set; }
        /// <summary>
        /// Arrival and perform each come as a time with its own latitude and longitude, and
        /// GPSArriveDateTime is kept apart from ArriveDateTime.
        /// </summary>
        public DateTime? ArriveDateTime { get; set; }
        public DateTime? PerformDateTime { get; set; }
        public DateTime? GPSArriveDateTime { get; set; }
        public double? ArriveLat { get; set; }
        public double? ArriveLon { get; set; }
        public double? PerformLat { get; set; }
        public double? PerformLon { get; set; }
        public int OnBoard { get; set; }
        public double Distance { get; set; }
        public int FundingSourceId { get; set; }
        public int? PayeeFundingSourceId { get; set; }
        public string SpaceType { get; set; }
        public bool IsCanceled { get; set; }
        public decimal? TripCharge { get; set; }
        public int? Odometer { get; set; }
        public string StrokesXAML { get; set; }
        public string DriverStrokesXAML { get; set; }
        public Guid RecurringParentId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// NoSoonerThan as text, empty when it is not set.
        /// </summary>
        public string NoSoonerThanString { get { return NoSoonerThan.HasValue ? NoSoonerThan.Value.ToString() : string.Empty; } }
        /// <summary>
        /// NoLaterThan as text, empty when it is not set.
        /// </summary>
        public string NoLaterThanString { get { return NoLaterThan.HasValue ? NoLaterThan.Value.ToString() : string.Empty; } }
    }
}
