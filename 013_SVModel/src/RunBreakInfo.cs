using System;

namespace SVModel
{
    /// <summary>
    /// The break a run's driver is on; BreakEnd stays null while the break lasts.
    /// </summary>
    public class RunBreakInfo
    {
        public DateTime? BreakStart { get; set; }
        public DateTime? BreakEnd { get; set; }
        public double? MaxBreakMinutes { get; set; }
    }
}
