/*
 * Adds to TripModel the provider's name and type, the customer, the assignment and rejection
 * records, and one webhook URL for each of the accepted, rejected and auto-expire events.
 */
using DaltaLio.Models.Enums;

namespace DaltaLio.Models
{
    public class TripModelDetailed : TripModel
    {
        public string TripProviderName { get; set; }
        public ProviderType TripProviderType { get; set; }
        public CustomerModel Customer { get; set; }
        /// <summary>
        /// These objects are separate from the inherited id fields, and nothing here keeps the two
        /// in step.
        /// </summary>
        public TripAssignmentDetailsModel TripAssignmentDetails { get; set; }
        public TripRejectionDetailsModel TripRejectionDetails { get; set; }
        public string OnTripAcceptedWebhookUrl { get; set; }
        public string OnTripRejectedWebhookUrl { get; set; }
        public string OnTripAutoExpireWebhookUrl { get; set; }
    }
}
