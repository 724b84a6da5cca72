/*
 * Thin async wrapper over DaltaLioTripOffersClient for a trip-offer queue. It covers listing
 * queued trips by API key or by client filter, adding, fetching, updating and deleting a trip by
 * its Guid, and assigning or rejecting a trip. The constructor builds one client from the
 * AppEnvironment, and every method uses that client. Each method awaits a single client call and
 * returns its result unchanged, so any exception from the client reaches the caller.
 */
using DaltaLio.Models;
using DaltaLio.SDK;
using DaltaLio.SDK.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SVInfrastructure.SvShared
{
    public class TripOfferTool
    {
        private DaltaLioTripOffersClient _client;

        public TripOfferTool(AppEnvironment environment)
        {
            _client = new DaltaLioTripOffersClient(environment);
        }

        /// <summary>
        /// Only a page number is passed here; how large a page is depends on the client.
        /// </summary>
        public async Task<PagedResultModel<TripModelDetailed>> GetTripsInOfferQueueForApiAsync(string apiKey, int page)
        {
            return await _client.GetTripsInOffersQueueForApiKeyAsync(apiKey, page);
        }

        public async Task<TripModel> AddTripToTripOffersAsync(string apiKey, TripModelDetailed trip)
        {
            return await _client.AddTripToTripOffersAsync(apiKey, trip);
        }
        /// <summary>
        /// T must be a class implementing ITripModel, which lets the caller choose the returned
        /// model type instead of TripModel.
        /// </summary>
        public async Task<T> AddTripToTripOffersAsync<T>(string apiKey, TripModelDetailed trip) where T : class, ITripModel
        {

            return await _client.AddTripToTripOffersAsync<T>(apiKey, trip);
        }

        /// <summary>
        /// Argument order here is tripGuid then apiKey, the reverse of the list and add methods, so
        /// positional calls must follow it.
        /// </summary>
        public async Task<TripModelDetailed> GetTripInOfferQueueByTripGuidAndApiKeyAsync(Guid tripGuid, string apiKey)
        {
            return await _client.GetTripInOfferQueueByTripGuidAndApiKeyAsync(tripGuid, apiKey);
        }

        /// <summary>
        /// The returned TripModelDetailed is whatever the client sends back for the deleted trip.
        /// </summary>
        public async Task<TripModelDetailed> DeleteTripFromTripOfferQueueAsync(Guid tripGuid, string apiKey)
        {
            return await _client.DeleteTripFromTripOfferQueueByTripGuidAndApiKeyAsync(tripGuid, apiKey);
        }

        /// <summary>
        /// The update model comes first, before tripGuid and apiKey.
        /// </summary>
        public async Task<TripModelDetailed> UpdateTripInTripOffersQueueAsync(UpdateTripOfferModel updatedTrip, Guid tripGuid, string apiKey)
        {
            return await _client.UpdateTripInTripOffersQueueAsync(updatedTrip, tripGuid, apiKey);
        }

        /// <summary>
        /// This method makes exactly the same client call as GetTripsInOffersQueueForClientAsync
        /// below, so the two methods return the same results for the same arguments.
        /// </summary>
        public async Task<PagedResultModel<TripModelDetailed>> GetTripsInOffersQueueForClientByProviderTypeAsync(string apiKey, TripFilterDescription filter, int page, int pageSize)
        {
            return await _client.GetTripsInOffersQueueForClientAsync(apiKey, filter, page, pageSize);
        }
        public async Task<PagedResultModel<TripModelDetailed>> GetTripsInOffersQueueForClientAsync(string apiKey, TripFilterDescription filter, int page, int pageSize)
        {
            return await _client.GetTripsInOffersQueueForClientAsync(apiKey, filter, page, pageSize);
        }

        public async Task<TripAssignmentDetailsModel> AssignTripAsync(string apiKey, Guid tripGuid, TripAssignmentDetailsModel tripDetails)
        {
            return await _client.AssignTripAsync(apiKey, tripGuid, tripDetails);
        }

        /// <summary>
        /// Like AssignTripAsync, this takes apiKey first, then tripGuid, and returns the client's
        /// details model.
        /// </summary>
        public async Task<TripRejectionDetailsModel> RejectTripAsync(
            string apiKey, Guid tripGuid, TripRejectionDetailsModel tripDetails)
        {
            return await _client.RejectTripAsync(apiKey, tripGuid, tripDetails);
        }

        public async Task<IEnumerable<NormalizedSpaceTypeModel>> GetNormalizedSpaceTypesAsync(string apiKey)
        {
            return await _client.GetNormalizedSpaceTypesAsync(apiKey);
        }

        /// <summary>
        /// This forwards only the assignment id and API key to CreateTripInSVDatabase and returns
        /// no value.
        /// </summary>
        public async Task CreateTripInGalbeVan(string apiKey, int assignmentId)
        {
            await _client.CreateTripInSVDatabase(apiKey, assignmentId);
        }
    }
}
