/*
 * Ties a capacity type to a space type with a count, an order and a flag.
 */
namespace SVModel {
    public class NCapacityTypeDetail {
        public string CapacityType { get; set; }
        public string SapceType { get; set; }
        public int Capacity { get; set; }
        public int Sequence { get; set; }
        public bool IsPrimitiveCapacityTypeDetail { get; set; }
    }
}
