using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// One service day: its runs, the trips not on a run, and the riders of both.
    /// </summary>
    public class NSchDay
    {
        public List<NRun> NRunList { get; set; }
        public int UnscheduledRunId { get; set; }
        public List<NSchTrip> NSchTripList { get; set; }
        public List<Customer> CustomerList { get; set; }
        public string BatchStatus { get; set; }
    }
}
