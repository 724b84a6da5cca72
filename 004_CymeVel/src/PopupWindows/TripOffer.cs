using System;
using DaltaLio.Models.Enums;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// One trip offer as IncomingTripOffers lists it: the offer's times in the client's time zone,
    /// its places, charge and space type, and its status for this client.
    /// </summary>
    public class TripOffer
    {
        public enum TripOfferStatus
        {
            Available,
            Accepted,
            Rejected,
            Unavailable,
            Expired
        }

        public TripOfferStatus Status { get; set; }
        public Guid TripGuid { get; set; }
        public ProviderType ProviderType { get; set; }
        public string ProviderTypeName { get; set; }
        public decimal Charge { get; set; }
        public DateTime TripDate { get; set; }
        public DateTime? ApptTime { get; set; }
        public DateTime? PickupTime { get; set; }
        public DateTime? DropoffTime { get; set; }
        public string PickupCity { get; set; }
        public string PickupZip { get; set; }
        public string DropoffCity { get; set; }
        public string DropoffZip { get; set; }
        public string SpaceType { get; set; }
        public int? Distance { get; set; }
        public DateTime? OfferExpires { get; set; }
        public string LevelOfService { get; set; }
        public string Notes { get; set; }
        public int FundingSourceId { get; set; }
    }

    /// <summary>
    /// A funding source and the brokerage it belongs to, used to match an offer's provider to a
    /// funding source.
    /// </summary>
    public class FundingSourceToBrokerMap
    {
        public int FundingSourceId { get; set; }
        public string FundingSourceName { get; set; }
        public string BrokerName { get; set; }
    }
}
