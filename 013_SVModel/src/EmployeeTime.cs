/*
 * Records one timed employee event with its kind, start and optional end times, vehicle and run
 * ids, and optional coordinates.
 */
using System;

namespace SVModel
{
  public  class EmployeeTime
    {
        /// <summary>
        /// Members take implicit values 0 to 3 in declared order, so reordering them changes their
        /// numbers.
        /// </summary>
        public enum Type
        {
            BeginShift,
            StartBreak,
            FinishShift,
            EndBreak
        }
        public Type TimeType { get; set; }
        public int EmployeeId { get; set; }
        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// The end fields are nullable and may stay unset, while the start time and start ids are
        /// not.
        /// </summary>
        public DateTime? EndDateTime { get; set; }
        public int StartVehicleId { get; set; }
        public int StartRunId { get; set; }
        public int? EndVehicleId { get; set; }
        public int? EndRunId { get; set; }
        public double? StartLat { get; set; }
        public double? StartLon { get; set; }
        public double? EndLat { get; set; }
        public double? EndLon { get; set; }

    }
}
