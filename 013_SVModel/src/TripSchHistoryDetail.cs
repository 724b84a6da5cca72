/*
 * Holds a run's count and its percentage of a sample.
 */
namespace SVModel
{
    public class TripSchHistoryDetail
    {
        public string RunName { get; set; }
        public int Count { get; set; }
        public double PercentOfSample { get; set; }
    }
}
