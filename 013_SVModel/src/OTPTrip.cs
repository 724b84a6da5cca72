using System;

namespace SVModel
{
    /// <summary>
    /// A trip of an on-time performance metric, with its driver and how far its time was off.
    /// </summary>
    public class OTPTrip : NSchTrip
    {
        public string DriverName { get; set; }
        public TimeSpan? TimeDiff { get; set; }
    }
}
