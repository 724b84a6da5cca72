/*
 * Gives derived models a shared PropertyChanged event, raised when they call NotifyPropertyChanged
 * with a property name.
 */
using System.ComponentModel;

namespace CymeVel.Model
{
	public class MultiSelectComboBoxModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged(string propertyName)
		{
			// The null-conditional call skips raising when no handler is subscribed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
