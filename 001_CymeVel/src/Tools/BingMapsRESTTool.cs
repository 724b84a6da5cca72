/*
 * Wraps Bing Maps REST calls for three jobs: one route's duration and path, geocoding an address
 * line into an NAddressLocation, and per-service travel times for a run. Route and run results
 * arrive later through WebClient completion callbacks and are announced by the OnRouteCalculated
 * and OnTravelTimesForRunCalculated events. For a run, GetTravelTimesForRun builds a queue of legs
 * in _fromToLocs and starts the first one. Each response (or a zero-time shortcut) records the
 * head leg in TravelTimeForRun, removes it and starts the next, so only one request is ever in
 * flight. Both collections are replaced by each GetTravelTimesForRun call.
 */
using BingMapsRESTToolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using SchAlgoLib.Model;
using System.Configuration;
using System.Windows;
using System.Web;
using Location = Microsoft.Maps.MapControl.WPF.Location;

namespace CymeVel.Tools
{
    class BingMapsRESTTool
    {
        /// <summary>
        /// Pending legs of the current run; element [0] is always the leg being requested, and it
        /// is removed only after its time has been recorded.
        /// </summary>
        private List<FromToLoc> _fromToLocs;

        // Define a custom event type
        public delegate void RouteCalculated(object sender);
        /// <summary>
        /// Raised by RouteResponse(Response) only after TravelDurationSeconds and Coordinates have
        /// both been set from an OK response.
        /// </summary>
        public event RouteCalculated OnRouteCalculated;

        public delegate void TravelTimesForRunCalculated(object sender);
        /// <summary>
        /// Raised once the leg queue empties, immediately when the run yields no legs, and also
        /// early when a response is missing, not OK or cannot be read, so TravelTimeForRun may then
        /// hold only some legs.
        /// </summary>
        public event TravelTimesForRunCalculated OnTravelTimesForRunCalculated;

        /// <summary>
        /// Keyed by the ServiceId of the event each leg ends at; Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        public Dictionary<int, TimeSpan> TravelTimeForRun { get; set; }
        public double TravelDurationSeconds { get; set; }

        /// <summary>
        /// Route path points from RoutePath.Line.Coordinates, each inner array being one coordinate
        /// pair as returned by the service.
        /// </summary>
        public double[][] Coordinates { get; set; }

/*
        http://msdn.microsoft.com/en-us/library/gg650385.aspx

        REST SERVICES - ROUTES - 
        HTTP method:
        GET

        Request URL:
        http://dev.virtualearth.net/REST/v1/Routes?key={BingMapsKey}

        http://dev.virtualearth.net/REST/v1/Routes?wp.0=38.960811,-76.54305&wp.1=38.965298,-77.080020&rpo=Points&key={BingMapsKey}
*/

/*
        http://msdn.microsoft.com/en-us/library/ff701713.aspx
        REST SERVICES - LOCATIONS - Query 
        http://dev.virtualearth.net/REST/v1/Locations/{query}?includeNeighborhood={includeNeighborhood}&include={include}&maxResults={maxResults}&key={BingMapsKey}
        http://dev.virtualearth.net/REST/v1/Locations/47.64054,-12.126?key={BingMapsKey}
*/

        public void CalcRoutesUseBingREST(Location fromLoc, Location toLoc)
        {
            // Waypoints are sent as "lat,long" from double.ToString(), traffic-optimized for
            // today's short date; ra=excludeItinerary,routePath asks for the path points that
            // RouteResponse stores in Coordinates.
            Uri uri = new Uri(ConfigurationManager.AppSettings["BingRestUri"] + "Routes?wp.0=" + fromLoc.Latitude.ToString() +
                "," + fromLoc.Longitude.ToString() + "&wp.1=" + toLoc.Latitude.ToString() + "," + toLoc.Longitude.ToString() +
                "&optmz=timeWithTraffic&dateTime=" + DateTime.Today.ToShortDateString() + "&ra=excludeItinerary,routePath&distanceUnit=mile&key=" +
                ((ApplicationIdCredentialsProvider)Application.Current.Resources["MapCredentials"]).ApplicationId);
            // The method group binds to the RouteResponse(Response) overload as the callback; this
            // call returns at once and the result comes later through OnRouteCalculated.
            RouteResponse(uri, RouteResponse);
        }

        /*
         * Check types in watch window
         * from https://learn.microsoft.com/en-us/bingmaps/rest-services/examples/geocode-address
         * GET https://dev.virtualearth.net/REST/v1/Locations/2219 London Road,Duluth,MN,55812?includeNeighborhood=true&maxResults=1&key={BingMapsKey}

        {
          "authenticationResultCode": "ValidCredentials",
          "brandLogoUri": "http://dev.virtualearth.net/Branding/logo_powered_by.png",
          "copyright": "Copyright © 2024 Microsoft and its suppliers. All rights reserved. This API cannot be accessed and the content and any results may not be used, reproduced or transmitted in any manner without express written permission from Microsoft Corporation.",
          "resourceSets": [
            {
              "estimatedTotal": 1,
              "resources": [
                {
                  "__type": "Location:http://schemas.microsoft.com/search/local/ws/rest/v1", "point": {
                    "type": "Point",
                    "coordinates": [
                      46.77118,
                      -92.11932
                    ]}, "address": {
                      "addressLine": "2219 London Rd",
                      "neighborhood": "Hillside",
                      "adminDistrict": "MN",
                      "adminDistrict2": "St. Louis County",
                      "countryRegion": "United States",
                      "formattedAddress": "2219 London Rd, Duluth, MN 55812",
                      "locality": "Duluth",
                      "postalCode": "55812"}
                }
              ]
            }
          ],
          "statusCode": 200,
          "statusDescription": "OK",
          "traceId": "961b991fc1e045f399fd1c983db484e7|MWH00002C3|7.7.2.1208|MWH000028H, MWH000027E"
        }
        */

        // NOTE 20200630 BEWARE There was an issue when more than one address created the API issue, returned 2 results
        public NAddressLocation GetAddressByQuery(string completeAddressLine)
        {
            NAddressLocation nAddressLocation = new NAddressLocation();
            Uri uri;

            try
            {
                // A missing setting makes ToString() throw and a malformed value makes the Uri
                // constructor throw; either is rethrown with the original message.
                uri = new Uri(ConfigurationManager.AppSettings["BingLocationsUri"].ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Unable to get BingLocationsUri configuration setting: {0}", ex.Message));
            }

            // Replace collapses each pair of spaces once, so three spaces become two; the result
            // is URL-encoded and used as the Locations path segment, followed by the query string
            // and key.
            var resource = HttpUtility.UrlEncode(completeAddressLine.Replace("  ", " ")) + "?includeNeighborhood=true&maxResults=5&key=" +
    ((ApplicationIdCredentialsProvider)Application.Current.Resources["MapCredentials"]).ApplicationId;

            // The response is dynamic, so every member and index access below is bound at runtime
            // and throws if the field is absent or an array is empty.
            dynamic response = RestServiceTool.Create().Get<object>(uri, resource);

            if (response != null)
            {
                // Only the first resource of the first set is read, although up to five matches
                // are requested.
                nAddressLocation.Address = response.resourceSets[0].resources[0].address.addressLine;
                nAddressLocation.City = response.resourceSets[0].resources[0].address.locality;
                nAddressLocation.State = response.resourceSets[0].resources[0].address.adminDistrict;
                nAddressLocation.Zip = response.resourceSets[0].resources[0].address.postalCode;
                // coordinates[0] is latitude and coordinates[1] longitude, matching the order in
                // the sample response above.
                nAddressLocation.Latitude = response.resourceSets[0].resources[0].geocodePoints[0].coordinates[0];
                nAddressLocation.Longitude = response.resourceSets[0].resources[0].geocodePoints[0].coordinates[1];
            }
            else
            {
                return null;
            }

            return nAddressLocation;
        }

        /// <summary>
        /// Same result as GetAddressByQuery, but through the toolkit's GeocodeRequest and
        /// ServiceManager rather than a hand-built URI.
        /// </summary>
        public async Task<NAddressLocation> GetAddressByQueryAsync(string completeAddressLine)
        {
            NAddressLocation nAddressLocation = new NAddressLocation();

            var myGeocodeRequest = new GeocodeRequest()
            {
                Query = completeAddressLine,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5
            };

            myGeocodeRequest.BingMapsKey = ((ApplicationIdCredentialsProvider)Application.Current.Resources["MapCredentials"]).ApplicationId;

            var myResponse = await ServiceManager.GetResponseAsync(myGeocodeRequest);

            // On a status other than 200 no branch returns null, so the caller gets an
            // NAddressLocation with all fields left at their defaults.
            if (myResponse.StatusCode == 200)
            {
                // Only an unambiguous answer is accepted: exactly one resource set holding exactly
                // one resource; zero or several matches return null.
                if (myResponse.ResourceSets.Count() == 1 && myResponse.ResourceSets[0].Resources.Count() == 1)
                {
                    BingMapsRESTToolkit.Location location = (BingMapsRESTToolkit.Location)myResponse.ResourceSets[0].Resources[0];
                    nAddressLocation.Address = location.Address.AddressLine;
                    nAddressLocation.City = location.Address.Locality;
                    nAddressLocation.State = location.Address.AdminDistrict;
                    nAddressLocation.Zip = location.Address.PostalCode;
                    nAddressLocation.Latitude = location.GeocodePoints[0].Coordinates[0];
                    nAddressLocation.Longitude = location.GeocodePoints[0].Coordinates[1];
                }
                else
                {
                    return null;
                }
            }

            return nAddressLocation;
        }

        /// <summary>
        /// Requests one leg of the run queue; it is always called with the fields of
        /// _fromToLocs[0], so the recording code can take the ServiceId from there.
        /// </summary>
        private void CalcTravelTime(Location fromLoc, Location toLoc, DateTime myDateTime)
        {
            // A latitude of exactly 0.0 on either end is treated as having no location; longitudes
            // are not checked.
            if (fromLoc.Latitude != 0.0 && toLoc.Latitude != 0.0)
            {
                // Unlike CalcRoutesUseBingREST, dateTime carries only the short time string, and
                // ra=routeSummariesOnly asks for the summary without a path.
                Uri uri = new Uri(ConfigurationManager.AppSettings["BingRestUri"] + "Routes?wp.0=" + fromLoc.Latitude.ToString() +
                    "," + fromLoc.Longitude.ToString() + "&wp.1=" + toLoc.Latitude.ToString() + "," + toLoc.Longitude.ToString() +
                    "&optmz=timeWithTraffic&dateTime=" + myDateTime.ToShortTimeString() + "&ra=routeSummariesOnly&distanceUnit=mile&key=" +
                    ((ApplicationIdCredentialsProvider)Application.Current.Resources["MapCredentials"]).ApplicationId);
                // CalcTimeResponse(Response) continues the chain when the download completes.
                CalcTimeResponse(uri, CalcTimeResponse);
            }
            else
            {
                // A leg without coordinates is recorded as zero seconds and the queue advances
                // synchronously, recursing into the next leg.
                TravelTimeForRun.Add(_fromToLocs[0].ServiceId, TimeSpan.FromSeconds(0));
                _fromToLocs.RemoveAt(0);
                if (_fromToLocs.Count == 0)
                {
                    // All done
                    if (OnTravelTimesForRunCalculated != null)
                    {
                        OnTravelTimesForRunCalculated(this);
                    }
                }
                else
                {
                    CalcTravelTime(_fromToLocs[0].FromLoc, _fromToLocs[0].ToLoc, _fromToLocs[0].DateTime);
                }
            }
        }

        private void RouteResponse(Response myResponse)
        {
            // A null response reaching this point would throw here, outside the try block.
            if (myResponse.StatusDescription.ToUpper() == "OK")
            {
                // Any failure reading the route, such as an empty resource set or a missing path,
                // is swallowed and OnRouteCalculated is not raised.
                try
                {
                    TravelDurationSeconds = ((Route)myResponse.ResourceSets[0].Resources[0]).TravelDuration;
                    Coordinates = ((Route)myResponse.ResourceSets[0].Resources[0]).RoutePath.Line.Coordinates;
                    if (OnRouteCalculated != null)
                    {
                        OnRouteCalculated(this);
                    }
                }
                catch
                {
                }
            }
        }

        private void RouteResponse(Uri uri, Action<Response> callback)
        {
            // A new WebClient per request; OpenReadAsync returns immediately and the handler
            // deserializes the JSON stream into the toolkit's Response type.
            var webClient = new WebClient();
            webClient.OpenReadCompleted += (o, a) =>
            {
                // On a download error the callback is not invoked at all, so no event follows.
                if (callback != null && a.Error == null)
                {
                    callback(new DataContractJsonSerializer(typeof(Response)).ReadObject(a.Result) as Response);
                }
            };
            webClient.OpenReadAsync(uri);
        }

        private void CalcTimeResponse(Uri uri, Action<Response> callback)
        {
            try
            {
                var webClient = new WebClient();
                webClient.OpenReadCompleted += (o, a) =>
                {
                    if (callback != null)
                    {
                        // Unlike RouteResponse, a download error still invokes the callback with
                        // null, so CalcTimeResponse(Response) can end the run and raise its event.
                        callback(a.Error == null ? new DataContractJsonSerializer(typeof(Response)).ReadObject(a.Result) as Response : null);
                    }
                };
                webClient.OpenReadAsync(uri);
            }
            catch (Exception)
            {
            }
        }

        private void CalcTimeResponse(Response myResponse)
        {
            if (myResponse != null && myResponse.StatusDescription.ToUpper() == "OK")
            {
                try
                {
                    // Records the head leg's duration in seconds, then removes that leg before
                    // deciding whether to continue or finish.
                    TravelTimeForRun.Add(_fromToLocs[0].ServiceId, TimeSpan.FromSeconds(((Route)myResponse.ResourceSets[0].Resources[0]).TravelDuration));
                    _fromToLocs.RemoveAt(0);
                    if (_fromToLocs.Count == 0)
                    {
                        // All done
                        if (OnTravelTimesForRunCalculated != null)
                        {
                            OnTravelTimesForRunCalculated(this);
                        }
                    }
                    else
                    {
                        CalcTravelTime(_fromToLocs[0].FromLoc, _fromToLocs[0].ToLoc, _fromToLocs[0].DateTime);
                    }
                }
                catch
                {
                    // A bad cast, empty resource set or repeated ServiceId ends the run here, with
                    // the times recorded so far.
                    if (OnTravelTimesForRunCalculated != null)
                    {
                        OnTravelTimesForRunCalculated(this);
                    }
                }
            }
            else
            {
                // A failed request or a non-OK status also ends the run early with partial
                // results. Listeners cannot tell this apart from a full result.
                if (OnTravelTimesForRunCalculated != null)
                {
                    OnTravelTimesForRunCalculated(this);
                }
            }
        }

        private void GetRouteResponse(Uri uri, Action<Response> callback)
        {
            var webClient = new WebClient();
            webClient.OpenReadCompleted += (o, a) =>
            {
                // As in RouteResponse(Uri, Action<Response>), the callback runs only when the
                // download finished without error.
                if (callback != null && a.Error == null)
                {
                    callback(new DataContractJsonSerializer(typeof(Response)).ReadObject(a.Result) as Response);
                }
            };
            webClient.OpenReadAsync(uri);
        }

        /// <summary>
        /// Rebuilds the leg queue from the run's events in list order and starts the first request;
        /// the result arrives through OnTravelTimesForRunCalculated.
        /// </summary>
        public void GetTravelTimesForRun(SchRun myRun)
        {
            this.TravelTimeForRun = new Dictionary<int, TimeSpan>();
            _fromToLocs = new List<FromToLoc>();

            // For each tripGuid, remember the time of the first request event seen so far
            Dictionary<Guid, DateTime> routeMatrixReqTimes = new Dictionary<Guid, DateTime>();

            for (int eventIndex = 0; eventIndex < myRun.Events.Count; eventIndex++)
            {
                var evt = myRun.Events[eventIndex];
                // This runs before the cancellation check, so a canceled pickup still supplies the
                // request time for its trip.
                if (evt.EventType == RunEventEnum.RunEventType.Pickup && evt.ReqTime != null && !routeMatrixReqTimes.ContainsKey(evt.TripGUID))
                {
                    // Found a req event with a time that hasn't been set yet
                    routeMatrixReqTimes.Add(evt.TripGUID, (DateTime)evt.ReqTime);
                }

                if (!myRun.Events[eventIndex].IsCanceled)
                {
                    // An event not yet performed whose arrival time has passed is moved to now in
                    // the run itself and gets no leg.
                    if (myRun.Events[eventIndex].ArriveDateTime != null && myRun.Events[eventIndex].ArriveDateTime != null)
                    {
                        if (myRun.Events[eventIndex].PerformDateTime == null)
                        {
                            if (myRun.Events[eventIndex].ArriveDateTime < UtilTool.NowForClient())
                            {
                                myRun.Events[eventIndex].ArriveDateTime = UtilTool.NowForClient();
                                continue;
                            }
                        }
                    }
                    // A leg is built only for an event not yet performed that has a nonzero
                    // latitude.
                    if (myRun.Events[eventIndex].PerformDateTime == null && myRun.Events[eventIndex].EventLocation.Latitude != 0.0)
                    {
                        Location fromLoc = null;
                        Location toLoc = null;
                        if (_fromToLocs.Count == 0)
                        {
                            // The first leg starts at the vehicle's last ping when it has a
                            // nonzero latitude; otherwise it starts at the previous event, and an
                            // event at index 0 then gets no leg.
                            if (myRun.LastPing != null && myRun.LastPing.Latitude != 0.0)
                            {
                                fromLoc = new Location(myRun.LastPing.Latitude, myRun.LastPing.Longitude);
                                toLoc = new Location(myRun.Events[eventIndex].EventLocation.Latitude, myRun.Events[eventIndex].EventLocation.Longitude);
                            }
                            else
                            {
                                if (eventIndex > 0)
                                {
                                    // The previous event is used whatever its state, even if
                                    // canceled or performed; a zero latitude there leads to the
                                    // zero-time branch in CalcTravelTime.
                                    fromLoc = new Location(myRun.Events[eventIndex-1].EventLocation.Latitude, myRun.Events[eventIndex-1].EventLocation.Longitude);
                                    toLoc = new Location(myRun.Events[eventIndex].EventLocation.Latitude, myRun.Events[eventIndex].EventLocation.Longitude);
                                }
                            }
                        }
                        else if (eventIndex > 0)
                        {
                            fromLoc = new Location(myRun.Events[eventIndex - 1].EventLocation.Latitude, myRun.Events[eventIndex - 1].EventLocation.Longitude);
                            toLoc = new Location(myRun.Events[eventIndex].EventLocation.Latitude, myRun.Events[eventIndex].EventLocation.Longitude);
                        }
                        // toLoc is null only when no start point was found, and fromLoc is always
                        // set alongside it.
                        if (toLoc != null)
                        {
                            // Use routMatrixReqTimes dictionary
                            _fromToLocs.Add(new FromToLoc { FromLoc = fromLoc, ToLoc = toLoc, ServiceId = myRun.Events[eventIndex].ServiceId, DateTime = myRun.Events[eventIndex].ReqTime == null ? routeMatrixReqTimes.ContainsKey(myRun.Events[eventIndex].TripGUID) ? routeMatrixReqTimes[myRun.Events[eventIndex].TripGUID] : UtilTool.NowForClient() : (DateTime)myRun.Events[eventIndex].ReqTime });
                        }
                    }
                }
            }
            if (_fromToLocs.Count > 0)
            {
                // Only the first leg is started here; each later leg is started from the previous
                // leg's completion.
                CalcTravelTime(_fromToLocs[0].FromLoc, _fromToLocs[0].ToLoc, _fromToLocs[0].DateTime);
            }
            else
            {
                // With no legs the event is raised at once, with TravelTimeForRun empty.
                if (OnTravelTimesForRunCalculated != null)
                {
                    OnTravelTimesForRunCalculated(this);
                }
            }
        }
    }
}
