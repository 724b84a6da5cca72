/*
 * A data carrier with no logic whose properties are all strings or nullable values, so a caller
 * can leave any field null and set only the ones it changes.
 */
using System;

namespace DaltaLio.Models
{
    /// <summary>
    /// Partial update of a trip offer's pickup or dropoff: ServiceModel's fields, with null for
    /// "not given".
    /// </summary>
    public class UpdateTripOfferServiceModel
    {
        public DateTime? ServiceDateUtc { get; set; }
        public double? lon { get; set; }
        public double? lat { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// IsWillCall is a byte?, so it holds a number from 0 to 255 rather than true or false.
        /// </summary>
        public byte? IsWillCall { get; set; }
        public DateTime? RequestedPickupTimeUtc { get; set; }
        public DateTime? RequestedDropoffTimeUtc { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// TripCharge and AmountPaid are decimal?, which holds base-10 amounts such as 12.35
        /// exactly.
        /// </summary>
        public decimal? TripCharge { get; set; }
        public decimal? AmountPaid { get; set; }
        public string Address { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Name { get; set; }
        public string ServiceLevel { get; set; }
        public string Other { get; set; }
        public string Caller { get; set; }
        public string LocationName { get; set; }
        public DateTime? WillCallTimeUtc { get; set; }
        public string Other1 { get; set; }
        public string OtherMulti { get; set; }
    }
}
