/*
 * Trip is the serializable concrete ITrip, with auto-properties only. Nothing here keeps TripGUID
 * equal to the TripGUID of PickupEvent and DropoffEvent, or keeps IsCanceled in step with theirs,
 * so whoever builds a trip must set them consistently.
 */
using System;
using System.Collections.Generic;

namespace SchAlgoLib.Model
{
    [Serializable]
    public class Trip : ITrip
    {
        public DateTime ServiceDate { get; set; }

        public RunEventEnum.TripType TheTripType { get; set; }

        public Guid TripGUID { get; set; }

        public IRunEvent PickupEvent { get; set; }
        public IRunEvent DropoffEvent { get; set; }

        public IRun TripRun { get; set; }

        public List<ISpaceTypeCount> SpaceCountList { get; set; }

        public long ScheduleSortOrder { get; set; }

        public int? DefaultDriverId { get; set; }

        public string CustomerName { get; set; }
        public int CustomerId { get; set; }

        public bool IsCanceled { get; set; }
    }
}
