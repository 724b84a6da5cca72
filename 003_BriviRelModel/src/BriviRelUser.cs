/*
 * Links a user id to a rider list, which stays null until assigned.
 */
using System.Collections.Generic;

namespace BriviRel.Model
{
    public class BriviRelUser
    {
        public string UserId { get; set; }
        public List<BriviRelRider> Riders { get; set; }
    }
}
