/*
 * Edits a scheduled trip in a modal WPF dialog, or builds the reverse leg of another trip when no
 * trip is bound and CopyFromTrip is set. TripEditWindow2_Loaded prepares the bound SchTrip, sets
 * up the controls and takes a snapshot of the editable fields in the old* members. The check
 * boxes, radio buttons and combos then change the trip directly. OKButton_Click and
 * CancelButton_Click set DialogResult. TripEditWindow2_Closing then checks the trip times and,
 * only on OK, compares the trip with the snapshot and adds the names of changed properties to
 * TripChanges for the caller to read after the dialog closes.
 */
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for TripEditWindow2.xaml
    /// </summary>
    public partial class TripEditWindow2 : Window
    {
        /// <summary>
        /// Source trip for a new reverse leg. It is used only when DataContext is still null at
        /// load time, so it must be set before the window is shown.
        /// </summary>
        public SchTrip CopyFromTrip { get; set; }

		/// <summary>
		/// Values captured at the end of TripEditWindow2_Loaded. Closing compares the trip against
		/// them to build TripChanges, and checkBoxIsWillCall_Unchecked uses them to restore the
		/// pickup time and will-call state.
		/// </summary>
		private DateTime? oldPickupTime;
		private DateTime? oldAppointmentTime;
		private string oldPickupPhone;
		private string oldPickupComment;
		private string oldDropoffPhone;
		private string oldDropoffComment;
		private SchTrip.WillCallStatus oldWillCallStatus;
		private string oldOther;
		private string oldOther1;
		private string oldOtherMulti;
        private string oldCaller;

		/// <summary>
		/// Holds property paths such as "PickupEvent.Phone". Entries are added only when the dialog
		/// closes with DialogResult true and all time checks pass.
		/// </summary>
		private List<string> _tripChanges = new List<string>();
		public List<string> TripChanges
		{
			get
			{
                return _tripChanges;
            }
		}

		public TripEditWindow2()
		{
            this.InitializeComponent();
            Loaded += TripEditWindow2_Loaded;
            Closing += TripEditWindow2_Closing;
			Closed += TripEditWindow2_Closed;
            InitializeComponent();

            // The two single-select combos share TripOtherList: category 0 feeds cboTripOther
            // (Trip.Other) and category 1 feeds cboTripOther1 (Trip.Other1). Both lists are sorted
            // by Value.
            cboTripOther.ItemsSource = ((App)Application.Current).TripOtherList.Where(x => x.Category == 0).OrderBy(x => x.Value).ToList();
            cboTripOther1.ItemsSource = ((App)Application.Current).TripOtherList.Where(x => x.Category == 1).OrderBy(x => x.Value).ToList();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

		private void TripEditWindow2_Closed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Keeps the time of day from newTime and puts it on the calendar day of serviceDate. For
		/// example, a picker value of 14:30:15 on another day becomes the service date at 14:30:15.
		/// Fractions of a second are dropped.
		/// </summary>
		private DateTime FixDateTime(DateTime serviceDate, DateTime newTime)
		{
			return new DateTime(serviceDate.Year, serviceDate.Month, serviceDate.Day, newTime.Hour, newTime.Minute, newTime.Second);
		}

		/// <summary>
		/// Runs on every close attempt. Setting e.Cancel keeps the dialog open so the user can
		/// correct the times. A close with DialogResult false or unset skips both the checks and
		/// the change tracking.
		/// </summary>
		private void TripEditWindow2_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (this.DialogResult.HasValue)
			{
                if (this.DialogResult.Value)
				{
                    SchTrip trip = (SchTrip)this.DataContext;

					// Appointment trips first move both times onto the service date, so the
					// pickup-before-appointment comparison below works on the same day. The checks
					// then run in order: appointment time present, pickup time present, pickup
					// strictly earlier. A pickup equal to the appointment time is rejected.
					if (trip.TheTripType == RunEventEnum.TripType.Appointment)
					{
						if (trip.PickupEvent.NoSoonerThan.HasValue && trip.PickupEvent.NoSoonerThan.Value.Date != trip.ServiceDate.Date)
							trip.PickupEvent.NoSoonerThan = FixDateTime(trip.ServiceDate, trip.PickupEvent.NoSoonerThan.Value);
						if (trip.DropoffEvent.NoLaterThan.HasValue && trip.DropoffEvent.NoLaterThan.Value.Date != trip.ServiceDate.Date)
							trip.DropoffEvent.NoLaterThan = FixDateTime(trip.ServiceDate, trip.DropoffEvent.NoLaterThan.Value);

						if (!trip.DropoffEvent.NoLaterThan.HasValue)
						{
							MessageBox.Show("You must specify an appointment time", "Missing Information", MessageBoxButton.OK);
							e.Cancel = true;
							return;
						}
						if (!trip.PickupEvent.NoSoonerThan.HasValue)
						{
							MessageBox.Show("A pickup time is required for an appointment trip", "Missing Information", MessageBoxButton.OK);
							e.Cancel = true;
							return;
						}
						if (trip.PickupEvent.NoSoonerThan >= trip.DropoffEvent.NoLaterThan)
						{
							MessageBox.Show("The requested pickup time cannot be after the appointment time", "Missing Information", MessageBoxButton.OK);
							e.Cancel = true;
							return;
						}
					}
					else
					{
						if (!trip.PickupEvent.NoSoonerThan.HasValue)
						{
							MessageBox.Show("Missing pickup time", "Missing Information", MessageBoxButton.OK);
							e.Cancel = true;
							return;
						}
					}

					// The comparisons run only after validation has passed. Phones and comments
					// are compared after Trim, so changes that only add or remove surrounding
					// whitespace are not reported.
					if (oldPickupTime != trip.PickupEvent.NoSoonerThan)
						this._tripChanges.Add("PickupEvent.NoSoonerThan");

					if (oldAppointmentTime != trip.DropoffEvent?.NoLaterThan)
						this._tripChanges.Add("DropoffEvent.NoLaterThan");

					if (oldPickupPhone.Trim() != trip.PickupEvent.Phone.Trim())
						this._tripChanges.Add("PickupEvent.Phone");

					if (oldPickupComment.Trim() != trip.PickupEvent.Comment.Trim())
						this._tripChanges.Add("PickupEvent.Comment");

					if (oldDropoffPhone.Trim() != trip.DropoffEvent.Phone.Trim())
						this._tripChanges.Add("DropoffEvent.Phone");

					if (oldDropoffComment.Trim() != trip.DropoffEvent.Comment.Trim())
						this._tripChanges.Add("DropoffEvent.Comment");

					if (oldWillCallStatus != trip.WillCallStat)
						this._tripChanges.Add("WillCallStat");

                    if (oldOther != trip.Other)
                        this._tripChanges.Add("Other");

                    if (oldOther1 != trip.Other1)
                        this._tripChanges.Add("Other1");

                    if (oldOtherMulti != trip.OtherMulti)
                        this._tripChanges.Add("OtherMulti");

                    if (oldCaller != trip.Caller)
                        this._tripChanges.Add("Caller");

				}
			}
		}

		/// <summary>
		/// Prepares the bound trip, fills the controls and takes the snapshot for change tracking.
		/// A copied trip has an empty TripGUID, so it skips the save, the title and the server
		/// check below.
		/// </summary>
		private void TripEditWindow2_Loaded(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
			if (trip == null && CopyFromTrip != null)
			{
				// The new trip reverses the source: its dropoff is built from the source's pickup
				// and its pickup from the source's dropoff. The type flips, so Appointment becomes
				// Return and any other type becomes Appointment. All times start null, and each
				// location is a new NAddressLocation, so edits to these addresses do not reach
				// CopyFromTrip's location objects. TripCustomer is the same object as the
				// source's.
				trip = new SchTrip()
				{
					TripGUID = Guid.Empty,
					ServiceDate = CopyFromTrip.ServiceDate,
					EstimatedDistance = CopyFromTrip.EstimatedDistance,
					FundingSourceId = CopyFromTrip.FundingSourceId,
					ImportedDistance = CopyFromTrip.ImportedDistance,
					RoutedDistance = CopyFromTrip.RoutedDistance,
					TheTripType = CopyFromTrip.TheTripType == RunEventEnum.TripType.Appointment ? RunEventEnum.TripType.Return : RunEventEnum.TripType.Appointment,
					TripCustomer = CopyFromTrip.TripCustomer,
					DropoffEvent = new SchEvent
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
						EventLocation = new NAddressLocation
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
					PickupEvent = new SchEvent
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
						EventLocation = new NAddressLocation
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

				// Each charge is copied field by field, including TripChargeId, and stamped with
				// the new trip's TripGUID, which is Guid.Empty here.
				trip.TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();
				if (CopyFromTrip.TripCharges != null)
				{
					foreach (TripCharge tripCharge in CopyFromTrip.TripCharges)
					{
						trip.TripCharges.Add(new TripCharge
						{
							BillingItemId = tripCharge.BillingItemId,
							Description = tripCharge.Description,
							ExtAmount = tripCharge.ExtAmount,
							FundingSourceBillingId = tripCharge.FundingSourceBillingId,
							FundingSourceId = tripCharge.FundingSourceId,
							IsCopay = tripCharge.IsCopay,
							ProcedureCode = tripCharge.ProcedureCode,
							Qty = tripCharge.Qty,
							Rate = tripCharge.Rate,
							TripChargeId = tripCharge.TripChargeId,
							TripGUID = trip.TripGUID,
							Unit = tripCharge.Unit,
							AuthNo = tripCharge.AuthNo
						});
					}
				}

				this.DataContext = trip;
			}

			// Only trips with a non-empty TripGUID reach SaveTrip. CancelButton_Click calls
			// RestoreTrip under the same condition.
			if (trip != null && trip.TripGUID != Guid.Empty)
			{
				this.Title = "Trip Edit - " + trip.TripCustomer.NameSummary;

				trip.SaveTrip();
            }

            // it's not possible to change the rdo buttons in xaml because is causes them to use the same group
            // causing the first one defined to get checked/unchecked - because of that we'll do it right here.
            if (trip.TheTripType != RunEventEnum.TripType.Appointment)
			{
				rdoReturn.IsChecked = true;
				checkBoxIsWillCall.IsChecked = trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall;
				timePickerPickupTimeNoSooner.IsEnabled = (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall) ? false : true;
			}
			else
				rdoAppointment.IsChecked = true;

			// Asks the server whether an existing trip for today or later is already scheduled.
			// The reply arrives later in Client_IsTripScheduledCompleted, which may then lock the
			// time pickers.
			if (trip.ServiceDate >= DateTime.Today && trip.TripGUID != Guid.Empty)
			{
				Service1Client client = ((App)Application.Current).GetSVServiceClient();
				client.IsTripScheduledCompleted += new EventHandler<IsTripScheduledCompletedEventArgs>(Client_IsTripScheduledCompleted);
				client.IsTripScheduledAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, trip.TripGUID);
			}

			SchTrip curTrip = (SchTrip)this.DataContext;

			// Pickup events keep ReqTime in step with NoSoonerThan through
			// PickupEvent_PropertyChanged. The location handlers are attached only when the event
			// and its location exist.
			curTrip.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Trip_PropertyChanged);
            curTrip.PickupEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PickupEvent_PropertyChanged);
            if (curTrip.PickupEvent != null && curTrip.PickupEvent.EventLocation != null)
                curTrip.PickupEvent.EventLocation.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PickupEventLocation_PropertyChanged);
            if (curTrip.DropoffEvent != null && curTrip.DropoffEvent.EventLocation != null)
                curTrip.DropoffEvent.EventLocation.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DropoffEventLocation_PropertyChanged);

            this.SetTripOtherDropdown(trip);

            if (trip.TheTripType == RunEventEnum.TripType.Appointment)
			{
                this.checkBoxIsWillCall.Visibility = Visibility.Collapsed;
			}
			else
			{
                this.checkBoxIsWillCall.Visibility = Visibility.Visible;
                this.checkBoxIsWillCall.IsChecked = (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall);
                this.timePickerPickupTimeNoSooner.IsEnabled = (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall) ? false : true;
			}

			// The snapshot is taken last, after all the setup above has written to the trip. Later
			// edits made in the dialog are then measured against the state shown when it opened.
			oldPickupTime = trip.PickupEvent.NoSoonerThan;
			oldAppointmentTime = trip.DropoffEvent.NoLaterThan;
			oldPickupPhone = trip.PickupEvent.Phone;
			oldPickupComment = trip.PickupEvent.Comment;
			oldDropoffPhone = trip.DropoffEvent.Phone;
			oldDropoffComment = trip.DropoffEvent.Comment;
			oldWillCallStatus = trip.WillCallStat;
            oldOther = trip.Other;
            oldOther1 = trip.Other1;
            oldOtherMulti = trip.OtherMulti;
            oldCaller = trip.Caller;
        }

		private void DropoffEventLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
		}

		private void PickupEventLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Mirrors every change of the pickup NoSoonerThan into ReqTime, including changes made by
		/// the will-call handlers and by binding.
		/// </summary>
		void PickupEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "NoSoonerThan")
			{
				SchTrip trip = (SchTrip)this.DataContext;
				trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan;
			}
		}

		void Trip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if ((e.PropertyName == "EstimatedDistance" && SchTrip.DistCalcMode == SchTrip.DistanceCalculationMode.Estimated) ||
				(e.PropertyName == "RoutedDistance" && SchTrip.DistCalcMode == SchTrip.DistanceCalculationMode.Routed))
			{
				SchTrip trip = (SchTrip)this.DataContext;
			}
		}

		/// <summary>
		/// If the service call fails or is cancelled, the controls keep their current state. A true
		/// result, meaning the trip is scheduled, disables both time pickers.
		/// </summary>
		void Client_IsTripScheduledCompleted(object sender, IsTripScheduledCompletedEventArgs e)
		{
			if (e.Error != null || e.Cancelled)
				return;
			SetControlsEnabled(!e.Result);
		}

		void SetControlsEnabled(bool bEnabled)
		{
			// The will-call rule runs last and can only further disable the pickup picker when a
			// trip is bound. The dropoff picker follows the scheduled flag alone.
			this.timePickerPickupTimeNoSooner.IsEnabled = this.timePickerDropoffTimeNoLater.IsEnabled = bEnabled;
			SchTrip trip = (SchTrip)this.DataContext;
			if (trip != null)
			{
				this.timePickerPickupTimeNoSooner.IsEnabled = bEnabled && trip.WillCallStat != SchTrip.WillCallStatus.IsWillCall;
			}
		}

		/// <summary>
		/// Selects the combo item whose Value and category match the trip's Other and Other1. If
		/// nothing matches, FirstOrDefault gives null, which clears the selection. OtherMulti is
		/// stored as values joined by "|". Each piece after the split becomes both key and value in
		/// SelectedItems, which is the reverse of GetSelectedComboBoxMultiSelectItems.
		/// </summary>
		private void SetTripOtherDropdown(SchTrip curTrip)
		{
			this.cboTripOther.SelectedItem = ((App)Application.Current).TripOtherList.Where(x => x.Value == curTrip.Other && x.Category == 0).FirstOrDefault();
			this.cboTripOther1.SelectedItem = ((App)Application.Current).TripOtherList.Where(x => x.Value == curTrip.Other1 && x.Category == 1).FirstOrDefault();

			MultiSelectComboBoxModel multiSelectComboBoxModel = new MultiSelectComboBoxModel();
			this.multiOther.ItemsSource = multiSelectComboBoxModel.Items;

			if (!String.IsNullOrEmpty(curTrip.OtherMulti))
			{
				string[] separators = { "|" };
				string[] strSelectedValues = curTrip.OtherMulti.Split(separators, StringSplitOptions.None);

				// load the selected values
				if (strSelectedValues.Count() > 0)
				{
					this.multiOther.SelectedItems = new Dictionary<string, object>();

					for (int i = 0; i < strSelectedValues.Count(); i++)
					{
						this.multiOther.SelectedItems.Add(strSelectedValues[i], strSelectedValues[i]);
					}
				}

				multiOther.Refresh();
			}
		}

        /// <summary>
        /// TintWindows here is paired with UntintWindows in Window_Closed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Marking a trip as will-call sets its pickup time and ReqTime to the service date at
        /// 23:59 and locks the pickup picker. The picker text is set by hand so it shows that time.
        /// </summary>
        private void checkBoxIsWillCall_Checked(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
            trip.WillCallStat = SchTrip.WillCallStatus.IsWillCall;

            trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, 23, 59, 0);
            this.timePickerPickupTimeNoSooner.IsEnabled = false;
			this.timePickerPickupTimeNoSooner.Text = trip.PickupEvent.NoSoonerThan.Value.ToShortTimeString();
        }

		/// <summary>
		/// The result depends on the will-call state captured at load, not on the current one. A
		/// trip that was will-call on opening becomes WasWillCall with pickup at 23:58 on the
		/// service date. A trip that was already WasWillCall, or was not will-call, gets its
		/// original status and its loaded pickup time back. The picker text is updated only when
		/// that time exists.
		/// </summary>
		private void checkBoxIsWillCall_Unchecked(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
			if (this.oldWillCallStatus == SchTrip.WillCallStatus.IsWillCall)
			{
				trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;

				trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = new DateTime(trip.ServiceDate.Year, trip.ServiceDate.Month, trip.ServiceDate.Day, 23, 58, 0);
				this.timePickerPickupTimeNoSooner.Text = trip.PickupEvent.NoSoonerThan.Value.ToShortTimeString();
			}
			else if (this.oldWillCallStatus == SchTrip.WillCallStatus.WasWillCall)
			{
				// a former will call stays a former will call; restore the original pickup time
				trip.WillCallStat = SchTrip.WillCallStatus.WasWillCall;
				trip.PickupEvent.NoSoonerThan = this.oldPickupTime;
				if (this.oldPickupTime.HasValue)
					this.timePickerPickupTimeNoSooner.Text = this.oldPickupTime.Value.ToShortTimeString();
			}
			else
			{
				//if it was just NOT WC, then make it NOT WC.
				trip.WillCallStat = SchTrip.WillCallStatus.IsNotWillCall;
				trip.PickupEvent.NoSoonerThan = this.oldPickupTime;
				if (this.oldPickupTime.HasValue)
					this.timePickerPickupTimeNoSooner.Text = this.oldPickupTime.Value.ToShortTimeString();
			}

			this.timePickerPickupTimeNoSooner.IsEnabled = true;
		}

		/// <summary>
		/// The appointment defaults apply only when no appointment time is set yet. "Return" is
		/// replaced with "Appt." in both event names. If the pickup has latitude 0 and the dropoff
		/// is at the customer's own address, that address moves to the pickup and the dropoff is
		/// cleared. The appointment time then defaults to one hour after pickup, so a 9:00 pickup
		/// gives a 10:00 appointment.
		/// </summary>
		private void rdoAppointment_Checked(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
			trip.TheTripType = RunEventEnum.TripType.Appointment;

            if (!trip.DropoffEvent.NoLaterThan.HasValue)
			{
				try
				{
					trip.PickupEvent.EventName = trip.PickupEvent.EventName.Replace("Return", "Appt.");
					trip.DropoffEvent.EventName = trip.DropoffEvent.EventName.Replace("Return", "Appt.");

					//single lat/lon for the whole trip
					if (trip.PickupEvent.EventLocation.Latitude == 0 && trip.DropoffEvent.EventLocation.AddressSummary == trip.TripCustomer.AddressSummary)
					{
						trip.PickupEvent.EventLocation.Address = trip.DropoffEvent.EventLocation.Address;
						trip.PickupEvent.EventLocation.Latitude = trip.DropoffEvent.EventLocation.Latitude;
						trip.PickupEvent.EventLocation.Longitude = trip.DropoffEvent.EventLocation.Longitude;
						trip.PickupEvent.EventLocation.Address1 = trip.DropoffEvent.EventLocation.Address1;
						trip.PickupEvent.EventLocation.City = trip.DropoffEvent.EventLocation.City;
						trip.PickupEvent.EventLocation.State = trip.DropoffEvent.EventLocation.State;
						trip.PickupEvent.EventLocation.Zip = trip.DropoffEvent.EventLocation.Zip;

						trip.DropoffEvent.EventLocation.Address = string.Empty;
						trip.DropoffEvent.EventLocation.Latitude = 0;
						trip.DropoffEvent.EventLocation.Longitude = 0;
						trip.DropoffEvent.EventLocation.Address1 = String.Empty;
						trip.DropoffEvent.EventLocation.City = String.Empty;
						trip.DropoffEvent.EventLocation.State = String.Empty;
						trip.DropoffEvent.EventLocation.Zip = String.Empty;
					}

					// A null pickup time makes .Value throw here. The empty catch then leaves the
					// appointment time null, while the renaming and any address move above stay in
					// place.
					trip.DropoffEvent.NoLaterThan = trip.PickupEvent.NoSoonerThan.Value.AddHours(1);
				}
				catch
				{
				}
			}

			this.DataContext = trip;

			UpdateVisibility();
		}

		/// <summary>
		/// Switching to a return trip always clears all three dropoff times and renames "Appt." to
		/// "Return" in both event names. If the dropoff has latitude 0 and the pickup is at the
		/// customer's own address, the address moves from the pickup to the dropoff and the pickup
		/// location is cleared.
		/// </summary>
		private void rdoReturn_Checked(object sender, RoutedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;

			trip.TheTripType = RunEventEnum.TripType.Return;

			if (trip == null) return;

			trip.DropoffEvent.NoLaterThan = trip.DropoffEvent.ReqTime = trip.DropoffEvent.NoSoonerThan = null;

			trip.PickupEvent.EventName = trip.PickupEvent.EventName.Replace("Appt.", "Return");
			trip.DropoffEvent.EventName = trip.DropoffEvent.EventName.Replace("Appt.", "Return");

			//single lat/lon for the whole trip
			if (trip.DropoffEvent.EventLocation.Latitude == 0 && trip.PickupEvent.EventLocation.AddressSummary == trip.TripCustomer.AddressSummary)
			{
				trip.DropoffEvent.EventLocation.Address = trip.PickupEvent.EventLocation.Address;
				trip.DropoffEvent.EventLocation.Latitude = trip.PickupEvent.EventLocation.Latitude;
				trip.DropoffEvent.EventLocation.Longitude = trip.PickupEvent.EventLocation.Longitude;
				trip.DropoffEvent.EventLocation.Address1 = trip.PickupEvent.EventLocation.Address1;
				trip.DropoffEvent.EventLocation.City = trip.PickupEvent.EventLocation.City;
				trip.DropoffEvent.EventLocation.State = trip.PickupEvent.EventLocation.State;
				trip.DropoffEvent.EventLocation.Zip = trip.PickupEvent.EventLocation.Zip;

				trip.PickupEvent.EventLocation.Address = string.Empty;
				trip.PickupEvent.EventLocation.Latitude = 0;
				trip.PickupEvent.EventLocation.Longitude = 0;
				trip.PickupEvent.EventLocation.Address1 = String.Empty;
				trip.PickupEvent.EventLocation.City = String.Empty;
				trip.PickupEvent.EventLocation.State = String.Empty;
				trip.PickupEvent.EventLocation.Zip = String.Empty;
			}

			UpdateVisibility();

			this.DataContext = trip;
		}

		/// <summary>
		/// Brings the radio buttons, the will-call box and the appointment-time controls into line
		/// with TheTripType. For return trips the pickup picker is only disabled here, when
		/// will-call is checked, and never re-enabled. The empty catch means a null DataContext or
		/// an indeterminate check box leaves the controls partly updated.
		/// </summary>
		private void UpdateVisibility()
		{
			try
			{
				if (((SchTrip)this.DataContext).TheTripType == RunEventEnum.TripType.Appointment)
				{
					rdoAppointment.IsChecked = true;
					rdoReturn.IsChecked = false;

					this.checkBoxIsWillCall.Visibility = Visibility.Collapsed;

					this.tbAppointmentTime.Visibility =
					this.timePickerDropoffTimeNoLater.Visibility = Visibility.Visible;
					this.timePickerPickupTimeNoSooner.IsEnabled = true;
				}
				else
				{
					rdoAppointment.IsChecked = false;
					rdoReturn.IsChecked = true;

                    this.checkBoxIsWillCall.Visibility = Visibility.Visible;

					this.tbAppointmentTime.Visibility =
					this.timePickerDropoffTimeNoLater.Visibility = Visibility.Collapsed;

					if (this.checkBoxIsWillCall.IsChecked.Value)
					{
						this.timePickerPickupTimeNoSooner.IsEnabled = false;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// A null selection is ignored, so clearing the combo keeps the trip's current Other1
		/// value. cboTripOther_SelectionChanged below does the same for Other.
		/// </summary>
		private void cboTripOther1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
			TripOther selectedTripOther = (TripOther)cboTripOther1.SelectedItem;

			if (selectedTripOther != null && trip != null)
			{
				trip.Other1 = selectedTripOther.Value;
			}
		}

		private void cboTripOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SchTrip trip = (SchTrip)this.DataContext;
			TripOther selectedTripOther = (TripOther)cboTripOther.SelectedItem;

			if (selectedTripOther != null && trip != null)
			{
				trip.Other = selectedTripOther.Value;
			}
		}

		/// <summary>
		/// Existing trips are restored before closing. A copied trip (empty GUID) has nothing to
		/// restore. Setting DialogResult to false closes the window without validation.
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			SchTrip curTrip = (SchTrip)this.DataContext;
			if (curTrip.TripGUID != Guid.Empty)
				curTrip.RestoreTrip();

			this.DialogResult = false;
		}

		/// <summary>
		/// OtherMulti is written before DialogResult is set, so Closing's change check sees the new
		/// value. If validation then cancels the close, the value stays on the trip.
		/// </summary>
		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			SchTrip curTrip = (SchTrip)this.DataContext;

			curTrip.OtherMulti = GetSelectedComboBoxMultiSelectItems();

			this.DataContext = curTrip;

			this.DialogResult = true;
		}

		/// <summary>
		/// Joins the Value of each selected item with "|". For example, "A" and "B" build "A|B|",
		/// which the final TrimEnd turns into "A|B". With no selection, or a null SelectedItems,
		/// the result is an empty string.
		/// </summary>
		private string GetSelectedComboBoxMultiSelectItems()
		{
			string strSelectedItems = String.Empty;

			// include the selected values into the string returned
			if (this.multiOther.SelectedItems != null)
			{
				foreach (KeyValuePair<string, object> itemkey in this.multiOther.SelectedItems)
				{
					strSelectedItems = String.Format("{0}{1}|", strSelectedItems, itemkey.Value);
				}
			}

			// trim the last | ... shouldn't effect if there are no values selected
			return strSelectedItems.TrimEnd('|');
		}
	}
}
