using Newtonsoft.Json;

namespace SVModel.Brokerage.Kaiser
{
    /// <summary>
    /// Body sent to the Kaiser API to register a webhook.
    /// </summary>
    public class KaiserWebhookRequestModel
    {
        /// <summary>
        /// URL for the webhook to deliver data to
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { set; get; }
    }
}
