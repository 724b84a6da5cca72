/*
 * Edits the capacity matrix, speed, dispatch and driver message, worker-role task and
 * funding-source data behind this page, and sends each change to a remote service as soon as it is
 * made. Most actions take a service client from the App, pass the App's WCFToken and the current
 * user's SVClientId, and react in a completion handler, often by asking for a fresh list that a
 * load handler then binds. Page fields hold the shared state: _lastCapType is the capacity type
 * whose matrix is shown, and _unEditableLinks gates capacity edits. _allMDCMessagess and
 * _allWorkRoleTasks are local caches that the grids filter. The matrix grids and the speed and
 * funding-source grids save by hooking PropertyChanged on every bound item, so there is no
 * separate save step for them.
 */
using CymeVel;
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        /// <summary>
        /// Binds a capacity matrix to one of the detail grids. Grid column 0 holds something other
        /// than matrix data, so matrix column ColN is always shown in grid column N + 1, and the
        /// grid must have at least 52 columns. An empty list clears the grid's rows and leaves its
        /// columns untouched.
        /// </summary>
        void PopulateCapMatrixDataGrid(List<CapacityMatrixRow> capMatLst, DataGrid paramDgCapMatrixDetail)
        {
            // Column setup and change handlers need at least one row. With an empty list, control
            // falls straight through to the ItemsSource assignment below.
            if (capMatLst.Count > 0)
            {
                var stypes = new List<string>();
                // stypes holds the primitive space type names of active space types whose
                // SpaceType does not contain "BRK", upper-cased, trimmed and without duplicates.
                // Later matching is therefore case- and padding-insensitive. For example, " amb "
                // and "AMB" both end up as the single entry "AMB".
                stypes = ((App)Application.Current).SpaceTypes.Where(p => p.PrimitiveSpaceType != string.Empty && !p.Inactive && !p.SpaceType.ToUpper().Trim().Contains("BRK")).Select(p => p.PrimitiveSpaceType.ToUpper().Trim()).Distinct().ToList();

                // Every cell of every row gets a change handler, so an edit to any cell in any row
                // is pushed to the service at once by stc_PropertyChanged.
                foreach (var capMatRow in capMatLst)
                {
                    // The matrix has 51 cell properties, Col0 to Col50, and the switch maps index
                    // i to property ColI.
                    for (int i = 0; i < 51; i++)
                    {
                        NSpaceTypeCapacity stc = null;
                        switch (i) {
                            case 0: stc = capMatRow.Col0; break;
                            case 1: stc = capMatRow.Col1; break;
                            case 2: stc = capMatRow.Col2; break;
                            case 3: stc = capMatRow.Col3; break;
                            case 4: stc = capMatRow.Col4; break;
                            case 5: stc = capMatRow.Col5; break;
                            case 6: stc = capMatRow.Col6; break;
                            case 7: stc = capMatRow.Col7; break;
                            case 8: stc = capMatRow.Col8; break;
                            case 9: stc = capMatRow.Col9; break;
                            case 10: stc = capMatRow.Col10; break;
                            case 11: stc = capMatRow.Col11; break;
                            case 12: stc = capMatRow.Col12; break;
                            case 13: stc = capMatRow.Col13; break;
                            case 14: stc = capMatRow.Col14; break;
                            case 15: stc = capMatRow.Col15; break;
                            case 16: stc = capMatRow.Col16; break;
                            case 17: stc = capMatRow.Col17; break;
                            case 18: stc = capMatRow.Col18; break;
                            case 19: stc = capMatRow.Col19; break;
                            case 20: stc = capMatRow.Col20; break;
                            case 21: stc = capMatRow.Col21; break;
                            case 22: stc = capMatRow.Col22; break;
                            case 23: stc = capMatRow.Col23; break;
                            case 24: stc = capMatRow.Col24; break;
                            case 25: stc = capMatRow.Col25; break;
                            case 26: stc = capMatRow.Col26; break;
                            case 27: stc = capMatRow.Col27; break;
                            case 28: stc = capMatRow.Col28; break;
                            case 29: stc = capMatRow.Col29; break;
                            case 30: stc = capMatRow.Col30; break;
                            case 31: stc = capMatRow.Col31; break;
                            case 32: stc = capMatRow.Col32; break;
                            case 33: stc = capMatRow.Col33; break;
                            case 34: stc = capMatRow.Col34; break;
                            case 35: stc = capMatRow.Col35; break;
                            case 36: stc = capMatRow.Col36; break;
                            case 37: stc = capMatRow.Col37; break;
                            case 38: stc = capMatRow.Col38; break;
                            case 39: stc = capMatRow.Col39; break;
                            case 40: stc = capMatRow.Col40; break;
                            case 41: stc = capMatRow.Col41; break;
                            case 42: stc = capMatRow.Col42; break;
                            case 43: stc = capMatRow.Col43; break;
                            case 44: stc = capMatRow.Col44; break;
                            case 45: stc = capMatRow.Col45; break;
                            case 46: stc = capMatRow.Col46; break;
                            case 47: stc = capMatRow.Col47; break;
                            case 48: stc = capMatRow.Col48; break;
                            case 49: stc = capMatRow.Col49; break;
                            case 50: stc = capMatRow.Col50; break;
                        }
                        // A null cell stands for an unused matrix column, so it gets no handler
                        // and can never trigger a save.
                        if (stc != null)
                            stc.PropertyChanged += new PropertyChangedEventHandler(stc_PropertyChanged);
                    }
                }

                // Only the first row decides headers and visibility. The space type in its ColN
                // labels grid column N + 1 for all rows.
                CapacityMatrixRow cmr = capMatLst[0];
                for (int i = 0; i < 51; i++)
                {
                    NSpaceTypeCapacity stc = null;
                    switch (i) {
                        case 0: stc = cmr.Col0; break;
                        case 1: stc = cmr.Col1; break;
                        case 2: stc = cmr.Col2; break;
                        case 3: stc = cmr.Col3; break;
                        case 4: stc = cmr.Col4; break;
                        case 5: stc = cmr.Col5; break;
                        case 6: stc = cmr.Col6; break;
                        case 7: stc = cmr.Col7; break;
                        case 8: stc = cmr.Col8; break;
                        case 9: stc = cmr.Col9; break;
                        case 10: stc = cmr.Col10; break;
                        case 11: stc = cmr.Col11; break;
                        case 12: stc = cmr.Col12; break;
                        case 13: stc = cmr.Col13; break;
                        case 14: stc = cmr.Col14; break;
                        case 15: stc = cmr.Col15; break;
                        case 16: stc = cmr.Col16; break;
                        case 17: stc = cmr.Col17; break;
                        case 18: stc = cmr.Col18; break;
                        case 19: stc = cmr.Col19; break;
                        case 20: stc = cmr.Col20; break;
                        case 21: stc = cmr.Col21; break;
                        case 22: stc = cmr.Col22; break;
                        case 23: stc = cmr.Col23; break;
                        case 24: stc = cmr.Col24; break;
                        case 25: stc = cmr.Col25; break;
                        case 26: stc = cmr.Col26; break;
                        case 27: stc = cmr.Col27; break;
                        case 28: stc = cmr.Col28; break;
                        case 29: stc = cmr.Col29; break;
                        case 30: stc = cmr.Col30; break;
                        case 31: stc = cmr.Col31; break;
                        case 32: stc = cmr.Col32; break;
                        case 33: stc = cmr.Col33; break;
                        case 34: stc = cmr.Col34; break;
                        case 35: stc = cmr.Col35; break;
                        case 36: stc = cmr.Col36; break;
                        case 37: stc = cmr.Col37; break;
                        case 38: stc = cmr.Col38; break;
                        case 39: stc = cmr.Col39; break;
                        case 40: stc = cmr.Col40; break;
                        case 41: stc = cmr.Col41; break;
                        case 42: stc = cmr.Col42; break;
                        case 43: stc = cmr.Col43; break;
                        case 44: stc = cmr.Col44; break;
                        case 45: stc = cmr.Col45; break;
                        case 46: stc = cmr.Col46; break;
                        case 47: stc = cmr.Col47; break;
                        case 48: stc = cmr.Col48; break;
                        case 49: stc = cmr.Col49; break;
                        case 50: stc = cmr.Col50; break;
                    }

                    // For example, if cmr.Col3 is null, grid column 4 is collapsed. Otherwise
                    // column 4 takes Col3's SpaceType as its header, subject to the primitive
                    // filter below.
                    if (stc != null)
                    {
                        // The primitive detail grid is recognised by reference. There, a column
                        // stays visible only if its space type, upper-cased and trimmed, is in
                        // stypes: a cell whose SpaceType is "Amb " matches the entry "AMB". A
                        // collapsed column keeps whatever header it had before.
                        if (paramDgCapMatrixDetail == dgPrimitveCapDetail)
                        {
                            if (stypes.Contains(stc.SpaceType.ToUpper().Trim()))
                            {
                                paramDgCapMatrixDetail.Columns[i + 1].Visibility = Visibility.Visible;
                                paramDgCapMatrixDetail.Columns[i + 1].Header = stc.SpaceType;
                            }
                            else
                            {
                                paramDgCapMatrixDetail.Columns[i + 1].Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            // Every other grid shows all non-null columns, with no filtering by
                            // space type.
                            paramDgCapMatrixDetail.Columns[i + 1].Visibility = Visibility.Visible;
                            paramDgCapMatrixDetail.Columns[i + 1].Header = stc.SpaceType;
                        }
                    }
                    else
                        paramDgCapMatrixDetail.Columns[i + 1].Visibility = Visibility.Collapsed;
                }
            }
            paramDgCapMatrixDetail.ItemsSource = capMatLst;

        }

        /// <summary>
        /// Runs for a change to any property of a cell, whatever its name. It sends the whole cell
        /// under the capacity type held in _lastCapType at the moment of the edit. No completion
        /// handler is attached, so the service's result is never read.
        /// </summary>
        private void stc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
            NCapcityType capType = _lastCapType;
            client.UpdateCapacityDetailRowAsync(
                     ((App)Application.Current).WCFToken,
                     ((App)Application.Current).User.SVClientId,
                     capType.CapacityType,
                     (NSpaceTypeCapacity)sender);
        }

        #region delete Capacity Type or Detail
        /// <summary>
        /// Refuses the delete, before any prompt, when _unEditableLinks contains "Capacities" in
        /// any letter case. The same check guards adding and deleting detail rows.
        /// </summary>
        private void buttonDeleteCapType_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete Capacity Type");
                return;
            }

            if (MessageBox.Show("Delete Capacity Type?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The type to delete comes from the clicked row's button DataContext, not from
                // _lastCapType, so any listed type can be deleted.
                NCapcityType capType = (NCapcityType)((Button)sender).DataContext;

                Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
                // After the delete completes, the capacity type list is reloaded through
                // clientGetCapTypes_GetCapacityTypesCompleted.
                client.DeleteCapacityTypeCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteCapacityTypeCompleted);
                client.DeleteCapacityTypeAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    capType.CapacityType);
            }
        }

        /// <summary>
        /// Reloads the type list without looking at e, so the list is refreshed whether or not the
        /// delete succeeded.
        /// </summary>
        void client_DeleteCapacityTypeCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
            client.GetCapacityTypesCompleted += new EventHandler<GetCapacityTypesCompletedEventArgs>(clientGetCapTypes_GetCapacityTypesCompleted);
            client.GetCapacityTypesAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// A detail row is addressed by two values: the name of the current capacity type in
        /// _lastCapType, and the row shown on the clicked button.
        /// </summary>
        private void buttonDeleteCapTypeDetail_Click(object sender, RoutedEventArgs e)
        {
            NCapcityType capType = _lastCapType;
            CapacityMatrixRow capMatRow = (CapacityMatrixRow)((Button)sender).DataContext;
            if (capType == null || capMatRow == null)
            {
                MessageBox.Show("Error deleting capacity type detail row:  either Capacity Type or Capacity Matrix Row was null");
                return;
            }
            // The row's Col0 Sequence is what identifies the matrix row in the delete request,
            // together with the capacity type name.
            DeleteCapDetailRow(capType.CapacityType, capMatRow.Col0.Sequence);

        }

        /// <summary>
        /// Checks permission, asks for confirmation, then shows a wait cursor and disables the page
        /// before calling the service. Neither this method nor its completion handler turns the
        /// page back on; the handler only asks for a matrix reload.
        /// </summary>
        void DeleteCapDetailRow(string paramCapType, int paramSequence)
        {

            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete Capacity Type Detail");
                return;
            }

            if (MessageBox.Show("Delete Capacity Type Detail row?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {

                Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
                this.Cursor = Cursors.Wait;
                IsEnabled = false;
                client.DeleteCapacityDetailRowCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteCapacityDetailRowCompleted);
                client.DeleteCapacityDetailRowAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    paramCapType,
                    paramSequence);
            }
        }

        /// <summary>
        /// Reloads the matrix for _lastCapType through client_GetCapacityMatrixCompleted, so the
        /// grid reflects the deletion. The result of the delete itself is not inspected.
        /// </summary>
        void client_DeleteCapacityDetailRowCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
            client.GetCapacityMatrixCompleted += new EventHandler<GetCapacityMatrixCompletedEventArgs>(client_GetCapacityMatrixCompleted);
            NCapcityType capType = _lastCapType;
            client.GetCapacityMatrixAsync(
                   ((App)Application.Current).WCFToken,
                   ((App)Application.Current).User.SVClientId,
                   capType.CapacityType);
        }
        #endregion
        #region Add any Row

        private void btnAddCapacityDetail_Click(object sender, RoutedEventArgs e)
        {

            // The Add button always requests a non-primitive row.
            AddCapacityDetailRow(false);
        }


        /// <summary>
        /// Adds an empty detail row to the current capacity type and then reloads the matrix. If
        /// _lastCapType is null, no request is sent and the page stays enabled.
        /// </summary>
        private void AddCapacityDetailRow(bool isPrimitive)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to add new Capacity Type Detail");
                return;
            }

            Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
            // The completion handler is attached before the null check, so it is attached even
            // when no request follows.
            client.AddNewCapacityDetailRowCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddNewCapacityDetailRowCompleted);
            if (_lastCapType != null)
            {
                NCapcityType capType = _lastCapType;
                this.Cursor = Cursors.Wait;
                IsEnabled = false;
                client.AddNewCapacityDetailRowAsync(
                     ((App)Application.Current).WCFToken,
                     ((App)Application.Current).User.SVClientId,
                     capType.CapacityType, isPrimitive);
            }
        }

        /// <summary>
        /// Uses the same reload path as after a delete, and skips the reload when _lastCapType has
        /// become null.
        /// </summary>
        void client_AddNewCapacityDetailRowCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Service1Client client =
                ((App)Application.Current).GetSVServiceClient();
            client.GetCapacityMatrixCompleted += new EventHandler<GetCapacityMatrixCompletedEventArgs>(client_GetCapacityMatrixCompleted);
            if (_lastCapType != null)
            {
                NCapcityType capType = _lastCapType;

                client.GetCapacityMatrixAsync(
                       ((App)Application.Current).WCFToken,
                       ((App)Application.Current).User.SVClientId,
                       capType.CapacityType);
            }
        }
        #endregion

        #region charge tab

        private void cboDistance_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string distance = cboDistance.SelectedItem.ToString();
                // The selected text is split on '-' and on space, and its first two pieces become
                // the range. For example, "0-5 miles" gives "0", "5" and "miles", so the range is
                // 0 to 5. Spaces around the dash, as in "0 - 5", leave an empty second piece that
                // cannot be converted.
                string[] distanceRange = distance.Split('-', ' ');
                // Convert.ToSingle parses with the current culture.
                float lowRange = Convert.ToSingle(distanceRange[0]);
                float highRange = Convert.ToSingle(distanceRange[1]);
                // The speeds request is sent only after both bounds have been parsed.
                Service1Client client =
                            ((App)Application.Current).GetSVServiceClient();
                client.GetSpeedsCompleted += new EventHandler<GetSpeedsCompletedEventArgs>(client_GetSpeedsCompleted);
                // The empty catch means that any failure, such as no selection or an unparsable
                // range, sends no request and leaves dgSpeeds showing its previous rows.
                client.GetSpeedsAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    lowRange,
                    highRange);
            }
            catch
            {
            }
        }

        private void client_GetSpeedsCompleted(object sender, GetSpeedsCompletedEventArgs e)
        {
            // Each speed gets a change handler before binding, so edits in dgSpeeds go straight to
            // speed_PropertyChanged.
            foreach (var s in e.Result)
            {
            	s.PropertyChanged += new PropertyChangedEventHandler(speed_PropertyChanged);
            }
            dgSpeeds.ItemsSource = e.Result;
        }

        /// <summary>
        /// Saves a speed whenever any of its properties changes. A speed of zero or less is never
        /// sent: the user is told, and the value is put back to prevSpeed only when prevSpeed is
        /// positive. For example, typing 0 with prevSpeed at 35 shows the message and then sets
        /// SpeedMPH back to 35. With prevSpeed at 0, the zero stays in the object unsent.
        /// </summary>
        private void speed_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Service1Client client =
                    ((App)Application.Current).GetSVServiceClient();
            var speed = (Speed)sender;
            if (speed.SpeedMPH <= 0)
            {
                // A one-button MessageBox.Show returns OK when it is dismissed, so this branch is
                // taken once the message closes.
                if (MessageBox.Show("Speed cannot be set to 0") == MessageBoxResult.OK)
                {
                    if (prevSpeed > 0)
                        speed.SpeedMPH = prevSpeed;
                    return;
                }
            }
            else
            {
                // A positive value is sent with the speed's id. No completion handler is attached.
                client.UpdateSpeedAsync(
                      ((App)Application.Current).WCFToken,
                      ((App)Application.Current).User.SVClientId,
                      speed.SpeedId,
                      speed.SpeedMPH);
            }
        }

        #endregion charge tab

        #region Dispatch and Driver Messages
        private void btnAddNewMDCMessage_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal, and the save happens in its Closed handler.
            NewMDCMessageChildWindow newMDCMessageWindow = new NewMDCMessageChildWindow();
            newMDCMessageWindow.Closed += new EventHandler(newMDCMessageWindow_Closed);
            newMDCMessageWindow.ShowDialog();
        }

        private void newMDCMessageWindow_Closed(object sender, EventArgs e)
        {
            NewMDCMessageChildWindow cw = (NewMDCMessageChildWindow)sender;
            // Only a DialogResult of true saves. A null or false result does nothing. The dialog's
            // DataContext becomes the new message.
            if (cw.DialogResult.HasValue)
            {
                if (cw.DialogResult.Value)
                {
                    MDCMessage msg = (MDCMessage)cw.DataContext;
                    Service1Client client =
                        ((App)Application.Current).GetSVServiceClient();
                    client.AddNewMDCMessageCompleted += new EventHandler<AddNewMDCMessageCompletedEventArgs>(client_AddNewMDCMessageCompleted);
                    client.AddNewMDCMessageAsync(
                        ((App)Application.Current).WCFToken,
                        ((App)Application.Current).User.SVClientId,
                        msg);
                }
            }
        }

        /// <summary>
        /// Adds the message returned by the service, not the one typed in the dialog, to the cache.
        /// The two grids are then rebound as filtered views of that one list, split by MessageType.
        /// </summary>
        private void client_AddNewMDCMessageCompleted(object sender, AddNewMDCMessageCompletedEventArgs e)
        {
            _allMDCMessagess.Add(e.Result);
            // Where is lazy, so each grid enumerates _allMDCMessagess when it reads its items
            // rather than holding a copy.
            dgDispatchMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.Dispatch);
            dgDriverMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.Driver);
        }

        private void buttonDeleteMDCMessage_Click(object sender, RoutedEventArgs e)
        {
            // The message is removed from the cache and both grids before the service call. The
            // delete request has no completion handler, so its outcome never changes the display.
            if (MessageBox.Show("Delete message?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                MDCMessage selMessage = (MDCMessage)((Button)sender).DataContext;
                // Single throws unless exactly one cached message has the clicked message's
                // MessageId.
                MDCMessage mdcMessage = _allMDCMessagess.Where(x => x.MessageId == selMessage.MessageId).Single();
                _allMDCMessagess.Remove(mdcMessage);
                dgDispatchMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.Dispatch);
                dgDriverMessages.ItemsSource = _allMDCMessagess.Where(x => x.MessageType == MDCMessage.Type.Driver);
                Service1Client client =
                    ((App)Application.Current).GetSVServiceClient();
                client.DeleteMDCMessageAsync(
                    ((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId,
                    selMessage.MessageId);
            }
        }
        #endregion Dispatch and Driver Messages

        private void btnDataGridLayout_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal layout editor for dgCustomers under the page's GRID_NAME.
            DataGridLayoutWindow dglWindow = new DataGridLayoutWindow(dgCustomers, GRID_NAME);
            dglWindow.ShowDialog();
        }

        private void dgAllTrips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A little hocus pocus for the charge-total stuff. Load a new 
            // charge control into the border container below. This is very hacky!

            if (dgAllTrips.SelectedItem != null)
            {
                // Save is turned off on every new selection, and only the new control's
                // total-changed events turn it back on.
                btnSaveChargeChanges.IsEnabled = false;

				// A new ChargeControl is built for each selection, with the selected trip as its
				// DataContext. Both change events are wired before SetupForCharges runs and before
				// the control replaces the border's previous child.
				var myChargeControl = new ChargeControl { DataContext = dgAllTrips.SelectedItem };
				myChargeControl.OnTotalChargeChange += new ChargeControl.TotalChargeChange(myChargeControl_OnTotalChargeChange);
                myChargeControl.OnTotalPaidChange += new ChargeControl.TotalPaidChange(myChargeControl_OnTotalPaidChange);
                myChargeControl.SetupForCharges();
                borderChargeControl.Child = myChargeControl;
            }
            else
            {
                // With no selected trip, the border shows a prompt instead of a charge control.
                var myTextBlock = new TextBlock { Text = "Select trip to display and edit charges" };
                borderChargeControl.Child = myTextBlock;
            }
        }

        // This event is raised when the charge is changed. We enable the "save" 
        // button if the charge is changed. 
        private void myChargeControl_OnTotalPaidChange(object chargeControl)
        {
            // Records that the paid total changed; _wasChargeChange records charge changes
            // separately. Neither handler ever clears these flags.
            _wasPaidChange = true;
            btnSaveChargeChanges.IsEnabled = true;
        }

        private void myChargeControl_OnTotalChargeChange(object chargeControl)
        {
            _wasChargeChange = true;
            btnSaveChargeChanges.IsEnabled = true;
        }

        #region task tab
        /// <summary>
        /// Opens the task dialog for the selected client. The window gets the clicked row's task
        /// object itself as its DataContext, so edits made in the window land on that same object.
        /// </summary>
        private void btnEditTask_Click(object sender, RoutedEventArgs e)
        {
            ClientTaskWindow myClientTaskWindow = new ClientTaskWindow();
            var currentClient = (SVClient)this.dgClients.SelectedItem;
            myClientTaskWindow.SVClientId = currentClient.ScheduleViewerClientId;
            myClientTaskWindow.Closed += new EventHandler(ctw_Closed);
            myClientTaskWindow.DataContext = (WorkerRoleTask)((Button)sender).DataContext;
            myClientTaskWindow.ShowDialog();
        }

        /// <summary>
        /// Used by both editing and adding tasks. Only a DialogResult of true saves. The task is
        /// sent under its own ScheduleViewerClientId rather than the App user's SVClientId.
        /// </summary>
        void ctw_Closed(object sender, EventArgs e)
        {
            ClientTaskWindow cw = (ClientTaskWindow)sender;
            if (cw.DialogResult.HasValue)
            {
                if (cw.DialogResult.Value)
                {
                    Service1Client client =
                        ((App)Application.Current).GetSVServiceClient();
                    var wrt = (WorkerRoleTask)cw.DataContext;
                    client.UpdateWorkerRoleTaskCompleted += new EventHandler<UpdateWorkerRoleTaskCompletedEventArgs>(saveTaskProxy_UpdateWorkerRoleTaskCompleted);
                    client.UpdateWorkerRoleTaskAsync(((App)Application.Current).WCFToken, wrt.ScheduleViewerClientId, wrt);
                }
            }

        }

        /// <summary>
        /// Shows any error text that came back, then reloads the tasks whether or not there was an
        /// error.
        /// </summary>
        void saveTaskProxy_UpdateWorkerRoleTaskCompleted(object sender, UpdateWorkerRoleTaskCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
            }
            GetWorkerRoleTasks();
        }

        private void btnAddNewTask_Click(object sender, RoutedEventArgs e)
        {
            // Unlike editing, adding checks first that a client is selected.
            var myClient = (SVClient)this.dgClients.SelectedItem;
            if (myClient == null)
            {
                MessageBox.Show("No Client currently selected. Please select a client.");
                return;
            }
            ClientTaskWindow myClientTaskWindow = new ClientTaskWindow();
            myClientTaskWindow.SVClientId = ((SVClient)this.dgClients.SelectedItem).ScheduleViewerClientId;
            // A new task starts as a backup run at a scheduled time, with both perform times on
            // the same fixed day, empty text fields and a RowId of 0. It is tied to the selected
            // client.
            var workerRoleTask = new WorkerRoleTask
            {
                PerformFromTime = new DateTime(1900, 1, 1),
                PerformToTime = new DateTime(1900, 1, 1),
                EmailAddresses = string.Empty,
                FTPAddress = string.Empty,
                FTPPassword = string.Empty,
                FTPUserName = string.Empty,
                Interval = WorkerRoleTask.TaskInterval.AtScheduledTime,
                LastMessage = string.Empty,
                Name = string.Empty,
                RowId = 0,
                UserString1 = string.Empty,
                Type = WorkerRoleTask.TaskType.Backup,
                ScheduleViewerClientId = myClient.ScheduleViewerClientId
            };
            myClientTaskWindow.DataContext = workerRoleTask;
            myClientTaskWindow.Closed += new EventHandler(ctw_Closed);
            myClientTaskWindow.ShowDialog();
        }

        /// <summary>
        /// Changing the client rebinds its tasks and reloads the funding sources.
        /// </summary>
        private void dgClients_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindTaskDataGrid();
        }

        /// <summary>
        /// With a client selected, its tasks are filtered from _allWorkRoleTasks, and the App
        /// user's SVClientId and company name switch to that client. Later service calls from this
        /// page then use it. With no selection, the task grid is cleared but SVClientId keeps its
        /// last value.
        /// </summary>
        private void BindTaskDataGrid()
        {
			SVClient myClient = (SVClient)this.dgClients.SelectedItem;
            if (myClient != null)
            {
                dgTasks.ItemsSource = _allWorkRoleTasks.Where(x => x.ScheduleViewerClientId == myClient.ScheduleViewerClientId);
                ((App)Application.Current).User.SVClientId = myClient.ScheduleViewerClientId;
                ((App)Application.Current).User.SVClientName = myClient.CompanyName;
                ((App)Application.Current).MainPage.UpdateCompanyName();
            }
            else
            {
                dgTasks.ItemsSource = null;
            }

            // Funding sources are requested in both cases, for whatever SVClientId is current.
            ReportingServiceClient client =
            ((App)Application.Current).GetReportServiceClient();
            client.GetBrokerageFundingSourcesCompleted += new EventHandler<GetBrokerageFundingSourcesCompletedEventArgs>(getBrokerageFundingSourceProxy_GetBrokerageFundingSourcesCompleted);
            client.GetBrokerageFundingSourcesAsync(((App)Application.Current).User.SVClientId);
        }

        void getBrokerageFundingSourceProxy_GetBrokerageFundingSourcesCompleted(object sender, GetBrokerageFundingSourcesCompletedEventArgs e)
        {
            // Each funding source gets a change handler before binding, so ticking one in the grid
            // saves it.
            foreach (var bfs in e.Result)
            {
                bfs.PropertyChanged += new PropertyChangedEventHandler(brokerageFundingSource_PropertyChanged);
            }
            dgBrokerageFundingSource.ItemsSource = e.Result;
        }

        void brokerageFundingSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Selected, in any case, is sent to the service. Other property
            // changes are ignored.
            if (e.PropertyName.ToUpper().Equals("SELECTED"))
            {
                var bfs = (BrokerageFundingSource)sender;
                ReportingServiceClient client =
                ((App)Application.Current).GetReportServiceClient();
                client.SetBrokerageFundingSourceCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(updateBrokerageFundingSourceProxy_SetBrokerageFundingSourceCompleted);
                // Sends the source id and its new Selected value for the current client. The
                // completion handler below is empty, so the outcome is not checked.
                client.SetBrokerageFundingSourceAsync(((App)Application.Current).User.SVClientId, bfs.FundingSouceId, bfs.Selected);
            }
        }

        void updateBrokerageFundingSourceProxy_SetBrokerageFundingSourceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }


        #endregion

        private void btnAddNewMDCPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            // A new phone number starts with Guid.Empty as its id and empty text fields, typed as
            // the MDC numbers this grid lists.
            PhoneNumberChildWindow newPhoneNumberWindow = new PhoneNumberChildWindow() { DataContext = new PhoneNumber() { Comment = string.Empty, ID = Guid.Empty, Number = string.Empty, PhoneNumberType = PhoneNumberType.MDC_XREF_NUMBERS } };
            newPhoneNumberWindow.Closed += new EventHandler(phoneNumberWindow_Closed);
            newPhoneNumberWindow.ShowDialog();
        }
    }
}
