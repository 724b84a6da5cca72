/*
 * Bounding-box helpers for Bing Maps WPF locations: a point-in-rectangle test with inclusive edges
 * and a union of two rectangles.
 */
using Microsoft.Maps.MapControl.WPF;
using System;

namespace CymeVel.Utils
{
    public class MapUtils
    {

        // Return true if the point is in the rectangle.
        public static bool LocInRect(Location loc, LocationRect locRect)
        {
            return loc.Latitude >= locRect.South && loc.Latitude <= locRect.North &&
                   loc.Longitude >= locRect.West && loc.Longitude <= locRect.East;
        }

        public static LocationRect UnionRect(LocationRect lr1, LocationRect lr2)
        {
            // Arguments go north, west, south, east; e.g. N10 W0 S5 E5 with N8 W-2 S0 E3 gives N10
            // W-2 S0 E5.
            return new LocationRect(
                Math.Max(lr1.North, lr2.North)
                , Math.Min(lr1.West, lr2.West),
                Math.Min(lr1.South, lr2.South),
                Math.Max(lr1.East, lr2.East));
        }
    }
}
