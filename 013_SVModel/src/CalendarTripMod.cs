/*
 * Records, for one calendar date, whether trips are suspended on it.
 */
using System;

namespace SVModel
{
    public class CalendarTripMod
    {
        public DateTime Date { get; set; }
        public bool IsSuspended { get; set; }
    }
}
