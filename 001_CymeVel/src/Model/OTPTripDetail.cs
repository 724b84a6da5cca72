/*
 * Builds an NSchTrip copy for on-time performance detail and adds a TimeDiff value. The
 * constructor leaves TimeDiff at zero for the caller to fill. After the base parameterless
 * constructor runs, the constructor assigns the listed NSchTrip properties one by one from the
 * source trip.
 */
using SVModel;
using System;
using System.Linq;

namespace CymeVel.Model
{
    public class OTPTripDetail: NSchTrip
    {

        /// <summary>
        /// Actual time of scheduled pickup/dropoff or will call - the difference in minutes from the previous driver event
        /// </summary>
        public TimeSpan TimeDiff { get; set; }

        /// <summary>
        /// Construct a OTPDetail from an NSchTrip
        /// </summary>
        /// <param name="trip"></param>
        public OTPTripDetail(NSchTrip trip)
        {
            // Only the properties assigned below carry over; every other NSchTrip property keeps
            // its default. A property added to NSchTrip therefore needs a matching line here to
            // appear on the detail. A null trip throws on the first read.
            AmountPaid = trip.AmountPaid;
            AuthNo = trip.AuthNo;
            Caller = trip.Caller;
            CreByObject = trip.CreByObject;
            Customer = trip.Customer;
            Distance = trip.Distance;
            DistanceSort = trip.DistanceSort;
            DOWTemplate = trip.DOWTemplate;
            DriverEmployeeId = trip.DriverEmployeeId;
            DropoffEvent = trip.DropoffEvent;
            EstimatedDistance = trip.EstimatedDistance;
            FundingSourceId = trip.FundingSourceId;
            PayeeFundingSourceId = trip.PayeeFundingSourceId;
            ImportDistance = trip.ImportDistance;
            ImportDistanceDouble = trip.ImportDistanceDouble;
            IsCanceled = trip.IsCanceled;
            IsDryRun = trip.IsDryRun;
            IsScheduled = trip.IsScheduled;
            LegacyCustomerId = trip.LegacyCustomerId;
            Other = trip.Other;
            PickupEvent = trip.PickupEvent;
            RunId = trip.RunId;
            RunName = trip.RunName;
            ServiceDate = trip.ServiceDate;
            ServiceLevel = trip.ServiceLevel;
            SpaceCountList = trip.SpaceCountList;
            SpaceType = trip.SpaceType;
            TravelTime = trip.TravelTime;
            TripBillingAdjustments = trip.TripBillingAdjustments;
            TripCharge = trip.TripCharge;
            TripCharges = trip.TripCharges;
            PayeeTripCharges = trip.PayeeTripCharges;
            TripGUID = trip.TripGUID;
            TripPurpose = trip.TripPurpose;
            WillCallStatus = trip.WillCallStatus;
        }
    }
}
