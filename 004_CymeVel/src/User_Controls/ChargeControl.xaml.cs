/*
 * Shows and edits the billing of one trip, taken from the DataContext as a SchTrip: its charges,
 * commission (payee) charges, billing history, billing distance and signature. SetupForCharges is
 * the public entry point: it either asks the service for a saved trip's charges or starts an empty
 * list, then loads funding sources and calls GetChargesForCurrentTrip, whose callback adds default
 * charges and fills the list of charges a user may still add. Property-change handlers on the
 * trip, its pickup event and each charge rerun that fetch or recompute totals, and
 * UpdateChargeTotal feeds ChargeTotal into percentage commissions. Every service call is
 * asynchronous, so state passes between callbacks through fields such as _availableTripCharges and
 * _prevDeletedMileageAuth, several suppress and ignore flags, and settings cached on App. Users of
 * the RestrictedClientId client who are not admins are refused when they try to change charges or
 * history.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using MessageBox = System.Windows.MessageBox;

namespace CymeVel.User_Controls
{
    public partial class ChargeControl
    {
        /// <summary>
        /// Client id compared with the logged-in user's SVClientId. For that client, users who are
        /// not admins are refused when adding, removing or editing charges and billing history, and
        /// default charges are withheld from new or edited trips.
        /// </summary>
        private const int RestrictedClientId = 17;

        public delegate void UpdatingChargesBegin(object sender);

        public delegate void UpdatingChargesEnd(object sender);

        public delegate void NoChangeAccessMessage(object sender);

        public delegate void FundingSourceChange(object sender);

        public delegate void DistCalcMethodChange(object sender);

        public delegate void DistanceManuallyChanged(object sender);

        public delegate void InitialGetCharges(object sender);

        public delegate void LockChargeChanged(object sender);

        /// <summary>
        /// Raised by GetChargesForCurrentTrip just before it asks the service for billing items. It
        /// is not raised when that method returns early for a locked saved trip.
        /// </summary>
        public event UpdatingChargesBegin OnUpdatingChargesBegin;

        /// <summary>
        /// Raised as the first step when billing items arrive in
        /// GetFundingSourceBillingItemsCompleted, before the results are processed, so it pairs
        /// with OnUpdatingChargesBegin even if processing then fails.
        /// </summary>
        public event UpdatingChargesEnd OnUpdatingChargesEnd;

        /// <summary>
        /// Raised from tc_PropertyChanged instead of recalculating, when a user without admin
        /// rights in the RestrictedClientId client changes a charge.
        /// </summary>
        public event NoChangeAccessMessage OnNoChangeAccessMessage;

        /// <summary>
        /// Raised when the main funding source combo selection changes, except while
        /// _suppressFundingSourceChangeEvent is set around selection changes made by code.
        /// </summary>
        public event FundingSourceChange OnFundingSourceChange;

        /// <summary>
        /// Raised by radioDist_Checked only when switching the distance mode changed the trip's
        /// BillingDistance, after the charges were recalculated.
        /// </summary>
        public event DistCalcMethodChange OnDistCalcMethodChange;

        /// <summary>
        /// Raised after the service confirms a distance saved from the edit box and the trip's
        /// routed and imported distances have been set to it.
        /// </summary>
        public event DistanceManuallyChanged OnDistanceManuallyChanged;

        /// <summary>
        /// Raised after the saved charges of an existing trip arrive and funding source loading has
        /// been started.
        /// </summary>
        public event InitialGetCharges OnInitialGetCharges;

        /// <summary>
        /// Raised when checkBoxAllowUpdate toggles; the sender argument carries the new checked
        /// state as a boxed bool, not this control.
        /// </summary>
        public event LockChargeChanged OnLockChargeChanged;

        /// <summary>
        /// When true, schTrip_PropertyChanged ignores every trip property change; SetupForCharges
        /// resets it to false.
        /// </summary>
        public bool IgnoreTripChanges { get; set; }

        /// <summary>
        /// Static, so setting it mutes PickupEvent_PropertyChanged in every ChargeControl at once,
        /// not only in this one.
        /// </summary>
        public static bool IgnoreEventChanges { get; set; }
        public delegate void TotalChargeChange(object chargeControl);
        
        /// <summary>
        /// Raised by UpdateChargeTotal each time the total is recomputed for a non-null trip;
        /// exceptions from handlers, or from having none attached, are swallowed there.
        /// </summary>
        public event TotalChargeChange OnTotalChargeChange;

        /// <summary>
        /// Sum of the trip charges, each rounded to cents away from zero; written by
        /// UpdateChargeTotal and used as the base for percentage commissions.
        /// </summary>
        public decimal ChargeTotal { get; set; }

        /// <summary>
        /// True once PopulateTripCharges has bound the trip's charge list, whether it was loaded
        /// from the service or started empty for an unsaved trip.
        /// </summary>
        public bool InitComplete
        {
            get { return _bGotTripCharges; }
        }

        /// <summary>
        /// Raised by UpdatePaidTotal after PaidTotal is recomputed from the billing history.
        /// </summary>
        public event TotalPaidChange OnTotalPaidChange;
        public delegate void TotalPaidChange(object chargeControl);

        /// <summary>
        /// Sum of billing history amounts whose type contains PAYMENT; recomputed whenever history
        /// is loaded or an entry is added.
        /// </summary>
        public decimal PaidTotal { get; set; }
        /// <summary>
        /// AuthNo of the last mileage charge removed by schTrip_PropertyChanged after a distance
        /// change; passed to every CreateRCharge call so that replacement charges can carry it.
        /// </summary>
        String _prevDeletedMileageAuth = string.Empty;

        /// <summary>
        /// Set only by PopulateTripCharges and never reset after the constructor, so InitComplete
        /// stays true after the first load.
        /// </summary>
        private bool _bGotTripCharges;
        /// <summary>
        /// Counts BillingDistance notifications for a saved trip in Imported mode while updates are
        /// allowed; only the first such notification, seen while the count is 0, is skipped.
        /// </summary>
        private int _numTimeBillingDistChanged;
        /// <summary>
        /// Billing items that pass the date, space type, time and mileage tests for the trip,
        /// refilled on each non-payee billing item fetch. UpdateAvailableCharges filters it down to
        /// what can still be added, and PickupEvent_PropertyChanged searches it for time-bound
        /// defaults.
        /// </summary>
        private ObservableCollection<FundingSourceBillingItem> _availableTripCharges = new ObservableCollection<FundingSourceBillingItem>();

        public ChargeControl()
        {
            Loaded += new RoutedEventHandler(ChargeControl_Loaded);
            InitializeComponent();
            _bGotTripCharges = false;
            // Only admins or users with AllowScheduleEdit get the button that opens the distance
            // edit box.
            if ((((App)System.Windows.Application.Current).IsAdmin) || ((App)System.Windows.Application.Current).User.AllowScheduleEdit)
                buttonEditDistance.Visibility = Visibility.Visible;
            else
                buttonEditDistance.Visibility = Visibility.Collapsed;

            // Fetches the default signature URL up front so that, when a trip has no signature,
            // myProxy_GetSignatureCompleted can decide at once whether to offer
            // btnUseDefaultSignature.
            SVServiceReference2.Service2Client proxy = ((App)System.Windows.Application.Current).GetService2Proxy();
            proxy.GetUrlForDefaultSignatureCompleted += new EventHandler<SVServiceReference2.GetUrlForDefaultSignatureCompletedEventArgs>(Client_GetUrlForDefaultSignatureCompleted);
            proxy.GetUrlForDefaultSignatureAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Stays empty until the lookup succeeds; an error leaves it empty, which keeps the default
        /// signature button hidden.
        /// </summary>
        String defaultSignatureURI = string.Empty;
        private void Client_GetUrlForDefaultSignatureCompleted(object sender, SVServiceReference2.GetUrlForDefaultSignatureCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                defaultSignatureURI = string.Empty;
                return;
            }

            defaultSignatureURI = e.Result.ToString();
        }

        /// <summary>
        /// When the control loads, syncs the distance mode radios with the current funding source
        /// and, if the commissions tab is already visible, loads the payee charges.
        /// </summary>
        void ChargeControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetDistCalMethod();
            if (tabItemPayeeCharges.Visibility == Visibility.Visible)
            {
                SetupPayeeCharges();
            }
        }

        /// <summary>
        /// Checks the radio that matches SchTrip.DistCalcMode, read through the type rather than
        /// the DataContext trip, then hides modes that do not apply. Nothing here makes
        /// radioEstimated or radioRouted visible again once they are collapsed.
        /// </summary>
        void SetDistCalMethod()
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
            }
            // Estimated is offered only while it is the active mode; once another mode is chosen
            // it disappears.
            if (radioEstimated.IsChecked != true)
            {
                radioEstimated.Visibility = Visibility.Collapsed;
            }

            var selectedFs = (FundingSource) (cboFundingSource.SelectedItem);
            if (selectedFs != null)
            {
                // Imported is shown only when the selected funding source bills distance from
                // imported values; with no selection the Imported radio keeps its current
                // visibility.
                radioImported.Visibility = selectedFs.DistChargeCalcMode ==
                                         FundingSource.DistanceChargeCalcMode.Imported
                                             ? Visibility.Visible
                                             : Visibility.Collapsed;

                // When neither alternative is visible Routed is hidden as well, leaving no choice
                // to make.
                if (radioImported.Visibility == Visibility.Collapsed && radioEstimated.Visibility == Visibility.Collapsed)
                {
                    radioRouted.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Runs for any distance radio being checked, including checks made by SetDistCalMethod. It
        /// compares BillingDistance read before and after the mode switch to decide whether the
        /// charges must be rebuilt.
        /// </summary>
        void radioDist_Checked(object sender, RoutedEventArgs e)
        {
            var schTrip = ((SchTrip)(this.DataContext));
            if (schTrip == null)
                return;
            var origDist = schTrip.BillingDistance;
            var radio = (RadioButton)sender;
            if (radio == radioImported)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Imported;
            }
            else if (radio == radioRouted)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            else if (radio == radioEstimated)
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Estimated;
            }
            // Shows the distance rounded to the application's MileagePrecision; for example
            // 12.3456 with precision 2 shows as 12.35.
            tbDistUsed.Text = Decimal.Round(Convert.ToDecimal(schTrip.BillingDistance), ((App)System.Windows.Application.Current).MileagePrecision).ToString();

            var newDist = schTrip.BillingDistance;

            // Only a real change in billing distance triggers a full recalculation; if both modes
            // give the same distance the existing charges, manual ones included, are kept.
            if (origDist != newDist)
            {
                RecalcCharges();
                if (OnDistCalcMethodChange != null)
                {
                    OnDistCalcMethodChange(this);
                }
            }
        }

        /// <summary>
        /// Clear charges, and recalculate.
        /// </summary>
        public void RecalcCharges()
        {
            // Clearing charges recalcs billing distance
            ((SchTrip)(this.DataContext)).TripCharges.Clear();
            // Passing true routes the results to the edit callback, which for the
            // RestrictedClientId client withholds default charges unless the user is an admin.
            GetChargesForCurrentTrip(true);
        }

        /// <summary>
        /// Updates the list of the charges that are still available to be made.
        /// </summary>
        protected void UpdateAvailableCharges()
        {
            var schTrip = (SchTrip)(DataContext);
            // A billing item is offered only if no trip charge already has its BillingItemId and
            // its ChargeContext does not contain RUN in any letter case. The grid receives the
            // deferred LINQ query itself, not a materialized list.
            IEnumerable<FundingSourceBillingItem> available =
                _availableTripCharges.Where(
                    x => schTrip.TripCharges.Where(y => y.BillingItemId == x.BillingItemId).Count() == 0 && (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN")));
            dgFundingSourceBillingItems.ItemsSource = available;
        }

        protected void AddCharge(FundingSourceBillingItem fsbi)
        {
            // Registers the billing item in the shared FundingSourceBillingItemHolder;
            // GetFundingSourceBillingItemsCompleted and SetupForCharges clear that holder before a
            // new round of additions.
            FundingSourceBillingItemHolder.AddFundingSoruceBillingItem(fsbi);
            var schTrip = (SchTrip)DataContext;

            // The billing item's own MileageRoundingDecimalPrecision, when set, overrides the
            // application-wide MileagePrecision for this charge's distance.
            int distanceMileageDecimalPrecision = ((App)System.Windows.Application.Current).MileagePrecision;
            if (fsbi.MileageRoundingDecimalPrecision != null)
                distanceMileageDecimalPrecision = fsbi.MileageRoundingDecimalPrecision.Value;

            // The charge is built from the trip's ImportedDistance, not BillingDistance, passed
            // through ChargeTool.DistanceRoundedUp, together with the last removed mileage AuthNo
            // and the trip's TripCharge.
            var tc = SVManager.ChargeTool.CreateRCharge(schTrip.TripGUID, SVManager.ChargeTool.DistanceRoundedUp(schTrip.ImportedDistance, distanceMileageDecimalPrecision), _prevDeletedMileageAuth, fsbi, schTrip.TripCharge);
            // Subscribing lets Qty edits in the grid reprice the charge through
            // tc_PropertyChanged. AddCharge does not update totals itself; its callers do.
            tc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tc_PropertyChanged);
            schTrip.TripCharges.Add(tc);
        }

        /// <summary>
        /// Recomputes PaidTotal from scratch. Entries with a null Amount are skipped, and an entry
        /// counts when its Type text contains PAYMENT in any case; for example Payment 20,
        /// Adjustment 5 and Payment 15 give 35.
        /// </summary>
        protected void UpdatePaidTotal()
        {
            var schTrip = (SchTrip)(DataContext);

            PaidTotal = decimal.Zero;
            foreach (TripBillingHistory tbh in schTrip.TripBillingHistory)
            {
                if (tbh.Amount != null)
                {
                    if (tbh.Type.ToString().ToUpper().IndexOf("PAYMENT") >= 0)
                        PaidTotal += tbh.Amount.Value;
                }
            }

            // The event is raised without a null check; any exception, including the one thrown
            // when nothing is subscribed, is swallowed, so PaidTotal keeps its new value.
            try
            {
                OnTotalPaidChange(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recomputes ChargeTotal, reprices percentage commissions from it, refreshes the total
        /// labels and raises OnTotalChargeChange. Does nothing when no trip is bound.
        /// </summary>
        protected void UpdateChargeTotal()
        {
            var schTrip = (SchTrip)(DataContext);

            if (schTrip != null)
            {
                ChargeTotal = decimal.Zero;
                foreach (TripCharge tc in schTrip.TripCharges)
                {
                    // Each charge is rounded to cents, midpoints away from zero, before it is
                    // summed: 10.005 and 2.125 become 10.01 and 2.13, for a total of 12.14.
                    ChargeTotal += Decimal.Round(Convert.ToDecimal(tc.ExtAmount), 2, MidpointRounding.AwayFromZero);
                }

                // Recalc the the % based payee charges, if any.
                List<TripCharge> payeeCharges = dgPayeeTripCharges.ItemsSource == null
                                                    ? null
                                                    : ((IEnumerable<TripCharge>) dgPayeeTripCharges.ItemsSource)
                                                          .ToList();
                // Percent commissions are priced as ChargeTotal times Rate/100, so 10 percent of
                // 12.14 is 1.214, left unrounded here. _ignorePayeePropChange keeps
                // PayeeTripCharge_PropertyChanged from re-entering this method while these
                // assignments are made.
                if (payeeCharges != null && payeeCharges.Count > 0)
                {
                    _ignorePayeePropChange = true;
                    foreach (var tc in payeeCharges.Where(x => x.Unit.ToUpper() == "PERCENT").ToList())
                    {
                        tc.ExtAmount = ChargeTotal*(tc.Rate/100);
                    }
                    _ignorePayeePropChange = false;
                }

                // Totals are shown only when a user is logged in and HideChargeInfo is off;
                // otherwise both labels are blanked. The commission total sums ExtAmount over
                // whatever the payee grid currently holds.
                if (((App)System.Windows.Application.Current).User != null && !((App) System.Windows.Application.Current).User.HideChargeInfo)
                {
                    tbTotal.Text = "Total Trip Charge:  $" + decimal.Round(ChargeTotal, 2, MidpointRounding.AwayFromZero);
                    if (dgPayeeTripCharges.ItemsSource != null)
                    {
                        var currentPayeeCharges = ((IEnumerable<TripCharge>) (dgPayeeTripCharges.ItemsSource)).ToList();
                        decimal payeeTotal = currentPayeeCharges.Sum(x => x.ExtAmount);
                        tbPayeeTotal.Text = "Total Commissions:  $" + decimal.Round(payeeTotal, 2, MidpointRounding.AwayFromZero);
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

                // Both tabs show the trip type, whether or not charge amounts are hidden.
                tbTripType.Text = schTrip.TheTripType.ToString();
                tbPayeeTripType.Text = schTrip.TheTripType.ToString();

                // Same pattern as UpdatePaidTotal: a missing subscriber or a failing handler is
                // absorbed without a trace.
                try
                {
                    OnTotalChargeChange(this);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// True as soon as any charge whose Unit is exactly MILE, case-sensitive, has Qty 0; false
        /// for a null or empty charge list.
        /// </summary>
        bool AnyDistanceChargeQtyZero()
        {
            var schTrip = (SchTrip)(DataContext);
            if (schTrip .TripCharges != null)
            {
                foreach (var tc in schTrip.TripCharges)
                {
                    if (tc.Unit == "MILE" && tc.Qty == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the clicked row's charge, since the button's DataContext is that row's
        /// TripCharge. Its billing item then reappears among the addable charges because
        /// UpdateAvailableCharges filters by the BillingItemIds currently charged.
        /// </summary>
        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            // Only users in the RestrictedClientId client need admin rights here; users of any
            // other client may remove charges.
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    MessageBox.Show("Admin rights required to remove charge.");
                    return;
                }

            }


            var schTrip = (SchTrip)(this.DataContext);
            var charge = (TripCharge)((Button)sender).DataContext;
            schTrip.TripCharges.Remove(charge);
            UpdateChargeTotal();
            UpdateAvailableCharges();
        }

        /// <summary>
        /// Adds the billing item bound to the clicked row as a new charge, then refreshes the total
        /// and drops that item from the addable list.
        /// </summary>
        private void buttonAddCharge_Click(object sender, RoutedEventArgs e)
        {
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    MessageBox.Show("Admin rights required to add charge.");
                    return;
                }

            }

            var bi = (FundingSourceBillingItem)((Button)sender).DataContext;
            AddCharge(bi);
            UpdateChargeTotal();
            UpdateAvailableCharges();
        }

        /// <summary>
        /// Opens a modal window for a new billing history entry; the entry is stored and sent to
        /// the service only in chWnd_Closed, and only if the dialog returned true.
        /// </summary>
        private void btnAddNewHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    MessageBox.Show("Admin rights required to add charge history.");
                    return;
                }
            }
            var chWnd = new PopupWindows.ChargeHistoryWindow(((SchTrip) (this.DataContext)).TripGUID, false);
            chWnd.Closed += new EventHandler(chWnd_Closed);

            chWnd.ShowDialog();
        }

        /// <summary>
        /// Makes the given collection the trip's charge list, subscribes each charge for edits,
        /// binds the grid and recomputes the total. Sets _bGotTripCharges, which InitComplete
        /// reports.
        /// </summary>
        void PopulateTripCharges(ObservableCollection<TripCharge> tripCharges)
        {
            var schTrip = (SchTrip)(DataContext);

            if (schTrip == null)
                return; // Should not happen, but who knows?

            // The grid and the trip share one collection, so grid additions and removals change
            // the trip's charges directly.
            schTrip.TripCharges = tripCharges;
            foreach(TripCharge tc in schTrip.TripCharges){
                tc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tc_PropertyChanged);
            }

            tbDistUsed.Text = Decimal.Round(Convert.ToDecimal(schTrip.BillingDistance), ((App)System.Windows.Application.Current).MileagePrecision).ToString();

            dgTripCharges.ItemsSource = schTrip.TripCharges;

            var preserveChargesCnt = schTrip.TripCharges.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();

            UpdateChargeTotal();
            _bGotTripCharges = true;
        }

        /// <summary>
        /// Returns the collection bound to the charge grid: the trip's TripCharges after
        /// PopulateTripCharges, or null after checkBoxAllowUpdate_Unchecked cleared it and before
        /// the reload finishes.
        /// </summary>
        public ObservableCollection<TripCharge> GetTripCharges()
        {
            return (ObservableCollection<TripCharge>)dgTripCharges.ItemsSource;

        }

        /// <summary>
        /// Handles edits to trip charges. A Qty change reprices the charge; the total is refreshed
        /// only on an ExtAmount notification, not directly after the assignment below.
        /// </summary>
        void tc_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            // For the RestrictedClientId client an edit by a non-admin only raises
            // OnNoChangeAccessMessage; ExtAmount and the total are not recomputed and the edited
            // value is not undone here.
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    if (OnNoChangeAccessMessage != null)
                    {
                        OnNoChangeAccessMessage(this);
                    }
                    return;
                }

            }

            // If qty changed, this means the ExtAmount will have to be recalculated
            TripCharge tc = (TripCharge)sender; 
            
            if (e.PropertyName == "Qty")
            {
                // Example: Rate 2.35 and Qty 12.5 give 29.375, stored as 29.38 because midpoints
                // round away from zero.
                decimal extAmount = Decimal.Round(tc.Rate * Convert.ToDecimal(tc.Qty), 2, MidpointRounding.AwayFromZero);
                tc.ExtAmount = extAmount;
            }

            // If ExtAmount changed, subtotal will also change
            if (e.PropertyName == "ExtAmount")
            {
                UpdateChargeTotal();
            }
        }

        /// <summary>
        /// Runs when the history window closes. A true DialogResult means the window's DataContext
        /// holds the new entry, which is shown at once and sent to the service without waiting for
        /// the reply.
        /// </summary>
        void chWnd_Closed(object sender, EventArgs e)
        {
            var chWnd = sender as ChargeHistoryWindow;
            if (chWnd != null)
            {
                if (chWnd.DialogResult != null && chWnd.DialogResult.Value == true)
                {
                    var tbh = (TripBillingHistory)chWnd.DataContext;
                    // Subscribing means later Note edits on this entry are pushed to the service
                    // by tbh_PropertyChanged.
                    tbh.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tbh_PropertyChanged);
                    ((SchTrip)(this.DataContext)).TripBillingHistory.Add((TripBillingHistory)chWnd.DataContext);
                    SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                    // No completion handler is attached to this call, so its outcome is not
                    // observed here.
                    proxy.AddNewTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, tbh, ((App)System.Windows.Application.Current).User.Email);
                    UpdatePaidTotal();
                }
            }
        }

        /// <summary>
        /// Sends each Note change of a billing history entry to the service as its own asynchronous
        /// update; other property changes are ignored.
        /// </summary>
        void tbh_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Note")
            {
                var tripBillingHistory = ((TripBillingHistory)sender);
                SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                proxy.UpdateTripBillingHistoryNoteAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, tripBillingHistory.TripBillingHistoryId, tripBillingHistory.Note);
            }

        }

        /// <summary>
        /// Work happens only while the charge grid has no ItemsSource: on first use, or after
        /// checkBoxAllowUpdate_Unchecked cleared it. It sets tab visibility, status and driver
        /// text, and then either requests the saved charges or starts an empty list.
        /// </summary>
        public void SetupForCharges()
        {
            IgnoreTripChanges = false;

            SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
            if (dgTripCharges.ItemsSource == null)
            {
                // If we already have the charges, we don't need to get them
                var schTrip = (SchTrip)this.DataContext;

                // If user has entered a payee, enable the tab, but it does not matter
                // which payee we've chosen - the charge will be zero for those payees with
                // a percentage commission but no other charges.
                tabItemPayeeCharges.Visibility = Visibility.Collapsed;
                // GetValueOrDefault(0) treats a null payee id like 0, so the commissions tab stays
                // collapsed unless a positive payee id is set.
                if (schTrip.PayeeFundingSourceId.GetValueOrDefault(0) > 0)
                {
                    tabItemPayeeCharges.Visibility = Visibility.Visible;
                }

                if (tabItemCharges.Visibility == Visibility.Visible)
                {
                    tbDriver.Text = schTrip.DriverNameSummary;
                    // A dry run takes precedence; otherwise the trip counts as performed only when
                    // both pickup and dropoff have a perform time. The driver lookup uses employee
                    // id 0 when the trip has none.
                    if (schTrip.IsDryRun)
                    {
                        tbStatus.Text = "Dry Run";
                        GetDriverNameFromServer(schTrip.DriverEmployeeId.GetValueOrDefault());
                    }
                    else
                    {
                        if (schTrip.PickupEvent.PerformDateTime != null &&
                            schTrip.DropoffEvent.PerformDateTime != null)
                        {
                            tbStatus.Text = "Performed";
                            GetDriverNameFromServer(schTrip.DriverEmployeeId.GetValueOrDefault());
                        }
                        else
                        {
                            tbStatus.Text = "Scheduled";
                            tbDriver.Text = "(not yet performed)";
                        }
                    }
                }

                // Users who may see the trip's funding source get the charges and history tabs;
                // for others those tabs and the signature tab are hidden.
                if (CanUserViewFundingSource(schTrip.FundingSourceId))
                {
                    tabItemCharges.Visibility = Visibility.Visible;
                    tabItemHistory.Visibility = Visibility.Visible;

                    // Add PropertyChanged event handlers if change of FS, or default time, or ref time happens.
                    schTrip.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(schTrip_PropertyChanged);
                    // The trip and its pickup event are watched so that funding source, distance,
                    // space type and requested time changes rebuild the default charges.
                    schTrip.PickupEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PickupEvent_PropertyChanged);
                    // Only get trip charges if the trip has been saved previously, otherwise we don't have a guid
                    if (schTrip.TripGUID != Guid.Empty)
                    {
                        // For a saved trip with ChargeControlAllowUpdate on, the box is shown and
                        // starts unchecked, so the grids start disabled until the user opts in;
                        // with it off, the box is hidden and checked, leaving the grids enabled.
                        checkBoxAllowUpdate.Visibility = ((App) System.Windows.Application.Current).ChargeControlAllowUpdate
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed; 
                        checkBoxAllowUpdate.IsChecked = !((App) System.Windows.Application.Current).ChargeControlAllowUpdate;

                        SetEnabledStatus(checkBoxAllowUpdate.IsChecked == true);

                        // The holder is emptied before the saved charges load; AddCharge refills
                        // it as default charges are added later.
                        FundingSourceBillingItemHolder.Clear();
                        proxy.GetTripChargesCompleted += new EventHandler<SVServiceReference.GetTripChargesCompletedEventArgs>(clientSetup_GetTripChargesCompleted);
                        proxy.GetTripChargesAsync(((App) System.Windows.Application.Current).WCFToken,
                                         ((App) System.Windows.Application.Current).User.SVClientId,
                                         schTrip.TripGUID);

                    }
                    else
                    {
                        // An unsaved trip has an empty TripGUID, so there is nothing to fetch: it
                        // starts with an empty charge list and goes straight to funding source
                        // loading, whose callback computes the default charges.
                        checkBoxAllowUpdate.Visibility = Visibility.Collapsed;
                        checkBoxAllowUpdate.IsChecked = true;

                        PopulateTripCharges(new ObservableCollection<TripCharge>());

                        LoadFundingSourcesForCharges();
                    }
                }
                else
                {
                    // Without rights to the trip's funding source, the charge, history and
                    // signature tabs are hidden; the commissions tab, if visible, is selected
                    // instead.
                    tabItemCharges.Visibility = Visibility.Hidden;
                    tabItemHistory.Visibility = Visibility.Hidden;
                    tabItemSignature.Visibility = Visibility.Hidden;
                    if (tabItemPayeeCharges.Visibility == Visibility.Visible)
                    {
                        tabControlMain.SelectedItem = tabItemPayeeCharges;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the driver by employee id; the reply replaces the driver text with the server's
        /// NameSummary.
        /// </summary>
        private void GetDriverNameFromServer(int driverEmployeeId)
        {
            ReportService.ReportingServiceClient proxy = ((App)System.Windows.Application.Current).GetReportServiceClient();
            proxy.GetNEmployeeLiteByIdCompleted += new EventHandler<ReportService.GetNEmployeeLiteByIdCompletedEventArgs>(Client_GetNEmployeeLiteByIdCompleted);
            proxy.GetNEmployeeLiteByIdAsync(((App) System.Windows.Application.Current).WCFToken,
                ((App) System.Windows.Application.Current).User.SVClientId, driverEmployeeId);
        }

        private void Client_GetNEmployeeLiteByIdCompleted(object sender, ReportService.GetNEmployeeLiteByIdCompletedEventArgs e)
        {
            // Dispatcher.Invoke moves the update onto the UI thread before touching tbDriver; a
            // null result leaves the text set earlier from DriverNameSummary.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (e.Result != null)
                {
                    tbDriver.Text = e.Result.NameSummary;
                }
            }));
        }

        /// <summary>
        /// One switch for every editing surface: both charge grids, both billing item grids and
        /// both funding source combo boxes.
        /// </summary>
        private void SetEnabledStatus(bool isEnabled)
        {
            dgFundingSourceBillingItems.IsEnabled = isEnabled;
            dgTripCharges.IsEnabled = isEnabled;
            dgPayeeFundingSourceBillingItems.IsEnabled = isEnabled;
            dgPayeeTripCharges.IsEnabled = isEnabled;
            cboPayeeFundingSource.IsEnabled = isEnabled;
            cboFundingSource.IsEnabled = isEnabled;
        }

        /// <summary>
        /// An empty FundingSourceIds list means no restriction, so any id passes; otherwise the id
        /// must be in the list.
        /// </summary>
        private bool CanUserViewFundingSource(int fundingSourceId)
        {
            return ((App) System.Windows.Application.Current).User.FundingSourceIds.Count == 0 ||
                   ((App) System.Windows.Application.Current).User.FundingSourceIds.Contains(fundingSourceId);
        }

        /// <summary>
        /// True when at least one active funding source is flagged as a payee.
        /// </summary>
        private bool IsPayeeFundingSources()
        {
            return ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(x => x.IsPayee).Count() >
                   0;
        }

        /// <summary>
        /// Rebuilds default charges when the pickup event's SpaceType or ReqTime changes. It acts
        /// only for unsaved trips or while checkBoxAllowUpdate is checked, and the static
        /// IgnoreEventChanges mutes it in every instance.
        /// </summary>
        void PickupEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (IgnoreEventChanges)
                return;
            var schTrip = (SchTrip)(DataContext);

            if (schTrip == null)
                return;

            if (schTrip.TripGUID == Guid.Empty || checkBoxAllowUpdate.IsChecked == true)
            {
                if (schTrip != null && schTrip.TripCharges != null)
                {
                    // A new space type can change every applicable billing item, so all charges,
                    // manual ones included, are dropped before the refetch.
                    if (e.PropertyName == "SpaceType")
                    {
                        // Clear all charges and recalculate based on new SpaceType
                        ((SchTrip)(this.DataContext)).TripCharges.Clear();
                        GetChargesForCurrentTrip(true);
                    }
                    else if (e.PropertyName == "ReqTime" && schTrip != null)
                    {
                        // For a new requested time only time-bound defaults are dropped: a charge
                        // goes when its billing item, found in _availableTripCharges by
                        // FundingSourceBillingItemId, has a from or to time and IsDefault. The
                        // refetch skips items still charged, so it re-adds only defaults that pass
                        // PassTimeTest for the new time.
                        if (schTrip.TripCharges != null && schTrip.TripCharges.Count > 0)
                        {
                            for (int i = 0; i < ((SchTrip)(this.DataContext)).TripCharges.Count(); i++)
                            {
                                var myCharge = ((SchTrip)(this.DataContext)).TripCharges[i];
                                var fsbi = _availableTripCharges.Where(
                                    x => x.FundingSourceBillingItemId == myCharge.FundingSourceBillingId).FirstOrDefault();

                                if (fsbi != null && (fsbi.ChargeFromTime != null || fsbi.ChargeToTime != null))
                                {
                                    if (fsbi != null && fsbi.IsDefault)
                                    {
                                        ((SchTrip)(this.DataContext)).TripCharges.RemoveAt(i);
                                        i--; // Counter the loop's i++
                                    }
                                }
                            }
                            GetChargesForCurrentTrip(true);
                        }
                        else
                        {
                            GetChargesForCurrentTrip(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps an application-wide copy of the saved charges as new TripCharge objects built
        /// field by field, so later edits to the bound charges do not change the copies; then binds
        /// the originals, starts funding source loading and raises OnInitialGetCharges.
        /// </summary>
        void clientSetup_GetTripChargesCompleted(object sender, SVServiceReference.GetTripChargesCompletedEventArgs e)
        {
            ((App) System.Windows.Application.Current).CurrentTripExCharges = new ObservableCollection<TripCharge>();
            foreach (var tc in e.Result)
            {
                ((App) System.Windows.Application.Current).CurrentTripExCharges.Add(new TripCharge
                    {
                        BillingItemId = tc.BillingItemId,
                        Description = tc.Description,
                        ExtAmount = tc.ExtAmount,
                        FreeQty = tc.FreeQty,
                        FundingSourceBillingId = tc.FundingSourceBillingId,
                        FundingSourceId = tc.FundingSourceId,
                        IsCopay = tc.IsCopay,
                        ProcedureCode = tc.ProcedureCode,
                        Qty = tc.Qty,
                        Rate = tc.Rate,
                        TripChargeId = tc.TripChargeId,
                        TripGUID = tc.TripGUID,
                        Unit = tc.Unit,
                        AuthNo = tc.AuthNo
                    });
            }
            PopulateTripCharges(e.Result);

            LoadFundingSourcesForCharges();
            if (OnInitialGetCharges != null)
            {
                OnInitialGetCharges(this);
            }
        }

        /// <summary>
        /// Runs only while the main combo has no items. The funding source list is cached on App,
        /// so only the first control that needs it calls the service; later ones go straight to
        /// setup.
        /// </summary>
        protected void LoadFundingSourcesForCharges()
        {
            SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
            if (cboFundingSource.ItemsSource == null)
            {
                // Only do this once
                if (((App)System.Windows.Application.Current).FundingSourceList == null)
                {
                    proxy.GetFundingSourcesCompleted += new EventHandler<SVServiceReference.GetFundingSourcesCompletedEventArgs>(clientSetup_GetFundingSourcesCompleted);
                    proxy.GetFundingSourcesAsync(((App)System.Windows.Application.Current).WCFToken,
                                                 ((App)System.Windows.Application.Current).User.SVClientId);
                }
                else
                {
                    SetupFundingSourceAndCharges();
                }
            }
        }

        /// <summary>
        /// Applies the user's restrictions before caching the list on App. With FundingSourceIds
        /// set only those sources are kept, and PayeeIds then adds matching sources; with only
        /// PayeeIds set the list holds payees alone; with neither set the full result is cached.
        /// </summary>
        void clientSetup_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            if (((App)System.Windows.Application.Current).User.FundingSourceIds.Count > 0 ||
                ((App)System.Windows.Application.Current).User.PayeeIds.Count > 0)
            {
                List<FundingSource> fundingSources = new List<FundingSource>();
                if (((App)System.Windows.Application.Current).User.FundingSourceIds.Count > 0)
                {
                    fundingSources = e.Result.Where(f => ((App)System.Windows.Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId)).ToList();
                }

                if (((App)System.Windows.Application.Current).User.PayeeIds.Count > 0)
                {
                    var payees = e.Result.Where(f => ((App)System.Windows.Application.Current).User.PayeeIds.Contains(f.FundingSourceId)).ToList();
                    fundingSources.AddRange(payees);
                }

                ((App)System.Windows.Application.Current).FundingSourceList = fundingSources.ToObservableCollection();
            }// user restricted to particular funding source
            else
            {
                ((App)System.Windows.Application.Current).FundingSourceList = e.Result;
            }

            // Continues into combo setup and the default charge fetch.
            SetupFundingSourceAndCharges();
        }

        /// <summary>
        /// Binds the funding source combos, watches the trip's customer and requests billing items
        /// without the edit flag, so the RestrictedClientId rule then depends only on whether the
        /// pickup event's TripGUID is empty.
        /// </summary>
        protected void SetupFundingSourceAndCharges()
        {
            SetupFundingSource();
            var schTrip = (SchTrip)(this.DataContext);
            schTrip.TripCustomer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(cust_PropertyChanged);

            GetChargesForCurrentTrip(false);
        }

        /// <summary>
        /// Skipped entirely while IgnoreTripChanges is set. A BillingDistance change rebuilds the
        /// mileage charges, and a FundingSource change rebuilds all charges.
        /// </summary>
        void schTrip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (IgnoreTripChanges)
                return;
            var schTrip = (SchTrip)(this.DataContext);
            if (schTrip != null)
            {
                if (e.PropertyName == "BillingDistance")
                {
                    tbDistUsed.Text = Decimal.Round(Convert.ToDecimal(schTrip.BillingDistance), ((App)System.Windows.Application.Current).MileagePrecision).ToString();
                    if (schTrip != null)
                    {
                        if (checkBoxAllowUpdate.IsChecked == true)
                        {
                            // Short-circuit evaluation means the counter only advances for a saved
                            // trip in Imported mode; the first such change, at count 0, is skipped
                            // and later ones fall through to the rebuild. For unsaved trips or
                            // other modes every change rebuilds.
                            if (!schTrip.TripGUID.Equals(Guid.Empty) && SchTrip.DistCalcMode == SchTrip.DistanceCalculationMode.Imported && _numTimeBillingDistChanged++ == 0)
                            { // Do nothing, this first time through
                                ;
                            }
                            else
                            {
                                if (schTrip.TripCharges != null && schTrip.TripCharges.Count > 0)
                                {
                                    for (int i = 0; i < schTrip.TripCharges.Count; i++)
                                    {
                                        // Every charge whose Unit starts with MILE in any case is
                                        // removed, and the AuthNo of the last one removed is kept
                                        // so the replacement charges from the refetch can reuse
                                        // it.
                                        if (schTrip.TripCharges[i].Unit.ToUpper().StartsWith("MILE"))
                                        {
                                            _prevDeletedMileageAuth = schTrip.TripCharges[i].AuthNo;
                                            schTrip.TripCharges.RemoveAt(i);
                                            i--; // Counter the for loop's i++
                                        }
                                    }
                                }
                                // Refetching with the edit flag re-adds the default mileage
                                // charges for the new distance; the other charges stay, because
                                // the fetch skips billing items that are already charged.
                                GetChargesForCurrentTrip(true);
                            }
                        }
                    }
                }
                else if (e.PropertyName == "FundingSource" && schTrip != null)
                {
                    // Both branches refetch; the clear only runs when charges exist, because the
                    // refetch only adds charges and would leave the old funding source's charges
                    // in place.
                    if (schTrip.TripCharges != null && schTrip.TripCharges.Count > 0)
                    {
                        // Clear all charges and recalculate based on new FundingSource
                        ((SchTrip)(this.DataContext)).TripCharges.Clear();
                        GetChargesForCurrentTrip(true);
                    }
                    else
                    {
                        GetChargesForCurrentTrip(true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same user restrictions as clientSetup_GetFundingSourcesCompleted, but
        /// afterwards only rebinds the combo boxes, without watching the customer or fetching
        /// charges.
        /// </summary>
        void client_GetFundingSourcesCompleted(object sender, SVServiceReference.GetFundingSourcesCompletedEventArgs e)
        {
            if (((App)System.Windows.Application.Current).User.FundingSourceIds.Count > 0 || 
                ((App)System.Windows.Application.Current).User.PayeeIds.Count > 0)
            {
                List<FundingSource> fundingSources = new List<FundingSource>();
                if (((App) System.Windows.Application.Current).User.FundingSourceIds.Count > 0)
                {
                    fundingSources =
                        e.Result.Where(
                            f => ((App) System.Windows.Application.Current).User.FundingSourceIds.Contains(
                                f.FundingSourceId)).ToList();
                }

                if (((App) System.Windows.Application.Current).User.PayeeIds.Count > 0)
                {
                    var payees = e.Result.Where(
                        f =>
                        ((App) System.Windows.Application.Current).User.PayeeIds.Contains(f.FundingSourceId)).ToList();
                    fundingSources.AddRange(payees);
                }

                ((App) System.Windows.Application.Current).FundingSourceList = fundingSources.ToObservableCollection();
            }
            else
            {
                ((App)System.Windows.Application.Current).FundingSourceList = e.Result;
            }

            SetupFundingSource();
        }

        /// <summary>
        /// Setup controls that depend on funding source list being loaded.
        /// </summary>
        protected void SetupFundingSource()
        {
            // While set, the selection changes made below raise no OnFundingSourceChange and the
            // payee combo handler ignores them; cboFundingSource_SelectionChanged still updates
            // the distance mode and the trip's FundingSourceId.
            _suppressFundingSourceChangeEvent = true; // Special flag for internal on/off
            var schTrip = (SchTrip)(this.DataContext);
            // ActiveFundingSourceList is split by IsPayee: ordinary sources go to the main combo
            // and payees to the commission combo. ToList makes the main ItemsSource a List, which
            // ChangeFundingSourceSelection casts back.
            cboFundingSource.ItemsSource =
                ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                    activeFundingSource => activeFundingSource.IsPayee == false).ToList();
            cboPayeeFundingSource.ItemsSource =
                ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                    activeFundingSource => activeFundingSource.IsPayee == true).ToList();            
            // The trip's funding source is selected only for a positive id found in the active
            // list; otherwise the combo is left as it is.
            if (schTrip.FundingSourceId > 0)
            {
                var selItem =
                    ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                        x => x.FundingSourceId == schTrip.FundingSourceId);

                if (selItem.Count() > 0)
                {
                    cboFundingSource.SelectedItem = selItem.First();
                }
            }
            
            if (schTrip.PayeeFundingSourceId != null)
            {
                // Get the payee
                var selPayee =
                    ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                        x => x.FundingSourceId == schTrip.PayeeFundingSourceId.Value).FirstOrDefault();

                if (selPayee != null)
                {
                    cboPayeeFundingSource.SelectedItem = selPayee;
                }
            }
            _suppressFundingSourceChangeEvent = false;
            // Rebinds and reselects the payee combo under its own suppression, so the payee steps
            // just above are done twice.
            SetupPayeeFundingSource();
        }

        /// <summary>
        /// Rebinds the payee combo to the active payees and reselects the trip's payee when it is
        /// in that list, with selection events suppressed.
        /// </summary>
        protected void SetupPayeeFundingSource()
        {
            // Restrict these to payees only
            _suppressFundingSourceChangeEvent = true; // Special flag for internal on/off
            var schTrip = (SchTrip) (this.DataContext);
            cboPayeeFundingSource.ItemsSource =
                ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                    activeFundingSource => activeFundingSource.IsPayee == true).ToList();
            if (schTrip.PayeeFundingSourceId != null)
            {
                // Get the payee
                var selPayee =
                    ((App) System.Windows.Application.Current).ActiveFundingSourceList.Where(
                        x => x.FundingSourceId == schTrip.PayeeFundingSourceId.Value).FirstOrDefault();

                if (selPayee != null)
                {
                    cboPayeeFundingSource.SelectedItem = selPayee;
                }
            }
            _suppressFundingSourceChangeEvent = false;
        }

        void cust_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Compares the trip, using it's SpaceType and Reference Time, to the
        /// possibly charge's FromTime and ToTime to see if the charge is applicable.
        /// 
        /// Sample:
        /// Space 1, Ref Appt Time 6:45 PM, FromTime ToTime 06:00 PM - 07:00 PM returns true
        /// Space 1, Ref Appt Time 6:45 PM, FromTime ToTime 07:00 PM - 07:00 AM returns false
        /// Space 1, Ref Appt Time 6:45 PM, FromTime ToTime 07:00 PM - 05:00 AM returns false
        /// </summary>
        /// <param name="schTrip"></param>
        /// <param name="fsbi"></param>
        /// <returns></returns>
        private bool PassTimeTest(SchTrip schTrip, FundingSourceBillingItem fsbi)
        {
            // Returns true, meaning no restriction, when the billing item lacks either bound or
            // the pickup has no requested time. Only hour, minute and second are used; all three
            // times are placed on the same date before comparing.
            if ((!fsbi.ChargeFromTime.HasValue || !fsbi.ChargeToTime.HasValue) || !schTrip.PickupEvent.ReqTime.HasValue)
            {
                return true;
            }

            // Trips with no FromDate use ServiceDate; trips with a FromDate use
            // DateToUseForCalendarTrip.
            var useDate = (schTrip.FromDate == null) ? schTrip.ServiceDate : DateToUseForCalendarTrip;

            var refTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, schTrip.PickupEvent.ReqTime.Value.Hour, schTrip.PickupEvent.ReqTime.Value.Minute,
                schTrip.PickupEvent.ReqTime.Value.Second);
            var fromTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, fsbi.ChargeFromTime.Value.Hour, fsbi.ChargeFromTime.Value.Minute,
               fsbi.ChargeFromTime.Value.Second);

            var toTime = new DateTime(useDate.Year, useDate.Month, useDate.Day, fsbi.ChargeToTime.Value.Hour, fsbi.ChargeToTime.Value.Minute,
                fsbi.ChargeToTime.Value.Second);

            // A window whose end is before its start crosses midnight, so it matches either the
            // stretch from the previous evening to today's end or from today's start to tomorrow's
            // end. Example 22:00 to 06:00: 05:30 and 23:00 pass, 12:00 fails.
            if (toTime < fromTime) // From around 10 pm to 6 am - the day spans two days
            {
                var prevDay = useDate.AddDays(-1);
                var nextDay = useDate.AddDays(1);

                var nextDayToTime = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, fsbi.ChargeToTime.Value.Hour, fsbi.ChargeToTime.Value.Minute,
                   fsbi.ChargeToTime.Value.Second);

                var prevDayFromTime = new DateTime(prevDay.Year, prevDay.Month, prevDay.Day, fsbi.ChargeFromTime.Value.Hour, fsbi.ChargeFromTime.Value.Minute,
                   fsbi.ChargeFromTime.Value.Second);

                return (refTime >= prevDayFromTime && refTime <= toTime || (refTime >= fromTime && refTime <= nextDayToTime));
            }
            else
            {
                // Bounds are inclusive. Equal from and to times take this branch, where only that
                // exact time passes.
                return refTime >= fromTime && refTime <= toTime;
            }
        }

        /// <summary>
        /// Callback for the non-edit fetch; wasTripEdit stays false.
        /// </summary>
        void client_GetFundingSourceBillingItemsCompleted(object sender, SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            GetFundingSourceBillingItemsCompleted(e);
        }

        /// <summary>
        /// Turns a billing item fetch into default charges and the addable list, then refreshes
        /// commissions and totals. Any exception inside the try is swallowed, so a failure midway
        /// leaves whatever was already added.
        /// </summary>
        void GetFundingSourceBillingItemsCompleted(SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e, bool wasTripEdit = false)
        {
            if (OnUpdatingChargesEnd != null)
            {
                OnUpdatingChargesEnd(this);
            }
            this.Cursor = Cursors.Arrow;    // Only have to set it one place.
            try
            {
                // There may be multiple items with the same SpaceType. In this case, 
                // we need to check the charge's FromDate and FromDate to see which 
                // charge should be included. Second, we need to check the charge's 
                // ChargeAccount: any ChargeAccount except 'Run' is OK. If ChargeAccount 
                // IS Run, IsDefault is set to false (allowing user's to add the charge manually), 
                // otherwise the charge is part of the default charges added here.
                var schTrip = (SchTrip)(this.DataContext);
                 
                // The holder is emptied here and refilled by AddCharge for each default that gets
                // added.
                FundingSourceBillingItemHolder.Clear();

                // Same date choice as PassTimeTest: ServiceDate unless the trip has a FromDate,
                // then DateToUseForCalendarTrip.
                DateTime useDate = schTrip.FromDate == null ? schTrip.ServiceDate : DateToUseForCalendarTrip;
                // A default candidate must match the pickup's SpaceType, be IsDefault, be in
                // effect on useDate by calendar day with both ends inclusive, have no RUN
                // ChargeContext, and not already be charged under its FundingSourceBillingItemId.
                IEnumerable<FundingSourceBillingItem> billingItems = e.Result.Where(x =>
                    (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN")) &&
                    x.SpaceType == schTrip.PickupEvent.SpaceType && x.IsDefault == true && useDate.Date >= x.FromDate.Date &&
                    useDate.Date <= x.ToDate.Date &&
                    (schTrip.TripCharges == null ||
                    schTrip.TripCharges.Count == 0 || schTrip.TripCharges.Where(y => y.FundingSourceBillingId == x.FundingSourceBillingItemId).Count() == 0));

                foreach (FundingSourceBillingItem item in billingItems)
                {
                    if (PassTimeTest(schTrip, item))
                    {
                        // Items must also pass ChargeTool.PassMileQtyTest against the rounded
                        // billing distance, using the item's own rounding precision when it has
                        // one.
                        if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, item, item.MileageRoundingDecimalPrecision == null ? ((App)System.Windows.Application.Current).MileagePrecision : item.MileageRoundingDecimalPrecision.Value))
                        {
                            // For the restricted client, default charges are not added to a new or
                            // edited trip unless the logged in user is an admin.
                            if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                            {
                                // For the RestrictedClientId client an item is skipped when the
                                // trip is new (empty TripGUID on the pickup) or being edited,
                                // unless the user is an admin; fetches for existing trips outside
                                // an edit still add it.
                                if (schTrip.PickupEvent.TripGUID.Equals(Guid.Empty) || wasTripEdit)
                                {
                                    if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId) && ((App)System.Windows.Application.Current).IsAdmin && (schTrip.PickupEvent.TripGUID.Equals(Guid.Empty) || wasTripEdit))
                                    {
                                        // Admins keep these charges when creating or editing a trip.
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }

                            AddCharge(item);
                        }
                    }
                }

                // The addable list ignores IsDefault and the already-charged test and rejects only
                // a ChargeContext exactly equal to Run; UpdateAvailableCharges later applies the
                // case-insensitive RUN test and hides items already charged.
                IEnumerable<FundingSourceBillingItem> available = e.Result.Where(x => x.SpaceType == schTrip.PickupEvent.SpaceType &&
                                                                                 useDate >= x.FromDate.Date &&
                                                                                 useDate <= x.ToDate.Date &&
                                                                                 (x.ChargeContext == null || x.ChargeContext != "Run"));
                // Cleared and refilled in place, so the collection stays the same object that
                // PickupEvent_PropertyChanged searches.
                _availableTripCharges.Clear();
                 
                foreach (FundingSourceBillingItem item in available)
                {
                    if (PassTimeTest(schTrip, item))
                    {
                        if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, item, item.MileageRoundingDecimalPrecision == null ? ((App)System.Windows.Application.Current).MileagePrecision : item.MileageRoundingDecimalPrecision.Value))
                            _availableTripCharges.Add(item);
                    }
                }

                UpdateAvailableCharges();

                // Have to initiate the payee process so we have the commissions and the payee charges
                cboPayeeFundingSource_SelectionChanged(cboPayeeFundingSource, null);

                // The payee handler called just above reads only its sender, so null event args
                // are accepted; its own fetch is asynchronous, while this total runs now over the
                // defaults just added.
                UpdateChargeTotal();
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Sets the distance mode from the selected funding source by enum name, ignoring case; any
        /// failure, including a name with no matching mode, falls back to Routed. Example: a
        /// cleared selection throws on fundingSource.DistChargeCalcMode, so the mode becomes Routed
        /// and the method returns after refreshing the radios.
        /// </summary>
        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var fundingSource = (FundingSource)(cboFundingSource.SelectedItem);
            try
            {
                SchTrip.DistCalcMode = (SchTrip.DistanceCalculationMode)Enum.Parse(typeof(SchTrip.DistanceCalculationMode), fundingSource.DistChargeCalcMode.ToString(), true);
            }
            catch
            {
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            SetDistCalMethod();
            if (fundingSource == null)
                return;
            var schTrip = (SchTrip)(DataContext);
            // The id is written only when it differs, so reselecting the same source leaves the
            // trip untouched.
            if (schTrip.FundingSourceId != fundingSource.FundingSourceId)
            {
                schTrip.FundingSourceId = fundingSource.FundingSourceId;
            }
            // Get the billing items, but we don't have to wait for them to do the setting of the property.
            if (!_suppressFundingSourceChangeEvent)
            {
                if (OnFundingSourceChange != null)
                {
                    OnFundingSourceChange(this);
                }
            }
        }
        /// <summary>
        /// Flip the current Funding Source selection
        /// </summary>
        /// <param name="fundingSourceId"></param>
        public void ChangeFundingSourceSelection(int fundingSourceId)
        {
            // Selects by id without raising OnFundingSourceChange. It needs SetupFundingSource to
            // have bound the combo with a List first; an id not in that list clears the selection,
            // which sends the distance mode to Routed.
            _suppressFundingSourceChangeEvent = true;
            var activeFundingSources = (List<FundingSource>) (cboFundingSource.ItemsSource);
            cboFundingSource.SelectedItem = activeFundingSources.Where(fs => fs.FundingSourceId == fundingSourceId).FirstOrDefault();
            _suppressFundingSourceChangeEvent = false;
        }

        /// <summary>
        /// Requests the funding source's billing items for one billing date; the results go to the
        /// edit or non-edit callback, chosen by wasTripEdit. Saved trips are processed only while
        /// checkBoxAllowUpdate is checked, and any exception is swallowed.
        /// </summary>
        void GetChargesForCurrentTrip(bool wasTripEdit)
        {
            try
            {
                var trip = ((SchTrip)(DataContext));

                // Don't consider making charges for a trip if it hasn't been saved...
                //  except in the event of a recurring trip, which you need to do!        
                if (!trip.TripGUID.Equals(Guid.Empty) && checkBoxAllowUpdate.IsChecked.GetValueOrDefault() == false)
                {
                    return;
                }

                if (OnUpdatingChargesBegin != null)
                {
                    OnUpdatingChargesBegin(this);
                }

                // A customer with no funding source, null or 0, inherits the trip's before the
                // fetch.
                if (trip.TripCustomer.FundingSourceId == null || trip.TripCustomer.FundingSourceId == 0)
                {
                    trip.TripCustomer.FundingSourceId = trip.FundingSourceId;
                }

                if (wasTripEdit)
                {
                    SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                    proxy.GetFundingSourceBillingItemsCompleted += new EventHandler<SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(wasTripEditclient_GetFundingSourceBillingItemsCompleted);
                    // Non-recurring trips, with an empty RecurringParentId, bill on ServiceDate.
                    // Recurring ones use DateToUseForCalendarTrip, except that an unset value
                    // (Year 1, the default DateTime) falls back to ServiceDate.
                    DateTime billingDate = (trip.PickupEvent.RecurringParentId == Guid.Empty) ? trip.ServiceDate : (DateToUseForCalendarTrip.Year == 1) ? trip.ServiceDate : DateToUseForCalendarTrip;

                    // The same date is sent as both range bounds, as a short date string in the
                    // current culture's format, so the request covers that one day.
                    proxy.GetFundingSourceBillingItemsAsync(((App)System.Windows.Application.Current).WCFToken,
                                                    ((App)System.Windows.Application.Current).User.SVClientId,
                                                    trip.FundingSourceId,
                                                    billingDate.ToShortDateString(),
                                                    billingDate.ToShortDateString());
                }
                else
                {
                    SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                    proxy.GetFundingSourceBillingItemsCompleted += new EventHandler<SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(client_GetFundingSourceBillingItemsCompleted);
                    // Unlike the edit path, a recurring trip always uses DateToUseForCalendarTrip
                    // here.
                    var billingDate = (trip.PickupEvent.RecurringParentId == Guid.Empty) ? trip.ServiceDate : DateToUseForCalendarTrip;
                    proxy.GetFundingSourceBillingItemsAsync(((App)System.Windows.Application.Current).WCFToken,
                                ((App)System.Windows.Application.Current).User.SVClientId,
                                trip.FundingSourceId,
                                billingDate.ToShortDateString(),
                                billingDate.ToShortDateString());
                }
            }
            catch
            {
            }
        }

        void wasTripEditclient_GetFundingSourceBillingItemsCompleted(object sender, SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            GetFundingSourceBillingItemsCompleted(e, true);
        }

        /// <summary>
        /// Asks for confirmation, then deletes the entry on the service and removes it from the
        /// list at once, without waiting for the reply.
        /// </summary>
        private void btnDeleteTripBillingHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    MessageBox.Show("Admin rights required to delete billing history.");
                    return;
                }

            }

            TripBillingHistory tbh = (TripBillingHistory)((Button)sender).DataContext;
            if (MessageBox.Show("Are you SURE you want to delete this billing history item?", "Delete Confirmation", MessageBoxButton.OKCancel) ==
                MessageBoxResult.OK)
            {
                SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                proxy.DeleteTripBillingHistoryCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_DeleteTripBillingHistoryCompleted);
                proxy.DeleteTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, tbh.TripBillingHistoryId);

                ((SchTrip)(this.DataContext)).TripBillingHistory.Remove(tbh);
            }
        }

        /// <summary>
        /// Drops the payee from the trip and clears its commission charges and total; clearing the
        /// combo selection raises its handler, which ignores a null selection.
        /// </summary>
        private void btnRemovePayeeFundingSource_click(object sender, RoutedEventArgs e)
        {
            var schTrip = (SchTrip) (this.DataContext);
            schTrip.PayeeFundingSourceId = null;
            schTrip.PayeeTripCharge = null;
            schTrip.PayeeTripCharges.Clear();

            tbPayeeTotal.Text = string.Empty;
            cboPayeeFundingSource.SelectedItem = null;
        }

        void client_DeleteTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // nothing to do here.
        }

        /// <summary>
        /// Upper-cased header of the last tab handled, so repeated SelectionChanged events for the
        /// same tab are ignored.
        /// </summary>
        string currentTab = string.Empty;
        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selection changes in grids and combo
        /// boxes inside the tabs also reach this handler; the header cache filters those out.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tc = (TabControl)sender;
            if (tc.SelectedItem == null)
                return; // Can happen: when client doesn't have any FundingSources, no tabs are visible, so no selection

            string newTab = ((TabItem)tc.SelectedItem).Header.ToString().ToUpper();

            if (newTab == currentTab)
            {
                return; // no change
            }

            currentTab = newTab;

            try
            {
                // The switch matches the header text in its original case, so headers must read
                // exactly Commissions, History or Signature to be handled.
                string selectedTab = ((TabItem)tc.SelectedItem).Header.ToString();
                switch (selectedTab)
                {
                    // Commissions load only when the TabControl itself originated the change.
                    case "Commissions":

                        // Only happens when tab changes
                        if (e.OriginalSource.GetType() == typeof(TabControl))
                        {
                            SetupPayeeCharges();
                        }
                        break;

                    // History is reloaded from the service on every visit: the trip gets a fresh
                    // empty collection and the grid stays unbound under a wait cursor until the
                    // reply arrives.
                    case "History":
                        SVServiceReference.Service1Client historyProxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                        dgBillingHistory.ItemsSource = null;
                        var schTrip = (SchTrip)(this.DataContext);
                        schTrip.TripBillingHistory = new ObservableCollection<TripBillingHistory>();
                        historyProxy.GetTripBillingHistoryCompleted += new EventHandler<SVServiceReference.GetTripBillingHistoryCompletedEventArgs>(chargeHistoryClient_GetTripBillingHistoryCompleted);
                        historyProxy.GetTripBillingHistoryAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, schTrip.TripGUID);
                        this.Cursor = Cursors.Wait;

                        break;

                    // The signature is fetched on every visit; the wait cursor is reset in
                    // myProxy_GetSignatureCompleted.
                    case "Signature":
                        var signatureTrip = (SchTrip)(this.DataContext);
                        SVServiceReference2.Service2Client signatureProxy = ((App)System.Windows.Application.Current).GetService2Proxy();
                        signatureProxy.GetSignatureCompleted += new EventHandler<SVServiceReference2.GetSignatureCompletedEventArgs>(myProxy_GetSignatureCompleted);
                        signatureProxy.GetSignatureAsync(((App)System.Windows.Application.Current).User.SVClientId, signatureTrip.TripGUID);
                        this.Cursor = Cursors.Wait;
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This perpends around the GetTripChargesCompleted event handler and alters the result before returning it to the
        /// caller. Applies to 'Percent' units. The Qty should be 1, so the Qty x Rate must be computed to get the commission
        /// charge.
        /// </summary>
        void SetupPayeeCharges()
        {
            // Without a payee there is nothing to load. Otherwise the payee combo is rebound first
            // and the trip's saved payee charges are requested; the wait cursor is reset only when
            // the addable payee items arrive later.
            var schTrip = (SchTrip) (this.DataContext);
            // If payee is specified, check for percentage commissions, and calculate the charges.
            if (schTrip.PayeeFundingSourceId == null)
            {
                return;
            }
            SetupPayeeFundingSource();

            this.Cursor = Cursors.Wait;

            SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
            proxy.GetPayeeTripChargesCompleted +=
                new EventHandler<SVServiceReference.GetPayeeTripChargesCompletedEventArgs>
                    (GetPayeeChargesProxy_GetPayeeTripChargesCompleted);
            proxy.GetPayeeTripChargesAsync(((App) System.Windows.Application.Current).WCFToken,
                                            ((App) System.Windows.Application.Current).User.SVClientId, schTrip.TripGUID);
        }

        /// <summary>
        /// Prices percentage commissions from the current ChargeTotal, stores their sum on the
        /// trip, binds the charges and then asks for the payee's billing items.
        /// </summary>
        void GetPayeeChargesProxy_GetPayeeTripChargesCompleted(object sender, SVServiceReference.GetPayeeTripChargesCompletedEventArgs e)
        {
            decimal totalPayeeTripCharge;
            var schTrip = (SchTrip)(this.DataContext);

            totalPayeeTripCharge = 0;

            // Map the Percentage % commission to charge
            foreach (var tc in e.Result.Where(x => x.Unit.Equals("Percent", StringComparison.CurrentCultureIgnoreCase)).ToList())
            {
                // Example: ChargeTotal 200 and Rate 7.5 give ExtAmount 15. This runs before
                // handlers are attached, so it does not reach PayeeTripCharge_PropertyChanged.
                tc.ExtAmount = ChargeTotal*Convert.ToDecimal(tc.Rate/100);
            }

            e.Result.ToList().ForEach(x => totalPayeeTripCharge += x.ExtAmount);
            schTrip.PayeeTripCharge = totalPayeeTripCharge;
            decimal ptc = schTrip.PayeeTripCharge.Value;
            // Decimal.Round with two places uses banker's rounding, unlike the away-from-zero
            // rounding in UpdateChargeTotal: 12.345 shows as 12.34 here but 12.35 there.
            this.Dispatcher.Invoke(new Action(() =>                       
            {
                tbPayeeTotal.Text = "Total Commissions:  $" + Decimal.Round(ptc, 2);
            }));

            schTrip.PayeeTripCharges = e.Result;

            foreach (TripCharge tc in e.Result)
            {
                tc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PayeeTripCharge_PropertyChanged);
            }
            dgPayeeTripCharges.ItemsSource = e.Result;

            var exChargesCnt = e.Result.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();

            // The two dgColPayeeMod columns are shown only when some payee charge has a procedure
            // code; otherwise they are Hidden, keeping their space.
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = exChargesCnt > 0 ? Visibility.Visible : Visibility.Hidden;

            // Finally, get the available items we can add, and add them to the list
            SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
            proxy.GetFundingSourceBillingItemsCompleted += new EventHandler<SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(GetAvailPayeeChargesProxy_GetFundingSourceBillingItemsCompleted);
            // Billing date as in the non-edit charge fetch: ServiceDate for non-recurring trips,
            // otherwise DateToUseForCalendarTrip.
            DateTime billingDate = (schTrip.PickupEvent.RecurringParentId == Guid.Empty) ? schTrip.ServiceDate : DateToUseForCalendarTrip;
            proxy.GetFundingSourceBillingItemsAsync(((App) System.Windows.Application.Current).WCFToken,
                                                     ((App) System.Windows.Application.Current).User.SVClientId,
                                                     schTrip.PayeeFundingSourceId.Value,
                                                     billingDate.ToShortDateString(),
                                                     billingDate.ToShortDateString());
        }

        /// <summary>
        /// Reacts to Qty and ExtAmount on payee charges unless UpdateChargeTotal is the one
        /// changing them. A Qty change reprices without rounding: Rate 2.35 and Qty 3 give 7.05.
        /// </summary>
        void PayeeTripCharge_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper().Equals("QTY") || e.PropertyName.ToUpper().Equals("EXTAMOUNT"))
            {
                if (!_ignorePayeePropChange)
                {
                    if (e.PropertyName.ToUpper().Equals("QTY"))
                    {
                        TripCharge tc = (TripCharge) sender;
                        tc.ExtAmount = tc.Rate*Convert.ToDecimal(tc.Qty);
                    }

                    UpdateChargeTotal();
                }
            }
        }

        /// <summary>
        /// Builds the addable payee items with the same space type, date, time and mileage tests as
        /// trip charges, then drops items already charged by BillingItemId, RUN contexts and, for a
        /// dry run, anything that is not a driver cancel charge.
        /// </summary>
        void GetAvailPayeeChargesProxy_GetFundingSourceBillingItemsCompleted(object sender, SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            var schTrip = (SchTrip)(this.DataContext);
            DateTime useDate = (schTrip.FromDate == null) ? schTrip.ServiceDate : DateToUseForCalendarTrip;

            IEnumerable<FundingSourceBillingItem> items = e.Result.Where(x => x.SpaceType == schTrip.PickupEvent.SpaceType &&
                                                                               useDate >= x.FromDate.Date &&
                                                                               useDate <= x.ToDate.Date &&
                                                                               (x.ChargeContext == null ||
                                                                                x.ChargeContext != "Run"));

            ObservableCollection<FundingSourceBillingItem> availPayeeCharges = new ObservableCollection<FundingSourceBillingItem>();

            foreach (var item in items)
            {
                if (PassTimeTest(schTrip, item))
                {
                    if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, item, item.MileageRoundingDecimalPrecision == null ? ((App)System.Windows.Application.Current).MileagePrecision : item.MileageRoundingDecimalPrecision.Value))
                        availPayeeCharges.Add(item);
                }
            }

            var existingPayeeCharges = (IEnumerable<TripCharge>) dgPayeeTripCharges.ItemsSource;

            IEnumerable<FundingSourceBillingItem> availBillingItems =
                availPayeeCharges.Where(
                    x => existingPayeeCharges.Where(y => y.BillingItemId == x.BillingItemId).Count() == 0
                    && (string.IsNullOrEmpty(x.ChargeContext) || !x.ChargeContext.ToUpper().Contains("RUN"))
                    && (x.IsDriverCancelCharge || !schTrip.IsDryRun));

            dgPayeeFundingSourceBillingItems.ItemsSource = availBillingItems;

            // Ends the wait cursor started in SetupPayeeCharges.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shows the captured signature, when one exists, with its timestamp and straight-line
        /// distances from the signing point to pickup and dropoff; without one it shows N/A and may
        /// offer the default signature.
        /// </summary>
        void myProxy_GetSignatureCompleted(object sender, SVServiceReference2.GetSignatureCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            var sig = e.Result;
            var schTrip = (SchTrip)(this.DataContext);

            if (sig != null)
            {
                // The image is assigned when SignatureCreator raises OnSignatureCreated.
                var signatureCreator = new SignatureCreator(sig.XAMLStrokes);
                signatureCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
                signatureCreator.CreateSignature();

                textBlockSigDateTime.Text = sig.DateTime.ToString();

                // Calculate the distance back to different location
                var geo = new GeometricsBLL();

                var pickupPt = geo.ToWorld(schTrip.PickupEvent.EventLocation.Latitude,
                    schTrip.PickupEvent.EventLocation.Longitude);

                var sigPt = geo.ToWorld(sig.Latitude, sig.Longitude);

                var dropOffPt = geo.ToWorld(schTrip.DropoffEvent.EventLocation.Latitude,
                    schTrip.DropoffEvent.EventLocation.Longitude);

                var left = new WorldLine(sigPt, pickupPt);
                var right = new WorldLine(sigPt, dropOffPt);

                // Meters convert to miles at 1609.34 meters per mile with two decimals: 3218.68 m
                // shows as 2.00 miles.
                textBlockSigDistFromPU.Text = (left.DistanceInMeters()/1609.34).ToString("f2") + " miles";
                textBlockSigDateTimeDistFromDO.Text = (right.DistanceInMeters()/1609.34).ToString("f2") + " miles";
                btnUseDefaultSignature.Visibility = Visibility.Collapsed;
            }
            else
            {
                textBlockSigDateTime.Text = "N/A";
                textBlockSigDateTimeDistFromDO.Text = "N/A"; 
                textBlockSigDistFromPU.Text = "N/A";

                // The default signature is offered only when the dropoff has been performed and
                // the default URL lookup succeeded.
                if (schTrip.DropoffEvent.PerformDateTime.HasValue && !string.IsNullOrEmpty(defaultSignatureURI))
                    btnUseDefaultSignature.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shared callback for both rendering paths. While useDefaultSignature is set by
        /// btnUseDefaultSignature_Click, the prepared defaultSignature is also saved to the
        /// service.
        /// </summary>
        private void sigCreator_OnSignatureCreated(object sender)
        {
            var sc = (SignatureCreator)sender;
            this.imageSignature.Source = sc.SignatureImage;
            if(useDefaultSignature)
            {
                SVServiceReference2.Service2Client proxy = ((App)System.Windows.Application.Current).GetService2Proxy();
                proxy.SaveDefaultPassengerSignatureCompleted += new EventHandler<SVServiceReference2.SaveDefaultPassengerSignatureCompletedEventArgs>(Client_SaveDefaultPassengerSignatureCompleted);
                proxy.SaveDefaultPassengerSignatureAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, defaultSignature);
            }
        }

        /// <summary>
        /// Clears the flag and the pending signature whatever the outcome, so later renders do not
        /// save again; only on success is the button hidden.
        /// </summary>
        private void Client_SaveDefaultPassengerSignatureCompleted(object sender, SVServiceReference2.SaveDefaultPassengerSignatureCompletedEventArgs e)
        {
            useDefaultSignature = false;
            defaultSignature = null;

            if (e.Error != null)
            {
                MessageBox.Show("Error saving the default signature", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }            
            this.btnUseDefaultSignature.Visibility = Visibility.Collapsed;            
        }

        /// <summary>
        /// Set by btnUseDefaultSignature_Click and cleared when the save completes.
        /// </summary>
        Boolean useDefaultSignature = false;
        /// <summary>
        /// Signature built by btnUseDefaultSignature_Click and sent once its image has rendered.
        /// </summary>
        SVServiceReference2.Signature defaultSignature = null;

        /// <summary>
        /// Subscribes each loaded entry for Note edits, replaces the trip's history, binds the
        /// grid, recomputes PaidTotal and ends the wait cursor.
        /// </summary>
        void chargeHistoryClient_GetTripBillingHistoryCompleted(object sender, SVServiceReference.GetTripBillingHistoryCompletedEventArgs e)
        {
            var schTrip = (SchTrip)(this.DataContext);

            foreach (var tbh in e.Result)
            {
                tbh.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(tbh_PropertyChanged);
            }

            schTrip.TripBillingHistory = e.Result;
            dgBillingHistory.ItemsSource = schTrip.TripBillingHistory;
            UpdatePaidTotal();
            this.Cursor = Cursors.Arrow;
        }
     
        private void dgTripCharges_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        /// <summary>
        /// The typed distance must parse in the current culture and be above zero before it is
        /// sent; the trip itself is updated only in the completion handler.
        /// </summary>
        private void buttonSaveDistance_Click(object sender, RoutedEventArgs e)
        {
            var schTrip = (SchTrip)(DataContext);

            if (schTrip != null)
            {
                Double dist;
                if (Double.TryParse(textBoxDistance.Text, out dist))
                {
                    if (dist > 0)
                    {
                        this.Cursor = Cursors.Wait;
                        SVServiceReference.Service1Client proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
                        proxy.UpdateTripDistanceCompleted += new EventHandler<SVServiceReference.UpdateTripDistanceCompletedEventArgs>(saveDistanceProxy_UpdateTripDistanceCompleted);
                        proxy.UpdateTripDistanceAsync(((App)System.Windows.Application.Current).User.SVClientId, schTrip.TripGUID, dist, ((App)System.Windows.Application.Current).User.Email);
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
        /// Set the distance on the trip's return trip element.
        /// </summary>
        /// <param name="distance"></param>
        public void UpdateReturnTripDistance(double distance)
        {
            // The distance is kept in a field because the completion handler receives no copy of
            // it; it is applied to the trip when the update completes.
            _manuallyEnteredDistance = distance;
            var proxy = ((App)System.Windows.Application.Current).GetSVServiceClient();
            proxy.UpdateTripDistanceCompleted +=
                new EventHandler<SVServiceReference.UpdateTripDistanceCompletedEventArgs>(
                    SaveReturnTripDistanceProxy_UpdateTripDistanceCompleted);
            var schTrip = (SchTrip) (this.DataContext);
            proxy.UpdateTripDistanceAsync(((App) System.Windows.Application.Current).User.SVClientId,
                                            schTrip.TripGUID, distance,
                                            ((App) System.Windows.Application.Current).User.Email);
        }

        /// <summary>
        /// Applies the kept distance to both RoutedDistance and ImportedDistance.
        /// </summary>
        void SaveReturnTripDistanceProxy_UpdateTripDistanceCompleted(object sender, SVServiceReference.UpdateTripDistanceCompletedEventArgs e)
        {
            var schTrip = (SchTrip)(this.DataContext);
            schTrip.RoutedDistance = schTrip.ImportedDistance = _manuallyEnteredDistance;
        }
        
        private double _manuallyEnteredDistance = 0.0;

        /// <summary>
        /// Restores the read-only distance view whatever the outcome. On success it re-parses the
        /// text box rather than reusing the sent value, writes it to both distances and raises
        /// OnDistanceManuallyChanged.
        /// </summary>
        void saveDistanceProxy_UpdateTripDistanceCompleted(object sender, SVServiceReference.UpdateTripDistanceCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            stackPanelEditTripDist.Visibility = Visibility.Collapsed;
            tbDistUsed.Visibility = Visibility.Visible;
            buttonEditDistance.Visibility = Visibility.Visible;
            if (e.Result)
            {
                MessageBox.Show("Trip distance updated successfully.");

                Double dist;
                if (Double.TryParse(textBoxDistance.Text, out dist))
                {
                    var schTrip = (SchTrip)(DataContext);

                    schTrip.RoutedDistance = schTrip.ImportedDistance = dist;

                    if (OnDistanceManuallyChanged != null)
                    {
                        OnDistanceManuallyChanged(this);
                    }
                    
                    // If the funding source is MAS, allow the edited distance to be submitted to MAS
                    if (schTrip.FundingSource.Brokerage.Equals("MAS", StringComparison.InvariantCultureIgnoreCase))
                    {
                        btnMASSubmit.Visibility = Visibility.Visible;
                        btnMASSubmit.IsEnabled = true;
                    }
                }
            }
            else
            {
                MessageBox.Show(e.errorString);
            }
        }

        /// <summary>
        /// Swaps the distance label and edit button for the edit panel.
        /// </summary>
        private void butonnEditDistance_Click(object sender, RoutedEventArgs e)
        {
            stackPanelEditTripDist.Visibility = Visibility.Visible;
            tbDistUsed.Visibility = Visibility.Collapsed;
            buttonEditDistance.Visibility = Visibility.Collapsed;
        }
        private void buttonLockUnlock_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Set the current DateTime to be used in an app that is using the Calendar, baby!
        /// </summary>
        public DateTime DateToUseForCalendarTrip { get; set; }

        /// <summary>
        /// Enables or disables editing to match the box and, when the box is visible, refetches
        /// default charges without the edit flag.
        /// </summary>
        void checkBoxAllowUpdate_Checked(object sender, RoutedEventArgs e)
        {
            SetEnabledStatus((checkBoxAllowUpdate.IsChecked == true));
            if (checkBoxAllowUpdate.Visibility == Visibility.Visible)
            {
                GetChargesForCurrentTrip(false);
            }
            if (OnLockChargeChanged != null)
            {
                OnLockChargeChanged(checkBoxAllowUpdate.IsChecked == true);
            }
        }

        /// <summary>
        /// Locks editing and unbinds the charge grid so that SetupForCharges passes its guard and
        /// reloads the saved charges from the service, replacing the trip's current charge list.
        /// </summary>
        void checkBoxAllowUpdate_Unchecked(object sender, RoutedEventArgs e)
        {
            dgTripCharges.IsEnabled = false;
            dgFundingSourceBillingItems.IsEnabled = false;
            dgTripCharges.ItemsSource = null;
            SetupForCharges();
            if (OnLockChargeChanged != null)
            {
                OnLockChargeChanged(checkBoxAllowUpdate.IsChecked == true);
            }
        }

        /// <summary>
        /// Flag read by both combo handlers; set around selection changes made by code.
        /// </summary>
        private bool _suppressFundingSourceChangeEvent { get; set; }

        /// <summary>
        /// On a user's payee choice, stores the payee on the trip and requests that payee's billing
        /// items for the billing date, with the Year 1 fallback for an unset calendar date.
        /// </summary>
        private void cboPayeeFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suppressFundingSourceChangeEvent)
            {
                return;
            }

            var selFs = (FundingSource) ((ComboBox) sender).SelectedItem;
            if (selFs != null)
            {
                var schTrip = (SchTrip) (this.DataContext);
                schTrip.PayeeFundingSourceId = selFs.FundingSourceId;

                // Get the available items we can add, and add them to the list
                DateTime billingDate = (schTrip.PickupEvent.RecurringParentId == Guid.Empty)
                                    ? schTrip.ServiceDate
                                    : DateToUseForCalendarTrip.Year == 1 ? schTrip.ServiceDate : DateToUseForCalendarTrip;
                SVServiceReference.Service1Client proxy = ((App) System.Windows.Application.Current).GetSVServiceClient();
                proxy.GetFundingSourceBillingItemsCompleted +=
                    new EventHandler<SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs>(
                        GetSelectedPayeeFundingSourceItemsProxy_GetFundingSourceBillingItemsCompleted);
                proxy.GetFundingSourceBillingItemsAsync(((App) System.Windows.Application.Current).WCFToken,
                                                         ((App) System.Windows.Application.Current).User.SVClientId,
                                                         selFs.FundingSourceId,
                                                         billingDate.ToShortDateString(),
                                                         billingDate.ToShortDateString());
            }
        }

        /// <summary>
        /// Replaces the payee charge grid with fresh charges built from the payee's default items
        /// and offers the rest as addable. Candidates must match space type and date, have a
        /// ChargeContext other than Run, suit a dry run, and pass the time and mileage tests.
        /// </summary>
        void GetSelectedPayeeFundingSourceItemsProxy_GetFundingSourceBillingItemsCompleted(object sender, SVServiceReference.GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            var schTrip = (SchTrip)(this.DataContext);
            DateTime useDate = (schTrip.FromDate == null) ? schTrip.ServiceDate : DateToUseForCalendarTrip;

            IEnumerable<FundingSourceBillingItem> items = e.Result.Where(x => x.SpaceType == schTrip.PickupEvent.SpaceType &&
                                                                               useDate >= x.FromDate.Date &&
                                                                               useDate <= x.ToDate.Date &&
                                                                               (x.ChargeContext == null ||
                                                                                x.ChargeContext != "Run") &&
                                                                                (x.IsDriverCancelCharge || !schTrip.IsDryRun));

            ObservableCollection<FundingSourceBillingItem> availPayeeCharges = new ObservableCollection<FundingSourceBillingItem>();
            ObservableCollection<TripCharge> exCharges = new ObservableCollection<TripCharge>();

            foreach (var item in items)
            {
                if (PassTimeTest(schTrip, item))
                {
                    if (SVManager.ChargeTool.PassMileQtyTest(schTrip.BillingDistanceRoundedUp, item, item.MileageRoundingDecimalPrecision == null ? ((App)System.Windows.Application.Current).MileagePrecision : item.MileageRoundingDecimalPrecision.Value))
                    {
                        if (item.IsDefault)
                        {
                            // Default items become charges the same way AddCharge builds trip
                            // charges: ImportedDistance rounded up at the item's precision, the
                            // last removed mileage AuthNo and the trip's TripCharge.
                            exCharges.Add(SVManager.ChargeTool.CreateRCharge(schTrip.TripGUID, SVManager.ChargeTool.DistanceRoundedUp(schTrip.ImportedDistance, item.MileageRoundingDecimalPrecision == null ? ((App)System.Windows.Application.Current).MileagePrecision : item.MileageRoundingDecimalPrecision.Value),
                             _prevDeletedMileageAuth, item, schTrip.TripCharge));
                        }
                        else
                        {
                            availPayeeCharges.Add(item);
                        }
                    }
                }
            }

            dgPayeeTripCharges.ItemsSource = exCharges;
            var exChargesCnt = exCharges.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = exChargesCnt > 0 ? Visibility.Visible : Visibility.Hidden;

            dgPayeeFundingSourceBillingItems.ItemsSource = availPayeeCharges;
        }

        private void buttonDeletePayeeCharge_Click(object sender, RoutedEventArgs e)
        {
            // Must make a list of what's left that will be payee charges, then recalculate the charges
            // remaining based on the current funding source Id
            var charge = (TripCharge)((Button)sender).DataContext;
            // Every payee charge sharing the clicked one's FundingSourceBillingId is dropped, and
            // the grid is rebound to the remaining list.
            var currentlySelTripCharges =
                ((IEnumerable<TripCharge>) dgPayeeTripCharges.ItemsSource);

            ObservableCollection<TripCharge> chargesToKeep = new ObservableCollection<TripCharge>();

            foreach (var tc in currentlySelTripCharges)
            {
                if (tc.FundingSourceBillingId != charge.FundingSourceBillingId)
                {
                    chargesToKeep.Add(tc);
                }
            }

            dgPayeeTripCharges.ItemsSource = chargesToKeep;
            UpdateChargeTotal();
        }

        /// <summary>
        /// Appends a charge for the clicked payee billing item, removes that item from the addable
        /// list, then recomputes totals.
        /// </summary>
        private void buttonAddPayeeCharge_Click(object sender, RoutedEventArgs e)
        {
            if (!((App)System.Windows.Application.Current).IsAdmin)
            {
                if (((App)System.Windows.Application.Current).User.SVClientId.Equals(RestrictedClientId))
                {
                    MessageBox.Show("Admin rights required to add charge.");
                    return;
                }

            }

            var schTrip = (SchTrip)(this.DataContext);
            var bi = (FundingSourceBillingItem)((Button)sender).DataContext;
            // Add to the already selected
            List<TripCharge> list = 
                ((IEnumerable<TripCharge>) dgPayeeTripCharges.ItemsSource).ToList();
            // Unlike AddCharge, this charge uses the trip's BillingDistanceRoundedUp as its
            // distance.
            list.Add(SVManager.ChargeTool.CreateRCharge(schTrip.TripGUID, schTrip.BillingDistanceRoundedUp, _prevDeletedMileageAuth, bi, schTrip.TripCharge));
            dgPayeeTripCharges.ItemsSource = list;
            var exChargesCnt = list.Where(x => x.ProcedureCode != null && x.ProcedureCode.Length > 0).Count();
            dgColPayeeMod.Visibility = dgColPayeeMod1.Visibility = exChargesCnt > 0 ? Visibility.Visible : Visibility.Hidden;

            // Get the available payee charges and remove the one we just added
            List<FundingSourceBillingItem> billingItems = 
                ((IEnumerable<FundingSourceBillingItem>) dgPayeeFundingSourceBillingItems.ItemsSource).ToList();
            ObservableCollection<FundingSourceBillingItem> filteredBillingItems = new ObservableCollection<FundingSourceBillingItem>();
            foreach (var it in billingItems)
            {
                // An addable item is removed only when both its BillingItemId and its
                // FundingSourceBillingItemId match the one added.
                if (it.BillingItemId != bi.BillingItemId || it.FundingSourceBillingItemId != bi.FundingSourceBillingItemId)
                {
                    filteredBillingItems.Add(it);
                }
                
            }
            dgPayeeFundingSourceBillingItems.ItemsSource = filteredBillingItems;
            UpdateChargeTotal();
        }
        /// <summary>
        /// True while UpdateChargeTotal reprices percentage commissions, so their change
        /// notifications do not call it back.
        /// </summary>
        bool _ignorePayeePropChange;

        void PayeeQtyTextBox_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Save the payee (commission) and their charges.
        /// </summary>
        internal void SaveCommissions()
        {
            // Save the payee charge (may be null) and the charges
            if (tabItemPayeeCharges.Visibility == Visibility.Visible)
            {
                // Acts only when the commissions tab is visible and a payee is selected; then the
                // trip's payee id and charges are rebuilt from the grid. A null grid source leaves
                // the trip with no payee id and no payee charges.
                var payeeFs = (FundingSource) (cboPayeeFundingSource.SelectedItem);
                if (payeeFs != null)
                {

                    var schTrip = (SchTrip) (this.DataContext);
                    schTrip.PayeeTripCharges = new ObservableCollection<TripCharge>();
                    schTrip.PayeeFundingSourceId = null;
                    var ptcs = (IEnumerable<TripCharge>) dgPayeeTripCharges.ItemsSource;

                    if (ptcs != null)
                    {
                        schTrip.PayeeFundingSourceId = payeeFs.FundingSourceId;
                        // FS is selected and charges are present
                        foreach (TripCharge ptc in ptcs)
                        {
                            schTrip.PayeeTripCharges.Add(ptc);
                        }

                        // The stored commission total is rounded to cents, midpoints away from
                        // zero.
                        schTrip.PayeeTripCharge = decimal.Round(
                                                      schTrip.PayeeTripCharges.Select(x => x.ExtAmount).Sum(),
                                                      2, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the distance correction window for the trip as a modal dialog; the button is made
        /// visible only after a successful manual distance save for a funding source whose
        /// Brokerage is MAS.
        /// </summary>
        private void btnMASSubmit_Click(object sender, RoutedEventArgs e)
        {
            MASDistanceCorrectionWindow correctionWnd = new MASDistanceCorrectionWindow((SchTrip)this.DataContext);

            correctionWnd.Closed += new EventHandler(DistanceCorrection_Closed);

            correctionWnd.ShowDialog();
        }

        void DistanceCorrection_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prepares the default signature for this trip and renders it; the save itself is sent
        /// from sigCreator_OnSignatureCreated once the image exists.
        /// </summary>
        private void btnUseDefaultSignature_Click(object sender, RoutedEventArgs e)
        {
            useDefaultSignature = true;
            var schTrip = (SchTrip)(this.DataContext);

            // The signature is stamped with the dropoff perform time, or the current time when
            // there is none.
            DateTime performDate = schTrip.DropoffEvent.PerformDateTime ?? DateTime.Now;
            string uri = defaultSignatureURI;
            byte[] bytes = null;
            // The download runs synchronously on the calling thread; its raw bytes are Base64
            // encoded into XAMLStrokes.
            using (WebClient wClient = new WebClient())
            {
                bytes = wClient.DownloadData(uri);
            }
            string XAMLStrokesB64 = Convert.ToBase64String(bytes);

            // Position prefers the recorded perform coordinates and falls back to the dropoff
            // event location.
            this.defaultSignature = new SVServiceReference2.Signature()
            {
                XAMLStrokes = XAMLStrokesB64,
                TripGUID = schTrip.TripGUID,
                Latitude = schTrip.DropoffEvent.PerformLat ?? schTrip.DropoffEvent.EventLocation.Latitude,
                Longitude = schTrip.DropoffEvent.PerformLon ?? schTrip.DropoffEvent.EventLocation.Longitude,
                DateTime = performDate,
                DateTimeString = performDate.ToString(),
                RunId = schTrip.RunId,
                BillingMiles = schTrip.BillingDistance
            };
                 

            SignatureCreator signatureCreator = new SignatureCreator(uri);
            signatureCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
            signatureCreator.CreateSignature();
        }
    }
}
