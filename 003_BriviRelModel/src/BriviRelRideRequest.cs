/*
 * Plain settable data for one ride request: user, rider, provider, pickup and dropoff locations,
 * three TimeSpan times, two flags and a service date.
 */
using System;

namespace BriviRel.Model
{
    public class BriviRelRideRequest
    {
        public string UserId { get; set; }
        public BriviRelRider Rider { get; set; }
        public BriviRelProviderInfo Provider { get; set; }
        public AddressLocation PickupLocation { get; set; }
        public AddressLocation DropoffLocation { get; set; }
        /// <summary>
        /// The three times are TimeSpan values with no date part, so the calendar date must come
        /// from ServiceDate.
        /// </summary>
        public TimeSpan ApptTime { get; set; }
        public TimeSpan PickupReqTime { get; set; }
        public TimeSpan ReturnPickupReqTime { get; set; }
        public bool IsAppointmentTime { get; set; }
        public bool IsOneWayTrip { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the offset from UTC together with the date.
        /// </summary>
        public DateTimeOffset ServiceDate { get; set; }
    }
}
