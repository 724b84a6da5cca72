/*
 * Holds the JSON body for a trip search. Newtonsoft.Json attributes map each property to a
 * camelCase name, and every value, including the page number and page size, is sent as a string.
 */
using Newtonsoft.Json;

namespace CymeVel.Tools.MTMAPI
{
    class TripSearchRequest
    {
        [JsonProperty("beginDate")]
        public string BeginDate { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("tripNumber")]
        public string TripNumber { get; set; }

        [JsonProperty("manifestName")]
        public string ManifestName { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("pageNumber")]
        public string PageNumber { get; set; }

        [JsonProperty("pageSize")]
        public string PageSize { get; set; }
    }
}
