/*
 * Flat record of one trip held entirely as text. Every property is a get/set string with no
 * validation, so times, distance and the cancellation field get no type or format checks.
 */
using System;

namespace CymeVel.Model
{
    public class TripBackupModel
    {
        public String RunName { get; set; }
        public string Driver { get; set; }
        public string Vehicle { get; set; }
        public string EventType { get; set; }
        public string CustomerName { get; set; }
        public string AuthNumber { get; set; }
        public string SpaceType { get; set; }
        public string FundingSource { get; set; }
        /// <summary>
        /// Scheduled times are strings, so sorting or comparing them works on text, not on time
        /// values.
        /// </summary>
        public string ScheduledPickupTime { get; set; }
        public string ScheduledDropoffTime { get; set; }
        public string Address { get; set; }
        public string TripPerformTime { get; set; }
        public string TripComments { get; set; }
        public string TripDistance { get; set; }
        public string PickupPhone { get; set; }
        public string DropoffPhone { get; set; }
        public string Other { get; set; }
        public string Other1 { get; set; }
        public string OtherMulti { get; set; }
        public string Cancelled { get; set; }
    }
}
