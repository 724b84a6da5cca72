/*
 * Fills a run's TravelTimes with the driving time of each leg that ends at one of its events, and
 * sets that event's Distance. It does this by sending the run's non-canceled events as waypoints
 * to the Bing Maps route service. GetTravelTimesUseRoute is the public entry point: it stores the
 * run and the same-day flag in fields and clears the shared leg map, which the batching loop fills
 * and ProcessRouteRequest reads. Waypoints go out in batches of 25, and each later batch starts at
 * the previous batch's last point so no leg is lost. Same-day runs that have pulled out and have a
 * last ping also route through the vehicle's current position.
 */
using BingMapsRESTToolkit;
using CymeVel.Model;
using DaltaLio.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CymeVel.Tools
{
    public class TravelTimeTool
    {
        #region private vars

        private bool _isSameDay;

        private string _bingMapKey;

        private SchRun _schRun;

        /// <summary>
        /// Maps a leg index within the current batch to the event that ends the leg. A null entry
        /// marks a leg ending at the vehicle position, for which no time is stored.
        /// </summary>
        private Dictionary<int, CymeVel.Model.SchEvent> _routeLegDictionary = new Dictionary<int, CymeVel.Model.SchEvent>();

        #endregion private vars

        #region constructor

        public TravelTimeTool(string bingMapKey)
        {
            _bingMapKey = bingMapKey;
        }

        #endregion constructor

        /// <summary>
        /// Resets TravelTimes and the leg map before routing, so each call starts empty. Calls on
        /// one instance should not overlap because they share these fields.
        /// </summary>
        public async Task GetTravelTimesUseRoute(SchRun run, bool isSameDay)
        {
            _isSameDay = isSameDay;

            _schRun = run;
            _schRun.TravelTimes = new Dictionary<int, TimeSpan>();
            _routeLegDictionary.Clear();

            await GetBingTravelTimeUseRoute();
        }


        private async Task GetBingTravelTimeUseRoute()
        {
            RouteRequest routeRequest = new RouteRequest()
            {
                RouteOptions = new RouteOptions()
                {
                    Avoid = new List<AvoidType>() { AvoidType.MinimizeTolls },
                    TravelMode = TravelModeType.Driving,
                    DistanceUnits = DistanceUnitType.Miles,
                    Heading = 45,
                    RouteAttributes = new List<RouteAttributeType> { RouteAttributeType.ExcludeItinerary }
                },

                Waypoints = new List<SimpleWaypoint>(),
                BingMapsKey = _bingMapKey
            };

            if (!_isSameDay)
            {
                // use the application setting to choose between time and distance
                routeRequest.RouteOptions.Optimize = ((App)System.Windows.Application.Current).UseTimeForRouteCalc ? RouteOptimizationType.Time : RouteOptimizationType.Distance;
            }
            else
            {
                // If its the same day, optimize for time using current traffic.
                routeRequest.RouteOptions.Optimize = RouteOptimizationType.TimeWithTraffic;
            }

            // Check if we need to add the vehicle current location as a waypoint.
            // Doing this allows us to get valid ETA estimates if we plan to show them to clients

            bool addVehicleLocationAsWaypoint = false;
            // The vehicle position is inserted at most once, in front of the first event that has
            // not been performed.
            bool haveAddedVehicleLocationAsWaypoint = false;
            if (_isSameDay)
                if (_schRun.PulloutDateTime.HasValue && _schRun.LastPing != null)
                    addVehicleLocationAsWaypoint = true;

            int legCount = 0;

            // Example: events A, B, C, with A performed and a ping at V, give waypoints A, V, B, C
            // and the leg map 0→null, 1→B, 2→C.
            for (int i = 0; i < _schRun.Events.Count; ++i)
            {
                SchEvent se = (SchEvent)_schRun.Events[i];

                if (se.IsCanceled)
                    continue;

                // add current vehicle location as the first waypoint, if needed
                if (!se.PerformDateTime.HasValue && addVehicleLocationAsWaypoint && !haveAddedVehicleLocationAsWaypoint)
                {
                    SimpleWaypoint swp = new SimpleWaypoint();
                    swp.Coordinate = new Coordinate()
                    {
                        Latitude = _schRun.LastPing.Latitude,
                        Longitude = _schRun.LastPing.Longitude
                    };

                    routeRequest.Waypoints.Add(swp);

                    // No leg exists until there is a second waypoint, so a vehicle point added
                    // first gets no entry.
                    if (routeRequest.Waypoints.Count > 1)
                        _routeLegDictionary.Add(legCount++, null);

                    haveAddedVehicleLocationAsWaypoint = true;

                    // Reaching 25 waypoints sends a request. The batch then restarts with this
                    // point as its first waypoint and leg indices from zero, matching the legs the
                    // next response returns.
                    if (routeRequest.Waypoints.Count == 25)
                    {
                        await ProcessRouteRequest(routeRequest);
                        routeRequest.Waypoints.Clear();
                        routeRequest.Waypoints.Add(swp);   // keep last point as first
                        legCount = 0;
                        _routeLegDictionary.Clear();
                    }
                }

                routeRequest.Waypoints.Add(((App)System.Windows.Application.Current).SchEventToWaypoint(se));

                if (routeRequest.Waypoints.Count > 1) // skip for the first event
                    _routeLegDictionary.Add(legCount++, se);

                if (routeRequest.Waypoints.Count == 25)
                {
                    await ProcessRouteRequest(routeRequest);
                    routeRequest.Waypoints.Clear();
                    routeRequest.Waypoints.Add(((App)System.Windows.Application.Current).SchEventToWaypoint(se));   // keep last point as first
                    legCount = 0;
                    _routeLegDictionary.Clear();
                }
            }

            // Process remaining waypoints
            if (routeRequest.Waypoints.Count > 1 && _schRun.Events.Count > 2)
                await ProcessRouteRequest(routeRequest);
        }

        /// <summary>
        /// Reads only the first resource of the first set as a route and matches its legs by index
        /// against the leg map. A non-200 status or an empty list of resource sets records nothing.
        /// A repeated ServiceId makes the Add throw ArgumentException.
        /// </summary>
        private async Task ProcessRouteRequest(BaseRestRequest request)
        {
            Response r = await BingMapsRESTToolkit.ServiceManager.GetResponseAsync(request);
            if (r.StatusCode == 200 && r.ResourceSets.Count() > 0)
            {
                Route route = (Route)r.ResourceSets[0].Resources[0];
                for (int i = 0; i < route.RouteLegs.Count(); i++)
                {
                    RouteLeg rl = route.RouteLegs[i];

                    CymeVel.Model.SchEvent se = _routeLegDictionary[i];
                    if (se != null)
                    {
                        // TravelDuration is in seconds, so 754 becomes 12 minutes 34 seconds.
                        // TravelDistance is in miles because of the request's distance units.
                        TimeSpan ts = TimeSpan.FromSeconds(rl.TravelDuration);
                        se.Distance = rl.TravelDistance;
                        _schRun.TravelTimes.Add(se.ServiceId, ts);
                    }
                }
            }
        }        
    }
}
