/*
 * Records the outcome of one attempt to call a webhook: the trip and event type, the URL and
 * headers, the attempt number, and whether an HTTP response or a non-HTTP error came back.
 */
using System;
using System.Collections.Generic;
using DaltaLio.Models.Enums;

namespace DaltaLio.Models
{
    public class WebhookCallResultModel
    {
        public int TripProviderId { get; set; }
        public Guid TripGUID { get; set; }
        public DateTime TripDateUtc { get; set; }
        public WebhookType WebhookType { get; set; }
        public string CallbackUrl { get; set; }
        public Dictionary<string, string> CallbackHeaders { get; set; }
        public int Attempt { get; set; }
        public DateTime ProcessedOnUtc { get; set; }
        public bool IsError { get; set; }
        public bool HttpRequestSent { get; set; }
        /// <summary>
        /// A non-nullable int, so it reads 0 when no response was recorded. Check HttpRequestSent
        /// and IsNonHttpException before trusting it.
        /// </summary>
        public int HttpResponseResultCode { get; set; }
        public string HttpResponseBody { get; set; }
        public bool IsNonHttpException { get; set; }
        public string NonHttpErrorMessage { get; set; }
    }
}
