/*
 * Copies billing items from one funding source to another, one service call at a time. Picking a
 * source funding source fetches its items asynchronously into _allBillingItems, which
 * BindBillingItemGrid filters into a grid of checkable rows. Picking a target fetches that
 * source's items the same way, for display only. On confirmation the checked rows go into
 * _selectedForCopy. CopyTopFundingSourceBillingItem and
 * Client_AddNewFundingSourceBillingItemCompleted then call each other, sending and removing the
 * head item until the list is empty. The window stays disabled with a wait cursor during that
 * chain and reloads the target grid when it ends.
 */
namespace CymeVel.PopupWindows
{
    using CymeVel.Model;
    using CymeVel.SVServiceReference;
    using CymeVel.Tools;
    using SVModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for CopyFSBillingItemWindow.xaml
    /// </summary>
    public partial class CopyFSBillingItemWindow : Window
    {
        /// <summary>
        /// Unfiltered items last fetched for the source funding source; each rebind filters from
        /// this cache, so toggling the expired checkbox needs no new service call.
        /// </summary>
        private ObservableCollection<FundingSourceBillingItem> _allBillingItems;
        /// <summary>
        /// Unfiltered items of the target funding source, shown read-only in the second grid.
        /// </summary>
        private ObservableCollection<FundingSourceBillingItem> _allBillingItemsTo;
        /// <summary>
        /// Work queue for the copy chain: index 0 is the item being sent, and it is removed only
        /// after its service call completes.
        /// </summary>
        private List<FundingSourceBillingItemSelect> _selectedForCopy;
        private int _copyIndex;

        public CopyFSBillingItemWindow()
        {
            this.InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += this.CopyFSBillingItemWindow_Loaded;
            this.Closed += this.CopyFSBillingItemWindow_Closed;
            // The effective date defaults to tomorrow; it becomes the FromDate of every copied
            // item.
            datePickerEffectiveDate.SelectedDate = DateTime.Today.AddDays(1);
        }

        #region Event Handlers
        private void CopyFSBillingItemWindow_Closed(object sender, EventArgs e)
        {
            Tools.WindowAnimationTool.UntintWindows();
        }

        private void CopyFSBillingItemWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
            // ToList gives each combo box its own list instance over the same active funding
            // sources.
            cboFromFundingSource.ItemsSource = ((App)Application.Current).ActiveFundingSourceList.Select(x => x).ToList();
            cboToFundingSource.ItemsSource = ((App)Application.Current).ActiveFundingSourceList.Select(x => x).ToList();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void CboFromFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FundingSource selFundingSource = (FundingSource)cboFromFundingSource.SelectedItem;
            if (selFundingSource != null)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.GetFundingSourceBillingItemsCompleted += this.Client_GetFundingSourceBillingItemsCompleted;
                // Requests the full date range, MinValue to MaxValue as short date strings; the
                // wait cursor stays until the completed handler restores it.
                client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selFundingSource.FundingSourceId, DateTime.MinValue.ToShortDateString(), DateTime.MaxValue.ToShortDateString());
                this.Cursor = Cursors.Wait;
            }
        }

        private void Client_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // The result is cached whole; the filter is applied only when binding.
            _allBillingItems = e.Result;
            BindBillingItemGrid();
        }

        private void BindBillingItemGrid()
        {
            if (_allBillingItems == null)
            {
                return;
            }

            // Every row starts checked, so by default all visible items are copied.
            ObservableCollection<FundingSourceBillingItemSelect> itemSelects = new ObservableCollection<FundingSourceBillingItemSelect>();
            // Keeps items whose ChargeContext is empty or "Trip", and hides those whose ToDate is
            // before today unless Show Expired is checked; e.g. an item ending yesterday appears
            // only with the box checked. Hidden rows cannot be checked, so they are never copied.
            foreach (FundingSourceBillingItem fsbi in _allBillingItems.Where(x => (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext == "Trip") && (checkBoxShowExpired.IsChecked == true || x.ToDate.Date >= DateTime.Today.Date)).ToList())
            {
                FundingSourceBillingItemSelect itemSelect = new FundingSourceBillingItemSelect()
                {
                    FundingSourceBillingItem = fsbi,
                    Selected = true
                };
                itemSelects.Add(itemSelect);
            }

            dgFundingSourceBillingItems.ItemsSource = itemSelects;
        }

        private void BindBillingItemGridTo()
        {
            if (_allBillingItemsTo == null)
            {
                return;
            }

            ObservableCollection<FundingSourceBillingItem> itemSelects = new ObservableCollection<FundingSourceBillingItem>();
            // Same filter as the source grid, driven by the target's own checkbox.
            foreach (FundingSourceBillingItem fsbi in _allBillingItemsTo.Where(x => (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext == "Trip") && (checkBoxShowExpiredTo.IsChecked == true || x.ToDate.Date >= DateTime.Today.Date)).ToList())
            {
                itemSelects.Add(fsbi);
            }

            dgFundingSourceBillingItemsTo.ItemsSource = itemSelects;
        }

        /// <summary>
        /// Both toggle handlers just rebind from the cached list.
        /// </summary>
        private void CheckBoxShowInactive_Checked(object sender, RoutedEventArgs e)
        {
            BindBillingItemGrid();
        }

        private void CheckBoxShowInactive_Unchecked(object sender, RoutedEventArgs e)
        {
            BindBillingItemGrid();
        }

        private void BtnCopyFSBI_Click(object sender, RoutedEventArgs e)
        {
            FundingSource selFundingSource = (FundingSource)cboToFundingSource.SelectedItem;
            DateTime effectiveDate = datePickerEffectiveDate.SelectedDate.Value;
            if (selFundingSource == null)
            {
                MessageBox.Show("No Funding Source selected to copy to.");
                return;
            }

            // ItemsSource is null until a source funding source has loaded; after that it is the
            // collection built in BindBillingItemGrid, so the cast holds.
            ObservableCollection<FundingSourceBillingItemSelect> selectedItems = (ObservableCollection<FundingSourceBillingItemSelect>)dgFundingSourceBillingItems.ItemsSource;
            if (selectedItems == null)
            {
                MessageBox.Show("No Funding Source Billing Items to copy.");
                return;
            }

            // Snapshot of the checked rows; the copy chain consumes this list, not the grid.
            _selectedForCopy = selectedItems.Where(x => x.Selected).ToList();
            int count = _selectedForCopy.Count();
            if (count > 0)
            {
                // Only Yes starts the copy; No and Cancel both leave the window as it was.
                MessageBoxResult result = MessageBox.Show("Copy " + count.ToString() + " billing items to Funding Source:" + selFundingSource.Name + " with the effective date of " + effectiveDate.ToShortDateString(), "Copy Billing Items", MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Yes)
                {
                    // The first add is sent asynchronously; the window is then disabled until the
                    // end of the chain re-enables it.
                    CopyTopFundingSourceBillingItem();
                    this.IsEnabled = false;
                    this.Cursor = Cursors.Wait;
                }
            }
            else
            {
                MessageBox.Show("No Funding Source Billing Items selected.");
            }
        }

        private void CopyTopFundingSourceBillingItem()
        {
            // An empty queue ends the chain: it restores the cursor and window, reports completion
            // and reloads the target grid so the new items appear. With three items selected, this
            // branch runs after the third add completes, and also right after the user stops on an
            // error.
            if(_selectedForCopy == null || _selectedForCopy.Count() == 0)
            {
                this.Cursor = Cursors.Arrow;
                this.IsEnabled = true;
                MessageBox.Show("Copy complete!");
                FundingSource selFundingSource = (FundingSource)cboToFundingSource.SelectedItem;
                GetFSBITo(selFundingSource);
                return;
            }
            FundingSource toFundingSource = (FundingSource)cboToFundingSource.SelectedItem;
            // Only the head of the queue is sent; the next one waits for this call's completion.
            FundingSourceBillingItem original = _selectedForCopy[0].FundingSourceBillingItem;
            // The copy takes the target funding source and the chosen effective date, time
            // stripped, as FromDate; the remaining fields shown here, ToDate included, come from
            // the original.
            FundingSourceBillingItem copy = new FundingSourceBillingItem
            {
                BillingItemId = original.BillingItemId,
                ChargeContext = original.ChargeContext,
                ChargeFromTime = original.ChargeFromTime,
                ChargeToTime = original.ChargeToTime,
                Description = original.Description,
                FreeQty = original.FreeQty,
                FromDate = datePickerEffectiveDate.SelectedDate.Value.Date,
                FundingSourceBillingItemId = original.FundingSourceBillingItemId,
                FundingSourceId = toFundingSource.FundingSourceId,
                IsDefault = original.IsDefault,
                IsDriverCancelCharge = original.IsDriverCancelCharge,
                MaxCharge = original.MaxCharge,
                MaxQty = original.MaxQty,
                MileageRoundingDecimalPrecision = original.MileageRoundingDecimalPrecision,
                MinCharge = original.MinCharge,
                MinQty = original.MinQty,
                ProcedureCode = original.ProcedureCode,
                Rate = original.Rate,
                SpaceType = original.SpaceType,
                ToDate = original.ToDate,
                Unit = original.Unit
            };
            Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.AddNewFundingSourceBillingItemCompleted += Client_AddNewFundingSourceBillingItemCompleted;
            // The last argument is the user's email tagged with " [Copy]".
            client.AddNewFundingSourceBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, copy, ((App)Application.Current).User.Email + " [Copy]");
        }

        private void Client_AddNewFundingSourceBillingItemCompleted(object sender, AddNewFundingSourceBillingItemCompletedEventArgs e)
        {
            // On a service error the user chooses whether to go on; answering No clears the queue
            // so the next step ends the chain.
            if(!string.IsNullOrEmpty(e.errorMessage))
            {
                MessageBoxResult result = MessageBox.Show("There was an error:\r\n\r\n" + e.errorMessage + "\r\n\r\nContinue copy?", "Copy Error", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes)
                {
                    _selectedForCopy.Clear();
                }
            }
            // The guard is needed because a cleared queue has no head, and RemoveAt(0) on an empty
            // list would throw.
            if(_selectedForCopy.Count() > 0)
            {
                _selectedForCopy.RemoveAt(0);
            }
            // Sends the next head, or finishes if the queue is empty.
            CopyTopFundingSourceBillingItem();
        }

        private void CboToFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FundingSource selFundingSource = (FundingSource)((ComboBox)sender).SelectedItem;
            this.GetFSBITo(selFundingSource);
        }

        /// <summary>
        /// Shared by the combo handler and the end of the copy chain to reload the target grid.
        /// </summary>
        private void GetFSBITo(FundingSource selFundingSource)
        {
            if (selFundingSource != null)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                // Target results go to a separate handler so they fill _allBillingItemsTo, not the
                // source cache.
                client.GetFundingSourceBillingItemsCompleted += this.ClientGetToFSBI_GetFundingSourceBillingItemsCompleted;
                client.GetFundingSourceBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selFundingSource.FundingSourceId, DateTime.MinValue.ToShortDateString(), DateTime.MaxValue.ToShortDateString());
                this.Cursor = Cursors.Wait;
            }
        }

        private void ClientGetToFSBI_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            _allBillingItemsTo = e.Result;
            BindBillingItemGridTo();
        }

        private void CheckBoxShowInactiveTo_Checked(object sender, RoutedEventArgs e)
        {
            BindBillingItemGridTo();
        }

        private void CheckBoxShowInactiveTo_Unchecked(object sender, RoutedEventArgs e)
        {
            BindBillingItemGridTo();
        }
        #endregion
    }
}
