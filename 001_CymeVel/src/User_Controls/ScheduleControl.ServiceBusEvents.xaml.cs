/*
 * Keeps the schedule view's runs and trips in step with messages from the local service bus tool,
 * and each handler receives a TripMsgInfo as its sender. Every message handler queues its work on
 * the control's Dispatcher, finds the run by RunId, edits that run's events, driver, odometer and
 * position fields in place, and then refills run info through
 * SchAlgoLibHelper.PublicFillInRunInfo. A driver reorder works differently: it asks the service
 * for the whole run and swaps it in when GetRunCompleted answers. A login on a different vehicle
 * stores the run in _vehicleChangeRun and asks for the vehicle, whose reply is written back to
 * that run. Several handlers compare RunConformsToFilters before and after an update and raise
 * OnRunStatusChange when the answer flips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.User_Controls
{
	public partial class ScheduleControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// Receives the run requested by the driver-reorder handler and replaces the matching entry
		/// in _runList with a newly built SchRun. A failed call, a null result, or a run that is no
		/// longer in _runList leaves everything unchanged.
		/// </summary>
		private void GetProxy_GetRunCompleted(object sender, CymeVel.SVServiceReference.GetRunCompletedEventArgs e)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (e.Error != null || e.Result == null)
				{
					return;
				}
				// The position is looked up, not just the run, so the new run can be inserted at
				// the same place. FindIndex returns -1 when no run has this RunId, which skips the
				// whole update.
				int runIndex = this._runList.ToList<CymeVel.Model.SchRun>().FindIndex((CymeVel.Model.SchRun r) => r.RunId == e.Result.RunId);
				if (runIndex >= 0)
				{
					// The second argument is true only in the Dispatch context. The same flag is
					// passed to PublicFillInRunInfo below.
					CymeVel.Model.SchRun myNewRun = new CymeVel.Model.SchRun(e.Result, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch);
					CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(myNewRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
					myNewRun.UpdateStatus(null);
					// These are the distinct trip GUIDs of the pickup and dropoff events on the
					// new run. A trip with both its events on the run appears once.
					List<Guid> list = (from x in myNewRun.Events
					where x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup || x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff
					select x.TripGUID).Distinct<Guid>().ToList<Guid>();
					(from x in this._allTrips
					where list.Contains(x.TripGUID)
					select x).ToList<CymeVel.Model.SchTrip>().ForEach(delegate(CymeVel.Model.SchTrip x)
					{
						// Every trip in _allTrips whose GUID is in that list is repointed to the
						// new run object, so these trips no longer reference the replaced run.
						// Both of each trip's events take the new RunId.
						x.TripRun = myNewRun;
						x.PickupEvent.RunId = myNewRun.RunId;
						x.DropoffEvent.RunId = myNewRun.RunId;
					});
					// The unscheduled grid is refreshed only after the trips have been repointed,
					// so it reflects which trips now belong to the run.
					this.UpdateUnschGrid();
					// The old run's canceled and filter states are read before it is removed,
					// because the comparison below needs the values from before the swap.
					bool isCanceled = this._runList[runIndex].IsCanceled;
					bool conformedToFilters = this.RunConformsToFilters(this._runList[runIndex]);
					// Removing and then inserting at runIndex keeps the list order. For example, a
					// run at index 2 of 5 is replaced at index 2, and the count stays 5.
					this._runList.RemoveAt(runIndex);
					this._runList.Insert(runIndex, myNewRun);
					// The run combo is rebound after the swap so that it lists the new object
					// instead of the removed one.
					this.BindRunCombo();
					if (myNewRun.IsCanceled != isCanceled || this.RunConformsToFilters(myNewRun) != conformedToFilters)
					{
						// The new run is passed only when its canceled state changed and the old
						// run was canceled, that is, when the run went from canceled to not
						// canceled. For any other change, including a filter-only change or a new
						// cancellation, null is passed.
						OnRunStatusChange?.Invoke(!(myNewRun.IsCanceled == isCanceled) && isCanceled ? myNewRun : null);
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Requests the whole run from the service when a reorder message names a run that is
		/// present in _runList. The reply is applied by GetRunCompleted.
		/// </summary>
		private void _localServiceBusTool_OnDriverReorder(object sender)
		{
			// This null check runs before the work is queued. The queued lambda reads _runList
			// again at the time it runs.
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				// The sender must be a TripMsgInfo. Any other object makes this cast throw inside
				// the dispatched callback.
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				int srid = tripMsgInfo.RunId;
				if ((from x in this._runList
				where x.RunId == srid
				select x).FirstOrDefault<CymeVel.Model.SchRun>() != null)
				{
					CymeVel.SVServiceReference.Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
					// A new client is fetched per request, so handlers do not pile up on one client.
					sVServiceClient.GetRunCompleted += new EventHandler<CymeVel.SVServiceReference.GetRunCompletedEventArgs>(GetProxy_GetRunCompleted);
					// The request passes the app's WCF token, the user's SVClientId and the run
					// id. Nothing in the view changes until the completed handler runs.
					sVServiceClient.GetRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, srid);
				}
			}), new object[0]);
		}

		/// <summary>
		/// Marks the pickup event of the named service as cancel-requested by the driver. It does
		/// not refill run info or check filters.
		/// </summary>
		private void _localServiceBusTool_OnDriverRequestCancel(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				int srid = tripMsgInfo.RunId;
				CymeVel.Model.SchRun schRun = (from x in this._runList
				where x.RunId == srid
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					// Only a Pickup event with the message's ServiceId is matched. A message
					// naming a service whose pickup is not on this run does nothing.
					SchAlgoLib.Model.IRunEvent iRunEvent = (from x in schRun.Events
					where x.ServiceId == tripMsgInfo.ServiceId && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						// The event fields are written between setting and clearing
						// _ignoreEventChanges, so any code that checks this flag sees it set
						// during these writes.
						this._ignoreEventChanges = true;
						// LastModDateTime is stamped five seconds ahead of the current UTC time.
						// Every handler here that edits an event uses the same stamp.
						schRun.LastModDateTime = DateTime.UtcNow.AddSeconds(5.0);
						// The perform time and position are copied from the arrival values already
						// on the event, not taken from the message.
						iRunEvent.PerformDateTime = iRunEvent.ArriveDateTime;
						iRunEvent.PerformLat = iRunEvent.ArriveLat;
						iRunEvent.PerformLon = iRunEvent.ArriveLon;
						iRunEvent.DriverReqCancel = true;
						this._ignoreEventChanges = false;
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Records a driver login on the run: the driver names when the employee is known, plus the
		/// starting odometer, the employee id and LoggedIn status. If the message reports a
		/// different vehicle, the vehicle details are fetched and applied later.
		/// </summary>
		private void _localServiceBusTool_OnRunLogin(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				int srid = tripMsgInfo.RunId;
				CymeVel.Model.SchRun schRun = (from x in this._runList
				where x.RunId == srid
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					// Names are copied only when EmployeeDict holds the employee. Otherwise the
					// old names stay, while EmployeeId below is still replaced.
					if (((App)Application.Current).EmployeeDict.ContainsKey(tripMsgInfo.EmployeeId))
					{
						schRun.DirverMiddleName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].MiddleName;
						schRun.DriverFirstName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].FirstName;
						schRun.DriverLastName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].LastName;
						schRun.DriverNameSummary = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].NameSummary;
					}
					schRun.OdometerBegin = tripMsgInfo.Odometer;
					schRun.EmployeeId = tripMsgInfo.EmployeeId;
					schRun.CurrentLoginStatus = CymeVel.Model.SchRun.LoginStatus.LoggedIn;
					// The vehicle request is made only when the message's VehicleId differs from
					// the run's current one.
					if (schRun.VehicleId != tripMsgInfo.VehicleId)
					{
						// _vehicleChangeRun is set before the request is sent because the
						// completed handler reads it. If a second login with a new vehicle arrives
						// before the first reply, it overwrites the field, and both replies then
						// update the second run.
						this._vehicleChangeRun = schRun;
						CymeVel.SVServiceReference.Service1Client sVServiceClient = ((App)Application.Current).GetSVServiceClient();
						sVServiceClient.GetSpecificVehicleCompleted += new EventHandler<CymeVel.SVServiceReference.GetSpecificVehicleCompletedEventArgs>(GetVehicleProxy_GetSpecificVehicleCompleted);
						sVServiceClient.GetSpecificVehicleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripMsgInfo.VehicleId);
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Applies the fetched vehicle's id, plate, name, VIN, group and capacity type to the run
		/// stored in _vehicleChangeRun, then refills its run info. On an error or null result, the
		/// run keeps its old vehicle. Unlike the message handlers, this one does not queue its work
		/// on the Dispatcher.
		/// </summary>
		private void GetVehicleProxy_GetSpecificVehicleCompleted(object sender, CymeVel.SVServiceReference.GetSpecificVehicleCompletedEventArgs e)
		{
			if (e.Error == null && e.Result != null)
			{
				this._vehicleChangeRun.VehicleId = e.Result.VehicleId;
				this._vehicleChangeRun.VehicleLPNum = e.Result.LicencePlate;
				this._vehicleChangeRun.VehicleName = e.Result.Name;
				this._vehicleChangeRun.VehicleVIN = e.Result.VIN;
				this._vehicleChangeRun.VehicleGroupId = e.Result.VehicleGroupId;
				this._vehicleChangeRun.CapacityType = e.Result.CapacityType;
				CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(this._vehicleChangeRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
			}
		}

		/// <summary>
		/// Records a pull-out on the run. When the run has a PullOut event, the handler also fills
		/// that event's driver, odometer, arrival and performance fields from the message, then
		/// refills the run and checks the filters.
		/// </summary>
		private void _localServiceBusTool_OnRunPullout(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				int srid = tripMsgInfo.RunId;
				CymeVel.Model.SchRun schRun = ( from x in this._runList
				where x.RunId == srid
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					// Pull-out time and position are stored on the run even when it has no PullOut
					// event.
					schRun.PulloutDateTime = new DateTime?(tripMsgInfo.EventActionTime);
					schRun.PulloutLat = new double?(tripMsgInfo.Latitude);
					schRun.PulloutLon = new double?(tripMsgInfo.Longitude);
					SchAlgoLib.Model.IRunEvent iRunEvent = ( from x in schRun.Events
					where x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.PullOut
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						this._ignoreEventChanges = true;
						schRun.LastModDateTime = DateTime.UtcNow.AddSeconds(5.0);
						if (((App)Application.Current).EmployeeDict.ContainsKey(tripMsgInfo.EmployeeId))
						{
							((CymeVel.Model.SchEvent)iRunEvent).Driver = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId];
							((CymeVel.Model.SchEvent)iRunEvent).DriverEmployeeId = new int?(tripMsgInfo.EmployeeId);
							schRun.DriverFirstName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].FirstName;
							schRun.DriverLastName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].LastName;
							schRun.DriverNameSummary = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].NameSummary;
						}
						schRun.OdometerBegin = tripMsgInfo.Odometer;
						((CymeVel.Model.SchEvent)iRunEvent).Odometer = tripMsgInfo.Odometer;
						// Pull-out is both arrival and performance of the PullOut event, so both sets
						// of fields receive the same message values.
						iRunEvent.PerformDateTime = (iRunEvent.ArriveDateTime = new DateTime?(tripMsgInfo.EventActionTime));
						iRunEvent.PerformLat = (iRunEvent.ArriveLat = new double?(tripMsgInfo.Latitude));
						iRunEvent.PerformLon = (iRunEvent.ArriveLon = new double?(tripMsgInfo.Longitude));
						// _ignoreEventChanges is cleared here, before the refill and status
						// update, whereas the pull-in handler keeps it set through them.
						this._ignoreEventChanges = false;
						// Filter conformance is read once before PublicFillInRunInfo and
						// UpdateStatus and once after. OnRunStatusChange fires only when the two
						// differ: true before and false after raises it, while true both times
						// does not.
						bool conformedBefore = this.RunConformsToFilters(schRun);
						CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(schRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
						schRun.UpdateStatus(null);
						if (this.RunConformsToFilters(schRun) != conformedBefore)
						{
							// Here the control itself is passed as the argument, not a run.
							OnRunStatusChange?.Invoke(this);
						}
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Same as pull-out, but for the PullIn event and OdometerEnd. The ignore flag is held through
		/// the refill and status update here.
		/// </summary>
		private void _localServiceBusTool_OnRunPullIn(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				int srid = tripMsgInfo.RunId;
				CymeVel.Model.SchRun schRun = ( from x in this._runList
				where x.RunId == srid
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					schRun.PullinDateTime = new DateTime?(tripMsgInfo.EventActionTime);
					schRun.PullinLat = new double?(tripMsgInfo.Latitude);
					schRun.PullinLon = new double?(tripMsgInfo.Longitude);
					SchAlgoLib.Model.IRunEvent iRunEvent = ( from x in schRun.Events
					where x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.PullIn
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						this._ignoreEventChanges = true;
						schRun.LastModDateTime = DateTime.UtcNow.AddSeconds(5.0);
						if (((App)Application.Current).EmployeeDict.ContainsKey(tripMsgInfo.EmployeeId))
						{
							((CymeVel.Model.SchEvent)iRunEvent).Driver = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId];
							((CymeVel.Model.SchEvent)iRunEvent).DriverEmployeeId = new int?(tripMsgInfo.EmployeeId);
							schRun.DriverFirstName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].FirstName;
							schRun.DriverLastName = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].LastName;
							schRun.DriverNameSummary = ((App)Application.Current).EmployeeDict[tripMsgInfo.EmployeeId].NameSummary;
						}
						// The message's odometer becomes both the run's OdometerEnd and the PullIn
						// event's odometer.
						schRun.OdometerEnd = tripMsgInfo.Odometer;
						((CymeVel.Model.SchEvent)iRunEvent).Odometer = tripMsgInfo.Odometer;
						iRunEvent.PerformDateTime = (iRunEvent.ArriveDateTime = new DateTime?(tripMsgInfo.EventActionTime));
						iRunEvent.PerformLat = (iRunEvent.ArriveLat = new double?(tripMsgInfo.Latitude));
						iRunEvent.PerformLon = (iRunEvent.ArriveLon = new double?(tripMsgInfo.Longitude));
						bool conformedBefore = this.RunConformsToFilters(schRun);
						CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(schRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
						schRun.UpdateStatus(null);
						if (this.RunConformsToFilters(schRun) != conformedBefore)
						{
							OnRunStatusChange?.Invoke(this);
						}
						this._ignoreEventChanges = false;
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Writes the perform time, position, odometer and driver from the message onto the run
		/// event with the message's ServiceId, then refills run info. No status update or filter
		/// check follows.
		/// </summary>
		private void _localServiceBusTool_OnEventPerform(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tli = (CymeVel.Tools.TripMsgInfo)sender;
				CymeVel.Model.SchRun schRun = ( from x in this._runList
				where x.RunId == tli.RunId
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					// The first event in Events with the message's ServiceId is taken, whatever
					// its event type.
					SchAlgoLib.Model.IRunEvent iRunEvent = (from x in schRun.Events
					where x.ServiceId == tli.ServiceId
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						this._ignoreEventChanges = true;
						schRun.LastModDateTime = DateTime.UtcNow.AddSeconds(5.0);
						if (((App)Application.Current).EmployeeDict.ContainsKey(tli.EmployeeId))
						{
							((CymeVel.Model.SchEvent)iRunEvent).Driver = ((App)Application.Current).EmployeeDict[tli.EmployeeId];
							((CymeVel.Model.SchEvent)iRunEvent).DriverEmployeeId = new int?(tli.EmployeeId);
							schRun.DriverFirstName = ((App)Application.Current).EmployeeDict[tli.EmployeeId].FirstName;
							schRun.DriverLastName = ((App)Application.Current).EmployeeDict[tli.EmployeeId].LastName;
							schRun.DriverNameSummary = ((App)Application.Current).EmployeeDict[tli.EmployeeId].NameSummary;
						}
						((CymeVel.Model.SchEvent)iRunEvent).Odometer = tli.Odometer;
						iRunEvent.PerformDateTime = new DateTime?(tli.EventActionTime);
						iRunEvent.PerformLat = new double?(tli.Latitude);
						iRunEvent.PerformLon = new double?(tli.Longitude);
						CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(schRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
						this._ignoreEventChanges = false;
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Writes the arrival time, position, odometer and driver onto the event with the message's
		/// ServiceId. It then refills run info, updates the run's status and raises
		/// OnRunStatusChange if filter conformance changed, keeping the ignore flag set until after
		/// that check.
		/// </summary>
		private void _localServiceBusTool_OnEventArrive(object sender)
		{
			if (this._runList == null)
			{
				return;
			}
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				CymeVel.Tools.TripMsgInfo tli = (CymeVel.Tools.TripMsgInfo)sender;
				CymeVel.Model.SchRun schRun = ( from x in this._runList
				where x.RunId == tli.RunId
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					SchAlgoLib.Model.IRunEvent iRunEvent = (from x in schRun.Events
					where x.ServiceId == tli.ServiceId
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						this._ignoreEventChanges = true;
						schRun.LastModDateTime = DateTime.UtcNow.AddSeconds(5.0);
						if (((App)Application.Current).EmployeeDict.ContainsKey(tli.EmployeeId))
						{
							((CymeVel.Model.SchEvent)iRunEvent).Driver = ((App)Application.Current).EmployeeDict[tli.EmployeeId];
							((CymeVel.Model.SchEvent)iRunEvent).DriverEmployeeId = new int?(tli.EmployeeId);
							schRun.DriverFirstName = ((App)Application.Current).EmployeeDict[tli.EmployeeId].FirstName;
							schRun.DriverLastName = ((App)Application.Current).EmployeeDict[tli.EmployeeId].LastName;
							schRun.DriverNameSummary = ((App)Application.Current).EmployeeDict[tli.EmployeeId].NameSummary;
						}
						((CymeVel.Model.SchEvent)iRunEvent).Odometer = tli.Odometer;
						// Only the arrival fields are set here; the perform fields are left as
						// they were.
						iRunEvent.ArriveDateTime = new DateTime?(tli.EventActionTime);
						iRunEvent.ArriveLat = new double?(tli.Latitude);
						iRunEvent.ArriveLon = new double?(tli.Longitude);
						bool conformedBefore = this.RunConformsToFilters(schRun);
						CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(schRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
						schRun.UpdateStatus(null);
						if (this.RunConformsToFilters(schRun) != conformedBefore)
						{
							OnRunStatusChange?.Invoke(this);
						}
						this._ignoreEventChanges = false;
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Places a trip onto a run at the event positions given in the message. It then takes the
		/// trip out of the unscheduled grid and refreshes the run's violations, summary and status.
		/// </summary>
		private void _localServiceBusTool_OnTripForce(object sender)
		{
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Runs are looked up in ComboBoxRun's ItemsSource rather than in _runList, and
				// this handler has no null check on _runList.
				IEnumerable<CymeVel.Model.SchRun> runs = (IEnumerable<CymeVel.Model.SchRun>)this.ComboBoxRun.ItemsSource;
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				CymeVel.Model.SchRun schRun = ( from x in runs
				where x.RunId == tripMsgInfo.RunId
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					CymeVel.Model.SchTrip schTrip = ( from x in this._allTrips
					where x.TripGUID == tripMsgInfo.TripGUID
					select x).FirstOrDefault<CymeVel.Model.SchTrip>();
					if (schTrip != null)
					{
						// When the affected run is the selected one, the selection is cleared with
						// _bMoveMapOverride set, then restored after the update below, so the
						// combo reselects the changed run.
						CymeVel.Model.SchRun selectedRun = (CymeVel.Model.SchRun)this.ComboBoxRun.SelectedItem;
						if (selectedRun != null && selectedRun.RunId == schRun.RunId)
						{
							this._bMoveMapOverride = true;
							this.ComboBoxRun.SelectedItem = null;
						}
						// The dropoff index is applied to the list after the pickup has been
						// inserted. For example, with four events, from 1 and to 3, the pickup
						// goes to index 1 and the dropoff to index 3 of the five-event list,
						// leaving one event between them.
						schRun.Events.Insert(tripMsgInfo.ReorderFromEventSeq, schTrip.PickupEvent);
						schRun.Events.Insert(tripMsgInfo.ReorderToEventSeq, schTrip.DropoffEvent);
						// Both events take the run's RunId, and the trip points to the run, before
						// run info is refilled.
						schTrip.PickupEvent.RunId = (schTrip.DropoffEvent.RunId = schRun.RunId);
						schTrip.TripRun = schRun;
						bool conformedBefore = this.RunConformsToFilters(schRun);
						// InDispatch on both events is true only in the Dispatch context. It is
						// set before PublicFillInRunInfo, which receives the same flag.
						schTrip.PickupEvent.InDispatch = (schTrip.DropoffEvent.InDispatch = (this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch));
						CymeVel.Tools.SchAlgoLibHelper.PublicFillInRunInfo(schRun, SchAlgoLib.Model.NViolationSet.SetType.SingleInsert, this._context == CymeVel.User_Controls.ScheduleControl.Context.Dispatch, false);
						this.RemoveTripFromUnschGrid(schTrip);
						CymeVel.Model.SchRun.UpdateViolationBrushes(schRun);
						schRun.UpdateSummary();
						this.tbRunSummary.DataContext = schRun;
						this._dspGUID = schTrip.TripGUID;
						if (selectedRun != null && selectedRun.RunId == schRun.RunId)
						{
							this.ComboBoxRun.SelectedItem = schRun;
							this._bMoveMapOverride = false;
						}
						schRun.UpdateStatus(null);
						if (this.RunConformsToFilters(schRun) != conformedBefore)
						{
							OnRunStatusChange?.Invoke(this);
						}
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Unschedules the trip whose event on the named run has the message's ServiceId, by
		/// passing that event and run to UnscheduleTrip with true. If the run or the event is not
		/// found, nothing changes. As in the force handler, runs are found through ComboBoxRun's
		/// ItemsSource.
		/// </summary>
		private void _localServiceBusTool_OnTripUnschedule(object sender)
		{
			base.Dispatcher.BeginInvoke(new Action(() =>
			{
				IEnumerable<CymeVel.Model.SchRun> runs = (IEnumerable<CymeVel.Model.SchRun>)this.ComboBoxRun.ItemsSource;
				CymeVel.Tools.TripMsgInfo tripMsgInfo = (CymeVel.Tools.TripMsgInfo)sender;
				CymeVel.Model.SchRun schRun = ( from x in runs
				where x.RunId == tripMsgInfo.RunId
				select x).FirstOrDefault<CymeVel.Model.SchRun>();
				if (schRun != null)
				{
					SchAlgoLib.Model.IRunEvent iRunEvent = (from x in schRun.Events
					where x.ServiceId == tripMsgInfo.ServiceId
					select x).FirstOrDefault<SchAlgoLib.Model.IRunEvent>();
					if (iRunEvent != null)
					{
						this.UnscheduleTrip((CymeVel.Model.SchEvent)iRunEvent, schRun, true);
					}
				}
			}), new object[0]);
		}
	}
}
