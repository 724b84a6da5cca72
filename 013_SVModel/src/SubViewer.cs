/*
 * Pairs an identifier string with an employee record.
 */
namespace SVModel
{
    public class SubViewer
    {
        public string Id { get; set; }
        public NEmployee Employee { get; set; }
    }
}
