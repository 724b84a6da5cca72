using System;
using System.Collections.Generic;

namespace SVModel {
    /// <summary>
    /// Login counts for one smartphone app version.
    /// </summary>
    public class MobileVersionStat {
        public string Version { get; set; }
        public int NumLogin { get; set; }
        public int NumClient { get; set; }
        // run id and the number of MDC clients
        public Dictionary<int, int> DictRunId { get; set; }
        public List<SVClient> Clients { get; set; }
    }
}
