/*
 * Declares a location as latitude, longitude, X, Y and a zip string.
 */
namespace SchAlgoLib.Model
{
    public interface IAddressLocation
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
        double X { get; set; }
        double Y { get; set; }
        string Zip { get; set; }
    } 
}
