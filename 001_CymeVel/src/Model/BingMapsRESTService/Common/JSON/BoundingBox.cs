using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>
    /// Edges are in degrees. Because EmitDefaultValue is false, an edge of exactly 0 is left out
    /// when this object is serialized and reads back as 0 when absent.
    /// </summary>
    [DataContract]
    public class BoundingBox
    {
        /// <summary>
        /// Defines the square limit that must be encompassed the returned HighlightRegions (latitude)
        /// </summary>
        [DataMember(Name = "southLatitude", EmitDefaultValue = false)]
        public double SouthLatitude { get; set; }

        /// <summary>
        /// Defines the square limit that must be encompassed the returned HighlightRegions (longitude)
        /// </summary>
        [DataMember(Name = "westLongitude", EmitDefaultValue = false)]
        public double WestLongitude { get; set; }

        /// <summary>
        /// Defines the square limit that must be encompassed the returned HighlightRegions (latitude)
        /// </summary>
        [DataMember(Name = "northLatitude", EmitDefaultValue = false)]
        public double NorthLatitude { get; set; }

        /// <summary>
        /// Defines the square limit that must be encompassed the returned HighlightRegions (longitude)
        /// </summary>
        [DataMember(Name = "eastLongitude", EmitDefaultValue = false)]
        public double EastLongitude { get; set; }
    }
}
