using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// One request can cancel several legs, and each leg carries its own reason.
    /// </summary>
    public class LogisticareCancellation
    {
        public List<Cancel> TripLegCancelRequests { get; set; }
    }

    public class Cancel
    {
        /// <summary>
        /// TripLegId is a string, so it is compared as text and not as a number.
        /// </summary>
        public string TripLegId { get; set; }
        /// <summary>
        /// The cancel reason enumeration code. 
        /// If "Other" is selected in GetCancelReasons, a valid Optional Attendant Code is required for this trip.
        /// </summary>
        public int CancelReason { get; set; }
    }
}
