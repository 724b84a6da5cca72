/*
 * Creates and updates recurring calendar trips on a remote service through chains of asynchronous
 * calls, and reports progress by setting StatusMessage and raising OnStatusChange.
 * AddNewCalenderTrips and UpdateCalendarTrip expand a trip into one work item per day in
 * _procTripList. AddTopCalendarTrip or UpdateTopCalendarTrip then sends one item at a time, and
 * each completion handler starts the next. UpdateCalendarTripNew compares an original and an
 * updated trip into parallel field and value lists. It may ask the user whether to unschedule
 * future trips, updates the master trip, and then pushes the changed fields to future calendar
 * trips. Every entry point overwrites the shared fields, so overlapping operations on one instance
 * would mix their state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using SVModel;
using CymeVel.Model;
using CymeVel.PopupWindows;

namespace CymeVel.Tools {
	public class CalendarTripTool {
		/// <summary>
		/// Queue of per-day work items, taken from the front; each item is removed before its
		/// request is sent, so after a failure the unsent items stay in the list.
		/// </summary>
		private List<ProcTrip> _procTripList;
		/// <summary>
		/// Kept in step with _values: the value at index i belongs to the field named at index i,
		/// and UpdateTopField removes both at index 0 together.
		/// </summary>
		private List<string> _fields= new List<string>();
		private List<string> _values= new List<string>();
		/// <summary>
		/// Customer id sent with every per-day update; only UpdateCalendarTrip sets it, and the add
		/// path does not use it.
		/// </summary>
		private int _updateCustomerId;
		/// <summary>
		/// Copied from the original trip's TripGUID; it names the calendar trip whose future copies
		/// receive the field changes.
		/// </summary>
		private Guid _calendarTripGUID;

		// parameters for the calendar update
		private NSchTrip _schTrip;
		/// <summary>
		/// The charge trip supplies the service date sent with the master update; a service year of
		/// 1900 also selects the dialog title "Master Calendar Trip".
		/// </summary>
		private SchTrip _chargeTrip;
		/// <summary>
		/// The original and updated trips are only compared, except that their null charge
		/// collections are replaced with empty ones.
		/// </summary>
		private SchTrip _originalTrip;
		private SchTrip _updatedTrip;
		private Customer _cust;
		/// <summary>
		/// Starts as false; only UnschQuestionPopup_Closed changes it, and its value is passed to
		/// the future-trip field update.
		/// </summary>
		private bool _unschScheduled = false;
		/// <summary>
		/// Handlers read the sender's StatusMessage; the event is raised for progress, completion
		/// and errors alike.
		/// </summary>
		public delegate void StatusChange(object sender);
		public event StatusChange OnStatusChange;
		public String StatusMessage { get; set; }
		/// <summary>
		/// First day considered by AddNewCalenderTrips; if it falls after the last allowed day, no
		/// trips are added.
		/// </summary>
		public DateTime NewCalendarTripFromDate { get; set; }

		public CalendarTripTool() {
		}

		/// <summary>
		/// The day limit defaults to 30 and is replaced only when the "CalendarCreateDaysInAdvance"
		/// setting exists and parses as an integer. The last day is the client's today plus that
		/// limit, so a setting of 7 stops at the same weekday next week. An empty trip list reports
		/// completion at once.
		/// </summary>
		public void AddNewCalenderTrips(List<NSchTrip> tripList) {
			int numDays = 30;
			var setting = ((App) Application.Current).Settings.Where(x => x.Type == "CalendarCreateDaysInAdvance").FirstOrDefault();
			if (setting != null) {
				int result = 0;
				if (int.TryParse(setting.Value, out result)) {
					numDays = result;
				}
			}
			_procTripList = new List<ProcTrip>();
			foreach (var trip in tripList) {
				DateTime lastDate = UtilTool.NowForClient().Date.AddDays(numDays);
				for (DateTime forDate = NewCalendarTripFromDate; forDate <= lastDate; forDate = forDate.AddDays(1)) {	// create a trip for each matching day within the configured number of days
					// DayOfWeek runs from Sunday = 0 to Saturday = 6, so each template needs at
					// least seven characters. For example, "0111110" selects Monday through
					// Friday.
					if (trip.DOWTemplate[(int)forDate.DayOfWeek] == '1') {
						_procTripList.Add(new ProcTrip {TripGUID = trip.TripGUID, ForDate = forDate});
					}
				}
			}
			// Starts the one-at-a-time chain; the method returns before any trip has been added.
			AddTopCalendarTrip();
		}

		/// <summary>
		/// One unit of work: the trip to copy and the day to add or update it for.
		/// </summary>
		protected class ProcTrip {
			public Guid TripGUID { get; set; }
			public DateTime ForDate { get; set; }
			public ProcTrip() {
			}
		}




		/// <summary>
		/// Returns false when no compared field differs, after reporting completion. Returns true
		/// once the asynchronous chain has started; the outcome arrives later through
		/// OnStatusChange.
		/// </summary>
		public bool UpdateCalendarTripNew(SchTrip chargeTrip, NSchTrip schTrip, Customer cust, SchTrip originalTrip, SchTrip updatedTrip) {
			_schTrip = schTrip;
			_chargeTrip = chargeTrip;
			_originalTrip = originalTrip;
			_updatedTrip = updatedTrip;
			_cust = cust;
			return UpdateCalendarTripBulk();
		}

		/// <summary>
		/// Runs after the master trip update. On error the future trips are left untouched.
		/// Otherwise every changed field is sent in one call, together with the unschedule choice.
		/// </summary>
		private void Client_UpdateSchTrip2Completed(object sender, UpdateSchTrip2CompletedEventArgs e) {
			if (e.Error != null) {
				StatusMessage = e.Error.Message;
				if (OnStatusChange != null) {
					OnStatusChange(this);
				}
				return;
			}
			// The status text listing each changed field is built only when someone is listening.
			if (OnStatusChange != null) {
				StatusMessage = "Updating calendar trips...";
				foreach (var field in _fields) {
					StatusMessage += "\r\n" + field;
				}
				OnStatusChange(this);
			}
			var client = ((App)Application.Current).GetSVServiceClient();
			client.UpdateFieldsForFutureCalendarTripsCompleted += UpdateAllFieldsProxy_UpdateFieldsForFutureCalendarTripsCompleted;
			client.UpdateFieldsForFutureCalendarTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _calendarTripGUID, _fields.ToObservableCollection(), _values.ToObservableCollection(), _unschScheduled, ((App)Application.Current).User.Email + " [CU Bulk]");
		}

		/// <summary>
		/// Both lists are cleared first so that no pair from an earlier call is sent again. Each
		/// differing property adds one field name and its new value. Changes to passenger counts,
		/// times, space type or coordinates also set purgeUnscheduled. For example, if only the
		/// pickup phone changed, the lists hold just "PickupPhone" and the master update is sent
		/// directly.
		/// </summary>
		private bool UpdateCalendarTripBulk() {
			// Space counts are turned into strings so the two trips can be compared by value.
			String origPassenger = UtilTool.CreateAddlPassengerString(_originalTrip.SpaceCountList);
			String newPassenger = UtilTool.CreateAddlPassengerString(_updatedTrip.SpaceCountList);
			_calendarTripGUID = _originalTrip.TripGUID;
			_fields.Clear();
			_values.Clear();
			Boolean purgeUnscheduled = false;
			// FromDate and ToDate are read through .Value, so all four dates must be non-null. A
			// change to the days or the date range sends the placeholder "NA"; the field name
			// carries the meaning.
			if (_originalTrip.DOWTemplate != _updatedTrip.DOWTemplate || _originalTrip.FromDate.Value.Date != _updatedTrip.FromDate.Value.Date || _originalTrip.ToDate.Value.Date != _updatedTrip.ToDate.Value.Date) {
				_fields.Add("TripCalendar");
				_values.Add("NA");
			}
			if (origPassenger != newPassenger) {
				_fields.Add("TripSpaceTypeCount");
				_values.Add(newPassenger);
				purgeUnscheduled = true;
			}
			if (_originalTrip.PickupEvent.EventName != _updatedTrip.PickupEvent.EventName) {
				_fields.Add("PickupName");
				_values.Add(_updatedTrip.PickupEvent.EventName);
			}
			if (_originalTrip.DropoffEvent.EventName != _updatedTrip.DropoffEvent.EventName) {
				_fields.Add("DropoffName");
				_values.Add(_updatedTrip.DropoffEvent.EventName);
			}
			if (_originalTrip.PickupEvent.Comment != _updatedTrip.PickupEvent.Comment) {
				_fields.Add("PickupComment");
				_values.Add(_updatedTrip.PickupEvent.Comment);
			}
			if (_originalTrip.DropoffEvent.Comment != _updatedTrip.DropoffEvent.Comment) {
				_fields.Add("DropoffComment");
				_values.Add(_updatedTrip.DropoffEvent.Comment);
			}
			if (_updatedTrip.DropoffEvent.NoLaterThan != null && (_originalTrip.DropoffEvent.NoLaterThan != _updatedTrip.DropoffEvent.NoLaterThan)) {
				_fields.Add("DropoffApptTime");
				// Only the time of day of NoLaterThan is kept, on the updated trip's service date.
				// For example, a service day D with 14:30:00 becomes D at 14:30:00, formatted in
				// the current culture.
				DateTime dropoffAppt = new DateTime(_updatedTrip.ServiceDate.Year, _updatedTrip.ServiceDate.Month, _updatedTrip.ServiceDate.Day, _updatedTrip.DropoffEvent.NoLaterThan.Value.Hour, _updatedTrip.DropoffEvent.NoLaterThan.Value.Minute, _updatedTrip.DropoffEvent.NoLaterThan.Value.Second);
				_values.Add(dropoffAppt.ToString());
				purgeUnscheduled = true;
			}
			// A removed appointment time is sent as an empty string and still sets
			// purgeUnscheduled.
			if (_updatedTrip.DropoffEvent.NoLaterThan == null && _originalTrip.DropoffEvent.NoLaterThan != null) {
				_fields.Add("DropoffApptTime");
				_values.Add(String.Empty);
				purgeUnscheduled = true;
			}
			if (_updatedTrip.PickupEvent.ReqTime != null && (_originalTrip.PickupEvent.ReqTime != _updatedTrip.PickupEvent.ReqTime)) {
				_fields.Add("PickupReqTime");
				// Unlike the appointment time, the full request time value is sent as it stands,
				// without combining it with the service date.
				_values.Add(_updatedTrip.PickupEvent.ReqTime.Value.ToString());
				purgeUnscheduled = true;
			}
			// A removed pickup time is sent as an empty string, as for the appointment time above.
			if (_updatedTrip.PickupEvent.ReqTime == null && _originalTrip.PickupEvent.ReqTime != null) {
				_fields.Add("PickupReqTime");
				_values.Add(String.Empty);
				purgeUnscheduled = true;
			}
			if (_originalTrip.Other != _updatedTrip.Other) {
				_fields.Add("TripOther");
				_values.Add(_updatedTrip.Other);
			}
			if (_originalTrip.Other1 != _updatedTrip.Other1) {
				_fields.Add("TripOther1");
				_values.Add(_updatedTrip.Other1);
			}
			if (_originalTrip.OtherMulti != _updatedTrip.OtherMulti) {
				_fields.Add("TripOtherMulti");
				_values.Add(_updatedTrip.OtherMulti);
			}
			if (_originalTrip.Caller != _updatedTrip.Caller) {
				_fields.Add("TripCaller");
				_values.Add(_updatedTrip.Caller);
			}
			if (_originalTrip.AuthorizationNumber != _updatedTrip.AuthorizationNumber) {
				_fields.Add("TripAuthorizationNumber");
				_values.Add(_updatedTrip.AuthorizationNumber);
			}
			if (_originalTrip.PickupEvent.SpaceType != _updatedTrip.PickupEvent.SpaceType) {
				_fields.Add("TripSpaceType");
				_values.Add(_updatedTrip.PickupEvent.SpaceType);
				purgeUnscheduled = true;
			}
			if (_originalTrip.PickupEvent.Phone != _updatedTrip.PickupEvent.Phone) {
				_fields.Add("PickupPhone");
				_values.Add(_updatedTrip.PickupEvent.Phone);
			}
			if (_originalTrip.DropoffEvent.Phone != _updatedTrip.DropoffEvent.Phone) {
				_fields.Add("DropoffPhone");
				_values.Add(_updatedTrip.DropoffEvent.Phone);
			}
			if (_originalTrip.PickupEvent.EventLocation.LocationName != _updatedTrip.PickupEvent.EventLocation.LocationName) {
				_fields.Add("PickupLocationName");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.LocationName);
			}
			if (_originalTrip.DropoffEvent.EventLocation.LocationName != _updatedTrip.DropoffEvent.EventLocation.LocationName) {
				_fields.Add("DropoffLocationName");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.LocationName);
			}
			if (_originalTrip.PickupEvent.EventLocation.Address != _updatedTrip.PickupEvent.EventLocation.Address) {
				_fields.Add("PickupAddress");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.Address);
			}
			if (_originalTrip.DropoffEvent.EventLocation.Address != _updatedTrip.DropoffEvent.EventLocation.Address) {
				_fields.Add("DropoffAddress");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.Address);
			}
			if (_originalTrip.PickupEvent.EventLocation.Address1 != _updatedTrip.PickupEvent.EventLocation.Address1) {
				_fields.Add("PickupAddress1");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.Address1);
			}
			if (_originalTrip.DropoffEvent.EventLocation.Address1 != _updatedTrip.DropoffEvent.EventLocation.Address1) {
				_fields.Add("DropoffAddress1");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.Address1);
			}
			if (_originalTrip.PickupEvent.EventLocation.City != _updatedTrip.PickupEvent.EventLocation.City) {
				_fields.Add("PickupCity");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.City);
			}
			if (_originalTrip.DropoffEvent.EventLocation.City != _updatedTrip.DropoffEvent.EventLocation.City) {
				_fields.Add("DropoffCity");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.City);
			}
			if (_originalTrip.PickupEvent.EventLocation.State != _updatedTrip.PickupEvent.EventLocation.State) {
				_fields.Add("PickupState");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.State);
			}
			if (_originalTrip.DropoffEvent.EventLocation.State != _updatedTrip.DropoffEvent.EventLocation.State) {
				_fields.Add("DropoffState");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.State);
			}
			if (_originalTrip.PickupEvent.EventLocation.Zip != _updatedTrip.PickupEvent.EventLocation.Zip) {
				_fields.Add("PickupZip");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.Zip);
			}
			if (_originalTrip.DropoffEvent.EventLocation.Zip != _updatedTrip.DropoffEvent.EventLocation.Zip) {
				_fields.Add("DropoffZip");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.Zip);
			}
			if (_originalTrip.PickupEvent.EventLocation.Latitude != _updatedTrip.PickupEvent.EventLocation.Latitude) {
				_fields.Add("PickupLatitude");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.Latitude.ToString());
				purgeUnscheduled = true;
			}
			if (_originalTrip.DropoffEvent.EventLocation.Latitude != _updatedTrip.DropoffEvent.EventLocation.Latitude) {
				_fields.Add("DropoffLatitude");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.Latitude.ToString());
				purgeUnscheduled = true;
			}
			if (_originalTrip.PickupEvent.EventLocation.Longitude != _updatedTrip.PickupEvent.EventLocation.Longitude) {
				_fields.Add("PickupLongitude");
				_values.Add(_updatedTrip.PickupEvent.EventLocation.Longitude.ToString());
				purgeUnscheduled = true;
			}
			if (_originalTrip.DropoffEvent.EventLocation.Longitude != _updatedTrip.DropoffEvent.EventLocation.Longitude) {
				_fields.Add("DropoffLongitude");
				_values.Add(_updatedTrip.DropoffEvent.EventLocation.Longitude.ToString());
				purgeUnscheduled = true;
			}
			if (_originalTrip.FundingSource.FundingSourceId != _updatedTrip.FundingSource.FundingSourceId) {
				_fields.Add("TripFundingSourceId");
				_values.Add(_updatedTrip.FundingSource.FundingSourceId.ToString());
			}
			if (_originalTrip.PayeeFundingSourceId != _updatedTrip.PayeeFundingSourceId) {
				_fields.Add("TripPayeeFundingSourceId");
				// A payee funding source that has been removed is sent as an empty string.
				_values.Add(_updatedTrip.PayeeFundingSourceId == null ? "" : _updatedTrip.PayeeFundingSourceId.Value.ToString());
			}
			if (_originalTrip.IsWillCall != _updatedTrip.IsWillCall) {
				_fields.Add("TripIsWillCall");
				_values.Add(_updatedTrip.IsWillCall.ToString());
			}
			// Null charge collections become empty ones so ChargesDifferent can count them; this
			// changes the trip objects the caller passed in.
			if (_originalTrip.TripCharges == null) _originalTrip.TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();
			if (_updatedTrip.TripCharges == null) _updatedTrip.TripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();
			if (_originalTrip.PayeeTripCharges == null) _originalTrip.PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();
			if (_updatedTrip.PayeeTripCharges == null) _updatedTrip.PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<TripCharge>();
			if (ChargesDifferent(_originalTrip.TripCharges, _updatedTrip.TripCharges)) {
				_fields.Add("TripCharges");
				// For a charge change, the value sent is the funding source id rather than the
				// charges themselves.
				_values.Add(_updatedTrip.FundingSource.FundingSourceId.ToString());
			}
			if (ChargesDifferent(_originalTrip.PayeeTripCharges, _updatedTrip.PayeeTripCharges)) {
				_fields.Add("TripPayeeCharges");
				// A null PayeeFundingSourceId becomes an empty string here through nullable
				// ToString.
				_values.Add(_updatedTrip.PayeeFundingSourceId.ToString());
			}
			if (_updatedTrip.RoutedDistance != _originalTrip.RoutedDistance) {
				_fields.Add("TripDistance");
				_values.Add(_updatedTrip.RoutedDistance.ToString());
			}
			// Nothing changed, so no request is sent and the caller gets false.
			if (_fields.Count <= 0) {
				if (OnStatusChange != null) {
					StatusMessage = "Updating Calendar Trips completed!";
					OnStatusChange(this);
				}
				return false;
			}
			// A scheduling-relevant change first asks the report service how many future trips
			// under the pickup's RecurringParentId are already scheduled.
			if (purgeUnscheduled) {
				var reportProxy = ((App)Application.Current).GetReportServiceClient();
				reportProxy.HowManyFutureCalendarTripsScheduledCompleted += AreScheduleFutureTripsProxy_HowManyFutureCalendarTripsScheduledCompleted;
				reportProxy.HowManyFutureCalendarTripsScheduledAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _schTrip.PickupEvent.RecurringParentId);
			} else {
				UpdateMasterCalendar();
			}
			// True here only means requests are in flight; errors are reported later through
			// OnStatusChange.
			return true;
		}

		/// <summary>
		/// With no scheduled future trips, no dialog is shown and the master update is sent with
		/// _unschScheduled unchanged.
		/// </summary>
		private void AreScheduleFutureTripsProxy_HowManyFutureCalendarTripsScheduledCompleted(object sender, HowManyFutureCalendarTripsScheduledCompletedEventArgs e) {
			if (e.Result > 0) {         // if there are scheduled trips and calendar origin update, ask the question since we can try to unschedule them
				UnschQuestionWindow dialog = new UnschQuestionWindow {
					DataContext = _chargeTrip, RunId = _chargeTrip.PickupEvent.RunId, TripToUpdate = _schTrip, CurCust = _cust
				};
				dialog.PopupTitle = _chargeTrip.ServiceDate.Year == 1900 ? "Master Calendar Trip" : "Scheduled Trip";
				dialog.Closed += UnschQuestionPopup_Closed;
				// The flow continues in UnschQuestionPopup_Closed, not after this call.
				dialog.ShowDialog();
				return;
			}
			UpdateMasterCalendar();
		}

		/// <summary>
		/// Sends the new trip, the customer and the charge trip's service date as a
		/// culture-dependent short date. Its completion goes to Client_UpdateSchTrip2Completed,
		/// which updates the future trips.
		/// </summary>
		private void UpdateMasterCalendar() {
			if (OnStatusChange != null) {
				StatusMessage = "Updating Master Calendar Trip...";
				OnStatusChange(this);
			}
			var proxy = ((App)Application.Current).GetSVServiceClient();
			proxy.UpdateSchTrip2Completed += Client_UpdateSchTrip2Completed;
			proxy.UpdateSchTrip2Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _chargeTrip.ServiceDate.ToShortDateString(), _schTrip, _cust, ((App)Application.Current).User.Email + " [Home]");
		}

		/// <summary>
		/// The flag defaults to true, so any answer other than the two handled here saves and
		/// unschedules. CancelSave reports a cancel and sends nothing; SaveWithoutUnsch saves
		/// without unscheduling.
		/// </summary>
		private void UnschQuestionPopup_Closed(object sender, EventArgs e) {
			var popup = (UnschQuestionWindow)sender;
			_unschScheduled = true;
			switch (popup.UserResponse) {
			case UnschQuestionWindow.UnschQuestionResponse.CancelSave:
				if (OnStatusChange != null) {
					StatusMessage = "Cancel updating Calendar Trips completed!";
					OnStatusChange(this);
				}
				return;
			case UnschQuestionWindow.UnschQuestionResponse.SaveWithoutUnsch:
				_unschScheduled = false;
				break;
			}
			UpdateMasterCalendar();
		}

		/// <summary>
		/// Last step of the bulk update path: reports either the service error or completion.
		/// </summary>
		void UpdateAllFieldsProxy_UpdateFieldsForFutureCalendarTripsCompleted(object sender, UpdateFieldsForFutureCalendarTripsCompletedEventArgs e) {
			if (OnStatusChange != null) {
				StatusMessage = e.Error != null ? e.Error.Message : "Updating Calendar Trips completed!";
				OnStatusChange(this);
			}
		}
				
		/// <summary>
		/// Matches are not paired, so each charge in the first list only needs some charge in the
		/// second list equal on every listed property. Other properties of TripCharge are ignored.
		/// </summary>
		bool ChargesDifferent(System.Collections.ObjectModel.ObservableCollection<TripCharge> tripCharges1, System.Collections.ObjectModel.ObservableCollection<TripCharge> tripCharges2) {
			if (tripCharges2.Count != tripCharges1.Count) return true;	// same number? if so drop down and look for changes
			foreach (TripCharge tc in tripCharges1) {			// loop through first collection
				if (tripCharges2.Where(x => x.BillingItemId == tc.BillingItemId && tc.FundingSourceId == x.FundingSourceId && x.Qty == tc.Qty && x.Rate == tc.Rate && tc.ProcedureCode == x.ProcedureCode && x.Modifier == tc.Modifier && x.Modifier1 == tc.Modifier1 && x.ExtAmount == tc.ExtAmount && x.AuthNo == tc.AuthNo).Count() == 0) {
					return true;	// if one isn't found return true
				}
			}
			return false;		// certainly all of the charges in tripCharges1 were matched
		}

		/// <summary>
		/// Sends only the first pending field, always asking for unscheduling. Its completion
		/// handler removes that pair and calls this method again, so the fields go out one request
		/// at a time until both lists are empty.
		/// </summary>
		private void UpdateTopField() {
			if (_fields.Count == 0) {
				if (OnStatusChange != null) {
					StatusMessage = "Updating Calendar Trips Completed!";
					OnStatusChange(this);
				}
				return;
			}
			List<String> fields = new List<string>();
			List<String> values = new List<string>();
			fields.Add(_fields[0]);
			values.Add(_values[0]);
			if (OnStatusChange != null) {
				StatusMessage = "Updating calendar trips...\r\n" + fields[0];
				OnStatusChange(this);
			}
			var proxy = ((App)Application.Current).GetSVServiceClient();
			proxy.UpdateFieldsForFutureCalendarTripsCompleted += UpdateCalendarTripsInBulkProxy_UpdateFieldsForFutureCalendarTripsCompleted;
			proxy.UpdateFieldsForFutureCalendarTripsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _calendarTripGUID, fields.ToObservableCollection(), values.ToObservableCollection(), true, ((App)Application.Current).User.Email + " [CU Bulk]");
		}

		/// <summary>
		/// The pair just sent is removed whether or not the call reported an error, and the next
		/// field follows.
		/// </summary>
		private void UpdateCalendarTripsInBulkProxy_UpdateFieldsForFutureCalendarTripsCompleted(object sender, UpdateFieldsForFutureCalendarTripsCompletedEventArgs e) {
			_fields.RemoveAt(0);
			_values.RemoveAt(0);
			UpdateTopField();
		}

		/// <summary>
		/// Each day is a midnight value compared with toDate, so toDate's own day is always
		/// included. For example, a toDate three days ahead gives three items. A toDate of today or
		/// earlier gives none, and completion is reported at once.
		/// </summary>
		public void UpdateCalendarTrip(Guid parentGUID, int customerId, DateTime toDate) {
			_updateCustomerId = customerId;
			_procTripList = new List<ProcTrip>();
			for (DateTime forDate = UtilTool.NowForClient().Date.AddDays(1); forDate <= toDate; forDate = forDate.AddDays(1)) {	// update a trip for each day from tomorrow up to the given date
					_procTripList.Add(new ProcTrip { TripGUID = parentGUID, ForDate = forDate});
			}
			UpdateTopCalendarTrip();
		}

		// This function processes the top trip in the trip list, then it recursively calls itself with the next when the 
		// UpdateCalendarTripForDate2Completed event fires and there are still trips in the list to update...
		public void UpdateTopCalendarTrip() {
			if (_procTripList == null || _procTripList.Count == 0) {
				if (OnStatusChange != null) {
					StatusMessage = "Adding Calendar Trips Completed!";
					OnStatusChange(this);
				}
				return;
			}
			// Removing the item before sending means the completion handler can simply call this
			// method again to take the next one.
			ProcTrip topTrip = _procTripList.ElementAt(0);
			_procTripList.RemoveAt(0);
			if (OnStatusChange != null) {
				StatusMessage = "Updating Calendar Trip for\r\n" + topTrip.ForDate.ToShortDateString();
				OnStatusChange(this);
			}
			var proxy = ((App)Application.Current).GetSVServiceClient();
			proxy.UpdateCalendarTripForDate2Completed += updateCalendarTripProxy_UpdateCalendarTripForDate2Completed;
			// The per-day update carries the customer id stored by UpdateCalendarTrip, unlike the
			// add call.
			proxy.UpdateCalendarTripForDate2Async(((App)Application.Current).User.SVClientId, topTrip.TripGUID, _updateCustomerId, topTrip.ForDate.ToShortDateString(), ((App)Application.Current).User.Email);
		}

		/// <summary>
		/// A false result with no exception is also treated as a failure, and the service's
		/// errorMessage is shown; the remaining days are not sent.
		/// </summary>
		void updateCalendarTripProxy_UpdateCalendarTripForDate2Completed(object sender, UpdateCalendarTripForDate2CompletedEventArgs e) {
			if (e.Error != null || !e.Result) {	// something was wrong, stop now
				StatusMessage = e.Error != null ? e.Error.Message : e.errorMessage;
				if (OnStatusChange != null) {
					OnStatusChange(this);
				}
				return;
			}
			UpdateTopCalendarTrip();
		}


		/// <summary>
		/// Same queue pattern as UpdateTopCalendarTrip, but each day is added through
		/// AddCalendarTripForDateAsync without a customer id.
		/// </summary>
		public void AddTopCalendarTrip() {
			if (_procTripList == null || _procTripList.Count == 0) {
				if (OnStatusChange != null) {
					StatusMessage = "Adding Calendar Trips Completed!";
					OnStatusChange(this);
				}
				return;
			}
			ProcTrip topTrip = _procTripList.ElementAt(0);
			_procTripList.RemoveAt(0);
			if (OnStatusChange != null) {
				StatusMessage = "Adding Calendar Trip for\r\n" + topTrip.ForDate.ToShortDateString();
				OnStatusChange(this);
			}
			var proxy = ((App)Application.Current).GetSVServiceClient();
			proxy.AddCalendarTripForDateCompleted += addCalendarTripProxy_AddCalendarTripForDateCompleted;
			proxy.AddCalendarTripForDateAsync(((App)Application.Current).User.SVClientId, topTrip.TripGUID, topTrip.ForDate.ToShortDateString(), ((App)Application.Current).User.Email);
		}

		/// <summary>
		/// Stops the chain on an exception or a false result; otherwise it moves to the next queued
		/// day.
		/// </summary>
		void addCalendarTripProxy_AddCalendarTripForDateCompleted(object sender, AddCalendarTripForDateCompletedEventArgs e) {
			if (e.Error != null || !e.Result) {	// something was wrong, stop now
				StatusMessage = e.Error != null ? e.Error.Message : e.errorMessage;
				if (OnStatusChange != null) {
					OnStatusChange(this);
				}
				return;
			}
			AddTopCalendarTrip();
		}
	}
}
