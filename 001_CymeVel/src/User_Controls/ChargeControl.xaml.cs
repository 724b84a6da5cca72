/*
 * A WPF user control that shows and edits the billing data of the SchTrip held in its DataContext:
 * its own charges, payee commission charges, billing history and a captured signature. A host
 * calls SetupForCharges, which sets tab visibility and either fetches the trip's saved charges or
 * starts an empty list, then loads funding sources and asks the service for that funding source's
 * billing items for the trip date. GetFundingSourceBillingItemsCompleted filters those items by
 * space type, date range, time window and mile quantity, adds the default ones as charges and
 * caches the rest in _availableTripCharges as addable rows. Changes to trip distance, pickup time
 * or space type, funding source or the distance radio buttons run through
 * GetChargesForCurrentTrip, which only acts for a new trip or while checkBoxAllowUpdate is
 * checked. Totals are recomputed whenever a charge amount changes and are reported to the host
 * through the control's events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using CymeVel.Model;
using System.Collections;
using System.Windows.Media;
using CymeVel.SVServiceReference2;
using System.ComponentModel;
using System.Windows.Input;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using SVModel;
using Service1Client = CymeVel.SVServiceReference.Service1Client;

namespace CymeVel.User_Controls
{
    public partial class ChargeControl : UserControl
    {
        public ChargeControl()
        {
            // The Loaded handler is attached before InitializeComponent runs, and _bGotTripCharges
            // is cleared so that InitComplete stays false until PopulateTripCharges has run.
            Loaded += new RoutedEventHandler(ChargeControl_Loaded);
            InitializeComponent();
            _bGotTripCharges = false;
            // The distance edit button is shown to admins and to users allowed to edit schedules,
            // and is hidden from everyone else.
            buttonEditDistance.Visibility = App.Current.IsAdmin || App.Current.User.AllowScheduleEdit ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Runs when the control enters the visual tree. It syncs the distance radio buttons with
        /// the mode and, if SetupForCharges has already made the payee tab visible, starts loading
        /// commission charges.
        /// </summary>
        private void ChargeControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetDistCalMethod();

            if (tabItemPayeeCharges.Visibility == System.Windows.Visibility.Visible)
            {
                SetupPayeeCharges();
            }
        }

        /// <summary>
        /// Checks the radio button that matches SchTrip.DistCalcMode, which is read through the
        /// type rather than a trip instance and so is shared by every trip. It then hides options
        /// that the selected funding source cannot use.
        /// </summary>
        private void SetDistCalMethod()
        {
            switch (SchTrip.DistCalcMode)
            {
                case SchTrip.DistanceCalculationMode.Estimated:
                    radioEstimated.IsChecked = true;
                    break;
                case SchTrip.DistanceCalculationMode.Imported:
                    radioImported.IsChecked = true;
                    break;
                case SchTrip.DistanceCalculationMode.Routed:
                    radioRouted.IsChecked = true;
                    break;
                default:
                    break;
            }
            // Once Estimated is not the active mode, its radio button is collapsed, and nothing in
            // this method shows it again.
            if (radioEstimated.IsChecked != true)
            {
                radioEstimated.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Imported is offered only when the selected funding source computes distance charges
            // from imported distance. If both Imported and Estimated end up hidden, Routed is
            // hidden too, so a lone option is never shown; with no selection, visibility is left
            // unchanged.
            FundingSource fundSource = (FundingSource)cboFundingSource.SelectedItem;
            if (fundSource != null)
            {
                radioImported.Visibility = fundSource.DistChargeCalcMode == FundingSource.DistanceChargeCalcMode.Imported ? Visibility.Visible : Visibility.Collapsed;
                if (radioImported.Visibility == Visibility.Collapsed && radioEstimated.Visibility == Visibility.Collapsed)
                {
                    radioRouted.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Switches the shared distance mode to the clicked radio button. BillingDistance is read
        /// before and after the switch, because the mode changes which distance it reports.
        /// </summary>
        private void radioDist_Checked(object sender, RoutedEventArgs e)
        {
            SchTrip currentTrip = (SchTrip)DataContext;
            if (currentTrip == null)
                return;

            double origDistUsed = currentTrip.BillingDistance;
            RadioButton rb = (RadioButton)sender;
            if (rb == radioImported)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Imported;
            }
            else if (rb == radioRouted)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            else if (rb == radioEstimated)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Estimated;
            }
            // Shows the billing distance rounded to the app's mileage precision, e.g. 12.3456 with
            // precision 2 displays as 12.35.
            tbDistUsed.Text = decimal.Round(Convert.ToDecimal(currentTrip.BillingDistance),
                App.Current.MileagePrecision).ToString();
            double newDistUsed = currentTrip.BillingDistance;
            // Charges are rebuilt only when the switch actually changed the billing distance.
            // Picking a mode that gives the same distance leaves the charges and the host alone.
            if (origDistUsed != newDistUsed)
            {
                RecalcCharges();
                OnDistCalcMethodChange?.Invoke(this);
            }
        }

        /// <summary>
        /// Drops every charge on the trip and requests billing items again as a trip edit. The
        /// reload is subject to the same new-trip or allow-update gate as any other call to
        /// GetChargesForCurrentTrip.
        /// </summary>
        public void RecalcCharges()
        {
            ((SchTrip)DataContext).TripCharges.Clear();
            GetChargesForCurrentTrip(true);
        }

        #region Available Charge Index Catching
        /// <summary>
        /// Builds the addable list from the cached billing items, leaving out any whose
        /// BillingItemId already has a charge on the trip and any whose ChargeContext contains
        /// "RUN" in any case. The result is a deferred query, so it is evaluated against the trip's
        /// charges at the moment the grid enumerates it.
        /// </summary>
        protected void UpdateAvailableCharges()
        {
            SchTrip st = (SchTrip)DataContext;
            var available = _availableTripCharges.Where(x => 
                st.TripCharges.Where(y => y.BillingItemId == x.BillingItemId).Count() == 0 &&
                (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN")));

            dgFundingSourceBillingItems.ItemsSource = available;
        }
        #endregion

        /// <summary>
        /// Registers the item with the holder and builds a charge from the imported distance,
        /// rounded up to the item's own precision or the app's. It reuses the authorization number
        /// of the last removed mileage charge, and subscribes tc_PropertyChanged before adding so
        /// that later Qty or ExtAmount edits update the totals.
        /// </summary>
        protected void AddCharge(FundingSourceBillingItem fsbi)
        {
            FundingSourceBillingItemHolder.AddFundingSoruceBillingItem(fsbi);
            SchTrip st = (SchTrip)DataContext;
            TripCharge tc = SVManager.ChargeTool.CreateRCharge(st.TripGUID,
                SVManager.ChargeTool.DistanceRoundedUp(st.ImportedDistance, fsbi.MileageRoundingDecimalPrecision.HasValue ? fsbi.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision),
                _prevDeletedMileageAuth, fsbi, st.TripCharge);

            tc.PropertyChanged += new PropertyChangedEventHandler(tc_PropertyChanged);
            st.TripCharges.Add(tc);
        }

        /// <summary>
        /// Recomputes PaidTotal from the billing history. Entries without an amount are skipped,
        /// and only entries whose Type text contains PAYMENT in any case are summed.
        /// </summary>
        protected void UpdatePaidTotal()
        {
            SchTrip st = (SchTrip)DataContext;
            PaidTotal = 0;
            foreach (var item in st.TripBillingHistory)
            {
                if (item.Amount.HasValue)
                {

                    if (item.Type.ToString().ToUpper().IndexOf("PAYMENT") >= 0 )
                    {
                        PaidTotal += item.Amount.Value;
                    }
                }
            }
            // Any exception thrown by a subscriber of OnTotalPaidChange is swallowed, so a faulty
            // listener cannot stop the update.
            try
            {
                if (OnTotalPaidChange != null) OnTotalPaidChange.Invoke(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recomputes ChargeTotal, recalculates percent-based commissions from it, refreshes both
        /// total labels and notifies the host. Nothing happens while the DataContext is null.
        /// </summary>
        protected void UpdateChargeTotal()
        {
            SchTrip st = (SchTrip)DataContext;
            if (st != null)
            {
                ChargeTotal = 0;
                foreach (var charge in st.TripCharges)
                {
                    // Each charge is rounded to cents away from zero before it is added, e.g.
                    // 1.005 and 2.335 become 1.01 and 2.34, giving a total of 3.35.
                    ChargeTotal += decimal.Round(Convert.ToDecimal(charge.ExtAmount), 2, MidpointRounding.AwayFromZero);
                }

                if (dgPayeeTripCharges.ItemsSource != null)
                {
                    var payeeCharges = ((IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource).ToList();
                    if (payeeCharges != null && payeeCharges.Count > 0)
                    {
                        // Percent commissions are rewritten as a share of the new ChargeTotal,
                        // e.g. rate 10 on a total of 80 gives 8. The flag keeps
                        // PayeeTripCharge_PropertyChanged from calling back into this method for
                        // each write.
                        _ignorePayeePropChange = true;
                        foreach (TripCharge charge in payeeCharges.Where(x => x.Unit.ToUpper() == "PERCENT").ToList())
                        {
                            charge.ExtAmount = ChargeTotal * (charge.Rate / 100);
                        }
                        _ignorePayeePropChange = false;
                    }
                }

                // Users flagged to hide charge information see blank totals, but ChargeTotal is
                // still computed and the host is still notified.
                if (App.Current.User != null && !App.Current.User.HideChargeInfo)
                {
                    tbTotal.Text = "Total Trip Charge:  $" + decimal.Round(ChargeTotal, 2, MidpointRounding.AwayFromZero).ToString();
                    if (dgPayeeTripCharges.ItemsSource != null)
                    {
                        // The commission total adds the raw ExtAmounts and rounds only the sum.
                        decimal commTotal = ((IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource).ToList().Select(x => x.ExtAmount).Sum();
                        tbPayeeTotal.Text = "Total Commissions:  $" + decimal.Round(commTotal, 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        tbPayeeTotal.Text = string.Empty;
                    }
                }
                else
                {
                    tbTotal.Text = string.Empty;
                    tbPayeeTotal.Text = string.Empty;
                }

                tbTripType.Text = st.TheTripType.ToString();
                tbPayeeTripType.Text = st.TheTripType.ToString();
                // As with the paid total, exceptions from subscribers of OnTotalChargeChange are
                // swallowed.
                try
                {
                    if (OnTotalChargeChange != null) OnTotalChargeChange.Invoke(this);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Returns true when any charge has the exact unit text "MILE" (this comparison is
        /// case-sensitive) and a quantity of zero. It returns false when the charge list is null or
        /// empty.
        /// </summary>
        private bool AnyDistanceChargeQtyZero()
        {
            SchTrip st = (SchTrip)DataContext;
            if (st.TripCharges != null)
            {
                foreach (TripCharge tripCharge in st.TripCharges)
                {
                    if (tripCharge.Unit == "MILE" && tripCharge.Qty == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Non-admin users whose SVClientId is 17 may not remove charges. For everyone else, the
        /// row's charge is removed, the total is refreshed, and the available list is rebuilt so
        /// the removed billing item can be added again.
        /// </summary>
        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to remove charge.");
                    return;
                }
            }
            SchTrip st = (SchTrip)DataContext;
            TripCharge tripCharge = (TripCharge)((Button)sender).DataContext;
            st.TripCharges.Remove(tripCharge);
            UpdateChargeTotal();
            UpdateAvailableCharges();
        }

        /// <summary>
        /// The button sits in a row of the available billing items grid, so its DataContext is the
        /// FundingSourceBillingItem to add. The same client-17 admin check applies.
        /// </summary>
        private void buttonAddCharge_Click(object sender, RoutedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to add charge.");
                    return;
                }
            }
            SchTrip st = (SchTrip)DataContext;
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)((Button)sender).DataContext;
            AddCharge(fsbi);
            UpdateChargeTotal();
            UpdateAvailableCharges();
        }

        /// <summary>
        /// Opens a modal window for a new history entry. The entry is only saved when the window's
        /// Closed handler sees a true DialogResult.
        /// </summary>
        private void btnAddNewHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to add charge history.");
                    return;
                }
            }
            SchTrip st = (SchTrip)DataContext;
            ChargeHistoryWindow chw = new ChargeHistoryWindow(st.TripGUID, false);
            chw.Closed += new EventHandler(chWnd_Closed);
            chw.ShowDialog();
        }

        /// <summary>
        /// Replaces the trip's charge collection with the given one, and hooks each charge so that
        /// quantity and amount edits flow into the totals. It then binds the grid and marks
        /// initialization complete. It does nothing when there is no trip.
        /// </summary>
        private void PopulateTripCharges(ObservableCollection<TripCharge> tripCharges)
        {
            SchTrip trip = (SchTrip)DataContext;
            if (trip == null)
                return;

            trip.TripCharges = tripCharges;
            foreach (TripCharge tripCharge in trip.TripCharges)
            {
                tripCharge.PropertyChanged += new PropertyChangedEventHandler(tc_PropertyChanged);
            }

            tbDistUsed.Text = decimal.Round(Convert.ToDecimal(trip.BillingDistance),
                App.Current.MileagePrecision).ToString();
            dgTripCharges.ItemsSource = trip.TripCharges;
            UpdateChargeTotal();
            _bGotTripCharges = true;
        }

        /// <summary>
        /// Returns the collection bound to the charges grid. This is null before
        /// PopulateTripCharges has run and after unlocking has been undone through
        /// checkBoxAllowUpdate_Unchecked.
        /// </summary>
        public ObservableCollection<TripCharge> GetTripCharges()
        {
            return (ObservableCollection<TripCharge>)dgTripCharges.ItemsSource;
        }

        /// <summary>
        /// For non-admin users whose SVClientId is 17, the host is told that access is denied and
        /// nothing is recalculated. The edited value itself has already been stored on the charge.
        /// </summary>
        void tc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    if (OnNoChangeAccessMessage != null)
                        OnNoChangeAccessMessage.Invoke(this);
                    return;
                }
            }
            TripCharge tripCharge = (TripCharge)sender;
            switch (e.PropertyName)
            {
                case "Qty":
                    // A quantity edit recomputes the extended amount to cents, e.g. rate 2.25
                    // times quantity 3.5 is 7.875, which is stored as 7.88.
                    decimal newTot = decimal.Round(tripCharge.Rate * Convert.ToDecimal(tripCharge.Qty), 2, MidpointRounding.AwayFromZero);
                    tripCharge.ExtAmount = newTot; // This recalcs the total. but we want to commit and auto calc the rest.
                    break;
                case "ExtAmount":
                    UpdateChargeTotal();
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Acts only when the history window closed with a true result. The new entry is hooked for
        /// note edits, added to the local list and sent to the service without waiting for a reply;
        /// the paid total is then recomputed from the local list.
        /// </summary>
        private void chWnd_Closed(object sender, EventArgs e)
        {
            ChargeHistoryWindow chw = (ChargeHistoryWindow)sender;
            if (chw.DialogResult.HasValue)
            {
                if (chw.DialogResult.Value)
                {
                    TripBillingHistory tbh = (TripBillingHistory)chw.DataContext;
                    tbh.PropertyChanged += new PropertyChangedEventHandler(tbh_PropertyChanged);
                    SchTrip st = (SchTrip)DataContext;
                    st.TripBillingHistory.Add((TripBillingHistory)chw.DataContext);
                    App.Current.GetSVServiceClient().AddNewTripBillingHistoryAsync(App.Current.WCFToken, App.Current.User.SVClientId, tbh, App.Current.User.Email);
                    UpdatePaidTotal();
                }
            }
        }

        /// <summary>
        /// Each change to an entry's Note is sent to the service at once. Other property changes
        /// are ignored.
        /// </summary>
        void tbh_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Note":
                    TripBillingHistory tbh = (TripBillingHistory)sender;
                    App.Current.GetSVServiceClient().UpdateTripBillingHistoryNoteAsync(App.Current.WCFToken, App.Current.User.SVClientId, tbh.TripBillingHistoryId, tbh.Note);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Entry point the host calls to fill the control. It runs only while the charges grid has
        /// no source, so repeated calls do nothing until checkBoxAllowUpdate_Unchecked clears that
        /// source.
        /// </summary>
        public void SetupForCharges()
        {
            IgnoreTripChanges = false;
            Service1Client client = App.Current.GetSVServiceClient();
            if (dgTripCharges.ItemsSource == null)
            {
                SchTrip schTrip = (SchTrip)DataContext;
                tabItemPayeeCharges.Visibility = Visibility.Collapsed;
                
                // The commissions tab appears only when the trip already has a payee funding
                // source id greater than zero.
                if (schTrip.PayeeFundingSourceId.GetValueOrDefault() > 0)
                {
                    tabItemPayeeCharges.Visibility = Visibility.Visible;
                }

                if (tabItemCharges.Visibility == System.Windows.Visibility.Visible)
                {
                    tbDriver.Text = schTrip.DriverNameSummary;
                    if (schTrip.IsDryRun)
                    {
                        tbStatus.Text = "Dry Run";
                        GetDriverNameFromServer(schTrip.DriverEmployeeId);
                    }
                    else
                    {
                        // A trip counts as performed only when both the pickup and the dropoff
                        // have a perform time. Otherwise the driver name is replaced by a
                        // placeholder and no server lookup is made.
                        if (schTrip.PickupEvent.PerformDateTime != null && schTrip.DropoffEvent.PerformDateTime != null)
                        {
                            tbStatus.Text = "Performed";
                            GetDriverNameFromServer(schTrip.DriverEmployeeId);
                        }
                        else
                        {
                            tbStatus.Text = "Scheduled";
                            tbDriver.Text = "(not yet performed)";
                        }
                    }
                }

                // Users limited to certain funding sources get the charge and history tabs only
                // for those sources.
                if (CanUserViewFundingSource(schTrip.FundingSourceId))
                {
                    tabItemCharges.Visibility = tabItemHistory.Visibility = System.Windows.Visibility.Visible;

                    schTrip.PropertyChanged += new PropertyChangedEventHandler(schTrip_PropertyChanged);
                    schTrip.PickupEvent.PropertyChanged += new PropertyChangedEventHandler(PickupEvent_PropertyChanged);
                    // For a saved trip the saved charges are fetched. When the app allows updates,
                    // the lock checkbox is shown and starts unchecked, so editing begins locked;
                    // otherwise it is hidden and checked.
                    if (schTrip.TripGUID != Guid.Empty)
                    {
                        checkBoxAllowUpdate.Visibility = App.Current.ChargeControlAllowUpdate
                            ? Visibility.Visible
                            : Visibility.Collapsed;

                        checkBoxAllowUpdate.IsChecked = !App.Current.ChargeControlAllowUpdate;
                        SetEnabledStatus(checkBoxAllowUpdate.IsChecked == true);
                        // The holder is cleared before the fetch, so it only ever reflects billing
                        // items added after this point.
                        FundingSourceBillingItemHolder.Clear();
                        client.GetTripChargesCompleted += new EventHandler<CymeVel.SVServiceReference.GetTripChargesCompletedEventArgs>(clientSetup_GetTripChargesCompleted);
                        client.GetTripChargesAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.TripGUID);
                    }
                    else
                    {
                        
                        // A new trip has no saved charges. The checkbox is hidden but checked, so
                        // GetChargesForCurrentTrip's gate passes, and loading starts from an empty
                        // list.
                        checkBoxAllowUpdate.Visibility = System.Windows.Visibility.Collapsed;
                        checkBoxAllowUpdate.IsChecked = true;
                        PopulateTripCharges(new ObservableCollection<TripCharge>());
                        LoadFundingSourcesForCharges();
                    }
                }
                else
                {
                    // Hidden rather than Collapsed keeps the tab headers in place. If commissions
                    // are visible, that tab is selected instead.
                    tabItemCharges.Visibility = tabItemHistory.Visibility = tabItemSignature.Visibility = System.Windows.Visibility.Hidden;
                    if(tabItemPayeeCharges.Visibility == System.Windows.Visibility.Visible)
                    {
                        tabControlMain.SelectedItem = tabItemPayeeCharges;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the driver's name through the report service. The completion handler marshals
        /// onto the UI thread before writing the label.
        /// </summary>
        private void GetDriverNameFromServer(int driverEmployeeId)
        {
            var client = App.Current.GetReportServiceClient();
            client.GetNEmployeeLiteByIdCompleted += Client_GetNEmployeeLiteByIdCompleted;
            client.GetNEmployeeLiteByIdAsync(App.Current.WCFToken, App.Current.User.SVClientId, driverEmployeeId);
        }

        private void Client_GetNEmployeeLiteByIdCompleted(object sender, CymeVel.ReportService.GetNEmployeeLiteByIdCompletedEventArgs e)
        {
            this.Dispatcher.Invoke((Action)(() => {
                if (e.Result != null)
                {
                    tbDriver.Text = e.Result.NameSummary;
                }
            }));
        }

        /// <summary>
        /// Enables or disables the charge grids and funding source combos of both the main and
        /// payee sections together.
        /// </summary>
        private void SetEnabledStatus(bool isEnabled)
        {
            var comboFundSource = cboFundingSource;
            var comboPayeeFundSource = cboPayeeFundingSource;
            var dgPayeeTripCharge = dgPayeeTripCharges;
            var dgPayeeFundBillItems = dgPayeeFundingSourceBillingItems;
            dgTripCharges.IsEnabled = dgFundingSourceBillingItems.IsEnabled =
                dgPayeeFundBillItems.IsEnabled = dgPayeeTripCharge.IsEnabled =
                comboPayeeFundSource.IsEnabled = comboFundSource.IsEnabled = isEnabled;
        }

        private bool CanUserViewFundingSource(int fundingSourceId)
        {
            // An empty list of allowed funding sources means the user is not restricted.
            return (App.Current.User.FundingSourceIds.Count == 0 || App.Current.User.FundingSourceIds.Contains(fundingSourceId));
        }

        private bool IsPayeeFundingSources()
        {
            // True when at least one active funding source is marked as a payee.
            return App.Current.ActiveFundingSourceList.Where(x => x.IsPayee).Count() > 0;
        }

        private void PickupEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IgnoreEventChanges is static, so setting it silences this handler in every instance
            // of the control.
            if (IgnoreEventChanges) return;

            SchTrip currentTrip = (SchTrip)DataContext;            
            // Recalculation happens only for a saved trip or while updates are allowed. A null
            // trip passes this test but is stopped by the next check.
            if(currentTrip == null || (currentTrip.TripGUID != Guid.Empty || checkBoxAllowUpdate.IsChecked == true))
            {

                if (currentTrip != null && currentTrip.TripCharges != null)
                {
                    switch (e.PropertyName)
                    {
                        // A new space type can match entirely different billing items, so every
                        // charge is dropped and requested again.
                        case "SpaceType":
                            {
                                ((SchTrip)this.DataContext).TripCharges.Clear();
                                GetChargesForCurrentTrip(true);
                                break;
                            }
                        // After a pickup time change, only default charges whose billing item has
                        // a time window are removed before new items are requested. Charges
                        // without a matching cached item, or whose item has no window, stay.
                        case "ReqTime":
                            {
                                if (currentTrip != null)
                                {
                                    if (currentTrip.TripCharges.Count > 0)
                                    {
                                        for (int i = 0; i < ((SchTrip)DataContext).TripCharges.Count(); i++)
                                        {
                                            TripCharge myCharge = ((SchTrip)DataContext).TripCharges[i];

                                            FundingSourceBillingItem fsbitem = _availableTripCharges
                                                .Where(x => x.FundingSourceBillingItemId == myCharge.FundingSourceBillingId)
                                                .FirstOrDefault();

                                            if (fsbitem != null)
                                            {
                                                if (fsbitem.ChargeFromTime == null && fsbitem.ChargeToTime == null)
                                                    continue;
                                            }
                                            if (fsbitem != null && fsbitem.IsDefault)
                                            {
                                                ((SchTrip)DataContext).TripCharges.RemoveAt(i);
                                                // The index steps back after RemoveAt so the next
                                                // charge, which has moved into this slot, is not
                                                // skipped. For example, with charges [A, B] where A
                                                // is removed at 0, i becomes -1 and the loop then
                                                // checks B at 0.
                                                i--;
                                            }
                                        }

                                        GetChargesForCurrentTrip(true);
                                    }
                                    else
                                    {
                                        GetChargesForCurrentTrip(true);
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a separate snapshot of the saved charges in CurrentTripExCharges as newly built
        /// objects, so later edits to the bound charges do not change it. Only then is the result
        /// bound, funding sources loaded and the host told that the first load is done.
        /// </summary>
        void clientSetup_GetTripChargesCompleted(object sender, CymeVel.SVServiceReference.GetTripChargesCompletedEventArgs e)
        {
            App.Current.CurrentTripExCharges = new ObservableCollection<TripCharge>();
            foreach (var charge in e.Result)
            {
                App.Current.CurrentTripExCharges.Add(new TripCharge()
                {
                    BillingItemId = charge.BillingItemId,
                    Description = charge.Description,
                    ExtAmount = charge.ExtAmount,
                    FreeQty = charge.FreeQty,
                    FundingSourceBillingId = charge.FundingSourceBillingId,
                    FundingSourceId = charge.FundingSourceId,
                    IsCopay = charge.IsCopay,
                    ProcedureCode = charge.ProcedureCode,
                    Qty = charge.Qty,
                    Rate = charge.Rate,
                    TripChargeId = charge.TripChargeId,
                    TripGUID = charge.TripGUID,
                    Unit = charge.Unit,
                    AuthNo = charge.AuthNo
                });
            }

            PopulateTripCharges(e.Result);
            LoadFundingSourcesForCharges();
            OnInitialGetCharges?.Invoke(this);
        }

        /// <summary>
        /// Does nothing once the funding source combo is filled. It uses the app's cached funding
        /// source list if there is one, and otherwise fetches it first.
        /// </summary>
        protected void LoadFundingSourcesForCharges()
        {
            var client = App.Current.GetSVServiceClient();
            if (cboFundingSource.ItemsSource == null)
            {
                if (App.Current.FundingSourceList == null)
                {
                    client.GetFundingSourcesCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourcesCompletedEventArgs>(clientSetup_GetFundingSourcesCompleted);
                    client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
                }
                else
                {
                    SetupFundingSourceAndCharges();
                }
            }
        }

        private void clientSetup_GetFundingSourcesCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            // When the user is limited to certain funding sources, only those are cached;
            // otherwise the full result is.
            if (App.Current.User.FundingSourceIds.Count > 0)
            {
                App.Current.FundingSourceList =
                    CollectionUtils.ToObservableCollection<FundingSource>(e.Result.Where(f => App.Current.User.FundingSourceIds.Contains(f.FundingSourceId)));
            }
            else
            {
                App.Current.FundingSourceList = e.Result;
            }

            SetupFundingSourceAndCharges();
        }

        /// <summary>
        /// Fills the funding source combos, then requests the default charges as a non-edit load.
        /// The customer hook attaches a handler that takes no action for any property.
        /// </summary>
        protected void SetupFundingSourceAndCharges()
        {
            SetupFundingSource();
 
            ((SchTrip)DataContext).TripCustomer.PropertyChanged += new PropertyChangedEventHandler(cust_PropertyChanged);
            GetChargesForCurrentTrip(false);
        }

        void schTrip_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IgnoreTripChanges lets the host silence this handler. SetupForCharges turns it off
            // again.
            if (IgnoreTripChanges) return;

            SchTrip schTrip = (SchTrip)DataContext;
            if (schTrip != null)
            {
                switch (e.PropertyName)
                {
                    case "BillingDistance":                        
                        tbDistUsed.Text = decimal.Round(Convert.ToDecimal(schTrip.BillingDistance),
                            App.Current.MileagePrecision).ToString();
                        if (schTrip != null)
                        {
                            if (checkBoxAllowUpdate.IsChecked == true)
                            {
                                // For a saved trip in Estimated mode, the first distance change
                                // only advances the counter; the post-increment reads 0, so the
                                // test fails once. Because the condition short-circuits, the
                                // counter only moves in that case, and later changes do
                                // recalculate.
                                if (schTrip.TripGUID.Equals(Guid.Empty) || SchTrip.DistCalcMode != SchTrip.DistanceCalculationMode.Estimated || _numTimeBillingDistChanged++ != 0)
                                {
                                    if (schTrip.TripCharges != null && schTrip.TripCharges.Count > 0)
                                    {
                                        for (int i = 0; i < schTrip.TripCharges.Count; i++)
                                        {
                                            // Every charge whose unit starts with MILE in any case
                                            // is removed, and the AuthNo of the last one removed
                                            // is kept. The following request then rebuilds mileage
                                            // charges for the new distance, while the other
                                            // defaults are not added twice because those already
                                            // present are skipped.
                                            if (schTrip.TripCharges[i].Unit.ToUpper().StartsWith("MILE"))
                                            {
                                                _prevDeletedMileageAuth = schTrip.TripCharges[i].AuthNo;
                                                schTrip.TripCharges.RemoveAt(i);
                                                i--;
                                            }
                                        }
                                    }
                                    GetChargesForCurrentTrip(true);
                                }
                            }
                        }
                        break;
                    // A funding source change discards every charge; both branches then request
                    // the new source's items.
                    case "FundingSource":
                        {
                            if(schTrip != null)
                            {
                                if (schTrip.TripCharges != null && schTrip.TripCharges.Count > 0)
                                {
                                    ((SchTrip)DataContext).TripCharges.Clear();
                                    GetChargesForCurrentTrip(true);
                                }
                                else
                                {
                                    GetChargesForCurrentTrip(true);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the same user filter to the funding source list as
        /// clientSetup_GetFundingSourcesCompleted, but only refills the combos and requests no
        /// charges.
        /// </summary>
        void client_GetFundingSourcesCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            if (App.Current.User.FundingSourceIds.Count > 0)
            {
                App.Current.FundingSourceList =
                    CollectionUtils.ToObservableCollection<FundingSource>(e.Result.Where(f => App.Current.User.FundingSourceIds.Contains(f.FundingSourceId)));
            }
            else
            {
                App.Current.FundingSourceList = e.Result;
            }
            SetupFundingSource();
        }

        /// <summary>
        /// Only want to add, Primary and Payee Funding Source, Payee Charges if Union Payee
        /// in that order. 
        /// </summary>
        protected void SetupFundingSource()
        {
            // The flag stops the combo selection changes below from raising OnFundingSourceChange
            // and keeps the payee handler from fetching items. cboFundingSource_SelectionChanged
            // still updates the distance mode and the trip's FundingSourceId.
            _suppressFundingSourceChangeEvent = true;
            SchTrip currentTrip = (SchTrip)DataContext;
            var actFunSources = App.Current.ActiveFundingSourceList;

            //Add all funding sources (pretty much how it was)
            cboFundingSource.ItemsSource = actFunSources.Where(x => !x.IsPayee).ToList();
            
            //Add all payees
            cboPayeeFundingSource.ItemsSource = actFunSources.Where(x => x.IsPayee).ToList();

            

            // The trip's saved sources are looked up by id in the active list; if one is not
            // there, the combo keeps whatever selection it had.
            if (currentTrip.FundingSourceId > 0)
            {
                var fs = App.Current.ActiveFundingSourceList.Where(x => x.FundingSourceId == currentTrip.FundingSourceId);
                if (fs.Count() > 0)
                {
                    cboFundingSource.SelectedItem = fs.First();
                }
            }

            if (currentTrip.PayeeFundingSourceId.HasValue)
            {
                var fs = App.Current.ActiveFundingSourceList.Where(x => x.FundingSourceId == currentTrip.PayeeFundingSourceId.Value).FirstOrDefault();
                if(fs != null)
                {
                    cboPayeeFundingSource.SelectedItem = fs;
                }
            }

            _suppressFundingSourceChangeEvent = false;


            SetupPayeeFundingSource();
        }

        /// <summary>
        /// Refills only the payee combo and reselects the trip's payee source, under the same
        /// suppression flag as SetupFundingSource.
        /// </summary>
        protected void SetupPayeeFundingSource()
        {
            _suppressFundingSourceChangeEvent = true;
            SchTrip currentTrip = (SchTrip)DataContext;
            cboPayeeFundingSource.ItemsSource = App.Current.ActiveFundingSourceList.Where(x => x.IsPayee).ToList();

            if (currentTrip.PayeeFundingSourceId.HasValue)
            {
                var fs = App.Current.ActiveFundingSourceList.Where(x => x.FundingSourceId == currentTrip.PayeeFundingSourceId.Value).FirstOrDefault();
                if (fs != null)
                {
                    cboPayeeFundingSource.SelectedItem = fs;
                }
            }
            _suppressFundingSourceChangeEvent = false;
        }

        /// <summary>
        /// Takes no action for any property, including FundingSourceId.
        /// </summary>
        void cust_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "FundingSourceId":
                    break;
                default:
                    break;
            }
        }

        private bool PassTimeTest(SchTrip schTrip, FundingSourceBillingItem fsbi)
        {
            // An item with no complete time window, or a pickup with no requested time, always
            // passes.
            if (!fsbi.ChargeFromTime.HasValue || !fsbi.ChargeToTime.HasValue || !schTrip.PickupEvent.ReqTime.HasValue)
                return true;

            // The window is built on the service date, or on the calendar date when the trip has a
            // FromDate. Seconds are compared as well.
            DateTime useDate = !schTrip.FromDate.HasValue ? schTrip.ServiceDate : DateToUseForCalendarTrip;

            DateTime eventReqDateTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, schTrip.PickupEvent.ReqTime.Value.Hour, schTrip.PickupEvent.ReqTime.Value.Minute, schTrip.PickupEvent.ReqTime.Value.Second);

            DateTime fsBItemOriginalFromTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, fsbi.ChargeFromTime.Value.Hour, fsbi.ChargeFromTime.Value.Minute, fsbi.ChargeFromTime.Value.Second);
            DateTime fsBItemOriginalToTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, fsbi.ChargeToTime.Value.Hour, fsbi.ChargeToTime.Value.Minute, fsbi.ChargeToTime.Value.Second);
            // A window whose end is earlier than its start wraps past midnight. For 22:00 to 06:00
            // on day D it is tested as D-1 22:00 to D 06:00 and as D 22:00 to D+1 06:00, so
            // pickups at 23:30 or 05:00 pass and one at 12:00 fails.
            if(fsBItemOriginalToTime < fsBItemOriginalFromTime)
            {
                //When this happens, it means the charge spans more than a day (overnight), so now we build:
                // Set1 (before midnight): fsBItemNewFromTime to fsBItemOriginalToTime
                // Set2 (after midnight): fsBitemOriginalFromTime to fsBItemNewToTime

                DateTime nextDate = useDate.AddDays(1);
                DateTime prevDate = useDate.AddDays(-1);

                DateTime fsBItemNewToTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, fsbi.ChargeToTime.Value.Hour, fsbi.ChargeToTime.Value.Minute, fsbi.ChargeToTime.Value.Second);
                DateTime fsBItemNewFromTime = new DateTime(prevDate.Year, prevDate.Month, prevDate.Day, fsbi.ChargeFromTime.Value.Hour, fsbi.ChargeFromTime.Value.Minute, fsbi.ChargeFromTime.Value.Second);

                return (eventReqDateTime >= fsBItemNewFromTime && eventReqDateTime <= fsBItemOriginalToTime) ||
                    (eventReqDateTime >= fsBItemOriginalFromTime && eventReqDateTime <= fsBItemNewToTime);
            }
            else
            {
                // An ordinary window includes both ends, e.g. 08:00 to 17:00 accepts a pickup at
                // exactly 17:00:00.
                return eventReqDateTime >= fsBItemOriginalFromTime && eventReqDateTime <= fsBItemOriginalToTime;
            }
        }

        /// <summary>
        /// Completion handler for non-edit requests; it passes wasTripEdit false to the shared
        /// handler.
        /// </summary>
        void client_GetFundingSourceBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            GetFundingSourceBillingItemsCompleted(e, false);
        }

        /// <summary>
        /// Handles billing items for the main funding source. It auto-adds default charges and
        /// rebuilds the cached list of addable items.
        /// </summary>
        private void GetFundingSourceBillingItemsCompleted(CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e, bool wasTripEdit)
        {
            if (OnUpdatingChargesEnd != null) OnUpdatingChargesEnd.Invoke(this);
            Cursor = Cursors.Arrow;
            try
            {
                // The holder is emptied because AddCharge re-registers each item it adds here.
                FundingSourceBillingItemHolder.Clear();
                SchTrip schTrip = (SchTrip)DataContext;
                DateTime useDate = !schTrip.FromDate.HasValue ? schTrip.ServiceDate : DateToUseForCalendarTrip;

                // Auto-added items must have no RUN context, match the pickup space type, be
                // marked default, be in force on the trip date (dates only), and not already be on
                // the trip by FundingSourceBillingId. That last test keeps items that survived a
                // partial removal from being added twice.
                foreach (var bi in e.Result.Where(x =>
                    (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN")) &&
                    x.SpaceType == schTrip.PickupEvent.SpaceType &&
                    x.IsDefault &&
                    useDate.Date >= x.FromDate.Date && useDate.Date <= x.ToDate.Date &&
                    (schTrip.TripCharges == null || schTrip.TripCharges.Count == 0 || schTrip.TripCharges.Where(y => y.FundingSourceBillingId == x.FundingSourceBillingItemId).Count() == 0)))
                {
                    if (PassTimeTest(schTrip, bi))
                    {
                        if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, bi, bi.MileageRoundingDecimalPrecision.HasValue ? bi.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision))
                        {
                            // For non-admin users whose SVClientId is 17, defaults are added only
                            // on the initial load of a saved trip, that is with a non-empty trip
                            // GUID and wasTripEdit false. Admins and all other clients always get
                            // them.
                            if(App.Current.User.SVClientId.Equals(17))
                            {
                                if (!(schTrip.PickupEvent.TripGUID.Equals(Guid.Empty) || wasTripEdit) || App.Current.IsAdmin)
                                {
                                    AddCharge(bi);
                                }
                            }
                            else
                            {
                                AddCharge(bi);
                            }
                        }
                    }
                }

                // The addable cache is not limited to default items and does not exclude items
                // already charged; UpdateAvailableCharges removes charged ones when it builds the
                // grid list.
                var availableTripCharges = e.Result.Where(x =>
                    x.SpaceType == schTrip.PickupEvent.SpaceType &&                    
                    useDate >= x.FromDate.Date && useDate <= x.ToDate.Date &&
                    (x.ChargeContext == null || x.ChargeContext != "Run"));



                _availableTripCharges.Clear();
                foreach (var item in availableTripCharges)
                {
                    if (PassTimeTest(schTrip, item))
                    {
                        if (SVManager.ChargeTool.PassMileQtyTest(
                            schTrip.BillingDistanceRoundedUp,
                            item,
                            item.MileageRoundingDecimalPrecision.HasValue ? item.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision))
                        {
                            _availableTripCharges.Add(item);
                        }
                    }
                }
                UpdateAvailableCharges();

                // The payee selection handler is run again with null arguments, since it only
                // reads the sender, to refresh payee charges for the possibly changed trip data.
                // Any exception in this handler is swallowed.
                cboPayeeFundingSource_SelectionChanged(cboPayeeFundingSource, null);
                UpdateChargeTotal();
            }
            catch (Exception)
            {
            }
        }

        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FundingSource fundSrc = (FundingSource)cboFundingSource.SelectedItem;
            try
            {
                // The funding source's distance mode is mapped to the trip mode by name, ignoring
                // case. If that fails, the mode falls back to Routed.
                SchTrip.DistCalcMode = (SchTrip.DistanceCalculationMode)Enum.Parse(typeof(SchTrip.DistanceCalculationMode),
                    fundSrc.DistChargeCalcMode.ToString(), true);
            }
            catch
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            SetDistCalMethod();

            SchTrip st = (SchTrip)DataContext;
            // The trip's FundingSourceId is written only when it differs.
            if (st.FundingSourceId != fundSrc.FundingSourceId)
            {
                st.FundingSourceId = fundSrc.FundingSourceId;
            }

            if (!_suppressFundingSourceChangeEvent)
            {
                if (OnFundingSourceChange != null) OnFundingSourceChange.Invoke(this);
            }
        }

        /// <summary>
        /// Selects a funding source by id from code without raising OnFundingSourceChange. It
        /// expects the combo's source to be the List that SetupFundingSource assigns; an unknown id
        /// clears the selection.
        /// </summary>
        public void ChangeFundingSourceSelection(int fundingSourceId)
        {
            _suppressFundingSourceChangeEvent = true;
            List<FundingSource> fundingSources = (List<FundingSource>)cboFundingSource.ItemsSource;
            cboFundingSource.SelectedItem = fundingSources.Where(x => x.FundingSourceId == fundingSourceId).FirstOrDefault();
            _suppressFundingSourceChangeEvent = false;
        }

        // Set this to true when editing an existing trip. It should essentially be recalcing funding source billing items and times somehow. New calculated
        // charges should replace the original ones if the Trip Guid exists.

        private void GetChargesForCurrentTrip(bool wasTripEdit)
        {
            try
            {
                SchTrip schTrip = (SchTrip)DataContext;
                // Charges are recalculated only for a new trip or while updates are allowed. The
                // customer is given the trip's funding source when it has none.
                if (schTrip.TripGUID == Guid.Empty || checkBoxAllowUpdate.IsChecked == true)
                {
                    if (OnUpdatingChargesBegin != null) OnUpdatingChargesBegin.Invoke(this);

                    //Handle it if the customer doesn't have a default funding source and the user opened before this control
                    if (schTrip.TripCustomer.FundingSourceId == null || schTrip.TripCustomer.FundingSourceId == 0)
                        schTrip.TripCustomer.FundingSourceId = schTrip.FundingSourceId;

                    if (wasTripEdit) //Service date can be wrong when editing a trip, so the calendar should be holding it... 
                    {
                        Service1Client client = App.Current.GetSVServiceClient();
                        client.GetFundingSourceBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(wasTripEditclient_GetFundingSourceBillingItemsCompleted);
                        // When editing, a recurring trip uses the calendar date unless that date
                        // is still default(DateTime), which has Year 1; a non-recurring trip
                        // always uses the service date. The request covers that single day.
                        DateTime billingDate = schTrip.PickupEvent.RecurringParentId == Guid.Empty
                            ? schTrip.ServiceDate
                            : DateToUseForCalendarTrip.Year == 1 ? schTrip.ServiceDate : DateToUseForCalendarTrip;
                        client.GetFundingSourceBillingItemsAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.FundingSourceId,
                            billingDate.ToShortDateString(), billingDate.ToShortDateString());
                    }
                    else
                    {
                        Service1Client client = App.Current.GetSVServiceClient();
                        client.GetFundingSourceBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(client_GetFundingSourceBillingItemsCompleted);
                        // A non-edit load of a recurring trip uses the calendar date without
                        // checking whether it was ever set.
                        DateTime billingDate = schTrip.PickupEvent.RecurringParentId == Guid.Empty ? schTrip.ServiceDate : DateToUseForCalendarTrip;
                        client.GetFundingSourceBillingItemsAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.FundingSourceId,
                            billingDate.ToShortDateString(), billingDate.ToShortDateString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Completion handler for edit requests; it passes wasTripEdit true, which affects the
        /// client-17 rule.
        /// </summary>
        void wasTripEditclient_GetFundingSourceBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            GetFundingSourceBillingItemsCompleted(e, true);
        }

        /// <summary>
        /// After confirmation, the service delete is sent and the entry is removed locally without
        /// waiting for the reply. The same client-17 admin check applies.
        /// </summary>
        private void btnDeleteTripBillingHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to delete billing history.");
                    return;
                }
            }
            TripBillingHistory tbh = (TripBillingHistory)((Button)sender).DataContext;
            if (MessageBox.Show("Are you SURE you want to delete this billing history item?", "Delete Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                Service1Client client = App.Current.GetSVServiceClient();
                client.DeleteTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteTripBillingHistoryCompleted);
                client.DeleteTripBillingHistoryAsync(App.Current.WCFToken, App.Current.User.SVClientId, tbh.TripBillingHistoryId);
                ((SchTrip)DataContext).TripBillingHistory.Remove(tbh);
            }
        }

        /// <summary>
        /// Detaches the payee funding source and clears its charges. Clearing the combo selection
        /// raises its handler, which ignores a null item.
        /// </summary>
        private void btnRemovePayeeFundingSource_click(object sender, RoutedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            schTrip.PayeeFundingSourceId = null;
            schTrip.PayeeTripCharge = null;
            schTrip.PayeeTripCharges.Clear();
            tbPayeeTotal.Text = string.Empty;
            cboPayeeFundingSource.SelectedItem = null;
        }

        void client_DeleteTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Nothing is needed here. Done already on client side. 
        }

        /// <summary>
        /// SelectionChanged events from nested selectors, such as grids and combos, bubble up to
        /// here; comparing the upper-cased header with currentTab ignores any event that leaves the
        /// selected tab unchanged.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((TabControl)sender).SelectedItem == null) return;

            string txtUpper = ((TabItem)((TabControl)sender).SelectedItem).Header.ToString().ToUpper();
            if (txtUpper == currentTab) return; // Need to ignore the sub events
            currentTab = txtUpper;
            try
            {
                switch (((TabItem)((TabControl)sender).SelectedItem).Header.ToString())
                {
                    case "Commissions":
                        //Need to double check that the click is on the tabControl for commisions, as the tabContorl wraps the charges tab
                        //Event still touches the Commissions tabControl and fires the code
                        if (e.OriginalSource.GetType() != typeof(TabControl))
                            break;


                        SetupPayeeCharges();
                        break;
                    case "History":
                        // Each visit to History clears the list and fetches it again from the
                        // service; the wait cursor is reset in the completion handler.
                        Service1Client phistory = App.Current.GetSVServiceClient();
                        dgBillingHistory.ItemsSource = null;
                        SchTrip trip = (SchTrip)DataContext;
                        trip.TripBillingHistory = new ObservableCollection<TripBillingHistory>();
                        phistory.GetTripBillingHistoryCompleted += new EventHandler<CymeVel.SVServiceReference.GetTripBillingHistoryCompletedEventArgs>(chargeHistoryClient_GetTripBillingHistoryCompleted);
                        phistory.GetTripBillingHistoryAsync(App.Current.WCFToken, App.Current.User.SVClientId, trip.TripGUID);
                        Cursor = Cursors.Wait;
                        break;
                    // The signature is fetched from the second service on each visit to the tab.
                    case "Signature":
                        SchTrip signatureTrip = (SchTrip)DataContext;
                        Service2Client myProxy = App.Current.GetService2Proxy();
                        myProxy.GetSignatureCompleted += new EventHandler<CymeVel.SVServiceReference2.GetSignatureCompletedEventArgs>(myProxy_GetSignatureCompleted);
                        myProxy.GetSignatureAsync(App.Current.User.SVClientId, signatureTrip.TripGUID);
                        Cursor = Cursors.Wait;
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads saved commission charges for the trip. It does nothing when the trip has no payee
        /// funding source.
        /// </summary>
        private void SetupPayeeCharges()
        {
            SchTrip schTrip = (SchTrip)DataContext;
            if (!schTrip.PayeeFundingSourceId.HasValue) return;

            SetupPayeeFundingSource();

            Cursor = Cursors.Wait;
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetPayeeTripChargesCompleted += new EventHandler<CymeVel.SVServiceReference.GetPayeeTripChargesCompletedEventArgs>(GetPayeeChargesProxy_GetPayeeTripChargesCompleted);
            client.GetPayeeTripChargesAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.TripGUID);
        }

        /// <summary>
        /// Fills the commissions tab with saved payee charges, then requests the payee funding
        /// source's billing items to build the addable list.
        /// </summary>
        void GetPayeeChargesProxy_GetPayeeTripChargesCompleted(object sender, CymeVel.SVServiceReference.GetPayeeTripChargesCompletedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            decimal totalPayeeTripCharge = 0;

            //Set DECIMAL percents right away... 
            foreach (var tripCharge in e.Result.Where(x => x.Unit.Equals("Percent", StringComparison.CurrentCultureIgnoreCase)).ToList())
            {
                // Percent charges are priced from the current ChargeTotal, e.g. rate 12.5 on 150
                // gives 18.75. This happens before the charges are hooked, so these writes trigger
                // no recalculation.
                tripCharge.ExtAmount = ChargeTotal * Convert.ToDecimal(tripCharge.Rate / 100);
            }

            e.Result.ToList().ForEach(x => totalPayeeTripCharge += x.ExtAmount);
            schTrip.PayeeTripCharge = totalPayeeTripCharge;

            decimal totComission = schTrip.PayeeTripCharge.Value;

            this.Dispatcher.Invoke((Action)(() => {
                // This label uses default banker's rounding, so 2.345 shows as 2.34, while
                // UpdateChargeTotal rounds away from zero. The write goes through the Dispatcher.
                tbPayeeTotal.Text = "Total Commissions:  $" + decimal.Round(totComission, 2).ToString();
            }));            
            
            schTrip.PayeeTripCharges = e.Result;
            foreach (var pTripCharge in e.Result)
            {
                pTripCharge.PropertyChanged += new PropertyChangedEventHandler(PayeeTripCharge_PropertyChanged);
            }
            dgPayeeTripCharges.ItemsSource = e.Result;
            int codeCount = e.Result.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();
            // The procedure code columns appear only when at least one payee charge has a
            // procedure code.
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = codeCount > 0 ? Visibility.Visible : Visibility.Hidden;
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetFundingSourceBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(GetAvailPayeeChargesProxy_GetFundingSourceBillingItemsCompleted);
            // A recurring trip uses the calendar date here without the Year 1 check.
            DateTime billingDate = schTrip.PickupEvent.RecurringParentId == Guid.Empty ? schTrip.ServiceDate : DateToUseForCalendarTrip;
            client.GetFundingSourceBillingItemsAsync(App.Current.WCFToken, App.Current.User.SVClientId, schTrip.PayeeFundingSourceId.Value,
                billingDate.ToShortDateString(), billingDate.ToShortDateString());
        }

        /// <summary>
        /// Recalculates when a payee charge's Qty or ExtAmount changes, unless UpdateChargeTotal is
        /// itself writing percent amounts. A quantity change sets ExtAmount to rate times quantity
        /// without rounding, and that write raises this handler again.
        /// </summary>
        void PayeeTripCharge_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper().Equals("QTY") || e.PropertyName.ToUpper().Equals("EXTAMOUNT"))
            {
                if (!_ignorePayeePropChange)
                {
                    if (e.PropertyName.ToUpper().Equals("QTY"))
                    {
                        TripCharge tc = (TripCharge)sender;
                        tc.ExtAmount = tc.Rate * Convert.ToDecimal(tc.Qty);
                    }
                    UpdateChargeTotal();
                }
            }
        }

        void GetAvailPayeeChargesProxy_GetFundingSourceBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            DateTime useDate = !schTrip.FromDate.HasValue ? schTrip.ServiceDate : DateToUseForCalendarTrip;
            // Keeps payee items that match the space type, are in force on the trip date, lack a
            // Run context, and pass the time and mileage tests.
            var validItems = e.Result.Where(x =>
                x.SpaceType == schTrip.PickupEvent.SpaceType &&
                useDate >= x.FromDate.Date && useDate <= x.ToDate.Date &&
                (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext != "Run"));

            ObservableCollection<FundingSourceBillingItem> defaultBillingItems = new ObservableCollection<FundingSourceBillingItem>();

            foreach (FundingSourceBillingItem bi in validItems)
            {
                if (PassTimeTest(schTrip, bi))
                {
                    if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, bi, bi.MileageRoundingDecimalPrecision.HasValue ? bi.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision))
                    {
                        defaultBillingItems.Add(bi);
                    }
                }
            }

            var existingPayeeCharges = (IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource;

            // Leaves out items already charged by BillingItemId. On a dry run, only driver-cancel
            // charges are offered.
            var availBillingItems = defaultBillingItems.Where(x =>
                existingPayeeCharges.Where(y => y.BillingItemId == x.BillingItemId).Count() == 0 &&
                (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN"))
                && (!schTrip.IsDryRun || x.IsDriverCancelCharge));

            dgPayeeFundingSourceBillingItems.ItemsSource = availBillingItems;

            Cursor = Cursors.Arrow;
        }

        #region Signature Tab
        /// <summary>
        /// Shows the signature image, its timestamp, and the straight-line distances from where it
        /// was signed to the pickup and the dropoff; without a signature all three read N/A.
        /// </summary>
        void myProxy_GetSignatureCompleted(object sender, GetSignatureCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            Signature sig = e.Result;
            if (sig != null)
            {
                // The image is built through SignatureCreator and arrives through its event, not
                // from CreateSignature's return.
                SignatureCreator sCreator = new SignatureCreator(sig.XAMLStrokes);
                sCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
                sCreator.CreateSignature();
                textBlockSigDateTime.Text = sig.DateTime.ToString();
                SchTrip st = (SchTrip)DataContext;
                SchAlgoLib.Model.GeometricsBLL geoBLL = new SchAlgoLib.Model.GeometricsBLL();
                SchAlgoLib.Model.WorldPoint wpPickUp = geoBLL.ToWorld(st.PickupEvent.EventLocation.Latitude,st.PickupEvent.EventLocation.Longitude);
                SchAlgoLib.Model.WorldPoint wpSigLoc = geoBLL.ToWorld(sig.Latitude, sig.Longitude);
                SchAlgoLib.Model.WorldPoint wpDropOff = geoBLL.ToWorld(st.DropoffEvent.EventLocation.Latitude,st.DropoffEvent.EventLocation.Longitude);
                SchAlgoLib.Model.WorldLine wlSigPu = new SchAlgoLib.Model.WorldLine(wpSigLoc, wpPickUp);
                SchAlgoLib.Model.WorldLine wlSigDo = new SchAlgoLib.Model.WorldLine(wpSigLoc, wpDropOff);
                // Meters are divided by 1609.34 to get miles, e.g. 3218.68 m shows as 2.00 miles.
                textBlockSigDistFromPU.Text = (wlSigPu.DistanceInMeters() / 1609.34).ToString("f2") + " miles";
                textBlockSigDateTimeDistFromDO.Text = (wlSigDo.DistanceInMeters() / 1609.34).ToString("f2") + " miles";
                return;
            }
            this.textBlockSigDateTime.Text = "N/A";
            this.textBlockSigDateTimeDistFromDO.Text = "N/A";
            this.textBlockSigDistFromPU.Text = "N/A";
        }

        void sigCreator_OnSignatureCreated(object sender)
        {
            SignatureCreator creator = (SignatureCreator)sender;
            imageSignature.Source = (ImageSource)creator.SignatureImage;
        }
        #endregion

        /// <summary>
        /// Hooks each history entry for note edits, binds the list, recomputes the paid total and
        /// restores the cursor.
        /// </summary>
        void chargeHistoryClient_GetTripBillingHistoryCompleted(object sender, CymeVel.SVServiceReference.GetTripBillingHistoryCompletedEventArgs e)
        {
            SchTrip st = (SchTrip)DataContext;
            foreach (TripBillingHistory tbh in e.Result)
            {
                tbh.PropertyChanged += new PropertyChangedEventHandler(tbh_PropertyChanged);
            }
            st.TripBillingHistory = e.Result;
            dgBillingHistory.ItemsSource = st.TripBillingHistory;
            UpdatePaidTotal();
            Cursor = Cursors.Arrow;
        }

        private void dgTripCharges_UnloadingRow(object sender, DataGridRowEventArgs e)
        {

        }

        /// <summary>
        /// Validates the typed distance, which is parsed with the current culture and must be
        /// positive, then sends it to the service. The trip itself is updated only in the
        /// completion handler.
        /// </summary>
        private void buttonSaveDistance_Click(object sender, RoutedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            if (schTrip != null)
            {
                double newDist = 0;

                if (double.TryParse(textBoxDistance.Text, out newDist))
                {
                    if (newDist > 0)
                    {
                        Cursor = Cursors.Wait;
                        Service1Client client = App.Current.GetSVServiceClient();
                        client.UpdateTripDistanceCompleted += new EventHandler<CymeVel.SVServiceReference.UpdateTripDistanceCompletedEventArgs>(saveDistanceProxy_UpdateTripDistanceCompleted);
                        client.UpdateTripDistanceAsync(App.Current.User.SVClientId, schTrip.TripGUID, newDist, App.Current.User.Email);
                    }
                    else
                    {
                        MessageBox.Show("Distance must be greater than 0.");
                    }
                }
                else
                {
                    MessageBox.Show("Distance is invalid.");
                }
            }
            else
            {
                MessageBox.Show("Trip is NULL");
            }
        }

        /// <summary>
        /// Saves a distance for another trip's return leg. The value is kept in a field because the
        /// completion handler needs it.
        /// </summary>
        public void UpdateReturnTripDistance(double distance)
        {
            _manuallyEnteredDistance = distance;
            Service1Client client = App.Current.GetSVServiceClient();
            client.UpdateTripDistanceCompleted += new EventHandler<CymeVel.SVServiceReference.UpdateTripDistanceCompletedEventArgs>(SaveReturnTripDistanceProxy_UpdateTripDistanceCompleted);
            SchTrip schTrip = (SchTrip)DataContext;
            client.UpdateTripDistanceAsync(App.Current.User.SVClientId, schTrip.TripGUID, distance, App.Current.User.Email);
        }

        /// <summary>
        /// Sets both routed and imported distance to the stored value without checking the service
        /// result.
        /// </summary>
        void SaveReturnTripDistanceProxy_UpdateTripDistanceCompleted(object sender, CymeVel.SVServiceReference.UpdateTripDistanceCompletedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            schTrip.RoutedDistance = schTrip.ImportedDistance = _manuallyEnteredDistance;
        }

        /// <summary>
        /// Closes the editor whatever the result. On success it re-reads the text box and copies
        /// the value into both distances before notifying the host; on failure it shows the
        /// service's error text.
        /// </summary>
        void saveDistanceProxy_UpdateTripDistanceCompleted(object sender, CymeVel.SVServiceReference.UpdateTripDistanceCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            stackPanelEditTripDist.Visibility = System.Windows.Visibility.Collapsed;
            tbDistUsed.Visibility = System.Windows.Visibility.Visible;
            buttonEditDistance.Visibility = System.Windows.Visibility.Visible;
            if (e.Result == true)
            {
                MessageBox.Show("Trip distance updated successfully.");
                double dist;
                if (Double.TryParse(textBoxDistance.Text, out dist))
                {
                    SchTrip schTrip = (SchTrip)DataContext;
                    schTrip.RoutedDistance = schTrip.ImportedDistance = dist;
                    if (OnDistanceManuallyChanged != null) OnDistanceManuallyChanged.Invoke(this);
                }
            }
            else
            {
                MessageBox.Show(e.errorString);
            }
        }

        /// <summary>
        /// Swaps the distance label for the edit panel until the save completes.
        /// </summary>
        private void butonnEditDistance_Click(object sender, RoutedEventArgs e)
        {
            stackPanelEditTripDist.Visibility = System.Windows.Visibility.Visible;
            tbDistUsed.Visibility = System.Windows.Visibility.Collapsed;
            buttonEditDistance.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void buttonLockUnlock_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Unlocking enables editing. When the box is visible, that is for a saved trip whose
        /// updates are allowed, the charges are reloaded as a non-edit load. The host receives the
        /// new state.
        /// </summary>
        private void checkBoxAllowUpdate_Checked(object sender, RoutedEventArgs e)
        {
            SetEnabledStatus(checkBoxAllowUpdate.IsChecked == true);
            if (checkBoxAllowUpdate.Visibility == Visibility.Visible)
            {
                GetChargesForCurrentTrip(false);
            }
            OnLockChargeChanged?.Invoke(checkBoxAllowUpdate.IsChecked == true);
        }

        /// <summary>
        /// Locking disables the grids and drops the grid source, so SetupForCharges passes its null
        /// check and reloads the saved charges from the server, discarding local changes.
        /// </summary>
        private void checkBoxAllowUpdate_Unchecked(object sender, RoutedEventArgs e)
        {
            dgTripCharges.IsEnabled = false;
            dgFundingSourceBillingItems.IsEnabled = false;
            dgTripCharges.ItemsSource = null;
            SetupForCharges();
            OnLockChargeChanged?.Invoke(checkBoxAllowUpdate.IsChecked == true);
        }

        /// <summary>
        /// Date of the occurrence for calendar or recurring trips. Several paths treat its default
        /// value, with Year 1, as not set.
        /// </summary>
        public DateTime DateToUseForCalendarTrip { get; set; }
        /// <summary>
        /// True while code fills or selects funding sources, so selection handlers skip host events
        /// and payee fetches.
        /// </summary>
        private bool _suppressFundingSourceChangeEvent { get; set; }

        //Payee CHarges Tab
        private void cboPayeeFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while combos are being filled. Otherwise it stores the payee source on the
            // trip and requests that source's items for the trip date.
            if (_suppressFundingSourceChangeEvent)
                return;
           

            FundingSource fs = (FundingSource)((ComboBox)sender).SelectedItem;
            if (fs != null)
            {
                SchTrip schTrip = (SchTrip)DataContext;
                schTrip.PayeeFundingSourceId = fs.FundingSourceId;
                DateTime billingDate = schTrip.PickupEvent.RecurringParentId == Guid.Empty ? schTrip.ServiceDate : DateToUseForCalendarTrip.Year == 1 ? schTrip.ServiceDate : DateToUseForCalendarTrip;
                Service1Client client = App.Current.GetSVServiceClient();
                client.GetFundingSourceBillingItemsCompleted += new EventHandler<CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(GetSelectedPayeeFundingSourceItemsProxy_GetFundingSourceBillingItemsCompleted);
                client.GetFundingSourceBillingItemsAsync(App.Current.WCFToken, App.Current.User.SVClientId, fs.FundingSourceId, billingDate.ToShortDateString(), billingDate.ToShortDateString());
            }
        }

        /// <summary>
        /// This gets the fs billing items from the server. 
        /// When the payee FS drop down changes, We want to update the
        /// Default fs charges as well as the billing items for the user to add to the charges
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GetSelectedPayeeFundingSourceItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            // Uses the same date filters as
            // GetAvailPayeeChargesProxy_GetFundingSourceBillingItemsCompleted. On a dry run, only
            // driver-cancel charges are kept.
            SchTrip schTrip = (SchTrip)DataContext;
            DateTime useDate = !schTrip.FromDate.HasValue ? schTrip.ServiceDate : DateToUseForCalendarTrip;
            var validItems = e.Result.Where(x =>
                x.SpaceType == schTrip.PickupEvent.SpaceType &&
                useDate >= x.FromDate.Date && useDate <= x.ToDate.Date &&
                (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext != "Run") &&
                (x.IsDriverCancelCharge || !schTrip.IsDryRun));

            ObservableCollection<FundingSourceBillingItem> billingItems = new ObservableCollection<FundingSourceBillingItem>();
            ObservableCollection<TripCharge> availPayeeTripCharges = new ObservableCollection<TripCharge>();

            foreach (FundingSourceBillingItem bi in validItems)
            {
                if (PassTimeTest(schTrip, bi))
                {
                    if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, bi, bi.MileageRoundingDecimalPrecision.HasValue ? bi.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision))
                    {
                        // Default items become charges at once and replace every charge in the
                        // payee grid; non-default items go to the addable list.
                        if (bi.IsDefault)
                        {
                            availPayeeTripCharges.Add(SVManager.ChargeTool.CreateRCharge(schTrip.TripGUID, 
                                SVManager.ChargeTool.DistanceRoundedUp(schTrip.ImportedDistance, bi.MileageRoundingDecimalPrecision.HasValue ? bi.MileageRoundingDecimalPrecision.Value : App.Current.MileagePrecision),
                                _prevDeletedMileageAuth, bi, schTrip.TripCharge));
                        }
                        else
                        {
                            billingItems.Add(bi);
                        }
                    }
                }
            }

            dgPayeeTripCharges.ItemsSource = availPayeeTripCharges;
            int codeCount = availPayeeTripCharges.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = codeCount > 0 ? Visibility.Visible : Visibility.Hidden;

            dgPayeeFundingSourceBillingItems.ItemsSource = billingItems;
        }

        /// <summary>
        /// Rebuilds the payee list without every charge that shares the removed one's
        /// FundingSourceBillingId. The billing item is not put back into the addable list.
        /// </summary>
        private void buttonDeletePayeeCharge_Click(object sender, RoutedEventArgs e)
        {
            TripCharge tripCharge = (TripCharge)((Button)sender).DataContext;
            var currentPayeeCharges = (IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource;
            ObservableCollection<TripCharge> filteredCharges = new ObservableCollection<TripCharge>();
            foreach (TripCharge charge in currentPayeeCharges)
            {
                if (charge.FundingSourceBillingId != tripCharge.FundingSourceBillingId)
                {
                    filteredCharges.Add(charge);
                }
            }
            dgPayeeTripCharges.ItemsSource = filteredCharges;
            UpdateChargeTotal();
        }

        /// <summary>
        /// Adds a payee charge priced from BillingDistanceRoundedUp and removes the item from the
        /// addable list by matching both ids. The same client-17 admin check applies.
        /// </summary>
        private void buttonAddPayeeCharge_Click(object sender, RoutedEventArgs e)
        {
            if (!App.Current.IsAdmin)
            {
                if (App.Current.User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to add charge.");
                    return;
                }
            }
            SchTrip schTrip = (SchTrip)DataContext;
            FundingSourceBillingItem billingItem = (FundingSourceBillingItem)((Button)sender).DataContext;
            List<TripCharge> payeeTripCharges = ((IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource).ToList();

            payeeTripCharges.Add(SVManager.ChargeTool.CreateRCharge(schTrip.TripGUID, schTrip.BillingDistanceRoundedUp, _prevDeletedMileageAuth, billingItem, schTrip.TripCharge));
            dgPayeeTripCharges.ItemsSource = payeeTripCharges;
            int codeCount = payeeTripCharges.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = codeCount > 0 ? Visibility.Visible : Visibility.Hidden;

            List<FundingSourceBillingItem> billingItems = ((IEnumerable<FundingSourceBillingItem>)dgPayeeFundingSourceBillingItems.ItemsSource).ToList();
            ObservableCollection<FundingSourceBillingItem> filteredBillingItems = new ObservableCollection<FundingSourceBillingItem>();
            foreach (var bi in billingItems)
            {
                if (bi.BillingItemId != billingItem.BillingItemId || bi.FundingSourceBillingItemId != billingItem.FundingSourceBillingItemId)
                {
                    filteredBillingItems.Add(bi);
                }
            }
            dgPayeeFundingSourceBillingItems.ItemsSource = filteredBillingItems;
            UpdateChargeTotal();
        }

        private void PayeeQtyTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Copies the commission grid onto the trip for saving, but only when the tab is visible
        /// and a payee source is selected. If the grid has no source, the payee id stays null;
        /// otherwise the payee total is the sum rounded to cents away from zero.
        /// </summary>
        internal void SaveCommissions()
        {
            if (tabItemPayeeCharges.Visibility == System.Windows.Visibility.Visible)
            {
                FundingSource fs = (FundingSource)cboPayeeFundingSource.SelectedItem;
                if (fs != null)
                {
                    SchTrip schTrip = (SchTrip)DataContext;
                    schTrip.PayeeTripCharges = new ObservableCollection<TripCharge>();
                    schTrip.PayeeFundingSourceId = null;

                    var payeeTripCharges = (IEnumerable<TripCharge>)dgPayeeTripCharges.ItemsSource;
                    if (payeeTripCharges != null)
                    {
                        schTrip.PayeeFundingSourceId = fs.FundingSourceId;
                        foreach (TripCharge tc in payeeTripCharges)
                        {
                            schTrip.PayeeTripCharges.Add(tc);
                        }
                        schTrip.PayeeTripCharge = decimal.Round(schTrip.PayeeTripCharges.Select(x => x.ExtAmount).Sum(), 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }

        /// <summary>
        /// Counts BillingDistance changes that reach the Estimated check in
        /// schTrip_PropertyChanged. Only the first one is skipped.
        /// </summary>
        int _numTimeBillingDistChanged;
        /// <summary>
        /// Set once PopulateTripCharges has bound the charges; exposed as InitComplete.
        /// </summary>
        bool _bGotTripCharges;
        /// <summary>
        /// Distance last sent by UpdateReturnTripDistance, applied to the trip when that call
        /// completes.
        /// </summary>
        double _manuallyEnteredDistance;
        /// <summary>
        /// True only while UpdateChargeTotal writes percent amounts, so
        /// PayeeTripCharge_PropertyChanged skips them.
        /// </summary>
        bool _ignorePayeePropChange;

        /// <summary>
        /// This is the previously deleted Mileage auth / code. It is passed in when needing to recalc charges
        /// outsidet the constructor
        /// </summary>
        private string _prevDeletedMileageAuth = string.Empty;

        #region Properties
        /// <summary>
        /// OnUpdatingChargesBegin fires when a main billing item request is sent, and
        /// OnUpdatingChargesEnd when one comes back. Payee requests raise neither event.
        /// </summary>
        public event UpdatingChargesBegin OnUpdatingChargesBegin;
        public event UpdatingChargesEnd OnUpdatingChargesEnd;
        public event NoChangeAccessMessage OnNoChangeAccessMessage;
        public event FundingSourceChange OnFundingSourceChange;
        public event DistCalcMethodChange OnDistCalcMethodChange;
        public event DistanceManuallyChanged OnDistanceManuallyChanged;
        public event InitialGetCharges OnInitialGetCharges;
        public event LockChargeChanged OnLockChargeChanged;

        /// <summary>
        /// When true, schTrip_PropertyChanged ignores trip changes. SetupForCharges sets it back to
        /// false.
        /// </summary>
        public bool IgnoreTripChanges { get; set; }
        /// <summary>
        /// Static, so it applies to all ChargeControl instances at once.
        /// </summary>
        public static bool IgnoreEventChanges { get; set; }

        public event TotalChargeChange OnTotalChargeChange;
        /// <summary>
        /// Sum of the charges, each rounded to cents, as computed by UpdateChargeTotal. Percent
        /// commissions are priced from it.
        /// </summary>
        public decimal ChargeTotal { get; set; }

        /// <summary>
        /// False until the trip's charges, saved or empty, have been bound.
        /// </summary>
        public bool InitComplete
        {
            get { return _bGotTripCharges; }
        }
        public event TotalPaidChange OnTotalPaidChange;
        /// <summary>
        /// Sum of payment amounts in the billing history, as computed by UpdatePaidTotal.
        /// </summary>
        public decimal PaidTotal { get; set; }

        #endregion Properties

        #region Delegate declarations
        public delegate void UpdatingChargesBegin(object sender);

        public delegate void UpdatingChargesEnd(object sender);

        public delegate void NoChangeAccessMessage(object sender);

        public delegate void FundingSourceChange(object sender);

        public delegate void DistCalcMethodChange(object sender);

        public delegate void DistanceManuallyChanged(object sender);

        public delegate void TotalChargeChange(object chargeControl);

        public delegate void TotalPaidChange(object chargeControl);
        public delegate void InitialGetCharges(object sender);

        /// <summary>
        /// OnLockChargeChanged is raised with the checkbox state, a boxed bool, as its argument,
        /// not with the control.
        /// </summary>
        public delegate void LockChargeChanged(object sender);
        #endregion

        /// <summary>
        /// Upper-cased header of the last tab handled by TabControl_SelectionChanged.
        /// </summary>
        private String currentTab = String.Empty;

        /// <summary>
        /// Billing items from the last main response that passed the date, time and mileage
        /// filters. UpdateAvailableCharges and the pickup time handler read them.
        /// </summary>
        private ObservableCollection<FundingSourceBillingItem> _availableTripCharges = new ObservableCollection<FundingSourceBillingItem>();
    }
}
