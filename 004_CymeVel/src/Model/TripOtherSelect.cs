/*
 * Wraps a TripOther in a selection flag for list binding. Each assignment to Selected, even of the
 * same value, stores it and then goes through OnPropertyChanged.
 */
using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class TripOtherSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Raises the event only when a handler is subscribed and the App is not scheduling; in
            // every other case the change is kept silently.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        //Selected: true if the tripOther is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                this._Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        //Trip
        public TripOther TripOther { get; set; }
    }
}
