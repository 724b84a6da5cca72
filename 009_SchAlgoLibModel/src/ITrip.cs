/*
 * ITrip declares a trip as its pickup and dropoff events, the run that holds them, per-space-type
 * counts, a sort order and customer fields; it declares only properties.
 */
using System;
using System.Collections.Generic;

namespace SchAlgoLib.Model
{
    public interface ITrip
    {
        DateTime ServiceDate { get; set; }

        RunEventEnum.TripType TheTripType { get; set; }
        Guid TripGUID { get; set; }

        IRunEvent PickupEvent { get; set; }
        IRunEvent DropoffEvent { get; set; }

        IRun TripRun { get; set; }

        List<ISpaceTypeCount> SpaceCountList { get; set; }

        long ScheduleSortOrder { get; set; }

        int? DefaultDriverId { get; set; }

        string CustomerName { get; set; }
        int CustomerId { get; set; }

        bool IsCanceled { get; set; }
    }
}
