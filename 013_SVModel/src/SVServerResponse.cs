/*
 * Pairs a success flag with a message text describing an outcome.
 */
namespace SVModel
{
    public class SVServerResponse
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
