using System;
using Newtonsoft.Json;

namespace SVModel.Brokerage.Kaiser
{
    /// <summary>
    /// Kaiser's reply after registering a webhook, mapped from lowercase JSON names.
    /// </summary>
    public class KaiserWebhookResponseModel
    {
        /// <summary>
        /// Identifier for the webhook
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { set; get; }

        /// <summary>
        /// Date and time the webhook was created
        /// </summary>
        [JsonProperty(PropertyName = "created")]
        public DateTime Created { set; get; }

        /// <summary>
        /// URL for the webhook to deliver data to
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { set; get; }
    }
}
