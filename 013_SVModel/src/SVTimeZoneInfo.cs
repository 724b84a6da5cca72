/*
 * Holds a time zone's display name and identifier string as a plain pair.
 */
namespace SVModel
{
    public class SVTimeZoneInfo
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
    }
}
