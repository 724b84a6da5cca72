/*
 * Wraps a FundingSourceBillingItem with a Selected flag for binding. Setting Selected notifies
 * listeners, but reassigning FundingSourceBillingItem does not.
 */
using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    internal class FundingSourceBillingItemSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }
        public FundingSourceBillingItem FundingSourceBillingItem { get; set; }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // While the App reports AreScheduling, Selected changes are still stored but no event
            // is raised.
            if (handler != null && !((App)Application.Current).AreScheduling)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
