/*
 * One reason text for a brokerage, tagged with a reason type string.
 */
namespace SVModel
{
    public class BrokerageCancelAndRerouteReasons
    {
        public string Brokerage { get; set; }
        public string ReasonType { get; set; }
        public string Reason { get; set; }
    }
}
