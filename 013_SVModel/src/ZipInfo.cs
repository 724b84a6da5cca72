/*
 * Holds one zip code's place and coordinates as settable properties. Each setter stores its value
 * and then raises PropertyChanged with its own property name, so views bound to it can refresh.
 */
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// A zip code with its place and coordinates; Selected marks it in a pick list.
    /// </summary>
    public class ZipInfo : INotifyPropertyChanged
    {
        private string _ZipCode;
        /// <summary>
        /// Every setter raises PropertyChanged, even when the new value equals the old one.
        /// </summary>
        public string ZipCode { get { return _ZipCode; } set { _ZipCode = value; OnPropertyChanged("ZipCode"); } }
        private string _City;
        public string City { get { return _City; } set { _City = value; OnPropertyChanged("City"); } }
        private string _County;
        public string County { get { return _County; } set { _County = value; OnPropertyChanged("County"); } }
        private string _State;
        public string State { get { return _State; } set { _State = value; OnPropertyChanged("State"); } }
        private double _Latitude;
        public double Latitude { get { return _Latitude; } set { _Latitude = value; OnPropertyChanged("Latitude"); } }
        private double _Longitude;
        public double Longitude { get { return _Longitude; } set { _Longitude = value; OnPropertyChanged("Longitude"); } }
        private bool _Selected;
        public bool Selected { get { return _Selected; } set { _Selected = value; OnPropertyChanged("Selected"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local before the null check. This way, a handler removed
            // on another thread between the check and the call cannot cause a
            // NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
