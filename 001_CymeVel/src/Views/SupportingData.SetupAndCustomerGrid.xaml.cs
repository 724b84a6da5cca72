/*
 * Sets up the Supporting Data page and runs its customer search. The constructor reads the user's
 * ExcludeLinks string and splits it into two lists. Entries with a leading asterisk go to the
 * uneditable list with the asterisk removed, and all other entries go to the unviewable list.
 * checkPermissions then hides or locks the matching tabs and controls. The Loaded handler binds
 * drop-downs and violation sets, sets default dates and removes tabs for non-super users.
 * BindCustomerGrid starts an asynchronous service call, and its completion handler filters the
 * result by the user's funding sources and fills dgCustomers. Selecting exactly one row there sets
 * _curCust and binds that customer's trips.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;
using CymeVel.Tools;
using CymeVel.Model;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using ICSharpCode.SharpZipLib.Zip;
using Xceed.Wpf.Toolkit;
using OxyPlot;
using SchAlgoLib.Model;
using SVModel;
using CymeVel.SVServiceReference2;
using System.IO.Pipes;
using CymeVel.Views;
using Microsoft.Win32;

namespace CymeVel.Views
{
	public partial class SupportingData : Page
	{

		#region Local Fields
		/// <summary>
		/// Passed to DataGridColumnManager in the constructor, together with the grids from
		/// GetDataGridList.
		/// </summary>
		private const string GRID_NAME = "SupportingData20111114";
		private bool _wasChargeChange;
		private bool _wasPaidChange;
		/// <summary>
		/// Set true by KeyDown and false by KeyUp for either the left or the right key.
		/// </summary>
		private bool _altDown;
		private bool _ctlDown;
		private int _updateCounter;
		private Customer _curCust;
		/// <summary>
		/// Replaced on every successful customer search, so handlers attached to earlier customers
		/// stay on the old objects.
		/// </summary>
		private ObservableCollection<Customer> _allCustomerList;

		private ObservableCollection<MDCMessage> _allMDCMessagess;
		private ObservableCollection<WorkerRoleTask> _allWorkRoleTasks;
		private ObservableCollection<SVClient> _allClients;
		private Microsoft.Win32.SaveFileDialog _dialog;
		private NCapcityType _lastCapType;
		private List<Vehicle> _vehicleList;
		private bool _IgnoreComboboxSelChange;
		private List<ComboBox> _PreviousComboBoxes;
		private LocalServiceBusTool _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
		private bool _ignoreVehicChange;
		private float prevSpeed;
		/// <summary>
		/// Both arrays are filled in the constructor before checkPermissions reads them.
		/// </summary>
		private string[] _unViewAbleLinks;
		private string[] _unEditableLinks;
		private bool SpaceTypeChangedBack;
		private int? _vehicleId;
		private string _mdcLogin;
		private NSpaceType _nSpaceType;
		#endregion

		public SupportingData()
		{
			InitializeComponent();
			// Stays false when the setting is absent or its value does not parse, which leaves the
			// capacity-detail tab collapsed.
			bool capSpaceTypes = false;
			var enableCapacitySpaceTypes = ((App)Application.Current).Settings.Where(s => s.Type == "EnableCapacitySpaceTypes").FirstOrDefault();
			if (enableCapacitySpaceTypes != null)
			bool.TryParse(enableCapacitySpaceTypes.Value, out capSpaceTypes);
			tabItemPrimitiveCapDetail.Visibility = capSpaceTypes ? Visibility.Visible : Visibility.Collapsed;
			dataGridColumnLogisticareMatch.Visibility = Visibility.Hidden;
			
			_PreviousComboBoxes = new List<ComboBox>();
			_dialog = new Microsoft.Win32.SaveFileDialog();
			// For example, "Customers,*Trips" gives unviewable ["Customers"] and uneditable
			// ["Trips"]. An empty string gives one empty unviewable entry, which matches none of
			// the names compared in checkPermissions.
			_unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e=>!e.StartsWith("*")).ToArray();
			_unEditableLinks = ((App) Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).
				Select(a=>a.Substring(1)).ToArray();
			// Must come after both link arrays are assigned, since it reads them.
			checkPermissions();

			// For brokerage users the tab is relabelled, its add panel is hidden, and grid columns
			// 0 and 2 are hidden.
			if(((App)Application.Current).User.IsBrokerageUser)
			{
				tabItemTripOther.Header = "Providers";
				stackPanelAddTripOther.Visibility = System.Windows.Visibility.Hidden;
				dgTripOther.Columns[0].Visibility = Visibility.Hidden;
				dgTripOther.Columns[2].Visibility = Visibility.Hidden;
			}

			// The credentials grid appears if at least one active funding source has a non-empty
			// Logisticare key.
			if (((App) Application.Current).ActiveFundingSourceList.Any(t => !string.IsNullOrEmpty(t.BrokerageAPIKeys.Logisticare)))
			{
				grdLogCred.Visibility = Visibility.Visible;
			}
			else
			{
				grdLogCred.Visibility = Visibility.Hidden;
			}
			Loaded += SupportingData_Loaded;
			((App)Application.Current).Exit += SupportingData_Exit;
			// The completion handler is subscribed before InitalizeGrids runs, so a completion
			// raised during that call still reaches the handler.
			var dgManager = new DataGridColumnManager(GRID_NAME, GetDataGridList());
			dgManager.OnInitializeComplete += dgManager_OnInitializeComplete;
			dgManager.InitalizeGrids();
		}

		/// <summary>
		/// Every name is compared case-insensitively with the excluded entries. A view exclusion
		/// hides a tab and its content, while an edit exclusion disables inputs or makes grids
		/// read-only. "Vehicles(1)" is a separate key from the top-level "Vehicles".
		/// </summary>
		private void checkPermissions()
		{
			// tabs at head:Supportin data page
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Customers", StringComparison.InvariantCultureIgnoreCase)))
			{
				TabItemCustomers.Visibility = Visibility.Hidden;
				tabControlCust.Visibility = Visibility.Hidden;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Scheduling", StringComparison.InvariantCultureIgnoreCase)))
			{
				ti_Scheduling.Visibility = Visibility.Hidden;
				tabControlRunsVehicles.Visibility = Visibility.Hidden;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Runs", StringComparison.InvariantCultureIgnoreCase)))
			{
				TabItemRuns.Visibility = Visibility.Hidden;
				runUserControl.Visibility = Visibility.Hidden;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Vehicles", StringComparison.InvariantCultureIgnoreCase)))
			{
				tabItemVehicles.Visibility = Visibility.Hidden;
				tabControlVehciles.Visibility = Visibility.Hidden;
			}	if (_unViewAbleLinks.Any(a => string.Equals(a, "Violation Sets", StringComparison.InvariantCultureIgnoreCase)))
			{
				TabItemViolationSets.Visibility = Visibility.Hidden;
				vioControlBatch.Visibility = Visibility.Hidden;
				vioControlForce.Visibility = Visibility.Hidden;
				vioControlSingle.Visibility = Visibility.Hidden;
				}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Locations", StringComparison.InvariantCultureIgnoreCase)))
				{
				TabItemLocations.Visibility = Visibility.Hidden;
				
				}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Other", StringComparison.InvariantCultureIgnoreCase)))
				{
				ti_Other.Visibility = Visibility.Hidden;
				tabControlOther.Visibility = Visibility.Hidden;
				}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Settings", StringComparison.InvariantCultureIgnoreCase)))
				{
				tiSettings.Visibility = Visibility.Hidden;
			
				}
			//tab at head: customers page
			if (_unViewAbleLinks.Any(a => string.Equals(a, "List", StringComparison.InvariantCultureIgnoreCase)))
			{
				tabItemList.Visibility = Visibility.Hidden;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiCustTrips.Visibility = Visibility.Hidden;
				
			}
			// Locking "List" disables the search fields, the filter checkbox, and the merge and
			// search buttons as well as the grid.
			if (_unEditableLinks.Any(a => string.Equals(a, "List", StringComparison.InvariantCultureIgnoreCase)))
			{
				tbFirstName.IsEnabled = false;
				tbLastName.IsEnabled = false;
				tbHomePhone.IsEnabled = false;
				tbPolicy.IsEnabled = false;
				cboFundingSource.IsEnabled = false;
				checkBoxIncludeInactiveCustomers.IsEnabled = false;
				btnCustomerMerge.IsEnabled = false;
				btnSearch.IsEnabled = false;
				dgCustomers.IsReadOnly = true;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Trips", StringComparison.InvariantCultureIgnoreCase)))
			{
				dgAllTrips.IsReadOnly = true;
			}
			//tab at head: Vehicles page
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiVehicles.Visibility = Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Vehicles(1)", StringComparison.InvariantCultureIgnoreCase)))
			{
				_checkBoxVehicInactive.IsEnabled = false;
				cboVehicGroup.IsEnabled = false;
				dgVehicles.IsReadOnly = true;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiSpaceTypes.Visibility = Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Space Types", StringComparison.InvariantCultureIgnoreCase)))
				dgSpaceTypes.IsReadOnly = true;
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiCapacities.Visibility = Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Capacities", StringComparison.InvariantCultureIgnoreCase)))
			{
				dgCapacities.IsReadOnly = true;
				dgCapDetail.IsReadOnly = true;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Speeds", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiSpeeds.Visibility = Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Speeds", StringComparison.InvariantCultureIgnoreCase)))
			{
				cboDistance.IsEnabled = false;
				dgSpeeds.IsReadOnly = true;
			}
			if (_unViewAbleLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiVehicleGroups.Visibility = Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "Groups", StringComparison.InvariantCultureIgnoreCase)))
			{
				dgVehicleGroups.IsReadOnly = true;
			}

			if (_unViewAbleLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
			{
				tiAPI.Visibility = System.Windows.Visibility.Hidden;
			}
			if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
			{
				dataGridBeldeLinVehicles.IsReadOnly = true;
				dataGridAPIVehicles.IsReadOnly = true;
			}
		}
		private void dgManager_OnInitializeComplete(object sender)
		{
		}

		void SupportingData_Exit(object sender, System.EventArgs e)
		{
		}

		private List<DataGrid> GetDataGridList()
		{
			return new List<DataGrid>()
			{
			dgCustomers,dgAllTrips
			};
		}

		void SupportingData_Loaded(object sender, RoutedEventArgs e)
		{
			// A TimeZoneProvider is created only when the application has no time zone list yet.
			if (((App) Application.Current).TimeZoneList == null)
			{
				var zProv = new TimeZoneProvider();
				zProv.Initalize();
			}

			cboFundingSource.ItemsSource = ((App)Application.Current).FundingSourceList;

			vioControlBatch.DataContext = ((App)Application.Current).VioSetBatch;
			vioControlForce.DataContext = ((App)Application.Current).VioSetForce;
			vioControlSingle.DataContext = ((App)Application.Current).VioSetSingle;
			// The force violation-set editor is shown only to super users, and stays hidden when
			// the Violation Sets link is excluded.
			vioControlForce.Visibility = ((App) Application.Current).IsSuperUser && !_unViewAbleLinks.Any(a => string.Equals(a, "Violation Sets", StringComparison.InvariantCultureIgnoreCase))
				? Visibility.Visible
				: Visibility.Collapsed;
			KeyDown += SupportingData_KeyDown;
			KeyUp += SupportingData_KeyUp;

			// The default trip date range runs from 30 days before today to 30 days after.
			dpFromDate.SelectedDate = DateTime.Today.AddDays(-30);
			dpToDate.SelectedDate = DateTime.Today.AddDays(30);


			// This tab is removed from the control instead of hidden, so it cannot be reached by
			// any navigation through tcMain.Items.
			if (!((App)Application.Current).IsSuperUser)
			{
				RemoveTabs(tcMain, new[] { "Clients and Tasks" });
				
			}

			GetTripOther();

			cboVehicGroup.ItemsSource = ((App) Application.Current).VehicleGroupsForDropDown;

			// Keeps active sources whose brokerage, upper-cased, equals "MAS" and whose ATMSAPIKey
			// is non-empty.
			var fundingSources = ((App) Application.Current).ActiveFundingSourceList.Where(x => x.Brokerage.ToUpper().Equals("MAS") && x.ATMSAPIKey.Length > 0).ToList();
			if (fundingSources.Count > 0)
			{
				cboMASFundingSourceSelect.ItemsSource = fundingSources;
				// With exactly one source the selector stays collapsed but its single source is
				// still selected. With none, the panel is Hidden, so it keeps its layout space.
				stackPanelMASFundingSourceSelect.Visibility = (fundingSources.Count > 1) ? Visibility.Visible : Visibility.Collapsed;  
				cboMASFundingSourceSelect.SelectedItem = fundingSources.Select(x => x).FirstOrDefault();
			} else
				stackPanelMASFundingSourceSelect.Visibility = Visibility.Hidden;


		}

		/// <summary>
		/// Headers are matched exactly and case-sensitively against headerNames, and every item is
		/// cast to TabItem.
		/// </summary>
		private void RemoveTabs(TabControl tabControl, IEnumerable<string> headerNames)
		{
			for (int i = 0; i < tabControl.Items.Count; i++)
			{
				if (headerNames.Contains(((TabItem)tabControl.Items[i]).Header.ToString()))
				{
					tabControl.Items.Remove(tabControl.Items[i]);
					// Removing an item shifts later items down one place, so the index is stepped
					// back to recheck the same slot. For example, in [A,B,C] removing A at i=0
					// puts B at index 0, and without this step B would be skipped.
					i--;
				}
			}
		}

		private void SupportingData_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.LeftCtrl:
					_ctlDown = false;
					break;
				case Key.LeftAlt:
					_altDown = false;
					break;
				case Key.RightCtrl:
					_ctlDown = false;
					break;
				case Key.RightAlt:
					_altDown = false;
					break;
			}
		}

		
		

		/// <summary>
		/// Only restores the normal cursor after the daily-task call finishes.
		/// </summary>
		private void client_DoDailyTaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			Cursor = Cursors.Arrow;
		}

		private void SupportingData_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.LeftCtrl:
					_ctlDown = true;
					break;
				case Key.LeftAlt:
					_altDown = true;
					break;
				case Key.RightAlt:
					_altDown = true;
					break;
				case Key.RightCtrl:
					_ctlDown = true;
					break;
			}
		}
		
		#region CustomerInfo
		/// <summary>
		/// The Wait cursor set here is reset in Client_GetCustomersWithHintForDataTabCompleted.
		/// </summary>
		protected void BindCustomerGrid()
		{
			SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
			try
			{
				// Detaching before attaching keeps a reused client from raising the completion
				// handler twice per search.
				client.GetCustomersWithHintForDataTabCompleted -= Client_GetCustomersWithHintForDataTabCompleted;
			}
			catch
			{

			}
			client.GetCustomersWithHintForDataTabCompleted += Client_GetCustomersWithHintForDataTabCompleted;
			Cursor = Cursors.Wait;

			// Stays 0 when nothing is selected, because the null selection throws on
			// FundingSourceId and the catch leaves the default.
			int fundingSource = 0;
			try
			{
				fundingSource = ((FundingSource)cboFundingSource.SelectedItem).FundingSourceId;
			}
			catch
			{

			}


			// Inactive customers are included only when the checkbox is explicitly checked, since
			// IsChecked is nullable.
			client.GetCustomersWithHintForDataTabAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
					tbFirstName.Text, tbLastName.Text, tbHomePhone.Text, tbPolicy.Text, fundingSource, checkBoxIncludeInactiveCustomers.IsChecked == true);
		}

		private void Client_GetCustomersWithHintForDataTabCompleted(object sender, SVServiceReference.GetCustomersWithHintForDataTabCompletedEventArgs e)
		{
			
			
			// Runs before the error check so failed and cancelled calls also restore the cursor.
			// On error, only the message is shown and the grid keeps its previous contents.
			Cursor = Cursors.Arrow;
			if (e.Error != null || e.Cancelled)
			{
				if (e.Error != null)
					System.Windows.MessageBox.Show(e.Error.Message);
				return;
			}
			// Filtering applies to non-admin users with at least one assigned funding source.
			// Customers without a funding source are dropped for them, and everyone else receives
			// the full result.
			if (!((App) Application.Current).IsAdmin && ((App) Application.Current).User.FundingSourceIds != null &&
				((App) Application.Current).User.FundingSourceIds.Count > 0)
			{
				this._allCustomerList = new ObservableCollection<Customer>();

				// filter customers by the user's funding sources
				foreach (var customer in e.Result.Where(x => x.FundingSourceId.HasValue &&
					((App) Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId.Value)))
					this._allCustomerList.Add(customer);
			}
			else
			{
				this._allCustomerList = e.Result;
			}
			// Wrapping the collection in a ListCollectionView gives the grid its own view for
			// sorting and filtering.
			dgCustomers.ItemsSource = new ListCollectionView(this._allCustomerList);

			// Each listed customer is attached to c_PropertyChanged, whose body is empty.
			foreach (var customer in _allCustomerList)
			{

				customer.PropertyChanged += c_PropertyChanged;
			}

		}

		private void c_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}



		/// <summary>
		/// Only a single selection loads trips. Selecting none or several rows clears _curCust,
		/// empties the trips grid, and resets the tab header to "Trips".
		/// </summary>
		private void dgCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (dgCustomers.SelectedItems.Count == 1)
			{
				_curCust = (Customer)dgCustomers.SelectedItems[0];
				BindCustomerTrips();

			}
			else
			{
				_curCust = null;

                dgAllTrips.ItemsSource = null;
				tiCustTrips.Header = "Trips";


			}
		}
		#endregion
	}

}
