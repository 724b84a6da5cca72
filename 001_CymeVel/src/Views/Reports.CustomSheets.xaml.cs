/*
 * Part of the Reports page that manages custom trip sheet and billing sheet report definitions,
 * exports the billing grid to text files, and keeps the "show inactive" checkboxes in a local
 * settings file. New or existing definitions are edited in TripSheetColWindow. On OK, new ones go
 * to TripSheetColDefTool.UpdateTripSheetDef. Deletes go through the report service asynchronously,
 * and the definitions are reloaded once the call completes. GetCheckboxLocalSettings fills
 * userSettings and _userSettingsPath, which SaveCheckboxLocalSettings later relies on, so it must
 * run first.
 */
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.Tools;
using Microsoft.Win32;
using Newtonsoft.Json;
using SchAlgoLib;
using SVModel;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinForms = System.Windows.Forms;
using CymeVel.Model;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        private void BtnEditFormatCbo_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the row's TripSheetDef, and the window edits that same
            // object as its own DataContext; the cast uses "as", so a non-TripSheetDef context
            // yields null.
            var selTrip = ((Button)sender).DataContext as TripSheetDef;
            var customColWin = new TripSheetColWindow() { DataContext = selTrip, CurContext = TripSheetColWindow.DisplayContext.TripSheet };
            customColWin.Closed += new EventHandler(colSetupWindow_Closed);
            customColWin.ShowDialog();
        }

        private void BtnAddNewCustomTripSheet_Click(object sender, RoutedEventArgs e)
        {
            var customColWin = new TripSheetColWindow();
            // The new definition gets the next report number from GetNextReportNum, a placeholder
            // name and the application's time format string.
            var defTrip = TripSheetDef.CreateDefaultTripSheetDef(TripSheetColDefTool.GetNextReportNum(), "my new report", ((App)Application.Current).TimeFormatString);

            // The id is cleared to Guid.Empty before editing; both add buttons do this and share
            // AddNewTripSheetWindow_Closed, which passes the edited definition to
            // UpdateTripSheetDef.
            defTrip.TripSheetId = Guid.Empty;
            customColWin.DataContext = defTrip;
            customColWin.CurContext = TripSheetColWindow.DisplayContext.TripSheet;
            customColWin.Closed += new EventHandler(AddNewTripSheetWindow_Closed);
            customColWin.ShowDialog();
        }

        private void AddNewTripSheetWindow_Closed(object sender, EventArgs e)
        {
            var tripColSender = sender as TripSheetColWindow;
            // DialogResult is a nullable bool, so only an explicit true saves; false or null
            // (window closed) discards the new definition.
            if (tripColSender.DialogResult == true)
            {
                // The page is disabled before the update call starts; nothing in this handler
                // enables it again.
                this.IsEnabled = false;
                TripSheetColDefTool.UpdateTripSheetDef((TripSheetDef)tripColSender.DataContext);
            }
        }

        private void CboCustomReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var localCbo = sender as ComboBox;
            // SelectedItem can be null while the list is cleared or reloaded, and then nothing is
            // changed.
            if (localCbo.SelectedItem != null)
            {
                var tripSheet = localCbo.SelectedItem as TripSheetDef;
                // Context decides which selected id and which active definition are updated, so
                // billing and trip sheet choices are kept separately and only the matching preview
                // is refreshed.
                if (tripSheet.Context == TripSheetDef.ReportContext.BillingSheet)
                {
                    TripSheetDisplayOptions.SelectedCustomBillingSheetReportId = tripSheet.TripSheetId;
                    TripSheetColDefTool.CurActiveBillingSheetDef = tripSheet;
                    RefreshBillingSheetPreview();
                }
                else
                {
                    TripSheetDisplayOptions.SelectedCustomTripSheetReportId = tripSheet.TripSheetId;
                    TripSheetColDefTool.CurActiveTripSheetDef = tripSheet;
                    RefreshTripSheetPreview();
                }
            }
        }

        private void BtnAddNewCustomBillingReport_Click(object sender, RoutedEventArgs e)
        {
            var customColWin = new TripSheetColWindow();
            var defTrip = TripSheetDef.CreateDefaultBillingSheetDef(TripSheetColDefTool.GetNextReportNum(), "my new report", ((App)Application.Current).TimeFormatString);

            defTrip.TripSheetId = Guid.Empty;
            customColWin.DataContext = defTrip;
            customColWin.CurContext = TripSheetColWindow.DisplayContext.BillingSheet;
            customColWin.Closed += new EventHandler(AddNewTripSheetWindow_Closed);
            customColWin.ShowDialog();
        }

        private void ButtonDeleteTripSheetDef_Click(object sender, RoutedEventArgs e)
        {
            var itemToDelete = (TripSheetDef)((Button)sender).DataContext;
            // Only Yes deletes; No and Cancel both leave the definition untouched.
            if (MessageBox.Show("Are you SURE you want to delete report definition '" + itemToDelete.Name + "'?", "Confirm Delete",
                MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
            {
                ReportingServiceClient proxy = ((App)(Application.Current)).GetReportServiceClient();
                // A completion handler is attached to the proxy returned by GetReportServiceClient
                // before the async call starts, so the reload runs when the service answers.
                proxy.DeleteReportDefCompleted += new EventHandler<AsyncCompletedEventArgs>(DeleteReportDefProxy_DeleteReportDefCompleted);
                proxy.DeleteReportDefAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId,
                    itemToDelete.TripSheetId);
                // The wait cursor stays until DeleteReportDefProxy_DeleteReportDefCompleted resets
                // it.
                this.Cursor = Cursors.Wait;
            }
        }
        private void DeleteReportDefProxy_DeleteReportDefCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The event args are not examined, so the page is disabled and the definitions
            // reloaded whatever the call's outcome.
            this.Cursor = Cursors.Arrow;
            IsEnabled = false;
            TripSheetColDefTool.GetTripSheetDefs();
        }

        private void radioUseActualTimes_Checked(object sender, RoutedEventArgs e)
        {
            // These two handlers keep the radio buttons exclusive: checking actual times unchecks
            // estimated, and unchecking actual checks estimated, so one of the two stays selected.
            radioUseEstimatedTimes.IsChecked = false;
            radioUseActualTimes.IsChecked = true;
        }

        private void radioUseActualTimes_Unchecked(object sender, RoutedEventArgs e)
        {
            radioUseActualTimes.IsChecked = false;
            radioUseEstimatedTimes.IsChecked = true;
        }

        private void _btnWellTransExport_Click(object sender, RoutedEventArgs e)
        {
            // validSave becomes true only after the file has been written without an exception, so
            // cancelling the dialog or a failed write shows no success message.
            var validSave = false;
            // Configure save file dialog box
            var dlg = new SaveFileDialog
            {
                DefaultExt = "txt",
                Filter = "TXT Files (*.txt)|*.txt|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // Show save file dialog box
            if (dlg.ShowDialog() == true)
            {
                // The wait cursor covers only building the export string, not the file write.
                this.Cursor = Cursors.Wait;
                // Create file as string
                var xmlString = ExportBillingDataGridForWellTrans();
                this.Cursor = Cursors.Arrow;
                try
                {
                    // OpenFile creates or truncates the chosen file, and any exception from
                    // opening or writing is shown in a message box.
                    using (var saveFile = dlg.OpenFile())
                    {
                        using (var writer = new StreamWriter(saveFile))
                        {
                            writer.Write(xmlString);
                            writer.Close();
                        }
                        validSave = true;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }

            }
            if (validSave)
            {
                // SafeFileName is the chosen file name without its directory.
                MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void _btnTNCarriersExport_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the well-transport export, but the text comes from
            // ExportBillingDataGridForTNCarriers.
            var validSave = false;
            // Configure save file dialog box
            var dlg = new SaveFileDialog
            {
                DefaultExt = "txt",
                Filter = "TXT Files (*.txt)|*.txt|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // Show save file dialog box
            if (dlg.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                // Create file as string
                var xmlString = ExportBillingDataGridForTNCarriers();
                this.Cursor = Cursors.Arrow;
                try
                {
                    using (var saveFile = dlg.OpenFile())
                    {
                        using (var writer = new StreamWriter(saveFile))
                        {
                            writer.Write(xmlString);
                            writer.Close();
                        }
                        validSave = true;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }

            }
            if (validSave)
            {
                MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private void DisplayCulledMessage()
        {
            // _culledDate is shown as month-day-year with two-digit month and day and a four-digit
            // year.
            MessageBox.Show($"Data beyond {_culledDate.ToString("MM-dd-yyyy")} has been archived.\r\n\r\nPlease reach out to support@vendor.example if you need to obtain this data.",
                "Data Archived", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void GetCheckboxLocalSettings()
        {
            // A fresh MySettings exists even when no settings directory can be created, so the
            // checkbox assignments below always have values.
            userSettings = new MySettings();
            var path = MySettings.CreateSettingsDirectory();
            if (!String.IsNullOrEmpty(path))
            {
                // _userSettingsPath is set only when a directory path comes back; otherwise it
                // keeps its previous value, and if that is empty SaveCheckboxLocalSettings skips
                // saving.
                _userSettingsPath = $@"{path}\{userSettingsFilename}";
            }
            if (!String.IsNullOrEmpty(path) && File.Exists(_userSettingsPath))
            {
                userSettings = MySettings.Read(_userSettingsPath);
            }
            else
            {
                // Without a stored file, all six include-inactive flags default to true.
                userSettings.IncludeInactiveEmployees = true;
                userSettings.IncludeInactiveFundingSources = true;
                userSettings.IncludeInactivePatients = true;
                userSettings.IncludeInactiveRuns = true;
                userSettings.IncludeInactiveSpaceTypes = true;
                userSettings.IncludeInactiveVehicles = true;
            }
            _checkBoxShowInactiveEmployees.IsChecked = userSettings.IncludeInactiveEmployees;
            _checkBoxShowInactiveFundingSources.IsChecked = userSettings.IncludeInactiveFundingSources;
            // The patients checkbox belongs to custLookupControl rather than to this page.
            custLookupControl._checkBoxShowInactivePatients.IsChecked = userSettings.IncludeInactivePatients;
            _checkBoxShowInactiveRuns.IsChecked = userSettings.IncludeInactiveRuns;
            _checkBoxShowInactiveSpaceTypes.IsChecked = userSettings.IncludeInactiveSpaceTypes;
            _checkBoxShowInactiveVehicles.IsChecked = userSettings.IncludeInactiveVehicles;
        }

        private void SaveCheckboxLocalSettings()
        {
            // With no settings path there is nowhere to write, so the method returns.
            if (String.IsNullOrEmpty(_userSettingsPath))
            {
                return;
            }
            if (TestSettingsForSave())
            {
                // Any existing file is deleted before MySettings.Save writes the current values.
                if (File.Exists(_userSettingsPath))
                {
                    File.Delete(_userSettingsPath);
                }
                userSettings.Save(_userSettingsPath);
            }
        }

        /// <summary>
        /// Returns true, after copying all six checkbox states into userSettings, when at least one
        /// checkbox differs from the stored setting, and false when all match, so an unchanged file
        /// is not rewritten. For example, with only the vehicles box unticked, the last comparison
        /// fails, all six values are copied, true is returned, and the file is saved.
        /// </summary>
        private bool TestSettingsForSave()
        {
            var isSame = false;
            // IsChecked is a nullable bool, so a null checkbox state compares unequal to the
            // stored bool.
            if (_checkBoxShowInactiveEmployees.IsChecked == userSettings.IncludeInactiveEmployees &&
                _checkBoxShowInactiveFundingSources.IsChecked == userSettings.IncludeInactiveFundingSources &&
                custLookupControl._checkBoxShowInactivePatients.IsChecked == userSettings.IncludeInactivePatients &&
                _checkBoxShowInactiveRuns.IsChecked == userSettings.IncludeInactiveRuns &&
                _checkBoxShowInactiveSpaceTypes.IsChecked == userSettings.IncludeInactiveSpaceTypes &&
                _checkBoxShowInactiveVehicles.IsChecked == userSettings.IncludeInactiveVehicles)
            {
                return isSame;
            }
            userSettings.IncludeInactiveEmployees = _checkBoxShowInactiveEmployees.IsChecked.Value;
            userSettings.IncludeInactiveFundingSources = _checkBoxShowInactiveFundingSources.IsChecked.Value;
            userSettings.IncludeInactivePatients = custLookupControl._checkBoxShowInactivePatients.IsChecked.Value;
            userSettings.IncludeInactiveRuns = _checkBoxShowInactiveRuns.IsChecked.Value;
            userSettings.IncludeInactiveSpaceTypes = _checkBoxShowInactiveSpaceTypes.IsChecked.Value;
            userSettings.IncludeInactiveVehicles = _checkBoxShowInactiveVehicles.IsChecked.Value;
            // Despite the variable's name, true here means the checkboxes and settings differed
            // and the settings were updated.
            isSame = true;
            return isSame;
        }
    }
}
