/*
 * Handles the supporting-data view's actions for vehicles, space types, capacity matrices, travel
 * speeds, MDC messages, trip charges and client tasks. Most actions follow one pattern: check the
 * user's section permissions in _unEditableLinks, confirm, get a client from
 * App.GetSVServiceClient, attach a completion handler, and call the async service method. The
 * completion handler then reloads the affected list. State shared between a request and its
 * completion lives in fields (_vehicleId, _nSpaceType, _lastCapType), so each must be set before
 * the call and is read when the reply arrives. Capacity-matrix edits are saved cell by cell
 * through PropertyChanged handlers attached when the grids are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.User_Controls;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Views
{
    public partial class SupportingData
    {
        /// <summary>
        /// The error box appears only when the result is false and a non-empty error message came
        /// back. In every other case, including a false result with an empty message, the delete is
        /// published on the local service bus if a vehicle id was recorded.
        /// </summary>
        private void client_DeleteVehicleCompleted(object sender, DeleteVehicleCompletedEventArgs e)
        {
            if (!e.Result && !string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBox.Show(e.errorMessage,"Delete Disallowed",MessageBoxButton.OK); 
            }
            else
            {
                if (_vehicleId.HasValue) _localServiceBusTool.SendDeleteVehicle(_vehicleId.Value);
            }
            // The id is cleared on both paths, so a later completion cannot publish this vehicle
            // again. BindVehicles reloads the list whether or not the delete went through.
            _vehicleId = null;
            BindVehicles();
        }

        private void buttonDeleteSpaceType_Click(object sender, RoutedEventArgs e)
        {
            // _unEditableLinks holds section names the user may not edit. The match ignores case,
            // so "space types" also blocks this delete.
            var access = _unEditableLinks.Any(a =>
                String.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase));
            if (access)
            {
                MessageBox.Show("You don't have permission to delete space type");
                return;
            }
            
            // The delete button sits in a grid row, so its DataContext is that row's NSpaceType.
            NSpaceType st = (NSpaceType)((Button)sender).DataContext;
            // This is a plain == comparison, so it matches only the exact text AMB.
            if (st.SpaceType == "AMB")
            {
                MessageBox.Show("Deleting the AMB Space Type is not allowed.");
                return;
            }

            
            if (MessageBox.Show("Delete Space Type: " + st.SpaceType + "?", String.Empty, MessageBoxButton.OKCancel) ==
                MessageBoxResult.OK)
            {
                // The space type is stashed so client_DeleteSpaceTypeCompleted can publish its
                // SpaceType and Description after the server replies. The completion clears the
                // field.
                _nSpaceType = st;
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // A fresh subscription is made on each confirmed click, on whatever client
                // GetSVServiceClient returns.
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
            ChangesChildWindow childWindow = new ChangesChildWindow();
      
            // The change window gets the SpaceTypes table and the space type's name as its header.
            // ObjectId is set to 0 rather than to a record key.
            childWindow.Table = ChangeLog.ETableName.SpaceTypes;
            childWindow.ObjectId = 0;
            childWindow.HeaderText = st.SpaceType;
            childWindow.ShowDialog();
        }

        /// <summary>
        /// On success, the deleted type is published on the bus (if still stashed) and the space
        /// type list is requested again. On failure, the server's msg is shown and nothing is
        /// reloaded. _nSpaceType is reset on both paths.
        /// </summary>
        private void client_DeleteSpaceTypeCompleted(object sender, DeleteSpaceTypeCompletedEventArgs e)
        {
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

        /// <summary>
        /// Selecting a capacity type records it in _lastCapType, which every later matrix request,
        /// detail add/delete and cell save reads. Both labels then show its name and the matrix is
        /// fetched. A null selection with the grid present changes nothing. The else branch runs
        /// only when dgCapacities itself is null.
        /// </summary>
        private void dgCapacities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgCapacities != null)
            {
                NCapcityType cap = (NCapcityType)dgCapacities.SelectedItem;
                if (cap != null)
                {
                    _lastCapType = cap;

                    textBlockSelectedPrimitiveCapType.Text = textBlockSelectedCapType.Text = _lastCapType.CapacityType;

                    if (_lastCapType != null)
                    {
                        Service1Client client = ((App)(Application.Current)).GetSVServiceClient();

                        client.GetCapacityMatrixCompleted += client_GetCapacityMatrixCompleted;
                        client.GetCapacityMatrixAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, _lastCapType.CapacityType);
                        // The grid is disabled and the cursor set to wait until
                        // client_GetCapacityMatrixCompleted restores both. This keeps a second
                        // selection from firing a parallel matrix request.
                        dgCapacities.IsEnabled = false;
                        Cursor = Cursors.Wait;
                    }
                }
            }
            else
            {
                tabItemPrimitiveCapDetail.Header = "Capacity Detail";
                tabItemCapDetail.Header = "Detail";

                textBlockSelectedPrimitiveCapType.Text = textBlockSelectedCapType.Text =  "(none selected)";
            }
        }

        /// <summary>
        /// This is the shared end of every matrix refresh: selection change, detail-row delete and
        /// detail-row add. It re-enables the capacity grid, the cursor and the whole view, which
        /// the add and delete paths disable.
        /// </summary>
        private void client_GetCapacityMatrixCompleted(object sender, GetCapacityMatrixCompletedEventArgs e)
        {
            // One server result feeds two grids. Rows with IsPrimitive false go to dgCapDetail and
            // its tab header; rows with IsPrimitive true go to dgPrimitveCapDetail and its label.
            List<CapacityMatrixRow> nonPrimitveMatrixRowsList = e.Result.Where(x => !x.IsPrimitive).ToList();

            PopulateCapMatrixDataGrid(nonPrimitveMatrixRowsList, dgCapDetail);

            // N0 formats the count with group separators and no decimals. For example, 1234 rows
            // give "Detail (1,234)" under a culture that uses commas.
            tabItemCapDetail.Header = $"Detail ({nonPrimitveMatrixRowsList.Count:N0})";

            List<CapacityMatrixRow> primitveMatrixRowsList = e.Result.Where(x => x.IsPrimitive).ToList();

            lblCapDetail.Content = $"Capacity Detail ({primitveMatrixRowsList.Count:N0})";

            PopulateCapMatrixDataGrid(primitveMatrixRowsList, dgPrimitveCapDetail);

            dgCapacities.IsEnabled = true;
            Cursor = Cursors.Arrow;
            IsEnabled = true;
        }

        /// <summary>
        /// An empty list clears the grid's rows; the grid keeps its previous column headers and
        /// visibility.
        /// </summary>
        private void PopulateCapMatrixDataGrid(List<CapacityMatrixRow> capMatLst, DataGrid paramDgCapMatrixDetail)
        {
            // With rows present, the method builds the allowed primitive space type names,
            // subscribes every non-null cell of every row for saving, then sets column headers and
            // visibility from the first row only. Cell ColN lives in grid column N+1, because grid
            // column 0 is not a matrix column.
            if (capMatLst.Count > 0)
            {
                List<String> primitiveSpaceTypes = new List<string>();

                // Keeps active space types whose PrimitiveSpaceType is not empty and whose
                // SpaceType, upper-cased and trimmed, does not contain BRK. It then takes the
                // upper-cased, trimmed primitive names, without duplicates. For example, {WC,
                // primitive " wc "}, {WCBRK, primitive WC} and {AMB, primitive ""} yield just
                // ["WC"].
                primitiveSpaceTypes = ((App)Application.Current).SpaceTypes.Where(
                    p => p.PrimitiveSpaceType != String.Empty && 
                    p.Inactive == false &&
                    p.SpaceType.ToUpper().Trim().Contains("BRK") == false).Select(p => p.PrimitiveSpaceType.ToUpper().Trim()).Distinct().ToList();

                //yes, do this for property added event handler
                foreach (var capacityMatrixRow in capMatLst)
                {
                    // Each row has 51 cell properties, Col0 to Col50, and the switch maps loop
                    // index i to property Coli. Any property change on any cell then calls
                    // stc_PropertyChanged, which sends that whole cell to the server.
                    for (int i = 0; i < 51; i++)
                    {
                        NSpaceTypeCapacity stc = null;

                        switch (i)
                        {
                            case 0:
                                stc = capacityMatrixRow.Col0;
                                break;
                            case 1:
                                stc = capacityMatrixRow.Col1;
                                break;
                            case 2:
                                stc = capacityMatrixRow.Col2;
                                break;
                            case 3:
                                stc = capacityMatrixRow.Col3;
                                break;
                            case 4:
                                stc = capacityMatrixRow.Col4;
                                break;
                            case 5:
                                stc = capacityMatrixRow.Col5;
                                break;
                            case 6:
                                stc = capacityMatrixRow.Col6;
                                break;
                            case 7:
                                stc = capacityMatrixRow.Col7;
                                break;
                            case 8:
                                stc = capacityMatrixRow.Col8;
                                break;
                            case 9:
                                stc = capacityMatrixRow.Col9;
                                break;
                            case 10:
                                stc = capacityMatrixRow.Col10;
                                break;
                            case 11:
                                stc = capacityMatrixRow.Col11;
                                break;
                            case 12:
                                stc = capacityMatrixRow.Col12;
                                break;
                            case 13:
                                stc = capacityMatrixRow.Col13;
                                break;
                            case 14:
                                stc = capacityMatrixRow.Col14;
                                break;
                            case 15:
                                stc = capacityMatrixRow.Col15;
                                break;
                            case 16:
                                stc = capacityMatrixRow.Col16;
                                break;
                            case 17:
                                stc = capacityMatrixRow.Col17;
                                break;
                            case 18:
                                stc = capacityMatrixRow.Col18;
                                break;
                            case 19:
                                stc = capacityMatrixRow.Col19;
                                break;
                            case 20:
                                stc = capacityMatrixRow.Col20;
                                break;
                            case 21:
                                stc = capacityMatrixRow.Col21;
                                break;
                            case 22:
                                stc = capacityMatrixRow.Col22;
                                break;
                            case 23:
                                stc = capacityMatrixRow.Col23;
                                break;
                            case 24:
                                stc = capacityMatrixRow.Col24;
                                break;
                            case 25:
                                stc = capacityMatrixRow.Col25;
                                break;
                            case 26:
                                stc = capacityMatrixRow.Col26;
                                break;
                            case 27:
                                stc = capacityMatrixRow.Col27;
                                break;
                            case 28:
                                stc = capacityMatrixRow.Col28;
                                break;
                            case 29:
                                stc = capacityMatrixRow.Col29;
                                break;
                            case 30:
                                stc = capacityMatrixRow.Col30;
                                break;
                            case 31:
                                stc = capacityMatrixRow.Col31;
                                break;
                            case 32:
                                stc = capacityMatrixRow.Col32;
                                break;
                            case 33:
                                stc = capacityMatrixRow.Col33;
                                break;
                            case 34:
                                stc = capacityMatrixRow.Col34;
                                break;
                            case 35:
                                stc = capacityMatrixRow.Col35;
                                break;
                            case 36:
                                stc = capacityMatrixRow.Col36;
                                break;
                            case 37:
                                stc = capacityMatrixRow.Col37;
                                break;
                            case 38:
                                stc = capacityMatrixRow.Col38;
                                break;
                            case 39:
                                stc = capacityMatrixRow.Col39;
                                break;
                            case 40:
                                stc = capacityMatrixRow.Col40;
                                break;
                            case 41:
                                stc = capacityMatrixRow.Col41;
                                break;
                            case 42:
                                stc = capacityMatrixRow.Col42;
                                break;
                            case 43:
                                stc = capacityMatrixRow.Col43;
                                break;
                            case 44:
                                stc = capacityMatrixRow.Col44;
                                break;
                            case 45:
                                stc = capacityMatrixRow.Col45;
                                break;
                            case 46:
                                stc = capacityMatrixRow.Col46;
                                break;
                            case 47:
                                stc = capacityMatrixRow.Col47;
                                break;
                            case 48:
                                stc = capacityMatrixRow.Col48;
                                break;
                            case 49:
                                stc = capacityMatrixRow.Col49;
                                break;
                            case 50:
                                stc = capacityMatrixRow.Col50;
                                break;
                        }

                        if (stc != null)
                        {
                            stc.PropertyChanged += stc_PropertyChanged;
                        }
                    }
                }

                // Column layout comes from the first row alone, so every row is assumed to hold
                // the same space type in each ColN. A column whose cell is null in the first row
                // stays collapsed even if later rows have a cell there.
                var row = capMatLst[0];
                for (int i = 0; i < 51; i++)
                {
                    NSpaceTypeCapacity stc = null;
                    switch (i)
                    {
                        case 0:
                            stc = row.Col0;
                            break;
                        case 1:
                            stc = row.Col1;
                            break;
                        case 2:
                            stc = row.Col2;
                            break;
                        case 3:
                            stc = row.Col3;
                            break;
                        case 4:
                            stc = row.Col4;
                            break;
                        case 5:
                            stc = row.Col5;
                            break;
                        case 6:
                            stc = row.Col6;
                            break;
                        case 7:
                            stc = row.Col7;
                            break;
                        case 8:
                            stc = row.Col8;
                            break;
                        case 9:
                            stc = row.Col9;
                            break;
                        case 10:
                            stc = row.Col10;
                            break;
                        case 11:
                            stc = row.Col11;
                            break;
                        case 12:
                            stc = row.Col12;
                            break;
                        case 13:
                            stc = row.Col13;
                            break;
                        case 14:
                            stc = row.Col14;
                            break;
                        case 15:
                            stc = row.Col15;
                            break;
                        case 16:
                            stc = row.Col16;
                            break;
                        case 17:
                            stc = row.Col17;
                            break;
                        case 18:
                            stc = row.Col18;
                            break;
                        case 19:
                            stc = row.Col19;
                            break;
                        case 20:
                            stc = row.Col20;
                            break;
                        case 21:
                            stc = row.Col21;
                            break;
                        case 22:
                            stc = row.Col22;
                            break;
                        case 23:
                            stc = row.Col23;
                            break;
                        case 24:
                            stc = row.Col24;
                            break;
                        case 25:
                            stc = row.Col25;
                            break;
                        case 26:
                            stc = row.Col26;
                            break;
                        case 27:
                            stc = row.Col27;
                            break;
                        case 28:
                            stc = row.Col28;
                            break;
                        case 29:
                            stc = row.Col29;
                            break;
                        case 30:
                            stc = row.Col30;
                            break;
                        case 31:
                            stc = row.Col31;
                            break;
                        case 32:
                            stc = row.Col32;
                            break;
                        case 33:
                            stc = row.Col33;
                            break;
                        case 34:
                            stc = row.Col34;
                            break;
                        case 35:
                            stc = row.Col35;
                            break;
                        case 36:
                            stc = row.Col36;
                            break;
                        case 37:
                            stc = row.Col37;
                            break;
                        case 38:
                            stc = row.Col38;
                            break;
                        case 39:
                            stc = row.Col39;
                            break;
                        case 40:
                            stc = row.Col40;
                            break;
                        case 41:
                            stc = row.Col41;
                            break;
                        case 42:
                            stc = row.Col42;
                            break;
                        case 43:
                            stc = row.Col43;
                            break;
                        case 44:
                            stc = row.Col44;
                            break;
                        case 45:
                            stc = row.Col45;
                            break;
                        case 46:
                            stc = row.Col46;
                            break;
                        case 47:
                            stc = row.Col47;
                            break;
                        case 48:
                            stc = row.Col48;
                            break;
                        case 49:
                            stc = row.Col49;
                            break;
                        case 50:
                            stc = row.Col50;
                            break;
                    }

                    if (stc != null)
                    {
                        // In the primitive grid, a column is shown only if its cell's space type,
                        // upper-cased and trimmed, is in the allowed list. A cell with SpaceType
                        // "wc " matches "WC" and is shown with the untrimmed header "wc ". In the
                        // other grid every non-null column is shown.
                        if (paramDgCapMatrixDetail == dgPrimitveCapDetail)
                        {
                            if(primitiveSpaceTypes.Contains(stc.SpaceType.ToUpper().Trim()))
                            {
                                paramDgCapMatrixDetail.Columns[i + 1].Visibility = System.Windows.Visibility.Visible;
                                paramDgCapMatrixDetail.Columns[i + 1].Header = stc.SpaceType;
                            }
                            else
                            {
                                paramDgCapMatrixDetail.Columns[i + 1].Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            paramDgCapMatrixDetail.Columns[i + 1].Visibility = System.Windows.Visibility.Visible;
                            paramDgCapMatrixDetail.Columns[i + 1].Header = stc.SpaceType;
                        }
                    }
                    else
                    {
                        paramDgCapMatrixDetail.Columns[i + 1].Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }

            // Assigned in every case, so the grid always shows exactly the list passed in.
            paramDgCapMatrixDetail.ItemsSource = capMatLst;
        }

        /// <summary>
        /// The cell is saved under the capacity type current when the edit happens. That is the
        /// type whose matrix is on screen, because changing the selection refills the grids. No
        /// completion handler is attached, so the reply is not observed here.
        /// </summary>
        private void stc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            NCapcityType capType = _lastCapType;
            client.UpdateCapacityDetailRowAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, capType.CapacityType, (NSpaceTypeCapacity)sender);
        }

        /// <summary>
        /// deletes capacity type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteCapType_Click(object sender, RoutedEventArgs e)
        {
            // The same Capacities permission entry guards type deletion, detail-row deletion and
            // detail-row addition.
            var access = _unEditableLinks.Any(a =>
                String.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase));
            if (access)
            {
                MessageBox.Show("You don't have permission to delete Capacity Type");
                return;
            }

            // The user confirms before the row's capacity type is read from the button. No field
            // is stashed, because the completion only reloads the list.
            if (MessageBox.Show("Delete Capacity Type?", String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var cap = (NCapcityType)((Button)sender).DataContext;

                Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
                client.DeleteCapacityTypeCompleted += client_DeleteCapacityTypeCompleted;
                client.DeleteCapacityTypeAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, cap.CapacityType);
            }
        }

        /// <summary>
        /// The completion does not inspect e; it always requests the capacity type list again.
        /// </summary>
        private void client_DeleteCapacityTypeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            client.GetCapacityTypesCompleted += clientGetCapTypes_GetCapacityTypesCompleted;
            client.GetCapacityTypesAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId);
        }

        /// <summary>
        /// deletes capacity type detail row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteCapTypeDetail_Click(object sender, RoutedEventArgs e)
        {
            // The row is named to the server by the Sequence of its first cell, Col0, together
            // with the selected capacity type's name.
            NCapcityType capType = _lastCapType;
            CapacityMatrixRow matRow = (CapacityMatrixRow)((Button)sender).DataContext;
            if (capType == null || matRow == null)
            {
                MessageBox.Show("Error deleting capacity type detail row:  either Capacity Type or Capacity Matrix Row was null");
                return;
            }
            DeleteCapDetailRow(capType.CapacityType, matRow.Col0.Sequence);
        }

        /// <summary>
        /// deletes capacity type detail (matrix) row
        /// </summary>
        /// <param name="paramCapType">capacity type</param>
        /// <param name="paramSequence">1-based sequence row number</param>
        private void DeleteCapDetailRow(string paramCapType, int paramSequence)
        {
            // After confirmation, the view is disabled with a wait cursor. It is re-enabled only
            // at the end of the chain DeleteCapacityDetailRowCompleted, then
            // GetCapacityMatrixAsync, then client_GetCapacityMatrixCompleted. Cancelling leaves
            // the view untouched.
            var access = _unEditableLinks.Any(a =>
                String.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase));
            if (access)
            {
                MessageBox.Show("You don't have permission to delete Capacity Type Detail");
                return;
            }

            if (MessageBox.Show("Delete Capacity Type Detail row?", String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
                Cursor = Cursors.Wait;
                IsEnabled = false;
                client.DeleteCapacityDetailRowCompleted += client_DeleteCapacityDetailRowCompleted;
                client.DeleteCapacityDetailRowAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, paramCapType, paramSequence);
            }
        }

        /// <summary>
        /// The matrix is fetched again for _lastCapType as it stands when the delete completes, so
        /// both grids show the server's rows after the removal.
        /// </summary>
        private void client_DeleteCapacityDetailRowCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            client.GetCapacityMatrixCompleted += client_GetCapacityMatrixCompleted;
            NCapcityType capType = _lastCapType;
            client.GetCapacityMatrixAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, capType.CapacityType);
        }

        private void btnAddCapacityDetail_Click(object sender, RoutedEventArgs e)
        {
            // false asks the server for a non-primitive row, which lands in dgCapDetail after the
            // refresh.
            AddCapacityDetailRow(false);
        }

        private void AddCapacityDetailRow(bool isPrimitive)
        {
            var access = _unEditableLinks.Any(a =>
                String.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase));
            if (access)
            {
                MessageBox.Show("You do not have permission to add new Capacity Type Detail");
                return;
            }

            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();

            client.AddNewCapacityDetailRowCompleted += client_AddNewCapacityDetailRowCompleted;

            // With no capacity type selected, nothing is sent and the view stays enabled. Only the
            // handler subscription above has happened.
            if (_lastCapType != null)
            {
                NCapcityType capType = _lastCapType;
                Cursor = Cursors.Wait;
                IsEnabled = false;
                client.AddNewCapacityDetailRowAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, capType.CapacityType, isPrimitive);
            }
        }

        /// <summary>
        /// Refreshes both matrix grids for the selected type so the new row appears.
        /// client_GetCapacityMatrixCompleted then re-enables the view.
        /// </summary>
        private void client_AddNewCapacityDetailRowCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            client.GetCapacityMatrixCompleted += client_GetCapacityMatrixCompleted;
            if (_lastCapType != null)
            {
                NCapcityType capType = _lastCapType;
                client.GetCapacityMatrixAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, capType.CapacityType);
            }
        }

        private void cboDistance_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Items are expected as two numbers joined by one separator. For example, "0-5"
                // splits on '-' into ["0","5"], giving the range 0 to 5.
                string item = cboDistance.SelectedItem.ToString();
                char[] delims = { '-', ' ' };
                // Every '-' and ' ' splits, so "0 - 5" gives ["0","","","5"]. Convert.ToSingle("")
                // then throws FormatException, and the empty catch drops it, so no speeds are
                // requested.
                string[] spltrs = item.Split(delims);
                // Convert.ToSingle uses the current culture, so decimal items must use that
                // culture's decimal separator.
                float beginRng = Convert.ToSingle(spltrs[0]);
                float endRng = Convert.ToSingle(spltrs[1]);

                Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
                client.GetSpeedsCompleted += client_GetSpeedsCompleted;
                client.GetSpeedsAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, beginRng, endRng);
            }
            catch{}
        }

        /// <summary>
        /// Each Speed is subscribed before the grid is bound, so a user edit in dgSpeeds triggers
        /// speed_PropertyChanged and is saved.
        /// </summary>
        private void client_GetSpeedsCompleted(object sender, GetSpeedsCompletedEventArgs e)
        {
            foreach (Speed speed in e.Result)
            {
                speed.PropertyChanged += speed_PropertyChanged;
            }

            dgSpeeds.ItemsSource = e.Result;
        }

        /// <summary>
        /// Values of zero or below are never sent to the server. Positive values go out through
        /// UpdateSpeedAsync with no completion handler.
        /// </summary>
        private void speed_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            Speed speed = (Speed)sender;
            if (speed.SpeedMPH <= 0)
            {
                // A message box with only an OK button returns OK, so the revert to prevSpeed
                // follows whenever prevSpeed is positive. If Speed raises PropertyChanged from its
                // setter, the revert re-enters this handler with a positive value and saves it.
                if (MessageBox.Show("Speed cannot be set to 0") == MessageBoxResult.OK)
                {
                    if (prevSpeed > 0)
                    {
                        //revert back to prior
                        speed.SpeedMPH = prevSpeed;
                    }
                }
            }
            else
            {
                client.UpdateSpeedAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, speed.SpeedId, speed.SpeedMPH);
            }
        }


        private void btnAddNewMDCMessage_Click(object sender, RoutedEventArgs e)
        {
            NewMDCMessageChildWindow dlg = new NewMDCMessageChildWindow();
            // The new message is read from the dialog in the Closed handler after ShowDialog
            // returns.
            dlg.Closed += newMDCMessageWindow_Closed;
            dlg.ShowDialog();
        }

        private void newMDCMessageWindow_Closed(object sender, EventArgs e)
        {
            NewMDCMessageChildWindow dlg = (NewMDCMessageChildWindow)sender;
            // A null or false DialogResult sends nothing. Only an explicit true adds the message
            // built in the dialog's DataContext.
            if (dlg.DialogResult.HasValue)
            {
                if (dlg.DialogResult.Value)
                {
                    MDCMessage message = (MDCMessage)dlg.DataContext;

                    Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
                    client.AddNewMDCMessageCompleted +=client_AddNewMDCMessageCompleted;
                    client.AddNewMDCMessageAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId,message);
                }
            }
        }

        private void client_AddNewMDCMessageCompleted(object sender, AddNewMDCMessageCompletedEventArgs e)
        {
            // The server's returned message, not the dialog's copy, is added to the list.
            _allMDCMessagess.Add(e.Result);

            // Where is lazy and the list raises no change events the grids can see. Assigning new
            // queries makes both grids enumerate the list again and show the added message.
            dgDispatchMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.DISPATCH);
            dgDriverMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.DRIVER);
        }

        private void buttonDeleteMDCMessage_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Delete message?", String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                MDCMessage selMessage = (MDCMessage)((Button)sender).DataContext;

                // Single requires exactly one message with this id in the list, or it throws
                // before anything is removed.
                MDCMessage dataBoundMessage = _allMDCMessagess.Where(x => x.MessageId == selMessage.MessageId).Single();
                // The message is removed locally and both grids rebound before the server delete
                // is sent. The delete has no completion handler, so the local list does not depend
                // on the server's reply.
                _allMDCMessagess.Remove(dataBoundMessage);

                dgDispatchMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.DISPATCH);
                dgDriverMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.DRIVER);

                //delete message by passing in api
                Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
                client.DeleteMDCMessageAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId, selMessage.MessageId);
            }
        }

        /// <summary>
        /// display window to allow user to set layout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDataGridLayout_Click(object sender, RoutedEventArgs e)
        {
            // The layout window gets the customers grid and GRID_NAME.
            DataGridLayoutWindow dlg = new DataGridLayoutWindow(dgCustomers, GRID_NAME);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Each new selection builds a fresh ChargeControl bound to the selected trip, replacing
        /// the previous one. The save button starts disabled and is enabled only by the control's
        /// charge or paid change events.
        /// </summary>
        private void dgAllTrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgAllTrips.SelectedItem != null)
            {
                btnSaveChargeChanges.IsEnabled = false;

                ChargeControl myChargeControl = new ChargeControl();
                myChargeControl.DataContext = dgAllTrips.SelectedItem;

                myChargeControl.OnTotalChargeChange += myChargeControl_OnTotalChargeChange;
                myChargeControl.OnTotalPaidChange += myChargeControl_OnTotalPaidChange;

                // SetupForCharges is called after the DataContext and both handlers are set.
                myChargeControl.SetupForCharges();

                borderChargeControl.Child = myChargeControl;
            }
            else
            {
                // With no trip selected, a prompt text replaces the charge editor.
                TextBlock tb = new TextBlock();
                tb.Text = "Select trip to display and edit charges";
                borderChargeControl.Child = tb;
            }
        }

        /// <summary>
        /// The flag records that the paid total changed. It is set here but not cleared anywhere in
        /// this file.
        /// </summary>
        private void myChargeControl_OnTotalPaidChange(object chargeControl)
        {
            _wasPaidChange = true;
            btnSaveChargeChanges.IsEnabled = true;
        }

        /// <summary>
        /// The flag records that the charge total changed. Like the paid flag, it is not cleared
        /// anywhere in this file.
        /// </summary>
        private void myChargeControl_OnTotalChargeChange(object chargeControl)
        {
            _wasChargeChange = true;
            btnSaveChargeChanges.IsEnabled = true;
        }

        private void btnEditTask_Click(object sender, RoutedEventArgs e)
        {
            ClientTaskWindow dlg = new ClientTaskWindow();
            // The task window gets the ScheduleViewerClientId of the client selected in dgClients.
            // The task comes from the clicked row's DataContext, and ctw_Closed handles the window
            // closing.
            dlg.SVClientId =((SVClient)dgClients.SelectedItem).ScheduleViewerClientId;
            dlg.Closed += ctw_Closed;

            WorkerRoleTask task = ((WorkerRoleTask)((Button)sender).DataContext);
            dlg.DataContext = task;
         
            dlg.ShowDialog();
        }
    }
}
