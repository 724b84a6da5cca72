/*
 * Supplies the schedule control's nested helper types and a driver list that depends on the
 * selected schedule date. These types are a package that holds a run, a trip and a force result, a
 * two-value context enum, and a set of event delegates that each take only a sender.
 * DriverNameProvider reads its collections from the running App on every get. Its DriverList
 * result depends on the static date in HelperSchControl, so that date should be set before the
 * list is read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;
using CymeVel.Model;

using Microsoft.Maps.MapControl.WPF;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls.Primitives;

namespace CymeVel.User_Controls
{
    public partial class ScheduleControl : UserControl
    {        
        /// <summary>
        /// Holds a run, a trip to force and the force result together as one object.
        /// </summary>
        protected class RunReorderPackage
        {
            public CymeVel.Model.SchRun ReorderRun { get; set; }
            public CymeVel.Model.SchTrip ForceTrip { get; set; }
            public CymeVel.Model.ForceResult ForceResult { get; set; }
        }

        public delegate void Back(object sender);
        public delegate void CancelTripComplete(object sender);

        /// <summary>
        /// The values are fixed explicitly, so Scheduling is 0 and Dispatch is 1.
        /// </summary>
        public enum Context
        {
            Scheduling = 0,
            Dispatch = 1,
        }

        public delegate void LoadSchedule(object sender);
        public delegate void LoadScheduleComplete(object sender);
        public delegate void NewMessage(object sender);
        public delegate void RefreshClick(object sender);
        public delegate void ReloadSch(object sender);
        public delegate void ReloadSchComplete(object sender);
        public delegate void RunSelectionChanged(object sender);
        public delegate void RunStatusChange(object sender);
        public delegate void SaveRunComplete(object sender);
        public delegate void ShowMessages(object sender);
        public delegate void ShowWillCallClick(object sender);
        public delegate void TripRemovedFromUnschGrid(object sender);
        public delegate void UnschListChanged(object sender);
        public delegate void UnscheduleComplete(object sender);
        public delegate void UpdateLoadText(object sender);
        public delegate void UpdateRunAndPingsComplete(object sender);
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
                // This is an exact DateTime equality test, so the time part counts. Today at 00:00
                // matches this branch, but today at 09:00 is later than Today and takes the branch
                // that returns null.
                if (HelperSchControl.ScheduleControlDateTimeSelected == DateTime.Today)
                {//today
                    // For the current day, only drivers whose Inactive flag is false are returned.
                    return ((App)Application.Current).DriverList.Where(x => x.Inactive == false).ToObservableCollection<NEmployee>();
                }
                else if (HelperSchControl.ScheduleControlDateTimeSelected > DateTime.Today)
                {
                    // Future dates yield no driver list.
                    return null;
                }
                else
                {//history                        
                    // Past dates return the full list, including inactive drivers.
                    if (((App)Application.Current).DriverList == null) { return null; }

                    return ((App)Application.Current).DriverList;
                }
            }
        }
    }   

    public class HelperSchControl
    {
        /// <summary>
        /// Shared static state used by DriverList. Its default, DateTime.MinValue, is earlier than
        /// today and so selects the history branch.
        /// </summary>
        public static DateTime ScheduleControlDateTimeSelected;
    }

}
