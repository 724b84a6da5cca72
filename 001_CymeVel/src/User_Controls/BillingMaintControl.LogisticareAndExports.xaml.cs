/*
 * Handles billing-screen actions: sending completed trips to an external trip API, writing CSV
 * exports, and opening change-history and charge popups. Trip submission starts when the login
 * panel reports success. It builds completions from the loaded trips whose GUIDs are in
 * _completedTripGUIDList, uploads them, and on success saves one billing-history row per GUID
 * through the report service, whose completion handler shows the final message. Every export
 * follows the same pattern: pick a file with SaveFileDialog, build the text from a grid's
 * ItemsSource, then write it. Funding-source actions check _unEditableLinks first, and the toggle
 * handlers only rebind grids or refresh headers.
 */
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
		/// Filters _logisticareAPITrips to the trips whose TripGUID is in _completedTripGUIDList,
		/// turns them into completions, and uploads them. A non-empty string returned by the upload
		/// is treated as an error message and shown as is. An empty or null result counts as
		/// success and leads to the billing-history save.
		/// </summary>
		private async void SubmitLogisticareTripsNew()
		{
			// The wait cursor covers both awaits and is reset only after the upload returns. The
			// billing-history save that follows runs without it.
			this.Cursor = System.Windows.Input.Cursors.Wait;
			// The inner await runs first and builds the completion objects from the filtered
			// trips, _dictEmp and the use-arrive checkbox. The outer await uploads them.
			// GetValueOrDefault turns an indeterminate checkbox (null) into false.
			string result = await LogisticareAPITool.UploadCompletedTrips(
				await LogisticareAPITool.CreateTripCompletions(this._logisticareAPITrips.Where(x => this._completedTripGUIDList.Contains(x.TripGUID)).ToList(),
				this._dictEmp, checkBoxUseArrive.IsChecked.GetValueOrDefault()));
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			// Success is signalled by an empty result, so any text at all, even a warning, skips
			// the history save.
			if (!String.IsNullOrEmpty(result))
			{
				System.Windows.MessageBox.Show(result, "Upload Result");
			}
			else
			{
				// One history row is built for each GUID in _completedTripGUIDList, not for each
				// matched trip. For example, with GUIDs A and B where only A is loaded with
				// TripCharge 25, A is recorded at 25 and B at 0. A loaded trip with a null
				// TripCharge also records 0.
				ObservableCollection<TripBillingHistory> tripHistoryList = new ObservableCollection<TripBillingHistory>();
				foreach (Guid billedTripGUID in this._completedTripGUIDList)
				{
					// FirstOrDefault returns null when no loaded trip has this GUID, and the
					// Amount expression above falls back to 0 in that case.
					NSchTrip schTripBilled = this._logisticareAPITrips.Where(x => x.TripGUID == billedTripGUID).FirstOrDefault();

					tripHistoryList.Add(new TripBillingHistory
					{
						Amount = new decimal?(schTripBilled == null ? 0m : schTripBilled.TripCharge.GetValueOrDefault()),
						CreDateTime = DateTime.Now,
						Note = "Logisticare ATMS Submitted",
						TripGUID = billedTripGUID,
						Type = TripBillingHistory.BillingHistoryType.Billed
					});
				}

				// The completion handler is attached before the async call starts, so the result
				// event has a subscriber when it is raised. The call passes the app's WCF token,
				// client id, the history list and the user's email.
				ReportingServiceClient logisticareCausedTripHistory = ((App)System.Windows.Application.Current).GetReportServiceClient();
				logisticareCausedTripHistory.SaveTripBillingHistoryCompleted += new EventHandler<SaveTripBillingHistoryCompletedEventArgs>(CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted);
				// This returns at once. The outcome arrives in
				// CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted, which reports both
				// the upload and the history save to the user.
				logisticareCausedTripHistory.SaveTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, tripHistoryList, ((App)System.Windows.Application.Current).User.Email);

			}

		}

        /// <summary>
        /// Handles the SaveTripBillingHistoryCompleted event of the CreateBillingHistoryProxy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ReportService.SaveTripBillingHistoryCompletedEventArgs"/> instance containing the event data.</param>
        void CreateBillingHistoryProxy_SaveTripBillingHistoryCompleted(object sender, ReportService.SaveTripBillingHistoryCompletedEventArgs e)
        {
            // The upload has already succeeded by the time this runs. A false Result means only
            // the history save failed, and errorMsg is shown under that explanation.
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
            // Cancelling brings the main grid back and hides the login panel without submitting
            // anything.
            gridMain.Visibility = Visibility.Visible;
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handles the OnLoginSuccess event of the llucSubmitTrips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void LlucSubmitTrips_OnLoginSuccess(object sender)
        {
            // The panels are switched back before submitting. Because the submit method is async
            // void, this handler returns before the upload finishes, and results come later as
            // message boxes.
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
            // The cursor is reset before the result is inspected, so it is restored even if the
            // try block below throws.
            this.Cursor = Cursors.Arrow;
            try
            {
                // An error is shown only when there is no Result and errorString has text.
                // Otherwise a success message is shown. With a Result of 3 items it reads "3 Trip
                // completions submitted successfully."; with a null Result and an empty
                // errorString it starts with "(unknown) ".
                if (e.Result == null && !string.IsNullOrEmpty(e.errorString))
                    MessageBox.Show(e.errorString);
                else
                    MessageBox.Show(((e.Result != null) ? e.Result.Count.ToString() + " " : "(unknown) ") + "Trip completions submitted successfully.");
            }
            catch (Exception excp)
            {
                // Any exception thrown while inspecting the event data or building the message is
                // shown as its message text.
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
            // Unlike the handler above, any non-empty errorString counts as failure here, whatever
            // else the event carries.
            this.Cursor = Cursors.Arrow;
            try
            {
                // Only errorString is checked. Exceptions in this block are swallowed, so the user
                // may see no message at all.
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
            // Set only after the file is fully written, so the success message is skipped when the
            // dialog is cancelled or writing fails.
            bool exportOK = false;

            // ShowDialog returns a nullable bool, and only an explicit true means the user chose a
            // file.
            if (sfd.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                // The CSV is built before the file is opened. This call is outside the try below,
                // so an exception here is not caught by it.
                string exportString = ExportLogisticareAPITrips();

                Cursor = Cursors.Arrow;
                try
                {
                    // OpenFile opens the file the user picked for writing. The StreamWriter writes
                    // with its default encoding.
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
                    // IO errors are shown and exportOK stays false, so the success message is not
                    // shown.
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
            // Builds the trip export as one header line and one row per item in
            // dataGridLogisticareEDITrips.ItemsSource, each ending in CRLF. The foreach casts
            // every item to the trip type, so another item type throws. A null ItemsSource, which
            // UpdateTimeSettingUI sets, throws as well.
            StringBuilder builder = new StringBuilder();
            // The header comes from the same trip type that supplies ReportRow, so the column
            // order is defined in one place.
            builder.Append(LogisticareAPITrip.ReportHeader());
            builder.Append("\r\n");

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
            // Checking and unchecking both rerun the same summary refresh, so the summary follows
            // the checkbox state either way.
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
            // The clicked button's DataContext is the funding-source row it sits in. A DataContext
            // of another type makes the cast throw, and a null one skips the popup.
            FundingSource fs = (FundingSource)((Button)sender).DataContext;

            if (fs != null)
            {
                // Opens the change log for this funding source as a modal window, keyed by its id
                // and the FundingSource table.
                ChangesChildWindow ccw = new ChangesChildWindow();
                ccw.HeaderText = "Funding Source Name: " + fs.Name;
                ccw.ObjectId = fs.FundingSourceId;
                ccw.Table = ChangeLog.ETableName.FundingSource;
                ccw.ShowDialog();
            }
        }


		/// <summary>
		/// Both checked and unchecked rebind the billing-item grid, so the grid matches the
		/// show-expired filter either way.
		/// </summary>
		private void checkBoxShowExpired_Checked(object sender, RoutedEventArgs e)
		{
			this.BindFundingSourceBillingItemGrid();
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

            // Access check: if "Funding Sources" appears in _unEditableLinks under any casing (for
            // example "funding sources"), the update is refused before any window opens.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to update run charges.");
                return;
            }

            // Closed is subscribed before ShowDialog, so updRunChargesWindow_Closed runs when the
            // modal popup closes.
            UpdateChargePopupWindow ucw = new UpdateChargePopupWindow();
            ucw.FundingSource = null;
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
            // The sender is the popup itself, and the update starts only when it closed with
            // DialogResult true, so Cancel or closing the window does nothing.
            UpdateChargePopupWindow ucw = (UpdateChargePopupWindow)sender;
            if (ucw.DialogResult == true)
            {
                //call update
                ReportingServiceClient proxy = App.Current.GetReportServiceClient();
                proxy.UpdateRunChargesCompleted += updateRunChargesProxy_UpdateRunChargesCompleted;
                // The dates go out as short date strings, which follow the current culture's
                // format. The call returns at once, and the wait cursor stays until the completion
                // handler resets it.
                proxy.UpdateRunChargesAsync(App.Current.User.SVClientId, ucw.FromDate.ToShortDateString(), ucw.ToDate.ToShortDateString(), App.Current.User.Email); //Set this background task running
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
            // Resets the cursor set when the update started. The message says only that the task
            // was submitted; the event data is not inspected.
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
            // Opens the change log for the billing item in the clicked row, using its description
            // as the header and its id with the FSBillingItem table.
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)((Button)sender).DataContext;

            ChangesChildWindow ccw = new ChangesChildWindow();
            ccw.HeaderText = fsbi.Description;
            ccw.ObjectId = fsbi.FundingSourceBillingItemId;
            ccw.Table = ChangeLog.ETableName.FSBillingItem;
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
            // Both radio states rebind the funding-source grid, so switching between payor views
            // always refreshes it.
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
            // Stops before the save dialog when the billing-item grid is empty, so no header-only
            // file is written.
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
            // Same flow as the trip-sheet export: success is reported only after the file is
            // written, and errors are shown instead.
            bool exportOK = false;

            if (sfd.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                // The CSV is built outside the try, so an exception while building it is not
                // caught there.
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
            // Header with 13 quoted columns, in the same order as the 13 fields appended for each
            // item below.
            builder.Append("\"Description\",\"Space Type\", \"Rate\",\"Per\",\"Is Default\",\"Procedure Code\",\"Min Charge\",\"Max Charge\",\"(>) Min Qty\",\"(<=) Max Qty\",\"Free Qty\",\"From Date\",\"To Date\"");
            builder.Append("\r\n");

            // Each field is wrapped in double quotes, and null or empty strings become empty
            // fields. The foreach casts every ItemsSource entry to FundingSourceBillingItem.
            foreach (FundingSourceBillingItem item in dgFundingSourceBillingItems.ItemsSource)
            {
                builder.Append("\"");
                builder.Append(string.IsNullOrEmpty(item.Description) ? string.Empty : item.Description);
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.SpaceType) ? string.Empty : item.SpaceType);
                builder.Append("\",\"");
                // Currency format follows the current culture. For example, a Rate of 12.5 gives
                // "$12.50" under en-US.
                builder.Append(item.Rate.ToString("C"));
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.Unit) ? string.Empty : item.Unit);
                builder.Append("\",\"");
                builder.Append(item.IsDefault.ToString());
                builder.Append("\",\"");
                builder.Append(string.IsNullOrEmpty(item.ProcedureCode) ? string.Empty : item.ProcedureCode);
                builder.Append("\",\"");
                // Missing min and max charges give empty quoted fields rather than a zero amount.
                builder.Append(item.MinCharge.HasValue ? item.MinCharge.Value.ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.MaxCharge.HasValue ? item.MaxCharge.Value.ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.MinQty.HasValue ? ((double)item.MinQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.MaxQty.HasValue ? ((double)item.MaxQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                builder.Append(item.FreeQty.HasValue ? ((double)item.FreeQty.Value).ToString("C") : string.Empty);
                builder.Append("\",\"");
                // Dates use the current culture's short date pattern, so the text depends on the
                // machine's regional settings.
                builder.Append(item.FromDate.ToShortDateString());
                builder.Append("\",\"");
                builder.Append(item.ToDate.ToShortDateString());
                builder.Append("\"");
                builder.Append("\r\n");
            }
            // Adds one more CRLF after the last row, so the file ends with an empty line.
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
            // Stops before the save dialog when the trips grid has no rows.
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
                // ExportDataGrid is used in a fixed order: CreateHeaders reads the grid's columns,
                // SetColumnData pairs them with the property paths and formats, Export builds the
                // text, and ExportedData is read after that.
                ExportDataGrid eDg = new ExportDataGrid();
                List<string> src1 = eDg.CreateHeaders(dgFundingSourceTrips);
                // Maps each grid column's property path to a display format, as listed in
                // GetCalendarTripElementNames.
                Dictionary<string, Constants.StringFormat> dct = GetCalendarTripElementNames();
                eDg.SetColumnData(dct, src1);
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
                        // The success message is inside the try after the write, so any IO error
                        // skips it and shows the exception instead.
                        MessageBox.Show("File '" + sfd.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, keyed by property path. Dotted keys reach nested
        /// objects, such as the pickup event's location address summary. Date fields use
        /// DateFormat, the pickup and dropoff time windows use TimeFormat, distance uses
        /// NumberPrecision, and all other fields use None.
        /// </summary>
        private Dictionary<string, Constants.StringFormat> GetCalendarTripElementNames()
        {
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

        /// <summary>
        /// Checking and unchecking both refresh the time columns, so their headers always match the
        /// checkbox.
        /// </summary>
        private void checkBoxUseArrive_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTimeSettingUI();
        }

        private void checkBoxUseArrive_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTimeSettingUI();
        }


        /// <summary>
        /// Renames the pickup and dropoff column headers to "Arrive" or "Perform" and clears the
        /// trips grid. Rows loaded under the other time setting are removed instead of being shown
        /// under the new headers. Any exception is swallowed.
        /// </summary>
        private void UpdateTimeSettingUI()
        {
            try
            {
                // Only an explicit true selects "Arrive", so an indeterminate (null) checkbox
                // shows "Perform".
                dataGridLogisticareEDITrips_ColDropoffTime.Header = checkBoxUseArrive.IsChecked == true ? "Dropoff Arrive" : "Dropoff Perform";
                dataGridLogisticareEDITrips_ColPickupTime.Header = checkBoxUseArrive.IsChecked == true ? "Pickup Arrive" : "Pickup Perform";
                dataGridLogisticareEDITrips.ItemsSource = null;
            }
            catch { }
        }

        /// <summary>
        /// Nothing is submitted unless ValidateSubmissionRequest passes. The awaited SubmitTrips
        /// call is given true.
        /// </summary>
        private async void BtnSaveLocal_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateSubmissionRequest())
            {
                return;
            }

            await SubmitTrips(true);
        }

        #region funding source billung items

        #region sync funding source

        /// <summary>
        /// Handles the Click event of the btnCopyFundingSourceBillingItems control.
        /// </summary>
        private void btnCopyFundingSourceBillingItems_Click(object sender, RoutedEventArgs e)
        {
            // Same access rule as the run-charge update: a "Funding Sources" entry in
            // _unEditableLinks, under any casing, blocks the sync with its own message.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to sync Calendar Charges.");
                return;
            }

            // Opens the copy window modally. Nothing is refreshed or checked after it closes.
            CopyFSBillingItemWindow copyFSBItemWindow = new CopyFSBillingItemWindow();
            copyFSBItemWindow.ShowDialog();
        }
        #endregion

        #region excel export

        /// <summary>
        /// Unlike the other exports, the content is built inside the using, so an exception while
        /// building it is caught and shown. No wait cursor is set.
        /// </summary>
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
                            // The file is already open when the content is built, so a failure
                            // here can leave the chosen file empty or partly written.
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
            // Requires ItemsSource to be a List<FundingSource>. Another collection type makes the
            // cast throw, and a null list makes the foreach throw.
            List<FundingSource> fundingSourceList = (List<FundingSource>)dgFundingSources.ItemsSource;

            StringBuilder sbExportData = new StringBuilder();

            // The 57 headers must stay in the same order as the 57 values added to lineData below.
            // Adding, removing or moving a column means changing both lists together.
            List<string> headerList = new List<string>();
            headerList.Add("Funding Source Id");
            headerList.Add("Name");
            headerList.Add("Account Number");
            headerList.Add("Address Summary");
            headerList.Add("Phone");
            headerList.Add("Fax");
            headerList.Add("Email");
            headerList.Add("Contact First Name");
            headerList.Add("Contact Last Name");
            headerList.Add("Requires Signature Pickup");
            headerList.Add("Require Signature Dropoff");
            headerList.Add("Require Driver Signature Pickup");
            headerList.Add("Require Driver Signature Dropoff");
            headerList.Add("Requires Odometer");
            headerList.Add("Import Return Trip Do Not Allow Will Call");
            headerList.Add("Disable Smartphone Display");
            headerList.Add("Default POS");
            headerList.Add("Default Procedure Code");
            headerList.Add("EDI Include UMPI");
            headerList.Add("EDI OneLine Per Trip");
            headerList.Add("EDI Exclude Hospital To Date");
            headerList.Add("EDI Exclude Ambulance Info");
            headerList.Add("Delete Charges Upon Driver Cancel");
            headerList.Add("EDI Clearing House Id");
            headerList.Add("EDI Known As Name");
            headerList.Add("EDI Org Name");
            headerList.Add("EDI Payer Name");
            headerList.Add("EDI Qualifier");
            headerList.Add("EDI Provider Payer Id");
            headerList.Add("Allow Dupe Auth Per Funding Source");
            headerList.Add("ATMS API Key");
            headerList.Add("ATMS User Name");
            headerList.Add("ATMS State Abbr");
            headerList.Add("Passenger Agreement");
            headerList.Add("Use Logisticare New Api");
            headerList.Add("Import Return Trip Time Offset From Appt");
            headerList.Add("Import Pickup Time Offset");
            headerList.Add("Comment");
            headerList.Add("Address");
            headerList.Add("Address1");
            headerList.Add("City");
            headerList.Add("State");
            headerList.Add("Zip");
            headerList.Add("Brokerage");
            headerList.Add("Is Payee");
            headerList.Add("Short Name");
            headerList.Add("Mailing Address Name");
            headerList.Add("Mailing Address Attn");
            headerList.Add("Inactive");
            headerList.Add("Use Secondary Tax Id");
            headerList.Add("Copy Client Code To Auth");
            headerList.Add("Show Driver Charges");
            headerList.Add("Dist Charge Calc Mode");
            headerList.Add("Require Authorization");
            headerList.Add("Import Calc Pickup Time");
            headerList.Add("Barcode Scan Required");
            headerList.Add("Vectorcare Facility Id");
            // Headers are joined without quoting, which works only because none of them contains a
            // comma.
            sbExportData.Append(String.Join(",", headerList.ToArray())).Append("\r\n");

            foreach (FundingSource fundingSource in fundingSourceList)
            {
                List<string> lineData = new List<string>();
                // Text fields go through SchTrip.FormatCSVField, while booleans and numbers use
                // plain ToString and are written unquoted.
                lineData.Add(fundingSource.FundingSourceId.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Name));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AccountNumber));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressSummary));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Phone));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Fax));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Email));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Contact1FirstName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Contact1LastName));
                lineData.Add(fundingSource.RequiresSignature.ToString());
                lineData.Add(fundingSource.RequireSignatureDropoff.ToString());
                lineData.Add(fundingSource.RequireDriverSignature.ToString());
                lineData.Add(fundingSource.RequireDriverSignatureDropoff.ToString());
                lineData.Add(fundingSource.RequiresOdometer.ToString());
                lineData.Add(fundingSource.ImportReturnTripDoNotAllowWillCall.ToString());
                lineData.Add(fundingSource.DisableSmartphoneDisplay.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.DefaultPOS));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.DefaultProcedureCode));
                lineData.Add(fundingSource.EDIIncludeUMPI.ToString());
                lineData.Add(fundingSource.EDIOneLinePerTrip.ToString());
                lineData.Add(fundingSource.EDIExcludeHospitalToDate.ToString());
                lineData.Add(fundingSource.EDIExcludeAmbulanceInfo.ToString());
                lineData.Add(fundingSource.DeleteChargesUponDriverCancel.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIClearingHouseId));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIKnownAsName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIOrgName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIPayerName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIQualifier));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.EDIProviderPayerId));
                lineData.Add(fundingSource.AllowDupeAuthPerFundingSource.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.ATMSAPIKey));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.ATMSUserName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.ATMSStateAbbr));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.PassengerAgreement));
                // Turns the numeric API mode into a label: 0 gives "Legacy", and 1 and 2 give
                // their own labels. Any other value, such as 3, keeps the "Legacy" default set
                // here.
                string sIsLegacyApi = "Legacy";
                switch (fundingSource.UseATMSNewApi)
                {
                    case 0:
                        sIsLegacyApi = "Legacy";
                        break;
                    case 1:
                        sIsLegacyApi = "ATMS 3.x";
                        break;
                    case 2:
                        sIsLegacyApi = "Circulation";
                        break;
                }

                lineData.Add(sIsLegacyApi);
                // A missing offset gives an empty field, while ImportPickupTimeOffset below is
                // always written with ToString.
                lineData.Add(fundingSource.ImportReturnTripTimeOffsetFromAppt.HasValue ? fundingSource.ImportReturnTripTimeOffsetFromAppt.Value.ToString() : string.Empty);
                lineData.Add(fundingSource.ImportPickupTimeOffset.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Comment));
                // AddressLocation must be non-null for every funding source, because each address
                // part is read from it.
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressLocation.Address));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressLocation.Address1));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressLocation.City));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressLocation.State));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressLocation.Zip));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Brokerage));
                lineData.Add(fundingSource.IsPayee.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.ShortName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.MailingAddressName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.MailingAddressAttn));
                lineData.Add(fundingSource.Inactive.ToString());
                lineData.Add(fundingSource.UseSecondaryTaxId.ToString());
                lineData.Add(fundingSource.CopyClientCodeToAuth.ToString());
                lineData.Add(fundingSource.ShowDriverCharges.ToString());
                lineData.Add(fundingSource.DistChargeCalcMode.ToString());
                lineData.Add(fundingSource.RequireAuthorization.ToString());
                lineData.Add(fundingSource.ImportCalcPickupTime.ToString());
                lineData.Add(fundingSource.RequiresIdScan.ToString());
                // A null facility id is replaced with an empty string so the ToString call below
                // does not throw. This writes back to the FundingSource object shown in the grid.
                if (String.IsNullOrEmpty(fundingSource.VectorcareFacilityId))
                    fundingSource.VectorcareFacilityId = String.Empty;
                lineData.Add(SchTrip.FormatCSVField(fundingSource.VectorcareFacilityId.ToString()));
                // Each row ends in CRLF like the header, and the final string has no trailing
                // blank line.
                sbExportData.Append(String.Join(",", lineData.ToArray())).Append("\r\n");
            }
            return sbExportData.ToString();
        }
        #endregion


        #endregion
    }
}
