/*
 * Copies change log records for a date range by calling the report service once for each
 * five-minute slice of each day, one request at a time. Loaded builds the slice boundaries. The
 * start button sends the first slice of the From date. Each completion adds the returned count,
 * moves to the next slice or day, and sends the next request. This continues until the last slice
 * of the To date finishes or the service reports an error. _curCopyDate and _hourWindowIndex keep
 * the position between calls, and the Trip or Customer radio button chooses the table.
 */
using CymeVel.ReportService;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CymeVel.PopupWindows
{
    public partial class CopyChangeLogWindow : Window
    {
        private DateTime _curCopyDate = DateTime.Today;
        /// <summary>
        /// Boundary times for one day. Consecutive entries i and i+1 are the bounds of one request,
        /// and only their time of day is used.
        /// </summary>
        private List<DateTime> _dateTimeArray = new List<DateTime>();
        /// <summary>
        /// Index of the end boundary of the slice last requested. The entry before it is that
        /// slice's start.
        /// </summary>
        private int _hourWindowIndex = 0;
        private int _totalChanged = 0;
        private bool _isCopying = false;
        public CopyChangeLogWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(CopyChangeLogWindow_Loaded);
            this.Closing += CopyChangeLogWindow_Closing;
        }

        private void CopyChangeLogWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_isCopying)
            {
                MessageBox.Show("Can't close while copy in progress.");
                e.Cancel = true;
            }
        }

        private void CopyChangeLogWindow_Loaded(object sender, RoutedEventArgs e)
        {
            datePickerFrom.SelectedDate = datePickerTo.SelectedDate = DateTime.Today;
            // Adds 00:00, 00:05 ... 23:55 and then 23:59:59. That gives 289 boundaries and 288
            // slices, and the last slice ends one second before midnight.
            var startDtTime = new DateTime(1900, 1, 1);
            while (true)
            {
                _dateTimeArray.Add(startDtTime);
                if (startDtTime.Hour == 23 && startDtTime.Minute == 59) break;
                startDtTime = startDtTime.AddMinutes(5);
                // Adding five minutes to 23:55 reaches 00:00 of the next day, so that value is
                // replaced by 23:59:59. Its hour and minute stop the loop on the next pass.
                if (startDtTime.Day == 2) startDtTime = new DateTime(1900, 1, 1, 23, 59, 59);  //workaround for add 5 minutes going to start of next "day"
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnStartCopy_Click(object sender, RoutedEventArgs e)
        {
            _curCopyDate = datePickerFrom.SelectedDate.Value;
            _hourWindowIndex = 0;
            OKButton.IsEnabled = CancelButton.IsEnabled = false;
            this.Cursor = Cursors.Wait;
            progress1.Minimum = 0;
            // One step per completed request. The maximum is the number of days in the inclusive
            // range times the boundary count, so a single day gives 1 × 289.
            progress1.Maximum = (((datePickerTo.SelectedDate.Value - datePickerFrom.SelectedDate.Value).TotalDays + 1) * _dateTimeArray.Count);
            progress1.Value = 0;
            var copyProxy = App.Current.GetReportServiceClient();
            // Indexes 0 and 1 give 00:00 to 00:05 on the From date, and the index is left at 1.
            var fromDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex].Hour, _dateTimeArray[_hourWindowIndex].Minute, _dateTimeArray[_hourWindowIndex].Second);
            _hourWindowIndex++;
            var toDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex].Hour, _dateTimeArray[_hourWindowIndex].Minute, _dateTimeArray[_hourWindowIndex].Second);
            copyProxy.CopyChangeLogToChangeLog1Completed += copyProxy_CopyChangeLogToChangeLog1Completed;
            // Bounds are sent as strings from DateTime.ToString, so their format follows the
            // client's current culture.
            copyProxy.CopyChangeLogToChangeLog1Async(App.Current.User.SVClientId, fromDt.ToString(), toDt.ToString(), radioTrip.IsChecked.Value ? ChangeLog.ETableName.Trip : ChangeLog.ETableName.Customer);
        }

        void copyProxy_CopyChangeLogToChangeLog1Completed(object sender, CopyChangeLogToChangeLog1CompletedEventArgs e)
        {
            _totalChanged += e.Result;
            progress1.Value++;
            // Finished once the slice ending 23:59:59 on the To date has completed. This check
            // comes before the error check.
            if (_curCopyDate.Date >= datePickerTo.SelectedDate.Value && _hourWindowIndex == _dateTimeArray.Count() - 1)
            {
                //Done
                OKButton.IsEnabled = CancelButton.IsEnabled = true;
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(_totalChanged.ToString() + " total records copied!");
                return;
            }
            if (string.IsNullOrEmpty(e.errorMsg))
            {
                // After the 23:55 to 23:59:59 slice, the index resets and the day advances, so the
                // next request is 00:00 to 00:05 on the following day.
                if (_hourWindowIndex == _dateTimeArray.Count() - 1)
                {
                    _hourWindowIndex = 0;
                    _curCopyDate = _curCopyDate.AddDays(1);
                }
                var fromDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex].Hour, _dateTimeArray[_hourWindowIndex].Minute, _dateTimeArray[_hourWindowIndex].Second);
                _hourWindowIndex++;
                var toDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex].Hour, _dateTimeArray[_hourWindowIndex].Minute, _dateTimeArray[_hourWindowIndex].Second);
                // Each request uses a new client with its own Completed subscription, and that
                // subscription chains the next call.
                var copyProxy = App.Current.GetReportServiceClient();
                copyProxy.CopyChangeLogToChangeLog1Completed += copyProxy_CopyChangeLogToChangeLog1Completed;
                copyProxy.CopyChangeLogToChangeLog1Async(App.Current.User.SVClientId, fromDt.ToString(), toDt.ToString(), radioTrip.IsChecked.Value ? ChangeLog.ETableName.Trip : ChangeLog.ETableName.Customer);
                // Queued on the dispatcher. It reads index − 1 and index, which are the bounds of
                // the slice just requested.
                Dispatcher.BeginInvoke(new Action(UpdateStatus));
            }
            else
            {
                // On a service error the chain stops: the buttons are enabled again and no more
                // slices are sent.
                OKButton.IsEnabled = CancelButton.IsEnabled = true;
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("There was an error when copying:" + e.errorMsg);
            }
        }

        private void UpdateStatus()
        {
            var fromDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex - 1].Hour, _dateTimeArray[_hourWindowIndex - 1].Minute, _dateTimeArray[_hourWindowIndex - 1].Second);
            var toDt = new DateTime(_curCopyDate.Year, _curCopyDate.Month, _curCopyDate.Day, _dateTimeArray[_hourWindowIndex].Hour, _dateTimeArray[_hourWindowIndex].Minute, _dateTimeArray[_hourWindowIndex].Second);
            textBlockStatus.Text = fromDt.ToString() + " - " + toDt.ToString() + ", " +
                _totalChanged.ToString() + " copied so far";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
