using System;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// A line between two world points. Its distances are ground distances: the map stretches
    /// lengths by 1/cos(latitude), so each length is divided by the stretch at the line's middle.
    /// </summary>
    [Serializable]
    public class WorldLine
    {
        public WorldPoint A { get; set; }
        public WorldPoint B { get; set; }

        public WorldLine(WorldPoint a, WorldPoint b)
        {
            this.A = a;
            this.B = b;
        }

        /// <summary>
        /// Straight-line distance.
        /// </summary>
        public double DistanceInMeters()
        {
            double dx = B.X - A.X, dy = B.Y - A.Y;
            return Math.Sqrt(dx * dx + dy * dy) / Stretch();
        }

        /// <summary>
        /// Distance along the two axes (east-west plus north-south), as on a street grid.
        /// </summary>
        public double OrthogonalDistanceInMeters()
        {
            return (Math.Abs(B.X - A.X) + Math.Abs(B.Y - A.Y)) / Stretch();
        }

        public double OrthogonalDistanceInMiles()
        {
            return OrthogonalDistanceInMeters() / 1609.344;
        }

        private double Stretch()
        {
            return Math.Cosh((A.Y + B.Y) / 2 / GeometricsBLL.EarthRadiusInMeters);
        }
    }
}
