using System.Collections.Generic;

namespace CymeVel.Model
{
    public class DriverMergeModel
    {
        public BrokerageDriver BrokerageDriver { get; set; }
        public IEnumerable<GalbevanEmployee> Employees { get; set; }
        public string Brokerage { get; set; }
        /// <summary>
        /// Starts as an empty GalbevanEmployee, not null, until a match is assigned.
        /// </summary>
        public GalbevanEmployee MatchedEmployee { get; set; } = new GalbevanEmployee();
    }
}
