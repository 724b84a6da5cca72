/*
 * Wraps a vehicle in a selection flag for binding to check-box lists. Setting Selected always
 * stores the value first and then may notify.
 */
using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class VehicleSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The event is suppressed while the App is scheduling, so handlers do not run during
            // that work even though Selected still changes.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        //Selected: true if the vehicle is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        //Vehicle
        public Vehicle Vehicle { get; set; }
    }
}
