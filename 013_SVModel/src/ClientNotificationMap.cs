/*
 * Holds a from number and a to number, with a message service id, customer id, client id and
 * creation time. Each setter raises PropertyChanged once its field is set.
 */
using System.ComponentModel;
using System;
namespace SVModel
{
    public class ClientNotificationMap : INotifyPropertyChanged
    {
        private string _FromNumber;
        public string FromNumber
        {
            get { return _FromNumber; }
            set { _FromNumber = value; OnPropertyChanged("FromNumber"); }
        }

        private string _ToNumber;
        public string ToNumber
        {
            get { return _ToNumber; }
            set { _ToNumber = value; OnPropertyChanged("ToNumber"); }
        }

        /// <summary>
        /// Stored as given, with no format check on this or the number strings.
        /// </summary>
        private string _MessageServiceSid;
        public string MessageServiceSid
        {
            get { return _MessageServiceSid; }
            set { _MessageServiceSid = value; OnPropertyChanged("MessageServiceSid"); }
        }

        private int _CustomerId;
        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; OnPropertyChanged("CustomerId"); }
        }

        private int _ScheduleViewerClientId;
        public int ScheduleViewerClientId
        {
            get { return _ScheduleViewerClientId; }
            set { _ScheduleViewerClientId = value; OnPropertyChanged("ScheduleViewerClientId"); }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, the default for DateTime, until a value is assigned.
        /// </summary>
        private DateTime _CreDateTime;
        public DateTime CreDateTime
        {
            get { return _CreDateTime; }
            set { _CreDateTime = value; OnPropertyChanged("CreDateTime"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Reading the event into a local first means a subscriber removed on another thread
            // after the null check cannot make the invocation fail.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
