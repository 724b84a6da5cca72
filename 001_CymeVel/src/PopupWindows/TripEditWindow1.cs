/*
 * Edits one trip (a pickup event and a dropoff event) bound through DataContext, or, when no trip
 * is bound, builds a reversed copy of CopyFromTrip. On load it fills the space-type and "other"
 * pickers and snapshots an existing trip with SaveTrip so that Cancel can call RestoreTrip. It
 * also hooks property-change handlers that mark an address as not geocoded whenever its
 * AddressSummary changes, and asks the service whether the trip is already scheduled so key
 * controls can be locked. Address lookups and routes go through the Bing Maps REST toolkit;
 * results are written back into the location, pinned on the pickup, dropoff or overview map, and
 * followed by a trip distance update. Accepting with OK runs the checks in the Closing handler,
 * which cancel the close with a message at the first failure.
 */
using BingMapsRESTToolkit;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Location = Microsoft.Maps.MapControl.WPF.Location;

namespace CymeVel.PopupWindows
{
    public partial class TripEditWindow1 : Window
    {
        /// <summary>
        /// Map that geocoding, mouse placement, cursor changes and route drawing act on.
        /// btnFindAddress_Click_1 sets it to the pickup or dropoff map, and CheckBox_Checked sets
        /// it to the overview map. It stays null until one of those runs, and the cursor handlers'
        /// empty catch blocks absorb any failure before then.
        /// </summary>
        private Map _curMap;
        /// <summary>
        /// When true, Loaded removes every tab of tcMain except the last one. That also changes the
        /// tab counts that the tab-jump handlers below rely on.
        /// </summary>
        private bool _editChargesOnly;

        /// <summary>
        /// Read only when DataContext is still null at load. The new trip swaps this trip's pickup
        /// and dropoff and flips its trip type.
        /// </summary>
        public SchTrip CopyFromTrip { get; set; }

        /// <summary>
        /// Assigned only in the copy path of Loaded, where they point at the new trip's own
        /// location objects.
        /// </summary>
        public NAddressLocation PickUpEventLocation { get; set; }
        public NAddressLocation DropOffEventLocation { get; set; }

        /// <summary>
        /// Both start true, so an existing trip whose addresses are never touched passes the
        /// Closing checks. An AddressSummary change on a location sets its flag false, and only a
        /// successful Find Address on the matching tab sets it back to true.
        /// </summary>
        private bool _isPickupAddressGeocoded = true;
        private bool _isDropoffAddressGeocoded = true;
        /// <summary>
        /// Cleared just before each geocode request and set true by ProcessGeoRequest once it has
        /// written a result into the location. btnFindAddress_Click_1 reads it after the await.
        /// </summary>
        private bool _lastGeocodeSucceeded;

        /// <summary>
        /// Same setup as the parameterless constructor, except that it records whether only charges
        /// are editable. Handlers are subscribed before InitializeComponent, which is harmless
        /// because Loaded, Closing and Closed fire only later.
        /// </summary>
        public TripEditWindow1(bool editCharagesOnly)
        {
            _editChargesOnly = editCharagesOnly;

            Loaded += TripEditWindow1_Loaded;
            Closing += TripEditWindow1_Closing;
            Closed += TripEditWindow1_Closed;

            InitializeComponent();

            // cboTripOther lists the Category 0 entries and cboTripOther1 the Category 1 entries,
            // each sorted by Value. SetTripOtherDropdown later selects the entry whose Value and
            // category match the trip's Other or Other1.
            cboTripOther.ItemsSource = ((App)Application.Current).TripOtherList
                .Where(x => x.Category == 0)
                .OrderBy(x => x.Value)
                .ToList();

            cboTripOther1.ItemsSource = ((App)Application.Current).TripOtherList
                .Where(x => x.Category == 1)
                .OrderBy(x => x.Value)
                .ToList();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void TripEditWindow1_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaves _editChargesOnly false, so every tab remains available.
        /// </summary>
        public TripEditWindow1()
        {
            Loaded += TripEditWindow1_Loaded;
            Closing += TripEditWindow1_Closing;
            Closed += TripEditWindow1_Closed;

            InitializeComponent();

            cboTripOther.ItemsSource = ((App)Application.Current).TripOtherList
                .Where(x => x.Category == 0)
                .OrderBy(x => x.Value)
                .ToList();

            cboTripOther1.ItemsSource = ((App)Application.Current).TripOtherList
                .Where(x => x.Category == 1)
                .OrderBy(x => x.Value)
                .ToList();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// Runs on every close attempt. Only a close with DialogResult true (set by OKButton_Click)
        /// is validated, and the first failing check shows its message, sets e.Cancel and stops.
        /// </summary>
        private void TripEditWindow1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check the validity of the trip info given

            if (!DialogResult.HasValue || !DialogResult.Value)
            {
                // User cancelled. No need to do validation
                return;
            }

            // DataContext is cast directly, so the checks below assume a trip is bound by this
            // point.
            SchTrip curTrip = (SchTrip)DataContext;

            // Check the validity of the pickup provided
            if (curTrip.PickupEvent.EventLocation is null || curTrip.PickupEvent.EventLocation.Latitude == 0)
            {
                MessageBox.Show("A valid pickup address is required", "Missing Information", MessageBoxButton.OK);
                e.Cancel = true;
                return;
            }
            
            // Latitude 0 is the "not located" marker used throughout this window;
            // DisplayMapAddress and both radio handlers test the same value. Even with coordinates
            // present, an address that was edited after its last successful Find Address leaves
            // this flag false and blocks OK.
            if (!_isPickupAddressGeocoded)
            {
                MessageBox.Show("The Pickup address is not Geocoded", "Missing Information", MessageBoxButton.OK);
                e.Cancel = true;
                return;
            }

            if (!_isDropoffAddressGeocoded)
            {
                MessageBox.Show("The Dropoff address is not Geocoded", "Missing Information", MessageBoxButton.OK);
                e.Cancel = true;
                return;
            }

            // Check the validity of the dropoff provided
            if (curTrip.DropoffEvent.EventLocation is null || curTrip.DropoffEvent.EventLocation.Latitude == 0)
            {
                MessageBox.Show("A valid dropoff address is required", "Missing Information", MessageBoxButton.OK);
                e.Cancel = true;
                return;
            }

            // Make sure a space type has been selected
            if (cboSpace.SelectedItem == null)
            {
                MessageBox.Show("Please select a space type", "Missing Information", MessageBoxButton.OK);
                e.Cancel = true;
                return;
            }

            // Appointment trips need both times, with the pickup strictly earlier. For example,
            // pickup 9:00 with appointment 9:00 fails the >= test below, while 8:30 passes. Other
            // trip types need only a pickup time.
            if (curTrip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                if (!curTrip.DropoffEvent.NoLaterThan.HasValue)       // If no appointment time
                {
                    MessageBox.Show("You must specify an appointment time", "Missing Information", MessageBoxButton.OK);
                    e.Cancel = true;
                    return;
                }

                if (!curTrip.PickupEvent.NoSoonerThan.HasValue)
                {
                    MessageBox.Show("A pickup time is required for an appointment trip", "Missing Information", MessageBoxButton.OK);
                    e.Cancel = true;
                    return;
                }
                if ((curTrip.PickupEvent.NoSoonerThan != null) &&
                    (curTrip.DropoffEvent.NoLaterThan != null) &&
                    (curTrip.PickupEvent.NoSoonerThan >= curTrip.DropoffEvent.NoLaterThan))    // The pickup can't be after the dropoff time for an appointment trip
                {
                    MessageBox.Show("The requested pickup time cannot be after the appointment time", "Missing Information", MessageBoxButton.OK);
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                if (!curTrip.PickupEvent.NoSoonerThan.HasValue)       // If no pickup time
                {
                    MessageBox.Show("Missing pickup time", "Missing Information", MessageBoxButton.OK);
                    e.Cancel = true;
                    return;
                }
            }

            // If we got to this code, it means tha the trip is valid. We can clear the charges
            tripChargeControl.DataContext = null;

            // Reached only after every check passes, so cboSpace has a selection here. Both events
            // are given that same space type.
            curTrip.DropoffEvent.SpaceType = curTrip.PickupEvent.SpaceType = ((NSpaceType)cboSpace.SelectedItem).SpaceType;
        }

        /// <summary>
        /// Builds the trip from CopyFromTrip if none is bound, then syncs the controls to it, hooks
        /// change handlers and the charge control, and trims tabs in charges-only mode. The order
        /// matters: DataContext must hold the trip before it is re-read further down.
        /// </summary>
        private void TripEditWindow1_Loaded(object sender, RoutedEventArgs e)
        {
            // Retrieve trip from data context. May be null.
            SchTrip curTrip = (SchTrip)DataContext;

            // A Guid.Empty TripGUID marks a new trip. Later code uses it to skip SaveTrip, the
            // scheduled lookup and RestoreTrip. An Appointment source becomes a Return trip and
            // any other type becomes an Appointment. All request times are cleared, so the Closing
            // checks force the user to enter new ones.
            if (curTrip == null && CopyFromTrip != null)
            {
                // The source pickup's name, phone, comment and space type move to the new dropoff
                // and the source dropoff's move to the new pickup. Each side gets a newly created
                // NAddressLocation, so address edits here do not change CopyFromTrip's location
                // objects.
                curTrip = new SchTrip()
                {
                    TripGUID = Guid.Empty,
                    ServiceDate = CopyFromTrip.ServiceDate,
                    EstimatedDistance = CopyFromTrip.EstimatedDistance,
                    FundingSourceId = CopyFromTrip.FundingSourceId,
                    ImportedDistance = CopyFromTrip.ImportedDistance,
                    RoutedDistance = CopyFromTrip.RoutedDistance,
                    TheTripType = CopyFromTrip.TheTripType == RunEventEnum.TripType.Appointment ? RunEventEnum.TripType.Return : RunEventEnum.TripType.Appointment,
                    TripCustomer = CopyFromTrip.TripCustomer,
                    DropoffEvent = new SchEvent()
                    {
                        Comment = CopyFromTrip.PickupEvent.Comment,
                        CustomerId = CopyFromTrip.PickupEvent.CustomerId,
                        Distance = CopyFromTrip.PickupEvent.Distance,
                        EventName = CopyFromTrip.PickupEvent.EventName,
                        EventType = RunEventEnum.RunEventType.Dropoff,
                        SpaceType = CopyFromTrip.PickupEvent.SpaceType,
                        Phone = CopyFromTrip.PickupEvent.Phone,
                        ReqTime = null,
                        NoLaterThan = null,
                        NoSoonerThan = null,
                        EventLocation = new NAddressLocation()
                        {
                            Address = CopyFromTrip.PickupEvent.EventLocation.Address,
                            Address1 = CopyFromTrip.PickupEvent.EventLocation.Address1,
                            City = CopyFromTrip.PickupEvent.EventLocation.City,
                            Latitude = CopyFromTrip.PickupEvent.EventLocation.Latitude,
                            Longitude = CopyFromTrip.PickupEvent.EventLocation.Longitude,
                            State = CopyFromTrip.PickupEvent.EventLocation.State,
                            Zip = CopyFromTrip.PickupEvent.EventLocation.Zip
                        }
                    },
                    PickupEvent = new SchEvent()
                    {
                        Comment = CopyFromTrip.DropoffEvent.Comment,
                        CustomerId = CopyFromTrip.DropoffEvent.CustomerId,
                        Distance = CopyFromTrip.DropoffEvent.Distance,
                        EventName = CopyFromTrip.DropoffEvent.EventName,
                        EventType = RunEventEnum.RunEventType.Pickup,
                        SpaceType = CopyFromTrip.DropoffEvent.SpaceType,
                        Phone = CopyFromTrip.DropoffEvent.Phone,
                        ReqTime = null,
                        NoLaterThan = null,
                        NoSoonerThan = null,
                        EventLocation = new NAddressLocation()
                        {
                            Address = CopyFromTrip.DropoffEvent.EventLocation.Address,
                            Address1 = CopyFromTrip.DropoffEvent.EventLocation.Address1,
                            City = CopyFromTrip.DropoffEvent.EventLocation.City,
                            Latitude = CopyFromTrip.DropoffEvent.EventLocation.Latitude,
                            Longitude = CopyFromTrip.DropoffEvent.EventLocation.Longitude,
                            State = CopyFromTrip.DropoffEvent.EventLocation.State,
                            Zip = CopyFromTrip.DropoffEvent.EventLocation.Zip
                        }
                    }
                };

                PickUpEventLocation = curTrip.PickupEvent.EventLocation;
                DropOffEventLocation = curTrip.DropoffEvent.EventLocation;

                // Charges are rebuilt one by one into a new collection. Each keeps its source
                // TripChargeId but takes the new trip's TripGUID, which is Guid.Empty at this
                // point. A source with no charge collection yields an empty one.
                curTrip.TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();

                if (CopyFromTrip.TripCharges is object)
                {
                    foreach (TripCharge curCharge in CopyFromTrip.TripCharges)
                    {
                        curTrip.TripCharges.Add(new TripCharge()
                        {
                            BillingItemId = curCharge.BillingItemId,
                            Description = curCharge.Description,
                            ExtAmount = curCharge.ExtAmount,
                            FundingSourceBillingId = curCharge.FundingSourceBillingId,
                            FundingSourceId = curCharge.FundingSourceId,
                            IsCopay = curCharge.IsCopay,
                            ProcedureCode = curCharge.ProcedureCode,
                            Qty = curCharge.Qty,
                            Rate = curCharge.Rate,
                            TripChargeId = curCharge.TripChargeId,
                            TripGUID = curTrip.TripGUID,
                            Unit = curCharge.Unit,
                            AuthNo = curCharge.AuthNo

                        });
                    }
                }

                // Makes the copy the bound trip. It is re-read from DataContext further down.
                DataContext = curTrip;
            }

            // Space types
            cboSpace.ItemsSource = ((App)Application.Current).SpaceTypes.Where(s => !s.Inactive).ToList();
            // Searches all space types, inactive ones included. cboSpace lists only active types,
            // so an inactive match cannot be selected; the user is warned and the first active
            // type is selected instead.
            NSpaceType space = ((App)Application.Current).SpaceTypes.Where(x => x.SpaceType == curTrip.PickupEvent.SpaceType).FirstOrDefault();
            if (space.Inactive)
            {
                MessageBox.Show("The space type on this trip is set to inactive.\nPlease select a different space type.", "Inactive Space Type", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.cboSpace.SelectedIndex = 0;
            }
            else
            {
                cboSpace.SelectedItem = space;
            }

            // Only existing trips get the customer title and a saved snapshot. CancelButton_Click
            // pairs this with RestoreTrip.
            if (curTrip is object && curTrip.TripGUID != Guid.Empty)          // If they're editing a trip...
            {
                Title = "Trip Edit - " + curTrip.TripCustomer.NameSummary;     // Show the customer name

                // Save the trip to memory so that it can be restored when they hit cancel.
                curTrip.SaveTrip();
            }

            // The will-call panel appears only for non-appointment trips. The pickup time picker
            // is disabled for will-call trips because checkBoxIsWillCall_Checked fixes that time
            // at 23:59.
            if (curTrip.TheTripType == RunEventEnum.TripType.Appointment)
            {
                radioAppointment.IsChecked = true;
                borderIsWillCall.Visibility = Visibility.Collapsed;
            }
            else
            {
                radioReturn.IsChecked = true;
                borderIsWillCall.Visibility = Visibility.Visible;

                checkBoxIsWillCall.IsChecked = curTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall;
                timePickerPickupTimeNoSooner.IsEnabled = (curTrip.WillCallStat == SchTrip.WillCallStatus.IsWillCall ? false : true);
            }

            // If this is a scheduled trip, then look up whether its been completed
            // If it has, then the client will prevent edits to sensitive fields like the client,
            // Pickup, and dropoff, addresses and times
            if (curTrip.ServiceDate >= DateTime.Today && curTrip.TripGUID != Guid.Empty)     // Only if trip info. is for today or future
            {
                // Asynchronous. The answer arrives in client_IsTripScheduledCompleted, which locks
                // the sensitive controls if the trip is scheduled. New trips and past-dated trips
                // skip the lookup, so their controls keep their initial state.
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.IsTripScheduledCompleted += client_IsTripScheduledCompleted;
                client.IsTripScheduledAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, curTrip.TripGUID);
            }

            // Re-read so that the subscriptions below attach to whatever trip DataContext now
            // holds, including a copy built above.
            curTrip = (SchTrip)this.DataContext;            // Refresh from Data context

            // These handlers are attached to the event and location objects present now: pickup
            // time changes are mirrored into ReqTime, and address summary changes clear the
            // geocoded flags.
            curTrip.PropertyChanged += trip_PropertyChanged;
            curTrip.PickupEvent.PropertyChanged += PickupEvent_PropertyChanged;

            if (curTrip.PickupEvent != null && curTrip.PickupEvent.EventLocation != null)
            {
                curTrip.PickupEvent.EventLocation.PropertyChanged += PickupEventLocation_PropertyChanged;
            }

            if (curTrip.DropoffEvent != null && curTrip.DropoffEvent.EventLocation != null)
            {
                // So that we can update distances when changes happen (even on address only)
                curTrip.DropoffEvent.EventLocation.PropertyChanged += DropoffEventLocation_PropertyChanged;
            }

            // Charge and paid totals flow back into the trip through the handlers below. The begin
            // and end events disable OK while charges are being recalculated.
            tripChargeControl.OnTotalChargeChange += new User_Controls.ChargeControl.TotalChargeChange(tripChargeControl_OnTotalChargeChange);
            tripChargeControl.OnTotalPaidChange += new User_Controls.ChargeControl.TotalPaidChange(tripChargeControl_OnTotalPaidChange);
            tripChargeControl.OnUpdatingChargesBegin += TripChargeControl_OnUpdatingChargesBegin;
            tripChargeControl.OnUpdatingChargesEnd += TripChargeControl_OnUpdatingChargesEnd;
            tripChargeControl.DataContext = DataContext;
            tripChargeControl.SetupForCharges();

            // RemoveAt(0) repeats until a single tab, the last one, remains.
            if (_editChargesOnly)
            {
                // Eliminate all but the last tab item
                while (tcMain.Items.Count > 1)
                {
                    tcMain.Items.RemoveAt(0);
                }
            }

            SetTripOtherDropdown(curTrip);
        }

        /// <summary>
        /// Re-enables OK once the charge control finishes, pairing with the begin handler that
        /// disabled it.
        /// </summary>
        private void TripChargeControl_OnUpdatingChargesEnd(object sender)
        {
            OKButton.IsEnabled = true;
        }

        private void TripChargeControl_OnUpdatingChargesBegin(object sender)
        {
            OKButton.IsEnabled = false;
        }

        /// <summary>
        /// Copies the charge control's paid total into the trip's AmountPaid. The next handler does
        /// the same for the charge total into TripCharge.
        /// </summary>
        private void tripChargeControl_OnTotalPaidChange(object chargeControl)
        {
            SchTrip curTrip = (SchTrip)this.DataContext;
            (curTrip).AmountPaid = tripChargeControl.PaidTotal;
        }

        private void tripChargeControl_OnTotalChargeChange(object chargeControl)
        {
            SchTrip curTrip = (SchTrip)this.DataContext;
            (curTrip).TripCharge = tripChargeControl.ChargeTotal;
        }

        /// <summary>
        /// Keeps the pickup's ReqTime equal to its NoSoonerThan whenever the pickup time changes.
        /// </summary>
        private void PickupEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NoSoonerThan")         // If the pickup time changpropertye
            {
                // Update the event request time to be the pickup event time.
                SchTrip trip = (SchTrip)DataContext;
                trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan;
            }
        }

        private void trip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Set true before each distance update started from a geocode or a map click, and false
        /// when the update completes.
        /// </summary>
        public bool _areUpdatingDistance { get; set; }

        /// <summary>
        /// Fires when the detail on the pickup event location has changed
        /// </summary>
        /// <param name="sender">Pickup event location object</param>
        /// <param name="e">Event Arguments</param>
        private void PickupEventLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change to the pickup's AddressSummary marks it not geocoded, so Closing will
            // refuse OK until Find Address succeeds again on the Pickup tab.
            if (e.PropertyName == "AddressSummary")
            {
                _isPickupAddressGeocoded = false;
            }
        }



        /// <summary>
        /// Fires when the detail on the dropoff event location has changed
        /// </summary>
        /// <param name="sender">Dropoff event location object</param>
        /// <param name="e">Event Arguments</param>
        private void DropoffEventLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same rule for the dropoff: Closing refuses OK until Find Address succeeds again on
            // the Dropoff tab.
            if (e.PropertyName == "AddressSummary")
            {
                _isDropoffAddressGeocoded = false;
            }
        }

        /// <summary>
        /// Fires once the distance update tool has completed 
        /// </summary>
        /// <param name="sender">Distance update tool</param>
        private void distUpdateTool_OnDistanceUpdateComplete(object sender)
        {
            // After the first update completes, this builds a second tool with the same key choice
            // and runs UpdateTripDistances again for the current trip. The second tool has no
            // completion handler attached, so the sequence ends there.
            _areUpdatingDistance = false;
            SchTrip curTrip = (SchTrip)DataContext;

            // Uses the dropoff map's session id when it is non-empty and falls back to the app's
            // BingMapKey otherwise. The same choice is made for every map request in this window.
            TripDistUpdateTool distUpdateTool = new TripDistUpdateTool(String.IsNullOrEmpty(myMapDO._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapDO._mapSessionId);
            List<SchTrip> tripList = new List<SchTrip>();
            tripList.Add(curTrip);
            distUpdateTool.UpdateTripDistances(tripList);
        }

        /// <summary>
        /// On error or cancellation the controls are left as they are. A true result means the trip
        /// is scheduled, so the controls are disabled.
        /// </summary>
        private void client_IsTripScheduledCompleted(object sender, IsTripScheduledCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                return;
            }
            // Enable/disable controls appropriately
            SetControlsEnabled(!e.Result);
        }

        /// <summary>
        /// Sets enabled controls depending on if the trip being edited has 
        /// already been scheduled/confirmed/completed and therefore has 
        /// been optimized.
        /// </summary>
        /// <param name="bEnabled">True if controls are enabled, false if not</param>
        private void SetControlsEnabled(bool bEnabled)
        {
            // The chained assignment gives every listed control the same enabled state.
            cboSpace.IsEnabled = radioAppointment.IsEnabled = radioReturn.IsEnabled = datePickerSericeDate.IsEnabled =
            timePickerPickupTimeNoSooner.IsEnabled = timePickerDropoffTimeNoLater.IsEnabled = btnFindPickupAddress.IsEnabled =
            checkBoxMapGeocodePickup.IsEnabled =
            cboDropoffRecent.IsEnabled = cboPickupRecent.IsEnabled = checkBoxMouseGeoDropoff.IsEnabled = btnFindDropoffAddress.IsEnabled = bEnabled;

            if ((SchTrip)DataContext != null)
            {
                // The pickup time stays locked for will-call trips even when bEnabled is true. For
                // example, an unscheduled will-call trip gets false, and any scheduled trip gets
                // false.
                timePickerPickupTimeNoSooner.IsEnabled = bEnabled && (((SchTrip)DataContext).WillCallStat == SchTrip.WillCallStatus.IsWillCall ? false : true);
            }
        }

        /// <summary>
        /// Stores the multi-select choices as a pipe-joined string. Setting DialogResult to true
        /// closes the window, which runs the Closing checks; a failed check keeps the window open.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SchTrip curTrip = (SchTrip)DataContext;
            curTrip.OtherMulti = GetSelectedComboBoxMultiSelectItems();
            DataContext = curTrip;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // An existing trip is rolled back to the snapshot taken at load. The charge control is
            // unbound first, and a new trip needs no rollback. DialogResult false then closes
            // without validation.
            SchTrip saveTrip = (SchTrip)DataContext;

            if (saveTrip.TripGUID != Guid.Empty)       // Nothing to restore if it's a new one
            {
                // Don't write the charges to the database until they accept this trip.
                tripChargeControl.DataContext = null;
                saveTrip.RestoreTrip();                 // Restore changes that were made!
            }

            DialogResult = false;
        }

        /// <summary>
        /// One recent-address list feeds both the pickup and dropoff combos. The arrow cursor is
        /// restored once it arrives.
        /// </summary>
        private void clientGetCustLocs_GetCustomerUniqueTripAddressesCompleted(object sender, GetCustomerUniqueTripAddressesCompletedEventArgs e)
        {
            cboPickupRecent.ItemsSource = e.Result;
            cboDropoffRecent.ItemsSource = e.Result;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Acts only when the dropoff has no appointment time yet. It renames the events, may swap
        /// a home address from dropoff to pickup, and sets the appointment one hour after the
        /// pickup time.
        /// </summary>
        private void radioAppointment_Checked(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            trip.TheTripType = RunEventEnum.TripType.Appointment;

            if (!trip.DropoffEvent.NoLaterThan.HasValue)       // If no appointment time
            {
                // If pick-up and drop-off addresses are the same...
                //  if pick-up lat and long are not set(0,0)...
                //      then replace pick-up with drop-off in appropriate fields
                try
                {
                    // Rewrites "Return" to "Appt." in both event names. This runs before the rest
                    // of the try, so it takes effect even if a later step throws.
                    trip.PickupEvent.EventName = trip.PickupEvent.EventName.Replace("Return", "Appt.");
                    trip.DropoffEvent.EventName = trip.DropoffEvent.EventName.Replace("Return", "Appt.");
                    // Swaps only when the pickup is not yet located and the dropoff is the
                    // customer's own address, since a trip to an appointment starts there.
                    if (trip.PickupEvent.EventLocation.Latitude == 0 && trip.DropoffEvent.EventLocation.AddressSummary == trip.TripCustomer.AddressSummary)
                    {
                        // Move the dropoff location to the pickup location
                        trip.PickupEvent.EventLocation.Address = trip.DropoffEvent.EventLocation.Address;
                        trip.PickupEvent.EventLocation.Latitude = trip.DropoffEvent.EventLocation.Latitude;
                        trip.PickupEvent.EventLocation.Longitude = trip.DropoffEvent.EventLocation.Longitude;
                        trip.PickupEvent.EventLocation.Address1 = trip.DropoffEvent.EventLocation.Address1;
                        trip.PickupEvent.EventLocation.City = trip.DropoffEvent.EventLocation.City;
                        trip.PickupEvent.EventLocation.State = trip.DropoffEvent.EventLocation.State;
                        trip.PickupEvent.EventLocation.Zip = trip.DropoffEvent.EventLocation.Zip;

                        // Clear out the dropoff event
                        trip.DropoffEvent.EventLocation.Address = string.Empty;
                        trip.DropoffEvent.EventLocation.Latitude = 0;
                        trip.DropoffEvent.EventLocation.Longitude = 0;
                        trip.DropoffEvent.EventLocation.Address1 = string.Empty;
                        trip.DropoffEvent.EventLocation.City = string.Empty;
                        trip.DropoffEvent.EventLocation.State = string.Empty;
                        trip.DropoffEvent.EventLocation.Zip = string.Empty;
                    }
                    // For example, a 9:00 pickup gives a 10:00 appointment. With no pickup time,
                    // .Value throws InvalidOperationException, the empty catch absorbs it, and the
                    // appointment time stays null.
                    trip.DropoffEvent.NoLaterThan = trip.PickupEvent.NoSoonerThan.Value.AddHours(1);
                }
                catch
                {
                }
            }
            UpdateVisibility();
        }

        /// <summary>
        /// Shows the dropoff-times panel only for appointments and the will-call panel only
        /// otherwise, and keeps both radios consistent. The empty catch absorbs a missing trip.
        /// </summary>
        private void UpdateVisibility()
        {
            try
            {
                if (((SchTrip)this.DataContext).TheTripType == RunEventEnum.TripType.Appointment)
                {
                    bdrDropoffTimes.Visibility = Visibility.Visible;
                    radioAppointment.IsChecked = true;
                    radioReturn.IsChecked = false;

                    borderIsWillCall.Visibility = Visibility.Collapsed;
                }
                else
                {
                    bdrDropoffTimes.Visibility = Visibility.Collapsed;
                    radioAppointment.IsChecked = false;
                    radioReturn.IsChecked = true;

                    borderIsWillCall.Visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of radioAppointment_Checked, except that it first clears all three dropoff times
        /// and runs regardless of whether an appointment time was set.
        /// </summary>
        private void radioReturn_Checked(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            if (trip == null) return;

            trip.TheTripType = RunEventEnum.TripType.Return;

            trip.DropoffEvent.ReqTime = trip.DropoffEvent.NoLaterThan = trip.DropoffEvent.NoSoonerThan = null;

            trip.PickupEvent.EventName = trip.PickupEvent.EventName.Replace("Appt.", "Return");
            trip.DropoffEvent.EventName = trip.DropoffEvent.EventName.Replace("Appt.", "Return");
            // Moves the pickup address to the dropoff when the dropoff is unlocated and the pickup
            // is the customer's own address, then blanks the pickup.
            if (trip.DropoffEvent.EventLocation.Latitude == 0 && (trip.PickupEvent.EventLocation.AddressSummary == trip.TripCustomer.AddressSummary))
            {
                // Move the pickup address to the dropoff
                trip.DropoffEvent.EventLocation.Address = trip.PickupEvent.EventLocation.Address;
                trip.DropoffEvent.EventLocation.Latitude = trip.PickupEvent.EventLocation.Latitude;
                trip.DropoffEvent.EventLocation.Longitude = trip.PickupEvent.EventLocation.Longitude;
                trip.DropoffEvent.EventLocation.Address1 = trip.PickupEvent.EventLocation.Address1;
                trip.DropoffEvent.EventLocation.City = trip.PickupEvent.EventLocation.City;
                trip.DropoffEvent.EventLocation.State = trip.PickupEvent.EventLocation.State;
                trip.DropoffEvent.EventLocation.Zip = trip.PickupEvent.EventLocation.Zip;

                // Clear out the pickup addr
                trip.PickupEvent.EventLocation.Address = string.Empty;
                trip.PickupEvent.EventLocation.Latitude = 0;
                trip.PickupEvent.EventLocation.Longitude = 0;
                trip.PickupEvent.EventLocation.Address1 = string.Empty;
                trip.PickupEvent.EventLocation.City = string.Empty;
                trip.PickupEvent.EventLocation.State = string.Empty;
                trip.PickupEvent.EventLocation.Zip = string.Empty;
            }
            UpdateVisibility();
        }

        /// <summary>
        /// debugStep counts how far the handler got before an exception. For example, a cleared
        /// selection makes curSpace null, so the assignment below throws with debugStep at 4 and
        /// the message reads "Debug Step=4".
        /// </summary>
        private void cboSpace_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int debugStep = 0;
            try
            {
                ComboBox cbo = (ComboBox)sender;
                debugStep++;

                NSpaceType curSpace = (NSpaceType)(cbo.SelectedItem);
                debugStep++;

                SchTrip trip = (SchTrip)DataContext;

                debugStep++;
                if (trip != null)
                {
                    debugStep++;
                    trip.PickupEvent.SpaceType = trip.DropoffEvent.SpaceType = curSpace.SpaceType;        // Don't need to call save until trip is saved on OK
                    debugStep++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Debug Step=" + debugStep.ToString() + "\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Makes the text blocks behave like links: hand cursor and underline on hover; leaving
        /// restores the arrow cursor and italic style, a press shows normal style and a release
        /// returns to italic.
        /// </summary>
        private void tb_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock tb = (TextBlock)sender;
            Cursor = Cursors.Hand;
            tb.TextDecorations = TextDecorations.Underline;
        }

        private void tb_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock tb = (TextBlock)sender;
            Cursor = Cursors.Arrow;
            tb.TextDecorations = null;
            tb.FontStyle = FontStyles.Italic;
        }

        private void tb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = (TextBlock)sender;
            tb.FontStyle = FontStyles.Normal;
        }

        private void tb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = (TextBlock)sender;
            tb.FontStyle = FontStyles.Italic;
        }

        /// <summary>
        /// With exactly five tabs the dropoff tab is at index 3, otherwise index 4 is used. The
        /// inner dropoff tab control is then switched to its second tab.
        /// </summary>
        private void tbDropoff_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            tb_MouseLeftButtonUp(sender, e);

            tcMain.SelectedIndex = tcMain.Items.Count == 5 ? 3 : 4;
            tcDropoff.SelectedIndex = 1;
        }

        private void tbDropoffAddress_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            tb_MouseLeftButtonUp(sender, e);

            tcMain.SelectedIndex = tcMain.Items.Count == 5 ? 3 : 4;
            tcDropoff.SelectedIndex = 1;
        }

        private void tbPickupAddress_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            tb_MouseLeftButtonUp(sender, e);
            // Pickup counterpart: index 2 with five tabs, 3 otherwise.
            tcMain.SelectedIndex = tcMain.Items.Count == 5 ? 2 : 3;
            tcPickup.SelectedIndex = 1;
        }

        private void tbPickup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            tb_MouseLeftButtonUp(sender, e);

            tcMain.SelectedIndex = tcMain.Items.Count == 5 ? 2 : 3;
            tcPickup.SelectedIndex = 1;
        }

        /// <summary>
        /// Geocodes the address on the selected Pickup or Dropoff tab. Any other tab header throws.
        /// The map's DataContext is replaced with the location itself, so ProcessGeoRequest and
        /// DisplayMapAddress find an NAddressLocation.
        /// </summary>
        private async void btnFindAddress_Click_1(object sender, RoutedEventArgs e)
        {
            // Save the pointer to the map - may change this later
            string tabName = ((TabItem)tcMain.SelectedItem).Header.ToString();

            object dataContext;
            NAddressLocation curLocation = null;

            switch (tabName)
            {
                case "Pickup":
                    _curMap = myMapPU.mapMain;
                    dataContext = _curMap.DataContext;

                    if (dataContext is NAddressLocation)
                    {
                        curLocation = (NAddressLocation)dataContext;
                    }
                    else if (dataContext is SchTrip)
                    {
                        curLocation = ((SchTrip)dataContext).PickupEvent.EventLocation;
                    }
                    else
                    {
                        throw new Exception("Datacontext was of unexpected object type");
                    }
                    break;

                case "Dropoff":
                    // Save the pointer to the map - may change this later
                    _curMap = myMapDO.mapMain;
                    dataContext = _curMap.DataContext;

                    if (dataContext is NAddressLocation)
                    {
                        curLocation = (NAddressLocation)dataContext;
                    }
                    else if (dataContext is SchTrip)
                    {
                        curLocation = ((SchTrip)dataContext).DropoffEvent.EventLocation;
                    }
                    else
                    {
                        throw new Exception("Datacontext was of unexpected object type");
                    }

                    break;

                default:
                    throw new Exception("Invalid Tab Selection");
            }


            _curMap.DataContext = curLocation;
            // For example, "12 Main St", "Springfield", "IL" and "62701" give "12 Main
            // St,Springfield,IL 62701". With all four fields empty the query becomes ",," because
            // Trim removes only the outer spaces.
            string addressToGeocode = (curLocation.Address + "," + curLocation.City + "," + curLocation.State + " " + curLocation.Zip).Trim();

            GeocodeRequest request = new GeocodeRequest
            {
                Query = addressToGeocode,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5,
                BingMapsKey = String.IsNullOrEmpty(myMapDO._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapDO._mapSessionId
            };

            // Reset before the await so that only this request's outcome decides whether a
            // geocoded flag is set afterwards.
            _lastGeocodeSucceeded = false;
            await ProcessGeoRequest(request);

            // The tab name taken before the await is used because the user may have switched tabs
            // while the request was running. The flag is set only when the geocode succeeded.
            if (_lastGeocodeSucceeded && tabName == "Pickup")
            {
                _isPickupAddressGeocoded = true;
            }
            else if (_lastGeocodeSucceeded && tabName == "Dropoff")
            {
                _isDropoffAddressGeocoded = true;
            }
        }

        /// <summary>
        /// Takes the first resource of the first resource set as the match, even though up to five
        /// may be requested. It writes that match into the map's location, pins it and starts a
        /// distance update. A non-200 status does nothing, an empty result shows "Address not
        /// found.", and any exception is shown as a message; in all three cases
        /// _lastGeocodeSucceeded stays false.
        /// </summary>
        private async System.Threading.Tasks.Task ProcessGeoRequest(BaseRestRequest request)
        {
            try
            {
                var service = await ServiceManager.GetResponseAsync(request);
                if (service.StatusCode == 200)
                {
                    if (service.ResourceSets.Count() >= 1 && service.ResourceSets[0].Resources.Count() >= 1)
                    {
                        var location = (BingMapsRESTToolkit.Location)service.ResourceSets[0].Resources[0];

                        // Get the focal point to center map on
                        // Need to center map on bounding box. We can then add the marker
                        object dataContext = _curMap.DataContext;
                        NAddressLocation curLocation;

                        if (dataContext is NAddressLocation)
                        {
                            curLocation = (NAddressLocation)dataContext;
                        }
                        else if (dataContext is SchTrip)
                        {
                            // Reached only if the map still holds the trip. After
                            // btnFindAddress_Click_1 it holds a location, so that branch sets
                            // curLocation.
                            curLocation = ((SchTrip)dataContext).PickupEvent.EventLocation;
                        }
                        else
                        {
                            throw new Exception("Datacontext was of unexpected object type");
                        }

                        // Set the address and lat/long on the location
                        curLocation.Address = location.Address.AddressLine;
                        curLocation.City = location.Address.Locality;
                        curLocation.State = location.Address.AdminDistrict;
                        curLocation.Zip = location.Address.PostalCode;
                        // Point.Coordinates holds latitude at index 0 and longitude at index 1.
                        curLocation.Latitude = location.Point.Coordinates[0];
                        curLocation.Longitude = location.Point.Coordinates[1];
                        _lastGeocodeSucceeded = true;

                        // Pin this location
                        // and add a tool tip
                        LocationRect boundingBox = new LocationRect(new Location { Latitude = location.BoundingBox[0], Longitude = location.BoundingBox[1] },
                                                                    new Location { Latitude = location.BoundingBox[2], Longitude = location.BoundingBox[3] });
                        // The bounding box corners come from BoundingBox[0..1] and [2..3]. The
                        // tooltip is attached only when a pin was actually returned, which
                        // requires a non-zero latitude and a map that accepted the view change.
                        Button control = DisplayMapAddress(_curMap, true, boundingBox);

                        if (control is object)
                        {
                            Border border = new Border() { CornerRadius = new CornerRadius(5) };
                            TextBlock textBlock = new TextBlock() { Margin = new Thickness(4), Text = location.Address.FormattedAddress };

                            border.Child = textBlock;
                            ToolTipService.SetToolTip(control, border);
                        }

                        SchTrip curTrip = (SchTrip)DataContext;

                        // Trigger the distance update tool to refresh
                        TripDistUpdateTool distUpdateTool = new TripDistUpdateTool(String.IsNullOrEmpty(myMapDO._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapDO._mapSessionId);
                        List<SchTrip> tripList = new List<SchTrip>();
                        tripList.Add(curTrip);
                        // The completion handler runs one more update, as described at
                        // distUpdateTool_OnDistanceUpdateComplete.
                        _areUpdatingDistance = true;
                        distUpdateTool.OnDistanceUpdateComplete += distUpdateTool_OnDistanceUpdateComplete;
                        distUpdateTool.UpdateTripDistances(tripList);
                    }
                    else
                    {
                        MessageBox.Show("Address not found.", "Trip Edit", MessageBoxButton.OK);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The pen cursor on _curMap is the mode switch that myMapPU_MouseLeftButtonDown checks
        /// before placing a point.
        /// </summary>
        private void cbMouseGeocode_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                _curMap.Cursor = Cursors.Pen;
            }
            catch
            {
            }
        }

        private void cbMouseGeocode_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                _curMap.Cursor = Cursors.Arrow;
            }
            catch
            {
            }
        }

        private void myMap_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Replaces clicked on (or sets) the pushing on a map.
        /// </summary>
        /// <param name="m">Map data</param>
        /// <param name="bMoveMap">True to move center the map to the location specified</param>
        /// <param name="lr">Location Rect. If not specified, will use urrent datacontext.</param>
        private Button DisplayMapAddress(Map m, bool bMoveMap, LocationRect lr)
        {
            // The map's DataContext must be an NAddressLocation and its first child a MapLayer.
            // Clearing the layer keeps at most one pin. A latitude of 0 clears the pin and returns
            // null.
            NAddressLocation curLocation = (NAddressLocation)m.DataContext;

            MapLayer layer = (MapLayer)m.Children[0];
            layer.Children.Clear();

            if (curLocation.Latitude != 0)
            {
                Location loc = new Location(curLocation.Latitude, curLocation.Longitude);

                Button b = new Button();
                b.Style = (Style)((App)Application.Current).Resources["RoundButtonSmallBlue"];
                layer.AddChild(b, loc, PositionOrigin.Center);

                if (bMoveMap)
                {
                    // With no rectangle the view centers on the pin at zoom level 15. If SetView
                    // throws NullReferenceException the method returns null, although the pin has
                    // already been added.
                    try
                    {
                        if (lr == null)
                        {
                            m.SetView(loc, 15);
                        }
                        else
                        {
                            m.SetView(lr);
                        }
                    }
                    catch (NullReferenceException)
                    {
                        // Map not fully loaded, so will try again when visible.
                        return null;
                    }
                }
                return b;
            }

            return null;
        }

        private void myMapOverview_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// These buttons use fixed indices 3 and 2, unlike the text-block handlers, which adjust
        /// for the tab count.
        /// </summary>
        private void dropoffButton_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedIndex = 3;
        }

        private void pickupButton_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedIndex = 2;
        }

        /// <summary>
        /// Switches _curMap to the overview map, so later cursor changes and route drawing target
        /// it. A route is requested only when both events have non-zero latitudes; otherwise the
        /// map is just shown.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            myMapOverview.Visibility = Visibility.Visible;
            _curMap = myMapOverview;        // We'll use this for rendering the route
            SchTrip curTrip = (SchTrip)DataContext;

            if (_curMap is object)
            {
                if (curTrip.PickupEvent.EventLocation.Latitude != 0 && curTrip.DropoffEvent.EventLocation.Latitude != 0)
                {
                    // The map control's credentials are built from the app's MapCredentials
                    // resource. Separately, the REST request below uses the session-or-key choice.
                    _curMap.CredentialsProvider = new ApplicationIdCredentialsProvider(((ApplicationIdCredentialsProvider)((App)Application.Current).Resources["MapCredentials"]).ApplicationId);

                    RouteRequest request = new RouteRequest
                    {
                        RouteOptions = new RouteOptions
                        {
                            Avoid = new List<AvoidType>() { AvoidType.MinimizeTolls },         // Minimize toll roads
                            TravelMode = TravelModeType.Driving,
                            DistanceUnits = DistanceUnitType.Miles,
                            Heading = 45,
                            RouteAttributes = new List<RouteAttributeType>() { RouteAttributeType.RoutePath },
                            Optimize = ((App)Application.Current).UseTimeForRouteCalc == false ? RouteOptimizationType.Distance : RouteOptimizationType.Time
                        },
                        Waypoints = new List<SimpleWaypoint>(),
                        BingMapsKey = String.IsNullOrEmpty(myMapDO._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapDO._mapSessionId
                    };

                    // Pickup is added first and dropoff second, so the route runs from pickup to
                    // dropoff.
                    request.Waypoints.Add(((App)Application.Current).SchEventToWaypoint(curTrip.PickupEvent));
                    request.Waypoints.Add(((App)Application.Current).SchEventToWaypoint(curTrip.DropoffEvent));
                    ProcessRouteRequest(request);
                }
            }
        }

        /// <summary>
        /// Async void and not awaited by its caller. Every exception is swallowed, so a failed
        /// route leaves the map and distance text unchanged.
        /// </summary>
        private async void ProcessRouteRequest(BaseRestRequest request)
        {
            try
            {
                var service = await ServiceManager.GetResponseAsync(request);
                if (service.StatusCode == 200)
                {
                    // Only the first route is used. The layer is cleared before drawing, which
                    // removes any earlier route or pins.
                    if (service.ResourceSets.Count() > 0)
                    {
                        var route = (Route)service.ResourceSets[0].Resources[0];

                        SolidColorBrush fillBrush = new SolidColorBrush()
                        {
                            Color = Colors.Blue
                        };
                        MapPolyline line = new MapPolyline()
                        {
                            Locations = new LocationCollection(),
                            Stroke = fillBrush,
                            Opacity = 0.50,
                            StrokeThickness = 8
                        };

                        MapLayer _seqNoLayer = (MapLayer)_curMap.Children[0];
                        _seqNoLayer.Children.Clear();

                        SchTrip trip = (SchTrip)DataContext;
                        // Overwrites the trip's RoutedDistance with the route's travel distance in
                        // miles, as requested in RouteOptions. The text uses the app's mileage
                        // precision format.
                        trip.RoutedDistance = route.TravelDistance;
                        string format = UtilTool.GetMileagePrecisionToString();
                        tbRoutedDist.Text = trip.RoutedDistance.ToString(format) + " routed miles";

                        // Each path point is a latitude and longitude pair, in that order.
                        foreach (var p in route.RoutePath.Line.Coordinates)
                        {
                            line.Locations.Add(new Location(p[0], p[1]));
                        }
                        _seqNoLayer.Children.Add(line);
                        LocationRect boundingBox = new LocationRect(line.Locations);

                        var puResource = new Button();
                        puResource.Style = (Style)((App)Application.Current).Resources["PickupButton"];

                        Location pickupLoc = new Location(trip.PickupEvent.EventLocation.Latitude, trip.PickupEvent.EventLocation.Longitude);
                        Location dropoffLoc = new Location(trip.DropoffEvent.EventLocation.Latitude, trip.DropoffEvent.EventLocation.Longitude);

                        var doButton = new Button();
                        doButton.DataContext = trip.DropoffEvent.EventLocation;
                        doButton.Style = (Style)((App)Application.Current).Resources["DropoffButton"];

                        _seqNoLayer.AddChild(puResource, pickupLoc, PositionOrigin.Center);
                        _seqNoLayer.AddChild(doButton, dropoffLoc, PositionOrigin.Center);

                        // Fits the view to the route line's bounds.
                        _curMap.SetView(boundingBox);
                        _curMap.Visibility = Visibility.Visible;
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Hides the overview map and clears the distance text. The RoutedDistance already written
        /// to the trip is kept.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Map m = myMapOverview;            // Use variable rather than parameter
            if (m is object)
            {
                m.Visibility = Visibility.Hidden;     // Don't show the map
                tbRoutedDist.Text = string.Empty;     // Clear the routed distance
            }
        }

        /// <summary>
        /// Choosing Charges rebinds the charge control and reruns its setup. Choosing Customer
        /// fetches the customer afresh on every visit. Exceptions are swallowed.
        /// </summary>
        private void tcMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Select tabitem with customer in it to format the patient info header
            try
            {
                TabItem tabSel = (TabItem)tcMain.SelectedItem;
                if (tabSel is object)
                {
                    if (tabSel.Header.ToString() == "Charges")
                    {
                        tripChargeControl.DataContext = DataContext;
                        tripChargeControl.SetupForCharges();
                    }
                    else if (tabSel.Header.ToString() == "Customer")
                    {
                        Service1Client client = ((App)Application.Current).GetSVServiceClient();
                        client.GetSpecificCustomerCompleted += client_GetSpecificCustomerCompleted;
                        client.GetSpecificCustomerAsync(((App)Application.Current).WCFToken,
                            ((App)Application.Current).User.SVClientId, ((SchTrip)DataContext).TripCustomer.CustomerId);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the trip's customer with the fetched one and shows it in the patient info
        /// control.
        /// </summary>
        private void client_GetSpecificCustomerCompleted(object sender, GetSpecificCustomerCompletedEventArgs e)
        {
            SchTrip schTrip = (SchTrip)DataContext;
            schTrip.TripCustomer = e.Result;

            ucPatientInfo.SetCustomer(e.Result);
        }

        private void btnUpdateNote_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Copies every field of the chosen recent address into the pickup location in place, then
        /// points the pickup map at it and pins and centers it. Unlike a geocode or a map click,
        /// this starts no distance update.
        /// </summary>
        private void cboPickupRecent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NAddressLocation selRecPU = (NAddressLocation)cboPickupRecent.SelectedItem;
            SchTrip curTrip = (SchTrip)DataContext;
            curTrip.PickupEvent.EventLocation.Address = selRecPU.Address;
            curTrip.PickupEvent.EventLocation.Address1 = selRecPU.Address1;
            curTrip.PickupEvent.EventLocation.City = selRecPU.City;
            curTrip.PickupEvent.EventLocation.State = selRecPU.State;
            curTrip.PickupEvent.EventLocation.Zip = selRecPU.Zip;
            curTrip.PickupEvent.EventLocation.Latitude = selRecPU.Latitude;
            curTrip.PickupEvent.EventLocation.Longitude = selRecPU.Longitude;
            curTrip.PickupEvent.EventLocation.AddressSummary = selRecPU.AddressSummary;
            myMapPU.DataContext = curTrip.PickupEvent.EventLocation;
            DisplayMapAddress(myMapPU, true, null);
        }

        /// <summary>
        /// Dropoff counterpart of cboPickupRecent_SelectionChanged: the chosen address fills the
        /// dropoff location and is pinned on the dropoff map.
        /// </summary>
        private void cboDropoffRecent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NAddressLocation selRecDO = (NAddressLocation)cboDropoffRecent.SelectedItem;
            SchTrip curTrip = (SchTrip)DataContext;
            curTrip.DropoffEvent.EventLocation.Address = selRecDO.Address;
            curTrip.DropoffEvent.EventLocation.Address1 = selRecDO.Address1;
            curTrip.DropoffEvent.EventLocation.City = selRecDO.City;
            curTrip.DropoffEvent.EventLocation.State = selRecDO.State;
            curTrip.DropoffEvent.EventLocation.Zip = selRecDO.Zip;
            curTrip.DropoffEvent.EventLocation.Latitude = selRecDO.Latitude;
            curTrip.DropoffEvent.EventLocation.Longitude = selRecDO.Longitude;
            curTrip.DropoffEvent.EventLocation.AddressSummary = selRecDO.AddressSummary;
            myMapDO.DataContext = curTrip.DropoffEvent.EventLocation;
            DisplayMapAddress(myMapDO, true, null);
        }

        /// <summary>
        /// A will-call pickup is pinned to 23:59 on the service date, and both ReqTime and
        /// NoSoonerThan get that value. For a trip on any date, the time becomes the last minute of
        /// that same day.
        /// </summary>
        private void checkBoxIsWillCall_Checked(object sender, RoutedEventArgs e)
        {
            SchTrip curTrip = (SchTrip)DataContext;
            curTrip.WillCallStat = SchTrip.WillCallStatus.IsWillCall;
            curTrip.PickupEvent.ReqTime = curTrip.PickupEvent.NoSoonerThan = new DateTime(curTrip.ServiceDate.Year, curTrip.ServiceDate.Month, curTrip.ServiceDate.Day, 23, 59, 0);
            timePickerPickupTimeNoSooner.IsEnabled = false;
        }

        /// <summary>
        /// Only the status and the picker change. The 23:59 pickup time stays until the user edits
        /// it.
        /// </summary>
        private void checkBoxIsWillCall_Unchecked(object sender, RoutedEventArgs e)
        {
            SchTrip curTrip = (SchTrip)DataContext;
            curTrip.WillCallStat = SchTrip.WillCallStatus.IsNotWillCall;
            timePickerPickupTimeNoSooner.IsEnabled = true;
        }

        /// <summary>
        /// Active only while _curMap shows the pen cursor. The click point on the clicked map, not
        /// on _curMap, becomes the new latitude and longitude. The address text is left as it was,
        /// the pin is redrawn without moving the view, and a distance update starts. Exceptions are
        /// swallowed.
        /// </summary>
        private void myMapPU_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (_curMap.Cursor == Cursors.Pen)
                {
                    Map m = (Map)sender;
                    Location loc = m.ViewportPointToLocation(e.GetPosition(m));

                    NAddressLocation curLocation = (NAddressLocation)m.DataContext;
                    curLocation.Latitude = loc.Latitude;
                    curLocation.Longitude = loc.Longitude;
                    DisplayMapAddress(m, false, null);
                    SchTrip curTrip = (SchTrip)DataContext;

                    // Trigger the distance update tool to refresh
                    TripDistUpdateTool distUpdateTool = new TripDistUpdateTool(String.IsNullOrEmpty(myMapDO._mapSessionId) ? ((App)Application.Current).BingMapKey : myMapDO._mapSessionId);
                    List<SchTrip> tripList = new List<SchTrip>();
                    tripList.Add(curTrip);
                    _areUpdatingDistance = true;
                    distUpdateTool.OnDistanceUpdateComplete += distUpdateTool_OnDistanceUpdateComplete;
                    distUpdateTool.UpdateTripDistances(tripList);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs with Window_Closed: windows are tinted while this dialog is open and untinted when
        /// it closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        /// <summary>
        /// De-tints all windows that were tinted based upon the tool striptool
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Arguments</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Selects the category-matching Other and Other1 entries, or none if there is no match,
        /// and restores the multi-select from the trip's pipe-joined OtherMulti string.
        /// </summary>
        private void SetTripOtherDropdown(SchTrip curTrip)
        {
            cboTripOther.SelectedItem = ((App)Application.Current).TripOtherList.Where(x => x.Value == curTrip.Other && x.Category == 0).FirstOrDefault();
            cboTripOther1.SelectedItem = ((App)Application.Current).TripOtherList.Where(x => x.Value == curTrip.Other1 && x.Category == 1).FirstOrDefault();

            MultiSelectComboBoxModel multiModel = new MultiSelectComboBoxModel();

            multiOther.ItemsSource = multiModel.Items;

            if (!String.IsNullOrEmpty(curTrip.OtherMulti))
            {
                // For example, "A|B" adds the keys A and B, each with itself as the value. A
                // repeated piece such as "A|A" makes Dictionary.Add throw ArgumentException.
                var otherList = curTrip.OtherMulti.Split('|');
                if (otherList.Count() > 0)
                {
                    multiOther.SelectedItems = new System.Collections.Generic.Dictionary<string, object>();
                    for (int i = 0; i < otherList.Count(); i++)
                    {
                        multiOther.SelectedItems.Add(otherList[i], otherList[i]);
                    }
                }
                multiOther.Refresh();
            }
        }

        /// <summary>
        /// A null selection is ignored, so clearing the combo leaves the trip's previous Other
        /// value in place.
        /// </summary>
        private void cboTripOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchTrip curTrip = (SchTrip)DataContext;
            var curSelected = (TripOther)cboTripOther.SelectedItem;
            if (curSelected is object && curTrip is object)
            {
                curTrip.Other = curSelected.Value;
            }
        }

        /// <summary>
        /// Same rule for Other1.
        /// </summary>
        private void cboTripOther1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchTrip curTrip = (SchTrip)DataContext;
            var curSelected = (TripOther)cboTripOther1.SelectedItem;
            if (curSelected is object && curTrip is object)
            {
                curTrip.Other1 = curSelected.Value;
            }
        }

        /// <summary>
        /// Inverse of the split in SetTripOtherDropdown. For example, values A and B build "A|B|",
        /// which is trimmed to "A|B". No selection yields an empty string.
        /// </summary>
        private string GetSelectedComboBoxMultiSelectItems()
        {
            string otherMulti = string.Empty;
            if (multiOther.SelectedItems is object)
            {
                foreach (var curMulti in multiOther.SelectedItems)
                {
                    otherMulti = $"{otherMulti}{curMulti.Value}|";
                }
            }
            // TrimEnd removes every trailing pipe, so a value that itself ends in '|' loses it.
            return otherMulti.TrimEnd('|');
        }
    }
}
