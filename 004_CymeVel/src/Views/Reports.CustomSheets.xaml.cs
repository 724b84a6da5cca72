/*
 * Handles the report page's custom sheet definitions, its file exports and its locally stored
 * checkbox settings. New trip-sheet and billing-sheet definitions open a TripSheetColWindow; both
 * share one Closed handler that saves the result through TripSheetColDefTool. Deleting a
 * definition calls the report service asynchronously and then reloads the definitions. Each export
 * handler asks for a target file, builds the export text from a grid and writes it out. The
 * inactive-item checkboxes are loaded from a per-user settings file by GetCheckboxLocalSettings,
 * and SaveCheckboxLocalSettings writes them back only when at least one has changed.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.Tools;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        private void BtnAddNewCustomTripSheet_Click(object sender, RoutedEventArgs e)
        {
            // Builds a default trip-sheet definition with the next report number and the app's
            // time format, then shows it modally for editing.
            TripSheetColWindow newWindow = new TripSheetColWindow();
            TripSheetDef sheetDef = TripSheetDef.CreateDefaultTripSheetDef(TripSheetColDefTool.GetNextReportNum(), "my new report", ((App)Application.Current).TimeFormatString);
            // The id is reset to Guid.Empty before the definition reaches UpdateTripSheetDef in
            // the Closed handler.
            sheetDef.TripSheetId = Guid.Empty;
            newWindow.DataContext = sheetDef;
            newWindow.CurContext = TripSheetColWindow.DisplayContext.TripSheet;
            // The handler is attached before ShowDialog, which blocks until the window closes, so
            // the handler runs for this window.
            newWindow.Closed += AddNewTripSheetWindow_Closed;
            newWindow.ShowDialog();
        }

        void AddNewTripSheetWindow_Closed(object sender, EventArgs e)
        {
            // Shared by both "add new" buttons, so the edited definition is read back from the
            // window's DataContext rather than from a local variable.
            TripSheetColWindow newWindow = sender as TripSheetColWindow;
            // A null DialogResult counts as false, so closing the window without confirming saves
            // nothing.
            if (newWindow.DialogResult.GetValueOrDefault())
            {
                // The page is disabled before the update, and this handler does not re-enable it.
                IsEnabled = false;
                TripSheetColDefTool.UpdateTripSheetDef((TripSheetDef)newWindow.DataContext);
            }
        }

        private void CboCustomReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // SelectedItem is null when the selection is cleared, and nothing is refreshed in that
            // case.
            if (comboBox.SelectedItem == null)
                return;
            TripSheetDef reportDef = (TripSheetDef)comboBox.SelectedItem;
            // The definition's Context decides which state is changed: billing sheets set the
            // billing id, active definition and preview, and every other context sets the
            // trip-sheet ones.
            if (reportDef.Context == TripSheetDef.ReportContext.BillingSheet)
            {
                TripSheetDisplayOptions.SelectedCustomBillingSheetReportId = reportDef.TripSheetId;
                TripSheetColDefTool.CurActiveBillingSheetDef = reportDef;
                RefreshBillingSheetPreview();
            }
            else
            {
                TripSheetDisplayOptions.SelectedCustomTripSheetReportId = reportDef.TripSheetId;
                TripSheetColDefTool.CurActiveTripSheetDef = reportDef;
                RefreshTripSheetPreview();
            }
        }

        private void BtnAddNewCustomBillingReport_Click(object sender, RoutedEventArgs e)
        {
            TripSheetColWindow newWindow = new TripSheetColWindow();
            // Same flow as the trip-sheet button, but builds a billing-sheet default and sets the
            // window's context to BillingSheet, so both cases share AddNewTripSheetWindow_Closed.
            TripSheetDef sheetDef = TripSheetDef.CreateDefaultBillingSheetDef(TripSheetColDefTool.GetNextReportNum(), "my new report", ((App)Application.Current).TimeFormatString);
            sheetDef.TripSheetId = Guid.Empty;
            newWindow.DataContext = sheetDef;
            newWindow.CurContext = TripSheetColWindow.DisplayContext.BillingSheet;
            newWindow.Closed += AddNewTripSheetWindow_Closed;
            newWindow.ShowDialog();
        }

        private void ButtonDeleteTripSheetDef_Click(object sender, RoutedEventArgs e)
        {
            // The definition comes from the clicked button's DataContext, so this handler works
            // for each row of a list of definitions.
            TripSheetDef sheetDef = (TripSheetDef)((Button)sender).DataContext;
            // With YesNoCancel, only Yes deletes; No and Cancel both leave the definition
            // untouched.
            if (MessageBox.Show($"Are you SURE you want to delete report definition '{sheetDef.Name}'?", "Confirm Delete", MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
            {
                ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                // The completion handler is attached before the async call starts, so the callback
                // cannot be missed.
                proxy.DeleteReportDefCompleted += DeleteReportDefProxy_DeleteReportDefCompleted;
                proxy.DeleteReportDefAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, sheetDef.TripSheetId);
                // The wait cursor is shown only after the request has started;
                // DeleteReportDefProxy_DeleteReportDefCompleted restores the arrow.
                Cursor = Cursors.Wait;

            }
        }

        private void DeleteReportDefProxy_DeleteReportDefCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Runs when the async delete finishes. It resets the cursor, disables the page and
            // reloads the definition list, without reading e.Error or e.Cancelled.
            Cursor = Cursors.Arrow;
            IsEnabled = false;
            TripSheetColDefTool.GetTripSheetDefs();
        }

        private void radioUseActualTimes_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the actual-times and estimated-times radio buttons mutually exclusive by
            // setting both explicitly whenever one changes.
            radioUseEstimatedTimes.IsChecked = false;
            radioUseActualTimes.IsChecked = true;
        }

        private void radioUseActualTimes_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirror of the Checked handler: unchecking actual times checks estimated times, so
            // one of the two options is always selected.
            radioUseActualTimes.IsChecked = false;
            radioUseEstimatedTimes.IsChecked = true;
        }

        private void _btnWellTransExport_Click(object sender, RoutedEventArgs e)
        {
            // Text export: the user picks a file, the grid text is built, and then it is written
            // in one call.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "txt",
                Filter = "TXT Files (*.txt)|*.txt|All files (*.*)|*.*",
                FilterIndex = 1
            };
            // Set only after the write succeeds, so the confirmation appears only for a file that
            // was actually written.
            Boolean bSavedFile = false;

            // A cancelled or closed dialog returns false or null, and then nothing is built or
            // written.
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor = Cursors.Wait;
                // The export text is built before the file is opened and outside the try, so only
                // open and write errors reach the message box below.
                var data = ExportBillingDataGridForWellTrans();
                this.Cursor = Cursors.Arrow;
                try
                {
                    // Streams are disposed by the using blocks even if the write throws; the
                    // exception's message is then shown and no success message follows.
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void _btnTNCarriersExport_Click(object sender, RoutedEventArgs e)
        {
            // Same save flow as the other text export, but the data comes from
            // ExportBillingDataGridForTNCarriers.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "txt",
                Filter = "TXT Files (*.txt)|*.txt|All files (*.*)|*.*",
                FilterIndex = 1
            };
            Boolean bSavedFile = false;

            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor = Cursors.Wait;
                var data = ExportBillingDataGridForTNCarriers();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void DisplayCulledMessage()
        {
            // _culledDate is shown in month-day-year form, for example "03-07-2021".
            MessageBox.Show(String.Format("Data beyond {0} has been archived." + System.Environment.NewLine + System.Environment.NewLine + "Please reach out to support@vendor.example if you need to obtain this data.", _culledDate.ToString("MM-dd-yyyy")), "Data Archived", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        private void GetCheckboxLocalSettings()
        { 
            // A fresh settings object is the fallback when no settings file can be read.
            userSettings = new MySettings();

            var userSettingsDirectory = MySettings.CreateSettingsDirectory();
            if (!string.IsNullOrEmpty(userSettingsDirectory))
            {
                // The path is set only when a settings directory is available; otherwise
                // _userSettingsPath keeps its previous value.
                _userSettingsPath = $"{userSettingsDirectory}\\{userSettingsFilename}";

            }

            // Reads the stored settings only when a directory exists and the file is present;
            // otherwise all six include-inactive flags default to true.
            if ((!string.IsNullOrEmpty(userSettingsDirectory)) && System.IO.File.Exists(_userSettingsPath)) 
            {
                userSettings = MySettings.Read(_userSettingsPath);
            }
            else
            {
                userSettings.IncludeInactiveEmployees = true;
                userSettings.IncludeInactiveFundingSources = true;
                userSettings.IncludeInactivePatients = true;
                userSettings.IncludeInactiveRuns = true;
                userSettings.IncludeInactiveSpaceTypes = true;
                userSettings.IncludeInactiveVehicles = true;

            }

            // Pushes the loaded or default values into the six checkboxes, one of them on
            // custLookupControl.
            _checkBoxShowInactiveEmployees.IsChecked = userSettings.IncludeInactiveEmployees;
            _checkBoxShowInactiveFundingSources.IsChecked = userSettings.IncludeInactiveFundingSources;
            custLookupControl._checkBoxShowInactivePatients.IsChecked = userSettings.IncludeInactivePatients;
            _checkBoxShowInactiveRuns.IsChecked = userSettings.IncludeInactiveRuns;
            _checkBoxShowInactiveSpaceTypes.IsChecked = userSettings.IncludeInactiveSpaceTypes;
            _checkBoxShowInactiveVehicles.IsChecked = userSettings.IncludeInactiveVehicles;

        }

        private void SaveCheckboxLocalSettings()
        {
            // Without a known settings path, for example when no directory could be created, the
            // settings are never saved.
            if (string.IsNullOrEmpty(_userSettingsPath))
            {
                return;
            }

            // TestSettingsForSave also copies the checkbox states into userSettings, so it must
            // run before Save.
            if (TestSettingsForSave())
            {
                if (System.IO.File.Exists(_userSettingsPath))
                {
                    // Any existing file is deleted before Save writes the new one.
                    System.IO.File.Delete(_userSettingsPath);
                }
                userSettings.Save(_userSettingsPath);
            }

        }

        private bool TestSettingsForSave()
        {
            // Compares all six checkboxes with userSettings. If all match it returns false and
            // changes nothing; if any one differs, all six are copied and it returns true. Each
            // (bool) cast requires that checkbox's IsChecked to be non-null.
            bool bChanged = false;
            if (
                ((bool)_checkBoxShowInactiveEmployees.IsChecked == userSettings.IncludeInactiveEmployees) 
                && ((bool)_checkBoxShowInactiveFundingSources.IsChecked == userSettings.IncludeInactiveFundingSources)
                && ((bool)custLookupControl._checkBoxShowInactivePatients.IsChecked == userSettings.IncludeInactivePatients)
                && ((bool)_checkBoxShowInactiveRuns.IsChecked == userSettings.IncludeInactiveRuns)
                && ((bool)_checkBoxShowInactiveSpaceTypes.IsChecked == userSettings.IncludeInactiveSpaceTypes)
                && ((bool)_checkBoxShowInactiveVehicles.IsChecked == userSettings.IncludeInactiveVehicles)
                )
            {
                // no save
            }
            else
            {
                userSettings.IncludeInactiveEmployees = (bool)_checkBoxShowInactiveEmployees.IsChecked;
                userSettings.IncludeInactiveFundingSources = (bool)_checkBoxShowInactiveFundingSources.IsChecked;
                userSettings.IncludeInactivePatients = (bool)custLookupControl._checkBoxShowInactivePatients.IsChecked;
                userSettings.IncludeInactiveRuns = (bool)_checkBoxShowInactiveRuns.IsChecked;
                userSettings.IncludeInactiveSpaceTypes = (bool)_checkBoxShowInactiveSpaceTypes.IsChecked;
                userSettings.IncludeInactiveVehicles = (bool)_checkBoxShowInactiveVehicles.IsChecked;

                bChanged = true;
            }
            return bChanged;
        }

        private void _btnQuickBooksExport_Click(object sender, RoutedEventArgs e)
        {
            // With no trip charges loaded, the export window is not opened.
            if (_currentTripCharges == null)
            {
                return;
            }
            List<SchTrip> trips = new List<SchTrip>();
            // One trip per charge in order, so a trip with several charges appears that many
            // times.
            foreach (SchTripCharge charge in _currentTripCharges)
            {
                trips.Add(charge.Trip);
            }
            QuickBooksExportWindow qbooksWindow = new QuickBooksExportWindow(trips);
            // Show rather than ShowDialog, so the export window stays modeless and this handler
            // returns at once.
            qbooksWindow.Show();
        }

        private void btnSchedulingDetailsExcelExport_Click(object sender, RoutedEventArgs e)
        {
            // CSV export of the scheduling details grid, using the same pick-build-write flow as
            // the other exports.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            Boolean bSavedFile = false;

            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor = Cursors.Wait;
                var data = ExportSchedulingDetailsDataGrid();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void tcOperational_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flag is cleared first, so it stays true only while the Scheduling Details tab is
            // selected.
            _isSchedulingDetailsReportSelected = false;
            // Matches the tab by its header text, ignoring case; renaming that header would stop
            // the flag from ever being set.
            if (((TabItem)tcOperational.SelectedItem).Header.ToString().Equals("Scheduling Details", StringComparison.InvariantCultureIgnoreCase))
            {
                _isSchedulingDetailsReportSelected = true;
            }
        }

        private void _btnMTMLinkExport_Click(object sender, RoutedEventArgs e)
        {
            // CSV export through ExportBillingDataGridForMTMLink with the same save flow as the
            // other exports.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            Boolean bSavedFile = false;

            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                this.Cursor = Cursors.Wait;
                var data = ExportBillingDataGridForMTMLink();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(data);
                            sw.Close();
                        }

                        // The stream is closed explicitly before the success flag is set; the
                        // enclosing using still disposes it afterwards.
                        stream.Close();
                        bSavedFile = true;
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            if (bSavedFile)
            {
                MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }
    }
}
