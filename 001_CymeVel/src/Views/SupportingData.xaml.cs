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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        private void btnAddCapacity_Click(object sender, RoutedEventArgs e)
        {
            // Permission names are matched case-insensitively against the page's blocked links.
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit Capacity Type");
                return;
            }

            CapTypeChildWindow win = new CapTypeChildWindow();
            win.Closed += new EventHandler(capTypeChildWindow_Closed);
            win.ShowDialog();
        }

        private void capTypeChildWindow_Closed(object sender, EventArgs e)
        {
            CapTypeChildWindow win = (CapTypeChildWindow)sender;
            if (win.DialogResult == true)
            {
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.AddNewCapacityTypeCompleted += new EventHandler<AsyncCompletedEventArgs>(client_AddNewCapacityTypeCompleted);
                NCapcityType cap = (NCapcityType)win.DataContext;
                client.AddNewCapacityTypeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, cap);
            }
        }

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
            // SelectionChanged bubbles up from nested selectors such as grids and combo boxes.
            // Only a change of this tab control's own tab is handled.
            if (e.OriginalSource!=tabControlVehciles)
            {
                return;
            }
            if (tabControlVehciles == null)
            {
                return;
            }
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
                    // The distance ranges are added only once, so returning to the tab does not
                    // add them again or reset the selection.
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
            // Each row is wired so that any edit in the grid saves that row immediately. The rows
            // are replaced on every reload, so old objects keep their handlers but are no longer
            // shown.
            foreach (NCapcityType c in e.Result)
            {
                c.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(capType_PropertyChanged);
            }

            ((App)(Application.Current)).CapacityTypeList = e.Result;
            dgCapacities.ItemsSource = e.Result;
        }

        private void capType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            // Every property change sends the whole row. No completion handler is attached, so
            // failures here are not reported.
            client.UpdateCapacityTypeAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId,
                (NCapcityType)(sender));
        }

        // Space

        void client_GetSpaceTypesCompleted(object sender, GetSpaceTypesCompletedEventArgs e)
        {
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

                foreach (NSpaceType st in e.Result)
                {
                    // The app-wide lists hold copies that carry no PropertyChanged handler, so
                    // editing them elsewhere does not send updates from this page.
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

        private void spaceType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Setting Inactive back to false after a refused deactivation raises PropertyChanged
            // again. This flag makes that one re-entry return early so the reverted value is not
            // sent to the service.
            if (SpaceTypeChangedBack == true)
            {
                SpaceTypeChangedBack = false;
                return;
            }

            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();

            NSpaceType spaceType = (NSpaceType)sender;

            if (spaceType.Inactive == true)
            {
                // confirm that space type is not in use for base vehicle capacity or space types windows
                //
                string retStr = client.CheckIfSpaceTypeIsBeingUsed(((App)Application.Current).WCFToken,
                        ((App)Application.Current).User.SVClientId, spaceType);

                if (!string.IsNullOrEmpty(retStr))
                {
                    // The flag must be set before Inactive is reset, because the reset fires this
                    // handler again at once.
                    SpaceTypeChangedBack = true;
                    MessageBox.Show(retStr, "Space Type in Use", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    spaceType.Inactive = false;
                    return;
                }
            }

            // Every update sent here, including the default-flag reset below, increments the
            // counter. The completion handler decrements it and reloads only when it reaches zero,
            // so a change that also clears another default reloads once rather than twice.
            _updateCounter++;
            client.UpdateSpaceTypeCompleted += new EventHandler<AsyncCompletedEventArgs>(client_UpdateSpaceTypeCompleted);
            client.UpdateSpaceTypeAsync(((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId, spaceType);

            // Only one space type may be the default primitive type. When this one becomes
            // default, any other marked row is cleared and saved as well.
            if (spaceType.IsDefaultPrimitiveSpaceType)
            {
                IEnumerable i = dgSpaceTypes.ItemsSource;
                List<NSpaceType> list = new List<NSpaceType>();
                foreach (object o in i)
                {
                    list.Add((NSpaceType)o);
                }

                // The row being edited is matched by its SpaceType code, so it is not cleared
                // along with the others.
                var x = list.Where(s => s.IsDefaultPrimitiveSpaceType && s.SpaceType != spaceType.SpaceType).FirstOrDefault();
                if (x != null)
                {
                    // Only the first UpdateSpaceTypeAsync on this client has the completed handler
                    // attached. The second call reuses the same client, so its completion is
                    // counted against the counter too.
                    _updateCounter++;
                    x.IsDefaultPrimitiveSpaceType = false;
                    client.UpdateSpaceTypeAsync(((App)Application.Current).WCFToken,
                        ((App)Application.Current).User.SVClientId, x);
                }
            }
        }

        void client_UpdateSpaceTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                _updateCounter--;
                // The refresh and message run only after the last outstanding update returns. If a
                // completion never arrives, the counter stays above zero and later updates never
                // trigger a reload.
                if (_updateCounter == 0)
                {
                    MessageBox.Show("Space type updated.");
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

        void client_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            foreach (Vehicle vehic in e.Result)
            {
                // The capacity type object is resolved from the cached app list, which must
                // already be loaded. When no code matches, TheCapacityType stays null and edits to
                // that vehicle are refused.
                vehic.TheCapacityType = ((App)Application.Current).CapacityTypeList.
                                           Where(x => x.CapacityType == vehic.CapacityType).
                                           FirstOrDefault();
                vehic.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(vehic_PropertyChanged);
            }

            bool showInactive = _checkBoxVehicInactive.IsChecked.Value;
            VehicleGroup vehicGroup = null;
            if (cboVehicGroup.SelectedItem!=null)
            {
                vehicGroup = (VehicleGroup)cboVehicGroup.SelectedItem;
            }

            // Inactive vehicles are shown only when the box is checked. A null group, or a group
            // whose id is Guid.Empty, means all groups; otherwise only vehicles with a matching
            // group id are kept.
            _vehicleList = e.Result.Where(x => (showInactive == true || x.Inactive == false) &&
                                                                          (vehicGroup == null || vehicGroup.VehicleGroupId.Equals(Guid.Empty) ||
                                                                           (x.VehicleGroupId.HasValue && vehicGroup.VehicleGroupId.Equals(x.VehicleGroupId)))
                                                                          ).ToList();
            // Both grids share the same default view over one list, so sorting or filtering in one
            // also applies to the other.
            dgVehicles.ItemsSource = CollectionViewSource.GetDefaultView(_vehicleList);
            dataGridBeldeLinVehicles.ItemsSource = CollectionViewSource.GetDefaultView(_vehicleList);
            dataGridColumnTalsarexMatch.Visibility = Visibility.Collapsed;
        }

        void vehic_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // While this flag is set, changes made by code are not sent to the service.
                if (_ignoreVehicChange)
                {
                    return;
                }

                Vehicle vehic = (Vehicle)(sender);
                if (vehic.TheCapacityType != null)
                {
                    // The combo box binds to TheCapacityType. The code string is synced from it
                    // before saving, so the service receives the selected type.
                    if (!vehic.CapacityType.Equals(vehic.TheCapacityType.CapacityType))
                    {
                        vehic.CapacityType = vehic.TheCapacityType.CapacityType;
                    }

                    SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();

                    // Only Inactive changes wait for a result and rebind, so the service can
                    // refuse the change and the grid shows the stored value again. Other edits are
                    // sent without waiting.
                    if (e.PropertyName.ToUpper().Equals("INACTIVE"))
                    {
                        client.UpdateVehicleCompleted += new EventHandler<UpdateVehicleCompletedEventArgs>(client_UpdateVehicleCompleted);
                    }

                    client.UpdateVehicleAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId,
                        vehic, ((App)(Application.Current)).User.Email);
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

        void client_UpdateVehicleCompleted(object sender, UpdateVehicleCompletedEventArgs e)
        {
            if (e.Result == false && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage, "Update Disallowed", MessageBoxButton.OK);
            }
            BindVehicles();
        }

        private void tabControlRunsVehicles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource!=tabControlRunsVehicles)
            {
                return;
            }
            var tab = ((TabControl)sender).SelectedIndex;

            // Fixed Vehicles
            if (tab == 1 && dgVehicles != null)
            {
                // Capacity types are loaded first because vehicle binding looks them up. This only
                // happens on the first visit, while the grid has no source.
                if (dgVehicles.ItemsSource == null)
                {
                    SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                    client.GetCapacityTypesCompleted += new EventHandler<GetCapacityTypesCompletedEventArgs>(client_GetCapacityTypesCompleted);
                    client.GetCapacityTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                }
                return;
            }
        }

        void client_GetCapacityTypesCompleted(object sender, GetCapacityTypesCompletedEventArgs e)
        {
            ((App)Application.Current).CapacityTypeList = e.Result;
            BindVehicles();
        }

        // Delete Vehicle
        private void buttonDeleteVehicle_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete vehicle");
                return;
            }

            Vehicle vehic = (Vehicle)((Button)sender).DataContext;
            if (MessageBox.Show("Delete Vehicle: " + vehic.Name + "?", string.Empty, MessageBoxButton.OKCancel) 
                == MessageBoxResult.OK)
            {
                

                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.DeleteVehicleCompleted += new EventHandler<DeleteVehicleCompletedEventArgs>(client_DeleteVehicleCompleted);
                client.DeleteVehicleAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, vehic.VehicleId);
            }
        }

        void client_DeleteVehicleCompleted(object sender, DeleteVehicleCompletedEventArgs e)
        {
            if (e.Result == false && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage, "Delete Disallowed", MessageBoxButton.OK);
            }
            BindVehicles();
        }


        private void buttonDeleteSpaceType_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete space type");
                return;
            }
            NSpaceType spaceType = (NSpaceType)((Button)sender).DataContext;

            // do not allow deleting the AMB space type
            if (string.Equals(spaceType.SpaceType, "AMB"))
            {
                MessageBox.Show("Deleting the AMB Space Type is not allowed.");
                return;
            }

            if (MessageBox.Show("Delete Space Type: " + spaceType.SpaceType + "?", string.Empty, MessageBoxButton.OKCancel)
                == MessageBoxResult.OK)
            {
                SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.DeleteSpaceTypeCompleted += new EventHandler<DeleteSpaceTypeCompletedEventArgs>(client_DeleteSpaceTypeCompleted);
                client.DeleteSpaceTypeAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, spaceType);
            }
        }

        void client_DeleteSpaceTypeCompleted(object sender, DeleteSpaceTypeCompletedEventArgs e)
        {
            // On failure the list is not reloaded, and the grid keeps its current rows.
            if (e.Result == true)
            {
                SVServiceReference.Service1Client client1 = ((App)Application.Current).GetSVServiceClient();
                client1.GetSpaceTypesCompleted += new EventHandler<GetSpaceTypesCompletedEventArgs>(client_GetSpaceTypesCompleted);
                client1.GetSpaceTypesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
            else
            {
                MessageBox.Show(e.msg);
            }
        }



        private void dgCapacities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgCapacities != null)
            {
                NCapcityType selectedCapType = (NCapcityType)(dgCapacities.SelectedItem);
                if (selectedCapType != null)
                {
                    // When the selection is cleared, SelectedItem is null and the previous type
                    // and labels stay in place.
                    _lastCapType = selectedCapType;
                    textBlockSelectedPrimitiveCapType.Text = textBlockSelectedCapType.Text = _lastCapType.CapacityType;
                    if (_lastCapType!=null)
                    {
                        SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
                        client.GetCapacityMatrixCompleted += new EventHandler<GetCapacityMatrixCompletedEventArgs>(client_GetCapacityMatrixCompleted);
                        client.GetCapacityMatrixAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, _lastCapType.CapacityType);
                        // The grid stays disabled until the matrix answer arrives, which keeps a
                        // second selection from starting an overlapping request. If the call
                        // fails, the grid remains disabled.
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
            PopulateCapMatrixDataGrid(nonPrimitveMatrixRowsList, dgCapDetail);
            tabItemCapDetail.Header = string.Format("Detail ({0})", nonPrimitveMatrixRowsList.Count.ToString("N0"));


            // primitive
            List<CapacityMatrixRow> primitveMatrixRowsList = e.Result.Where(x => x.IsPrimitive).ToList();
            lblCapDetail.Content = string.Format("Capacity Detail ({0})", primitveMatrixRowsList.Count.ToString("N0"));
            PopulateCapMatrixDataGrid(primitveMatrixRowsList, dgPrimitveCapDetail);
            

            dgCapacities.IsEnabled = true;
            Cursor = Cursors.Arrow;
            this.IsEnabled = true;
        }
    }
}
