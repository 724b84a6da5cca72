/*
 * Request payload linking a user and a Guid rider id to one integer SVClientId value.
 */
using System;

namespace BriviRel.Model
{
    public class RegisterProviderRequest
    {
        public string UserId { get; set; }
        public Guid RiderId { get; set; }
        public int SVClientId { get; set; }
    }
}
