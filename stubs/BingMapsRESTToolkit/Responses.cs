// Stand-in for BingMapsRESTToolkit: the service's answers, and a ServiceManager that reaches no service.
using System.Threading.Tasks;

namespace BingMapsRESTToolkit
{
    public class Response
    {
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string[] ErrorDetails { get; set; }
        public ResourceSet[] ResourceSets { get; set; }
    }

    public class ResourceSet
    {
        public Resource[] Resources { get; set; }
    }

    public class Resource
    {
        public double[] BoundingBox { get; set; }
    }

    public class Point
    {
        public double[] Coordinates { get; set; }
    }

    public class Address
    {
        public string AddressLine { get; set; }
        public string AdminDistrict { get; set; }
        public string FormattedAddress { get; set; }
        public string Locality { get; set; }
        public string PostalCode { get; set; }
    }

    public class Location : Resource
    {
        public Point Point { get; set; }
        public Address Address { get; set; }
        public string Confidence { get; set; }
        public Point[] GeocodePoints { get; set; }
    }

    public class Route : Resource
    {
        public double TravelDistance { get; set; }
        public double TravelDuration { get; set; }
        public RouteLeg[] RouteLegs { get; set; }
        public RoutePath RoutePath { get; set; }
    }

    public class RouteLeg
    {
        public double TravelDistance { get; set; }
        public double TravelDuration { get; set; }
    }

    public class RoutePath
    {
        public Line Line { get; set; }
    }

    public class Line
    {
        public double[][] Coordinates { get; set; }
    }

    /// <summary>
    /// Sends requests to Bing's route and geocode service. That service is not reached from here: every
    /// request is answered as unavailable, with no resources, and the callers take their error paths.
    /// </summary>
    public static class ServiceManager
    {
        public static Task<Response> GetResponseAsync(BaseRestRequest request)
        {
            return Task.FromResult(new Response
            {
                StatusCode = 503,
                StatusDescription = "Service Unavailable",
                ErrorDetails = new[] { "The Bing Maps REST service is not available to this build." },
                ResourceSets = new ResourceSet[0]
            });
        }
    }
}
