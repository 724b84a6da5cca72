/*
 * Pairs a user id string with one rider object as a request payload.
 */
namespace BriviRel.Model
{
    public class BriviRelRiderRequest
    {
        public string UserId { get; set; }
        public BriviRelRider Rider { get; set; }
    }
}
