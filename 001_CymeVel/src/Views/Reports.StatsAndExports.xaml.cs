/*
 * Event handlers for the Reports page's driver statistics, time keeping, trip-sheet and
 * billing-export controls. Driver statistics flow down three grids: selecting summary rows fills
 * the trip-detail and run grids, and selecting one run fills the run-events grid. Each of these
 * grids can be saved as CSV. Radio buttons set the shared
 * TripSheetDisplayOptions.LogisticareLogSheetStyle and clear results, and the standard trip-sheet
 * export later reads that style. Most exports open a save dialog, write CSV text through the
 * stream it opens, show any exception's message and confirm only once the write has finished; the
 * billing-history and MTS exports first ask, once per _routedDistanceUpdated state, whether routed
 * distances should be updated.
 */
using CymeVel.Model;
using CymeVel.Utils;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        /// <summary>
        /// Source for the unperformed-runs CSV export below; it must be assigned before that export
        /// runs, since the loop enumerates it directly.
        /// </summary>
        public ObservableCollection<UnperformedRun> _allUnperformedRuns { get; set; }

        /// <summary>
        /// Saves the driver summary grid as CSV. It returns at once if the grid was never bound.
        /// </summary>
        private void btnExcelExportDriverStatSummary_Click(object sender, RoutedEventArgs e)
        {
            if (dgDriverStatSummary.ItemsSource == null) return;

            // The cast requires the grid to be bound to a List<DriverStat>. Any other collection
            // type throws here, outside the try block.
            var stats = (List<DriverStat>)dgDriverStatSummary.ItemsSource;
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                // This stays false unless the whole write and both closes finish, so the
                // confirmation below never follows a failed write.
                bool success = false;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        // StreamWriter defaults to UTF-8. Closing the writer flushes its buffered
                        // text into the file stream before the stream itself is closed.
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            // The CreateExcelExport overload is chosen by the list's element type;
                            // this one takes DriverStat rows.
                            sw.Write(DriverStatTool.CreateExcelExport(stats));
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any I/O or export error is shown as its message only, and success remains
                    // false.
                    MessageBox.Show(ex.Message);
                }

                if (success)
                {
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Merges the trip and run details of every selected driver, in selection order. For
        /// example, selecting two drivers with 3 and 5 trips gives a detail grid of 8 rows.
        /// </summary>
        private void dgDriverStatSummary_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((DataGrid)sender).SelectedItems != null)
            {
                var driverTripStats = new List<DriverTripStatDetail>();
                var driverRunStats = new List<DriverRunStatDetail>();

                // The cast to DriverStat assumes the summary grid holds only DriverStat rows.
                foreach (var item in ((DataGrid)sender).SelectedItems)
                {
                    var driverStat = (DriverStat)item;
                    driverTripStats.AddRange(driverStat.TripStatDetail);
                    driverRunStats.AddRange(driverStat.RunStatDetail);
                }
                // Fresh List instances are bound here. The export handlers cast ItemsSource back
                // to exactly these List types.
                dgDriverStatDetail.ItemsSource = driverTripStats;
                dataGridDriverRuns.ItemsSource = driverRunStats;
                // The events grid is cleared because the run it showed may no longer be in the new
                // run list.
                dataGridDriverRunEvents.ItemsSource = null;
            }
        }

        /// <summary>
        /// Saves the trip-detail grid filled by the summary selection, following the same
        /// write-then-confirm steps as the summary export.
        /// </summary>
        private void btnExcelExportDriverStatDetail_Click(object sender, RoutedEventArgs e)
        {
            if (dgDriverStatDetail.ItemsSource == null) return;

            // This only works while the grid holds the List<DriverTripStatDetail> set in
            // dgDriverStatSummary_SelectionChanged.
            var stats = (List<DriverTripStatDetail>)dgDriverStatDetail.ItemsSource;
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                bool success = false;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(DriverStatTool.CreateExcelExport(stats));
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (success)
                {
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Each style radio button writes the shared log-sheet style and then calls ClearResults,
        /// so results built under the previous style are not left on screen.
        /// </summary>
        private void radioLogistiCareMA_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.Maine;
            ClearResults();
        }

        /// <summary>
        /// Saves the run list of the selected drivers as CSV, using the DriverRunStatDetail
        /// overload of CreateExcelExport.
        /// </summary>
        private void btnExcelExportRunStatDetail_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridDriverRuns.ItemsSource == null) return;

            var stats = (List<DriverRunStatDetail>)dataGridDriverRuns.ItemsSource;
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                bool success = false;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(DriverStatTool.CreateExcelExport(stats));
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (success)
                {
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Shows the events of the single selected run. When the selection becomes null, the
        /// previous events stay bound until the summary selection changes.
        /// </summary>
        private void dataGridDriverRuns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var driverRunStat = (DriverRunStatDetail)dataGridDriverRuns.SelectedItem;
            if (driverRunStat != null)
            {
                // The events export casts this source to List<DriverRunHourEvent>, so RunEvents
                // must be that list type for the export to work.
                dataGridDriverRunEvents.ItemsSource = driverRunStat.RunEvents;
            }
        }

        /// <summary>
        /// Saves the run-events grid. It returns if no run has been selected since the last summary
        /// selection, because that selection sets the source to null.
        /// </summary>
        private void btnExcelExportRunStatEvents_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridDriverRunEvents.ItemsSource == null) return;

            var stats = (List<DriverRunHourEvent>)dataGridDriverRunEvents.ItemsSource;
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                bool success = false;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(DriverStatTool.CreateExcelExport(stats));
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (success)
                {
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        private void radioLogistiCareRI_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.RhodeIsland;
            ClearResults();
        }

        private void radioHICF1500_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.HICF1500;
            ClearResults();
        }

        private void radio295_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.FT295;
            ClearResults();
        }

        private void radio296_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.FT296;
            ClearResults();
        }

        /// <summary>
        /// Chooses the provider name shown on reports. By default it is the logged-in user's client
        /// name. When exactly one funding source is selected and that source points at an
        /// additional company that can be found, it is that company's name instead.
        /// </summary>
        private string GetProviderName()
        {
            string providerName = ((App)Application.Current).User.SVClientName;
            // The combo's ItemsSource must be a List<FundingSourceSelect>; the cast throws
            // otherwise.
            var sss = (List<FundingSourceSelect>)cboFundingSource.ItemsSource;
            // Zero or several selected funding sources keep the default name. For example, with
            // two sources ticked, the count is 2 and the client name is returned.
            if (sss.Where(x => x.Selected).Count() == 1)
            {
                var fundingSource = sss.Where(x => x.Selected)
                    .Select(x => x.FundingSource).First();

                // A null id, a Guid.Empty id, or an id with no matching additional company all
                // fall through to the default name.
                if (fundingSource.AddlCoRowId != null)
                {
                    if (!fundingSource.AddlCoRowId.Value.Equals(Guid.Empty))
                    {
                        var addlCo = ((App)Application.Current).ClientInfo.AdditionalCompanys
                            .Where(x => x.RowId == fundingSource.AddlCoRowId.Value).FirstOrDefault();
                        if (addlCo != null)
                        {
                            providerName = addlCo.CompanyName;
                        }
                    }
                }

            }

            return providerName;
        }

        /// <summary>
        /// Checking and unchecking both rebuild the space-type dropdown. SetSpaceTypeDropdown
        /// presumably reads the checkbox state itself, since neither handler passes it.
        /// </summary>
        private void _checkBoxShowInactiveSpaceTypes_Unchecked(object sender, RoutedEventArgs e)
        {
            SetSpaceTypeDropdown();
        }

        private void _checkBoxShowInactiveSpaceTypes_Checked(object sender, RoutedEventArgs e)
        {
            SetSpaceTypeDropdown();
        }

        /// <summary>
        /// Builds the whole CSV before the dialog opens: a header line, one line per unperformed
        /// run, and a closing blank line. If the dialog is cancelled, the text is discarded.
        /// </summary>
        private void btnExcelExportUnperformedRuns_Click(object sender, RoutedEventArgs e)
        {
            var sb = new StringBuilder();
            sb.Append(UnperformedRun.ReportHeader());
            // Rows end with CRLF, and the extra CRLF after the loop leaves a trailing empty line
            // in the file.
            sb.Append("\r\n");
            foreach (var item in _allUnperformedRuns)
            {
                sb.Append(item.ReportRow());
                sb.Append("\r\n");
            }
            sb.Append("\r\n");

            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // A cancelled dialog leaves this false, so neither a write nor a confirmation happens.
            bool successFileSave = false;
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(sb.ToString());
                            sw.Close();
                        }
                        s.Close();
                        successFileSave = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (successFileSave)
            {
                MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Charges behind the billing grid. The NEMSIS export reads them, and it does nothing while
        /// this is null.
        /// </summary>
        public ObservableCollection<SchTripCharge> _currentTripCharges { get; set; }

        private void timePickerGPSFromTime_ValueChaged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }
        private void _timePickerGPSToTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        private void btnExcelExportTimeKeeping_Click(object sender, RoutedEventArgs e)
        {
            // The time-keeping export is handled entirely by the shared print utility.
            _timeKeepngPrintUtil.ExcelExport();
        }

        /// <summary>
        /// Rebinds the break grid to the selected employee-day's breaks before exporting that day,
        /// so the grid and the file show the same row. Nothing happens when no row is selected.
        /// </summary>
        private void btnExcelExportBreakDetail_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridTimeKeeping.SelectedItem != null)
            {
                EmployeeTimeByDateExt empByDate = ((EmployeeTimeByDateExt)dataGridTimeKeeping.SelectedItem);
                // ListCollectionView wraps the break list without copying it, so the grid shows
                // the same list the export receives.
                dataGridBreakDetail.ItemsSource = new ListCollectionView(empByDate.EmpTimeByDate.BreakList);
                _timeKeepngPrintUtil.ExcelExportBreakDetail(empByDate);
            }
        }

        /// <summary>
        /// Keeps the break-detail grid in step with the selected time-keeping row. A cleared
        /// selection leaves the previous breaks shown.
        /// </summary>
        private void dataGridTimeKeeping_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGridTimeKeeping.SelectedItem != null)
            {
                EmployeeTimeByDateExt empByDate = ((EmployeeTimeByDateExt)dataGridTimeKeeping.SelectedItem);
                dataGridBreakDetail.ItemsSource = new ListCollectionView(empByDate.EmpTimeByDate.BreakList);
            }
        }

        /// <summary>
        /// Makes the date text look like a link on hover. The cursor is set on the whole page, so
        /// MouseLeave has to restore it.
        /// </summary>
        private void tbRevDates_MouseEnter(object sender, MouseEventArgs e)
        {
            var tb = (TextBlock)sender;
            tb.FontWeight = FontWeights.Bold;
            this.Cursor = Cursors.Hand;
            tb.TextDecorations = TextDecorations.Underline;
        }

        /// <summary>
        /// Undoes every change made on MouseEnter: normal weight, arrow cursor and no underline.
        /// </summary>
        private void tbRevDates_MouseLeave(object sender, MouseEventArgs e)
        {
            var tb = (TextBlock)sender;
            tb.FontWeight = FontWeights.Normal;
            this.Cursor = Cursors.Arrow;
            tb.TextDecorations = null;
        }

        /// <summary>
        /// Opens the link's absolute URI in a separate process. The routed event is then marked
        /// handled so nothing further acts on the navigation.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void btnExcelExportCustomDatagrid_Click(object sender, RoutedEventArgs e)
        {
            // The custom grid is exported with whichever column definition is currently active.
            TripSheetDisplayTool.ExcelExportDataGrid(dataGridExportCustom, TripSheetColDefTool.CurActiveTripSheetDef);
        }

        private void btnExcelExportStandardTripSheet_Click(object sender, RoutedEventArgs e)
        {
            // The standard trip sheet is exported in the log-sheet style last chosen by the style
            // radio buttons above.
            TripSheetDisplayTool.ExcelExportDataGrid(dataGridExportStandard, TripSheetDisplayOptions.LogisticareLogSheetStyle);
        }

        /// <summary>
        /// One option uses Click and the other uses Checked, but both simply rebind the trip-other
        /// combo.
        /// </summary>
        private void radioDistEst_Click(object sender, RoutedEventArgs e)
        {
            BindTripOtherCombo();
        }

        private void radioOther_Checked(object sender, RoutedEventArgs e)
        {
            BindTripOtherCombo();
        }

        /// <summary>
        /// The MTM export text is built only after a file is chosen, with the wait cursor shown
        /// while it builds.
        /// </summary>
        private void _btnMTMBetaExport_Click(object sender, RoutedEventArgs e)
        {
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            bool success = false;
            if (sfd.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                string csvMetro = ExportBillingDataGridForMTMBeta();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(csvMetro);
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (success)
            {
                MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Builds the MTM CSV from the loaded day's trips: one quoted line per trip, under a fixed
        /// ten-column header. Values are inserted without escaping.
        /// </summary>
        private string ExportBillingDataGridForMTMBeta()
        {
            var sb = new StringBuilder();
            sb.Append("\"TRIP NUMBER\",\"DRIVERS LICENSE\",\"VEHICLE VIN\",\"SCHED PU\",\"ACTUAL PU\",\"PICK DEPART\",\"DEST ARRIVE\",\"SIGNATURE\",\"PU COORDINATES\",\"DO COORDINATES\"");
            sb.Append("\r\n");

            // Only trips that are not canceled and have a run assigned are written. The
            // include-canceled and include-unscheduled checkboxes play no part here.
            foreach (var trip in _allTripsGetSchDay.Where(x => x.IsCanceled == false && x.TripRun != null).ToList())
            {
                sb.Append("\"");
                // The trip number column holds the authorization number; null becomes an empty
                // field.
                sb.Append(string.IsNullOrEmpty(trip.AuthorizationNumber) ? string.Empty : trip.AuthorizationNumber);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(trip.DriverDLNumber) ? string.Empty : trip.DriverDLNumber);
                sb.Append("\",\"");
                sb.Append(string.IsNullOrEmpty(trip.PerformedByVehicleVIN) ? string.Empty : trip.PerformedByVehicleVIN);
                sb.Append("\",\"");
                sb.Append(trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
                sb.Append("\",\"");
                // For actual pickup, the arrive time is preferred and the perform time is the
                // fallback. Pick depart below uses the reverse order. With only a perform time of
                // 9:05, both columns show 9:05.
                sb.Append(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
                sb.Append("\",\"");
                sb.Append(trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
                sb.Append("\",\"");
                // Drop-off arrival uses the same arrive-then-perform fallback. Every time is
                // formatted with the application's TimeFormatString.
                sb.Append(trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
                sb.Append("\",\"");
                // Every row carries the literal value M in the signature column.
                sb.Append("M");
                sb.Append("\",\"");
                // Latitude and longitude are rounded to six decimals with Decimal.Round's default
                // to-even rule and joined by a colon. For example, 41.82398712 and -71.4128885
                // become 41.823987:-71.412888.
                sb.Append(Decimal.Round(Convert.ToDecimal(trip.PickupEvent.ArriveLat), 6).ToString() + ":" + Decimal.Round(Convert.ToDecimal(trip.PickupEvent.ArriveLon), 6).ToString());
                sb.Append("\",\"");
                sb.Append(Decimal.Round(Convert.ToDecimal(trip.DropoffEvent.ArriveLat), 6).ToString() + ":" + Decimal.Round(Convert.ToDecimal(trip.DropoffEvent.ArriveLon), 6).ToString());
                sb.Append("\"");
                sb.Append("\r\n");
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        private void radiMTMTX_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.MTMTX;
            ClearResults();
        }

        /// <summary>
        /// "Only canceled" disables the two include options, which do not apply while it is on. Any
        /// exception while toggling is swallowed, so UpdateGridInfo still runs.
        /// </summary>
        private void checkBoxOnlyCanceled_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                checkBoxIncludeCanceled.IsEnabled = false;
                checkBoxIncludeUnscheduled.IsEnabled = false;
            }
            catch { }
            UpdateGridInfo();

        }

        /// <summary>
        /// Re-enables both include options and refreshes the grid.
        /// </summary>
        private void checkBoxOnlyCanceled_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                checkBoxIncludeCanceled.IsEnabled = true;
                checkBoxIncludeUnscheduled.IsEnabled = true;
            }
            catch { }
            UpdateGridInfo();
        }

        private void checkBoxIncludeDryRun_Checked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        private void checkBoxIncludeDryRun_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        private void radioSETrans_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.SETRANS;
            ClearResults();
        }

        /// <summary>
        /// Exports billing history as CSV. While _routedDistanceUpdated is false, the user is first
        /// asked whether to update routed distances.
        /// </summary>
        private void btnExcelExportBillingHistory_Click(object sender, RoutedEventArgs e)
        {
            bool udpate = false;

            // Answering Yes writes no file in this call. It only shows borderWait at opacity 0 and
            // starts the fade-in, whose Completed handler is subscribed here. Answering No sets
            // the flag, so later clicks export without asking.
            if (_routedDistanceUpdated == false)
            {
                MessageBoxResult r = MessageBox.Show("Update Routed Distances?", "Distance Update Confirmation", MessageBoxButton.YesNo);
                if (r == MessageBoxResult.Yes)
                {
                    borderWait.Visibility = Visibility.Visible;
                    borderWait.Opacity = 0;
                    StoryboardStatusFadeIn.Completed += new EventHandler(StoryboardStatusFadeIn_Completed);
                    StoryboardStatusFadeIn.Begin();
                }
                else
                {
                    udpate = true;
                    _routedDistanceUpdated = true;
                }
            }
            else
            {
                udpate = true;
            }

            // This is only true on the No answer or once the flag is already set.
            if (udpate)
            {
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1
                };

                var success = false;
                if (sfd.ShowDialog() == true)
                {
                    this.Cursor = Cursors.Wait;
                    // The history text is built after a file is chosen, under the wait cursor.
                    var csvMetro = ExportBillingHistoryDataGrid();
                    this.Cursor = Cursors.Arrow;
                    try
                    {
                        using (Stream s = sfd.OpenFile())
                        {
                            using (StreamWriter sw = new StreamWriter(s))
                            {
                                sw.Write(csvMetro);
                                sw.Close();
                            }
                            s.Close();
                            success = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                if (success)
                {
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// The NEMSIS button shows a hand cursor on hover, which is set on the page and restored on
        /// leave.
        /// </summary>
        private void btnNemsisExport_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btnNemsisExport_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes the NEMSIS file of the billing grid's charges; the button is enabled only once
        /// the FIPS codes of their places, looked up when the grid was filled, have come back.
        /// </summary>
        private void _btnNemsisExport_Click(object sender, RoutedEventArgs e)
        {
            if (_NEMSISTool == null || _currentTripCharges == null)
                return;

            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "xml",
                Filter = "XML Files (*.xml)|*.xml|All files (*.*)|*.*",
                FilterIndex = 1
            };
            if (sfd.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                // A null run list is passed on as an empty list, so the export still runs with the
                // charges alone.
                string xml = _NEMSISTool.ExportBillingDataGridForNemsis(_currentTripCharges.ToList(), _runList == null ? new List<NRun>() : _runList.ToList());
                this.Cursor = Cursors.Arrow;
                try
                {
                    // File.WriteAllText writes UTF-8 and replaces any existing file. The
                    // confirmation inside the try is shown only if the write succeeded.
                    File.WriteAllText(sfd.FileName, xml);
                    MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "NEMSIS Export", MessageBoxButton.OK);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void _btnZollExport_Click(object sender, RoutedEventArgs e)
        {
            // The billing-report trips are handed to a modal options window, which carries out the
            // Zoll export itself.
            List<SchTrip> tripsNeeded = GetTripsForBillingReport().ToList();

            var win = new ZollOptionsWindow() { TripList = tripsNeeded };
            win.ShowDialog();
        }

        /// <summary>
        /// Follows the MTM export steps but builds its text with
        /// ExportBillingDataGridForCallTheCar.
        /// </summary>
        private void _btnCallTheCarExport_Click(object sender, RoutedEventArgs e)
        {
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            bool success = false;
            if (sfd.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                string csvMetro = ExportBillingDataGridForCallTheCar();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(csvMetro);
                            sw.Close();
                        }
                        s.Close();
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (success)
            {
                MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void radioParatransitPTS_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS;
            ClearResults();
        }

        /// <summary>
        /// Both states rebuild the by-run trip sheet, which presumably reads the checkbox itself.
        /// </summary>
        private void checkBoxDisplayUnscheduledTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            CreateTripSheetReportByRun();
        }

        private void checkBoxDisplayUnscheduledTrips_Checked(object sender, RoutedEventArgs e)
        {
            CreateTripSheetReportByRun();
        }

        /// <summary>
        /// Clears results and marks the newly selected vehicle group as Selected. Flags on earlier
        /// selections are not reset here. A null SelectedItem throws at the assignment, and the
        /// catch swallows it after ClearResults has already run.
        /// </summary>
        private void cboVehicleGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ClearResults();
                var vehicle = (VehicleGroupSelect)cboVehicleGroup.SelectedItem;
                vehicle.Selected = true;
            }
            catch { }
        }

        /// <summary>
        /// MedTranSoft CSV export, guarded by the same one-time routed-distance prompt as the
        /// billing-history export. A Yes answer starts the fade-in and writes nothing in this call.
        /// </summary>
        private void _btnMTSExport_Click(object sender, RoutedEventArgs e)
        {
            bool udpate = false;

            if (_routedDistanceUpdated == false)
            {
                MessageBoxResult r = MessageBox.Show("Update Routed Distances?", "Distance Update Confirmation", MessageBoxButton.YesNo);
                if (r == MessageBoxResult.Yes)
                {
                    borderWait.Visibility = Visibility.Visible;
                    borderWait.Opacity = 0;
                    StoryboardStatusFadeIn.Completed += new EventHandler(StoryboardStatusFadeIn_Completed);
                    StoryboardStatusFadeIn.Begin();
                }
                else
                {
                    udpate = true;
                    _routedDistanceUpdated = true;
                }
            }
            else
            {
                udpate = true;
            }

            if (udpate)
            {
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1
                };

                if (sfd.ShowDialog() == true)
                {
                    string medTermCsv = SchTrip.ReportHeaderMedTranSoft();
                    medTermCsv += "\r\n";
                    // Unlike the MTM export, this filter honours the checkboxes. With both
                    // unchecked, canceled trips and trips without a run are dropped; checking one
                    // admits that group. IsChecked.Value throws if a box is indeterminate.
                    var tripsNeeded = _allTripsGetSchDay.Where(x => (checkBoxIncludeCanceled.IsChecked.Value == true || x.IsCanceled == false) && (checkBoxIncludeUnscheduled.IsChecked.Value == true || x.TripRun != null)).ToList();
                    foreach (var trip in tripsNeeded)
                    {
                        // Rows are appended by string concatenation, each ending in CRLF after the
                        // header line.
                        medTermCsv += trip.ReportRowMedTranSoft();
                        medTermCsv += "\r\n";
                    }
                    this.Cursor = Cursors.Arrow;
                    try
                    {
                        using (Stream s = sfd.OpenFile())
                        {
                            using (StreamWriter sw = new StreamWriter(s))
                            {
                                sw.Write(medTermCsv);
                                sw.Close();
                            }
                            s.Close();

                            // The confirmation is shown inside the using block, after both closes,
                            // so a failed write skips it and shows the error instead.
                            MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// "Only dry runs" disables the other four filter boxes. Any exception while doing so is
        /// ignored before the grid refresh.
        /// </summary>
        private void checkBoxOnlyDryRun_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                checkBoxIncludeCanceled.IsEnabled = false;
                checkBoxIncludeUnscheduled.IsEnabled = false;
                checkBoxOnlyCanceled.IsEnabled = false;
                checkBoxIncludeDryRun.IsEnabled = false;
            }
            catch { }
            UpdateGridInfo();
        }

        /// <summary>
        /// Unchecking re-enables all four boxes, including the two include options, whatever state
        /// checkBoxOnlyCanceled is in.
        /// </summary>
        private void checkBoxOnlyDryRun_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                checkBoxIncludeCanceled.IsEnabled = true;
                checkBoxIncludeUnscheduled.IsEnabled = true;
                checkBoxOnlyCanceled.IsEnabled = true;
                checkBoxIncludeDryRun.IsEnabled = true;
            }
            catch { }
            UpdateGridInfo();
        }
    }
}
