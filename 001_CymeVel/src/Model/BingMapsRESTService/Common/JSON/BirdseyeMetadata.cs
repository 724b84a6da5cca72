using System.Linq;
using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>
    /// When read by DataContractJsonSerializer, this namespace and the class name form the type
    /// hint that picks this subclass over ImageryMetadata, so both must match what the service
    /// sends.
    /// </summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/search/local/ws/rest/v1")]
    public class BirdseyeMetadata : ImageryMetadata
    {
        /// <summary>
        /// The orientation from which the bird's eye imagery was obtained: North, East, South, or West.
        /// </summary>
        [DataMember(Name="orientation", EmitDefaultValue = false)]
        public double Orientation { get; set; }

        /// <summary>
        /// The number of columns in the tile pyramid for the horizontal direction given the level of detail.
        /// </summary>
        [DataMember(Name = "tilesX", EmitDefaultValue = false)]
        public int TilesX { get; set; }

        /// <summary>
        /// The number of rows in the tile pyramid for the vertical direction given the level of detail.
        /// </summary>
        [DataMember(Name = "tilesY", EmitDefaultValue = false)]
        public int TilesY { get; set; }
    }

}
