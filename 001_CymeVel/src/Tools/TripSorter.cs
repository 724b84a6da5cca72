/*
 * Orders trips for a table sort by a column name given at construction, through the non-generic
 * IComparer, so items arrive as object and are cast to SchTrip. Compare swaps the two trips when
 * the order is descending, upper-cases the column name and chooses one key from a switch. Four
 * columns pass to private helpers that break ties with further fields. Because the swap happens
 * before any helper runs, descending order reverses the tie-break keys as well as the main key.
 * The column and direction stay fixed for the sorter's lifetime.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using System;
using System.Collections;

namespace CymeVel.Tools
{
    class TripSorter : IComparer
    {
        /// <summary>
        /// Header text of the column being sorted; it is matched without regard to case because
        /// Compare upper-cases it on every call.
        /// </summary>
        string _column;
        /// <summary>
        /// When false, Compare swaps its arguments instead of negating results, so every key and
        /// tie-break is reversed.
        /// </summary>
        bool _isAscending;

        public TripSorter(string column, bool isAscending)
        {
            this._column = column;
            this._isAscending = isAscending;
        }

        /// <summary>
        /// Patient order is name summary, then service date, then requested pickup time, then
        /// funding-source name. Example: two trips with the same name on the same date, requested
        /// for 9:00 and 8:30, put the 8:30 trip first.
        /// </summary>
        int ComparePassengerNames(SchTrip a, SchTrip b)
        {
            int diff = a.TripCustomer.NameSummary.CompareTo(b.TripCustomer.NameSummary);
            if (diff == 0)
            {
                diff = (a.ServiceDate).CompareTo(b.ServiceDate);
            }
            if (diff == 0)
            {
                // The requested-time tie-break applies only when both trips have a value; if
                // either is missing, the pair stays tied and moves on to the funding-source check.
                if(a.PickupEvent.ReqTime.HasValue)
                {
                    if(b.PickupEvent.ReqTime.HasValue)
                    {
                        diff = (a.PickupEvent.ReqTime.Value).CompareTo(b.PickupEvent.ReqTime.Value);
                    }
                }
            }
            // When either trip has no funding source, the pair stays tied and the method returns
            // 0.
            if (diff == 0 && b.FundingSource != null && a.FundingSource != null)
            {
                diff = a.FundingSource.Name.CompareTo(b.FundingSource.Name);
            }
            return diff;
        }

        /// <summary>
        /// Funding-source order, then service date, then passenger name. When either trip has no
        /// funding source the first key is skipped and the date decides.
        /// </summary>
        int CompareFundingSources(SchTrip a, SchTrip b)
        {
            int diff = 0;
            if (b.FundingSource != null && a.FundingSource != null)
            {
                diff = a.FundingSource.Name.CompareTo(b.FundingSource.Name);
            }
            if(diff == 0)
            {
                diff = a.ServiceDate.CompareTo(b.ServiceDate);
            }
            if(diff == 0)
            {
                diff = a.TripCustomer.NameSummary.CompareTo(b.TripCustomer.NameSummary);
            }
            return diff;
        }

        /// <summary>
        /// Orders by the creator value, then by creation time, so each creator's trips group
        /// together in time order.
        /// </summary>
        int CompareCreation(SchTrip a, SchTrip b)
        {
            int diff = a.CreBy.CompareTo(b.CreBy);
            if(diff == 0)
            {
                diff = a.CreDateTime.CompareTo(b.CreDateTime);
            }
            return diff;
        }

        /// <summary>
        /// Returns the CompareTo sign of left against right. In descending order left is y, so the
        /// result is reversed without negating it.
        /// </summary>
        int IComparer.Compare(Object x, Object y)
        {
           SchTrip left;
           SchTrip right;
            if(this._isAscending)
            {
                left = (SchTrip)x;
                right = (SchTrip)y;
            }
            else
            {
                left = (SchTrip)y;
                right = (SchTrip)x;
            }
            // Upper-casing lets 'Pu Time' and 'PU TIME' reach the same case; labels not listed
            // fall to default.
            string column = _column.ToUpper();

            switch (column)
            {
                case "DATE":
                    return left.ServiceDate.CompareTo(right.ServiceDate);
                // Both labels sort by the start of the pickup window. GetValueOrDefault makes a
                // missing value compare as its type's default, so such trips gather at one end.
                case "FROM TIME":
                case "PU TIME":
                    return left.PickupEvent.NoSoonerThan.GetValueOrDefault().CompareTo(right.PickupEvent.NoSoonerThan.GetValueOrDefault());
                case "TO TIME":
                case "DO TIME":
                // These three labels share the end of the dropoff window as their key.
                case "APT TIME":
                   return left.DropoffEvent.NoLaterThan.GetValueOrDefault().CompareTo(right.DropoffEvent.NoLaterThan.GetValueOrDefault());
                case "NOTIFICATION STATUS":
                    return left.NotificationStatus.CompareTo(right.NotificationStatus);
                case "PATIENT":
                    return ComparePassengerNames(left, right);
                case "PICKUP ADDRESS":
                    return left.PickupEvent.EventLocation.AddressSummary.CompareTo(right.PickupEvent.EventLocation.AddressSummary);
                case "DROPOFF ADDRESS":
                    return left.DropoffEvent.EventLocation.AddressSummary.CompareTo(right.DropoffEvent.EventLocation.AddressSummary);
                case "PICKUP CITY":
                    return left.PickupEvent.EventLocation.City.CompareTo(right.PickupEvent.EventLocation.City);
                case "DROPOFF CITY":
                    return left.DropoffEvent.EventLocation.City.CompareTo(right.DropoffEvent.EventLocation.City);
                case "SPACE":
                    return left.PickupEvent.SpaceType.CompareTo(right.PickupEvent.SpaceType);
                case "CHARGE":
                    return left.TripCharge.GetValueOrDefault().CompareTo(right.TripCharge.GetValueOrDefault());
                case "COMMISSIONS":
                    return left.PayeeTripCharge.GetValueOrDefault().CompareTo(right.PayeeTripCharge.GetValueOrDefault());
                case "PAID":
                    return left.AmountPaid.GetValueOrDefault().CompareTo(right.AmountPaid.GetValueOrDefault());
                case "PICKUP COMMENT":
                    return left.PickupEvent.Comment.CompareTo(right.PickupEvent.Comment);
                case "DROPOFF COMMENT":
                    return left.DropoffEvent.Comment.CompareTo(right.DropoffEvent.Comment);
                case "TYPE":
                    return left.TheTripType.CompareTo(right.TheTripType);
                case "PICKUP":
                    return left.PickupEvent.EventName.CompareTo(right.PickupEvent.EventName);
                case "DROPOFF":
                    return left.DropoffEvent.EventName.CompareTo(right.DropoffEvent.EventName);
                case "PICKUP PHONE":
                    return left.PickupEvent.Phone.CompareTo(right.PickupEvent.Phone);
                case "DROPOFF PHONE":
                    return left.DropoffEvent.Phone.CompareTo(right.DropoffEvent.Phone);
                case "TRIP ID":
                   return left.PickupEvent.ServiceId.CompareTo(right.PickupEvent.ServiceId);
                case "AUTHORIZATION":
                    return left.AuthorizationNumber.CompareTo(right.AuthorizationNumber);
                case "FUNDING SOURCE":
                    return CompareFundingSources(left, right);
                case "DISTANCE":
                    return left.DisplayDistance.CompareTo(right.DisplayDistance);
                case "RUN":
                    return CompareRuns(left, right);
                case "OTHER":
                    return left.Other.CompareTo(right.Other);
                case "OTHER1":
                    return left.Other1.CompareTo(right.Other1);
                // Trimmed so that leading or trailing spaces do not change the order.
                case "OTHER MULTI":
                    return left.OtherMulti.Trim().CompareTo(right.OtherMulti.Trim());
                case "CALLER":
                    return left.Caller.CompareTo(right.Caller);
                case "ADDL PASS":
                    return left.NumAdditionalPassengers.GetValueOrDefault().CompareTo(right.NumAdditionalPassengers.GetValueOrDefault());
                case "CREATED":
                    return CompareCreation(left, right);
                // Unknown columns report every pair as equal, so the order depends on how the
                // sorting routine treats ties.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Run order is run name, then the same date, requested-time and funding-source tie-breaks
        /// as ComparePassengerNames.
        /// </summary>
        int CompareRuns(SchTrip a, SchTrip b)
        {
            int diff = a.RunName.CompareTo(b.RunName);
            if (diff == 0)
            {
                diff = (a.ServiceDate).CompareTo(b.ServiceDate);
            }
            if (diff == 0)
            {
                if (a.PickupEvent.ReqTime.HasValue)
                {
                    if (b.PickupEvent.ReqTime.HasValue)
                    {
                        diff = (a.PickupEvent.ReqTime.Value).CompareTo(b.PickupEvent.ReqTime.Value);
                    }
                }
            }
            if (diff == 0 && b.FundingSource != null && a.FundingSource != null)
            {
                diff = a.FundingSource.Name.CompareTo(b.FundingSource.Name);
            }
            return diff;
        }

    }
}
