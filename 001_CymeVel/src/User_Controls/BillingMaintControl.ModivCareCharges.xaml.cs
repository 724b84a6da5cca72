/*
 * Lets the user edit and save ModivCare charges for the trip selected in the EDI trips grid.
 * Clicking Edit builds a ChargeControl bound to that trip's SchTrip and places it in
 * bdModivCareChargeControl. Clicking Save reads that control's totals and calls one of two
 * asynchronous service saves, charges or billing history, chosen by the _wasChargeChange and
 * _wasPaidChange flags. Clicking Cancel removes the editor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using SVModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Billing Maintenance control
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        #region Event Handlers             

        private void btnSaveCharges_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected row whose item is a LogisticareAPITrip, since the cast uses
            // SelectedItem directly.
            SchTripCharge originalTripCharge = ((LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;

            ChargeControl myChargeControl = (ChargeControl)bdModivCareChargeControl.Child;
            // Nothing is saved and no buttons change unless the Edit handler has already placed a
            // ChargeControl in the border.
            if (myChargeControl != null)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();

                // A charge change wins over a paid change: if both flags are set, only the charges
                // are saved here.
                if (this._wasChargeChange)
                {
                    this.Cursor = Cursors.Wait;
                    // The trip's total is copied from the editor before the charge collection is
                    // sent, so the local trip shows the new total.
                    originalTripCharge.Trip.TripCharge = myChargeControl.ChargeTotal;
                    client.SaveTripChargesCompleted += client_SaveTripChargesCompleted;
                    client.SaveTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                        , originalTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection(originalTripCharge.Trip.TripCharges),
                        ((App)Application.Current).User.Email);
                }
                else if (this._wasPaidChange)
                {
                    this.Cursor = Cursors.Wait;
                    originalTripCharge.Trip.AmountPaid = myChargeControl.PaidTotal;
                    client.SaveTripBillingHistoryCompleted += client_SaveTripBillingHistoryCompleted;
                    client.SaveTripBillingHistoryAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId
                        , originalTripCharge.Trip.TripGUID, CollectionUtils.ToObservableCollection(originalTripCharge.Trip.TripBillingHistory),
                        ((App)Application.Current).User.Email);
                }
                // This runs whichever branch was taken, even when neither flag was set and no save
                // was started.
                this.btnSubmitTrips.IsEnabled = false;
                this.btnResubmitGps.IsEnabled = false;
                this.tbTripChangeMessage.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void btnEditCharges_Click(object sender, RoutedEventArgs e)
        {
            FundingSource currentFundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            // Any earlier editor is dropped, so each Edit click starts from a new ChargeControl.
            if (this.bdModivCareChargeControl.Child != null)
            {
                this.bdModivCareChargeControl.Child = null;
            }

            this.btnSaveCharges.Visibility = System.Windows.Visibility.Hidden;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Hidden;

            this.btnSaveCharges.IsEnabled = false;
            this.btnCancelCharges.IsEnabled = false;
            // The flag stays false while the editor is rebuilt and is set true only once it is
            // shown.
            this._modivCareChargeChange = false;
            this.btnSaveChargeChanges.IsEnabled = false;

            ChargeControl myChargeControl = new ChargeControl();
            SchTripCharge originalTripCharge = ((LogisticareAPITrip)this.dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;
            // With no billing distance, the display distance becomes the routed distance.
            // DistCalcMode is set through the SchTrip type, so the Routed mode is shared and not
            // limited to this trip.
            if (originalTripCharge.Trip.BillingDistance == 0)
            {
                originalTripCharge.Trip.RoutedDistance = originalTripCharge.Trip.DisplayDistance;
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            myChargeControl.DataContext = originalTripCharge.Trip;
            myChargeControl.OnTotalChargeChange += myChargeControl_OnTotalChargeChange;
            myChargeControl.OnTotalPaidChange += myChargeControl_OnTotalPaidChange;
            // The DataContext and both total-change handlers are set before SetupForCharges runs
            // and before the control is shown.
            myChargeControl.SetupForCharges();
            this.bdModivCareChargeControl.Child = myChargeControl;
            this.btnSaveCharges.Visibility = System.Windows.Visibility.Visible;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Visible;
            this._modivCareChargeChange = true;
        }

        private void btnCancelCharges_Click(object sender, RoutedEventArgs e)
        {
            // Removes the editor without calling the service.
            this.bdModivCareChargeControl.Child = null;
            this.btnSaveCharges.IsEnabled = false;
            this.btnCancelCharges.IsEnabled = false;
            this.btnSaveCharges.Visibility = System.Windows.Visibility.Hidden;
            this.btnCancelCharges.Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion
    }
}
