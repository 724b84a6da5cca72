/*
 * Declares one GPS reading for a vehicle, with its time, position, altitude, direction, speed and
 * elapsed minutes; it has properties only and no behavior.
 */
using System;

namespace SchAlgoLib.Model
{
    public interface IGPSPing
    {
        int GPSPingId { get; set; }
        int MDCID { get; set; }
        int VehicleId { get; set; }
        DateTime DateTime { get; set; }
        Double Latitude { get; set; }
        Double Longitude { get; set; }
        Double Altitude { get; set; }
        string Direction { get; set; }
        Double Speed { get; set; }
        Double MinutesEllapsed { get; set; }
    } 
}
