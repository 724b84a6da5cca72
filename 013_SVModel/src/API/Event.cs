/*
 * Describes one stop sent through the API: a required name and location, an optional comment and
 * phone, and two optional times, with length caps enforced by data annotations.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SVModel.API
{
    public class Event
    {
        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(4000)]
        public string Comment { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string Phone { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public SVModel.API.Location EventLocation { get; set; }

        /// <summary>
        /// Both times are nullable, so a stop may carry neither, one or both.
        /// </summary>
        public Nullable<System.DateTime> PickupOrAppointmentTime { get; set; }
        public Nullable<System.DateTime> NoLaterThan { get; set; }
    }
}
