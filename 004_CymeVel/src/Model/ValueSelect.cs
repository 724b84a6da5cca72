/*
 * Holds one selectable text value with a check flag. Selected notifies listeners through
 * OnPropertyChanged, which stays silent during scheduling. Value raises no notice, so a change to
 * it after binding is not reported.
 */
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    //Object used for creating facility column value: on for bus number, another for bus type, ...
    public class ValueSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public string Value { get; set; }

        protected void OnPropertyChanged(string name)
        {
            // The cast of Application.Current to App means this check works only inside this
            // program's App.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling
               )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
