/*
 * Gathers one sync pass: incoming trips, auth numbers already present, and counts to add, update
 * and cancel; both lists start empty, not null.
 */
using System.Collections.Generic;

namespace SVModel.API.MTM
{
    public class SyncingTripsModels
    {
        public List<MtmTripTransferModel> TripsInMTMSync { get; set; } = new List<MtmTripTransferModel>();
        public List<string> ExistingAuths { get; set; } = new List<string>();
        public int NumberOfTripsToBeAdded { get; set; }
        public int NumberOftripsToBeUpdated { get; set; }
        public int NumberOfTripsToBeCanceled { get; set; }
    }
}
