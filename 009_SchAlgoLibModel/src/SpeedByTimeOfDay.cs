/*
 * Holds one speed for a time range and a distance range; it carries no logic.
 */
using System;

namespace SchAlgoLib.Model
{
    public class SpeedByTimeOfDay
    {
        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }
        public Double FromDistance { get; set; }
        public Double ToDistance { get; set; }
        public Double Speed { get; set; }
    }
}
