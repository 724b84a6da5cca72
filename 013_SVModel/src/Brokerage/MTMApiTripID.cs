/*
 * Serializable trip key: authorization number, trip GUID and service date.
 */
using System;

namespace SVModel.Brokerage
{
    [Serializable]
    public class MTMApiTripID
    {
        public string AuthNo { get; set; }
        public Guid TripGUID { get; set; }
        public DateTime ServiceDate { get; set; }
    }
}
