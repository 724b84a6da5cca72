/*
 * Lets the user pick future dates of a recurring calendar trip as suspended or added, and then
 * sends those dates to the service for one trip or for a batch of trips. On load it builds twelve
 * month calendars that start tomorrow, fetches the dates already stored for the master trip, and
 * mirrors them into the calendars. Selection changes edit the shared _selectedDates list, and the
 * radio mode decides which kind of entry the calendars show and edit. OK with no CalendarTripList
 * saves the list for the DataContext trip and then updates each listed date in parallel. With a
 * list, callbacks chain the work trip by trip and day by day, sharing _tripIdx, _curUpdateDate,
 * _schTrip and dateFailed, and the window closes after the last trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using System.Collections.ObjectModel;
using SchAlgoLib.Model;
using CymeVel.Model;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class CalendarTripSuspendChildWindow : Window
    {
        #region Properties

        /// <summary>
        /// When non-empty, OK runs the batch path over every trip in it, and the first trip's
        /// recurring parent supplies the dates loaded at start; when null or empty, the window
        /// works on the SchTrip in DataContext instead.
        /// </summary>
        public List<SchTrip> CalendarTripList { get; set; }
        /// <summary>
        /// Keyed by the pickup CustomerId of each batch trip and read only on the batch path, so it
        /// must hold every such customer; the single-trip path takes the customer from _schTrip
        /// instead.
        /// </summary>
        public Dictionary<int, Customer> DictCustomer { get; set; }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Defaults to Suspended, the enum's first value; it decides which entries UpdateCalendarUI
        /// shows and which IsSuspended flag new selections get.
        /// </summary>
        private ViewMode _curMode;
        /// <summary>
        /// True only while UpdateCalendarUI rewrites calendar selections, so c_SelectedDatesChanged
        /// ignores those programmatic changes.
        /// </summary>
        private bool _ignoreCalendarSelectionChange;

        /// <summary>
        /// Holds suspended and added entries together, each flagged by IsSuspended; the load
        /// callback replaces the whole collection with the service result, and both OK paths send
        /// it as it stands.
        /// </summary>
        private ObservableCollection<CalendarTripMod> _selectedDates = new ObservableCollection<CalendarTripMod>();
        /// <summary>
        /// Update copy of the trip being processed, rebuilt with CreateNSchTripForUpdate before
        /// each trip's day walk and sent by every per-date update call.
        /// </summary>
        private NSchTrip _schTrip;
        /// <summary>
        /// Position in CalendarTripList during the batch run; it selects the trip that each
        /// callback rebuilds and sends.
        /// </summary>
        private int _tripIdx;
        /// <summary>
        /// Day being processed in the batch walk; it is set back to today at the start of each
        /// trip.
        /// </summary>
        private DateTime _curUpdateDate;
        /// <summary>
        /// Obtained with TryFindResource, which yields null when the resource is missing; the batch
        /// path of OKButton_Click calls Begin on it, so the window resources must define it.
        /// </summary>
        private Storyboard StoryboardProgressIn;

        /// <summary>
        /// Both modes edit the same _selectedDates list; they differ only in the IsSuspended flag
        /// that new entries get and in the filter UpdateCalendarUI applies.
        /// </summary>
        enum ViewMode
        {
            Suspended,
            Added
        }

        #endregion Fields

        #region Constructor

        public CalendarTripSuspendChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            StoryboardProgressIn = (Storyboard)TryFindResource("StoryboardProgressIn");

            this.Loaded += new RoutedEventHandler(CalendarTripSuspendChildWindow_Loaded);
            this.Closed += new EventHandler(CalendarTripSuspendChildWindow_Closed);
        }

        public void CalendarTripSuspendChildWindow_Closed(Object sender, EventArgs e)
        {
        }

        #endregion Constructor

        void CalendarTripSuspendChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The progress grid stays hidden until a batch OK fades it in.
            gridProgress.Visibility = Visibility.Collapsed;
            gridMain.Visibility = Visibility.Visible;

            // The wait cursor stays until the suspended-dates callback resets it.
            this.Cursor = Cursors.Wait;

            int month = DateTime.Now.Month;
            int year = DateTime.Now.Year;

            /** CALENDAR GRID **/
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    Calendar calendar = new Calendar();
                    calendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(c_SelectedDatesChanged);
                    calendar.SelectionMode = CalendarSelectionMode.MultipleRange;
                    // Only the first calendar can start mid-month: month and year advance after
                    // each calendar, so later calendars no longer match today's month and year.
                    if (year == DateTime.Now.Year)
                    {
                        if (month == DateTime.Now.Month)
                        {
                            try
                            {
                                // Starts the first calendar at tomorrow, so today cannot be
                                // picked. On the last day of a month, Day + 1 is out of range and
                                // the DateTime constructor throws; the catch then moves to the 1st
                                // of the next month. For example, on 31 Dec the first calendar
                                // starts at 1 Jan of the next year and, after the increment below,
                                // ends on 31 Jan.
                                calendar.DisplayDateStart = new DateTime(year, month, DateTime.Now.Day + 1);
                            }
                            catch
                            {
                                ++month;
                                if (month > 12)
                                {
                                    month = 1;
                                    ++year;
                                }
                                calendar.DisplayDateStart = new DateTime(year, month, 1);
                            } // DateTime.Now.Day + 1) may be invalid
                        }
                        else
                            calendar.DisplayDateStart = new DateTime(year, month, 1);
                    }
                    else
                        calendar.DisplayDateStart = new DateTime(year, month, 1);

                    // This advance serves both this calendar's end date and the next calendar's
                    // start; for example, a calendar starting 15 Mar ends at 1 Apr minus one day,
                    // which is 31 Mar.
                    if (++month > 12)
                    {
                        month = 1;
                        ++year;
                    }

                    calendar.DisplayDateEnd = new DateTime(year, month, 1).AddDays(-1);

                    calendar.SetValue(Grid.RowProperty, row);
                    calendar.SetValue(Grid.ColumnProperty, col);
                    calendar.SetValue(Grid.MarginProperty, new Thickness(2));
                    // Each calendar covers one month, twelve in all across the 3 by 4 grid.
                    // UpdateCalendarUI casts every child of gridCalendar to Calendar, so no other
                    // element may be added to it.
                    gridCalendar.Children.Add(calendar);
                }
            }
            /** CALENDAR **/

            SchTrip schTripMaster = null;
            if (CalendarTripList != null && CalendarTripList.Count > 0)
            {
                // The batch loads stored dates once, from the first trip only.
                schTripMaster = CalendarTripList[0];
                this.Title = "Suspend " + CalendarTripList.Count.ToString() + " Calendar Trips For Selected Funding Source";
            }
            else
            {
                // Without a list, DataContext must be a SchTrip with pickup and dropoff events
                // set, or the title line throws.
                schTripMaster = (SchTrip)this.DataContext;
                this.Title = "Suspend Calendar Trip, " + schTripMaster.PickupEvent.EventName + " --> " + schTripMaster.DropoffEvent.EventName + ", " +
                            (schTripMaster.PickupEvent.ReqTime.HasValue ? schTripMaster.PickupEvent.ReqTime.Value.ToShortTimeString() : string.Empty);
            }

            SVServiceReference.Service1Client getSuspenedProxy = ((App)Application.Current).GetSVServiceClient();
            getSuspenedProxy.GetFutureSuspendedDatesForCalendarTripCompleted += new EventHandler<SVServiceReference.GetFutureSuspendedDatesForCalendarTripCompletedEventArgs>(getSuspenedProxy_GetFutureSuspendedDatesForCalendarTripCompleted);
            // Stored future dates are keyed by the pickup's RecurringParentId; the calendars stay
            // empty until the callback fills them.
            getSuspenedProxy.GetFutureSuspendedDatesForCalendarTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTripMaster.PickupEvent.RecurringParentId);
        }

        private void c_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // UpdateCalendarUI clears and re-adds selections itself; without this guard, each
            // Clear would raise removals here and delete entries from _selectedDates.
            if (_ignoreCalendarSelectionChange)
                return;

            foreach (DateTime dt in e.AddedItems)
            {
                // An existing entry for the date is re-flagged for the current mode instead of
                // being duplicated, so selecting in Added mode a date stored as suspended turns it
                // into an added date.
                CalendarTripMod curDate = _selectedDates.Where(x => x.Date.Date.Equals(dt)).FirstOrDefault();
                if (curDate != null)
                {
                    curDate.IsSuspended = _curMode == ViewMode.Suspended;
                    continue;
                }
                _selectedDates.Add(new CalendarTripMod() { Date = dt, IsSuspended = (_curMode == ViewMode.Suspended) });
            }
            // Deselecting a date removes its entry, whatever its flag.
            foreach (DateTime dt in e.RemovedItems)
            {
                CalendarTripMod curDate = _selectedDates.Where(x => x.Date.Date.Equals(dt)).FirstOrDefault();
                if (curDate != null)
                    _selectedDates.Remove(curDate);
            }
            UpdateCalendarUI();
        }

        private void getSuspenedProxy_GetFutureSuspendedDatesForCalendarTripCompleted(object sender, SVServiceReference.GetFutureSuspendedDatesForCalendarTripCompletedEventArgs e)
        {
            // On success the service result replaces the list outright; a call that was cancelled
            // without an error keeps the current list and shows no message.
            if (e.Error == null && !e.Cancelled)
                _selectedDates = e.Result;
            else if (e.Error != null)
                MessageBox.Show("Loading the suspended dates failed: " + e.Error.Message);
            // Runs on success, failure or cancellation, so the wait cursor set on load is released
            // in each case.
            this.UpdateCalendarUI();
            this.Cursor = Cursors.Arrow;
        }

        private void UpdateCalendarUI()
        {
            if (gridCalendar == null) // not loaded yet
                return;

            _ignoreCalendarSelectionChange = true;
            foreach (Calendar calendar in gridCalendar.Children)
            {
                calendar.SelectedDates.Clear();
                // Walks each day between the calendar's display bounds and selects a day when an
                // entry for it matches the mode; for example, in Added mode only entries with
                // IsSuspended false are selected.
                for (DateTime? myDate = calendar.DisplayDateStart; myDate <= calendar.DisplayDateEnd; myDate = myDate.Value.AddDays(1))
                {
                    if (_selectedDates.Where(x => x.Date.Date.Equals(myDate.Value.Date) && ((x.IsSuspended && _curMode == ViewMode.Suspended) || (!x.IsSuspended && _curMode == ViewMode.Added))).FirstOrDefault() != null)
                        calendar.SelectedDates.Add(myDate.Value);
                }
            }
            _ignoreCalendarSelectionChange = false;
        }

        #region event handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Single-trip path: saves the list for the DataContext trip, and then
            // updateSuspenedProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted updates each
            // listed date.
            if (CalendarTripList == null || CalendarTripList.Count == 0)
            {
                SchTrip schTrip = (SchTrip)this.DataContext;
                // Built here because the later per-date calls send _schTrip and its Customer.
                _schTrip = ((App)Application.Current).CreateNSchTripForUpdate(schTrip);

                SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.UpdateFutureSuspendedDatesForCalendarTripCompleted += new EventHandler<SVServiceReference.UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs>(updateSuspenedProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted);
                proxy.UpdateFutureSuspendedDatesForCalendarTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTrip.TripGUID, schTrip.PickupEvent.RecurringParentId, _selectedDates, ((App)Application.Current).User.Email);
                this.Cursor = Cursors.Wait;
                return;
            }

            // Batch path: the progress grid fades in first, and the service calls start only in
            // StoryboardProgressIn_Completed.
            this.Cursor = Cursors.Wait;

            progressBarDays.Minimum = 0;
            progressBarDays.Maximum = ((App)Application.Current).CalendarCreateDaysInAdvance;
            progressBarTrips.Minimum = 0;
            progressBarTrips.Maximum = CalendarTripList.Count();

            textBlockUpdateDays.Text = "day 1 of " + ((App)Application.Current).CalendarCreateDaysInAdvance;
            textBlockUpdateTrips.Text = "updating trip 1 of " + CalendarTripList.Count();

            gridProgress.Visibility = Visibility.Visible;
            gridProgress.Opacity = 0; // StoryBoard will animate this to 1
            StoryboardProgressIn.Completed += new EventHandler(StoryboardProgressIn_Completed);
            StoryboardProgressIn.Begin();
        }

        private void StoryboardProgressIn_Completed(object sender, EventArgs e)
        {
            // Both bars start at 1, so the first trip and first day are counted before either
            // finishes.
            progressBarTrips.Value = progressBarDays.Value = 1;

            _tripIdx = 0; // index of calendar trip being updated
            SchTrip schTrip = CalendarTripList[_tripIdx];
            SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.UpdateFutureSuspendedDatesForCalendarTripCompleted += new EventHandler<SVServiceReference.UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs>(updateProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted);
            // Saves the stored dates for the first trip; its callback then starts that trip's day
            // walk.
            proxy.UpdateFutureSuspendedDatesForCalendarTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTrip.TripGUID, schTrip.PickupEvent.RecurringParentId, _selectedDates, ((App)Application.Current).User.Email);
        }

        private bool InSelectedDates(DateTime curDate)
        {
            // Matches by date alone and ignores IsSuspended, so both suspended and added dates are
            // sent to UpdateCalendarTripForDate.
            return _selectedDates.Where(d => d.Date.Date == curDate.Date).FirstOrDefault() != null;
        }

        void updateProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted(object sender, SVServiceReference.UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs e)
        {
            // A failed save is recorded, but the day walk still runs for this trip.
            if (e.Error != null)
                dateFailed = true;
            _schTrip = ((App)Application.Current).CreateNSchTripForUpdate(CalendarTripList[_tripIdx]);

            // Each trip's walk starts at today, although the calendars start at tomorrow.
            _curUpdateDate = DateTime.Now.Date;
            // An unselected day skips the service and calls the day handler directly with null
            // event args, which that handler accepts.
            if (InSelectedDates(_curUpdateDate))
            {
                SVServiceReference.Service1Client updateCalendarTripProxy = ((App)Application.Current).GetSVServiceClient();
                updateCalendarTripProxy.UpdateCalendarTripForDateCompleted += new EventHandler<SVServiceReference.UpdateCalendarTripForDateCompletedEventArgs>(updateCalendarTripProxy_UpdateCalendarTripForDateCompleted);
                // DictCustomer must contain the pickup's CustomerId, and CustomerId must have a
                // value, or this call throws.
                updateCalendarTripProxy.UpdateCalendarTripForDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curUpdateDate.Date.ToShortDateString(), _schTrip, DictCustomer[_schTrip.PickupEvent.CustomerId.Value], ((App)Application.Current).User.Email, true);
            }
            else
                updateCalendarTripProxy_UpdateCalendarTripForDateCompleted(this, null);
        }

        /// <summary>
        /// Walks each day from today through today + CalendarCreateDaysInAdvance, then moves to the
        /// next trip; after the last trip the dialog closes with true, or reports a failed call and
        /// closes with false.
        /// </summary>
        void updateCalendarTripProxy_UpdateCalendarTripForDateCompleted(object sender, SVServiceReference.UpdateCalendarTripForDateCompletedEventArgs e)
        {
            // e is null when a day was skipped without a service call.
            if (e != null && e.Error != null)
                dateFailed = true;
            // iterate to next day in advance
            _curUpdateDate = _curUpdateDate.AddDays(1);
            // With CalendarCreateDaysInAdvance at 2 and today D, the walk processes D, D+1 and
            // D+2. D+3 passes this bound and moves on to the next trip, so each trip covers N+1
            // dates.
            if (_curUpdateDate > DateTime.Today.AddDays(((App)Application.Current).CalendarCreateDaysInAdvance))
            {
                _curUpdateDate = DateTime.Today;
                _tripIdx++;
                if (_tripIdx < CalendarTripList.Count)
                {
                    _schTrip = ((App)Application.Current).CreateNSchTripForUpdate(CalendarTripList[_tripIdx]);
                    progressBarTrips.Value++;
                    progressBarDays.Value = 1;
                    textBlockUpdateTrips.Text = "updating trip " + (_tripIdx + 1) + " of " + CalendarTripList.Count();
                    textBlockUpdateDays.Text = "day 1 of " + ((App)Application.Current).CalendarCreateDaysInAdvance;
                    SVServiceReference.Service1Client proxy1 = ((App)Application.Current).GetSVServiceClient();
                    SchTrip schTrip = CalendarTripList[_tripIdx];
                    // The next trip goes through the same save-then-walk chain, re-entering
                    // updateProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted, which sets
                    // the date back to today.
                    proxy1.UpdateFutureSuspendedDatesForCalendarTripCompleted += new EventHandler<SVServiceReference.UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs>(updateProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted);
                    proxy1.UpdateFutureSuspendedDatesForCalendarTripAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, schTrip.TripGUID, schTrip.PickupEvent.RecurringParentId, _selectedDates, ((App)Application.Current).User.Email);
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                    if (dateFailed)
                        MessageBox.Show("Updating one or more calendar trip dates failed.");
                    // Setting DialogResult closes the window. A failure in any trip or day makes
                    // the result false, and dateFailed is never cleared in this class.
                    DialogResult = !dateFailed;
                }
            }
            else
            {
                progressBarDays.Value++;
                textBlockUpdateDays.Text = "day " + (int)progressBarDays.Value + " of " + ((App)Application.Current).CalendarCreateDaysInAdvance;
                // Consecutive unselected days recurse synchronously, so the call depth grows with
                // each skipped day until a selected day or the end of the range.
                if (InSelectedDates(_curUpdateDate))
                {
                    SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.UpdateCalendarTripForDateCompleted += new EventHandler<SVServiceReference.UpdateCalendarTripForDateCompletedEventArgs>(updateCalendarTripProxy_UpdateCalendarTripForDateCompleted);
                    proxy.UpdateCalendarTripForDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curUpdateDate.Date.ToShortDateString(), _schTrip, DictCustomer[_schTrip.PickupEvent.CustomerId.Value], ((App)Application.Current).User.Email, true);
                }
                else
                    updateCalendarTripProxy_UpdateCalendarTripForDateCompleted(this, null);
            }
        }

        void updateSuspenedProxy_UpdateFutureSuspendedDatesForCalendarTripCompleted(object sender, SVServiceReference.UpdateFutureSuspendedDatesForCalendarTripCompletedEventArgs e)
        {
            // On a save failure the window stays open, so the user can retry or cancel.
            if (e.Error != null)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Saving the suspended dates failed: " + e.Error.Message);
                return;
            }
            // With no dates there are no per-date completions that could close the window, so it
            // closes here.
            if (_selectedDates.Count == 0)
            {
                this.Cursor = Cursors.Arrow;
                DialogResult = true;
                return;
            }

            SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            // One handler on one client counts every completion; the calls below run at the same
            // time and may finish in any order.
            proxy.UpdateCalendarTripForDateCompleted += new EventHandler<SVServiceReference.UpdateCalendarTripForDateCompletedEventArgs>(UpdateProxy2_UpdateCalendarTripForDateCompleted);
            // Every entry is sent, suspended or added, with the customer taken from _schTrip
            // rather than from DictCustomer.
            foreach (CalendarTripMod date in _selectedDates)
                proxy.UpdateCalendarTripForDateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, date.Date.ToShortDateString(), _schTrip, _schTrip.Customer, ((App)Application.Current).User.Email, true);
        }

        /// <summary>
        /// Counts completions in UpdateProxy2_UpdateCalendarTripForDateCompleted; the window closes
        /// once the count reaches _selectedDates.Count.
        /// </summary>
        int dateCounter;
        /// <summary>
        /// Set by any failed call on either path.
        /// </summary>
        bool dateFailed;
        void UpdateProxy2_UpdateCalendarTripForDateCompleted(object sender, SVServiceReference.UpdateCalendarTripForDateCompletedEventArgs e)
        {
            dateCounter++;
            if (e.Error != null)
                dateFailed = true;
            // For example, with three dates the third completion closes the window, with false if
            // any of the three failed.
            if (dateCounter >= _selectedDates.Count)
            {
                this.Cursor = Cursors.Arrow;
                if (dateFailed)
                {
                    MessageBox.Show("Updating one or more calendar trip dates failed.");
                    DialogResult = false;
                    return;
                }
                DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void _radioSuspended_Checked(object sender, RoutedEventArgs e)
        {
            _curMode = ViewMode.Suspended;
            UpdateCalendarUI();
        }

        private void _radioSuspended_Unchecked(object sender, RoutedEventArgs e)
        {
            // Any uncheck switches to Added mode and redraws the calendars from the same list.
            _curMode = ViewMode.Added;
            UpdateCalendarUI();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pairs with Window_Closed, so the tint applied while this dialog is open is removed
            // when it closes.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
        #endregion
    }
}
