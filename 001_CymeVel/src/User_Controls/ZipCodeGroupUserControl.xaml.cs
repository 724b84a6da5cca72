/*
 * Manages named groups of zip codes through a reporting service and shows their zips as labels on
 * a map. When the control loads, it fetches the groups into a grid. Opening the zip tab for a
 * selected group fetches that group's zip info, then the list of all states (only the first time),
 * marks the group's states as selected, and loads every zip in those states into a second grid.
 * UpdateUI redraws the map from that cached zip list, the group's codes and the grid selection,
 * and the add, remove, edit, new and delete actions send the group back to the service before
 * reloading or redrawing. Each service call gets a client from the App with the App's token and
 * client id, shows a wait cursor, and continues in its completed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.ReportService;
using CymeVel.PopupWindows;
using System.Collections.ObjectModel;

using Microsoft.Maps.MapControl.WPF;

using SVModel;

namespace CymeVel.User_Controls
{
    public partial class ZipCodeGroupUserControl
    {
        /// <summary>
        /// Service data is not requested here; it waits for the Loaded event, so the bindings and
        /// the design-mode check see a loaded control.
        /// </summary>
        public ZipCodeGroupUserControl()
        {
            InitializeComponent();
            Loaded += ZipCodeGroupUserControl_Loaded;
        }

        #region properties
        /// <summary>
        /// Distinct state codes of the selected group's zips, set by the GetZipInfo result and read
        /// by SetSelectedStates.
        /// </summary>
        private List<string> _representedStates { get; set; }
        /// <summary>
        /// Every state with a Selected flag, or null until the first GetZipCodeStates reply
        /// arrives; the null check in the GetZipInfo handler means this list is requested only
        /// once.
        /// </summary>
        private ObservableCollection<StateSelect> _allStates;
        /// <summary>
        /// True while SetSelectedStates rewrites every Selected flag, so state_PropertyChanged does
        /// not start one zip query per flag change.
        /// </summary>
        private bool _ignoreStateSelectionChange;
        /// <summary>
        /// Zips of the currently selected states; UpdateUI does nothing while this is still null.
        /// </summary>
        private ObservableCollection<ZipInfo> _zipInfoByState;
        /// <summary>
        /// True while a map click edits the available-zips grid selection, so the grid's
        /// SelectionChanged handler does not redraw the map and move the view.
        /// </summary>
        private bool _ignoreSelectionChange = false;
        #endregion
        private void ZipCodeGroupUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer there is no running App or service client, so loading is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) {
                return;
            }
            BindZipCodeGroups();
        }

        private void BindZipCodeGroups()
        {
            // The wait cursor stays until the completed handler sets it back to the arrow.
            Cursor = Cursors.Wait;
            var getZipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
            getZipCodeGroupProxy.GetZipCodeGroupsCompleted += getZipCodeGroupProxy_GetZipCodeGroupsCompleted;
            getZipCodeGroupProxy.GetZipCodeGroupsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        void getZipCodeGroupProxy_GetZipCodeGroupsCompleted(object sender, GetZipCodeGroupsCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            // The group list is wrapped in a ListCollectionView before it becomes the grid's
            // source.
            dataGridCodeGroups.ItemsSource = new System.Windows.Data.ListCollectionView(e.Result);
        }

        private void dataGridCodeGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void tabControlZipCodeGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles up from selectors inside the tabs,
            // such as the grids and the state combo box; only changes of the tab control itself
            // are handled.
            if (sender != e.OriginalSource) {
                return;
            }
            // The selected group's zips are fetched again each time the zip tab is entered, and
            // only when a group row is selected.
            if (tabControlZipCodeGroups.SelectedItem == tabItemZipCodes && (ZipCodeGroup)dataGridCodeGroups.SelectedItem != null) {
                BindSelectedGroup();
            }
        }

        private void BindSelectedGroup()
        {
            ZipCodeGroup selGroup = (ZipCodeGroup)dataGridCodeGroups.SelectedItem;
            textBlockZipCodeGroupName.Text = selGroup.Name;
            ReportingServiceClient getStateProxy = ((App)Application.Current).GetReportServiceClient();
            // The group's codes are copied into an ObservableCollection, which is the type the
            // GetZipInfo call takes.
            ObservableCollection<string> zipCodeList = new ObservableCollection<string>();
            foreach (string zipCode in selGroup.ZipCodeList) {
                zipCodeList.Add(zipCode);
            }
            getStateProxy.GetZipInfoCompleted += getZipInfoProxy_GetZipInfoCompleted;
            getStateProxy.GetZipInfoAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, zipCodeList);
            Cursor = Cursors.Wait;
        }

        void getZipInfoProxy_GetZipInfoCompleted(object sender, GetZipInfoCompletedEventArgs e)
        {
            // Three zips whose states are A, A and B give the list [A, B].
            _representedStates = e.Result.Select(x => x.State).Distinct().ToList();
            Cursor = Cursors.Arrow;
            //  Get all state abbreviations
            if (_allStates == null) {
                ReportingServiceClient getStateProxy = ((App)Application.Current).GetReportServiceClient();
                getStateProxy.GetZipCodeStatesCompleted += getAllStateProxy_GetZipCodeStatesCompleted;
                getStateProxy.GetZipCodeStatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
                Cursor = Cursors.Wait;
                return;
            }
            SetSelectedStates();
        }

        private void SetSelectedStates()
        {
            // The flag is raised before the reset loop and lowered only after the last flag is
            // set, so all of these changes cause no queries.
            _ignoreStateSelectionChange = true;
            foreach (StateSelect state in _allStates) {
                state.Selected = false;
            }
            foreach (string selState in _representedStates) {
                StateSelect state = _allStates.Where(x => x.State == selState).FirstOrDefault();
                if (state != null) {
                    state.Selected = true;
                    // The combo box selection moves to the state only when the group spans exactly
                    // one state; with several states it is left as it was.
                    if (_representedStates.Count == 1) {
                        cboAllStates.SelectedItem = state;
                    }
                }
            }
            _ignoreStateSelectionChange = false;
            // One query for all selected states is made once the flags are final.
            GetSelectedStatesZipInfo();
        }

        private void getAllStateProxy_GetZipCodeStatesCompleted(object sender, GetZipCodeStatesCompletedEventArgs e)
        {
            _allStates = e.Result;
            foreach (StateSelect state in _allStates) {
                // Any property change on a state, not just Selected, leads to
                // state_PropertyChanged and a new zip query, unless the ignore flag is up.
                state.PropertyChanged += state_PropertyChanged;
            }
            cboAllStates.ItemsSource = _allStates;
            Cursor = Cursors.Arrow;
            SetSelectedStates();
        }

        private void state_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ignoreStateSelectionChange) {
                return;
            }
            // Each change sends the full list of currently selected states, not only the changed
            // one.
            GetSelectedStatesZipInfo();
        }

        private void GetSelectedStatesZipInfo()
        {
            // Collects the codes of all states whose Selected flag is true; the list is empty when
            // no state is selected.
            ObservableCollection<string> stateList = CollectionUtils.ToObservableCollection(_allStates.Where(x => x.Selected == true).Select(x => x.State));
            ReportingServiceClient getSelectedStatesProxy = ((App)Application.Current).GetReportServiceClient();
            getSelectedStatesProxy.GetZipInfoByStateCompleted += getSelectedStateZipInfo_GetZipInfoByStateCompleted;
            getSelectedStatesProxy.GetZipInfoByStateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, stateList);
            Cursor = Cursors.Wait;
        }

        private void getSelectedStateZipInfo_GetZipInfoByStateCompleted(object sender, GetZipInfoByStateCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            this.dataGridAvailableZips.ItemsSource = new System.Windows.Data.ListCollectionView(e.Result);
            // The grid and the cache used by UpdateUI come from the same result list, so the grid
            // items and the map loop see the same ZipInfo objects.
            _zipInfoByState = e.Result;
            // UpdateUI with its default moveMap true fits the map to the newly loaded zips.
            UpdateUI();
        }

        /// <summary>
        /// Builds a two-row map label with the zip code on top and the city below, both using
        /// foreColor, on a bkColor background at the given opacity. The label carries the ZipInfo
        /// as DataContext so the click handler can toggle it in the grid. UpdateUI passes the
        /// category color as bkColor and white as foreColor.
        /// </summary>
        private Border CreateZipMapLabel(ZipInfo zipInfo, System.Windows.Media.Color bkColor, System.Windows.Media.Color foreColor, double opacity)
        {
            Border border = new Border() { Background = new System.Windows.Media.SolidColorBrush(bkColor), Opacity = opacity };
            Grid grid = new Grid();
            grid.Margin = new Thickness(1.5);
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            TextBlock zipTextBlock = new TextBlock();
            zipTextBlock.FontSize = 8;
            zipTextBlock.Text = zipInfo.ZipCode;
            zipTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(foreColor);
            zipTextBlock.SetValue(Grid.RowProperty, 0);
            zipTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            zipTextBlock.DataContext = zipInfo;
            grid.Children.Add(zipTextBlock);

            TextBlock cityStateTextBlock = new TextBlock();
            cityStateTextBlock.DataContext = zipInfo;
            cityStateTextBlock.FontSize = 8;
            cityStateTextBlock.Text = zipInfo.City;
            cityStateTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(foreColor);
            cityStateTextBlock.SetValue(Grid.RowProperty, 1);
            cityStateTextBlock.HorizontalAlignment = HorizontalAlignment.Center;            
            grid.Children.Add(cityStateTextBlock);
            border.Child = grid;
            border.MouseEnter += border_MouseEnter;
            border.MouseLeave += border_MouseLeave;
            border.MouseLeftButtonDown += border_MouseLeftButtonDown;
            border.DataContext = zipInfo;
            return border;
        }

        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The flag stops the grid's SelectionChanged handler from redrawing with a map move
            // while this handler edits the selection.
            _ignoreSelectionChange = true;
            ZipInfo selZip = (ZipInfo)((Border)sender).DataContext;
            // A click toggles the zip: if the same ZipInfo object is already selected it is
            // removed, otherwise it is added. The match is by reference, which works because
            // labels and grid rows share the cached objects.
            for (int i = 0; i < dataGridAvailableZips.SelectedItems.Count; i++){
                if ((ZipInfo)dataGridAvailableZips.SelectedItems[i] == selZip){
                    dataGridAvailableZips.SelectedItems.RemoveAt(i);
                    // The flag is cleared on both exit paths; moveMap false keeps the current view
                    // while the labels are redrawn.
                    UpdateUI(false);
                    _ignoreSelectionChange = false;
                    return;
                }
            }
            dataGridAvailableZips.SelectedItems.Add(selZip);
            UpdateUI(false);
            _ignoreSelectionChange = false;
        }

        private void border_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void border_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonAddNewZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            // An empty RowId marks the group as new, and zipWindow_Closed uses it to pick the save
            // path that reloads the whole group list.
            ZipCodeGroup zipGroupNew = new ZipCodeGroup() { Description = string.Empty, Name = string.Empty, RowId = Guid.Empty, ZipCodeList = new List<string>() };
            ZipCodeGroupChildWindow zipWindow = new ZipCodeGroupChildWindow();
            // Saving happens in the Closed handler, after the dialog reports its result.
            zipWindow.Closed += zipWindow_Closed;
            zipWindow.DataContext = zipGroupNew;
            zipWindow.ShowDialog();
        }

        private void dataGridAvailableZips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes bubbling from inner elements and those made by map clicks,
            // which redraw on their own.
            if (sender != e.OriginalSource || _ignoreSelectionChange) {
                return;
            }
            UpdateUI();
        }

        /// <summary>
        /// Redraws every label and picks a color per cached zip: black if in the group, red if in
        /// the group and selected in the grid, blue if selected but not in the group, green for all
        /// others only when the display-all box is checked. For example, with group [12345], grid
        /// selection {12345, 23456} and the box unchecked, 12345 is red and enables Remove, 23456
        /// is blue and enables Add, nothing else is drawn, and the view fits those two points.
        /// </summary>
        private void UpdateUI(bool moveMap = true)
        {
            bool addZipsAvailable = false;
            bool removeZipsAvailable = false;
            // Returns while no zips have been loaded for any state yet.
            if (_zipInfoByState == null) {
                return;
            }
            ZipCodeGroup selGroup = (ZipCodeGroup)dataGridCodeGroups.SelectedItem;
            List<Location> zipLocs = new List<Location>();
            //  Overwrite map with zip overlays
            this.mapZips.MapLayerLocs.Children.Clear();
            List<ZipInfo> selectedZipsAvail = new List<ZipInfo>();
            // The grid selection is copied into a list so it can be queried with LINQ inside the
            // loop.
            foreach (ZipInfo zi in dataGridAvailableZips.SelectedItems) {
                selectedZipsAvail.Add(zi);
            }
            foreach (ZipInfo zipInfo in _zipInfoByState) {
                System.Windows.Media.Color foreColor = System.Windows.Media.Colors.Transparent;
                bool displayed = false;
                if (selGroup.ZipCodeList.Where(x => x == zipInfo.ZipCode).Count() > 0) {
                    // Zips found in the group get Selected set to true, which the add handler
                    // later reads to skip them.
                    zipInfo.Selected = true;
                    bool isSelected = selectedZipsAvail.Where(x => x.ZipCode == zipInfo.ZipCode).Count() > 0;
                    if (isSelected) {
                        removeZipsAvailable = true;
                    }
                    foreColor = isSelected ? System.Windows.Media.Colors.Red : System.Windows.Media.Colors.Black;
                    displayed = true;
                } else if (selectedZipsAvail.Where(x => x.ZipCode == zipInfo.ZipCode).Count() > 0) {
                    foreColor = System.Windows.Media.Colors.Blue;
                    displayed = true;
                    addZipsAvailable = true;
                } else if (checkBoxDisplayAllZips.IsChecked == true) {
                    // Green labels are drawn but not added to zipLocs, so they do not affect the
                    // map fit.
                    foreColor = System.Windows.Media.Colors.Green;
                    displayed = false;
                }
                // Transparent means the zip matched no case and gets no label.
                if (foreColor != System.Windows.Media.Colors.Transparent) {
                    Location newLoc = new Location(zipInfo.Latitude, zipInfo.Longitude);
                    //  Only include displayed outline zip centroid locations
                    if (displayed) {
                        zipLocs.Add(newLoc);
                    }
                    // The category color becomes the label background, with white text at about
                    // two-thirds opacity.
                    Border border = CreateZipMapLabel(zipInfo, foreColor, System.Windows.Media.Colors.White, 0.666);
                    this.mapZips.MapLayerLocs.AddChild(border, newLoc, PositionOrigin.Center);
                }
            }
            if (moveMap) {
                // Fits the view to the bounding box of the displayed group and selected zips only.
                this.mapZips.SetView(new LocationRect(zipLocs));
            }
            // Add is enabled only if some selected zip is outside the group, and Remove only if
            // some selected zip is inside it.
            this.buttonAddSelectedZipsToGrouop.IsEnabled = addZipsAvailable;
            this.buttonRemoveSelectedFromZipsGrouop.IsEnabled = removeZipsAvailable;
        }

        private void buttonAddSelectedZipsToGrouop_Click(object sender, RoutedEventArgs e)
        {
            ZipCodeGroup selZipGroup = (ZipCodeGroup)dataGridCodeGroups.SelectedItem;
            foreach (ZipInfo selZipInfo in dataGridAvailableZips.SelectedItems) {
                // Zips already marked selected or already in the list are skipped, so the group
                // gets no duplicate codes.
                if (!selZipInfo.Selected && selZipGroup.ZipCodeList.Where(x => x == selZipInfo.ZipCode).Count() == 0) {
                    selZipInfo.Selected = true;
                    selZipGroup.ZipCodeList.Add(selZipInfo.ZipCode);
                }
            }
            ReportingServiceClient udpateZipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
            udpateZipCodeGroupProxy.SaveZipCodeGroupCompleted += updateZipCodeGroupProxy_SaveZipCodeGroupCompleted;
            // The whole group, with its changed list, is sent to the service; the completed
            // handler stores the returned RowId.
            udpateZipCodeGroupProxy.SaveZipCodeGroupAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selZipGroup);
            Cursor = Cursors.Wait;
        }

        void updateZipCodeGroupProxy_SaveZipCodeGroupCompleted(object sender, SaveZipCodeGroupCompletedEventArgs e)
        {
            //  Update selected group row id
            ((ZipCodeGroup)dataGridCodeGroups.SelectedItem).RowId = e.Result;
            Cursor = Cursors.Arrow;
            // The selection is cleared so the buttons reset, and UpdateUI redraws with the saved
            // list and moves the map.
            dataGridAvailableZips.SelectedItems.Clear();
            UpdateUI();
        }

        private void buttonRemoveSelectedFromZipsGrouop_Click(object sender, RoutedEventArgs e)
        {
            List<ZipInfo> selectedZipsAvail = new List<ZipInfo>();
            // Maps each selected zip code to its ZipInfo so the Selected flag can be cleared on
            // removal.
            Dictionary<string, ZipInfo> zipGroupLookup = new Dictionary<string, ZipInfo>();
            foreach (ZipInfo zi in dataGridAvailableZips.SelectedItems) {
                selectedZipsAvail.Add(zi);
                zipGroupLookup.Add(zi.ZipCode, zi);
            }
            ZipCodeGroup selZipGroup = (ZipCodeGroup)dataGridCodeGroups.SelectedItem;
            // Removes in place and steps i back after each removal so the item that moves into
            // slot i is checked too. With [A, B, C] and B and C selected, B is removed at i = 1, i
            // goes back to 1, and C, now at 1, is removed next.
            for (int i = 0; i < selZipGroup.ZipCodeList.Count; i++) {
                string curZip = selZipGroup.ZipCodeList[i];
                if (selectedZipsAvail.Where(x => x.ZipCode == curZip).Count() > 0) {
                    selZipGroup.ZipCodeList.RemoveAt(i);
                    if (zipGroupLookup.ContainsKey(curZip)) {
                        // Clearing Selected lets the add handler put this zip back in the group
                        // later.
                        zipGroupLookup[curZip].Selected = false;
                    }
                    i--;
                }
            }
            ReportingServiceClient udpateZipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
            udpateZipCodeGroupProxy.SaveZipCodeGroupCompleted += updateZipCodeGroupProxy_SaveZipCodeGroupCompleted;
            udpateZipCodeGroupProxy.SaveZipCodeGroupAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selZipGroup);
            Cursor = Cursors.Wait;
        }

        private void SelectZipsInView()
        {
        }

        #region zip code group
        private void checkBoxDisplayAllZips_Checked(object sender, RoutedEventArgs e)
        {
            // Toggling the checkbox only changes which labels show, so the map keeps its view.
            UpdateUI(false);
        }

        private void checkBoxDisplayAllZips_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateUI(false);
        }

        private void btnDeleteZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            // Each group row's button has the group as its DataContext, so delete acts on that row
            // and not on the grid selection.
            ZipCodeGroup selZipGroup = (ZipCodeGroup)((Button)sender).DataContext;
            if (MessageBox.Show("Delete Zip Code Group:" + selZipGroup.Name, "Delete Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
                ReportingServiceClient zipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
                zipCodeGroupProxy.DeleteZipCodeGroupCompleted += deleteZipCodeGroupProxy_DeleteZipCodeGroupCompleted;
                // The service takes the group's RowId as a string.
                zipCodeGroupProxy.DeleteZipCodeGroupAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selZipGroup.RowId.ToString());
                Cursor = Cursors.Wait;
            }
        }

        void deleteZipCodeGroupProxy_DeleteZipCodeGroupCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // After a delete the group list is reloaded from the service.
            BindZipCodeGroups();
        }

        private void btnEditZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            ZipCodeGroup selZipGroup = (ZipCodeGroup)((Button)sender).DataContext;
            ZipCodeGroupChildWindow zipWindow = new ZipCodeGroupChildWindow();
            zipWindow.Closed += zipWindow_Closed;
            // The dialog is given the grid's own group object, so its edits change that object
            // directly.
            zipWindow.DataContext = selZipGroup;
            zipWindow.ShowDialog();
        }

        void zipWindow_Closed(object sender, EventArgs e)
        {
            ZipCodeGroupChildWindow zipWindow = (ZipCodeGroupChildWindow)sender;
            // Nothing is saved unless the dialog closed with a DialogResult of true.
            if (zipWindow.DialogResult == true) {
                ZipCodeGroup selZipGroup = (ZipCodeGroup)zipWindow.DataContext;
                // A new group is saved and the whole list is reloaded so it shows up in the grid;
                // an existing group is saved in place and only redrawn.
                if (selZipGroup.RowId == Guid.Empty) {
                    ReportingServiceClient zipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
                    zipCodeGroupProxy.SaveZipCodeGroupCompleted += saveNewZipCodeGroupProxy_SaveZipCodeGroupCompleted;
                    zipCodeGroupProxy.SaveZipCodeGroupAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selZipGroup);
                    Cursor = Cursors.Wait;
                }else {
                    ReportingServiceClient zipCodeGroupProxy = ((App)Application.Current).GetReportServiceClient();
                    // The lambda keeps the edited group, stores its returned RowId, and redraws
                    // only if that group is still the selected one.
                    zipCodeGroupProxy.SaveZipCodeGroupCompleted += (s, args) => {
                        selZipGroup.RowId = args.Result;
                        Cursor = Cursors.Arrow;
                        if (dataGridCodeGroups.SelectedItem == selZipGroup) {
                            dataGridAvailableZips.SelectedItems.Clear();
                            UpdateUI();
                        }
                    };
                    zipCodeGroupProxy.SaveZipCodeGroupAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selZipGroup);
                    Cursor = Cursors.Wait;
                }

            }
        }

        void saveNewZipCodeGroupProxy_SaveZipCodeGroupCompleted(object sender, SaveZipCodeGroupCompletedEventArgs e)
        {
            //  Uncheck all states so zip is loaded again
            if (_allStates != null) {
                foreach (StateSelect state in _allStates) {
                    state.Selected = false;
                }
            }
            // The list is fetched again so the new group, with its RowId from the service, appears
            // in the grid.
            BindZipCodeGroups();
        }

        #endregion

    }
}
