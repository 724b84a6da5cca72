/*
 * Models the JSON envelope of API replies: status, error flag, message, and a typed Data payload.
 */
namespace DaltaLio.SDK
{
    public class ApiResponse
    {
        public string Status { get; set; }
        public bool IsError { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ApiResponse<TData> : ApiResponse where TData : class
    {
        public TData Data { get; set; }
    }
}
