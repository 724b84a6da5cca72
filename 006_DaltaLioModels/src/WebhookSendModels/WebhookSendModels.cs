/*
 * Defines the payloads sent to trip webhooks. The abstract base fixes the event name when the
 * object is built and carries the enqueue and fire times. Each subclass's parameterless
 * constructor passes its own WebhookType, so the name cannot be changed after construction.
 */
using System;
using DaltaLio.Models.Enums;

namespace DaltaLio.Models.WebhookSendModels
{
    public abstract class WebhookBaseModel
    {
        public DateTime EnqueuedOnUtc { get; set; }
        /// <summary>
        /// Both times are non-nullable, so each reads DateTime.MinValue until set.
        /// </summary>
        public DateTime FiredOnUtc { get; set; }
        /// <summary>
        /// Set once from the enum member's name, so TripAcceptedWebhookModel gives "TripAccepted".
        /// Renaming an enum member changes the value that is sent.
        /// </summary>
        public string WebhookType { get; private set; }
        public WebhookBaseModel(WebhookType type)
        {
            WebhookType = type.ToString();
        }
    }   
    public class TripAcceptedWebhookModel : WebhookBaseModel
    {
        public Guid TripGUID { get; set; }
        public string AuthNo { get; set; }
        public string SpaceType { get; set; }
        public string AssignedSpaceType { get; set; }
        public string AssignedAdditionalPassenger { get; set; }
        public DateTime? AcceptedOnUtc { get; set; }
        public SimpleClientModel AssignedToClient  { get; set; }
        /// <summary>
        /// The Enums. prefix selects the enum, because inside these classes the bare name
        /// WebhookType refers to the inherited string property.
        /// </summary>
        public TripAcceptedWebhookModel() : base(Enums.WebhookType.TripAccepted) { }
    }
    public class TripRejectedWebhookModel : WebhookBaseModel
    {
        public Guid TripGUID { get; set; }
        public string AuthNo { get; set; }
        public string SpaceType { get; set; }
        public DateTime? RejectedOnUtc { get; set; }
        public SimpleClientModel RejectedByClient { get; set; }
        public string RejectedBy { get; set; }
        public TripRejectedWebhookModel() : base(Enums.WebhookType.TripRejected) { }
    }
    public class TripAutoExpireWebhookModel : WebhookBaseModel
    {
        public Guid TripGUID { get; set; }
        public string AuthNo { get; set; }
        public string SpaceType { get; set; }
        public DateTime? ExpiredOnUtc { get; set; }
        public TripAutoExpireWebhookModel() : base(Enums.WebhookType.AutoExpire) { }
    }
}
