using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CymeVel.Model
{
    public class Waypoint
    {
        public double Lat { get; private set; }
        public double Lon { get; private set; }
        public Waypoint(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }
        public Waypoint(string waypoint)
        {
            // take out removable chars, then 2 elements remain: (1) lat and (2) lon.
            string[] waypointArray = Regex.Replace(waypoint, "[^0-9/.,-]+", "").Split(',');
            // With any other number of parts, Lat and Lon stay 0. double.Parse throws on an empty
            // part.
            if (waypointArray.Count() == 2)
            {
                Lat = double.Parse(waypointArray[0].Trim(), CultureInfo.InvariantCulture);
                Lon = double.Parse(waypointArray[1].Trim(), CultureInfo.InvariantCulture);
            }
        }
    }
}
