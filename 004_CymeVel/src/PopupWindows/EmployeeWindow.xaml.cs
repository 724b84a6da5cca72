/*
 * Drives a WPF dialog that edits one NEmployee held in DataContext. On Loaded it fills the form
 * from the employee and settings on the App object, then starts a chain of asynchronous service
 * calls: vehicles, then funding sources and payees, then trip-other values. Users choose vehicles,
 * funding sources, locations, signatures, API client mappings and tab permissions. The permission
 * tree is kept consistent by PropertyChanged handlers going down the tree and checkParents going
 * up. When the dialog closes with DialogResult true, Closing validates the names and username and
 * copies every grid selection back onto the employee, including the comma-separated ExcludeLinks
 * permission string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;
using System.ServiceModel;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.Win32;
using CymeVel.Model;
using SchAlgoLib.Model;
using SVModel;
using BitMiracle.LibJpeg;
using System.Collections.ObjectModel;
using System.Windows.Data;
using SVInfrastructure.SvShared;

namespace CymeVel.PopupWindows
{
    public partial class EmployeeWindow : Window
    {
        /// <summary>
        /// True while a common-location lookup is in flight. KeyUp starts no second query and
        /// KeyDown swallows keys until the completion handler clears it.
        /// </summary>
        private bool _bLookingForCommonAddresses = false;
        /// <summary>
        /// Holds the text sent with the pending location lookup and is reset to empty when the
        /// lookup completes.
        /// </summary>
        private string _strLookingForCommonAddressHint;
        /// <summary>
        /// Location names the employee is restricted to. It is bound to dataGridLocs, filled from
        /// the employee on load and copied back to RestrictToLocationNames when the dialog is
        /// accepted.
        /// </summary>
        private ObservableCollection<string> _locationSelect = new ObservableCollection<string>();
        /// <summary>
        /// Signature strings returned by the report service. It stays null until first fetched,
        /// which tabControlSignature_SelectionChanged uses to load them only once.
        /// </summary>
        private List<string> _sigImages;
        /// <summary>
        /// Index into _sigImages of the signature currently drawn. buttonNextSig_Click wraps it
        /// back to zero.
        /// </summary>
        private int _curSigIndex;
        /// <summary>
        /// Whether the server reports a desktop role for this employee. It is set only by the
        /// authorization-details callback, so it stays false for a new employee.
        /// </summary>
        private bool _isDesktopUser;
        /// <summary>
        /// When true, PermissionValue_PropertyChanged returns at once and no permission change
        /// spreads to other tabs.
        /// </summary>
        private bool _ignorePermissionChange;
        /// <summary>
        /// Set while API funding-source rows are built and marked, so FsSelect_PropertyChanged does
        /// not recompute the client row's Selected flag from half-built data.
        /// </summary>
        private bool _ignorePropChangeOnFSAPI;
        /// <summary>
        /// The permission tree shown in treeViewPermissions. Top-level items for already excluded
        /// application links are removed from it on load.
        /// </summary>
        private AllTabItems _allTabItems = new AllTabItems();
        /// <summary>
        /// Set from CentralAuthUser in the authorization details. With _IdentityUser it decides
        /// whether an existing account counts as validated and may be saved.
        /// </summary>
        private bool _hasJwtAuth;
        private bool _IdentityUser;
        /// <summary>
        /// Makes the driver-only warning in CbIsDriver_Checked appear at most once per window.
        /// </summary>
        private bool _driverMessageShown;
        /// <summary>
        /// True when the FairmaticsSDKKey setting has a value other than empty or "N/A". The
        /// Fairmatics checkbox can be enabled only then.
        /// </summary>
        private bool _fairmaticsEnabled;

        /// <summary>
        /// Binds the permission tree and subscribes its items before the design-mode check, so the
        /// tree is wired in the designer too. Everything that reads the running App is skipped in
        /// design mode.
        /// </summary>
        public EmployeeWindow()
        {
            InitializeComponent();

            treeViewPermissions.ItemsSource = _allTabItems.sVTabItems;
            InitPermissions(_allTabItems.sVTabItems);

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The vehicle group picker is shown only when the application has at least one vehicle
            // group.
            stackPanelCboVehicleGroupSelect.Visibility = ((App)Application.Current).VehicleGroups.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            // The license-state combo displays each entry's State and stores its Abbreviation as
            // SelectedValue, so DriversLicenseState holds the abbreviation.
            StateAndAbbreviationTool stateToolTip = new StateAndAbbreviationTool();
            cboDriverLicenseState.ItemsSource = stateToolTip.StatesAndAbbreviations;
            cboDriverLicenseState.DisplayMemberPath = "State";
            cboDriverLicenseState.SelectedValuePath = "Abbreviation";

            InitVehicGroupDropDown();

            // Loaded starts the data loading and Closing does the final validation and copy-back.
            // Both read DataContext as an NEmployee, so the caller must set it before the window
            // is shown.
            Loaded += new RoutedEventHandler(EmployeeWindow_Loaded);
            Closing += new CancelEventHandler(EmployeeWindow_Closing);
            Closed += new EventHandler(EmployeeWindow_Closed);
        }

        /// <summary>
        /// The user's API client mappings as last returned by the report service. UpdateApiMap and
        /// the save button read it, so it must be loaded before either runs.
        /// </summary>
        private ObservableCollection<APIUserClientMap> _currentUserAPIMap;

        /// <summary>
        /// Subscribes PermissionValue_PropertyChanged on every tab and walks into children only
        /// while the tab's ViewState is Full or the default. A null or empty list ends the
        /// recursion.
        /// </summary>
        private void InitPermissions(List<SVTabItem> sVTabItems)
        {
            if (sVTabItems == null || sVTabItems.Count == 0) return;

            foreach (SVTabItem tabItem in sVTabItems)
            {
                tabItem.PropertyChanged += new PropertyChangedEventHandler(PermissionValue_PropertyChanged);

                if (tabItem.ViewState == SVTabItem.VisibilityState.Full || tabItem.ViewState == default(SVTabItem.VisibilityState)) InitPermissions(tabItem.ChildLinks);
            }
        }

        /// <summary>
        /// Pushes a permission change on one tab onto the tab itself and its direct children.
        /// Clearing IsViewable also clears IsEditable, and setting IsEditable to true also sets
        /// IsViewable. Children copy the parent's new IsViewable or IsEditable. A hidden child
        /// loses editing, and an editable child becomes viewable.
        /// </summary>
        private void PermissionValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ignorePermissionChange == true) return;

            SVTabItem sVTabItem = sender as SVTabItem;

            // Tabs in any other ViewState are skipped. checkParents puts a parent in Intermediate
            // while it updates it, so the parent's change does not flow back down into its other
            // children.
            if (sVTabItem.ViewState == SVTabItem.VisibilityState.Full || sVTabItem.ViewState == default(SVTabItem.VisibilityState))
            {
                if (e.PropertyName.Equals("IsViewable") && !sVTabItem.IsViewable)
                {
                    // IsEditable is a nullable bool, and null means the tab has no edit setting.
                    // Such tabs are left alone.
                    if (sVTabItem.IsEditable != null) sVTabItem.IsEditable = sVTabItem.IsViewable;
                }

                if (e.PropertyName.Equals("IsEditable"))
                {
                    if (sVTabItem.IsEditable != null)
                    {
                        if ((bool)sVTabItem.IsEditable) sVTabItem.IsViewable = (bool)sVTabItem.IsEditable;
                    }
                }

                if (sVTabItem.ChildLinks != null && sVTabItem.ChildLinks.Count > 0)
                {
                    foreach (SVTabItem childTab in sVTabItem.ChildLinks)
                    {
                        // Children always follow the parent here. For example, hiding "Reports"
                        // hides and un-edits each child, whatever its own earlier values were.
                        if (e.PropertyName.Equals("IsViewable"))
                        {
                            childTab.IsViewable = sVTabItem.IsViewable;

                            if (!childTab.IsViewable)
                            {
                                if (childTab.IsEditable != null) childTab.IsEditable = false;
                            }
                        }

                        // Children whose IsEditable is null are skipped, so tabs without an edit
                        // setting never gain one from their parent.
                        if (e.PropertyName.Equals("IsEditable"))
                        {
                            if (childTab.IsEditable != null)
                            {
                                childTab.IsEditable = sVTabItem.IsEditable;

                                if ((bool)childTab.IsEditable) childTab.IsViewable = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each drop-down vehicle group in a VehicleGroupSelect and listens to its
        /// PropertyChanged, so ticking a group reselects the vehicles that belong to it.
        /// </summary>
        private void InitVehicGroupDropDown()
        {
            ObservableCollection<VehicleGroupSelect> myVGList = new ObservableCollection<VehicleGroupSelect>();
            foreach (VehicleGroup vehicGroup in ((App)Application.Current).VehicleGroupsForDropDown)
            {
                VehicleGroupSelect myVGSelect = new VehicleGroupSelect{VehicleGroup = vehicGroup};
                myVGSelect.PropertyChanged += new PropertyChangedEventHandler(myVGSelect_PropertyChanged);

                myVGList.Add(myVGSelect);
            }

            cboVehicGroup.ItemsSource = myVGList;
        }
        /// <summary>
        /// Rebuilds the vehicle selection from all ticked groups. It clears every vehicle first,
        /// then selects vehicles whose VehicleGroupId is in the ticked set. Vehicles with no group
        /// are never selected here. Any property change on a group triggers this.
        /// </summary>
        void myVGSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The vehicle grid must already be filled by the GetVehicles callback, because this
            // cast and loop expect a list.
            List<VehicleSelect> myVehicles = (List<VehicleSelect>)dataGridVehicles.ItemsSource;
            foreach (VehicleSelect vehicle in myVehicles)
            {
                vehicle.Selected = false;
            }

            ObservableCollection<VehicleGroupSelect> myVehicGroupSel = (ObservableCollection<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
            List<Guid> selectedVehicGroups = myVehicGroupSel.Where(x => x.Selected).Select(x => x.VehicleGroup.VehicleGroupId).ToList();

            foreach (VehicleSelect vehicle in myVehicles.Where(x => x.Vehicle.VehicleGroupId.HasValue && selectedVehicGroups.Contains(x.Vehicle.VehicleGroupId.Value)).ToList())
            {
                vehicle.Selected = true;
            }
        }

        private void EmployeeWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever the window closes. Only an accepted dialog (DialogResult true) is
        /// validated and written back. Setting e.Cancel keeps the window open so the user can
        /// correct the field.
        /// </summary>
        private void EmployeeWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult != null)
            {
                if ((bool)DialogResult)
                {
                    NEmployee employee = (NEmployee)DataContext;

                    // The first required field that is missing wins. Its message is shown and
                    // nothing is written to the employee.
                    if (String.IsNullOrEmpty(employee.FirstName))
                    {
                        MessageBox.Show("A First Name is required.");
                        e.Cancel = true;
                        return;
                    }

                    if (String.IsNullOrEmpty(employee.LastName))
                    {
                        MessageBox.Show("A Last Name is required.");
                        e.Cancel = true;
                        return;
                    }

                    if (String.IsNullOrEmpty(employee.Email))
                    {
                        MessageBox.Show("A Username (Email) is required.");
                        e.Cancel = true;
                        return;
                    }

                    // Each grid's ItemsSource is the list built by its async callback. A grid
                    // whose callback has not yet run has a null list, and the matching id list on
                    // the employee ends up empty.
                    List<FundingSourceSelect> fsList;
                    List<FundingSourceSelect> payList;
                    List<VehicleSelect> vehicleList;
                    List<TripOtherSelect> otherList;

                    fsList = (List<FundingSourceSelect>)dataGridFundingSource.ItemsSource;
                    payList = (List<FundingSourceSelect>)dataGridPayee.ItemsSource;
                    vehicleList = (List<VehicleSelect>)dataGridVehicles.ItemsSource;
                    otherList = (List<TripOtherSelect>)dataGridOther.ItemsSource;

                    // Each id list is replaced, not merged, so it holds exactly the rows ticked at
                    // close time.
                    employee.FundingSourceIds = new List<int>();
                    if (fsList != null)
                    {
                        if (fsList.Where(x => x.Selected == true).Count() > 0)
                        {
                            foreach (int fId in fsList.Where(x => x.Selected == true).Select(x => x.FundingSource.FundingSourceId))
                            {
                                employee.FundingSourceIds.Add(fId);
                            }
                        }
                    }

                    employee.PayeeIds = new List<int>();
                    if (payList != null)
                    {
                        if (payList.Where(x => x.Selected == true).Count() > 0)
                        {
                            foreach (int pId in payList.Where(x => x.Selected == true).Select(x => x.FundingSource.FundingSourceId))
                            {
                                employee.PayeeIds.Add(pId);
                            }
                        }
                    }

                    employee.VehicleIds = new List<int>();
                    if (vehicleList != null)
                    {
                        if (vehicleList.Where(x => x.Selected == true).Count() > 0)
                        {
                            foreach (int vId in vehicleList.Where(x => x.Selected == true).Select(x => x.Vehicle.VehicleId))
                            {
                                employee.VehicleIds.Add(vId);
                            }
                        }
                    }

                    // New TripOther objects copy only HexColor, ImportMatch, RowId and Value from
                    // the selected rows. On the next load, rows are matched back by RowId.
                    employee.RestrictToTripOther = new List<TripOther>();
                    if (otherList != null)
                    {
                        if (otherList.Where(x => x.Selected == true).Count() > 0)
                        {
                            foreach (var other in otherList.Where(x => x.Selected == true).Select(x => x.TripOther).ToList())
                            {
                                employee.RestrictToTripOther.Add(new TripOther
                                {
                                    HexColor = other.HexColor,
                                    ImportMatch = other.ImportMatch,
                                    RowId = other.RowId,
                                    Value = other.Value
                                });
                            }
                        }
                    }

                    employee.RestrictToLocationNames = new List<String>();
                    foreach (string s in _locationSelect)
                    {
                        employee.RestrictToLocationNames.Add(s);
                    }

                    // A new employee (EmployeeId 0) is given the fixed Password string shown.
                    // Existing employees keep theirs.
                    if (employee.EmployeeId == 0)
                    {
                        employee.Password = "deprecated";
                    }

                    // ExcludeLinks is rebuilt from scratch as a comma-separated list. Excluded
                    // application links come first, then SetPermissions appends hidden tabs by
                    // title and read-only tabs as "*" plus title. Example:
                    // "Reports,Billing,*Trips".
                    employee.ExcludeLinks = string.Empty;
                    foreach (var link in ((App)(Application.Current)).ApplicationLinks)
                    {
                        if (link.Exclude)
                        {
                            employee.ExcludeLinks += employee.ExcludeLinks.Length > 0 ? "," : string.Empty;
                            employee.ExcludeLinks += link.LinkName;
                        }
                    }

                    SetPermissions(_allTabItems.sVTabItems, employee);
                }
            }
        }

        /// <summary>
        /// Walks the permission tree depth-first and appends entries to emp.ExcludeLinks, which
        /// must not be null. A hidden tab adds its Title, and a tab whose IsEditable is false adds
        /// "*Title". DisplayTabsByPermissions reads the same format back on load.
        /// </summary>
        private void SetPermissions(List<SVTabItem> tabs, NEmployee emp)
        {
            if (tabs == null || tabs.Count == 0) return;

            foreach (SVTabItem tab in tabs)
            {
                // A hidden tab is added only if its title is not already an entry in the string.
                // Each comma-separated entry is compared whole and case-insensitively.
                if (!tab.IsViewable && !emp.ExcludeLinks.Split(',').Any(x => string.Equals(x, tab.Title, StringComparison.InvariantCultureIgnoreCase)))
                {
                    emp.ExcludeLinks += emp.ExcludeLinks.Length > 0 ? "," : string.Empty;
                    emp.ExcludeLinks += tab.Title;
                }

                // Unlike the hidden-tab entry, the starred entry is appended without first looking
                // for an existing one. A tab can be both hidden and read-only, which gives both
                // "Title" and "*Title".
                if (tab.IsEditable == false)
                {
                    string tabTitle = "*" + tab.Title;
                    emp.ExcludeLinks += emp.ExcludeLinks.Length > 0 ? "," : string.Empty;
                    emp.ExcludeLinks += tabTitle;
                }

                SetPermissions(tab.ChildLinks, emp);
            }
        }

        /// <summary>
        /// Loads the form from the employee. The first part sets up visibility from settings. Then
        /// ExcludeLinks is applied to application links and the permission tree. Finally the async
        /// load chain starts: vehicles, then funding sources, then trip others. Authorization
        /// details are fetched for existing employees only.
        /// </summary>
        private void EmployeeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            NEmployee emp = (NEmployee)DataContext;

            tabItemSignature.Visibility = emp.EmployeeId == 0 ? Visibility.Collapsed : Visibility.Visible;
            textBlockSigTitle.Text = string.IsNullOrEmpty(emp.SignatureImageURL) ? "No Signature" : "Current Signature";
            tbApiMapUserName.Text = emp.Email;

            // Single throws unless exactly one AllowTimeKeeping setting exists. A value that
            // bool.TryParse cannot read leaves time keeping off.
            SVServiceReference2.Setting1 setting = (from x in ((App)Application.Current).Settings where x.Type == "AllowTimeKeeping" select x).Single();
            bool allowTimeKeeping = false;
            bool.TryParse(setting.Value, out allowTimeKeeping);

            // SingleOrDefault gives null when the setting is absent, but it still throws if the
            // setting appears twice.
            SVServiceReference2.Setting1 settingFairmatics = ((App)(Application.Current)).Settings.Where(x => x.Type == "FairmaticsSDKKey").SingleOrDefault();

            if (settingFairmatics != null && !String.IsNullOrEmpty(settingFairmatics.Value) && !settingFairmatics.Value.Equals("N/A", StringComparison.InvariantCultureIgnoreCase))
            {
                _fairmaticsEnabled = true;
            }

            // Both the ZenDrive and the Fairmatics checkboxes are shown only for clients with
            // ZenDriveEnabled. The Fairmatics one starts disabled and is enabled only when
            // ZenDrive is ticked and a Fairmatics key is configured.
            checkBoxAllowDriverTimeKeeping.Visibility = allowTimeKeeping ? Visibility.Visible : Visibility.Collapsed;
            checkBoxZenDriveEnabled.Visibility = ((App)(Application.Current)).ClientData.ZenDriveEnabled ? Visibility.Visible : Visibility.Collapsed;
            checkBoxUseFairmaticsSDKKey.Visibility = ((App)(Application.Current)).ClientData.ZenDriveEnabled ? Visibility.Visible : Visibility.Collapsed;

            if (checkBoxUseFairmaticsSDKKey.Visibility == Visibility.Visible)
            {
                checkBoxUseFairmaticsSDKKey.IsEnabled = false;

                if (checkBoxZenDriveEnabled.IsChecked != null)
                {
                    if ((bool)checkBoxZenDriveEnabled.IsChecked && _fairmaticsEnabled)
                    {
                        checkBoxUseFairmaticsSDKKey.IsEnabled = true;

                        if (emp.FairmaticsEnabled) checkBoxUseFairmaticsSDKKey.IsChecked = true;
                    }
                }
            }

            // The username can be typed only for a new employee. For an existing one it is
            // read-only.
            textBoxUserName.IsEnabled = emp.EmployeeId == 0;

            btnResetDataGrids.Visibility = emp.EmployeeId == 0 ? Visibility.Collapsed : Visibility.Visible;

            // Splitting on commas turns "Reports,*Trips" into ["Reports", "*Trips"]. A link is
            // excluded when any piece equals its LinkName ignoring case, so the starred form never
            // excludes a link.
            char[] delimiters = new char[] { ',' };
            string[] exludedLinks = emp.ExcludeLinks.Split(delimiters);

            foreach (var al in ((App)(Application.Current)).ApplicationLinks)
            {
                al.Exclude = exludedLinks.Where(x => x.ToLower() == al.LinkName.ToLower()).Count() > 0;

                if (al.Exclude)
                {
                    // When a matching top-level tab exists, it is removed from the permission
                    // tree, so an excluded link has no permission row to edit. When there is none,
                    // Remove gets null and the list is unchanged.
                    SVTabItem tabItemRemove = _allTabItems.sVTabItems.Where(t => string.Equals(t.Title, al.LinkName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    _allTabItems.sVTabItems.Remove(tabItemRemove);
                }
            }

            dgExcludeLinks.ItemsSource = new ListCollectionView(((App)(Application.Current)).ApplicationLinks);

            addrControl.DataContext = emp.HomeAddress;

            // Starts the load chain. The vehicles callback binds vehicles and then requests
            // funding sources, whose callback requests trip others. The last callback restores the
            // arrow cursor set just below.
            Service1Client getVehicleProxy = ((App)Application.Current).GetSVServiceClient();
            getVehicleProxy.GetVehiclesCompleted += new EventHandler<GetVehiclesCompletedEventArgs>(getVehicleProxy_GetVehiclesCompleted);
            getVehicleProxy.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            Cursor = Cursors.Wait;

            textRealEmail.Text = string.Empty;

            // Locations are copied into the bound collection, so removing or adding locations does
            // not touch the employee until the dialog is accepted.
            if (emp.RestrictToLocationNames != null)
            {
                foreach (string loc in emp.RestrictToLocationNames)
                {
                    _locationSelect.Add(loc);
                }
            }
            dataGridLocs.ItemsSource = _locationSelect;

            // A new employee is made a desktop user by default. For an existing one, the desktop
            // flag and related controls come from the authorization-details callback.
            if (emp.EmployeeId != 0)
            {
                getVehicleProxy.GetEmployeeAuthorizationDetailsCompleted += new EventHandler<GetEmployeeAuthorizationDetailsCompletedEventArgs>(SvServiceProxy_GetEmployeeAuthorizationDetailsCompleted);
                getVehicleProxy.GetEmployeeAuthorizationDetailsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp.EmployeeId);
            }
            else
            {
                emp.IsDesktopUser = true;
                cbIsDesktopUser.IsChecked = true;
            }

            if (!string.IsNullOrEmpty(emp.SignatureImageURL)) DrawDriverSig();

            // Marks tabs hidden or read-only from the same split pieces, walking the whole tree.
            // It runs after the excluded top-level tabs were removed above.
            DisplayTabsByPermissions(exludedLinks, _allTabItems.sVTabItems);

            ReadOnlyCollection<TimeZoneInfo> tzCollection = TimeZoneInfo.GetSystemTimeZones();
            cboTimeZone.ItemsSource = tzCollection;

            // A saved TimeZoneId with no matching system time zone leaves the combo empty and does
            // not change the employee.
            if (!string.IsNullOrEmpty(emp.TimeZoneId))
            {
                TimeZoneInfo currentTimeZone = tzCollection.Where(x => x.Id == emp.TimeZoneId).FirstOrDefault();
                if (currentTimeZone != null)
                {
                    cboTimeZone.SelectedItem = currentTimeZone;
                }
            }

            // An employee without a license state shows the first state in the list. A stored
            // abbreviation is selected through SelectedValuePath.
            if (string.IsNullOrEmpty(emp.DriversLicenseState))
            {
                cboDriverLicenseState.SelectedIndex = 0;
            }
            else
            {
                cboDriverLicenseState.SelectedValue = emp.DriversLicenseState;
            }

        }

        /// <summary>
        /// Applies the server's view of an existing account. A transport error or a service
        /// ErrorMessage is shown, and no control is changed.
        /// </summary>
        void SvServiceProxy_GetEmployeeAuthorizationDetailsCompleted(object sender, GetEmployeeAuthorizationDetailsCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            if (!String.IsNullOrEmpty(e.Result.ErrorMessage))
            {
                MessageBox.Show(e.Result.ErrorMessage);
                return;
            }

            NEmployee employee = (NEmployee)DataContext;

            // ValidEmail is the verified email address, separate from Email, which is the
            // username. OKButton_Click and the password reset check it against the email pattern.
            employee.ValidEmail = e.Result.Email;
            _isDesktopUser = e.Result.HasDesktopRole;
            _hasJwtAuth = e.Result.CentralAuthUser;
            _IdentityUser = e.Result.IdentityUser;


            // The driver checkbox can be changed only for desktop users. A non-desktop account
            // keeps whatever driver setting it has.
            cbIsDriver.IsEnabled = _isDesktopUser;
            cbIsDesktopUser.IsChecked = _isDesktopUser;
            employee.IsDesktopUser = _isDesktopUser;

            if (_isDesktopUser == false)
            {
                cbIsDriver.IsEnabled = false;
            }

            // Neither central auth nor identity means the account has not been validated. The
            // validation block is shown, and OKButton_Click will refuse to save.
            if (_hasJwtAuth == false && _IdentityUser == false)
            {
                validateBlock.Visibility = Visibility.Visible;

                // The old driver passcode section appears only for an existing unvalidated account
                // without a desktop role.
                if (employee.EmployeeId > 0 && (!_isDesktopUser))
                {
                    stackOldDriverPasscode.Visibility = Visibility.Visible;
                }

            }

            // The web admin checkbox is set from the server only when the role is present.
            // Otherwise it keeps its XAML state.
            if (e.Result.HasWebAdminRole)
            {
                checkBoxIsWebAdmin.IsEnabled = true;
                checkBoxIsWebAdmin.IsChecked = true;
            }
        }

        /// <summary>
        /// Recursive reader of the ExcludeLinks format. An exact case-insensitive title match hides
        /// the tab, and "*" plus the title makes it read-only. It only ever sets these flags false
        /// and never turns a permission back on.
        /// </summary>
        private void DisplayTabsByPermissions(string[] links, List<SVTabItem> sVTabItems)
        {
            if (sVTabItems == null || sVTabItems.Count == 0) return;

            foreach (SVTabItem item in sVTabItems)
            {
                if (links.Any(s => string.Equals(s, item.Title, StringComparison.InvariantCultureIgnoreCase)))
                {
                    item.IsViewable = false;
                }

                // For example, "*billing" sets IsEditable false on a tab titled "Billing".
                // "billing" alone would hide it instead.
                if (links.Any(s => (s.StartsWith("*") && string.Equals(s.Substring(1), item.Title, StringComparison.InvariantCultureIgnoreCase))))
                {
                    item.IsEditable = false;
                }

                DisplayTabsByPermissions(links, item.ChildLinks);

            }
        }

        /// <summary>
        /// First step of the load chain. It builds one VehicleSelect per vehicle, ticked when its
        /// id is in employee.VehicleIds, then continues with funding sources.
        /// </summary>
        private void getVehicleProxy_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            List<VehicleSelect> vehicleList = new List<VehicleSelect>();
            NEmployee employee = (NEmployee)DataContext;

            foreach (Vehicle v in e.Result)
            {
                bool vIs_Selected = false;

                if (employee.VehicleIds != null)
                {
                    vIs_Selected = employee.VehicleIds.Where(x => x.Equals(v.VehicleId)).Count() > 0;
                }
                VehicleSelect vs = new VehicleSelect { Selected = vIs_Selected, Vehicle = v };
                vehicleList.Add(vs);
            }

            // The grid gets a plain List. The vehicle-group handlers and Closing cast ItemsSource
            // back to List<VehicleSelect>.
            dataGridVehicles.ItemsSource = vehicleList;

            BindFundingSourceDataGrid();
        }

        /// <summary>
        /// Requests funding sources for the logged-in user's client. The show-inactive checkbox
        /// calls it again, and the callback rebuilds both funding grids from the current filter.
        /// </summary>
        private void BindFundingSourceDataGrid()
        {
            Service1Client getFundingSourceProxy = ((App)Application.Current).GetSVServiceClient();
            getFundingSourceProxy.GetFundingSourcesCompleted += new EventHandler<GetFundingSourcesCompletedEventArgs>(getFundingSourceProxy_GetFundingSourcesCompleted);
            getFundingSourceProxy.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Splits the same result into two grids. Rows with IsPayee false go to funding sources and
        /// rows with IsPayee true go to payees. Rows named "[BRK]" are left out, and inactive rows
        /// appear only when the show-inactive box is ticked. Tick marks come from the employee's
        /// saved id lists.
        /// </summary>
        void getFundingSourceProxy_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            List<FundingSourceSelect> fsList = new List<FundingSourceSelect>();
            // The filter reads the checkbox when the callback runs, so a quick toggle is reflected
            // by whichever response arrives last.
            foreach (FundingSource fs in e.Result.Where(fundingSource => (checkBoxShowInactiveFundingSource.IsChecked.GetValueOrDefault() || fundingSource.Inactive == false) && fundingSource.Name.Equals("[BRK]") == false && fundingSource.IsPayee == false).ToList())
            {
                bool emp_fs_Is_Selected = false;

                if (employee.FundingSourceIds != null)
                {
                    emp_fs_Is_Selected = (employee.FundingSourceIds.Where(x => x.Equals(fs.FundingSourceId)).Count() > 0);
                }
                FundingSourceSelect fSource = new FundingSourceSelect { Selected = emp_fs_Is_Selected, FundingSource = fs };
                fsList.Add(fSource);
            }
            dataGridFundingSource.ItemsSource = fsList;

            // Payees use the same filter with IsPayee true and take their tick marks from
            // employee.PayeeIds.
            List<FundingSourceSelect> payeeList = new List<FundingSourceSelect>();
            foreach (FundingSource payee in e.Result.Where(fundingSource => (checkBoxShowInactiveFundingSource.IsChecked.GetValueOrDefault() || fundingSource.Inactive == false) && fundingSource.Name.Equals("[BRK]") == false && fundingSource.IsPayee == true).ToList())
            {
                bool emp_payee_Is_Selected = false;

                if (employee.PayeeIds != null)
                {
                    emp_payee_Is_Selected = (employee.PayeeIds.Where(x => x.Equals(payee.FundingSourceId)).Count() > 0);
                }
                FundingSourceSelect pSource = new FundingSourceSelect { Selected = emp_payee_Is_Selected, FundingSource = payee };
                payeeList.Add(pSource);
            }
            dataGridPayee.ItemsSource = payeeList;

            // Each funding-source callback, including those started by the show-inactive checkbox,
            // also reloads the trip-other grid.
            Service1Client getTripOtherProxy = ((App)Application.Current).GetSVServiceClient();
            getTripOtherProxy.GetTripOtherCompleted += new EventHandler<GetTripOtherCompletedEventArgs>(getTripOtherProxy_GetTripOtherCompleted);
            getTripOtherProxy.GetTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Last step of the load chain. Only trip-other values with Category 0 are listed, and a
        /// row is ticked when the employee already has a restriction with the same RowId.
        /// </summary>
        void getTripOtherProxy_GetTripOtherCompleted(object sender, GetTripOtherCompletedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            List<TripOtherSelect> otherList = new List<TripOtherSelect>();
            foreach (TripOther tripOther in e.Result.Where(x => x.Category == 0).ToList())
            {
                bool emp_otherList_Is_Selected = false;

                if (employee.RestrictToTripOther != null && employee.RestrictToTripOther.Count > 0)
                {
                    emp_otherList_Is_Selected = employee.RestrictToTripOther.Where(x => x.RowId == tripOther.RowId).Count() > 0;
                }
                TripOtherSelect pSource = new TripOtherSelect { Selected = emp_otherList_Is_Selected, TripOther = tripOther };
                otherList.Add(pSource);
            }
            dataGridOther.ItemsSource = otherList;

            // Restores the cursor set in EmployeeWindow_Loaded once the whole chain has finished.
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs the checks that come before the final Closing validation. It flags a bad
        /// ValidEmail, blocks unvalidated existing accounts, warns when no role is chosen, and
        /// flags a missing or spaced username. Only when both email checks pass does it set
        /// DialogResult true, which closes the window through EmployeeWindow_Closing.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            var emailRegex = new Regex(@"[^@]+@[^\.]+\..+");

            NEmployee employee = (NEmployee)DataContext;

            bool emailMatch = false;
            // emailMatch is true when ValidEmail fails the pattern, which marks it as an error. A
            // new employee is always checked. An existing one is checked only once it has JWT or
            // identity authentication.
            if (employee.EmployeeId == 0)
            {
                if (!emailRegex.IsMatch(employee.ValidEmail ?? ""))
                {
                    emailMatch = true;
                }
            }
            else
            {
                if (_hasJwtAuth || _IdentityUser)
                {
                    if (!emailRegex.IsMatch(employee.ValidEmail ?? ""))
                    {
                        emailMatch = true;
                    }
                }
            }

            // Existing accounts without JWT or identity authentication cannot be saved. The dialog
            // closes with DialogResult false, so Closing writes nothing back.
            if (employee.EmployeeId != 0 && _hasJwtAuth == false && _IdentityUser == false)
            {
                MessageBox.Show("You cannot edit this account until it has been validated by the user.", "Update Not Allowed", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                DialogResult = false;
                return;
            }

            // An employee who is neither a desktop user nor a service tech gets a warning, and the
            // dialog stays open without error flags being updated.
            if (employee.IsDesktopUser == false && employee.IsServiceTech == false)
            {
                MessageBox.Show("This user has no assigned roles and will not be able to login unless they are set as either a desktop user or a driver.", "No Role Assigned", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // A username is bad when it is empty or contains a space. The space message is written
            // only in the second case, and otherwise the error text keeps whatever it already had.
            bool emailIsBad = (string.IsNullOrEmpty(employee.Email) || employee.Email.Contains(' '));

            if (!string.IsNullOrEmpty(employee.Email) && employee.Email.Contains(' '))
            {
                usernameErrorText.Text = "Username cannot contain spaces"; 
            }

            SetErrorFields(emailMatch, emailIsBad);

            if (!emailMatch && !emailIsBad)
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// Shows or hides the email and username error styles together. A 3-pixel border and
        /// visible text mark an error, and a zero border and collapsed text clear it.
        /// </summary>
        private void SetErrorFields(bool emailIsError, bool usernameIsError)
        {
            if (emailIsError)
            {
                emailErrorBorder.BorderThickness = new Thickness(3);
                emailErrorText.Visibility = Visibility.Visible;
            }
            else
            {
                emailErrorBorder.BorderThickness = new Thickness(0);
                emailErrorText.Visibility = Visibility.Collapsed;
            }
            
            if (usernameIsError)
            {
                usernameErrorBorder.BorderThickness = new Thickness(3);
                usernameErrorText.Visibility = Visibility.Visible;
            }
            else
            {
                usernameErrorBorder.BorderThickness = new Thickness(0);
                usernameErrorText.Visibility = Visibility.Collapsed;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<VehicleSelect> myVehicles = (List<VehicleSelect>)dataGridVehicles.ItemsSource;
            foreach (VehicleSelect vehicle in myVehicles)
            {
                vehicle.Selected = false;
            }

            VehicleGroupSelect vehicGroupSel = cboVehicGroup.SelectedItem as VehicleGroupSelect;
            VehicleGroup vehicGroup = vehicGroupSel == null ? null : vehicGroupSel.VehicleGroup;
            // SelectedItem is a VehicleGroupSelect wrapper. A null item or an empty-Guid group
            // selects every vehicle.
            foreach (VehicleSelect vehicle in myVehicles.Where(x => vehicGroup == null || vehicGroup.VehicleGroupId.Equals(Guid.Empty) || (x.Vehicle.VehicleGroupId.HasValue && x.Vehicle.VehicleGroupId.Value.Equals(vehicGroup.VehicleGroupId))).ToList())
            {
                vehicle.Selected = true;
            }
        }

        /// <summary>
        /// After the user confirms, asks the report service to delete this employee's saved column
        /// definitions. The button is hidden for new employees, who have none.
        /// </summary>
        private void btnResetDataGrids_Click(object sender, RoutedEventArgs e)
        {
            NEmployee emp = (NEmployee)DataContext;

            if (MessageBox.Show("Are you SURE you want to reset the Datagrid definitions for " + emp.FirstName + " " + emp.LastName + ".", "Reset Datagrid Settings", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                ReportService.ReportingServiceClient resetDataGridDefProxy = ((App)Application.Current).GetReportServiceClient();

                resetDataGridDefProxy.DeleteColDefsForEmployeeCompleted += new EventHandler<AsyncCompletedEventArgs>(resetDataGridDefProxy_DeleteColDefsForEmployeeCompleted);
                resetDataGridDefProxy.DeleteColDefsForEmployeeAsync(((App)Application.Current).User.SVClientId, emp.EmployeeId);

                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Restores the cursor and reports success. The completion args are not checked, so a
        /// failed delete shows the same message.
        /// </summary>
        void resetDataGridDefProxy_DeleteColDefsForEmployeeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            MessageBox.Show("Datagrid settings reset to defaults.");
        }

        /// <summary>
        /// Reads the chosen file with the JPEG library and writes it out again as JPEG, then
        /// Base64-encodes the bytes. An existing employee's image is sent to the report service
        /// right away. A new employee keeps the Base64 on the model and shows the image directly.
        /// </summary>
        private void buttonUploadEmployeePic_Click(object sender, RoutedEventArgs e)
        {
            tbImageLoading.Visibility = Visibility.Visible;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.Filter = "All files (*.*)|*.*|PNG Images (*.png)|*.png";
            
            // ShowDialog returns a nullable bool. Cancelling gives false and nothing is read, but
            // the loading text stays visible.
            if ((bool)dlg.ShowDialog())
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(dlg.FileName);
                JpegImage img = new JpegImage(fi.OpenRead());

                MemoryStream _image = new MemoryStream();
                img.WriteJpeg(_image);

                string b64 = Convert.ToBase64String(_image.ToArray());

                if (((NEmployee)DataContext).EmployeeId > 0)
                {
                    ReportService.ReportingServiceClient saveImageProxy = ((App)Application.Current).GetReportServiceClient();

                    saveImageProxy.SaveEmployeeImageCompleted += new EventHandler<ReportService.SaveEmployeeImageCompletedEventArgs>(saveImageProxy_SaveEmployeeImageCompleted);
                    saveImageProxy.SaveEmployeeImageAsync(((App)Application.Current).User.SVClientId, ((NEmployee)DataContext).EmployeeId, b64);
                }
                else
                {
                    ((NEmployee)DataContext).ImageBase64String = b64;

                    // The stream was left at its end by WriteJpeg, so it is rewound. OnLoad makes
                    // the BitmapImage read all bytes during EndInit.
                    _image.Position = 0;
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.StreamSource = _image;
                    bi.EndInit();
                    imageEmployee.Source = bi;
                    tbImageLoading.Visibility = Visibility.Collapsed;
                }

            }
        }

        /// <summary>
        /// errorMessageOrImageUrl carries the error text when Result is false and the saved image
        /// URL when it is true. On success the URL is stored on the employee and a download of it
        /// is started.
        /// </summary>
        private void saveImageProxy_SaveEmployeeImageCompleted(object sender, ReportService.SaveEmployeeImageCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            if (!e.Result)
            {
                MessageBox.Show(e.errorMessageOrImageUrl);
                tbImageLoading.Visibility = Visibility.Collapsed;
            }
            else
            {
                ((NEmployee)DataContext).ImageURL = e.errorMessageOrImageUrl;

                System.Net.WebClient downloadClient = new System.Net.WebClient();
                downloadClient.OpenReadCompleted += new System.Net.OpenReadCompletedEventHandler(myClient_OpenReadCompleted);
                downloadClient.OpenReadAsync(new Uri( e.errorMessageOrImageUrl));
            }
        }
        void myClient_OpenReadCompleted(object sender, System.Net.OpenReadCompletedEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        /// <summary>
        /// While a location lookup is pending, this flips e.Handled. A key not yet handled is
        /// swallowed, so typing does not change the hint while results are on the way.
        /// </summary>
        private void autoCommonLocLookup_KeyDown(object sender, KeyEventArgs e)
        {
            if (_bLookingForCommonAddresses)
            {
                e.Handled = !e.Handled;
            }
        }

        /// <summary>
        /// Starts a lookup when no lookup is pending, the text is at least 3 characters long and
        /// the key is not an arrow key. For example, "Ma" sends nothing and "Mai" sends "Mai". The
        /// arrow-key exclusion lets the user move through suggestions without firing new queries.
        /// </summary>
        private void autoCommonLocLookup_KeyUp(object sender, KeyEventArgs e)
        {
            if (_bLookingForCommonAddresses || (autoCommonLocLookup.Text.Length < 3 || e.Key == Key.Up || e.Key == Key.Down || autoCommonLocLookup.Text.Length == 0))
                return;

            _bLookingForCommonAddresses = true;

            _strLookingForCommonAddressHint = autoCommonLocLookup.Text;

            Cursor = Cursors.Wait;
            // The old suggestions are cleared so stale results are not offered while the new query
            // runs.
            autoCommonLocLookup.ItemsSource = null;

            Service1Client locationsProxy = ((App)Application.Current).GetSVServiceClient();
            locationsProxy.GetUniqueAppointmentLocationsWithHintCompleted += new EventHandler<GetUniqueAppointmentLocationsWithHintCompletedEventArgs>(client_GetUniqueAppointmentLocationsWithHintCompleted);
            locationsProxy.GetUniqueAppointmentLocationsWithHintAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, autoCommonLocLookup.Text);
        }

        /// <summary>
        /// Ends the pending lookup. The guard flag is cleared so typing resumes, the suggestions
        /// are bound, and the count is shown in the header text.
        /// </summary>
        void client_GetUniqueAppointmentLocationsWithHintCompleted(object sender, GetUniqueAppointmentLocationsWithHintCompletedEventArgs e)
        {
            _bLookingForCommonAddresses = false;
            _strLookingForCommonAddressHint = string.Empty;

            autoCommonLocLookup.ItemsSource = e.Result;
            tbCommonLocations.Text = ("Common Locations (" + e.Result.Count.ToString() + ")");

            Cursor = Cursors.Arrow;
        }

        private void autoCommonLocLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (autoCommonLocLookup.SelectedItem != null)
            {
                NAddressLocation addrLoc = (NAddressLocation)autoCommonLocLookup.SelectedItem;
            }
        }

        /// <summary>
        /// Adds the selected suggestion's LocationName to the restriction list unless an equal
        /// string is already there, so the list holds no duplicates.
        /// </summary>
        private void buttonAddLocName_Click(object sender, RoutedEventArgs e)
        {
            if (autoCommonLocLookup.SelectedItem != null)
            {
                NAddressLocation addrLoc = (NAddressLocation)autoCommonLocLookup.SelectedItem;
                NEmployee employee = (NEmployee)DataContext;

                if (_locationSelect.Where(x => x == addrLoc.LocationName).Count() == 0)
                {
                    _locationSelect.Add(addrLoc.LocationName);
                }
            }
        }

        /// <summary>
        /// Removes the first entry equal to the selected string. Because additions are
        /// de-duplicated, that is the only one.
        /// </summary>
        private void buttonDeleteRestrictLoc_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridLocs.SelectedItem != null)
            {
                string deleteThis = (string)dataGridLocs.SelectedItem;
                NEmployee employee = (NEmployee)DataContext;

                for (int count = 0; count < _locationSelect.Count; count++)
                {
                    if (_locationSelect[count] == deleteThis)
                    {
                        _locationSelect.RemoveAt(count);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches this employee's available signature images. The callback shows the first one.
        /// </summary>
        private void buttonSelectSignature_Click(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            ReportService.ReportingServiceClient sigProxy = ((App)Application.Current).GetReportServiceClient();
            sigProxy.GetEmployeeSignaturesCompleted += new EventHandler<ReportService.GetEmployeeSignaturesCompletedEventArgs>(getSigClient_GetEmployeeSignaturesCompleted);
            sigProxy.GetEmployeeSignaturesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee.EmployeeId);

        }


        /// <summary>
        /// A non-empty errorMsg is shown and the list is left unchanged. An empty result also
        /// leaves _sigImages unchanged, so a null list stays null and the tab handler will ask
        /// again.
        /// </summary>
        void getSigClient_GetEmployeeSignaturesCompleted(object sender, ReportService.GetEmployeeSignaturesCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.errorMsg))
            {
                MessageBox.Show(e.errorMsg);
                return;
            }

            if (e.Result.Count() > 0)
            {
                _sigImages = e.Result.ToList();
                _curSigIndex = 0;
                DrawCurSig();
            }
        }

        /// <summary>
        /// Renders _sigImages[_curSigIndex] into imageSignature, the browse preview.
        /// SignatureCreator reports through OnSignatureCreated.
        /// </summary>
        private void DrawCurSig()
        {
            SignatureCreator sigCreator = new SignatureCreator(_sigImages[_curSigIndex]);
            sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
            sigCreator.CreateSignature();
        }

        /// <summary>
        /// Renders the employee's chosen SignatureImageURL into imageCurSignature, separate from
        /// the browse preview.
        /// </summary>
        private void DrawDriverSig()
        {
            NEmployee employee = (NEmployee)DataContext;

            if (!string.IsNullOrEmpty(employee.SignatureImageURL))
            {
                SignatureCreator sigCreator = new SignatureCreator(employee.SignatureImageURL);
                sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(driverSigCreator_OnSignatureCreated);
                sigCreator.CreateSignature();
            }
        }
        void driverSigCreator_OnSignatureCreated(object sender)
        {
            SignatureCreator s = (SignatureCreator)sender;
            imageCurSignature.Source = s.SignatureImage;
        }

        void sigCreator_OnSignatureCreated(object sender)
        {
            SignatureCreator s = (SignatureCreator)sender;
            imageSignature.Source = s.SignatureImage;
        }

        /// <summary>
        /// Moves to the next signature and wraps around. With 3 images the index goes 0, 1, 2, then
        /// back to 0.
        /// </summary>
        private void buttonNextSig_Click(object sender, RoutedEventArgs e)
        {
            if (_sigImages == null || _sigImages.Count() == 0) return;

            _curSigIndex++;
            if (_curSigIndex > (_sigImages.Count() - 1)) _curSigIndex = 0;

            DrawCurSig();
        }

        private void buttonPrevSig_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Stores the previewed signature string as the employee's SignatureImageURL and redraws
        /// the current-signature image. It is saved only if the dialog is later accepted.
        /// </summary>
        private void buttonUseSig_Click(object sender, RoutedEventArgs e)
        {
            if (_sigImages == null || _sigImages.Count() == 0) return;

            textBlockSigTitle.Text = "Current Signature";
            ((NEmployee)DataContext).SignatureImageURL = _sigImages[_curSigIndex];

            DrawDriverSig();
            MessageBox.Show("Signature has been updated.");
        }

        /// <summary>
        /// Fetches the signatures the first time this selector changes while none are loaded. A
        /// later change does nothing once _sigImages is set.
        /// </summary>
        private void tabControlSignature_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_sigImages == null)
            {
                NEmployee employee = (NEmployee)DataContext;

                ReportService.ReportingServiceClient sigProxy = ((App)Application.Current).GetReportServiceClient();
                sigProxy.GetEmployeeSignaturesCompleted += new EventHandler<ReportService.GetEmployeeSignaturesCompletedEventArgs>(getSigClient_GetEmployeeSignaturesCompleted);
                sigProxy.GetEmployeeSignaturesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee.EmployeeId);

            }
        }

        /// <summary>
        /// Ticks every row in the funding-source grid, which must already hold the List built by
        /// the funding-source callback.
        /// </summary>
        private void btnSelAllFundingSource_Click(object sender, RoutedEventArgs e)
        {
            ((List<FundingSourceSelect>)dataGridFundingSource.ItemsSource).ForEach(fundingSourceSel => { fundingSourceSel.Selected = true; });
        }

        /// <summary>
        /// Both checkbox states reload from the service, because the inactive filter is applied
        /// when the grids are built.
        /// </summary>
        private void checkBoxShowInactiveFundingSource_Checked(object sender, RoutedEventArgs e)
        {
            BindFundingSourceDataGrid();
        }

        private void checkBoxShowInactiveFundingSource_Unchecked(object sender, RoutedEventArgs e)
        {
            BindFundingSourceDataGrid();
        }

        /// <summary>
        /// SelectionChanged is a routed event, so selections in nested controls bubble up to here.
        /// Checking OriginalSource limits this to real tab switches. Opening the "API Mapping" tab,
        /// matched by header text, loads all clients and then this user's mappings. This happens
        /// each time the tab is opened.
        /// </summary>
        private void tcCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != tcCustomer) return;

            if (((TabItem)tcCustomer.SelectedItem).Header.ToString() == "API Mapping")
            {
                Cursor = Cursors.Wait;
                Service1Client getClientProxy = ((App)Application.Current).GetSVServiceClient();
                getClientProxy.GetSVClientsCompleted += new EventHandler<GetSVClientsCompletedEventArgs>(GetClientProxy_GetSVClientsCompleted);
                getClientProxy.GetSVClientsAsync(((App)Application.Current).WCFToken);
            }
        }

        /// <summary>
        /// Lists only active clients that have a non-empty API key, all unticked, then asks the
        /// report service for this employee's existing mappings so UpdateApiMap can tick them.
        /// </summary>
        void GetClientProxy_GetSVClientsCompleted(object sender, GetSVClientsCompletedEventArgs e)
        {
            ObservableCollection<SVClientSelect> cList = new ObservableCollection<SVClientSelect>();
            foreach (SVClient cl in e.Result.Where(x => !x.Inactive && x.APIKey != null && x.APIKey.Length > 0).ToList())
            {
                cList.Add(new SVClientSelect { Selected = false, Client = cl });
            }

            tbNumClient.Text = cList.Count().ToString() + " clients with an API Key";

            NEmployee employee = (NEmployee)DataContext;
            dgApiMap.ItemsSource = cList;

            ReportService.ReportingServiceClient getAPIMappingProxy = ((App)Application.Current).GetReportServiceClient();
            getAPIMappingProxy.GetUserAPIClientMapCompleted += new EventHandler<ReportService.GetUserAPIClientMapCompletedEventArgs>(GetAPIMappingProxy_GetUserAPIClientMapCompleted);
            getAPIMappingProxy.GetUserAPIClientMapAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee.EmployeeId);
        }

        /// <summary>
        /// Stores the user's mappings and ticks the matching clients. The client list was bound
        /// just before this request, so UpdateApiMap has rows to mark.
        /// </summary>
        void GetAPIMappingProxy_GetUserAPIClientMapCompleted(object sender, ReportService.GetUserAPIClientMapCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            _currentUserAPIMap = e.Result;

            UpdateApiMap(_currentUserAPIMap);

            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Applies mapping rows to the client grid. Each client that appears in the map is ticked.
        /// For the selected client, funding sources with a mapped FundingSourceId are also ticked
        /// when that client's list is loaded. It only sets ticks, never clears them.
        /// </summary>
        private void UpdateApiMap(ObservableCollection<APIUserClientMap> clientMap)
        {
            ObservableCollection<SVClientSelect> clList = (ObservableCollection<SVClientSelect>)dgApiMap.ItemsSource;
            SVClientSelect selCL = (SVClientSelect)dgApiMap.SelectedItem;

            foreach (var apiMap in clientMap)
            {
                //Go through client map and set the client as selected, also sets the selected FundingSources
                SVClientSelect sCLRes = clList.Where(x => x.Client.ScheduleViewerClientId == apiMap.SVClientId).FirstOrDefault();
                if (sCLRes != null)
                    sCLRes.Selected = true;

                // Only the selected row's funding sources are marked, because other clients' lists
                // are loaded lazily in dgApiMap_SelectionChanged. The lazy-load callback calls
                // this again for them.
                if (selCL != null && selCL.Client.ScheduleViewerClientId == apiMap.SVClientId)
                {
                    FundingSourceSelect sFSRes = selCL.FundingSources.Where(x => x.FundingSource.FundingSourceId == apiMap.FundingSourceId).FirstOrDefault();
                    if (sFSRes != null)
                        sFSRes.Selected = true;
                }
            }
        }

        /// <summary>
        /// Builds the full mapping to save: one APIUserClientMap per ticked funding source of each
        /// ticked client, each with a new RowId. The service returns the stored map, which replaces
        /// _currentUserAPIMap.
        /// </summary>
        private void btnSaveAPIMapSelection_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<APIUserClientMap> clientMap = new ObservableCollection<APIUserClientMap>(); //convert selected client to APIUserClientMap for sending to service

            var selectedClients = ((ObservableCollection<SVClientSelect>)dgApiMap.ItemsSource).Where(x => x.Selected);
            NEmployee employee = (NEmployee)DataContext;
            foreach (SVClientSelect s in selectedClients)
            {
                // A client ticked from the saved map whose funding sources were never opened keeps
                // exactly its saved mappings. Each saved row becomes a ticked funding source
                // carrying only its id and name.
                if (s.FundingSources == null)
                {
                    //Funding sources selection object not set yet, set them according to the _currentUserAPIMap
                    s.FundingSources = new List<FundingSourceSelect>();
                    foreach (APIUserClientMap apiM in _currentUserAPIMap.Where(x => x.SVClientId == s.Client.ScheduleViewerClientId).ToList())
                    {
                        s.FundingSources.Add(new FundingSourceSelect { Selected = true, FundingSource = new FundingSource { FundingSourceId = apiM.FundingSourceId, Name = apiM.FundingSourceName } });
                    }
                }

                // A ticked client with no ticked funding sources adds no rows, so it is not mapped
                // after saving.
                foreach (FundingSourceSelect f in s.FundingSources.Where(x => x.Selected).ToList())
                {
                    clientMap.Add(new APIUserClientMap
                    {
                        APIKey = s.Client.APIKey,
                        EmployeeId = employee.EmployeeId,
                        FundingSourceId = f.FundingSource.FundingSourceId,
                        RowId = Guid.NewGuid(),
                        SVClientId = s.Client.ScheduleViewerClientId,
                        SVClientName = s.Client.CompanyName,
                        FundingSourceName = f.FundingSource.Name
                    });
                }
            }

            ReportService.ReportingServiceClient saveAPIMappingProxy = ((App)Application.Current).GetReportServiceClient();
            saveAPIMappingProxy.SaveUserAPIClientMapCompleted += new EventHandler<ReportService.SaveUserAPIClientMapCompletedEventArgs>(SaveAPIMappingProxy_SaveUserAPIClientMapCompleted);
            saveAPIMappingProxy.SaveUserAPIClientMapAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee.EmployeeId, clientMap);

            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Replaces the cached map with the stored one returned by the service and re-applies the
        /// ticks to the grid.
        /// </summary>
        void SaveAPIMappingProxy_SaveUserAPIClientMapCompleted(object sender, ReportService.SaveUserAPIClientMapCompletedEventArgs e)
        {
            _currentUserAPIMap = e.Result;

            UpdateApiMap(_currentUserAPIMap);

            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shows the selected client's funding sources, fetching them the first time that client is
        /// selected. The fetch uses the client's own id, not the logged-in user's client.
        /// </summary>
        private void dgApiMap_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SVClientSelect dgRow = (SVClientSelect)dgApiMap.SelectedItem;

            if (dgRow != null)
            {
                if (dgRow.FundingSources == null)
                {
                    //Get FS from network surpressing a propertychanged event
                    Cursor = Cursors.Wait;

                    Service1Client getFundingSourceProxy = ((App)Application.Current).GetSVServiceClient();
                    getFundingSourceProxy.GetFundingSourcesCompleted += new EventHandler<GetFundingSourcesCompletedEventArgs>(GetFundingSourceProxy_GetFundingSourcesCompleted);
                    getFundingSourceProxy.GetFundingSourcesAsync(((App)Application.Current).WCFToken, dgRow.Client.ScheduleViewerClientId);
                }
                else
                    dgApiFundingSource.ItemsSource = dgRow.FundingSources;
            }
        }

        /// <summary>
        /// Builds the selected client's funding-source list (active, non-payee, not "[BRK]"), all
        /// unticked. Each row is wired to FsSelect_PropertyChanged, and the saved ticks are then
        /// applied. It uses the row selected when the response arrives.
        /// </summary>
        void GetFundingSourceProxy_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            //Called if FS are not yet set and need to be queried
            SVClientSelect dgRow = (SVClientSelect)dgApiMap.SelectedItem;

            dgRow.FundingSources = new List<FundingSourceSelect>();

            // The suppression flag stays on until UpdateApiMap has ticked the saved funding
            // sources. Otherwise each tick would recompute the client's Selected flag during
            // setup.
            _ignorePropChangeOnFSAPI = true;

            foreach (var fs in e.Result.Where(x => !x.Inactive && !x.IsPayee && x.Name != "[BRK]"))
            {
                FundingSourceSelect fsel = new FundingSourceSelect { Selected = false, FundingSource = fs };
                fsel.PropertyChanged += new PropertyChangedEventHandler(FsSelect_PropertyChanged);

                dgRow.FundingSources.Add(fsel);
            }

            dgApiFundingSource.ItemsSource = dgRow.FundingSources;

            UpdateApiMap(_currentUserAPIMap);

            Cursor = Cursors.Arrow;

            _ignorePropChangeOnFSAPI = false;
        }

        /// <summary>
        /// Keeps a client row ticked exactly when at least one of its funding sources is ticked.
        /// Unticking the last one unticks the client, which drops it from the next save. Any
        /// exception here is caught and ignored.
        /// </summary>
        void FsSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (_ignorePropChangeOnFSAPI) return;

                SVClientSelect dgRow = (SVClientSelect)dgApiMap.SelectedItem;
                var selectedFundingSources = dgRow.FundingSources.Where(x => x.Selected).ToList();

                //when no FS is selected disable 
                dgRow.Selected = selectedFundingSources.Count() > 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checking or unchecking the audible alert updates the in-memory logged-in user only when
        /// the edited employee is that user, so the setting takes effect in the current session.
        /// </summary>
        private void cbAudibleAlert_Checked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            if (employee != null)
            {
                ChangeCurrentUserAudibleAlert(true, employee.EmployeeId);
            }
        }

        private void cbAudibleAlert_Unchecked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            if (employee != null)
            {
                ChangeCurrentUserAudibleAlert(false, employee.EmployeeId);
            }
        }

        /// <summary>
        /// After a permission checkbox changes, raises the flags on the tab's ancestors so a child
        /// that is allowed is never under a parent that is not.
        /// </summary>
        private void cbSetTabIsEditable(object sender, RoutedEventArgs e)
        {
            SVTabItem tabDataContext = (sender as CheckBox).DataContext as SVTabItem;
            checkParents(tabDataContext);
        }

        private void cbSetTabIsViewable(object sender, RoutedEventArgs e)
        {
            SVTabItem tabDataContext = (sender as CheckBox).DataContext as SVTabItem;
            checkParents(tabDataContext);
        }

        /// <summary>
        /// Walks up the tree. A viewable tab makes its parent viewable, and an editable tab makes
        /// its parent editable. The recursion ends at a tab with no ParentTab.
        /// </summary>
        private void checkParents(SVTabItem tab)
        {
            if (tab.ParentTab == null) return;

            // The parent is put in Intermediate before IsViewable is set.
            // PermissionValue_PropertyChanged skips non-Full tabs, so the parent's change is not
            // pushed back down onto this tab's siblings.
            if (tab.IsViewable)
            {
                tab.ParentTab.ViewState = SVTabItem.VisibilityState.Intermediate;
                tab.ParentTab.IsViewable = true;
            }

            if (tab.IsEditable == true)
            {
                tab.ParentTab.IsEditable = true;
            }

            // Full is restored so later direct edits of the parent cascade normally again.
            tab.ParentTab.ViewState = SVTabItem.VisibilityState.Full;

            checkParents(tab.ParentTab);
        }

        private void ChangeCurrentUserAudibleAlert(bool value, int employeeId)
        {
            if (((App)(System.Windows.Application.Current)).User.EmployeeId == employeeId)
            {
                ((App)(System.Windows.Application.Current)).User.AllowAudibleAlert = value;
            }
        }

        /// <summary>
        /// Re-sends the verification email through AddNewEmployeeV3, with the employee, its
        /// ValidEmail and the current user's email. Nothing is sent unless ValidEmail passes the
        /// same pattern used in OKButton_Click. The username error flag is cleared as a side
        /// effect.
        /// </summary>
        private void SendPasswordResetButton_Click(object sender, RoutedEventArgs e)
        {
            var emailRegex = new Regex(@"[^@]+@[^\.]+\..+");

            NEmployee employee = (NEmployee)DataContext;

            bool emailMatch = !emailRegex.IsMatch(employee.ValidEmail ?? "");

            SetErrorFields(emailMatch, false);

            if (!emailMatch)
            {
                Service1Client svServiceProxy = ((App)Application.Current).GetSVServiceClient();
                svServiceProxy.AddNewEmployeeV3Completed += new EventHandler<AddNewEmployeeV3CompletedEventArgs>(SvServiceProxy_ResendPasswordVerificationCompleted);
                svServiceProxy.AddNewEmployeeV3Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, employee, employee.ValidEmail, ((App)Application.Current).User.Email);

                Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// A transport error is shown as an error. Otherwise the service's ErrorMessage text is
        /// shown as the delivery message, even when the call succeeded.
        /// </summary>
        void SvServiceProxy_ResendPasswordVerificationCompleted(object sender, AddNewEmployeeV3CompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error Updating Employee.");
                return;
            }

            MessageBox.Show(e.Result.ErrorMessage, "Email Delivered Employee");
        }

        private void BtnHelpVerified_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("The employee's credentials do not meet the new complexity requirements or the employee was added and has not yet verified his or her account through email.", "Employee Verification", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Shown only when creating a new employee with the desktop box unticked.
        /// _driverMessageShown keeps it from appearing again in this window.
        /// </summary>
        private void CbIsDriver_Checked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (cbIsDesktopUser.IsChecked == false && employee != null)
            {
                if (employee.EmployeeId.Equals(0) && !_driverMessageShown)
                {
                    MessageBox.Show("Selecting this option will allow you to create a driver only employee. You will not be able to allow desktop access to this employee if this option is selected unless you also check the desktop user checkbox.", "Driver Only Employee", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    _driverMessageShown = true;
                }
            }
        }

        private void BtnDriverPasscode_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("The driver passcode is the password used to sign in to the old mobile app. Driver passcode is no longer used for the new mobile app due to security concerns and will be removed in the future. Please contact support if you need to change this password.", "Driver Passcode", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Copies the chosen zone's Id to the employee. A null selection, as set by the clear
        /// button, leaves the employee untouched here.
        /// </summary>
        private void CboTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TimeZoneInfo tz = (TimeZoneInfo)cboTimeZone.SelectedItem;
            if (tz != null)
            {
                ((NEmployee)DataContext).TimeZoneId = tz.Id;
            }
        }

        /// <summary>
        /// The combo is cleared first, which the selection handler ignores, and then the employee's
        /// TimeZoneId is set to empty.
        /// </summary>
        private void BtnTimeZoneClear_Click(object sender, RoutedEventArgs e)
        {
            cboTimeZone.SelectedItem = null;
            ((NEmployee)DataContext).TimeZoneId = string.Empty;
        }

        /// <summary>
        /// SelectedValue is the state abbreviation because SelectedValuePath is Abbreviation. A
        /// null selection leaves the employee's value unchanged.
        /// </summary>
        private void cboDriverLicenseState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (cboDriverLicenseState.SelectedValue != null)
            {
                employee.DriversLicenseState = cboDriverLicenseState.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Unless the server already reported a desktop role and the model already has
        /// IsDesktopUser set, this sets IsDesktopUser and enables the driver checkbox. Web admin
        /// becomes available in every case.
        /// </summary>
        private void cbIsDesktopUser_Checked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            if (!_isDesktopUser || !employee.IsDesktopUser)
            {
                employee.IsDesktopUser = true;
                cbIsDriver.IsEnabled = true;
            }

            checkBoxIsWebAdmin.IsEnabled = true;
        }

        /// <summary>
        /// Clearing desktop access also clears and disables web admin. A ticked driver box is
        /// locked, so the user cannot leave the employee with no role through the UI.
        /// </summary>
        private void cbIsDesktopUser_Unchecked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;
            employee.IsDesktopUser = false;

            if (cbIsDriver.IsChecked != null)
            {
                if ((bool)cbIsDriver.IsChecked)
                {
                    cbIsDriver.IsEnabled = false;
                }
            }

            checkBoxIsWebAdmin.IsEnabled = false;
            checkBoxIsWebAdmin.IsChecked = false;
        }

        /// <summary>
        /// The web admin and Fairmatics handlers write the model only when its value differs from
        /// the checkbox state.
        /// </summary>
        private void checkBoxIsWebAdmin_Checked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (!employee.IsWebAdmin)
            {
                employee.IsWebAdmin = true;
            }
        }

        private void checkBoxIsWebAdmin_Unchecked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (employee.IsWebAdmin)
            {
                employee.IsWebAdmin = false;
            }
        }

        private void checkBoxUseFairmaticsSDKKey_Checked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (!employee.FairmaticsEnabled)
            {
                employee.FairmaticsEnabled = true;
            }
        }

        private void checkBoxUseFairmaticsSDKKey_Unchecked(object sender, RoutedEventArgs e)
        {
            NEmployee employee = (NEmployee)DataContext;

            if (employee.FairmaticsEnabled)
            {
                employee.FairmaticsEnabled = false;
            }
        }

        /// <summary>
        /// The Fairmatics option can be chosen only when ZenDrive is on and a Fairmatics key is
        /// configured.
        /// </summary>
        private void checkBoxZenDriveEnabled_Checked(object sender, RoutedEventArgs e)
        {
            if (_fairmaticsEnabled)
            {
                checkBoxUseFairmaticsSDKKey.IsEnabled = true;
            }
        }

        /// <summary>
        /// Turning ZenDrive off unticks Fairmatics first, which goes through its Unchecked handler
        /// and clears employee.FairmaticsEnabled, then disables the box.
        /// </summary>
        private void checkBoxZenDriveEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
            if (checkBoxUseFairmaticsSDKKey.IsChecked != null)
            {
                if ((bool)checkBoxUseFairmaticsSDKKey.IsChecked)
                {
                    checkBoxUseFairmaticsSDKKey.IsChecked = false;
                }
            }

            checkBoxUseFairmaticsSDKKey.IsEnabled = false;
        }
    }
}
