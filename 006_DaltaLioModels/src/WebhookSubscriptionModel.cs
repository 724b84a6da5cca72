/*
 * Describes a webhook registered for one trip event. WebhookTrigger pairs one such subscription
 * with the time it was enqueued.
 */
using System;
using System.Collections.Generic;
using DaltaLio.Models.Enums;

namespace DaltaLio.Models
{
    public class WebhookSubscriptionModel
    {
        public int TripProviderId { get; set; }
        public Guid TripGUID { get; set; }
        public DateTime TripDateUtc { get; set; }
        public WebhookType Type { get; set; }
        public string CallbackUrl { get; set; }
        /// <summary>
        /// Null unless assigned.
        /// </summary>
        public Dictionary<string, string> CallbackHeaders { get; set; }
    }
    public class WebhookTrigger
    {        
        public WebhookSubscriptionModel Subscription { get; set; }
        public DateTime EnqueueTimeUtc { get; set; }
    }
}
