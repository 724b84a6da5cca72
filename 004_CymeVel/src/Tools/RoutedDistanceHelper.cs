/*
 * Computes driving distances and route polylines between two points by sending two route requests
 * to the Bing Maps REST service in turn, first A to B and then B to A. CalcDistance starts the
 * chain with _calcingA2B set, SendRouteRequest awaits each response and passes successes to
 * ProcessRouteRequest, which stores the result for the current direction and, after the first leg,
 * issues the reverse request. OnDistanceCalcComplete is raised after the second leg; failures
 * raise OnDistanceCalcError. The public properties then choose which direction's distance or line
 * to report, based on the normalization mode and trip type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BingMapsRESTToolkit;
using Microsoft.Maps.MapControl.WPF;
using System.Windows.Media;
using SchAlgoLib.Model;

namespace CymeVel.Tools
{
    public class RoutedDistanceHelper
    {

        /// <summary>
        /// Sent as BingMapsKey on every request this instance builds.
        /// </summary>
        private string _mapSessionCred;

        private MapPolyline _A2BrouteLine;
        private MapPolyline _B2ArouteLine;
        private double _fromLon;
        private double _fromLat;
        private double _toLon;
        private double _toLat;
        private double _AtoBDistance;
        private double _BtoADistance;
        /// <summary>
        /// True while the A to B leg is pending; ProcessRouteRequest uses it to pick which fields
        /// to fill and whether to start the reverse leg. Retried or swapped requests leave it
        /// unchanged.
        /// </summary>
        private bool _calcingA2B;
        /// <summary>
        /// Shared by all requests of this instance and never reset, so once it reaches 0, a later
        /// "no route" 404 goes to the error branch.
        /// </summary>
        private int tryRouteTimes = 3;
        /// <summary>
        /// Mode read by the properties: 0 picks by trip type, 1 reports each direction as measured,
        /// 2 the shorter leg, 3 the longer leg; any other value gives null or 0.
        /// </summary>
        private int _routedDistanceNormalizaation;
        private RunEventEnum.TripType _tripType;

        public string ErrorMessage { get; set; }
        public event DistanceCalcComplete OnDistanceCalcComplete;
        public event DistanceCalcError OnDistanceCalcError;


        public delegate void DistanceCalcComplete(object sender, bool isLocationChanged);
        public delegate void DistanceCalcError(object sender);

        public RoutedDistanceHelper(double fromLat, double fromLon, double toLat, double toLon, string mapSessionCred, int routedDistanceNormalizaation, RunEventEnum.TripType tripType)
        {
            _fromLon = fromLon;
            _fromLat = fromLat;
            _toLon = toLon;
            _toLat = toLat;
            _mapSessionCred = mapSessionCred;
            _routedDistanceNormalizaation = routedDistanceNormalizaation;
            _tripType = tripType;
        }

        /// <summary>
        /// Makes the same choice as A2BDistanceInMiles, so the line shown matches the reported
        /// distance. For example, in mode 2 with A to B 5.2 and B to A 4.8, the B to A line is
        /// returned.
        /// </summary>
        public MapPolyline RouteLine
        {
            get
            {
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
                        if (_tripType == RunEventEnum.TripType.Appointment)
                            return _A2BrouteLine;
                        else
                            return _B2ArouteLine;
                    case 1:
                        return _A2BrouteLine;
                    case 2:
                        if (_AtoBDistance < _BtoADistance)
                            return _A2BrouteLine;
                        else
                            return _B2ArouteLine;
                    case 3:
                        if (_AtoBDistance > _BtoADistance)
                            return _A2BrouteLine;
                        else
                            return _B2ArouteLine;
                }
                return null;
            }
        }

        /// <summary>
        /// In modes 0, 2 and 3 this and B2ADistanceInMiles return the same value. For example, in
        /// mode 3 with 12.4 and 11.9 miles, both return 12.4. Only mode 1 keeps the two directions
        /// apart.
        /// </summary>
        public double A2BDistanceInMiles
        {
            get
            {
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
                        if (_tripType == RunEventEnum.TripType.Appointment)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                    case 1:
                        return _AtoBDistance;
                    case 2:
                        if (_AtoBDistance < _BtoADistance)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                    case 3:
                        if (_AtoBDistance > _BtoADistance)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                }
                return 0;
            }
        }

        /// <summary>
        /// Differs from A2BDistanceInMiles only in mode 1, where it returns the B to A leg.
        /// </summary>
        public double B2ADistanceInMiles
        {
            get
            {
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
                        if (_tripType == RunEventEnum.TripType.Appointment)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                    case 1:
                        return _BtoADistance;
                    case 2:
                        if (_AtoBDistance < _BtoADistance)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                    case 3:
                        if (_AtoBDistance > _BtoADistance)
                            return _AtoBDistance;
                        else
                            return _BtoADistance;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns before any response arrives, because SendRouteRequest is async void; results
        /// come only through the events. transitTime applies to the first leg only, since the
        /// reverse leg is requested with a null time.
        /// </summary>
        public void CalcDistance(DateTime? transitTime, bool isLocationChanged)
        {
            _calcingA2B = true;
            CalcDistance(_fromLat, _fromLon, _toLat, _toLon, transitTime, isLocationChanged);
        }

        /// <summary>
        /// Builds a driving route request in miles between two labelled waypoints. It optimizes for
        /// time or distance according to App.Current.UseTimeForRouteCalc and asks for the route
        /// path so a polyline can be drawn.
        /// </summary>
        private void CalcDistance(double fromLat, double fromLon, double toLat, double toLon, DateTime? transitTime, bool isLocationChanged)
        {
            var avoidTypes = GetAvoidTypes();
            // Create a RouteRequest
            RouteRequest routeRequest = new RouteRequest()
            {
                RouteOptions = new RouteOptions()
                {
                    Avoid = avoidTypes,
                    TravelMode = TravelModeType.Driving,
                    DistanceUnits = DistanceUnitType.Miles,
                    Heading = 45,
                    DateTime = transitTime,
                    RouteAttributes = new List<RouteAttributeType>() {
                 RouteAttributeType.RoutePath
                    },
                    Optimize = (App.Current.UseTimeForRouteCalc) ? RouteOptimizationType.Time : RouteOptimizationType.Distance,
                },
                Waypoints = new List<SimpleWaypoint>(),
                BingMapsKey = _mapSessionCred
            };

            // Add Waypoint Points
            routeRequest.Waypoints.Add(new SimpleWaypoint
            {
                Address = "A",
                Coordinate = new Coordinate
                {
                    Latitude = fromLat,
                    Longitude = fromLon
                }
            });
            routeRequest.Waypoints.Add(new SimpleWaypoint
            {
                Address = "B",
                Coordinate = new Coordinate
                {
                    Latitude = toLat,
                    Longitude = toLon
                }
            });
            SendRouteRequest(routeRequest, isLocationChanged);

        }
        /// <summary>
        /// Only the exact value "true" of AvoidTollRoads, in any letter case, avoids tolls
        /// completely. A missing or other value falls back to MinimizeTolls, so the list always has
        /// one entry.
        /// </summary>
        private List<AvoidType> GetAvoidTypes()
        {
            var avoidValue = App.Current.Settings.Where(s => s.Type.Equals("AvoidTollRoads")).Select(s => s.Value).FirstOrDefault();
            List<AvoidType> avoidTypes = new List<AvoidType>();

            if (!string.IsNullOrEmpty(avoidValue) && avoidValue.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                avoidTypes.Add(AvoidType.Tolls);
            else
                avoidTypes.Add(AvoidType.MinimizeTolls);

            return avoidTypes;
        }

        /// <summary>
        /// All exceptions are caught here, because an async void method cannot report errors to its
        /// caller.
        /// </summary>
        private async void SendRouteRequest(BaseRestRequest request, bool isLocationChanged)
        {

            try
            {
                //Make a request and get the response
                Response r = await ServiceManager.GetResponseAsync(request);

                // A response counts as success only when it is non-null, has status 200 and
                // contains at least one resource set.
                if (r != null && r.StatusCode == 200 && r.ResourceSets.Count() > 0)
                    ProcessRouteRequest(r, isLocationChanged);
                else if (r.StatusCode == 404 && r.ErrorDetails[0].Equals("No route was found for the waypoints provided.") && tryRouteTimes > 0)
                {
                    // The "no route" case tries rounded coordinates first and then swaps the
                    // direction.
                    var rr = request as RouteRequest;
                    // With the counter above 1, Retry runs the lambda once: it reissues the
                    // request, lowers the counter (3 to 2, then 2 to 1) and then blocks for 500
                    // ms. At 1, the counter is set straight to 0 instead.
                    if (tryRouteTimes > 1)
                        Retry(tryRouteTimes, () =>
                        {
                            // Only latitudes are rounded, to three decimals (47.61234 becomes
                            // 47.612); longitudes and the transit time are passed through
                            // unchanged.
                            CalcDistance(Math.Round(rr.Waypoints[0].Coordinate.Latitude, 3), rr.Waypoints[0].Coordinate.Longitude,
                        Math.Round(rr.Waypoints[1].Coordinate.Latitude, 3), rr.Waypoints[1].Coordinate.Longitude, rr.RouteOptions.DateTime, isLocationChanged);
                            tryRouteTimes--;
                        });
                    else
                        tryRouteTimes = 0;
                    // Reached after the counter goes from 1 to 0. The request is sent again with
                    // origin and destination exchanged, and a success is still stored under the
                    // current _calcingA2B direction.
                    if (tryRouteTimes == 0)
                    {
                        CalcDistance(rr.Waypoints[1].Coordinate.Latitude, rr.Waypoints[1].Coordinate.Longitude,
                        rr.Waypoints[0].Coordinate.Latitude, rr.Waypoints[0].Coordinate.Longitude, rr.RouteOptions.DateTime, isLocationChanged);

                    }
                }
                else
                {
                    // Any other failure reports the service's status description.
                    ErrorMessage = r.StatusDescription;
                    if (OnDistanceCalcError != null)
                        OnDistanceCalcError(this);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                if (OnDistanceCalcError != null)
                    OnDistanceCalcError(this);
            }
        }

        /// <summary>
        /// Uses only the first route of the first resource set; its TravelDistance is in miles
        /// because the request asked for miles.
        /// </summary>
        private void ProcessRouteRequest(Response response, bool isLocationChanged)
        {
            try
            {
                //Access the first route result in the response.
                Route route = (Route)response.ResourceSets[0].Resources[0];
                var brush = new SolidColorBrush(Colors.Blue);

                MapPolyline routeLine = new MapPolyline();
                routeLine.Locations = new LocationCollection();
                routeLine.Stroke = brush;
                routeLine.Opacity = .5;
                routeLine.StrokeThickness = 8;
                double distance = route.TravelDistance;
                if (_calcingA2B)
                    _AtoBDistance = distance;
                else
                    _BtoADistance = distance;

                // Each coordinate pair is read as latitude first, then longitude.
                foreach (double[] c in route.RoutePath.Line.Coordinates)
                {
                    routeLine.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(c[0], c[1]));
                }

                if (_calcingA2B)
                    _A2BrouteLine = routeLine;
                else
                    _B2ArouteLine = routeLine;

                // Completion is signalled only after the second leg. After the first leg, the flag
                // is cleared and the reverse request is sent with no transit time.
                if (!_calcingA2B)
                {
                    if (OnDistanceCalcComplete != null)
                        OnDistanceCalcComplete(this, isLocationChanged);
                }
                else
                {
                    _calcingA2B = false;
                    CalcDistance(_toLat, _toLon, _fromLat, _fromLon, null, isLocationChanged);
                }

            }
            catch (Exception ex)
            {
                // ErrorMessage is set here only when a handler is attached.
                if (OnDistanceCalcError != null)
                {
                    ErrorMessage = ex.Message;
                    OnDistanceCalcError(this);
                }
            }
        }

        /// <summary>
        /// This is not a loop: the action runs at most once, and only when numberOfRetries is
        /// positive, then the calling thread sleeps 500 ms.
        /// </summary>
        private void Retry(int numberOfRetries, Action method)
        {
            //If there are one or more retries left
            if (numberOfRetries > 0)
            {
                method();
                //Just a little pause to let things stabilize
                System.Threading.Thread.Sleep(500);
            }
        }
    }
}
