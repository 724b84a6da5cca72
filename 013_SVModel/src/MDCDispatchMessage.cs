/*
 * Holds one dispatch message record as a bindable object. Each setter writes its backing field and
 * then raises PropertyChanged with that property's name through OnPropertyChanged, so a bound view
 * or other subscriber sees every assignment. MessageType reuses the Type enum nested in MDCMessage
 * instead of defining its own. No setter validates or compares values, and nothing here links one
 * field to another.
 */
using System;
using System.ComponentModel;

namespace SVModel
{
    public class MDCDispatchMessage : INotifyPropertyChanged
    {
        /// <summary>
        /// Until it is assigned, this holds the enum's zero value, MDCMessage.Type.Dispatch.
        /// </summary>
        MDCMessage.Type _MessageType;
        int _DispatchMessageId;
        int _RunId;
        string _MessageText;
        Boolean _Acknowleged;
        Boolean _IsScheduleChangeMessage;
        DateTime _MessageDateTime;
        /// <summary>
        /// Unlike MessageDateTime, this is nullable, so a record can exist with no acknowledgement
        /// time. Nothing here keeps it consistent with Acknowleged.
        /// </summary>
        DateTime? _AcknowlegedDateTime;
        int? _ServiceId;
        string _AcknowledgedBy;
        string _CreBy;

        public MDCMessage.Type MessageType
        {
            get { return _MessageType; }
            // The event fires on every assignment, even when the new value equals the old one. A
            // caller that wants notification only on real changes must compare the values first.
            set
            {
                _MessageType = value;
                OnPropertyChanged("MessageType");
            }
        }

        public int DispatchMessageId
        {
            get { return _DispatchMessageId; }
            set
            {
                _DispatchMessageId = value;
                OnPropertyChanged("DispatchMessageId");
            }
        }

        public int RunId
        {
            get { return _RunId; }
            set
            {
                _RunId = value;
                OnPropertyChanged("RunId");
            }
        }

        public string MessageText
        {
            get { return _MessageText; }
            set
            {
                _MessageText = value;
                OnPropertyChanged("MessageText");
            }
        }

        public Boolean Acknowleged
        {
            get { return _Acknowleged; }
            set
            {
                _Acknowleged = value;
                // The name string must match the property's spelling exactly, including
                // Acknowleged, or bindings to this property will not refresh.
                OnPropertyChanged("Acknowleged");
            }
        }

        public Boolean IsScheduleChangeMessage
        {
            get { return _IsScheduleChangeMessage; }
            set
            {
                _IsScheduleChangeMessage = value;
                OnPropertyChanged("IsScheduleChangeMessage");
            }
        }

        public DateTime MessageDateTime
        {
            get { return _MessageDateTime; }
            set
            {
                _MessageDateTime = value;
                OnPropertyChanged("MessageDateTime");
            }
        }

        public DateTime? AcknowlegedDateTime
        {
            get { return _AcknowlegedDateTime; }
            set
            {
                _AcknowlegedDateTime = value;
                OnPropertyChanged("AcknowlegedDateTime");
            }
        }

        public int? ServiceId
        {
            get { return _ServiceId; }
            set
            {
                _ServiceId = value;
                OnPropertyChanged("ServiceId");
            }
        }

        public string AcknowledgedBy
        {
            get { return _AcknowledgedBy; }
            set
            {
                _AcknowledgedBy = value;
                OnPropertyChanged("AcknowledgedBy");
            }
        }

        public string CreBy
        {
            get { return _CreBy; }
            set
            {
                _CreBy = value;
                OnPropertyChanged("CreBy");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters call this only after writing the field, so a handler that reads the property
        /// back gets the new value.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local before the null test, so a handler removed on
            // another thread between the test and the call cannot cause a null invocation. With no
            // subscribers, the call does nothing.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
