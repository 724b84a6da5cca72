/*
 * Holds one message definition as a bindable object. Every setter stores its value and then raises
 * PropertyChanged with the property name. The nested Type enum also types
 * MDCDispatchMessage.MessageType.
 */
using System;
using System.ComponentModel;

namespace SVModel
{
    public class MDCMessage : INotifyPropertyChanged
    {
		/// <summary>
		/// The values are explicit, so 0 and 1 stay fixed even if the members are reordered. A
		/// field that was never assigned reads as Dispatch.
		/// </summary>
		public enum Type
		{
			Dispatch = 0,
			Driver = 1,
		}

		int _MessageId;
		MDCMessage.Type _MessageType;
		string _MessageText;
		Boolean _IsBreakStart;
		Boolean _IsBreakEnd;
		/// <summary>
		/// This is null until assigned. Nothing here checks it against IsBreakStart or IsBreakEnd.
		/// </summary>
		double? _MaxBreakMinutes;

		public int MessageId
		{
			get { return _MessageId; }
			set
			{
				_MessageId = value;
				OnPropertyChanged("MessageId");
			}
		}

		public MDCMessage.Type MessageType
		{
			get { return _MessageType; }
			set
			{
				_MessageType = value;
				OnPropertyChanged("MessageType");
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

		public Boolean IsBreakStart
		{
			get { return _IsBreakStart; }
			set
			{
				_IsBreakStart = value;
				OnPropertyChanged("IsBreakStart");
			}
		}

		public Boolean IsBreakEnd
		{
			get { return _IsBreakEnd; }
			set
			{
				_IsBreakEnd = value;
				OnPropertyChanged("IsBreakEnd");
			}
		}

		public double? MaxBreakMinutes
		{
			get { return _MaxBreakMinutes; }
			set
			{
				_MaxBreakMinutes = value;
				OnPropertyChanged("MaxBreakMinutes");
			}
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
