/*
 * Pairs one authorization with a list of trips and a nullable excess-mileage figure; nothing here
 * computes them.
 */
using System.Collections.Generic;
using SchAlgoLib.Model;

namespace SVModel
{
    public class TripAuthReportItem
    {
        public TripAuthorization TripAuth { get; set; }
        public List<NSchTrip> TripList { get; set; }
        public double? ExcessMiles { get; set; }
    }
}
