using System;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// A bare latitude and longitude, e.g. for GeometricsBLL.ToWorld.
    /// </summary>
    [Serializable]
    public class NLocation : ILocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public NLocation()
        {
        }

        public NLocation(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }
    }
}
