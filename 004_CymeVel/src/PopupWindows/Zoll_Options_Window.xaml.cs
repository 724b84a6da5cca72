/*
 * Dialog that exports trips supplied by the caller into files in a folder the user picks, with
 * options for which address to use and whether to include payor information. On load it tints the
 * other windows and asks the service for the client's employees without blocking; the completion
 * handler stores them for the export. Export passes the employees and the chosen options to
 * ZollExportTool, writes each returned file into the folder and relabels Cancel to Done. That
 * button sets DialogResult to close the window, and the Closed handler removes the tint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using CymeVel.SVServiceReference;
using System.Windows.Controls;
using SVModel;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for ZollOptionsWindow.xaml
    /// </summary>

    public partial class ZollOptionsWindow : Window
    {
        /// <summary>
        /// Stays null until GetEmployeesQuick completes successfully; export passes it on in either
        /// case.
        /// </summary>
        private List<NEmployee> _EmployeeList;
        /// <summary>
        /// Set by the caller before export; it is converted to a list inside the export's try
        /// block.
        /// </summary>
        public IEnumerable<SchTrip> TripList { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ZollOptionsWindow()
        {
            InitializeComponent();

            // Center's window on system's desktop  
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += ZollOptionsWindow_Loaded;
            Closed += ZollOptionsWindow_Closed;

        }

        private void ZollOptionsWindow_Closed(object sender, EventArgs e)
        {
            //Untints all windows from the Tools namespace to remove the cloudy blur from existing windows
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Loads the employee list
        /// </summary>
        private void ZollOptionsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //Tints all windows from the Tools namespace to create a cloudy blur effect behind the popup window
            WindowAnimationTool.TintWindows();

            // The handler is attached before the async call starts so its completion is caught;
            // the wait cursor shows until the handler runs.
            Service1Client client = ((CymeVel.App)Application.Current).GetSVServiceClient();
            client.GetEmployeesQuickCompleted +=
                 GetEmployeesProoxy_GetEmployeesQuickCompleted;
            client.GetEmployeesQuickAsync(((CymeVel.App)Application.Current).WCFToken, ((CymeVel.App)Application.Current).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        private void GetEmployeesProoxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            // On error or cancellation the list keeps its old value and nothing is reported; the
            // cursor has already been reset.
            if (e.Error != null || e.Cancelled)
            {
                return;
            }
            _EmployeeList = e.Result.ToList();
        }

        /// <summary>
        /// Export button click
        /// </summary>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            ZollExportTool.EmployeeList = _EmployeeList;

            ZollExportTool.AddressOption addOption;

            // Options are checked in order, so the trip pickup address is used when neither
            // customer option is selected.
            if (radioUseCustomerHomeAddress.IsChecked.GetValueOrDefault(false))
            {
                addOption = ZollExportTool.AddressOption.CustomerHomeAddress;
            }
            else if (radioUseCustomerMailing.IsChecked.GetValueOrDefault(false))
            {
                addOption = ZollExportTool.AddressOption.CustomerMailingAddress;
            }
            else
            {
                addOption = ZollExportTool.AddressOption.TripPickupAddress;
            }

            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            var result = dialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    //Create Zoll export files
                    var exports = ZollExportTool.CreateExport(TripList.ToList(), addOption, checkBoxIncludePayorInfo.IsChecked.GetValueOrDefault());

                    //Write all files to selected direrctory
                    var parentDir = dialog.SelectedPath;

                    foreach (var export in exports)
                    {
                        // Each file name from the tool is joined to the chosen folder; an
                        // exception stops the remaining writes and its message is shown.
                        System.IO.File.WriteAllText(parentDir + "/" + export.FileName, export.FileContents);
                    }

                    MessageBox.Show("Zoll Export complete! " + exports.Count().ToString() + " files created.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Export Error");
                }
            }

            // Runs whether or not a folder was chosen, so the button then closes the dialog with a
            // true result.
            btnCancel.Content = "Done";
        }


        /// <summary>
        /// Cancel button click
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The label decides the result: Cancel gives false and Done gives true.
            if ((string)((Button)sender).Content == "Cancel")
            {
                DialogResult = false;
            }
            else
            {
                DialogResult = true;
            }
        }
    }
}
