/*
 * Event handlers behind the vehicles, space types and capacity types tabs of the SupportingData
 * page. They open add dialogs, send adds, updates and deletes to the SV service as asynchronous
 * proxy calls, and rebind the grids when the completion events arrive. Fields such as _mdcLogin,
 * _vehicleId, _nSpaceType and _updateCounter carry state from each call to its completion handler.
 * Creates and updates are also announced through _localServiceBusTool. Vehicles are shown as
 * Vehicle2 copies carrying a MAS vehicle id taken from broker settings, and grid edits raise
 * PropertyChanged, which saves them at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Threading.Tasks;
using CymeVel.Tools;
using CymeVel.Model;
using CymeVel.PopupWindows;
using SVModel;
using Vehicle2 = CymeVel.Model.Vehicle2;
using System.Collections.ObjectModel;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;


namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        #region Event Handlers

        private void addNewVehicleWindows_Closed(object sender, EventArgs e)
        {
            NewVehicleWindows child = (NewVehicleWindows)sender;
            // DialogResult is a nullable bool, so comparing to true treats both cancel (false) and
            // a closed-without-result window (null) as "do nothing".
            if (child.DialogResult == true)
            {
                Vehicle vehic = (Vehicle)child.DataContext;

                // empty Expiration date field properly
                if (vehic.MASExpDate != null)
                {
                    // Only the date part is compared, so a value at any time today is cleared
                    // while any other day, past or future, is kept as entered.
                    if (vehic.MASExpDate.Value.Date == DateTime.Now.Date)
                    {
                        vehic.MASExpDate = null;
                    }
                }

                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.AddNewVehicleCompleted += client_AddNewVehicleCompleted;
                // Kept in a field because the add completion does not return the new vehicle; the
                // completion handler uses this login to look the vehicle up again.
                _mdcLogin = vehic.MDCLogin;
                proxy.AddNewVehicleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, vehic, ((App)Application.Current).User.Email);
            }
        }

        /// <summary>
        /// When a login was given, the new vehicle is fetched by that login so its id can be
        /// announced; without a login the list is simply reloaded.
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
            // On error the message is shown and nothing is announced; a null result with no error
            // is skipped silently.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (e.Result != null)
            {
                _localServiceBusTool.SendCreateVehicle(e.Result.VehicleId);
            }

            // Both pending fields are cleared on every path so a later add or update cannot pick
            // up this vehicle's values.
            _vehicleId = null;
            _mdcLogin = null;
            BindVehicles();
        }

        /// <summary>
        /// Requests the full vehicle list; filtering by the inactive check box and the selected
        /// group, and wrapping into Vehicle2, happen in client_GetVehiclesCompleted.
        /// </summary>
        private void BindVehicles()
        {
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetVehiclesCompleted += client_GetVehiclesCompleted;
            proxy.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void btnAddSpaceType_Click(object sender, RoutedEventArgs e)
        {
            #region SpaceType ReadOnly
            // _unEditableLinks holds the section names the user may not change; the match ignores
            // case, so "space types" also blocks the add.
            if (_unEditableLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to add Space Type");
                return;
            }
            #endregion
            SpaceTypeChildWindow stcw = new SpaceTypeChildWindow();
            stcw.Closed += stcw_Closed;
            stcw.ShowDialog();
        }

        void stcw_Closed(object sender, EventArgs e)
        {
            SpaceTypeChildWindow stcw = (SpaceTypeChildWindow)sender;

            if (stcw.DialogResult == true)
            {
                var proxy = ((App) Application.Current).GetSVServiceClient();

                
                // The dialog's DataContext is the NSpaceType it filled in, and it is sent to the
                // service as is.
                NSpaceType curspctype = (NSpaceType) stcw.DataContext;

                proxy.AddNewSpaceTypeCompleted += client_AddNewSpaceTypeCompleted;
                // Stored so the completion handler can announce the new code and description once
                // the add finishes.
                _nSpaceType = curspctype;
                proxy.AddNewSpaceTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curspctype, ((App)Application.Current).User.Email);
            }
        }

        /// <summary>
        /// The space type is announced and then the list is reloaded, which rebuilds both the grid
        /// and the application-wide space type collections.
        /// </summary>
        void client_AddNewSpaceTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // send service bus message to MRS
            if (_nSpaceType != null)
            {
                _localServiceBusTool.SendCreateSpaceType(_nSpaceType.SpaceType, _nSpaceType.Description);
            }
            _nSpaceType = null;

            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSpaceTypesCompleted += client_GetSpaceTypesCompleted;
            proxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void btnAddCapacity_Click(object sender, RoutedEventArgs e)
        {
            #region Capacities ReadOnly
            // Same permission check as for space types, keyed on "Capacities".
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit Capacity Type");
                return;
            }
            #endregion
            CapTypeChildWindow capTypeChildWindow = new CapTypeChildWindow();
            capTypeChildWindow.Closed += capTypeChildWindow_Closed;
            capTypeChildWindow.ShowDialog();
        }

        void capTypeChildWindow_Closed(object sender, EventArgs e)
        {
            CapTypeChildWindow child = (CapTypeChildWindow)sender;

            if (child.DialogResult == true)
            {
                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.AddNewCapacityTypeCompleted += client_AddNewCapacityTypeCompleted;
                
                // The dialog's DataContext is the capacity type to add; this add has no service
                // bus message.
                NCapcityType curCapacityType = 
                    (NCapcityType)child.DataContext;
                proxy.AddNewCapacityTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curCapacityType);
            }
        }

        void client_AddNewCapacityTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The catch covers only exceptions thrown while starting the reload; the completion's
            // own e.Error is not looked at here.
            try
            {
                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.GetCapacityTypesCompleted += clientGetCapTypes_GetCapacityTypesCompleted;
                proxy.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error adding capacity type. " + ex.Message);
            }
        }       

        private void tabControlVehciles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles up from combo boxes and data grids
            // inside the tabs, so only events raised by this tab control itself may trigger a
            // reload.
            if (e.OriginalSource != tabControlVehciles) return;

            if (tabControlVehciles != null)
            {
                // Each index loads its own tab's data every time it is selected; the indexes must
                // match the order of the tabs.
                switch (tabControlVehciles.SelectedIndex)
                {
                    case 0: //vehicles
                        BindVehicles();
                        break;

                    case 1: //space types
                        var proxy = ((App)Application.Current).GetSVServiceClient();
                        proxy.GetSpaceTypesCompleted += client_GetSpaceTypesCompleted;
                        proxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                        break;

                    case 2: //capacities
                        var clientGetCapTypes = ((App)Application.Current).GetSVServiceClient();
                        clientGetCapTypes.GetCapacityTypesCompleted += clientGetCapTypes_GetCapacityTypesCompleted;
                        clientGetCapTypes.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                        break;

                    case 3: //Vehicle Distribution
                        // The distance choices are added only the first time, so returning to this
                        // tab keeps the user's selection; index 0 selects "0-5 Miles".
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

                    case 4: //Vehicle Group
                        BindVehicleGroupDataGrid();
                        break;
                }
            }
        }

        /// <summary>
        /// Each capacity type is subscribed so a grid edit saves at once, and the list is stored
        /// app-wide because vehicle binding looks capacity types up in it.
        /// </summary>
        void clientGetCapTypes_GetCapacityTypesCompleted(object sender, GetCapacityTypesCompletedEventArgs e)
        {
            foreach (NCapcityType cat in e.Result)
            {
                cat.PropertyChanged += capType_PropertyChanged;
            }

            ((App)Application.Current).CapacityTypeList = e.Result;
            dgCapacities.ItemsSource = e.Result;
        }

        void capType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The whole object is sent on each property change; no completion handler is attached,
            // so the outcome is not reported.
            var proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.UpdateCapacityTypeAsync(
                ((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId,
                (NCapcityType)sender);
        }

        /// <summary>
        /// Each loaded space type is subscribed for grid edits, then the shared collections are
        /// rebuilt from separate copies.
        /// </summary>
        void client_GetSpaceTypesCompleted(object sender, GetSpaceTypesCompletedEventArgs e)
        {
            foreach (NSpaceType spaceType in e.Result)
            {
                spaceType.PropertyChanged += spaceType_PropertyChanged;
            }

            // The "[BRK]" entry is hidden from the grid but still goes into the app-wide
            // collections below.
            dgSpaceTypes.ItemsSource = CollectionUtils.ToObservableCollection(e.Result.Where(x => !x.SpaceType.Equals("[BRK]")));

            ((App)Application.Current).SpaceTypes = new ObservableCollection<NSpaceType>();
            ((App)Application.Current).SpaceTypeDictionary = new Dictionary<string, NSpaceType>();
            ((App)Application.Current).SpaceTypeCountList = new ObservableCollection<NSpaceTypeCount>();
            foreach (NSpaceType spaceType in e.Result)
            {
                // Copies are stored so the app-wide collections hold objects separate from the
                // grid rows; the copies have no PropertyChanged handler, so changing them saves
                // nothing.
                NSpaceType copyStype = new NSpaceType()
                {
                    Description = spaceType.Description,
                    SpaceType = spaceType.SpaceType,
                    LoadTime = spaceType.LoadTime,
                    UnloadTime = spaceType.UnloadTime,
                    Inactive = spaceType.Inactive,
                    PrimitiveSpaceType = spaceType.PrimitiveSpaceType,
                    IsDefaultPrimitiveSpaceType = spaceType.IsDefaultPrimitiveSpaceType
                };
                ((App)Application.Current).SpaceTypeCountList.Add(new NSpaceTypeCount() { SpaceType = copyStype });
                ((App) Application.Current).SpaceTypes.Add(copyStype);
                ((App)Application.Current).SpaceTypeDictionary.Add(copyStype.SpaceType, copyStype);
            }
        }

        /// <summary>
        /// Runs for every property change on a grid row, saving it and keeping only one default
        /// primitive space type.
        /// </summary>
        void spaceType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Setting Inactive back to false below raises PropertyChanged again; this flag makes
            // that one event return without saving.
            if (SpaceTypeChangedBack)
            {
                SpaceTypeChangedBack = false;
                return;
            }

            var proxy = ((App)Application.Current).GetSVServiceClient();
            NSpaceType spaceType = (NSpaceType)sender;

            if (spaceType.Inactive)
            {
                // A blocking service call; an empty or null reason means the space type is free to
                // deactivate, any other text is shown and the change is undone.
                var reason = proxy.CheckIfSpaceTypeIsBeingUsed(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, spaceType);
                if (!string.IsNullOrEmpty(reason))
                {
                    SpaceTypeChangedBack = true;
                    MessageBox.Show(reason, "Space Type in Use", MessageBoxButton.OK, MessageBoxImage.Warning);
                    spaceType.Inactive = false;
                    return;
                }
            }

            // Counts updates still in flight; client_UpdateSpaceTypeCompleted decrements it and
            // only the last completion shows the result and reloads.
            _updateCounter++;
            proxy.UpdateSpaceTypeCompleted += client_UpdateSpaceTypeCompleted;

            proxy.UpdateSpaceTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, spaceType, ((App)Application.Current).User.Email);

            // send to MRS
            _localServiceBusTool.SendUpdateSpaceType(spaceType.SpaceType, spaceType.Description);

            // When this row becomes the default primitive type, another row already marked default
            // is cleared and saved too, so at most one row stays flagged.
            if (spaceType.IsDefaultPrimitiveSpaceType)
            {
                // ItemsSource is a plain IEnumerable of objects, so the rows are cast into a typed
                // list before querying.
                var stCol = dgSpaceTypes.ItemsSource;
                List<NSpaceType> stList = new List<NSpaceType>();
                foreach (var nstypeobject in stCol)
                {
                    NSpaceType nstype = (NSpaceType) nstypeobject;
                    stList.Add(nstype);
                }
                // FirstOrDefault clears only the first other default found; null means no other
                // row held the flag.
                var previousPrimSpaceType =
                    stList
                    .Where(s => s.IsDefaultPrimitiveSpaceType && s.SpaceType != spaceType.SpaceType)
                    .FirstOrDefault();
                if (previousPrimSpaceType != null)
                {
                    // A second update is now in flight, so the counter reaches 2 and the reload
                    // waits for both completions.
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
                // Worked case: two updates sent, counter 2; first completion leaves 1 and only
                // reports its own error; second leaves 0 and reloads.
                _updateCounter--;
                if (e.Error != null)
                {
                    MessageBox.Show("Error updating space type. " + e.Error.Message);
                }
                if (_updateCounter == 0)
                {
                    // The success message depends only on the last completion, so an earlier
                    // failure already shown can be followed by "Space type updated."
                    if (e.Error == null)
                    {
                        MessageBox.Show("Space type updated.");
                    }
                    var proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.GetSpaceTypesCompleted += client_GetSpaceTypesCompleted;
                    proxy.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// async void because it is an event handler; the vehicle list is filtered, wrapped as
        /// Vehicle2 with broker data, and bound to both vehicle grids.
        /// </summary>
        private async void client_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            foreach (Vehicle vehic in e.Result)
            {
                // Links each vehicle to the capacity type object with the same code from the
                // app-wide list, or null if none matches; the list must already be loaded.
                vehic.TheCapacityType =
                    ((App)Application.Current).CapacityTypeList.Where(x => x.CapacityType == vehic.CapacityType).FirstOrDefault();
            }

            // .Value expects the check box to be checked or unchecked, not null.
            var showInactive = _checkBoxVehicInactive.IsChecked.Value;

            VehicleGroup vehicGroup = null;    
            if (cboVehicGroup.SelectedItem != null) // Vehicle group is not null
            {
                vehicGroup = (VehicleGroup)cboVehicGroup.SelectedItem;
            }

            // Example: inactive hidden and group G selected; an inactive vehicle is dropped, an
            // active one in G kept, an active one with no group dropped; with no group selected or
            // Guid.Empty, every group passes.
            _vehicleList = e.Result.Where(x =>
                (showInactive || !x.Inactive) && // exclude inactive vehicles if inactive = false
                (vehicGroup == null ||
                vehicGroup.VehicleGroupId.Equals(Guid.Empty) ||
                (x.VehicleGroupId != null && vehicGroup.VehicleGroupId.Equals(x.VehicleGroupId)))).ToList(); // Apply vehicle group filter

            // Broker settings are fetched off the UI thread while the handler waits; the rows are
            // subscribed only after the copies exist so the copying raises no saves.
            var vehicList = await CreateVehicleCollectionForDataGridAsync(_vehicleList);
            foreach (var vehic in vehicList)
            {
                vehic.PropertyChanged += vehic_PropertyChanged;
            }

            // Both grids get the same default view of one collection, so they share sorting,
            // filtering and the current item.
            dgVehicles.ItemsSource = (ListCollectionView)CollectionViewSource.GetDefaultView(vehicList); 
            dataGridBeldeLinVehicles.ItemsSource = (ListCollectionView)CollectionViewSource.GetDefaultView(vehicList); 
            dataGridColumnLogisticareMatch.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Loads every broker setting for the client on a thread-pool thread, then copies each
        /// Vehicle into a Vehicle2 and attaches its MAS vehicle id; the proxy is disposed when the
        /// method ends.
        /// </summary>
        async Task<List<Vehicle2>> CreateVehicleCollectionForDataGridAsync(List<Vehicle> vehicles)
        {
            using (var client = ((App)Application.Current).GetSVServiceClient())
            {
                var vehicleList = new List<Vehicle2>();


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

                // Takes the first setting whose VehicleId matches, e.g. a setting with value "A12"
                // for this vehicle gives MASVehicleId "A12"; with no match it is null.
                vehic.MASVehicleId = 
                    vehicBrokerSettings.Where(x => x.VehicleId.Equals(vehic.VehicleId)).Select(x => x.SettingValue).FirstOrDefault();

                    vehicleList.Add(vehic);
                }

                return vehicleList;
            }
        }

        /// <summary>
        /// Reverse copy used before sending a grid row to the service; MASVehicleId is not copied
        /// because it is saved separately as a broker setting.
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
        /// Saves a vehicle whenever a grid row changes; any exception inside is swallowed with no
        /// message.
        /// </summary>
        void vehic_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // While _ignoreVehicChange is set, property changes are not sent to the service.
                if (_ignoreVehicChange)
                {
                    return;
                }

                Vehicle vehicle = null;
                string masVehicleId = string.Empty;

                // An exact type check: only Vehicle2 rows carry a MAS id and are converted, so for
                // other senders masVehicleId stays empty.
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

                // A MAS id edit is saved as a one-item batch of broker settings; the vehicle
                // update below still runs afterwards.
                if (e.PropertyName.Equals("MASVehicleId"))
                {
                    List<VehicleBrokerSetting> vBrokerSettingsList = new List<VehicleBrokerSetting>();
                    var newVBrokerSetting = AddUniqueVehicleSetting(vehicle.VehicleId, masVehicleId);
                    vBrokerSettingsList.Add(newVBrokerSetting);

                    var svProxy = ((App) Application.Current).GetSVServiceClient();
                    try
                    {
                        // Removing before adding keeps a single subscription if the same proxy is
                        // handed out again; removing a handler that is not attached does nothing.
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


                // A vehicle without a capacity type is not saved at all, for any property change.
                if (vehicle.TheCapacityType != null)
                {

                    // Keeps the stored code in step with the capacity type chosen in the grid, so
                    // picking a new type saves its code; for Vehicle2 rows this changes the
                    // converted copy.
                    if (!vehicle.CapacityType.Equals(vehicle.TheCapacityType.CapacityType))
                    {
                        vehicle.CapacityType = vehicle.TheCapacityType.CapacityType;
                    }

                    var proxy = ((App) Application.Current).GetSVServiceClient();
                    // Only an Inactive change attaches the completion handler, which announces the
                    // update and rebinds the list; other edits are saved without a refresh.
                    if (e.PropertyName.ToUpper().Equals("INACTIVE"))
                    {
                        proxy.UpdateVehicleCompleted += client_UpdateVehicleCompleted;
                    }

                    // Stored for client_UpdateVehicleCompleted, which announces this id and clears
                    // it.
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

        private void Proxy_BatchAddUpdateVehicleBrokerSettingsForClientCompleted(object sender, BatchAddUpdateVehicleBrokerSettingsForClientCompletedEventArgs e)
        {
            // The || short-circuits, so e.Result is read only when there is no error.
            if (e.Error != null || !e.Result.IsSuccessful)
            {
                MessageBox.Show("Unable to update MAS Vehicle Id" + "\r\n" + "\r\n" + (e.Error != null ? e.Error.Message : string.Empty),
            "MAS Vehicle Id", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        void client_UpdateVehicleCompleted(object sender, UpdateVehicleCompletedEventArgs e)
        {
            // A refused update with a reason shows that reason and announces nothing; every other
            // outcome announces the stored id if one is set.
            if (e.Result == false && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage, "Update Disallowed", MessageBoxButton.OK);
            }
            else if (_vehicleId != null)
            {
                _localServiceBusTool.SendUpdateVehicle(_vehicleId.Value);
            }

            // Cleared and rebound on every outcome so the grid reflects the service state.
            _vehicleId = null;
            BindVehicles();
        }

        private void tabControlRunsVehicles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same routed-event guard as the vehicles tab control, ignoring selection changes
            // bubbled from child controls.
            if (e.OriginalSource != tabControlRunsVehicles) return;

            var tabItemIndex = ((TabControl)sender).SelectedIndex;
            switch (tabItemIndex)
            {
                case 1://vehicles
                    // The first visit loads capacity types before vehicles, because binding
                    // vehicles looks up each capacity type in that list; later visits keep the
                    // bound grid.
                    if (dgVehicles != null && dgVehicles.ItemsSource == null)
                    {
                        var client = ((App)Application.Current).GetSVServiceClient();
                        client.GetCapacityTypesCompleted += client_GetCapacityTypesCompleted;
                        client.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                    }

                    break;
                default:
                    break;
            }
        }

        void client_GetCapacityTypesCompleted(object sender, GetCapacityTypesCompletedEventArgs e)
        {
            ((App)Application.Current).CapacityTypeList = e.Result;
            // Called only after CapacityTypeList is set, which client_GetVehiclesCompleted depends
            // on.
            BindVehicles();

            return;
        }

        private void buttonDeleteVehicle_Click(object sender, RoutedEventArgs e)
        {
            #region VEHICLES ReadOnly
            // Delete permission is keyed on the section name "Vehicles(1)", compared without case.
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete vehicle");
                return;
            }
            #endregion
            Vehicle vehicle =
                (Vehicle)((Button)sender).DataContext;
            // Cancel or closing the box leaves the vehicle untouched.
            var result = MessageBox.Show("Delete Vehicle: " + vehicle.Name + "?", string.Empty, MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                // Stored before the call so the delete completion handler can read which vehicle
                // was removed.
                _vehicleId = vehicle.VehicleId;

                var proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.DeleteVehicleCompleted += client_DeleteVehicleCompleted;
                proxy.DeleteVehicleAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    vehicle.VehicleId);
            }
        }

        #endregion
    }
}
