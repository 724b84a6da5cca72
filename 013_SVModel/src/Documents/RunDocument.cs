/*
 * Stored document for one run, linked to its day document by id.
 */
using Newtonsoft.Json;

namespace SVModel.Documents
{
    public class RunDocument
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        public string SchAlgoDayDocumentId { get; set; }

        public NRun RunInfo { get; set; }
    }
}
