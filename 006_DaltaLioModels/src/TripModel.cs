/*
 * Implements ITripModel as the basic trip record and adds TripType. TripModelDetailed extends it
 * with the linked objects that ITripModel only refers to by id.
 */
using DaltaLio.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DaltaLio.Models
{
    public class TripModel : ITripModel
    {
        /// <summary>
        /// Both collections start empty, never null. Passenger entries use reference equality, so
        /// entries that look equal are both kept. Client ids are ints, so adding the same id twice
        /// leaves one entry.
        /// </summary>
        public ICollection<AdditonalPassengerModel> AdditonalPassengers { get; set; } = new HashSet<AdditonalPassengerModel>();
        public Guid TripGUID { get; set; }
        public int TripProviderId { get; set; }
        public string SpaceType { get; set; }

        public ICollection<int> AssignableToClients { get; set; } = new HashSet<int>();

        public int? TripAssignmentDetailsId { get; set; }
        public int? TripRejectionDetailsId { get; set; }
        public int CustomerId { get; set; }
        public int? ImportDistance { get; set; }
        public DateTime TripStartDateUtc { get; set; }
        public string AuthNo { get; set; }
        public bool IsCanceled { get; set; }
        public DateTime? AutoRejectTripOnUtc { get; set; }
        public ServiceModel PickupEvent { get; set; }
        public ServiceModel DropoffEvent { get; set; }
        public bool HasWebhooks { get; set; }
        /// <summary>
        /// Not part of ITripModel. It defaults to 0, which is no named TripType.
        /// </summary>
        public TripType TripType { get; set; }
    }
}
