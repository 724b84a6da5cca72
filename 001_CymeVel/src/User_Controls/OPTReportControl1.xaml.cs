/*
 * Shows an on-time performance report: it loads the saved setup that decides how trips are judged,
 * fetches hourly statistics from the report service one day at a time, and sums them into a single
 * table. When the last daily reply arrives, it fills the stats grid and adds one hour row per
 * statistic to the graph grid. Clicking a metric in a row fetches the matching trips for the whole
 * range into the trips grid, and both grids can be saved as CSV. The setup object is the
 * DataContext of _gridSetup and is shared by every handler. Any change to it clears the shown
 * results and saves it again.
 */
using CymeVel.Model;
using CymeVel.Properties;
using CymeVel.ReportService;
using CymeVel.Utils;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using SchAlgoLib;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    public partial class OPTReportControl1 : UserControl
    {
        /// <summary>
        /// The hour and metric from the last clicked row, kept so the trips heading and later
        /// requests refer to that selection.
        /// </summary>
        private OTPStatExt _selStatExt = null;

        public delegate void LoadingData(object sender);
        public delegate void DataLoadComplete(object sender);

        public event LoadingData OnLoadingData;
        public event DataLoadComplete OnDataLoadComplete;

        /// <summary>
        /// The filters below are kept by GetData so that the drill-down request in
        /// otpCtl_OnMetricClick can reuse the same range and filters.
        /// </summary>
        Dictionary<int, NEmployee> _dictEmp;
        DateTime _fromDate, _toDate;
        ObservableCollection<int> _fundingSourceIds;
        ObservableCollection<int> _templateRunIds;
        ObservableCollection<int> _employeeIds;
        ObservableCollection<int> _vehicIds;
        ObservableCollection<string> _spaceTypes;
        int _customerId;

        double OTPUpperMeetsStandard;
        double OTPBelowWhichBelowStandard;
        /// <summary>
        /// Running totals, one entry per row position in the daily results. A new list is made at
        /// the start of each GetData call.
        /// </summary>
        private List<OTPStat> _otpStat;

        /// <summary>
        /// GetData counts the daily requests it sends in dayCounter, and each completion counts
        /// itself in dayCounterAux. Results are final only when _finishedLooping is set and the two
        /// counts match.
        /// </summary>
        bool _finishedLooping = false;
        int dayCounter;
        int dayCounterAux;


        public OPTReportControl1()
        {
            this.InitializeComponent();
            // The setup is read in Loaded rather than in the constructor, so the named controls
            // from InitializeComponent are available when it is applied to them.
            this.Loaded += new System.Windows.RoutedEventHandler(OPTReportControl1_Loaded);
        }

        private void OPTReportControl1_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            OTPSetup otpSetup = GetOTPSetupFromStorage();
            // Every later edit to the bound setup goes through otpSetup_PropertyChanged, which
            // clears stale results and persists the change.
            otpSetup.PropertyChanged += otpSetup_PropertyChanged;

            // A zero upper threshold means no standard has been set, so 90 and 75 are used as the
            // starting thresholds.
            if (OTPStandard.OTPUpperMeetsStandard == 0)
            {
                OTPStandard.OTPUpperMeetsStandard = 90;
                OTPStandard.OTPBelowWhichBelowStandard = 75;
            }

            this._gridSetup.DataContext = otpSetup;

            // Each pair of radio buttons reflects one Arrive/Perform choice from the stored setup;
            // when UseArrive is false, the Perform button is checked.
            if (otpSetup.ApptTripPickupUseArrive)
                _radioPickupApptUseArrive.IsChecked = true;
            else
                _radioPickupApptUsePerform.IsChecked = true;
            if (otpSetup.ApptTripDropoffUseArrive)
                _radioApptUseArrive1.IsChecked = true;
            else
                _radioApptUsePerform1.IsChecked = true;
            if (otpSetup.ReturnTripPickupUseArrive)
                _radioReturnUseArrive2.IsChecked = true;
            else
                _radioReturnUsePerform2.IsChecked = true;
            if (otpSetup.ReturnTripWillCallTripPickupUseArrive)
                _radioReturnUseArrive3.IsChecked = true;
            else
                _radioReturnUsePerform3.IsChecked = true;
            // The three mode flags are tested in order, so if none is set, the "just return"
            // button is chosen.
            if (otpSetup.ApptAndReturn)
                _radioAAndP.IsChecked = true;
            else if (otpSetup.JustAppt)
                _radioJustA.IsChecked = true;
            else
                _radioJustP.IsChecked = true;

            // The check boxes show inclusion, so they are the inverse of the stored Exclude flags.
            this.checkBoxApptPickup.IsChecked = !otpSetup.ApptTripExcludePickupTime;
            this.checkBoxApptTime.IsChecked = !otpSetup.ApptTripExcludeApptTime;

            SetTripsDataGridColumnVisibility(otpSetup);
        }

        /// <summary>
        /// Columns are first shown or hidden by mode: the appointment side is hidden for
        /// return-only, and the pickup side for appointment-only. Then each side that is still
        /// included keeps only the time source the setup selects. For example, with JustAppt set
        /// and ApptTripDropoffUseArrive true, the pickup columns collapse and only the Dropoff
        /// Arrive column of the drop pair stays visible. Exceptions are swallowed, so a failure
        /// leaves the columns as they were.
        /// </summary>
        void SetTripsDataGridColumnVisibility(OTPSetup otpSetup)
        {
            try
            {
                _dgColApptTime.Visibility = otpSetup.JustReturn ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                _dgColReqPickupTime.Visibility = _dgColPickupArriveTime.Visibility = _dgColPickupPerformTime.Visibility = otpSetup.JustAppt ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                _dgColDropArriveTime.Visibility = _dgColDropPerformTime.Visibility = otpSetup.JustReturn ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

                if (!otpSetup.JustReturn)
                {
                    _dgColDropArriveTime.Visibility = otpSetup.ApptTripDropoffUseArrive ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _dgColDropPerformTime.Visibility = otpSetup.ApptTripDropoffUsePerform ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                if (!otpSetup.JustAppt)
                {                 
                    _dgColPickupArriveTime.Visibility = otpSetup.ReturnTripPickupUseArrive ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _dgColPickupPerformTime.Visibility = otpSetup.ReturnTripPickupUsePerform ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the setup kept in application settings, or a new setup with default windows when
        /// none has been stored: 5 minutes early and late for most checks, and 30 minutes late for
        /// will-call return pickups.
        /// </summary>
        OTPSetup GetOTPSetupFromStorage()
        {
            OTPSetup otpSetup = Settings.Default.OTPSetup;

            if (otpSetup == null)
                otpSetup = new OTPSetup()
                {
                    ApptAndReturn = true,
                    JustAppt = false,
                    JustReturn = false,
                    ReturnTripTripWillCallPickupUsePerform = false,
                    ReturnTripWillCallTripPickupUseArrive = true,
                    ReturnTripWillCallPickupAllowLateMinutes = 30,
                    ReturnTripWillCallTripPickupAllowEarlyMinutes = 0,
                    ApptTripDropoffAllowEarlyMinutes = 5,
                    ApptTripDropoffAllowLateMinutes = 5,
                    ApptTripDropoffUseArrive = true,
                    ApptTripDropoffUsePerform = false,
                    ApptTripPickupAllowEarlyMinutes = 5,
                    ApptTripPickupAllowLateMinutes = 5,
                    ApptTripPickupUseArrive = true,
                    ApptTripPickupUsePerform = false,
                    ReturnTripPickupAllowEarlyMinutes = 5,
                    ReturnTripPickupAllowLateMinutes = 5,
                    ReturnTripPickupUseArrive = true,
                    ReturnTripPickupUsePerform = false
                };
            return otpSetup;
        }

        /// <summary>
        /// Reads the setup back from the DataContext, so it saves whatever the bindings and radio
        /// handlers last changed. Column visibility is refreshed first so the trips grid matches
        /// what is stored.
        /// </summary>
        void SaveOTPSetupToStorage()
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            SetTripsDataGridColumnVisibility(otpSetup);

            Settings.Default.OTPSetup = otpSetup;
            Settings.Default.Save();
        }

        /// <summary>
        /// Results on screen were computed under the old setup, so the heading, both grids and the
        /// generated hour rows are cleared before the new setup is saved.
        /// </summary>
        void otpSetup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _textBoxTripsHeading.Text = string.Empty;
            _dataGridOTPStats.ItemsSource = null;
            _dataGridOTPMetricTrips.ItemsSource = null;

            // Rows 0 to 3 of the graph grid hold fixed content, and the generated hour controls
            // start at row 4. After RemoveAt, j is stepped back so the element that moved into
            // slot j is not skipped.
            for (int j = 0; j < gridOTPGraph.Children.Count; j++)
            {
                if ((int)gridOTPGraph.Children[j].GetValue(Grid.RowProperty) >= 4)
                {
                    gridOTPGraph.Children.RemoveAt(j);
                    j--;
                }
            }

            SaveOTPSetupToStorage();
        }

        /// <summary>
        /// Stores the filters, resets the running totals and counters, and then sends one request
        /// per calendar day from fromDate through toDate. Each request uses that same date as both
        /// start and end. Replies arrive through getOTPDataProxy_GetOTPStatsCompleted, which adds
        /// them up. OnLoadingData is raised once every request has been queued.
        /// </summary>
        public void GetData(DateTime fromDate, DateTime toDate, ObservableCollection<int> fundingSourceIds, ObservableCollection<int> templateRunIds, ObservableCollection<int> employeeIds,
            ObservableCollection<int> vehicIds, int customerId, Dictionary<int, NEmployee> dictEmp, ObservableCollection<string> spaceTypes)
        {
            _dictEmp = dictEmp;
            _fromDate = fromDate;
            _toDate = toDate;
            _fundingSourceIds = fundingSourceIds;
            _templateRunIds = templateRunIds;
            _employeeIds = employeeIds;
            _vehicIds = vehicIds;
            _customerId = customerId;
            _spaceTypes = spaceTypes;
            _finishedLooping = false;

            _otpStat = new List<OTPStat>();
            dayCounter = dayCounterAux = 0;

            ReportingServiceClient getOTPDataProxy = ((App)Application.Current).GetReportServiceClient();
            OTPSetup otpSetup = (OTPSetup)_gridSetup.DataContext;
            // The handler is attached before any request is sent, so no reply can arrive
            // unhandled.
            getOTPDataProxy.GetOTPStatsCompleted += new EventHandler<GetOTPStatsCompletedEventArgs>(getOTPDataProxy_GetOTPStatsCompleted);

            // The loop compares date.Date with toDate, so a range of 1st to 3rd sends three
            // requests, and dayCounter ends at 3.
            for (DateTime date = fromDate; date.Date <= toDate; date = date.AddDays(1))
            {
                dayCounter++;

                // The flag is set on the iteration whose date equals toDate, which marks that the
                // last request has been issued.
                if (date.Date.Equals(toDate))
                {
                    _finishedLooping = true;
                }
                getOTPDataProxy.GetOTPStatsAsync(((App)Application.Current).User.SVClientId, date.ToShortDateString(), date.ToShortDateString(), fundingSourceIds, templateRunIds, employeeIds, vehicIds, spaceTypes, customerId, otpSetup, Guid.Empty);
            }

            if (OnLoadingData != null)
                OnLoadingData(this);
        }

        /// <summary>
        /// Each daily reply is added into _otpStat by row position. When dayCounterAux reaches
        /// dayCounter after the final request was sent, the totals go to the grid and the hour rows
        /// are rebuilt. A reply with an error adds nothing but still counts toward completion.
        /// </summary>
        void getOTPDataProxy_GetOTPStatsCompleted(object sender, GetOTPStatsCompletedEventArgs e)
        {
            dayCounterAux++;

            // The e.Error check is part of the loop condition, so e.Result is never read when the
            // call failed.
            for (int i = 0; e.Error == null && i < e.Result.Count; i++)
            {
                // The first reply with rows seeds the totals with deep copies whose counters are
                // zeroed. This keeps the descriptive fields, such as the hour, while the adding
                // below starts from 0 and the service's own objects are left untouched. Later days
                // must list the same rows in the same order, because totals are matched by index,
                // not by hour.
                if (i == 0 && _otpStat.Count == 0)
                {
                    for (int k = 0; k < e.Result.Count; k++)
                    {
                        OTPStat stat = Helper.DeepCopy(e.Result[k]);
                        stat.Complete = stat.Incomplete = stat.Late = stat.LatePickupReturn = stat.EarlyPickupReturn = stat.LatePickupAppt = stat.EarlyPickupAppt = stat.LateDropoffAppt = stat.EarlyDropoffAppt = stat.Early = stat.DryRun = stat.Canceld = stat.Appointments = stat.Returns = 0;
                        stat.OnTimePercent = 0;
                        _otpStat.Add(stat);
                    }
                }
                _otpStat[i].Complete += e.Result[i].Complete;
                _otpStat[i].Incomplete += e.Result[i].Incomplete;
                _otpStat[i].Late += e.Result[i].Late;
                _otpStat[i].LatePickupReturn += e.Result[i].LatePickupReturn;
                _otpStat[i].EarlyPickupReturn += e.Result[i].EarlyPickupReturn;
                _otpStat[i].LatePickupAppt += e.Result[i].LatePickupAppt;
                _otpStat[i].EarlyPickupAppt += e.Result[i].EarlyPickupAppt;
                _otpStat[i].LateDropoffAppt += e.Result[i].LateDropoffAppt;
                _otpStat[i].EarlyDropoffAppt += e.Result[i].EarlyDropoffAppt;
                _otpStat[i].Early += e.Result[i].Early;
                _otpStat[i].DryRun += e.Result[i].DryRun;
                _otpStat[i].Canceld += e.Result[i].Canceld;
                _otpStat[i].Appointments += e.Result[i].Appointments;
                _otpStat[i].Returns += e.Result[i].Returns;
                // The on-time share is recomputed from the running totals after each addition. For
                // example, with Complete 20, Early 2 and Late 3, it is (20 - 2 - 3) / 20 = 0.75. A
                // row with no completed trips gets 0 instead of a division by zero.
                if (_otpStat[i].Complete != 0)
                {
                    _otpStat[i].OnTimePercent = ((double)_otpStat[i].Complete - (double)_otpStat[i].Early - (double)_otpStat[i].Late) / _otpStat[i].Complete;
                }
                else
                {
                    _otpStat[i].OnTimePercent = 0;
                }
            }

            // Replies may come back in any order, so the request count, not the arrival of a
            // particular day, decides when the totals are complete.
            if (_finishedLooping && dayCounterAux == dayCounter)
            {
                if (OnDataLoadComplete != null)
                    OnDataLoadComplete(this);

                _dataGridOTPStats.ItemsSource = _otpStat;
                CreateOTPHourControls();
            }
        }

        /// <summary>
        /// Rebuilds the graph from whatever the stats grid currently shows. Old generated rows (row
        /// 4 and below) are removed first, then one OTPHourUserControl is added per statistic,
        /// placed in successive rows from 4 and spanning 21 columns. Nothing is added while the
        /// grid has no ItemsSource, as before any data has loaded.
        /// </summary>
        private void CreateOTPHourControls()
        {
            int rowCounter = 4;

            for (int j = 0; j < gridOTPGraph.Children.Count; j++)
            {
                if ((int)gridOTPGraph.Children[j].GetValue(Grid.RowProperty) >= 4)
                {
                    gridOTPGraph.Children.RemoveAt(j);
                    j--;
                }
            }

            if (_dataGridOTPStats.ItemsSource != null)
            {
                foreach (OTPStat stat in _dataGridOTPStats.ItemsSource)
                {
                    OTPHourUserControl uc = new OTPHourUserControl();

                    // Every hour control reports metric clicks here, which starts the drill-down
                    // into trips.
                    uc.OnMetricClick += otpCtl_OnMetricClick;

                    uc.DataContext = stat;

                    uc.SetValue(Grid.RowProperty, rowCounter++);
                    uc.SetValue(Grid.ColumnSpanProperty, 21);

                    this.gridOTPGraph.Children.Add(uc);
                }
            }
        }

        /// <summary>
        /// The sender is the OTPStatExt raised by an hour control. Hour 0 is shown as "(total)" in
        /// the heading. The request covers the full stored date range and filters, not just one
        /// day. The wait cursor set here is reset in the completion handler.
        /// </summary>
        void otpCtl_OnMetricClick(object sender)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            _selStatExt = (OTPStatExt)(sender);
            this._textBoxTripsHeading.Text = _selStatExt.Metric.ToString() + " for hour " + (_selStatExt.Stat.HourOfDay == 0 ? "(total)" : _selStatExt.Stat.HourOfDay.ToString());

            ReportingServiceClient getOTPDataProxy = ((App)Application.Current).GetReportServiceClient();
            getOTPDataProxy.GetOTPHourMetricTripsCompleted += new EventHandler<GetOTPHourMetricTripsCompletedEventArgs>(getOTPMetricTripsProxy_GetOTPHourMetricTripsCompleted);
            getOTPDataProxy.GetOTPHourMetricTripsAsync(((App)Application.Current).User.SVClientId, _fromDate, _toDate, _fundingSourceIds, _templateRunIds, _employeeIds, _vehicIds, _spaceTypes, _customerId, otpSetup, _selStatExt.Stat.HourOfDay, _selStatExt.Metric);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Trips without a funding source name get one looked up by id in the application's active
        /// funding source list; the name stays null when the list is missing or has no match. The
        /// grid is then filled and tab 3 is selected to show it.
        /// </summary>
        void getOTPMetricTripsProxy_GetOTPHourMetricTripsCompleted(object sender, GetOTPHourMetricTripsCompletedEventArgs e)
        {
            ObservableCollection<OTPTrip> trips = e.Result;
            List<FundingSource> fundingSourceList = ((App)Application.Current).ActiveFundingSourceList;

            foreach (OTPTrip trip in trips)
                if (string.IsNullOrEmpty(trip.FundingSourceName))
                    trip.FundingSourceName = fundingSourceList == null ? null : fundingSourceList.Where(s => s.FundingSourceId == trip.FundingSourceId).FirstOrDefault()?.Name;

            this._dataGridOTPMetricTrips.ItemsSource = trips;

            this._tabControlOTP.SelectedIndex = 3;

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Builds the CSV text from the stats grid's current contents with ExportDataGrid, then
        /// writes it to the chosen file. Write errors are shown in a message box, and the success
        /// message appears only if the whole write finished.
        /// </summary>
        private void _btnExcelExportOTP_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();

            saveDlg.DefaultExt = "csv";
            saveDlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            saveDlg.FilterIndex = 1;

            if (saveDlg.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                ExportDataGrid export = new ExportDataGrid();

                export.Export(_dataGridOTPStats);

                Cursor = Cursors.Arrow;

                bool success = false;

                try
                {
                    using (System.IO.Stream stream = saveDlg.OpenFile())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(export.ExportedData);
                            writer.Close();
                        }

                        stream.Close();

                        success = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }

                if (success)
                    MessageBox.Show("File '" + saveDlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// A value that does not parse leaves both copies of the lower threshold unchanged. The
        /// hour rows are rebuilt on every change, parsable or not.
        /// </summary>
        private void _textBoxOTPStanardBelow_TextChanged(object sender, TextChangedEventArgs e)
        {
            double textFromTextBox;
            if (double.TryParse(_textBoxOTPStanardBelow.Text, out textFromTextBox))
            {
                OTPStandard.OTPBelowWhichBelowStandard = textFromTextBox;
                this.OTPBelowWhichBelowStandard = textFromTextBox;
            }
            this.CreateOTPHourControls();
        }

        /// <summary>
        /// Same as the lower threshold handler, applied to the upper threshold.
        /// </summary>
        private void _textBoxOTPStanardAbove_TextChanged(object sender, TextChangedEventArgs e)
        {
            double textFromTextBox;
            if (double.TryParse(_textBoxOTPStanardAbove.Text, out textFromTextBox))
            {
                OTPStandard.OTPUpperMeetsStandard = textFromTextBox;
                this.OTPUpperMeetsStandard = textFromTextBox;
            }
            this.CreateOTPHourControls();
        }

        /// <summary>
        /// Returns from the trips view to the scrolling report view by swapping their visibility.
        /// </summary>
        private void _btnBack_Click(object sender, RoutedEventArgs e)
        {
            this._gridOTPMetricTrips.Visibility = System.Windows.Visibility.Hidden;
            this._scrollViewerOTP.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Saves the drilled-down trips as CSV, with the same dialog, error handling and success
        /// message as the stats export.
        /// </summary>
        private void btnExcelExportTripSheet_Click_1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();

            saveDlg.DefaultExt = "csv";
            saveDlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            saveDlg.FilterIndex = 1;

            if (saveDlg.ShowDialog() == true)
            {
                bool success = false;

                try
                {
                    using (System.IO.Stream stream = saveDlg.OpenFile())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(CreateOTPTripsExport());
                            writer.Close();
                        }

                        stream.Close();

                        success = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }

                if (success)
                    MessageBox.Show("File '" + saveDlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Writes a quoted header and then one CRLF-terminated line per trip, with each value
        /// passed through SchTrip.FormatCSVField. Times use the short time format, and missing
        /// times or time differences become empty fields. It reads the collection set by the
        /// metric-trips completion handler.
        /// </summary>
        private string CreateOTPTripsExport()
        {
            StringBuilder sb = new StringBuilder();

            ObservableCollection<OTPTrip> trips = (ObservableCollection<OTPTrip>)this._dataGridOTPMetricTrips.ItemsSource;

            sb.Append("\"Date\",\"Name\",\"Req Pickup\",\"Pickup Arrive\",\"Pickup Perform\",\"Appointment\",\"Dropoff Arrive\",\"Dropoff Perform\",\"Run\",\"Driver\",\"Excess Time\"");
            sb.Append("\r\n");

            foreach (OTPTrip trip in trips)
            {
                sb.Append(Model.SchTrip.FormatCSVField(trip.ServiceDate.ToShortDateString()));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.PickupEvent.EventName));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToShortTimeString() : string.Empty));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.RunName));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.DriverName));
                sb.Append(",");
                sb.Append(Model.SchTrip.FormatCSVField(trip.TimeDiff.HasValue ? trip.TimeDiff.Value.ToString() : string.Empty));
                sb.Append("\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each Checked handler below sets its UseArrive and UsePerform pair so that exactly one is
        /// true, then saves at once. Through the PropertyChanged subscription, this also clears the
        /// shown results.
        /// </summary>
        private void _radioPickupApptUseArrive_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptTripPickupUseArrive = true;
            otpSetup.ApptTripPickupUsePerform = false;

            SaveOTPSetupToStorage();
        }

        private void _radioPickupApptUseArrive_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void _radioPickupApptUsePerform_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptTripPickupUseArrive = false;
            otpSetup.ApptTripPickupUsePerform = true;

            SaveOTPSetupToStorage();
        }

        private void _radioApptUseArrive1_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptTripDropoffUseArrive = true;
            otpSetup.ApptTripDropoffUsePerform = false;

            SaveOTPSetupToStorage();
        }

        private void _radioApptUsePerform1_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptTripDropoffUseArrive = false;
            otpSetup.ApptTripDropoffUsePerform = true;

            SaveOTPSetupToStorage();
        }

        private void _radioReturnUseArrive2_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ReturnTripPickupUseArrive = true;
            otpSetup.ReturnTripPickupUsePerform = false;

            SaveOTPSetupToStorage();
        }

        private void _radioReturnUsePerform2_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ReturnTripPickupUseArrive = false;
            otpSetup.ReturnTripPickupUsePerform = true;

            SaveOTPSetupToStorage();
        }

        /// <summary>
        /// The will-call return pair uses ReturnTripTripWillCallPickupUsePerform, spelled as the
        /// setup declares it.
        /// </summary>
        private void _radioReturnUseArrive3_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ReturnTripWillCallTripPickupUseArrive = true;
            otpSetup.ReturnTripTripWillCallPickupUsePerform = false;

            SaveOTPSetupToStorage();
        }

        private void _radioReturnUsePerform3_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ReturnTripWillCallTripPickupUseArrive = false;
            otpSetup.ReturnTripTripWillCallPickupUsePerform = true;

            SaveOTPSetupToStorage();
        }

        /// <summary>
        /// Mode handlers set exactly one of the three mode flags and enable only the side panels
        /// that the mode uses. Both panels are enabled here.
        /// </summary>
        private void _radioAAndP_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptAndReturn = true;
            otpSetup.JustAppt = false;
            otpSetup.JustReturn = false;

            SaveOTPSetupToStorage();

            this.stackPanelAppt.IsEnabled = true;
            this.stackPanelReturn.IsEnabled = true;
        }

        /// <summary>
        /// Appointment-only mode, so the return panel is disabled.
        /// </summary>
        private void _radioJustA_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptAndReturn = false;
            otpSetup.JustAppt = true;
            otpSetup.JustReturn = false;

            this.stackPanelAppt.IsEnabled = true;
            this.stackPanelReturn.IsEnabled = false;
            SaveOTPSetupToStorage();
        }

        /// <summary>
        /// Return-only mode, so the appointment panel is disabled.
        /// </summary>
        private void _radioJustP_Checked(object sender, RoutedEventArgs e)
        {
            OTPSetup otpSetup = (OTPSetup)this._gridSetup.DataContext;

            otpSetup.ApptAndReturn = false;
            otpSetup.JustAppt = false;
            otpSetup.JustReturn = true;

            this.stackPanelAppt.IsEnabled = false;
            this.stackPanelReturn.IsEnabled = true;
            SaveOTPSetupToStorage();
        }

        /// <summary>
        /// Returns early while the panel field is still null, which can happen when the check box
        /// raises Checked during XAML loading. Checking the box includes appointment time: the
        /// panel is enabled and the Exclude flag is cleared. Errors are swallowed.
        /// </summary>
        private void checkBoxApptTime_Checked(object sender, RoutedEventArgs e)
        {
            if (gridPanelApptParam == null)
                return;
            try
            {
                this.gridPanelApptParam.IsEnabled = true;
                ((OTPSetup)this._gridSetup.DataContext).ApptTripExcludeApptTime = false;
                SaveOTPSetupToStorage();
            }
            catch { }
        }

        /// <summary>
        /// Unchecking excludes appointment time from the check: the panel is disabled and the
        /// Exclude flag is set before saving.
        /// </summary>
        private void checkBoxApptTime_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.gridPanelApptParam.IsEnabled = false;
                ((OTPSetup)this._gridSetup.DataContext).ApptTripExcludeApptTime = true;
                SaveOTPSetupToStorage();
            }
            catch { }
        }

        /// <summary>
        /// The pickup-time check box works like the appointment-time one, including the early
        /// return while the panel is still null.
        /// </summary>
        private void checkBoxApptPickup_Checked(object sender, RoutedEventArgs e)
        {
            if (gridPanelPickupTimeParam == null)
                return;
            try
            {
                this.gridPanelPickupTimeParam.IsEnabled = true;
                ((OTPSetup)this._gridSetup.DataContext).ApptTripExcludePickupTime = false;
                SaveOTPSetupToStorage();
            }
            catch { }
        }

        /// <summary>
        /// Unchecking excludes pickup time: the pickup panel is disabled and
        /// ApptTripExcludePickupTime is set before saving.
        /// </summary>
        private void checkBoxApptPickup_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.gridPanelPickupTimeParam.IsEnabled = false;
                ((OTPSetup)this._gridSetup.DataContext).ApptTripExcludePickupTime = true;
                SaveOTPSetupToStorage();
            }
            catch { }
        }

    }

}
