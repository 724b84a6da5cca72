/*
 * Bundles provider-tagged runs, trips and customers for one schedule day, plus the id stored as
 * UnscheduledRunId.
 */
using System.Collections.Generic;

namespace SVModel.Brokerage
{
    public class BrokerageNSchDay
    {
        public List<BrokerageNRun> NRunList { get; set; }
        public int UnscheduledRunId { get; set; }
        public List<BrokerageNSchTrip> NSchTripList { get; set; }
        public List<BrokerageCustomer> CustomerList { get; set; }
    }
}
