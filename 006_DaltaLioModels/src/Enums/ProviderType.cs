/*
 * Lists the kinds of trip provider, stored as short; the default value 0 is User.
 */
namespace DaltaLio.Models.Enums
{
    public enum ProviderType : short
    {
        User = 0,
        Broker = 1,
        Facility = 2
    }
}
