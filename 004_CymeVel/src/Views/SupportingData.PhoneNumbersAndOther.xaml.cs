/*
 * Code-behind for the supporting-data page of the admin screen. It edits a client's scheduled
 * tasks, turns brokerage funding sources on or off, and maintains MDC cross-reference phone
 * numbers and trip "other" values. It also exports customers or a grid's data to CSV, merges
 * customers and opens several utility dialogs. Most actions follow the same cycle: a dialog is
 * shown, and on a true DialogResult an async service call is sent. Its completion handler then
 * reloads the grid from the server. Selecting a client stores its id in
 * App.Current.User.SVClientId, and the later phone, funding-source, trip-other and merge calls all
 * read that id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using System.IO;
using CymeVel.Utils;
using CymeVel.Model;
using SVModel;
using static CymeVel.MainPage;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        #region Customers

        #region Customers UI Event handlers

        /// <summary>
        /// Shared Closed handler for the task dialog. Only an explicit true DialogResult saves; a
        /// cancelled dialog or one closed with no result does nothing. The edited WorkerRoleTask is
        /// the dialog's DataContext.
        /// </summary>
        private void ctw_Closed(object sender, EventArgs e)
        {
            PopupWindows.ClientTaskWindow mydlg = (PopupWindows.ClientTaskWindow)sender;
            if (mydlg.DialogResult.HasValue)
            {
                if (mydlg.DialogResult.Value == true)
                {
                    Service1Client myProxy = App.Current.GetSVServiceClient();
                    WorkerRoleTask wrt = (WorkerRoleTask)mydlg.DataContext;
                    myProxy.UpdateWorkerRoleTaskCompleted += new EventHandler<SVServiceReference.UpdateWorkerRoleTaskCompletedEventArgs>(saveTaskProxy_UpdateWorkerRoleTaskCompleted);
                    // The task's own ScheduleViewerClientId is sent with it. That id is the one
                    // set when the task was created, not necessarily the current grid selection.
                    myProxy.UpdateWorkerRoleTaskAsync(App.Current.WCFToken, wrt.ScheduleViewerClientId, wrt);
                }
            }
        }

        /// <summary>
        /// Any non-empty errorMsg is shown, but the task list is reloaded in every case, so the
        /// grid always ends up matching the server.
        /// </summary>
        void saveTaskProxy_UpdateWorkerRoleTaskCompleted(object sender, UpdateWorkerRoleTaskCompletedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }

            //synchronize
            GetWorkerRoleTasks();
        }

        /// <summary>
        /// Creating a task needs a selected client, because the new task and the dialog are both
        /// tied to that client's id.
        /// </summary>
        private void btnAddNewTask_Click(object sender, RoutedEventArgs e)
        {
            SVClient clientSelection = (SVClient)dgClients.SelectedItem;
            if (clientSelection == null)
            {
                MessageBox.Show("No Client currently selected. Please select a client.");
                return;
            }

            PopupWindows.ClientTaskWindow ctw = new PopupWindows.ClientTaskWindow();
            ctw.SVClientId = ((SVClient)dgClients.SelectedItem).ScheduleViewerClientId;

            //INIT WORK-AROUND: We need to intialize from/to to something so that we have the  
            //possibility to compare it. Otherwise it's only possible to check if not emtpty
            //and a UTC conversation in the handler raise a conversation exception. 
            ctw.DataContext = new WorkerRoleTask() { PerformFromTime = new DateTime(1900, 1, 1, 0, 0, 0), PerformToTime = new DateTime(1900, 1, 1, 0, 0, 0), EmailAddresses = String.Empty, FTPAddress = String.Empty, FTPPassword = String.Empty, FTPUserName = String.Empty, Interval = WorkerRoleTask.TaskInterval.DAILY, LastMessage = String.Empty, Name = String.Empty, RowId = 0, UserString1 = String.Empty, Type = WorkerRoleTask.TaskType.SEND_CSV_TO_THIRD_PARTY, ScheduleViewerClientId = clientSelection.ScheduleViewerClientId };
            // The Closed handler is attached before the dialog is shown, so the save in ctw_Closed
            // runs whenever the dialog closes.
            ctw.Closed += new EventHandler(ctw_Closed);
            ctw.ShowDialog();
        }

        /// <summary>
        /// Each change of client selection refilters the task grid and reloads that client's
        /// funding sources.
        /// </summary>
        private void dgClients_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindTaskDataGrid();
        }
        #endregion UI Event Handlers

        //NOTE: We had to move this code into a sep method because the
        //selection changed event doesn't seem to refire the second
        //time the page is entered
        private void BindTaskDataGrid()
        {
            // With a client selected, the task grid shows only the entries of _allWorkRoleTasks
            // whose client id matches. For example, selecting client 7 shows only tasks with
            // ScheduleViewerClientId 7.
            SVClient myClient = (SVClient)dgClients.SelectedItem;
            if (myClient != null)
            {
                dgTasks.ItemsSource = _allWorkRoleTasks.Where(x => x.ScheduleViewerClientId == myClient.ScheduleViewerClientId);
                //update app-level properties
                App.Current.User.SVClientId = myClient.ScheduleViewerClientId;
                App.Current.User.SVClientName = myClient.CompanyName;
                App.Current.MainPage.UpdateCompanyName();
            }
            else
            {
                // With no selection only the task grid is cleared; the funding-source request
                // below still runs for whatever SVClientId the user already holds.
                dgTasks.ItemsSource = null;
            }

            //Get Brokerage Funding Sources
            ReportService.ReportingServiceClient myProxyReport = App.Current.GetReportServiceClient();
            // The funding-source request is made on both paths, after the selection has been
            // copied into App.Current.User.
            myProxyReport.GetBrokerageFundingSourcesCompleted += new EventHandler<ReportService.GetBrokerageFundingSourcesCompletedEventArgs>(getBrokerageFundingSourceProxy_GetBrokerageFundingSourcesCompleted);
            myProxyReport.GetBrokerageFundingSourcesAsync(App.Current.User.SVClientId);
        }
        #endregion Customers

        #region Brokerage Fundings Sources
        /// <summary>
        /// A PropertyChanged handler is attached to each funding source before the grid is bound.
        /// Ticking one in the grid then saves it at once through
        /// brokerageFundingSource_PropertyChanged.
        /// </summary>
        private void getBrokerageFundingSourceProxy_GetBrokerageFundingSourcesCompleted(object sender, ReportService.GetBrokerageFundingSourcesCompletedEventArgs e)
        {
            foreach (BrokerageFundingSource bfs in e.Result)
            {
                bfs.PropertyChanged += new PropertyChangedEventHandler(brokerageFundingSource_PropertyChanged);
            }
            dgBrokerageFundingSource.ItemsSource = e.Result;
        }

        /// <summary>
        /// Only a change to the Selected property triggers a save, compared case-insensitively
        /// through ToUpper. Changes to any other property are ignored.
        /// </summary>
        private void brokerageFundingSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //control save changes button - executed when a selection is made
            if (e.PropertyName.ToUpper().Equals("SELECTED"))
            {
                BrokerageFundingSource bfs = (BrokerageFundingSource)sender;

                //save changes
                ReportService.ReportingServiceClient myProxyReport = App.Current.GetReportServiceClient();
                myProxyReport.SetBrokerageFundingSourceCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateBrokerageFundingSourceProxy_SetBrokerageFundingSourceCompleted);
                // Sends the source's current Selected value for the current client. The completion
                // handler below does nothing, so the grid is not reloaded after the save.
                myProxyReport.SetBrokerageFundingSourceAsync(App.Current.User.SVClientId, bfs.FundingSouceId, bfs.Selected);
            }
        }

        private void updateBrokerageFundingSourceProxy_SetBrokerageFundingSourceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            //nothing to do
        }
        #endregion Brokerage Fundings Sources

        #region Phone
        /// <summary>
        /// A new phone number starts with ID Guid.Empty. phoneNumberWindow_Closed uses that value
        /// to choose an add rather than an update.
        /// </summary>
        private void btnAddNewMDCPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            PopupWindows.PhoneNumberChildWindow pncw = new PopupWindows.PhoneNumberChildWindow();
            pncw.DataContext = new SVServiceReference2.PhoneNumber() { Comment = String.Empty, ID = Guid.Empty, Number = String.Empty };
            pncw.Closed += new EventHandler(phoneNumberWindow_Closed);
            pncw.ShowDialog();
        }

        /// <summary>
        /// Closed handler shared by the add and edit buttons. On OK, an ID of Guid.Empty sends
        /// AddNewPhoneNumber; any other ID sends UpdatePhoneNumber for the current client.
        /// </summary>
        private void phoneNumberWindow_Closed(object sender, EventArgs e)
        {
            PopupWindows.PhoneNumberChildWindow mydlg = (PopupWindows.PhoneNumberChildWindow)sender;
            if (mydlg.DialogResult.HasValue)
            {
                if (mydlg.DialogResult.Value == true)
                {
                    SVServiceReference2.PhoneNumber pn = (SVServiceReference2.PhoneNumber)mydlg.DataContext;
                    Service2Client myProxy = App.Current.GetService2Proxy();

                    if (pn.ID == Guid.Empty)
                    {
                        myProxy.AddNewPhoneNumberCompleted += new EventHandler<AddNewPhoneNumberCompletedEventArgs>(myProxy_AddNewPhoneNumberCompleted);
                        myProxy.AddNewPhoneNumberAsync(App.Current.User.SVClientId, pn);
                    }
                    else
                    {
                        myProxy.UpdatePhoneNumberCompleted += new EventHandler<SVServiceReference2.UpdatePhoneNumberCompletedEventArgs>(myProxy_UpdatePhoneNumberCompleted);
                        myProxy.UpdatePhoneNumberAsync(App.Current.User.SVClientId, pn);
                    }
                }
            }
        }

        /// <summary>
        /// A false Result shows the service's errorMessage and leaves the grid as it is. A true
        /// Result reloads the numbers from the server.
        /// </summary>
        private void myProxy_UpdatePhoneNumberCompleted(object sender, SVServiceReference2.UpdatePhoneNumberCompletedEventArgs e)
        {
            if (e.Result == false)
            {
                MessageBox.Show(e.errorMessage);
            }
            else
            {
                BindPhoneNumberGrid();
            }
        }

        /// <summary>
        /// Same pattern as the update completion: the grid is reloaded only when the add succeeded.
        /// </summary>
        private void myProxy_AddNewPhoneNumberCompleted(object sender, AddNewPhoneNumberCompletedEventArgs e)
        {
            if (e.Result == false)
            {
                MessageBox.Show(e.errorMessage);
            }
            else
            {
                BindPhoneNumberGrid();
            }
        }

        /// <summary>
        /// Requests only numbers of type MDC_XREF_NUMBERS for the current client. The wait cursor
        /// set here is restored by myProxy_GetPhoneNumbersCompleted.
        /// </summary>
        private void BindPhoneNumberGrid()
        {
            Service2Client myProxy = App.Current.GetService2Proxy();
            myProxy.GetPhoneNumbersCompleted += new EventHandler<GetPhoneNumbersCompletedEventArgs>(myProxy_GetPhoneNumbersCompleted);
            myProxy.GetPhoneNumbersAsync(App.Current.User.SVClientId, SVServiceReference2.PhoneNumberType.MDC_XREF_NUMBERS);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Every returned number gets a PropertyChanged handler before it is wrapped in a
        /// ListCollectionView. Inline edits in the grid then save themselves through
        /// mdcPhoneNumber_PropertyChanged.
        /// </summary>
        private void myProxy_GetPhoneNumbersCompleted(object sender, GetPhoneNumbersCompletedEventArgs e)
        {
            foreach (SVServiceReference2.PhoneNumber pn in e.Result)
            {
                pn.PropertyChanged += new PropertyChangedEventHandler(mdcPhoneNumber_PropertyChanged);
            }
            dgMDCPhoneNumbers.ItemsSource = new ListCollectionView(e.Result);
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Any property change, whatever its name, sends the whole number to UpdatePhoneNumber. A
        /// successful update reloads the grid, which replaces these objects and their handlers with
        /// fresh ones.
        /// </summary>
        private void mdcPhoneNumber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pn = (SVServiceReference2.PhoneNumber)sender;

            Service2Client myProxy = App.Current.GetService2Proxy();
            myProxy.UpdatePhoneNumberCompleted += new EventHandler<SVServiceReference2.UpdatePhoneNumberCompletedEventArgs>(myProxy_UpdatePhoneNumberCompleted);
            myProxy.UpdatePhoneNumberAsync(App.Current.User.SVClientId, pn);
        }

        #endregion Phone
        private void tabControlOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the tabs, such as grids and
            // combo boxes. Only events raised by the tab control itself are handled here.
            if (e.OriginalSource != tabControlOther)
            {
                return;
            }

            if (tabControlOther != null)
            {
                // Tab index 1 holds the phone numbers; they are fetched each time that tab is
                // selected.
                if (tabControlOther.SelectedIndex == 1)
                {
                    BindPhoneNumberGrid();
                }
            }

        }

        private void btnEditPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            // The row's button carries the bound PhoneNumber as its DataContext.
            SVServiceReference2.PhoneNumber pn = (SVServiceReference2.PhoneNumber)(((Button)sender).DataContext);
            PopupWindows.PhoneNumberChildWindow pncw = new PopupWindows.PhoneNumberChildWindow();
            // The dialog edits a copy, so typing in it neither changes the grid row nor fires its
            // save handler until OK is pressed. The copied non-empty ID makes the Closed handler
            // choose an update.
            pncw.DataContext = new SVServiceReference2.PhoneNumber() { Comment = pn.Comment, ID = pn.ID, Number = pn.Number, PhoneNumberType = pn.PhoneNumberType };
            pncw.Closed += new EventHandler(phoneNumberWindow_Closed);
            pncw.ShowDialog();
        }

        private void buttonDeletePhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            SVServiceReference2.PhoneNumber pn = (SVServiceReference2.PhoneNumber)(((Button)sender).DataContext);
            // Deletion needs a bound number and an OK in the confirmation box, which shows the
            // number's comment and digits.
            if ((pn != null) && (MessageBox.Show("Are you SURE you want to delete phone number: " + pn.Comment + " " + pn.Number + "?", String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK))
            {
                //service proxy
                Service2Client myProxy = App.Current.GetService2Proxy();
                myProxy.DeletePhoneNumberCompleted += new EventHandler<DeletePhoneNumberCompletedEventArgs>(deletePhoneNumberProxy_DeletePhoneNumberCompleted);
                myProxy.DeletePhoneNumberAsync(App.Current.User.SVClientId, pn.ID);
                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// The delete result is not checked: the cursor is restored and the grid reloaded either
        /// way.
        /// </summary>
        private void deletePhoneNumberProxy_DeletePhoneNumberCompleted(object sender, DeletePhoneNumberCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            BindPhoneNumberGrid();
        }

        private void checkBoxIncludeInsuranceOnLeft_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        #region Customer Excel Export
        /// <summary>
        /// Builds the customer CSV as one string: a header row, then one row per customer in
        /// _allCustomerList. Both use 31 columns in the same order, so a column added or moved must
        /// change both lists together. Each value goes through SchTrip.FormatCSVField; values are
        /// joined with commas and each row ends with CRLF.
        /// </summary>
        private string ExcelExportCustData()
        {
            string csvData = string.Empty;
            List<string> values = new List<string>();
            values.Add(SchTrip.FormatCSVField("First Name"));
            values.Add(SchTrip.FormatCSVField("Last Name"));
            values.Add(SchTrip.FormatCSVField("Middle Name"));
            values.Add(SchTrip.FormatCSVField("Address"));
            values.Add(SchTrip.FormatCSVField("Address1"));
            values.Add(SchTrip.FormatCSVField("City"));
            values.Add(SchTrip.FormatCSVField("State"));
            values.Add(SchTrip.FormatCSVField("Zip"));
            values.Add(SchTrip.FormatCSVField("Phone"));
            values.Add(SchTrip.FormatCSVField("Mobile Phone"));
            values.Add(SchTrip.FormatCSVField("Client Code"));
            values.Add(SchTrip.FormatCSVField("Policy Number"));
            values.Add(SchTrip.FormatCSVField("Funding Source"));
            values.Add(SchTrip.FormatCSVField("Space Type"));
            values.Add(SchTrip.FormatCSVField("Mailing Address To"));
            values.Add(SchTrip.FormatCSVField("Mailing Address"));
            values.Add(SchTrip.FormatCSVField("Mailing Address1"));
            values.Add(SchTrip.FormatCSVField("Mailing City"));
            values.Add(SchTrip.FormatCSVField("Mailing State"));
            values.Add(SchTrip.FormatCSVField("Mailing Zip"));
            values.Add(SchTrip.FormatCSVField("Mailing Phone"));
            values.Add(SchTrip.FormatCSVField("Email"));
            values.Add(SchTrip.FormatCSVField("DOB"));
            values.Add(SchTrip.FormatCSVField("Misc 1"));
            values.Add(SchTrip.FormatCSVField("Misc 2"));
            values.Add(SchTrip.FormatCSVField("Misc 3"));
            values.Add(SchTrip.FormatCSVField("Misc 4"));
            values.Add(SchTrip.FormatCSVField("Created"));
            values.Add(SchTrip.FormatCSVField("Created By"));
            values.Add(SchTrip.FormatCSVField("Comment"));
            values.Add(SchTrip.FormatCSVField("Private Comment"));
            StringBuilder rows = new StringBuilder();
            // The StringBuilder holds one row at a time; whole rows are appended to csvData by
            // string concatenation.
            rows.Append(string.Join(",", values.ToArray())).Append("\r\n");
            csvData = rows.ToString();

            // With an empty customer list the result is just the header row.
            foreach (Customer myCustomer in _allCustomerList)
            {
                values = new List<string>();
                values.Add(SchTrip.FormatCSVField(myCustomer.FirstName));
                values.Add(SchTrip.FormatCSVField(myCustomer.LastName));
                values.Add(SchTrip.FormatCSVField(myCustomer.MiddleName));
                values.Add(SchTrip.FormatCSVField(myCustomer.Address));
                values.Add(SchTrip.FormatCSVField(myCustomer.Address1));
                values.Add(SchTrip.FormatCSVField(myCustomer.City));
                values.Add(SchTrip.FormatCSVField(myCustomer.State));
                values.Add(SchTrip.FormatCSVField(myCustomer.Zip));
                values.Add(SchTrip.FormatCSVField(myCustomer.Phone));
                values.Add(SchTrip.FormatCSVField(myCustomer.MobilePhone));
                values.Add(SchTrip.FormatCSVField(myCustomer.ClientCode));
                values.Add(SchTrip.FormatCSVField(myCustomer.PolicyNumber));
                values.Add(SchTrip.FormatCSVField(myCustomer.FundingSourceName));
                values.Add(SchTrip.FormatCSVField(myCustomer.SpaceType));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingAddressTo));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingAddress));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingAddress1));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingCity));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingState));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingZip));
                values.Add(SchTrip.FormatCSVField(myCustomer.MailingPhone));
                values.Add(SchTrip.FormatCSVField(myCustomer.Email));
                // DateOfBirth is nullable. A missing date gives an empty field, and a present one
                // is written with ToShortDateString, so its format follows the current culture.
                values.Add(SchTrip.FormatCSVField(myCustomer.DateOfBirth.HasValue ? myCustomer.DateOfBirth.Value.ToShortDateString() : String.Empty));
                values.Add(SchTrip.FormatCSVField(myCustomer.ClientDefined1));
                values.Add(SchTrip.FormatCSVField(myCustomer.ClientDefined2));
                values.Add(SchTrip.FormatCSVField(myCustomer.ClientDefined3));
                values.Add(SchTrip.FormatCSVField(myCustomer.ClientDefined4));
                // The Created and Created By columns come from the customer's CreByObject, not
                // from fields on the customer itself.
                values.Add(SchTrip.FormatCSVField(myCustomer.CreByObject.CreByDateTime));
                values.Add(SchTrip.FormatCSVField(myCustomer.CreByObject.CreatedBy));
                values.Add(SchTrip.FormatCSVField(myCustomer.Comment));
                values.Add(SchTrip.FormatCSVField(myCustomer.PrivateComment));
                rows = new StringBuilder();
                rows.Append(string.Join(",", values.ToArray())).Append("\r\n");
                csvData += rows.ToString();
            }

            return csvData;
        }



        /// <summary>
        /// The CSV text is built only after the user confirms a file in the save dialog.
        /// FilterIndex 1 preselects the *.csv filter.
        /// </summary>
        private void btnCustExcelExport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog().GetValueOrDefault() == true)
            {
                string csvText = ExcelExportCustData();
                try
                {
                    // Any exception while opening or writing the file is caught below and its
                    // message shown, so a failed export never leaves this handler.
                    using (Stream fileStream = dlg.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(fileStream))
                        {
                            sw.Write(csvText);
                            sw.Close();
                        }
                        fileStream.Close();
                        // SafeFileName is the chosen file's name without its folder path.
                        MessageBox.Show("File '" + dlg.SafeFileName + "' created.",
                            "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion //Customer Excel Export
        #region Vehicle Excel Export
        /// <summary>
        /// Builds the vehicle CSV: the header from Vehicle.ExcelHeaderRow, then one row per vehicle
        /// in _vehicleList. Each row's text comes from Vehicle.ToExcelRow together with the
        /// vehicle's group name.
        /// </summary>
        private string ExcelExportVehicData()
        {
            string csvData = Vehicle.ExcelHeaderRow();

            foreach (Vehicle myVehicle in _vehicleList)
            {
                string groupName = String.Empty;
                // The group name stays empty when the vehicle has no group id, or when that id is
                // not a key of App.Current.DictVehicleGroup. For example, id 3 absent from the
                // dictionary gives "".
                if (myVehicle.VehicleGroupId != null)
                {
                    if (App.Current.DictVehicleGroup.ContainsKey((Int32)myVehicle.VehicleGroupId))
                    {
                        groupName = App.Current.DictVehicleGroup[(Int32)myVehicle.VehicleGroupId].Name;
                    }
                }
                csvData += myVehicle.ToExcelRow(groupName);
            }

            return csvData;
        }

        /// <summary>
        /// The sender is an ExportDataGrid whose ExportedData already holds the finished text; this
        /// handler only asks for a file and writes that text as it is.
        /// </summary>
        void ex_OnDataExported(object sender)
        {
            ExportDataGrid exportDataGrid = (ExportDataGrid)sender;
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog().GetValueOrDefault() == true)
            {
                try
                {
                using (Stream fileStream = dlg.OpenFile())
                {
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        sw.Write(exportDataGrid.ExportedData);
                        sw.Close();
                    }
                    fileStream.Close();
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.",
                        "Excel Export", MessageBoxButton.OK);
                }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion Vehicle Excel Export

        #region Layout Customer Grid
        private void btnDataCustProps_Click(object sender, RoutedEventArgs e)
        {
            // The layout window receives the customer grid and GRID_NAME, the key under which its
            // layout is handled.
            PopupWindows.DataGridLayoutWindow dglw = new PopupWindows.DataGridLayoutWindow(dgCustomers, GRID_NAME);
            dglw.ShowDialog();
        }
        #endregion Layout Customer Grid

        #region Trip Others
        private void btnDeleteTripOther_Click(object sender, RoutedEventArgs e)
        {
            // The TripOther to delete is the DataContext of the clicked row button.
            TripOther to = (TripOther)((Button)sender).DataContext;
            Service1Client client = App.Current.GetSVServiceClient();
            client.DeleteTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteTripOtherCompleted);
            client.DeleteTripOtherAsync(App.Current.WCFToken, App.Current.User.SVClientId, to);
        }

        /// <summary>
        /// The trip-other list is refetched after a delete, whether the call succeeded or not.
        /// </summary>
        void client_DeleteTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            GetTripOther();
        }

        private void btnAddNewTripOther_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is added when the value text box is empty. The import-match box may be
            // empty.
            if (!string.IsNullOrEmpty(textBoxTripOther.Text))
            {
                //determine category
                int category = 0;
                // Category is 0 unless a radio button says otherwise. If both checks below are
                // true the later one wins, so cat 2 overrides cat 1. BindTripOtherDataGrid uses
                // the same mapping to filter.
                if (radioTripOtherCat1.IsChecked.GetValueOrDefault())
                {
                    category = 1;
                }
                if (radioTripOtherCat2.IsChecked.GetValueOrDefault())
                {
                    category = 2;
                }

                Service1Client client = App.Current.GetSVServiceClient();
                client.AddTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddTripOtherCompleted);
                TripOther to = new TripOther() { Value = textBoxTripOther.Text, ImportMatch = textBoxTripOtherImportMatch.Text, Category = category };
                client.AddTripOtherAsync(App.Current.WCFToken, App.Current.User.SVClientId, to);
            }
        }

        void client_AddTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            GetTripOther();
        }

        /// <summary>
        /// Fetches the trip-other values of every category for the current client. They are stored
        /// app-wide in App.Current.TripOtherList and filtered later.
        /// </summary>
        private void GetTripOther()
        {
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetTripOtherCompleted += new EventHandler<GetTripOtherCompletedEventArgs>(client_GetTripOtherCompleted);
            client.GetTripOtherAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        /// <summary>
        /// Replaces App.Current.TripOtherList with the fresh objects and hooks each one's
        /// PropertyChanged, so grid edits save through to_PropertyChanged. Then it rebinds the grid
        /// for the checked category.
        /// </summary>
        void client_GetTripOtherCompleted(object sender, GetTripOtherCompletedEventArgs e)
        {
            App.Current.TripOtherList = e.Result;
            foreach (TripOther to in App.Current.TripOtherList)
            {
                to.PropertyChanged += new PropertyChangedEventHandler(to_PropertyChanged);
            }
            BindTripOtherDataGrid();
        }

        private void BindTripOtherDataGrid()
        {
            // Returns early while dgTripOther is null, since there is no grid to bind.
            if (dgTripOther == null)
            {
                return;
            }

            int cat = 0;
            if (radioTripOtherCat1.IsChecked.GetValueOrDefault())
            {
                cat = 1;
            }
            if (radioTripOtherCat2.IsChecked.GetValueOrDefault())
            {
                cat = 2;
            }

            // Shows only the values whose Category matches the checked radio button, for example
            // only category 2 when radioTripOtherCat2 is checked.
            dgTripOther.ItemsSource = (CollectionUtils.ToObservableCollection((
                App.Current.TripOtherList.Where(x => x.Category == cat).ToList())));
        }

        /// <summary>
        /// Any property change sends the edited TripOther to the service. The grid is disabled and
        /// the wait cursor shown until the update completes, so no second edit starts while one is
        /// in flight.
        /// </summary>
        private void to_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            dgTripOther.IsEnabled = false;
            this.Cursor = Cursors.Wait;
            Service1Client client = App.Current.GetSVServiceClient();
            client.UpdateTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateTripOtherProxy_UpdateTripOtherCompleted);
            client.UpdateTripOtherAsync(App.Current.WCFToken, App.Current.User.SVClientId, (TripOther)sender);
        }

        /// <summary>
        /// Re-enables the grid and refetches the list, whatever the outcome. The refetch replaces
        /// the edited objects with the server's copies.
        /// </summary>
        private void updateTripOtherProxy_UpdateTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            dgTripOther.IsEnabled = true;
            this.Cursor = Cursors.Arrow;
            GetTripOther();
        }
        #endregion //Trip Others

        #region Customer Merge
        private void btnCustomerMerge_Click(object sender, RoutedEventArgs e)
        {
            // A merge needs at least two selected customers. Fewer, or no selection collection at
            // all, shows a message and stops.
            if ((dgCustomers.SelectedItems == null) || (dgCustomers.SelectedItems.Count < 2))
            {
                MessageBox.Show("At least two customers must be selected to merge.");
                return;
            }

            // The selection is copied into a new collection, so the merge dialog does not work on
            // the grid's live SelectedItems.
            ObservableCollection<Customer> custList = new ObservableCollection<Customer>();
            foreach (Customer c in dgCustomers.SelectedItems)
            {
                custList.Add(c);
            }

            PopupWindows.MergeCustChildWindow mccw = new PopupWindows.MergeCustChildWindow(custList);
            mccw.Closed += new EventHandler(mergeDialog_Closed);
            mccw.ShowDialog();
        }

        private void mergeDialog_Closed(object sender, EventArgs e)
        {
            PopupWindows.MergeCustChildWindow mydlg = (PopupWindows.MergeCustChildWindow)sender;
            if (mydlg.DialogResult.HasValue)
            {
                if (mydlg.DialogResult.Value == true)
                {
                    Service1Client myProxy = App.Current.GetSVServiceClient();
                    myProxy.MergeCustomersCompleted += new EventHandler<MergeCustomersCompletedEventArgs>(mergeProxy_MergeCustomersCompleted);
                    // On OK the merge sends the dialog's OrderedCustIdList together with the
                    // current user's email. The order of that list comes from the dialog.
                    myProxy.MergeCustomersAsync(App.Current.WCFToken, App.Current.User.SVClientId, mydlg.OrderedCustIdList, App.Current.User.Email);
                    this.Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// Shows the service message with a success or failure prefix, then reloads the customer
        /// grid in both cases.
        /// </summary>
        void mergeProxy_MergeCustomersCompleted(object sender, MergeCustomersCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Result == true)
            {
                MessageBox.Show("Success! " + e.message);
            }
            else
            {
                MessageBox.Show("Merge failure. " + e.message);
            }
            BindCustomerGrid();
        }
        #endregion //Customer Merge

        #region Table Storage
        private void btnCopyChangeLog_Click(object sender, RoutedEventArgs e)
        {
            // The copy dialog opens only while a client is selected in dgClients, although the
            // selected client is not passed to it.
            SVClient myClient = (SVClient)dgClients.SelectedItem;
            if (myClient != null)
            {
                PopupWindows.TableStorageCopyChildWindow1 cw = new PopupWindows.TableStorageCopyChildWindow1();
                cw.ShowDialog();
            }
        }

        private void btnDeleteTableStorage_Click(object sender, RoutedEventArgs e)
        {
            // Deleting table storage is not offered; the button only shows this message.
            MessageBox.Show("NOT SUPPORTED!");
        }
        #endregion Table Storage

        #region Phone
        private void btnSmartPhone_Click(object sender, RoutedEventArgs e)
        {
            PopupWindows.SmartPhoneEmulatorChildWindow1 cw = new PopupWindows.SmartPhoneEmulatorChildWindow1();
            cw.ShowDialog();
        }
        #endregion //Phone

        #region Copy Change Log
        private void btnCopyChangeLogToChangeLog1_Click(object sender, RoutedEventArgs e)
        {
            PopupWindows.CopyChangeLogWindow clw = new PopupWindows.CopyChangeLogWindow();
            clw.ShowDialog();
        }
        #endregion Copy Change Log

        #region Client Active State Updates
        private void cbShowInactiveClient_Checked(object sender, RoutedEventArgs e)
        {
            // When checked, the client grid shows every entry of _allClients, inactive ones
            // included.
            dgClients.ItemsSource = _allClients.Select(x => x);
        }

        private void cbShowInactiveClient_Unchecked(object sender, RoutedEventArgs e)
        {
            // When unchecked, only clients whose Inactive flag is false are shown.
            dgClients.ItemsSource = _allClients.Where(x => x.Inactive == false);
        }
        #endregion
    }
}
