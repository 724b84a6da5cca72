/*
 * Holds one break as a pair of start and end timestamps.
 */
using System;

namespace SVModel
{
    public class EmployeeBreak
    {
        public DateTime BreakStart { get; set; }
        public DateTime BreakEnd { get; set; }
    }
}
