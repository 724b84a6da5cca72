/*
 * Maps a ride receipt event from JSON onto typed properties, each bound to a camelCase JSON name
 * by JsonProperty, so C# property names can change without changing the wire format.
 */
using System;
using Newtonsoft.Json;

namespace SVModel.API.Logisticare
{
    /// <summary>
    /// https://support.simplersystems.com/help/resource_wsinfo#resource_wsinfo_examples
    /// </summary>
    public class ModivcareRideReceiptModel
    {

        [JsonProperty(PropertyName = "eventId")]
        public string EventId { get; set; }
        [JsonProperty(PropertyName = "eventTime")]
        public DateTime EventTime { get; set; }
        [JsonProperty(PropertyName = "eventType")]
        public string EventType { get; set; }
        [JsonProperty(PropertyName = "rideId")]
        public string RideId { get; set; }
        [JsonProperty(PropertyName = "transportationProviderId")]
        public string TransportationProviderId { get; set; }
        /// <summary>
        /// Declared as a single-precision float, so amounts keep about seven significant digits.
        /// </summary>
        [JsonProperty(PropertyName = "billAmount")]
        public float BillAmount { get; set; }



    }
}
