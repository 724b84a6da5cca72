/*
 * Describes a space type: its code, the primitive space type it maps to, a description, load and
 * unload times, and inactive and default-primitive flags. Each setter stores its value and raises
 * PropertyChanged with the matching name, which bindings match against the property name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SchAlgoLib.Model
{
    public class NSpaceType:INotifyPropertyChanged,ISpaceType
    {
        private string _SpaceType;
        private string _PrimitiveSpaceType;
        private string _Description;
        private TimeSpan _LoadTime;
        private TimeSpan _UnloadTime;
        private bool _Inactive;
        private bool _IsDefaultPrimitiveSpaceType;

        /// <summary>
        /// The Required and MaxLength attributes are read only by a validator such as
        /// Validator.TryValidateObject. The setter itself accepts null or any length.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string SpaceType {
            get { return this._SpaceType; }
            set { this._SpaceType = value; OnPropertyChanged("SpaceType"); }
        }
        [Required]
        [MaxLength(50)]
        public string PrimitiveSpaceType {
            get { return this._PrimitiveSpaceType; }
            set { this._PrimitiveSpaceType = value; OnPropertyChanged("PrimitiveSpaceType"); }
        }
        [MaxLength(250)]
        public string Description {
            get { return this._Description; }
            set { this._Description = value; OnPropertyChanged("Description"); }
        }
        /// <summary>
        /// LoadTime and UnloadTime default to TimeSpan.Zero when never set.
        /// </summary>
        [Required]
        public TimeSpan LoadTime {
            get { return this._LoadTime; }
            set
            {
                this._LoadTime = value; OnPropertyChanged("LoadTime");
            }
        }
        [Required]
        public TimeSpan UnloadTime {
            get { return this._UnloadTime; }
            set
            {
                this._UnloadTime = value; OnPropertyChanged("UnloadTime");
            }
        }
        public bool Inactive {
            get { return this._Inactive; }
            set { _Inactive = value; OnPropertyChanged("Inactive"); }
        }
        /// <summary>
        /// IsDefaultPrimitiveSpaceType is a plain flag. Nothing here clears it on other instances,
        /// so keeping a single default among several space types is up to the caller.
        /// </summary>
        public bool IsDefaultPrimitiveSpaceType {
            get { return this._IsDefaultPrimitiveSpaceType; }
            set { this._IsDefaultPrimitiveSpaceType = value; OnPropertyChanged("IsDefaultPrimitiveSpaceType"); }
        }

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
