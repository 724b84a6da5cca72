using System;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// A point in world (map) coordinates, in metres, as GeometricsBLL.ToWorld gives it; not
    /// latitude and longitude.
    /// </summary>
    [Serializable]
    public class WorldPoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public WorldPoint()
        {
        }

        public WorldPoint(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
