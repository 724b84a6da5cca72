/*
 * Implements a WPF user control that narrows a list of scheduled trips by space type, funding
 * source, two categories of trip-other values, zip codes and pickup or dropoff addresses, then
 * sorts the result. Initalize sets which panels show for an area and subscribes the selection
 * objects held in tfHolder to handlers that raise OnFilterChange. The control does not filter by
 * itself: it signals, and ApplyFilter reads the current ticks from tfHolder and from the zip and
 * address grids when called. InitZips and InitUniqueAddresses fill the zip and address grids from
 * trips; zip details arrive asynchronously from the report service, after which zip code groups
 * load and OnInitComplete fires. Bulk select and clear actions set ignore flags around their loops
 * so one OnFilterChange follows instead of one per item.
 */
namespace CymeVel.User_Controls
{
    using CymeVel;
    using CymeVel.Model;
    using CymeVel.ReportService;
    using CymeVel.Tools;
    using SchAlgoLib.Model;
    using SVModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public partial class TripFilterControl : UserControl
    {
        /// <summary>
        /// Raised by btnBack_Click; the sender is this control.
        /// </summary>
        public delegate void Done(object sender);

        /// <summary>
        /// Raised once zip code groups arrive from the report service, the last step of the chain
        /// that InitZips starts.
        /// </summary>
        public delegate void InitComplete(object sender);

        /// <summary>
        /// Raised whenever a selection, radio choice or zip mode changes; the control keeps no
        /// filtered result, so a listener must call ApplyFilter to see the effect.
        /// </summary>
        public delegate void FilterChange(object sender);

        /// <summary>
        /// Set by Initalize; decides which panels show and which rule set ApplyFilter uses for a
        /// scheduling control.
        /// </summary>
        private TripFilter.TripFilterArea _appArea;
        public event Done OnDone;
        public event InitComplete OnInitComplete;
        public event FilterChange OnFilterChange;

        /// <summary>
        /// Holds the selectable space types, funding sources, trip-other values and addresses;
        /// their Selected flags are the filter state that ApplyFilter reads.
        /// </summary>
        public TripFilterHolder tfHolder { get; set; }

        /// <summary>
        /// Set by cboZipCodeGroups_SelectionChanged and btnDeselectAllZipCodes_Click while they
        /// change many zip flags, so zipSelected_PropertyChanged stays silent until one final
        /// OnFilterChange.
        /// </summary>
        private bool _ignoreZipSelectChange { get; set; }
        /// <summary>
        /// Guards addrSelect_PropertyChanged the same way during btnDeselectAllAddress_Click; being
        /// public, it can also be set from outside around bulk changes.
        /// </summary>
        public bool _ignoreAddressSelectChange { get; set; }

        public TripFilterControl()
        {
            // Built before InitializeComponent so tfHolder already exists if a handler runs while
            // the XAML loads; the ToList calls give it its own lists of the application's items.
            tfHolder = new TripFilterHolder(App.Current.SpaceTypes.ToList(), App.Current.FundingSourceList.ToList(), App.Current.TripOtherList.ToList());
            InitializeComponent();
            // Loaded runs once the visual tree exists, so grid columns can be changed there.
            Loaded += TripFilterControl_Loaded;
        }

        /// <summary>
        /// Sets the control up for an area: records it, shows or hides the zip, location and back
        /// panels, subscribes the space type, funding source and trip-other items so later changes
        /// raise OnFilterChange, and binds the grids. In BatchScriptStep it first clears all four
        /// selection lists and then calls InitZips with no trips.
        /// </summary>
        public void Initalize(TripFilter.TripFilterArea area)
        {
            _appArea = area;

            // The zip panel appears only in the Home, Schedule, BatchSchedule and
            // BatchScriptStep areas. The location panel also leaves out BatchScriptStep.
            if (_appArea != TripFilter.TripFilterArea.Home && _appArea != TripFilter.TripFilterArea.Schedule && _appArea != TripFilter.TripFilterArea.BatchSchedule && _appArea != TripFilter.TripFilterArea.BatchScriptStep)
            {
                gridZipStuff.Visibility = Visibility.Collapsed;
            }

            gridAddressSelectStuff.Visibility = _appArea == TripFilter.TripFilterArea.Home || _appArea == TripFilter.TripFilterArea.Schedule || _appArea == TripFilter.TripFilterArea.BatchSchedule ? Visibility.Visible : Visibility.Collapsed;

            // notify the host that a change is needed
            if (OnFilterChange != null)
                OnFilterChange(this);

            // Clearing runs before this call's subscriptions below, so on a first call these
            // resets raise no OnFilterChange.
            if (_appArea == TripFilter.TripFilterArea.BatchScriptStep)
            {
                foreach (SpaceTypeSelect x in tfHolder.SelectedSpaceTypes)
                    x.Selected = false;

                foreach (RunSelect x in tfHolder.SelectedRuns)
                    x.Selected = false;

                foreach (TripOtherSelect x in tfHolder.SelectedTripOther)
                    x.Selected = false;

                foreach (FundingSourceSelect x in tfHolder.SelectedFundingSources)
                    x.Selected = false;
            }

            // From here a property change on any of these items reaches filter_PropertyChanged,
            // which raises OnFilterChange unless _ignoreFilterChange is set.
            foreach (SpaceTypeSelect x in tfHolder.SelectedSpaceTypes)
                x.PropertyChanged += filter_PropertyChanged;

            foreach (FundingSourceSelect x in tfHolder.SelectedFundingSources)
                x.PropertyChanged += filter_PropertyChanged;

            foreach (TripOtherSelect x in tfHolder.SelectedTripOther)
                x.PropertyChanged += filter_PropertyChanged;

            BindTripOtherDatagrid();

            // Grid binding is queued on the dispatcher, so ItemsSource is set after Initalize
            // returns; code reading the grids right after the call still sees the old source.
            dgSelectSpaceTypes.Dispatcher.BeginInvoke(new Action(() =>
            {
                dgSelectSpaceTypes.ItemsSource = new ListCollectionView(tfHolder.SelectedSpaceTypes);
            }));
            // bind the datagrids
            dgSelectFundingSources.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The grid shows only the subset GetFundingSourceSelectList allows, while
                // ApplyFilter reads all of tfHolder.SelectedFundingSources, so a selected source
                // hidden here still counts.
                dgSelectFundingSources.ItemsSource = new ListCollectionView(GetFundingSourceSelectList());
            }));

            stackPanelBack.Visibility = _appArea == TripFilter.TripFilterArea.BatchScriptStep ? Visibility.Collapsed : Visibility.Visible;

            // Set here for outside use; nothing in this control reads it.
            Initalized = true;

            // Other areas load zips only when InitZips is called from outside.
            if (_appArea == TripFilter.TripFilterArea.BatchScriptStep)
                InitZips(null);

        }

        /// <summary>
        /// Returns the funding sources the grid should show. Inactive ones pass only when
        /// checkBoxShowInactive is ticked. A payee source then passes if the user has no payee ids
        /// or its id is among them; a non-payee source is checked the same way against
        /// FundingSourceIds. Example: PayeeIds {4} and FundingSourceIds empty keep payee source 4,
        /// drop payee source 5 and keep every active non-payee source.
        /// </summary>
        private List<FundingSourceSelect> GetFundingSourceSelectList()
        {
            var tsrcs = new List<FundingSourceSelect>();
            // ToList evaluates the condition once, so the checkbox state is read at call time.
            foreach (var fs in tfHolder.SelectedFundingSources.Where(x => (x.FundingSource.Inactive && checkBoxShowInactive.IsChecked == true) || !x.FundingSource.Inactive).ToList())
            {
                if (fs.FundingSource.IsPayee == true && App.Current.User.PayeeIds.Count > 0)
                {
                    if (App.Current.User.PayeeIds.Contains(fs.FundingSource.FundingSourceId))
                        tsrcs.Add(fs);
                }
                else if (fs.FundingSource.IsPayee == false && App.Current.User.FundingSourceIds.Count > 0)
                {
                    if (App.Current.User.FundingSourceIds.Contains(fs.FundingSource.FundingSourceId))
                        tsrcs.Add(fs);

                }
                else
                    tsrcs.Add(fs);
            }

            return tsrcs;
        }

        /// <summary>
        /// Rebinds the trip-other grid to one category: 0 when radioTripOther is checked, otherwise
        /// 1. It returns early while the grid is null, as when a radio handler runs during XAML
        /// loading, and the try around the radio read covers a null radio the same way, leaving the
        /// category at 0.
        /// </summary>
        private void BindTripOtherDatagrid()
        {
            if (dgSelectTripOther == null)
                return;

            int cat = 0;
            try
            {
                cat = radioTripOther.IsChecked == true ? 0 : 1;
            }
            catch { }

            dgSelectTripOther.Dispatcher.BeginInvoke(new Action(() =>
            {
                // A new filtered collection is built on each call, so the grid holds the same
                // TripOtherSelect objects but does not follow later additions to tfHolder.
                dgSelectTripOther.ItemsSource = new ListCollectionView(tfHolder.SelectedTripOther.Where(x => x.TripOther.Category == cat).ToObservableCollection());
            }));
        }

        public bool Initalized { get; set; }

        /// <summary>
        /// Adjusts display for the current user once loaded: brokerage users see the first
        /// trip-other column titled Provider, and the funding source panel and grid are made
        /// visible.
        /// </summary>
        void TripFilterControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.Current.User.IsBrokerageUser == true)
                dgSelectTripOther.Columns[0].Header = "Provider";

            if (App.Current.IsAdmin || App.Current.User.FundingSourceIds == null || App.Current.User.FundingSourceIds.Count() == 0)
            {
                stackPanelFundingSource.Visibility = Visibility.Visible;
                dgSelectFundingSources.Visibility = Visibility.Visible;
            }
            else
            {
                stackPanelFundingSource.Visibility = Visibility.Visible;
                dgSelectFundingSources.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shared handler for space type, funding source and trip-other items; any property change,
        /// not only Selected, notifies. The bulk buttons call it with null arguments after their
        /// loops, which works because it reads neither sender nor e.
        /// </summary>
        void filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ignoreFilterChange)
                return;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        /// <summary>
        /// The select and deselect handlers below share one pattern: set _ignoreFilterChange,
        /// change every item, clear the flag, then call filter_PropertyChanged once. With 12 space
        /// types the listener gets one OnFilterChange instead of 12. The work is queued on the
        /// dispatcher, so the click returns before any flag changes.
        /// </summary>
        private void btnSelectAllSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreFilterChange = true;

                foreach (SpaceTypeSelect st in tfHolder.SelectedSpaceTypes)
                    st.Selected = true;

                _ignoreFilterChange = false;

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// With no space type selected, ApplyFilter's space type test rejects every trip.
        /// </summary>
        private void btnDeselectAllSpaceTypes_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreFilterChange = true;

                foreach (SpaceTypeSelect st in tfHolder.SelectedSpaceTypes)
                    st.Selected = false;

                _ignoreFilterChange = false;

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// Changes every funding source in tfHolder, including those the grid hides as inactive or
        /// not allowed for the user, and calls Refresh on the grid before the single notification.
        /// </summary>
        private void btnSelectAllFundingSources_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreFilterChange = true;

                foreach (FundingSourceSelect fs in tfHolder.SelectedFundingSources)
                    fs.Selected = true;

                _ignoreFilterChange = false;

                dgSelectFundingSources.Refresh();

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// With no funding source selected, ApplyFilter still keeps trips whose FundingSourceId is
        /// 0, since that test passes before the selection is consulted.
        /// </summary>
        private void btnDeselectAllFundingSources_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreFilterChange = true;

                foreach (FundingSourceSelect fs in tfHolder.SelectedFundingSources)
                    fs.Selected = false;

                _ignoreFilterChange = false;

                dgSelectFundingSources.Refresh();

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// Only items of the category shown in the grid change; the other category keeps its ticks.
        /// The category is read inside the queued action, so it reflects the radio state when the
        /// action runs.
        /// </summary>
        private void btnSelectAllTripOther_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                int cat = radioTripOther.IsChecked == true ? 0 : 1;

                _ignoreFilterChange = true;

                foreach (TripOtherSelect fs in tfHolder.SelectedTripOther.Where(x => x.TripOther.Category == cat).ToList())
                    fs.Selected = true;

                _ignoreFilterChange = false;

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// Clearing one category leaves its selected list empty, which ApplyFilter treats as no
        /// restriction rather than as matching nothing, unlike space types.
        /// </summary>
        private void btnDeselectAllTripOther_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                int cat = radioTripOther.IsChecked == true ? 0 : 1;

                _ignoreFilterChange = true;

                foreach (TripOtherSelect fs in tfHolder.SelectedTripOther.Where(x => x.TripOther.Category == cat).ToList())
                    fs.Selected = false;

                _ignoreFilterChange = false;

                filter_PropertyChanged(null, null);

            }));
        }

        /// <summary>
        /// Returns the trips that pass the current selections, sorted. The four selection lists are
        /// deferred LINQ queries, enumerated again for each trip tested. There are three rule sets:
        /// schedule areas of a scheduling control, other areas of a scheduling control, and the
        /// non-scheduling case. A null tripType admits every trip type.
        /// </summary>
        public List<SchTrip> ApplyFilter(List<SchTrip> tripsToFilter, bool isSchControl, bool showIsWillCall, RunEventEnum.TripType? tripType, ListSortDirection sortDir = ListSortDirection.Ascending, string sortPath = null)
        {
            List<SchTrip> filteredTrip = null;

            // Space types and funding sources match by value; a trip needs its pickup space type
            // among the selected ones, so an empty selection passes nothing.
            IEnumerable<string> selectedSpaceTypes = tfHolder.SelectedSpaceTypes.Where(x => x.Selected).Select(x => x.SpaceType.SpaceType).Distinct();
            IEnumerable<int> selectedFundingSources = tfHolder.SelectedFundingSources.Where(x => x.Selected).Select(x => x.FundingSource.FundingSourceId).Distinct();
            // Category 0 values are matched against trip.Other and category 1 values against
            // trip.Other1; an empty list for a category lets every trip through that test.
            IEnumerable<string> selectedTripOtherFirst = tfHolder.SelectedTripOther.Where(x => x.Selected && x.TripOther.Category == 0).Select(x => x.TripOther.Value).Distinct();
            IEnumerable<string> selectedTripOtherSecond = tfHolder.SelectedTripOther.Where(x => x.Selected && x.TripOther.Category == 1).Select(x => x.TripOther.Value).Distinct();

            // Only the schedule and batch schedule areas of the scheduling control apply
            // zip and location filters. Batch schedule also keeps trips that already have a run or
            // are canceled.
            if (isSchControl)
            {
                if (_appArea == TripFilter.TripFilterArea.Schedule || _appArea == TripFilter.TripFilterArea.BatchSchedule)
                {
                    // In BatchSchedule the run and canceled tests are skipped, so assigned and
                    // canceled trips stay. A will-call trip passes only when showIsWillCall is
                    // true. Funding passes when FundingSourceId is 0 or either it or
                    // PayeeFundingSourceId is selected: with {3} selected, a trip with
                    // FundingSourceId 7 and PayeeFundingSourceId 3 passes.
                    var orderedTrips = tripsToFilter.Where(unschTrip =>
                        (
                            (_appArea == TripFilter.TripFilterArea.BatchSchedule || unschTrip.TripRun == null) &&
                            (_appArea == TripFilter.TripFilterArea.BatchSchedule || unschTrip.IsCanceled == false) &&
                            (unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall || (showIsWillCall && unschTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall)) &&
                            selectedSpaceTypes.Contains(unschTrip.PickupEvent.SpaceType) &&
                            (unschTrip.FundingSourceId == 0 || selectedFundingSources.Contains(unschTrip.FundingSourceId) || (unschTrip.PayeeFundingSourceId != null && selectedFundingSources.Contains(unschTrip.PayeeFundingSourceId.Value))) &&
                            (selectedTripOtherFirst.Count() == 0 || selectedTripOtherFirst.Contains(unschTrip.Other)) &&
                            (selectedTripOtherSecond.Count() == 0 || selectedTripOtherSecond.Contains(unschTrip.Other1)) &&
                            (!tripType.HasValue || tripType.Value == unschTrip.TheTripType))).ToList();

                    // Zip filtering runs on the already filtered list, and the address filter then
                    // runs on its result.
                    List<SchTrip> filteredOrderedTrips = ApplyAnyZipFilter(orderedTrips);

                    // While the address grid has no source the ?. leaves selectedLocations null,
                    // and no location filter applies.
                    List<string> selectedLocations = (((ObservableCollection<AddressSelect>)dgSelectAddress.ItemsSource)?.Where(x => x.Selected).Select(x => x.Address).ToList());

                    if (selectedLocations != null && selectedLocations.Count() > 0)
                    {
                        // Addresses match by Address text according to the shared
                        // UtilTool.CurAddressFilter set by the address radios: Pickup tests the
                        // pickup address, Dropoff the dropoff address, Either accepts a match on
                        // either.
                        filteredTrip = filteredOrderedTrips.Where(x => (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Pickup && selectedLocations.Contains((x.PickupEvent.EventLocation.Address))) ||
                                                                                    (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Dropoff && selectedLocations.Contains((x.DropoffEvent.EventLocation.Address))) ||
                                                                                    (UtilTool.CurAddressFilter == UtilTool.AddressFilterType.Either && (selectedLocations.Contains((x.PickupEvent.EventLocation.Address)) || selectedLocations.Contains((x.DropoffEvent.EventLocation.Address))))).ToList();
                    }
                    else
                        filteredTrip = filteredOrderedTrips;
                }
                else
                {
                    // Other areas of a scheduling control apply the same tests but always drop
                    // trips that have a run or are canceled, and skip zip and location filtering.
                    filteredTrip = tripsToFilter.Where(unschTrip =>
                       (
                           (unschTrip.TripRun == null) &&
                           (unschTrip.IsCanceled == false) &&
                           (unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall || (showIsWillCall && unschTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall)) &&
                           selectedSpaceTypes.Contains(unschTrip.PickupEvent.SpaceType) &&
                           (unschTrip.FundingSourceId == 0 || selectedFundingSources.Contains(unschTrip.FundingSourceId) || (unschTrip.PayeeFundingSourceId != null && selectedFundingSources.Contains(unschTrip.PayeeFundingSourceId.Value))) &&
                           (selectedTripOtherFirst.Count() == 0 || selectedTripOtherFirst.Contains(unschTrip.Other)) &&
                           (selectedTripOtherSecond.Count() == 0 || selectedTripOtherSecond.Contains(unschTrip.Other1)) &&
                           (!tripType.HasValue || tripType.Value == unschTrip.TheTripType))).ToList();
                }
            }
            else
            {
                // Outside a scheduling control, will-call trips are never kept, whatever
                // showIsWillCall says.
                filteredTrip = tripsToFilter.Where(unschTrip =>
                 ((unschTrip.TripRun == null) &&
                     (unschTrip.IsCanceled == false) &&
                     (unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall) &&
                     selectedSpaceTypes.Contains(unschTrip.PickupEvent.SpaceType) &&
                     (unschTrip.FundingSourceId == 0 || selectedFundingSources.Contains(unschTrip.FundingSourceId) || (unschTrip.PayeeFundingSourceId != null && selectedFundingSources.Contains(unschTrip.PayeeFundingSourceId.Value))) &&
                     (selectedTripOtherFirst.Count() == 0 || selectedTripOtherFirst.Contains(unschTrip.Other)) &&
                     (selectedTripOtherSecond.Count() == 0 || selectedTripOtherSecond.Contains(unschTrip.Other1)) &&
                     (!tripType.HasValue || tripType.Value == unschTrip.TheTripType))).ToList();
            }

            // With no sort path the result is ascending by pickup requested time and sortDir is
            // ignored.
            if (String.IsNullOrEmpty(sortPath))
            {
                return filteredTrip.OrderBy(x => x.PickupEvent.ReqTime).ToList();
            }
            else
                switch (sortPath)
                {
                    // Each case string spells the property path it sorts by; a path not listed
                    // matches no case and the list comes back in filter order.
                    case "PickupEvent.ReqTime":
                        // OrderBy and OrderByDescending are stable, so trips with equal keys keep
                        // their filtered order in either direction.
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.ReqTime).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.ReqTime).ToList();
                        break;
                    case "TripCustomer.NameSummary":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.TripCustomer.NameSummary).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.TripCustomer.NameSummary).ToList();
                        break;
                    case "ServiceDate":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.ServiceDate).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.ServiceDate).ToList();
                        break;
                    case "PickupEvent.NoSoonerThan":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.NoSoonerThan).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.NoSoonerThan).ToList();
                        break;
                    case "DropoffEvent.NoLaterThan":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DropoffEvent.NoLaterThan).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DropoffEvent.NoLaterThan).ToList();
                        break;
                    case "PickupEvent.SpaceType":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.SpaceType).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.SpaceType).ToList();
                        break;
                    case "PickupEvent.EventLocation.AddressSummary":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.EventLocation.AddressSummary).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.EventLocation.AddressSummary).ToList();
                        break;
                    case "DropoffEvent.EventLocation.AddressSummary":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DropoffEvent.EventLocation.AddressSummary).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DropoffEvent.EventLocation.AddressSummary).ToList();
                        break;
                    case "TripCharge":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.TripCharge).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.TripCharge).ToList();
                        break;
                    case "PayeeTripCharge":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PayeeTripCharge).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PayeeTripCharge).ToList();
                        break;
                    case "AmountPaid":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.AmountPaid).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.AmountPaid).ToList();
                        break;
                    case "PickupEvent.Comment":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.Comment).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.Comment).ToList();
                        break;
                    case "DropoffEvent.Comment":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DropoffEvent.Comment).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DropoffEvent.Comment).ToList();
                        break;
                    case "TheTripType":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.TheTripType).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.TheTripType).ToList();
                        break;
                    case "PickupEvent.EventName":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.EventName).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.EventName).ToList();
                        break;
                    case "DropoffEvent.EventName":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DropoffEvent.EventName).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DropoffEvent.EventName).ToList();
                        break;
                    case "PickupEvent.Phone":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.PickupEvent.Phone).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.PickupEvent.Phone).ToList();
                        break;
                    case "DropoffEvent.Phone":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DropoffEvent.Phone).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DropoffEvent.Phone).ToList();
                        break;
                    case "AuthorizationNumber":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.AuthorizationNumber).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.AuthorizationNumber).ToList();
                        break;
                    case "FundingSource.Name":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.FundingSource.Name).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.FundingSource.Name).ToList();
                        break;
                    case "DisplayDistance":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.DisplayDistance).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.DisplayDistance).ToList();
                        break;
                    case "NumAdditionalPassengers":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.NumAdditionalPassengers).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.NumAdditionalPassengers).ToList();
                        break;
                    case "Other":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.Other).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.Other).ToList();
                        break;
                    case "Other1":
                        if (sortDir == ListSortDirection.Ascending)
                            filteredTrip = filteredTrip.OrderBy(x => x.Other1).ToList();
                        else
                            filteredTrip = filteredTrip.OrderByDescending(x => x.Other1).ToList();
                        break;
                }

            return filteredTrip;
        }

        /// <summary>
        /// Filters by ticked zips in one of two modes chosen by checkBoxZipSelectPerLeg. Combined
        /// mode uses dgSelectZip and the shared UtilTool.CurZipCodeFilter: Pickup or Dropoff test
        /// one leg, Both needs both legs ticked, Either needs one. Example: with zip A ticked, a
        /// trip from A to B passes Pickup and Either but not Dropoff or Both. Per-leg mode applies
        /// the pickup grid, then the dropoff grid, each only if it has ticks. With no ticks the
        /// input list itself is returned.
        /// </summary>
        public List<SchTrip> ApplyAnyZipFilter(List<SchTrip> initialList)
        {
            List<SchTrip> filtered = initialList;

            if (checkBoxZipSelectPerLeg.IsChecked != true)
            {
                // The grid sources are the ZipInfo lists set by
                // getZipInfoProxy_GetZipInfoCompleted; before that reply they are null and no zip
                // filtering happens.
                var selectedZipCodes = ((List<ZipInfo>)dgSelectZip.ItemsSource)?.Where(x => x.Selected).Select(x => x.ZipCode).ToList();
                if (selectedZipCodes != null && selectedZipCodes.Count() > 0)
                {
                    filtered = initialList.Where(x => (CymeVel.Tools.UtilTool.CurZipCodeFilter == UtilTool.ZipCodeFilterType.Pickup && selectedZipCodes.Contains((x.PickupEvent.EventLocation.Zip))) ||
                    (CymeVel.Tools.UtilTool.CurZipCodeFilter == UtilTool.ZipCodeFilterType.Dropoff && selectedZipCodes.Contains((x.DropoffEvent.EventLocation.Zip))) ||
                    (CymeVel.Tools.UtilTool.CurZipCodeFilter == UtilTool.ZipCodeFilterType.Both && selectedZipCodes.Contains((x.PickupEvent.EventLocation.Zip)) && selectedZipCodes.Contains((x.DropoffEvent.EventLocation.Zip))) ||
                    (CymeVel.Tools.UtilTool.CurZipCodeFilter == UtilTool.ZipCodeFilterType.Either && (selectedZipCodes.Contains((x.PickupEvent.EventLocation.Zip)) || selectedZipCodes.Contains((x.DropoffEvent.EventLocation.Zip))))).ToList();
                }
            }
            else
            {
                //per leg
                var filteredOrderedTrips = initialList;
                // The pickup and dropoff grids hold separate ZipInfo copies, so ticks in one do
                // not show in the other or in dgSelectZip.
                var selectedZipCodesPU = ((List<ZipInfo>)dgSelectZipPickup.ItemsSource)?.Where(x => x.Selected).Select(x => x.ZipCode).ToList();
                if (selectedZipCodesPU != null && selectedZipCodesPU.Count() > 0)
                    filteredOrderedTrips = initialList.Where(x => (selectedZipCodesPU.Contains((x.PickupEvent.EventLocation.Zip))))?.ToList();

                var selectedZipCodesDO = ((List<ZipInfo>)dgSelectZipDropoff.ItemsSource)?.Where(x => x.Selected).Select(x => x.ZipCode).ToList();
                if (selectedZipCodesDO != null && selectedZipCodesDO.Count() > 0)
                    filteredOrderedTrips = filteredOrderedTrips.Where(x => (selectedZipCodesDO.Contains((x.DropoffEvent.EventLocation.Zip))))?.ToList();

                filtered = filteredOrderedTrips;
            }

            return filtered;
        }

        /// <summary>
        /// Fills the address grid with one unticked entry per distinct pickup address and location
        /// name, ordered by location name then address. Anonymous types compare by all their
        /// values, so Distinct collapses repeats. A null trip list leaves the grid as it was;
        /// otherwise the collection is replaced and earlier ticks are lost.
        /// </summary>
        public void InitUniqueAddresses(List<SchTrip> allTrips)
        {
            if (allTrips != null)
            {
                var allAddressNames = allTrips.OrderBy(x => x.PickupEvent.EventLocation.LocationName).ThenBy(x => x.PickupEvent.EventLocation.Address).Select(x => new { Address = x.PickupEvent.EventLocation.Address, LocationName = x.PickupEvent.EventLocation.LocationName }).Distinct().ToList();

                var nameStrings = allTrips.OrderBy(x => x.PickupEvent.EventLocation.LocationName).ThenBy(x => x.PickupEvent.EventLocation.Address).Select(x => new { Address = x.PickupEvent.EventLocation.Address, LocationName = x.PickupEvent.EventLocation.LocationName }).Distinct().ToList();
                allAddressNames.AddRange(nameStrings);

                tfHolder.SelectedAddress = new ObservableCollection<AddressSelect>();

                foreach (var addr in allAddressNames.OrderBy(x => x.LocationName).ThenBy(x => x.Address).Distinct())
                {
                    AddressSelect addrSelect = new AddressSelect() { Address = addr.Address, LocationName = addr.LocationName, Selected = false };
                    // Each entry gets the handler that raises OnFilterChange when Selected
                    // changes.
                    addrSelect.PropertyChanged += addrSelect_PropertyChanged;
                    tfHolder.SelectedAddress.Add(addrSelect);
                }

                dgSelectAddress.ItemsSource = tfHolder.SelectedAddress;
            }
        }

        /// <summary>
        /// Only Selected changes notify, and not while _ignoreAddressSelectChange is set during
        /// bulk clearing.
        /// </summary>
        void addrSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_ignoreAddressSelectChange && e.PropertyName == "Selected")
            {
                // notify the host that a change is needed
                if (OnFilterChange != null)
                    OnFilterChange(this);
            }
        }

        /// <summary>
        /// Loads the zip lists in two stages. The radio matching UtilTool.CurZipCodeFilter is
        /// checked on the dispatcher with _ignoreZipRadio set, so restoring the shared setting
        /// raises no OnFilterChange. The distinct zips of the trips then go to the report service,
        /// whose reply reaches getZipInfoProxy_GetZipInfoCompleted; a null trip list sends an empty
        /// collection.
        /// </summary>
        public void InitZips(List<SchTrip> allTrips)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreZipRadio = true;

                switch (UtilTool.CurZipCodeFilter)
                {
                    case UtilTool.ZipCodeFilterType.Pickup:
                        radioFilterPickup.IsChecked = true;
                        break;

                    case UtilTool.ZipCodeFilterType.Dropoff:
                        radioFilterDrop.IsChecked = true;
                        break;

                    case UtilTool.ZipCodeFilterType.Both:
                        radioFilterBoth.IsChecked = true;
                        break;

                    case UtilTool.ZipCodeFilterType.Either:
                        radioFilterEither.IsChecked = true;
                        break;
                }

                _ignoreZipRadio = false;

            }));

            ObservableCollection<string> uniqueZips = new ObservableCollection<string>();
            if (allTrips != null)
            {
                // After the final Distinct the sorted pickup zips come first, followed by sorted
                // dropoff zips not already present.
                List<string> zipStrings = allTrips.OrderBy(x => x.PickupEvent.EventLocation.Zip).Select(x => x.PickupEvent.EventLocation.Zip).Distinct().ToList();
                List<string> dropoffZipStrings = allTrips.OrderBy(x => x.DropoffEvent.EventLocation.Zip).Select(x => x.DropoffEvent.EventLocation.Zip).Distinct().ToList();
                zipStrings.AddRange(dropoffZipStrings);

                foreach (string zipString in zipStrings.Select(x => x).Distinct())
                    uniqueZips.Add(zipString);
            }

            // The completion handler is attached before the request starts, so the reply cannot
            // arrive unhandled.
            ReportingServiceClient svc = App.Current.GetReportServiceClient();
            svc.GetZipInfoCompleted += getZipInfoProxy_GetZipInfoCompleted;
            svc.GetZipInfoAsync(App.Current.WCFToken, App.Current.User.SVClientId, uniqueZips);
        }

        /// <summary>
        /// Runs when the zip request returns. The service's ZipInfo objects feed dgSelectZip, and
        /// two copies of their listed fields feed the pickup and dropoff grids so the three grids
        /// tick independently; all three sets notify through zipSelected_PropertyChanged. Grid
        /// binding is queued while UpdateZipCodeGroups starts at once. An exception here, including
        /// one raised by reading e.Result of a failed call, is swallowed, and then OnInitComplete
        /// is not raised.
        /// </summary>
        void getZipInfoProxy_GetZipInfoCompleted(object sender, GetZipInfoCompletedEventArgs e)
        {
            // need new objects so changes to selected do not cross over
            try
            {
                foreach (SVModel.ZipInfo x in e.Result)
                    x.PropertyChanged += zipSelected_PropertyChanged;

                dgSelectZip.Dispatcher.BeginInvoke(new Action(() =>
                {
                    dgSelectZip.ItemsSource = e.Result.ToList();

                    List<SVModel.ZipInfo> dropoffList = new List<SVModel.ZipInfo>();
                    List<SVModel.ZipInfo> pickupList = new List<SVModel.ZipInfo>();

                    e.Result.ToList().ForEach(x =>
                    {
                        SVModel.ZipInfo dropoffZip = new SVModel.ZipInfo() { City = x.City, County = x.County, Latitude = x.Latitude, Longitude = x.Longitude, Selected = x.Selected, State = x.State, ZipCode = x.ZipCode };
                        dropoffZip.PropertyChanged += zipSelected_PropertyChanged;
                        dropoffList.Add(dropoffZip);

                        SVModel.ZipInfo pickupZip = new SVModel.ZipInfo() { City = x.City, County = x.County, Latitude = x.Latitude, Longitude = x.Longitude, Selected = x.Selected, State = x.State, ZipCode = x.ZipCode };
                        pickupZip.PropertyChanged += zipSelected_PropertyChanged;
                        pickupList.Add(pickupZip);
                    });

                    dgSelectZipDropoff.ItemsSource = dropoffList;
                    dgSelectZipPickup.ItemsSource = pickupList;
                }));

                UpdateZipCodeGroups();
            }
            catch { }
        }

        /// <summary>
        /// Requests the client's zip code groups; the reply fills cboZipCodeGroups and raises
        /// OnInitComplete.
        /// </summary>
        public void UpdateZipCodeGroups()
        {
            // update the zip code groups
            ReportingServiceClient svc = App.Current.GetReportServiceClient();
            svc.GetZipCodeGroupsCompleted += getZipCodeGroupProxy_GetZipCodeGroupsCompleted;
            svc.GetZipCodeGroupsAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        /// <summary>
        /// The combined zip list, null until the zip reply has been bound; the pickup and dropoff
        /// copies are not part of it.
        /// </summary>
        public List<ZipInfo> ZipCodes
        {
            get
            {
                return (List<ZipInfo>)this.dgSelectZip.ItemsSource;
            }
        }

        /// <summary>
        /// Handles the ZipInfo items of all three grids; suppressed while _ignoreZipSelectChange is
        /// set.
        /// </summary>
        void zipSelected_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_ignoreZipSelectChange && e.PropertyName == "Selected")
            {
                // notify the host that a change is needed
                if (OnFilterChange != null)
                    OnFilterChange(this);
            }
        }

        /// <summary>
        /// OnInitComplete is raised after the groups are bound, also when UpdateZipCodeGroups is
        /// called on its own.
        /// </summary>
        void getZipCodeGroupProxy_GetZipCodeGroupsCompleted(object sender, GetZipCodeGroupsCompletedEventArgs e)
        {
            this.cboZipCodeGroups.ItemsSource = e.Result;

            if (OnInitComplete != null)
                OnInitComplete(this);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            if (OnDone != null)
                OnDone(this);
        }

        private void btnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void btnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Chooses the zip grid in view: in per-leg mode tab 0 gives the pickup grid and any other
        /// tab the dropoff grid, otherwise the combined grid. Group selection and deselect-all act
        /// only on this grid.
        /// </summary>
        private DataGrid GetCurVisibleZipDataGrid()
        {
            DataGrid grid = null;

            if (checkBoxZipSelectPerLeg.IsChecked == true)
            {
                //per leg
                if (tabControlZipSelect.SelectedIndex == 0)
                    grid = dgSelectZipPickup;
                else
                    grid = dgSelectZipDropoff;
            }
            else
                grid = dgSelectZip;

            return grid;
        }

        /// <summary>
        /// Unticks every zip in the visible grid, then ticks those whose code is in the group.
        /// Example: grid zips {A, B, C} and group {B, D} leave only B ticked. A null selection
        /// leaves all unticked. One OnFilterChange follows either way.
        /// </summary>
        private void cboZipCodeGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var grp = (ZipCodeGroup)((ComboBox)sender).SelectedItem;

            List<ZipInfo> allZips = (List<ZipInfo>)GetCurVisibleZipDataGrid().ItemsSource;

            //walk them all and uncheck
            _ignoreZipSelectChange = true;
            foreach (ZipInfo zi in allZips)
                zi.Selected = false;

            // mark the chosen ones
            if (grp != null)
            {
                foreach (ZipInfo zi in allZips.Where(x => grp.ZipCodeList.Contains(x.ZipCode)).ToList())
                    zi.Selected = true;
            }
            _ignoreZipSelectChange = false;

            if (OnFilterChange != null)
                OnFilterChange(this);

        }

        /// <summary>
        /// The four zip radios store their choice in the shared UtilTool.CurZipCodeFilter read by
        /// ApplyAnyZipFilter; _ignoreZipRadio keeps InitZips' restoring of that value from
        /// notifying.
        /// </summary>
        private void radioFilterPickup_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreZipRadio)
                return;

            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Pickup;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        private void radioFilterDrop_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreZipRadio)
                return;

            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Dropoff;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        private void radioFilterBoth_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreZipRadio)
                return;

            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Both;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        private void radioFilterEither_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreZipRadio)
                return;

            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Either;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        /// <summary>
        /// Clearing is done by nulling the group selection, which reaches
        /// cboZipCodeGroups_SelectionChanged and unticks the zips there. With no group
        /// selected, the zips of the visible grid are unticked here instead.
        /// </summary>
        private void btnDeselectAllZipCodes_Click(object sender, RoutedEventArgs e)
        {
            this.cboZipCodeGroups.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.cboZipCodeGroups.SelectedItem != null)
                {
                    this.cboZipCodeGroups.SelectedItem = null;
                    return;
                }

                List<ZipInfo> allZips = (List<ZipInfo>)GetCurVisibleZipDataGrid().ItemsSource;
                // A null source means the zip reply has not been bound yet, so there is nothing to
                // clear.
                if (allZips == null)
                    return;

                _ignoreZipSelectChange = true;
                foreach (ZipInfo zi in allZips)
                    zi.Selected = false;
                _ignoreZipSelectChange = false;

                if (OnFilterChange != null)
                    OnFilterChange(this);
            }));
        }

        /// <summary>
        /// Unticks addresses with notifications suppressed, then raises OnFilterChange only if at
        /// least one was ticked, so a click with nothing selected causes no refilter.
        /// </summary>
        private void btnDeselectAllAddress_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _ignoreAddressSelectChange = true;
                bool didDeselect = false;

                foreach (AddressSelect addr in tfHolder.SelectedAddress)
                    if (addr.Selected)
                    {
                        addr.Selected = false;
                        didDeselect = true;
                    }

                _ignoreAddressSelectChange = false;

                if (didDeselect && OnFilterChange != null)
                    OnFilterChange(this);

            }));
        }

        /// <summary>
        /// The address radios store their choice in the shared UtilTool.CurAddressFilter read by
        /// ApplyFilter; unlike the zip radios they have no ignore flag, so every Checked event
        /// notifies.
        /// </summary>
        private void radioFilterAddrPickup_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurAddressFilter = UtilTool.AddressFilterType.Pickup;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        private void radioFilterAddrDrop_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurAddressFilter = UtilTool.AddressFilterType.Dropoff;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        private void radioFilterAddrEither_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurAddressFilter = UtilTool.AddressFilterType.Either;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        /// <summary>
        /// Set by the bulk select handlers; filter_PropertyChanged and the per-leg checkbox
        /// handlers return early while it is set.
        /// </summary>
        private bool _ignoreFilterChange { get; set; }

        /// <summary>
        /// Both inactive checkbox handlers rebuild the funding source grid from
        /// GetFundingSourceSelectList, which reads the checkbox state. Ticks live on the
        /// FundingSourceSelect objects and survive the rebuild, and no OnFilterChange is raised
        /// since ApplyFilter reads all funding sources anyway. Errors in the rebuild are swallowed.
        /// </summary>
        private void checkBoxShowInactive_Checked(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    dgSelectFundingSources.ItemsSource = new ListCollectionView(GetFundingSourceSelectList());
                }
                catch { }
            }));
        }

        private void checkBoxShowInactive_Unchecked(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    dgSelectFundingSources.ItemsSource = new ListCollectionView(GetFundingSourceSelectList());
                }
                catch { }
            }));
        }

        /// <summary>
        /// Either trip-other radio rebinds the grid to its category without notifying; ticks stay
        /// on the items and ApplyFilter uses both categories at once.
        /// </summary>
        private void radioTripOther_Checked(object sender, RoutedEventArgs e)
        {
            BindTripOtherDatagrid();
        }

        private void radioTripOther1_Checked(object sender, RoutedEventArgs e)
        {
            BindTripOtherDatagrid();
        }

        /// <summary>
        /// Set only by InitZips while it checks the radio matching the stored zip filter.
        /// </summary>
        private bool _ignoreZipRadio = false;

        /// <summary>
        /// Per-leg mode shows the pickup and dropoff tabs and hides the combined grid with its
        /// Pickup, Dropoff, Both and Either options, which apply only to combined mode. The
        /// visibility changes happen even while notification is suppressed.
        /// </summary>
        private void ZipSelectPerLeg_Checked(object sender, RoutedEventArgs e)
        {
            this.tabControlZipSelect.Visibility = Visibility.Visible;
            this.dgSelectZip.Visibility = Visibility.Collapsed;
            this.stackPanelZipOption.Visibility = Visibility.Collapsed;

            if (_ignoreFilterChange)
                return;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }

        /// <summary>
        /// Back in combined mode the per-leg ticks are kept but ApplyAnyZipFilter ignores them
        /// until per-leg mode returns.
        /// </summary>
        private void ZipSelectPerLeg_Unchecked(object sender, RoutedEventArgs e)
        {
            this.tabControlZipSelect.Visibility = Visibility.Collapsed;
            this.dgSelectZip.Visibility = Visibility.Visible;
            this.stackPanelZipOption.Visibility = Visibility.Visible;

            if (_ignoreFilterChange)
                return;

            if (OnFilterChange != null)
                OnFilterChange(this);
        }
    }
}
