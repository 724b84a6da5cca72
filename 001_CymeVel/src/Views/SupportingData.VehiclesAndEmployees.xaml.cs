/*
 * Code-behind for a page that maintains a client's supporting data: vehicle groups, trip charges,
 * vehicles, employees, a test email, a zip lookup, a vehicle CSV export, vehicle change history,
 * broker vehicle ID matching and the merging of pending broker vehicles and drivers. Most actions
 * follow one pattern: subscribe a Completed handler on a service client, start the async call and
 * show the wait cursor, then restore the arrow cursor in the handler and rebind the affected grid.
 * Edit actions first check the shared _unEditableLinks list and stop with a message if their area
 * is listed. Other page fields carry state between handlers: _vehicleList, the charge and paid
 * change flags, the combo box suppression flag and list, and _ignoreVehicChange.
 */
using CymeVel.Converters;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools.LogisticareAPI;
using CymeVel.User_Controls;
using Microsoft.Win32;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        #region Vehicle Groups

        /// <summary>
        /// Opens a blank group in VehicleGroupChildWindow; nothing is stored until
        /// vehicGroupWindow_Closed sees a confirmed dialog. Users whose _unEditableLinks contains
        /// "Groups" are stopped first.
        /// </summary>
        private void btnAddVehicleGroup_Click(object sender, RoutedEventArgs e)
        {
            // The comparison ignores case, so "groups" or "GROUPS" in the list blocks the action
            // as well.
            if (_unEditableLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You do not have permission to add Vehicle Group");
                return;
            }

            var vw = new VehicleGroupChildWindow();
            // Guid.Empty marks a group the server has not stored yet, and the empty strings give
            // the window empty text rather than nulls.
            var newVehicGroup = new VehicleGroup
            {
                Description = string.Empty,
                HexColor = string.Empty,
                Name = string.Empty,
                VehicleGroupId = Guid.Empty
            };
            vw.DataContext = newVehicGroup;
            // ShowDialog does not return until the window has closed, so the Closed handler has to
            // be attached before the call.
            vw.Closed += vehicGroupWindow_Closed;
            vw.ShowDialog();
        }

        /// <summary>
        /// Only a DialogResult of true sends the group. Null, from closing the window without
        /// choosing, and false both drop the blank group.
        /// </summary>
        void vehicGroupWindow_Closed(object sender, EventArgs e)
        {
            var vw = (VehicleGroupChildWindow)sender;
            if (vw.DialogResult != null && ((bool)(vw.DialogResult)))
            {
                var svc = ((App)Application.Current).GetBrokerageServiceProxy();
                svc.AddNewVehicleGroupCompleted += brokerageServiceProxy_AddNewVehicleGroupCompleted;
                // The DataContext is the same object the window edited through binding, so it
                // carries whatever the user typed.
                svc.AddNewVehicleGroupAsync(((App)Application.Current).User.SVClientId, (VehicleGroup)vw.DataContext);

                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// A failed add shows the server's message, but the grid is reloaded either way so it
        /// reflects what the server holds.
        /// </summary>
        void brokerageServiceProxy_AddNewVehicleGroupCompleted(object sender, BrokerageService.AddNewVehicleGroupCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
            }

            BindVehicleGroupDataGrid();
        }

        /// <summary>
        /// Reloads every group for the current client, and through the completion handler refreshes
        /// the grid, App.VehicleGroups and the group combo box.
        /// </summary>
        void BindVehicleGroupDataGrid()
        {
            var svc = ((App)Application.Current).GetBrokerageServiceProxy();
            svc.GetVehicleGroupsCompleted += brokerageServiceProxy_GetVehicleGroupsCompleted;
            svc.GetVehicleGroupsAsync(((App)Application.Current).User.SVClientId);

            this.Cursor = Cursors.Wait;
        }

        void brokerageServiceProxy_GetVehicleGroupsCompleted(object sender, BrokerageService.GetVehicleGroupsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Each returned group gets a PropertyChanged hook, so any later edit to a group in the
            // grid is sent straight to the server by vehicGroup_PropertyChanged.
            foreach (VehicleGroup grp in e.Result)
            {
                grp.PropertyChanged += new PropertyChangedEventHandler(vehicGroup_PropertyChanged);
            }

            // The grid, App.VehicleGroups and cboVehicGroup all share this one collection, so a
            // change to a group is visible in all three.
            dgVehicleGroups.ItemsSource = e.Result;
            ((App)Application.Current).VehicleGroups = e.Result;

            cboVehicGroup.ItemsSource = ((App)Application.Current).VehicleGroups;
        }

        /// <summary>
        /// Every single property change sends the whole group. No Completed handler is attached and
        /// the cursor is not changed, so the user gets no result from this save.
        /// </summary>
        void vehicGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var itm = (VehicleGroup)sender;
            ((App)Application.Current).GetBrokerageServiceProxy().UpdateVehicleGroupAsync(((App)Application.Current).User.SVClientId, itm);
        }

        /// <summary>
        /// A different group selection reloads the vehicle list through BindVehicles.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindVehicles();
        }
        #endregion

        #region Charge

        /// <summary>
        /// Needs edit rights on "Trips". Charges are saved before billing history. When both
        /// _wasChargeChange and _wasPaidChange are set, only the charge save starts here, and
        /// client_SaveTripChargesCompleted starts the billing history save, so the two calls run
        /// one after the other.
        /// </summary>
        private void btnSaveChargeChanges_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You do not have permission to edit Trips ");
                return;
            }

            var trp = (SchTrip)dgAllTrips.SelectedItem;
            if (trp != null)
            {
                // Both totals come from the ChargeControl hosted in borderChargeControl; when the
                // border is empty nothing is saved.
                var cc = (ChargeControl)borderChargeControl.Child;
                if (cc != null)
                {
                    var svc = ((App)Application.Current).GetSVServiceClient();
                    if (_wasChargeChange)
                    {
                        this.Cursor = Cursors.Wait;
                        // The trip's TripCharge is set to the control's total before the call,
                        // while the service receives the individual TripCharges as a collection.
                        trp.TripCharge = cc.ChargeTotal;
                        svc.SaveTripChargesCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripChargesCompleted);
                        svc.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trp.TripGUID, trp.TripCharges.ToObservableCollection(), ((App)Application.Current).User.Email);
                    }
                    else if (_wasPaidChange)
                    {
                        this.Cursor = Cursors.Wait;
                        // This branch runs only when the charges are unchanged; a paid change made
                        // together with a charge change is handled after the charge save
                        // completes.
                        trp.AmountPaid = cc.PaidTotal;
                        svc.SaveTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripBillingHistoryCompleted);
                        svc.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trp.TripGUID, trp.TripBillingHistory.ToObservableCollection(), ((App)Application.Current).User.Email);
                    }
                }
            }
        }

        /// <summary>
        /// Ends the save sequence: the paid flag is cleared and the save button turns off until
        /// another change turns it back on.
        /// </summary>
        private void client_SaveTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            _wasPaidChange = false;
            btnSaveChargeChanges.IsEnabled = false;
        }

        /// <summary>
        /// Example: with both flags set, the click saves the charges. Here _wasChargeChange becomes
        /// false and _wasPaidChange is still true, so the billing history is sent and its own
        /// handler disables the button. With only a charge change, the button is disabled in the
        /// else branch.
        /// </summary>
        private void client_SaveTripChargesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            _wasChargeChange = false;
            if (_wasPaidChange)
            {
                // The trip is read again from the grid, so the billing history sent is that of the
                // trip selected when the charge save returns.
                var trp = (SchTrip)dgAllTrips.SelectedItem;
                if (trp != null)
                {
                    var cc = (ChargeControl)borderChargeControl.Child;
                    if (cc != null)
                    {
                        var svc = ((App)Application.Current).GetSVServiceClient();
                        trp.AmountPaid = cc.PaidTotal;
                        svc.SaveTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_SaveTripBillingHistoryCompleted);
                        svc.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trp.TripGUID, trp.TripBillingHistory.ToObservableCollection(), ((App)Application.Current).User.Email);
                        this.Cursor = Cursors.Wait;
                    }
                }
            }
            else
                btnSaveChargeChanges.IsEnabled = false;
        }

        #endregion

        #region Vehicles

        /// <summary>
        /// Needs edit rights on "Vehicles(1)". The window gets a new Vehicle filled from the row's
        /// fields instead of the row itself, so the row object is not the one edited. The grid
        /// picks up the saved values when BindVehicles reloads it.
        /// </summary>
        private void buttonEditVehicle_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You don't have permission to edit vehicles");
                return;
            }

            var iButton = (Button)sender;
            var vehicle = (Vehicle)iButton.DataContext;

            var vw = new NewVehicleWindows();
            var newVehicle = new SVModel.Vehicle
            {
                CapacityType = vehicle.CapacityType,
                Comment = vehicle.Comment,
                Name = vehicle.Name,
                VIN = vehicle.VIN,
                VehicleId = vehicle.VehicleId,
                TheCapacityType = vehicle.TheCapacityType,
                Inactive = vehicle.Inactive,
                VehicleGroupId = vehicle.VehicleGroupId,
                ImageURL = vehicle.ImageURL,
                MDCLogin = vehicle.MDCLogin,
                LicencePlate = vehicle.LicencePlate,
                ClientDefined1 = vehicle.ClientDefined1,
                LogisticareID = vehicle.LogisticareID,
                Make = vehicle.Make,
                Model = vehicle.Model,
                Color = vehicle.Color,
                Year = vehicle.Year,
                InspectionTemplates = vehicle.InspectionTemplates,
                MASRegId = vehicle.MASRegId,
                MASExpDate = vehicle.MASExpDate,
                VehicleType = vehicle.VehicleType
            };
            vw.Closed += myWindow_Closed;
            vw.DataContext = newVehicle;
            vw.ShowDialog();
        }

        /// <summary>
        /// DialogResult is a nullable bool; comparing it to true sends the update only for a
        /// confirmed dialog, so null and false both leave the server unchanged.
        /// </summary>
        void myWindow_Closed(object sender, EventArgs e)
        {
            var vw = (NewVehicleWindows)sender;
            if (vw.DialogResult == true)
            {
                var svc = ((App)Application.Current).GetSVServiceClient();
                svc.UpdateVehicleCompleted += updateVEhicleClient_UpdateVehicleCompleted;
                svc.UpdateVehicleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (Vehicle)vw.DataContext, ((App)Application.Current).User.Email);

                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// The vehicle list is reloaded whether or not the update succeeded.
        /// </summary>
        void updateVEhicleClient_UpdateVehicleCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            BindVehicles();
        }

        #endregion

        #region Testing
        /// <summary>
        /// Sends a test message through the report service's error email call. The sender is a
        /// NEmployee built from the logged-in user, with the typed address as Email and the client
        /// name tagged with the app version and " Test Email". No wait cursor is shown.
        /// </summary>
        private void btnSendTestEmail_Click(object sender, RoutedEventArgs e)
        {
            var svc = ((App)Application.Current).GetReportServiceClient();
            svc.EmailClientErrorCompleted += emailTestClient_EmailClientErrorCompleted;
            var emp = new NEmployee()
            {
                SVClientId = ((App)Application.Current).User.SVClientId,
                Email = textBoxToTestEmail.Text,
                SVClientName = ((App)Application.Current).User.SVClientName + "- " + Utils.VersionObject.APP_VERSION + " Test Email",
                AllowScheduleEdit = ((App)Application.Current).User.AllowScheduleEdit,
                EmployeeId = ((App)Application.Current).User.EmployeeId,
            };
            svc.EmailClientErrorAsync(emp, textBoxTestEmailBody.Text);
        }

        void emailTestClient_EmailClientErrorCompleted(object sender, ReportService.EmailClientErrorCompletedEventArgs e)
        {
            // The service returns error text; a null or empty result means the mail went out.
            if (!string.IsNullOrEmpty(e.Result))
            {
                MessageBox.Show("Email error:" + e.Result);
            }
            else
                MessageBox.Show("Email sent!");
        }

        #endregion

        /// <summary>
        /// Clears the vehicle's group in memory only; no service call is made here.
        /// </summary>
        private void btnClearVehicleGroup_Click(object sender, RoutedEventArgs e)
        {
            var vehic = (Vehicle)((Button)sender).DataContext;
            if (vehic != null)
            {
                if (vehic.VehicleGroupId != null)
                {
                    vehic.VehicleGroupId = null;
                }
            }
        }

        /// <summary>
        /// The group cell template is a StackPanel whose children are, in order, the ComboBox, the
        /// Button and the TextBlock. This handler and the other cell handlers below find the
        /// controls by those indexes. Clicking the text switches the cell to edit mode.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var tb = (TextBlock)e.OriginalSource;
            var sPanel = (StackPanel)tb.Parent;
            var cb = (ComboBox)sPanel.Children[0];
            var button = (Button)sPanel.Children[1];
            button.Visibility = Visibility.Visible;
            cb.Visibility = Visibility.Visible;
            tb.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// SelectionChanged is a routed event, so selections from nested selectors can bubble up
        /// here. Anything that did not come from a ComboBox is marked handled and ignored.
        /// </summary>
        private void OtherComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.OriginalSource is ComboBox))
            {
                e.Handled = true;
                return;
            }
            var cb = (ComboBox)e.OriginalSource;
            // When the flag is set, one event is swallowed and the flag is reset.
            if (_IgnoreComboboxSelChange)
            {
                e.Handled = true;
                _IgnoreComboboxSelChange = false;
            }
            else
            {
                if (cb != null)
                {
                    // The flag stays set while the group id is assigned, so a SelectionChanged
                    // raised during that assignment is swallowed; it is cleared again at the end
                    // of the method.
                    _IgnoreComboboxSelChange = true;
                    var vehic = (Vehicle)dgVehicles.SelectedItem;
                    if (vehic != null)
                    {
                        var cvt = new VehicleGroupNameConverter();
                        // The converter maps the chosen item's text back to a group Guid. The
                        // vehicle changed is the grid's selected row, not necessarily the row that
                        // holds the combo box.
                        vehic.VehicleGroupId = (Guid)cvt.ConvertBack(cb.SelectedItem.ToString(), null, null, null);
                    }
                }
            }

            // Whichever path was taken, the cell returns to showing the TextBlock.
            var sPanel = (StackPanel)cb.Parent;
            var button = (Button)sPanel.Children[1];
            var tb = (TextBlock)sPanel.Children[2];
            cb.Visibility = Visibility.Collapsed;
            tb.Visibility = Visibility.Visible;
            button.Visibility = Visibility.Collapsed;

            _IgnoreComboboxSelChange = false;
        }

        /// <summary>
        /// Keeps only one cell in edit mode at a time. Any combo box entered before, other than
        /// this one, is switched back to its text view. The list then holds only the combo box just
        /// entered.
        /// </summary>
        private void OtherComboBox_MouseEnter(object sender, MouseEventArgs e)
        {
            foreach (var cb in _PreviousComboBoxes)
            {
                if (cb != (ComboBox)e.OriginalSource)
                {
                    var sPanel = (StackPanel)cb.Parent;
                    var button = (Button)sPanel.Children[1];
                    var tb = (TextBlock)sPanel.Children[2];
                    cb.Visibility = Visibility.Collapsed;
                    tb.Visibility = Visibility.Visible;
                    button.Visibility = Visibility.Collapsed;
                }
            }
            _PreviousComboBoxes.Clear();
            _PreviousComboBoxes.Add((ComboBox)e.OriginalSource);
        }

        private void dgVehicles_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
        }

        /// <summary>
        /// A click on the cell's Border also opens the editor. It only works when the Border itself
        /// is the source; clicks on its children produce a different OriginalSource and are ignored
        /// by the null check.
        /// </summary>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var brdr = e.OriginalSource as Border;
            if (brdr == null) return;
            var sPanel = (StackPanel)brdr.Child;
            var tb = (TextBlock)sPanel.Children[2];
            var cb = (ComboBox)sPanel.Children[0];
            var button = (Button)sPanel.Children[1];
            button.Visibility = Visibility.Visible;
            cb.Visibility = Visibility.Visible;
            tb.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Asks the report service for data on two fixed zip codes, and the result opens the zip
        /// code group window.
        /// </summary>
        private void buttonTestGetZipCodeGroups_Click(object sender, RoutedEventArgs e)
        {
            var zipList = new ObservableCollection<string>();
            zipList.Add("49221");
            zipList.Add("85255");

            var getZipInfoProxy = ((App)Application.Current).GetReportServiceClient();
            getZipInfoProxy.GetZipInfoCompleted += getZipInfoProxy_GetZipInfoCompleted;
            getZipInfoProxy.GetZipInfoAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, zipList);
        }

        void getZipInfoProxy_GetZipInfoCompleted(object sender, ReportService.GetZipInfoCompletedEventArgs e)
        {
            // The zips looked up are offered in the zip code group window, where groups of them
            // are picked, added, edited and deleted.
            var zipCodeGroupWindow = new ZipCodeGroupWindow { ZipCodeList = e.Result.ToList() };
            zipCodeGroupWindow.ShowDialog();
        }

        void vehicleWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The three trip category radio buttons all rebind the same grid. Any exception thrown by
        /// the bind is caught and discarded.
        /// </summary>
        private void radioTripOtherCat0_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                BindTripOtherDataGrid();
            }
            catch { }
        }

        private void radioTripOtherCat1_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                BindTripOtherDataGrid();
            }
            catch { }
        }

        private void radioTripOtherCat2_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                BindTripOtherDataGrid();
            }
            catch { }
        }

        /// <summary>
        /// Exports the vehicle data as CSV text. FilterIndex is 1-based, so 1 selects the CSV
        /// filter. The text is only built after the user has picked a file.
        /// </summary>
        private void btnVehicExcelExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() == true)
            {
                var csvText = ExcelExportVehicData();
                try
                {
                    // Closing the StreamWriter also closes the stream under it.
                    using (Stream stream = dialog.OpenFile())
                    {
                        using (StreamWriter myWriter = new StreamWriter(stream))
                        {
                            myWriter.Write(csvText);
                            myWriter.Close();
                        }
                        stream.Close();
                        // SafeFileName is the file name without its folder path.
                        MessageBox.Show(
                            "File '" + dialog.SafeFileName + "' created.",
                            "Excel Export",
                            MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure opening or writing the file is shown as its message and nothing
                    // else happens.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #region ChangeLog

        /// <summary>
        /// Display the changelog history
        /// </summary>
        private void btnVehicleHistory_Click(object sender, RoutedEventArgs e)
        {
            // The history window is keyed by the vehicle's id and the Vehicle table; the header
            // shows the name followed by the licence plate.
            var vehic = (Vehicle)((Button)sender).DataContext;
            new ChangesChildWindow
            {
                HeaderText = vehic.Name + " " + vehic.LicencePlate,
                ObjectId = vehic.VehicleId,
                Table = SVModel.ChangeLog.ETableName.Vehicle
            }.ShowDialog();
        }

        #endregion ChangeLog

        #region Logisticare API
        private void radioLogisticare_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Needs edit rights on "API", and does nothing unless the app is set to use the new broker
        /// API. Without an auth token, the main grid is swapped for a login control, and the
        /// vehicles load after a successful login. Cancelling the login brings the main grid back.
        /// </summary>
        private void buttonGetVehicles_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You do not permission to edit API Tab");
                return;
            }

            var app = (App)Application.Current;
            if (app.IsLogisticareUseNewAPI(null))
            {
                if (string.IsNullOrEmpty(app.LogisticCareAuthToken))
                {
                    gridMain.Visibility = Visibility.Collapsed;
                    gridLogisticareLogin.Visibility = Visibility.Visible;
                    // The login grid is emptied first so it only ever holds one login control, and
                    // the handlers are attached to that new control.
                    gridLogisticareLogin.Children.Clear();
                    var llUC = new LogisticareLoginUserControl();
                    gridLogisticareLogin.Children.Add(llUC);
                    llUC.OnLoginSuccess += LlucGetVehicles_OnLoginSuccess;
                    llUC.OnLoginCancel += LlucGetVehicles_OnLoginCancel;
                    return;
                }
                GetLogisticareVehicles();
                return;
            }
        }

        private void LlucGetVehicles_OnLoginCancel(object sender)
        {
            gridMain.Visibility = Visibility.Visible;
            gridLogisticareLogin.Visibility = Visibility.Collapsed;
        }

        private void LlucGetVehicles_OnLoginSuccess(object sender)
        {
            gridMain.Visibility = Visibility.Visible;
            gridLogisticareLogin.Visibility = Visibility.Collapsed;

            GetLogisticareVehicles();
        }

        /// <summary>
        /// The token is checked again because this method also runs after a login, and an empty
        /// token at this point means the login did not produce one. The vehicle fetch is
        /// synchronous, so the UI waits under the wait cursor until it returns.
        /// </summary>
        private void GetLogisticareVehicles()
        {
            if (string.IsNullOrEmpty(((App)Application.Current).LogisticCareAuthToken))
            {
                MessageBox.Show(@"There was an error logging into Logisticare server. Please try again.");
                return;
            }

            this.Cursor = Cursors.Wait;
            dataGridAPIVehicles.ItemsSource = LogisticareAPITool.GetVehicles();
            this.Cursor = Cursors.Arrow;

            // These three buttons rely on dataGridAPIVehicles.ItemsSource being the broker vehicle
            // list loaded here.
            btnAtemptMatch.IsEnabled = true;
            btnSetUnMatchedToDefault.IsEnabled = true;
            btnSetDefaultToBlank.IsEnabled = true;
        }

        /// <summary>
        /// For each broker vehicle, the page's vehicles are searched for a case-insensitive match
        /// on licence plate or VIN. The broker id is copied only when exactly one vehicle matches.
        /// Example: if the plate matches vehicle A and the VIN matches vehicle B, there are two
        /// matches and that broker vehicle is skipped.
        /// </summary>
        private void btnAtemptMatch_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You do not permission to edit API Tab");
                return;
            }

            // The cast requires the grid's source to be the list that GetLogisticareVehicles
            // assigned.
            var atmVehic = (List<Model.LogisticareAPI.ATMSVehicle>)dataGridAPIVehicles.ItemsSource;
            var updatedVehicLIST = new List<Vehicle>();
            foreach (var atmsV in atmVehic)
            {
                var vehicL = _vehicleList
                    .Where(x => x.LicencePlate.ToUpper() == atmsV.LicensePlate.ToUpper() ||
                        x.VIN.ToUpper() == atmsV.VIN.ToUpper()).ToList();
                if (vehicL.Count() == 1)
                {
                    // The id is written onto the in-memory vehicle before the user confirms the
                    // batch.
                    vehicL[0].LogisticareID = atmsV.Id.ToString();
                    updatedVehicLIST.Add(vehicL[0]);
                }
            }

            // Only the vehicles changed in the loop are sent, in one batch call, and only after
            // the user confirms the count.
            if (updatedVehicLIST.Count > 0)
            {
                var rslt = MessageBox.Show("Update Logisticare ID for " + updatedVehicLIST.Count.ToString() + " vehicles?", "Confirm Change", MessageBoxButton.OKCancel);
                if (rslt == MessageBoxResult.OK)
                {
                    var vehicProx = ((App)Application.Current).GetSVServiceClient();
                    vehicProx.UpdateLogisticareIdsCompleted += UpdateVehicLogIDProx_UpdateLogisticareIdsCompleted;
                    vehicProx.UpdateLogisticareIdsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, updatedVehicLIST.ToObservableCollection(), ((App)Application.Current).User.Email);

                    this.Cursor = Cursors.Wait;
                }
                else
                    _ignoreVehicChange = false;
            }
            else
            {
                _ignoreVehicChange = false;
                MessageBox.Show("No vehicles matched.");
            }
        }

        private void btnSetUnMatchedToDefault_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You do not permission to edit API Tab");
                return;
            }

            // The default broker vehicle is the first one whose VehicleNumber starts with
            // "DEFAULT"; StartsWith here is case-sensitive.
            var atmsDefaultVehicle = ((List<Model.LogisticareAPI.ATMSVehicle>)dataGridAPIVehicles.ItemsSource).Where(x => x.VehicleNumber.StartsWith("DEFAULT")).FirstOrDefault();
            if (atmsDefaultVehicle == null)
            {
                MessageBox.Show("Default vehicle not found.");
            }
            else
            {
                // _ignoreVehicChange stays set while IDs are assigned in bulk. It is cleared when
                // the batch is cancelled, when no vehicle needs an ID, or when the save completes.
                _ignoreVehicChange = true;
                var updatedVehicLIST = new List<Vehicle>();
                foreach (Vehicle vehic in _vehicleList)
                {
                    // Only vehicles whose broker ID is null or empty get the default vehicle's id;
                    // vehicles that already have an ID are left alone.
                    if (string.IsNullOrEmpty(vehic.LogisticareID))
                    {
                        vehic.LogisticareID = atmsDefaultVehicle.Id.ToString();
                        updatedVehicLIST.Add(vehic);
                    }

                }

                if (updatedVehicLIST.Count > 0)
                {
                    var rslt = MessageBox.Show("Update Logisticare ID for " + updatedVehicLIST.Count.ToString() + " vehicles?", "Confirm Change", MessageBoxButton.OKCancel);
                    if (rslt == MessageBoxResult.OK)
                    {
                        var vehicProx = ((App)Application.Current).GetSVServiceClient();
                        vehicProx.UpdateLogisticareIdsCompleted += UpdateVehicLogIDProx_UpdateLogisticareIdsCompleted;
                        vehicProx.UpdateLogisticareIdsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, updatedVehicLIST.ToObservableCollection(), ((App)Application.Current).User.Email);

                        this.Cursor = Cursors.Wait;
                    }
                    else
                        _ignoreVehicChange = false;
                }
                else
                {
                    _ignoreVehicChange = false;
                    MessageBox.Show("No vehicles had empty Logisticare ID.");
                }
            }
        }

        /// <summary>
        /// Shared completion for both batch updates. It clears the wait cursor and
        /// _ignoreVehicChange, and shows the server's message when the result is false.
        /// </summary>
        private void UpdateVehicLogIDProx_UpdateLogisticareIdsCompleted(object sender, UpdateLogisticareIdsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            _ignoreVehicChange = false;
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            MessageBox.Show("Logisticare IDs updated!");
        }
        #endregion


        #region Employees

        /// <summary>
        /// Loads the client's employees (drivers and staff) into the employees grid.
        /// </summary>
        private void BindEmployeeGrid()
        {
            // Each call attaches the completion handler and then starts the request; the grid is
            // filled only in client_GetEmployeesCompleted.
            var svc = ((App)Application.Current).GetSVServiceClient();
            svc.GetEmployeesCompleted += client_GetEmployeesCompleted;
            svc.GetEmployeesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// On a service error the message is shown and the grid keeps its previous rows.
        /// </summary>
        void client_GetEmployeesCompleted(object sender, GetEmployeesCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            dgEmployees.ItemsSource = e.Result;
        }

        /// <summary>
        /// NewEmployee gives EmployeeId 0, which is what makes employeeWindow_Closed add the
        /// employee instead of updating one.
        /// </summary>
        private void btnAddEmployee_Click(object sender, RoutedEventArgs e)
        {
            var employeeWindow = new EmployeeWindow { DataContext = NewEmployee() };
            employeeWindow.Closed += employeeWindow_Closed;
            employeeWindow.ShowDialog();
        }

        private void buttonEditEmployee_Click(object sender, RoutedEventArgs e)
        {
            // The window binds the grid row's own NEmployee, not a copy, so edits reach the row at
            // once.
            var employeeWindow = new EmployeeWindow { DataContext = (NEmployee)((Button)sender).DataContext };
            employeeWindow.Closed += employeeWindow_Closed;
            employeeWindow.ShowDialog();
        }

        /// <summary>
        /// A new employee (id 0) is added, any other is updated. A cancelled window reloads the
        /// grid so edits made in the window are dropped.
        /// </summary>
        void employeeWindow_Closed(object sender, EventArgs e)
        {
            var employeeWindow = (EmployeeWindow)sender;
            if (employeeWindow.DialogResult != true)
            {
                BindEmployeeGrid();
                return;
            }
            var employee = (NEmployee)employeeWindow.DataContext;
            var svc = ((App)Application.Current).GetSVServiceClient();
            // ValidEmail is passed separately from the employee, next to the current user's email.
            if (employee.EmployeeId == 0)
            {
                svc.AddNewEmployeeV3Completed += client_AddNewEmployeeV3Completed;
                svc.AddNewEmployeeV3Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee, employee.ValidEmail, ((App)Application.Current).User.Email);
            }
            else
            {
                svc.UpdateEmployeeCompleted += client_UpdateEmployeeCompleted;
                svc.UpdateEmployeeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee, ((App)Application.Current).User.Email);
            }
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// A transport error and a failed result are both reported, and the grid is reloaded in
        /// every case.
        /// </summary>
        void client_AddNewEmployeeV3Completed(object sender, AddNewEmployeeV3CompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error Adding Employee.");
            }
            else if (!e.Result.WasSuccess)
            {
                MessageBox.Show(e.Result.ErrorMessage, "Error Adding Employee.");
            }
            BindEmployeeGrid();
        }

        /// <summary>
        /// A null Result is accepted without a message. A failed result is shown only when it
        /// carries error text.
        /// </summary>
        void client_UpdateEmployeeCompleted(object sender, UpdateEmployeeCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error Updating Employee.");
            }
            else if (e.Result != null && !e.Result.WasSuccess && !string.IsNullOrEmpty(e.Result.ErrorMsg))
            {
                MessageBox.Show(e.Result.ErrorMsg, "Error Updating Employee.");
            }
            BindEmployeeGrid();
        }

        /// <summary>
        /// A new employee with the empty permission list and home address that EmployeeWindow reads.
        /// </summary>
        private static NEmployee NewEmployee()
        {
            // Used both by the add button and by driver merges that create a new employee;
            // EmployeeId 0 marks an employee the server has not stored yet.
            return new NEmployee
            {
                EmployeeId = 0,
                SVClientId = ((App)Application.Current).User.SVClientId,
                SVClientName = ((App)Application.Current).User.SVClientName,
                FirstName = string.Empty,
                MiddleName = string.Empty,
                LastName = string.Empty,
                Email = string.Empty,
                ExcludeLinks = string.Empty,
                HomeAddress = new SchAlgoLib.Model.NAddressLocation { Address = string.Empty, Address1 = string.Empty, City = string.Empty, LocationName = string.Empty, State = string.Empty, Zip = string.Empty },
                HomePhone = string.Empty,
                MobilePhone = string.Empty,
                Password = string.Empty,
                SmartphonePassCode = string.Empty,
                RestrictToLocationNames = new List<string>()
            };
        }

        #endregion

        #region Broker merges

        // How many days back the service looks for the broker's pending vehicle and driver changes.
        private const int PENDING_MERGE_DAYS_LIMIT = 30;

        /// <summary>
        /// Each vehicle the broker sent that is not yet merged is matched to one of the listed
        /// vehicles, or added as a new one, in VehicleMergeWindow.
        /// </summary>
        private void btnPendingVehicleMerges_Click(object sender, RoutedEventArgs e)
        {
            // Needs the same "Vehicles(1)" edit rights as editing a vehicle.
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(@"You don't have permission to edit vehicles");
                return;
            }
            var svc = ((App)Application.Current).GetSVServiceClient();
            svc.GetLogisticarePendingVehicleActionsCompleted += client_GetLogisticarePendingVehicleActionsCompleted;
            svc.GetLogisticarePendingVehicleActionsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, PENDING_MERGE_DAYS_LIMIT);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Each pending broker vehicle opens its own modal merge window, one after another. Each
        /// confirmed merge is sent at once without waiting for earlier ones. A cancelled window
        /// only skips that vehicle.
        /// </summary>
        void client_GetLogisticarePendingVehicleActionsCompleted(object sender, GetLogisticarePendingVehicleActionsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (e.Result.Count == 0)
            {
                MessageBox.Show("No pending broker vehicles.");
                return;
            }

            // A null _vehicleList gives an empty candidate list, and a null MDCLogin becomes empty
            // text. The projection is built once and shared by every merge window in this run.
            var vehicles = (_vehicleList ?? new List<Vehicle>()).Select(v => new GalbevanVehicle
            {
                VehicleId = v.VehicleId, Name = v.Name, MDCLogin = v.MDCLogin ?? string.Empty, LicensePlate = v.LicencePlate,
                CapacityType = v.CapacityType, Color = v.Color, Make = v.Make, Model = v.Model, Year = v.Year
            }).ToList();

            foreach (var action in e.Result)
            {
                // The brokerage name is a fixed string, and the broker vehicle shown is filled
                // from the pending action's fields.
                var mergeModel = new VehicleMergeModel
                {
                    Brokerage = "ModivCare",
                    Vehicles = vehicles,
                    BrokerageVehicle = new BrokerageVehicle { Name = action.Name, Year = action.Year, Make = action.Make, Model = action.Model, Color = action.Color, LicensePlate = action.LicensePlate }
                };
                if (new VehicleMergeWindow { DataContext = mergeModel }.ShowDialog() != true)
                {
                    continue;
                }

                var matched = mergeModel.MatchedVehicle;
                var svc = ((App)Application.Current).GetSVServiceClient();
                // A positive VehicleId means the user picked an existing vehicle. Any other id
                // means the window described a new one, which is built below with the fields the
                // window does not supply set to empty strings.
                if (matched.VehicleId > 0)
                {
                    svc.MergeLogisticarePendingVehicleExistingCompleted += client_MergeLogisticarePendingVehicleCompleted;
                    svc.MergeLogisticarePendingVehicleExistingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, action, matched.VehicleId);
                }
                else
                {
                    var vehic = new Vehicle
                    {
                        Name = matched.Name, MDCLogin = matched.MDCLogin, LicencePlate = matched.LicensePlate, CapacityType = matched.CapacityType,
                        Make = matched.Make, Model = matched.Model, Color = matched.Color, Year = matched.Year,
                        VIN = string.Empty, Comment = string.Empty, ClientDefined1 = string.Empty, LogisticareID = string.Empty
                    };
                    svc.MergeLogisticarePendingVehicleNewCompleted += client_MergeLogisticarePendingVehicleCompleted;
                    svc.MergeLogisticarePendingVehicleNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, action, vehic);
                }
            }
        }

        /// <summary>
        /// Each broker driver not yet merged is matched to one of the listed employees, or added as
        /// a new employee, in DriverMergeWindow.
        /// </summary>
        private void btnPendingDriverMerges_Click(object sender, RoutedEventArgs e)
        {
            var svc = ((App)Application.Current).GetSVServiceClient();
            svc.GetLogisticarePendingDriverActionsCompleted += client_GetLogisticarePendingDriverActionsCompleted;
            svc.GetLogisticarePendingDriverActionsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, PENDING_MERGE_DAYS_LIMIT);
            this.Cursor = Cursors.Wait;
        }

        void client_GetLogisticarePendingDriverActionsCompleted(object sender, GetLogisticarePendingDriverActionsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (e.Result.Count == 0)
            {
                MessageBox.Show("No pending broker drivers.");
                return;
            }

            // Login is the user name (Email); Email is the address mail goes to (ValidEmail).
            var employees = ((IEnumerable<NEmployee>)dgEmployees.ItemsSource ?? ((App)Application.Current).EmployeeList).Select(x => new GalbevanEmployee
            {
                EmployeeId = x.EmployeeId, FirstName = x.FirstName, MiddleName = x.MiddleName, LastName = x.LastName,
                Login = x.Email ?? string.Empty, Email = x.ValidEmail, License = x.DLNumber, IsServiceTech = x.IsServiceTech
            }).ToList();

            foreach (var action in e.Result)
            {
                // The broker driver's null name becomes empty text; licence and email are passed
                // on as received.
                var mergeModel = new DriverMergeModel
                {
                    Brokerage = "ModivCare",
                    Employees = employees,
                    BrokerageDriver = new BrokerageDriver { DriverName = action.DriverName ?? string.Empty, License = action.License, Email = action.Email }
                };
                if (new DriverMergeWindow { DataContext = mergeModel }.ShowDialog() != true)
                {
                    continue;
                }

                var matched = mergeModel.MatchedEmployee;
                var svc = ((App)Application.Current).GetSVServiceClient();
                // A positive EmployeeId merges into that employee. Otherwise a new employee is
                // built from NewEmployee's defaults plus the matched names, login, mail address,
                // licence and service tech flag.
                if (matched.EmployeeId > 0)
                {
                    svc.MergeLogisticarePendingDriverExistingCompleted += client_MergeLogisticarePendingDriverCompleted;
                    svc.MergeLogisticarePendingDriverExistingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, action, matched.EmployeeId);
                }
                else
                {
                    var employee = NewEmployee();
                    employee.FirstName = matched.FirstName;
                    employee.MiddleName = matched.MiddleName;
                    employee.LastName = matched.LastName;
                    employee.Email = matched.Login;
                    employee.ValidEmail = matched.Email;
                    employee.DLNumber = matched.License;
                    employee.IsServiceTech = matched.IsServiceTech;
                    svc.MergeLogisticarePendingDriverNewCompleted += client_MergeLogisticarePendingDriverCompleted;
                    svc.MergeLogisticarePendingDriverNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, action, employee, employee.ValidEmail, ((App)Application.Current).User.Email);
                }
            }
        }

        /// <summary>
        /// Runs once for each merge sent, so N confirmed merges reload the vehicle list N times. No
        /// cursor change is made because the merge calls never set the wait cursor.
        /// </summary>
        void client_MergeLogisticarePendingVehicleCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Vehicle Merge");
            }
            BindVehicles();
        }

        /// <summary>
        /// Like the vehicle merge handler, this reports a transport error and reloads the employees
        /// grid after each driver merge.
        /// </summary>
        void client_MergeLogisticarePendingDriverCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Driver Merge");
            }
            BindEmployeeGrid();
        }

        #endregion
    }
}
