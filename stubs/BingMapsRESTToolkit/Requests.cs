// Stand-in for BingMapsRESTToolkit: the requests the client builds for Bing's route and geocode service.
using System;
using System.Collections.Generic;

namespace BingMapsRESTToolkit
{
    public abstract class BaseRestRequest
    {
        public string BingMapsKey { get; set; }
    }

    public class GeocodeRequest : BaseRestRequest
    {
        public string Query { get; set; }
        public int MaxResults { get; set; }
        public bool IncludeNeighborhood { get; set; }
        public bool IncludeIso2 { get; set; }
    }

    public class ReverseGeocodeRequest : BaseRestRequest
    {
        public Coordinate Point { get; set; }
        public List<EntityType> IncludeEntityTypes { get; set; }
        public bool IncludeNeighborhood { get; set; }
        public bool IncludeIso2 { get; set; }
    }

    public class RouteRequest : BaseRestRequest
    {
        public RouteRequest()
        {
            Waypoints = new List<SimpleWaypoint>();
        }

        public List<SimpleWaypoint> Waypoints { get; set; }
        public RouteOptions RouteOptions { get; set; }
    }

    public class RouteOptions
    {
        public List<AvoidType> Avoid { get; set; }
        public DistanceUnitType DistanceUnits { get; set; }
        public int Heading { get; set; }
        public RouteOptimizationType Optimize { get; set; }
        public List<RouteAttributeType> RouteAttributes { get; set; }
        public TravelModeType TravelMode { get; set; }
        public DateTime? DateTime { get; set; }
    }

    public class Coordinate
    {
        public Coordinate() { }

        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class SimpleWaypoint
    {
        public SimpleWaypoint() { }

        public SimpleWaypoint(Coordinate coordinate)
        {
            Coordinate = coordinate;
        }

        public Coordinate Coordinate { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// Only two avoid options are defined here; the toolkit's AvoidType also has others, such as
    /// Highways and Ferry.
    /// </summary>
    public enum AvoidType
    {
        Tolls,
        MinimizeTolls
    }

    public enum DistanceUnitType
    {
        /// <summary>
        /// Only Miles is defined here; the toolkit's DistanceUnitType also has Kilometers.
        /// </summary>
        Miles
    }

    public enum TravelModeType
    {
        /// <summary>
        /// Only Driving is defined here; the toolkit's TravelModeType also has Walking, Transit and
        /// Truck.
        /// </summary>
        Driving
    }

    public enum RouteOptimizationType
    {
        Distance,
        Time,
        TimeWithTraffic
    }

    public enum RouteAttributeType
    {
        ExcludeItinerary,
        RoutePath
    }

    public enum EntityType
    {
        Address,
        AdminDivision1,
        AdminDivision2,
        CountryRegion
    }
}
