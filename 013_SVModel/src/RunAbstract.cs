using System;
using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// A run's id, last change time and the ids of its events, for change checks.
    /// </summary>
    public class RunAbstract
    {
        public int RunId { get; set; }
        public DateTime LastModDateTime { get; set; }
        public List<int> ServiceIdList { get; set; }
    }
}
