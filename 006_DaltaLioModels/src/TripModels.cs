/*
 * Holds a passenger group for a trip and a set of callback URLs for trip events.
 */
namespace DaltaLio.Models
{
    public class AdditonalPassengerModel
    {
        public string SpaceType { get; set; }
        public int NumberOfPassengers { get; set; }
    }

    public class TripWebhooks
    {
        public string TripCreatedUrl { get; set; }
        public string TripAssignedUrl { get; set; }
        public string TripRejectedUrl { get; set; }
        public string TripStatusUpdateUrl { get; set; }
    }
}
