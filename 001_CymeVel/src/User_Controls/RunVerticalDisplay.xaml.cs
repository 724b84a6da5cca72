/*
 * Shows one day's schedule as a grid with one row per quarter hour and one column per selected,
 * non-canceled run, beside a column of clickable times. Initalize either fetches the day through
 * the async GetSchDay service call or redraws from cached data; the completion handler builds the
 * run list, fills in missing dropoff times, rebuilds the shared RunSelect list in tfHolder and
 * calls BuildUI. Vehicle-group checkboxes and the run-selection grid both change
 * RunSelect.Selected, which BuildUI reads through GetCorrectRuns. Clicking a time highlights runs
 * with two or more free consecutive slots from that time on.
 */
using CymeVel.Model;
using CymeVel.Tools;
using SVModel;
using CymeVel.SVServiceReference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SchAlgoLib.Model;
using SchAlgoLib;

namespace CymeVel.User_Controls
{
    public partial class RunVerticalDisplay : UserControl
    {
        /// <summary>
        /// Holds the shared RunSelect list; it must be assigned before the first load, and each
        /// completed fetch replaces its SelectedRuns with a new collection.
        /// </summary>
        public TripFilterHolder tfHolder;

        /// <summary>
        /// Signature of OnDone, whose only argument is this control.
        /// </summary>
        public delegate void Done(object sender);
        public event Done OnDone;

        /// <summary>
        /// Set by any RunSelect property change and read when the user returns to the layout tab,
        /// so the grid is redrawn only when selections changed.
        /// </summary>
        private bool _selectedRunChanged = false;

        /// <summary>
        /// Bounds of the displayed day, 00:00 and 23:59, set by BuildUI and reused by the click
        /// handler to walk the same slots.
        /// </summary>
        private DateTime _fromDate, _toDate;
        private int _unscheduledRunId;
        private Dictionary<int, Customer> _dictCustomer;
        private ObservableCollection<SchRun> _runList;
        private ObservableCollection<SchTrip> _allTrips;
        /// <summary>
        /// Time the last GetSchDay call completed, successfully or not; Initalize uses it to
        /// refetch today's data once it is over 30 minutes old.
        /// </summary>
        private DateTime? _lastGetSchDay;
        /// <summary>
        /// Day currently shown or being fetched; set to null after a failed fetch so the next
        /// Initalize fetches again.
        /// </summary>
        private DateTime? _getSchDayDate;
        private NSchDay _localSchDay;

        /// <summary>
        /// While true, vehicleGroupSelect_PropertyChanged does nothing; being public, other code
        /// can set it to suppress that handler.
        /// </summary>
        public bool _ignoreVehcileGroupSelectedChange { get; set; }

        public RunVerticalDisplay()
        {
            this.InitializeComponent();
            
            // The vehicle-group picker is shown only when the application has at least one vehicle
            // group.
            this.stackPanelCboVehicleGroupSelect.Visibility = ((App)(Application.Current)).VehicleGroups.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            // Every group starts unchecked, and each item's PropertyChanged, for any property,
            // reselects runs through vehicleGroupSelect_PropertyChanged.
            var list = new ObservableCollection<Model.VehicleGroupSelect>();
            foreach(var vehicleGroup in ((App)(Application.Current)).VehicleGroupsForDropDown)
            {
                var vgs = new VehicleGroupSelect { Selected = false, VehicleGroup = vehicleGroup };
                vgs.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(vehicleGroupSelect_PropertyChanged);
                list.Add(vgs);
            }
            this.cboVehicGroup.ItemsSource = list;
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Raises OnDone with this control as sender, and only if something is subscribed.
            if (OnDone != null)
                OnDone(this);
        }

        private void btnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Refetches when no day is loaded, the day differs, or the day is today and the last fetch
        /// finished over 30 minutes ago; for example a fetch at 09:00 is repeated for today at
        /// 09:40 but not at 09:20. Otherwise the cached runs are redrawn with the current
        /// selections.
        /// </summary>
        public void Initalize(DateTime forDate)
        {
            if (!_getSchDayDate.HasValue || _getSchDayDate.Value != forDate ||
                (_getSchDayDate.Value.Date == DateTime.Today.Date && _lastGetSchDay.Value < DateTime.Now.AddMinutes(-30)))
            {
                this.textBlockDisplayedDate.Text = forDate.ToLongDateString();
                _getSchDayDate = forDate;
                RefreshUI();
            }
            else
            {
                this.gridWait.Visibility = System.Windows.Visibility.Collapsed;
                this.BuildUI(_getSchDayDate.Value);
            }
        }

        /// <summary>
        /// Clears the grid, then requests the day from the service with a newly obtained client;
        /// _getSchDayDate must already be set. The result arrives in
        /// getSchDayProxy_GetSchDayCompleted, which hides the wait overlay shown here.
        /// </summary>
        private void RefreshUI()
        {
            this.ClearUI();

            Service1Client proxy = ((App)(Application.Current)).GetSVServiceClient();
            proxy.GetSchDayCompleted += new EventHandler<GetSchDayCompletedEventArgs>(getSchDayProxy_GetSchDayCompleted);
            proxy.GetSchDayAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, _getSchDayDate.Value.ToShortDateString(), ((App)(Application.Current)).ClientId, true);

            this.Cursor = Cursors.Wait;
            this.indicatorWait.Start();
            this.gridWait.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Clears every run selection, then selects the runs whose vehicle group is checked. When
        /// no group is checked, or the only checked group is Guid.Empty, every run is reselected.
        /// Requires tfHolder.SelectedRuns to be filled.
        /// </summary>
        void vehicleGroupSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(!_ignoreVehcileGroupSelectedChange)
            {
                // Blocks re-entry while selections are being changed below.
                _ignoreVehcileGroupSelectedChange = true;
            
                foreach(var runSelect in this.tfHolder.SelectedRuns)
                    runSelect.Selected = false;

                var vgs = this.cboVehicGroup.ItemsSource as IEnumerable<VehicleGroupSelect>;

                var selectedGroups = new List<Guid>();
                foreach (var groupSelect in vgs)
                {
                    if (groupSelect.Selected)
                        selectedGroups.Add(groupSelect.VehicleGroup.VehicleGroupId);
                }

                // A run with no VehicleGroupId is selected only through the two select-all cases.
                foreach (var run in this.tfHolder.SelectedRuns.Where(x => (selectedGroups.Count() == 0 || (selectedGroups.Count() == 1 && selectedGroups[0].Equals(Guid.Empty)) || 
                    (x.Run.VehicleGroupId.HasValue && selectedGroups.Contains(x.Run.VehicleGroupId.Value)))).ToList())
                    {
                    run.Selected = true;
                }

                _ignoreVehcileGroupSelectedChange = false;
            }
        }

        /// <summary>
        /// Empties both grids, including their row and column definitions, so BuildUI can start
        /// from nothing.
        /// </summary>
        private void ClearUI()
        {
            this.textBlockDisplayedResult.Text = string.Empty;
            this._gridHeader.Children.Clear();
            this._gridHeader.ColumnDefinitions.Clear();

            this._gridMain.Children.Clear();
            this._gridMain.RowDefinitions.Clear();
            this._gridMain.ColumnDefinitions.Clear();
        }

        /// <summary>
        /// Rebuilds both grids for the given day from the runs GetCorrectRuns returns. Column 0
        /// holds clickable times and column c holds run c-1. Exactly one Border is added to
        /// _gridMain per cell, column by column and top to bottom, and txtBlock_MouseLeftButtonUp
        /// relies on that order to find cells by child index.
        /// </summary>
        private void BuildUI(DateTime forDate)
        {
            this.ClearUI();
            var runList = this.GetCorrectRuns();

            // The loops step 15 minutes while d <= 23:59, so the last slot starts at 23:45 and
            // each column has 96 slots.
            _fromDate = new DateTime(forDate.Year, forDate.Month, forDate.Day, 0, 0, 0);
            _toDate = new DateTime(forDate.Year, forDate.Month, forDate.Day, 23, 59, 0);

            // create columns first
            for (int i = 0; i < runList.Count + 1; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                // Both grids get the same column count and MaxWidth so the run headers stay
                // aligned with the columns below them.
                column.MaxWidth = 150;
                _gridMain.ColumnDefinitions.Add(column);

                ColumnDefinition column2 = new ColumnDefinition();
                column2.MaxWidth = 150;
                _gridHeader.ColumnDefinitions.Add(column2);
            }
            // first row created for headers
            RowDefinition row = new RowDefinition();
            // Row 0 of _gridMain holds no cells; slot cells start at row 1, because r starts at 1.
            row.MinHeight = 18;
            _gridMain.RowDefinitions.Add(row);
            // now build all rows
            for (DateTime d = _fromDate; d <= _toDate; d = d.AddMinutes(15))
            {
                row = new RowDefinition();
                row.MinHeight = 18;
                _gridMain.RowDefinitions.Add(row);
            }

            for (int c = 0; c < runList.Count + 1; c++)
            {
                int r = 1;
                // Last event drawn in this column, so the customer name is written only in the
                // first slot of an event that spans several slots.
                SchEvent toEvent = null;

                // create run header
                if (c > 0)
                {
                    // Header for run c-1 in _gridHeader: run name in bold, then driver summary,
                    // then vehicle name.
                    Border bdr = new Border();
                    bdr.Width = 85;
                    _gridHeader.Children.Add(bdr);
                    bdr.SetValue(Grid.RowProperty, 0);
                    bdr.SetValue(Grid.ColumnProperty, c);

                    StackPanel sp = new StackPanel();
                    for (int vLine = 0; vLine < 3; vLine++)
                    {
                        TextBlock txtBlock = new TextBlock();
                        txtBlock.Margin = new Thickness(1);
                        switch (vLine)
                        {
                            case 0:
                                txtBlock.FontWeight = FontWeights.Bold;
                                txtBlock.Text = runList[c - 1].RunName; break;
                            case 1:
                                txtBlock.Text = string.IsNullOrEmpty(runList[c - 1].DriverNameSummary) ? string.Empty : runList[c - 1].DriverNameSummary; break;
                            case 2:
                                txtBlock.Text = string.IsNullOrEmpty(runList[c - 1].VehicleName) ? string.Empty : runList[c - 1].VehicleName;
                                txtBlock.Margin = new Thickness(0, 0, 0, 4); break;
                        }
                        sp.Children.Add(txtBlock);
                    }
                    bdr.Child = sp;
                }

                for (DateTime d = _fromDate; d <= _toDate; d = d.AddMinutes(15))
                {
                    Border bdr = new Border();
                    bdr.Width = 85;

                    _gridMain.Children.Add(bdr);
                    bdr.SetValue(Grid.RowProperty, r++);
                    bdr.SetValue(Grid.ColumnProperty, c);

                    // Green left bar marking slots inside the run's span; it is used only when the
                    // slot is not occupied.
                    Border bdrRun = new Border();
                    bdrRun.BorderBrush = new SolidColorBrush(Colors.DarkGreen);
                    bdrRun.BorderThickness = new Thickness(5, 0, 0, 0);

                    // Gray fill marking slots outside the run's span.
                    Border bdrNoRun = new Border();
                    bdrNoRun.Background = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#B0B0B0")));

                    // A black top line marks each full hour except 00:00.
                    if(d.Minute == 0 && d != _fromDate)
                    {
                        bdr.BorderBrush = new SolidColorBrush(Colors.Black);
                        bdr.BorderThickness = new Thickness(0, 1, 0, 0);
                    }

                    if (c == 0)
                    {
                        TextBlock txtBlock = new TextBlock();
                        txtBlock.Margin = new Thickness(2);
                        txtBlock.TextWrapping = TextWrapping.Wrap;
                        txtBlock.FontSize = 12;
                        txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        txtBlock.VerticalAlignment = VerticalAlignment.Top;
                        // The time is written with the application's format because
                        // txtBlock_MouseLeftButtonUp parses this text back into a time.
                        txtBlock.Text = d.ToString(((App)(Application.Current)).TimeFormatString);
                        txtBlock.MouseEnter += new MouseEventHandler(txtBlock_MouseEnter);
                        txtBlock.MouseLeave += new MouseEventHandler(txtBlock_MouseLeave);
                        txtBlock.MouseLeftButtonUp += new MouseButtonEventHandler(txtBlock_MouseLeftButtonUp);
                        bdr.Child = txtBlock;
                    }
                    else
                    {
                        // A slot is inside the run when FromDateTime <= d < ToDateTime; for a run
                        // from 06:00 to 14:00, the 13:45 slot is inside and the 14:00 slot is not.
                        if (runList[c - 1].FromDateTime <= d && runList[c - 1].ToDateTime > d)
                            bdr.Child = bdrRun;
                        else
                        {
                            // "Pull Out" goes in the gray slot just before the run starts, for
                            // example 05:45 for a run starting at 06:00, or in any outside slot
                            // when the run starts at 00:01 of the current date.
                            if (runList[c - 1].FromDateTime == d.AddMinutes(15) || runList[c - 1].FromDateTime == DateTime.Now.Date.Add(new TimeSpan(0, 1, 0)))
                            {
                                TextBlock txtBlock = new TextBlock();
                                txtBlock.Text = "Pull Out";
                                txtBlock.FontWeight = FontWeights.Bold;
                                txtBlock.VerticalAlignment = VerticalAlignment.Top;
                                txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                txtBlock.FontSize = 12;
                                bdrNoRun.Child = txtBlock;
                            }
                            bdr.Child = bdrNoRun;
                        }

                        // An occupied slot replaces the run or no-run fill with a light gray cell,
                        // black side lines and the event tooltip.
                        SchEvent schEvent = this.RunOccupied(runList[c - 1], d, d.AddMinutes(15));
                        if(schEvent != null)
                        {
                            bdr.ToolTip = CreateEventToolTip(schEvent);
                            bdr.BorderBrush = new SolidColorBrush(Colors.Black);
                            bdr.BorderThickness = new Thickness(1, ((d.Minute == 0 && d != _fromDate) ? 1 : 0), 1, 0);
                            bdr.Background = new SolidColorBrush(Colors.LightGray);

                            // Consecutive slots of one event show the customer's name only in the
                            // first, and only when the customer is in _dictCustomer; the later
                            // slots are left empty.
                            if(toEvent != schEvent && _dictCustomer.ContainsKey((int)schEvent.CustomerId))
                            {
                                TextBlock txtBlock = new TextBlock();
                                txtBlock.Text = _dictCustomer[(int)schEvent.CustomerId].NameSummary;
                                txtBlock.Margin = new Thickness(1);
                                bdr.Child = txtBlock;
                            }
                            else
                                bdr.Child = null;

                            toEvent = schEvent;
                        }
                        else if (d.Minute == 0 && d != _fromDate)
                        {
                            // Free hour slots show the hour inside the green or gray fill,
                            // whichever matches the run's span.
                            TextBlock txtBlock = new TextBlock();
                            txtBlock.Text = d.ToShortTimeString();
                            txtBlock.VerticalAlignment = VerticalAlignment.Top;
                            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            txtBlock.FontSize = 12;

                            if (runList[c - 1].FromDateTime <= d && runList[c - 1].ToDateTime > d)
                            {
                                bdrRun.Child = txtBlock;
                                bdr.Child = bdrRun;
                            }
                            else
                            {
                                bdrNoRun.Child = txtBlock;
                                bdr.Child = bdrNoRun;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the non-canceled runs from _runList whose RunSelect is checked, in _runList
        /// order, which fixes the column order.
        /// </summary>
        private List<SchRun> GetCorrectRuns()
        {
            var runIdList = this.tfHolder.SelectedRuns.Where(x => x.Selected == true).Select(x => x.Run.RunId).ToList();

            return _runList.Where(x => x.IsCanceled == false && runIdList.Contains(x.RunId)).ToList();
        }

        /// <summary>
        /// Redraws the grid to clear earlier highlights, then checks the clicked time and the next
        /// two quarter hours. For "08:15" that is keyMin 08:15 and keyMax 08:45, so slots 08:15,
        /// 08:30 and 08:45 are checked. A run is counted when it covers keyMin and at least two
        /// consecutive of those slots are free.
        /// </summary>
        private void txtBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.BuildUI(this._getSchDayDate.Value);

            // Parsing the displayed text only works when TimeFormatString output can be read back
            // by DateTime.Parse.
            DateTime keyTime = DateTime.Parse(((TextBlock)sender).Text);
            DateTime keyMin = new DateTime(this._getSchDayDate.Value.Year, this._getSchDayDate.Value.Month, this._getSchDayDate.Value.Day,
                keyTime.Hour, keyTime.Minute, 0);
            DateTime keyMax = keyMin.AddMinutes(30);

            // get events in that section and build
            var runList = this.GetCorrectRuns();

            // ctr walks every cell in the order BuildUI added them, including column 0, so it
            // equals the cell's index in _gridMain.Children.
            int ctr = 0, soonerThans = 0;
            for (int c = 0; c < runList.Count + 1; c++)
            {
                // many times we may actually match more than one cell, so keep track
                var matchedIndicies = new List<int>();

                for (DateTime d = _fromDate; d <= _toDate; d = d.AddMinutes(15))
                {
                    // keyMax is inclusive, so up to three slots per run are tested.
                    if (c > 0 && d >= keyMin && d <= keyMax)
                    {
                        if (runList[c - 1].FromDateTime <= keyMin && runList[c - 1].ToDateTime > keyMin)
                        {
                            if (RunOccupied(runList[c - 1], d, d.AddMinutes(15)) == null)
                            {
                                // Only a chain of adjacent free slots is kept: after the first
                                // free slot, a slot is added only if the previous kept index is
                                // ctr - 1, so a gap ends the chain.
                                if (matchedIndicies.Count == 0 || (matchedIndicies[matchedIndicies.Count - 1] == ctr - 1))
                                {
                                    matchedIndicies.Add(ctr);
                                }
                            }
                        }
                    }
                    ctr++;
                }

                // Two free slots make 30 minutes, so runs with one free slot are not counted or
                // highlighted.
                if (matchedIndicies.Count > 1)
                {
                    soonerThans++;
                    int titleCount = 0;
                    foreach (int i in matchedIndicies)
                    {
                        Border bdr = (Border)_gridMain.Children[i];
                        bdr.Background = new SolidColorBrush(Color.FromArgb(255, 124, 252, 0));
                        TextBlock txtBlock = new TextBlock();
                        txtBlock.FontStyle = FontStyles.Italic;
                        txtBlock.Margin = new Thickness(1);
                        // The highlighted cells are labeled in turn with run name, driver and
                        // vehicle; a fourth cell would be colored but left blank.
                        switch (titleCount++)
                        {
                            case 0:
                                txtBlock.Text = runList[c - 1].RunName;
                                txtBlock.FontWeight = FontWeights.Bold;
                                break;
                            case 1:
                                txtBlock.Text = string.IsNullOrEmpty(runList[c - 1].DriverNameSummary) ? string.Empty : runList[c - 1].DriverNameSummary; break;
                            case 2:
                                txtBlock.Text = string.IsNullOrEmpty(runList[c - 1].VehicleName) ? string.Empty : runList[c - 1].VehicleName; break;
                        }
                        bdr.Child = txtBlock;
                    }
                }
            }
            this.textBlockDisplayedResult.Text = string.Format("{0} runs with at least 30 minutes of slack at {1}", soonerThans, keyTime.ToString(((App)(Application.Current)).TimeFormatString));
            // Green when at least one run qualifies, red when none.
            this.textBlockDisplayedResult.Foreground = (soonerThans > 0 ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Red));
        }

        private void txtBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).FontWeight = FontWeights.Normal;
            ((TextBlock)sender).TextDecorations = null;
        }

        private void txtBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            ((TextBlock)sender).FontWeight = FontWeights.Bold;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void bdr_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void bdr_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Builds the tooltip for an occupied slot: event name, one time and the event address. The
        /// time is NoSoonerThan if set, else NoLaterThan, else ETA, else blank.
        /// </summary>
        private Grid CreateEventToolTip(SchEvent sEvent)
        {
            Grid gridToolTip = new Grid();
            StackPanel sp = new StackPanel();
            TextBlock eventNameTxtBlock = new TextBlock();
            eventNameTxtBlock.Text = sEvent.EventName;
            eventNameTxtBlock.Margin = new Thickness(2);
            sp.Children.Add(eventNameTxtBlock);

            TextBlock timeTxtBlock = new TextBlock();
            timeTxtBlock.Margin = new Thickness(2);
            timeTxtBlock.Text = sEvent.NoSoonerThan != null ? ((DateTime)sEvent.NoSoonerThan).ToString(((App)(Application.Current)).TimeFormatString) :
                sEvent.NoLaterThan != null ? ((DateTime)sEvent.NoLaterThan).ToString(((App)(Application.Current)).TimeFormatString) :
                sEvent.ETA == null ? string.Empty : ((DateTime)sEvent.ETA).ToString(((App)(Application.Current)).TimeFormatString);
            sp.Children.Add(timeTxtBlock);

            TextBlock addressTxtBlock = new TextBlock();
            addressTxtBlock.Margin = new Thickness(2);
            addressTxtBlock.Text = sEvent.EventLocation.AddressSummary;
            sp.Children.Add(addressTxtBlock);

            gridToolTip.Children.Add(sp);
            return gridToolTip;
        }

        /// <summary>
        /// Returns the event that fills the slot [fromDateTime, toDateTime), or null. The first and
        /// last events are never examined as candidates. Each event's time is NoSoonerThan for
        /// pickups and NoLaterThan otherwise, and an unset time throws; the completion handler
        /// fills missing dropoff times for that reason.
        /// </summary>
        private SchEvent RunOccupied(SchRun run, DateTime fromDateTime, DateTime toDateTime)
        {
            DateTime midPoint = fromDateTime.AddMinutes((toDateTime - fromDateTime).TotalMinutes / 2);
            int eventIndex = -1;

            for (int x = 1; x < run.Events.Count - 1; x++)
            {
                var eventTime = run.Events[x].EventType == RunEventEnum.RunEventType.Pickup ? run.Events[x].NoSoonerThan.Value : run.Events[x].NoLaterThan.Value;
                // An event strictly inside the slot is returned at once.
                if (eventTime > fromDateTime && eventTime < toDateTime)
                    return (SchEvent)run.Events[x];

                // The scan stops at the first event after the slot's midpoint; for 08:00–08:15 the
                // midpoint is 08:07:30.
                if (eventTime > midPoint)
                {
                    eventIndex = x;
                    break;
                }
            }

            // Index 1 has no examined predecessor, so it and the not-found value -1 both end in
            // null.
            if (eventIndex > 1)
            {
                IRunEvent prevEvent = run.Events[eventIndex - 1];
                var prevEventTime = prevEvent.EventType == RunEventEnum.RunEventType.Pickup ? prevEvent.NoSoonerThan.Value : prevEvent.NoLaterThan.Value;

                // The previous event wins if its OnBoard is positive or its time lies in the slot,
                // ends included. For example, a 07:50 event with OnBoard 1 before an 08:20 event
                // makes the 08:00 slot occupied.
                if (prevEvent.OnBoard > 0 || (prevEventTime >= fromDateTime && prevEventTime <= toDateTime))
                {
                    return (SchEvent)prevEvent;
                }
                else
                {
                    IRunEvent currEvent = run.Events[eventIndex];
                    var currEventTime = currEvent.EventType == RunEventEnum.RunEventType.Pickup ? currEvent.NoSoonerThan.Value : currEvent.NoLaterThan.Value;

                    // Otherwise the later event wins only when its time falls inside the slot, end
                    // excluded.
                    if (currEventTime >= fromDateTime && currEventTime < toDateTime)
                    {
                        return (SchEvent)currEvent;
                    }
                }
            }

            return null;
        }

        private void getSchDayProxy_GetSchDayCompleted(object sender, GetSchDayCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Recorded even on failure, which also restarts the 30-minute timer in Initalize.
            _lastGetSchDay = DateTime.Now;

            if (e.Error != null || e.Cancelled)
            {
                this.indicatorWait.Stop();
                this.gridWait.Visibility = System.Windows.Visibility.Collapsed;
                // Forgets the day, so the next Initalize fetches it again instead of drawing the
                // runs of the day loaded before.
                _getSchDayDate = null;
                return;
            }

            // BuildInternalData fills the run list, trip list, customer lookup and unscheduled run
            // id from the fetched day.
            _localSchDay = e.Result;
            string summary;
            ((App)(Application.Current)).BuildInternalData(_localSchDay, true, out _unscheduledRunId, false, out _runList, out _allTrips, out _dictCustomer, out summary);

            // For a non-admin user with funding sources, runs with two or fewer events are
            // dropped; index-- keeps the loop from skipping the run that moves into the removed
            // slot.
            if (!((App)(Application.Current)).IsAdmin && ((App)(Application.Current)).User.FundingSourceIds != null && ((App)(Application.Current)).User.FundingSourceIds.Count > 0)
            {
                for(int index = 0; index < _runList.Count; index++)
                {
                    if(_runList[index].Events.Count <= 2)
                    {
                        _runList.RemoveAt(index);
                        index--;
                    }
                }
            }


            // Dropoffs without NoLaterThan get an estimate so RunOccupied can read a time for
            // every event.
            foreach (var run in _runList)
            {
                foreach (var returnEvent in run.Events.Where(x => x.EventType == RunEventEnum.RunEventType.Dropoff && !x.NoLaterThan.HasValue).ToList())
                {
                    returnEvent.NoLaterThan = this.GetEstimatedNoLaterThanForReturnDropoff(returnEvent, run.Events.ToList());
                }
            }

            var selectedRuns = this.tfHolder.SelectedRuns;

            var dictRunSelected = new Dictionary<int, bool>();
            if (selectedRuns != null)
            {
                // preserve selections
                foreach (var runSelect in selectedRuns)
                {
                    dictRunSelected.Add(runSelect.Run.RunId, runSelect.Selected);
                }
            }

            this.tfHolder.SelectedRuns = new ObservableCollection<RunSelect>();
            foreach (SchRun run in _runList.Where(x => x.IsCanceled == false).ToList())
            {
                var runSelect = new RunSelect { Run = run };
                // Runs absent from the previous list, including all runs on the first load, start
                // selected.
                runSelect.Selected = dictRunSelected.ContainsKey(run.RunId) ? dictRunSelected[run.RunId] : true;
                this.tfHolder.SelectedRuns.Add(runSelect);
            }

            // Any later change to these items marks the layout for a redraw on the next return to
            // tab 0.
            foreach (var runSelect in this.tfHolder.SelectedRuns)
            {
                runSelect.PropertyChanged += new PropertyChangedEventHandler(selectedRun_PropertyChanged);
            }

            this.dataGridRunSelect.ItemsSource = this.tfHolder.SelectedRuns;

            this.BuildUI(_getSchDayDate.Value.Date);
            this.indicatorWait.Stop();
            this.gridWait.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Estimates a dropoff's latest time as its trip's pickup NoSoonerThan plus
        /// SchAlgoLibHelper.TravelTime over the straight line between the two locations. The event
        /// list must contain exactly one pickup with the same TripGUID, since Single throws
        /// otherwise.
        /// </summary>
        private DateTime GetEstimatedNoLaterThanForReturnDropoff(IRunEvent toEvent, List<IRunEvent> runList)
        {
            var fromEvent = runList.Where(x => x.TripGUID.Equals(toEvent.TripGUID) && x.EventType == RunEventEnum.RunEventType.Pickup).Single();

            var geoBLL = new GeometricsBLL();

            var nFromLocation = new NLocation { Latitude = fromEvent.EventLocation.Latitude, Longitude = fromEvent.EventLocation.Longitude };
            var nToLocation = new NLocation { Latitude = toEvent.EventLocation.Latitude, Longitude = toEvent.EventLocation.Longitude };

            var worldFrom = geoBLL.ToWorld(nFromLocation);
            var worldTo = geoBLL.ToWorld(nToLocation);

            var worldLine = new WorldLine(worldFrom, worldTo);

            // The travel time is computed for the pickup's start time.
            return fromEvent.NoSoonerThan.Value + SchAlgoLibHelper.TravelTime(worldLine, fromEvent.NoSoonerThan.Value);
        }

        private void selectedRun_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._selectedRunChanged = true;
        }

        /// <summary>
        /// Each change fires selectedRun_PropertyChanged, so the layout is redrawn on the next
        /// return to tab 0.
        /// </summary>
        private void btnSelectAllRun_Click(object sender, RoutedEventArgs e)
        {
            foreach (var runSelect in this.tfHolder.SelectedRuns)
                runSelect.Selected = true;
        }

        private void btnDeselectAllRun_Click(object sender, RoutedEventArgs e)
        {
            foreach (var runSelect in this.tfHolder.SelectedRuns)
                runSelect.Selected = false;
        }

        private void tabControlMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Redraws only when tab 0 is entered after selections changed. The flag stays set after
        /// that redraw and is cleared on the next switch that does not redraw. The null check
        /// covers the event firing before tabControlMain is assigned.
        /// </summary>
        private void tabControlMain_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // if switched back to run layout then refresh with new selections
            if (tabControlMain != null && tabControlMain.SelectedIndex == 0 && this._selectedRunChanged && this._getSchDayDate != null)
            {
                this.BuildUI(this._getSchDayDate.Value);
                return;
            }

            this._selectedRunChanged = false;
        }

        /// <summary>
        /// Refetches the current day even when the cached data is recent.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshUI();
        }
    }
}
