/*
 * Holds one vehicle group as bindable properties, each setter storing its value and then raising
 * PropertyChanged with the property's name; no value is checked or derived.
 */
using System;
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// A named group of vehicles with its map color and time zone.
    /// </summary>
    public class VehicleGroup : INotifyPropertyChanged
    {
        private Guid _VehicleGroupId;
        public Guid VehicleGroupId { get { return _VehicleGroupId; } set { _VehicleGroupId = value; OnPropertyChanged("VehicleGroupId"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private string _Description;
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
        private string _HexColor;
        public string HexColor { get { return _HexColor; } set { _HexColor = value; OnPropertyChanged("HexColor"); } }
        /// <summary>
        /// TimeZone and TimeZoneId are two independent strings; setting one does not update the
        /// other, so callers must keep them consistent.
        /// </summary>
        private string _TimeZone;
        public string TimeZone { get { return _TimeZone; } set { _TimeZone = value; OnPropertyChanged("TimeZone"); } }
        private string _TimeZoneId;
        public string TimeZoneId { get { return _TimeZoneId; } set { _TimeZoneId = value; OnPropertyChanged("TimeZoneId"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler first keeps a concurrent unsubscribe from causing a null reference
        /// between the test and the call.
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
