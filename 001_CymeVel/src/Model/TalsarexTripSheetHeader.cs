/*
 * Holds a title, five text lines and a row height as a serializable object that notifies listeners
 * of changes. Each setter stores its value first and then raises PropertyChanged with the
 * property's name, so a data-bound view reading the property in its handler already sees the new
 * value.
 */
using System;
using System.ComponentModel;

namespace CymeVel.Model
{
    [Serializable]
    public class LogisticareTripSheetHeader:INotifyPropertyChanged
    {
        private string _Title;
        private string _Line1;
        private string _Line2;
        private string _Line3;
        private string _Line4;
        private string _Line5;

        private double _RowHeight;

        public string Title
        {
            get { return _Title; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                _Title = value; OnPropertyChanged("Title");
            }
        }
        public string Line1
        {
            get { return _Line1; }
            set
            {
                // Each name string must match its property exactly; renaming a property without
                // changing its literal leaves bound listeners without updates.
                _Line1 = value; OnPropertyChanged("Line1");
            }
        }
        public string Line2
        {
            get { return _Line2; }
            set { _Line2 = value; OnPropertyChanged("Line2"); }
        }
        public string Line3
        {
            get { return _Line3; }
            set { _Line3 = value; OnPropertyChanged("Line3"); }
        }
        public string Line4
        {
            get { return _Line4; }
            set { _Line4 = value; OnPropertyChanged("Line4"); }
        }
        public string Line5
        {
            get { return _Line5; }
            set { _Line5 = value; OnPropertyChanged("Line5"); }
        }
        public double RowHeight
        {
            get { return _RowHeight; }
            set
            {
                _RowHeight = value; OnPropertyChanged("RowHeight");
            }
        }
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local before the null check keeps a subscriber removed on
            // another thread between check and call from causing a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
