// Stand-in for Microsoft.Maps.MapControl.WPF (Bing Maps WPF control): locations and boxes on the map.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Maps.MapControl.WPF
{
    /// <summary>A point on the earth in decimal degrees.</summary>
    public class Location
    {
        public Location() { }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }

        public override bool Equals(object obj)
        {
            Location other = obj as Location;
            return other != null && other.Latitude == Latitude && other.Longitude == Longitude && other.Altitude == Altitude;
        }

        public override int GetHashCode()
        {
            return Latitude.GetHashCode() ^ Longitude.GetHashCode();
        }

        public static bool operator ==(Location a, Location b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Location a, Location b)
        {
            return !(a == b);
        }
    }

    public class LocationCollection : ObservableCollection<Location>
    {
    }

    /// <summary>A box of latitudes and longitudes (it does not cross the 180th meridian).</summary>
    public class LocationRect
    {
        public LocationRect(double north, double west, double south, double east)
        {
            North = north;
            West = west;
            South = south;
            East = east;
        }

        public LocationRect(Location corner1, Location corner2)
            : this(new[] { corner1, corner2 })
        {
        }

        public LocationRect(IEnumerable<Location> locations)
        {
            List<Location> list = locations.ToList();
            if (list.Count == 0)
            {
                return;
            }
            North = list.Max(l => l.Latitude);
            South = list.Min(l => l.Latitude);
            East = list.Max(l => l.Longitude);
            West = list.Min(l => l.Longitude);
        }

        public LocationRect(Location center, double width, double height)
        {
            North = center.Latitude + height / 2;
            South = center.Latitude - height / 2;
            West = center.Longitude - width / 2;
            East = center.Longitude + width / 2;
        }

        public double North { get; set; }
        public double South { get; set; }
        public double East { get; set; }
        public double West { get; set; }

        public double Width { get { return East - West; } }
        public double Height { get { return North - South; } }

        public Location Center { get { return new Location((North + South) / 2, (East + West) / 2); } }
    }

    /// <summary>Which point of an element sits on its location.</summary>
    public struct PositionOrigin
    {
        /// <summary>
        /// The constructor and X and Y are internal here, while the map control's PositionOrigin
        /// exposes them publicly. Outside code can use only the named origins below.
        /// </summary>
        internal PositionOrigin(double x, double y)
        {
            X = x;
            Y = y;
        }

        internal double X { get; set; }
        internal double Y { get; set; }

        /// <summary>
        /// Six named origins are defined here; the control also offers CenterLeft, CenterRight and
        /// BottomRight.
        /// </summary>
        public static PositionOrigin TopLeft { get { return new PositionOrigin(0, 0); } }
        public static PositionOrigin TopCenter { get { return new PositionOrigin(0.5, 0); } }
        public static PositionOrigin TopRight { get { return new PositionOrigin(1, 0); } }
        public static PositionOrigin Center { get { return new PositionOrigin(0.5, 0.5); } }
        public static PositionOrigin BottomLeft { get { return new PositionOrigin(0, 1); } }
        public static PositionOrigin BottomCenter { get { return new PositionOrigin(0.5, 1); } }
    }
}
