using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using SVModel;


namespace CymeVel.Views {
    
    
    public partial class SupportingData : System.Windows.Controls.Page {
        
        /// <summary>
        /// Loads the current customer's trips for the picked date range. A current customer and
        /// both dates are needed; otherwise the trips grid is cleared and no request is made.
        /// </summary>
        protected void BindCustomerTrips() {
            if (_curCust != null && dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue) {
                App app = (App)Application.Current;
                SVServiceReference.Service1Client client = app.GetSVServiceClient();
                client.GetTripsForCustomerCompleted += new EventHandler<SVServiceReference.GetTripsForCustomerCompletedEventArgs>(client_GetTripsForCustomerCompleted);
                this.Cursor = Cursors.Wait;
                // Dates go to the service as short date strings, so their format follows the
                // current culture.
                client.GetTripsForCustomerAsync(app.WCFToken, app.User.SVClientId, _curCust.CustomerId, dpFromDate.SelectedDate.Value.ToShortDateString(), dpToDate.SelectedDate.Value.ToShortDateString());
                return;
            }
            // Only the grid is cleared; the tab header keeps the count and range from the last
            // load.
            dgAllTrips.ItemsSource = null;
        }
        
        private void client_GetTripsForCustomerCompleted(object sender, SVServiceReference.GetTripsForCustomerCompletedEventArgs e) {
            // The cursor is reset before the error check so a failed or cancelled call does not
            // leave the wait cursor; the grid then keeps its previous trips.
            this.Cursor = Cursors.Arrow;
            if (e.Error != null || e.Cancelled) {
                return;
            }
            ObservableCollection<Model.SchTrip> trips = new ObservableCollection<Model.SchTrip>();
            foreach (SVModel.NSchTrip trip in e.Result) {
                trips.Add(new Model.SchTrip(trip, _curCust));
            }
            // The range is read from the pickers when the reply arrives, not when the request was
            // sent. For 12 trips the header reads "Trips (12) " followed by the two short dates
            // joined by a dash.
            tiCustTrips.Header = "Trips (" + trips.Count().ToString() + ") " + dpFromDate.SelectedDate.Value.ToShortDateString() + "-" + dpToDate.SelectedDate.Value.ToShortDateString();
            dgAllTrips.ItemsSource = trips;
        }
        
        private void buttonEditFromAllTrips_Click(object sender, RoutedEventArgs e) {
            // A "Trips" entry in the uneditable links, in any letter case, blocks trip editing.
            if (_unEditableLinks.Any(link => string.Equals(link, "Trips", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You Do not have permission to edit trips");
                return;
            }
            Model.SchTrip trip = (Model.SchTrip)((Button)sender).DataContext;
            PopupWindows.TripEditWindow2 editWindow = new PopupWindows.TripEditWindow2();
            editWindow.Closed += new EventHandler(_schTripEditWindow_Closed);
            // The window edits the row's own trip object, while customer edits below work on a
            // copy.
            editWindow.DataContext = trip;
            editWindow.ShowDialog();
        }
        
        private void _schTripEditWindow_Closed(object sender, EventArgs e) {
            PopupWindows.TripEditWindow2 editWindow = (PopupWindows.TripEditWindow2)sender;
            List<string> tripChanges = editWindow.TripChanges;
            // Only an OK close sends changes; a null or false result does nothing.
            if (editWindow.DialogResult.HasValue) {
                if (editWindow.DialogResult.Value) {
                    Model.SchTrip trip = (Model.SchTrip)editWindow.DataContext;
                    SVModel.NSchTrip nTrip = ((App)Application.Current).CreateNSchTripForUpdate(trip);
                    // The update goes out with an empty DOWTemplate and Guid.Empty as the
                    // recurring parent on both the pickup and the dropoff event.
                    nTrip.DOWTemplate = string.Empty;
                    nTrip.PickupEvent.RecurringParentId = nTrip.DropoffEvent.RecurringParentId = Guid.Empty;
                    Tools.TripEditTool tripEditTool = new Tools.TripEditTool();
                    string source = "[Data]";
                    tripEditTool.ProcessTripChanges(nTrip, trip, tripChanges, trip.ServiceDate, source);
                    _localServiceBusTool.SendTripChanged(nTrip.TripGUID);
                }
            }
        }
        
        private void tripChargeEditWindow_Closed(object sender, EventArgs e) {
        }
        
        /// <summary>
        /// Same steps as _schTripEditWindow_Closed, except that the trip's customer is first copied
        /// back into the customer grid so that row shows the edited values.
        /// </summary>
        private void schTripEditWindow_Closed(object sender, EventArgs e) {
            PopupWindows.TripEditWindow2 editWindow = (PopupWindows.TripEditWindow2)sender;
            List<string> tripChanges = editWindow.TripChanges;
            if (editWindow.DialogResult.HasValue) {
                if (editWindow.DialogResult.Value) {
                    Model.SchTrip trip = (Model.SchTrip)editWindow.DataContext;
                    SVModel.NSchTrip nTrip = ((App)Application.Current).CreateNSchTripForUpdate(trip);
                    nTrip.DOWTemplate = string.Empty;
                    nTrip.PickupEvent.RecurringParentId = nTrip.DropoffEvent.RecurringParentId = Guid.Empty;
                    CopyUpdatedCustToGridCust(trip.TripCustomer);
                    Tools.TripEditTool tripEditTool = new Tools.TripEditTool();
                    string source = "[Data]";
                    tripEditTool.ProcessTripChanges(nTrip, trip, tripChanges, trip.ServiceDate, source);
                    _localServiceBusTool.SendTripChanged(nTrip.TripGUID);
                }
            }
        }
        
        private void tcMain_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // SelectionChanged bubbles up from selectors inside the tabs, such as data grids and
            // combo boxes; only a change raised by tcMain itself picks a tab.
            if (e.OriginalSource != tcMain) {
                return;
            }
            // Each visit to these tabs reloads their data from the service.
            TabItem selectedTab = (TabItem)((TabControl)sender).SelectedItem;
            if (selectedTab == ti_Scheduling) {
                runUserControl.BindWorkTemplateGrid();
                return;
            }
            if (selectedTab == ti_Other) {
                BindMessageGrids();
                return;
            }
            if (selectedTab == ti_ClientsAndTasks) {
                BindClientsGrid();
            }
        }
        
        protected void BindMessageGrids() {
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            client.GetMDCMessagesCompleted += new EventHandler<SVServiceReference.GetMDCMessagesCompletedEventArgs>(client_GetMDCMessagesCompleted);
            client.GetMDCMessagesAsync(app.WCFToken, app.User.SVClientId);
        }
        
        private void client_GetMDCMessagesCompleted(object sender, SVServiceReference.GetMDCMessagesCompletedEventArgs e) {
            // Every message gets the change handler, so each edit in either grid is sent on its
            // own as it happens.
            foreach (SVModel.MDCMessage mdcMsg in e.Result) {
                mdcMsg.PropertyChanged += new PropertyChangedEventHandler(mdcMsg_PropertyChanged);
            }
            _allMDCMessagess = e.Result;
            // Both views filter the same objects, so a change made in either grid reaches the
            // handler above. Messages of any other type are kept in _allMDCMessagess but shown in
            // neither grid.
            dgDispatchMessages.ItemsSource = new ListCollectionView(_allMDCMessagess.Where(x => x.MessageType == SVModel.MDCMessage.Type.Dispatch).ToList());
            dgDriverMessages.ItemsSource = new ListCollectionView(_allMDCMessagess.Where(x => x.MessageType == SVModel.MDCMessage.Type.Driver).ToList());
        }
        
        /// <summary>
        /// Keeps the break flags consistent: a message is never both break start and break end, and
        /// MaxBreakMinutes is only allowed on a break start. An offending value is reset and an
        /// error shown instead of sending. If the setter raises PropertyChanged, the reset
        /// re-enters this handler, finds no conflict and sends the corrected message. For example,
        /// setting MaxBreakMinutes to 15 on a message that is not a break start puts it back to
        /// null. Changes to any other property are sent at once.
        /// </summary>
        private void mdcMsg_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            SVModel.MDCMessage mdcMsg = (SVModel.MDCMessage)sender;
            string errorMessage = string.Empty;
            switch (e.PropertyName) {
            case "IsBreakStart":
                if (mdcMsg.IsBreakEnd && mdcMsg.IsBreakStart) {
                    errorMessage = "Message cannot be flagged as both a 'Break Start' and 'Break End'.";
                    mdcMsg.IsBreakStart = false;
                }
                break;
            case "IsBreakEnd":
                if (mdcMsg.IsBreakEnd && mdcMsg.IsBreakStart) {
                    errorMessage = "Message cannot be flagged as both a 'Break Start' and 'Break End'.";
                    mdcMsg.IsBreakEnd = false;
                }
                break;
            case "MaxBreakMinutes":
                if (mdcMsg.MaxBreakMinutes.HasValue && !mdcMsg.IsBreakStart) {
                    errorMessage = "Message must be a 'Break Start' to populate 'Max Break Minutes'.";
                    mdcMsg.MaxBreakMinutes = null;
                }
                break;
            }
            if (string.IsNullOrEmpty(errorMessage)) {
                App app = (App)Application.Current;
                app.GetSVServiceClient().UpdateMDCMessageTextAsync(app.WCFToken, app.User.SVClientId, mdcMsg);
                return;
            }
            MessageBox.Show(errorMessage);
        }
        
        /// <summary>
        /// Loads clients and then worker role tasks. The wait cursor set here is cleared only when
        /// the tasks arrive, so it spans both calls.
        /// </summary>
        protected void BindClientsGrid() {
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            client.GetSVClientsCompleted += new EventHandler<SVServiceReference.GetSVClientsCompletedEventArgs>(client_GetSVClientsCompleted);
            client.GetSVClientsAsync(app.WCFToken);
            this.Cursor = Cursors.Wait;
        }
        
        private void client_GetSVClientsCompleted(object sender, SVServiceReference.GetSVClientsCompletedEventArgs e) {
            _allClients = e.Result;
            // Inactive clients stay in _allClients but are hidden. The query is deferred, so
            // Inactive is read when the grid enumerates it, not here.
            dgClients.ItemsSource = _allClients.Where(x => !x.Inactive);
            GetWorkerRoleTasks();
        }
        
        private void GetWorkerRoleTasks() {
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            client.GetWorkRolesTasksCompleted += new EventHandler<SVServiceReference.GetWorkRolesTasksCompletedEventArgs>(client_GetWorkRolesTasksCompleted);
            client.GetWorkRolesTasksAsync(app.WCFToken);
        }
        
        private void client_GetWorkRolesTasksCompleted(object sender, SVServiceReference.GetWorkRolesTasksCompletedEventArgs e) {
            foreach (SVModel.WorkerRoleTask workRoleTask in e.Result) {
                workRoleTask.PropertyChanged += new PropertyChangedEventHandler(workRoleTask_PropertyChanged);
            }
            this.Cursor = Cursors.Arrow;
            _allWorkRoleTasks = e.Result;
            BindTaskDataGrid();
        }
        
        private void workRoleTask_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }
        
        private void svClient_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Every property change sends the whole client to the service.
            App app = (App)Application.Current;
            app.GetSVServiceClient().UpdateSVClientAsync(app.WCFToken, (SVModel.SVClient)sender);
        }
        
        private void fs_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            App app = (App)Application.Current;
            // Every property change sends the whole funding source along with the current user's
            // email.
            app.GetSVServiceClient().UpdateFundingSourceAsync(app.WCFToken, app.User.SVClientId, (SVModel.FundingSource)sender, app.User.Email);
        }
        
        /// <summary>
        /// Builds the summary from the non-empty parts in the order Address, Address1, City, State,
        /// Zip, joined by ", ". With Address "A", City "C" and Zip "Z" and the rest empty, the
        /// result is "A, C, Z".
        /// </summary>
        protected void UpdateAddressSummary(SVModel.FundingSource fs) {
            fs.AddressLocation.AddressSummary = fs.AddressLocation.Address != null && fs.AddressLocation.Address.Length > 0 ? fs.AddressLocation.Address : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Address1 != null && fs.AddressLocation.Address1.Length > 0 ? ", " + fs.AddressLocation.Address1 : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.City != null && fs.AddressLocation.City.Length > 0 ? ", " + fs.AddressLocation.City : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.State != null && fs.AddressLocation.State.Length > 0 ? ", " + fs.AddressLocation.State : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Zip != null && fs.AddressLocation.Zip.Length > 0 ? ", " + fs.AddressLocation.Zip : string.Empty;
        }
        
        private void client_GetHICFTextBoxPositionsCompleted(object sender, SVServiceReference.GetHICFTextBoxPositionsCompletedEventArgs e) {
            // Every position is sent to the service on each of its property changes.
            foreach (SVModel.HICFATextBoxPos tbPos in e.Result) {
                tbPos.PropertyChanged += new PropertyChangedEventHandler(tbPos_PropertyChanged);
            }
        }
        
        private void tbPos_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            SVModel.HICFATextBoxPos tbPos = (SVModel.HICFATextBoxPos)sender;
            App app = (App)Application.Current;
            app.GetSVServiceClient().UpdateHICFTextBoxPositionAsync(app.WCFToken, app.User.SVClientId, tbPos);
        }
        
        private void btnDeleteWithNoService_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            client.DeleteCustomersWithNoTripsCompleted += new EventHandler<SVServiceReference.DeleteCustomersWithNoTripsCompletedEventArgs>(client_DeleteCustomersWithNoTripsCompleted);
            client.DeleteCustomersWithNoTripsAsync(app.WCFToken, app.User.SVClientId);
            // The grid stays disabled until the delete completes, so rows cannot be edited while
            // customers are being removed.
            dgCustomers.IsEnabled = false;
            this.Cursor = Cursors.Wait;
        }
        
        private void client_DeleteCustomersWithNoTripsCompleted(object sender, SVServiceReference.DeleteCustomersWithNoTripsCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            // The grid is re-enabled and reloaded whether the delete failed or not; on success the
            // count returned by the service is shown.
            dgCustomers.IsEnabled = true;
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message);
            } else {
                MessageBox.Show(e.Result.ToString() + " customers deleted.");
            }
            BindCustomerGrid();
        }
        
        private void btnSearch_Click(object sender, RoutedEventArgs e) {
            BindCustomerGrid();
        }
        
        private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            BindCustomerTrips();
        }
        
        private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            BindCustomerTrips();
        }
        
        private void btnEditCustomer_Click(object sender, RoutedEventArgs e) {
            // Customer editing is blocked by a "List" entry in any letter case.
            if (_unEditableLinks.Any(link => string.Equals(link, "List", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You do not have permission to edit customers");
                return;
            }
            // The window edits a copy, so cancelling leaves the grid row as it was. CreByObject
            // gets its own instance and must not be null; the other members are assigned as they
            // are.
            SVModel.Customer source = (SVModel.Customer)((Button)sender).DataContext;
            SVModel.Customer copy = new SVModel.Customer() {
                Address = source.Address,
                Address1 = source.Address1,
                AddressSummary = source.AddressSummary,
                AltContactFirstName = source.AltContactFirstName,
                AltContactLastName = source.AltContactLastName,
                AltContactMiddleName = source.AltContactMiddleName,
                AltContactSalutation = source.AltContactSalutation,
                City = source.City,
                CustomerId = source.CustomerId,
                CustomerName = source.CustomerName,
                DateOfBirth = source.DateOfBirth,
                Email = source.Email,
                Fax = source.Fax,
                FirstName = source.FirstName,
                FundingSourceId = source.FundingSourceId,
                LastName = source.LastName,
                Latitude = source.Latitude,
                Longitude = source.Longitude,
                MiddleName = source.MiddleName,
                MobilePhone = source.MobilePhone,
                NameSummary = source.NameSummary,
                Phone = source.Phone,
                PolicyNumber = source.PolicyNumber,
                Salutation = source.Salutation,
                SpaceType = source.SpaceType,
                State = source.State,
                Zip = source.Zip,
                ClientCode = source.ClientCode,
                Alert = source.Alert,
                Assistance = source.Assistance,
                Attendant = source.Attendant,
                MailingAddress = source.MailingAddress,
                MailingAddress1 = source.MailingAddress1,
                MailingAddressTo = source.MailingAddressTo,
                ClientDefined1 = source.ClientDefined1,
                ClientDefined2 = source.ClientDefined2,
                ClientDefined3 = source.ClientDefined3,
                ClientDefined4 = source.ClientDefined4,
                Comment = source.Comment,
                DefaultDriverId = source.DefaultDriverId,
                FundingSourceName = source.FundingSourceName,
                InsuranceIssueFromDate = source.InsuranceIssueFromDate,
                InsuranceIssueToDate = source.InsuranceIssueToDate,
                CreByObject = new SVModel.CreBy() {
                    CreatedBy = source.CreByObject.CreatedBy,
                    CreByDateTime = source.CreByObject.CreByDateTime,
                    ModByDateTime = source.CreByObject.ModByDateTime,
                    ModifiedBy = source.CreByObject.ModifiedBy
                },
                IsFemale = source.IsFemale,
                IsMale = source.IsMale,
                LegacyCustomerId = source.LegacyCustomerId,
                LegacyFundingSourceId = source.LegacyFundingSourceId,
                MailingCity = source.MailingCity,
                MailingPhone = source.MailingPhone,
                MailingState = source.MailingState,
                MailingZip = source.MailingZip,
                Medicare = source.Medicare,
                PrivateComment = source.PrivateComment,
                ServiceLevel = source.ServiceLevel,
                SSN = source.SSN,
                Inactive = source.Inactive,
                ICD9Codes = source.ICD9Codes
            };
            PopupWindows.CustomerEditWindow custEditWindow = new PopupWindows.CustomerEditWindow() { DataContext = copy };
            custEditWindow.Closed += new EventHandler(custEditWindow_Closed);
            custEditWindow.ShowDialog();
        }
        
        private void custEditWindow_Closed(object sender, EventArgs e) {
            PopupWindows.CustomerEditWindow custEditWindow = (PopupWindows.CustomerEditWindow)sender;
            if (custEditWindow.DialogResult.HasValue) {
                if (custEditWindow.DialogResult.Value) {
                    SVModel.Customer cust = (SVModel.Customer)custEditWindow.DataContext;
                    App app = (App)Application.Current;
                    SVServiceReference.Service1Client client = app.GetSVServiceClient();
                    client.UpdateCustomerCompleted += new EventHandler<SVServiceReference.UpdateCustomerCompletedEventArgs>(client_UpdateCustomerCompleted);
                    client.UpdateCustomerAsync(app.WCFToken, app.User.SVClientId, (SVModel.Customer)custEditWindow.DataContext, app.User.Email);
                    // The grid row is updated at once, before the service replies; a failed update
                    // is reported only by the message box in client_UpdateCustomerCompleted.
                    CopyUpdatedCustToGridCust(cust);
                }
            }
        }
        
        private void client_UpdateCustomerCompleted(object sender, SVServiceReference.UpdateCustomerCompletedEventArgs e) {
            if (e.Error != null) {
                MessageBox.Show("Customer update failed: " + e.Error.Message);
            }
        }
        
        protected void CopyUpdatedCustToGridCust(SVModel.Customer cust) {
            // The row is matched by CustomerId among the loaded grid items; if the customer is not
            // in the grid, nothing is changed.
            SVModel.Customer gridCust = dgCustomers.Items.OfType<SVModel.Customer>().FirstOrDefault(x => x.CustomerId == cust.CustomerId);
            if (gridCust == null) {
                return;
            }
            // Only the fields below are copied; other columns keep their grid values until the
            // grid is reloaded.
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
            // A new client starts with ScheduleViewerClientId 0, which svClientWindow_Closed takes
            // as the sign to add rather than update.
            PopupWindows.SVClientWindow svClientWindow = new PopupWindows.SVClientWindow() {
                DataContext = new SVModel.SVClient() {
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
                    MailingAddress = new SchAlgoLib.Model.NAddressLocation() {
                        Address = string.Empty,
                        Address1 = string.Empty,
                        City = string.Empty,
                        Latitude = 0d,
                        LocationName = string.Empty,
                        Longitude = 0d,
                        Phone = string.Empty,
                        State = string.Empty,
                        Zip = string.Empty
                    },
                    Phone = string.Empty,
                    ScheduleViewerClientId = 0,
                    ModBy = ((App)Application.Current).User.Email
                }
            };
            svClientWindow.Closed += new EventHandler(svClientWindow_Closed);
            svClientWindow.ShowDialog();
        }
        
        private void btnEditClient_Click(object sender, RoutedEventArgs e) {
            SVModel.SVClient source = (SVModel.SVClient)((Button)sender).DataContext;
            // The window edits a copy, but MailingAddress is assigned, not copied, so the copy and
            // the grid row share that object.
            SVModel.SVClient copy = new SVModel.SVClient() {
                AllowService = source.AllowService,
                MailingAddress = source.MailingAddress,
                CompanyName = source.CompanyName,
                ConnectionString = source.ConnectionString,
                ConnectionString2 = source.ConnectionString2,
                ContactFirst = source.ContactFirst,
                ContactLast = source.ContactLast,
                CreBy = source.CreBy,
                CreDateTime = source.CreDateTime,
                Email = source.Email,
                Fax = source.Fax,
                image = source.image,
                Inactive = source.Inactive,
                IsNEMT = source.IsNEMT,
                LogoFileUrl = source.LogoFileUrl,
                ModBy = source.ModBy,
                ModDateTime = source.ModDateTime,
                Phone = source.Phone,
                PhoneServerPort = source.PhoneServerPort,
                ScheduleViewerClientId = source.ScheduleViewerClientId,
                TimeZoneId = source.TimeZoneId
            };
            // ModBy is overwritten with the current user, so the save records who made the edit.
            copy.ModBy = ((App)Application.Current).User.Email;
            PopupWindows.SVClientWindow svClientWindow = new PopupWindows.SVClientWindow() { DataContext = copy };
            svClientWindow.Closed += new EventHandler(svClientWindow_Closed);
            svClientWindow.ShowDialog();
        }
        
        private void svClientWindow_Closed(object sender, EventArgs e) {
            PopupWindows.SVClientWindow svClientWindow = (PopupWindows.SVClientWindow)sender;
            SVModel.SVClient svClient = (SVModel.SVClient)svClientWindow.DataContext;
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            if (svClientWindow.DialogResult.HasValue) {
                if (svClientWindow.DialogResult.Value) {
                    // A non-zero id is an existing client and is updated; zero adds a new one.
                    // Both completions reset the cursor and reload the clients grid.
                    if (svClient.ScheduleViewerClientId != 0) {
                        this.Cursor = Cursors.Wait;
                        client.UpdateSVClientCompleted += new EventHandler<AsyncCompletedEventArgs>(client_UpdateSVClientCompleted);
                        client.UpdateSVClientAsync(app.WCFToken, svClient);
                        return;
                    }
                    this.Cursor = Cursors.Wait;
                    client.AddNewSVClientCompleted += new EventHandler<SVServiceReference.AddNewSVClientCompletedEventArgs>(client_AddNewSVClientCompleted);
                    client.AddNewSVClientAsync(app.WCFToken, svClient);
                }
            }
        }
        
        private void client_AddNewSVClientCompleted(object sender, SVServiceReference.AddNewSVClientCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            if (!e.Result) {
                // A false result shows the service's message; the grid is reloaded either way.
                MessageBox.Show(e.errorMessage, "Add SVClient Error", MessageBoxButton.OK);
            }
            BindClientsGrid();
        }
        
        private void client_UpdateSVClientCompleted(object sender, AsyncCompletedEventArgs e) {
            this.Cursor = Cursors.Arrow;
            BindClientsGrid();
        }
        
        private void btnSendEmail_Click(object sender, RoutedEventArgs e) {
            PopupWindows.SendEmailWindow sendEmailWindow = new PopupWindows.SendEmailWindow();
            sendEmailWindow.ShowDialog();
        }
        
        private void dataGridPositions_SelectionChanged_1(object sender, SelectionChangedEventArgs e) {
        }
        
        private void btnAddNewVehicle_Click(object sender, RoutedEventArgs e) {
            // Adding vehicles is blocked by a "Vehicles(1)" entry, compared case-insensitively.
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
                // ToDictionary needs unique VehicleIds, and Trim needs non-null names. Names are
                // trimmed so that padded names compare equal. With no vehicles loaded, the
                // property is left unset.
                if (_vehicleList != null && _vehicleList.Any()) {
                    Dictionary<int, string> namesAndIds = _vehicleList.ToDictionary(x => x.VehicleId, x => x.Name.Trim());
                    nvc.ExisitngVehicleNamesAndIds = namesAndIds;
                }

                nvc.DataContext = v;
                nvc.Closed += new EventHandler(addNewVehicleWindows_Closed);
                nvc.ShowDialog();
            }
        }
        
        private void addNewVehicleWindows_Closed(object sender, EventArgs e)
        {
            NewVehicleWindows child = (NewVehicleWindows)sender;
            // Only an OK close sends the vehicle; a cancelled or dismissed window sends nothing.
            if (child.DialogResult == true)
            {
                Vehicle vehic = (Vehicle)child.DataContext;

                // empty Expiration date field properly
                if (vehic.MASExpDate != null)
                {
                    // A date equal to today's date is taken as an empty field and sent as null, so
                    // the service stores no expiration date in that case.
                    if (vehic.MASExpDate.Value.Date == DateTime.Now.Date)
                    {
                        vehic.MASExpDate = null;
                    }
                }

                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.AddNewVehicleCompleted += client_AddNewVehicleCompleted;
                // The login is kept in a field because the completion handler needs it to look up
                // the new vehicle's id. Only one add can be tracked at a time.
                _mdcLogin = vehic.MDCLogin;
                proxy.AddNewVehicleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, vehic, ((App)Application.Current).User.Email);
            }
        }
        
        /// <summary>
        /// The service result is not inspected here. When the new vehicle has an MDC login it is
        /// looked up by that login so the routing system can be told its id; otherwise the grid is
        /// only refreshed.
        /// </summary>
        void client_AddNewVehicleCompleted(object sender, AsyncCompletedEventArgs e)
        {

            // run vehicle into GalbeVan
            if (!string.IsNullOrEmpty(_mdcLogin))
            {
                var client =
                ((App)Application.Current).GetSVServiceClient();
                client.GetVehicleForMDCLoginCompleted += Client_GetVehicleForMDCLoginCompleted;
                client.GetVehicleForMDCLoginAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _mdcLogin);
            }
            else
            {
                BindVehicles();
            }

        }

        void Client_GetVehicleForMDCLoginCompleted(object sender, GetVehicleForMDCLoginCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (e.Result != null)
            {
                // Only a vehicle found by its login is announced. A null result sends nothing but
                // still refreshes the grid.
                _localServiceBusTool.SendCreateVehicle(e.Result.VehicleId);
            }

            // Both fields are cleared here, after the lookup, so a later add or update does not
            // reuse a stale login or id.
            _vehicleId = null;
            _mdcLogin = null;
            BindVehicles();
        }
        
        private void BindVehicles() {
            App app = (App)Application.Current;
            SVServiceReference.Service1Client client = app.GetSVServiceClient();
            client.GetVehiclesCompleted += new EventHandler<SVServiceReference.GetVehiclesCompletedEventArgs>(client_GetVehiclesCompleted);
            client.GetVehiclesAsync(app.WCFToken, app.User.SVClientId);
        }
        
        private void btnAddSpaceType_Click(object sender, RoutedEventArgs e) {
            // Adding space types is blocked by a "Space Types" entry in any letter case.
            if (_unEditableLinks.Any(link => string.Equals(link, "Space Types", StringComparison.InvariantCultureIgnoreCase))) {
                MessageBox.Show("You do not have permission to add Space Type");
                return;
            }
            PopupWindows.SpaceTypeChildWindow spaceTypeWindow = new PopupWindows.SpaceTypeChildWindow();
            spaceTypeWindow.Closed += new EventHandler(stcw_Closed);
            spaceTypeWindow.ShowDialog();
        }
        
        void stcw_Closed(object sender, EventArgs e)
        {
            SpaceTypeChildWindow stcw = (SpaceTypeChildWindow)sender;

            if (stcw.DialogResult == true)
            {
                var proxy = ((App) Application.Current).GetSVServiceClient();

                
                NSpaceType curspctype = (NSpaceType) stcw.DataContext;

                proxy.AddNewSpaceTypeCompleted += client_AddNewSpaceTypeCompleted;
                // Kept in a field so the completion handler can announce it; only one add can be
                // tracked at a time.
                _nSpaceType = curspctype;
                proxy.AddNewSpaceTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curspctype, ((App)Application.Current).User.Email);
            }
        }
        
        void client_AddNewSpaceTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // send service bus message to MRS
            if (_nSpaceType != null)
            {
                // The announcement and the list reload do not depend on the service result. The
                // field is cleared so a later completion cannot resend the same space type.
                _localServiceBusTool.SendCreateSpaceType(_nSpaceType.SpaceType, _nSpaceType.Description);
            }
            _nSpaceType = null;

            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSpaceTypesCompleted += client_GetSpaceTypesCompleted;
            proxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }
    }
}
