/*
 * Same three fields as Setting, with Type as text and no data contract attributes.
 */
namespace SVModelAbbr
{
    public class Setting1
    {
        public string Type { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }
    }
}
