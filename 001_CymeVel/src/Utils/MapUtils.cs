/*
 * Bounding-box helpers for the map control's types: an inclusive test of whether a point lies in a
 * rectangle, and the smallest rectangle that encloses two rectangles.
 */
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Linq;


namespace CymeVel.Utils
{
    public class MapUtils
    {
        public static bool LocInRect(Location loc, LocationRect locRect)
        {
            return (loc.Latitude >= (locRect.South) && loc.Latitude <= (locRect.North) && loc.Longitude >= (locRect.West) && loc.Longitude <= (locRect.East));
        }

        public static LocationRect UnionRect(LocationRect lr1, LocationRect lr2)
        {
            // Arguments go in north, west, south, east order. For example, (N10, W0, S5, E5) and
            // (N8, W-3, S2, E4) give (N10, W-3, S2, E5).
            return new LocationRect(Math.Max(lr1.North, lr2.North), Math.Min(lr1.West, lr2.West), Math.Min(lr1.South, lr2.South), Math.Max(lr1.East, lr2.East));
        }
    }
}
