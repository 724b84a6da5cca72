/*
 * Pairs a space type with a bindable selection flag for check-box lists. Each set of Selected
 * stores the value and raises a change notice named after the property, unless the App says
 * scheduling is under way.
 */
using SchAlgoLib.Model;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class SpaceTypeSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Raises nothing while AreScheduling is true. Application.Current must be this
            // program's App instance.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        //Selected: true if the SpaceType is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                this._Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        //Space type
        public NSpaceType SpaceType { get; set; }
    }
}
