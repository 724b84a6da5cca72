/*
 * Holds one cancellation reason: a numeric code with its description and short label.
 */
using System;

namespace CymeVel.Model.LogisticareAPI {
    public class CancelReasons 
    {
        public int ReasonCode { get; set; }
        public String Description { get; set; }
        public String ShortHand { get; set; }
    }
}
