/*
 * Loads scheduled trips from the service for a date range or for one customer and turns each
 * service record into a SchTrip row. It looks up each row's customer in a dictionary built from
 * the customer list that came with the trips, then narrows the rows through the trip-filter
 * control and this page's combo box and checkboxes, and binds the result to dgAllTrips. The date
 * pickers call GetSchTrips, which starts one of two async calls. Their completion handlers feed
 * GetTripsCompeted, which rebuilds _allTrips and calls FilterTripsForGrid, which ends with
 * UpdateGridInfo to total charges and refit the map. Export is a two-click flow: the first click
 * verifies routed distances, and once SetDistUpdateUI(false) or ShowDistDoneMessage has set
 * _routedDistancesUpdated, the next click writes the CSV.
 */
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using CymeVel;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
using SVModel;
using Microsoft.Win32;
namespace CymeVel.Views
{
    public partial class Home2 : Page, IComponentConnector, IStyleConnector
    {

        /// <summary>
        /// Rebuilds the customer dictionary and the trip list from a recurring-trip result and
        /// binds every trip without filtering. Each trip's pickup customer must be in custList,
        /// otherwise the dictionary indexer throws. Unlike the date-range handlers, it does not
        /// check e.Error.
        /// </summary>
        void serviceClient_GetRecurringSchTripsCompleted(object sender, GetRecurringSchTripsCompletedEventArgs e)
        {
            // A new trip set means earlier distance checks no longer apply, so the next export
            // must verify routed distances again.
            _routedDistancesUpdated = false;
            App svApp = App.Current;
            svApp.BuildCustomerDictionary(e.custList.ToList(), out _dictCustomer);

            _allTrips = new List<SchTrip>();
            // Clearing this makes the next FilterTripsForGrid call rebuild the filter's address
            // list from the new trips.
            _didInitOfUniqueLocations = false;
            foreach (NSchTrip nch in e.Result)
            {
                _allTrips.Add(new SchTrip(nch, _dictCustomer[nch.PickupEvent.CustomerId.Value]));
            }

            SchTrip sc = (SchTrip)DataContext;
            _bindingDataGrid = true;
            // Invoke runs synchronously on the grid's dispatcher, so _bindingDataGrid is true for
            // exactly the time the new view is being assigned.
            dgAllTrips.Dispatcher.Invoke(
                new Action(
                        () =>
                        {
                            dgAllTrips.ItemsSource = new ListCollectionView(_allTrips);

                        }
                ));

            _bindingDataGrid = false;

            UpdateGridInfo();
            


            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Same rebuild as serviceClient_GetRecurringSchTripsCompleted, except that it leaves
        /// _routedDistancesUpdated as it was.
        /// </summary>
        void client_GetRecurringSchTripsCompleted(object sender, GetRecurringSchTripsCompletedEventArgs e)
        {
            App svApp = App.Current;
            svApp.BuildCustomerDictionary(e.custList.ToList(), out _dictCustomer);

            _allTrips = new List<SchTrip>();
            _didInitOfUniqueLocations = false;
            foreach (NSchTrip nch in e.Result)
            {
                _allTrips.Add(new SchTrip(nch, _dictCustomer[nch.PickupEvent.CustomerId.Value]));
            }

            _bindingDataGrid = true;
            dgAllTrips.Dispatcher.Invoke(
               new Action(
                       () =>
                       {
                           dgAllTrips.ItemsSource = new ListCollectionView(_allTrips);

                       }
               ));

            _bindingDataGrid = false;

            UpdateGridInfo();


            Cursor = Cursors.Arrow;
        }

   

        #region dropdown changes
        /// <summary>
        /// Refetches when the to-date picker is visible and the range runs forward by at most 10
        /// days, or when _bIgnoreDateChange is set. Otherwise it copies the from date into the to
        /// date, which refetches through datePickerToDate_SelectedDateChanged. For example, a from
        /// day of 1 and a to day of 15 give 14 days, so the to date becomes day 1. A null date
        /// makes the lifted comparison false before .Value is read.
        /// </summary>
        private void datePickerFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            (App.Current as App).HomePageSelectedDate = datePickerFromDate.SelectedDate;
            if ((datePickerToDate.Visibility != Visibility.Collapsed &&
                (datePickerFromDate.SelectedDate <= datePickerToDate.SelectedDate &&
                (datePickerToDate.SelectedDate.Value - datePickerFromDate.SelectedDate.Value).Days <= 10)
                ) || _bIgnoreDateChange)
            {
                GetSchTrips();
            }
            else if (!_bIgnoreDateChange)
            {
                datePickerToDate.SelectedDate = datePickerFromDate.SelectedDate;
            }

        }

        private void datePickerToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // GetTripsCompeted clears this flag, so the to-date handler is muted only until the
            // next load finishes.
            if (!_bIgnoreToDateChange)
            {
                GetSchTrips();
            }
        }

        /// <summary>
        /// Does nothing without a logged-in user or with either date empty. It skips the fetch when
        /// the range matches the cached _tripListFromDate/_tripListToDate, unless
        /// _bForceGridRefresh or JustCustomerSelectedOnHome asks for one.
        /// </summary>
        private void GetSchTrips()
        {
            App svApp = (Application.Current as App);
            if (svApp.User == null)
                return;

            if (datePickerFromDate.SelectedDate != null && datePickerToDate.SelectedDate != null)
            {
                // When no fetch happens, this default keeps the refresh panel visible.
                Visibility sVisibility = Visibility.Visible;
                if (!_bForceGridRefresh && !svApp.JustCustomerSelectedOnHome &&
                    ((datePickerFromDate.SelectedDate != null && datePickerFromDate.SelectedDate.Value == _tripListFromDate) &&
                    (datePickerToDate.SelectedDate != null && datePickerToDate.SelectedDate.Value == _tripListToDate)))
                {
                }
                else
                {
                    // Hides the grid behind the wait overlay until a completion handler restores
                    // it.
                    indicatorWait.Start();
                    autoCustLookup.IsEnabled = false;
                    dgAllTrips.Opacity = 0;
                    gridWait.Visibility = Visibility.Visible;
                    gridWait.Opacity = 1;
                    // The flag is cleared as soon as a fetch starts, and either failure handler
                    // sets it again so the same range is retried on the next call.
                    _bForceGridRefresh = false;
                    _tripListFromDate = datePickerFromDate.SelectedDate.Value;
                    _tripListToDate = datePickerToDate.SelectedDate.Value;
                    Service1Client client = svApp.GetSVServiceClient();

                    // Customer mode needs both the checkbox and a customer in the patient panel.
                    // The panel and the lookup are disabled until
                    // client_GetTripsForCustomerCompleted re-enables them.
                    if (checkBoxJustCustomer.IsChecked != null && (checkBoxJustCustomer.IsChecked.Value && ucPatientInfo.DataContext != null))
                    {
                        sVisibility = Visibility.Collapsed;
                        ucPatientInfo.IsEnabled = false;
                        autoCustLookup.IsEnabled = false;
                        client.GetTripsForCustomerCompleted += new EventHandler<GetTripsForCustomerCompletedEventArgs>(client_GetTripsForCustomerCompleted);
                        Cursor = Cursors.Wait;
                        // Dates travel as ToShortDateString text, so their format follows the
                        // current culture.
                        client.GetTripsForCustomerAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, ((Customer)ucPatientInfo.DataContext).CustomerId, _tripListFromDate.Value.ToShortDateString(), _tripListToDate.Value.ToShortDateString());
                    }
                    else
                    {
                        // The refresh panel shows only for a single-day range while the to-date
                        // picker is collapsed.
                        sVisibility = (_tripListFromDate.Value.Date == _tripListToDate.Value.Date && datePickerToDate.Visibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
                        client.GetSchTripsAsSchDayCompleted += new EventHandler<GetSchTripsAsSchDayCompletedEventArgs>(client_GetSchTripsAsSchDayCompleted);
                        Cursor = Cursors.Wait;
                        client.GetSchTripsAsSchDayAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, _tripListFromDate.Value.ToShortDateString(), _tripListToDate.Value.ToShortDateString(), (Application.Current as App).ClientId, true);
                    }
                }

                stackPanelRefresh.Visibility = sVisibility;
            }

        }

        /// <summary>
        /// On error or cancel it restores the grid, cursor and lookup, and sets _bForceGridRefresh
        /// so an identical range is fetched again. On success it passes the customers and trips to
        /// GetTripsCompeted.
        /// </summary>
        void client_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {

            if (e.Error != null || e.Cancelled)
            {
                _bForceGridRefresh = true;
                indicatorWait.Stop();
                gridWait.Visibility = Visibility.Collapsed;
                dgAllTrips.Opacity = 1;
                autoCustLookup.IsEnabled = true;
                Cursor = Cursors.Arrow;
                return;
            }
            GetTripsCompeted(e.Result.CustomerList.ToList<Customer>(), e.Result.NSchTripList.ToList<NSchTrip>());

        }

        /// <summary>
        /// Re-enables the patient panel and the lookup before checking for errors, so both come
        /// back on every outcome.
        /// </summary>
        void client_GetTripsForCustomerCompleted(object sender, GetTripsForCustomerCompletedEventArgs e)
        {
            ucPatientInfo.IsEnabled = true;
            autoCustLookup.IsEnabled = true;
            if (e.Error != null || e.Cancelled)
            {
                _bForceGridRefresh = true;
                indicatorWait.Stop();
                gridWait.Visibility = Visibility.Collapsed;
                dgAllTrips.Opacity = 1;
                Cursor = Cursors.Arrow;
                return;
            }

            // The customer list holds only the panel's customer, so GetTripsCompeted keeps only
            // trips whose customer id matches it.
            ObservableCollection<Customer> oc = new ObservableCollection<Customer>();
            oc.Add((Customer)ucPatientInfo.DataContext);

            // Captured before GetTripsCompeted, because that method clears _bJustAddedTrip when it
            // finds a trip for this customer.
            bool bJaTrip = _bJustAddedTrip;

            GetTripsCompeted(oc.ToList(), e.Result.ToList<NSchTrip>());

            // A date change during editing suppresses restoring either the new-trip or the edit
            // UI. The non-short-circuit | evaluates both bool operands, with the same result as
            // ||.
            if (_creatingNewTrip && !_dateChangedWhileEditingATrip)
            {
                SetNewTripUI();
            }
            else if ((_editingExistingTrip && !_dateChangedWhileEditingATrip) | bJaTrip)
            {
                if (_justSelectedTripForEdit == null | bJaTrip)
                {
                    // The source collection is the List<SchTrip> that FilterTripsForGrid just
                    // handed to ListCollectionView. The synchronous Invoke there guarantees it is
                    // already in place.
                    IList<SchTrip> li = ((ListCollectionView)dgAllTrips.ItemsSource).SourceCollection as IList<SchTrip>;
                    // Takes the filtered trip with the highest dropoff ServiceId, or null when
                    // none passed the filters.
                    _justSelectedTripForEdit = li.OrderBy(x => x.DropoffEvent.ServiceId).LastOrDefault();
                }
                // After a just-added trip the latest trip is remembered but the edit UI is not
                // opened. Instead the creation is undone below.
                if (_justSelectedTripForEdit != null && !bJaTrip)
                {
                    SetEditTripUI();
                    dgAllTrips.SelectedItem = _justSelectedTripForEdit;
                    _editingExistingTrip = true;
                }
            }
            _dateChangedWhileEditingATrip = false;
            if (bJaTrip) btnUndoTripCreation_Click(null, null);
        }

        /// <summary>
        /// Keys each trip to its pickup customer, or to its dropoff customer when there is no
        /// pickup event. Trips whose customer is missing from custList are dropped rather than
        /// failing the lookup.
        /// </summary>
        private void GetTripsCompeted(List<Customer> custList, List<NSchTrip> tripList)
        {
            _bIgnoreToDateChange = false;
            _routedDistancesUpdated = false;
            StoryboardLoad.Begin();
            Customer newCustFromRelatedPage = (Customer)ucPatientInfo.DataContext;
            // Cleared so FilterTripsForGrid clears the grid selection unless a just-added trip is
            // matched below.
            _curSelectedTripForEdit = null;
            App svApp = App.Current;
            svApp.BuildCustomerDictionary(custList, out _dictCustomer);

            _allTrips = new List<SchTrip>();
            _didInitOfUniqueLocations = false;
            foreach (NSchTrip nch in tripList)
            {

                int custId = (nch.PickupEvent == null) ? nch.DropoffEvent.CustomerId.Value : nch.PickupEvent.CustomerId.Value;
                if (_dictCustomer.ContainsKey(custId))
                {
                    SchTrip sct = new SchTrip(nch, _dictCustomer[custId]);
                    // Only the first trip belonging to the panel's customer is chosen, because the
                    // flag is cleared on that match.
                    if (_bJustAddedTrip && newCustFromRelatedPage != null && newCustFromRelatedPage.CustomerId == custId)
                    {
                        _curSelectedTripForEdit = sct;
                        _bJustAddedTrip = false;
                    }
                    sct.OtherMulti = nch.OtherMulti;
                    _allTrips.Add(sct);
                }

            }

            // The filter control gets new lists built from the current rows, for the address and
            // zip choices.
            _ucTripFilter.InitUniqueAddresses(_allTrips.ToList());
            _ucTripFilter.InitZips(_allTrips.ToList());

            FilterTripsForGrid();

            Cursor = Cursors.Arrow;
        }


        private void cboTripType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterTripsForGrid();
        }

        /// <summary>
        /// Guards against calls made before the grid exists or before any trips are loaded.
        /// </summary>
        private void FilterTripsForGrid()
        {
            Customer cust = (Customer)ucPatientInfo.DataContext;

            string address = string.Empty;
            if (dgAllTrips != null && _allTrips != null)
            {
                // Addresses are initialised once per load. This covers the recurring-trip
                // handlers, which clear the flag without initialising them.
                if (!_didInitOfUniqueLocations)
                {
                    _ucTripFilter.InitUniqueAddresses(_allTrips.ToList());
                    _didInitOfUniqueLocations = true;
                }


                List<SchTrip> afterZipFilter = GetFilteredTrips();

                // Rows whose GUID is in the service-bus lock set are marked locked. Nothing here
                // sets the mark back to false.
                afterZipFilter.Where(x => _localServiceBusTool.LockedTrips.Contains(x.TripGUID)).ToList().ForEach(x => x.LockedForEdit = true);
                _bindingDataGrid = true;
                dgAllTrips.Dispatcher.Invoke(
                           new Action(
                                   () =>
                                   {
                                       this.Cursor = System.Windows.Input.Cursors.Wait;
                                       // When the page's DataContext is a SchTrip with an empty
                                       // GUID, rows are ordered by FntWeight. Because "Bold" sorts
                                       // before "Normal", the panel customer's trips come first.
                                       // Otherwise the ServiceDate order from GetFilteredTrips is
                                       // kept.
                                       dgAllTrips.ItemsSource = new ListCollectionView((this.DataContext != null && ((SchTrip)this.DataContext).TripGUID == Guid.Empty) ? afterZipFilter.OrderBy(x => x.FntWeight).ToList() : afterZipFilter);
                                       this.Cursor = System.Windows.Input.Cursors.Arrow;
                                   }
                           ));
                _bindingDataGrid = false;

                // The selection is matched by TripGUID and applied through BeginInvoke, so it runs
                // after the grid has taken the new view.
                if (_curSelectedTripForEdit != null)
                {
                    SchTrip selectedTrip = afterZipFilter.Where(x => x.TripGUID == _curSelectedTripForEdit.TripGUID).FirstOrDefault();
                    if (selectedTrip != null)
                    {
                        try
                        {
                            dgAllTrips.Dispatcher.BeginInvoke(new Action(
                                   () =>
                                   {

                                       dgAllTrips.SelectedItem = selectedTrip;
                                       dgAllTrips.ScrollIntoView(dgAllTrips.SelectedItem, dgAllTrips.Columns[0]);

                                   }));
                        }
                        catch { }
                    }
                }
                else
                {
                    dgAllTrips.Dispatcher.BeginInvoke(new Action(
                                   () =>
                                   {

                                       dgAllTrips.SelectedItem = null;

                                   }));
                }

                UpdateGridInfo();

            }
        }

        /// <summary>
        /// Combines every filter in one query and sorts by ServiceDate. For space types and funding
        /// sources, an empty selection excludes rows. For both trip-other categories and for
        /// addresses, an empty selection applies no filter.
        /// </summary>
        private List<SchTrip> GetFilteredTrips()
        {
            Customer cust = (Customer)ucPatientInfo.DataContext;
            TripTypeSelect tts = (TripTypeSelect)cboTripType.SelectedItem;

            TripFilterHolder filterHolder = _ucTripFilter.tfHolder;




            var selectedSpaceTypes = filterHolder.SelectedSpaceTypes.Where(x => x.Selected).Select(x => x.SpaceType.SpaceType).Distinct();
            var selectedFundingSources = filterHolder.SelectedFundingSources.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId).Distinct();
            // Trip-other values are split by Category 0 and Category 1 and checked against Other
            // and Other1 respectively.
            var selectedTripOther = filterHolder.SelectedTripOther.Where(x => x.Selected && x.TripOther.Category == 0).Select(x => x.TripOther.Value).Distinct();
            var selectedTripOther1 = filterHolder.SelectedTripOther.Where(x => x.Selected && x.TripOther.Category == 1).Select(x => x.TripOther.Value).Distinct();

            var selectedAddresses = filterHolder.SelectedAddress.Where(x => x.Selected).Select(x => x.Address).ToList<string>();

            // A trip-type selection passes all rows when there is none, or when it has a null
            // TripType and is not dry-run. A dry-run selection passes only dry-run trips. Trips
            // with FundingSourceId 0 always pass the funding test, and otherwise either the
            // funding source or the payee source may match.
            var ordList = (from x in _allTrips
                           where ((tts == null || (tts.TripType == null && !tts.IsDryRun) || x.TheTripType == tts.TripType ||
                                    (tts.IsDryRun && x.IsDryRun == true)) &&
                                    selectedSpaceTypes.Contains(x.PickupEvent.SpaceType) &&
                                    ((x.FundingSourceId == 0 || selectedFundingSources.Contains(x.FundingSourceId)) || (x.PayeeFundingSourceId.HasValue && selectedFundingSources.Contains(x.PayeeFundingSourceId.Value))) &&
                                    ((selectedTripOther.Count() == 0) || selectedTripOther.Contains(x.Other)) &&
                                    ((selectedTripOther1.Count() == 0) || selectedTripOther1.Contains(x.Other1)) &&

                                    ((x.IsCanceled && checkBoxIncludeCanceled.IsChecked == true) || !x.IsCanceled) &&
                                    ((cust != null && checkBoxJustCustomer.IsChecked == true && x.TripCustomer.CustomerId == cust.CustomerId) || cust == null || checkBoxJustCustomer.IsChecked == false) &&
                                    (
                                        (selectedAddresses.Count == 0) ||
                                        (
                                            (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Pickup && selectedAddresses.Contains(x.PickupEvent.EventLocation.Address)) ||
                                            (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Dropoff && selectedAddresses.Contains(x.DropoffEvent.EventLocation.Address)) ||
                                            (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Either && ((selectedAddresses.Contains(x.DropoffEvent.EventLocation.Address) || selectedAddresses.Contains(x.PickupEvent.EventLocation.Address))))
                                        )
                                    )
                           )
                           orderby x.ServiceDate
                           select x);

            // The zip filter runs after sorting and receives the sorted list.
            var afterZipFilter = _ucTripFilter.ApplyAnyZipFilter(ordList.ToList<SchTrip>());
            if (cust != null)
                foreach (var sct in afterZipFilter)
                {
                    // Marks the panel customer's rows "Bold" and all others "Normal". With no
                    // customer set, the marks stay as they were.
                    sct.FntWeight = sct.TripCustomer.CustomerId == cust.CustomerId ? "Bold" : "Normal";
                }
            return afterZipFilter;

        }
        #endregion dropdown changes

        #region summary info
        /// <summary>
        /// Totals over the rows in the grid's current view. Canceled trips count toward the trip
        /// count and the map but not toward the money. For example, one canceled trip plus charges
        /// of 10.125 and 5.00 show "3 trips $15.12 charges", since Decimal.Round rounds the 15.125
        /// midpoint to even. Any exception appears in a message box.
        /// </summary>
        void UpdateGridInfo()
        {
            try
            {
                if (dgAllTrips.ItemsSource == null) return;

                decimal totalTripCharge = 0;
                decimal totalAmountPaid = 0;
                var count = 0;
                var locationList = new List<Microsoft.Maps.MapControl.WPF.Location>();
                foreach (SchTrip sc in dgAllTrips.ItemsSource)
                {
                    
                    if (!sc.IsCanceled)
                    {
                        totalAmountPaid += sc.AmountPaid ?? 0M;
                        totalTripCharge += sc.TripCharge ?? 0M;
                    }

                    locationList.Add(new Microsoft.Maps.MapControl.WPF.Location(sc.PickupEvent.EventLocation.Latitude, sc.PickupEvent.EventLocation.Longitude));
                    locationList.Add(new Microsoft.Maps.MapControl.WPF.Location(sc.DropoffEvent.EventLocation.Latitude, sc.DropoffEvent.EventLocation.Longitude));
                    count++;
                }

                // The map is refit to every pickup and dropoff point, and its layers are cleared,
                // only while no trip is being created or edited.
                if (_creatingNewTrip == false && _editingExistingTrip == false)
                {
                    if (locationList.Count > 0)
                    {
                        try
                        {
                            mapMain.SetView(new LocationRect(locationList));
                        }
                        catch (Exception)
                        { }
                    }

                    foreach (MapLayer ml in mapMain.Children)
                    {
                        ml.Children.Clear();
                    }
                }
                
                textBoxTripCount.Dispatcher.Invoke(
                      new Action(
                              () =>
                              {
                                  textBoxTripCount.Text = count.ToString() + " trips";
                              }
              ));

                // Charge and paid totals are appended only for a user whose HideChargeInfo is
                // false.
                if ((Application.Current as App).User != null && !(Application.Current as App).User.HideChargeInfo)
                    textBoxTripCount.Dispatcher.Invoke(
                      new Action(
                              () =>
                              {
                                  textBoxTripCount.Text += " $" + Decimal.Round(totalTripCharge, 2) + " charges $" + Decimal.Round(totalAmountPaid, 2) + " paid";
                              }
                      ));

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Data error. Contact GalbeVan support.\r\n\r\n" + ex.Message);
            }
        }

        #endregion summary info

        #region data entry
        private void checkBoxSubIndefinite_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The picker can still be null if the Checked event fires before it is created.
                if (datePickerSubToDate != null)
                {
                    // An indefinite end is stored as DateTime.MaxValue. Unchecking only re-enables
                    // the picker and leaves that value in place.
                    datePickerSubToDate.SelectedDate = DateTime.MaxValue;
                    datePickerSubToDate.IsEnabled = false;
                }
            }
            catch { }

        }
        private void checkBoxSubIndefinite_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                datePickerSubToDate.IsEnabled = true;
            }
            catch { }

        }


        #endregion data entry


        /// <summary>
        /// The first click, made while _routedDistancesUpdated is false, copies the visible rows,
        /// shows the wait UI and starts a distance update. The update uses the map session id, or
        /// the Bing key when the session id is empty. The second click, made after the flag is set,
        /// saves ExportDataGrid's text as a CSV file.
        /// </summary>
        private void btnExcel_Click(object sender, RoutedEventArgs e)
        {
            if (!_routedDistancesUpdated)
            {
                 List<SchTrip> allTrips = new List<SchTrip>();
                 foreach (SchTrip sct in dgAllTrips.ItemsSource)
                 {
                     allTrips.Add(sct);
                 }
                // Stored here and shown later by ShowDistDoneMessage.
                _updateMsg = "Routed distances verified. Click 'Export to Excel' again to export report.";
                Dispatcher.BeginInvoke(new Action<bool>(SetDistUpdateUI), new Object[] { true });
                TripDistUpdateTool tdut = new TripDistUpdateTool(string.IsNullOrEmpty(mapMain._mapSessionId) ? App.Current.BingMapKey : mapMain._mapSessionId);
                tdut.OnDistanceUpdateComplete += new TripDistUpdateTool.DistanceUpdateComplete(distUpdateTool_OnDistanceUpdateComplete);
                tdut.OnStatusChanged += new TripDistUpdateTool.StatusChanged(distUpdateTool_OnStatusChanged);
                tdut.UpdateTripDistances(allTrips);
            }
            else
            {

                string excelString = ExportDataGrid();

                Microsoft.Win32.SaveFileDialog frm = new Microsoft.Win32.SaveFileDialog()
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                    FilterIndex = 1
                };
                {

                    if (frm.ShowDialog() == true)
                    {
                        // The stream comes from the dialog's chosen file. The using blocks close
                        // it even if the write throws.
                        using (System.IO.Stream fileStream = frm.OpenFile())
                        {
                            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fileStream))
                            {
                                w.Write(excelString);
                                w.Close();
                            }
                            fileStream.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// true swaps the grid for the wait indicator and locks the lookup. false restores both and
        /// marks distances as verified, enabling the export branch.
        /// </summary>
        private void SetDistUpdateUI(bool isOn)
        {
            if (isOn)
            {
                grid1.Visibility = Visibility.Collapsed;
                gridWait1.Visibility = Visibility.Visible;
                indicatorWait1.Start();
                autoCustLookup.IsEnabled = false;
            }
            else
            {
                grid1.Visibility = Visibility.Visible;
                gridWait1.Visibility = Visibility.Collapsed;
                indicatorWait1.Stop();
                autoCustLookup.IsEnabled = true;
                _routedDistancesUpdated = true;
            }
        }

        /// <summary>
        /// Also sets the verified flag, so the next export click writes the file.
        /// </summary>
        private void ShowDistDoneMessage()
        {
            _routedDistancesUpdated = true;
            System.Windows.MessageBox.Show(_updateMsg);
        }


    }

}
