/*
 * Records who rejected a trip, when and why. Every field except Id is optional.
 */
using System;

namespace DaltaLio.Models
{
    public class TripRejectionDetailsModel
    {
        public int Id { get; set; }      
        public int? RejectedByScheduleViewerClientId { get; set; }
        public string RejectedClientApiKey { get; set; }
        public string RejectedBySV { get; set; }
        public string RejectionReason { get; set; }
        public DateTime? RejectedOnUtc { get; set; }
    }
}
