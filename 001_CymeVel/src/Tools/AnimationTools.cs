using Microsoft.Maps.MapControl.WPF;

namespace CymeVel.Tools
{
    /// <summary>
    /// Map helpers for animation.
    /// </summary>
    public class AnimationTools
    {
        // Determine if a location is inside a rectangle
        public static bool LocInRect(LocationRect rect, Location loc)
        {
            return (!(loc.Longitude < rect.West || loc.Longitude > rect.East
                      || loc.Latitude > rect.North || loc.Latitude < rect.South));
        }
    }
}
