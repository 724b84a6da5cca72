/*
 * Holds one employee event as a bindable record: when it happened, which employee, the event type,
 * and optional links to a run, funding source, service and time entry, plus agreement,
 * clarification and signature texts. Each property except Hours stores its value in a private
 * field and then calls OnPropertyChanged with its own name. Listeners are therefore told of every
 * assignment, even one that leaves the value unchanged. The nullable ids and dates let an event
 * exist without a run, funding source, service or time entry.
 */
using System;
using Newtonsoft.Json;

namespace SVModel
{
    public class EmployeeEvent : System.ComponentModel.INotifyPropertyChanged
    {
        private DateTime? _EventDate;
        /// <summary>
        /// EventDate and EventTime are kept as two separate nullable values; nothing here combines
        /// them or checks that both are set.
        /// </summary>
        public DateTime? EventDate { get { return _EventDate; } set { _EventDate = value; OnPropertyChanged("EventDate"); } }
        private DateTime? _EventTime;
        public DateTime? EventTime { get { return _EventTime; } set { _EventTime = value; OnPropertyChanged("EventTime"); } }
        private int _EmployeeId;
        public int EmployeeId { get { return _EmployeeId; } set { _EmployeeId = value; OnPropertyChanged("EmployeeId"); } }
        private String _EmployeeName;
        /// <summary>
        /// Hours is an auto-property, so setting it raises no PropertyChanged, and a bound view
        /// shows a new value only after some other notification or a rebind.
        /// </summary>
        public string Hours { get; set; }
        public String EmployeeName { get { return _EmployeeName; } set { _EmployeeName = value; OnPropertyChanged("EmployeeName"); } }
        private EmployeeEventType _EventType;
        public EmployeeEventType EventType { get { return _EventType; } set { _EventType = value; OnPropertyChanged("EventType"); } }
        private int? _RunId;
        public int? RunId { get { return _RunId; } set { _RunId = value; OnPropertyChanged("RunId"); } }
        private string _RunName;
        public string RunName { get { return _RunName; } set { _RunName = value; OnPropertyChanged("RunName"); } }
        private int? _FundingSourceId;
        public int? FundingSourceId { get { return _FundingSourceId; } set { _FundingSourceId = value; OnPropertyChanged("FundingSourceId"); } }
        private string _SpaceType;
        public String SpaceType { get { return _SpaceType; } set { _SpaceType = value; OnPropertyChanged("SpaceType"); } }
        private string _FundingSourceName;
        public string FundingSourceName { get { return _FundingSourceName; } set { _FundingSourceName = value; OnPropertyChanged("FundingSourceName"); } }
        private string _EventName;
        public string EventName { get { return _EventName; } set { _EventName = value; OnPropertyChanged("EventName"); }  }
        private int? _ServiceId;
        public int? ServiceId { get { return _ServiceId; } set { _ServiceId = value; OnPropertyChanged("ServiceId"); } }
        private Guid? _EmployeeTimeId;
        public Guid? EmployeeTimeId { get { return _EmployeeTimeId; } set { _EmployeeTimeId = value; OnPropertyChanged("EmployeeTimeId"); } }
        private String _EmployeeTimeAgreement;
        public String EmployeeTimeAgreement { get { return _EmployeeTimeAgreement; } set { _EmployeeTimeAgreement = value; OnPropertyChanged("EmployeeTimeAgreement"); } }
        private String _EmployeeTimeClarification;
        public String EmployeeTimeClarification { get { return _EmployeeTimeClarification; } set { _EmployeeTimeClarification = value; OnPropertyChanged("EmployeeTimeClarification"); } }
        private String _EmployeeTimeSignature;
        public String EmployeeTimeSignature { get { return _EmployeeTimeSignature; } set { _EmployeeTimeSignature = value; OnPropertyChanged("EmployeeTimeSignature"); } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed in must match the property name exactly, because listeners compare it as
        /// a string; renaming a property means updating its literal too.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local before the null check means a subscriber removed on
            // another thread between the check and the call cannot leave a null to invoke.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
