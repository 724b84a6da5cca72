/*
 * Request payload naming a user, a rider by Guid, and a zip code string.
 */
using System;

namespace BriviRel.Model
{
    public class GetBriviRelProvidersRequest
    {
        public string UserId { get; set; }
        public Guid RiderId { get; set; }
        public string ZipCode { get; set; }
    }
}
