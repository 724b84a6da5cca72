/*
 * One zip code row with its tier label and comment.
 */
namespace SVModel
{
    public class ZipCode
    {
        public int ZipCodeId { get; set; }
        public string Zip { get; set; }
        public string Tier { get; set; }
        public string Comment { get; set; }

    }
}
