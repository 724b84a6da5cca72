/*
 * Holds a JSON reply read through Newtonsoft.Json, mapping the keys upload_uri, ref and
 * download_uri onto three string properties; a key absent from the JSON leaves its property null.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace CymeVel.Tools.LogisticareAPI
{
    using System.Net.Http;
    using System.Net.Http.Headers;
    class Response
    {
        [Newtonsoft.Json.JsonProperty("upload_uri")]
        public string UploadUri
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("ref")]
        public string Ref
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("download_uri")]
        public string DownloadUri
        {
            get;set;
        }
    }
}
