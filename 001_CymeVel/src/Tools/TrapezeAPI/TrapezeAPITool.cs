using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// Fetches one day's trips from the Trapeze trip service that the TrapezeAPIUri setting names,
    /// signing in with the funding source's API user name and key. The service answers with the
    /// trips as import trips; an unsuccessful reply gives an empty list.
    /// </summary>
    public class TrapezeAPITool
    {
        internal async Task<List<LogisticareImportTrip>> GetTrips(FundingSource fundingSource, DateTime forDate)
        {
            return await Task.Run(() =>
            {
                RestClient client = new RestClient(ConfigurationManager.AppSettings["TrapezeAPIUri"])
                {
                    Authenticator = new HttpBasicAuthenticator(fundingSource.ATMSUserName, fundingSource.ATMSAPIKey)
                };
                RestRequest request = new RestRequest("trips", Method.GET);
                request.AddQueryParameter("date", forDate.ToString("yyyy-MM-dd"));

                IRestResponse response = client.Execute(request);
                if (!response.IsSuccessful)
                    return new List<LogisticareImportTrip>();

                return JsonConvert.DeserializeObject<List<LogisticareImportTrip>>(response.Content) ?? new List<LogisticareImportTrip>();
            });
        }
    }
}
