/*
 * Computes driving distances for trips, for consecutive pairs of run events, or for stored point
 * pairs, sending one route request at a time through the Bing Maps REST toolkit; it can also
 * derive event distances from recorded GPS pings. Each run stores its list, resets the shared
 * cursor _curTripIndex and builds a request for the item at the cursor. The matching async handler
 * awaits the response, writes the distance (or -1 when the call throws), advances the cursor and
 * calls the builder again. When the cursor reaches the end of the list, OnDistanceUpdateComplete
 * fires. All runs share the cursor, so only one run should be in progress at a time.
 */
using BingMapsRESTToolkit;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.Tools
{
    public class TripDistUpdateTool
    {
        /// <summary>
        /// Set by UpdateTripDistances and read by the trip handler, which can also remove entries
        /// from it, so the caller's list may be shortened.
        /// </summary>
        private List<SchTrip> _tripList;
        /// <summary>
        /// Holds the events for the route-based and GPS event runs; a leg's distance is stored on
        /// its later event.
        /// </summary>
        private List<IRunEvent> _eventList;
        /// <summary>
        /// Filled through AddFromToLoc and walked by UpdateDistances, with no two entries joining
        /// the same pair of points in either direction.
        /// </summary>
        private List<LatLongLine> _locList = new List<LatLongLine>();
        /// <summary>
        /// Shared cursor for all three route chains; each handler reads its item at this index and
        /// then increments it.
        /// </summary>
        private int _curTripIndex;
        /// <summary>
        /// Passed to every route request as the Bing Maps key.
        /// </summary>
        private string _mapSessionId;

        public delegate void DistanceUpdateComplete(object sender);

        public event DistanceUpdateComplete OnDistanceUpdateComplete;

        public delegate void StatusChanged(object sender);

        /// <summary>
        /// The status text is passed in the sender argument, so handlers receive a string rather
        /// than this tool.
        /// </summary>
        public event StatusChanged OnStatusChanged;

        /// <summary>
        /// Treats A→B and B→A as the same line and compares coordinates with exact double equality;
        /// for example, adding (1,2)→(3,4) after (3,4)→(1,2) changes nothing.
        /// </summary>
        public void AddFromToLoc(double fromLat, double fromLon, double toLat, double toLon)
        {
            if (
                _locList.Where(
                    x =>
                        x.From.Latitude == fromLat && x.From.Longitude == fromLon && x.To.Latitude == toLat && x.To.Longitude == toLon
                        ||
                        x.From.Latitude == toLat && x.From.Longitude == toLon && x.To.Latitude == fromLat && x.To.Longitude == fromLon
                        ).Count() == 0)
            {
                _locList.Add(new LatLongLine(fromLat, fromLon, toLat, toLon));
            }
        }

        /// <summary>
        /// Uses the same direction-free match as AddFromToLoc and returns null when no line
        /// matches.
        /// </summary>
        public LatLongLine GetLatLongLine(double fromLat, double fromLon, double toLat, double toLon)
        {
            return _locList.Where(
                    x =>
                        x.From.Latitude == fromLat && x.From.Longitude == fromLon && x.To.Latitude == toLat && x.To.Longitude == toLon
                        ||
                        x.From.Latitude == toLat && x.From.Longitude == toLon && x.To.Latitude == fromLat && x.To.Longitude == fromLon
                        )
                    .FirstOrDefault();
        }

        /// <summary>
        /// Exposes the live list itself, so distances written by UpdateDistances are visible
        /// through it.
        /// </summary>
        public List<LatLongLine> LocLineList
        {
            get { return _locList; }
        }

        public TripDistUpdateTool(string mapSessionId)
        {
            _mapSessionId = mapSessionId;
        }

        /// <summary>
        /// Trips whose FundingSource is null are passed over and keep their RoutedDistance; an
        /// empty list completes immediately.
        /// </summary>
        public void UpdateTripDistances(List<SchTrip> tripList)
        {
            _tripList = tripList;
            _curTripIndex = 0;
            UpdateTripDistance(_curTripIndex);
        }

        public void UpdateEventDistances(List<IRunEvent> eventList)
        {
            _eventList = eventList;
            // Starts at 1 because each leg runs from the event before the index to the event at
            // it. A list with one event completes at once, and so does an empty list.
            _curTripIndex = 1;
            UpdateEventDistance(_curTripIndex);
        }

        /// <summary>
        /// Copies the events into a new list of IRunEvent, so the caller's list is not altered, and
        /// then follows the same leg-by-leg chain as the other overload.
        /// </summary>
        public void UpdateEventDistances(List<NSchEventExt> eventList)
        {
            _eventList = new List<IRunEvent>();
            foreach (NSchEventExt sch in eventList)
            {
                _eventList.Add(sch as IRunEvent);
            }
            _curTripIndex = 1;
            UpdateEventDistance(_curTripIndex);
        }

        /// <summary>
        /// Routes every entry in _locList, starting from the first one.
        /// </summary>
        public void UpdateDistances()
        {
            _curTripIndex = 0;
            UpdateDistance(_curTripIndex);
        }

        private void UpdateEventDistance(int idx)
        {
            // Ends the chain once the cursor passes the last event.
            if (idx >= _eventList.Count)
            {
                if (OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _eventList.Count.ToString());
                if (OnDistanceUpdateComplete != null)
                    OnDistanceUpdateComplete(this);
            }
            else
            {
                // Reports at indexes 0, 5, 10 and so on; for example, with 12 events the messages
                // read "1 of 12", "6 of 12" and "11 of 12".
                if (idx % 5 == 0 && OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _eventList.Count.ToString());
                IRunEvent fromEvent;
                IRunEvent toEvent;
                fromEvent = _eventList[idx - 1];
                toEvent = _eventList[idx];
                // Asks for a driving route in miles that minimises tolls, optimising for time with
                // traffic or for distance according to the application setting.
                var routeRequest = new RouteRequest
                {
                    RouteOptions = new RouteOptions
                    {
                        Avoid = new List<AvoidType> { AvoidType.MinimizeTolls },
                        TravelMode = TravelModeType.Driving,
                        DistanceUnits = DistanceUnitType.Miles,
                        Heading = 45,
                        RouteAttributes = new List<RouteAttributeType> { RouteAttributeType.RoutePath },
                        Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.TimeWithTraffic : RouteOptimizationType.Distance
                    },
                    Waypoints = new List<SimpleWaypoint>(),
                    BingMapsKey = _mapSessionId
                };
                routeRequest.Waypoints.Add(new SimpleWaypoint(new Coordinate(fromEvent.EventLocation.Latitude, fromEvent.EventLocation.Longitude)));
                routeRequest.Waypoints.Add(new SimpleWaypoint(new Coordinate(toEvent.EventLocation.Latitude, toEvent.EventLocation.Longitude)));

                ProcessRouteRequest(routeRequest);
            }
        }

        /// <summary>
        /// Reads the event at the cursor before awaiting, which matches the idx passed to
        /// UpdateEventDistance. The next request is built only after this response arrives, so
        /// requests run one after another.
        /// </summary>
        private async void ProcessRouteRequest(BaseRestRequest request)
        {
            //Get the response.
            IRunEvent schEvent = _eventList[_curTripIndex];

            try
            {
                Response routeResponse = await ServiceManager.GetResponseAsync(request);
                // Only the first resource of the first resource set is read. A non-200 status or
                // an empty result leaves Distance unchanged, while an exception sets it to -1.
                if (routeResponse.StatusCode == 200 &&
                    routeResponse.ResourceSets.Count() > 0)
                {
                    Route route = (Route)routeResponse.ResourceSets[0].Resources[0];
                    schEvent.Distance = route.TravelDistance;
                }
            }
            catch
            {
                schEvent.Distance = -1;
            }
            ++_curTripIndex;
            UpdateEventDistance(_curTripIndex);
        }

        /// <summary>
        /// Follows the same pattern as ProcessRouteRequest, but writes to the LatLongLine at the
        /// cursor and continues with UpdateDistance.
        /// </summary>
        private async void ProcessRouteRequestLocLine(BaseRestRequest request)
        {
            //Get the response.
            LatLongLine locLine = _locList[_curTripIndex];
            try
            {
                Response routeResponse = await ServiceManager.GetResponseAsync(request);
                if (routeResponse.StatusCode == 200 &&
                    routeResponse.ResourceSets.Count() > 0)
                {
                    Route route = (Route)routeResponse.ResourceSets[0].Resources[0];
                    locLine.Distance = route.TravelDistance;
                }
            }
            catch
            {
                locLine.Distance = -1.0;
            }
            ++_curTripIndex;
            UpdateDistance(_curTripIndex);
        }

        /// <summary>
        /// Follows the same pattern for trips, and also passes the routed distance to later trips
        /// that run the reverse way.
        /// </summary>
        private async void ProcessRouteRequestTrip(BaseRestRequest request)
        {
            //Get the response.
            SchTrip schTrip = _tripList[_curTripIndex];
            try
            {
                Response routeResponse = await ServiceManager.GetResponseAsync(request);
                if (routeResponse.StatusCode == 200 &&
                    routeResponse.ResourceSets.Count() > 0)
                {
                    Route route = (Route)routeResponse.ResourceSets[0].Resources[0];
                    schTrip.RoutedDistance = route.TravelDistance;
                    // A later trip whose dropoff equals this pickup and whose pickup equals this
                    // dropoff receives the same distance and is removed from the list, so it is
                    // not routed on its own.
                    for (int i = _curTripIndex + 1; i < _tripList.Count; i++)
                    {
                        SchTrip checkTrip = _tripList[i];
                        if (checkTrip.DropoffEvent.EventLocation.Latitude == schTrip.PickupEvent.EventLocation.Latitude &&
                            checkTrip.DropoffEvent.EventLocation.Longitude == schTrip.PickupEvent.EventLocation.Longitude &&
                            checkTrip.PickupEvent.EventLocation.Latitude == schTrip.DropoffEvent.EventLocation.Latitude &&
                            checkTrip.PickupEvent.EventLocation.Longitude == schTrip.DropoffEvent.EventLocation.Longitude)
                        {
                            _tripList[i].RoutedDistance = schTrip.RoutedDistance;
                            _tripList.RemoveAt(i);
                        }
                    }
                }
            }
            catch
            {
                schTrip.RoutedDistance = -1.0;
            }
            ++_curTripIndex;
            UpdateTripDistance(_curTripIndex);
        }

        private void UpdateDistance(int idx)
        {
            // Completes when the cursor equals the count, so an empty _locList completes at once.
            if (idx == _locList.Count)
            {
                if (OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _locList.Count.ToString());
                if (OnDistanceUpdateComplete != null)
                    OnDistanceUpdateComplete(this);
            }
            else
            {
                if (idx % 5 == 0 && OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _locList.Count.ToString());

                LatLongLine locLine;
                locLine = _locList[idx];
                var routeRequest = new RouteRequest
                {
                    RouteOptions = new RouteOptions
                    {
                        Avoid = new List<AvoidType> { AvoidType.MinimizeTolls },
                        TravelMode = TravelModeType.Driving,
                        DistanceUnits = DistanceUnitType.Miles,
                        Heading = 45,
                        RouteAttributes = new List<RouteAttributeType> { RouteAttributeType.RoutePath },
                        Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.TimeWithTraffic : RouteOptimizationType.Distance
                    },
                    Waypoints = new List<SimpleWaypoint>(),
                    BingMapsKey = _mapSessionId
                };
                // Each waypoint carries a fixed label along with its coordinates; the coordinates
                // come from the line's From and To points.
                routeRequest.Waypoints.Add(new SimpleWaypoint
                {
                    Address = "A",
                    Coordinate = new Coordinate
                    {
                        Latitude = locLine.From.Latitude,
                        Longitude = locLine.From.Longitude
                    }
                });

                routeRequest.Waypoints.Add(new SimpleWaypoint
                {
                    Address = "B",
                    Coordinate = new Coordinate
                    {
                        Latitude = locLine.To.Latitude,
                        Longitude = locLine.To.Longitude
                    }
                });
                ProcessRouteRequestLocLine(routeRequest);
            }
        }

        private void UpdateTripDistance(int idx)
        {
            // As in UpdateDistance, the chain ends when the cursor equals the count.
            if (idx == _tripList.Count)
            {
                if (OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _tripList.Count.ToString());
                if (OnDistanceUpdateComplete != null)
                    OnDistanceUpdateComplete(this);
            }
            else
            {
                if (idx % 5 == 0 && OnStatusChanged != null)
                    OnStatusChanged("Verifying distance " + (idx + 1).ToString() + " of " + _tripList.Count.ToString());

                SchTrip trip;
                trip = _tripList[idx];
                // Skips the trip without a request by advancing the cursor and recursing straight
                // into the next index.
                if (trip.FundingSource == null)
                {
                    ++_curTripIndex;
                    UpdateTripDistance(_curTripIndex);
                    return;
                }
                var routeRequest = new RouteRequest
                {
                    RouteOptions = new RouteOptions
                    {
                        Avoid = new List<AvoidType> { AvoidType.MinimizeTolls },
                        TravelMode = TravelModeType.Driving,
                        DistanceUnits = DistanceUnitType.Miles,
                        Heading = 45,
                        RouteAttributes = new List<RouteAttributeType> { RouteAttributeType.RoutePath },
                        Optimize = ((App)Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.TimeWithTraffic : RouteOptimizationType.Distance
                    },
                    Waypoints = new List<SimpleWaypoint>(),
                    BingMapsKey = _mapSessionId
                };
                // The App helper converts the pickup and dropoff events into waypoints.
                routeRequest.Waypoints.Add(((App)Application.Current).SchEventToWaypoint(trip.PickupEvent));
                routeRequest.Waypoints.Add(((App)Application.Current).SchEventToWaypoint(trip.DropoffEvent));
                ProcessRouteRequestTrip(routeRequest);
            }
        }

        /// <summary>
        /// Fetches the vehicle's GPS pings between the ETAs of the first and last events, and the
        /// completion handler turns them into per-leg distances.
        /// </summary>
        internal void UpdateEventDistancesGPS(int vehicleId, List<NSchEventExt> eventList)
        {
            // With two or fewer events, completion fires without any request and _eventList is
            // left unchanged.
            if (eventList.Count <=2)
            {
                if (OnDistanceUpdateComplete != null)
                    OnDistanceUpdateComplete(this);
                return;
            }
            _eventList = new List<IRunEvent>();
            foreach (NSchEventExt sch in eventList)
            {
                _eventList.Add(sch as IRunEvent);
            }
            // The first and last events must have an ETA; .Value throws otherwise.
            DateTime dtStart = eventList[0].ETA.Value;
            DateTime dtEnd = eventList[eventList.Count - 1].ETA.Value;
            // A start in year 1900 keeps its time of day but takes the end's date; for example,
            // 1900-01-01 08:15 with an end of 2020-03-05 17:00 becomes 2020-03-05 08:15.
            if (dtStart.Year == 1900)
                dtStart = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, dtStart.Hour, dtStart.Minute, dtStart.Second);
            Service1Client gpsClient = ((App)Application.Current).GetSVServiceClient();
            // The handler is added each time this method runs on the same client object.
            gpsClient.GetGPSCompleted += gpsClient_GetGPSCompleted;
            gpsClient.GetGPSAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, vehicleId, 0, dtStart.ToString(), dtEnd.ToString());

        }

        void gpsClient_GetGPSCompleted(object sender, GetGPSCompletedEventArgs e)
        {
            // On error or cancellation the loop is skipped, but completion is still raised.
            if (e.Error == null && !e.Cancelled)
            for (int i = 1; i < _eventList.Count; ++i)
            {
                IRunEvent toEvent = _eventList[i];
                IRunEvent fromEvent = _eventList[i - 1];
                // Keeps the pings from the from-event's ETA to the to-event's ETA, sorted by time.
                // A null to-event ETA makes the lifted comparison false, so that leg gets no
                // pings.
                var pings = e.Result.Where(x => x.DateTime >= fromEvent.ETA.Value && x.DateTime <= toEvent.ETA).OrderBy(x => x.DateTime).ToList();
                // A leg with fewer than two pings keeps whatever Distance the event already had.
                if (pings.Count >= 2)
                    _eventList[i].Distance = CalDistance(pings);
            }
            if (OnDistanceUpdateComplete != null)
                OnDistanceUpdateComplete(this);
        }

        /// <summary>
        /// Adds up the straight-segment lengths between consecutive pings and returns the total in
        /// miles.
        /// </summary>
        private double CalDistance(List<GPSPing> pings)
        {
            var idxStart = 0;
            double dist = 0.0;
            GeometricsBLL geo = new GeometricsBLL();
            WorldLine worldLine = new WorldLine(new WorldPoint(0.0, 0.0), new WorldPoint(0.0, 0.0));
            if (pings.Count > 1)
            {
                for (int i = idxStart; i < pings.Count - 1; ++i)
                {
                    worldLine.A = geo.ToWorld(pings[i].Latitude, pings[i].Longitude);
                    worldLine.B = geo.ToWorld(new NLocation(pings[i + 1].Latitude, pings[i + 1].Longitude));
                    var newDist = worldLine.DistanceInMeters();
                    // Drops any single segment longer than 3600 metres from the total.
                    if (newDist <= 3600)
                    {
                        dist = dist + newDist;
                    }
                }
            }
            // Converts metres to miles; for example, segments of 500, 4000 and 1109.34 m add up to
            // 1609.34 m, which gives 1.0 mile.
            return dist / 1609.34;
        }

    }
}
