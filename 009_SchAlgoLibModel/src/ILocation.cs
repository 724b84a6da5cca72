/*
 * Declares a read-write latitude and longitude pair held as doubles.
 */
using System;

namespace SchAlgoLib.Model
{
    public interface ILocation
    {
        Double Latitude { get; set; }
        Double Longitude { get; set; }
    }
}
