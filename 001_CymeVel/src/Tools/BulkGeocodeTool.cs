/*
 * Geocodes a queue of schedule events one at a time through the Bing Maps REST toolkit, then saves
 * each coordinate through a service proxy. It also works out and saves pickup request times for a
 * queue of trips. Callers queue items with AddSchEvent or AddTripToUpdatePickupTime, then call
 * StartBulkAddressMatch or StartUpdatePickupTime. Each step starts the next one from its async
 * completion. Geocoding finishes every lookup before the save pass starts again at index 0.
 * OnStatusChanged and the completion events are invoked directly, so they must have subscribers
 * before a chain starts.
 */
using BingMapsRESTToolkit;
using CymeVel.Model;
using SchAlgoLib.Model;
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace CymeVel.Tools
{
    class FromToLoc
    {
        public Microsoft.Maps.MapControl.WPF.Location FromLoc { get; set; }
        public Microsoft.Maps.MapControl.WPF.Location ToLoc { get; set; }
        public int ServiceId { get; set; }
        public DateTime DateTime { get; set; }
    }

    public class BulkGeocodeTool
    {

        public delegate void StatusChanged(Object sender);
        public delegate void BulkGeocodeComplete(Object sender);
        public delegate void UpdatePickupTimeComplete(Object sender);

        public event BulkGeocodeComplete OnBulkGeocodeComplete;
        public event UpdatePickupTimeComplete OnUpdatePickupTimeComplete;

        public event StatusChanged OnStatusChanged;

        List<SchEvent> _eventsToAddressMatch = new List<SchEvent>();
        List<SchTrip> _tripToUpdatePickupTime = new List<SchTrip>();

        const bool USE_SIMPLE = false;
        const bool USE_MEDIUM = false;

        /// <summary>
        /// Cursor shared by the geocode, save and pickup-time chains; each of them reads and
        /// advances this single field.
        /// </summary>
        int _curAddressIdx = 0;

        private string _mapSessionId;

        /// <summary>
        /// Reads the single ReqPickupTimeOffsetMinutes setting, and "N/A" means 15 minutes. If the
        /// setting is missing, appears more than once or is not a number, the exception is
        /// swallowed and the offset stays at zero.
        /// </summary>
        public BulkGeocodeTool(string mapSessionId)
        {
            _mapSessionId = mapSessionId;
            try
            {
                var pickupOffset = ((App)Application.Current).Settings.Where(x => x.Type == "ReqPickupTimeOffsetMinutes").Single();
                double pickupOffsetMinutes = pickupOffset.Value == "N/A"
                    ? 15
                    : Convert.ToDouble(pickupOffset.Value);
                ApptTripPickupCalcOffset = TimeSpan.FromMinutes(pickupOffsetMinutes);
            }
            catch
            {
                // no setting
            }

        }

        public void AddSchEvent(SchEvent myEvent)
        {
            _eventsToAddressMatch.Add(myEvent);
        }

        public void AddTripToUpdatePickupTime(SchTrip schTrip)
        {
            _tripToUpdatePickupTime.Add(schTrip);
        }
        
        public void StartUpdatePickupTime()
        {
            UpdatePickupTime(0);
        }

        TimeSpan ApptTripPickupCalcOffset;

        /// <summary>
        /// Stops and raises OnUpdatePickupTimeComplete once idx passes the end, so an empty queue
        /// completes at once. Only trips whose pickup and dropoff latitudes are both nonzero are
        /// recalculated and saved; the others are skipped by a direct recursive call.
        /// </summary>
        void UpdatePickupTime( int idx )
        {
            if (idx >= _tripToUpdatePickupTime.Count)
            {
                OnUpdatePickupTimeComplete(this);
                return;
            }

            _curAddressIdx = idx;

            string status = "Updateing pickup time " + (_curAddressIdx + 1).ToString() + " of " + (_tripToUpdatePickupTime.Count).ToString();
            OnStatusChanged(status);

            var row = _tripToUpdatePickupTime[idx];

            GeometricsBLL geo = new GeometricsBLL();
            TimeSpan tripOffsetLoad = new TimeSpan();

            if (row.PickupEvent.EventLocation.Latitude != 0 && row.DropoffEvent.EventLocation.Latitude != 0)
            {
                // calculate travel time based upon georoute - returns the travel time
                WorldPoint pStart = geo.ToWorld(row.PickupEvent.EventLocation.Latitude, row.PickupEvent.EventLocation.Longitude);
                WorldPoint pEnd = geo.ToWorld(row.DropoffEvent.EventLocation.Latitude, row.DropoffEvent.EventLocation.Longitude);
                // Lead time is travel time plus the configured offset plus the load time for the
                // pickup's space type. Example: dropoff no later than 10:00 with 20 min travel, 15
                // min offset and 5 min load gives a pickup of 9:20, before the time zone shift.
                tripOffsetLoad = SchAlgoLibHelper.TravelTime(new WorldLine(pStart, pEnd), (DateTime)row.DropoffEvent.NoLaterThan) + ApptTripPickupCalcOffset + ((App)Application.Current).SpaceTypeDictionary[row.PickupEvent.SpaceType].LoadTime;
                row.PickupEvent.ReqTime = ((DateTime)row.DropoffEvent.NoLaterThan - tripOffsetLoad).AddHours(-UtilTool.TimeZoneDif).ToUniversalTime();

                var svInService2UpdatePickupTimeProxy = ((App)Application.Current).GetSVServiceClient();
                // The handler goes onto the new proxy, and that proxy's completion moves the chain
                // on to the next trip.
                svInService2UpdatePickupTimeProxy.UpdateEventField1Completed += updatePickupTimeProxy_UpdateEventField1Completed;
                svInService2UpdatePickupTimeProxy.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, row.PickupEvent.ServiceId, SVModel.NSchEvent.Field.ReqTime, row.PickupEvent.ReqTime.ToString(), ((App)Application.Current).User.Email + " [Bulk GeoCode]");
            }
            else
            {
                // nothing to update, move to the next
                _curAddressIdx++;
                UpdatePickupTime(_curAddressIdx);
            }

        }

        /// <summary>
        /// A failed save shows a message and ends the whole chain early, raising completion with
        /// the remaining trips left unchanged.
        /// </summary>
        void updatePickupTimeProxy_UpdateEventField1Completed(object sender, SVServiceReference.UpdateEventField1CompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Updating pickup time failed: " + e.Error.Message);
                OnUpdatePickupTimeComplete(this);
                return;
            }

            // because this uses a client proxy, we have to use a function
            _curAddressIdx++;
            UpdatePickupTime(_curAddressIdx);
        }

        /// <summary>
        /// Saves only events whose latitude and longitude are both nonzero. Coordinates that the
        /// geocode pass zeroed are skipped here and never written.
        /// </summary>
        void SaveEventGeocode( int idx )
        {
            _curAddressIdx = idx;

            string status = "Saving geocode " + (_curAddressIdx + 1).ToString() + " of " + (_eventsToAddressMatch.Count).ToString();
            OnStatusChanged(status);

            var row = _eventsToAddressMatch[idx];

            if (row.EventLocation.Latitude != 0 && row.EventLocation.Longitude != 0)
            {

                var geocodeProxy = ((App)Application.Current).GetService2Proxy();
                geocodeProxy.UpdateEventLatLonCompleted += updateGeocodeProxy_UpdateEventLatLonCompleted;
                // The service call takes longitude before latitude.
                geocodeProxy.UpdateEventLatLonAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, row.ServiceId, row.EventLocation.Longitude, row.EventLocation.Latitude);
            }
            else
            {
                // nothing saved, move to the next
                _curAddressIdx++;

                if (_curAddressIdx < _eventsToAddressMatch.Count)
                    SaveEventGeocode(_curAddressIdx);
                else
                    OnBulkGeocodeComplete(this);
            }

        }

        /// <summary>
        /// On error the save chain stops and completion is raised, so later events are not saved.
        /// </summary>
        void updateGeocodeProxy_UpdateEventLatLonCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Saving geocode failed: " + e.Error.Message);
                OnBulkGeocodeComplete(this);
                return;
            }

            // because this uses a client proxy, we have to use a function
            _curAddressIdx++;

            if (_curAddressIdx < _eventsToAddressMatch.Count)
                SaveEventGeocode(_curAddressIdx);
            else
                OnBulkGeocodeComplete(this);
        }

        /// <summary>
        /// Needs at least one queued event, because AddressMatch indexes the list without a bounds
        /// check.
        /// </summary>
        public void StartBulkAddressMatch()
        {
            AddressMatch(0);
        }

        void AddressMatch( int idx )
        {
            _curAddressIdx = idx;

            string status = "Geocoding " + (_curAddressIdx + 1).ToString() + " of " + (_eventsToAddressMatch.Count).ToString();
            OnStatusChanged(status);

            var row = _eventsToAddressMatch[idx];

            // Empty address parts still leave their commas, for example "12 Main St,,,".
            string addressSearch = row.EventLocation.Address + "," + row.EventLocation.City + "," + row.EventLocation.State + "," + row.EventLocation.Zip;

            // Up to five matches are requested, but ProcessGeoRequest reads only the first one.
            GeocodeRequest geRequest = new GeocodeRequest()
            {
                Query = addressSearch,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5,
                BingMapsKey = _mapSessionId
            };

            ProcessGeoRequest(geRequest);
        }

        /// <summary>
        /// Writes the first match into the current event's location. A match with any confidence
        /// other than HIGH zeroes the coordinates so that the save pass skips it. A non-200 status
        /// or an empty result leaves the existing coordinates as they were.
        /// </summary>
        async void ProcessGeoRequest(BaseRestRequest request)
        {
            SchAlgoLib.Model.NAddressLocation myAddress = null;
            try
            {
                var response = await ServiceManager.GetResponseAsync(request);
                if (response.StatusCode == 200 && response.ResourceSets.Count() > 0 && response.ResourceSets[0].Resources.Count() > 0)
                {
                    myAddress = _eventsToAddressMatch[_curAddressIdx].EventLocation;

                    var loc = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];
                    if (loc.Confidence.ToUpper() != "HIGH")
                    {
                        myAddress.Latitude = myAddress.Longitude = 0;
                    }
                    else
                    {
                        // Fills State from the match only when the event has none, and never
                        // overwrites a State that is already there.
                        if (string.IsNullOrEmpty(myAddress.State) && !string.IsNullOrEmpty(loc.Address.AdminDistrict))
                        {
                            myAddress.State = loc.Address.AdminDistrict;
                        }

                        // Bing points are ordered latitude then longitude.
                        myAddress.Latitude = loc.Point.Coordinates[0];
                        myAddress.Longitude = loc.Point.Coordinates[1];
                    }
                }
            }
            catch
            {
                // An exception zeroes the coordinates only if the event's address was already
                // picked up. A failure inside GetResponseAsync leaves the location untouched.
                if (myAddress != null)
                    myAddress.Latitude = myAddress.Longitude = 0;
            }

            // When the last event has been looked up, the save pass starts from the first event.
            // Otherwise the next lookup begins, which keeps the requests one after another.
            _curAddressIdx++;
            if (_curAddressIdx > _eventsToAddressMatch.Count - 1)
                SaveEventGeocode(0);
            else
                AddressMatch(_curAddressIdx);
        }
    }

}
