/*
 * Loads, filters and edits customers, their trips, MDC messages, service clients, worker role
 * tasks and vehicles for the supporting-data page, through the WCF service client returned by the
 * App. Most operations follow the generated async pattern: hook a Completed handler, usually set
 * the wait cursor, call the Async method, then restore the cursor and fill a grid in the handler.
 * Results are kept in page fields such as _allCustomerList, _curCust and _allMDCMessagess, which
 * later handlers read. Selecting one customer loads its trips for the chosen date range, and
 * switching tabs reloads that tab's data. Edits go through modal popup windows whose Closed
 * handlers send the change, and several loaded model objects save themselves from PropertyChanged
 * handlers.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CymeVel.Views {
    public partial class SupportingData : Page {

        /// <summary>
        /// Starts the customer search from the filter boxes, the funding source combo and the
        /// inactive check box. The grid is only refilled when
        /// Client_GetCustomersWithHintForDataTabCompleted runs; this method only sends the request.
        /// </summary>
        protected void BindCustomerGrid() {
            //fire off the event in a seperate thread
            Service1Client client = ((App)Application.Current).GetSVServiceClient();

            try {
                // Removing the handler before adding it keeps it attached once, so if the same
                // client instance is returned on a later search, one completion does not run the
                // handler once per earlier search.
                client.GetCustomersWithHintForDataTabCompleted -= new EventHandler<GetCustomersWithHintForDataTabCompletedEventArgs>(Client_GetCustomersWithHintForDataTabCompleted);
            } catch { }
            client.GetCustomersWithHintForDataTabCompleted += new EventHandler<GetCustomersWithHintForDataTabCompletedEventArgs>(Client_GetCustomersWithHintForDataTabCompleted);
            this.Cursor = Cursors.Wait;

            //None Funding Source 
            int fundingSourceId = 0;
            // When nothing is selected, the null cast result throws on .FundingSourceId and the
            // catch leaves the id at 0; an item of another type is handled the same way through
            // the cast exception.
            try { fundingSourceId = ((FundingSource)cboFundingSource.SelectedItem).FundingSourceId; }
            catch { }

            // IsChecked is a nullable bool, so an indeterminate check box is sent as false by
            // GetValueOrDefault.
            client.GetCustomersWithHintForDataTabAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tbFirstName.Text, tbLastName.Text, tbHomePhone.Text, tbPolicy.Text, fundingSourceId, checkBoxIncludeInactiveCustomers.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// Fills the customer grid from the search result and hooks every loaded customer's
        /// PropertyChanged. The wait cursor is reset first, so it is restored whichever branch
        /// runs.
        /// </summary>
        private void Client_GetCustomersWithHintForDataTabCompleted(object sender, GetCustomersWithHintForDataTabCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;

            //if stream is not admin make sure ther user has access to only theit funding sources
            if (((App)Application.Current).IsAdmin == false && ((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0) {
                // A non-admin user with at least one FundingSourceId sees only customers in those
                // funding sources. Example: user ids {3, 7} and customers with funding source 3, 5
                // and none leave only the customer with 3. Customers with no funding source are
                // always dropped for such users.
                _allCustomerList = new ObservableCollection<Customer>();
                foreach (Customer cust in e.Result.Where(x => x.FundingSourceId.HasValue && ((App)Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId.Value))) {
                    _allCustomerList.Add(cust);
                }
            } else {
                // Admins, and users whose FundingSourceIds list is null or empty, get the whole
                // result unfiltered.
                _allCustomerList = e.Result;
            }

            // Wrapping the list in a ListCollectionView lets the grid sort and filter through the
            // view without changing _allCustomerList.
            dgCustomers.ItemsSource = new ListCollectionView(_allCustomerList);

            //add a hander for the events
            foreach (Customer c in _allCustomerList) {
                c.PropertyChanged += new PropertyChangedEventHandler(c_PropertyChanged);
            }
        }


        private void c_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        private void dgCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Trips are shown only for exactly one selected customer; clearing the selection or
            // selecting several rows empties the trip grid and resets the tab header.
            if (dgCustomers.SelectedItems.Count == 1) {
                _curCust = ((Customer)dgCustomers.SelectedItems[0]);
                BindCustomerTrips();
            } else {
                _curCust = null;
                dgAllTrips.ItemsSource = null;
                tiCustTrips.Header = "Trips";
            }
        }

        #region Trips
        /// <summary>
        /// Requests the trips of _curCust between the two date pickers. Both dates must be set and
        /// a customer selected; otherwise the trip grid is cleared and the header is left as it
        /// was.
        /// </summary>
        protected void BindCustomerTrips() {
            if (_curCust != null && dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue) {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // The handler is added on every call without being removed first, unlike the
                // customer search.
                client.GetTripsForCustomerCompleted += new EventHandler<GetTripsForCustomerCompletedEventArgs>(client_GetTripsForCustomerCompleted);
                this.Cursor = Cursors.Wait;
                // Dates go to the service as strings from ToShortDateString, so their format
                // follows the current culture.
                client.GetTripsForCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curCust.CustomerId, dpFromDate.SelectedDate.Value.ToShortDateString(), dpToDate.SelectedDate.Value.ToShortDateString());
            } else {
                dgAllTrips.ItemsSource = null;
            }
        }

        /// <summary>
        /// Wraps each returned trip in a SchTrip tied to _curCust as it stands when the reply
        /// arrives, then shows the count and date range in the tab header.
        /// </summary>
        private void client_GetTripsForCustomerCompleted(object sender, GetTripsForCustomerCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            // On an error or cancelled call, the grid and header keep their previous contents;
            // only the cursor is restored.
            if (e.Error != null || e.Cancelled) {
                return;
            }
            ObservableCollection<SchTrip> schTrip = new ObservableCollection<SchTrip>();
            foreach (NSchTrip trip in e.Result) {
                schTrip.Add(new SchTrip(trip, _curCust));
            }

            // Example: four trips give the header "Trips (4) " followed by the from date, a dash
            // and the to date, each read from the pickers at the time the reply arrives.
            tiCustTrips.Header = "Trips (" + schTrip.Count() + ") " + dpFromDate.SelectedDate.Value.ToShortDateString() + "-" + dpToDate.SelectedDate.Value.ToShortDateString();
            dgAllTrips.ItemsSource = schTrip;
        }

        private void buttonEditFromAllTrips_Click(object sender, RoutedEventArgs e) {
            // An entry "Trips" in _unEditableLinks, compared without regard to case, blocks trip
            // editing for this user.
            if (_unEditableLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You Do not have permission to edit trips");
            } else {
                Button b = (Button)sender;
                // The button sits inside a trip row, so its DataContext is that row's SchTrip.
                SchTrip st = (SchTrip)b.DataContext;

                var schTripEditWindow = new PopupWindows.TripEditWindow2();
                schTripEditWindow.Closed += new EventHandler(_schTripEditWindow_Closed);
                // The window is given the row's own SchTrip, not a copy, so any change the window
                // makes to it through bindings is on the object shown in the grid.
                schTripEditWindow.DataContext = st;
                schTripEditWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Saves the trip edited in TripEditWindow2 when the dialog closed with a true result; a
        /// false or unset result sends nothing.
        /// </summary>
        private void _schTripEditWindow_Closed(object sender, EventArgs e) {
            TripEditWindow2 tripEditWindow = (TripEditWindow2)sender;
            List<string> tripChanges = tripEditWindow.TripChanges;
            if (tripEditWindow.DialogResult.HasValue) {
                if (tripEditWindow.DialogResult.Value) {
                    SchTrip t = (SchTrip)tripEditWindow.DataContext;
                    // The update object is built from the edited trip; clearing DOWTemplate and
                    // both recurring parent ids sends the change as a single trip with no template
                    // or recurring parent.
                    NSchTrip ut = ((App)Application.Current).CreateNSchTripForUpdate(t);
                    ut.DOWTemplate = string.Empty;
                    ut.PickupEvent.RecurringParentId = ut.DropoffEvent.RecurringParentId = Guid.Empty;
                    var ett = new TripEditTool();
                    string uName = "[Data]";
                    // TripEditTool applies the recorded TripChanges under the user name "[Data]";
                    // the service bus is told about the trip only after this step has run.
                    ett.ProcessTripChanges(ut, t, tripChanges, t.ServiceDate, uName);
                    this._localServiceBusTool.SendTripChanged(ut.TripGUID);
                }

            }
        }

        private void tripChargeEditWindow_Closed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Follows the same steps as _schTripEditWindow_Closed, with the customer copy added before
        /// the changes are processed.
        /// </summary>
        private void schTripEditWindow_Closed(object sender, EventArgs e) {
            TripEditWindow2 tripEditWindow = (TripEditWindow2)sender;
            List<string> tripChanges = tripEditWindow.TripChanges;
            if (tripEditWindow.DialogResult.HasValue) {
                if (tripEditWindow.DialogResult.Value) {
                    SchTrip t = (SchTrip)tripEditWindow.DataContext;
                    NSchTrip ut = ((App)Application.Current).CreateNSchTripForUpdate(t);
                    ut.DOWTemplate = string.Empty;
                    ut.PickupEvent.RecurringParentId = ut.DropoffEvent.RecurringParentId = Guid.Empty;
                    // This variant also pushes the trip's customer back into the selected grid
                    // row, so it needs that customer still in the grid.
                    CopyUpdatedCustToGridCust(t.TripCustomer);

                    var ett = new TripEditTool();
                    string uName = "[Data]";
                    ett.ProcessTripChanges(ut, t, tripChanges, t.ServiceDate, uName);
                    this._localServiceBusTool.SendTripChanged(ut.TripGUID);
                }
            }
        }

        #endregion

        private void tcMain_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // SelectionChanged bubbles up from the grids and combo boxes inside the tabs; reacting
            // only when tcMain itself raised it stops those inner selections from reloading a tab.
            if (e.OriginalSource != tcMain) {
                return;
            }
            TabControl tc = (TabControl)sender;
            TabItem ti = (TabItem)tc.SelectedItem;
            // Every time a tab is selected its data is fetched again from the service; tabs not
            // listed here load nothing on selection.
            if (ti == ti_Scheduling) {
                runUserControl.BindWorkTemplateGrid();
            } else if (ti == ti_Other) {
                BindMessageGrids();
            } else if (ti == ti_ClientsAndTasks) {
                BindClientsGrid();
            }
        }

        #region Messages

        /// <summary>
        /// Requests all MDC messages for the user's client; no wait cursor is set for this call.
        /// </summary>
        protected void BindMessageGrids() {
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetMDCMessagesCompleted += new EventHandler<GetMDCMessagesCompletedEventArgs>(client_GetMDCMessagesCompleted);
            client.GetMDCMessagesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void client_GetMDCMessagesCompleted(object sender, GetMDCMessagesCompletedEventArgs e) {
            foreach (MDCMessage msg in e.Result) {
                // Handlers are hooked before binding, so each later grid edit to a message goes
                // through mdcMsg_PropertyChanged and is saved.
                msg.PropertyChanged += new PropertyChangedEventHandler(mdcMsg_PropertyChanged);
            }

            _allMDCMessagess = e.Result;

            //bind to data grids
            dgDispatchMessages.ItemsSource = new ListCollectionView(_allMDCMessagess.Where(x => x.MessageType == SVModel.MDCMessage.Type.Dispatch).ToList());
            dgDriverMessages.ItemsSource = new ListCollectionView(_allMDCMessagess.Where(x => x.MessageType == SVModel.MDCMessage.Type.Driver).ToList());
        }

        /// <summary>
        /// Checks one edited message field and then either saves the whole message or shows an
        /// error. Break start and break end may not both be set; the flag that was just turned on
        /// is turned back off. Example: with IsBreakEnd already true, ticking IsBreakStart sets it
        /// back to false and shows the message, and this call saves nothing.
        /// </summary>
        private void mdcMsg_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            MDCMessage mdcMsg = (MDCMessage)sender;
            string errMsg = string.Empty;
            switch (e.PropertyName) {
                case ("IsBreakStart"):
                    if (mdcMsg.IsBreakEnd && mdcMsg.IsBreakStart) {
                        errMsg = "Message cannot be flagged as both a 'Break Start' and 'Break End'.";
                        mdcMsg.IsBreakStart = false;
                    }
                    break;
                case ("IsBreakEnd"):
                    if (mdcMsg.IsBreakEnd && mdcMsg.IsBreakStart) {
                        errMsg = "Message cannot be flagged as both a 'Break Start' and 'Break End'.";
                        mdcMsg.IsBreakEnd = false;
                    }
                    break;
                case ("MaxBreakMinutes"):
                    // Max break minutes may only be set on a break-start message; a value on any
                    // other message is cleared back to null.
                    if (mdcMsg.MaxBreakMinutes != null && !mdcMsg.IsBreakStart) {
                        errMsg = "Message must be a 'Break Start' to populate 'Max Break Minutes'.";
                        mdcMsg.MaxBreakMinutes = null;
                    }
                    break;
            }
            // Any other property, and any field that passed its check, saves the message at once;
            // the update call has no completion handler.
            if (string.IsNullOrEmpty(errMsg)) {
                ((App)Application.Current).GetSVServiceClient().UpdateMDCMessageTextAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, mdcMsg);
            } else {
                MessageBox.Show(errMsg);
            }
        }

        #endregion

        #region Clients

        /// <summary>
        /// Loads all service clients and then, from the completion handler, the worker role tasks,
        /// so the wait cursor set here is only restored once the tasks arrive.
        /// </summary>
        protected void BindClientsGrid() {
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetSVClientsCompleted += new EventHandler<GetSVClientsCompletedEventArgs>(client_GetSVClientsCompleted);
            client.GetSVClientsAsync(((App)Application.Current).WCFToken);
            this.Cursor = Cursors.Wait;
        }

        private void client_GetSVClientsCompleted(object sender, GetSVClientsCompletedEventArgs e) {
            _allClients = e.Result;
            // The grid shows only active clients while _allClients keeps every client; Where is
            // lazy, so the filter is applied when the grid enumerates it.
            dgClients.ItemsSource = _allClients.Where(x => x.Inactive == false);
            // Tasks are requested only after the client list has arrived, which keeps the two
            // loads in this order.
            GetWorkerRoleTasks();
        }
        #endregion

        #region Worker Role Tasks
        private void GetWorkerRoleTasks() {
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetWorkRolesTasksCompleted += new EventHandler<GetWorkRolesTasksCompletedEventArgs>(client_GetWorkRolesTasksCompleted);
            client.GetWorkRolesTasksAsync(((App)Application.Current).WCFToken);
        }

        private void client_GetWorkRolesTasksCompleted(object sender, GetWorkRolesTasksCompletedEventArgs e) {
            foreach (WorkerRoleTask workRoleTask in e.Result) {
                // Each task is hooked to workRoleTask_PropertyChanged before it is stored and
                // handed to BindTaskDataGrid.
                workRoleTask.PropertyChanged += new PropertyChangedEventHandler(workRoleTask_PropertyChanged);
            }
            this.Cursor = Cursors.Arrow;
            _allWorkRoleTasks = e.Result;
            BindTaskDataGrid();
        }

        #endregion


        #region svclient Methods
        private void workRoleTask_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        /// <summary>
        /// Any change to a client object sends the whole client to the service with no completion
        /// handler.
        /// </summary>
        private void svClient_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            ((App)Application.Current).GetSVServiceClient().UpdateSVClientAsync(((App)Application.Current).WCFToken, (SVClient)sender);
        }

        #endregion

        /// <summary>
        /// Any change to a funding source saves the whole record, passing the current user's email
        /// with it.
        /// </summary>
        private void fs_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            ((App)Application.Current).GetSVServiceClient().UpdateFundingSourceAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (FundingSource)sender, ((App)Application.Current).User.Email);
        }

        /// <summary>
        /// Builds AddressSummary from the non-empty address parts, each later part prefixed with ",
        /// ". Example: Address "12 Main St", empty Address1, City "Springfield", State "IL" and
        /// null Zip give "12 Main St, Springfield, IL". When Address is empty but City is set, the
        /// summary starts with ", ".
        /// </summary>
        protected void UpdateAddressSummary(FundingSource fs) {
            fs.AddressLocation.AddressSummary = fs.AddressLocation.Address != null && fs.AddressLocation.Address.Length > 0 ? fs.AddressLocation.Address : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Address1 != null && fs.AddressLocation.Address1.Length > 0 ? ", " + fs.AddressLocation.Address1 : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.City != null && fs.AddressLocation.City.Length > 0 ? ", " + fs.AddressLocation.City : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.State != null && fs.AddressLocation.State.Length > 0 ? ", " + fs.AddressLocation.State : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Zip != null && fs.AddressLocation.Zip.Length > 0 ? ", " + fs.AddressLocation.Zip : string.Empty;
        }

        private void client_GetHICFTextBoxPositionsCompleted(object sender, GetHICFTextBoxPositionsCompletedEventArgs e) {
            foreach (SVModel.HICFATextBoxPos tb in e.Result) {
                // Each text box position saves itself individually whenever one of its properties
                // changes.
                tb.PropertyChanged += new PropertyChangedEventHandler(tbPos_PropertyChanged);
            }
        }

        private void tbPos_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            HICFATextBoxPos pos = (HICFATextBoxPos)sender;
            ((App)Application.Current).GetSVServiceClient().UpdateHICFTextBoxPositionAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, pos);

        }

        /// <summary>
        /// Asks the service to delete the user's customers with no trips. The customer grid is
        /// disabled until the completion handler runs.
        /// </summary>
        private void btnDeleteWithNoService_Click(object sender, RoutedEventArgs e) {
            //fire off service call
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.DeleteCustomersWithNoTripsCompleted += new EventHandler<DeleteCustomersWithNoTripsCompletedEventArgs>(client_DeleteCustomersWithNoTripsCompleted);
            client.DeleteCustomersWithNoTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            dgCustomers.IsEnabled = false;
            this.Cursor = Cursors.Wait;
        }

        private void client_DeleteCustomersWithNoTripsCompleted(object sender, DeleteCustomersWithNoTripsCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            // The grid is re-enabled whether the call failed or succeeded.
            dgCustomers.IsEnabled = true;
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message);
            } else {
                // The result is the number of deleted customers, shown as for example "5 customers
                // deleted.".
                MessageBox.Show(e.Result.ToString() + " customers deleted.");
            }
            //rebind Grid
            BindCustomerGrid();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e) {
            BindCustomerGrid();
        }

        private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            // Changing either date reloads the trips, which does nothing but clear the grid until
            // both dates are set and a customer is selected.
            BindCustomerTrips();
        }

        private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            BindCustomerTrips();
        }

        private void btnEditCustomer_Click(object sender, RoutedEventArgs e) {
            // An entry "List" in _unEditableLinks blocks customer editing.
            if (_unEditableLinks.Any(a => string.Equals(a, "List", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You do not have permission to edit customers");
            } else {

                Customer b = (Customer)((Button)sender).DataContext;

                // The dialog edits a new Customer built from the row's fields, so cancelling
                // leaves the grid row unchanged; values reach the row only through
                // CopyUpdatedCustToGridCust after OK. CreByObject is rebuilt as a new CreBy as
                // well.
                Customer newCust = new Customer {
                    Address = b.Address,
                    Address1 = b.Address1,
                    AddressSummary = b.AddressSummary,
                    AltContactFirstName = b.AltContactFirstName,
                    AltContactLastName = b.AltContactLastName,
                    AltContactMiddleName = b.AltContactMiddleName,
                    AltContactSalutation = b.AltContactSalutation,
                    City = b.City,
                    CustomerId = b.CustomerId,
                    CustomerName = b.CustomerName,
                    DateOfBirth = b.DateOfBirth,
                    Email = b.Email,
                    Fax = b.Fax,
                    FirstName = b.FirstName,
                    FundingSourceId = b.FundingSourceId,
                    LastName = b.LastName,
                    Latitude = b.Latitude,
                    Longitude = b.Longitude,
                    MiddleName = b.MiddleName,
                    MobilePhone = b.MobilePhone,
                    NameSummary = b.NameSummary,
                    Phone = b.Phone,
                    PolicyNumber = b.PolicyNumber,
                    Salutation = b.Salutation,
                    SpaceType = b.SpaceType,
                    State = b.State,
                    Zip = b.Zip,
                    ClientCode = b.ClientCode,
                    Alert = b.Alert,
                    Assistance = b.Assistance,
                    Attendant = b.Attendant,
                    MailingAddress = b.MailingAddress,
                    MailingAddress1 = b.MailingAddress1,
                    MailingAddressTo = b.MailingAddressTo,
                    ClientDefined1 = b.ClientDefined1,
                    ClientDefined2 = b.ClientDefined2,
                    ClientDefined3 = b.ClientDefined3,
                    ClientDefined4 = b.ClientDefined4,
                    Comment = b.Comment,
                    DefaultDriverId = b.DefaultDriverId,
                    FundingSourceName = b.FundingSourceName,
                    InsuranceIssueFromDate = b.InsuranceIssueFromDate,
                    InsuranceIssueToDate = b.InsuranceIssueToDate,
                    CreByObject = new CreBy {
                        CreatedBy = b.CreByObject.CreatedBy,
                        CreByDateTime = b.CreByObject.CreByDateTime,
                        ModByDateTime = b.CreByObject.ModByDateTime,
                        ModifiedBy = b.CreByObject.ModifiedBy
                    },
                    IsFemale = b.IsFemale,
                    IsMale = b.IsMale,
                    LegacyCustomerId = b.LegacyCustomerId,
                    LegacyFundingSourceId = b.LegacyFundingSourceId,
                    MailingCity = b.MailingCity,
                    MailingPhone = b.MailingPhone,
                    MailingState = b.MailingState,
                    MailingZip = b.MailingZip,
                    Medicare = b.Medicare,
                    PrivateComment = b.PrivateComment,
                    ServiceLevel = b.ServiceLevel,
                    SSN = b.SSN,
                    Inactive = b.Inactive,


                    ICD9Codes = b.ICD9Codes,
                };
                CustomerEditWindow custEditWindow = new CustomerEditWindow {
                    DataContext = newCust
                };
                custEditWindow.Closed += new EventHandler(custEditWindow_Closed);
                custEditWindow.ShowDialog();
            }
        }

        /// <summary>
        /// On OK, sends the edited customer to the service and updates the matching grid row at
        /// once, without waiting for the reply; a failed update is only reported by the message box
        /// in client_UpdateCustomerCompleted.
        /// </summary>
        private void custEditWindow_Closed(object sender, EventArgs e) {
            CustomerEditWindow custPopUpWindow = (CustomerEditWindow)sender;
            if (custPopUpWindow.DialogResult.HasValue) {
                if (custPopUpWindow.DialogResult.Value) {
                    Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.UpdateCustomerCompleted += new EventHandler<UpdateCustomerCompletedEventArgs>(client_UpdateCustomerCompleted);
                    client.UpdateCustomerAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (Customer)custPopUpWindow.DataContext, ((App)Application.Current).User.Email);

                    CopyUpdatedCustToGridCust((Customer)custPopUpWindow.DataContext);
                }
            }
        }

        private void client_UpdateCustomerCompleted(object sender, UpdateCustomerCompletedEventArgs e) {
            if (e.Error != null) {
                MessageBox.Show("Customer update failed: " + e.Error.Message);
            }
        }

        /// <summary>
        /// The grid row is matched by CustomerId; if no row matches, nothing is copied. Only the
        /// fields listed are copied;
        /// ids, mailing, insurance and comment fields on the row are left as they were.
        /// </summary>
        protected void CopyUpdatedCustToGridCust(Customer cust) {
            // Rows are looked up in the grid's Items, so a customer hidden by the view is not
            // found; with duplicate ids only the first row is updated.
            Customer gridCust = dgCustomers.Items.OfType<Customer>().FirstOrDefault(x => x.CustomerId == cust.CustomerId);
            if (gridCust == null) {
                return;
            }
            gridCust.Address = cust.Address;
            gridCust.Address1 = cust.Address1;
            gridCust.AddressSummary = cust.AddressSummary;
            gridCust.AltContactFirstName = cust.AltContactFirstName;
            gridCust.AltContactLastName = cust.AltContactLastName;
            gridCust.AltContactMiddleName = cust.AltContactMiddleName;
            gridCust.AltContactSalutation = cust.AltContactSalutation;
            gridCust.City = cust.City;
            gridCust.CustomerName = cust.CustomerName;
            gridCust.DateOfBirth = cust.DateOfBirth;
            gridCust.Email = cust.Email;
            gridCust.Fax = cust.Fax;
            gridCust.FirstName = cust.FirstName;
            gridCust.FundingSourceId = cust.FundingSourceId;
            gridCust.LastName = cust.LastName;
            gridCust.Latitude = cust.Latitude;
            gridCust.Longitude = cust.Longitude;
            gridCust.MiddleName = cust.MiddleName;
            gridCust.MobilePhone = cust.MobilePhone;
            gridCust.NameSummary = cust.NameSummary;
            gridCust.Phone = cust.Phone;
            gridCust.PolicyNumber = cust.PolicyNumber;
            gridCust.Salutation = cust.Salutation;
            gridCust.SpaceType = cust.SpaceType;
            gridCust.State = cust.State;
            gridCust.Zip = cust.Zip;
            gridCust.FundingSourceName = cust.FundingSourceName;
        }

        private void client_UpdateCustomerCompleted(object sender, AsyncCompletedEventArgs e) {

        }

        private void btnEditCustomer_Click_1(object sender, RoutedEventArgs e) {

        }

        private void btnAddNewClient_Click(object sender, RoutedEventArgs e) {
            // A new client gets ScheduleViewerClientId 0, which svClientWindow_Closed reads as the
            // sign to insert rather than update.
            SVClient newSvClient = new SVClient {
                AllowService = false,
                CompanyName = string.Empty,
                ContactFirst = string.Empty,
                ContactLast = string.Empty,
                CreBy = string.Empty,
                CreDateTime = DateTime.Now,
                Email = string.Empty,
                Fax = string.Empty,
                image = null,
                IsNEMT = true,
                LogoFileUrl = string.Empty,
                MailingAddress = new SchAlgoLib.Model.NAddressLocation { Address = string.Empty, Address1 = string.Empty, City = string.Empty, Latitude = 0, LocationName = string.Empty, Longitude = 0, Phone = string.Empty, State = string.Empty, Zip = string.Empty },
                Phone = string.Empty,
                ScheduleViewerClientId = 0,
                ModBy = ((App)Application.Current).User.Email
            };
            SVClientWindow svClientWindow = new SVClientWindow();
            svClientWindow.DataContext = newSvClient;
            svClientWindow.Closed += new EventHandler(svClientWindow_Closed);
            svClientWindow.ShowDialog();
        }

        private void btnEditClient_Click(object sender, RoutedEventArgs e) {
            SVClient c = (SVClient)((Button)sender).DataContext;
            // The dialog works on a copy, so cancelling leaves the grid row's fields as they were;
            // ModBy is then replaced with the current user's email.
            SVClient uc = new SVClient {
                AllowService = c.AllowService,
                MailingAddress = c.MailingAddress,
                CompanyName = c.CompanyName,
                ConnectionString = c.ConnectionString,
                ConnectionString2 = c.ConnectionString2,
                ContactFirst = c.ContactFirst,
                ContactLast = c.ContactLast,
                CreBy = c.CreBy,
                CreDateTime = c.CreDateTime,
                Email = c.Email,
                Fax = c.Fax,
                image = c.image,
                Inactive = c.Inactive,
                IsNEMT = c.IsNEMT,
                LogoFileUrl = c.LogoFileUrl,
                ModBy = c.ModBy,
                ModDateTime = c.ModDateTime,
                Phone = c.Phone,
                PhoneServerPort = c.PhoneServerPort,
                ScheduleViewerClientId = c.ScheduleViewerClientId,
                TimeZoneId = c.TimeZoneId
            };
            uc.ModBy = ((App)Application.Current).User.Email;
            SVClientWindow svClientWindow = new SVClientWindow();
            svClientWindow.DataContext = uc;
            svClientWindow.Closed += new EventHandler(svClientWindow_Closed);
            svClientWindow.ShowDialog();
        }

        private void svClientWindow_Closed(object sender, EventArgs e) {
            SVClientWindow svClientWindow = (SVClientWindow)sender;
            SVClient client = (SVClient)svClientWindow.DataContext;
            Service1Client serviceClient = ((App)Application.Current).GetSVServiceClient();
            // Only a true dialog result saves; an id of 0 means insert and any other id means
            // update. Each completion handler restores the cursor and reloads the clients grid.
            if (svClientWindow.DialogResult.HasValue) {
                if (svClientWindow.DialogResult.Value) {
                    //insert or update SVClient
                    if (client.ScheduleViewerClientId == 0) {
                        //insert
                        this.Cursor = Cursors.Wait;
                        serviceClient.AddNewSVClientCompleted += new EventHandler<AddNewSVClientCompletedEventArgs>(client_AddNewSVClientCompleted);
                        serviceClient.AddNewSVClientAsync(((App)Application.Current).WCFToken, client);
                    } else {
                        //update
                        this.Cursor = Cursors.Wait;
                        serviceClient.UpdateSVClientCompleted += new EventHandler<AsyncCompletedEventArgs>(client_UpdateSVClientCompleted);
                        serviceClient.UpdateSVClientAsync(((App)Application.Current).WCFToken, client);
                    }
                }
            }
        }

        private void client_AddNewSVClientCompleted(object sender, AddNewSVClientCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            // A false result shows the service's error text; the clients grid is reloaded in both
            // cases.
            if (e.Result == false) {
                MessageBox.Show(e.errorMessage, "Add SVClient Error", MessageBoxButton.OK);
            }
            BindClientsGrid();
        }

        private void client_UpdateSVClientCompleted(object sender, AsyncCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            BindClientsGrid();
        }

        private void btnSendEmail_Click(object sender, RoutedEventArgs e) {
            SendEmailWindow sendEmail = new SendEmailWindow();
            sendEmail.ShowDialog();
        }

        private void dataGridPositions_SelectionChanged_1(object sender, SelectionChangedEventArgs e) {

        }

        private void btnAddNewVehicle_Click(object sender, RoutedEventArgs e) {
            // An entry "Vehicles(1)" in _unEditableLinks blocks adding vehicles.
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You do not have permission to add a vehicle");
            } else {

                Vehicle v = new Vehicle {
                    Name = string.Empty,
                    VIN = string.Empty,
                    Comment = string.Empty,
                    MDCLogin = string.Empty,
                    CapacityType = string.Empty,
                    LicencePlate = string.Empty,
                    ClientDefined1 = string.Empty,
                    Make = string.Empty,
                    Model = string.Empty,
                    Color = string.Empty,
                    Year = null,
                    LogisticareID = string.Empty
                };
                NewVehicleWindows nvc = new NewVehicleWindows();
                // The existing names are passed only when vehicles are loaded. ToDictionary needs
                // distinct VehicleIds and non-null names, and each name is trimmed before it is
                // handed to the window.
                if (_vehicleList != null && _vehicleList.Any()) {
                    Dictionary<int, string> namesAndIds = _vehicleList.ToDictionary(x => x.VehicleId, x => x.Name.Trim());
                    nvc.ExisitngVehicleNamesAndIds = namesAndIds;
                }

                nvc.DataContext = v;
                nvc.Closed += new EventHandler(addNewVehicleWindows_Closed);
                nvc.ShowDialog();
            }
        }
    }
}
