/*
 * Sends a Distance Matrix request asynchronously, built from the DistanceMatrixUri app setting
 * plus a fixed query string. When the download finishes, the JSON body is deserialized into a
 * GoogleDistanceMatrixResult and passed to the CalcTimeResponse overload that takes the result.
 */
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using Microsoft.Maps.MapControl.WPF;

namespace CymeVel.Tools
{
    public class GoogleMapsRESTTool
    {
        public void CalcTravelTime(Location fromLoc, Location toLoc, DateTime myDateTime) 
        {
            Uri uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["DistanceMatrixUri"] + "?units=imperial&origins=Washington,DC&destinations=New+York+City,NY&departure_time=now&traffic_model=pessimistic");
            WebClient client = new WebClient();
            // The method group binds to the one-argument overload, the only one matching
            // Action<GoogleDistanceMatrixResult>.
            CalcTimeResponse(uri, CalcTimeResponse);
        }

        void CalcTimeResponse(Uri uri, Action<CymeVel.Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult> callback)
        {
            WebClient client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler((o, a) => {
                // On error or cancellation the callback is never called, and a.Result, which would
                // throw then, is not read.
                if (callback != null && a.Error == null && !a.Cancelled)
                {
                    // Reads the body as GoogleDistanceMatrixResult and then casts it with "as"
                    // for the handler.
                    var ser = new DataContractJsonSerializer(typeof(Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult));
                    callback(ser.ReadObject(a.Result) as Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult);
                }
            });
            client.OpenReadAsync(uri);
        }

        void CalcTimeResponse(Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult myResponse)
        {
        }
    }
}
