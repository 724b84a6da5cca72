/*
 * Result of an add-user attempt: a success flag and an error message text.
 */
namespace SVModel
{
    public class AddUserResult
    {
        public bool WasSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
