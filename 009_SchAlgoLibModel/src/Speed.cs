/*
 * Holds one speed record as a bindable model: an id, a time span, a speed value and a distance
 * span. Each setter stores its value and then raises PropertyChanged with the property's name, so
 * any bound listener sees every assignment. Setters do no validation, and they raise the event
 * even when the new value equals the old one.
 */
namespace SchAlgoLib.Model
{
    using System;
    using System.ComponentModel;

    public class Speed : INotifyPropertyChanged
    {
        #region Members

        private int _SpeedId;
        private DateTime _FromTime;
        private DateTime _ToTime;
        private float _SpeedMPH;
        private double _FromDistance;
        private double _ToDistance;

        #endregion

        #region Properties

        public int SpeedId
        {
            get { return _SpeedId; }
            set
            {
                _SpeedId = value;
                // The string passed here must match the property name exactly, because bindings
                // match on that text; renaming a property without its string silently stops its
                // updates.
                this.OnPropertyChanged("SpeedId");
            }
        }

        public DateTime FromTime
        {
            get { return _FromTime; }
            set
            {
                _FromTime = value;
                this.OnPropertyChanged("FromTime");
            }
        }
        public DateTime ToTime
        {
            get { return _ToTime; }
            set
            {
                _ToTime = value;
                this.OnPropertyChanged("ToTime");
            }
        }
        public float SpeedMPH
        {
            get { return _SpeedMPH; }
            set
            {
                _SpeedMPH = value;
                this.OnPropertyChanged("SpeedMPH");
            }
        }

        public double FromDistance
        {
            get { return _FromDistance; }
            set
            {
                _FromDistance = value;
                this.OnPropertyChanged("FromDistance");
            }
        }

        public double ToDistance
        {
            get { return _ToDistance; }
            set
            {
                _ToDistance = value;
                this.OnPropertyChanged("ToDistance");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
