using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Maps.MapControl.WPF;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using BingMapsRESTToolkit;
using System.Windows;
using System.Threading;

namespace CymeVel.Tools
{
    /// <summary>
    /// This class calculates routed distance between two points on a map.
    /// </summary>
    public class RoutedDistanceHelper
    {
        /// <summary>
        /// Raised after both directions have been routed.
        /// </summary>
        public delegate void DistanceCalcComplete(object sender, bool isLocationChanged);
        public event DistanceCalcComplete OnDistanceCalcComplete;

        public delegate void DistanceCalcError(object sender);
        public event DistanceCalcError OnDistanceCalcError;

        private string _mapSessionCred;

        private MapPolyline _A2BrouteLine;
        private MapPolyline _B2ArouteLine;

        /// <summary>
        /// Mode 0 picks by trip type (Pickup uses A→B, otherwise B→A). Mode 1 always uses A→B, mode
        /// 2 the shorter leg, and mode 3 the longer leg. Any other mode gives null.
        /// </summary>
        public MapPolyline RouteLine
        {
            get
            {
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
						if (_tripType == TripType.Pickup)
						{
							return _A2BrouteLine;
						}
						else
						{
							return _B2ArouteLine;
						}

                    case 1:  // a2b always
                        return _A2BrouteLine;

                    case 2:  // min
                        // On a tie, the B→A line is returned.
                        return (_AtoBDistance < _BtoADistance ? _A2BrouteLine : _B2ArouteLine);

                    case 3:  // max
                        return (_AtoBDistance > _BtoADistance ? _A2BrouteLine : _B2ArouteLine);

                    default:
                        return null;
                }
            }
        }

        private double _fromLon;
        private double _fromLat;
        private double _toLon;
        private double _toLat;

        private double _AtoBDistance;
        private double _BtoADistance;

        /// <summary>
        /// Gets the driving distance in miles between two points as calculated by the Bing route calculation.
        /// </summary>
        public double A2BDistanceInMiles 
        { 
            // Uses the same mode rules as RouteLine; any other mode gives 0.
            get
            {
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
						if (_tripType == TripType.Pickup) {
							return _AtoBDistance;
						}
                        else {
							return _BtoADistance;
						}
                        
                    case 1:  // a2b always
                        return _AtoBDistance;

                    case 2:  // min
                        return (_AtoBDistance < _BtoADistance ? _AtoBDistance :
										                        _BtoADistance);

                    case 3:  // max
                        return (_AtoBDistance > _BtoADistance ? _AtoBDistance :
										                        _BtoADistance);

                    default:
                        return 0.0;
               }
            }
        }

        /// <summary>
        /// Gets the driving distance in miles between two points as calculated by the Bing route calculation.
        /// </summary>
        public double B2ADistanceInMiles
        {
            get
            {
                // In modes 0, 2 and 3 this returns the same value as A2BDistanceInMiles. Only mode
                // 1 gives the raw B→A distance.
                switch (_routedDistanceNormalizaation)
                {
                    case 0:
						if (_tripType == TripType.Pickup)
						{
							return _AtoBDistance;
						}
						else
						{
							return _BtoADistance;
						}
                        
                    case 1:  // a2b always
                        return _BtoADistance;

                    case 2:  // min
                        return (_AtoBDistance < _BtoADistance ? _AtoBDistance :
										                         _BtoADistance);

                    case 3:  // max
                        return (_AtoBDistance > _BtoADistance ? _AtoBDistance :
										                         _BtoADistance);
                    default:
                        return 0.0;
                }
            }
        }

        /// <summary>
        /// Accessor to error messages that maybe populated by a failed Bing call.
        /// </summary>
        public string ErrorMessage { get; set; }


        /// <summary>
        /// Bing has a tendency to simply fail. Since the process on server side, where this code is initialized, does not have a retry process we keep bugging Bing
        /// until it gives us an answer.
        /// </summary>
        private int tryRouteTimes = 3;

        private SchAlgoLib.Model.RunEventEnum.TripType _tripType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RoutedDistanceHelper(double fromLat, double fromLon, double toLat, double toLon, 
                string mapSessionCred, int routedDistanceNormalizaation,
                SchAlgoLib.Model.RunEventEnum.TripType tripType)
        {
            this._fromLon = fromLon;
            this._fromLat = fromLat;
            this._toLon = toLon;
            this._toLat = toLat;
            this._mapSessionCred = mapSessionCred;
            _routedDistanceNormalizaation = routedDistanceNormalizaation;
            _tripType = tripType;
        }

        /// <summary>
        /// Initiates a routed (real road) distance calculation.
        /// </summary>
        public void CalcDistance(DateTime? transitTime, bool isLocationChanged)
        {
            // The flag tells ProcessRouteRequest which leg the next response belongs to. The
            // reverse leg is requested only after this one succeeds.
            _calcingA2B = true;
            //From A to B a first time. Then from B to A.
            CalcDistance(_fromLat, _fromLon, _toLat, _toLon, transitTime, isLocationChanged);
        }
        
        /// <summary>
        /// Builds and sends a route request between two points.
        /// </summary>
        private void CalcDistance(double fromLat, double fromLon, double toLat, double toLon, DateTime? transitTime, bool isLocationChanged)
        {
            // RoutePath must stay in RouteAttributes because ProcessRouteRequest reads
            // route.RoutePath to build the line. Miles makes TravelDistance come back in miles.
            RouteRequest request = new RouteRequest()
            {
                Waypoints = new List<SimpleWaypoint>(),
                BingMapsKey = this._mapSessionCred,
                RouteOptions = new RouteOptions()
                {
                    Avoid = new System.Collections.Generic.List<AvoidType>() { AvoidType.MinimizeTolls },
                    TravelMode = TravelModeType.Driving,
                    DistanceUnits = DistanceUnitType.Miles,
                    Heading = 45,
                    DateTime = transitTime == null ? null : transitTime,
                    RouteAttributes = new System.Collections.Generic.List<RouteAttributeType>() { RouteAttributeType.RoutePath },
                    Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.Time : RouteOptimizationType.Distance
                }};

            request.Waypoints.Add(
                new SimpleWaypoint()
                {
                    Address = "A",
                    Coordinate = new Coordinate() { Latitude = fromLat, Longitude = fromLon }
                }
            );
            request.Waypoints.Add(
                new SimpleWaypoint()
                {
                    Address = "B",
                    Coordinate = new Coordinate() { Latitude = toLat, Longitude = toLon }
                }
            );

            SendRouteRequest(request, isLocationChanged);
        }

        /// <summary>
        /// Pulled from the REST client library.
        /// </summary>
        private async void SendRouteRequest(BaseRestRequest request, bool isLocationChanged)
        {
            try
            {
                // This is an async void method, so failures cannot reach the caller. They are
                // caught below into ErrorMessage and reported through OnDistanceCalcError.
                Response response = await ServiceManager.GetResponseAsync(request);

                if (response.StatusCode == 200 && response.ResourceSets.Count() > 0)
                {
                    ProcessRouteRequest(response, isLocationChanged);
                    return;
                }

                // Only this exact "no route" message triggers a retry. Any other status raises
                // OnDistanceCalcError.
                if (response.StatusCode == 404 && response.ErrorDetails[0].Equals("No route was found for the waypoints provided.") && tryRouteTimes > 0)
                {
					RouteRequest req = request as RouteRequest;

					// The retry rounds only the latitudes to 3 decimals (about 111 m of latitude
					// per 0.001 degree); longitudes are sent unchanged. tryRouteTimes is shared by
					// both legs and is not reset between calls.
					if (tryRouteTimes > 1)
						Retry(tryRouteTimes, () => {
							CalcDistance(Math.Round(req.Waypoints[0].Coordinate.Latitude, 3), req.Waypoints[0].Coordinate.Longitude, 
								Math.Round(req.Waypoints[1].Coordinate.Latitude, 3), req.Waypoints[1].Coordinate.Longitude, 
								req.RouteOptions.DateTime, isLocationChanged);
							tryRouteTimes--;
						});
					else
						tryRouteTimes = 0;

					// Once the retry budget is used up, the endpoints are sent swapped.
					// _calcingA2B is unchanged, so the result is stored under the current leg.
					if (tryRouteTimes == 0) // never ran! switch them
						CalcDistance(req.Waypoints[1].Coordinate.Latitude, req.Waypoints[1].Coordinate.Longitude,
						    req.Waypoints[0].Coordinate.Latitude, req.Waypoints[0].Coordinate.Longitude,
                            req.RouteOptions.DateTime, isLocationChanged);
                }
                else
                {
                    ErrorMessage = response.StatusDescription;
                    if (OnDistanceCalcError != null)
                        OnDistanceCalcError(this);
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                if (OnDistanceCalcError != null)
                    OnDistanceCalcError(this);
            }
            
              
        }

        /// <summary>
        /// Stores the distance and line for the leg named by _calcingA2B, then either asks for the
        /// reverse leg or reports completion.
        /// </summary>
        private void ProcessRouteRequest(Response response, bool isLocationChanged)
        {
            try
            {

                // Only the first resource of the first set is used, and it must be a Route.
                Route route = (Route)response.ResourceSets[0].Resources[0];
                SolidColorBrush fillBrush = new SolidColorBrush(Colors.Blue);
                MapPolyline routeLine = new MapPolyline();
                routeLine.Locations = new LocationCollection();
                routeLine.Stroke = fillBrush;
                routeLine.Opacity = 0.5;
                routeLine.StrokeThickness = 8;
                double routeDistance = route.TravelDistance;

                if (_calcingA2B)
                    _AtoBDistance = routeDistance;
                else
                    _BtoADistance = routeDistance;

                foreach(var coordinates in route.RoutePath.Line.Coordinates)
                {
                    // Each coordinate pair is ordered latitude first, then longitude.
                    routeLine.Locations.Add(new Microsoft.Maps.MapControl.WPF.Location(coordinates[0], coordinates[1]));
                }

                if (_calcingA2B)
                    _A2BrouteLine = routeLine;
                else
                    _B2ArouteLine = routeLine;

                if (!_calcingA2B)
                {
                    // Invoke the call back now that we have the answer.
                    if (OnDistanceCalcComplete != null)
                        OnDistanceCalcComplete(this, isLocationChanged);
                }
                else
                {
                    // Trigger a B to A route calculation
                    this._calcingA2B = false;
                    // The reverse leg is sent with no transit time, whatever time the first leg
                    // used.
                    CalcDistance(_toLat, _toLon, _fromLat, _fromLon, null, isLocationChanged);
                }
            }
            catch (Exception e)
            {
                // Invoke the Error stuff
                if (OnDistanceCalcError != null)
                {
                    // ErrorMessage is set only when an error handler is attached.
                    ErrorMessage = e.Message;
                    OnDistanceCalcError(this);
                }
            }
        }

        /// <summary>
        /// Runs the action once when the count is positive, then blocks the calling thread for 500
        /// ms.
        /// </summary>
        private void Retry(int numberOfRetries, Action method)
        {
            if (numberOfRetries > 0)
            {
                method();
                Thread.Sleep(500);
            }
        }

        private int _routedDistanceNormalizaation;
        private bool _calcingA2B;
    }
}
