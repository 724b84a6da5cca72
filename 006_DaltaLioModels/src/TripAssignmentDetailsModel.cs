/*
 * Records who a trip was assigned to and when: route, client and API key, funding sources, driver,
 * vehicle, customer, assigned space type and additional passengers.
 */
using System;

namespace DaltaLio.Models
{
    public class TripAssignmentDetailsModel
    {
        /// <summary>
        /// TripModel refers to this record only through TripAssignmentDetailsId. Every other field
        /// is optional and may be null.
        /// </summary>
        public int Id { get; set; }

        public int? AssignedRouteId { get; set; }

        public int? AssignedScheduleViewerClientId { get; set; }
        public string AssignedClientApiKey { get; set; }
        public int? AssignedTripFundingSourceId { get; set; }
        public int? AssignedCustomerFundingSourceId { get; set; }
        public string AssignedSV { get; set; }

        public int? AssignedDriverEmployeeId { get; set; }
        public int? AssignedPerformedByVehicleId { get; set; }
        public int? AssignedCustomerId { get; set; }
        public DateTime? AssignedOnUtc { get; set; }
        public string AssignedSpaceType { get; set; }
        public string AssignedAdditionalPassenger { get; set; }
    }
}
