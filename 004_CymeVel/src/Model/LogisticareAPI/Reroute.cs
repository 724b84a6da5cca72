using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// Request body for a reroute call. One entry is added per trip leg, and AllowAutoReroute
    /// applies to the whole request.
    /// </summary>
    public class LogisticareReroute
    {
        public bool AllowAutoReroute { get; set; }
        public List<Reroute> TripLegRerouteRequests { get; set; }
    }

    public class Reroute
    {
        /// <summary>
        /// GUID of Trip Leg.
        /// </summary>
        public string TripLegId { get; set; }

        /// <summary>
        /// Not yet implemented, send a 0 for now.
        /// </summary>
        public int RerouteReasonCode { get; set; }
    }
}
