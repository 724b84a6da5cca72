/*
 * Newtonsoft.Json mapping for a GPS webhook event. An envelope carrying provider id, event id,
 * timestamp and type wraps a WebhookGPS object with position, speed and heading, and the
 * JsonProperty names bind the snake_case JSON keys to these members.
 */
using Newtonsoft.Json;

namespace SVModel.Circulation
{
   
    public class WebhookGPSUpdates
    {
        [JsonProperty(PropertyName = "tp_id")]
        public string TransportationProviderId { get; set; }
        [JsonProperty(PropertyName = "event_id")]
        public string EventId { get; set; }
        /// <summary>
        /// The event timestamp is kept as the raw JSON string and is not parsed here.
        /// </summary>
        [JsonProperty(PropertyName = "event_timestamp")]
        public string EventCreationTime { get; set; }
        [JsonProperty(PropertyName = "event_type")]
        public string EventType { get; set; }
        /// <summary>
        /// This is a public field, not a property, and Newtonsoft still binds it to "data" by
        /// default.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public WebhookGPS data;
    }


    public class WebhookGPS
    {
        /// <summary>
        /// Newtonsoft reads this name literally, so it matches a key spelled "ride.ride_id", not a
        /// nested ride object.
        /// </summary>
        [JsonProperty(PropertyName = "ride.ride_id")]
        public string AuthId { get; set; }
        [JsonProperty(PropertyName = "gps_timestamp")]
        public long GPSDateTime { get; set; }
        [JsonProperty(PropertyName = "lat")]
        public float LatitudeGPS { get; set; }
        [JsonProperty(PropertyName = "long")]
        public float LongitudeGPS { get; set; }
        [JsonProperty(PropertyName = "ride_speed")]
        public double Speed { get; set; }
        [JsonProperty(PropertyName = "ride_orientation")]
        public double Orientation { get; set; }
    }
}
