using System.Collections.Generic;
using System.Linq;

namespace CymeVel.Model
{
    /// <summary>
    /// A bounding box with coordinates as decimal degrees (WGS84)
    /// </summary>
    public class BoundingBox
    {
        /// <summary>
        /// South-West (bottom left) waypoint as latitude, longitude in decimal degrees
        /// </summary>
        public Waypoint SouthWest { get; private set; }

        /// <summary>
        /// North-East (top right) waypoint as latitude, longitude in decimal degrees
        /// </summary>
        public Waypoint NorthEast { get; private set; }

        /// <summary>
        /// Create a bounding box
        /// </summary>
        /// <param name="swLat">South-West (bottom left) latitude</param>
        /// <param name="swLon">South-West (bottom left) longitude</param>
        /// <param name="neLat">North-East (top right) latitude</param>
        /// <param name="neLon">North-East (top right) longitude</param>
        public BoundingBox(double swLat, double swLon, double neLat, double neLon)
        {
            SouthWest = new Waypoint(swLat, swLon);
            NorthEast = new Waypoint(neLat, neLon);
        }

        /// <summary>
        /// Create a bounding box from a list of waypoints
        /// </summary>
        /// <param name="waypoints"></param>
        /// <returns></returns>
        public static BoundingBox CreateBoundingBoxFromWaypoints(List<Waypoint> waypoints)
        {
            // Zero means "not set yet", so the first usable point seeds both edges on each axis.
            // An empty list, or one holding only (0,0) points, leaves all four values at 0.
            double neLat = 0;
            double swLat = 0;
            double swLon = 0;
            double neLon = 0;

            foreach (Waypoint waypoint in waypoints)
            {
                // Points at exactly (0,0) are skipped and never widen the box. For example,
                // (40.1,-75.2) and (40.5,-74.9) give latitudes 40.1 to 40.5 and longitudes -75.2
                // to -74.9.
                if (waypoint.Lat == 0 && waypoint.Lon == 0)
                    continue;

                if (neLat == 0)
                {
                    swLat = neLat = waypoint.Lat;
                }
                else
                {
                    if (waypoint.Lat > neLat) neLat = waypoint.Lat;
                    if (waypoint.Lat < swLat) swLat = waypoint.Lat;
                }

                if (swLon == 0)
                {
                    neLon = swLon = waypoint.Lon;
                }
                else
                {
                    if (waypoint.Lon < swLon) swLon = waypoint.Lon;
                    if (waypoint.Lon > neLon) neLon = waypoint.Lon;
                }


            }

            return new BoundingBox(swLat, swLon, neLat, neLon);
        }
    }
}
