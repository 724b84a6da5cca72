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

        ///<summary>
        ///Save charges
        ///</summary>
        private void btnSaveCharges_Click(object sender, RoutedEventArgs e)
        {
            // Assumes a trip row is selected; a null SelectedItem throws here before the editor
            // check below.
            SchTripCharge schTripCharge = ((LogisticareAPITrip)dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;
            ChargeControl myChargeControl = (ChargeControl)bdModivCareChargeControl.Child;
            if (myChargeControl != null)
            {
                Service1Client myClient = ((App)System.Windows.Application.Current).GetSVServiceClient();

                // Charges take priority: when both charge and paid amounts changed, only the
                // charges are saved and the billing history is not sent.
                if (_wasChargeChange)
                {
                    // The wait cursor is set before the async call; the completed handler is
                    // expected to restore it.
                    this.Cursor = Cursors.Wait;

                    // The trip total is copied from the editor before sending so the saved trip
                    // matches the edited charges.
                    schTripCharge.Trip.TripCharge = myChargeControl.ChargeTotal;
                    // The handler is attached per click to the client returned by
                    // GetSVServiceClient, so a reused client would raise the completed event once
                    // per earlier subscription.
                    myClient.SaveTripChargesCompleted += client_SaveTripChargesCompleted;
                    myClient.SaveTripChargesAsync(((App)App.Current).WCFToken,
                                                     ((App)App.Current).User.SVClientId,
                                                     schTripCharge.Trip.TripGUID,
                                                     schTripCharge.Trip.TripCharges.ToObservableCollection(),
                                                     ((App)App.Current).User.Email);
                }
                else if (_wasPaidChange)
                {
                    this.Cursor = Cursors.Wait;

                    // The paid total is copied from the editor before the billing history is sent.
                    schTripCharge.Trip.AmountPaid = myChargeControl.PaidTotal;
                    myClient.SaveTripBillingHistoryCompleted += client_SaveTripBillingHistoryCompleted;
                    myClient.SaveTripBillingHistoryAsync(((App)App.Current).WCFToken,
                                                            ((App)App.Current).User.SVClientId,
                                                            schTripCharge.Trip.TripGUID,
                                                            schTripCharge.Trip.TripBillingHistory.ToObservableCollection(),
                                                            ((App)App.Current).User.Email);
                }
            }
        }

        /// <summary>
        /// Edits charges
        /// </summary>
        private void btnEditCharges_Click(object sender, RoutedEventArgs e)
        {
            FundingSource selectedSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;
            // Any previous editor is dropped so the border only ever hosts one ChargeControl.
            if (bdModivCareChargeControl.Child != null)
            {
                bdModivCareChargeControl.Child = null;
            }

            btnSaveCharges.Visibility = System.Windows.Visibility.Collapsed;
            btnCancelCharges.Visibility = System.Windows.Visibility.Collapsed;

            btnSaveCharges.IsEnabled = false;
            btnCancelCharges.IsEnabled = false;

            _modivCareChargeChange = false;
            btnSaveChargeChanges.IsEnabled = false;

            ChargeControl myChargeControl = new ChargeControl();

            SchTripCharge schTripCharge = ((LogisticareAPITrip)dataGridLogisticareEDITrips.SelectedItem).ModivCareTripCharge;
            // With no billing distance, the displayed distance is used as the routed distance and
            // routed mode is chosen before the editor binds.
            if (schTripCharge.Trip.BillingDistance == 0)
            {
                schTripCharge.Trip.RoutedDistance = schTripCharge.Trip.DisplayDistance;
                // DistCalcMode is static, so this switches the mode for every SchTrip, not just
                // this one.
                SchTrip.DistCalcMode = SchTrip.DistanceCalculationMode.Routed;
            }
            myChargeControl.DataContext = schTripCharge.Trip;
            myChargeControl.OnTotalChargeChange += new ChargeControl.TotalChargeChange(myChargeControl_OnTotalChargeChange);
            myChargeControl.OnTotalPaidChange += new ChargeControl.TotalPaidChange(myChargeControl_OnTotalPaidChange);
            myChargeControl.SetupForCharges();

            bdModivCareChargeControl.Child = myChargeControl;
            btnSaveCharges.Visibility = System.Windows.Visibility.Visible;
            btnCancelCharges.Visibility = System.Windows.Visibility.Visible;
            // Set only after the new editor is in place, so the flag never covers a half-built
            // editor.
            _modivCareChargeChange = true;
        }

        //Cancel changes from the charge edit control
        private void btnCancelCharges_Click(object sender, RoutedEventArgs e)
        {
            // Discards the editor without saving; edits already applied to the bound trip stay in
            // memory.
            bdModivCareChargeControl.Child = null;
            btnSaveCharges.IsEnabled = false;
            btnCancelCharges.IsEnabled = false;
            btnSaveCharges.Visibility = System.Windows.Visibility.Collapsed;
            btnCancelCharges.Visibility = System.Windows.Visibility.Collapsed;
        }

        #endregion
    }
}
