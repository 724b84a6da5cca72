/*
 * Drives part of the supporting-data page. It clears Logisticare IDs that point at the default API
 * vehicle and saves them through the SV service. It switches between the Logisticare and MAS API
 * panels and pushes the selected vehicles to MAS. It also blocks capacity-detail editing until
 * every active space type is mapped. The small provider classes expose collections held on the App
 * object; the time zone provider loads the App's time zone lists asynchronously from the brokerage
 * service the first time they are read, handing back an empty collection until then.
 */
using CymeVel.Model;
using CymeVel.Model.LogisticareAPI;
using CymeVel.SVServiceReference;
using CymeVel.Tools.LogisticareAPI;
using CymeVel.Tools.MASAPI;
using CymeVel.User_Controls;
using OxyPlot;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Security.Principal;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        /// <summary>
        /// Finds the API grid's vehicle whose number starts with "DEFAULT", clears the Logisticare
        /// ID of every local vehicle linked to it, and after confirmation sends those vehicles to
        /// the SV service in one asynchronous call.
        /// </summary>
        private void btnSetDefaultToBlank_Click(object sender, RoutedEventArgs e)
        {
            // Refused when "API" appears in _unEditableLinks, compared case-insensitively.
            if (_unEditableLinks.Any(a => string.Equals(a, "API", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not permission to edit API Tab");
                return;
            }

            // The grid's ItemsSource must be a List<ATMSVehicle> for this cast; only the first
            // matching vehicle is used.
            var defVehic = ((List<ATMSVehicle>)this.dataGridAPIVehicles.ItemsSource).Where(x => x.VehicleNumber.StartsWith("DEFAULT")).FirstOrDefault();
            if (defVehic == null)
            {
                MessageBox.Show("Default vehicle not found.");
                return;
            }

            // Set before the vehicles are touched and put back to false on each path that makes no
            // service call; on the call path it is left true while the request runs.
            _ignoreVehicChange = true;

            List<Vehicle> newVehList = new List<Vehicle>();
            foreach (Vehicle veh in _vehicleList)
            {
                // Matches on text, so a vehicle linked to default Id 17 must hold exactly "17".
                if (veh.LogisticareID == defVehic.Id.ToString())
                {
                    veh.LogisticareID = string.Empty;
                    newVehList.Add(veh);
                }
            }

            if (newVehList.Count > 0)
            {
                if (MessageBox.Show("Update Logisticare ID for " + newVehList.Count() + " vehicles?",
                    "Confirm Change", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    var svClient = ((App)Application.Current).GetSVServiceClient();
                    // The completion handler is attached to whatever client GetSVServiceClient
                    // returns, once per click.
                    svClient.UpdateLogisticareIdsCompleted += UpdateVehicLogIDProx_UpdateLogisticareIdsCompleted;
                    svClient.UpdateLogisticareIdsAsync(((App)Application.Current).WCFToken,
                        ((App)Application.Current).User.SVClientId, newVehList.ToObservableCollection(), ((App)Application.Current).User.Email);
                    // The wait cursor is set after the asynchronous call starts; nothing here
                    // resets it.
                    this.Cursor = Cursors.Wait;
                }
                else
                {
                    _ignoreVehicChange = false;
                }
            }
            else
            {
                _ignoreVehicChange = false;
                MessageBox.Show("No vehicles had empty Logisticare ID.");
            }
        }

        private void onSpeedEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Reads the row being edited through SelectedValue, so prevSpeed holds the speed from
            // before the edit commits.
            Speed speed = (Speed)((DataGrid)sender).SelectedValue;
            prevSpeed = speed.SpeedMPH;
        }

        /// <summary>
        /// The two radio handlers are mirror images: only one API panel is visible at a time, and
        /// its matching button is enabled.
        /// </summary>
        private void RadioMASAPI_Checked(object sender, RoutedEventArgs e)
        {
            gridLogisticareAPI.Visibility = Visibility.Hidden;
            buttonGetVehicles.IsEnabled = false;
            gridMASAPI.Visibility = Visibility.Visible;
            buttonMASUpdateVehicles.IsEnabled = true;
        }

        private void RadioMASAPI_Unchecked(object sender, RoutedEventArgs e)
        {
            gridLogisticareAPI.Visibility = Visibility.Visible;
            buttonGetVehicles.IsEnabled = true;
            gridMASAPI.Visibility = Visibility.Hidden;
            buttonMASUpdateVehicles.IsEnabled = false;
        }

        /// <summary>
        /// Copies the selected rows first, then requires a funding source, and only then opens the
        /// MAS session, updates and closes it in that order.
        /// </summary>
        private async void ButtonMASUpdateVehicles_Click(object sender, RoutedEventArgs e)
        {
            var selectedVehicles = new List<Vehicle>();
            foreach (Vehicle vehicle in dataGridBeldeLinVehicles.SelectedItems)
            {
                selectedVehicles.Add(vehicle);
            }
            var APITool = new MASAPITool();

            var fundingSource = (FundingSource)cboMASFundingSourceSelect.SelectedItem;
            if (fundingSource == null)
            {
                // Returns before any session is started, so no EndSession is needed here.
                MessageBox.Show("No MAS Funding Source selected.");
                return;
            }
            // The session is keyed by the chosen funding source's ATMSAPIKey.
            await APITool.StartSession(fundingSource.ATMSAPIKey);
            String errorMsg = await APITool.UpdateVehicles(selectedVehicles);
            await APITool.EndSession();

            // Whatever UpdateVehicles returns is shown, whether it reports an error or not.
            MessageBox.Show(errorMsg);
        }

        private void buttonDeletePrimitiveCapTypeDetail_Click(object sender, RoutedEventArgs e)
        {
            NCapcityType selectedCapacityType = this._lastCapType;
            // Each delete button's DataContext is its own matrix row, so the row to delete comes
            // from the clicked button.
            CapacityMatrixRow row = (CapacityMatrixRow)((Button)sender).DataContext;

            if (selectedCapacityType == null || row == null)
            {
                MessageBox.Show("Error deleting capacity type detail row:  either Capacity Type or Capacity Matrix Row was null");
            }
            else
            {
                // The detail is identified by its capacity type plus the sequence in the row's
                // first column.
                DeleteCapDetailRow(selectedCapacityType.CapacityType, row.Col0.Sequence);
            }
        }

        /// <summary>
        /// Counts space types that are active, have a null or empty primitive type, and whose
        /// trimmed upper-case name does not contain "BRK". As a side effect it enables or disables
        /// the detail grid.
        /// </summary>
        private bool AllSpaceTypesMapped()
        {
            int cntRemaining = ((App)System.Windows.Application.Current).SpaceTypes.Where(c => ((c.PrimitiveSpaceType == string.Empty || c.PrimitiveSpaceType == null)
                && (c.Inactive == false) && (!(c.SpaceType.ToUpper().Trim().Contains("BRK")))
                )).Count();
            if (cntRemaining == 0)
            {
                dgPrimitveCapDetail.IsEnabled = true;
                return true;
            }
            else
            {
                // A count of 1 uses the singular sentence; 1500 would read "There are 1,500
                // unmapped capacity space types." under a culture using comma separators.
                string sMsg1 = (cntRemaining == 1) ? "There is 1 unmapped capacity space type." : string.Format("There are {0} unmapped capacity space types.", cntRemaining.ToString("N0"));
                string sMsg2 = "You cannot add or change any details until all of the capacity space types have been mapped.";
                MessageBox.Show(string.Format("{0}\r\n\r\n{1}", sMsg1, sMsg2), "Cannot Add/Change Details", MessageBoxButton.OK);
                dgPrimitveCapDetail.IsEnabled = false;
                return false;
            }
        }

        private void btnAddPrimitiveCapacityDetail_Click(object sender, RoutedEventArgs e)
        {
            if (AllSpaceTypesMapped())
            {
                this.AddCapacityDetailRow(true);
            }
        }

        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When mapping is complete it only warns if no capacity type is selected; it does not
            // add a row.
            if (AllSpaceTypesMapped())
            {
                if (this._lastCapType == null)
                {
                    MessageBox.Show("You must select a capacity type first", "Unselected Capacity Type", MessageBoxButton.OK);
                }
            }
            else
            {
                // Unlike the add handler, this path also disables the add button.
                this.btnAddPrimitiveCapacityDetail.IsEnabled = false;
            }
        }
    }

    public class CapacityTypeProvider
    {
        /// <summary>
        /// Reads straight through to the App's list on each access, so bindings see whatever
        /// collection the App currently holds.
        /// </summary>
        public ObservableCollection<NCapcityType> CapacityTypeList
        {
            get { return ((App)(Application.Current)).CapacityTypeList; }
        }
    }

    public class VehicleGroupProvider
    {
        #region Public Properties
        public ObservableCollection<string> VehicleGroupStringList
        {
            get
            {
                return (((App)Application.Current)).VehicleGroupStringList;
            }
        }

        #endregion Public Properties
    }

    public class TimeZoneProvider
    {
        #region Public Methods

        /// <summary>
        /// Starts a GetTimeZones request and returns at once; the lists are filled later by the
        /// completion handler.
        /// </summary>
        public void Initalize()
        {
            BrokerageService.BrokerageServiceClient getTimeZonesProxy = ((App)Application.Current).GetBrokerageServiceProxy();
            getTimeZonesProxy.GetTimeZonesCompleted += new EventHandler<BrokerageService.GetTimeZonesCompletedEventArgs>(getTimeZonesProxy_GetTimeZonesCompleted);
            getTimeZonesProxy.GetTimeZonesAsync();
        }

        private void getTimeZonesProxy_GetTimeZonesCompleted(object sender, BrokerageService.GetTimeZonesCompletedEventArgs e)
        {
            // On error or cancellation the App lists stay as they were, so if they are still null
            // the next property read starts another request.
            if (e.Error != null || e.Cancelled)
                return;

            ((App)Application.Current).TimeZoneList = new ObservableCollection<SVTimeZoneInfo>();
            ((App)Application.Current).TimeZoneStringList = new ObservableCollection<string>();

            // Both lists are filled in the same order, so index i in the string list is the
            // display name of zone i.
            foreach (SVTimeZoneInfo zone in e.Result)
            {
                ((App)Application.Current).TimeZoneStringList.Add(zone.DisplayName);
                ((App)Application.Current).TimeZoneList.Add(zone);
            }
        }

        #endregion Public Methods

        #region Public Properties

        public ObservableCollection<string> DriverNameStringList
        {
            get
            {
                // Tests the time zone string list, not the driver list: while it is null this
                // starts a load and returns a new empty collection for this read.
                if ((((App)Application.Current)).TimeZoneStringList == null)
                {
                    Initalize();
                    return new ObservableCollection<string>();
                }
                return ((App)Application.Current).DriverNameSummaryStringList;
            }
        }

        public ObservableCollection<SVTimeZoneInfo> TimeZoneList
        {
            get
            {
                // The first read starts the load and gets an empty collection; later reads return
                // the App's list once it is filled.
                if ((((App)Application.Current)).TimeZoneList == null)
                {
                    Initalize();
                    return new ObservableCollection<SVTimeZoneInfo>();
                }
                return (((App)Application.Current)).TimeZoneList;
            }
        }

        #endregion Public Properties
    }
}
