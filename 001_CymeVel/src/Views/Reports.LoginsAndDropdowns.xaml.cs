/*
 * Code-behind for the Reports page that turns report data into CSV text, fills the vehicle login
 * detail grid and the filter dropdowns, filters the trip sheet grid and rebuilds preview panels.
 * Checkbox and radio handlers hold little logic; they route to SetVehicleDropDown,
 * SetFundingSourceDropDown, UpdateGridInfo or ClearResults, which read page state such as
 * _allVehicles, _allFundingSources, _allTripsGetSchDay and _runList. The two save-dialog exports
 * share one pattern: build the whole CSV string under a wait cursor, write it through the dialog's
 * stream, then confirm. _routedDistanceUpdated records whether the routed-distance prompt has
 * already been answered.
 */
using CymeVel.Model;
using CymeVel.Tools;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Data;
using CymeVel.PopupWindows;
using System.IO;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;

namespace CymeVel.Views
{
    public partial class Reports : Page
    {
        private void _btnUnAuthTripsExcelExport_Click(object sender, RoutedEventArgs e)
        {
            TripAuthExcelExport();
        }

        /// <summary>
        /// Builds one CSV row per trip, not per authorization, so an authorization with three trips
        /// yields three rows repeating its first eight columns. Only rows selected in
        /// _dataGridTripAuth are included, and an empty selection returns just the header line.
        /// Every field is wrapped in double quotes with CRLF line endings.
        /// </summary>
        string GetTripAuthExcelExportData()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"\"Authorization\",\"Customer\",\"Funding Source\",\"From Date\",\"To Date\",\"Interval\",\"Trips\",\"Trips Remaining\",\"Service Date\",\"Pickup Time\",\"Appt. Time\",\"Pickup\",\"Pickup Address\",\"Dropoff\",\"Dropoff Address\"");
            sb.Append("\r\n");
            foreach (SVModel.TripAuthReportItem taItem in _dataGridTripAuth.SelectedItems)
            {
                foreach (SVModel.NSchTrip taTrip in taItem.TripList)
                {
                    // The pickup time and appointment time columns come from the nullable ReqTime
                    // and NoLaterThan and use the app's TimeFormatString; a null time becomes an
                    // empty quoted field rather than throwing.
                    string row = $"\"{taItem.TripAuth.AuthNo}\",\"{taItem.TripAuth.CustomerName}\",\"{taItem.TripAuth.FundingSourceName}\",\"{taItem.TripAuth.FromDate.ToShortDateString()}\",\"{taItem.TripAuth.ToDate.ToShortDateString()}\",\"{taItem.TripAuth.CountInterval.ToString()}\",\"{taItem.TripAuth.NumTrip.ToString()}\",\"{taItem.TripAuth.TripsRemaining.ToString()}\",\"{taTrip.ServiceDate.ToShortDateString()}\",\"{(taTrip.PickupEvent.ReqTime != null ? taTrip.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty)}\",\"{(taTrip.DropoffEvent.NoLaterThan != null ? taTrip.DropoffEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty)}\",\"{taTrip.PickupEvent.EventName}\",\"{taTrip.PickupEvent.EventLocation.AddressSummary}\",\"{taTrip.DropoffEvent.EventName}\",\"{taTrip.DropoffEvent.EventLocation.AddressSummary}\"";
                    sb.Append(row);
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

        private void _btnZalvoLiaExport_Click(object sender, RoutedEventArgs e)
        {
            bool doExport = false;

            // On the first click the user is asked about routed distances. Yes starts the fade-in
            // storyboard and skips the export on this click. No sets _routedDistanceUpdated, so
            // later clicks go straight to the file dialog without asking again.
            if (!_routedDistanceUpdated)
            {
                MessageBoxResult updateDistResult = MessageBox.Show("Update Routed Distances?", "Distance Update Confirmation", MessageBoxButton.YesNo);
                if (updateDistResult == MessageBoxResult.Yes)
                {
                    borderWait.Visibility = Visibility.Visible;
                    borderWait.Opacity = 0.0;
                    // A new Completed handler is attached each time this branch runs, before Begin
                    // starts the animation.
                    StoryboardStatusFadeIn.Completed += new EventHandler(StoryboardStatusFadeIn_Completed);
                    StoryboardStatusFadeIn.Begin();
                }
                else
                {
                    doExport = true;
                    _routedDistanceUpdated = true;
                }
            }
            else
            {
                doExport = true;
            }
            if (doExport)
            {
                SaveFileDialog saveDlg = new SaveFileDialog
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1
                };
                bool saved = false;
                // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or
                // null) skips both the export and the confirmation message.
                if (saveDlg.ShowDialog() == true)
                {
                    this.Cursor = Cursors.Wait;
                    // The CSV text is built completely before the file is opened, so a slow build
                    // shows the wait cursor while no file is held open.
                    string exportData = ExportBillingDataGridForZalvoLia();
                    this.Cursor = Cursors.Arrow;
                    try
                    {
                        using (Stream stream = saveDlg.OpenFile())
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                writer.Write(exportData);
                                writer.Close();
                            }
                            stream.Close();
                            // saved is set only after the writer and stream have both finished
                            // without an exception; any failure shows its message and suppresses
                            // the "created" message.
                            saved = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                if (saved)
                {
                    MessageBox.Show($"File '{saveDlg.SafeFileName}' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Requires a row to be selected and both date pickers to hold a date, because
        /// SelectedDate.Value is read directly. The label prefix follows radioDLByRun while the
        /// service flag follows radioDLByVehci, and the detail rows arrive later in
        /// getLoginDetailProxy_GetVehicleLoginCountDetailCompleted.
        /// </summary>
        private void _dataGridVehicLogin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SVModel.VehicleLoginCount v = (SVModel.VehicleLoginCount)_dataGridVehicLogin.SelectedItem;
            if (v != null)
            {
                _textBlockLoginVehicName.Text = (radioDLByRun.IsChecked == true ? "Run:" : "Vehicle:") + v.VehicleName;
                // A fresh report service client is taken for each selection change, and the
                // completion handler is attached to that client before the async call starts.
                var getLoginDetailProxy = ((App)Application.Current).GetReportServiceClient();
                getLoginDetailProxy.GetVehicleLoginCountDetailCompleted += getLoginDetailProxy_GetVehicleLoginCountDetailCompleted;
                getLoginDetailProxy.GetVehicleLoginCountDetailAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    radioDLByVehci.IsChecked == true,
                    v.VehicleId,
                    datePickerTripSheet.SelectedDate.Value.ToShortDateString(),
                    datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
            }
        }

        void getLoginDetailProxy_GetVehicleLoginCountDetailCompleted(object sender, CymeVel.ReportService.GetVehicleLoginCountDetailCompletedEventArgs e)
        {
            // On an error or cancellation the detail grid keeps whatever rows it showed before.
            if (e.Error == null && !e.Cancelled)
                _dataGridVehicLoginDetail.ItemsSource = e.Result;
        }

        private void btnExcelExportVehicLogin_Click(object sender, RoutedEventArgs e)
        {
            ExportToExcel(_dataGridVehicLogin);
        }

        private void btnExcelExportVehicLoginDetail_Click(object sender, RoutedEventArgs e)
        {
            ExportToExcel(_dataGridVehicLoginDetail);
        }

        private void _checkBoxShowInactiveVehicles_Checked(object sender, RoutedEventArgs e)
        {
            SetVehicleDropDown();
        }

        /// <summary>
        /// Returns at once while _allVehicles is null. Otherwise it filters vehicles by the
        /// inactive checkbox and shows the vehicle-group and trip-other panels only when the app
        /// has entries for them. The group combo is rebuilt on every call, with new
        /// VehicleGroupSelect wrappers whose PropertyChanged drives vehicle selection.
        /// </summary>
        private void SetVehicleDropDown()
        {
            if (_allVehicles == null) return;
            // Checked shows every vehicle; unchecked keeps only those whose Inactive is false.
            cboVehicle.ItemsSource = _allVehicles.Where(x => _checkBoxShowInactiveVehicles.IsChecked.Value || x.Vehicle.Inactive == false).ToList();

            if (((App)Application.Current).VehicleGroups.Count > 0)
            {
                stackaPanelVehicleGroup.Visibility = System.Windows.Visibility.Visible;
                var vehGroups = new ObservableCollection<VehicleGroupSelect>();
                foreach (var g in ((App)Application.Current).VehicleGroups)
                {
                    VehicleGroupSelect v = new VehicleGroupSelect()
                    {
                        VehicleGroup = g
                    };
                    // Toggling any group's wrapper triggers myVGSelect_PropertyChanged, which
                    // recomputes Selected for every vehicle.
                    v.PropertyChanged += myVGSelect_PropertyChanged;
                    vehGroups.Add(v);
                }
                cboVehicleGroup.ItemsSource = vehGroups;
            }
            else
            {
                stackaPanelVehicleGroup.Visibility = System.Windows.Visibility.Collapsed;
            }

            // TripOtherList is enumerated with Count(), and the combo is bound only when it has at
            // least one entry; otherwise its panel is collapsed.
            if (((App)Application.Current).TripOtherList.Count() > 0)
            {
                stackPanelTripOther.Visibility = System.Windows.Visibility.Visible;
                BindTripOtherCombo();
            }
            else
            {
                stackPanelTripOther.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// radioOther picks AN category entries and radioOther1 picks PCS entries. If neither is
        /// checked the combo gets an empty list, and nothing is bound while cboOther is still null.
        /// </summary>
        private void BindTripOtherCombo()
        {
            if (cboOther != null)
            {
                List<SVModel.TripOther> anText = ((App)Application.Current).TripOtherList.Where(x =>
                                (radioOther.IsChecked == true && x.Category == (int)SVModel.TripOtherCategory.AN) ||
                                (radioOther1.IsChecked == true && x.Category == (int)SVModel.TripOtherCategory.PCS)
                            ).ToList();

                ObservableCollection<TripOtherSelect> otherText = new ObservableCollection<TripOtherSelect>();
                foreach (var g in anText)
                {
                    TripOtherSelect v = new TripOtherSelect()
                    {
                        TripOther = g
                    };
                    otherText.Add(v);
                }

                cboOther.ItemsSource = otherText;
            }
        }

        /// <summary>
        /// Recomputes Selected on every vehicle in _allVehicles, including inactive ones hidden
        /// from the combo. A vehicle ends up selected only if it has a VehicleGroupId and that id
        /// is among the checked groups. For example, with groups A and B checked, a vehicle in A is
        /// selected, while a vehicle in C or with no group is cleared.
        /// </summary>
        void myVGSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ObservableCollection<VehicleGroupSelect> vgS = (ObservableCollection<VehicleGroupSelect>)cboVehicleGroup.ItemsSource;
            List<Guid> selectedVehicleGroups = vgS.Where(x => x.Selected == true).Select(x => x.VehicleGroup.VehicleGroupId).ToList();
            foreach (VehicleSelect v in _allVehicles)
            {
                v.Selected = selectedVehicleGroups.Where(x => v.Vehicle.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(v.Vehicle.VehicleGroupId.Value)).Count() > 0;
            }

        }

        /// <summary>
        /// Does nothing while _allFundingSources is null. The entry named "[BRK]" is always left
        /// out, whichever way the inactive checkbox is set.
        /// </summary>
        private void SetFundingSourceDropDown()
        {
            if (_allFundingSources != null)
            {
                cboFundingSource.ItemsSource = _allFundingSources.Where(
                        x => (_checkBoxShowInactiveFundingSources.IsChecked.Value || x.FundingSource.Inactive == false) &&
                                x.FundingSource.Name != "[BRK]"
                   ).ToList();
            }
        }

        private void _checkBoxShowInactiveVehicles_Unchecked(object sender, RoutedEventArgs e)
        {
            SetVehicleDropDown();
        }

        private void _checkBoxShowInactiveFundingSources_Checked(object sender, RoutedEventArgs e)
        {
            SetFundingSourceDropDown();
        }

        private void _checkBoxShowInactiveFundingSources_Unchecked(object sender, RoutedEventArgs e)
        {
            SetFundingSourceDropDown();
        }

        private void radioLogistiCareStandard_Checked(object sender, RoutedEventArgs e)
        {
            // LogisticareLogSheetStyle is set on the type, not on this page, so the chosen style
            // is seen by any code that reads TripSheetDisplayOptions. ClearResults follows so that
            // output built under the previous style is not left showing.
            CymeVel.Model.TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.Standard;
            ClearResults();
        }

        private void radioLogistiCareAZ_Checked(object sender, RoutedEventArgs e)
        {
            CymeVel.Model.TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.Arizona;
            ClearResults();
        }
        private void radioLogistiCareVA_Checked(object sender, RoutedEventArgs e)
        {
            CymeVel.Model.TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.Virginia;
            ClearResults();
        }

        /// <summary>
        /// Same save pattern as the billing export, but with no distance prompt; the CSV text comes
        /// from GetActiveRunExcelExport.
        /// </summary>
        private void btnExcelExportActiveRuns_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            bool saved = false;
            if (saveDlg.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                string activeRunExcelData = GetActiveRunExcelExport();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream stream = saveDlg.OpenFile())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(activeRunExcelData);
                            writer.Close();
                        }
                        stream.Close();
                        saved = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            if (saved)
            {
                MessageBox.Show($"File '{saveDlg.SafeFileName}' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Produces one header line and then one line per run in _runList whose IsCanceled is
        /// false. Each field passes through SchTrip.FormatCSVField, the values are joined with
        /// commas and each line ends with CRLF. The header list and each row list both hold 15
        /// fields in the same order.
        /// </summary>
        string GetActiveRunExcelExport()
        {
            string excelData = string.Empty;

            List<string> lines = new List<string>();
            lines.Add(SchTrip.FormatCSVField("Run Name"));
            lines.Add(SchTrip.FormatCSVField("Description"));
            lines.Add(SchTrip.FormatCSVField("Driver"));
            lines.Add(SchTrip.FormatCSVField("Driver Email"));
            lines.Add(SchTrip.FormatCSVField("Vehicle Name"));
            lines.Add(SchTrip.FormatCSVField("Garage Address"));
            lines.Add(SchTrip.FormatCSVField("Date"));
            lines.Add(SchTrip.FormatCSVField("Day"));
            lines.Add(SchTrip.FormatCSVField("From Time"));
            lines.Add(SchTrip.FormatCSVField("To Time"));
            lines.Add(SchTrip.FormatCSVField("Pull-Out Time"));
            lines.Add(SchTrip.FormatCSVField("Pull-In Time"));
            lines.Add(SchTrip.FormatCSVField("Num Trip"));
            lines.Add(SchTrip.FormatCSVField("Pull-Out Odometer"));
            lines.Add(SchTrip.FormatCSVField("Pull-In Odometer"));
            StringBuilder sb = new StringBuilder();
            sb.Append(String.Join(",", lines.ToArray()));
            sb.Append("\r\n");
            excelData += sb.ToString();

            foreach (SVModel.NRun schRun in _runList.Where(x => x.IsCanceled == false))
            {
                List<string> linesa = new List<string>();
                linesa.Add(SchTrip.FormatCSVField(schRun.RunName));
                linesa.Add(SchTrip.FormatCSVField(schRun.Description));
                linesa.Add(SchTrip.FormatCSVField(schRun.DriverNameSummary));
                linesa.Add(SchTrip.FormatCSVField(schRun.DriverEmail));
                linesa.Add(SchTrip.FormatCSVField(schRun.VehicleName));
                linesa.Add(SchTrip.FormatCSVField(schRun.GarageAddressLocation.AddressSummary));
                linesa.Add(SchTrip.FormatCSVField(schRun.FromDateTime.ToShortDateString()));
                linesa.Add(SchTrip.FormatCSVField(schRun.FromDateTime.DayOfWeek.ToString()));
                linesa.Add(SchTrip.FormatCSVField(schRun.FromDateTime.ToString(((App)Application.Current).TimeFormatString)));
                linesa.Add(SchTrip.FormatCSVField(schRun.ToDateTime.ToString(((App)Application.Current).TimeFormatString)));
                string pullOutTime = string.Empty;
                string pullInTime = string.Empty;
                // The null-conditional operator leaves pullOutTime and pullInTime null when a run
                // has no pull-out or pull-in time. The "t" specifier writes only the first letter
                // of the AM/PM designator, so 2:05 PM prints as 02:05 P.
                pullOutTime = schRun.PulloutDateTime?.ToString("hh:mm t");
                pullInTime = schRun.PullinDateTime?.ToString("hh:mm t");
                linesa.Add(SchTrip.FormatCSVField(pullOutTime));
                linesa.Add(SchTrip.FormatCSVField(pullInTime));
                // A missing TotalMiles is written as 0, while missing odometer readings are
                // written as empty fields.
                linesa.Add(SchTrip.FormatCSVField((schRun.TotalMiles != null ? schRun.TotalMiles.Value : 0).ToString()));
                string odoBegin = (schRun.OdometerBegin != null ? schRun.OdometerBegin.Value.ToString() : string.Empty);
                string odoEnd = (schRun.OdometerEnd != null ? schRun.OdometerEnd.Value.ToString() : string.Empty);
                linesa.Add(SchTrip.FormatCSVField(odoBegin));
                linesa.Add(SchTrip.FormatCSVField(odoEnd));
                StringBuilder sb1 = new StringBuilder();
                sb1.Append(String.Join(",", linesa.ToArray()));
                sb1.Append("\r\n");
                excelData += sb1.ToString();
            }

            return excelData;

        }

        private void checkBoxIncludeCanceled_Checked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        private void checkBoxIncludeCanceled_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        /// <summary>
        /// The options are tested in priority order. "Only dry run" overrides everything; otherwise
        /// "only canceled" returns canceled trips plus dry runs when include-dry-run is checked.
        /// Otherwise the three include checkboxes each lift one exclusion. For example, with no
        /// boxes checked, a canceled trip, a trip with a null TripRun and a dry-run trip are all
        /// dropped.
        /// </summary>
        List<SchTrip> GetTripsBasedOnOptions()
        {
            List<SchTrip> trips = null;

            if (checkBoxOnlyDryRun.IsChecked == true) //Gets checked first
            {
                trips = _allTripsGetSchDay.Where(x => x.IsDryRun == true).ToList();
            }
            else if (checkBoxOnlyCanceled.IsChecked == true)
            {
                trips = _allTripsGetSchDay.Where(x => (x.IsCanceled == true || (checkBoxIncludeDryRun.IsChecked.Value && x.IsDryRun))).ToList();
            }
            else
            {
                trips = _allTripsGetSchDay.Where(x =>
                        (checkBoxIncludeCanceled.IsChecked.Value || x.IsCanceled == false) &&
                        (checkBoxIncludeUnscheduled.IsChecked.Value || x.TripRun != null) &&
                        (checkBoxIncludeDryRun.IsChecked.Value || x.IsDryRun == false)
                       ).ToList();
            }
            return trips;
        }

        void UpdateGridInfo()
        {
            // Returns early while dataGridTripSheet is null, so checkbox events raised before the
            // grid exists do nothing.
            if (dataGridTripSheet == null) return;
            List<SchTrip> scheduledTrips = GetTripsBasedOnOptions();
            int numOfTrips = scheduledTrips.Count;

            // The grid is rebound to a new ListCollectionView on each call, so it always reflects
            // the current filter result.
            dataGridTripSheet.ItemsSource = new ListCollectionView(scheduledTrips);
            textBlockTripCount.Text = numOfTrips.ToString() + " trips";
            // When the user may see charge info, null charges and payments are skipped and the
            // totals are rounded with Decimal.Round, which rounds halves to even. For example,
            // charges of 12.345 and 7.5 give 19.845 and show as $19.84.
            if (!((App)Application.Current).User.HideChargeInfo)
            {
                decimal charges = scheduledTrips.Where(x => x.TripCharge != null).Sum(x => x.TripCharge.Value);
                decimal paid = scheduledTrips.Where(x => x.AmountPaid != null).Sum(x => x.AmountPaid.Value);
                textBlockTripCount.Text += " $" + Decimal.Round(charges,2).ToString() + " charges $" + Decimal.Round(paid,2).ToString() + " paid";
            }
        }

        private void checkBoxIncludeUnscheduled_Checked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        private void checkBoxIncludeUnscheduled_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateGridInfo();
        }

        /// <summary>
        /// Acts only when the column setup window closed with DialogResult true; false or null
        /// leaves the page untouched. On acceptance the page is disabled before the edited
        /// TripSheetDef taken from the window's DataContext is passed to TripSheetColDefTool.
        /// </summary>
        private void colSetupWindow_Closed(object sender, EventArgs e)
        {
            TripSheetColWindow w = (TripSheetColWindow)sender;
            if (w.DialogResult.HasValue)
            {
                if (w.DialogResult.Value)
                {
                    this.IsEnabled = false;
                    TripSheetColDefTool.UpdateTripSheetDef((SVModel.TripSheetDef)w.DataContext);
                }
            }
        }
        /// <summary>
        /// ClearResults runs before the selected employee is marked. If SelectedItem is null or is
        /// not an EmployeeSelect, the resulting exception is swallowed, so the results are still
        /// cleared but nothing is marked.
        /// </summary>
        private void cboEmployee_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ClearResults();
                ((EmployeeSelect)cboEmployee.SelectedItem).Selected = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The panel is cleared before the new page is built, so if GetTripSheetTestPage throws,
        /// the exception is swallowed and the preview stays empty.
        /// </summary>
        void RefreshTripSheetPreview()
        {
            try
            {
                stackPanelScrollPreview.Children.Clear();
                stackPanelScrollPreview.Children.Add(GetTripSheetTestPage());
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same pattern as the trip sheet preview: any exception from GetBillingSheetTestPage is
        /// swallowed after the old content has already been removed, leaving the billing preview
        /// empty.
        /// </summary>
        void RefreshBillingSheetPreview()
        {
            try
            {
                stackPanelScrollBillingPreview.Children.Clear();
                stackPanelScrollBillingPreview.Children.Add(GetBillingSheetTestPage());
            }
            catch
            {
            }
        }
    }
}
