// Stand-in for the trip-offers web service: the offered trips, their assignments and rejections, and the scheduling database, kept in memory.
using DaltaLio.Models;
using DaltaLio.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TripOffersService
{
    /// <summary>
    /// A failure answered to the caller as an error envelope with this HTTP status.
    /// </summary>
    public class TripOffersException : Exception
    {
        public int StatusCode { get; }
        public string Status { get; }

        public TripOffersException(int statusCode, string status, string message) : base(message)
        {
            StatusCode = statusCode;
            Status = status;
        }

        public static TripOffersException BadRequest(string message) => new TripOffersException(400, "BadRequest", message);
        public static TripOffersException NotFound(string message) => new TripOffersException(404, "NotFound", message);
    }

    public class TripOffersStore
    {
        /// <summary>
        /// Page size of a provider's own list, whose caller sends only the page.
        /// </summary>
        public const int API_KEY_PAGE_SIZE = 40;

        private readonly object _lock = new object();
        private readonly Dictionary<Guid, TripModelDetailed> _trips = new Dictionary<Guid, TripModelDetailed>();
        private readonly Dictionary<Guid, string> _publishedBy = new Dictionary<Guid, string>();
        private readonly Dictionary<string, int> _providerIds = new Dictionary<string, int>();
        private readonly Dictionary<int, Guid> _assignments = new Dictionary<int, Guid>();
        private readonly Dictionary<int, TripModelDetailed> _scheduledTrips = new Dictionary<int, TripModelDetailed>();
        private int _lastRejectionId;

        /// <summary>
        /// The scheduling database: each accepted trip created there, by its assignment id.
        /// </summary>
        public IReadOnlyDictionary<int, TripModelDetailed> ScheduledTrips => _scheduledTrips;

        public List<NormalizedSpaceTypeModel> SpaceTypes { get; } = new List<NormalizedSpaceTypeModel>
        {
            new NormalizedSpaceTypeModel { Id = 1, SpaceType = "AMB", Description = "Ambulatory" },
            new NormalizedSpaceTypeModel { Id = 2, SpaceType = "WCH", Description = "Wheelchair" },
            new NormalizedSpaceTypeModel { Id = 3, SpaceType = "STR", Description = "Stretcher" }
        };

        public TripModelDetailed Publish(string apiKey, TripModelDetailed trip)
        {
            if (trip.PickupEvent == null || trip.DropoffEvent == null)
                throw TripOffersException.BadRequest("A trip offer needs its pickup and dropoff events");

            lock (_lock)
            {
                if (trip.TripGUID == Guid.Empty) trip.TripGUID = Guid.NewGuid();
                if (_trips.ContainsKey(trip.TripGUID))
                    throw new TripOffersException(409, "Conflict", $"Trip offer {trip.TripGUID} exists already");

                // Each API key publishes as one provider.
                if (!_providerIds.TryGetValue(apiKey, out var providerId))
                    _providerIds[apiKey] = providerId = _providerIds.Count + 1;

                trip.TripProviderId = providerId;
                trip.TripAssignmentDetails = null;
                trip.TripAssignmentDetailsId = null;
                trip.TripRejectionDetails = null;
                trip.TripRejectionDetailsId = null;
                trip.HasWebhooks = new[] { trip.OnTripAcceptedWebhookUrl, trip.OnTripRejectedWebhookUrl, trip.OnTripAutoExpireWebhookUrl }
                    .Any(u => !string.IsNullOrEmpty(u));

                _trips[trip.TripGUID] = trip;
                _publishedBy[trip.TripGUID] = apiKey;
                return trip;
            }
        }

        /// <summary>
        /// The offers a client may take (an empty AssignableToClients means anyone), within the trip
        /// dates, of the provider type and name when given, and in the states asked for.
        /// </summary>
        public PagedResultModel<TripModelDetailed> ListForClient(int clientId, ProviderType? providerType, string providerName,
            DateTime fromUtc, DateTime toUtc, bool includeAccepted, bool includeRejected, bool includeAvailable, int page, int pageSize)
        {
            lock (_lock)
            {
                var found = _trips.Values.Where(t =>
                    (t.AssignableToClients.Count == 0 || t.AssignableToClients.Contains(clientId))
                    && t.TripStartDateUtc >= fromUtc && t.TripStartDateUtc <= toUtc
                    && (providerType == null || t.TripProviderType == providerType)
                    && (string.IsNullOrEmpty(providerName) || string.Equals(t.TripProviderName, providerName, StringComparison.OrdinalIgnoreCase))
                    && (t.TripAssignmentDetails != null ? includeAccepted
                        : t.TripRejectionDetails != null ? includeRejected
                        : includeAvailable));
                return Page(found, page, pageSize);
            }
        }

        /// <summary>
        /// The offers that this API key published.
        /// </summary>
        public PagedResultModel<TripModelDetailed> ListForApiKey(string apiKey, int page)
        {
            lock (_lock)
            {
                return Page(_trips.Values.Where(t => _publishedBy[t.TripGUID] == apiKey), page, API_KEY_PAGE_SIZE);
            }
        }

        private static PagedResultModel<TripModelDetailed> Page(IEnumerable<TripModelDetailed> trips, int page, int pageSize)
        {
            if (page < 1 || pageSize < 1) throw TripOffersException.BadRequest("page and pagesize start at 1");

            var all = trips.OrderBy(t => t.TripStartDateUtc).ThenBy(t => t.TripGUID).ToList();
            var totalPages = (all.Count + pageSize - 1) / pageSize;
            // A page past the end answers the last one.
            page = Math.Max(1, Math.Min(page, totalPages));
            var data = all.Skip((page - 1) * pageSize).Take(pageSize).ToList();
            return new PagedResultModel<TripModelDetailed>(page, totalPages, pageSize, data.Count, all.Count, data);
        }

        public TripModelDetailed Get(string apiKey, Guid tripGuid)
        {
            lock (_lock)
            {
                return FindPublished(apiKey, tripGuid);
            }
        }

        public TripModelDetailed Withdraw(string apiKey, Guid tripGuid)
        {
            lock (_lock)
            {
                var trip = FindPublished(apiKey, tripGuid);
                _trips.Remove(tripGuid);
                _publishedBy.Remove(tripGuid);
                return trip;
            }
        }

        /// <summary>
        /// Applies what the update gives: null values and empty strings leave a field as it is.
        /// </summary>
        public TripModelDetailed Update(string apiKey, Guid tripGuid, UpdateTripOfferModel update)
        {
            var tripType = default(TripType);
            if (!string.IsNullOrEmpty(update.TripType) && !Enum.TryParse(update.TripType, true, out tripType))
                throw TripOffersException.BadRequest($"Unknown trip type {update.TripType}");

            lock (_lock)
            {
                var trip = FindPublished(apiKey, tripGuid);
                if (!string.IsNullOrEmpty(update.SpaceType)) trip.SpaceType = update.SpaceType;
                if (update.ImportDistance.HasValue) trip.ImportDistance = update.ImportDistance;
                if (update.TripStartDateUTC.HasValue) trip.TripStartDateUtc = update.TripStartDateUTC.Value;
                if (!string.IsNullOrEmpty(update.AuthorizationNumber)) trip.AuthNo = update.AuthorizationNumber;
                if (update.OfferExpiresUTC.HasValue) trip.AutoRejectTripOnUtc = update.OfferExpiresUTC;
                if (!string.IsNullOrEmpty(update.TripType)) trip.TripType = tripType;
                if (update.AdditionalPassengers != null)
                    trip.AdditonalPassengers = update.AdditionalPassengers
                        .Select(p => new AdditonalPassengerModel { SpaceType = p.SpaceType, NumberOfPassengers = p.NumberOfPassengers })
                        .ToList();
                if (update.Customer != null) CopyGiven(update.Customer, trip.Customer ?? (trip.Customer = new CustomerModel()));
                if (update.PickupEvent != null) CopyGiven(update.PickupEvent, trip.PickupEvent);
                if (update.DropoffEvent != null) CopyGiven(update.DropoffEvent, trip.DropoffEvent);
                return trip;
            }
        }

        /// <summary>
        /// Copies each property that the update gives (not null) onto the target's property of the
        /// same name.
        /// </summary>
        private static void CopyGiven(object update, object target)
        {
            foreach (var property in update.GetType().GetProperties())
            {
                var value = property.GetValue(update);
                var targetProperty = target.GetType().GetProperty(property.Name);
                if (value != null && targetProperty != null) targetProperty.SetValue(target, value);
            }
        }

        /// <summary>
        /// A trip is taken once: a later taker is answered with the assignment that stands.
        /// </summary>
        public TripAssignmentDetailsModel Assign(string apiKey, Guid tripGuid, TripAssignmentDetailsModel assignment)
        {
            lock (_lock)
            {
                var trip = Find(tripGuid);
                if (trip.TripAssignmentDetails != null) return trip.TripAssignmentDetails;

                assignment.Id = _assignments.Count + 1;
                assignment.AssignedClientApiKey = assignment.AssignedClientApiKey ?? apiKey;
                assignment.AssignedOnUtc = assignment.AssignedOnUtc ?? DateTime.UtcNow;
                trip.TripAssignmentDetails = assignment;
                trip.TripAssignmentDetailsId = assignment.Id;
                _assignments[assignment.Id] = tripGuid;
                return assignment;
            }
        }

        public TripRejectionDetailsModel Reject(string apiKey, Guid tripGuid, TripRejectionDetailsModel rejection)
        {
            lock (_lock)
            {
                var trip = Find(tripGuid);
                rejection.Id = ++_lastRejectionId;
                rejection.RejectedClientApiKey = rejection.RejectedClientApiKey ?? apiKey;
                rejection.RejectedOnUtc = rejection.RejectedOnUtc ?? DateTime.UtcNow;
                trip.TripRejectionDetails = rejection;
                trip.TripRejectionDetailsId = rejection.Id;
                return rejection;
            }
        }

        /// <summary>
        /// Creates the assigned trip in the scheduling database; a repeated call leaves one copy.
        /// </summary>
        public void CreateScheduledTrip(int assignmentId)
        {
            lock (_lock)
            {
                if (!_assignments.TryGetValue(assignmentId, out var tripGuid) || !_trips.TryGetValue(tripGuid, out var trip))
                    throw TripOffersException.NotFound($"No trip assignment {assignmentId}");
                _scheduledTrips[assignmentId] = trip;
            }
        }

        private TripModelDetailed Find(Guid tripGuid)
        {
            if (!_trips.TryGetValue(tripGuid, out var trip)) throw TripOffersException.NotFound($"No trip offer {tripGuid}");
            return trip;
        }

        /// <summary>
        /// A provider reaches only the offers that its own API key published.
        /// </summary>
        private TripModelDetailed FindPublished(string apiKey, Guid tripGuid)
        {
            if (!_publishedBy.TryGetValue(tripGuid, out var publisher) || publisher != apiKey)
                throw TripOffersException.NotFound($"No trip offer {tripGuid}");
            return _trips[tripGuid];
        }
    }
}
