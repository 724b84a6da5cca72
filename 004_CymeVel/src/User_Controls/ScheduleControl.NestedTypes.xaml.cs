/*
 * Declares the schedule control's nested context enum, its sender-only callback delegates and a
 * run-reorder bundle, plus a provider that exposes the application's driver lists.
 * DriverNameProvider picks its list by the date held in the static HelperSchControl field, so that
 * field should be set before DriverList is read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Effects;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Model;
using SVModel;
using System.Timers;
using System.Collections.ObjectModel;
using System.Windows.Interop;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {
		#region Declarations

		#region Enums

		public enum Context
		{
			Scheduling,
			Dispatch
		}

		#endregion // Enums

		#region Delegates

		public delegate void Back(object sender);
		public delegate void LoadSchedule(object sender);
		public delegate void LoadScheduleComplete(object sender);
		public delegate void ReloadSch(object sender);
		public delegate void ReloadSchComplete(object sender);
		public delegate void RefreshClick(object sender);
		public delegate void RunSelectionChanged(object sender);
		public delegate void UpdateLoadText(object sender);
		public delegate void ShowMessages(object sender);
		public delegate void NewMessage(object sender);
		public delegate void RunStatusChange(object sender);
		public delegate void UnscheduleComplete(object sender);
		public delegate void UnschListChanged(object sender);
		public delegate void CancelTripComplete(object sender);
		public delegate void ShowWillCallClick(object sender);

		public delegate void SaveRunComplete(object sender);
		public delegate void UpdateRunAndPingsComplete(object sender);
		public delegate void TripRemovedFromUnschGrid(object sender);
		#endregion // Delegates

		#region Protected Classes

		protected class RunReorderPackage
		{
			public SchRun ReorderRun { get; set; }
			public SchTrip ForceTrip { get; set; }
			public ForceResult ForceResult { get; set; }
		}

		#endregion // Protected Classes

		#endregion // Declarations

	}

	public class DriverNameProvider
	{
		public ObservableCollection<string> DriverNameStringList
		{
			get
			{
				return ((App)Application.Current).DriverNameSummaryStringList;
			}
		}

		public ObservableCollection<NEmployee> DriverList
		{
			get
			{
				// The equality test is exact, so a selected value of today at 09:30 fails it and
				// is greater than Today, which yields null rather than active drivers.
				if (HelperSchControl.ScheduleControlDateTimeSelected == DateTime.Today)
				{
					// Builds a new collection holding only active drivers, so changes to it do not
					// reach the application list.
					return ((App)Application.Current).DriverList.Where(x => x.Inactive == false).ToObservableCollection<NEmployee>();
				}
				else if (HelperSchControl.ScheduleControlDateTimeSelected > DateTime.Today)
				{
					// Any date after today gives null, so callers must handle a missing list.
					return null;
				}
				else
				{
					// Past dates return the application's own collection, inactive drivers
					// included.
					return ((App)Application.Current).DriverList;
				}
			}
		}
	}

	public class HelperSchControl
	{
		/// <summary>
		/// Shared by every instance. Left unset it stays DateTime.MinValue, which takes the
		/// past-date branch and returns the full list.
		/// </summary>
		public static DateTime ScheduleControlDateTimeSelected;
	}

}
