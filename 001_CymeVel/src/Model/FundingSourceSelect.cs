/*
 * Pairs a FundingSource with a Selected flag that notifies bound views when it changes.
 */
using System.ComponentModel;
using SVModel;
using System.Windows;

namespace CymeVel.Model
{
    /// <summary>
    /// Used for filter and label printing
    /// </summary>
    public class FundingSourceSelect : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        private bool _Selected;
        public bool Selected
        {
            get { return _Selected; }
            set { 
                _Selected = value; 
                OnPropertyChanged("Selected"); 
            }
        }

        public FundingSource FundingSource { get; set; }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // While the App reports AreScheduling, a change still updates the field but raises no
            // notification, so bound views show the old state until a later notified change. The
            // cast assumes the running Application is the App class.
            if (handler != null && !((App)System.Windows.Application.Current).AreScheduling)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
