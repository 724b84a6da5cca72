/*
 * Shared notification base. NotifyPropertyChanged raises PropertyChanged only when a handler is
 * attached, and it does not check AreScheduling.
 */
using System.ComponentModel;

namespace CymeVel.Model
{
    public class MultiSelectComboBoxModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
