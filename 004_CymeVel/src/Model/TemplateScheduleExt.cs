/*
 * Adds a check-box flag to a template schedule for binding. IsSelected stores and notifies only
 * when the value actually changes, so setting it to true twice raises one event.
 */
using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class TemplateScheduleExt : INotifyPropertyChanged
    {
        private bool _isSelected;
        public event PropertyChangedEventHandler PropertyChanged;
        public TemplateSchedule TemplateSchedule { get; set; }


        // Indique si la case à cocher est cochée
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        protected void OnPropertyChanged(string name)
        {
            // Notices raised while the App is scheduling are dropped, not queued for later, so
            // listeners never learn of those changes.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
