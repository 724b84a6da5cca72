using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.Tools.LogisticareAPI;
using CymeVel.Utils;
using Microsoft.Win32;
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
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        #region Private Functions

        #region Logisticare

        /// <summary>
        /// Submits logistiCare trips for payment.
        /// </summary>
        private async void SubmitLogisticareTripsNew()
        {
            this.Cursor = Cursors.Wait;

            // Only trips whose TripGUID is in _completedTripGUIDList are submitted. Other loaded
            // trips are left out, and a GUID with no matching trip adds nothing here.
            List<NSchTrip> trips = _logisticareAPITrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();
            Dictionary<int, NEmployee> dictEmp = _dictEmp;
            // The completions are built first, then uploaded in a single call. The Use Arrive
            // checkbox is read at this point, so it decides whether arrive or perform times go
            // into the completions.
            string rtn = await LogisticareAPITool.UploadCompletedTrips(
                     await LogisticareAPITool.CreateTripCompletions(trips, dictEmp, checkBoxUseArrive.IsChecked == true)
                     );

            // The wait cursor is reset before any message box appears, whatever the upload
            // returned.
            this.Cursor = Cursors.Arrow;
            // A non-empty return string counts as a failed upload and is shown as is. Billing
            // history is saved only when the string is null or empty.
            if (!string.IsNullOrEmpty(rtn))
            {
                MessageBox.Show(rtn, "Upload Result");
            }
            else
            {
                // save billing history records
                ObservableCollection<TripBillingHistory> list = new ObservableCollection<TripBillingHistory>();
                // One history record is written for every GUID in _completedTripGUIDList. This
                // includes GUIDs that matched no trip in _logisticareAPITrips.
                foreach (Guid billedTripGUID in _completedTripGUIDList)
                {
                    // A GUID with no matching trip gives rt == null and is recorded with an amount
                    // of 0. A trip with a null TripCharge is also recorded as 0.
                    NSchTrip rt = _logisticareAPITrips.Where(x => x.TripGUID == billedTripGUID).FirstOrDefault();

                    list.Add(new TripBillingHistory()
                    {
                        Amount = rt == null ? 0M : rt.TripCharge ?? 0M,
                        CreDateTime = DateTime.Now,
                        Note = "Logisticare ATMS Submitted",
                        TripGUID = billedTripGUID,
                        Type = TripBillingHistory.BillingHistoryType.ATMS_Submitted
                    });
                }
                // The history save runs asynchronously. Its outcome is reported by
                // CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted, not here.
                ReportingServiceClient proxy = ((App)App.Current).GetReportServiceClient();
                // The completed handler must be attached before the async call starts, or its
                // result would not be handled.
                proxy.SaveTripBillingHistoryCompleted += CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted;
                proxy.SaveTripBillingHistoryAsync(((App)App.Current).WCFToken, ((App)App.Current).User.SVClientId, list, ((App)App.Current).User.Email);
            }
        }

        /// <summary>
        /// Handles the SaveTripBillingHistoryCompleted event of the CreateBillingHistoryProxy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ReportService.SaveTripBillingHistoryCompletedEventArgs"/> instance containing the event data.</param>
        void CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted(object sender, ReportService.SaveTripBillingHistoryCompletedEventArgs e)
        {
            // This handler runs only after the broker upload has already succeeded. A false result
            // therefore means the trips were submitted but their history rows were not stored.
            if (e.Result)
                MessageBox.Show("Upload successfull!", "Upload Result");
            else
                MessageBox.Show("Upload to Logisticare succeeded but saving the billing history had the following error:" + Environment.NewLine + Environment.NewLine + e.errorMsg, "Upload Result");
        }

        /// <summary>
        /// Handles the OnLoginCancel event of the llucSubmitTrips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void LlucSubmitTrips_OnLoginCancel(object sender)
        {
            // Cancelling the login only swaps the visible grids back and submits nothing.
            gridMain.Visibility = Visibility.Visible;
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handles the OnLoginSuccess event of the llucSubmitTrips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void LlucSubmitTrips_OnLoginSuccess(object sender)
        {
            // The main grid is shown again before the submission starts, because the submission
            // runs asynchronously and reports through message boxes.
            gridMain.Visibility = Visibility.Visible;
            gridLogisticareLogin.Visibility = Visibility.Collapsed;

            // call the webservice
            SubmitLogisticareTripsNew();
        }

        /// <summary>
        /// Handles the LogisticareAPISubmitTripsForPaymentCompleted event of the submitTripsProxy control.
        /// </summary>
        private void submitTripsProxy_LogisticareAPISubmitTripsForPaymentCompleted(object sender, SVServiceReference.LogisticareAPISubmitTripsForPaymentCompletedEventArgs e)
        {
            // The cursor is reset first, so it is restored even if reading the result throws.
            this.Cursor = Cursors.Arrow;
            try
            {
                // An error is shown only when there is no result and errorString is set. A null
                // result with no error string is still reported as success, with "(unknown)" in
                // place of the count.
                if (e.Result == null && !string.IsNullOrEmpty(e.errorString))
                    MessageBox.Show(e.errorString);
                else
                    MessageBox.Show(((e.Result != null) ? e.Result.Count.ToString() + " " : "(unknown) ") + "Trip completions submitted successfully.");
            }
            catch (Exception excp)
            {
                // Exceptions thrown while reading the event args, for example from e.Result when
                // the call faulted, end up here as a message.
                MessageBox.Show(excp.Message);
            }
        }

        /// <summary>
        /// Handles the SETransAPISubmitTripsForPaymentCompleted event of the submitTripsProxy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SVServiceReference.SETransAPISubmitTripsForPaymentCompletedEventArgs"/> instance containing the event data.</param>
        private void submitTripsProxy_SETransAPISubmitTripsForPaymentCompleted(object sender, SVServiceReference.SETransAPISubmitTripsForPaymentCompletedEventArgs e)
        {
            // The cursor is reset before the result is read, so it is restored even if reading
            // e.errorString throws.
            this.Cursor = Cursors.Arrow;
            try
            {
                // A non-empty errorString is the only failure signal checked here.
                if (!string.IsNullOrEmpty(e.errorString))
                    MessageBox.Show(e.errorString);
                else
                    MessageBox.Show("Trip completions submitted successfully.");
            }
            catch { }
        }


        /// <summary>
		/// Handles the Click event of the BtnExcelExportTripSheet control.
		/// </summary>
        private void btnExcelExportTripSheet_Click_1(object sender, RoutedEventArgs e)
        {
            // get file to export to
            SaveFileDialog sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            // exportOK becomes true only after the file is written. The success message depends on
            // it, so a cancelled dialog or a write error never shows "created".
            bool exportOK = false;

            if (sfd.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                // The CSV text is built in full before the file is opened, so a failure while
                // building it leaves no partly written file.
                string exportString = ExportLogisticareAPITrips();

                Cursor = Cursors.Arrow;
                try
                {
                    // OpenFile creates or overwrites the file the user chose in the dialog.
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(exportString);
                            // Closing the StreamWriter also closes the underlying stream. The
                            // later s.Close() then has nothing left to do.
                            sw.Close();
                        }
                        s.Close();
                        exportOK = true;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }

            if (exportOK)
                MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
        }

        /// <summary>
        /// Exports the trip sheet.
        /// </summary>
        /// <returns></returns>
        private string ExportLogisticareAPITrips()
        {
            // The result is a header line followed by one CRLF-terminated line per grid row. It
            // has no trailing blank line.
            StringBuilder builder = new StringBuilder();
            builder.Append(LogisticareAPITrip.ReportHeader());
            builder.Append("\r\n");

            // The foreach casts every item in the grid's ItemsSource to LogisticareAPITrip. The
            // source must therefore hold only that type.
            foreach (LogisticareAPITrip line in this.dataGridLogisticareEDITrips.ItemsSource)
            {
                builder.Append(line.ReportRow());
                builder.Append("\r\n");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Handles the Checked event of the checkBoxJustPerformed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void checkBoxJustPerformed_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The summary is recomputed on both Checked and Unchecked, so it always matches the
            // checkbox state.
            UpdateLogisticareSubmissionSummary();
        }

        /// <summary>
        /// Handles the Unchecked event of the checkBoxJustPerformed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void checkBoxJustPerformed_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateLogisticareSubmissionSummary();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the dataGridTripSheet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dataGridTripSheet_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }


        /// <summary>
        /// Handles the SelectionChanged event of the dataGridLogisticareEDITrips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dataGridLogisticareEDITrips_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        #region lock back-end in checkbox-grid

        private void logisticareDropoffEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void logisticarePickupEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void logisticareTrip_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Hanldes the OnTotalPaidChange event of the LogisticareChargeControl control.
        /// </summary>
        /// <param name="chargeControl">The LogisticareChargeControl.</param>
        private void logisticareChargeControl_OnTotalPaidChange(object chargeControl)
        {
        }

        /// <summary>
        /// Hanldes the OnTotalChargeChange event of the LogisticareChargeControl control.
        /// </summary>
        /// <param name="chargeControl">The LogisticareChargeControl.</param>
        private void logisticareChargeControl_OnTotalChargeChange(object chargeControl)
        {
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the btnSaveChargeChangesLogisticare control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSaveChargeChangesLogisticare_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #endregion
        #region Public Property
        public ObservableCollection<Vehicle> _vehicleList { get; set; }
        public ObservableCollection<NEmployee> _employeeList { get; set; }

        public int _logisticareTripsWithSignature { get; set; }
        public int _logisticareSignaturesUpdated { get; set; }
        #endregion

        #region Funding Source


        /// <summary>
        /// Handles the Click event of the btnFundingSourceHistory control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnFundingSourceHistory_Click(object sender, RoutedEventArgs e)
        {
            // Each row's button has that row's FundingSource as its DataContext. Rows with no data
            // context are ignored.
            FundingSource fs = (FundingSource)((Button)sender).DataContext;

            if (fs != null)
            {
                ChangesChildWindow ccw = new ChangesChildWindow();
                ccw.HeaderText = "Funding Source Name: " + fs.Name;
                // The change history is looked up by the pair of FundingSourceId and the
                // FundingSource table.
                ccw.ObjectId = fs.FundingSourceId;
                ccw.Table = ChangeLog.ETableName.FundingSource;
                ccw.ShowDialog();
            }
        }


        /// <summary>
        /// Handles the Checked event of the checkBoxShowExpired control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void checkBoxShowExpired_Checked(object sender, RoutedEventArgs e)
        {
            // Checking or unchecking Show Expired both rebind the billing item grid, so the grid
            // always matches the checkbox.
            BindFundingSourceBillingItemGrid();
        }

        /// <summary>
        /// Handles the Unchecked event of the checkBoxShowExpired control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void checkBoxShowExpired_Unchecked(object sender, RoutedEventArgs e)
        {
            BindFundingSourceBillingItemGrid();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the dgFundingSources control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dgFundingSources_SelectionChanged_1(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }

        #region Other Charges

        /// <summary>
        /// Handles the Click event of the buttonUpdateRunCharges control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonUpdateRunCharges_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            // Access is denied when "Funding Sources" appears in _unEditableLinks, compared
            // without regard to case. The same check guards the billing item sync below.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to update run charges.");
                return;
            }

            UpdateChargePopupWindow ucw = new UpdateChargePopupWindow();
            // No funding source is passed to the popup.
            ucw.FundingSource = null;
            // The run charge update is started from the Closed handler, which reads the dialog's
            // result and dates after the window closes.
            ucw.Closed += updRunChargesWindow_Closed;
            ucw.ShowDialog();
        }

        /// <summary>
        /// Handles the Closed event of the updRunChargesWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void updRunChargesWindow_Closed(object sender, EventArgs e)
        {
            // The sender is always the UpdateChargePopupWindow that was opened in
            // buttonUpdateRunCharges_Click.
            UpdateChargePopupWindow ucw = (UpdateChargePopupWindow)sender;
            // Closing the popup any way other than with a true DialogResult starts nothing.
            if (ucw.DialogResult == true)
            {
                //call update
                ReportingServiceClient proxy = ((App)App.Current).GetReportServiceClient();
                proxy.UpdateRunChargesCompleted += updateRunChargesProxy_UpdateRunChargesCompleted;
                // The dates are sent as short date strings formatted in the current culture. The
                // service starts a background task, so completion only means the task was queued.
                proxy.UpdateRunChargesAsync(((App)App.Current).User.SVClientId, ucw.FromDate.ToShortDateString(), ucw.ToDate.ToShortDateString(), ((App)App.Current).User.Email); //Set this background task running
                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Handles the UpdateRunChargesCompleted event of the updateRunChargesProxy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
        private void updateRunChargesProxy_UpdateRunChargesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The completed event fires for a finished call even when it failed, since the error
            // in e is not checked. The message only says that the task was submitted.
            this.Cursor = Cursors.Arrow;
            MessageBox.Show("Run Charge Update task has been submitted!");
        }

        /// <summary>
        /// Handles the Click event of the btnHistoryFundingSourceBillingItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHistoryFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the FundingSourceBillingItem of its row. Its Description
            // becomes the header of the change window.
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)((Button)sender).DataContext;

            ChangesChildWindow ccw = new ChangesChildWindow();
            ccw.HeaderText = fsbi.Description;
            ccw.ObjectId = fsbi.FundingSourceBillingItemId;
            ccw.Table = ChangeLog.ETableName.FundingSourceBillingItem;
            ccw.ShowDialog();
        }

        #endregion
        #endregion

        #region EDI

        /// <summary>
        /// Handles the Checked event of the radioPayors control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void radioPayors_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Checked and Unchecked both rebind, so the funding source grid follows the radio
            // button in either direction.
            BindFundingSourceGrid();
        }

        /// <summary>
        /// Handles the Unchecked event of the radioPayors control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void radioPayors_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            BindFundingSourceGrid();
        }

        /// <summary>
        /// Handles the Click event of the BtnExcelExportBillingItemsList control.
        /// </summary>
        private void btnExcelExportBillingItemsList_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An empty grid is rejected before the save dialog opens, so no empty file is created.
            if (!dgFundingSourceBillingItems.HasItems)
            {
                MessageBox.Show("No billing items available to export in current funding source.", "Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // get file to export to
            SaveFileDialog sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            bool exportOK = false;

            if (sfd.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                // The CSV text is built before the file is opened, and the cursor is restored
                // before writing.
                string exportString = ExportFundintSourceBillingItemsPerTripDataGrid();

                Cursor = Cursors.Arrow;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(exportString);
                            sw.Close();
                        }
                        s.Close();
                        exportOK = true;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }

            if (exportOK)
                MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
        }

        /// <summary>
        /// Exports the funding source billing items as csv.
        /// </summary>
        /// <returns></returns>
        public string ExportFundintSourceBillingItemsPerTripDataGrid()
        {
            // create content
            StringBuilder builder = new StringBuilder();
            // There are 13 quoted header columns. Each row below writes 13 quoted fields in the
            // same order, so a column added here needs a matching field in the row.
            builder.Append("\"Description\",\"Space Type\", \"Rate\",\"Per\",\"Is Default\",\"Procedure Code\",\"Min Charge\",\"Max Charge\",\"(>) Min Qty\",\"(<=) Max Qty\",\"Free Qty\",\"From Date\",\"To Date\"");
            builder.Append("\r\n");

            // The foreach casts every item in the grid's ItemsSource to FundingSourceBillingItem.
            foreach (FundingSourceBillingItem item in dgFundingSourceBillingItems.ItemsSource)
            {
                // Every field is wrapped in double quotes, so commas inside values or in formatted
                // currency stay within one column.
                builder.Append("\"");
                // Null or empty text fields are written as an empty quoted field "".
                builder.Append(string.IsNullOrEmpty(item.Description) ? string.Empty : item.Description);
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.SpaceType) ? string.Empty : item.SpaceType);
                builder.Append("\",\"");
                // "C" formats using the current culture's currency. For example, 12.5 becomes
                // "$12.50" under en-US.
                builder.Append(item.Rate.ToString("C"));
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.Unit) ? string.Empty : item.Unit);
                builder.Append("\",\"");
                builder.Append(item.IsDefault.ToString());
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.ProcedureCode) ? string.Empty : item.ProcedureCode);
                builder.Append("\",\"");
                // A null MinCharge or MaxCharge is written as an empty field, not as 0.
                builder.Append(item.MinCharge.HasValue ? item.MinCharge.Value.ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.MaxCharge.HasValue ? item.MaxCharge.Value.ToString("C") : string.Empty);
                builder.Append("\",\"");
                // The quantity values are cast to double and written with the currency format. For
                // example, a MinQty of 3 becomes "$3.00" under en-US. A null quantity is written
                // as empty.
                builder.Append(item.MinQty.HasValue ? ((double)item.MinQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.MaxQty.HasValue ? ((double)item.MaxQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.FreeQty.HasValue ? ((double)item.FreeQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                // The dates use the current culture's short date format, so files exported on
                // machines with different settings can differ.
                builder.Append(item.FromDate.ToShortDateString());
                builder.Append("\",\"");
                builder.Append(item.ToDate.ToShortDateString());
                builder.Append("\"");
                builder.Append("\r\n");
            }
            // The text ends with an extra blank line after the last row.
            builder.Append("\r\n");

            return builder.ToString();
        }

        /// <summary>
        /// Handles the Click event of the btnExcelExportCalendarTrips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnExcelExportCalendarTrips_Click(object sender, RoutedEventArgs e)
        {
            // An empty trip grid is rejected before the save dialog opens.
            if (!dgFundingSourceTrips.HasItems)
            {
                MessageBox.Show("No calendar trips available to export in current funding source.", "Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // get file to export to
            SaveFileDialog sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;
                ExportDataGrid eDg = new ExportDataGrid();
                // The headers come from the grid's own columns. The formats from
                // GetCalendarTripElementNames are then matched to those columns.
                List<string> src1 = eDg.CreateHeaders(dgFundingSourceTrips);
                Dictionary<string, Constants.StringFormat> dct = GetCalendarTripElementNames();
                eDg.SetColumnData(dct, src1);
                // The export is built before the file is opened. The text is read back from
                // ExportedData when writing.
                eDg.Export(dgFundingSourceTrips, true);



                Cursor = Cursors.Arrow;
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(eDg.ExportedData);
                            sw.Close();
                        }
                        s.Close();
                        // The success message is shown only when no write exception occurred.
                        MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        private Dictionary<string, Constants.StringFormat> GetCalendarTripElementNames()
        {
            // The keys are property paths on each trip row, dotted for nested objects. The values
            // choose how each one is formatted: as a date, a time, a number with set precision, or
            // unchanged.
            Dictionary<string, Constants.StringFormat> dctRtn =
                new Dictionary<string, Constants.StringFormat>()
                {
                    {"FromDate",Constants.StringFormat.DateFormat},
                    {"ToDate",Constants.StringFormat.DateFormat},
                    {"PickupEvent.NoSoonerThan",Constants.StringFormat.TimeFormat},
                    {"DropoffEvent.NoLaterThan",Constants.StringFormat.TimeFormat},
                    {"TripCustomer.NameSummary",Constants.StringFormat.None},
                    {"PickupEvent.EventLocation.AddressSummary",Constants.StringFormat.None},
                    {"DropoffEvent.EventLocation.AddressSummary",Constants.StringFormat.None},
                    {"PickupEvent.SpaceType",Constants.StringFormat.None},
                    {"PickupEvent.Comment",Constants.StringFormat.None},
                    {"DropoffEvent.Comment",Constants.StringFormat.None},
                    {"TheTripType",Constants.StringFormat.None},
                    {"PickupEvent.EventName",Constants.StringFormat.None},
                    {"DropoffEvent.EventName",Constants.StringFormat.None},
                    {"PickupEvent.Phone",Constants.StringFormat.None},
                    {"DropoffEvent.Phone",Constants.StringFormat.None},
                    {"PickupEvent.ServiceId",Constants.StringFormat.None},
                    {"AuthorizationNumber",Constants.StringFormat.None},
                    {"FundingSource.Name",Constants.StringFormat.None},
                    {"DisplayDistance",Constants.StringFormat.NumberPrecision},
                    {"RunName",Constants.StringFormat.None},
                    {"Other",Constants.StringFormat.None},
                };

            return dctRtn;
        }
        #endregion

        private void checkBoxUseArrive_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked both refresh the UI, so the column headers always match the
            // checkbox.
            UpdateTimeSettingUI();
        }

        private void checkBoxUseArrive_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTimeSettingUI();
        }


        private void UpdateTimeSettingUI()
        {
            try
            {
                // The headers show whether arrive or perform times are in use. The same checkbox
                // also decides which times SubmitLogisticareTripsNew sends.
                dataGridLogisticareEDITrips_ColDropoffTime.Header = checkBoxUseArrive.IsChecked == true ? "Dropoff Arrive" : "Dropoff Perform";
                dataGridLogisticareEDITrips_ColPickupTime.Header = checkBoxUseArrive.IsChecked == true ? "Pickup Arrive" : "Pickup Perform";
                // The trip grid is cleared because rows loaded under the other time setting no
                // longer match the headers. They must be loaded again.
                dataGridLogisticareEDITrips.ItemsSource = null;
            }
            catch { }
        }

        private async void BtnSaveLocal_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is submitted unless the request passes validation.
            if (!ValidateSubmissionRequest())
            {
                return;
            }

            // Passes true to SubmitTrips.
            await SubmitTrips(true);
        }

        #region funding source billung items

        #region sync funding source

        /// <summary>
        /// Handles the Click event of the btnCopyFundingSourceBillingItems control.
        /// </summary>
        private void btnCopyFundingSourceBillingItems_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to sync Calendar Charges.");
                return;
            }

            // The sync window is modal, and its outcome is not read here.
            CopyFSBillingItemWindow copyFSBItemWindow = new CopyFSBillingItemWindow();
            copyFSBItemWindow.ShowDialog();
        }
        #endregion

        #region excel export

        private void BtnFundingSourceExcelExport_Click(object sender, RoutedEventArgs e)
        {
            // get file to export to
            SaveFileDialog sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (sfd.ShowDialog() == true)
            {
                try
                {
                    using (Stream s = sfd.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            // The CSV is built inside the try block, so a failure while building
                            // it is shown as a message like a write error.
                            sw.Write(GetFundingSourceExcelFileContents());
                            sw.Close();
                        }
                        s.Close();
                        MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        private string GetFundingSourceExcelFileContents()
        {
            // The grid's ItemsSource is cast to List<FundingSource>, so it must be bound to that
            // exact list type.
            List<FundingSource> data = (List<FundingSource>)dgFundingSources.ItemsSource;
            StringBuilder sb = new StringBuilder();

            List<string> headerColumnNames = new List<string>();
            headerColumnNames.Add("Funding Source Id");
            headerColumnNames.Add("Name");
            headerColumnNames.Add("Account Number");
            headerColumnNames.Add("Address Summary");
            headerColumnNames.Add("Phone");
            headerColumnNames.Add("Fax");
            headerColumnNames.Add("Email");
            headerColumnNames.Add("Contact First Name");
            headerColumnNames.Add("Contact Last Name");
            headerColumnNames.Add("Requires Signature Pickup");
            headerColumnNames.Add("Require Signature Dropoff");
            headerColumnNames.Add("Require Driver Signature Pickup");
            headerColumnNames.Add("Require Driver Signature Dropoff");
            headerColumnNames.Add("Requires Odometer");
            headerColumnNames.Add("Import Return Trip Do Not Allow Will Call");
            headerColumnNames.Add("Disable Smartphone Display");
            headerColumnNames.Add("Default POS");
            headerColumnNames.Add("Default Procedure Code");
            headerColumnNames.Add("EDI Include UMPI");
            headerColumnNames.Add("EDI OneLine Per Trip");
            headerColumnNames.Add("EDI Exclude Hospital To Date");
            headerColumnNames.Add("EDI Exclude Ambulance Info");
            headerColumnNames.Add("Delete Charges Upon Driver Cancel");
            headerColumnNames.Add("EDI Clearing House Id");
            headerColumnNames.Add("EDI Known As Name");
            headerColumnNames.Add("EDI Org Name");
            headerColumnNames.Add("EDI Payer Name");
            headerColumnNames.Add("EDI Qualifier");
            headerColumnNames.Add("EDI Provider Payer Id");
            headerColumnNames.Add("Allow Dupe Auth Per Funding Source");
            headerColumnNames.Add("ATMS API Key");
            headerColumnNames.Add("ATMS User Name");
            headerColumnNames.Add("ATMS State Abbr");
            headerColumnNames.Add("Passenger Agreement");
            headerColumnNames.Add("Use Logisticare New Api");
            headerColumnNames.Add("Import Return Trip Time Offset From Appt");
            headerColumnNames.Add("Import Pickup Time Offset");
            headerColumnNames.Add("Comment");
            headerColumnNames.Add("Address");
            headerColumnNames.Add("Address1");
            headerColumnNames.Add("City");
            headerColumnNames.Add("State");
            headerColumnNames.Add("Zip");
            headerColumnNames.Add("Brokerage");
            headerColumnNames.Add("Is Payee");
            headerColumnNames.Add("Short Name");
            headerColumnNames.Add("Mailing Address Name");
            headerColumnNames.Add("Mailing Address Attn");
            headerColumnNames.Add("Inactive");
            headerColumnNames.Add("Use Secondary Tax Id");
            headerColumnNames.Add("Copy Client Code To Auth");
            headerColumnNames.Add("Show Driver Charges");
            headerColumnNames.Add("Dist Charge Calc Mode");
            headerColumnNames.Add("Require Authorization");
            headerColumnNames.Add("Import Calc Pickup Time");

            // There are 55 header columns. Each row must add exactly 55 values in the same order,
            // or the columns shift.
            sb.Append(string.Join(",", headerColumnNames.ToArray())).Append("\r\n");
            foreach (var obj in data)
            {
                List<string> dataRow = new List<string>();
                // Free-text fields go through SchTrip.FormatCSVField. Numbers and booleans are
                // written with plain ToString().
                dataRow.Add(obj.FundingSourceId.ToString());  // Funding Source Id			
                dataRow.Add(SchTrip.FormatCSVField(obj.Name));  // Name						
                dataRow.Add(SchTrip.FormatCSVField(obj.AccountNumber));  // Account Number			
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressSummary));  // Address Summary		
                dataRow.Add(SchTrip.FormatCSVField(obj.Phone));  // Phone						
                dataRow.Add(SchTrip.FormatCSVField(obj.Fax));  // Fax							
                dataRow.Add(SchTrip.FormatCSVField(obj.Email));  // Email						
                dataRow.Add(SchTrip.FormatCSVField(obj.Contact1FirstName));  // Contact First Name		
                dataRow.Add(SchTrip.FormatCSVField(obj.Contact1LastName));  // Contact Last Name		
                dataRow.Add(obj.RequiresSignature.ToString());  // Requires Signature Pickup		
                dataRow.Add(obj.RequireSignatureDropoff.ToString());  // Require Signature Dropoff
                dataRow.Add(obj.RequireDriverSignature.ToString());  // Require Driver Signature Pickup
                dataRow.Add(obj.RequireDriverSignatureDropoff.ToString());  // Require Driver Signature Dropoff
                dataRow.Add(obj.RequiresOdometer.ToString());  // Requires Odometer
                dataRow.Add(obj.ImportReturnTripDoNotAllowWillCall.ToString());  // Import Return Trip Do Not Allow Will Call
                dataRow.Add(obj.DisableSmartphoneDisplay.ToString());  // Disable Smartphone Display
                dataRow.Add(SchTrip.FormatCSVField(obj.DefaultPOS));  // Default POS
                dataRow.Add(SchTrip.FormatCSVField(obj.DefaultProcedureCode));  // Default Procedure Code
                dataRow.Add(obj.EDIIncludeUMPI.ToString());  // EDI Include UMPI
                dataRow.Add(obj.EDIOneLinePerTrip.ToString());  // EDI OneLine Per Trip
                dataRow.Add(obj.EDIExcludeHospitalToDate.ToString());  // EDI Exclude Hospital To Date
                dataRow.Add(obj.EDIExcludeAmbulanceInfo.ToString());  // EDI Exclude Ambulance Info
                dataRow.Add(obj.DeleteChargesUponDriverCancel.ToString());  // Delete Charges Upon Driver Cancel
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIClearingHouseId));  // EDI Clearing House Id
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIKnownAsName));  // EDI Known As Name
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIOrgName));  // EDI Org Name
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIPayerName));  // EDI Payer Name
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIQualifier));  // EDI Qualifier
                dataRow.Add(SchTrip.FormatCSVField(obj.EDIProviderPayerId));  // EDI Provider Payer Id
                dataRow.Add(obj.AllowDupeAuthPerFundingSource.ToString());  // Allow Dupe Auth Per Funding Source
                dataRow.Add(SchTrip.FormatCSVField(obj.ATMSAPIKey));  // ATMS API Key
                dataRow.Add(SchTrip.FormatCSVField(obj.ATMSUserName));  // ATMS User Name
                dataRow.Add(SchTrip.FormatCSVField(obj.ATMSStateAbbr));  // ATMS State Abbr
                dataRow.Add(SchTrip.FormatCSVField(obj.PassengerAgreement));  // Passenger Agreement				
                // UseATMSNewApi is written as a label: 0 is "Legacy", 1 is "ATMS 3.x", and 2 is
                // "Circulation". Any other value keeps the default "Legacy".
                string atmsApi = "Legacy";
                switch (obj.UseATMSNewApi)
                {
                    case 0:
                        atmsApi = "Legacy";
                        break;

                    case 1:
                        atmsApi = "ATMS 3.x";
                        break;

                    case 2:
                        atmsApi = "Circulation";
                        break;

                    default:
                        break;
                }
                dataRow.Add(atmsApi); // Use ATMS New Api				
                // A null return trip offset is written as an empty field.
                dataRow.Add(obj.ImportReturnTripTimeOffsetFromAppt.HasValue ? obj.ImportReturnTripTimeOffsetFromAppt.Value.ToString() : String.Empty);  // Import Return Trip Time Offset From Appt
                dataRow.Add(obj.ImportPickupTimeOffset.ToString());  // Import Pickup Time Offset
                dataRow.Add(SchTrip.FormatCSVField(obj.Comment));  // Comment
                // AddressLocation is dereferenced directly, so every funding source in the list
                // must have one.
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressLocation.Address));  // Address
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressLocation.Address1));  // Address1
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressLocation.City));  // City
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressLocation.State));  // State
                dataRow.Add(SchTrip.FormatCSVField(obj.AddressLocation.Zip));  // Zip
                dataRow.Add(SchTrip.FormatCSVField(obj.Brokerage));  // Brokerage				
                dataRow.Add(obj.IsPayee.ToString());  // Is Payee
                dataRow.Add(SchTrip.FormatCSVField(obj.ShortName));  // Short Name
                dataRow.Add(SchTrip.FormatCSVField(obj.MailingAddressName));  // Mailing Address Name
                dataRow.Add(SchTrip.FormatCSVField(obj.MailingAddressAttn));  // Mailing Address Attn
                dataRow.Add(obj.Inactive.ToString());  // Inactive
                dataRow.Add(obj.UseSecondaryTaxId.ToString());  // Use Secondary Tax Id
                dataRow.Add(obj.CopyClientCodeToAuth.ToString());  // Copy Client Code To Auth
                dataRow.Add(obj.ShowDriverCharges.ToString());  // Show Driver Charges
                dataRow.Add(obj.DistChargeCalcMode.ToString());  // Dist Charge Calc Mode
                dataRow.Add(obj.RequireAuthorization.ToString());  // Require Authorization
                dataRow.Add(obj.ImportCalcPickupTime.ToString());  // Import Calc Pickup Time

                // Rows end with CRLF, the same as the header. No blank line follows the last row.
                sb.Append(string.Join(",", dataRow.ToArray())).Append("\r\n");
            }
            return sb.ToString();
        }
        #endregion


        #endregion
    }
}
