/*
 * Pairs a client with its funding source choices and a selection flag. Only Selected raises
 * PropertyChanged; Client and FundingSources are plain properties, so replacing them notifies no
 * one.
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
        public List<FundingSourceSelect> FundingSources { get; set; }

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // Notifications are skipped while the App reports AreScheduling.
            if (handler != null && !((App)Application.Current).AreScheduling)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
