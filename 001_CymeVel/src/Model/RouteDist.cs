/*
 * Describes a trip between two coordinates. It provides string keys for lookup in either direction
 * and a distance that prefers a routed value over a straight-line estimate. The coordinates and
 * keys are set only in the constructor, so they stay consistent with each other.
 */
using SchAlgoLib.Model;
using System;

namespace CymeVel.Model
{
    public class RouteDist
    {
        public string Key 
        {
            get { return _key; }
        }

        public string ReverseKey
        {
            get { return _reverseKey; }
        }

        public double RoutedDistance { get; set; }

        public double OrthogonalDistanceInMiles
        {
            get 
            {
                // Recomputed on every read by projecting both endpoints with
                // GeometricsBLL.ToWorld; nothing is cached.
                WorldLine wl = new WorldLine(new WorldPoint(), new WorldPoint());
                GeometricsBLL geo = new GeometricsBLL();
                wl.A = geo.ToWorld(FromLat, FromLon);
                wl.B = geo.ToWorld(ToLat, ToLon);
                return wl.OrthogonalDistanceInMiles(); 
            }
        }

        private string _key;

        private string _reverseKey;

        private double _fromLat;

        private double _fromLon;

        private double _toLat;

        private double _toLon;

        public double FromLat
        {
            get { return _fromLat; }
        }
        public double FromLon 
        {
            get { return _fromLon; }
        }
        public double ToLat
        {
            get { return _toLat; }
        }
        public double ToLon
        {
            get { return _toLon; }
        }

        public double AvailableDistance()
        {
            // A routed distance of zero or less counts as absent and falls back to the orthogonal
            // estimate.
            if (this.RoutedDistance > 0)
                return this.RoutedDistance;
            return this.OrthogonalDistanceInMiles;
        }

        public RouteDist(double fromLat, double fromLon, double toLat, double toLon)
        {

            _fromLat = fromLat;
            _fromLon = fromLon;
            _toLat = toLat;
            _toLon = toLon;
            // Each coordinate is rounded to four decimal places and the results are joined with
            // semicolons; for example, 45.123456 becomes 45.1235. Points that round alike
            // therefore share a key. ToString follows the current culture's decimal separator.
            _key = 
                decimal.Round(Convert.ToDecimal(fromLat), 4).ToString() + ";" + 
                decimal.Round(Convert.ToDecimal(fromLon), 4).ToString() + ";" + 
                decimal.Round(Convert.ToDecimal(toLat), 4).ToString() + ";" + 
                decimal.Round(Convert.ToDecimal(toLon), 4).ToString();
            // The reverse key swaps the endpoints, so a lookup for B to A can find a distance
            // stored under A to B.
            _reverseKey =
                decimal.Round(Convert.ToDecimal(toLat), 4).ToString() + ";" +
                decimal.Round(Convert.ToDecimal(toLon), 4).ToString() + ";" +
                decimal.Round(Convert.ToDecimal(fromLat), 4).ToString() + ";" +
                decimal.Round(Convert.ToDecimal(fromLon), 4).ToString();
        }
    }
}
