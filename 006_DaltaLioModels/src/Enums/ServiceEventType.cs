/*
 * Lists the pickup and dropoff event kinds; numbering starts at 1, so the default 0 has no name.
 */
namespace DaltaLio.Models.Enums
{
    public enum ServiceEventType
    {
        Pickup = 1,
        Dropoff = 2
    }
}
