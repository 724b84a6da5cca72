/*
 * Holds one candidate result of forcing a trip onto a run, with the run typed as IRun.
 * Schedule-violation flags and minute totals are kept separately for appointment dropoff,
 * appointment pickup and return pickup. Only IsSelected raises PropertyChanged; every other member
 * is an auto-property that notifies no one when reassigned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// Unlike ForceResult, this class does not implement IEditableObject, so a grid editing it gets
    /// no begin, end or cancel callbacks.
    /// </summary>
    public class NForceResult:INotifyPropertyChanged
    {
        private bool _bIsSelected;
        public int PickupIndex { get; set; }
        public int DropoffIndex { get; set; }
        /// <summary>
        /// The double? values default to null and stay null unless assigned, so readers must handle
        /// a missing distance or minute total.
        /// </summary>
        public double? DistanceDifference { get; set; }
        public double? TotalDistanceDifference { get; set; }
        public IRun Run { get; set; }
        public bool HasCapacityViolation { get; set; }

        public bool HasOBTViolation { get; set; }

        public bool HasApptDropoffAllowedSchLateViolation { get; set; }

        public bool HasApptPickupAllowedSchLateViolation { get; set; }

        public bool HasApptPickupAllowedSchEarlyViolation { get; set; }

        public bool HasReturnPickupAllowedSchLateViolation { get; set; }

        public bool HasReturnPickupAllowedSchEarlyViolation { get; set; }

        public double? OBTViolationTotalMinutes { get; set; }

        public double? ApptDropoffSchLateViolationTotalMinute { get; set; }

        public double? ApptPickupSchLateViolationTotalMinutes { get; set; }

        public double? ApptPickupSchEarlyViolationTotalMinutes { get; set; }

        public double? ReturnPickupSchLateViolationTotalMinutes { get; set; }
        public double? ReturnPickupSchEarlyViolationTotalMinutes { get; set; }
        public double? DistanceAfterForce { get; set; }
        public double? TotalDistanceAfterForce { get; set; }
        public double? TotalDistanceBeforeForce { get; set; }
        public double? DistanceToPickup { get; set; }

        public Guid TripGUID { get; set; }
        public bool IsSelected
        {
            get { return _bIsSelected; }
            set
            {
                _bIsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
