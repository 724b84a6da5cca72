/*
 * Carries the outcome of a cancel request as three free-text fields.
 */
namespace SVModel.API.Logisticare
{
    public class ModivcareCancelResultModel
    {
        public string Status { get; set; }
        public string Reason { get; set; }
        public string ErrorMessage { get; set; }
    }
}
