using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>
    /// PathIndices are positions in the route path's point list. Null or zero values are left out
    /// when serialized.
    /// </summary>
    [DataContract]
    public class Generalization
    {
        /// <summary>
        /// Indexes to the points considered by the generalization algorithm.
        /// </summary>
        [DataMember(Name = "pathIndices", EmitDefaultValue = false)]
        public int[] PathIndices { get; set; }

        /// <summary>
        /// The tolerance used by the generalization.  The returned route geometry will be within this tolerance (in degrees) of the actual route.
        /// </summary>
        [DataMember(Name = "latLongTolerance", EmitDefaultValue = false)]
        public double LatLongTolerance { get; set; }
    }
}
