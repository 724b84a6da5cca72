/*
 * Previews and imports onboarding data from a CSV through OnboardingTool, driven by the tool's
 * events. A file chosen with Import is read by a new tool, which raises OnReadCSV. The control
 * then shows the confirmation panel, subscribes to status and completion events, and awaits
 * ProcessImport. On completion each parsed user is checked against _curEmpList by email, and the
 * users, vehicles, company name and funding sources are shown. The host must assign _curEmpList
 * before an import completes. The confirm button then persists through the tool kept in
 * _onboardingTool. A separate billing CSV path and two API test buttons use their own tools.
 */
using CymeVel.Tools;
using Microsoft.Win32;
using SVModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using System;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for OnBoardUserControl.xaml
    /// </summary>
    public partial class OnBoardUserControl : UserControl
    {
        public delegate void CancelClick(object sender);
        /// <summary>
        /// Raised by the close button; the host decides what closing means.
        /// </summary>
        public event CancelClick OnCancelClick;
        /// <summary>
        /// Existing employees supplied by the host; matched against imported users by email on
        /// completion.
        /// </summary>
        public List<NEmployee> _curEmpList;
        /// <summary>
        /// Tool from the latest Import or billing import; the confirm button persists through
        /// whichever was created last.
        /// </summary>
        OnboardingTool _onboardingTool;
        public OnBoardUserControl()
        {
            InitializeComponent();
            // The result grids stay hidden until an import completes.
            gridDataGrids.Visibility = Visibility.Hidden;
            boarderVehciels.Visibility = Visibility.Hidden;
        }


        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV Files|*.csv";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = false;

            string filePath = "";
            //open dialog
            if (openFileDialog.ShowDialog() == true)
                filePath = openFileDialog.FileName;

            // A cancelled dialog leaves filePath empty, File.Exists returns false, and nothing
            // happens.
            if (File.Exists(filePath))
            {
                // A new tool per import means handlers attached to an earlier tool are not raised
                // again.
                _onboardingTool = new OnboardingTool();
                try
                {
                    var sr = new StreamReader(filePath);
                    // Subscribed before reading so the event raised by the read reaches this
                    // control.
                    _onboardingTool.OnReadCSV += Obt_OnReadCSV;
                    _onboardingTool.ReadOnboardCSV(sr);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Status and completion handlers are attached only once the CSV has been read; the wait
        /// cursor stays until ProcessImport finishes.
        /// </summary>
        private async void Obt_OnReadCSV(object sender)
        {
            OnboardingTool obt = (OnboardingTool)sender;

            spLooksGood.Visibility = Visibility.Visible;
            obt.OnStatusChange += Obt_OnStatusChange;
            obt.OnImportComplete += Obt_OnImportComplete;
            Cursor = System.Windows.Input.Cursors.Wait;
            await obt.ProcessImport();
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void Obt_OnStatusChange(object sender)
        {
            OnboardingTool obt = (OnboardingTool)sender;
            // Dispatcher.Invoke runs the update on the UI thread, whichever thread raises the
            // status event.
            tbTranspCoName.Dispatcher.Invoke(() =>
            {
                tbTranspCoName.Text = obt.StatusString;
            });
        }

        private void Obt_OnImportComplete(object sender)
        {
            gridDataGrids.Visibility = Visibility.Visible;
            boarderVehciels.Visibility = Visibility.Visible;

            OnboardingTool obt = (OnboardingTool)sender;
            foreach(OnboardingTool.User usr in obt._UserList)
            {
                // Compares emails case-insensitively by upper-casing both sides; the first match
                // wins.
                NEmployee empExists = _curEmpList.Where(x => x.Email.ToUpper() == usr.Email.ToUpper()).FirstOrDefault();
                if (empExists != null)
                {
                    usr.EmployeeId = empExists.EmployeeId;
                    // Any email match is flagged, whether or not an update is needed.
                    usr.WasError = true;
                    // A differing license number or expiration marks an update. ExistingEmp then
                    // holds the employee object from _curEmpList with the new license number,
                    // expiration and state written into it. The state is copied but is not
                    // compared.
                    if (empExists.DLNumber != usr.DLNumber || empExists.DriversLicenseExpirationDate != usr.DLExpiration)
                    {
                        usr.ExistingEmp = empExists;
                        usr.ExistingEmp.DLNumber = usr.DLNumber;
                        usr.ExistingEmp.DriversLicenseExpirationDate = usr.DLExpiration;
                        usr.ExistingEmp.DriversLicenseState = usr.DLState;
                        usr.ErrorMessage = "User already exists,update.";
                    }
                    else
                        usr.ErrorMessage = "User already exists.";
                }
                    
            }
            dgUsers.ItemsSource = obt._UserList;
            dgVehics.ItemsSource = obt._VehicleList;
            tbTranspCoName.Text = obt._TranspoCompanyName;
            // Funding sources are shown as one comma-separated string, e.g. "A,B".
            tbFundingSource.Text = string.Join(",", obt.FundingSources);
        }
        /// <summary>
        /// Resets the preview panel, the grid sources and the company name.
        /// </summary>
        public void Clear()
        {
            spLooksGood.Visibility = Visibility.Hidden;
            dgUsers.ItemsSource = null;
            dgVehics.ItemsSource = null;
            tbTranspCoName.Text = null;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancelClick != null)
                OnCancelClick(this);
        }

        private void btnImportForReal_Click(object sender, RoutedEventArgs e)
        {
            spLooksGood.Visibility = Visibility.Hidden;
            // Hides the confirmation panel, then persists the data held by the tool from the most
            // recent import.
            _onboardingTool.PersistOnboardData();
        }

        private void btnTestVINAPI_Click(object sender, RoutedEventArgs e)
        {
            // A throwaway tool tests the VIN lookup against the text in textBoxLP and shows the
            // result string.
            OnboardingTool obt = new OnboardingTool();
            MessageBox.Show(obt.TestVINAPI(textBoxLP.Text));
        }

        private void btnTestLpAPI_Click(object sender, RoutedEventArgs e)
        {
            OnboardingTool obt = new OnboardingTool();
            MessageBox.Show(obt.TestLPAPI(textBoxLP.Text, textBoxLPState.Text));
        }

        private void btnImportBilling_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV Files|*.csv";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = false;

            string filePath = "";
            //open dialog
            if (openFileDialog.ShowDialog() == true)
                filePath = openFileDialog.FileName;

            if (File.Exists(filePath))
            {
                _onboardingTool = new OnboardingTool();
                try
                {
                    var sr = new StreamReader(filePath);
                    // Billing import follows the same dialog and file check; once read, the
                    // handler asks the same tool for billing info.
                    _onboardingTool.OnReadBillingCSV += _onboardingTool_OnReadBillingCSV;
                    _onboardingTool.ReadOnboardBillingCSV(sr);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void _onboardingTool_OnReadBillingCSV(object sender)
        {
            OnboardingTool obt = (OnboardingTool)sender;
            obt.GetBillingInfo();
        }
    }
}
