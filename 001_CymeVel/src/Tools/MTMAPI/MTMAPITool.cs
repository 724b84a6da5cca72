/*
 * Fetches one day's trips from a remote trips-search service and converts each trip into an
 * import-trip record. GetTrips passes straight to GetTripsInternal, which first awaits
 * RequestBearerToken, using three funding-source fields as client id, secret and scope. It then
 * posts a search for the window from 01:01:01 UTC of the given day to the same time on the next
 * day. Both HTTP calls run synchronously on a worker thread through Task.Run and are awaited
 * through Task.WhenAll, so a failure thrown inside either one surfaces at the await as the
 * original exception. No state is kept between calls, and every search fetches a fresh token.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using SVModel;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CymeVel.Tools.MTMAPI
{
    /// <summary>
    /// Holds only the two endpoint addresses as constants and has no fields, so one instance can be
    /// reused for any number of funding sources.
    /// </summary>
    public class MTMAPITool
    {
        private const string TripsURL = "https://mtm-prod.revealservices.net/api/ext/v1/Trips/Search";
        private const string TokenURL = "https://mtm-prod.revealservices.net/api/idp/connect/token";

        public MTMAPITool()
        {
        }

        /// <summary>
        /// Obtains a token through the client-credentials grant. On failure it throws, so no
        /// later call goes out with a bearer header that has no token.
        /// </summary>
        private async Task<string> RequestBearerToken(string client_id, string client_secret, string scope)
        {
            // Written by the worker lambda and read only after the await, so a successful reply
            // replaces this empty value; a reply without access_token returns null instead.
            string BearerToken = string.Empty;
            Task tokenTask = Task.Run(() =>
            {
                RestClient mtmClient = new RestClient(TokenURL);
                RestRequest request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddParameter("Client_id", client_id);
                request.AddParameter("Client_secret", client_secret);
                request.AddParameter("Grant_type", "client_credentials");
                request.AddParameter("scope", scope);
                var response = mtmClient.Execute(request);
                if (response.IsSuccessful)
                {
                    // A successful reply whose body is not the expected JSON fails inside the task
                    // and reaches the caller at the await.
                    var authorizeResponse = JsonConvert.DeserializeObject<Response>(response.Content);
                    BearerToken = authorizeResponse.AccessToken;
                }
                else
                    throw new InvalidOperationException("Token request failed: " + response.StatusCode);
            });
            // Awaiting WhenAll on the single task rethrows the lambda's exception, such as the
            // failed-token InvalidOperationException, to the caller of GetTripsInternal.
            await Task.WhenAll(tokenTask);
            return BearerToken;
        }

        /// <summary>
        /// Adds nothing over GetTripsInternal; any token, HTTP, parse or conversion failure reaches
        /// the caller as an exception.
        /// </summary>
        internal async Task<List<LogisticareImportTrip>> GetTrips(FundingSource fundingSource, DateTime forDateTime)
        {
            return await GetTripsInternal(fundingSource, forDateTime);
        }

        private async Task<List<LogisticareImportTrip>> GetTripsInternal(FundingSource fundingSource, DateTime forDate)
        {
            var result = new List<LogisticareImportTrip>();
            Task tripsTask;

            // The funding source's ATMSStateAbbr value is sent as the scope, and the token is
            // awaited before the search task starts because the Authorization header needs it.
            var token = await RequestBearerToken(fundingSource.ATMSUserName, fundingSource.ATMSAPIKey, fundingSource.ATMSStateAbbr);

            tripsTask = Task.Run(() =>
            {
                // TRIPS
                var tripRequestRest = new RestRequest(Method.POST);

                // Set a Modified time of 1 AM, which will more accurately reflect the day's activities
                var strModStart = $"{forDate.Year}-{forDate.Month.ToString("D2")}-{forDate.Day.ToString("D2")}" + "T01:01:01Z";

                // AddDays rolls over month and year ends: day 31 of month 12 gives an end on day 1
                // of month 1 of the next year, so the window stays exactly 24 hours.
                var tomorrow = forDate.AddDays(1);
                var strModEnd = $"{tomorrow.Year}-{tomorrow.Month.ToString("D2")}-{tomorrow.Day.ToString("D2")}" + "T01:01:01Z";

                tripRequestRest.RequestFormat = DataFormat.Json;

                var trsm = new TripSearchRequest()
                {
                    BeginDate = strModStart,
                    EndDate = strModEnd,
                    ManifestName = string.Empty,
                    PageNumber = "1",
                    PageSize = "0",
                    Status = string.Empty,
                    TripNumber = string.Empty,
                };

                tripRequestRest.AddBody(trsm);

                tripRequestRest.AddHeader(
                    "Authorization", "bearer " + token
                );
                var tripRequest = new RestClient(TripsURL);

                var tripResponse = tripRequest.Execute(tripRequestRest);
                if (tripResponse.IsSuccessful)
                {
                    // A reply with this text counts as an empty day; the return leaves only the
                    // lambda, so GetTripsInternal still returns the empty list.
                    if (tripResponse.Content.Contains("No Items Found"))
                        return;

                    var trips = JsonConvert.DeserializeObject<List<CymeVel.Model.MTM.Trip>>(tripResponse.Content);

                    // One unparseable number or date in any trip throws and discards the whole
                    // result, because the exception leaves the task before the method returns.
                    foreach (var trip in trips)
                    {
                        // The appointment date part comes from DateTimeOffset.Parse, which keeps it
                        // as written. The time of day is taken from the raw string, so it keeps
                        // the wall-clock value.
                        var apptDateTime = System.DateTimeOffset.Parse(trip.appointmentDateTime).DateTime;

                        // For an appointment string ending "T14:30:00Z", splitting on 'T' and ':'
                        // yields "14", "30" and "00Z", and Substring(0, 2) keeps "00"; with an
                        // offset such as "-07:00" the third piece is "00-07", which is still
                        // trimmed to "00". At least two colons must follow the T, or the indexing
                        // throws.
                        var tarr = trip.appointmentDateTime.Split('T')[1].Split(':');
                        var hr = System.Convert.ToInt32(tarr[0]);
                        var min = System.Convert.ToInt32(tarr[1]);
                        var sec = System.Convert.ToInt32(tarr[2].Substring(0, 2));
                        // Joins the date from the parsed value with the written clock time; the
                        // example above on day 9 gives 14:30:00 on that day, with Kind
                        // Unspecified.
                        var noLaterThan = new System.DateTime(apptDateTime.Year, apptDateTime.Month, apptDateTime.Day, hr, min, sec);

                        // Several service fields land in record fields with other names: trip type
                        // in PickupComment4, status in Field1, first name in CustomerName, last
                        // name in DropoffComment and instructions in PickupComment1. DOB is
                        // approximated as now minus memberAge years, so an age of 40 gives the
                        // current date and time 40 years back. An empty passenger count becomes 0
                        // and an empty cost becomes null, and passenger types containing AMB in
                        // any case become AMB while all others become WCH.
                        result.Add(
                            new LogisticareImportTrip
                            {
                                PickupComment4 = trip.tripType,
                                Field1 = trip.tripStatus,
                                AdultEscort = string.Empty,
                                Age = 0,
                                AuthNo = trip.providerTripId,
                                ClientCode = trip.memberId,
                                CustomerName = trip.memberFirstName,
                                DropoffComment = trip.memberLastName,
                                DaysOfWeek = string.Empty,
                                CoPay = string.Empty,
                                ChildEscort = string.Empty,
                                DOB = DateTime.Now.AddYears(-Convert.ToInt32(trip.memberAge)),
                                DropoffAddress = trip.dropAddress1,
                                DropoffAddress1 = trip.dropAddress2,
                                DropoffCity = trip.dropCity,
                                DropoffState = trip.dropState,
                                DropoffZip = trip.dropZipCode,
                                NumPCA = string.IsNullOrEmpty(trip.additionalPassengerCount) ? 0 : Convert.ToInt32(trip.additionalPassengerCount),
                                PickupAddress = trip.pickupAddress1,
                                PickupAddress1 = trip.pickupAddress2,
                                PickupState = trip.pickupState,
                                PickupCity = trip.pickupCity,
                                PickupPhone = trip.memberPhoneNumber,
                                DropoffPhone = trip.dropPhoneNumber,
                                ServiceDate = System.DateTimeOffset.Parse(trip.appointmentDateTime).Date,
                                SpaceType = trip.passengerType.ToUpper().Contains("AMB") ? "AMB" : "WCH",
                                ImportMiles = System.Convert.ToDouble(trip.tripMileage),
                                PickupComment = string.IsNullOrEmpty(trip.specialNeeds) ? string.Empty : trip.specialNeeds,
                                TripCost = string.IsNullOrEmpty(trip.tripCost) ? (decimal?)null : Convert.ToDecimal(trip.tripCost),
                                PickupZip = trip.pickupZipCode,
                                DropoffNoLaterThan = noLaterThan,
                                PickupComment1 = trip.instructions
                            });
                    }
                } // Got a Response
                else
                    throw new InvalidOperationException("Trip request failed: " + tripResponse.StatusCode);
            }); // End Task Action 
            // Awaited before returning, so the list filled on the worker thread is complete here,
            // or the task's exception is rethrown.
            await Task.WhenAll(tripsTask);
            return result;
        }
    }
}
