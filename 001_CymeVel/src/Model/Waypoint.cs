using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;


namespace CymeVel.Model
{

    /// <summary>
    /// A Waypoint defined by a latitude and longitude position in decimal degrees
    /// </summary>
    public class Waypoint
    {
        /// <summary>
        /// Latitude in decimal degrees (WGS84)
        /// </summary>
        public double Lat { get; private set; }

        /// <summary>
        /// Longitude in decimal degrees (WGS84)
        /// </summary>
        public double Lon { get; private set; }


        /// <summary>
        /// Create a waypoint from given latitude and longitude
        /// </summary>
        /// <param name="lat">Latitude in decimal degrees (WGS84)</param>
        /// <param name="lon">Longitude in decimal degrees (WGS84)</param>
        public Waypoint(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }

        /// <summary>
        /// Create a waypoint from given latitude and longitude passed as a string
        /// </summary>
        /// <param name="waypoint"></param>
        public Waypoint(string waypoint)
        {
            // Keeps only digits, '.', ',', '-' and '/'. For example, "(47.6, -122.3)" becomes
            // "47.6,-122.3", giving Lat 47.6 and Lon -122.3. Unless exactly two comma-separated
            // parts remain, both stay 0. A part that is not a number makes double.Parse throw.
            waypoint = Regex.Replace(waypoint, @"[^0-9/.,-]+", "");
            string[] coords = waypoint.Split(',');
            if (coords.Count() == 2)
            {
                this.Lat = double.Parse(coords[0].Trim(), CultureInfo.InvariantCulture);
                this.Lon = double.Parse(coords[1].Trim(), CultureInfo.InvariantCulture);
            }


        }
    }
}
