/*
 * Response shapes for a trip query: a count and a notification code beside a list of trips. Each
 * trip holds service level, appointment, passenger counts, pickup and dropoff locations, status
 * and extra fields.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    public class ATMSGetTripsResponse
    {
        public int TripCount { get; set; }
        public int NotificationCode { get; set; }
        public List<ATMSTrip> Trips { get; set; }
    }

    public class ATMSTrip
    {
        public string Region { get; set; }
        public string LevelOfService { get; set; }
        public string LevelOfServiceDescription { get; set; }
        public string LevelOfServiceGroupDescription { get; set; }
        public string PrescheduleDays { get; set; }
        /// <summary>
        /// This and the nullable counts below can be absent; Miles and TripStatus are plain ints
        /// and read 0 when unset.
        /// </summary>
        public DateTime? AppointmentTime { get; set; }
        public int? Escorts { get; set; }
        public int? Attendants { get; set; }
        public int? CarSeats { get; set; }
        /// <summary>
        /// Copay Fee in $.
        /// </summary>
        public int? Copay { get; set; }
        public string CommentsForTP { get; set; }
        /// <summary>
        /// Total Leg Miles.
        /// </summary>
        public int Miles { get; set; }
        public TripStatusObject Trip { get; set; }
        public Rider Rider { get; set; }
        public Location PickUp { get; set; }
        public Location DropOff { get; set; }
        /// <summary>
        /// Integer status, held apart from the status object in the Trip property.
        /// </summary>
        public int TripStatus { get; set; }
        public bool WillCall { get; set; }
        public bool UnableToSign { get; set; }
        public AdditionalFields AdditionalFields { get; set; }
    }
}
