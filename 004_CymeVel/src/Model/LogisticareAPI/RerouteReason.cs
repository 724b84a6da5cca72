/*
 * Holds one reroute reason as a numeric code and its description.
 */
using System;

namespace CymeVel.Model.LogisticareAPI {
    public class RerouteReason 
    {
        public int ReasonCode { get; set; }
        public String Description { get; set; }
    }
}
