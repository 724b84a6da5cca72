/*
 * Pairs a service date with a customer count and raises PropertyChanged with the property name
 * after each assignment, even when the value is unchanged.
 */
using System.ComponentModel;
using System;
namespace SVModel
{
    public class DailyCustomerCount : INotifyPropertyChanged
    {
        private DateTime _serviceDate;
        public DateTime ServiceDate
        {
            get { return _serviceDate; }
            set { _serviceDate = value; OnPropertyChanged("ServiceDate"); }
        }
        private int _customerCount;
        public int CustomerCount
        {
            get { return _customerCount; }
            // No range check is made, so a negative count is stored and announced as given.
            set { _customerCount = value; OnPropertyChanged("CustomerCount"); }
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
