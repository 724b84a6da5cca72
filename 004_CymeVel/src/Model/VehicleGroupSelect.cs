using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    /// <summary>
    /// ViewModel that implements INotifyProperty Pattern
    /// </summary>
    public class VehicleGroupSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// private Event Handler implementing INotifyProperty Pattern
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged(string name)
        {
            // PropertyChanged is checked first, so with no listeners the App cast is skipped.
            // Changes during scheduling are discarded rather than queued, leaving bound views
            // stale until the next assignment.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling
                )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        //Selected: true if the vehicle group is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                this._Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        //Vehicle group
        public VehicleGroup VehicleGroup { get; set; }
    }
}
