/*
 * Pairs a run with a bindable Selected flag so runs can be checked in a list. Changes are reported
 * only while no scheduling is in progress.
 */
using SchAlgoLib.Model;
using SVModel;
using System.ComponentModel;

namespace CymeVel.Model
{
    public class RunSelect : INotifyPropertyChanged
    {
        #region Field Members

        private bool _Selected;

        #endregion Field Members

        #region Event Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Event Members

        #region Properties

        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public IRun Run { get; set; }

        #endregion Properties

        #region Methods

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                App app = (App)System.Windows.Application.Current;

                // While App.AreScheduling is true, the notification is dropped rather than queued.
                // Bound views keep showing the old value until another change raises the event.
                if (app.AreScheduling == false)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        #endregion Methods
    }
}
