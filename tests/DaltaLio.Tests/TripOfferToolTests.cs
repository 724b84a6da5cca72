/*
 * Integration tests for TripOfferTool, run against the in-process trip-offers service that
 * TripOffersServiceFixture starts once and shares among every test in this class. Because the
 * store is shared, each test instance takes a fresh API key and its own client id, and every trip
 * it publishes carries both, so listings and counts see only that test's trips. Trip builds one
 * broker trip with a fixed customer, places and space type, and Publish sends it under this
 * instance's key. The assertions then follow each call through the service and back, including the
 * error text built from failed replies.
 */
using DaltaLio.Models;
using DaltaLio.Models.Enums;
using DaltaLio.SDK;
using DaltaLio.SDK.Models;
using SVInfrastructure.SvShared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DaltaLio.Tests
{
    public class TripOfferToolTests : IClassFixture<TripOffersServiceFixture>
    {
        /// <summary>
        /// Static, so it outlives test instances; xUnit creates one instance per test, and
        /// Interlocked.Increment hands each instance a different id (101, 102, ...) even when tests
        /// run in parallel.
        /// </summary>
        private static int _lastClientId = 100;
        private readonly TripOffersServiceFixture _service;
        private readonly TripOfferTool _tool;
        private readonly string _key = Guid.NewGuid().ToString();
        private readonly int _clientId = Interlocked.Increment(ref _lastClientId);

        public TripOfferToolTests(TripOffersServiceFixture service)
        {
            _service = service;
            _tool = service.Tool;
        }

        /// <summary>
        /// Only this instance's client may take the trip, which keeps the client-filtered listings
        /// below free of other tests' trips.
        /// </summary>
        private TripModelDetailed Trip(DateTime startUtc, ProviderType providerType = ProviderType.Broker) => new TripModelDetailed
        {
            TripStartDateUtc = startUtc,
            SpaceType = "AMB",
            AuthNo = "A1",
            TripProviderName = "Acme Broker",
            TripProviderType = providerType,
            AssignableToClients = new HashSet<int> { _clientId },
            Customer = new CustomerModel { CustomerName = "Jo Doe", Phone = "555-0100" },
            PickupEvent = new ServiceModel { City = "Springfield", ServiceEventType = ServiceEventType.Pickup },
            DropoffEvent = new ServiceModel { City = "Shelbyville", ServiceEventType = ServiceEventType.Dropoff }
        };

        private Task<TripModel> Publish(DateTime startUtc, ProviderType providerType = ProviderType.Broker) =>
            _tool.AddTripToTripOffersAsync(_key, Trip(startUtc, providerType));

        /// <summary>
        /// Jan(5) is 5 January 2025 at 09:30, with DateTimeKind.Unspecified.
        /// </summary>
        private static DateTime Jan(int day) => new DateTime(2025, 1, day, 9, 30, 0);

        [Fact]
        public async Task PublishesTripAsOffer()
        {
            var offered = await Publish(Jan(5));

            Assert.NotEqual(Guid.Empty, offered.TripGUID);
            Assert.True(offered.TripProviderId > 0);
            Assert.Equal("AMB", offered.SpaceType);
            Assert.Equal(Jan(5), offered.TripStartDateUtc);
        }

        [Fact]
        public async Task ListsOffersForClientWithFiltersAndPaging()
        {
            // Five trips for one client: 10, 11 and 12 January from the broker, 10 February
            // outside the date range, and 13 January from a facility, which the ProviderType
            // filter drops; the 12 January trip is then rejected by this client.
            await Publish(Jan(10));
            var second = await Publish(Jan(11));
            var rejected = await Publish(Jan(12));
            await Publish(new DateTime(2025, 2, 10));
            await Publish(Jan(13), ProviderType.Facility);
            await _tool.RejectTripAsync(_key, rejected.TripGUID, new TripRejectionDetailsModel { RejectedByScheduleViewerClientId = _clientId });

            var filter = new TripFilterDescription
            {
                ScheduleViewerClientId = _clientId,
                ProviderType = ProviderType.Broker,
                ProviderName = "Acme Broker",
                TripDateFromUtc = new DateTime(2025, 1, 1),
                TripDateToUtc = new DateTime(2025, 1, 31, 23, 59, 59),
                IncludeRejected = false
            };
            // With rejected trips left out, only 10 and 11 January match, so TotalResults is 2.
            // The assertions show one result per page, two pages, and 11 January on page 2, so the
            // listing runs in start order.
            var page2 = await _tool.GetTripsInOffersQueueForClientAsync(_key, filter, 2, 1);

            Assert.Equal(2, page2.TotalResults);
            Assert.Equal(2, page2.TotalPages);
            Assert.Equal(2, page2.Page);
            Assert.Equal(second.TripGUID, Assert.Single(page2.Data).TripGUID);

            filter.IncludeRejected = true;
            // Flipping both flags leaves only the rejected 12 January trip.
            filter.IncludeAvailable = false;
            var rejectedOnly = await _tool.GetTripsInOffersQueueForClientAsync(_key, filter, 1, 10);
            Assert.Equal(rejected.TripGUID, Assert.Single(rejectedOnly.Data).TripGUID);
        }

        [Fact]
        public async Task ListsOffersForClientByAProviderNameWithAnAmpersand()
        {
            // The plain broker trip on the same day must not match, so a single hit shows that the
            // name, ampersand and all, reached the service whole as a filter value.
            await Publish(Jan(16));
            var trip = Trip(Jan(16));
            trip.TripProviderName = "Smith & Sons";
            var offered = await _tool.AddTripToTripOffersAsync(_key, trip);

            var filter = new TripFilterDescription
            {
                ScheduleViewerClientId = _clientId,
                ProviderName = "Smith & Sons",
                TripDateFromUtc = new DateTime(2025, 1, 1),
                TripDateToUtc = new DateTime(2025, 1, 31)
            };
            var listed = await _tool.GetTripsInOffersQueueForClientAsync(_key, filter, 1, 10);

            Assert.Equal(offered.TripGUID, Assert.Single(listed.Data).TripGUID);
        }

        [Fact]
        public async Task ListsOffersForApiKey()
        {
            var first = await Publish(Jan(3));
            var second = await Publish(Jan(4));
            // Same start day but a different key; the listing by key must leave it out.
            await _tool.AddTripToTripOffersAsync(Guid.NewGuid().ToString(), Trip(Jan(4)));

            var listed = await _tool.GetTripsInOfferQueueForApiAsync(_key, 1);

            Assert.Equal(2, listed.TotalResults);
            // Both trips come back in publish order, which here is also start order.
            Assert.Equal(new[] { first.TripGUID, second.TripGUID }, listed.Data.Select(t => t.TripGUID));
        }

        [Fact]
        public async Task GetsOneOffer()
        {
            var offered = await Publish(Jan(6));

            var trip = await _tool.GetTripInOfferQueueByTripGuidAndApiKeyAsync(offered.TripGUID, _key);

            Assert.Equal(offered.TripGUID, trip.TripGUID);
            Assert.Equal("Jo Doe", trip.Customer.CustomerName);
            Assert.Equal("Springfield", trip.PickupEvent.City);
        }

        [Fact]
        public async Task UpdatesOneOfferWithWhatIsGiven()
        {
            var offered = await Publish(Jan(7));
            // Only some fields are given. The assertions below check that the given ones change
            // and that the rest, such as the customer name, drop-off city and space type, are
            // kept.
            var update = new UpdateTripOfferModel
            {
                AuthorizationNumber = "B2",
                TripType = "Return",
                Customer = new UpdateTripOfferCustomerModel { Phone = "555-0199" },
                PickupEvent = new UpdateTripOfferServiceModel { City = "Capital City" }
            };

            var trip = await _tool.UpdateTripInTripOffersQueueAsync(update, offered.TripGUID, _key);

            Assert.Equal("B2", trip.AuthNo);
            // The text "Return" comes back as the TripType enum value.
            Assert.Equal(TripType.Return, trip.TripType);
            Assert.Equal("555-0199", trip.Customer.Phone);
            Assert.Equal("Jo Doe", trip.Customer.CustomerName);
            Assert.Equal("Capital City", trip.PickupEvent.City);
            Assert.Equal("Shelbyville", trip.DropoffEvent.City);
            Assert.Equal("AMB", trip.SpaceType);
        }

        [Fact]
        public async Task WithdrawsOneOffer()
        {
            var offered = await Publish(Jan(8));

            var withdrawn = await _tool.DeleteTripFromTripOfferQueueAsync(offered.TripGUID, _key);

            Assert.Equal(offered.TripGUID, withdrawn.TripGUID);
            // Once withdrawn, the offer can no longer be fetched, and the lookup fails with the
            // tool's exception.
            await Assert.ThrowsAsync<DaltaLioApiException>(() => _tool.GetTripInOfferQueueByTripGuidAndApiKeyAsync(offered.TripGUID, _key));
        }

        [Fact]
        public async Task AssignsOneOfferOnce()
        {
            var offered = await Publish(Jan(9));

            var assigned = await _tool.AssignTripAsync(_key, offered.TripGUID, new TripAssignmentDetailsModel { AssignedScheduleViewerClientId = 21 });
            // A second assignment to another client does not replace the first: the service
            // answers with the existing assignment, with the same Id and still client 21.
            var late = await _tool.AssignTripAsync(_key, offered.TripGUID, new TripAssignmentDetailsModel { AssignedScheduleViewerClientId = 22 });

            Assert.True(assigned.Id > 0);
            Assert.Equal(21, assigned.AssignedScheduleViewerClientId);
            Assert.NotNull(assigned.AssignedOnUtc);
            Assert.Equal(assigned.Id, late.Id);
            Assert.Equal(21, late.AssignedScheduleViewerClientId);
        }

        [Fact]
        public async Task RejectsOneOffer()
        {
            var offered = await Publish(Jan(14));

            var rejection = await _tool.RejectTripAsync(_key, offered.TripGUID, new TripRejectionDetailsModel { RejectionReason = "No wheelchair van" });
            var trip = await _tool.GetTripInOfferQueueByTripGuidAndApiKeyAsync(offered.TripGUID, _key);

            Assert.True(rejection.Id > 0);
            Assert.NotNull(rejection.RejectedOnUtc);
            // The trip points to its rejection by Id, and the reason text is stored with it.
            Assert.Equal(rejection.Id, trip.TripRejectionDetailsId);
            Assert.Equal("No wheelchair van", trip.TripRejectionDetails.RejectionReason);
        }

        [Fact]
        public async Task AnswersNormalizedSpaceTypes()
        {
            var spaceTypes = await _tool.GetNormalizedSpaceTypesAsync(_key);

            // Both the content of the list and its order are checked.
            Assert.Equal(new[] { "AMB", "WCH", "STR" }, spaceTypes.Select(s => s.SpaceType));
        }

        [Fact]
        public async Task CreatesAcceptedTripInSchedulingDatabase()
        {
            var offered = await Publish(Jan(15));
            var assigned = await _tool.AssignTripAsync(_key, offered.TripGUID, new TripAssignmentDetailsModel { AssignedScheduleViewerClientId = _clientId });

            // Takes the assignment Id, not the trip GUID; the fixture's store files the scheduled
            // trip under that Id.
            await _tool.CreateTripInGalbeVan(_key, assigned.Id);

            Assert.Equal(offered.TripGUID, _service.Store.ScheduledTrips[assigned.Id].TripGUID);
        }

        [Fact]
        public async Task ErrorRepliesBecomeDaltaLioApiException()
        {
            var missing = Guid.NewGuid();

            var notFound = await Assert.ThrowsAsync<DaltaLioApiException>(() => _tool.GetTripInOfferQueueByTripGuidAndApiKeyAsync(missing, _key));
            // The exception message joins the reply's status name and its text with " - ".
            Assert.Equal($"NotFound - No trip offer {missing}", notFound.Message);

            // No assignment has this Id, so the service answers NotFound and puts the Id in its
            // text.
            var noAssignment = await Assert.ThrowsAsync<DaltaLioApiException>(() => _tool.CreateTripInGalbeVan(_key, int.MaxValue));
            Assert.Equal($"NotFound - No trip assignment {int.MaxValue}", noAssignment.Message);

            // An empty key yields a generic authorization message rather than a status and text.
            var noKey = await Assert.ThrowsAsync<DaltaLioApiException>(() => _tool.GetNormalizedSpaceTypesAsync(""));
            Assert.Equal("Unhandled authorization error", noKey.Message);
        }
    }
}
