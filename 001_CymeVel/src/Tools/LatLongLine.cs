using Microsoft.Maps.MapControl.WPF;

namespace CymeVel.Tools
{
    /// <summary>
    /// A leg between two points and its routed driving distance in miles; -1 when the route could
    /// not be found, 0 until it is routed.
    /// </summary>
    public class LatLongLine
    {
        public Location From { get; set; }
        public Location To { get; set; }
        public double Distance { get; set; }

        public LatLongLine(double fromLat, double fromLon, double toLat, double toLon)
        {
            From = new Location(fromLat, fromLon);
            To = new Location(toLat, toLon);
        }
    }
}
