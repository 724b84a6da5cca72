using SchAlgoLib;
using SVModel;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CymeVel.Model
{
    /// <summary>
    /// This is similar to OptimizeResult
    /// 1. The operations also should be away of via time because we may need to shift via points to other runs
    /// 2. When force pickup, pickup Index and dropoff Index should be calculated by run, so UI should not do these
    /// </summary>
    public class ForceResult: IEditableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Per the class summary, the run supplies these indexes rather than the UI.
        /// </summary>
        public int PickupIndex { get; set; }

        public int DropoffIndex { get; set; }

        public double? DistanceDifference { get; set; }

        public double? TotalDistanceDifference { get; set; }

        public SchRun Run { get; set; }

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

        
        #region IEditableObject interface definition

        /// <summary>
        /// These edit hooks are empty, so cancelling an edit in a grid does not restore the earlier
        /// values.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
        }

        void IEditableObject.EndEdit()
        {
        }

        void IEditableObject.CancelEdit()
        {
        }
        #endregion IEditableObject interface definition

        private bool _bIsSelected;
        /// <summary>
        /// IsSelected is the only member that raises PropertyChanged. Every other member is an
        /// auto-property, so bindings miss changes made after they first read them.
        /// </summary>
        [Display(Name = "IsSelected", Description = "Is selected")]
        public bool IsSelected
        {
            get { return _bIsSelected; }
            set { _bIsSelected = value; OnPropertyChanged("IsSelected"); }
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
