/*
 * Holds one scheduled worker task as bindable properties, each setter storing the value and then
 * raising PropertyChanged with the property's name. Type and Interval come from the two nested
 * enums, and the remaining strings carry settings and the last status text, none of them checked
 * here.
 */
using System;
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// A task the worker role runs for a client at set times (backups, imports, CSV exports).
    /// </summary>
    public class WorkerRoleTask : INotifyPropertyChanged
    {
        /// <summary>
        /// Members take values 0 and 1 in order, so a new task defaults to AtScheduledTime;
        /// inserting a member shifts later values.
        /// </summary>
        public enum TaskInterval
        {
            AtScheduledTime,
            DAILY
        }

        /// <summary>
        /// Here too values run 0 to 2 in order, so a new task defaults to Backup.
        /// </summary>
        public enum TaskType
        {
            Backup,
            MTMImport,
            SEND_CSV_TO_THIRD_PARTY
        }

        private int _RowId;
        public int RowId { get { return _RowId; } set { _RowId = value; OnPropertyChanged("RowId"); } }
        private int _ScheduleViewerClientId;
        public int ScheduleViewerClientId { get { return _ScheduleViewerClientId; } set { _ScheduleViewerClientId = value; OnPropertyChanged("ScheduleViewerClientId"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private TaskType _Type;
        public TaskType Type { get { return _Type; } set { _Type = value; OnPropertyChanged("Type"); } }
        private TaskInterval _Interval;
        public TaskInterval Interval { get { return _Interval; } set { _Interval = value; OnPropertyChanged("Interval"); } }
        /// <summary>
        /// PerformFromTime and PerformToTime are plain DateTime values with no ordering check; an
        /// unset one holds DateTime.MinValue.
        /// </summary>
        private DateTime _PerformFromTime;
        public DateTime PerformFromTime { get { return _PerformFromTime; } set { _PerformFromTime = value; OnPropertyChanged("PerformFromTime"); } }
        private DateTime _PerformToTime;
        public DateTime PerformToTime { get { return _PerformToTime; } set { _PerformToTime = value; OnPropertyChanged("PerformToTime"); } }
        private string _FTPAddress;
        public string FTPAddress { get { return _FTPAddress; } set { _FTPAddress = value; OnPropertyChanged("FTPAddress"); } }
        private string _FTPUserName;
        public string FTPUserName { get { return _FTPUserName; } set { _FTPUserName = value; OnPropertyChanged("FTPUserName"); } }
        private string _FTPPassword;
        public string FTPPassword { get { return _FTPPassword; } set { _FTPPassword = value; OnPropertyChanged("FTPPassword"); } }
        /// <summary>
        /// All addresses sit in one string; this class does not split or validate it.
        /// </summary>
        private string _EmailAddresses;
        public string EmailAddresses { get { return _EmailAddresses; } set { _EmailAddresses = value; OnPropertyChanged("EmailAddresses"); } }
        private string _UserString1;
        public string UserString1 { get { return _UserString1; } set { _UserString1 = value; OnPropertyChanged("UserString1"); } }
        private string _LastMessage;
        public string LastMessage { get { return _LastMessage; } set { _LastMessage = value; OnPropertyChanged("LastMessage"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The local copy of the handler keeps an unsubscribe on another thread from causing a null
        /// reference between the test and the call.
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
