using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// AllowAutoReroute applies to every leg in the request, not to each leg separately.
    /// </summary>
    public class LogisticareReroute
    {
        public bool AllowAutoReroute { get; set; }
        public List<Reroute> TripLegRerouteRequests {get;set;}
    }

    public class Reroute 
    {
        /// <summary>
        /// Each leg carries its own reason code.
        /// </summary>
        public string TripLegId { get; set; }
        /// <summary>
        /// The reroute reason code. If "Other" is selected in GetRerouteReasons, a valid Optional Attendant Code is required for this trip.
        /// </summary>
        public int RerouteReasonCode { get; set; }
    }
}
