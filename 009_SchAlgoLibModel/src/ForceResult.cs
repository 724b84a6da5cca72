/*
 * Holds one candidate placement from forcing a trip onto a run: pickup and dropoff positions,
 * distances before and after, and violation flags with their minute totals. Only IsSelected raises
 * PropertyChanged, so a bound view refreshes when the selection changes but not when the other
 * values are reassigned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SchAlgoLib.Model
{
    /// <summary>
    /// IEditableObject is implemented explicitly with empty bodies. An editing grid's begin, end
    /// and cancel calls therefore do nothing, and a cancelled edit keeps whatever values were
    /// already set.
    /// </summary>
    public class ForceResult : IEditableObject, INotifyPropertyChanged
    {
        private bool _bIsSelected;
        public int PickupIndex { get; set; }
        public int DropoffIndex { get; set; }
        public double? DistanceDifference { get; set; }
        public double? TotalDistanceDifference { get; set; }
        public Run Run { get; set; }
        public bool HasCapacityViolation { get; set; }

        public bool HasOBTViolation { get; set; }

        public bool HasSchLateViolation { get; set; }

        public bool HasPickupSchLateViolation { get; set; }

        public bool HasSchEarlyViolation { get; set; }

        public double? OBTViolationTotalMinutes { get; set; }

        public double? SchLateViolationTotalMinutes { get; set; }

        public double? PickupSchLateViolationTotalMinutes { get; set; }

        public double? SchEarlyViolationTotalMinutes { get; set; }

        public double? DistanceAfterForce { get; set; }
        public double? TotalDistanceAfterForce { get; set; }
        public double? TotalDistanceBeforeForce { get; set; }
        public double? DistanceToPickup { get; set; }

        public Guid TripGUID { get; set; }
        [Display(Name = "IsSelected", Description = "Is selected")]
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

        void IEditableObject.BeginEdit()
        {
        }

        void IEditableObject.EndEdit()
        {
        }

        void IEditableObject.CancelEdit()
        {
        }

        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call can't leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
