/*
 * Holds one sign-in address entry for binding. Each setter stores its value and raises
 * PropertyChanged with the property's name, even when the value is unchanged. IPAddress is a plain
 * string and is not parsed or checked here.
 */
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// An address the desktop client signs in from, and whether it is allowed.
    /// </summary>
    public class RemoteIPAddress : INotifyPropertyChanged
    {
        private string _IPAddress;
        public string IPAddress { get { return _IPAddress; } set { _IPAddress = value; OnPropertyChanged("IPAddress"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private bool _IsAllowed;
        public bool IsAllowed { get { return _IsAllowed; } set { _IsAllowed = value; OnPropertyChanged("IsAllowed"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the handler first keeps an unsubscribe on another thread from leaving the
            // delegate null after the check.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
