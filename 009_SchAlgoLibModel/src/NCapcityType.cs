/*
 * Describes a capacity type by code and description, with a primitive flag and a list of
 * NSpaceTypeCapacity entries.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SchAlgoLib.Model
{
    public class NCapcityType : INotifyPropertyChanged
    {
        private string _CapacityType;
        private string _Description;
        private bool _IsPrimitiveCapacityType;

        public string CapacityType
        {
            get { return this._CapacityType; }
            set { this._CapacityType = value; this.OnPropertyChanged("CapacityType"); }
        }
        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; this.OnPropertyChanged("Description"); }
        }
      
        public bool IsPrimitiveCapacityType
        {
            get { return this._IsPrimitiveCapacityType; }
            set { this._IsPrimitiveCapacityType = value; this.OnPropertyChanged("IsPrimitiveCapacityType"); }
        }

        /// <summary>
        /// SpaceTypeCapcities is an auto-property. It starts null and raises no PropertyChanged,
        /// and adding to the list notifies no one, so a bound view won't see a replaced or changed
        /// list.
        /// </summary>
        public List<NSpaceTypeCapacity> SpaceTypeCapcities { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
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
