/*
 * Carries the fields used to change a trip offer. The dates and distance are nullable, and the
 * text fields default to empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DaltaLio.Models
{
    public class UpdateTripOfferModel
    {

        public UpdateTripOfferCustomerModel Customer { get; set; }
        public string SpaceType { get; set; } = string.Empty;
        public int? ImportDistance { get; set; }
        public DateTime? TripStartDateUTC { get; set; }
        public string AuthorizationNumber { get; set; } = string.Empty;
        /// <summary>
        /// Not initialized, so it is null when a request leaves it out, unlike the string fields,
        /// which start empty.
        /// </summary>
        public List<UpdateTripOfferAdditonalPassengerModel> AdditionalPassengers { get; set; }
        public UpdateTripOfferServiceModel PickupEvent { get; set; }
        public UpdateTripOfferServiceModel DropoffEvent { get; set; }
        public DateTime? OfferExpiresUTC { get; set; }
        /// <summary>
        /// Held as a string here, while TripModel stores an enum.
        /// </summary>
        public string TripType { get; set; } = string.Empty;
    }

   

    /// <summary>
    /// Has the same shape as AdditonalPassengerModel but is a separate type, so values must be
    /// copied across.
    /// </summary>
    public class UpdateTripOfferAdditonalPassengerModel
    {
        public string SpaceType { get; set; }

        public int NumberOfPassengers { get; set; }
    }
}
