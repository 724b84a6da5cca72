/*
 * Gathers export options for the trips in TripList and writes the export files into a folder the
 * user picks. The window calls TintWindows on load and UntintWindows on close, keeping the two
 * paired, and loads the client's employees asynchronously while open. Export hands those employees
 * to ZollExportTool through its static EmployeeList before calling CreateExport, so the tool
 * receives null until the employee fetch has succeeded.
 */
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for ZollOptionsWindow.xaml
    /// </summary>
    public partial class ZollOptionsWindow : Window
    {
        public IEnumerable<CymeVel.Model.SchTrip> TripList { get; set; }

        List<NEmployee> _EmployeeList;

        public ZollOptionsWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += ZollOptionsWindow_Loaded;
            this.Closed += ZollOptionsWindow_Closed;
        }

        private void ZollOptionsWindow_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private void ZollOptionsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();

            var servClient = ((App)Application.Current).GetSVServiceClient();
            servClient.GetEmployeesQuickCompleted += GetEmployeesProoxy_GetEmployeesQuickCompleted;
            servClient.GetEmployeesQuickAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        void GetEmployeesProoxy_GetEmployeesQuickCompleted(object sender, GetEmployeesQuickCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
            {
                return;
            }
            // The list is replaced only on a successful, uncancelled call; otherwise it keeps its
            // earlier value.
            _EmployeeList = e.Result.ToList();
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            ZollExportTool.EmployeeList = this._EmployeeList;
            ZollExportTool.AddressOption option;
            // The radio buttons are checked in order; when neither customer option is checked, the
            // trip pickup address is used.
            if (this.radioUseCustomerHomeAddress.IsChecked == true)
            {
                option = ZollExportTool.AddressOption.CustomerHomeAddress;
            }
            else if (this.radioUseCustomerMailing.IsChecked == true)
            {
                option = ZollExportTool.AddressOption.CustomerMailingAddress;
            }
            else
            {
                option = ZollExportTool.AddressOption.TripPickupAddress;
            }

            var folderBrowser = new System.Windows.Forms.FolderBrowserDialog();

            System.Windows.Forms.DialogResult result = folderBrowser.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    List<ZollExportTool.ZollExport> fileList = ZollExportTool.CreateExport(this.TripList.ToList(), option, this.checkBoxIncludePayorInfo.IsChecked == true);
                    string folderPath = folderBrowser.SelectedPath;
                    foreach (var zollFile in fileList)
                    {
                        // Each file is written under its own name in the chosen folder, replacing
                        // any file of that name. An exception stops the loop and leaves the files
                        // already written in place.
                        File.WriteAllText(folderPath + "/" + zollFile.FileName, zollFile.FileContents);
                    }

                    MessageBox.Show("Zoll Export complete! " + fileList.Count + " files created.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Export Error");
                }
            }

            // The button becomes "Done" after any export attempt, including a dismissed folder
            // dialog, which changes what BtnCancel_Click returns.
            this.btnCancel.Content = "Done";
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The button text decides the result: "Cancel" closes with false, and the "Done" set
            // after an export closes with true.
            if ((string)((Button)sender).Content == "Cancel")
            {
                this.DialogResult = false;
            }
            else
            {
                this.DialogResult = true;
            }
        }
    }
}
