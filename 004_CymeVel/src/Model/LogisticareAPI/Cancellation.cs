using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// Request body for a cancel call. One entry is added per trip leg, so several legs can be
    /// cancelled at once.
    /// </summary>
    public class LogisticareCancellation
    {
        /// <summary>
        /// TripLegCancels.
        /// </summary>
        public List<Cancel> TripLegCancelRequests { get; set; }
    }

    public class Cancel
    {
        /// <summary>
        /// GUID of Trip Leg.
        /// </summary>
        public string TripLegId { get; set; }

        /// <summary>
        /// Not yet implemented, send a 0 for now.
        /// </summary>
        public int CancelReason { get; set; }
    }
}
