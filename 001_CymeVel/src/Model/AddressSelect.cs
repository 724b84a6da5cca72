/*
 * Bindable row that pairs a location name and an address with a selection flag. Every setter
 * stores the value and then calls OnPropertyChanged, so bound views are told on each assignment,
 * even when the value is unchanged.
 */
using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class AddressSelect : INotifyPropertyChanged
    {
        private string _LocationName;
        private string _Address;
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; OnPropertyChanged("LocationName"); }
        }

        public string Address
        {
            get { return _Address; }
            set { _Address = value; OnPropertyChanged("Address"); }
        }
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // Notifications are dropped, not queued, while the App's AreScheduling is true. The
            // handler is copied first so that an unsubscribe between the check and the call cannot
            // leave it null.
            if (handler != null && !((App)Application.Current).AreScheduling)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
