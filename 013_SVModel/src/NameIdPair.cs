/*
 * Pairs a display name with its integer id.
 */
namespace SVModel {
    public class NameIdPair {
        public string Name { get; set; }
        public int Id { get; set; }
    }
}
