/*
 * Shows revenue figures for scheduled transport days in two layouts that share one lazily created
 * RevenueReportUtil. In the single-day layout, UpdateUI builds a KPIByDay from
 * RevReportUtil.CurSchDay and the "By ..." radio handlers swap which of its lists feeds
 * dataGridRevenueRuns and the pie chart. In the multi-day layout, MultiDayDataLoaded binds
 * KPIByDayList and selects every row. Each selection change passes the chosen days to SetSelected
 * and rebinds the breakdown grids, and clicking a header text block swaps the grids for column
 * charts. Distance recalculation is started from the radio buttons, and the end handler rebuilds
 * the single-day view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Utils;

using SVModel.KPI;

using System.Collections.ObjectModel;
using SVModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for SchRevenueControl.xaml
    /// </summary>
    public partial class SchRevenueControl : UserControl
    {
        /// <summary>
        /// Names the two layouts. Each one maps to a container grid (gridOneDay or gridMultiDay),
        /// and only one of them is visible at a time.
        /// </summary>
        public enum ViewContext
        {
            SingleDay,
            MultiDay
        };
        private ViewContext _curViewContext = ViewContext.SingleDay;

        /// <summary>
        /// The setter keeps the two grid visibilities in step with the stored value.
        /// buttonDetail_Click and buttonBack_Click set those visibilities directly and leave
        /// _curViewContext unchanged.
        /// </summary>
        public ViewContext CurViewContext
        {
            get
            {
                return _curViewContext;
            }
            set
            {
                _curViewContext = value;
                this.gridOneDay.Visibility = (_curViewContext == ViewContext.SingleDay)
                        ? Visibility.Visible : Visibility.Collapsed;

                this.gridMultiDay.Visibility = (_curViewContext == ViewContext.MultiDay)
                      ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The same name goes to DataGridLayoutWindow and to DataGridColumnManager, so both work
        /// under one key for dataGridRevenueRuns.
        /// </summary>
        const string GRID_NAME = "DatagridRevControl";
        /// <summary>
        /// Read this field only through RevReportUtil, which creates the instance and hooks its
        /// events. The multi-day export and chart handlers use the field directly, so RevReportUtil
        /// must have been read at least once before they run.
        /// </summary>
        RevenueReportUtil _revReportUtil;

        /// <summary>
        /// The first read creates the instance and subscribes both distance-update handlers.
        /// Because later reads return the same object, the handlers are attached exactly once.
        /// </summary>
        public RevenueReportUtil RevReportUtil
        {
            get
            {
                if (_revReportUtil == null)
                {
                    _revReportUtil = new RevenueReportUtil();
                    _revReportUtil.OnUpdateDistanceStart += new RevenueReportUtil.UpdateDistanceStart(_revReportUtil_OnUpdateDistanceStart);
                    _revReportUtil.OnUpdateDistanceEnd += new RevenueReportUtil.UpdateDistanceEnd(_revReportUtil_OnUpdateDistanceEnd);
                }
                return _revReportUtil;
            }

        }

        /// <summary>
        /// Restores the normal cursor and rebuilds the single-day view from the updated day.
        /// UpdateUI does nothing while CurSchDay is null.
        /// </summary>
        void _revReportUtil_OnUpdateDistanceEnd(object sender)
        {
            Cursor = System.Windows.Input.Cursors.Arrow;
            UpdateUI();
        }

        /// <summary>
        /// Shows the wait cursor until the matching end handler resets it.
        /// </summary>
        void _revReportUtil_OnUpdateDistanceStart(object sender)
        {
            Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// The KPI set behind the single-day view. It is null until UpdateUI runs with a CurSchDay.
        /// The radio handlers check for null, but UpdateSummary and
        /// btnExcelExportRevenueByRun_Click assume it has been built.
        /// </summary>
        KPIByDay _myKPI;

        /// <summary>
        /// isScheduleOnly is true when the app is in schedule-viewer-only mode, or when a non-admin
        /// user has at least one vehicle id. The vehicle-group radio appears only when that flag is
        /// false and at least one vehicle group exists.
        /// </summary>
        public SchRevenueControl()
        {
            this.InitializeComponent();
            bool isScheduleOnly = ((App)Application.Current).IsScheduleViewerOnly || 
                (!((App)Application.Current).IsAdmin &&
                ((App)Application.Current).User.VehicleIds != null &&
                ((App)Application.Current).User.VehicleIds.Count > 0);

            this.radioByVehicleGroup.Visibility = isScheduleOnly == false && 
                ((App)Application.Current).VehicleGroups.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Starts in the single-day layout, which matches the SingleDay default of
            // _curViewContext.
            this.gridMultiDay.Visibility = Visibility.Collapsed;
            this.gridOneDay.Visibility = Visibility.Visible;
            // hideRevenue is a field initializer, so it is already set when this constructor body
            // runs.
            if (hideRevenue)
            {
                this.HideRevenueInGrids();
            }
        }

        /// <summary>
        /// Read once per control instance. A later change to User.HideChargeInfo has no effect on
        /// an existing control.
        /// </summary>
        private bool hideRevenue = ((App)System.Windows.Application.Current).User.HideChargeInfo;

        /// <summary>
        /// Collapses every revenue, per-mile revenue and commission column in the data grids, plus
        /// the summary revenue labels and values and the pie chart. Mileage, trip counts and run
        /// counts stay visible.
        /// </summary>
        private void HideRevenueInGrids()
        {
            //single day
            this.dgRevenueTripRevenue.Visibility = Visibility.Collapsed;
            this.dgRevenueRunRevenue.Visibility = Visibility.Collapsed;
            this.dgRevenueTotalRevenue.Visibility = Visibility.Collapsed;
            this.dgRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgRevenuePerLoadedMile.Visibility = Visibility.Collapsed;

            //funding source
            this.dgFundingSourceTripRevenue.Visibility = Visibility.Collapsed;
            this.dgFundingSourceRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgFundingSourceRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgFundingSourceDriverCommission.Visibility = Visibility.Collapsed;

            //space type
            this.dgSpaceTypesTripRevenue.Visibility = Visibility.Collapsed;
            this.dgSpaceTypesRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgSpaceTypesRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgSpaceTypesDriverComission.Visibility = Visibility.Collapsed;

            //runs
            this.dgRunsTripRevenue.Visibility = Visibility.Collapsed;
            this.dgRunsRunRevenue.Visibility = Visibility.Collapsed;
            this.dgRunsTotalRevenue.Visibility = Visibility.Collapsed;
            this.dgRunsRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgRunsRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgRunsDriverCommission.Visibility = Visibility.Collapsed;

            //vehicle group
            this.dgVehicleGroupTripRevenue.Visibility = Visibility.Collapsed;
            this.dgVehicleGroupRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgVehicleGroupRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgVehicleGroupDriverCommission.Visibility = Visibility.Collapsed;

            //drivers by ran
            this.dgDriversByRunTripRevenue.Visibility = Visibility.Collapsed;
            this.dgDriversByRunRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgDriversByRunRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgDriversByRunDriverCommissions.Visibility = Visibility.Collapsed;

            //drivers by performed trips
            this.dgByPerformedTripTripRevenue.Visibility = Visibility.Collapsed;
            this.dgByPerformedTripRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgByPerformedTripRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgByPerformedTripDriverCommissions.Visibility = Visibility.Collapsed;

            //detail by vehicle
            this.dgByVehicleTripRevenue.Visibility = Visibility.Collapsed;
            this.dgByVehicleRevenuePerMile.Visibility = Visibility.Collapsed;
            this.dgByVehicleRevenuePerLoadedMile.Visibility = Visibility.Collapsed;
            this.dgByVehicleDriverCommissions.Visibility = Visibility.Collapsed;

            //revenuerunsGrid
            this.dgRevenueRunsTripRevenue.Visibility = Visibility.Collapsed;
            this.dgRevenueRunsRevenuePerTotalMile.Visibility = Visibility.Collapsed;
            this.dgRevenueRunsRevenuePerCapitatedMile.Visibility = Visibility.Collapsed;

            // colTime2 and colTime4 are collapsed here too. radioByRun_Checked and
            // radioByDriverRun_Checked show all four time columns first and then collapse these
            // two again when hideRevenue is set.
            this.colTime2.Visibility = Visibility.Collapsed;
            this.colTime4.Visibility = Visibility.Collapsed;

            this.dgRevenueRunsDriverCommission.Visibility = Visibility.Collapsed;
            this.tbTotalRevenue.Visibility = Visibility.Collapsed;
            this.tbRevenuePerMile.Visibility = Visibility.Collapsed;
            this.tbAvererageRevenuePerRun.Visibility = Visibility.Collapsed;
            this.textBlockTotalRev.Visibility = Visibility.Collapsed;
            this.textBlockRevenuePerMile.Visibility = Visibility.Collapsed;
            this.textBlockAvgRevPerRun.Visibility = Visibility.Collapsed;

            this.piechart.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds one slice per KPI row, keyed and labelled by Title. Only rows with positive
        /// TripRevenue are kept, so runs earning 120, 0 and 45 give two slices. When hideRevenue is
        /// set the dictionary is always empty. A repeated Title makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, PieChartValue> CreatePieChartDataContext(List<KPIRevenue> kpiList)
        {
            Dictionary<string, PieChartValue> pieValues = new Dictionary<string, PieChartValue>();
            foreach (KPIRevenue kpi in kpiList)
            {
                if (kpi.TripRevenue > 0 && !hideRevenue)
                {
                    pieValues.Add(kpi.Title, new PieChartValue { Revenue = kpi.TripRevenue, SpaceType = kpi.Title });
                }
            }
            return pieValues;
        }

        /// <summary>
        /// Builds the KPI with a separate RevenueReportUtil, using the shared instance's CurSchDay
        /// and the flag true. It then resets the view to the By Run breakdown and refreshes the
        /// summary.
        /// </summary>
        public void UpdateUI()
        {
            if (RevReportUtil.CurSchDay != null)
            {
                RevenueReportUtil revReportUtilX = new RevenueReportUtil();
                _myKPI = revReportUtilX.CreateKPI(RevReportUtil.CurSchDay, true);

                // _myKPI is assigned before this, so if the radio was not already checked,
                // radioByRun_Checked sees the new data. If it was already checked, no Checked
                // event fires, so the next three lines bind the grid and chart explicitly.
                this.radioByRun.IsChecked = true;
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIRun;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIRun);
                this.piechart.Title = "Revenue By Run";

                UpdateSummary();
            }
        }

        /// <summary>
        /// Totals always come from the run list, whichever breakdown radio is selected. For
        /// example, two runs earning 100 and 50 over 40 and 10 miles give a total of $150, 50.0
        /// miles, 2 runs, $3 per mile and $75 per run. Zero miles or zero runs give 0 instead of
        /// dividing.
        /// </summary>
        void UpdateSummary()
        {

            decimal totalRev = _myKPI.KPIRun.Select(x => x.TripRevenue).Sum();
            double totalMiles = _myKPI.KPIRun.Select(x => x.TotalMiles).Sum();
            double numberRuns = _myKPI.KPIRun.Count;

            // totalMiles is a double and is converted to decimal so the division stays in decimal.
            decimal revenuePerMile = totalMiles > 0 ? totalRev / Convert.ToDecimal(totalMiles) : 0;
            decimal averageRevenuePerRun = numberRuns > 0 ? totalRev / Convert.ToDecimal(numberRuns) : 0;

            // Decimal.Round with two places uses banker's rounding by default, so 2.345 becomes
            // 2.34 and 2.355 becomes 2.36.
            textBlockTotalRev.Text = "$" + Decimal.Round(totalRev, 2).ToString();
            // Miles are shown with one decimal place, so 12.36 appears as 12.4.
            textBlockTotalMiles.Text = totalMiles.ToString("f1");
            textBlockNumberOfRuns.Text = numberRuns.ToString();
            textBlockAvgRevPerRun.Text = "$" + Decimal.Round(averageRevenuePerRun, 2).ToString();
            textBlockRevenuePerMile.Text = "$" + Decimal.Round(revenuePerMile, 2).ToString();
        }

        /// <summary>
        /// Exports the single-day list that matches the first checked radio in this order. If none
        /// is checked, nothing is exported. The method relies on _myKPI having been built by
        /// UpdateUI.
        /// </summary>
        private void btnExcelExportRevenueByRun_Click(object sender, RoutedEventArgs e)
        {
            RevenueReportUtil revReportUtilX = new RevenueReportUtil();

            List<KPIRevenue> listToExport = null;
            if (radioByDriverRun.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPIDriverByRun;
            }
            else if (radioByDriverTrip.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPIDriverByPerformedTrip;
            }
            else if (radioByFundingSource.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPIFundingSource;
            }
            else if (radioByRun.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPIRun;
            }
            else if (radioBySpaceType.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPISpaceType;
            }
            else if (radioByVehicleGroup.IsChecked.GetValueOrDefault())
            {
                listToExport = _myKPI.KPIVehicleGroup;
            }
            if (listToExport != null)
            {
                revReportUtilX.ExcelExport(listToExport.ToObservableCollection());
            }
            
        }

        /// <summary>
        /// Any vehicle-group change rebuilds the whole single-day view, which also resets the
        /// breakdown to By Run.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Behaves like the vehicle-group handler: the view is rebuilt and returns to By Run.
        /// </summary>
        private void cboFundingCustomerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Only the run-based breakdowns (this one and driver by run) show the four time columns.
        /// The other breakdowns collapse them. The handler does nothing until UpdateUI has produced
        /// _myKPI.
        /// </summary>
        private void radioByRun_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            { 
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Visible;
                if (hideRevenue)
                {
                    this.colTime2.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                }
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIRun;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIRun);
                this.piechart.Title = "Revenue By Run";
            }
        }

        /// <summary>
        /// Same column handling as By Run, bound to the drivers-assigned-to-run list.
        /// </summary>
        private void radioByDriverRun_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Visible;
                if (hideRevenue)
                {
                    this.colTime2.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                }
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIDriverByRun;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIDriverByRun);
                this.piechart.Title = "Revenue By Driver (Assigned To Run)";
            }
        }

        /// <summary>
        /// The performed-trip driver breakdown has no time columns, so all four are collapsed.
        /// </summary>
        private void radioByDriverTrip_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIDriverByPerformedTrip;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIDriverByPerformedTrip);
                this.piechart.Title = "Revenue By Driver (Performed Trip)";
            }
        }

        /// <summary>
        /// Binds the space-type list and collapses the time columns.
        /// </summary>
        private void radioBySpaceType_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPISpaceType;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPISpaceType);
                this.piechart.Title = "Revenue By Space Type";
            }
        }

        /// <summary>
        /// Binds the funding-source list and collapses the time columns.
        /// </summary>
        private void radioByFundingSource_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIFundingSource;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIFundingSource);
                this.piechart.Title = "Revenue By Funding Source";
            }
        }

        /// <summary>
        /// Binds the vehicle-group list and collapses the time columns. The radio itself is hidden
        /// by the constructor when there are no groups or the user is schedule-only.
        /// </summary>
        private void radioByVehicleGroup_Checked(object sender, RoutedEventArgs e)
        {
            if (_myKPI != null)
            {
                this.colTime1.Visibility = this.colTime2.Visibility = this.colTime3.Visibility = this.colTime4.Visibility = Visibility.Collapsed;
                this.dataGridRevenueRuns.ItemsSource = _myKPI.KPIVehicleGroup;
                this.piechart.DataContext = CreatePieChartDataContext(_myKPI.KPIVehicleGroup);
                this.piechart.Title = "Revenue By Vehicle Group";
            }
        }

        /// <summary>
        /// Copies each event's Distance from the matching run in CurSchDay.NRunList, matched by
        /// RunId. Runs with no match are skipped. Events are paired by position, so the full run
        /// must hold at least as many events as the given run, in the same order, and each must be
        /// an NSchEvent. CurSchDay must be set.
        /// </summary>
        internal void TransferDistances(ObservableCollection<SchRun> runList)
        {
            foreach (SchRun run in runList)
            {
                NRun fullRun = RevReportUtil.CurSchDay.
                NRunList.Where(x => x.RunId == run.RunId).FirstOrDefault();

                if (fullRun != null)
                {
                    for (int ix = 0; ix < run.Events.Count; ix++)
                    {
                        run.Events[ix].Distance = ((NSchEvent)fullRun.Events[ix]).Distance;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the column layout dialog modally for the runs grid, under the shared grid name.
        /// </summary>
        private void btnSelectFieldsRun_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayoutWindow dlgWin = new DataGridLayoutWindow(this.dataGridRevenueRuns, GRID_NAME);
            dlgWin.ShowDialog();
        }

        /// <summary>
        /// Set once the column manager has run, so InitDataGrids does its work only on the first
        /// call.
        /// </summary>
        bool _bGridInitalized;

        /// <summary>
        /// Registers dataGridRevenueRuns with a DataGridColumnManager under GRID_NAME. Later calls
        /// return without doing anything.
        /// </summary>
        public void InitDataGrids()
        {
            if (!_bGridInitalized)
            {
                List<DataGrid> dgs = new List<DataGrid>();
                dgs.Add(this.dataGridRevenueRuns);
                DataGridColumnManager dgCol = new DataGridColumnManager(GRID_NAME, dgs);
                dgCol.InitalizeGrids();
                _bGridInitalized = true;
            }
        }

        #region "Multi day view"

        /// <summary>
        /// Chooses the distance method from whichever of the three radios is checked, not from the
        /// sender. Estimated is tested first. If none is checked, no update is requested.
        /// </summary>
        private void radioDistEst_Click(object sender, RoutedEventArgs e)
        {
            if (radioDistEst.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Estimated);
            else if (radioDistRouted.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Routed);
            else if (radioDistGPS.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.GPS);
        }

        /// <summary>
        /// Returns from the chart panel to the multi-day grids.
        /// </summary>
        private void buttonBackFromPieCharts_Click(object sender, RoutedEventArgs e)
        {
            gridRevenueDataGrids.Visibility = System.Windows.Visibility.Visible;
            gridRevenueGraphs.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Passes the radio's Content text as the chart context. UpdatePieChartContext matches it
        /// case-insensitively against TRIPS, MILES and REVENUE.
        /// </summary>
        private void radioPieChartTrips_Checked(object sender, RoutedEventArgs e)
        {
            UpdatePieChartContext(((RadioButton)sender).Content.ToString());
        }

        /// <summary>
        /// Intentionally empty. Unchecking needs no action because the newly checked radio
        /// reconfigures the chart.
        /// </summary>
        private void radioPieChartTrips_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Exports the per-day rows through the field, which has to exist already (see
        /// _revReportUtil).
        /// </summary>
        private void btnExcelExportRevenueDates_Click(object sender, RoutedEventArgs e)
        {
            _revReportUtil.ExcelExport(_revReportUtil.KPIByDayList);
        }

        /// <summary>
        /// Exports the funding-source breakdown for the days currently selected in dataGridRevenue.
        /// </summary>
        private void btnExcelExportRevenueFundingSource_Click(object sender, RoutedEventArgs e)
        {
            _revReportUtil.ExcelExport(_revReportUtil.KPIFundingSource);
        }

        private void btnExcelExportRevenueSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            // Exports the space-type breakdown for the selected days.
            _revReportUtil.ExcelExport(_revReportUtil.KPISpaceType);
        }
        private void btnExcelExportRevenueRuns_Click(object sender, RoutedEventArgs e)
        {
            // Exports the run breakdown for the selected days.
            _revReportUtil.ExcelExport(_revReportUtil.KPIRun);
        }
        private void btnExcelExportRevenueVehicleGroups_Click(object sender, RoutedEventArgs e)
        {
            // Exports the vehicle-group breakdown for the selected days.
            _revReportUtil.ExcelExport(_revReportUtil.KPIVehicleGroup);
        }
        private void btnExcelExportRevenueDriverByRun_Click(object sender, RoutedEventArgs e)
        {
            // Exports the drivers-by-run breakdown for the selected days.
            _revReportUtil.ExcelExport(_revReportUtil.KPIDriverByRun);
        }
        private void btnExcelExportRevenueDriverPerformedTrips_Click(object sender, RoutedEventArgs e)
        {
            // Exports the drivers-by-performed-trip breakdown for the selected days.
            _revReportUtil.ExcelExport(_revReportUtil.KPIDriverByPerformedTrip);
        }

        /// <summary>
        /// Reconfigures the five series of columnChart1 for a metric group. Its DataContext is a
        /// Dictionary keyed by Title, so each point is a KeyValuePair, and the paths start with
        /// "Value." to reach the KPI object. Any other context only changes the title. Any
        /// exception is swallowed.
        /// </summary>
        private void UpdatePieChartContext(string context)
        {
            // Returns early while the chart field is null.
            if (columnChart1 == null)
                return;

            try
            {
                columnChart1.Title = context;
                switch (context.ToUpper())
                {
                    // Trips is the only group that uses all five series.
                    case "TRIPS":
                        columnSeries1.Title = "Trips";
                        columnSeries1.DependentValuePath = "Value.NumTrip";
                        columnSeries2.Title = "Advance Cancel";
                        columnSeries2.DependentValuePath = "Value.NumAdvanceCancel";
                        columnSeries3.Title = "Driver Cancel";
                        columnSeries3.DependentValuePath = "Value.NumDriverCancel";
                        columnSeries4.Title = "Performed";
                        columnSeries4.DependentValuePath = "Value.NumPerformedTrip";
                        columnSeries5.Title = "Unperformed";
                        columnSeries5.DependentValuePath = "Value.NumUnPerformedTrip";
                        columnSeries1.Visibility = columnSeries2.Visibility = columnSeries3.Visibility = Visibility.Visible;
                        columnSeries4.Visibility = Visibility.Visible;
                        columnSeries5.Visibility = Visibility.Visible;
                        break;
                    // Miles uses three series. Series 4 and 5 are collapsed because they have
                    // nothing to plot here.
                    case "MILES":
                        columnSeries1.Title = "Total Miles";
                        columnSeries1.DependentValuePath = "Value.TotalMiles";
                        columnSeries2.Title = "Capacitated Miles";
                        columnSeries2.DependentValuePath = "Value.CapacitatedMiles";
                        columnSeries3.Title = "Empty Miles";
                        columnSeries3.DependentValuePath = "Value.EmptyMiles";
                        columnSeries1.Visibility = columnSeries2.Visibility = columnSeries3.Visibility = Visibility.Visible;
                        columnSeries4.Visibility = Visibility.Collapsed;
                        columnSeries5.Visibility = Visibility.Collapsed;
                        break;
                    case "REVENUE":
                        // When revenue is hidden, all five series are collapsed. Switching back to
                        // Trips or Miles makes the series that view uses visible again.
                        if (hideRevenue)
                        {
                            this.columnSeries1.Visibility =
                                this.columnSeries2.Visibility =
                                this.columnSeries3.Visibility =
                                this.columnSeries4.Visibility =
                                this.columnSeries5.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // Series 1 to 3 are not made visible here, so they keep the visibility
                            // left by the previous context.
                            columnSeries1.Title = "Total Revenue";
                            columnSeries1.DependentValuePath = "Value.Revenue";
                            columnSeries2.Title = "Revenue Per Mile";
                            columnSeries2.DependentValuePath = "Value.RevenuePerTotalMile";
                            columnSeries3.Title = "Revenue Per Capacitated Mile";
                            columnSeries3.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                            columnSeries4.Visibility = Visibility.Collapsed;
                            columnSeries5.Visibility = Visibility.Collapsed;
                            // The hidden fourth and fifth series get blank titles and are pointed
                            // at an existing KPI property instead of the trip-count paths set
                            // under TRIPS.
                            columnSeries4.Title = string.Empty;
                            columnSeries4.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                            columnSeries5.Title = string.Empty;
                            columnSeries5.DependentValuePath = "Value.RevenuePerCapacitatedMile";
                        }
                        break;
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Styles the header text block like a link while the pointer is over it.
        /// </summary>
        private void tbRevDates_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TextBlock me = (TextBlock)sender;
            me.FontWeight = FontWeights.Bold;
            this.Cursor = System.Windows.Input.Cursors.Hand;
            me.TextDecorations = TextDecorations.Underline;
        }

        /// <summary>
        /// Undoes the hover styling and restores the arrow cursor.
        /// </summary>
        private void tbRevDates_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TextBlock me = (TextBlock)sender;
            me.FontWeight = FontWeights.Normal;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            me.TextDecorations = null;
        }

        /// <summary>
        /// Opens the chart panel for the clicked header, chosen by its text in upper case. The
        /// Trips view is restored first. Dates plots per-day rows on columnChart. The other three
        /// headers plot the selected days' breakdown on columnChart1 with the metric radios shown.
        /// Any exception shows a message and returns to the grids.
        /// </summary>
        private void tbRevDates_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (_revReportUtil == null)
                {
                    return;
                }
                // If this radio was not already checked, its Checked handler also calls
                // UpdatePieChartContext. The explicit call below covers the case where it was
                // already checked.
                this.radioPieChartTrips.IsChecked = true;
                UpdatePieChartContext("TRIPS");

                TextBlock me = (TextBlock)sender;
                this.columnChart.Title = me.Text;
                this.columnChart1.Title = me.Text;
                this.gridRevenueDataGrids.Visibility = System.Windows.Visibility.Collapsed;
                this.gridRevenueGraphs.Visibility = System.Windows.Visibility.Visible;

                switch (me.Text.ToUpper())
                {
                    case "DATES":
                        this.columnChart1.Visibility = Visibility.Collapsed;
                        this.stackPanelRadioPieChart.Visibility = Visibility.Collapsed;
                        this.columnChart.Visibility = Visibility.Visible;

                        // Keyed by Title. Two days with the same Title make Add throw, and the
                        // catch block below handles it.
                        Dictionary<string, KPIByDay> dateDictionary = new Dictionary<string, KPIByDay>();
                        foreach (KPIByDay k in _revReportUtil.KPIByDayList)
                            dateDictionary.Add(k.Title, k);
                        this.columnChart.DataContext = dateDictionary;
                        break;
                    case "SPACE TYPES":
                        // The breakdown lists are null until dataGridRevenue_SelectionChanged has
                        // passed a selection to SetSelected, so the user is sent back to the
                        // grids.
                        if (_revReportUtil.KPISpaceType == null)
                        {
                            MessageBox.Show("At least one date row must be selected.");
                            gridRevenueDataGrids.Visibility = System.Windows.Visibility.Visible;
                            gridRevenueGraphs.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                        this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                        this.columnChart.Visibility = Visibility.Collapsed;
                        this.columnChart1.Visibility = Visibility.Visible;

                        // Duplicate titles throw here as well and end in the generic error
                        // message.
                        Dictionary<string, KPIRevenue> spacetypeDictionary = new Dictionary<string, KPIRevenue>();
                        foreach (KPIRevenue k in _revReportUtil.KPISpaceType)
                            spacetypeDictionary.Add(k.Title, k);
                        this.columnChart1.DataContext = spacetypeDictionary;
                        break;
                    case "FUNDING SOURCES":
                        if (_revReportUtil.KPIFundingSource == null)
                        {
                            MessageBox.Show("At least one date row must be selected.");
                            gridRevenueDataGrids.Visibility = System.Windows.Visibility.Visible;
                            gridRevenueGraphs.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                        this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                        this.columnChart.Visibility = Visibility.Collapsed;
                        this.columnChart1.Visibility = Visibility.Visible;

                        Dictionary<string, KPIRevenue> fundingSourceDictionary = new Dictionary<string, KPIRevenue>();
                        foreach (KPIRevenue k in _revReportUtil.KPIFundingSource)
                            fundingSourceDictionary.Add(k.Title, k);
                        this.columnChart1.DataContext = fundingSourceDictionary;
                        break;
                    case "VEHICLE GROUPS":
                        if (_revReportUtil.KPIVehicleGroup == null)
                        {
                            MessageBox.Show("At least one date row must be selected.");
                            gridRevenueDataGrids.Visibility = System.Windows.Visibility.Visible;
                            gridRevenueGraphs.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                        this.stackPanelRadioPieChart.Visibility = Visibility.Visible;
                        this.columnChart.Visibility = Visibility.Collapsed;
                        this.columnChart1.Visibility = Visibility.Visible;

                        Dictionary<string, KPIRevenue> vehicleGroupDictionary = new Dictionary<string, KPIRevenue>();
                        foreach (KPIRevenue k in _revReportUtil.KPIVehicleGroup)
                            vehicleGroupDictionary.Add(k.Title, k);
                        this.columnChart1.DataContext = vehicleGroupDictionary;
                        break;
                }
            }
            catch
            {
                MessageBox.Show("There was an error creating the graph. Please try again.");
                gridRevenueDataGrids.Visibility = System.Windows.Visibility.Visible;
                gridRevenueGraphs.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies every selected day row into SetSelected. It then rebinds all seven breakdown
        /// grids from the shared util so they reflect the new selection.
        /// </summary>
        private void dataGridRevenue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<KPIByDay> selectedList = new List<KPIByDay>();
            // Each selected item is cast to KPIByDay, so the grid is expected to hold only day
            // rows.
            foreach (KPIByDay krdai in this.dataGridRevenue.SelectedItems)
            {
                selectedList.Add(krdai);
            }

            _revReportUtil.SetSelected(selectedList);

            this.dataGridKPIFundingSource.ItemsSource = _revReportUtil.KPIFundingSource;
            this.dataGridKPISpaceType.ItemsSource = _revReportUtil.KPISpaceType;
            this.dataGridKPIVehicleGroups.ItemsSource = _revReportUtil.KPIVehicleGroup;
            this.dataGridKPIRuns.ItemsSource = _revReportUtil.KPIRun;
            this.dataGridKPIDriverByRun.ItemsSource = _revReportUtil.KPIDriverByRun;
            this.dataGridKPIDriverByPerformedTrip.ItemsSource = _revReportUtil.KPIDriverByPerformedTrip;
            this.dataGridKPIByVehicle.ItemsSource = _revReportUtil.KPIByVehicle;
        }

        /// <summary>
        /// After the data is loaded run selectall on the datagrid.
        /// </summary>
        internal void MultiDayDataLoaded()
        {
            // Binds the days first, because rows can only be selected once they are in the grid.
            // Each addition changes the selection and reaches dataGridRevenue_SelectionChanged,
            // which ends with the breakdowns covering all days.
            dataGridRevenue.ItemsSource = RevReportUtil.KPIByDayList;
            foreach (KPIByDay kpibyday in RevReportUtil.KPIByDayList)
            {
                dataGridRevenue.SelectedItems.Add(kpibyday);
            }
        }

        private void buttonDetail_Click(object sender, RoutedEventArgs e)
        {
            // The button sits in a day row, and its DataContext is that row's KPIByDay.
            KPIByDay t = (KPIByDay)((Button)sender).DataContext;
            if (t != null)
            {
                // Switches to the single-day layout only when a schedule day is found for the
                // row's ServiceDate. Otherwise nothing changes.
                NSchDay nschDay = RevReportUtil.GetSchDay(t.ServiceDate);
                if (nschDay != null)
                {
                    // CurSchDay is set before UpdateUI so that the rebuild uses this day. The back
                    // button is shown and the single-day distance panel is hidden.
                    RevReportUtil.CurSchDay = nschDay;
                    this.gridBack.Visibility = System.Windows.Visibility.Visible;
                    this.stackPanelOneDayDistCalc.Visibility = System.Windows.Visibility.Collapsed;
                    this.textBlockCurDate.Text = nschDay.BatchStatus;
                    this.gridMultiDay.Visibility = System.Windows.Visibility.Collapsed;
                    this.gridOneDay.Visibility = System.Windows.Visibility.Visible;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Only swaps the two layouts. gridBack, stackPanelOneDayDistCalc and CurSchDay keep the
        /// values set by buttonDetail_Click.
        /// </summary>
        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            gridOneDay.Visibility = System.Windows.Visibility.Collapsed;
            gridMultiDay.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Serves the second set of distance radios with the same precedence rule as
        /// radioDistEst_Click.
        /// </summary>
        private void radioDistEst1_Click(object sender, RoutedEventArgs e)
        {
            if (radioDistEst1.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Estimated);
            else if (radioDistRouted1.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.Routed);
            else if (radioDistGPS1.IsChecked.GetValueOrDefault())
                RevReportUtil.UpdateDistances(RevenueReportUtil.DistanceUpdateMethod.GPS);
        }

        /// <summary>
        /// Checks the radio in code and shows only the drivers-by-run grid. The performed-trip
        /// grid, fed by the same selection, is collapsed.
        /// </summary>
        private void radioDriversByRun_Click(object sender, RoutedEventArgs e)
        {
            radioDriversByRun.IsChecked = true;
            dataGridKPIDriverByRun.Visibility = Visibility.Visible;
            dataGridKPIDriverByPerformedTrip.Visibility = Visibility.Collapsed;
            tbDriversBy.Text = "Drivers By Run";
        }

        /// <summary>
        /// Mirrors the drivers-by-run handler: shows the performed-trip grid, hides the other one
        /// and updates the caption.
        /// </summary>
        private void radioDriversByPerformedTrips_Click(object sender, RoutedEventArgs e)
        {
            radioDriversByPerformedTrips.IsChecked = true;
            dataGridKPIDriverByRun.Visibility = Visibility.Collapsed;
            dataGridKPIDriverByPerformedTrip.Visibility = Visibility.Visible;
            tbDriversBy.Text = "Driver by Performed Trips";
        }

        #endregion

        /// <summary>
        /// KPIByVehicle is copied to a list and passed through MergeByVehicleData, and the merged
        /// result is exported. Like the other multi-day exports, it needs _revReportUtil to exist.
        /// </summary>
        private void btnExcelExportRevenueByVehicle_Click(object sender, RoutedEventArgs e)
        {
            // Merging with existing data, trying not to duplicate existing code
            _revReportUtil.ExcelExport(RevenueReportUtil.MergeByVehicleData(_revReportUtil.KPIByVehicle.ToList()).ToObservableCollection());
        }
    }
}
