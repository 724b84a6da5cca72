using System;
using System.Collections.Generic;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// Trips that share one place (latitude and longitude rounded to two places) and one time,
    /// which the batch scheduler tries to put on one run together.
    /// </summary>
    public class DistinctPickup
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public DateTime ReqTime { get; set; }
        public List<Guid> TripGUIDList { get; set; }
    }

    /// <summary>
    /// A group with its distance (in metres) to the nearest garage, for ordering groups.
    /// </summary>
    public class DistinctPickupAndDist
    {
        public DistinctPickup DistinctPickupObject { get; set; }
        public double MinDistToGarage { get; set; }
    }
}
