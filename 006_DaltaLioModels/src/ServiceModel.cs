/*
 * Describes one pickup or dropoff event of a trip: planned and actual times, coordinates, address,
 * charges and notes. TripModel holds one instance for each end of the trip.
 */
using DaltaLio.Models.Enums;
using System;

namespace DaltaLio.Models
{
    public class ServiceModel 
    {
        public long Id { get; set; }
        public int? AssignedServiceId { get; set; }
        public DateTime ServiceDateUtc { get; set; }
        /// <summary>
        /// Coordinates are plain doubles, so unset ones read as 0 rather than null. The same holds
        /// for the start and end pairs.
        /// </summary>
        public double lon { get; set; }
        public double lat { get; set; }
        public DateTime? ActualStartTimeUtc { get; set; }
        public DateTime? ActualEndTimeUtc { get; set; }
        public double StartLon { get; set; }
        public double StartLat { get; set; }
        public double EndLon { get; set; }
        public double EndLat { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// A nullable byte, not a bool, so callers can see null, 0 or any other byte value.
        /// </summary>
        public byte? IsWillCall { get; set; }
        /// <summary>
        /// Defaults to 0, which is neither Pickup nor Dropoff, until it is set.
        /// </summary>
        public ServiceEventType ServiceEventType {get;set;}
        public DateTime? RequestedPickupTimeUtc { get; set; }
        public DateTime? RequestedDropoffTimeUtc { get; set; }
        public string Phone { get; set; }
        public decimal? TripCharge { get; set; }
        public decimal? AmountPaid { get; set; }
        /// <summary>
        /// The address and name fields start as empty strings, while the remaining text fields
        /// start as null.
        /// </summary>
        public string Address { get; set; } = "";
        public string Address1 { get; set; } = "";
        public string City { get; set; } = "";
        public string State { get; set; } = "";
        public string Zip { get; set; } = "";
        public string Name { get; set; } = "";
        public string ServiceLevel { get; set; }
        public string Other { get; set; }
        public string Caller { get; set; }
        public string LocationName { get; set; }
        public DateTime? WillCallTimeUtc { get; set; }
        public string Other1 { get; set; }
        public string NotificationStatus { get; set; }
        public string OrigOther { get; set; }
        public string OrigOther1 { get; set; }
        public string OtherMulti { get; set; }
        public string OrigOtherMulti { get; set; }
    }
}
