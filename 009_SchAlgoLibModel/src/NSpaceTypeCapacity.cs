/*
 * Holds one space type's capacity count with its sequence and a primitive flag, raising
 * PropertyChanged on every change.
 */
using System.ComponentModel;

namespace SchAlgoLib.Model
{
    public class NSpaceTypeCapacity:INotifyPropertyChanged
    {
        private string _SpaceType;
        private int _Capapcity;
        private int _Sequence;
        private bool _IsPrimitive;

        public string SpaceType
        {
            get { return this._SpaceType; }
            set { this._SpaceType = value; this.OnPropertyChanged("SpaceType"); }
        }
        /// <summary>
        /// The event string "Capapcity" must match the property name as spelled. A rename needs
        /// both changed, or bindings stop refreshing.
        /// </summary>
        public int Capapcity
        {
            get { return this._Capapcity; }
            set { this._Capapcity = value; this.OnPropertyChanged("Capapcity"); }
        }
        /// <summary>
        /// Sequence is stored as given; nothing here sorts by it or checks for duplicates.
        /// </summary>
        public int Sequence
        {
            get { return this._Sequence; }
            set { this._Sequence = value; this.OnPropertyChanged("Sequence"); }
        }

        public bool IsPrimitive {
            get { return this._IsPrimitive; }
            set { this._IsPrimitive = value; this.OnPropertyChanged("IsPrimitive"); }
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
