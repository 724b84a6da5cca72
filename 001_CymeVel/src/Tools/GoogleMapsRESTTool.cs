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
            // Passes the handler overload as the callback; the method arguments are not used,
            // since the request address is fixed.
            CalcTimeResponse(uri, CalcTimeResponse);
        }

        void CalcTimeResponse(Uri uri, Action<CymeVel.Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult> callback)
        {
            WebClient client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler((o, a) => {
                if (callback != null)
                {
                    // Reads the body as Response and then casts it with "as", so the handler gets
                    // null unless the parsed object is a GoogleDistanceMatrixResult.
                    var ser = new DataContractJsonSerializer(typeof(Model.BingMapsRESTService.Common.JSON.Response));
                    callback(ser.ReadObject(a.Result) as Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult);
                }
            });
            // Returns at once; the handler runs later, when the read completes.
            client.OpenReadAsync(uri);
        }

        void CalcTimeResponse(Model.BingMapsRESTService.Common.JSON.GoogleDistanceMatrixResult myResponse)
        {
        }
    }
}
