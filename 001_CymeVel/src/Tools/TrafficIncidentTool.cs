/*
 * Collects traffic incidents along scheduled runs from the Bing Maps REST service and builds route
 * geometry for drawing. A run's events become waypoints, and the waypoints are wrapped in a
 * bounding box. A box no wider than 500 km is sent as one Traffic/Incidents query. A larger box is
 * split per run: each run gets its own box query, or, if that box is still too large, a
 * Routes/Driving query sent in 25-waypoint chunks, with the route warnings read as incidents.
 * Every request rebuilds the map key from the "MapCredentials" application resource and the base
 * URI from the "BingRestUri" app setting, so Application.Current must be available when these
 * methods run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using CymeVel.Model;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Maps.MapControl.WPF;
using System.Configuration;
using System.Windows;
using System.Text.RegularExpressions;
using SVModel;
using SchAlgoLib.Model;

namespace CymeVel.Tools
{
    /// <summary>
    /// Keeps no fields, so each call is independent and every request is rebuilt from
    /// configuration.
    /// </summary>
    class TrafficIncidentTool
    {

        //This method attempts to make this process faster by going around a single run and
        // getting only the necessary traffic incidents by creating bounding boxes for the run.
        public List<Incident> GetTrafficIncidentsForRunCollection(ObservableCollection<SchRun> runs)
        {
            List<Incident> incidents = new List<Incident>();

            // Get the waypoints for all of the runs and try to see what size bounding box they are
            // making. If the bounding box created by the waypoints is within a reasonable size, we
            // should be able to just do one request, else we have to break it up and send several
            // smaller requests.
            List<Waypoint> waypoints = new List<Waypoint>();
            // Runs with two or fewer events add no waypoints here, because GetWaypointsForRun
            // returns an empty list for them.
            foreach (SchRun run in runs)
            {
                List<Waypoint> pointsInRun = this.GetWaypointsForRun(run);
                waypoints.AddRange(pointsInRun);
            }

            BoundingBox runBoundingBox = BoundingBox.CreateBoundingBoxFromWaypoints(waypoints);
            // When all runs together span more than 500 km, each run is queried on its own.
            // Incidents from overlapping runs can then be added once per run.
            if (this.BoundingBoxExceedsLimit(runBoundingBox))
            {
                foreach (SchRun run in runs)
                {
                    List<Waypoint> runWaypoints = this.GetWaypointsForRun(run);
                    // A run without usable waypoints is skipped, so no box or request is built for
                    // it.
                    if (runWaypoints.Count == 0)
                    {
                        continue;
                    }
                    BoundingBox currentRun = BoundingBox.CreateBoundingBoxFromWaypoints(runWaypoints);
                    // A single run that still exceeds the limit falls back to route-based queries,
                    // which have no area limit but are limited in waypoints.
                    if (this.BoundingBoxExceedsLimit(currentRun))
                    {
                        incidents.AddRange(this.GetIncidentsForRoute(run));
                    }
                    else
                    {
                        incidents.AddRange(this.GetIncidentsInBoundingBox(currentRun));
                    }
                }

            }
            else
            {
                // A single box query covers every run. If no waypoints were collected,
                // GetIncidentsByWaypoints returns an empty list without sending a request.
                incidents = this.GetIncidentsByWaypoints(waypoints);
            }

            return incidents;
        }

        /// <summary>
        /// Sends one box query for a single run with no size check, so the caller must keep the run
        /// within the 500 km limit. A run with two or fewer events yields an empty list.
        /// </summary>
        public List<Incident> GetIncidentsForRun(SchRun run)
        {
            List<Incident> incidents = new List<Incident>();
            if (run.Events.Count > 2)
            {
                incidents.AddRange(this.GetIncidentsByWaypoints(this.GetWaypointsForRun(run)));
            }

            return incidents;
        }

        /// <summary>
        /// This method gets the points to draw a line between two points.
        /// </summary>
        public LocationCollection GetPointsForDrawLine(Waypoint startPoint, Waypoint endPoint)
        {
            LocationCollection LocationCollecton = new LocationCollection();
            string key = ((ApplicationIdCredentialsProvider)Application.Current.Resources
                ["MapCredentials"]).ApplicationId;
            Uri uri;

            try
            {
                // A missing setting makes the AppSettings indexer return null, so ToString throws.
                // That error, like a malformed URI, is rethrown as a plain Exception carrying the
                // original message.
                uri = new Uri(ConfigurationManager.AppSettings["BingRestUri"].ToString());
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Unable to get BingRestUri configuration setting: {0}", e.Message));
            }

            // The invariant culture keeps a dot as the decimal separator, e.g. 47.6 rather than
            // 47,6, which the query string needs.
            string wayPointsUrl = string.Format(CultureInfo.InvariantCulture, "Routes/Driving?wp.0={0},{1}&wp.1={2},{3}", 
                startPoint.Lat,
                startPoint.Lon,
                endPoint.Lat,
                endPoint.Lon);
            // routePathOutput=Points asks the service to return the route geometry as a list of
            // coordinates.
            string format = string.Format("{0}&avoid=minimizeTolls&routeAttributes=routePath&routePathOutput=Points&key={1}", wayPointsUrl, key);
            dynamic results = RestServiceTool.Create().Get<Object>(uri, format);

            if (results != null)
            {
                // Only the first route of the first resource set is used.
                dynamic coords = results.resourceSets[0].resources[0].routePath.line.coordinates;
                foreach (var coord in coords)
                {
                    // Each coordinate prints as a bracketed array with whitespace, e.g. "[ 47.61,
                    // -122.33 ]". The regex keeps only digits, slash, dot, comma and minus,
                    // leaving "47.61,-122.33" to split into latitude and longitude.
                    string gfg = Regex.Replace(coord.ToString(), @"[^0-9/.,-]+", "");
                    string[] cords = gfg.Split(',');
                    Double lat = Double.Parse(cords[0], CultureInfo.InvariantCulture);
                    Double lon = Double.Parse(cords[1], CultureInfo.InvariantCulture);
                    LocationCollecton.Add(new Location(lat, lon));
                }
            }

            return LocationCollecton;
        }

        public List<Incident> GetIncidentsForRoute(SchRun run)
        {
            List<Incident> incidents = new List<Incident>();
            // The list is freshly built by GetWaypointsForRun, so trimming it below does not
            // change the run.
            List<Waypoint> waypoints = this.GetWaypointsForRun(run);
            // Each chunk of 25 starts at the last waypoint of the previous chunk. For 50 waypoints
            // the loop first sends indices 0–24, then 24–48, which leaves 48–49 for the final
            // request: three requests in all.
            if (waypoints.Count > 25)
            {
                while (waypoints.Count > 25)
                {
                    List<Waypoint> portion = waypoints.GetRange(0, 25);
                    waypoints.RemoveRange(0, 24); // Counterintuitive, but it needs to overlap for accuracy.
                    incidents.AddRange(this.GetIncidentsAlongRoute(portion));
                }

                if (waypoints.Count > 0)
                {
                    incidents.AddRange(this.GetIncidentsAlongRoute(waypoints));
                }
            }
            else
            {
                incidents.AddRange(this.GetIncidentsAlongRoute(waypoints));
            }
            return incidents;
        }

        /// <summary>
        /// Keeps event order, so the waypoints follow the run's sequence.
        /// </summary>
        private List<Waypoint> GetWaypointsForRun(SchRun run)
        {
            List<Waypoint> waypoints = new List<Waypoint>();
            if (run.Events.Count > 2)
            {
                foreach (SchEvent e in run.Events)
                {
                    // Events whose latitude or longitude is exactly zero are left out.
                    if (e.EventLocation.Latitude != 0 && e.EventLocation.Longitude != 0)
                    {
                        Waypoint newWaypoint = new Waypoint(e.EventLocation.Latitude, e.EventLocation.Longitude);
                        waypoints.Add(newWaypoint);
                    }
                }
            }

            return waypoints;
        }

        /// <summary>
        /// The maximum size allowable with the Traffic/Incidents endpoint in Bing Maps REST Service is
        /// 500km, see below:
        /// https://msdn.microsoft.com/en-us/library/hh441726.aspx
        /// </summary>
        private Boolean BoundingBoxExceedsLimit(BoundingBox boundingBox)
        {
            // Measures from the box's north-east corner to its south-west corner, i.e. along the
            // diagonal, in meters converted to kilometres.
            WorldLine distanceBox = new WorldLine(new WorldPoint(), new WorldPoint());
            GeometricsBLL geometricsBLL = new GeometricsBLL();
            distanceBox.A = geometricsBLL.ToWorld(boundingBox.NorthEast.Lat, boundingBox.NorthEast.Lon);
            distanceBox.B = geometricsBLL.ToWorld(boundingBox.SouthWest.Lat, boundingBox.SouthWest.Lon);

            Double distanceInKM = distanceBox.OrthogonalDistanceInMeters() / 1000;
            // Exactly 500 km still counts as within the limit.
            if (distanceInKM > 500)
            {
                return true;
            }
            return false;
        }

        private List<Incident> GetIncidentsInBoundingBox(BoundingBox boundingBox)
        {
            List<Incident> incidents = new List<Incident>();
            string key = ((ApplicationIdCredentialsProvider)Application.Current.Resources["MapCredentials"]).ApplicationId;
            Uri uri;

            try
            {
                uri = new Uri(ConfigurationManager.AppSettings["BingRestUri"].ToString());
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Unable to get BingRestUri configuration setting: {0}", e.Message));
            }

            // The path lists south latitude, west longitude, north latitude and east longitude in
            // that order. The severity filter requests only levels 2, 3 and 4.
            string format = string.Format(CultureInfo.InvariantCulture, "Traffic/Incidents/{0},{1},{2},{3}?severity=2,3,4&key={4}",
                boundingBox.SouthWest.Lat,
                boundingBox.SouthWest.Lon,
                boundingBox.NorthEast.Lat,
                boundingBox.NorthEast.Lon,
                key);
            dynamic results = RestServiceTool.Create().Get<Object>(uri, format);

            if (results != null)
            {
                // Severity and type codes are cast straight to the Incident enums, so the enum
                // values must match the service's numeric codes. The Waypoint string constructor
                // parses the printed coordinate arrays.
                foreach (var trafficIncident in results.resourceSets[0].resources)
                {
                    Waypoint startPoint = new Waypoint(trafficIncident.point.coordinates.ToString());
                    Waypoint endPoint = new Waypoint(trafficIncident.toPoint.coordinates.ToString());
                    Incident.SeverityLevelEnum severityLevel = (Incident.SeverityLevelEnum)Int32.Parse(trafficIncident.severity.ToString());
                    Incident newIncident = new Incident(startPoint, endPoint, trafficIncident.description.ToString(), severityLevel);
                    newIncident.SetIncidentType((Incident.IncidentTypeEnum)Int32.Parse(trafficIncident.type.ToString()));
                    // start, end and roadClosed are optional and are set only when present.
                    // DateTime.Parse uses the current culture.
                    if (trafficIncident.start!=null)
                    {               
                        newIncident.SetStartDateTime(DateTime.Parse(trafficIncident.start.ToString()));
                    }
                    if (trafficIncident.end != null)
                    {
                        newIncident.SetEndDateTime(DateTime.Parse(trafficIncident.end.ToString()));
                    }

                    if (trafficIncident.roadClosed != null)
                    {
                        newIncident.SetRoadClosure(bool.Parse(trafficIncident.roadClosed.ToString()));
                    }

                    // Every non-digit is stripped before Int64.Parse. An id with no digits throws
                    // FormatException, and one above Int64.MaxValue throws OverflowException,
                    // which ends the whole call.
                    string gfg = Regex.Replace(trafficIncident.incidentId.ToString(), @"[^0-9]", "");
                    newIncident.SetIncidentId(Int64.Parse(gfg));
                    incidents.Add(newIncident);
                }
            }

            return incidents;
        }

        private List<Incident> GetIncidentsByWaypoints(List<Waypoint> waypoints)
        {
            List<Incident> incidents = new List<Incident>();
            if (waypoints.Count > 0)
            {
                BoundingBox runBoundingBox = BoundingBox.CreateBoundingBoxFromWaypoints(waypoints);
                incidents = this.GetIncidentsInBoundingBox(runBoundingBox);
            }
            return incidents;
        }

        /// <summary>
        /// Sends all the given waypoints as one driving route and turns the warnings on its
        /// itinerary items, across all legs of the first route, into incidents.
        /// </summary>
        private List<Incident> GetIncidentsAlongRoute(List<Waypoint> waypoints)
        {
            string key = ((ApplicationIdCredentialsProvider)Application.Current.Resources
                ["MapCredentials"]).ApplicationId;
            Uri uri;

            try
            {
                uri = new Uri(ConfigurationManager.AppSettings["BingRestUri"].ToString());
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Unable to get BingRestUri configuration setting: {0}", e.Message));
            }

            string format = string.Empty;
            List<Incident> incidents = new List<Incident>();
            int wayPointIndex = 0;

            string wayPointsUrl = string.Empty;
            foreach (var waypoint in waypoints)
            {
                // Each parameter ends with "&", so the avoid parameter can follow directly. Two
                // waypoints give "wp.0=a,b&wp.1=c,d&avoid=…".
                wayPointsUrl += string.Format(CultureInfo.InvariantCulture, "wp.{0}={1},{2}&", wayPointIndex++, waypoint.Lat, waypoint.Lon);
            }
            format = string.Format("Routes/Driving?{0}avoid=minimizeTolls&routeAttributes=routePath&routePathOutput=Points&key={1}", wayPointsUrl, key);

            dynamic results = RestServiceTool.Create().Get<Object>(uri, format);

            if (results != null)
            {
                foreach (var leg in results.resourceSets[0].resources[0].routeLegs)
                {
                    foreach (var item in leg.itineraryItems)
                    {
                        if (item.warnings != null)
                        {
                            foreach (var warning in item.warnings)
                            {
                                // The dynamic severity is converted to the enum. Warnings whose
                                // severity equals the enum's default value are skipped.
                                Incident.SeverityLevelEnum tempServerityLevelEnum = warning.severity;
                                if (tempServerityLevelEnum != default(Incident.SeverityLevelEnum))
                                {
                                    Waypoint startPoint = new Waypoint(warning.origin.ToString());
                                    Waypoint endPoint = new Waypoint(warning.to.ToString());
                                    Incident newIncident = new Incident(startPoint, endPoint, warning.text.ToString(), tempServerityLevelEnum);
                                    if (warning.startTime != null)
                                    {
                                        // Reads the DateTime member of the time value and parses
                                        // its text form.
                                        newIncident.SetStartDateTime(DateTime.Parse(warning.startTime.DateTime.ToString()));
                                    }
                                    if (warning.endTime != null)
                                    {
                                        newIncident.SetEndDateTime(DateTime.Parse(warning.endTime.DateTime.ToString()));
                                    }

                                    // Route warnings are always recorded with type Unknown and
                                    // never set an id or road closure, unlike box-query incidents.
                                    newIncident.SetIncidentType(Incident.IncidentTypeEnum.Unknown);
                                    incidents.Add(newIncident);
                                }
                            }
                        }
                    }
                }
            }

            return incidents;
        }
    }
}
