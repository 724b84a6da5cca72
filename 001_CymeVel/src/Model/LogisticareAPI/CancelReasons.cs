/*
 * Describes one cancel reason: numeric code, description text and short form.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class CancelReasons
    {
        public int ReasonCode { get; set; }
        public string Description { get; set; }
        public string ShortHand { get; set; }
    }
}
