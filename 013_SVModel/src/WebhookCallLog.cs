/*
 * Log entry for one webhook call. CallMessage starts as an empty string rather than null.
 */
using System;

namespace SVModel
{
   public class WebhookCallLog
    {
        public DateTime CallDateTime { get; set; }
        public int ResponseCode { get; set; }
        public string CallMessage { get; set; } = string.Empty;
        public string EndpointHit { get; set; }
        public string MessageType { get; set; }
    }
}
