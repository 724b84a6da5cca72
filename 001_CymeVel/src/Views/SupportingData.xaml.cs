/*
 * Maintains the page's reference data: capacity types, space types, vehicles and each capacity
 * type's capacity matrix. Each is fetched through the service client and shown in data grids. Tab
 * selection starts the loads, and the completion callbacks bind the results, store shared lists on
 * the App object and attach PropertyChanged handlers to each row, so an edit in a grid is saved at
 * once through an update call. Vehicles depend on App.CapacityTypeList having been loaded first,
 * because each vehicle's capacity type object is looked up in it. The fields _vehicleId,
 * _nSpaceType and _updateCounter carry state from a request to its completion handler, and
 * successful saves and deletes are also announced through _localServiceBusTool.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        /// <summary>
        /// Users whose uneditable links include "Capacities" (compared case-insensitively) are
        /// stopped before the dialog opens; the new type is only sent to the server from the
        /// dialog's Closed handler.
        /// </summary>
        private void btnAddCapacity_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit Capacity Type");
                return;
            }

            CapTypeChildWindow win = new CapTypeChildWindow();
            // Subscribing before ShowDialog lets the Closed handler run as the modal dialog
            // returns.
            win.Closed += new EventHandler(capTypeChildWindow_Closed);
            win.ShowDialog();
        }

        private void capTypeChildWindow_Closed(object sender, EventArgs e)
        {
            CapTypeChildWindow win = (CapTypeChildWindow)sender;
            // DialogResult is a nullable bool, so only an explicit true continues; false or null
            // drops the entry. The dialog's DataContext holds the NCapcityType the user filled in.
            if (win.DialogResult == true)
            {
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.AddNewCapacityTypeCompleted += new EventHandler<AsyncCompletedEventArgs>(client_AddNewCapacityTypeCompleted);
                NCapcityType cap = (NCapcityType)win.DataContext;
                client.AddNewCapacityTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cap);
            }
        }

        /// <summary>
        /// Reloads the capacity list so the grid and App.CapacityTypeList include the new row. The
        /// reload runs whether or not the add reported an error; the catch only covers exceptions
        /// raised while starting the reload.
        /// </summary>
        void client_AddNewCapacityTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.GetCapacityTypesCompleted += new EventHandler<GetCapacityTypesCompletedEventArgs>(clientGetCapTypes_GetCapacityTypesCompleted);
                client.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error adding capacity type. " + ex.Message);
            }
        }

        // Spaces

        private void tabControlVehciles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from child selectors such as grids or combo boxes inside
            // the tabs, so only a change made by the tab control itself is handled.
            if (e.OriginalSource!=tabControlVehciles)
            {
                return;
            }
            if (tabControlVehciles == null)
            {
                return;
            }
            // Each tab loads its data again every time it is selected, except the distance list,
            // which is filled only once.
            switch (tabControlVehciles.SelectedIndex)
            {
                case (0): // vehicles
                    BindVehicles();
                    break;
                case (1): // space types
                    SVServiceReference.Service1Client client1 = ((App)Application.Current).GetSVServiceClient();
                    client1.GetSpaceTypesCompleted += new EventHandler<GetSpaceTypesCompletedEventArgs>(client_GetSpaceTypesCompleted);
                    client1.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                    break;
                case (2): // capacity types
                    SVServiceReference.Service1Client service3Client = ((App)Application.Current).GetSVServiceClient();
                    service3Client.GetCapacityTypesCompleted += new EventHandler<GetCapacityTypesCompletedEventArgs>(clientGetCapTypes_GetCapacityTypesCompleted);
                    service3Client.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                    break;
                case (3): // vehicle groups
                    // The Items.Count check stops the five ranges from being added again on each
                    // visit; SelectedIndex 0 selects "0-5 Miles".
                    if (cboDistance.Items.Count == 0)
                    {
                        cboDistance.Items.Add("0-5 Miles");
                        cboDistance.Items.Add("5-10 Miles");
                        cboDistance.Items.Add("10-15 Miles");
                        cboDistance.Items.Add("15-20 Miles");
                        cboDistance.Items.Add("20-100 Miles");
                        cboDistance.SelectedIndex = 0;
                    }
                    break;
                case (4):
                    BindVehicleGroupDataGrid();
                    break;
                default:
                    break;
            }
        }

        // Capacity

        void clientGetCapTypes_GetCapacityTypesCompleted(object sender, GetCapacityTypesCompletedEventArgs e)
        {
            // Every returned capacity type gets a PropertyChanged handler, so any edit made in
            // dgCapacities is saved straight away by capType_PropertyChanged. The same collection
            // instance is stored on App and used as the grid source, so other code reading
            // CapacityTypeList sees the grid's edits.
            foreach (NCapcityType c in e.Result)
            {
                c.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(capType_PropertyChanged);
            }

            ((App)(Application.Current)).CapacityTypeList = e.Result;
            dgCapacities.ItemsSource = e.Result;
        }

        /// <summary>
        /// Sends the whole capacity type for each property change. No completion callback is
        /// attached, so the outcome is not shown to the user.
        /// </summary>
        private void capType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.UpdateCapacityTypeAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId,
                (NCapcityType)(sender));
        }

        // Space

        void client_GetSpaceTypesCompleted(object sender, GetSpaceTypesCompletedEventArgs e)
        {
            // The handler goes on every returned item, including the break type that the grid
            // leaves out.
            foreach (NSpaceType c in e.Result)
            {
                c.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(spaceType_PropertyChanged);
            }

            // hide the break space type from the view
            //  it is still stored in server, it
            //  is hidden to avoid modification on UI
            dgSpaceTypes.ItemsSource = e.Result.Where(x =>
                                x.SpaceType.Equals("[BRK]") == false).ToObservableCollection();

            ((App)Application.Current).SpaceTypes = new ObservableCollection<NSpaceType>();
            ((App)Application.Current).SpaceTypeDictionary = new Dictionary<string, NSpaceType>();
            ((App)Application.Current).SpaceTypeCountList = new ObservableCollection<NSpaceTypeCount>();

                // The App-level lists are rebuilt from clones, so they are separate objects from
                // the grid rows: an edit in dgSpaceTypes does not reach App.SpaceTypes until the
                // next reload. The hidden break type is included here. Dictionary.Add throws if
                // two results share a SpaceType code.
                foreach (NSpaceType st in e.Result)
                {
                    // Only these seven properties are copied into the clone.
                    NSpaceType cloneSpaceType = new NSpaceType()
                    {
                        Description = st.Description,
                        SpaceType = st.SpaceType,
                        LoadTime = st.LoadTime,
                        UnloadTime = st.UnloadTime,
                        Inactive = st.Inactive,
                        PrimitiveSpaceType = st.PrimitiveSpaceType,
                        IsDefaultPrimitiveSpaceType = st.IsDefaultPrimitiveSpaceType
                    };

                    ((App)Application.Current).SpaceTypeCountList.Add(new NSpaceTypeCount() { SpaceType = cloneSpaceType });
                    ((App)Application.Current).SpaceTypes.Add(cloneSpaceType);
                    ((App)Application.Current).SpaceTypeDictionary.Add(cloneSpaceType.SpaceType, cloneSpaceType);
                }

        }

        /// <summary>
        /// Saves a space type edit. SpaceTypeChangedBack swallows exactly one notification, the one
        /// raised below when a refused deactivation sets Inactive back to false; without it that
        /// reset would itself be sent as an update. The flag clears itself on that notification.
        /// </summary>
        void spaceType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SpaceTypeChangedBack)
            {
                SpaceTypeChangedBack = false;
                return;
            }

            var proxy = ((App)Application.Current).GetSVServiceClient();
            NSpaceType spaceType = (NSpaceType)sender;

            // Deactivation first asks the server, with a blocking call, whether the type is in
            // use. A non-empty reason means it is, and the change is reverted locally and not
            // saved.
            if (spaceType.Inactive)
            {
                var reason = proxy.CheckIfSpaceTypeIsBeingUsed(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, spaceType);
                if (!string.IsNullOrEmpty(reason))
                {
                    // The flag must be set before Inactive is assigned, because that assignment
                    // raises the notification it is meant to suppress.
                    SpaceTypeChangedBack = true;
                    MessageBox.Show(reason, "Space Type in Use", MessageBoxButton.OK, MessageBoxImage.Warning);
                    spaceType.Inactive = false;
                    return;
                }
            }

            // _updateCounter counts outstanding update calls, and client_UpdateSpaceTypeCompleted
            // reloads only when it falls back to zero. For example, making B the default while A
            // holds it takes the counter 0→1→2; the first completion brings it to 1, and the
            // second to 0, which triggers one reload.
            _updateCounter++;
            // The second update below uses the same proxy, so this one subscription also receives
            // that call's completion.
            proxy.UpdateSpaceTypeCompleted += client_UpdateSpaceTypeCompleted;

            proxy.UpdateSpaceTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, spaceType, ((App)Application.Current).User.Email);

            // send to MRS
            _localServiceBusTool.SendUpdateSpaceType(spaceType.SpaceType, spaceType.Description);

            // Only one row is kept as the default primitive type. When the edited row carries the
            // flag, the first other grid row still flagged is cleared and saved. This runs for any
            // property change on the default row, not only for changes to the flag; if no other
            // row is flagged, nothing more is sent.
            if (spaceType.IsDefaultPrimitiveSpaceType)
            {
                // ItemsSource is a non-generic IEnumerable, so the rows are copied into a typed
                // list. The grid source leaves out the break type, so it is never treated as a
                // previous default.
                var stCol = dgSpaceTypes.ItemsSource;
                List<NSpaceType> stList = new List<NSpaceType>();
                foreach (var nstypeobject in stCol)
                {
                    NSpaceType nstype = (NSpaceType) nstypeobject;
                    stList.Add(nstype);
                }
                // Rows are matched by SpaceType code, which leaves out the row being edited.
                var previousPrimSpaceType =
                    stList
                    .Where(s => s.IsDefaultPrimitiveSpaceType && s.SpaceType != spaceType.SpaceType)
                    .FirstOrDefault();
                if (previousPrimSpaceType != null)
                {
                    _updateCounter++;
                    previousPrimSpaceType.IsDefaultPrimitiveSpaceType = false;
                    proxy.UpdateSpaceTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, previousPrimSpaceType, ((App)Application.Current).User.Email);

                    // send to MRS
                    _localServiceBusTool.SendUpdateSpaceType(spaceType.SpaceType, spaceType.Description);
                }
            }
        }

        void client_UpdateSpaceTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Every completion decrements the counter, failed ones included, so an error does
                // not block the final reload. Each failure shows its own message, and "Space type
                // updated." appears only when the last completion carried no error.
                _updateCounter--;
                if (e.Error != null)
                {
                    MessageBox.Show("Error updating space type. " + e.Error.Message);
                }
                if (_updateCounter == 0)
                {
                    if (e.Error == null)
                    {
                        MessageBox.Show("Space type updated.");
                    }
                    SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.GetSpaceTypesCompleted += new EventHandler<GetSpaceTypesCompletedEventArgs>(client_GetSpaceTypesCompleted);
                    client.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        // Vehicles

        private async void client_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            // Each vehicle's capacity type object is found by code in App.CapacityTypeList. No
            // match leaves TheCapacityType null, and vehic_PropertyChanged then refuses to save
            // that vehicle.
            foreach (Vehicle vehic in e.Result)
            {
                vehic.TheCapacityType =
                    ((App)Application.Current).CapacityTypeList.Where(x => x.CapacityType == vehic.CapacityType).FirstOrDefault();
            }
            // The column's choices must be the same list the rows' types were taken from.
            dataGridColumnCapacityType.ItemsSource = ((App)Application.Current).CapacityTypeList;

            var showInactive = _checkBoxVehicInactive.IsChecked.Value;

            // With no group selected, no group filter is applied.
            VehicleGroup vehicGroup = null;    
            if (cboVehicGroup.SelectedItem != null) // Vehicle group is not null
            {
                vehicGroup = (VehicleGroup)cboVehicGroup.SelectedItem;
            }

            // Inactive vehicles are kept only when the checkbox is checked. A group whose id is
            // Guid.Empty means all groups; otherwise the vehicle's group id must equal the
            // selected one. For example, with the box unchecked and group G selected, only active
            // vehicles in G remain, and vehicles with no group are dropped.
            _vehicleList = e.Result.Where(x =>
                (showInactive || !x.Inactive) && // exclude inactive vehicles if inactive = false
                (vehicGroup == null ||
                vehicGroup.VehicleGroupId.Equals(Guid.Empty) ||
                (x.VehicleGroupId != null && vehicGroup.VehicleGroupId.Equals(x.VehicleGroupId)))).ToList(); // Apply vehicle group filter

            // This is an async void handler, so after the await the code resumes on the UI thread
            // before it touches the grids.
            var vehicList = await CreateVehicleCollectionForDataGridAsync(_vehicleList);
            foreach (var vehic in vehicList)
            {
                // Handlers are attached only after the copies are built, so filling the properties
                // in the initialiser does not trigger saves.
                vehic.PropertyChanged += vehic_PropertyChanged;
            }

            // GetDefaultView returns one shared view for the same list, so sorting and the current
            // item are common to both grids. The cast holds because List<T> implements IList.
            dgVehicles.ItemsSource = (ListCollectionView)CollectionViewSource.GetDefaultView(vehicList); 
            dataGridBeldeLinVehicles.ItemsSource = (ListCollectionView)CollectionViewSource.GetDefaultView(vehicList); 
            dataGridColumnLogisticareMatch.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reads all the client's vehicle broker settings once, running the blocking call through
        /// Task.Run to keep it off the UI thread. It then copies each Vehicle into a Vehicle2, with
        /// MASVehicleId taken from the first setting that has the same VehicleId, or null when
        /// there is none. The client is disposed when the using block ends.
        /// </summary>
        async Task<List<Vehicle2>> CreateVehicleCollectionForDataGridAsync(List<Vehicle> vehicles)
        {
            using (var client = ((App)Application.Current).GetSVServiceClient())
            {
                var vehicleList = new List<Vehicle2>();


                // ToList forces the whole enumeration to happen inside the background task.
                var vehicBrokerSettings = await Task.Run(() => client.GetAllVehicleBrokerSettingsForClient(
                    ((App) Application.Current).WCFToken, ((App) Application.Current).User.SVClientId).ToList());

                foreach (var vehicle in vehicles)
                {
                    Vehicle2 vehic = new Vehicle2()
                {
                    InspectionTemplates = vehicle.InspectionTemplates,
                    VehicleId = vehicle.VehicleId,
                    Name = vehicle.Name,
                    CapacityType = vehicle.CapacityType,
                    TheCapacityType = vehicle.TheCapacityType,
                    Comment = vehicle.Comment,
                    MDCLogin = vehicle.MDCLogin,
                    VIN = vehicle.VIN,
                    LastPingDateTime = vehicle.LastPingDateTime,
                    LastLatitude = vehicle.LastLatitude,
                    LastLongitude = vehicle.LastLongitude,
                    LastAltitude = vehicle.LastAltitude,
                    LastDirection = vehicle.LastDirection,
                    LastSpeed = vehicle.LastSpeed,
                    Inactive = vehicle.Inactive,
                    VehicleGroupId = vehicle.VehicleGroupId,
                    ImageURL = vehicle.ImageURL,
                    LicencePlate = vehicle.LicencePlate,
                    ClientDefined1 = vehicle.ClientDefined1,
                    LogisticareID = vehicle.LogisticareID,
                    IsLogisticareMatch = vehicle.IsLogisticareMatch,
                    Make = vehicle.Make,
                    Model = vehicle.Model,
                    Color = vehicle.Color,
                    Year = vehicle.Year,
                    LogisticareLevelsOfService = vehicle.LogisticareLevelsOfService,
                    LogisticareCredentialingStatus = vehicle.LogisticareCredentialingStatus,
                    MASRegId = vehicle.MASRegId,
                    MASExpDate = vehicle.MASExpDate,
                    VehicleType = vehicle.VehicleType
                };

                // This searches the whole settings list for each vehicle, so the work grows as
                // vehicles times settings.
                vehic.MASVehicleId = 
                    vehicBrokerSettings.Where(x => x.VehicleId.Equals(vehic.VehicleId)).Select(x => x.SettingValue).FirstOrDefault();

                    vehicleList.Add(vehic);
                }

                return vehicleList;
            }
        }

        /// <summary>
        /// Copies the same fields back into a Vehicle for the update call. MASVehicleId has no
        /// counterpart here, so vehic_PropertyChanged reads it from the Vehicle2 separately before
        /// converting.
        /// </summary>
        Vehicle ConvertToVehicle(Vehicle2 vehicle)
        {
            return new Vehicle()
            {
                InspectionTemplates = vehicle.InspectionTemplates,
                VehicleId = vehicle.VehicleId,
                Name = vehicle.Name,
                CapacityType = vehicle.CapacityType,
                TheCapacityType = vehicle.TheCapacityType,
                Comment = vehicle.Comment,
                MDCLogin = vehicle.MDCLogin,
                VIN = vehicle.VIN,
                LastPingDateTime = vehicle.LastPingDateTime,
                LastLatitude = vehicle.LastLatitude,
                LastLongitude = vehicle.LastLongitude,
                LastAltitude = vehicle.LastAltitude,
                LastDirection = vehicle.LastDirection,
                LastSpeed = vehicle.LastSpeed,
                Inactive = vehicle.Inactive,
                VehicleGroupId = vehicle.VehicleGroupId,
                ImageURL = vehicle.ImageURL,
                LicencePlate = vehicle.LicencePlate,
                ClientDefined1 = vehicle.ClientDefined1,
                LogisticareID = vehicle.LogisticareID,
                IsLogisticareMatch = vehicle.IsLogisticareMatch,
                Make = vehicle.Make,
                Model = vehicle.Model,
                Color = vehicle.Color,
                Year = vehicle.Year,
                LogisticareLevelsOfService = vehicle.LogisticareLevelsOfService,
                LogisticareCredentialingStatus = vehicle.LogisticareCredentialingStatus,
                MASRegId = vehicle.MASRegId,
                MASExpDate = vehicle.MASExpDate,
                VehicleType = vehicle.VehicleType
            };
        }

        /// <summary>
        /// Saves an edited vehicle row. _ignoreVehicChange turns off saving entirely, and any
        /// exception in the body is caught and ignored without a message.
        /// </summary>
        void vehic_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (_ignoreVehicChange)
                {
                    return;
                }

                Vehicle vehicle = null;
                string masVehicleId = string.Empty;

                // Grid rows are Vehicle2 and are converted back. Any other sender is used as a
                // Vehicle, and masVehicleId stays empty.
                if (sender.GetType() == typeof(Vehicle2))
                {
                    var vehicle2 = (Vehicle2) sender;
                    masVehicleId = vehicle2.MASVehicleId;
                    vehicle = ConvertToVehicle(vehicle2);
                }
                else
                {
                    vehicle = (Vehicle)sender;
                }

                // A MAS vehicle id edit is saved as a one-item batch to the broker settings. The
                // vehicle update below still runs as well.
                if (e.PropertyName.Equals("MASVehicleId"))
                {
                    List<VehicleBrokerSetting> vBrokerSettingsList = new List<VehicleBrokerSetting>();
                    var newVBrokerSetting = AddUniqueVehicleSetting(vehicle.VehicleId, masVehicleId);
                    vBrokerSettingsList.Add(newVBrokerSetting);

                    var svProxy = ((App) Application.Current).GetSVServiceClient();
                    try
                    {
                        // Removing the handler before adding it keeps a single subscription when
                        // the same proxy instance is handed out again, so repeated edits do not
                        // show repeated warnings. Removing a handler that was never added does
                        // nothing.
                        svProxy.BatchAddUpdateVehicleBrokerSettingsForClientCompleted -=
                            Proxy_BatchAddUpdateVehicleBrokerSettingsForClientCompleted;
                    }
                    catch
                    {
                    }
                    svProxy.BatchAddUpdateVehicleBrokerSettingsForClientCompleted +=
                        Proxy_BatchAddUpdateVehicleBrokerSettingsForClientCompleted;
                    svProxy.BatchAddUpdateVehicleBrokerSettingsForClientAsync(
                        ((App) Application.Current).WCFToken,
                        ((App) Application.Current).User.SVClientId,
                        CollectionUtils.ToObservableCollection(vBrokerSettingsList));
                }


                // A vehicle without a capacity type object is not saved. When the object was
                // changed, the CapacityType code is brought into line with it before the vehicle
                // is sent.
                if (vehicle.TheCapacityType != null)
                {

                    if (!vehicle.CapacityType.Equals(vehicle.TheCapacityType.CapacityType))
                    {
                        vehicle.CapacityType = vehicle.TheCapacityType.CapacityType;
                    }

                    var proxy = ((App) Application.Current).GetSVServiceClient();
                    // Only edits to Inactive, compared case-insensitively, get the completion
                    // handler, which reports refusals, announces the change and rebinds the grid.
                    // Other edits are sent without a callback.
                    if (e.PropertyName.ToUpper().Equals("INACTIVE"))
                    {
                        proxy.UpdateVehicleCompleted += client_UpdateVehicleCompleted;
                    }

                    // client_UpdateVehicleCompleted reads this single field for the announcement,
                    // so overlapping requests share it.
                    _vehicleId = vehicle.VehicleId;

                    proxy.UpdateVehicleAsync(
                        ((App) Application.Current).WCFToken,
                        ((App) Application.Current).User.SVClientId,
                        vehicle,
                        ((App) Application.Current).User.Email);
                }
                else
                {
                    MessageBox.Show("A Capacity Type must be specified to update a vehicle.");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The MAS vehicle id is kept as the vehicle's "vehicleId" broker setting, the key that
        /// MASAPITool writes and the vehicle grid reads back.
        /// </summary>
        private VehicleBrokerSetting AddUniqueVehicleSetting(int vehicleId, string masVehicleId)
        {
            // Only builds the object; the batch call in vehic_PropertyChanged adds or updates it
            // on the server.
            return new VehicleBrokerSetting()
            {
                ScheduleViewerClientId = ((App)Application.Current).User.SVClientId,
                VehicleId = vehicleId,
                SettingKey = "vehicleId",
                SettingValue = masVehicleId
            };
        }

        private void Proxy_BatchAddUpdateVehicleBrokerSettingsForClientCompleted(object sender, BatchAddUpdateVehicleBrokerSettingsForClientCompletedEventArgs e)
        {
            // Short-circuit evaluation means e.Result is read only when e.Error is null; reading
            // Result on a generated proxy's errored completion throws.
            if (e.Error != null || !e.Result.IsSuccessful)
            {
                MessageBox.Show("Unable to update MAS Vehicle Id" + "\r\n" + "\r\n" + (e.Error != null ? e.Error.Message : string.Empty),
            "MAS Vehicle Id", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        void client_UpdateVehicleCompleted(object sender, UpdateVehicleCompletedEventArgs e)
        {
            // A false result with a message shows that message. Otherwise the vehicle id is
            // announced, including when the result is false but carries no message. Then the grid
            // is reloaded from the server in every case.
            if (e.Result == false && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage, "Update Disallowed", MessageBoxButton.OK);
            }
            else if (_vehicleId != null)
            {
                _localServiceBusTool.SendUpdateVehicle(_vehicleId.Value);
            }

            _vehicleId = null;
            BindVehicles();
        }

        private void tabControlRunsVehicles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource!=tabControlRunsVehicles)
            {
                return;
            }
            // On the vehicles tab, capacity types are loaded only if the vehicle grid has never
            // been bound. Their completion then calls BindVehicles, which relies on
            // CapacityTypeList. Later visits keep the grid as it is.
            var tab = ((TabControl)sender).SelectedIndex;

            // Fixed Vehicles
            if (tab == 1 && dgVehicles != null)
            {
                if (dgVehicles.ItemsSource == null)
                {
                    SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.GetCapacityTypesCompleted += new EventHandler<GetCapacityTypesCompletedEventArgs>(client_GetCapacityTypesCompleted);
                    client.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                }
                return;
            }

            // Any other selection of the employees tab rebuilds the employee grid.
            if (((TabControl)sender).SelectedItem == tiEmployees)
            {
                BindEmployeeGrid();
            }
        }

        void client_GetCapacityTypesCompleted(object sender, GetCapacityTypesCompletedEventArgs e)
        {
            ((App)Application.Current).CapacityTypeList = e.Result;
            BindVehicles();
        }

        private void buttonDeleteVehicle_Click(object sender, RoutedEventArgs e)
        {
            #region VEHICLES ReadOnly
            // Users whose uneditable links include "Vehicles(1)" may not delete vehicles.
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete vehicle");
                return;
            }
            #endregion
            Vehicle vehicle =
                (Vehicle)((Button)sender).DataContext;
            var result = MessageBox.Show("Delete Vehicle: " + vehicle.Name + "?", string.Empty, MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                // Kept so client_DeleteVehicleCompleted can announce the deleted id; it is cleared
                // there on every path.
                _vehicleId = vehicle.VehicleId;

                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.DeleteVehicleCompleted += client_DeleteVehicleCompleted;
                proxy.DeleteVehicleAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    vehicle.VehicleId);
            }
        }

        private void client_DeleteVehicleCompleted(object sender, DeleteVehicleCompletedEventArgs e)
        {
            // Same decision as for updates: a false result with a message shows it, and any other
            // outcome announces the delete. The grid is then rebound.
            if (!e.Result && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage,"Delete Disallowed",MessageBoxButton.OK); 
            }
            else
            {
                if (_vehicleId.HasValue) _localServiceBusTool.SendDeleteVehicle(_vehicleId.Value);
            }
            _vehicleId = null;
            BindVehicles();
        }


        private void buttonDeleteSpaceType_Click(object sender, RoutedEventArgs e)
        {
            // A true value here means the user is denied, because "Space Types" appears among the
            // uneditable links.
            var access = _unEditableLinks.Any(a =>
                String.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase));
            if (access)
            {
                MessageBox.Show("You don't have permission to delete space type");
                return;
            }
            
            NSpaceType st = (NSpaceType)((Button)sender).DataContext;
            // The "AMB" code is protected from deletion; the comparison is case-sensitive.
            if (st.SpaceType == "AMB")
            {
                MessageBox.Show("Deleting the AMB Space Type is not allowed.");
                return;
            }

            
            if (MessageBox.Show("Delete Space Type: " + st.SpaceType + "?", String.Empty, MessageBoxButton.OKCancel) ==
                MessageBoxResult.OK)
            {
                // The row is kept for the completion handler's announcement, which then clears the
                // field on both success and failure.
                _nSpaceType = st;
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.DeleteSpaceTypeCompleted += client_DeleteSpaceTypeCompleted;
                client.DeleteSpaceTypeAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, st);
            }
        }

        /// <summary>
        /// Allows user to view the changes of a space type record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSpaceTypeHistory_Click(object sender, RoutedEventArgs e)
        {
            NSpaceType st = (NSpaceType)((Button) sender).DataContext;
            // Opens the change log dialog for the SpaceTypes table, with the type's code as its
            // header.
            ChangesChildWindow childWindow = new ChangesChildWindow();
      
            childWindow.Table = ChangeLog.ETableName.SpaceTypes;
            childWindow.ObjectId = 0;
            childWindow.HeaderText = st.SpaceType;
            childWindow.ShowDialog();
        }

        private void client_DeleteSpaceTypeCompleted(object sender, DeleteSpaceTypeCompletedEventArgs e)
        {
            // On success, the deletion is announced and the list reloaded. On failure, the
            // server's message in e.msg is shown and the grid is left as it is.
            if (e.Result)
            {
                if (_nSpaceType != null)
                {
                    _localServiceBusTool.SendDeleteSpaceType(_nSpaceType.SpaceType, _nSpaceType.Description);
                }
                Service1Client client = ((App) Application.Current).GetSVServiceClient();
                client.GetSpaceTypesCompleted += client_GetSpaceTypesCompleted;
                client.GetSpaceTypesAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId);
            }
            else
            {
                MessageBox.Show(e.msg);
            }
            _nSpaceType = null;
        }



        private void dgCapacities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting a capacity type loads its matrix. The grid is disabled and the wait cursor
            // shown until client_GetCapacityMatrixCompleted restores them. The reset branch runs
            // only when dgCapacities is null, not when the selection is cleared.
            if (dgCapacities != null)
            {
                NCapcityType selectedCapType = (NCapcityType)(dgCapacities.SelectedItem);
                if (selectedCapType != null)
                {
                    _lastCapType = selectedCapType;
                    // Both labels show the same code.
                    textBlockSelectedPrimitiveCapType.Text = textBlockSelectedCapType.Text = _lastCapType.CapacityType;
                    if (_lastCapType!=null)
                    {
                        SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                        client.GetCapacityMatrixCompleted += new EventHandler<GetCapacityMatrixCompletedEventArgs>(client_GetCapacityMatrixCompleted);
                        client.GetCapacityMatrixAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, _lastCapType.CapacityType);
                        dgCapacities.IsEnabled = false;
                        Cursor = Cursors.Wait;
                    }
                }
            }
            else
            {
                tabItemPrimitiveCapDetail.Header = "Capacity Detail";
                tabItemCapDetail.Header = "Detail";
                textBlockSelectedPrimitiveCapType.Text = textBlockSelectedCapType.Text = "(none selected)";
            }
        }

        void client_GetCapacityMatrixCompleted(object sender, GetCapacityMatrixCompletedEventArgs e)
        {
            // normal 
            List<CapacityMatrixRow> nonPrimitveMatrixRowsList = e.Result.Where(x => !x.IsPrimitive).ToList();
            // Rows are split by IsPrimitive into two grids. The counts use the "N0" format, so
            // 1234 rows show as "Detail (1,234)" under an en-US culture.
            PopulateCapMatrixDataGrid(nonPrimitveMatrixRowsList, dgCapDetail);
            tabItemCapDetail.Header = string.Format("Detail ({0})", nonPrimitveMatrixRowsList.Count.ToString("N0"));


            // primitive
            List<CapacityMatrixRow> primitveMatrixRowsList = e.Result.Where(x => x.IsPrimitive).ToList();
            // The primitive count goes into a label rather than a tab header.
            lblCapDetail.Content = string.Format("Capacity Detail ({0})", primitveMatrixRowsList.Count.ToString("N0"));
            PopulateCapMatrixDataGrid(primitveMatrixRowsList, dgPrimitveCapDetail);
            

            // This undoes the disabling and wait cursor set when the request was started in
            // dgCapacities_SelectionChanged.
            dgCapacities.IsEnabled = true;
            Cursor = Cursors.Arrow;
            this.IsEnabled = true;
        }
    }
}
