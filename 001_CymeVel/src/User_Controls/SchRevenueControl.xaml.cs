/*
 * Shows revenue figures for a schedule in two layouts. The one-day layout lists run, driver,
 * space-type, funding-source and vehicle-group totals in one grid, with a pie chart and summary
 * text. The multi-day layout lists dates, and the selected dates drive a set of aggregate grids
 * and column charts. A RevenueReportUtil created on first use holds the shared state: the current
 * schedule day, the day list and the aggregates for the selected days. Its distance-update events
 * switch the wait cursor and refresh the one-day view. UpdateUI builds _myKPI, which the radio
 * handlers, the summary and the export then read, and a row's detail button in the multi-day grid
 * drills into one day.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Utils;
using SVModel;
using SVModel.KPI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    public partial class SchRevenueControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Names the two layouts. CurViewContext maps SingleDay to gridOneDay and MultiDay to
        /// gridMultiDay, so exactly one of them is visible.
        /// </summary>
        public enum ViewContext
        {
            SingleDay,
            MultiDay
        }

        private ViewContext _curViewContext = ViewContext.SingleDay;
        /// <summary>
        /// Setting this only flips the visibility of the two layout grids. No data is loaded here,
        /// so the caller must already have filled the chosen layout.
        /// </summary>
        public ViewContext CurViewContext
        {
            get { return _curViewContext; }
            set
            {
                _curViewContext = value;
                gridOneDay.Visibility = _curViewContext == ViewContext.SingleDay ? Visibility.Visible : Visibility.Collapsed;
                gridMultiDay.Visibility = _curViewContext == ViewContext.MultiDay ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Layout key passed to both DataGridLayoutWindow and DataGridColumnManager, so the field
        /// picker and the one-time grid setup refer to dataGridRevenueRuns under the same name.
        /// </summary>
        private const string GRID_NAME = "DatagridRevControl";

        private CymeVel.Utils.RevenueReportUtil _revReportUtil;
        /// <summary>
        /// Creates the util on first read and subscribes to its distance events at that moment, so
        /// each handler is attached only once. Handlers that read _revReportUtil directly depend on
        /// this getter having run earlier, for example through MultiDayDataLoaded or UpdateUI.
        /// </summary>
        public CymeVel.Utils.RevenueReportUtil RevReportUtil
        {
            get
            {
                if (_revReportUtil == null)
                {
                    _revReportUtil = new CymeVel.Utils.RevenueReportUtil();
                    _revReportUtil.OnUpdateDistanceStart += _revReportUtil_OnUpdateDistanceStart;
                    _revReportUtil.OnUpdateDistanceEnd += _revReportUtil_OnUpdateDistanceEnd;
                }
                return _revReportUtil;
            }
        }


        /// <summary>
        /// Ends the wait state set by the start handler and rebuilds the one-day figures from
        /// CurSchDay, so newly computed distances reach the grid, pie and summary.
        /// </summary>
        private void _revReportUtil_OnUpdateDistanceEnd(object sender)
        {
            this.Cursor = Cursors.Arrow;
            UpdateUI();
        }

        /// <summary>
        /// Shows the wait cursor over the whole control while distances are being recalculated.
        /// </summary>
        private void _revReportUtil_OnUpdateDistanceStart(object sender)
        {
            this.Cursor = Cursors.Wait;
        }


        public SchRevenueControl()
        {
            InitializeComponent();
            // A user counts as a dispatcher when the app is schedule-viewer-only, or when a
            // non-admin user has at least one vehicle id assigned.
            bool bIsDispatcherApp = ((App)Application.Current).IsScheduleViewerOnly || (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0);
            // The vehicle-group grouping is offered only to non-dispatchers, and only when at
            // least one vehicle group exists.
            this.radioByVehicleGroup.Visibility = (!bIsDispatcherApp && ((App)Application.Current).VehicleGroups.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            // The control always starts in the one-day layout, whatever CurViewContext holds.
            this.gridMultiDay.Visibility = Visibility.Collapsed;
            this.gridOneDay.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// Turns a KPI list into the pie chart's data, keyed by Title. Rows with zero or negative
        /// TripRevenue are left out, so only positive shares become slices: for rows A=120, B=0 and
        /// C=-5, only A is kept. Dictionary.Add throws if two kept rows share a Title.
        /// </summary>
        private Dictionary<string, PieChartValue> CreatePieChartDataContext(List<KPIRevenue> kpiList)
        {
            Dictionary<string, PieChartValue> pieValues = new Dictionary<string, PieChartValue>();
            foreach (KPIRevenue kpi in kpiList)
            {
                if (kpi.TripRevenue > 0)
                {
                    pieValues.Add(kpi.Title, new PieChartValue() { Revenue = kpi.TripRevenue, SpaceType = kpi.Title });
                }
            }
            return pieValues;
        }


        /// <summary>
        /// KPIs for the current schedule day, built by UpdateUI. It stays null until the first
        /// refresh, and the grouping radio handlers test for that.
        /// </summary>
        private KPIByDay _myKPI;
        public void UpdateUI()
        {
            // Does nothing until a schedule day has been chosen, leaving whatever figures are
            // already on screen.
            if (RevReportUtil.CurSchDay != null)
            {
                CymeVel.Utils.RevenueReportUtil repUtil = new CymeVel.Utils.RevenueReportUtil();
                _myKPI = repUtil.CreateKPI(RevReportUtil.CurSchDay, true);
                // _myKPI is assigned first because checking radioByRun raises radioByRun_Checked,
                // which reads it. When the button was already checked no event fires, so the next
                // three lines bind the run view anyway.
                radioByRun.IsChecked = true;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIRun;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIRun);
                piechart.Title = "Revenue By Run";
                UpdateSummary();
            }
        }

        /// <summary>
        /// Totals always come from KPIRun, whatever grouping is shown. Example: runs with revenue
        /// 100 and 50 over 30 and 20 miles give $150.00 total, 50.0 miles, 2 runs, $75.00 per run
        /// and $3.00 per mile. With no runs or no miles the divisions are skipped and show $0.
        /// Requires _myKPI, which UpdateUI sets before calling this.
        /// </summary>
        private void UpdateSummary()
        {
            decimal decTotalRev = _myKPI.KPIRun.Select(x => x.TripRevenue).Sum();
            double dblTotalMiles = _myKPI.KPIRun.Select(x => x.TotalMiles).Sum();
            double dblTotNumRuns = System.Convert.ToDouble(_myKPI.KPIRun.Count);
            decimal decRevPerMile = dblTotalMiles > 0 ? decTotalRev / System.Convert.ToDecimal(dblTotalMiles) : 0;
            decimal decAvgRevPerRun = dblTotNumRuns > 0 ? decTotalRev / System.Convert.ToDecimal(dblTotNumRuns) : 0;

            // decimal.Round with two places rounds a midpoint to the even digit, so 2.345 shows as
            // $2.34 and 2.355 as $2.36.
            textBlockTotalRev.Text = "$" + decimal.Round(decTotalRev, 2).ToString();
            textBlockTotalMiles.Text = dblTotalMiles.ToString("f1");
            textBlockNumberOfRuns.Text = dblTotNumRuns.ToString();
            textBlockAvgRevPerRun.Text = "$" + decimal.Round(decAvgRevPerRun, 2).ToString();
            textBlockRevenuePerMile.Text = "$" + decimal.Round(decRevPerMile, 2).ToString();

        }




        /// <summary>
        /// Exports the grouping whose radio is checked, testing the radios in this order. When none
        /// is checked nothing is exported. Reads _myKPI, so UpdateUI must have produced it.
        /// </summary>
        private void btnExcelExportRevenueByRun_Click(object sender, RoutedEventArgs e)
        {
            CymeVel.Utils.RevenueReportUtil repUtil = new CymeVel.Utils.RevenueReportUtil();
            List<KPIRevenue> revList = null;
            if (radioByDriverRun.IsChecked == true)
                revList = _myKPI.KPIDriverByRun;
            else if (radioByDriverTrip.IsChecked == true)
                revList = _myKPI.KPIDriverByPerformedTrip;
            else if (radioByFundingSource.IsChecked == true)
                revList = _myKPI.KPIFundingSource;
            else if (radioByRun.IsChecked == true)
                revList = _myKPI.KPIRun;
            else if (radioBySpaceType.IsChecked == true)
                revList = _myKPI.KPISpaceType;
            else if (radioByVehicleGroup.IsChecked == true)
                revList = _myKPI.KPIVehicleGroup;

            if (revList != null)
                repUtil.ExcelExport(revList.ToObservableCollection());

        }


        /// <summary>
        /// Both combo-box handlers just rebuild the one-day figures and read nothing from their
        /// combo boxes here.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        private void cboFundingCustomerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }


        /// <summary>
        /// Each grouping handler swaps the grid source, pie data and pie title to its own list of
        /// _myKPI. Before the first UpdateUI they do nothing. The two run-based groupings show the
        /// four time columns.
        /// </summary>
        private void radioByRun_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Visible;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIRun;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIRun);
                piechart.Title = "Revenue By Run";
            }
        }
        private void radioByDriverRun_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Visible;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIDriverByRun;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIDriverByRun);
                piechart.Title = "Revenue By Driver (Assigned To Run)";
            }
        }
        private void radioByDriverTrip_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                // Groupings that are not tied to a run hide the four time columns.
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIDriverByPerformedTrip;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIDriverByPerformedTrip);
                piechart.Title = "Revenue By Driver (Performed Trip)";
            }
        }

        private void radioBySpaceType_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPISpaceType;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPISpaceType);
                piechart.Title = "Revenue By Space Type";
            }
        }
        private void radioByFundingSource_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIFundingSource;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIFundingSource);
                piechart.Title = "Revenue By Funding Source";
            }
        }
        private void radioByVehicleGroup_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                dataGridRevenueRuns.ItemsSource = _myKPI.KPIVehicleGroup;
                piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIVehicleGroup);
                piechart.Title = "Revenue By Vehicle Group";
            }
        }






        /// <summary>
        /// Copies each event's distance from the schedule day's NRun with the same RunId, matching
        /// events by position. Both event lists must therefore be in the same order, and the NRun
        /// must have at least as many events. Runs with no matching NRun keep their distances.
        /// Requires RevReportUtil.CurSchDay to be set.
        /// </summary>
        internal void TransferDistances(ObservableCollection<SchRun> runList)
        {
            foreach (SchRun run in runList)
            {
                NRun nRun = RevReportUtil.CurSchDay.NRunList.Where(x => x.RunId == run.RunId).FirstOrDefault();
                if (nRun != null)
                {
                    for (int ixEvent = 0; ixEvent < run.Events.Count; ixEvent++)
                    {
                        run.Events[ixEvent].Distance = nRun.Events[ixEvent].Distance;
                    }
                }
            }
        }







        /// <summary>
        /// Opens the column-layout dialog modally for the run grid.
        /// </summary>
        private void btnSelectFieldsRun_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayoutWindow fieldWin = new DataGridLayoutWindow(dataGridRevenueRuns, GRID_NAME);
            fieldWin.ShowDialog();
        }






        /// <summary>
        /// Ensures the column manager sets up the grid only on the first InitDataGrids call; later
        /// calls do nothing.
        /// </summary>
        private bool _bGridInitalized = false;
        public void InitDataGrids()
        {
            if (!_bGridInitalized)
            {
                // The column manager takes a list of grids; here it holds only the run grid.
                List<DataGrid> gridList = new List<DataGrid>();
                gridList.Add(dataGridRevenueRuns);
                DataGridColumnManager gridMgr = new DataGridColumnManager(GRID_NAME, gridList);
                gridMgr.InitalizeGrids();
                _bGridInitalized = true;
            }
        }


        /// <summary>
        /// Starts a distance recalculation using the method of the checked radio. Nothing is
        /// redrawn here; the screen refreshes only when the util raises its end event, whose
        /// handler calls UpdateUI.
        /// </summary>
        private void radioDistEst_Click(object sender, RoutedEventArgs e)
        {
            if (radioDistEst.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Estimated);
            else if (radioDistRouted.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Routed);
            else if (radioDistGPS.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.GPS);
        }

        /// <summary>
        /// Returns from the chart panel to the grids without touching the chart data.
        /// </summary>
        private void buttonBackFromPieCharts_Click(object sender, RoutedEventArgs e)
        {
            this.gridRevenueDataGrids.Visibility = Visibility.Visible;
            this.gridRevenueGraphs.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shared by the chart radios. The button's Content text picks the series layout and is
        /// matched case-insensitively against TRIPS, MILES and REVENUE.
        /// </summary>
        private void radioPieChartTrips_Checked(object sender, RoutedEventArgs e)
        {
            var selected = (RadioButton)sender;
            this.UpdatePieChartContext(selected.Content.ToString());
        }

        /// <summary>
        /// Left empty; the switch happens in the Checked handler of the newly chosen button.
        /// </summary>
        private void radioPieChartTrips_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The multi-day export buttons write the lists last computed by SetSelected, reading the
        /// field directly. They need the util to exist and a selection to have been made.
        /// </summary>
        private void btnExcelExportRevenueDates_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIByDayList);
        }

        private void btnExcelExportRevenueFundingSource_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIFundingSource);
        }

        private void btnExcelExportRevenueSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPISpaceType);
        }

        private void btnExcelExportRevenueRuns_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIRun);
        }

        private void btnExcelExportRevenueVehicleGroups_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIVehicleGroup);
        }

        private void btnExcelExportRevenueDriverByRun_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIDriverByRun);
        }
        private void btnExcelExportRevenueDriverPerformedTrips_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(this._revReportUtil.KPIDriverByPerformedTrip);
        }

        /// <summary>
        /// Retitles and rebinds the five series of columnChart1 for the chosen measure. Its data is
        /// a dictionary of KPIRevenue, so each point is a KeyValuePair and every path starts with
        /// Value. An unknown context changes only the chart title, and any exception is swallowed,
        /// leaving the series as they were.
        /// </summary>
        private void UpdatePieChartContext(string context)
        {
            // Returns quietly when the chart has not been created yet.
            if (this.columnChart1 == null)
                return;

            try
            {
                this.columnChart1.Title = context;
                switch (context.ToUpper())
                {
                    case "TRIPS":
                        this.columnSeries1.Title = "Trips";
                        this.columnSeries1.DependentValuePath = "Value.NumTrip";
                        this.columnSeries2.Title = "Advance Cancel";
                        this.columnSeries2.DependentValuePath = "Value.NumAdvanceCancel";
                        this.columnSeries3.Title = "Driver Cancel";
                        this.columnSeries3.DependentValuePath = "Value.NumDriverCancel";
                        this.columnSeries4.Title = "Performed";
                        this.columnSeries4.DependentValuePath = "Value.NumPerformedTrip";
                        this.columnSeries5.Title = "Unperformed";
                        this.columnSeries5.DependentValuePath = "Value.NumUnPerformedTrip";
                        // Trips uses all five series; Miles and Revenue use three and hide the
                        // last two.
                        this.columnSeries4.Visibility = Visibility.Visible;
                        this.columnSeries5.Visibility = Visibility.Visible;
                        break;
                    case "MILES":
                        this.columnSeries1.Title = "Total Miles";
                        this.columnSeries1.DependentValuePath = "Value.TotalMiles";
                        this.columnSeries2.Title = "Capacitated Miles";
                        this.columnSeries2.DependentValuePath = "Value.CapacitatedMiles";
                        this.columnSeries3.Title = "Empty Miles";
                        this.columnSeries3.DependentValuePath = "Value.EmptyMiles";
                        this.columnSeries4.Visibility = Visibility.Collapsed;
                        this.columnSeries5.Visibility = Visibility.Collapsed;
                        break;
                    case "REVENUE":
                        this.columnSeries1.Title = "Total Revenue";
                        this.columnSeries1.DependentValuePath = "Value.Revenue";
                        this.columnSeries2.Title = "Revenue Per Mile";
                        this.columnSeries2.DependentValuePath = "Value.RevenuePerTotalMile";
                        this.columnSeries3.Title = "Revenue Per Capacitated Mile";
                        this.columnSeries3.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                        this.columnSeries4.Visibility = Visibility.Collapsed;
                        this.columnSeries5.Visibility = Visibility.Collapsed;
                        // The hidden series 4 and 5 get empty titles and the per-capacitated-mile
                        // path, so neither keeps its trip title or binding.
                        this.columnSeries4.Title = string.Empty;
                        this.columnSeries4.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                        this.columnSeries5.Title = string.Empty;
                        this.columnSeries5.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Hover styling makes the header texts act like links: bold, underlined and a hand cursor.
        /// MouseLeave restores normal weight, removes the underline and puts the arrow cursor back
        /// on the whole control.
        /// </summary>
        private void tbRevDates_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock txtBlock = (TextBlock)sender;
            txtBlock.FontWeight = FontWeights.Bold;
            this.Cursor = Cursors.Hand;
            txtBlock.TextDecorations = TextDecorations.Underline;
        }

        private void tbRevDates_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock txtBlock = (TextBlock)sender;
            txtBlock.FontWeight = FontWeights.Normal;
            this.Cursor = Cursors.Arrow;
            txtBlock.TextDecorations = null;
        }

        /// <summary>
        /// Opens the chart view for the clicked header. DATES plots KPIByDay rows on columnChart
        /// and hides the measure radios. SPACE TYPES, FUNDING SOURCES and VEHICLE GROUPS plot
        /// KPIRevenue rows on columnChart1. Any other text shows the chart panel with its previous
        /// data.
        /// </summary>
        private void tbRevDates_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no util, no multi-day data has been loaded, so the click is ignored.
                if (this._revReportUtil == null)
                    return;

                // Checking the radio raises its handler only when it was unchecked, so the Trips
                // layout is also applied explicitly.
                this.radioPieChartTrips.IsChecked = true;
                UpdatePieChartContext("TRIPS");

                TextBlock txtBlock = (TextBlock)sender;
                this.columnChart.Title = txtBlock.Text;
                this.columnChart1.Title = txtBlock.Text;
                this.gridRevenueDataGrids.Visibility = Visibility.Collapsed;
                this.gridRevenueGraphs.Visibility = Visibility.Visible;
                System.Collections.Generic.Dictionary<string, KPIByDay> dayChartData = null;
                System.Collections.Generic.Dictionary<string, KPIRevenue> revenueChartData = null;

                switch (txtBlock.Text.ToUpper())
                {
                    case "DATES":
                        this.columnChart1.Visibility = Visibility.Collapsed;
                        this.stackPanelRadioPieChart.Visibility = Visibility.Collapsed;
                        this.columnChart.Visibility = Visibility.Visible;
                        dayChartData = new Dictionary<string, KPIByDay>();
                        // Keys are the row titles; a repeated title makes Add throw, which lands
                        // in the catch below.
                        foreach (var row in this._revReportUtil.KPIByDayList)
                        {
                            dayChartData.Add(row.Title, row);
                        }

                        this.columnChart.DataContext = dayChartData;


                        break;
                    case "SPACE TYPES":
                        if (this._revReportUtil.KPISpaceType != null)
                        {
                            this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                            this.columnChart.Visibility = Visibility.Collapsed;
                            this.columnChart1.Visibility = Visibility.Visible;

                            revenueChartData = new Dictionary<string, KPIRevenue>();
                            foreach (var row in this._revReportUtil.KPISpaceType)
                            {
                                revenueChartData.Add(row.Title, row);
                            }

                            this.columnChart1.DataContext = revenueChartData;

                        }
                        else
                        {
                            // Each grouping whose list is null shows this message and returns to
                            // the grids before any chart data is bound.
                            System.Windows.MessageBox.Show("At least one date row must be selected.");
                            this.gridRevenueDataGrids.Visibility = Visibility.Visible;
                            this.gridRevenueGraphs.Visibility = Visibility.Collapsed;
                            return;
                        }
                        break;
                    case "FUNDING SOURCES":
                        if (this._revReportUtil.KPIFundingSource != null)
                        {
                            this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                            this.columnChart.Visibility = Visibility.Collapsed;
                            this.columnChart1.Visibility = Visibility.Visible;

                            revenueChartData = new Dictionary<string, KPIRevenue>();
                            foreach (var row in this._revReportUtil.KPIFundingSource)
                            {
                                revenueChartData.Add(row.Title, row);
                            }

                            this.columnChart1.DataContext = revenueChartData;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("At least one date row must be selected.");
                            this.gridRevenueDataGrids.Visibility = Visibility.Visible;
                            this.gridRevenueGraphs.Visibility = Visibility.Collapsed;
                            return;
                        }
                        break;
                    case "VEHICLE GROUPS":
                        if (this._revReportUtil.KPIVehicleGroup != null)
                        {
                            this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                            this.columnChart.Visibility = Visibility.Collapsed;
                            this.columnChart1.Visibility = Visibility.Visible;

                            revenueChartData = new Dictionary<string, KPIRevenue>();
                            foreach (var row in this._revReportUtil.KPIVehicleGroup)
                            {
                                revenueChartData.Add(row.Title, row);
                            }

                            this.columnChart1.DataContext = revenueChartData;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("At least one date row must be selected.");
                            this.gridRevenueDataGrids.Visibility = Visibility.Visible;
                            this.gridRevenueGraphs.Visibility = Visibility.Collapsed;
                            return;
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure while building the chart returns the user to the grids, so an empty
                // chart panel is not left showing.
                System.Windows.MessageBox.Show("There was an error creating the graph. Please try again.");
                this.gridRevenueDataGrids.Visibility = Visibility.Visible;
                this.gridRevenueGraphs.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rebuilds the aggregates for exactly the selected days and rebinds every detail grid.
        /// With no rows selected, SetSelected receives an empty list. Requires _revReportUtil to
        /// exist.
        /// </summary>
        private void dataGridRevenue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<KPIByDay> selectedList = new List<KPIByDay>();
            foreach (KPIByDay kpi in dataGridRevenue.SelectedItems)
            {
                selectedList.Add(kpi);
            }
            _revReportUtil.SetSelected(selectedList);
            dataGridKPIFundingSource.ItemsSource = _revReportUtil.KPIFundingSource;
            dataGridKPISpaceType.ItemsSource = _revReportUtil.KPISpaceType;
            dataGridKPIVehicleGroups.ItemsSource = _revReportUtil.KPIVehicleGroup;
            dataGridKPIRuns.ItemsSource = _revReportUtil.KPIRun;
            dataGridKPIDriverByRun.ItemsSource = _revReportUtil.KPIDriverByRun;
            dataGridKPIDriverByPerformedTrip.ItemsSource = _revReportUtil.KPIDriverByPerformedTrip;
            dataGridKPIByVehicle.ItemsSource = this._revReportUtil.KPIByVehicle;
        }

        /// <summary>
        /// Binds the day list through the property, creating the util if needed, and then selects
        /// every day. Each SelectedItems.Add raises SelectionChanged, so with 5 days the aggregates
        /// are recomputed 5 times, the last time with all 5 selected.
        /// </summary>
        internal void MultiDayDataLoaded()
        {
            dataGridRevenue.ItemsSource = RevReportUtil.KPIByDayList;
            foreach (KPIByDay kpi in RevReportUtil.KPIByDayList) //select all
            {
                dataGridRevenue.SelectedItems.Add(kpi);
            }
        }

        /// <summary>
        /// Drills into one day. The button's DataContext is the KPIByDay row, whose ServiceDate
        /// looks up the schedule day; when no day matches, nothing changes. The layout grids are
        /// set directly, so CurViewContext keeps its previous value.
        /// </summary>
        private void buttonDetail_Click(object sender, RoutedEventArgs e)
        {
            KPIByDay kpi = (KPIByDay)((Button)sender).DataContext;
            if (kpi != null)
            {
                NSchDay day = RevReportUtil.GetSchDay(kpi.ServiceDate);
                if (day != null)
                {
                    RevReportUtil.CurSchDay = day;
                    gridBack.Visibility = Visibility.Visible;
                    stackPanelOneDayDistCalc.Visibility = Visibility.Collapsed;
                    // The header shows the day's BatchStatus text.
                    textBlockCurDate.Text = day.BatchStatus;
                    gridMultiDay.Visibility = Visibility.Collapsed;
                    gridOneDay.Visibility = Visibility.Visible;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Shows the multi-day grid again; the one-day data remains in _myKPI and CurSchDay.
        /// </summary>
        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            gridOneDay.Visibility = Visibility.Collapsed;
            gridMultiDay.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Multi-day counterpart of radioDistEst_Click, reading its own three radios.
        /// </summary>
        private void radioDistEst1_Click(object sender, RoutedEventArgs e)
        {
            if (radioDistEst1.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Estimated);
            else if (radioDistRouted1.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Routed);
            else if (radioDistGPS1.IsChecked == true)
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.GPS);
        }

        /// <summary>
        /// The two driver handlers show one driver grid at a time and set the matching heading. The
        /// data for both grids is bound in dataGridRevenue_SelectionChanged.
        /// </summary>
        private void radioDriversByRun_Click(object sender, RoutedEventArgs e)
        {
            radioDriversByRun.IsChecked = true;
            dataGridKPIDriverByRun.Visibility = Visibility.Visible;
            dataGridKPIDriverByPerformedTrip.Visibility = Visibility.Collapsed;
            tbDriversBy.Text = "Drivers By Run";
        }

        private void radioDriversByPerformedTrips_Click(object sender, RoutedEventArgs e)
        {
            radioDriversByPerformedTrips.IsChecked = true;
            dataGridKPIDriverByRun.Visibility = Visibility.Collapsed;
            dataGridKPIDriverByPerformedTrip.Visibility = Visibility.Visible;
            tbDriversBy.Text = "Driver by Performed Trips";

        }

        /// <summary>
        /// Combines the per-vehicle rows with MergeByVehicleData before exporting, while the other
        /// export buttons write their list as it stands.
        /// </summary>
        private void btnExcelExportRevenueByVehicle_Click(object sender, RoutedEventArgs e)
        {
            this._revReportUtil.ExcelExport(RevenueReportUtil.MergeByVehicleData(this._revReportUtil.KPIByVehicle.ToList()).ToObservableCollection());
        }
    }
}
