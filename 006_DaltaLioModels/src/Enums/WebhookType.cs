/*
 * Lists the webhook kinds, numbered from 0, so TripCreated is the default value.
 */
namespace DaltaLio.Models.Enums
{
    public enum WebhookType
    {
        TripCreated,
        TripUpdated,
        TripAccepted,
        TripRejected,
        AutoExpire
    }
}
