/*
 * Code-behind for a dialog that edits the NEmployee held in DataContext. On load it turns the
 * employee's comma-separated ExcludeLinks into flags on the application-link grid and the
 * permission tree. It then fills the vehicle, funding source, payee and trip-other grids through a
 * chain of asynchronous service calls, each completion handler starting the next. Checkbox choices
 * live in selection wrapper lists bound to the grids, and the Closing handler copies them back
 * onto the employee only when DialogResult is true, rebuilding ExcludeLinks as it does. Other
 * handlers upload a photo, choose a signature, restrict location names and map the employee to
 * other clients' funding sources for API access.
 */
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using BitMiracle.LibJpeg;

namespace CymeVel.PopupWindows
{
	public partial class EmployeeWindow
	{
		#region Other Variables
		/// <summary>
		/// Set while a common-location lookup is waiting for the service. KeyUp then sends no new
		/// request, and KeyDown flips the key's Handled flag.
		/// </summary>
		bool _bLookingForCommonAddresses;
		/// <summary>
		/// Text sent with the pending location lookup; cleared to empty when the results arrive.
		/// </summary>
		string _strLookingForCommonAddressHint;
		/// <summary>
		/// Signature references returned by the report service. This stays null until a fetch
		/// returns at least one entry, so tab changes keep fetching until then.
		/// </summary>
		List<string> _sigImages;
		/// <summary>
		/// Position in _sigImages of the signature on show; the next button wraps it back to zero.
		/// </summary>
		int _curSigIndex;
		/// <summary>
		/// Filled from the authorization details. It decides whether the driver checkbox is enabled
		/// and whether the old driver passcode panel is shown.
		/// </summary>
		bool _isDesktopUser;
		/// <summary>
		/// Restricted location names bound to dataGridLocs. Seeded from the employee on load and
		/// copied back to RestrictToLocationNames on an accepted close.
		/// </summary>
		ObservableCollection<string> _locationSelect = new ObservableCollection<string>();
		/// <summary>
		/// Source of the permission tree; its sVTabItems are read from and written into
		/// ExcludeLinks.
		/// </summary>
		AllTabItems _allTabItems = new AllTabItems();
		/// <summary>
		/// When true, PermissionValue_PropertyChanged returns at once and does not cascade view or
		/// edit flags to child tabs.
		/// </summary>
		private bool _ignorePermissionChange;
		/// <summary>
		/// Raised while a client's funding source list is built and marked from the saved mapping.
		/// This stops FsSelect_PropertyChanged from re-deriving the client's Selected flag
		/// mid-build.
		/// </summary>
		private bool _ignorePropChangeOnFSAPI;
		/// <summary>
		/// True when the service reports the employee as a CentralAuthUser. Together with
		/// _IdentityUser it forces email validation on OK and hides the validate block.
		/// </summary>
		bool _hasJwtAuth;
		bool _IdentityUser;
		/// <summary>
		/// Ensures the driver-only warning for a new employee is shown at most once per window.
		/// </summary>
		bool _driverMessageShown;
		/// <summary>
		/// Latest API client mappings for this employee, loaded when the API Mapping tab opens and
		/// replaced by each save result.
		/// </summary>
		ObservableCollection<APIUserClientMap> _currentUserAPIMap;
		#endregion
		#region Init
		/// <summary>
		/// The tree binding and permission subscriptions run before the design-mode check, so the
		/// designer still shows the tree. Service-dependent setup and event wiring run only at run
		/// time. The vehicle group picker is visible only when the application has at least one
		/// vehicle group.
		/// </summary>
		public EmployeeWindow()
		{
			InitializeComponent();
			treeViewPermissions.ItemsSource = _allTabItems.sVTabItems;
			InitPermissions(_allTabItems.sVTabItems);
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			stackPanelCboVehicleGroupSelect.Visibility = ((App)Application.Current).VehicleGroups.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
			InitVehicGroupDropDown();
			Loaded += EmployeeWindow_Loaded;
			Closing += EmployeeWindow_Closing;
			Closed += EmployeeWindow_Closed;
		}
		#region Permission Tree Init
		/// <summary>
		/// Subscribes the cascade handler to every tab recursively. It only descends into children
		/// of tabs whose ViewState is Intermediate or Full, so children under other states are not
		/// subscribed.
		/// </summary>
		private void InitPermissions(List<SVTabItem> sVTabItems)
		{
			if (sVTabItems == null || sVTabItems.Count == 0)
			{
				return;
			}

			foreach (var item in sVTabItems)
			{
				item.PropertyChanged += PermissionValue_PropertyChanged;
				if (item.ViewState == SVTabItem.VisibilityState.Intermediate || item.ViewState == SVTabItem.VisibilityState.Full)
				{
					InitPermissions(item.ChildLinks);
				}
			}
		}
		/// <summary>
		/// Keeps view and edit flags consistent when a subscribed tab changes. IsEditable is
		/// nullable, and null means the tab has no edit permission, so it is left alone. Changes
		/// written to children raise their own PropertyChanged, and subscribed children pass the
		/// cascade further down. Example: unchecking view on a parent with two editable children
		/// sets the parent's IsEditable false, then each child's IsViewable and IsEditable false.
		/// </summary>
		private void PermissionValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_ignorePermissionChange)
			{
				return;
			}
			SVTabItem item = sender as SVTabItem;
			if (item.ViewState == SVTabItem.VisibilityState.Intermediate || item.ViewState == SVTabItem.VisibilityState.Full)
			{
				// Losing view rights also removes edit rights, unless the tab has no edit flag at
				// all.
				if (e.PropertyName.Equals("IsViewable") && !item.IsViewable && item.IsEditable != null)
				{
					item.IsEditable = item.IsViewable;
				}
				// Granting edit rights implies view rights; clearing edit leaves view as it was.
				if (e.PropertyName.Equals("IsEditable") && item.IsEditable != null && item.IsEditable == true)
				{
					item.IsViewable = (bool)item.IsEditable;
				}
				if (item.ChildLinks != null && item.ChildLinks.Count > 0)
				{
					foreach (SVTabItem childItem in item.ChildLinks)
					{
						if (e.PropertyName.Equals("IsViewable"))
						{
							// Children copy the parent's view flag in both directions, and lose
							// edit rights when they lose view rights.
							childItem.IsViewable = item.IsViewable;
							if (!childItem.IsViewable && childItem.IsEditable != null)
							{
								childItem.IsEditable = false;
							}
						}
						if (e.PropertyName.Equals("IsEditable"))
						{
							// Children without an edit flag are skipped. The others copy the
							// parent's edit flag, and a true value also makes them viewable.
							if (childItem.IsEditable != null)
							{
								childItem.IsEditable = item.IsEditable;
								if (childItem.IsEditable == true)
								{
									childItem.IsViewable = true;
								}
							}
						}
					}
				}
			}

		}
		#endregion
		#region Vehicle Group DropDown
		/// <summary>
		/// Wraps each vehicle group in a selectable item and listens for its changes, so checking
		/// groups in the multi-select combo drives vehicle selection.
		/// </summary>
		private void InitVehicGroupDropDown()
		{
			ObservableCollection<VehicleGroupSelect> vehGroupSelectList = new ObservableCollection<VehicleGroupSelect>();
			foreach (VehicleGroup vehicleGroup in ((App)Application.Current).VehicleGroupsForDropDown)
			{
				VehicleGroupSelect select = new VehicleGroupSelect { VehicleGroup = vehicleGroup };
				select.PropertyChanged += myVGSelect_PropertyChanged;
				vehGroupSelectList.Add(select);
			}
			cboVehicGroup.ItemsSource = vehGroupSelectList;
		}
		/// <summary>
		/// Recomputes vehicle selection from all checked groups at once. Example: with groups A and
		/// B checked, every vehicle in A or B is selected and every other vehicle, ungrouped ones
		/// included, is cleared. It depends on dataGridVehicles already holding the list built in
		/// getVehicleProxy_GetVehiclesCompleted.
		/// </summary>
		private void myVGSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// first set all false 
			foreach (var item in (List<VehicleSelect>)dataGridVehicles.ItemsSource)
			{
				item.Selected = false;
			}
			var vehicSelections = (ObservableCollection<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
			List<Guid> selectedVehicleGroups = vehicSelections.Where(x => x.Selected).Select(x => x.VehicleGroup.VehicleGroupId).ToList();
			foreach (VehicleSelect vehicSel in ((List<VehicleSelect>)dataGridVehicles.ItemsSource).Where(x => x.Vehicle.VehicleGroupId != null && selectedVehicleGroups.Contains((Guid)x.Vehicle.VehicleGroupId)).ToList())
			{
				vehicSel.Selected = true;
			}
		}
		#endregion
		private void EmployeeWindow_Closed(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Runs only when the dialog was accepted. Setting e.Cancel keeps the window open so the
		/// user can supply a missing first name, last name or username.
		/// </summary>
		private void EmployeeWindow_Closing(object sender, CancelEventArgs e)
		{
			if (DialogResult == true)
			{
				NEmployee emp = (NEmployee)DataContext;
				if (string.IsNullOrEmpty(emp.FirstName))
				{
					MessageBox.Show("A First Name is required.");
					e.Cancel = true;
					return;
				}
				if (string.IsNullOrEmpty(emp.LastName))
				{
					MessageBox.Show("A Last Name is required.");
					e.Cancel = true;
					return;
				}
				if (string.IsNullOrEmpty(emp.Email))
				{
					MessageBox.Show("A Username (Email) is required.");
					e.Cancel = true;
					return;
				}
				// The casts expect all four grids to have been filled by the asynchronous load
				// chain started in EmployeeWindow_Loaded.
				var fundingSelect = (List<FundingSourceSelect>)dataGridFundingSource.ItemsSource;
				var payeeSelect = (List<FundingSourceSelect>)dataGridPayee.ItemsSource;
				var vehicSelect = (List<VehicleSelect>)dataGridVehicles.ItemsSource;
				var otherSelect = (List<TripOtherSelect>)dataGridOther.ItemsSource;
				// Each id list is rebuilt from scratch from the checked rows, so unchecked rows
				// drop out of the saved employee.
				emp.FundingSourceIds = new List<int>();
				if (fundingSelect.Where(x => x.Selected).Count() > 0)
				{
					foreach (int id in fundingSelect.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId))
					{
						emp.FundingSourceIds.Add(id);
					}
				}
				emp.PayeeIds = new List<int>();
				if (payeeSelect.Where(x => x.Selected).Count() > 0)
				{
					foreach (int id in payeeSelect.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId))
					{
						emp.PayeeIds.Add(id);
					}
				}
				emp.VehicleIds = new List<int>();
				if (vehicSelect.Where(x => x.Selected).Count() > 0)
				{
					foreach (int id in vehicSelect.Where(x => x.Selected).Select(x => x.Vehicle.VehicleId))
					{
						emp.VehicleIds.Add(id);
					}
				}
				emp.RestrictToTripOther = new List<TripOther>();
				if (otherSelect.Where(x => x.Selected).Count() > 0)
				{
					foreach (TripOther to in otherSelect.Where(x => x.Selected).Select(x => x.TripOther).ToList())
					{
						// New TripOther instances carrying only HexColor, ImportMatch, RowId and
						// Value are stored; the other fields of the grid's objects are not copied.
						emp.RestrictToTripOther.Add(new TripOther() { HexColor = to.HexColor, ImportMatch = to.ImportMatch, RowId = to.RowId, Value = to.Value });
					}
				}
				emp.RestrictToLocationNames = new List<string>();
				foreach (string name in _locationSelect)
				{
					emp.RestrictToLocationNames.Add(name);
				}
				// A new employee, identified by EmployeeId 0, gets a fixed password value;
				// existing employees keep theirs.
				if (emp.EmployeeId == 0)
				{
					emp.Password = "deprecated";

				}
				// ExcludeLinks is cleared before rebuilding so earlier entries do not pile up.
				// Excluded application links come first, then SetPermissions appends tab entries.
				// Example: with links Reports and Billing excluded, ExcludeLinks becomes
				// "Reports,Billing".
				emp.ExcludeLinks = string.Empty;
				// need to set exclude links from application links.
				foreach (ApplicationLink al in ((App)Application.Current).ApplicationLinks)
				{
					if (al.Exclude)
					{
						emp.ExcludeLinks += emp.ExcludeLinks.Length > 0 ? "," : string.Empty;
						emp.ExcludeLinks += al.LinkName;
					}
				}
				SetPermissions(_allTabItems.sVTabItems, emp);
			}
		}
		/// <summary>
		/// Encodes the permission tree into ExcludeLinks, visiting every tab and its children
		/// whatever their ViewState. A tab that is not viewable adds its title, unless an entry
		/// already equals it case-insensitively. A tab whose IsEditable is false adds "*" plus its
		/// title. Example: a tab Trips that is neither viewable nor editable turns "Reports" into
		/// "Reports,Trips,*Trips".
		/// </summary>
		private void SetPermissions(List<SVTabItem> tabs, NEmployee emp)
		{
			if (tabs == null || tabs.Count == 0)
			{
				return;
			}

			foreach (var item in tabs)
			{
				// Each comma-separated entry is compared whole and case-insensitively, so only a
				// title that is itself an existing entry is treated as already listed.
				if (!item.IsViewable && !emp.ExcludeLinks.Split(',').Any(x => String.Equals(x, item.Title, StringComparison.InvariantCultureIgnoreCase)))
				{
					emp.ExcludeLinks += emp.ExcludeLinks.Length > 0 ? "," : string.Empty;
					emp.ExcludeLinks += item.Title;
				}
				if (item.IsEditable != null && item.IsEditable == false)
				{
					string strEditable = "*" + item.Title;
					emp.ExcludeLinks += emp.ExcludeLinks.Length > 0 ? "," : string.Empty;
					emp.ExcludeLinks += strEditable;
				}
				SetPermissions(item.ChildLinks, emp);
			}

		}
		#endregion

		#region Actions
		/// <summary>
		/// Sets up the form from the employee and starts the asynchronous loads. The load chain
		/// begins with the vehicle request and runs through funding sources and trip-other items.
		/// The wait cursor is restored only when the trip-other results arrive.
		/// </summary>
		private void EmployeeWindow_Loaded(object sender, RoutedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			// do not collapse this!
			tabItemSignature.Visibility = emp.EmployeeId == 0 ? Visibility.Collapsed : Visibility.Visible;
			textBlockSigTitle.Text = string.IsNullOrEmpty(emp.SignatureImageURL) ? "No Signature" : "Current Signature";
			tbApiMapUserName.Text = emp.Email;
			// check if time keeping tab is allowed for this client
			var collResult = ((App)Application.Current).Settings.Where(x => x.Type == "AllowTimeKeeping").Single();
			bool allowTimek;
			bool.TryParse(collResult.Value, out allowTimek);
			checkBoxAllowDriverTimeKeeping.Visibility = allowTimek ? Visibility.Visible : Visibility.Collapsed;
			checkBoxZenDriveEnabled.Visibility = ((App)Application.Current).ClientData.ZenDriveEnabled ? Visibility.Visible : Visibility.Collapsed;
			// The username can only be typed for a new employee. The datagrid reset button is
			// shown only for an existing one.
			textBoxUserName.IsEnabled = emp.EmployeeId == 0;
			btnResetDataGrids.Visibility = emp.EmployeeId == 0 ? Visibility.Collapsed : Visibility.Visible;
			char[] delimiter = { ',' };
			// Example: "Reports,*Trips" splits into "Reports" and "*Trips".
			string[] tabsToClose = emp.ExcludeLinks.Split(delimiter);
			foreach (ApplicationLink al in ((App)Application.Current).ApplicationLinks)
			{
				// Each application link is excluded only when some entry equals its name ignoring
				// case, so "*Trips" does not exclude a link named Trips.
				al.Exclude = tabsToClose.Where(x => x.ToLower() == al.LinkName.ToLower()).Count() > 0;
				if (al.Exclude)
				{
					// remove the permission tab if excluded on the main app.
					var tabItemToRemove = _allTabItems.sVTabItems.Where(t => String.Equals(t.Title, al.LinkName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
					_allTabItems.sVTabItems.Remove(tabItemToRemove);
				}
			}
			dgExcludeLinks.ItemsSource = new ListCollectionView(((App)Application.Current).ApplicationLinks);
			addrControl.DataContext = emp.HomeAddress;
			Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
			svClient.GetVehiclesCompleted += getVehicleProxy_GetVehiclesCompleted;
			svClient.GetVehiclesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
			Cursor = Cursors.Wait;
			textRealEmail.Text = string.Empty;
			if (emp.RestrictToLocationNames != null)
			{
				foreach (string name in emp.RestrictToLocationNames)
				{
					_locationSelect.Add(name);
				}
			}
			dataGridLocs.ItemsSource = _locationSelect;

			// Authorization details exist only for saved employees, so a new employee keeps the
			// default flags and never shows the validate block.
			if (emp.EmployeeId != 0)
			{
				svClient.GetEmployeeAuthorizationDetailsCompleted += SvServiceProxy_GetEmployeeAuthorizationDetailsCompleted;
				svClient.GetEmployeeAuthorizationDetailsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp.EmployeeId);
			}
			if (!string.IsNullOrEmpty(emp.SignatureImageURL))
			{
				DrawDriverSig();
			}
			// Runs after the excluded tabs are removed, so only tabs still in the tree get their
			// flags from the split entries.
			DisplayTabsByPermissions(tabsToClose, _allTabItems.sVTabItems);
			// time zone
			ReadOnlyCollection<TimeZoneInfo> results = TimeZoneInfo.GetSystemTimeZones();
			cboTimeZone.ItemsSource = results;
			if (!string.IsNullOrEmpty(emp.TimeZoneId))
			{
				// A stored TimeZoneId that matches no system time zone leaves the combo
				// unselected.
				var tzId = results.Where(x => x.Id == emp.TimeZoneId).FirstOrDefault();
				if (tzId != null)
				{
					cboTimeZone.SelectedItem = tzId;
				}
			}
		}
		/// <summary>
		/// Stores the account flags that later decide email validation in OKButton_Click and which
		/// login panels are shown. A transport error or a service error message stops processing
		/// after showing it.
		/// </summary>
		private void SvServiceProxy_GetEmployeeAuthorizationDetailsCompleted(object sender, GetEmployeeAuthorizationDetailsCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
				return;
			}
			if (!string.IsNullOrEmpty(e.Result.ErrorMessage))
			{
				MessageBox.Show(e.Result.ErrorMessage);
				return;
			}
			NEmployee emp = (NEmployee)DataContext;
			emp.ValidEmail = e.Result.Email;
			_isDesktopUser = e.Result.HasDesktopRole;
			_hasJwtAuth = e.Result.CentralAuthUser;
			_IdentityUser = e.Result.IdentityUser;
			cbIsDriver.IsEnabled = _isDesktopUser;
			
			if (!_isDesktopUser)
			{
				cbIsDriver.IsEnabled = false;
			}
			// The validate block appears only when the employee uses neither central
			// authentication nor identity login. The old passcode panel also needs a saved
			// employee without the desktop role.
			if (!_hasJwtAuth && !_IdentityUser)
			{
				// we need a valid email on the employee record, unless GalbeVan authenticates the user (non-JWT)
				validateBlock.Visibility = Visibility.Visible;
				if (emp.EmployeeId > 0 && !_isDesktopUser)
				{
					stackOldDriverPasscode.Visibility = Visibility.Visible;
				}
			}
		}
		/// <summary>
		/// Displays tabs according to permissions
		/// </summary>
		/// <param name="links"></param>
		/// <param name="sVTabItems"></param>
		private void DisplayTabsByPermissions(string[] links, List<SVTabItem> sVTabItems)
		{
			if (sVTabItems == null || sVTabItems.Count == 0)
			{
				return;
			}
			foreach (var item in sVTabItems)
			{
				if (links.Any(s => String.Equals(s, item.Title, StringComparison.InvariantCultureIgnoreCase)))
				{
					item.IsViewable = false;
				}
				if (links.Any(s => s.StartsWith("*") && String.Equals(s.Substring(1), item.Title, StringComparison.InvariantCultureIgnoreCase)))
				{
					item.IsEditable = false;
				}
				DisplayTabsByPermissions(links, item.ChildLinks);
			}
		}
		/// <summary>
		/// Marks each returned vehicle as selected when its id is in the employee's VehicleIds. It
		/// then starts the funding source load, the next link of the chain.
		/// </summary>
		private void getVehicleProxy_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
		{
			List<VehicleSelect> vList = new List<VehicleSelect>();
			NEmployee emp = (NEmployee)DataContext;
			foreach (Vehicle v in e.Result)
			{
				bool select = false;
				if (emp.VehicleIds != null)
				{
					select = (from x in emp.VehicleIds where x.Equals(v.VehicleId) select x).Count() > 0;
				}
				vList.Add(new VehicleSelect { Selected = select, Vehicle = v });
			}
			dataGridVehicles.ItemsSource = vList;
			BindFundingSourceDataGrid();
		}
		/// <summary>
		/// Called by the vehicle completion handler and by both inactive checkbox handlers, so each
		/// toggle reloads funding sources and payees and then trip-other items.
		/// </summary>
		private void BindFundingSourceDataGrid()
		{
			Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
			svClient.GetFundingSourcesCompleted += getFundingSourceProxy_GetFundingSourcesCompleted;
			svClient.GetFundingSourcesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}
		/// <summary>
		/// One result feeds two grids. Items named "[BRK]" are excluded from both, inactive items
		/// appear only when the checkbox is checked, and IsPayee decides the grid. Checks are
		/// recomputed from the employee's saved FundingSourceIds and PayeeIds, so unsaved checks in
		/// these grids are lost when the list reloads.
		/// </summary>
		private void getFundingSourceProxy_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			List<FundingSourceSelect> fsList = new List<FundingSourceSelect>();
			foreach (FundingSource fundingSource in e.Result.Where(fundingSource => (checkBoxShowInactiveFundingSource.IsChecked == true || !fundingSource.Inactive)
				&& (fundingSource.Name.Equals("[BRK]") == false && fundingSource.IsPayee == false)).ToList())
			{
				bool select = false;
				if (emp.FundingSourceIds != null)
				{
					select = (from x in emp.FundingSourceIds where x.Equals(fundingSource.FundingSourceId) select x).Count() > 0;
				}
				fsList.Add(new FundingSourceSelect { Selected = select, FundingSource = fundingSource });
			}
			dataGridFundingSource.ItemsSource = fsList;
			//payees
			var payeeList = new List<FundingSourceSelect>();
			foreach (FundingSource payee in e.Result.Where(fundingSource => (checkBoxShowInactiveFundingSource.IsChecked == true || !fundingSource.Inactive)
				&& (fundingSource.Name.Equals("[BRK]") == false && fundingSource.IsPayee == true)).ToList())
			{
				bool select = false;
				if (emp.PayeeIds != null)
				{
					select = (from x in emp.PayeeIds where x.Equals(payee.FundingSourceId) select x).Count() > 0;
				}
				payeeList.Add(new FundingSourceSelect { Selected = select, FundingSource = payee });
			}
			dataGridPayee.ItemsSource = payeeList;
			//trip other
			Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
			svClient.GetTripOtherCompleted += getTripOtherProxy_GetTripOtherCompleted;
			svClient.GetTripOtherAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
		}
		/// <summary>
		/// Only category 0 items are offered, and an item is checked when the employee's saved
		/// restrictions contain its RowId. This is the last link of the load chain, so the cursor
		/// returns to normal here.
		/// </summary>
		private void getTripOtherProxy_GetTripOtherCompleted(object sender, GetTripOtherCompletedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			List<TripOtherSelect> FilterAttributeList = new List<TripOtherSelect>();
			foreach (TripOther tripOther in e.Result.Where(x => x.Category == 0).ToList())
			{
				bool select = false;
				if ((emp.RestrictToTripOther != null) && (emp.RestrictToTripOther.Count > 0))
				{
					select = (from x in emp.RestrictToTripOther where x.RowId == tripOther.RowId select x).Count() > 0;
				}
				FilterAttributeList.Add(new TripOtherSelect { Selected = select, TripOther = tripOther });
			}
			dataGridOther.ItemsSource = FilterAttributeList;
			Cursor = Cursors.Arrow;
		}
		#endregion
		#region Buttons
		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			Regex emailReg = new Regex(@"[^@]+@[^\.]+\..+");
			NEmployee emp = (NEmployee)DataContext;
			bool isEmailError = false;
			if (emp.EmployeeId == 0)
			{
				if (!emailReg.IsMatch(emp.ValidEmail ?? ""))
				{
					isEmailError = true;
				}
			}
			if (_hasJwtAuth || _IdentityUser)
			{
				if (!emailReg.IsMatch(emp.ValidEmail ?? ""))
				{
					isEmailError = true;
				}
			}
			bool usernameError = string.IsNullOrEmpty(emp.Email);
			SetErrorFields(isEmailError, usernameError);
			if (!isEmailError)
			{
				DialogResult = true;
			}
		}
		/// <summary>
		/// Thick borders and visible texts mark the failing fields. Passing false hides an error
		/// left from an earlier attempt.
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
		/// <summary>
		/// Paired with Window_Loaded, which tints the other windows while this one is open.
		/// </summary>
		private void ChildWindow_Closed(object sender, EventArgs e)
		{
			WindowAnimationTool.UntintWindows();
		}

		/// <summary>
		/// Single-selection version of group filtering. No selected item, or a group whose id is
		/// Guid.Empty, selects every vehicle. Otherwise only vehicles in that group are selected
		/// and all others are cleared.
		/// </summary>
		private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// first set all false 
			foreach (var item in (List<VehicleSelect>)dataGridVehicles.ItemsSource)
			{
				item.Selected = false;
			}
			var selectedGroupSelect = cboVehicGroup.SelectedItem as VehicleGroupSelect;
			VehicleGroup selectedGroup = selectedGroupSelect == null ? null : selectedGroupSelect.VehicleGroup;
			foreach (VehicleSelect vehicSel in ((List<VehicleSelect>)dataGridVehicles.ItemsSource).Where(x => selectedGroup == null || selectedGroup.VehicleGroupId.Equals(Guid.Empty) || x.Vehicle.VehicleGroupId != null && x.Vehicle.VehicleGroupId.Value.Equals(selectedGroup.VehicleGroupId)).ToList())
			{
				vehicSel.Selected = true;
			}
		}
		/// <summary>
		/// Asks for confirmation, then deletes the employee's saved column definitions on the
		/// report service. The completion handler restores the cursor.
		/// </summary>
		private void btnResetDataGrids_Click(object sender, RoutedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			if (MessageBox.Show("Are you SURE you want to reset the Datagrid definitions for " + emp.FirstName + " " + emp.LastName + ".", "Reset Datagrid Settings", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				ReportingServiceClient repClient = ((App)Application.Current).GetReportServiceClient();
				repClient.DeleteColDefsForEmployeeCompleted += resetDataGridDefProxy_DeleteColDefsForEmployeeCompleted;
				repClient.DeleteColDefsForEmployeeAsync(((App)Application.Current).User.SVClientId, emp.EmployeeId);
				Cursor = Cursors.Wait;
			}
		}
		private void resetDataGridDefProxy_DeleteColDefsForEmployeeCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Cursor = Cursors.Arrow;
			MessageBox.Show("Datagrid settings reset to defaults.");
		}
		/// <summary>
		/// Decodes the chosen file with JpegImage and re-encodes it as JPEG, then as base64. A
		/// saved employee uploads the image immediately. A new employee keeps it in
		/// ImageBase64String and sees a local preview. Cancelling the dialog leaves tbImageLoading
		/// visible.
		/// </summary>
		private void buttonUploadEmployeePic_Click(object sender, RoutedEventArgs e)
		{
			tbImageLoading.Visibility = Visibility.Visible;
			Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
			ofd.Multiselect = false;
			ofd.Filter = "All files (*.*)|*.*|PNG Images (*.png)|*.png";
			bool? show = ofd.ShowDialog();
			if (show.HasValue)
			{
				// convert to string
				if (show == true)
				{
					FileInfo fi = new FileInfo(ofd.FileName);
					JpegImage jpg = new JpegImage(fi.OpenRead());
					MemoryStream stream = new MemoryStream();
					jpg.WriteJpeg(stream);
					string strJpeg = Convert.ToBase64String(stream.ToArray());

					// if we are editing an existing employee, we can upload right away
					if (((NEmployee)DataContext).EmployeeId > 0)
					{
						ReportingServiceClient repClient = ((App)Application.Current).GetReportServiceClient();
						repClient.SaveEmployeeImageCompleted += saveImageProxy_SaveEmployeeImageCompleted;
						repClient.SaveEmployeeImageAsync(((App)Application.Current).User.SVClientId, ((NEmployee)DataContext).EmployeeId, strJpeg);
					}
					else
					{
						// if this employee was just created (i.e. no ID yet), upload after created
						// image url is returned when employee is made.
						((NEmployee)DataContext).ImageBase64String = strJpeg;
						BitmapImage bi = new BitmapImage();
						// WriteJpeg leaves the stream at its end, so it is rewound before the
						// bitmap reads it. OnLoad makes the bitmap read the whole stream during
						// EndInit.
						stream.Position = 0;
						bi.BeginInit();
						bi.CacheOption = BitmapCacheOption.OnLoad;
						bi.StreamSource = stream;
						bi.EndInit();
						imageEmployee.Source = bi;
						tbImageLoading.Visibility = Visibility.Collapsed;
					}
				}
			}
		}
		#endregion
		#region Proxy
		/// <summary>
		/// The service returns one string: an error message when Result is false, or the stored
		/// image URL when true. On success the URL is saved on the employee and then read through
		/// WebClient.
		/// </summary>
		void saveImageProxy_SaveEmployeeImageCompleted(object sender, SaveEmployeeImageCompletedEventArgs e)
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
				WebClient client = new WebClient();
				client.OpenReadCompleted += myClient_OpenReadCompleted;
				client.OpenReadAsync(new Uri(e.errorMessageOrImageUrl));
			}
		}
		void myClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
		}
		#endregion

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			WindowAnimationTool.TintWindows();
		}

		/// <summary>
		/// While a lookup is in flight, each key press flips the event's Handled flag.
		/// </summary>
		private void autoCommonLocLookup_KeyDown(object sender, KeyEventArgs e)
		{
			if (_bLookingForCommonAddresses)
			{
				e.Handled = !e.Handled;
			}
		}
		/// <summary>
		/// A lookup starts only for text of at least three characters and not on arrow keys, which
		/// move through the suggestions. Only one request may be pending at a time.
		/// </summary>
		private void autoCommonLocLookup_KeyUp(object sender, KeyEventArgs e)
		{
			if (_bLookingForCommonAddresses || autoCommonLocLookup.Text.Length < 3 ||
				e.Key == Key.Up || e.Key == Key.Down || autoCommonLocLookup.Text.Length == 0)
			{
				return;
			}
			_bLookingForCommonAddresses = true;
			_strLookingForCommonAddressHint = autoCommonLocLookup.Text;
			Cursor = Cursors.Wait;
			autoCommonLocLookup.ItemsSource = null;
			var service = ((App)Application.Current).GetSVServiceClient();
			service.GetUniqueAppointmentLocationsWithHintCompleted += client_GetUniqueAppointmentLocationsWithHintCompleted;
			service.GetUniqueAppointmentLocationsWithHintAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, autoCommonLocLookup.Text);
		}
		/// <summary>
		/// Clears the pending flag so typing can trigger the next lookup, then shows the results
		/// and their count.
		/// </summary>
		private void client_GetUniqueAppointmentLocationsWithHintCompleted(object sender, GetUniqueAppointmentLocationsWithHintCompletedEventArgs e)
		{
			_bLookingForCommonAddresses = false;
			_strLookingForCommonAddressHint = string.Empty;
			autoCommonLocLookup.ItemsSource = e.Result;
			tbCommonLocations.Text = "Common Locations (" + e.Result.Count.ToString() + ")";
			Cursor = Cursors.Arrow;
		}

		private void autoCommonLocLookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var addrLoc = (NAddressLocation)autoCommonLocLookup.SelectedItem;
		}

		/// <summary>
		/// Adds the chosen location's name unless an identical, case-sensitive name is already
		/// listed.
		/// </summary>
		private void buttonAddLocName_Click(object sender, RoutedEventArgs e)
		{
			if (autoCommonLocLookup.SelectedItem != null)
			{
				var addrLoc = (NAddressLocation)autoCommonLocLookup.SelectedItem;
				NEmployee emp = (NEmployee)DataContext;
				if (_locationSelect.Where(x => x == addrLoc.LocationName).Count() == 0)
				{
					_locationSelect.Add(addrLoc.LocationName);
				}
			}
		}

		/// <summary>
		/// Removes only the first list entry equal to the selected name.
		/// </summary>
		private void buttonDeleteRestrictLoc_Click(object sender, RoutedEventArgs e)
		{
			if (dataGridLocs.SelectedItem != null)
			{
				var locName = (string)dataGridLocs.SelectedItem;
				NEmployee emp = (NEmployee)DataContext;
				for (int i = 0; i < _locationSelect.Count; i++)
				{
					if (_locationSelect[i] == locName)
					{
						_locationSelect.RemoveAt(i);
						break;
					}
				}
			}
		}

		private void buttonSelectSignature_Click(object sender, RoutedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			var proxy = ((App)Application.Current).GetReportServiceClient();
			proxy.GetEmployeeSignaturesCompleted += getSigClient_GetEmployeeSignaturesCompleted;
			proxy.GetEmployeeSignaturesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp.EmployeeId);
		}
		/// <summary>
		/// A service error message is shown and nothing changes. An empty result also leaves the
		/// current list and index untouched.
		/// </summary>
		private void getSigClient_GetEmployeeSignaturesCompleted(object sender, GetEmployeeSignaturesCompletedEventArgs e)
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
		/// SignatureCreator reports completion through OnSignatureCreated, and the handler puts the
		/// candidate signature into imageSignature.
		/// </summary>
		private void DrawCurSig()
		{
			SignatureCreator sigCreator = new SignatureCreator(_sigImages[_curSigIndex]);
			sigCreator.OnSignatureCreated += sigCreator_OnSignatureCreated;
			sigCreator.CreateSignature();
		}
		/// <summary>
		/// Draws the employee's assigned signature into imageCurSignature, separate from the
		/// candidate being browsed.
		/// </summary>
		private void DrawDriverSig()
		{
			NEmployee emp = (NEmployee)DataContext;
			if (!string.IsNullOrEmpty(emp.SignatureImageURL))
			{
				SignatureCreator sigCreator = new SignatureCreator(emp.SignatureImageURL);
				sigCreator.OnSignatureCreated += driverSigCreator_OnSignatureCreated;
				sigCreator.CreateSignature();
			}
		}
		private void driverSigCreator_OnSignatureCreated(object sender)
		{
			SignatureCreator sigCreator = (SignatureCreator)sender;
			((Image)imageCurSignature).Source = sigCreator.SignatureImage;
		}
		private void sigCreator_OnSignatureCreated(object sender)
		{
			SignatureCreator sigCreator = (SignatureCreator)sender;
			((Image)imageSignature).Source = sigCreator.SignatureImage;
		}

		/// <summary>
		/// Advances through the fetched signatures and wraps around. Example: with three
		/// signatures, index 2 becomes 3, which is past the last index 2, so it resets to 0.
		/// </summary>
		private void buttonNextSig_Click(object sender, RoutedEventArgs e)
		{
			if (_sigImages == null || _sigImages.Count() == 0)
			{
				return;
			}
			// cycle through current signatures
			if (++_curSigIndex > _sigImages.Count() - 1)
			{
				_curSigIndex = 0;
			}
			DrawCurSig();
		}

		private void buttonPrevSig_Click(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// Assigns the signature on show to the employee and redraws the current signature image.
		/// The change is saved only when the dialog is accepted.
		/// </summary>
		private void buttonUseSig_Click(object sender, RoutedEventArgs e)
		{
			if (_sigImages == null || _sigImages.Count() == 0)
			{
				return;
			}
			textBlockSigTitle.Text = "Current Signature";
			((NEmployee)DataContext).SignatureImageURL = _sigImages[_curSigIndex];
			DrawDriverSig();
			MessageBox.Show("Signature has been updated.");
		}

		/// <summary>
		/// Fetches the signature list only while none has been received, so later selection changes
		/// reuse it.
		/// </summary>
		private void tabControlSignature_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_sigImages == null)
			{
				NEmployee emp = (NEmployee)DataContext;
				var proxy = ((App)Application.Current).GetReportServiceClient();
				proxy.GetEmployeeSignaturesCompleted += getSigClient_GetEmployeeSignaturesCompleted;
				proxy.GetEmployeeSignaturesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp.EmployeeId);
			}
		}

		/// <summary>
		/// Checks every funding source row; payees are not affected.
		/// </summary>
		private void btnSelAllFundingSource_Click(object sender, RoutedEventArgs e)
		{
			((List<FundingSourceSelect>)dataGridFundingSource.ItemsSource).ForEach(fundingSourceSel => fundingSourceSel.Selected = true);
		}

		private void checkBoxShowInactiveFundingSource_Checked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceDataGrid();
		}

		private void checkBoxShowInactiveFundingSource_Unchecked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceDataGrid();
		}

		/// <summary>
		/// SelectionChanged bubbles up from nested selectors such as combos and grids, so only
		/// changes raised by the tab control itself are handled. Clients and mappings reload each
		/// time the API Mapping tab is chosen.
		/// </summary>
		private void tcCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.OriginalSource != tcCustomer)
			{
				return;
			}
			if (((TabItem)tcCustomer.SelectedItem).Header.ToString() == "API Mapping")
			{
				Cursor = Cursors.Wait;
				Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
				svClient.GetSVClientsCompleted += GetClientProxy_GetSVClientsCompleted;
				svClient.GetSVClientsAsync(((App)Application.Current).WCFToken);
			}
		}
		/// <summary>
		/// Lists only active clients with a non-empty API key, all unchecked at first. It then asks
		/// for the employee's saved mappings, which set the checks.
		/// </summary>
		private void GetClientProxy_GetSVClientsCompleted(object sender, GetSVClientsCompletedEventArgs e)
		{
			ObservableCollection<SVClientSelect> clientSelItems = new ObservableCollection<SVClientSelect>();
			foreach (SVClient c in e.Result.Where(x => x.Inactive == false && x.APIKey != null && x.APIKey.Length > 0))
			{
				clientSelItems.Add(new SVClientSelect { Selected = false, Client = c });
			}
			tbNumClient.Text = clientSelItems.Count().ToString() + " clients with an API Key";
			NEmployee currentEmployee = (NEmployee)DataContext;
			dgApiMap.ItemsSource = clientSelItems;
			ReportingServiceClient repClient = ((App)Application.Current).GetReportServiceClient();
			repClient.GetUserAPIClientMapCompleted += GetAPIMappingProxy_GetUserAPIClientMapCompleted;
			repClient.GetUserAPIClientMapAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, currentEmployee.EmployeeId);
		}
		private void GetAPIMappingProxy_GetUserAPIClientMapCompleted(object sender, GetUserAPIClientMapCompletedEventArgs e)
		{
			Cursor = Cursors.Arrow;
			_currentUserAPIMap = e.Result;
			UpdateApiMap(_currentUserAPIMap);
			Cursor = Cursors.Arrow;
		}
		/// <summary>
		/// Checks every client that has any mapping. Funding source checks are applied only for the
		/// client selected in the grid, since other clients may not have their FundingSources
		/// loaded yet.
		/// </summary>
		private void UpdateApiMap(ObservableCollection<APIUserClientMap> clientMap)
		{
			var clients = (ObservableCollection<SVClientSelect>)dgApiMap.ItemsSource;
			var selectedClient = (SVClientSelect)dgApiMap.SelectedItem;
			foreach (APIUserClientMap apiMap in clientMap)
			{
				SVClientSelect select = clients.Where(x => x.Client.ScheduleViewerClientId == apiMap.SVClientId).FirstOrDefault();
				if (select != null)
				{
					select.Selected = true;
				}
				if (selectedClient != null && selectedClient.Client.ScheduleViewerClientId == apiMap.SVClientId)
				{
					FundingSourceSelect fsSelect = selectedClient.FundingSources.Where(x => x.FundingSource.FundingSourceId == apiMap.FundingSourceId).FirstOrDefault();
					if (fsSelect != null)
					{
						fsSelect.Selected = true;
					}
				}
			}
		}
		/// <summary>
		/// Builds the full mapping set from checked clients and their checked funding sources. A
		/// checked client whose funding sources were never loaded is rebuilt from the saved map, so
		/// its existing mappings are kept. Example: client X mapped to funding sources 5 and 7 but
		/// never opened yields two entries. A checked client with no checked funding sources adds
		/// nothing. Each entry gets a new RowId.
		/// </summary>
		private void btnSaveAPIMapSelection_Click(object sender, RoutedEventArgs e)
		{
			ObservableCollection<APIUserClientMap> currentMappings = new ObservableCollection<APIUserClientMap>();
			IEnumerable<SVClientSelect> currentClients = ((ObservableCollection<SVClientSelect>)dgApiMap.ItemsSource).Where(x => x.Selected);
			NEmployee emp = (NEmployee)DataContext;
			foreach (var s in currentClients)
			{
				if ((s.FundingSources == null))
				{
					s.FundingSources = new List<FundingSourceSelect>();
					foreach (APIUserClientMap selected in _currentUserAPIMap.Where(x => x.SVClientId == s.Client.ScheduleViewerClientId).ToList())
					{
						s.FundingSources.Add(new FundingSourceSelect { Selected = true, FundingSource = new FundingSource { FundingSourceId = selected.FundingSourceId, Name = selected.FundingSourceName } });
					}
				}
				foreach (FundingSourceSelect selectedFundSource in s.FundingSources.Where(x => x.Selected).ToList())
				{
					currentMappings.Add(new APIUserClientMap
					{
						APIKey = s.Client.APIKey,
						EmployeeId = emp.EmployeeId,
						FundingSourceId = selectedFundSource.FundingSource.FundingSourceId,
						RowId = Guid.NewGuid(),
						SVClientId = s.Client.ScheduleViewerClientId,
						SVClientName = s.Client.CompanyName,
						FundingSourceName = selectedFundSource.FundingSource.Name
					});
				}
			}
			ReportingServiceClient repClient = ((App)Application.Current).GetReportServiceClient();
			repClient.SaveUserAPIClientMapCompleted += SaveAPIMappingProxy_SaveUserAPIClientMapCompleted;
			repClient.SaveUserAPIClientMapAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp.EmployeeId, currentMappings);
			Cursor = Cursors.Wait;
		}

		/// <summary>
		/// The service's returned mappings replace the local copy and refresh the checks.
		/// </summary>
		private void SaveAPIMappingProxy_SaveUserAPIClientMapCompleted(object sender, SaveUserAPIClientMapCompletedEventArgs e)
		{
			_currentUserAPIMap = e.Result;
			UpdateApiMap(_currentUserAPIMap);
			Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Funding sources for a client are loaded once, on first selection, and reused afterwards.
		/// </summary>
		private void dgApiMap_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selectedClient = ((SVClientSelect)dgApiMap.SelectedItem);
			if (selectedClient != null)
			{
				if ((selectedClient.FundingSources == null))
				{
					Cursor = Cursors.Wait;
					Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
					svClient.GetFundingSourcesCompleted += GetFundingSourceProxy_GetFundingSourcesCompleted;
					svClient.GetFundingSourcesAsync(((App)Application.Current).WCFToken, selectedClient.Client.ScheduleViewerClientId);
				}
				else
				{
					dgApiFundingSource.ItemsSource = selectedClient.FundingSources;
				}
			}
		}
		/// <summary>
		/// Builds the selected client's active, non-payee funding sources, without "[BRK]" ones,
		/// and subscribes to each. The suppression flag stays raised while UpdateApiMap applies
		/// saved checks, so those checks do not change the client's Selected flag.
		/// </summary>
		private void GetFundingSourceProxy_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
		{
			var selectedClient = (SVClientSelect)dgApiMap.SelectedItem;
			selectedClient.FundingSources = new List<FundingSourceSelect>();
			_ignorePropChangeOnFSAPI = true;
			foreach (FundingSource f in e.Result.Where(x => !x.Inactive && !x.IsPayee && x.Name != "[BRK]"))
			{
				FundingSourceSelect newFs = new FundingSourceSelect { Selected = false, FundingSource = f };
				newFs.PropertyChanged += FsSelect_PropertyChanged;
				selectedClient.FundingSources.Add(newFs);
			}
			dgApiFundingSource.ItemsSource = selectedClient.FundingSources;
			UpdateApiMap(_currentUserAPIMap);
			Cursor = Cursors.Arrow;
			_ignorePropChangeOnFSAPI = false;
		}
		/// <summary>
		/// A user check or uncheck sets the selected client's Selected flag to whether any of its
		/// funding sources remain checked. Example: unchecking the last one unchecks the client.
		/// Any exception is swallowed.
		/// </summary>
		private void FsSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (_ignorePropChangeOnFSAPI)
				{
					return;
				}
				var selectedClient = (SVClientSelect)dgApiMap.SelectedItem;
				var selectedFundingSources = selectedClient.FundingSources.Where(x => x.Selected).ToList();
				selectedClient.Selected = selectedFundingSources.Count > 0 ? true : false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// The audible alert change reaches the running application only when the edited employee
		/// is the logged-in user.
		/// </summary>
		private void cbAudibleAlert_Checked(object sender, RoutedEventArgs e)
		{
			var emp = (NEmployee)DataContext;
			if (emp != null)
			{
				ChangeCurrentUserAudibleAlert(true, emp.EmployeeId);
			}
		}

		private void cbAudibleAlert_Unchecked(object sender, RoutedEventArgs e)
		{
			var emp = (NEmployee)DataContext;
			if (emp != null)
			{
				ChangeCurrentUserAudibleAlert(false, emp.EmployeeId);
			}
		}
		private void cbSetTabIsEditable(object sender, RoutedEventArgs e)
		{
			SVTabItem item = (sender as CheckBox).DataContext as SVTabItem;
			checkParents(item);
		}
		private void cbSetTabIsViewable(object sender, RoutedEventArgs e)
		{
			SVTabItem item = (sender as CheckBox).DataContext as SVTabItem;
			checkParents(item);
		}
		/// <summary>
		/// Walks up from a changed tab to the root. A viewable child makes its parent viewable, and
		/// an editable child makes its parent editable. ViewState is set to Intermediate before
		/// IsViewable because the cascade handler acts only on Intermediate or Full items. Each
		/// ancestor ends with ViewState Full.
		/// </summary>
		private void checkParents(SVTabItem tab)
		{
			if (tab.ParentTab == null)
			{
				return;
			}
			if (tab.IsViewable)
			{
				tab.ParentTab.ViewState = SVTabItem.VisibilityState.Intermediate;
				tab.ParentTab.IsViewable = true;
			}
			if (tab.IsEditable != null && tab.IsEditable == true)
			{
				tab.ParentTab.IsEditable = true;
			}
			tab.ParentTab.ViewState = SVTabItem.VisibilityState.Full;
			checkParents(tab.ParentTab);
		}
		private void ChangeCurrentUserAudibleAlert(bool value, int employeeId)
		{
			if (((App)Application.Current).User.EmployeeId == employeeId)
			{
				((App)Application.Current).User.AllowAudibleAlert = value;
			}
		}

		/// <summary>
		/// Validates ValidEmail with the same pattern as OK. It then sends the employee, the email
		/// and the current user's email through AddNewEmployeeV3, which updates the employee and
		/// resends the email.
		/// </summary>
		private void SendPasswordResetButton_Click(object sender, RoutedEventArgs e)
		{
			Regex emailReg = new Regex(@"[^@]+@[^\.]+\..+");
			NEmployee emp = (NEmployee)DataContext;
			bool isEmailError = !emailReg.IsMatch(emp.ValidEmail ?? "");
			SetErrorFields(isEmailError, false);

			if (!isEmailError)
			{
				// 'Update employee and resend email.
				Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
				svClient.AddNewEmployeeV3Completed += SvServiceProxy_ResendPasswordVerificationCompleted;
				svClient.AddNewEmployeeV3Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, emp, emp.ValidEmail, ((App)Application.Current).User.Email);
				Cursor = Cursors.Wait;
			}
		}

		/// <summary>
		/// The result's ErrorMessage text is shown as the delivery message when no transport error
		/// occurred.
		/// </summary>
		private void SvServiceProxy_ResendPasswordVerificationCompleted(object sender, AddNewEmployeeV3CompletedEventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, "Error Updating Employee.");
			}
			else
			{
				MessageBox.Show(e.Result.ErrorMessage, "Email Delivered Employee");
			}
		}

		private void BtnHelpVerified_Click(object sender, RoutedEventArgs e)
		{
			MessageBox.Show("The employee's credentials do not meet the new complexity requirements or the employee was added and has not yet verified his or her account through email.", "Employee Verification", MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Warns about driver-only employees when the box is checked on a new employee, once per
		/// window.
		/// </summary>
		private void CbIsDriver_Checked(object sender, RoutedEventArgs e)
		{
			NEmployee emp = (NEmployee)DataContext;
			if (emp != null)
			{
				if (emp.EmployeeId.Equals(0) && !_driverMessageShown)
				{
					MessageBox.Show("Selecting this option will allow you to create a driver only employee. You will not be able to allow desktop access to this employee if this option is selected.", "Driver Only Employee", MessageBoxButton.OK, MessageBoxImage.Information);
					_driverMessageShown = true;
				}
			}
		}

		private void BtnDriverPasscode_Click(object sender, RoutedEventArgs e)
		{
			MessageBox.Show("The driver passcode is the password used to sign in to the old mobile app. Driver passcode is no longer used for the new mobile app due to security concerns and will be removed in the future. Please contact support if you need to change this password.", "Driver Passcode", MessageBoxButton.OK, MessageBoxImage.Warning);
		}

		/// <summary>
		/// Stores the chosen zone's Id on the employee; a cleared selection leaves the stored Id
		/// unchanged.
		/// </summary>
		private void CboTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selection = (TimeZoneInfo)cboTimeZone.SelectedItem;
			if (selection != null)
			{
				((NEmployee)DataContext).TimeZoneId = selection.Id;
			}
		}

		/// <summary>
		/// Clearing the combo leaves TimeZoneId untouched, so it is set to empty here explicitly.
		/// </summary>
		private void BtnTimeZoneClear_Click(object sender, RoutedEventArgs e)
		{
			cboTimeZone.SelectedItem = null;
			((NEmployee)DataContext).TimeZoneId = string.Empty;
		}
	}
}
