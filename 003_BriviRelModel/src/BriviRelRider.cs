using System;

namespace BriviRel.Model
{
    /// <summary>
    /// A rider kept under a user account, with the details a provider needs to reach the rider.
    /// </summary>
    public class BriviRelRider
    {
        public Guid RiderId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
    }
}
