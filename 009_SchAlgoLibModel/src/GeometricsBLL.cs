using System;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// Turns latitude and longitude into world points (a spherical Mercator projection in metres,
    /// so that (0, 0) is at latitude 0, longitude 0) for distance and polygon work.
    /// </summary>
    public class GeometricsBLL
    {
        public const double EarthRadiusInMeters = 6378137;

        /// <summary>
        /// Used by TravelTime; the same speed SchAlgo1.TravelTime uses when its table has no row.
        /// </summary>
        private const double _defaultSpeedInMPH = 55;

        public WorldPoint ToWorld(ILocation location)
        {
            return ToWorld(location.Latitude, location.Longitude);
        }

        public WorldPoint ToWorld(double latitude, double longitude)
        {
            double lat = latitude * Math.PI / 180;
            return new WorldPoint(EarthRadiusInMeters * longitude * Math.PI / 180,
                                  EarthRadiusInMeters * Math.Log(Math.Tan(Math.PI / 4 + lat / 2)));
        }

        /// <summary>
        /// Drive time between two locations at a flat speed: street-grid distance, or straight-line
        /// distance beyond 100 miles, as the scheduler measures it. No speed table is at hand here,
        /// so timeOfDay does not change the result.
        /// </summary>
        public TimeSpan TravelTime(ILocation from, ILocation to, DateTime timeOfDay)
        {
            WorldLine line = new WorldLine(ToWorld(from), ToWorld(to));
            double miles = line.OrthogonalDistanceInMiles();
            if (miles > 100)
                miles = line.DistanceInMeters() / 1609.344;
            return TimeSpan.FromHours(miles / _defaultSpeedInMPH);
        }
    }
}
