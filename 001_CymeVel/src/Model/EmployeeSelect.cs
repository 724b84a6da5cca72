/*
 * Pairs an NEmployee with a Selected flag for a check box, and raises PropertyChanged for that
 * flag only while the running App is not scheduling.
 */
using System.ComponentModel;
using SVModel;
using System.Windows;

namespace CymeVel.Model
{
    /// <summary>
    /// An employee with a check box, for the driver and employee filters of the reports.
    /// </summary>
    public class EmployeeSelect : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _Selected;
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public NEmployee Employee { get; set; }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // While App.AreScheduling is true, the new value is kept but bindings are not told
            // about it; the cast needs Application.Current to be the App.
            if (handler != null && !((App)System.Windows.Application.Current).AreScheduling)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
