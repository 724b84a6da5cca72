/*
 * Holds the name, text value and top and left position of one HIC form text box for binding. Each
 * setter stores its field and raises PropertyChanged with the property name, even when the value
 * is unchanged.
 */
using System.ComponentModel;

namespace SVModel
{
    // *****************************
    // BUSINESS OBJECT(s)  
    //  "HicFATextBoxPos"
    // *****************************

    /// <summary>
    /// <para>  Gets or sets the position of HIC form text boxes </para>
    /// <para>  Table: "svc.HicFATextBoxPos"  </para>
    /// </summary>     
    public class HICFATextBoxPos :INotifyPropertyChanged
    {
        /// <summary>
        /// Fields keep their defaults until set: null for the strings and 0.0 for both positions.
        /// </summary>
        private string _Name; // svc.HicFATextBoxPos.Name
        private string _Value; // svc.HicFATextBoxPos.Value
        private double _PosTop; // svc.HicFATextBoxPos.PosTop
        private double _PosLeft; // svc.HicFATextBoxPos.PosLeft

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                // The literal must match the property name, or listeners filtering on it will miss
                // the change.
                OnPropertyChanged("Name");
            }
        }


        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }


        /// <summary>
        /// PosTop and PosLeft are doubles with no range check, so negative or fractional offsets
        /// are kept as given.
        /// </summary>
        public double PosTop
        {
            get
            {
                return _PosTop;
            }
            set
            {
                _PosTop = value;
                OnPropertyChanged("PosTop");
            }
        }


        public double PosLeft
        {
            get
            {
                return _PosLeft;
            }
            set
            {
                _PosLeft = value;
                OnPropertyChanged("PosLeft");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Reading the event into a local before the null test avoids invoking null if the last
            // handler is removed between the test and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
