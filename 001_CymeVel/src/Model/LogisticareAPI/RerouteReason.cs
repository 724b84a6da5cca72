/*
 * Pairs a numeric reroute reason code with its description text.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class RerouteReason
    {
        public int ReasonCode{get;set;}
        public string Description { get; set; }
    }
}
