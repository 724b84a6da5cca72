/*
 * Relative API paths used by the client; each starts with "/", so HttpClient resolves it against
 * the host root of its BaseAddress.
 */
namespace DaltaLio.SDK
{
    public static class EndpointPaths
    {
        public const string API_TRIP_OFFERS = "/api/Trip/offers";
        public const string API_TRIP_OFFERS_ASSIGN = "/api/Trip/offers-assign";
        public const string API_TRIP_OFFERS_REJECT = "/api/Trip/offers-reject";
        public const string API_SPACETYPES = "/api/spacetype";
        public const string API_TRIP_SV = "/api/Trip/sv";
        public const string API_TRIP_OFFERS_GET = "/api/Trip/offers-get";
        public const string API_TRIP_OFFERS_PROVIDER = "/api/Trip/offers-provider";
    }
}
