using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>The envelope of a map service's JSON answer.</summary>
    [DataContract]
    [KnownType(typeof(GoogleDistanceMatrixResult))]
    public class Response
    {
    }

    /// <summary>A distance matrix answer (GoogleMapsRESTTool).</summary>
    [DataContract]
    public class GoogleDistanceMatrixResult : Response
    {
    }

    /// <summary>The base of the imagery metadata answers (BirdseyeMetadata).</summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/search/local/ws/rest/v1")]
    [KnownType(typeof(BirdseyeMetadata))]
    public class ImageryMetadata
    {
    }
}
