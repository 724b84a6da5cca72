/*
 * Backs the capacity section of the supporting-data page. Capacity types and their details are
 * added to lists held on the App object, and the detail tab headers follow the selected type. Type
 * deletion is sent to the service, and details are deleted through RemoveItem. The provider
 * classes expose App-held collections for binding. TimeZoneProvider starts an asynchronous
 * brokerage call while the App's time zone lists are still null, returns empty collections
 * meanwhile, and fills the App lists when the call completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SVModel;
using CymeVel.BrokerageService;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using System.Windows.Controls.DataVisualization.Charting;
using Xceed.Wpf.Toolkit;
using DaltaLio.Models;
using CymeVel.User_Controls;
using System.Data.SqlClient;
using CymeVel.Utils;
using SVInfrastructure.SvShared;
using IronXL;
using SchAlgoLib.Model;
using MessageBox = System.Windows.MessageBox;

namespace CymeVel.Views
{
    public partial class SupportingData : Page
    {
        #region Supporting Data Tab
        #region Capacity

        /// <summary>
        /// Builds a capacity type with an unassigned id and placeholder description, and adds it
        /// only when the grid already has an items source. It then selects and scrolls to the new
        /// type and focuses its column 3 cell.
        /// </summary>
        private void btnAddCapacity_Click(object sender, RoutedEventArgs e)
        {
            NCapcityType nCapacity = new NCapcityType() { SVClientId = ((App)Application.Current).User.SVClientId, _CapTypeId = SVModel.SVConstantModel.UNASSIGNED_INT, Description = "<Description>" };

            if (this.dgCapacities.ItemsSource != null)
            {
                ((App)Application.Current).CapacityTypeList.Add(nCapacity);

                this.dgCapacities.SelectedItem = nCapacity;
                this.dgCapacities.ScrollIntoView(nCapacity);

                // Commits any row still in edit mode before focus moves to the new row.
                this.dgCapacities.CommitEdit(DataGridEditingUnit.Row, true);
                this.dgCapacities.Focus();
                // Count - 1 is the index of the type just appended; the null check covers GetCell
                // yielding no cell for that row.
                DataGridCell cell = (DataGridCell)UIUtils.GetCell(dgCapacities, ((App)Application.Current).CapacityTypeList.Count - 1, 3);
                if (cell != null)
                    cell.Focus();
            }
        }

        /// <summary>
        /// Focuses column 4 of the newly selected row. When the selection is a capacity type, its
        /// description goes into both detail tab headers and both selected-type text blocks; a null
        /// selection leaves them as they were.
        /// </summary>
        private void dgCapacities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGridCell cell = (DataGridCell)UIUtils.GetCell(dgCapacities, dgCapacities.SelectedIndex, 4);
            if (cell != null)
                cell.Focus();

            NCapcityType nCap = this.dgCapacities.SelectedItem as NCapcityType;

            if (nCap != null)
            {
                this.tabItemCapDetail.Header = "Detail \"" + nCap.Description + "\"";
                this.tabItemPrimitiveCapDetail.Header = "Detail of \"" + nCap.Description + "\"";

                this.textBlockSelectedCapType.Text = nCap.Description;
                this.textBlockSelectedPrimitiveCapType.Text =  nCap.Description;
            }
        }

        private void buttonDeleteCapType_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            
            NCapcityType capDefToDelete = (NCapcityType)btn.DataContext;

            // Only the service call is made here; CapacityTypeList is not changed by this handler,
            // so the row stays until something else updates the list.
            if (MessageBox.Show("Do you want to delete this capacity type? ", "Delete Capacity Type", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                ((App)Application.Current).GetSVServiceClient().DeleteCapacityTypeAsync(((App)Application.Current).User.SVClientId, capDefToDelete.CapTypeId, ((App)Application.Current).WCFToken);
            }
        }

        #endregion

        #region Capacity Detail

        /// <summary>
        /// Adds a placeholder detail to the selected type, creating its CapDetailList first when
        /// null; both branches build the same detail. The id comes from the shared
        /// MaxCapColateralKeyNo counter: with the counter at 7, the detail gets CapDetailId -8 and
        /// the counter becomes 8, so the next detail gets -9.
        /// </summary>
        private void btnAddCapacityDetail_Click(object sender, RoutedEventArgs e)
        {
            NCapcityType nCapacity = this.dgCapacities.SelectedItem as NCapcityType;
            if (nCapacity == null)
                return;

            NCapacityDetail nCD;

            if (nCapacity.CapDetailList == null)
            {
                nCapacity.CapDetailList = new List<NCapacityDetail>();
                nCD = new NCapacityDetail() { CapDetailId = -1 * (((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo + 1), CapTypeId = nCapacity.CapTypeId, Description = "<Description>", Collateral = null, CollateralKeyNo = -1 };
                nCapacity.CapDetailList.Add(nCD);
            }
            else
            {
                nCD = new NCapacityDetail() { CapDetailId = -1 * (((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo + 1), CapTypeId = nCapacity.CapTypeId, Description = "<Description>", Collateral = null, CollateralKeyNo = -1 };
                nCapacity.CapDetailList.Add(nCD);
            }
            ((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo++;

            // Commits pending edits, then selects the new detail and focuses its column 2 cell,
            // where editing starts.
            this.dgCapDetail.CommitEdit(DataGridEditingUnit.Row, true);
            this.dgCapDetail.Focus();
            this.dgCapDetail.SelectedItem = nCD;
            this.dgCapDetail.ScrollIntoView(nCD);

            DataGridCell cell = (DataGridCell)UIUtils.GetCell(dgCapDetail, this.dgCapDetail.SelectedIndex, 2);
            if (cell != null)
                cell.Focus();
        }

        /// <summary>
        /// Deletes by passing the table name, key column and the button row's CapDetailId to
        /// RemoveItem. The detail leaves the selected type's list only when RemoveItem returns
        /// true, so a failed delete keeps the row visible.
        /// </summary>
        private void buttonDeleteCapTypeDetail_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;

            NCapacityDetail capDefToDelete = (NCapacityDetail)btn.DataContext;
           
            if (MessageBox.Show("Delete Capacity Type detail" , "Delete Capacity Type Detail", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (((App)Application.Current).RemoveItem("NCapacityDetail", "[CapDetailId]", capDefToDelete.CapDetailId))
                {
                    // The detail is removed from whichever type is selected in dgCapacities, which
                    // is the type whose details this grid shows.
                    NCapcityType nCapacity = this.dgCapacities.SelectedItem as NCapcityType;
                    nCapacity.DeleteFromCapacityDetailList(capDefToDelete);
                }
            }
        }

        #endregion

        #region Primitive Capacity Detail

        /// <summary>
        /// Same steps as the capacity detail add, but for the primitive grid. Both grids add to the
        /// same CapDetailList and draw ids from the same counter, so their negative ids never
        /// repeat across the two.
        /// </summary>
        private void btnAddPrimitiveCapacityDetail_Click(object sender, RoutedEventArgs e)
        {
            NCapcityType nCapacity = this.dgCapacities.SelectedItem as NCapcityType;
            if (nCapacity == null)
                return;

            NCapacityDetail nCD;

            if (nCapacity.CapDetailList == null)
            {
                nCapacity.CapDetailList = new List<NCapacityDetail>();
                nCD = new NCapacityDetail() { CapDetailId = -1 * (((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo + 1), CapTypeId = nCapacity.CapTypeId, Description = "<Description>" ,
                    Collateral = null, CollateralKeyNo = -1};
                nCapacity.CapDetailList.Add(nCD);
            }
            else
            {
                nCD = new NCapacityDetail() { CapDetailId = -1 * (((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo + 1), CapTypeId = nCapacity.CapTypeId, Description = "<Description>" ,
                    Collateral = null, CollateralKeyNo = -1};
                nCapacity.CapDetailList.Add(nCD);
            }

            ((App)Application.Current).MaxIdNumbersTable.MaxCapColateralKeyNo++;

            // Commits, selects and scrolls to the new detail before focusing column 2 of the
            // primitive grid.
            this.dgPrimitveCapDetail.CommitEdit(DataGridEditingUnit.Row, true);
            this.dgPrimitveCapDetail.Focus();
            this.dgPrimitveCapDetail.SelectedItem = nCD;
            this.dgPrimitveCapDetail.ScrollIntoView(nCD);
            DataGridCell cell = (DataGridCell)UIUtils.GetCell(dgPrimitveCapDetail, this.dgPrimitveCapDetail.SelectedIndex, 2);
            if (cell != null)
                cell.Focus();
        }

        /// <summary>
        /// Same confirm, RemoveItem and list update sequence as the capacity detail delete, acting
        /// on the primitive grid's row.
        /// </summary>
        private void buttonDeletePrimitiveCapTypeDetail_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;

            NCapacityDetail capDefToDelete = (NCapacityDetail)btn.DataContext;

            if (MessageBox.Show("Delete Capacity Type detail", "Delete Capacity Type Detail", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {

                // DELETE CAPACITY FROM DATABASE FIRST
                  
                if (((App)Application.Current).RemoveItem("NCapacityDetail", "[CapDetailId]", capDefToDelete.CapDetailId))
                {
                    NCapcityType nCapacity = this.dgCapacities.SelectedItem as NCapcityType;
                    nCapacity.DeleteFromCapacityDetailList(capDefToDelete);
                }
            }
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Exposes the App's capacity type collection as a property, so bindings see adds and removes
    /// made through CapacityTypeList.
    /// </summary>
    public class CapacityTypeProvider
    {
        #region Public Properties

        public ObservableCollection<NCapcityType> CapacityTypeList
        {
            get
            {
                return (((App)Application.Current)).CapacityTypeList;
            }
        }

        #endregion
    }

    /// <summary>
    /// Exposes the App's space type collection for binding.
    /// </summary>
    public class SpaceTypeProvider
    {
        #region Public Properties

        public ObservableCollection<NSpaceType> SpaceTypeList
        {
            get
            {
                return (((App)Application.Current)).SpaceTypes;
            }
        }

        #endregion

        /// <summary>
        /// Asks for confirmation naming the zip, then requests deletion by ZipCodeId. Unlike
        /// DeleteCapacityTypeAsync, this call takes the token as its first argument.
        /// </summary>
        private void btnDeleteZipCode_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            ZipCode zipcode = (ZipCode)btn.DataContext;

            if (MessageBox.Show("Are you SURE you want to delete Zip Code " + zipcode.Zip + "?", "Zip Code Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                ((App)Application.Current).GetSVServiceClient().DeleteZipCodeAsync(((App)Application.Current).WCFToken,((App)Application.Current).User.SVClientId, zipcode.ZipCodeId);
            }
        }
    }

    /// <summary>
    /// Exposes the App's vehicle group strings for binding.
    /// </summary>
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
        /// Attaches the completion handler before starting the asynchronous call, so the result is
        /// handled whenever it arrives.
        /// </summary>
        public void Initalize()
        {
            BrokerageServiceClient getTimeZonesProxy = ((App)Application.Current).GetBrokerageServiceProxy();
            getTimeZonesProxy.GetTimeZonesCompleted += new EventHandler<GetTimeZonesCompletedEventArgs>(getTimeZonesProxy_GetTimeZonesCompleted);
            getTimeZonesProxy.GetTimeZonesAsync();
        }

        /// <summary>
        /// On error or cancellation the App lists stay untouched, null on first load, so the next
        /// property read calls Initalize again. Otherwise both lists are replaced and filled in one
        /// pass, so entry i of TimeZoneStringList is the display name of entry i of TimeZoneList.
        /// </summary>
        private void getTimeZonesProxy_GetTimeZonesCompleted(object sender, GetTimeZonesCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
                return;

            ((App)Application.Current).TimeZoneList = new ObservableCollection<SVTimeZoneInfo>();
            ((App)Application.Current).TimeZoneStringList = new ObservableCollection<string>();

            foreach (SVTimeZoneInfo zone in e.Result)
            {
                ((App)Application.Current).TimeZoneStringList.Add(zone.DisplayName);
                ((App)Application.Current).TimeZoneList.Add(zone);
            }
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Returns an empty collection and starts loading while TimeZoneStringList is null.
        /// Otherwise it returns the App's driver name summary list.
        /// </summary>
        public ObservableCollection<string> DriverNameStringList
        {
            get
            {
                if ((((App)Application.Current)).TimeZoneStringList == null)
                {
                    Initalize();
                    return new ObservableCollection<string>();
                }
                return ((App)Application.Current).DriverNameSummaryStringList;
            }
        }

        /// <summary>
        /// Returns an empty placeholder and starts loading while the App's list is null. Once
        /// loading completes, later reads return the filled App collection rather than the
        /// placeholder.
        /// </summary>
        public ObservableCollection<SVTimeZoneInfo> TimeZoneList
        {
            get
            {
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
