/*
 * Exports grids of a billing maintenance screen to CSV files and runs the screen's charge-editing,
 * date-picker and check-box handlers. Each export handler asks for a path with a save dialog,
 * builds the whole file as one string, writes it through a StreamWriter and reports the file name,
 * or shows the exception message on failure. btnEditCharges_Click must run before
 * btnSaveCharges_Click: it places a ChargeControl bound to the selected trip into
 * bdModivCareChargeControl, and the save handler reads that control back. It then sends charges or
 * payment history to the service, depending on which of the _wasChargeChange and _wasPaidChange
 * flags is set. The Yes/No check-box pairs and the from/to date pickers keep each other consistent
 * by setting the partner control.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Utils;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit.Primitives;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl: UserControl
    {
        #region Methods

        /// <summary>
        /// Builds the billing-item CSV from dgFundingSourceBillingItems with
        /// ExportFundintSourceBillingItemsPerTripDataGrid, then writes it to the file the user
        /// picks.
        /// </summary>
        private void btnExcelExportBillingItemsList_Click( object sender,RoutedEventArgs e )
        {
            // An empty grid stops here with a warning, so the save dialog never opens and no empty
            // file is created.
            if (!dgFundingSourceBillingItems.HasItems)
            {
                MessageBox.Show("No billing items available to export in current funding source.","Message",
                    MessageBoxButton.OK,MessageBoxImage.Exclamation);
                return;
            }

            // FilterIndex is 1-based, so the CSV filter is the one selected when the dialog opens;
            // DefaultExt adds ".csv" when the user types a name without an extension.
            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt="csv",
                Filter="CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex=1
            };

            // Set only after the write finishes, so the success message below appears only when
            // the file was written, not on cancel or on error.
            bool wasSuccess = false;
           
            // ShowDialog returns a nullable bool; Cancel or closing the dialog gives false, so
            // nothing is built or written.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor=Cursors.Wait;
                // The text is built before the file is opened, with the wait cursor shown while
                // the grid rows are walked.
                string sData = ExportFundintSourceBillingItemsPerTripDataGrid();
                this.Cursor=Cursors.Arrow;

                try
                {
                    // OpenFile creates the chosen file, or truncates an existing one, and the
                    // stream is disposed at the end of the using block.
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        // StreamWriter over a stream writes UTF-8 text without a byte-order mark.
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                        {
                            writer.Write(sData);
                            writer.Close();
                        }
                        stream.Close();
                        wasSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any error while opening or writing shows only the exception message;
                    // wasSuccess stays false.
                    MessageBox.Show(ex.Message);
                }
            }
            if (wasSuccess)
            {
                // SafeFileName is the file name without its folder.
                MessageBox.Show("File '"+dialog.SafeFileName+"' created.","Excel Export",MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Returns CSV text with one header row of 13 quoted column names and one row per grid
        /// item, each row ending in CRLF. Every field is wrapped in double quotes: the row opens a
        /// quote, each separator closes one field and opens the next, and the row closes the last
        /// quote.
        /// </summary>
        public string ExportFundintSourceBillingItemsPerTripDataGrid()
        {
            StringBuilder sbExportData = new StringBuilder();
            sbExportData.Append("\"Description\",\"Space Type\", \"Rate\",\"Per\",\"Is Default\",\"Procedure Code\",\"Min Charge\",\"Max Charge\",\"(>) Min Qty\",\"(<=) Max Qty\",\"Free Qty\",\"From Date\",\"To Date\"");
            sbExportData.Append("\r\n");

            // Walks ItemsSource rather than the grid's visible rows, casting each item to
            // FundingSourceBillingItem.
            foreach (FundingSourceBillingItem billingItem in dgFundingSourceBillingItems.ItemsSource)
            {
                sbExportData.Append("\"");
                // Null and empty text fields both come out as an empty quoted field.
                sbExportData.Append(String.IsNullOrEmpty(billingItem.Description) ? String.Empty : billingItem.Description);

                sbExportData.Append("\",\"");
                sbExportData.Append(String.IsNullOrEmpty(billingItem.SpaceType) ? String.Empty : billingItem.SpaceType);

                sbExportData.Append("\",\"");
                // The "C" format uses the current culture; under en-US a rate of 12.5 is written
                // as "$12.50".
                sbExportData.Append(billingItem.Rate.ToString("C"));

                sbExportData.Append("\",\"");
                sbExportData.Append(String.IsNullOrEmpty(billingItem.Unit) ? String.Empty : billingItem.Unit);

                sbExportData.Append("\",\"");
                // bool.ToString writes "True" or "False".
                sbExportData.Append(billingItem.IsDefault.ToString());

                sbExportData.Append("\",\"");
                sbExportData.Append(String.IsNullOrEmpty(billingItem.ProcedureCode) ? String.Empty : billingItem.ProcedureCode);

                sbExportData.Append("\",\"");
                // Null min and max charges give empty fields; set values use the same currency
                // format as the rate.
                sbExportData.Append(billingItem.MinCharge.HasValue ? billingItem.MinCharge.Value.ToString("C") : String.Empty);

                sbExportData.Append("\",\"");
                sbExportData.Append(billingItem.MaxCharge.HasValue ? billingItem.MaxCharge.Value.ToString("C") : String.Empty);

                sbExportData.Append("\",\"");
                // The quantity columns follow the same rule: an empty field when null, otherwise
                // the value cast to double and formatted with "C".
                sbExportData.Append(billingItem.MinQty.HasValue ? ((double)billingItem.MinQty.Value).ToString("C") : String.Empty);

                sbExportData.Append("\",\"");
                sbExportData.Append(billingItem.MaxQty.HasValue ? ((double)billingItem.MaxQty.Value).ToString("C") : String.Empty);

                sbExportData.Append("\",\"");
                sbExportData.Append(billingItem.FreeQty.HasValue ? ((double)billingItem.FreeQty.Value).ToString("C") : String.Empty);

                sbExportData.Append("\",\"");
                // ToShortDateString follows the current culture's short date pattern, so the
                // exported date text differs between machines with different settings.
                sbExportData.Append(billingItem.FromDate.ToShortDateString());

                sbExportData.Append("\",\"");
                sbExportData.Append(billingItem.ToDate.ToShortDateString());

                sbExportData.Append("\"");
                sbExportData.Append("\r\n");
            }
            // One more CRLF after the last row leaves a blank line at the end of the file.
            sbExportData.Append("\r\n");
            return sbExportData.ToString();
        }
        /// <summary>
        /// Exports dgFundingSourceTrips through ExportDataGrid instead of building the text here,
        /// using the grid's headers and the element-name table from GetCalendarTripElementNames.
        /// </summary>
        private void btnExcelExportCalendarTrips_Click( object sender,RoutedEventArgs e )
        {
            // Same guard as the billing-item export: an empty trip grid shows a warning and
            // returns before the dialog opens.
            if (!dgFundingSourceTrips.HasItems)
            {
                MessageBox.Show("No calendar trips available to export in current funding source.","Message",
                    MessageBoxButton.OK,MessageBoxImage.Exclamation);
                return;
            }

            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt="csv",
                Filter="CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex=1
            };

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor=Cursors.Wait;
                // The steps run in order: CreateHeaders reads the headers from the grid,
                // SetColumnData is given the element names with those headers, Export runs over
                // the grid, and ExportedData is read only after that.
                ExportDataGrid export = new ExportDataGrid();
                List<string> columnNameList = export.CreateHeaders(dgFundingSourceTrips);
                var elementNames = GetCalendarTripElementNames();
                export.SetColumnData(elementNames,columnNameList);
                export.Export(dgFundingSourceTrips,true);
                this.Cursor=Cursors.Arrow;

                try
                {
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                        {
                            writer.Write(export.ExportedData);
                            writer.Close();
                        }
                        stream.Close();
                        // Unlike the billing-item export, the success message is shown inside the
                        // try, right after the streams are closed.
                        MessageBox.Show("File '"+dialog.SafeFileName+"' created.","Excel Export",MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Pairs dotted element names of a trip row with a Constants.StringFormat, so dates, times
        /// and the distance get their own formats and every other entry uses None. A new dictionary
        /// is returned on each call, so changes to one result do not carry over to the next export.
        /// </summary>
        private Dictionary<string,Constants.StringFormat> GetCalendarTripElementNames()
        {
            return new Dictionary<string,Constants.StringFormat>()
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
                {"Other",Constants.StringFormat.None}
            };
        }
        /// <summary>
        /// Checking and unchecking both go through UpdateTimeSettingUI, so the column headers
        /// always match the check box.
        /// </summary>
        private void checkBoxUseArrive_Checked( object sender,RoutedEventArgs e )
        {
            UpdateTimeSettingUI();
        }
        private void checkBoxUseArrive_Unchecked( object sender,RoutedEventArgs e )
        {
            UpdateTimeSettingUI();
        }
        /// <summary>
        /// Renames the pickup and dropoff time columns to "Arrive" or "Perform" from
        /// checkBoxUseArrive; an unset (null) check box counts as unchecked and gives "Perform".
        /// </summary>
        private void UpdateTimeSettingUI()
        {
            try
            {
                dataGridLogisticareEDITrips_ColDropoffTime.Header=checkBoxUseArrive.IsChecked.GetValueOrDefault()
                   ? "Dropoff Arrive" : "Dropoff Perform";
                dataGridLogisticareEDITrips_ColPickupTime.Header=checkBoxUseArrive.IsChecked.GetValueOrDefault()
                    ? "Pickup Arrive" : "Pickup Perform";
                // Clearing ItemsSource empties the grid, so rows loaded under the earlier setting
                // are not left under the new headers.
                dataGridLogisticareEDITrips.ItemsSource=null;
            }
            catch { }
        }
        /// <summary>
        /// Runs SubmitTrips(true) only when ValidateSubmissionRequest returns true; otherwise
        /// nothing is sent.
        /// </summary>
        private async void BtnSaveLocal_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateSubmissionRequest()) return;

            await SubmitTrips(true);
        }

        private void btnCopyFundingSourceBillingItems_Click(object sender,RoutedEventArgs e)
        {
            // The check is case-insensitive, so any casing of "Funding Sources" in
            // _unEditableLinks blocks the copy window.
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to sync Calendar Charges.");
                return;
            }

            // The window opens modally; its dialog result is not read, so nothing here depends on
            // how it closes.
            CopyFSBillingItemWindow sendToWindow = new CopyFSBillingItemWindow();
            sendToWindow.ShowDialog();
        }
        /// <summary>
        /// Unlike the other exports, there is no empty-grid check, so a header-only file can be
        /// written.
        /// </summary>
        private void BtnFundingSourceExcelExport_Click(object sender,RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt="csv",
                Filter="CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex=1
            };

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                        {
                            // The contents are built inside the try while the file is open, so an
                            // error while building them is also shown as a message.
                            writer.Write(GetFundingSourceExcelFileContents());
                            writer.Close();
                        }
                        stream.Close();
                        MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }
        /// <summary>
        /// Returns CSV text with one header row and one row per funding source. The header list and
        /// each row's value list both hold 57 entries in the same order, so a column added or moved
        /// must change both lists at the same place.
        /// </summary>
        private string GetFundingSourceExcelFileContents()
        {
            // ItemsSource is cast to List<FundingSource>, so this export works only while the grid
            // is bound to a List.
            List<FundingSource> fundingSourceList = (List<FundingSource>)dgFundingSources.ItemsSource;

            StringBuilder sbExportData = new StringBuilder();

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
            // The header names are joined as they stand, with no quoting.
            sbExportData.Append(String.Join(",", headerList.ToArray())).Append("\r\n");

            foreach (FundingSource fundingSource in fundingSourceList)
            {
                List<string> lineData = new List<string>();
                // Text fields go through SchTrip.FormatCSVField; ids, flags and numbers are
                // written with plain ToString.
                lineData.Add(fundingSource.FundingSourceId.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Name));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AccountNumber));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.AddressSummary));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Phone));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Fax));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Email));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Contact1FirstName));
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Contact1LastName));
                // The "Requires Signature Pickup" column takes RequiresSignature, and "Require
                // Driver Signature Pickup" below takes RequireDriverSignature.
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
                // Maps UseATMSNewApi to a label: 0 is "Legacy", 1 "ATMS 3.x" and 2 "Circulation";
                // any other value, such as 5, keeps the initial "Legacy". This column sits under
                // the "Use Logisticare New Api" header.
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
                // A null return-trip offset gives an empty field; ImportPickupTimeOffset on the
                // next line is written with plain ToString.
                lineData.Add(fundingSource.ImportReturnTripTimeOffsetFromAppt.HasValue ? fundingSource.ImportReturnTripTimeOffsetFromAppt.Value.ToString() : string.Empty);
                lineData.Add(fundingSource.ImportPickupTimeOffset.ToString());
                lineData.Add(SchTrip.FormatCSVField(fundingSource.Comment));
                // The five address-part columns read AddressLocation directly, after the
                // AddressSummary column written earlier.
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
                // The "Barcode Scan Required" column takes RequiresIdScan.
                lineData.Add(fundingSource.RequiresIdScan.ToString());
                // A null VectorcareFacilityId is replaced with an empty string on the funding
                // source object itself, so the ToString call below has a value to work on; the
                // bound item keeps the empty string afterwards.
                if (String.IsNullOrEmpty(fundingSource.VectorcareFacilityId))
                    fundingSource.VectorcareFacilityId = String.Empty;
                lineData.Add(SchTrip.FormatCSVField(fundingSource.VectorcareFacilityId.ToString()));
                sbExportData.Append(String.Join(",", lineData.ToArray())).Append("\r\n");
            }
            return sbExportData.ToString();
        }

        #endregion Methods
        /// <summary>
        /// Saves the edits made in the ChargeControl placed by btnEditCharges_Click for the trip
        /// selected in dataGridLogisticareEDITrips. When no control is present, nothing is saved
        /// and the buttons are left unchanged.
        /// </summary>
        private void btnSaveCharges_Click(object sender, RoutedEventArgs e)
        {
            // The selected item is cast to LogisticareAPITrip, and its ModivCareTripCharge is the
            // object the charge control was bound to when editing started.
            SchTripCharge originalTripCharge = ((LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;

            ChargeControl myChargeControl = (ChargeControl)bdModivCareChargeControl.Child;
            if (myChargeControl != null)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();

                // A charge change takes precedence over a paid change: only one of the two service
                // calls is made per click.
                if (this._wasChargeChange)
                {
                    this.Cursor = Cursors.Wait;
                    // The control's total is copied onto the trip before the call, so the trip
                    // holds the new total when SaveTripChargesAsync is sent its charge list.
                    originalTripCharge.Trip.TripCharge = myChargeControl.ChargeTotal;
                    client.SaveTripChargesCompleted += client_SaveTripChargesCompleted;
                    // Sends the WCF token, the user's SVClientId, the trip GUID, the trip's
                    // charges as an ObservableCollection and the user's email; the result comes
                    // back in client_SaveTripChargesCompleted.
                    client.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                        , originalTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection(originalTripCharge.Trip.TripCharges),
                        ((App)Application.Current).User.Email);
                }
                else if (this._wasPaidChange)
                {
                    this.Cursor = Cursors.Wait;
                    // The paid total is copied onto AmountPaid, and the billing history is sent
                    // the same way as the charges, with client_SaveTripBillingHistoryCompleted
                    // handling the result.
                    originalTripCharge.Trip.AmountPaid = myChargeControl.PaidTotal;
                    client.SaveTripBillingHistoryCompleted += client_SaveTripBillingHistoryCompleted;
                    client.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                        , originalTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection(originalTripCharge.Trip.TripBillingHistory),
                        ((App)Application.Current).User.Email);
                }
                // These run whenever a charge control exists, including when neither flag is set:
                // submitting and GPS resubmission are disabled and the trip-change message is
                // shown.
                this.btnSubmitTrips.IsEnabled = false;
                this.btnResubmitGps.IsEnabled = false;
                this.tbTripChangeMessage.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Replaces any charge control in bdModivCareChargeControl with a new one bound to the
        /// selected trip, and resets the save state before showing it.
        /// </summary>
        private void btnEditCharges_Click(object sender, RoutedEventArgs e)
        {
            FundingSource currentFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            if (this.bdModivCareChargeControl.Child != null)
            {
                this.bdModivCareChargeControl.Child = null;
            }

            // The save and cancel buttons are hidden and disabled, and _modivCareChargeChange is
            // cleared, so nothing from an earlier edit can be saved against the new control.
            this.btnSaveCharges.Visibility = System.Windows.Visibility.Hidden;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Hidden;

            this.btnSaveCharges.IsEnabled = false;
            this.btnCancelCharges.IsEnabled = false;
            this._modivCareChargeChange = false;
            this.btnSaveChargeChanges.IsEnabled = false;

            ChargeControl myChargeControl = new ChargeControl();
            SchTripCharge originalTripCharge = ((LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;
            // When the trip has no billing distance, the displayed distance is copied to
            // RoutedDistance and the distance mode is set to Routed.
            if (originalTripCharge.Trip.BillingDistance == 0)
            {
                originalTripCharge.Trip.RoutedDistance = originalTripCharge.Trip.DisplayDistance;
                // DistCalcMode is assigned through the SchTrip type rather than this trip, and
                // this method does not set it back.
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            // DataContext is set and both total-change events are subscribed before
            // SetupForCharges runs, so the control is set up with the trip in place.
            myChargeControl.DataContext = originalTripCharge.Trip;
            myChargeControl.OnTotalChargeChange += myChargeControl_OnTotalChargeChange;
            myChargeControl.OnTotalPaidChange += myChargeControl_OnTotalPaidChange;
            myChargeControl.SetupForCharges();
            this.bdModivCareChargeControl.Child = myChargeControl;
            // Save and cancel become visible here but stay disabled from the earlier assignments.
            this.btnSaveCharges.Visibility = System.Windows.Visibility.Visible;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Visible;
            this._modivCareChargeChange = true;
        }

        /// <summary>
        /// Removes the charge control, so edits not yet saved are dropped, and hides and disables
        /// save and cancel again.
        /// </summary>
        private void btnCancelCharges_Click(object sender, RoutedEventArgs e)
        {
            this.bdModivCareChargeControl.Child = null;
            this.btnSaveCharges.IsEnabled = false;
            this.btnCancelCharges.IsEnabled = false;
            this.btnSaveCharges.Visibility = System.Windows.Visibility.Hidden;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Handles a change of the authorization to-date and rebinds the authorization grid.
        /// </summary>
        private void _tripAutDateToPicker_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The comparison uses .Date on both values, so only the calendar day counts and any
            // time part is ignored.
            if (_tripAutDatePicker.SelectedDate.HasValue && _tripAutDateToPicker.SelectedDate.HasValue)
            {
                // The dates are compared only when both pickers have a date. When the from date is
                // later than the to date it is pulled back to the to date. That assignment raises
                // SelectedDateChanged again, and the grid is rebound from that second event, so
                // this pass returns without binding.
                if (this._tripAutDatePicker.SelectedDate.Value.Date > this._tripAutDateToPicker.SelectedDate.Value.Date)
                {
                    this._tripAutDatePicker.SelectedDate = this._tripAutDateToPicker.SelectedDate;
                    return;
                }
            }
            // Also reached when either picker has no date, so the grid is rebound without a
            // complete range.
            BindTripAuthDataGrid();
        }

        /// <summary>
        /// Same export pattern as the funding-source export: no empty-grid check, and the text is
        /// built inside the try.
        /// </summary>
        private void btnAuthExport_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                        {
                            writer.Write(GetTripAutorizationsExcelFileContents());
                            writer.Close();
                        }
                        stream.Close();
                        MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns CSV text with 20 header names and 20 values per trip authorization, in matching
        /// order.
        /// </summary>
        private string GetTripAutorizationsExcelFileContents()
        {
            // ItemsSource is cast to ObservableCollection<TripAuthorization>, so the export
            // depends on the grid being bound to that type.
            ObservableCollection<TripAuthorization> tripAuthList = (ObservableCollection<TripAuthorization>)dgFundingSourceTripAuth.ItemsSource;

            StringBuilder sbExportData = new StringBuilder();

            List<string> headerList = new List<string>();
            headerList.Add("Customer First Name");
            headerList.Add("Customer Last Name");
            headerList.Add("Authorization");
            headerList.Add("Description");
            headerList.Add("From Date");
            headerList.Add("To Date");
            headerList.Add("Trips");
            headerList.Add("Past");
            headerList.Add("Future");
            headerList.Add("Remaining");
            headerList.Add("Unauthorized");
            headerList.Add("Interval");
            headerList.Add("Procedure Code");
            headerList.Add("Case Manager");
            headerList.Add("Case Manager Phone");
            headerList.Add("Comment");
            headerList.Add("Allowed Miles");
            headerList.Add("Past Miles");
            headerList.Add("Future Miles");
            headerList.Add("Unauthorized Miles");
            sbExportData.Append(String.Join(",", headerList.ToArray())).Append("\r\n");

            foreach (TripAuthorization tripAuthorization in tripAuthList)
            {
                List<string> lineData = new List<string>();

                // CustomerName is expected as "Last,First": the part after the comma goes to the
                // first-name column and the part before it to the last-name column. A name with no
                // comma has only one part, so the first-name column is left empty. Any text after
                // a second comma is dropped.
                string[] parts = tripAuthorization.CustomerName.Split(new char[] { ',' });
                // For "Smith,John", parts is ["Smith", "John"], giving "John" as first name and
                // "Smith" as last name; "Smith, John" keeps the space, giving " John".
                lineData.Add(parts.Length > 1 ? parts[1] : string.Empty);
                lineData.Add(parts[0]);

                lineData.Add(tripAuthorization.AuthNo);
                // As in the funding source export, the description, comment and case manager name
                // are passed through FormatCSVField, so a comma in them stays within its column.
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.Description));
                lineData.Add(tripAuthorization.FromDate.ToShortDateString());
                lineData.Add(tripAuthorization.ToDate.ToShortDateString());
                // NumTrip fills the "Trips" column, and MaxChargedMiles fills "Allowed Miles"
                // further down.
                lineData.Add(tripAuthorization.NumTrip.ToString());
                lineData.Add(tripAuthorization.PastPerformedTrips.ToString());
                lineData.Add(tripAuthorization.FutureTrips.ToString());
                lineData.Add(tripAuthorization.TripsRemaining.ToString());
                lineData.Add(tripAuthorization.UnauthorizedTrips.ToString());
                lineData.Add(tripAuthorization.CountInterval.ToString());
                lineData.Add(tripAuthorization.ProcedureCode);
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.CaseManagerName));
                lineData.Add(tripAuthorization.CaseManagerPhone);
                lineData.Add(SchTrip.FormatCSVField(tripAuthorization.Comment));
                lineData.Add(tripAuthorization.MaxChargedMiles.ToString());
                lineData.Add(tripAuthorization.PastPerformedMiles.ToString());
                lineData.Add(tripAuthorization.FutureMiles.ToString());
                lineData.Add(tripAuthorization.UnauthroizedMiles.ToString());

                sbExportData.Append(String.Join(",", lineData.ToArray())).Append("\r\n");
            }
            return sbExportData.ToString();
        }

        /// <summary>
        /// Each Yes/No pair acts as one choice. Checking one clears its partner and unchecking one
        /// checks its partner, so after any click exactly one box of the pair is checked.
        /// </summary>
        private void checkBoxEmployementYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing No can raise No's Unchecked handler, which sets Yes to true; Yes is already
            // true, so no further event fires and the pair settles.
            this.checkBoxEmployementNo.IsChecked = false;
        }

        private void checkBoxEmployementYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unchecking Yes checks No; No's Checked handler then sets Yes to false, which it
            // already is, so the exchange stops there.
            this.checkBoxEmployementNo.IsChecked = true;
        }

        private void checkBoxEmployementNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementYes.IsChecked = false;
        }

        private void checkBoxEmployementNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementYes.IsChecked = true;
        }

        /// <summary>
        /// The auto-accident pair uses the same exchange as the employment pair.
        /// </summary>
        private void checkBoxAutoAccidentYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentNo.IsChecked = false;
        }

        private void checkBoxAutoAccidentYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentNo.IsChecked = true;
        }

        private void checkBoxAutoAccidentNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentYes.IsChecked = false;
        }

        private void checkBoxAutoAccidentNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentYes.IsChecked = true;
        }

        /// <summary>
        /// The other-accident pair uses the same exchange as well.
        /// </summary>
        private void checkBoxOtherAccidentYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentNo.IsChecked = false;
        }

        private void checkBoxOtherAccidentYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentNo.IsChecked = true;
        }

        private void checkBoxOtherAccidentNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentYes.IsChecked = false;
        }

        private void checkBoxOtherAccidentNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentYes.IsChecked = true;
        }

        /// <summary>
        /// Picking a from date copies it to the to date, so the range becomes that single day.
        /// </summary>
        private void _ediDatePickerForDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_ediDatePickerForDate.SelectedDate.HasValue)
            {
                // This assignment raises the to-picker's handler below; both dates are then equal,
                // so no range message appears.
                this._ediModivcareDatePickerToDate.SelectedDate = this._ediDatePickerForDate.SelectedDate;
            }
        }

        /// <summary>
        /// Checks the range only when both dates are set; clearing either date is accepted.
        /// </summary>
        private void _ediModivcareDatePickerToDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_ediModivcareDatePickerToDate.SelectedDate.HasValue && _ediDatePickerForDate.SelectedDate.HasValue)
            {
                // Full DateTime values are compared, not just their dates.
                if (this._ediModivcareDatePickerToDate.SelectedDate.Value < this._ediDatePickerForDate.SelectedDate.Value)
                {
                    MessageBox.Show("The to date cannot be before the from date", "Date Range Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Resetting the to date to the from date raises this handler again; the dates
                    // are then equal, so the message is not shown a second time.
                    this._ediModivcareDatePickerToDate.SelectedDate = this._ediDatePickerForDate.SelectedDate;
                }
            }
        }
    }
}
