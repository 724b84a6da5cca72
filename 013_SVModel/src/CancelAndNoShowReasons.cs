/*
 * Represents one cancel or no-show reason row, keyed by a Guid and tied to a client id. Each
 * property reports its change through PropertyChanged after the field is written.
 */
using System.ComponentModel;
using System;
namespace SVModel
{
    public class CancelAndNoShowReasons : INotifyPropertyChanged
    {
        /// <summary>
        /// Until assigned, the row id stays Guid.Empty and the reason strings stay null.
        /// </summary>
        private Guid rowId;
        public Guid RowId
        {
            get { return rowId; }
            set { rowId = value; OnPropertyChanged("RowId"); }
        }
        private int scheduleViewerClientID;
        public int ScheduleViewerClientID
        {
            get { return scheduleViewerClientID; }
            set { scheduleViewerClientID = value; OnPropertyChanged("ScheduleViewerClientID"); }
        }
        private string cancelReason;
        public string CancelReason
        {
            get { return cancelReason; }
            set { cancelReason = value; OnPropertyChanged("CancelReason"); }
        }
        private string cancelType;
        public string CancelType
        {
            get { return cancelType; }
            set { cancelType = value; OnPropertyChanged("CancelType"); }
        }
        private bool inactive;
        public bool Inactive
        {
            // Defaults to false until set.
            get { return inactive; }
            set { inactive = value; OnPropertyChanged("Inactive"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed must match the property name exactly, because listeners identify the
        /// changed property by this string. If a property is renamed and the string is not, the
        /// event reports the old name.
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
