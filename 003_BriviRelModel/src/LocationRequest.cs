/*
 * Request payload carrying a user id, two integer ids and an address held as one string.
 */
namespace BriviRel.Model
{
    public class LocationRequest
    {
        public string UserId { get; set; }
        public int SVClientId { get; set; }
        public int SVCustomerId { get; set; }
        public string Address { get; set; }
    }
}
