/*
 * Pairs a numeric id with a space type code and its description.
 */
namespace DaltaLio.Models
{
    public class NormalizedSpaceTypeModel
    {
        public int Id { get; set; }
        public string SpaceType { get; set; } = "";
        public string Description { get; set; }
    }
}
