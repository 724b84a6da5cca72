/*
 * Holds one reroute or cancel request for a trip, keyed by trip Guid, client id, date and funding
 * source, with reason text and code.
 */
using System;

namespace SVModel.API.Logisticare
{
    public enum EnumActionType
    {
        Reroute = 0,
        Cancel = 1
    }

    public class ModivcareTripCancelModel
    {
        public EnumActionType ActionType { get; set; }
        public Guid TripGuid { get; set; }
        public int SVClientId { get; set; }
        public DateTime ForDate { get; set; }
        public string CancelReason { get; set; }
        public int CancelCode { get; set; }
        public int FundingSourceId { get; set; }
    }
}
