/*
 * A mutable record of one vehicle location reading (time, coordinates, altitude, direction, speed)
 * that satisfies the IGPSPing interface from SchAlgoLib.Model.
 */
using System;
using Newtonsoft.Json;
using SchAlgoLib.Model;

namespace SVModel
{
    public class GPSPing : IGPSPing
    {
        public int GPSPingId { get; set; }
        public int MDCID { get; set; }
        public int VehicleId { get; set; }
        public DateTime DateTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public string Direction { get; set; }
        public double Speed { get; set; }
        /// <summary>
        /// A plain settable value; nothing here derives it from DateTime.
        /// </summary>
        public double MinutesEllapsed { get; set; }
    }
}
