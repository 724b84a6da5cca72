using System;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// A vehicle's GPS position at a time, as a run keeps its last one.
    /// </summary>
    [Serializable]
    public class NGPSPing : IGPSPing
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
        public double MinutesEllapsed { get; set; }
    }
}
