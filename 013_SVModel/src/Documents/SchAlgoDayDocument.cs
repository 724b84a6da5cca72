/*
 * Day document holding its id, the scheduling constants and the run document ids; RunIds starts
 * empty, not null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SchAlgoLib.Model;

namespace SVModel.Documents
{
    public class SchAlgoDayDocument
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        public List<string> RunIds { get; set; } = new List<string>();

        public SchAlgoConstants Constants { get; set; }
    }
}
