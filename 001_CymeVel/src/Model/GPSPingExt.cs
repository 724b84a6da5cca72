/*
 * Extends a GPSPing with an Address string that raises PropertyChanged when set. A view bound to
 * the ping can then show an address that is filled in after the ping itself.
 */
using SchAlgoLib.Model;
using SVModel;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CymeVel.Model
{
    /// <summary>
    /// This class represents a GPS ping with an address string
    /// </summary>
    public class GPSPingExt : SVModel.GPSPing, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _address;
        [Display(Name = "Address", Description = "Address of coordinate")]
        public String Address
        {
            get { return _address; }
            set { _address = value; OnPropertyChanged("Address"); }
        }
        /// <summary>
        /// Only Address raises notifications here; members inherited from GPSPing cannot call this
        /// protected method of the derived class.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
