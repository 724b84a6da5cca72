/*
 * Defines the trip contract that TripModel implements: identity, provider, customer, pickup and
 * dropoff events, links to assignment and rejection records, cancellation, and auto-reject time.
 * TripType belongs to TripModel only.
 */
using System;
using System.Collections.Generic;

namespace DaltaLio.Models
{
    public interface ITripModel
    {
        /// <summary>
        /// Both collections have setters, so an implementer's collection can be replaced or set to
        /// null.
        /// </summary>
        ICollection<AdditonalPassengerModel> AdditonalPassengers { get; set; }

        ICollection<int> AssignableToClients { get; set; }

        string AuthNo { get; set; }
        DateTime? AutoRejectTripOnUtc { get; set; }
        int CustomerId { get; set; }
        ServiceModel DropoffEvent { get; set; }
        bool HasWebhooks { get; set; }
        int? ImportDistance { get; set; }
        bool IsCanceled { get; set; }
        string SpaceType { get; set; }
        ServiceModel PickupEvent { get; set; }
        int? TripAssignmentDetailsId { get; set; }
        Guid TripGUID { get; set; }
        int TripProviderId { get; set; }
        int? TripRejectionDetailsId { get; set; }
        DateTime TripStartDateUtc { get; set; }
    }
}
