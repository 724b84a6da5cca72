/*
 * Plain record of a cancellation reason: a numeric code, a description and a shorthand label.
 */
namespace SVModel.API
{
    public class CancellationReasons
	{
        public int Code { get; set; }
        public string Description { get; set; }
        public string ShortHand { get; set; }
	}
}
