/*
 * Groups a list of NSchTrip items under one AuthId Guid, with an excess-miles figure.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class AuthTripCollection
    {
        public Guid AuthId { get; set; }
        public List<NSchTrip> TripList { get; set; }
        public double ExcessMiles { get; set; }
    }
}
