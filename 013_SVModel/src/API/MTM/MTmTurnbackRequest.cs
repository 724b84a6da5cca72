/*
 * Serializes a turn-back request in which AuthNo travels under the JSON name providerTripId and
 * Reason under turnbackReason.
 */
using Newtonsoft.Json;
using System;

namespace SVModel.API.MTM
{
    public class MTmTurnbackRequest
    {
        [JsonProperty(PropertyName = "trip_guid")]
        public Guid TripGuid { get; set; }
        [JsonProperty(PropertyName = "providerTripId")]
        public string AuthNo { get; set; }
        [JsonProperty(PropertyName = "turnbackReason")]
        public string Reason { get; set; }
    }
}
