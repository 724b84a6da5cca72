/*
 * Lists incoming trip offers for the current client, fetched page by page from the trip offer
 * service, and lets the user accept or reject one. On load it stops the App's offer timer, builds
 * funding-source-to-broker maps and normalized space types while blocking the UI thread, turns the
 * shared App.IncomingTripOffers list into TripOffer rows and starts its own one-minute timer. Each
 * tick, and each paging, date, provider or checkbox change that calls the tick handler, starts a
 * background fetch that stores the page counters and refills the shared list through the
 * Dispatcher; it then rebuilds the rows and applies the status checkboxes to the grid. Accept and
 * reject run blocking service calls on worker tasks and record the trip guid in App lists that
 * later rebuilds consult. Closing the window restarts the App timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Threading;
using SVModel;
using CymeVel.SVServiceReference;
using System.Xml.Serialization;
using SVInfrastructure.SvShared;
using DaltaLio.Models;
using DaltaLio.Models.Enums;
using DaltaLio.SDK.Models;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for IncomingTripOffers.xaml
    /// </summary>
    public partial class IncomingTripOffers : Window
    {
        /// <summary>
        /// Service client taken from the App; here it only fetches the brokerage names that fill
        /// cboBroker.
        /// </summary>
        Service1Client proxy = ((App)Application.Current).GetSVServiceClient();

        /// <summary>
        /// Bounds for both date pickers, from today through thirty days ahead, fixed when the
        /// window is created.
        /// </summary>
        private DateTime minDate = DateTime.Now;

        private DateTime maxDate = DateTime.Now.AddDays(30);

        /// <summary>
        /// Status flags that FilterTrips reads to choose which rows reach the grid; _allTrips
        /// overrides the rest. Only _available starts true, so by default the grid shows Available
        /// offers.
        /// </summary>
        private Boolean _allTrips = false;

        private Boolean _accepted = false;

        private Boolean _rejected = false;

        private Boolean _available = true;

        private Boolean _unavailable = false;

        private Boolean _expired = false;

        /// <summary>
        /// Stays true until late in Loaded, so the change handlers raised while initial control
        /// values are set return at once and never touch _filter, which does not exist yet.
        /// </summary>
        private Boolean _initializing = true;

        /// <summary>
        /// Page size sent with every fetch; replaced by the Tag of the chosen
        /// cboNumberOfOffersToFetch item.
        /// </summary>
        private Int32 _tripsPerPage = 10;

        /// <summary>
        /// One-based page requested from the service; the paging buttons and filter changes adjust
        /// it, and each completed fetch overwrites it with the page the service reports.
        /// </summary>
        private Int32 _pageNumber = 1;

        /// <summary>
        /// Last page and total count from the latest fetch; they bound the Next and Last buttons
        /// and fill the page and total text.
        /// </summary>
        private Int32 _lastPage = 1;

        private Int32 _totalTrips = 0;

        /// <summary>
        /// Window-local refresh timer, started in Loaded only when a trip offer tool exists;
        /// ResetTimer restarts its countdown on user activity.
        /// </summary>
        DispatcherTimer _tripOfferTimer;

        TripOfferTool _tripOfferTool;

        TimeZoneInfo _tzi;

        /// <summary>
        /// Maps a cboBroker item index to its broker name. Keys start at 1 because index 0 is the
        /// All item.
        /// </summary>
        Dictionary<Int32, String> _brokerIndexDictionary = new Dictionary<Int32, String>();

        /// <summary>
        /// Space types from the trip offer service; PopulateTripOfferList throws while this is
        /// empty.
        /// </summary>
        List<NormalizedSpaceTypeModel> _normalizedSpaceTypes;

        /// <summary>
        /// One entry per App funding source; used to preset a funding source when exactly one
        /// matches an offer's provider name.
        /// </summary>
        List<FundingSourceToBrokerMap> _fundingSourceToBrokerMaps;

        /// <summary>
        /// Display rows built from the shared incoming list. PopulateTripOfferList rebuilds them
        /// from scratch, so a status set on a row lasts only until the next rebuild unless the App
        /// guid lists or the service data carry it.
        /// </summary>
        List<TripOffer> _tripOfferList = new List<TripOffer>();

        /// <summary>
        /// Same list instance as App.IncomingTripOffers; each fetch clears and refills it in place.
        /// </summary>
        List<DaltaLio.Models.TripModel> _incomingTripOfferList;

        /// <summary>
        /// Last row selected in the grid; accept and reject fall back to it when the grid has no
        /// selection.
        /// </summary>
        TripOffer _selectedTrip;

        /// <summary>
        /// Query sent with each fetch; created in Loaded and changed by the date, provider and
        /// checkbox handlers.
        /// </summary>
        TripFilterDescription _filter;

        /// <summary>
        /// Latest page result, assigned on the worker thread by the fetch task.
        /// </summary>
        PagedResultModel<DaltaLio.Models.TripModelDetailed> _resultModel;

        /// <summary>
        /// Fetch in flight, if any; a tick starts a new one only once this has completed, so at
        /// most one fetch runs at a time.
        /// </summary>
        Task TripOffersPropogaterTask;

        // ***** INITIALIZATION *****************

        public IncomingTripOffers()
        {
            this.InitializeComponent();

            this.dpFromDate.DisplayDateStart = this.minDate;

            this.dpFromDate.DisplayDateEnd = this.maxDate;

            this.dpFromDate.SelectedDate = DateTime.Now;

            this.dpToDate.DisplayDateStart = this.minDate;

            this.dpToDate.DisplayDateEnd = this.maxDate;

            // The default range ends the next day, or three days ahead when today is Friday, so a
            // Friday range runs through Monday.
            this.dpToDate.SelectedDate = DateTime.Now.DayOfWeek != DayOfWeek.Friday ? DateTime.Now.AddDays(1) : DateTime.Now.AddDays(3);

            // This holds the App's own list, not a copy, so fetches refill it for the App and this
            // window together.
            this._incomingTripOfferList = ((App)Application.Current).IncomingTripOffers;

            this._tripOfferTimer = new DispatcherTimer();

            this._normalizedSpaceTypes = new List<NormalizedSpaceTypeModel>();

            this._fundingSourceToBrokerMaps = new List<FundingSourceToBrokerMap>();

            this._selectedTrip = new TripOffer();

            // Brokerage names arrive asynchronously; the completed handler fills cboBroker and
            // then detaches itself.
            this.proxy.GetBrokeragesCompleted += Proxy_GetBrokeragesCompleted;

            this.proxy.GetBrokeragesAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId);

            this.Loaded += IncomingTripOffers_Loaded;

            this.Closed += IncomingTripOffers_Closed;
        }

        /// <summary>
        /// The application-wide offer timer is stopped while this window is open. It is restarted
        /// when the window closes.
        /// </summary>
        private void IncomingTripOffers_Loaded(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).tripOfferMainTimer.Stop();

            // The App's shared tool makes every trip offer service call in this window; when it is
            // null the refresh timer below is not started.
            this._tripOfferTool = ((App)Application.Current).tripOfferTool;

            // These initial values are set while _initializing is still true, so their change
            // handlers do nothing.
            this.chkAllTrips.IsChecked = this._allTrips;

            this.cboTripProviderType.SelectedIndex = 0;

            this.cboBroker.SelectedIndex = 0;

            this.cboBroker.IsEnabled = false;

            this.cboNumberOfOffersToFetch.SelectedIndex = 0;

            this.btnAcceptTrip.Visibility = Visibility.Hidden;

            this.btnRejectTrip.Visibility = Visibility.Hidden;

            this.cboFundingSource.IsEnabled = false;

            // Client time zone that PopulateTripOfferList uses to turn offer UTC times into local
            // times.
            this._tzi = TimeZoneInfo.FindSystemTimeZoneById(((App)System.Windows.Application.Current).ClientData.TimeZoneId);

            this._initializing = false;

            // The upper bound is the To date plus one day minus one minute, so a To value at
            // midnight covers that whole day up to 23:59 local before conversion to UTC. The first
            // query asks only for available offers from any provider.
            this._filter = new TripFilterDescription()
            {
                TripDateFromUtc = ((DateTime)this.dpFromDate.SelectedDate).ToUniversalTime(),
                TripDateToUtc = ((DateTime)this.dpToDate.SelectedDate).AddDays(1).AddMinutes(-1).ToUniversalTime(),
                ScheduleViewerClientId = ((App)System.Windows.Application.Current).User.SVClientId,
                ProviderType = null,
                IncludeAvailable = true,
                IncludeAccepted = false,
                IncludeRejected = false,
                ProviderName = null
            };

            // Built on a worker thread, but Wait blocks the UI thread until it finishes, so the
            // maps exist before the first rows are built.
            Task<List<FundingSourceToBrokerMap>> brokerMapsTask = Task.Run<List<FundingSourceToBrokerMap>>(() =>
            {
                return MapFundingSourcesToBrokersTask();
            });

            brokerMapsTask.Wait();

            this._fundingSourceToBrokerMaps.Clear();

            this._fundingSourceToBrokerMaps.AddRange(brokerMapsTask.Result);

            // The async lambda is unwrapped by Task.Run, so spaceTypesTask.Result is the list itself and not a
            // nested task.
            Task<List<NormalizedSpaceTypeModel>> spaceTypesTask = Task.Run<List<NormalizedSpaceTypeModel>>(() =>
            {
                return LoadNormalizedSpaceTypesTask(this._tripOfferTool);
            });

            // Blocks the UI thread until the service returns the space types;
            // PopulateTripOfferList needs them and throws on an empty list.
            spaceTypesTask.Wait();

            this._normalizedSpaceTypes.Clear();

            this._normalizedSpaceTypes.AddRange(spaceTypesTask.Result);

            PopulateTripOfferList();

            // The first grid contents come from the date-range subset, not FilterTrips; when the
            // tool is present, the immediate tick below replaces them with the status-filtered
            // rows.
            this.dgIncomingTripOffers.ItemsSource = GetTripsForDateRange();

            FitToContent();

            if (this._tripOfferTool != null)
            {
                // An immediate tick starts the first fetch instead of waiting a full minute.
                TripOfferTimer_Tick(this, null);

                this._tripOfferTimer.Interval = new TimeSpan(0, 1, 0);

                this._tripOfferTimer.Tick += this.TripOfferTimer_Tick;

                this._tripOfferTimer.Start();
            }
        }

        // ***** EVENT HANDLERS *****************

        void Proxy_GetBrokeragesCompleted(object sender, GetBrokeragesCompletedEventArgs e)
        {
            this.cboBroker.Items.Clear();

            // Index 0 is the All item, meaning no provider name filter; after a failed call it is
            // the only item.
            ComboBoxItem empty = new ComboBoxItem() { Content = "All" };

            this.cboBroker.Items.Add(empty);

            if (e.Error == null)
            {
                // Starts at 1 so each dictionary key equals the combo index of that broker's item.
                Int32 i = 1;

                foreach (String brokerName in e.Result)
                {
                    ComboBoxItem brokerItem = new ComboBoxItem() { Content = brokerName };

                    this.cboBroker.Items.Add(brokerItem);

                    this._brokerIndexDictionary.Add(i++, brokerName);
                }
            }

            // Without detaching, another completed call on this proxy would rerun the handler, and
            // Dictionary.Add throws on the repeated keys.
            this.proxy.GetBrokeragesCompleted -= Proxy_GetBrokeragesCompleted;
        }

        /// <summary>
        /// Copies the id, name and brokerage of each App funding source into a map entry, in list
        /// order; an empty App list gives an empty result.
        /// </summary>
        List<FundingSourceToBrokerMap> MapFundingSourcesToBrokersTask()
        {
            List<FundingSourceToBrokerMap> retVal = new List<FundingSourceToBrokerMap>();

            foreach (FundingSource fs in ((App)System.Windows.Application.Current).FundingSourceList)
            {
                FundingSourceToBrokerMap fsbm = new FundingSourceToBrokerMap()
                {
                    FundingSourceId = fs.FundingSourceId,
                    FundingSourceName = fs.Name,
                    BrokerName = fs.Brokerage
                };

                retVal.Add(fsbm);
            }

            return retVal;
        }

        /// <summary>
        /// Returns an empty list when the service yields null, which makes the later
        /// PopulateTripOfferList call throw.
        /// </summary>
        async Task<List<NormalizedSpaceTypeModel>> LoadNormalizedSpaceTypesTask(TripOfferTool tripOfferTool)
        {
            List<NormalizedSpaceTypeModel> retVal = new List<NormalizedSpaceTypeModel>();

            IEnumerable<NormalizedSpaceTypeModel> ienstm;

            ienstm = await tripOfferTool.GetNormalizedSpaceTypesAsync(((App)Application.Current).TripOfferApiKey);

            if (ienstm != null)
            {
                retVal.Clear();

                retVal.AddRange(ienstm.ToList());
            }

            return retVal;
        }

        /// <summary>
        /// Result codes read by btnAcceptTrip_Click: the assignment id when the returned assignment
        /// names this client, -1 when it names a different client, and 0 when the service returns
        /// null or the call throws.
        /// </summary>
        Int32 AcceptTripTask(TripOfferTool tripOfferTool, Guid tripGuid, TripAssignmentDetailsModel detailsModel)
        {
            try
            {
                // GetAwaiter().GetResult() blocks this worker thread and rethrows the call's own
                // exception rather than an AggregateException; either way the catch below returns
                // 0.
                TripAssignmentDetailsModel result = tripOfferTool.AssignTripAsync(((App)Application.Current).TripOfferApiKey, tripGuid, detailsModel).GetAwaiter().GetResult();

                if (!(result == null))
                {
                    if (result.AssignedScheduleViewerClientId == detailsModel.AssignedScheduleViewerClientId) return result.Id;

                    else return -1;
                }

                else return 0;
            }

            catch (Exception e)
            {
                Console.WriteLine(e.Message);

                return 0;
            }
        }

        /// <summary>
        /// True only when the service returns a rejection record; a null result or any exception
        /// gives false.
        /// </summary>
        Boolean RejectTripTask(Guid tripGuid, TripRejectionDetailsModel detailsModel)
        {
            try
            {
                // Result blocks this worker thread; a failed call surfaces as an
                // AggregateException, which the catch below turns into false.
                TripRejectionDetailsModel result = _tripOfferTool.RejectTripAsync(((App)Application.Current).TripOfferApiKey, tripGuid, detailsModel).Result;

                if (!(result == null)) return true;

                else return false;
            }

            catch (Exception e)
            {
                Console.WriteLine(e.Message);

                return false;
            }
        }

        /// <summary>
        /// Repeats the trip creation until one call completes. With curr_try starting at 0 and the
        /// loop running while it is at most 5, up to six attempts run; after six failures curr_try
        /// is 6 and the exception reports 6 tries with the last error message.
        /// </summary>
        void CreateTripInGalbeVanTask(Int32 assignmentId)
        {
            Int32 curr_try = 0;

            Int32 max_try = 5;

            String step_error = string.Empty;

            while (curr_try <= max_try)
                try { this._tripOfferTool.CreateTripInGalbeVan(((App)Application.Current).TripOfferApiKey, assignmentId).Wait(); break; }

                catch (Exception e1) { curr_try++; step_error = e1.Message; continue; }

            if (curr_try > max_try) throw new Exception(String.Format("Error after {0} tries: {1}", curr_try, step_error));
        }

        private void TripOfferTimer_Tick(object sender, EventArgs e)
        {
            // Ticks and direct calls made before Loaded has built the filter do nothing.
            if (this._filter == null) return;

            // A fetch still running is left alone; the rebuild below runs on the current list
            // either way.
            if (this.TripOffersPropogaterTask == null || this.TripOffersPropogaterTask.IsCompleted)
            {
                this.TripOffersPropogaterTask = Task.Run(async () =>
                {
                    // Math.Max keeps the requested page at 1 or above.
                    var resultModel = await this._tripOfferTool.GetTripsInOffersQueueForClientAsync(((App)Application.Current).TripOfferApiKey, this._filter, Math.Max(this._pageNumber, 1), this._tripsPerPage);

                    this._resultModel = resultModel;

                    // The page counters take the service's values, which the paging buttons then
                    // use as their bounds.
                    this._pageNumber = resultModel.Page;

                    this._lastPage = resultModel.TotalPages;

                    this._totalTrips = resultModel.TotalResults;

                    // The shared list and the text blocks are updated through the Dispatcher, so
                    // the list is only changed on the UI thread. The grid itself is rebuilt by the
                    // caller on the UI thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        // Replaces the contents of the list shared with the App object, so other
                        // users of App.IncomingTripOffers see the new page too.
                        this._incomingTripOfferList.Clear();

                        this._incomingTripOfferList.AddRange(resultModel.Data);

                        this.txtPageCount.Text = String.Format("Page {0} of {1}", this._pageNumber, this._lastPage);

                        this.txtResults.Text = String.Format("Total trips: {0}", this._totalTrips.ToString("N0"));
                    });
                });
            }

            // The fetch is not awaited, so these rebuild rows from what the shared list holds now;
            // a page fetched by this call appears at a later tick or handler call.
            PopulateTripOfferList();

            FilterTrips();
        }

        /// <summary>
        /// Each assignment replaces the previous width, so every column ends with Auto width.
        /// </summary>
        void FitToContent()
        {
            foreach (DataGridColumn column in this.dgIncomingTripOffers.Columns)
            {
                column.Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);

                column.Width = new DataGridLength(1, DataGridLengthUnitType.SizeToHeader);

                column.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
            }
        }

        void PopulateTripOfferList()
        {
            // The exception propagates to the calling handler or tick.
            if (this._normalizedSpaceTypes == null || this._normalizedSpaceTypes.Count == 0) throw new Exception("Unable to get normalized space types");

            // A null shared list shows a message and leaves the previous rows in place, since the
            // clear below is not reached.
            if (this._incomingTripOfferList == null)
            {
                System.Windows.Forms.MessageBox.Show("No current trip offers available", "Trip Offers", System.Windows.Forms.MessageBoxButtons.OK);

                return;
            }

            this._tripOfferList.Clear();

            // ToList() takes a snapshot of the shared list, which the timer task refills on the
            // UI thread.
            foreach (DaltaLio.Models.TripModel offer in this._incomingTripOfferList.ToList())
            {
                // Each UTC time is converted to the client's zone; optional times stay null when
                // the offer lacks them.
                DateTime tripDateLocal = TimeZoneInfo.ConvertTimeFromUtc(offer.TripStartDateUtc, this._tzi);

                DateTime? dropoffRequestptedLocal = null;

                if (offer.DropoffEvent.RequestedDropoffTimeUtc.HasValue) dropoffRequestptedLocal = TimeZoneInfo.ConvertTimeFromUtc((DateTime)offer.DropoffEvent.RequestedDropoffTimeUtc, this._tzi);

                DateTime? pickupRequestedLocal = null;

                if (offer.PickupEvent.RequestedPickupTimeUtc.HasValue) pickupRequestedLocal = TimeZoneInfo.ConvertTimeFromUtc((DateTime)offer.PickupEvent.RequestedPickupTimeUtc, this._tzi);

                DateTime? dropoffLocal = null;

                // DropoffTime comes from the requested dropoff time, the same source as ApptTime.
                if (offer.DropoffEvent.RequestedDropoffTimeUtc.HasValue) dropoffLocal = TimeZoneInfo.ConvertTimeFromUtc((DateTime)offer.DropoffEvent.RequestedDropoffTimeUtc, this._tzi);

                DateTime? autoRejectLocal = null;

                if (offer.AutoRejectTripOnUtc.HasValue) autoRejectLocal = TimeZoneInfo.ConvertTimeFromUtc((DateTime)offer.AutoRejectTripOnUtc, this._tzi);

                // Status rules: a detailed offer with an assigned client is Accepted when that
                // client is the current one and Unavailable otherwise. With no assigned client, no
                // assignment details or a non-detailed offer, the App's accepted guids win over
                // its rejected guids, and anything else is Available.
                TripModelDetailed td = offer as TripModelDetailed;

                TripOffer.TripOfferStatus offerStatus = TripOffer.TripOfferStatus.Available;

                if (!(td == null) && !(td.TripAssignmentDetails == null))
                    if (!(td.TripAssignmentDetails.AssignedScheduleViewerClientId == null))
                        if (td.TripAssignmentDetails.AssignedScheduleViewerClientId == ((App)Application.Current).User.SVClientId)
                            offerStatus = TripOffer.TripOfferStatus.Accepted;

                        else
                            offerStatus = TripOffer.TripOfferStatus.Unavailable;

                    else if (((App)Application.Current).AcceptedTripOfferGuids.Contains(offer.TripGUID)) offerStatus = TripOffer.TripOfferStatus.Accepted;

                    else if (((App)Application.Current).RejectedTripOfferGuids.Contains(offer.TripGUID)) offerStatus = TripOffer.TripOfferStatus.Rejected;

                    else offerStatus = TripOffer.TripOfferStatus.Available;

                else if (((App)Application.Current).AcceptedTripOfferGuids.Contains(offer.TripGUID)) offerStatus = TripOffer.TripOfferStatus.Accepted;

                else if (((App)Application.Current).RejectedTripOfferGuids.Contains(offer.TripGUID)) offerStatus = TripOffer.TripOfferStatus.Rejected;

                else offerStatus = TripOffer.TripOfferStatus.Available;

                // The three event times are shifted by UtilTool.TimeZoneDif hours on top of the
                // zone conversion; the trip date and the expiry are not. With TimeZoneDif 2, a
                // converted 10:00 pickup shows as 08:00.
                if (dropoffRequestptedLocal.HasValue) dropoffRequestptedLocal = dropoffRequestptedLocal.Value.AddHours(-UtilTool.TimeZoneDif);

                if (pickupRequestedLocal.HasValue) pickupRequestedLocal = pickupRequestedLocal.Value.AddHours(-UtilTool.TimeZoneDif);

                if (dropoffLocal.HasValue) dropoffLocal = dropoffLocal.Value.AddHours(-UtilTool.TimeZoneDif);

                TripModelDetailed tmd = offer as TripModelDetailed;

                // Non-detailed offers get an empty provider name.
                String brokerName = (tmd != null) ? tmd.TripProviderName : String.Empty;

                // A funding source is preset only when exactly one maps to this broker name,
                // compared ignoring case; none or several leave 0, and the user must then pick one
                // in cboFundingSource before accepting.
                List<FundingSourceToBrokerMap> fsbml = this._fundingSourceToBrokerMaps.Where(f => f.BrokerName.Equals(brokerName, StringComparison.InvariantCultureIgnoreCase)).ToList();

                Int32 fundingSourceIdToSet = 0;

                if (!(fsbml == null))
                    if (fsbml.Count.Equals(1))
                        fundingSourceIdToSet = fsbml.First().FundingSourceId;

                // First space type equal to the offer's; with no match the row's space type is
                // empty, and that empty value is what an accept sends as AssignedSpaceType.
                NormalizedSpaceTypeModel nstm = this._normalizedSpaceTypes.Where(s => s.SpaceType.Equals(offer.SpaceType)).FirstOrDefault();

                // A missing pickup charge is shown as zero.
                decimal offerCharge = offer.PickupEvent.TripCharge.HasValue ? offer.PickupEvent.TripCharge.Value : 0.0m;

                TripOffer tripOffer = new TripOffer()
                {
                    Status = offerStatus,
                    ProviderTypeName = brokerName,
                    Charge = offerCharge,
                    TripDate = tripDateLocal,
                    ApptTime = dropoffRequestptedLocal,
                    PickupTime = pickupRequestedLocal,
                    DropoffTime = dropoffLocal,
                    PickupCity = offer.PickupEvent.City,
                    PickupZip = offer.PickupEvent.Zip,
                    DropoffCity = offer.DropoffEvent.City,
                    DropoffZip = offer.DropoffEvent.Zip,
                    SpaceType = (nstm != null) ? nstm.SpaceType : String.Empty,
                    Distance = offer.ImportDistance,
                    OfferExpires = autoRejectLocal,
                    LevelOfService = offer.PickupEvent.ServiceLevel,
                    Notes = String.Empty,
                    TripGuid = offer.TripGUID,
                    FundingSourceId = fundingSourceIdToSet
                };

                this._tripOfferList.Add(tripOffer);
            }
        }

        /// <summary>
        /// Resets the detail panel and hides the action buttons. When a row was selected, clearing
        /// SelectedItem raises the grid's SelectionChanged, whose handler restarts the timer and
        /// fills nothing for a null item.
        /// </summary>
        private void ClearUISelection()
        {
            this.dgIncomingTripOffers.SelectedItem = null;

            this.tbStatus.Text = String.Empty;

            this.tbBroker.Text = String.Empty;

            this.tbCharge.Text = String.Empty;

            this.tbApptTime.Text = String.Empty;

            this.tbPickupTime.Text = String.Empty;

            this.tbDropoffTime.Text = String.Empty;

            this.tbPickupCity.Text = String.Empty;

            this.tbPickupZip.Text = String.Empty;

            this.tbDropoffCity.Text = String.Empty;

            this.tbDropoffZip.Text = String.Empty;

            this.tbSpaceType.Text = String.Empty;

            this.tbDistance.Text = String.Empty;

            this.tbTripDate.Text = String.Empty;

            this.tbLevelOfService.Text = String.Empty;

            this.tbNotes.Text = String.Empty;

            this.btnAcceptTrip.Visibility = Visibility.Hidden;

            this.btnRejectTrip.Visibility = Visibility.Hidden;

            this.cboFundingSource.ItemsSource = null;

            this.cboFundingSource.IsEnabled = false;
        }

        private void FilterTrips()
        {
            // Works on the row list itself, so the expiry marks below stay on the rows until the
            // next rebuild.
            List<TripOffer> listOffers = this._tripOfferList;

            foreach (TripOffer offer in listOffers)
            {
                // Only Available and Unavailable rows can become Expired here; Accepted, Rejected
                // and Expired rows keep their status.
                if (!offer.Status.Equals(TripOffer.TripOfferStatus.Accepted))
                    if (!offer.Status.Equals(TripOffer.TripOfferStatus.Rejected))
                        if (!offer.Status.Equals(TripOffer.TripOfferStatus.Expired))
                        {
                            // An explicit auto-reject time takes priority. Without it, the
                            // appointment time and then the pickup time are compared with the
                            // current client date and time.
                            if (offer.OfferExpires.HasValue)
                            {
                                // For example, an offer whose auto-reject time has passed is
                                // Expired even when its appointment is still ahead.
                                if (UtilTool.NowForClient() > offer.OfferExpires) offer.Status = TripOffer.TripOfferStatus.Expired;
                            }

                            else if (offer.ApptTime.HasValue)
                            {
                                if (UtilTool.NowForClient() > offer.ApptTime.Value) offer.Status = TripOffer.TripOfferStatus.Expired;
                            }

                            else if (offer.PickupTime.HasValue)
                            {
                                if (UtilTool.NowForClient() > offer.PickupTime.Value) offer.Status = TripOffer.TripOfferStatus.Expired;
                            }
                        }
            }

            List<TripOffer> listToShow = new List<TripOffer>();

            // All Trips shows every row and ignores the other flags.
            if (this._allTrips)
            {
                listToShow.AddRange(listOffers);

                this.dgIncomingTripOffers.ItemsSource = listToShow;

                FitToContent();

                return;
            }

            // Otherwise the shown list joins the checked statuses, grouped in the order Accepted,
            // Rejected, Available, Unavailable, Expired; with no box checked the grid is empty.
            // Statuses are matched by their enum names.
            if (this._accepted)
            {
                IEnumerable<TripOffer> matchingOffers = listOffers.Where(t => t.Status.ToString().Equals("Accepted"));

                listToShow.AddRange(matchingOffers);
            }

            if (this._rejected)
            {
                IEnumerable<TripOffer> matchingOffers = listOffers.Where(t => t.Status.ToString().Equals("Rejected"));

                listToShow.AddRange(matchingOffers);
            }

            if (this._available)
            {
                IEnumerable<TripOffer> matchingOffers = listOffers.Where(t => t.Status.ToString().Equals("Available"));

                listToShow.AddRange(matchingOffers);
            }

            if (this._unavailable)
            {
                IEnumerable<TripOffer> matchingOffers = listOffers.Where(t => t.Status.ToString().Equals("Unavailable"));

                listToShow.AddRange(matchingOffers);
            }

            if (this._expired)
            {
                IEnumerable<TripOffer> matchingOffers = listOffers.Where(t => t.Status.ToString().Equals("Expired"));

                listToShow.AddRange(matchingOffers);
            }

            // This list is not cut to the date pickers' range; the dates reach the rows only
            // through the service query.
            this.dgIncomingTripOffers.ItemsSource = listToShow;

            FitToContent();
        }

        /// <summary>
        /// Returns null when either picker is empty. Otherwise keeps rows whose local trip date
        /// lies between the two picker dates inclusive, and marks any of them Expired, whatever its
        /// status, once the client's current time passes the trip start.
        /// </summary>
        private List<TripOffer> GetTripsForDateRange()
        {
            if (!dpFromDate.SelectedDate.HasValue || !dpToDate.SelectedDate.HasValue) return null;

            List<TripOffer> offersInRange = this._tripOfferList.Where(d => d.TripDate.Date >= this.dpFromDate.SelectedDate.Value.Date && d.TripDate.Date <= this.dpToDate.SelectedDate.Value.Date).ToList();

            foreach (TripOffer to in offersInRange)

                if (UtilTool.NowForClient() > to.TripDate) to.Status = TripOffer.TripOfferStatus.Expired;

            return offersInRange;
        }

        /// <summary>
        /// Stopping and starting restarts the interval, so the next refresh comes a full minute
        /// after this call.
        /// </summary>
        private void ResetTimer()
        {
            this._tripOfferTimer.Stop();

            this._tripOfferTimer.Start();
        }

        private void btnAcceptTrip_Click(object sender, RoutedEventArgs e)
        {
            ResetTimer();

            TripOffer selectedTrip = (TripOffer)this.dgIncomingTripOffers.SelectedItem;

            // With no grid selection the last selected row is used.
            if (selectedTrip == null) selectedTrip = this._selectedTrip;

            selectedTrip.Status = TripOffer.TripOfferStatus.Accepted;

            // A zero id means no single funding source matched the broker, so the name chosen in
            // cboFundingSource is looked up, ignoring case, among the App's funding sources; an
            // unmatched name gives 0 and stops the accept.
            if (selectedTrip.FundingSourceId == 0)
            {
                Int32 fsid = ((App)Application.Current).FundingSourceList.Where(f => f.Name.Equals(this.cboFundingSource.SelectedValue.ToString(), StringComparison.InvariantCultureIgnoreCase)).Select(f => f.FundingSourceId).FirstOrDefault();

                if (fsid == 0)
                {
                    System.Windows.MessageBox.Show("Unable to parse the funding source", "Funding Source Selection", MessageBoxButton.OK, MessageBoxImage.Error);

                    return;
                }

                else selectedTrip.FundingSourceId = fsid;
            }

            // The same funding source id fills both the trip and the customer funding source
            // fields.
            TripAssignmentDetailsModel tadm = new TripAssignmentDetailsModel()
            {
                Id = 0,
                AssignedSV = String.Empty,
                AssignedScheduleViewerClientId = ((App)Application.Current).User.SVClientId,
                AssignedOnUtc = DateTime.UtcNow,
                AssignedTripFundingSourceId = selectedTrip.FundingSourceId,
                AssignedCustomerFundingSourceId = selectedTrip.FundingSourceId,
                AssignedSpaceType = selectedTrip.SpaceType
            };

            try
            {
                // The service call runs on a worker thread while Wait blocks the UI thread until
                // it returns.
                Task<Int32> acceptTask = Task.Run<Int32>(() =>
                {
                    return AcceptTripTask(this._tripOfferTool, selectedTrip.TripGuid, tadm);
                });

                acceptTask.Wait();

                // -1 (assigned to another client) reaches the catch as an error; 0 marks the row
                // Unavailable without a message; a positive value is the new assignment id.
                if (acceptTask.Result == -1) throw new Exception("Error accepting trip");

                else if (acceptTask.Result == 0) selectedTrip.Status = TripOffer.TripOfferStatus.Unavailable;

                else
                {
                    // Recording the guid in the App's accepted list keeps the row Accepted through
                    // later rebuilds while the service reports no assigned client.
                    selectedTrip.Status = TripOffer.TripOfferStatus.Accepted;

                    ((App)Application.Current).AcceptedTripOfferGuids.Add(selectedTrip.TripGuid);

                    // Creates the trip for the new assignment and blocks until the retries end;
                    // failing every retry shows an error through the catch below, after the
                    // assignment itself has already been made.
                    Task.Run(() =>
                    {
                        CreateTripInGalbeVanTask(acceptTask.Result);
                    }).Wait();
                }
            }

            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            finally
            {
                // Runs on every outcome, clearing the panel and redrawing the grid so the changed
                // status shows.
                ClearUISelection();

                this.dgIncomingTripOffers.Items.Refresh();
            }
        }

        private void btnRejectTrip_Click(object sender, RoutedEventArgs e)
        {
            ResetTimer();

            TripOffer selectedTrip = (TripOffer)this.dgIncomingTripOffers.SelectedItem;

            if (selectedTrip == null) selectedTrip = this._selectedTrip;

            selectedTrip.Status = TripOffer.TripOfferStatus.Rejected;

            TripRejectionDetailsModel trdm = new TripRejectionDetailsModel()
            {
                RejectedByScheduleViewerClientId = ((App)Application.Current).User.SVClientId,
                RejectedOnUtc = DateTime.UtcNow
            };

            try
            {
                // Blocking worker-thread call, as in accept; a false result becomes an error
                // message through the throw below.
                Task<Boolean> rejectTask = Task.Run<Boolean>(() =>
                {
                    return RejectTripTask(selectedTrip.TripGuid, trdm);
                });

                rejectTask.Wait();

                if (rejectTask.Result)
                {
                    selectedTrip.Status = TripOffer.TripOfferStatus.Rejected;
                }

                else
                {
                    throw new Exception("Error rejecting trip.");
                }
            }

            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            finally
            {
                // This block runs on success and failure alike, so the guid joins the App's
                // rejected list either way; later rebuilds show the row as Rejected unless an
                // assignment or the accepted list decides first.
                this.dgIncomingTripOffers.Items.Refresh();

                ((App)Application.Current).RejectedTripOfferGuids.Add(selectedTrip.TripGuid);

                ClearUISelection();
            }
        }

        /// <summary>
        /// Paging asks for a new fetch through the tick; the rows of the new page appear once that
        /// fetch has filled the shared list.
        /// </summary>
        private void btnPagingFirst_Click(object sender, RoutedEventArgs e)
        {
            this._pageNumber = 1;

            TripOfferTimer_Tick(this, null);
        }

        private void btnPagingPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing on the first page.
            if (this._pageNumber > 1)
            {
                this._pageNumber--;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void btnPagingNext_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing on the last page reported by the latest fetch.
            if (this._pageNumber < this._lastPage)
            {
                this._pageNumber++;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void btnPagingLast_Click(object sender, RoutedEventArgs e)
        {
            if (this._pageNumber != this._lastPage)
            {
                this._pageNumber = this._lastPage;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // A From date after the To date pulls the To date up to match; that assignment
                // raises dpToDate_SelectedDateChanged, which also updates the filter and asks for
                // a fetch.
                if (this.dpFromDate.SelectedDate.HasValue && this.dpToDate.SelectedDate.HasValue && this.dpFromDate.SelectedDate.GetValueOrDefault() > this.dpToDate.SelectedDate.GetValueOrDefault())
                    this.dpToDate.SelectedDate = this.dpFromDate.SelectedDate;

                this._filter.TripDateFromUtc = ((DateTime)this.dpFromDate.SelectedDate).ToUniversalTime();

                // Both bounds are recomputed from the pickers, the upper one as the To date plus a
                // day minus a minute.
                this._filter.TripDateToUtc = ((DateTime)this.dpToDate.SelectedDate).AddDays(1).AddMinutes(-1).ToUniversalTime();

                // A changed range starts again at page 1.
                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                if (this.dpToDate.SelectedDate.HasValue && this.dpFromDate.SelectedDate.HasValue && this.dpToDate.SelectedDate.GetValueOrDefault() < this.dpFromDate.SelectedDate.GetValueOrDefault())
                {
                    // Setting the To date here re-enters this handler, which passes the check and
                    // ticks before this call goes on and ticks again; the second tick starts no
                    // fetch while the first is still running.
                    System.Windows.MessageBox.Show("The to date cannot be before the from date", "Invalid Date Range", MessageBoxButton.OK);

                    this.dpToDate.SelectedDate = this.dpFromDate.SelectedDate;
                }

                this._filter.TripDateFromUtc = ((DateTime)this.dpFromDate.SelectedDate).ToUniversalTime();

                this._filter.TripDateToUtc = ((DateTime)this.dpToDate.SelectedDate).AddDays(1).AddMinutes(-1).ToUniversalTime();

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            ClearUISelection();

            TripOfferTimer_Tick(this, null);
        }

        /// <summary>
        /// The main application timer is restarted here. Closing the window any other way
        /// restarts it in IncomingTripOffers_Closed.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this._tripOfferTimer.Stop();

            // Nulling the timer makes IncomingTripOffers_Closed return early, so on this path the
            // App timer is started only here.
            this._tripOfferTimer = null;

            ((App)Application.Current).tripOfferMainTimer.Start();

            this.Close();
        }

        private void IncomingTripOffers_Closed(object sender, EventArgs e)
        {
            // A null timer means btnClose_Click has already stopped it and restarted the App
            // timer.
            if (this._tripOfferTimer == null) return;

            this._tripOfferTimer.Stop();

            // Detaching the Tick handler drops the timer's reference to this window.
            this._tripOfferTimer.Tick -= this.TripOfferTimer_Tick;

            ((App)Application.Current).tripOfferMainTimer.Start();
        }

        private void cboBroker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // All (index 0) clears the provider name filter; any other index looks up its name
                // by combo index, and a missing entry also leaves the filter cleared.
                this._filter.ProviderName = null;

                if (this.cboBroker.SelectedIndex != 0)
                {
                    String provider = string.Empty;

                    this._brokerIndexDictionary.TryGetValue(this.cboBroker.SelectedIndex, out provider);

                    if (!string.IsNullOrEmpty(provider)) this._filter.ProviderName = provider;
                }

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void cboTripProviderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // Only the Broker choice at index 1 enables broker selection; every choice resets
                // the broker to All, which raises cboBroker_SelectionChanged when the index
                // actually changes.
                if (this.cboTripProviderType.SelectedIndex == 1)
                {
                    this.cboBroker.IsEnabled = true;

                    this.cboBroker.SelectedIndex = 0;
                }

                else
                {
                    this.cboBroker.IsEnabled = false;

                    this.cboBroker.SelectedIndex = 0;
                }

                this._filter.ProviderName = null;

                // Index 0 sends no provider type; 1, 2 and 3 select Broker, Facility and User. Any
                // other index keeps the previous provider type.
                switch (this.cboTripProviderType.SelectedIndex)
                {
                    case 0:
                        this._filter.ProviderType = null;
                        break;

                    case 1:
                        this._filter.ProviderType = ProviderType.Broker;
                        break;

                    case 2:
                        this._filter.ProviderType = ProviderType.Facility;
                        break;

                    case 3:
                        this._filter.ProviderType = ProviderType.User;
                        break;
                }

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void cboNumberOfOffersToFetch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                // The page size comes from the selected item's Tag; when the Tag is not an
                // integer, TryParse writes 0 into _tripsPerPage.
                int.TryParse((this.cboNumberOfOffersToFetch.SelectedItem as ComboBoxItem).Tag.ToString(), out this._tripsPerPage);

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);
            }
        }

        private void chkAllTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._allTrips = true;

                this._accepted = false;

                this._rejected = false;

                this._available = false;

                this._unavailable = false;

                this._expired = false;

                // Unchecking the other boxes raises the Unchecked handler of each one that was
                // checked, and each of those refetches and rebuilds; the boxes stay disabled while
                // All Trips is on.
                this.chkAcceptedTrips.IsChecked = false;

                this.chkAcceptedTrips.IsEnabled = false;

                this.chkRejectedTrips.IsChecked = false;

                this.chkRejectedTrips.IsEnabled = false;

                this.chkAvailableTrips.IsChecked = false;

                this.chkAvailableTrips.IsEnabled = false;

                this.chkUnavailableTrips.IsChecked = false;

                this.chkUnavailableTrips.IsEnabled = false;

                this.chkExpiredTrips.IsChecked = false;

                this.chkExpiredTrips.IsEnabled = false;

                // All Trips asks the service for available, accepted and rejected offers.
                this._filter.IncludeAvailable = true;

                this._filter.IncludeAccepted = true;

                this._filter.IncludeRejected = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkAllTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // Every status flag ends false, so FilterTrips shows an empty grid until one of
                // the re-enabled boxes is checked.
                this._allTrips = false;

                this._accepted = false;

                this._rejected = false;

                this._available = false;

                this._unavailable = false;

                this._expired = false;

                this.chkAcceptedTrips.IsChecked = false;

                this.chkAcceptedTrips.IsEnabled = true;

                this.chkRejectedTrips.IsChecked = false;

                this.chkRejectedTrips.IsEnabled = true;

                this.chkAvailableTrips.IsChecked = false;

                this.chkAvailableTrips.IsEnabled = true;

                this.chkUnavailableTrips.IsChecked = false;

                this.chkUnavailableTrips.IsEnabled = true;

                this.chkExpiredTrips.IsChecked = false;

                this.chkExpiredTrips.IsEnabled = true;

                this._filter.IncludeAvailable = true;

                this._filter.IncludeAccepted = true;

                this._filter.IncludeRejected = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkRejectedTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // Each status box sets its display flag for FilterTrips and adjusts the service
                // query, then asks for a fetch and rebuilds the shown rows.
                this._rejected = true;

                this._filter.IncludeRejected = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkRejectedTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();
                this._rejected = false;

                // Unchecking Rejected also drops rejected offers from the service query.
                this._filter.IncludeRejected = false;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkAcceptedTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._accepted = true;

                this._filter.IncludeAccepted = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkAcceptedTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._accepted = false;

                this._filter.IncludeAccepted = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkAvailableTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._available = true;

                this._filter.IncludeAvailable = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkAvailableTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._available = false;

                this._filter.IncludeAvailable = true;

                this._pageNumber = 1;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkUnavailableTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // The query has no field for Unavailable or Expired rows; these handlers keep
                // IncludeAvailable on and leave the choice of rows to FilterTrips.
                this._unavailable = true;

                this._pageNumber = 1;

                this._filter.IncludeAvailable = true;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkUnavailableTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._unavailable = false;

                this._pageNumber = 1;

                this._filter.IncludeAvailable = true;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkExpiredTrips_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                this._expired = true;

                this._pageNumber = 1;

                this._filter.IncludeAvailable = true;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void chkExpiredTrips_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._initializing)
            {
                ClearUISelection();

                // Unlike the other box handlers, this one keeps the current page.
                this._expired = false;

                this._filter.IncludeAvailable = true;

                TripOfferTimer_Tick(this, null);

                PopulateTripOfferList();

                FilterTrips();
            }
        }

        private void dgIncomingTripOffers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._initializing)
            {
                // Any selection change, including the clear done by ClearUISelection, restarts the
                // refresh countdown.
                ResetTimer();

                if (this.dgIncomingTripOffers.SelectedItem != null)
                {
                    TripOffer selectedIncomingTripOffer = (TripOffer)this.dgIncomingTripOffers.SelectedItem;

                    this._selectedTrip = selectedIncomingTripOffer;

                    // A preset funding source id offers only that source's name.
                    if (selectedIncomingTripOffer.FundingSourceId != 0)
                    {
                        FundingSource fundingSource = ((App)Application.Current).FundingSourceList.Where(f => f.FundingSourceId == selectedIncomingTripOffer.FundingSourceId).FirstOrDefault();

                        this.cboFundingSource.ItemsSource = null;

                        this.cboFundingSource.ItemsSource = new List<String>() { fundingSource.Name };

                        this.cboFundingSource.SelectedIndex = 0;
                    }

                    else if (selectedIncomingTripOffer.ProviderType == ProviderType.User)
                    {
                        // For User providers the list holds funding sources whose own name equals
                        // the provider name; when none match, it falls back to every active source
                        // except those named BRK or [BRK].
                        List<String> fundingNames = this._fundingSourceToBrokerMaps.Where(f => f.FundingSourceName.Equals(selectedIncomingTripOffer.ProviderTypeName, StringComparison.InvariantCultureIgnoreCase)).OrderBy(f => f.FundingSourceName).Select(f => f.FundingSourceName).ToList();

                        if (fundingNames == null || fundingNames.Count == 0)
                            fundingNames = ((App)Application.Current).FundingSourceList.Where(f => f.Name != "BRK" && f.Name != "[BRK]" && !f.Inactive).OrderBy(f => f.Name).Select(f => f.Name).ToList();

                        this.cboFundingSource.ItemsSource = null;

                        this.cboFundingSource.ItemsSource = fundingNames;

                        this.cboFundingSource.SelectedIndex = 0;
                    }

                    else
                    {
                        // Other providers with no preset choose from every active funding source
                        // except those named BRK or [BRK], sorted by name, with the first one
                        // selected.
                        List<String> fundingNames = ((App)Application.Current).FundingSourceList.Where(f => f.Name != "BRK" && f.Name != "[BRK]" && !f.Inactive).OrderBy(f => f.Name).Select(f => f.Name).ToList();

                        this.cboFundingSource.ItemsSource = null;

                        this.cboFundingSource.ItemsSource = fundingNames;

                        this.cboFundingSource.SelectedIndex = 0;
                    }

                    this.tbStatus.Text = selectedIncomingTripOffer.Status.ToString();

                    this.tbBroker.Text = selectedIncomingTripOffer.ProviderTypeName;

                    // The charge uses the current culture's currency format; a missing distance
                    // shows as 0 in number format.
                    this.tbCharge.Text = selectedIncomingTripOffer.Charge.ToString("C");

                    this.tbApptTime.Text = (selectedIncomingTripOffer.ApptTime.HasValue) ? selectedIncomingTripOffer.ApptTime.Value.ToShortTimeString() : string.Empty;

                    this.tbPickupTime.Text = (selectedIncomingTripOffer.PickupTime.HasValue) ? selectedIncomingTripOffer.PickupTime.Value.ToShortTimeString() : string.Empty;

                    this.tbDropoffTime.Text = (selectedIncomingTripOffer.DropoffTime.HasValue) ? selectedIncomingTripOffer.DropoffTime.Value.ToShortTimeString() : string.Empty;

                    this.tbPickupCity.Text = selectedIncomingTripOffer.PickupCity;

                    this.tbPickupZip.Text = selectedIncomingTripOffer.PickupZip;

                    this.tbDropoffCity.Text = selectedIncomingTripOffer.DropoffCity;

                    this.tbDropoffZip.Text = selectedIncomingTripOffer.DropoffZip;

                    this.tbSpaceType.Text = selectedIncomingTripOffer.SpaceType;

                    this.tbDistance.Text = selectedIncomingTripOffer.Distance.GetValueOrDefault().ToString("N");

                    this.tbTripDate.Text = selectedIncomingTripOffer.TripDate.ToShortDateString();

                    this.tbLevelOfService.Text = selectedIncomingTripOffer.LevelOfService;

                    this.tbNotes.Text = selectedIncomingTripOffer.Notes;

                    // Accept, reject and the funding choice are offered only for Available rows;
                    // any other status collapses the buttons and locks the combo.
                    this.btnAcceptTrip.Visibility = (selectedIncomingTripOffer.Status == TripOffer.TripOfferStatus.Available) ? Visibility.Visible : Visibility.Collapsed;

                    this.btnRejectTrip.Visibility = (selectedIncomingTripOffer.Status == TripOffer.TripOfferStatus.Available) ? Visibility.Visible : Visibility.Collapsed;

                    this.cboFundingSource.IsEnabled = selectedIncomingTripOffer.Status == TripOffer.TripOfferStatus.Available;
                }
            }
        }
    }
}
