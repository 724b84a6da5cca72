/*
 * Code-behind for a page of supporting data. It edits phone numbers, exports customers and grid
 * data to CSV files, maintains the "trip other" list, merges customers, filters the client list
 * and deletes vehicle groups. Most actions follow one pattern. A proxy comes from the App object,
 * a completion handler is attached, the async call starts, and the handler reloads the affected
 * grid from the service instead of patching local lists. The App object also holds state shared
 * between these methods: User.SVClientId, WCFToken, TripOtherList and DictVehicleGroup. Grid rows
 * loaded here get PropertyChanged handlers, so editing a cell sends an update call right away, and
 * that update triggers a reload.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.BrokerageService;
using CymeVel.SVServiceReference;
using SVModel;
using Utils = CymeVel.Utils;
using CymeVel.SVServiceReference2;
using Customer = SVModel.Customer;
using TripOther = SVModel.TripOther;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        #region Events
        /// <summary>
        /// Runs after the phone number dialog closes, and decides between adding and updating from
        /// the dialog's PhoneNumber.
        /// </summary>
        private void phoneNumberWindow_Closed(object sender, EventArgs e)
        {
            PopupWindows.PhoneNumberChildWindow window = (PopupWindows.PhoneNumberChildWindow)sender;
            // DialogResult is nullable, so null and false both mean the dialog was dismissed, and
            // no service call is made.
            if (window.DialogResult != null)
            {
                if ((bool)window.DialogResult)
                {
                    var phoneNumber = (PhoneNumber)window.DataContext; //new

                    var addNewPhoneNumberProxy = ((App)Application.Current).GetService2Proxy();
                    // An empty Guid marks a number that has no stored record yet.
                    // btnEditPhoneNumber_Click copies the stored ID into the dialog's object, so
                    // edits take the update path below.
                    if (phoneNumber.ID == Guid.Empty) //new
                    {
                        addNewPhoneNumberProxy.AddNewPhoneNumberCompleted += new EventHandler<SVServiceReference2.AddNewPhoneNumberCompletedEventArgs>(myProxy_AddNewPhoneNumberCompleted);
                        addNewPhoneNumberProxy.AddNewPhoneNumberAsync(((App)Application.Current).User.SVClientId, phoneNumber);
                    }
                    else // update
                    {
                        addNewPhoneNumberProxy.UpdatePhoneNumberCompleted += new EventHandler<SVServiceReference2.UpdatePhoneNumberCompletedEventArgs>(myProxy_UpdatePhoneNumberCompleted);
                        addNewPhoneNumberProxy.UpdatePhoneNumberAsync(((App)Application.Current).User.SVClientId, phoneNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Both the update and the add completion handlers show the service's errorMessage on
        /// failure and leave the grid as it is. On success they reload the whole grid, so it shows
        /// the server's state.
        /// </summary>
        private void myProxy_UpdatePhoneNumberCompleted(object sender, UpdatePhoneNumberCompletedEventArgs e)
        {
            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
                return;
            }
            BindPhoneNumberGrid();
        }

        private void myProxy_AddNewPhoneNumberCompleted(object sender, AddNewPhoneNumberCompletedEventArgs e)
        {
            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
                return;
            }
            BindPhoneNumberGrid();
        }

        /// <summary>
        /// Reloads the phone number grid asynchronously, and myProxy_GetPhoneNumbersCompleted fills
        /// it. Add, update, delete and switching tabs all end up here.
        /// </summary>
        private void BindPhoneNumberGrid()
        {
            var getPhoneNumbersExtendedProxy = ((App)Application.Current).GetService2Proxy();
            getPhoneNumbersExtendedProxy.GetPhoneNumbersCompleted += new EventHandler<GetPhoneNumbersCompletedEventArgs>(myProxy_GetPhoneNumbersCompleted);
            // Only numbers of type MDC_XREF_NUMBERS are loaded, so this grid never shows numbers of
            // other types.
            getPhoneNumbersExtendedProxy.GetPhoneNumbersAsync(((App)Application.Current).User.SVClientId, PhoneNumberType.MDC_XREF_NUMBERS);
            // The wait cursor stays until myProxy_GetPhoneNumbersCompleted sets it back to Arrow.
            Cursor = Cursors.Wait;
        }

        void myProxy_GetPhoneNumbersCompleted(object sender, GetPhoneNumbersCompletedEventArgs e)
        {
            // Each freshly loaded number gets a PropertyChanged handler, so an edit made directly
            // in a grid cell is sent to the service at once, without a dialog.
            foreach (PhoneNumber number in e.Result)
            {
                number.PropertyChanged += new PropertyChangedEventHandler(mdcPhoneNumber_PropertyChanged);
            }
            // Replacing ItemsSource drops the previous list. Those objects are no longer shown,
            // and the new objects carry the handlers attached above.
            this.dgMDCPhoneNumbers.ItemsSource = new ListCollectionView(e.Result);
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Sends one update per property change. Changing two fields of a row therefore sends two
        /// updates, and each success reloads the grid with new objects.
        /// </summary>
        private void mdcPhoneNumber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PhoneNumber phoneNumber = (PhoneNumber)sender;
            var updatePhoneNumberProxy = ((App)Application.Current).GetService2Proxy();
            updatePhoneNumberProxy.UpdatePhoneNumberCompleted += new EventHandler<SVServiceReference2.UpdatePhoneNumberCompletedEventArgs>(myProxy_UpdatePhoneNumberCompleted);
            updatePhoneNumberProxy.UpdatePhoneNumberAsync(((App)Application.Current).User.SVClientId, phoneNumber);
        }

        private void tabControlOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event and bubbles up from nested selectors such as
            // combo boxes and grids inside the tabs. This check ignores those, so only an actual
            // tab switch on tabControlOther continues.
            if (e.OriginalSource != tabControlOther)
            { return;}
            // Selecting the second tab (index 1) reloads the phone number grid every time it is
            // selected.
            if (this.tabControlOther != null && this.tabControlOther.SelectedIndex == 1)
            {
                BindPhoneNumberGrid();
            }    
        }

        private void btnEditPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            // The button sits in a grid row, so its DataContext is that row's PhoneNumber.
            PhoneNumber phoneNumber = (PhoneNumber)((Button)sender).DataContext; //existing
            // The dialog edits a new copy, not the row object. Typing in the dialog therefore does
            // not raise the row's PropertyChanged update, and Cancel leaves the row untouched.
            // Only these four properties are carried over; any other property of the copy keeps
            // its default value.
            PopupWindows.PhoneNumberChildWindow window = new PopupWindows.PhoneNumberChildWindow()
            {
                DataContext = new PhoneNumber()
                {
                    Comment = phoneNumber.Comment,
                    ID = phoneNumber.ID,
                    Number = phoneNumber.Number,
                    PhoneNumberType = phoneNumber.PhoneNumberType
                }
            };
            // phoneNumberWindow_Closed sees the copy's non-empty ID and sends an update rather
            // than an add.
            window.Closed += new EventHandler(phoneNumberWindow_Closed);
            window.ShowDialog();
        }

        private void buttonDeletePhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            var phoneNumber = (PhoneNumber)((Button)sender).DataContext;
            // A row with no bound item yields a null DataContext, and then nothing happens.
            if (phoneNumber != null)
            {
                if (MessageBox.Show("Are you SURE you want to delete phone number: " + phoneNumber.Comment + " " + phoneNumber.Number + "?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    var deletePhoneNumberProxy = ((App)Application.Current).GetService2Proxy();
                    deletePhoneNumberProxy.DeletePhoneNumberCompleted += new EventHandler<DeletePhoneNumberCompletedEventArgs>(deletePhoneNumberProxy_DeletePhoneNumberCompleted);
                    // The delete sends only the ID; the confirmation text above is built from
                    // Comment and Number purely for display.
                    deletePhoneNumberProxy.DeletePhoneNumberAsync(((App)Application.Current).User.SVClientId, phoneNumber.ID);
                    Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// The delete result is not inspected. The reloaded grid shows whether the number is still
        /// there.
        /// </summary>
        private void deletePhoneNumberProxy_DeletePhoneNumberCompleted(object sender, DeletePhoneNumberCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            BindPhoneNumberGrid();
        }

        private void checkBoxIncludeInsuranceOnLeft_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the customer CSV text: one header row, then one row per customer in
        /// _allCustomerList. The header list and the per-customer list must keep the same 31
        /// entries in the same order, so a new column needs an entry in both. Every value, header
        /// text included, passes through SchTrip.FormatCSVField before joining.
        /// </summary>
        private string ExcelExportCustData()
        {
            string strData = string.Empty;
            List<string> rowFields = new List<string>();
            rowFields.Add(SchTrip.FormatCSVField("First Name"));
            rowFields.Add(SchTrip.FormatCSVField("Last Name"));
            rowFields.Add(SchTrip.FormatCSVField("Middle Name"));
            rowFields.Add(SchTrip.FormatCSVField("Address"));
            rowFields.Add(SchTrip.FormatCSVField("Address1"));
            rowFields.Add(SchTrip.FormatCSVField("City"));
            rowFields.Add(SchTrip.FormatCSVField("State"));
            rowFields.Add(SchTrip.FormatCSVField("Zip"));
            rowFields.Add(SchTrip.FormatCSVField("Phone"));
            rowFields.Add(SchTrip.FormatCSVField("Mobile Phone"));
            rowFields.Add(SchTrip.FormatCSVField("Client Code"));
            rowFields.Add(SchTrip.FormatCSVField("Policy Number"));
            rowFields.Add(SchTrip.FormatCSVField("Funding Source"));
            rowFields.Add(SchTrip.FormatCSVField("Space Type"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing Address To"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing Address"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing Address1"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing City"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing State"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing Zip"));
            rowFields.Add(SchTrip.FormatCSVField("Mailing Phone")); 
            rowFields.Add(SchTrip.FormatCSVField("Email"));
            rowFields.Add(SchTrip.FormatCSVField("DOB"));
            rowFields.Add(SchTrip.FormatCSVField("Misc 1"));
            rowFields.Add(SchTrip.FormatCSVField("Misc 2"));
            rowFields.Add(SchTrip.FormatCSVField("Misc 3"));
            rowFields.Add(SchTrip.FormatCSVField("Misc 4"));
            rowFields.Add(SchTrip.FormatCSVField("Created"));
            rowFields.Add(SchTrip.FormatCSVField("Created By"));
            rowFields.Add(SchTrip.FormatCSVField("Comment"));
            rowFields.Add(SchTrip.FormatCSVField("Private Comment"));

            StringBuilder sb = new StringBuilder();
            // Fields are joined with commas, and every row ends with CRLF, the header included.
            sb.Append(string.Join(",", rowFields.ToArray())).Append("\r\n");
            strData = sb.ToString();

            // An empty _allCustomerList gives a file containing only the header row.
            foreach (Customer c in _allCustomerList)
            {
                List<string> rowDataFields = new List<string>();
                rowDataFields.Add(SchTrip.FormatCSVField(c.FirstName)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.LastName)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.MiddleName)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.Address));
                rowDataFields.Add(SchTrip.FormatCSVField(c.Address1)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.City)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.State)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.Zip)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.Phone)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.MobilePhone));
                rowDataFields.Add(SchTrip.FormatCSVField(c.ClientCode));
                rowDataFields.Add(SchTrip.FormatCSVField(c.PolicyNumber));
                rowDataFields.Add(SchTrip.FormatCSVField(c.FundingSourceName));
                rowDataFields.Add(SchTrip.FormatCSVField(c.SpaceType));
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingAddressTo));
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingAddress));
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingAddress1)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingCity)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingState)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingZip));  
                rowDataFields.Add(SchTrip.FormatCSVField(c.MailingPhone));
                rowDataFields.Add(SchTrip.FormatCSVField(c.Email)); 
                // A missing birth date becomes an empty field. Otherwise ToShortDateString uses
                // the current culture, so March 5, 1980 is written as 3/5/1980 under en-US.
                rowDataFields.Add(SchTrip.FormatCSVField(c.DateOfBirth.HasValue ? c.DateOfBirth.Value.ToShortDateString() : string.Empty));
                // The four ClientDefined values fill the columns headed "Misc 1" to "Misc 4".
                rowDataFields.Add(SchTrip.FormatCSVField(c.ClientDefined1));
                rowDataFields.Add(SchTrip.FormatCSVField(c.ClientDefined2));
                rowDataFields.Add(SchTrip.FormatCSVField(c.ClientDefined3));
                rowDataFields.Add(SchTrip.FormatCSVField(c.ClientDefined4));
                rowDataFields.Add(SchTrip.FormatCSVField(c.CreByObject.CreByDateTime));
                rowDataFields.Add(SchTrip.FormatCSVField(c.CreByObject.CreatedBy));
                rowDataFields.Add(SchTrip.FormatCSVField(c.Comment)); 
                rowDataFields.Add(SchTrip.FormatCSVField(c.PrivateComment)); 

                StringBuilder sbData = new StringBuilder();
                sbData.Append(string.Join(",", rowDataFields.ToArray())).Append("\r\n");
                strData += sbData.ToString();
            }
            return strData;
        }

        /// <summary>
        /// Builds the CSV only after the user has confirmed a file name, so cancelling does no
        /// export work.
        /// </summary>
        private void btnCustExcelExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            bool? userClickedOK = dialog.ShowDialog();
            if (userClickedOK == true)
            {
                string strData = ExcelExportCustData();

                try
                {
                    // OpenFile opens the chosen file for writing. Any exception from opening or
                    // writing is caught below and its message shown, and in that case the
                    // "created" message is skipped.
                    using (System.IO.Stream fileStream = dialog.OpenFile())
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileStream))
                        {
                            sw.Write(strData);
                            sw.Close();
                        }

                        fileStream.Close();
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
        /// Builds the vehicle CSV text from Vehicle.ExcelHeaderRow plus one Vehicle.ToExcelRow line
        /// per entry in _vehicleList. The group name is looked up in the App's DictVehicleGroup. A
        /// vehicle with no VehicleGroupId, or with an ID missing from the dictionary, gets an empty
        /// group name rather than an error.
        /// </summary>
        private string ExcelExportVehicData()
        {
            string strData = Vehicle.ExcelHeaderRow();
            foreach (Vehicle v in _vehicleList)
            {
                string groupName = string.Empty;
                if (v.VehicleGroupId != null)
                {
                    if (((App)Application.Current).DictVehicleGroup.ContainsKey(v.VehicleGroupId.Value))
                    {
                        groupName = ((App)Application.Current).DictVehicleGroup[v.VehicleGroupId.Value].Name;
                    }
                }
                strData += v.ToExcelRow(groupName);
            }
            return strData;
        }

        /// <summary>
        /// Handles the export event of a Utils.ExportDataGrid, whose ExportedData text is written
        /// to the chosen file unchanged.
        /// </summary>
        private void ex_OnDataExported(object sender)
        {
            Utils.ExportDataGrid ex = (Utils.ExportDataGrid)sender;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            bool? userClickedOK = dialog.ShowDialog();
            if (userClickedOK == true)
            {
                // Errors from opening or writing the file are shown to the user, as in the customer export.
                try
                {
                using (System.IO.Stream fileStream = dialog.OpenFile())
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileStream))
                    {
                        sw.Write(ex.ExportedData);
                        sw.Close();
                    }
                    fileStream.Close();
                    MessageBox.Show("File '" + dialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        /// <summary>
        /// Opens the column layout window for the customer grid under the GRID_NAME key.
        /// </summary>
        private void btnDataCustProps_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayoutWindow win = new DataGridLayoutWindow(this.dgCustomers, GRID_NAME);
            win.ShowDialog();
        }

        /// <summary>
        /// The row's TripOther is sent whole to the delete call, along with the WCF token and
        /// client ID. The list is reloaded when the call completes, without checking the outcome.
        /// </summary>
        private void btnDeleteTripOther_Click(object sender, RoutedEventArgs e)
        {
            var tripOther = (TripOther)((Button)sender).DataContext;
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.DeleteTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteTripOtherCompleted);
            proxy.DeleteTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripOther);
        }

        private void client_DeleteTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            GetTripOther();
        }

        private void btnAddNewTripOther_Click(object sender, RoutedEventArgs e)
        {
            // An empty Value text sends nothing. The import-match text may be empty.
            if (!string.IsNullOrEmpty(this.textBoxTripOther.Text))
            {
                // The category is 0 when neither radio button is checked. Radio 2 is tested last,
                // so it wins if both report checked. The same mapping is used in
                // BindTripOtherDataGrid, so a new entry appears under the category currently
                // shown.
                int category = 0;
                if (this.radioTripOtherCat1.IsChecked == true)
                {
                    category = 1;
                }
                if (this.radioTripOtherCat2.IsChecked == true)
                {
                    category = 2;
                }
                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.AddTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddTripOtherCompleted);
                TripOther o = new TripOther()
                {
                    Value = this.textBoxTripOther.Text,
                    ImportMatch = this.textBoxTripOtherImportMatch.Text,
                    Category = category
                };
                proxy.AddTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, o);
            }
        }

        private void client_AddTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            GetTripOther();
        }

        /// <summary>
        /// Loads the full trip-other list into the App's shared TripOtherList, so other parts of
        /// the program see the refreshed list. The completion handler attaches update handlers and
        /// then binds the filtered grid.
        /// </summary>
        private void GetTripOther()
        {
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetTripOtherCompleted += new EventHandler<GetTripOtherCompletedEventArgs>(client_GetTripOtherCompleted);
            proxy.GetTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void client_GetTripOtherCompleted(object sender, GetTripOtherCompletedEventArgs e)
        {
            ((App)Application.Current).TripOtherList = e.Result;
            foreach (TripOther o in ((App)Application.Current).TripOtherList)
            {
                // Each loaded item sends itself to the service whenever one of its properties
                // changes, for example through an edit in dgTripOther.
                o.PropertyChanged += new PropertyChangedEventHandler(to_PropertyChanged);
            }
            BindTripOtherDataGrid();
        }

        private void BindTripOtherDataGrid()
        {
            // Returns without binding when the grid does not exist.
            if (this.dgTripOther == null)
            {
                return;
            }
            int cat = 0;
            if (this.radioTripOtherCat1.IsChecked == true)
            {
                cat = 1;
            }
            if (this.radioTripOtherCat2.IsChecked == true)
            {
                cat = 2;
            }
             
            // Only items whose Category equals the selected radio's number are shown. For example,
            // with radio 2 checked, only Category 2 items appear. The shown items are the same
            // objects as in TripOtherList, so grid edits still reach to_PropertyChanged.
            this.dgTripOther.ItemsSource = ((App)Application.Current).TripOtherList.Where(x => x.Category == cat).ToList().ToObservableCollection();
        }

        /// <summary>
        /// Disables the grid and shows the wait cursor while the update runs, so no further edits
        /// are made until the completion handler re-enables it and reloads the list.
        /// </summary>
        private void to_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.dgTripOther.IsEnabled = false;
            Cursor = Cursors.Wait;
            var updateTripOtherProxy = ((App)Application.Current).GetSVServiceClient();
            updateTripOtherProxy.UpdateTripOtherCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateTripOtherProxy_UpdateTripOtherCompleted);
            updateTripOtherProxy.UpdateTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (TripOther)sender);
        }

        private void updateTripOtherProxy_UpdateTripOtherCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.dgTripOther.IsEnabled = true;
            Cursor = Cursors.Arrow;
            GetTripOther();
        }

        private void btnCustomerMerge_Click(object sender, RoutedEventArgs e)
        {

            // A merge needs at least two selected customers. With fewer, the user is told so and
            // no window opens.
            if (this.dgCustomers.SelectedItems == null || this.dgCustomers.SelectedItems.Count < 2)
            {
                MessageBox.Show("At least two customers must be selected to merge.");
                return;
            }

            ObservableCollection<Customer> custList = new ObservableCollection<Customer>();

            foreach (Customer c in dgCustomers.SelectedItems)
            {
                custList.Add(c);
            }

            PopupWindows.MergeCustChildWindow window = new PopupWindows.MergeCustChildWindow(custList);

            window.Closed += new EventHandler(mergeDialog_Closed);

            window.ShowDialog();
        }

        /// <summary>
        /// Sends the merge only when the merge window closes with OK. It passes the window's
        /// OrderedCustIdList and the current user's email. Whatever order that list has is passed
        /// on unchanged.
        /// </summary>
        private void mergeDialog_Closed(object sender, EventArgs e)
        {

            MergeCustChildWindow window = (MergeCustChildWindow)sender;
            if (window.DialogResult != null)
            {
                if ((bool)window.DialogResult == true)
                {
                    // yes, merge
                    var addNewPhoneNumberProxy = ((App)Application.Current).GetSVServiceClient();
                    addNewPhoneNumberProxy.MergeCustomersCompleted += new EventHandler<MergeCustomersCompletedEventArgs>(mergeProxy_MergeCustomersCompleted);
                    addNewPhoneNumberProxy.MergeCustomersAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, window.OrderedCustIdList, ((App)Application.Current).User.Email);
                    Cursor = Cursors.Wait;
                }
            }
        }

        /// <summary>
        /// Both outcomes show the service's message. The customer grid is reloaded either way,
        /// since a merge may have changed the customer records.
        /// </summary>
        private void mergeProxy_MergeCustomersCompleted(object sender, MergeCustomersCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (e.Result)
            {
                MessageBox.Show("Success! " + e.message);
            }
            else
            {
                MessageBox.Show("Merge failure. " + e.message);
            }
            BindCustomerGrid();
        }

        #endregion

        private void btnCopyChangeLog_Click(object sender, RoutedEventArgs e)
        {
            // The copy window opens only while a client row is selected, but the selected client
            // is not passed to it.
            if ((SVClient)dgClients.SelectedItem != null)
            {
                TableStorageCopyChildWindow1 win = new TableStorageCopyChildWindow1();
                win.ShowDialog();
            }
        }

        private void btnDeleteTableStorage_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("NOT SUPPORTED!");
        }

        private void btnSmartPhone_Click(object sender, RoutedEventArgs e)
        {
            SmartPhoneEmulatorChildWindow1 win = new SmartPhoneEmulatorChildWindow1();
            win.ShowDialog();
        }

        private void btnCopyChangeLogToChangeLog1_Click(object sender, RoutedEventArgs e)
        {
            CopyChangeLogWindow win = new CopyChangeLogWindow();
            win.ShowDialog();
        }

        private void cbShowInactiveClient_Checked(object sender, RoutedEventArgs e)
        {
            // Shows every client, inactive ones included. The Unchecked handler below restores the
            // filter.
            this.dgClients.ItemsSource = _allClients.Select(x => x);
        }

        private void cbShowInactiveClient_Unchecked(object sender, RoutedEventArgs e)
        {
            // Shows only clients whose Inactive flag is false. The Where query is evaluated
            // lazily, so _allClients is read when the grid enumerates it.
            this.dgClients.ItemsSource = _allClients.Where(x => x.Inactive == false);
        }

        private void _btnDoDaily_Click(object sender, RoutedEventArgs e)
        {
            var client = (SVClient)dgClients.SelectedItem;
            if (client == null)
            {
                return;
            }
            if (MessageBox.Show("Do daily task for:" + client.CompanyName + "?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                MessageBox.Show("Daily task not supported.");
            }
        }

        private void runDailyTaskProxy_DoDailyTaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            MessageBox.Show("Daily task initiated.");
        }

        private void btnBroadcast_Click(object sender, RoutedEventArgs e)
        {
            BroadcastMessageWindow win = new BroadcastMessageWindow();
            win.ShowDialog();
        }

        /// <summary>
        /// Writes the downloaded bytes to the file chosen earlier in the _dialog field, so that
        /// dialog must already have been confirmed before the download started. A non-empty
        /// errorMsg takes precedence and nothing is written. A null Result writes nothing and shows
        /// no message.
        /// </summary>
        private void downloadFileProxy_DownloadFileCompleted(object sender, CymeVel.ReportService.DownloadFileCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            if (e.Result != null)
            {
                try
                {
                    byte[] rawBytes = e.Result;
                    using (System.IO.Stream fileStream = _dialog.OpenFile())
                    {
                        fileStream.Write(rawBytes, 0, rawBytes.Length);
                        fileStream.Close();
                        MessageBox.Show("File saved!");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// On failure, shows the service's errorMessage and stops; otherwise confirms the update.
        /// </summary>
        private void updProxy_UpdateMDCSVIdsCompleted(object sender, CymeVel.SVServiceReference2.UpdateMDCSVIdsCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
                return;
            }

            MessageBox.Show("Update successfull!");

        }

        private void _btnCheckAuth_Click(object sender, RoutedEventArgs e)
        {

            var checkAuthProxy = ((App)Application.Current).GetReportServiceClient();
            checkAuthProxy.CheckTripAuthForDateCompleted += new EventHandler<ReportService.CheckTripAuthForDateCompletedEventArgs>(checkAuthProxy_CheckTripAuthForDateCompleted);
            // Asks the report service to check trips for tomorrow: today plus one day, sent as a
            // short date string in the current culture.
            checkAuthProxy.CheckTripAuthForDateAsync(((App)Application.Current).User.SVClientId, DateTime.Today.AddDays(1).Date.ToShortDateString());        
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Shows the service's message whatever the outcome of the check.
        /// </summary>
        private void checkAuthProxy_CheckTripAuthForDateCompleted(object sender, CymeVel.ReportService.CheckTripAuthForDateCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            MessageBox.Show(e.message);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Checking and unchecking both rebuild the vehicle grid through BindVehicles.
        /// </summary>
        private void _checkBoxVehicInactive_Checked(object sender, RoutedEventArgs e)
        {
            BindVehicles();
        }

        private void _checkBoxVehicInactive_Unchecked(object sender, RoutedEventArgs e)
        {
            BindVehicles();
        }

        private void btnDataAllTripsProp_Click(object sender, RoutedEventArgs e)
        {
            // Opens the column layout window for the all-trips grid, passing the same GRID_NAME
            // key.
            DataGridLayoutWindow win = new DataGridLayoutWindow(this.dgAllTrips, GRID_NAME);
            win.ShowDialog();
        }

        private void buttonDeleteVehicleGroup_Click(object sender, RoutedEventArgs e)
        {
            // If _unEditableLinks contains "Groups" in any letter case (for example "groups"), the
            // user may not delete a vehicle group, and nothing is sent.
            if (_unEditableLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete Vehicle Group");
                return;
            }
            var vehicleGroup = (VehicleGroup)((Button)sender).DataContext;
            if (MessageBox.Show("Are you SURE you want to delete Vehicle Group '" + vehicleGroup.Name + "'?", "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var brokerageServiceProxy = ((App)Application.Current).GetBrokerageServiceProxy();
                brokerageServiceProxy.DeleteVehicleGroupCompleted += new EventHandler<DeleteVehicleGroupCompletedEventArgs>(brokerageServiceProxy_DeleteVehicleGroupCompleted);
                // The group is deleted by its VehicleGroupId after the user confirms.
                brokerageServiceProxy.DeleteVehicleGroupAsync(((App)Application.Current).User.SVClientId, vehicleGroup.VehicleGroupId);
                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Shows the service's error on failure. The vehicle group grid is reloaded in both cases.
        /// </summary>
        private void brokerageServiceProxy_DeleteVehicleGroupCompleted(object sender, DeleteVehicleGroupCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
            }
            BindVehicleGroupDataGrid();
        }
    }
}
