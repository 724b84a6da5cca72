using SVModel;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.Model
{
    /// <summary>
    /// TemplateRun Select : marks a template run as selected or not
    /// </summary>
    public class TemplateRunSelect : INotifyPropertyChanged
    {
        private bool _Selected;
        /// <summary>
        /// Implement INotifyProperty Pattern
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Specifies whether the element is selected (true) or unselected (false)
        /// </summary>
        public bool Selected
        {
            get
            {
                return _Selected;
            }

            set
            {
                // Every assignment notifies, even when the value is unchanged.
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        /// <summary>
        /// The associated Run template
        /// </summary>
        public ServiceWorkTemplate Run { get; set; }

        /// <summary>
        /// private Event Handler implementing INotifyProperty Pattern
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged(string name)
        {
            // The listener check comes first, so the App cast only runs when someone is
            // subscribed. While AreScheduling is true the change is discarded for good, and bound
            // views stay stale until Selected is set again.
            if (PropertyChanged != null
                && !((App)Application.Current).AreScheduling
             )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }

        }
    }
}
