/*
 * Pairs a zip code string with a selection flag. Selected writes its field and then calls
 * OnPropertyChanged, which stays silent when nothing is subscribed or the App reports
 * AreScheduling.
 */
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    public class ZipCodeSelect : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;


        //Selected: true if the ZipCode is selected
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                // This is raised on every assignment, including reassigning the current value.
                // ZipCode itself raises no notice.
                OnPropertyChanged("Selected");
            }
        }
        //ZipCode
        public string ZipCode { get; set; }


        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling
                )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

    }
}
