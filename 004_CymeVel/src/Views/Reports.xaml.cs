/*
 * Loads funding sources from service callbacks, narrows them to those the current user may see,
 * and fills the funding-source drop-down, then chains further asynchronous service calls for
 * vehicles and runs. One callback filters directly into the selectable list and then requests
 * vehicles. The other builds the app-wide FundingSourceList from funding-source and payee ids,
 * then calls SetupFundingSource to wrap those sources. ClearResults empties every result panel and
 * grid when a customer is picked. ApplySignatures copies signature data onto the day's trips
 * before requesting runs for the chosen date range.
 */
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.SVServiceReference2;
using Microsoft.Win32;
using DaltaLio.Models;
using DaltaLio.SDK;
using SVModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        private void getFundingSourceProxy_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            this._allFundingSources = new ObservableCollection<FundingSourceSelect>();
            // Non-admins with a non-empty FundingSourceIds list see only matching sources; admins,
            // or users whose list is null or empty, see every returned source. Example: ids {3,7}
            // against results 1,3,5 keeps only 3.
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0)
            {
                foreach (FundingSource fundingSource in ((IEnumerable<FundingSource>)e.Result).Where<FundingSource>((Func<FundingSource, bool>)(x => ((App)Application.Current).User.FundingSourceIds.Contains<int>(x.FundingSourceId))))
                    this._allFundingSources.Add(new FundingSourceSelect()
                    {
                        FundingSource = fundingSource,
                        Selected = false
                    });
            }
            else
            {
                foreach (FundingSource fundingSource in e.Result)
                    this._allFundingSources.Add(new FundingSourceSelect()
                    {
                        FundingSource = fundingSource,
                        Selected = false
                    });
            }
            // The drop-down is filled before the progress bar and status text move on to the
            // vehicle stage.
            this.SetFundingSourceDropDown();
            progressBar2.Value = 1.0;
            // Status text is changed through the Dispatcher so the update is queued on the UI
            // thread.
            this.Dispatcher.BeginInvoke((Delegate)(Action<TextBlock, string>)((t, txt) => this.ChangeTextBlock(t, txt)), (object)this.textBlockProgressStatus, (object)"Getting vehicles...");
            Service1Client serviceClient = (Application.Current as App).GetSVServiceClient();
            // The handler is attached before the asynchronous call starts, so the completion is
            // routed to getVehicleProxy_GetVehiclesCompleted.
            serviceClient.GetVehiclesCompleted += (EventHandler<GetVehiclesCompletedEventArgs>)this.getVehicleProxy_GetVehiclesCompleted;
            serviceClient.GetVehiclesAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId);
        }

        private void custLookupControl_OnCustomerSelected(object sender)
        {
            this.ClearResults();
        }

        private void ClearResults()
        {
            // Any exception while clearing is swallowed, so a failure leaves the remaining
            // controls as they were.
            try
            {
                this._stackPanelScrollTimeKeeping.Children.Clear();
                this.stackPanelBilling.Children.Clear();
                this.stackPanelScroll.Children.Clear();
                this.stackPanelLogisticareScroll.Children.Clear();
                this.dataGridTripSheet.ItemsSource = (IEnumerable)null;
                this.dataGridTripBilling.ItemsSource = (IEnumerable)null;
                this.dataGridTripBillingHistory.ItemsSource = (IEnumerable)null;
                this.textBlockBillingInfo.Text = this.textBlockTripCount.Text = string.Empty;
                // Grids and panels are always cleared, but the header is only reset when the
                // header control exists.
                if (this.ucVallenexHeader == null)
                    return;
                this.ucVallenexHeader.Visibility = TripSheetDisplayOptions.LogisticareLogSheetStyle == LogisticareLogSheetStyle.Standard ? Visibility.Visible : Visibility.Collapsed;
                this.ucVallenexHeader.DataContext = (object)TripSheetDisplayOptions.LogisticareStandardHeader;
            }
            catch
            {
            }
        }

        private void client_GetFundingSourcesCompleted(
          object sender,
          GetFundingSourcesCompletedEventArgs e)
        {
            // Filtering applies when either the funding-source list or the payee list is
            // non-empty; otherwise the full result is stored unchanged.
            if ((((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0) || (((App)Application.Current).User.PayeeIds != null && ((App)Application.Current).User.PayeeIds.Count > 0))
            {
                List<FundingSource> fundingSourceList = new List<FundingSource>();
                if (((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0)
                    fundingSourceList = ((IEnumerable<FundingSource>)e.Result).Where<FundingSource>((Func<FundingSource, bool>)(f => ((App)Application.Current).User.FundingSourceIds.Contains<int>(f.FundingSourceId))).ToList<FundingSource>();
                if (((App)Application.Current).User.PayeeIds != null && ((App)Application.Current).User.PayeeIds.Count > 0)
                {
                    // Payee ids are matched against FundingSourceId as well, and the matches are
                    // appended without removing duplicates. Example: FundingSourceIds {2} and
                    // PayeeIds {2,4} give the list 2, 2, 4.
                    List<FundingSource> collection = ((IEnumerable<FundingSource>)e.Result).Where<FundingSource>((Func<FundingSource, bool>)(f => ((App)Application.Current).User.PayeeIds.Contains<int>(f.FundingSourceId))).ToList<FundingSource>();
                    fundingSourceList.AddRange((IEnumerable<FundingSource>)collection);
                }
                ((App)Application.Current).FundingSourceList = CollectionUtils.ToObservableCollection<FundingSource>((IEnumerable<FundingSource>)fundingSourceList);
            }
            else
                ((App)Application.Current).FundingSourceList = e.Result;
            // Must run after FundingSourceList is assigned, because SetupFundingSource reads it
            // from the app.
            this.SetupFundingSource();
        }

        protected void SetupFundingSource()
        {
            // Replaces any earlier wrapper list, so every source starts unselected each time this
            // runs.
            this._allFundingSources = new ObservableCollection<FundingSourceSelect>();
            ObservableCollection<FundingSource> observableCollection = new ObservableCollection<FundingSource>();
            foreach (FundingSource fundingSource in (Collection<FundingSource>)((App)Application.Current).FundingSourceList)
            {
                this._allFundingSources.Add(new FundingSourceSelect()
                {
                    FundingSource = fundingSource,
                    Selected = false
                });
                observableCollection.Add(fundingSource);
            }
            this.SetFundingSourceDropDown();
        }

        private void btnGenReport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ApplySignatures(
          List<SVServiceReference2.Signature> sigs)
        {
            foreach (SVServiceReference2.Signature sig in sigs)
            {
                SVServiceReference2.Signature sign = sig;
                // Each signature's TripGUID must match exactly one trip in _allTripsGetSchDay,
                // otherwise Single throws and the remaining signatures and the runs request are
                // skipped.
                SchTrip schTrip = this._allTripsGetSchDay.Where<SchTrip>((Func<SchTrip, bool>)(x => x.TripGUID == sign.TripGUID)).Single<SchTrip>();
                double? billingMiles = sign.BillingMiles;
                double importedDistance;
                // A missing billing-miles value is stored as 0.0 imported distance.
                if (!billingMiles.HasValue)
                    importedDistance = 0.0;
                else
                    importedDistance = billingMiles.Value;
                schTrip.ImportedDistance = importedDistance;
                SchEvent pickupEvent = schTrip.PickupEvent;
                // The strokes go onto the trip's pickup event, which must be non-null here.
                pickupEvent.SignatureStrokes = sign.XAMLStrokes;
            }
            // Runs are requested only after all signatures have been applied, and the result
            // arrives at client_GetRunsCompleted.
            Service1Client serviceClient = (Application.Current as App).GetSVServiceClient();
            serviceClient.GetRunsCompleted += new EventHandler<GetRunsCompletedEventArgs>(this.client_GetRunsCompleted);
            // Both date pickers must hold a date, because .Value is read directly. The dates are
            // sent as short date strings formatted for the current culture.
            serviceClient.GetRunsAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, this.datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
        }
    }
}
