/*
 * Holds one GPS position report for a vehicle on a run: coordinates, speed, altitude, heading
 * text, timestamp and a time zone identifier.
 */
using System;

namespace CymeVel.Tools
{
    public class GPSMsgInfo
    {
        public int RunId { get; set; }
        public int VehicleId { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Speed { get; set; }
        public DateTime DateTime { get; set; }
        public string Direction { get; set; }
        public double Altitude { get; set; }
        public string TimeZoneId { get; set; }
    }
}
