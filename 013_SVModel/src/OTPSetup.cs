/*
 * Holds the on-time performance settings for a data-bound screen. Each property has a backing
 * field, and each setter stores the value and then raises PropertyChanged with its own property
 * name, even when the new value equals the old one. The settings fall into three groups:
 * appointment-trip pickup and dropoff, return-trip pickup, and return will-call pickup.
 */
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// The on-time performance rules: which trips count and which times and windows are used.
    /// </summary>
    public class OTPSetup : INotifyPropertyChanged
    {
        /// <summary>
        /// ApptAndReturn, JustAppt and JustReturn are independent bools; nothing here keeps only
        /// one of them true.
        /// </summary>
        private bool _ApptAndReturn;
        /// <summary>
        /// The name string must equal the property name exactly. It is a literal rather than
        /// nameof, so renaming a property without editing the string leaves bindings to the new
        /// name without notifications.
        /// </summary>
        public bool ApptAndReturn { get { return _ApptAndReturn; } set { _ApptAndReturn = value; OnPropertyChanged("ApptAndReturn"); } }
        private bool _JustAppt;
        public bool JustAppt { get { return _JustAppt; } set { _JustAppt = value; OnPropertyChanged("JustAppt"); } }
        private bool _JustReturn;
        public bool JustReturn { get { return _JustReturn; } set { _JustReturn = value; OnPropertyChanged("JustReturn"); } }
        /// <summary>
        /// Each UseArrive and UsePerform pair is two separate flags. Both can be true, or neither,
        /// and which one wins is left to the code that reads them.
        /// </summary>
        private bool _ApptTripPickupUseArrive;
        public bool ApptTripPickupUseArrive { get { return _ApptTripPickupUseArrive; } set { _ApptTripPickupUseArrive = value; OnPropertyChanged("ApptTripPickupUseArrive"); } }
        private bool _ApptTripPickupUsePerform;
        public bool ApptTripPickupUsePerform { get { return _ApptTripPickupUsePerform; } set { _ApptTripPickupUsePerform = value; OnPropertyChanged("ApptTripPickupUsePerform"); } }
        /// <summary>
        /// The allow-early and allow-late minutes are ints with no range check, so negative or very
        /// large values are stored as given.
        /// </summary>
        private int _ApptTripPickupAllowEarlyMinutes;
        public int ApptTripPickupAllowEarlyMinutes { get { return _ApptTripPickupAllowEarlyMinutes; } set { _ApptTripPickupAllowEarlyMinutes = value; OnPropertyChanged("ApptTripPickupAllowEarlyMinutes"); } }
        private int _ApptTripPickupAllowLateMinutes;
        public int ApptTripPickupAllowLateMinutes { get { return _ApptTripPickupAllowLateMinutes; } set { _ApptTripPickupAllowLateMinutes = value; OnPropertyChanged("ApptTripPickupAllowLateMinutes"); } }
        /// <summary>
        /// Only the appointment group has exclude flags, one for pickup time and one for
        /// appointment time. The two return groups have none, and there are no return dropoff
        /// settings.
        /// </summary>
        private bool _ApptTripExcludePickupTime;
        public bool ApptTripExcludePickupTime { get { return _ApptTripExcludePickupTime; } set { _ApptTripExcludePickupTime = value; OnPropertyChanged("ApptTripExcludePickupTime"); } }
        private bool _ApptTripDropoffUseArrive;
        public bool ApptTripDropoffUseArrive { get { return _ApptTripDropoffUseArrive; } set { _ApptTripDropoffUseArrive = value; OnPropertyChanged("ApptTripDropoffUseArrive"); } }
        private bool _ApptTripDropoffUsePerform;
        public bool ApptTripDropoffUsePerform { get { return _ApptTripDropoffUsePerform; } set { _ApptTripDropoffUsePerform = value; OnPropertyChanged("ApptTripDropoffUsePerform"); } }
        private int _ApptTripDropoffAllowEarlyMinutes;
        public int ApptTripDropoffAllowEarlyMinutes { get { return _ApptTripDropoffAllowEarlyMinutes; } set { _ApptTripDropoffAllowEarlyMinutes = value; OnPropertyChanged("ApptTripDropoffAllowEarlyMinutes"); } }
        private int _ApptTripDropoffAllowLateMinutes;
        public int ApptTripDropoffAllowLateMinutes { get { return _ApptTripDropoffAllowLateMinutes; } set { _ApptTripDropoffAllowLateMinutes = value; OnPropertyChanged("ApptTripDropoffAllowLateMinutes"); } }
        private bool _ApptTripExcludeApptTime;
        public bool ApptTripExcludeApptTime { get { return _ApptTripExcludeApptTime; } set { _ApptTripExcludeApptTime = value; OnPropertyChanged("ApptTripExcludeApptTime"); } }
        private bool _ReturnTripPickupUseArrive;
        public bool ReturnTripPickupUseArrive { get { return _ReturnTripPickupUseArrive; } set { _ReturnTripPickupUseArrive = value; OnPropertyChanged("ReturnTripPickupUseArrive"); } }
        private bool _ReturnTripPickupUsePerform;
        public bool ReturnTripPickupUsePerform { get { return _ReturnTripPickupUsePerform; } set { _ReturnTripPickupUsePerform = value; OnPropertyChanged("ReturnTripPickupUsePerform"); } }
        private int _ReturnTripPickupAllowEarlyMinutes;
        public int ReturnTripPickupAllowEarlyMinutes { get { return _ReturnTripPickupAllowEarlyMinutes; } set { _ReturnTripPickupAllowEarlyMinutes = value; OnPropertyChanged("ReturnTripPickupAllowEarlyMinutes"); } }
        private int _ReturnTripPickupAllowLateMinutes;
        public int ReturnTripPickupAllowLateMinutes { get { return _ReturnTripPickupAllowLateMinutes; } set { _ReturnTripPickupAllowLateMinutes = value; OnPropertyChanged("ReturnTripPickupAllowLateMinutes"); } }
        private bool _ReturnTripWillCallTripPickupUseArrive;
        public bool ReturnTripWillCallTripPickupUseArrive { get { return _ReturnTripWillCallTripPickupUseArrive; } set { _ReturnTripWillCallTripPickupUseArrive = value; OnPropertyChanged("ReturnTripWillCallTripPickupUseArrive"); } }
        private bool _ReturnTripTripWillCallPickupUsePerform;
        public bool ReturnTripTripWillCallPickupUsePerform { get { return _ReturnTripTripWillCallPickupUsePerform; } set { _ReturnTripTripWillCallPickupUsePerform = value; OnPropertyChanged("ReturnTripTripWillCallPickupUsePerform"); } }
        /// <summary>
        /// The will-call pickup window is held apart from ReturnTripPickupAllowEarlyMinutes and
        /// ReturnTripPickupAllowLateMinutes, so will-call returns can use a different window.
        /// </summary>
        private int _ReturnTripWillCallTripPickupAllowEarlyMinutes;
        public int ReturnTripWillCallTripPickupAllowEarlyMinutes { get { return _ReturnTripWillCallTripPickupAllowEarlyMinutes; } set { _ReturnTripWillCallTripPickupAllowEarlyMinutes = value; OnPropertyChanged("ReturnTripWillCallTripPickupAllowEarlyMinutes"); } }
        private int _ReturnTripWillCallPickupAllowLateMinutes;
        public int ReturnTripWillCallPickupAllowLateMinutes { get { return _ReturnTripWillCallPickupAllowLateMinutes; } set { _ReturnTripWillCallPickupAllowLateMinutes = value; OnPropertyChanged("ReturnTripWillCallPickupAllowLateMinutes"); } }

        /// <summary>
        /// Raised synchronously on the setter's thread after the field is written, so handlers read
        /// the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local before the null check means a subscriber removed on
            // another thread between the check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
