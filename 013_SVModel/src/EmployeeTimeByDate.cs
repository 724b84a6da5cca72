/*
 * Holds one employee's time for a single date as a bindable record: shift start and end, breaks,
 * trip count, run, signature and confirmation texts, and a driver comment. Every setter stores the
 * value and raises PropertyChanged with the property's name.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class EmployeeTimeByDate : System.ComponentModel.INotifyPropertyChanged
    {
        private DateTime _Date;
        /// <summary>
        /// Date, ShiftStart and ShiftEnd are non-nullable, so an unset value reads as
        /// DateTime.MinValue; nothing checks that the shift ends after it starts.
        /// </summary>
        public DateTime Date { get { return _Date; } set { _Date = value; OnPropertyChanged("Date"); } }
        private string _EmployeeName;
        public String EmployeeName { get { return _EmployeeName; } set { _EmployeeName = value; OnPropertyChanged("EmployeeName"); } }
        private DateTime _ShiftStart;
        public DateTime ShiftStart { get { return _ShiftStart; } set { _ShiftStart = value; OnPropertyChanged("ShiftStart"); } }
        private DateTime _ShiftEnd;
        public DateTime ShiftEnd { get { return _ShiftEnd; } set { _ShiftEnd = value; OnPropertyChanged("ShiftEnd"); } }
        private List<SVModel.EmployeeBreak> _BreakList;
        /// <summary>
        /// Only replacing the whole list raises a notification; adding or removing breaks in the
        /// existing list goes unreported.
        /// </summary>
        public List<SVModel.EmployeeBreak> BreakList { get { return _BreakList; } set { _BreakList = value; OnPropertyChanged("BreakList"); } }
        private string _SignatureAddress;
        public string SignatureAddress { get { return _SignatureAddress; } set { _SignatureAddress = value; OnPropertyChanged("SignatureAddress"); } }
        private int _NumberOfTrips;
        public int NumberOfTrips { get { return _NumberOfTrips; } set { _NumberOfTrips = value; OnPropertyChanged("NumberOfTrips"); } }
        private string _ConfirmationMessage;
        public string ConfirmationMessage { get { return _ConfirmationMessage; } set { _ConfirmationMessage = value; OnPropertyChanged("ConfirmationMessage"); } }
        private string _DriverComment;
        public string DriverComment { get { return _DriverComment; } set { _DriverComment = value; OnPropertyChanged("DriverComment"); } }
        private string _Run;
        public string Run { get { return _Run; } set { _Run = value; OnPropertyChanged("Run"); } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local so that a concurrent unsubscribe between the check
            // and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
