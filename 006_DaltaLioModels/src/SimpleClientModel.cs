/*
 * Holds a client id, stored as a string, and a display name.
 */
namespace DaltaLio.Models
{
    public class SimpleClientModel
    {
        public string ClientId { get; set; }
        public string Name { get; set; }
    }
}
