/*
 * Holds one settable string, ResponseMessage, as the whole response payload.
 */
namespace BriviRel.Model
{
    public class BriviRelRideRequestResponse
    {
        public string ResponseMessage { get; set; }
    }
}
