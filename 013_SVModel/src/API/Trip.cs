/*
 * Describes one trip for the API using DataAnnotations. Required marks the service date, both
 * events, customer, funding source, space type and authorization number, and MaxLength caps string
 * lengths. These rules apply only when a validator or model binding checks the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SVModel.API
{
    public class Trip
    {
        public Guid TripGuid { get; set; }

        [Required]
        public DateTime ServiceDate { get; set; }

        [Required]
        public Event PickupEvent { get; set; }

        [Required]
        public Event DropoffEvent { get; set; }

        [Required]
        public int CustomerId { get; set; }

        [Required]
        public int FundingSourceId { get; set; }

        public double BillableDistance { get; set; }

        [Required]
        [MaxLength(50)]
        public string SpaceType { get; set; }

        [Required]
        [MaxLength(50)]
        public string AuthNo { get; set; }

        [MaxLength(50)]
        public string Other { get; set; }

        [MaxLength(50)]
        public string Other1 { get; set; }

        /// <summary>
        /// Allows 512 characters, against 50 for the other short text fields and 150 for Caller.
        /// </summary>
        [MaxLength(512)]
        public string OtherMulti { get; set; }

        [MaxLength(150)]
        public string Caller { get; set; }

        /// <summary>
        /// Not marked Required, so it may be null as well as empty.
        /// </summary>
        public List<AddlPassenger> AdditionalPassengers { get; set; }

        public string TripStatus { get; set; }

        public Vehicle Vehicle { get; set; }

        public NEmployee Driver { get; set; }

    }
}
