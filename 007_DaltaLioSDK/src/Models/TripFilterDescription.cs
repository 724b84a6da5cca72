/*
 * Filter criteria for listing a client's queued trip offers, turned by the client into path
 * segments and query parameters.
 */
using System;
using DaltaLio.Models.Enums;

namespace DaltaLio.SDK.Models
{
    public class TripFilterDescription
    {
        public int ScheduleViewerClientId { get; set; }
        public ProviderType? ProviderType { get; set; }
        public string ProviderName { get; set; }
        public DateTime TripDateFromUtc { get; set; }
        public DateTime TripDateToUtc { get; set; }
        /// <summary>
        /// All three include flags default to true, so a new filter asks for every status unless a
        /// flag is cleared.
        /// </summary>
        public bool IncludeAccepted { get; set; } = true;
        public bool IncludeRejected { get; set; } = true;
        public bool IncludeAvailable { get; set; } = true;
    }
}
