/*
 * Wraps one string, Logisticare, in the same pattern: setting it stores the value and raises
 * PropertyChanged named "Logisticare", even when unchanged.
 */
using System.ComponentModel;

namespace SVModel
{
    public class BrokerageAPIKeys : INotifyPropertyChanged
    {
        private string _logisticare;
        public string Logisticare
        {
            get { return _logisticare; }
            set { _logisticare = value;
                OnPropertyChanged("Logisticare");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The local copy guards against unsubscription between check and call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }



    }
}
