/*
 * Reports one event performed on a run: the run, vehicle and employee ids, the event and perform
 * types, the last known and performing coordinates, the time, and an event name up to 256
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SVModel.API
{
    public class RunStat
    {
        /// <summary>
        /// Required never fails on the int, double and DateTime fields, so zero or default values
        /// pass.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public int RunId { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public int VehicleId { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public int EmployeeeId { get; set; }

        /// <summary>
        /// Required rejects null and empty strings here, but these two fields have no length cap.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public string EventType { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public string PerformType { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public double LastLat { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public double LastLon { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public double PerformLat { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public double PerformLon { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public DateTime ArriveOrPerformDateTime { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [MaxLength(256)]
        public string EventName { get; set; }

    }
}
