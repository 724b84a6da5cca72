/*
 * Maps the JSON keys upload_uri, ref and download_uri onto properties when Newtonsoft.Json
 * deserializes.
 */
using Newtonsoft.Json;

namespace CymeVel.Model
{
    internal class JSONResponse
    {
        [JsonProperty("upload_uri")]
        public string UploadUri { get; set; }
        [JsonProperty("ref")]
        public string Ref { get; set; }
        [JsonProperty("download_uri")]
        public string DownloadUri { get; set; }
    }
}
