/*
 * Wraps the trip-offers HTTP API for callers. Each public method builds an endpoint path and sends
 * it through one of the private PostContent, GetContent or DeleteContent helpers. It then hands
 * the HttpResponseMessage to ParseAndValidateResponseAsync, which unwraps the ApiResponse envelope
 * or throws DaltaLioApiException. Every request puts the security code in a "code" query parameter
 * and the caller's API key in an "X-API_KEY" header. The HttpClient and security code are set once
 * at construction and shared by all calls.
 */
using DaltaLio.Models;
using DaltaLio.SDK.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace DaltaLio.SDK
{
    public class DaltaLioTripOffersClient
    {
        private readonly HttpClient _httpClient;

        private readonly string _securityCode;

        /// <summary>
        /// Builds its own HttpClient from the environment's URL and takes the environment's
        /// function code as the security code sent with every request.
        /// </summary>
        public DaltaLioTripOffersClient(AppEnvironment environment)
        {
            _httpClient = CreateHttpClientFromEnvironment(environment);
            _securityCode = environment.FunctionCode;
        }

        /// <summary>
        /// Every endpoint is a relative path, so the supplied HttpClient needs a BaseAddress;
        /// without one, HttpClient throws InvalidOperationException when a request is sent.
        /// </summary>
        public DaltaLioTripOffersClient(HttpClient httpClient, string securityCode)
        {
            _httpClient = httpClient;
            _securityCode = securityCode;
        }

        /// <summary>
        /// Endpoint paths start with "/", so they resolve against the host root of this
        /// BaseAddress.
        /// </summary>
        public static HttpClient CreateHttpClientFromEnvironment(AppEnvironment environment)
        {
            return new HttpClient()
            {
                BaseAddress = new Uri(environment.Url)
            };
        }

        #region Trip Offers

        public async Task<TripModel> AddTripToTripOffersAsync(string apiKey, TripModelDetailed trip)
        {
            var response = await PostContent(apiKey, EndpointPaths.API_TRIP_OFFERS, trip);
            return await ParseAndValidateResponseAsync<TripModel>(response);
        }

        /// <summary>
        /// Sends the same request as the non-generic overload but deserializes the Data payload
        /// into the caller's chosen ITripModel type.
        /// </summary>
        public async Task<T> AddTripToTripOffersAsync<T>(string apiKey, TripModelDetailed trip) 
            where T : class, ITripModel
        {
            var response = await PostContent(apiKey, EndpointPaths.API_TRIP_OFFERS, trip);
            return await ParseAndValidateResponseAsync<T>(response);
        }

        public async Task<PagedResultModel<TripModelDetailed>> GetTripsInOffersQueueForClientAsync(string apiKey, 
            TripFilterDescription filters, int page = 1, int pageSize = 40)
        {
            // The client id becomes a path segment, and ProviderType, when set, adds its enum name
            // as another segment. For example, client 42 with a provider type gives
            // "/api/Trip/offers/42/<name>".
            var url = EndpointPaths.API_TRIP_OFFERS + $"/{filters.ScheduleViewerClientId}";
            // The dates use the custom month-day-year, 24-hour format. Booleans are sent as "True"
            // or "False".
            var urlParameters = new Dictionary<string, string>
            {
                {"page", page.ToString() },
                {"pagesize", pageSize.ToString() },
                {"tripfromdateutc", filters.TripDateFromUtc.ToString("MM-dd-yyyy HH:mm:ss") },
                {"triptodateutc", filters.TripDateToUtc.ToString("MM-dd-yyyy HH:mm:ss") },
                {"includeaccepted", filters.IncludeAccepted.ToString() },
                {"includerejected", filters.IncludeRejected.ToString() },
                {"includeavailable", filters.IncludeAvailable.ToString() }
            };

            if (filters.ProviderType.HasValue)
            {
                url += $"/{filters.ProviderType}";
            }

            // Query values are otherwise sent as-is, so the provider name is URL-encoded here.
            if (!string.IsNullOrEmpty(filters.ProviderName))
            {
                // GetContent joins keys and values without encoding, which is why this value is
                // escaped here and the others are not.
                urlParameters.Add("providername", Uri.EscapeDataString(filters.ProviderName));
            }

            var response = await GetContent(apiKey, url, urlParameters);

            return await ParseAndValidateResponseAsync<PagedResultModel<TripModelDetailed>>(response);
        }

        /// <summary>
        /// Sends only the page number, with no page size or filters.
        /// </summary>
        public async Task<PagedResultModel<TripModelDetailed>> GetTripsInOffersQueueForApiKeyAsync(string apiKey, int page = 1)
        {
            var response = await GetContent(apiKey, EndpointPaths.API_TRIP_OFFERS,
                    new Dictionary<string, string> {
                        { "page", page.ToString() } });

            return await ParseAndValidateResponseAsync<PagedResultModel<TripModelDetailed>>(response);
        }

        public async Task<TripModelDetailed> GetTripInOfferQueueByTripGuidAndApiKeyAsync(Guid tripGuid, string apiKey)
        {
            // Fetches a single queued trip by its Guid from the provider path. The same path takes
            // DELETE and POST below.
            var response = await GetContent(apiKey, $"{EndpointPaths.API_TRIP_OFFERS_PROVIDER}/{tripGuid}", null);
                    
            return await ParseAndValidateResponseAsync<TripModelDetailed>(response);
        }

        public async Task<TripModelDetailed> DeleteTripFromTripOfferQueueByTripGuidAndApiKeyAsync(Guid tripGuid, string apiKey)
        {
            // DELETE carries no query parameters beyond the security code, and the envelope's Data
            // is returned as a TripModelDetailed.
            var response = await DeleteContent(apiKey, $"{EndpointPaths.API_TRIP_OFFERS_PROVIDER}/{tripGuid}", null);
                    
            return await ParseAndValidateResponseAsync<TripModelDetailed>(response);
        }

        public async Task<TripModelDetailed> UpdateTripInTripOffersQueueAsync(UpdateTripOfferModel updatedTrip,
            Guid tripGuid, string apiKey)
        {
            // The update is a POST of the changed fields to the trip's own provider path, not a
            // PUT.
            var response = await PostContent(apiKey, $"{EndpointPaths.API_TRIP_OFFERS_PROVIDER}/{tripGuid}",
                updatedTrip);

            return await ParseAndValidateResponseAsync<TripModelDetailed>(response);
        }

        #endregion

        #region Assignment

        public async Task<TripAssignmentDetailsModel> AssignTripAsync(string apiKey, Guid tripGuid, 
            TripAssignmentDetailsModel tripDetails)
        {
            // The trip Guid is appended as a path segment. The server's reply Data is read back
            // into the same model type that was sent.
            var response = await PostContent(apiKey, 
                EndpointPaths.API_TRIP_OFFERS_ASSIGN + $"/{tripGuid}", tripDetails);

            return await ParseAndValidateResponseAsync<TripAssignmentDetailsModel>(response);
        }

        public async Task<TripRejectionDetailsModel> RejectTripAsync(string apiKey, Guid tripGuid,
            TripRejectionDetailsModel tripDetails)
        {
            // Same shape as AssignTripAsync but against the reject path, with a rejection model.
            var response = await PostContent(apiKey, 
                EndpointPaths.API_TRIP_OFFERS_REJECT + $"/{tripGuid}", tripDetails);

            return await ParseAndValidateResponseAsync<TripRejectionDetailsModel>(response);
        }

        #endregion

        #region Api Utility

        public async Task<IEnumerable<NormalizedSpaceTypeModel>> GetNormalizedSpaceTypesAsync(string apiKey)
        {
            // A GET with no extra parameters; the Data payload is read as a sequence of space
            // types.
            var response = await GetContent(apiKey, EndpointPaths.API_SPACETYPES, null);
            return await ParseAndValidateResponseAsync<IEnumerable<NormalizedSpaceTypeModel>>(response);
        }
        #endregion

        public async Task CreateTripInSVDatabase(string apiKey, int tripAssignmentId)
        {
            // Posts an empty body with the assignment id in the path. The non-generic validator is
            // used because no Data payload is read.
            var response = await PostContent(apiKey, EndpointPaths.API_TRIP_SV + $"/{tripAssignmentId}");
            await ParseAndValidateResponseAsync(response);
        }

        //******** CORE FUNCTIONALITY ********//

        private async Task<HttpResponseMessage> PostContent<TModel>(string apiKey, string endpoint, TModel model)
        {
            // Calls that pass only a model bind to this three-argument overload, because C#
            // prefers the candidate that needs no default values over the one with an optional
            // dictionary.
            if (model == null) throw new ArgumentNullException(nameof(model));

            // The security code is appended unencoded, and the endpoint must not already contain a
            // query string.
            var requestUrl = endpoint + $"?code={_securityCode}";

            string json;
            try
            {
                json = JsonConvert.SerializeObject(model);
            }
            catch (Exception exc)
            {
                throw new DaltaLioApiException("Unable to serialize your input model", exc);
            }

            // StringContent without a media type sends the JSON as text/plain rather than
            // application/json.
            var content = new StringContent(json);
            // The API key goes on the content headers here, while GET and DELETE put it on the
            // request headers because they have no content.
            content.Headers.Add("X-API_KEY", apiKey);

            return await _httpClient.PostAsync(requestUrl, content);
        }

        private async Task<HttpResponseMessage> PostContent(string apiKey, string endpoint)
        {
            // Same URL building as the model overloads, but the body is an empty string that still
            // carries the API key header.
            var requestUrl = endpoint + $"?code={_securityCode}";
            
            var content = new StringContent("");
            content.Headers.Add("X-API_KEY", apiKey);

            return await _httpClient.PostAsync(requestUrl, content);
        }

        private async Task<HttpResponseMessage> PostContent<TModel>(string apiKey, string endpoint, TModel model, Dictionary<string, string> parameters = null)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

            var urlParameters = string.Empty;
            if (parameters != null && parameters.Count > 0)
            {
                // The leading "&" is needed because "?code=" already opens the query. For example,
                // page 2 and pagesize 40 give "&page=2&pagesize=40".
                urlParameters = "&" + string.Join("&", parameters.Select(t => t.Key + "=" + t.Value));
            }

            // Serialization failures are wrapped the same way as in the three-argument overload,
            // so callers only see DaltaLioApiException.
            var requestUrl = endpoint + $"?code={_securityCode}" + urlParameters;

            string json;
            try
            {
                json = JsonConvert.SerializeObject(model);
            }
            catch (Exception exc)
            {
                throw new DaltaLioApiException("Unable to serialize your input model", exc);
            }

            var content = new StringContent(json);
            content.Headers.Add("X-API_KEY", apiKey);

            return await _httpClient.PostAsync(requestUrl, content);
        }

        private async Task<HttpResponseMessage> DeleteContent(string apiKey, string endpoint, Dictionary<string, string> parameters = null)
        {
            var urlParameters = string.Empty;
            if(parameters!=null && parameters.Count>0)
            {
                // Same query building as GetContent. Values are not encoded, so callers must
                // escape them first.
                urlParameters = "&"+string.Join("&", parameters.Select(t => t.Key + "="+t.Value));
            }

            var requestUrl = endpoint + $"?code={_securityCode}" + urlParameters;

            // The API key is a request header, since a DELETE message here has no content to hold
            // it.
            var requestMessage = new HttpRequestMessage(HttpMethod.Delete, requestUrl);
            requestMessage.Headers.Add("X-API_KEY", apiKey);

            return await _httpClient.SendAsync(requestMessage);
        }

        private async Task<HttpResponseMessage> GetContent(string apiKey, string endpoint, Dictionary<string, string> parameters=null)
        {
            var urlParameters = string.Empty;
            if (parameters != null && parameters.Count > 0)
            {
                // An empty or null dictionary leaves only the code parameter in the query.
                urlParameters = "&" + string.Join("&", parameters.Select(t => t.Key + "=" + t.Value));
            }

            var requestUrl = endpoint + $"?code={_securityCode}"+ urlParameters;

            var requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUrl);
            requestMessage.Headers.Add("X-API_KEY", apiKey);

            return await _httpClient.SendAsync(requestMessage);
        }

        /// <summary>
        /// The checks run in a fixed order. The empty-body tests come first, then a raw 500 body,
        /// then envelope parsing, then the envelope's error flag.
        /// </summary>
        private async Task<TResult> ParseAndValidateResponseAsync<TResult>(HttpResponseMessage response) where TResult : class
        {
            var responseStr = await response.Content.ReadAsStringAsync();

            // This must come before the general empty-body check, or an empty 401 would get the
            // generic message instead.
            if (response.StatusCode == HttpStatusCode.Unauthorized && string.IsNullOrEmpty(responseStr))
            {
                throw new DaltaLioApiException("Unhandled authorization error");
            }

            if (string.IsNullOrEmpty(responseStr) && !response.IsSuccessStatusCode)
            {
                throw new DaltaLioApiException("Unhandled exception from tripoffers api");
            }

            // Even a success status with an empty body is rejected, so every endpoint is expected
            // to return an envelope.
            if (string.IsNullOrEmpty(responseStr))
            {
                throw new DaltaLioApiException("Unhandled response type from tripoffers api. response cannot be empty");
            }

            // A 500 body is not parsed; its raw text becomes the exception message. Other failing
            // statuses with a body, such as 400, fall through to envelope parsing.
            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new DaltaLioApiException(responseStr);
            }

            ApiResponse<TResult> apiResult;
            try
            {
                apiResult = JsonConvert.DeserializeObject<ApiResponse<TResult>>(responseStr);
                // This throw lands in the catch below and is rewrapped, so callers see the
                // deserialize message with the null error as its inner exception.
                if (apiResult == null)
                    throw new DaltaLioApiException("Api Result was null.");
            }
            catch (Exception exc)
            {
                throw new DaltaLioApiException("Unhandled response type from tripoffers api. unable to deserialize the response", exc);
            }

            //process result
            //there was an api error
            if (apiResult.IsError)
            {
                // Status and message are joined with " - ". For example, Status "NotFound" and
                // ErrorMessage "Trip missing" give "NotFound - Trip missing".
                if (!string.IsNullOrEmpty(apiResult.Status) && !string.IsNullOrEmpty(apiResult.ErrorMessage))
                {
                    throw new DaltaLioApiException(apiResult.Status + " - " + apiResult.ErrorMessage);
                }
                else if (!string.IsNullOrEmpty(apiResult.Status))
                {
                    throw new DaltaLioApiException(apiResult.Status??"");
                }
                else
                {
                    // With no Status, any ErrorMessage is dropped and only the generic text is
                    // thrown.
                    throw new DaltaLioApiException("Unhandled exception from tripoffers api");
                }
            }

            // Data is returned as deserialized and may be null if a non-error envelope carries no
            // payload.
            return apiResult.Data;
        }

        /// <summary>
        /// Mirrors the generic validator but reads only the base envelope and ignores any Data. It
        /// has no 401 check, so an empty 401 gets the generic exception message.
        /// </summary>
        private async Task ParseAndValidateResponseAsync(HttpResponseMessage response)
        {
            var responseStr = await response.Content.ReadAsStringAsync();

            if (string.IsNullOrEmpty(responseStr) && !response.IsSuccessStatusCode)
            {
                throw new DaltaLioApiException("Unhandled exception from tripoffers api");
            }

            if (string.IsNullOrEmpty(responseStr))
            {
                throw new DaltaLioApiException("Unhandled response type from tripoffers api. response cannot be empty");
            }

            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new DaltaLioApiException(responseStr);
            }

            ApiResponse apiResult;
            try
            {
                apiResult = JsonConvert.DeserializeObject<ApiResponse>(responseStr);
                if (apiResult == null)
                    throw new DaltaLioApiException("Api Result was null.");
            }
            catch (Exception exc)
            {
                throw new DaltaLioApiException("Unhandled response type from tripoffers api. unable to deserialize the response", exc);
            }

            //process result
            //there was an api error
            if (apiResult.IsError)
            {
                if (!string.IsNullOrEmpty(apiResult.Status) && !string.IsNullOrEmpty(apiResult.ErrorMessage))
                {
                    throw new DaltaLioApiException(apiResult.Status + " - " + apiResult.ErrorMessage);
                }
                else if (!string.IsNullOrEmpty(apiResult.Status))
                {
                    throw new DaltaLioApiException(apiResult.Status ?? "");
                }
                else
                {
                    throw new DaltaLioApiException("Unhandled exception from tripoffers api");
                }
            }
        }
    }
}
