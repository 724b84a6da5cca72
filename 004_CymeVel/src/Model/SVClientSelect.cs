/*
 * Wraps a client in a selection flag and gives it its own list of funding-source choices, so a
 * list can check clients on and off. Setting Selected stores the value first and then notifies
 * listeners, unless the application reports that scheduling is under way.
 */
using SVModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class SVClientSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public SVClient Client { get; set; }

        //A child list of fundingsources
        public List<FundingSourceSelect> FundingSources { get; set; }

        //Selected : true if the client is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        protected void OnPropertyChanged(string name)
        {
            // The event is skipped while AreScheduling is true, and the field keeps the new value.
            // Application.Current must be this program's App for the cast to succeed.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
