/*
 * Handles cancelling a trip from the schedule and dragging rows inside two of the control's grids,
 * along with a few small UI handlers. A cancel click picks a route from the trip's funding source:
 * a turnback control, a broker login followed by a turnback control, or a direct cancel. Every
 * route that does cancel ends in CancelTrip and PerformCancel, which send the cancel to the
 * service and mark the trip before the reply arrives. The turnback controls report their outcome
 * through events handled here, and _tripToCancel carries the chosen trip from the click to those
 * handlers. For drag and drop, a left press records the source row and starts a drag, DragOver
 * highlights the row under the pointer, and Drop moves the source row there unless the target is
 * the source row or the last row.
 */
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace CymeVel.User_Controls {
	public partial class ScheduleControl : UserControl {
		/// <summary>
		/// Returns true only when the trip's requested pickup time is far enough ahead for the
		/// current weekday, measured in client time. Sunday matches no branch, so it always gives
		/// false. A missing ReqTime becomes DateTime.MinValue, which makes every hours check
		/// negative, so the result is false. Example: on Monday at 10:00, a pickup on Tuesday at
		/// 11:00 passes the first branch because it is next day, before 15:00, and 25 hours ahead.
		/// </summary>
		public static bool IsCirculationTurnbackOkay(SchTrip trip) {
			bool isTurnbackOkay = false;
			DateTime now = CymeVel.Tools.UtilTool.NowForClient();
			DateTime tripDate = trip.PickupEvent.ReqTime.GetValueOrDefault();
			// Monday to Thursday (DayOfWeek 1 to 4): a next-day pickup checked before 15:00 needs
			// 24 hours of notice. Monday 10:00 to Tuesday 09:00 is 23 hours, so it fails here, and
			// it also fails the next branch because IsNextDay still holds.
			if (((int)now.DayOfWeek) > 0 && ((int)(now.DayOfWeek)) <= 4 && IsNextDay(tripDate, now) && now.TimeOfDay < TimeSpan.Parse("15:00:00") && (tripDate.Subtract(now).TotalHours) >= 24) {
				isTurnbackOkay = true;
			} else if (((int)now.DayOfWeek) >= 1 && ((int)(now.DayOfWeek)) < 4) {
				// Reached Monday to Wednesday when the first branch failed. A pickup that is not
				// next-day-before-15:00 passes with 24 hours. Example: Monday 16:00 to Tuesday
				// 17:00 is 25 hours, and IsNextDay is false after 15:00, so it passes here.
				if (!IsNextDay(tripDate, now)) {
					if ((tripDate.Subtract(now).TotalHours) >= 24) {
						isTurnbackOkay = true;
					}
				}
			} else if (now.DayOfWeek == DayOfWeek.Thursday) {
				// Thursday, when the first branch failed: both alternatives need 96 hours, and a
				// next-day pickup is always under 48 hours away. In effect the pickup must be at
				// least 96 hours ahead, for example Thursday 10:00 to Monday 10:00.
				if (IsNextDay(tripDate, now) && now.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDate.Subtract(now).TotalHours >= 96 ||
					!IsNextDay(tripDate, now) && tripDate.Subtract(now).TotalHours >= 96) {
					isTurnbackOkay = true;
				}
			} else if (now.DayOfWeek == DayOfWeek.Friday) {
				// Friday follows the same pattern with 72 hours, for example Friday 10:00 to
				// Monday 10:00.
				if (IsNextDay(tripDate, now) && now.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDate.Subtract(now).TotalHours >= 72 ||
					!IsNextDay(tripDate, now) && tripDate.Subtract(now).TotalHours >= 72) {
					isTurnbackOkay = true;
				}
			} else if (now.DayOfWeek == DayOfWeek.Saturday) {
				// Saturday follows the same pattern with 48 hours, for example Saturday 10:00 to
				// Monday 10:00.
				if (IsNextDay(tripDate, now) && now.TimeOfDay < TimeSpan.Parse("15:00:00") && tripDate.Subtract(now).TotalHours >= 48 ||
					!IsNextDay(tripDate, now) && tripDate.Subtract(now).TotalHours >= 48) {
					isTurnbackOkay = true;
				}
			}
			return isTurnbackOkay;
		}

		/// <summary>
		/// Checks if passed datetime is next day and current time is before 3PM
		/// </summary>
		private static bool IsNextDay(DateTime tripDate, DateTime currentDate) {
			// Only calendar dates are compared, so Tuesday 23:59 counts as next day from Monday
			// 14:00. From Monday 15:00 on, the result is false for every trip date.
			return tripDate.Date.Subtract(currentDate.Date).TotalDays.Equals(1) && currentDate.TimeOfDay < TimeSpan.Parse("15:00:00");
		}

		/// <summary>
		/// Chooses the cancel route from the trip's funding source, and the first matching rule
		/// wins. An API flag of 2, one named brokerage with flag 1, or a brokerage in the
		/// cancel-reasons list opens TurnbackUserControl. Otherwise the broker check may lead to
		/// login and the broker turnback control, and anything else cancels directly.
		/// </summary>
		private void btnCancelTrip_Click_1(object sender, RoutedEventArgs e) {
			// The row's trip comes from the clicked button's DataContext.
			SchTrip curTrip = (SchTrip)((Button)sender).DataContext;
			bool useServicControl = false;
			// A null or empty brokerage leaves useServicControl false; otherwise the app-wide list
			// of brokerages with cancel reasons decides it.
			if (!string.IsNullOrEmpty(curTrip.FundingSource.Brokerage)) {
				useServicControl = (App.Current as App).BrokeragesWithCancelReasons.Contains(curTrip.FundingSource.Brokerage);
			}
			// A trip with an empty GUID is not sent down any cancel route.
			if (curTrip != null && curTrip.TripGUID != Guid.Empty) {
				// Stored here because the login and turnback event handlers receive no trip, and
				// they use this one to know which trip to cancel.
				this._tripToCancel = curTrip;

				if (curTrip.FundingSource.UseATMSNewApi == 2) {
					SetupCircualtionTurnbackUI();
				} else if (curTrip.FundingSource.Brokerage == "MTM" && curTrip.FundingSource.UseATMSNewApi == 1) {
					SetupCircualtionTurnbackUI();
				} else {
					if (useServicControl) {
						SetupCircualtionTurnbackUI();
						return;
					} else if (CymeVel.Tools.UtilTool.ShowLogisticareTurnback(curTrip)) {
						if (string.IsNullOrEmpty((Application.Current as App).LogisticCareAuthToken)) {
							// Show Login for Logisticare
							LogisticareLoginUserControl ulucCancelTrip = new LogisticareLoginUserControl();
							// With no stored auth token, the main layout is hidden and a login
							// control takes its place. That control's success handler opens the
							// turnback UI later.
							ulucCancelTrip.OnLoginSuccess += new LogisticareLoginUserControl.LoginSuccess(UlucCancelTrip_OnLoginSuccess);
							ulucCancelTrip.OnLoginCancel += new LogisticareLoginUserControl.LoginCancel(UlucCancelTrip_OnLoginCancel);

							this.gridLogisticareLogin.Children.Clear();
							this.gridLogisticareLogin.Children.Add(ulucCancelTrip);
							this.LayoutRoot.Visibility = System.Windows.Visibility.Collapsed;
							this.gridLogisticareLogin.Visibility = System.Windows.Visibility.Visible;

						}
						// This is checked again instead of using else, so the turnback UI opens at
						// once only if a token is present at this point.
						if (!string.IsNullOrEmpty((Application.Current as App).LogisticCareAuthToken)) {
							// Show reroute
							SetupTurnbackUI();
						}
					} else {
						// A trip with no brokerage goes straight to CancelTrip's own confirmation.
						// A brokered trip first shows a warning that the broker is told
						// immediately, so the user confirms twice.
						if (string.IsNullOrEmpty(curTrip.FundingSource.Brokerage)) {
							this.CancelTrip(curTrip, string.Empty);
						} else if (MessageBox.Show("Are you sure you want to cancel?\r\n\r\nThis will cancel the trip in GalbeVan AND will immediately report the cancelation to the broker via our real time integration(API)", "Cancel Trip", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes) {
							this.CancelTrip(curTrip, string.Empty);
						}
					}
				}
			}
		}

		/// <summary>
		/// Every cancel path ends here. Unless the turnback screen has already confirmed the
		/// cancel (showMessageBox false), the user must confirm it once more. addlAction is
		/// appended in brackets to the user name sent to the service, recording which broker path
		/// led to the cancel.
		/// </summary>
		private void CancelTrip(SchTrip curTrip, string addlAction, bool showMessageBox = true) {
			if (!showMessageBox || MessageBox.Show("Cancel trip for " + curTrip.TripCustomer.NameSummary + "?", "Confirm Cancel", MessageBoxButton.OKCancel) != MessageBoxResult.Cancel) {
				PerformCancel(curTrip, addlAction);
			}
		}

		/// <summary>
		/// Locks the unscheduled grid and shows a wait cursor until client_CancelTripsCompleted
		/// unlocks it. The trip is marked cancelled and OnCancelTripComplete is raised right after
		/// the call starts, without waiting for the reply. An error reply clears IsCanceled again.
		/// </summary>
		private void PerformCancel(SchTrip curTrip, string addlAction) {
			this.DataGridUnsch.IsEnabled = false;
			this.Cursor = Cursors.Wait;
			ObservableCollection<Guid> guids = new ObservableCollection<Guid> { curTrip.TripGUID };
			CymeVel.SVServiceReference.Service1Client proxy = (Application.Current as App).GetSVServiceClient();
			// With addlAction "LG Cancel", the user's email followed by " [LG Cancel]" is sent; an
			// empty addlAction sends the bare email.
			var userName = (Application.Current as App).User.Email + (string.IsNullOrEmpty(addlAction) ? string.Empty : " [" + addlAction + "]");
			// Only one GUID is kept; the completion handler uses the trip passed as the call's
			// user state.
			this._canceldTripGUID = curTrip.TripGUID;
			// The handler is attached before the call starts, so the completion cannot be missed.
			proxy.CancelTripsCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_CancelTripsCompleted);
			// curTrip is passed as the user state and comes back as e.UserState in the completion
			// handler.
			proxy.CancelTripsAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, curTrip.ServiceDate.ToShortDateString(), guids, userName, curTrip);

			curTrip.IsCanceled = true;
			OnCancelTripComplete?.Invoke(curTrip);
		}

		/// <summary>
		/// The login was abandoned: the schedule layout returns and nothing is cancelled.
		/// _tripToCancel keeps its value until the next click.
		/// </summary>
		private void UlucCancelTrip_OnLoginCancel(object sender) {
			// Show schedule control
			this.LayoutRoot.Visibility = System.Windows.Visibility.Visible;
			this.gridLogisticareLogin.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// After a successful login, the schedule layout returns and the broker turnback control
		/// opens for _tripToCancel.
		/// </summary>
		private void UlucCancelTrip_OnLoginSuccess(object sender) {
			// Show reroute!
			this.LayoutRoot.Visibility = System.Windows.Visibility.Visible;
			this.gridLogisticareLogin.Visibility = System.Windows.Visibility.Collapsed;

			SetupTurnbackUI();
		}

		/// <summary>
		/// Reuses the child already in gridRerouteControl if one exists. A child of another type
		/// is replaced by a new LogisticareTurnbackUserControl.
		/// </summary>
		private async void SetupTurnbackUI() {

			// Swaps the unscheduled list for the turnback area; the outcome handlers below swap it
			// back.
			this.gridUnschMain.Visibility = System.Windows.Visibility.Collapsed;
			this.gridRerouteControl.Visibility = System.Windows.Visibility.Visible;

			// Add Turnback UC control to grid
			LogisticareTurnbackUserControl turnBackUC;
			if (this.gridRerouteControl.Children.Count == 0 || !(this.gridRerouteControl.Children[0] is LogisticareTurnbackUserControl)) {
				this.gridRerouteControl.Children.Clear();
				turnBackUC = new LogisticareTurnbackUserControl();
				turnBackUC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				turnBackUC.VerticalAlignment = System.Windows.VerticalAlignment.Top;
				turnBackUC.SetValue(Grid.RowProperty, 1);
				this.gridRerouteControl.Children.Add(turnBackUC);
			} else {
				turnBackUC = (LogisticareTurnbackUserControl)this.gridRerouteControl.Children[0];
			}

			// OtherTrip becomes the first other trip of the same customer on the same service
			// date, or null. The success handlers cancel it as well.
			turnBackUC.DataContext = this._tripToCancel;
			// Set other trip
			turnBackUC.OtherTrip = this._allTrips.Where(x => x.CustomerId == this._tripToCancel.CustomerId && x.ServiceDate == this._tripToCancel.ServiceDate && x.TripGUID != this._tripToCancel.TripGUID).FirstOrDefault();

			this.Cursor = Cursors.Wait;
			// The wait cursor covers the awaited init. The handlers below are attached only after
			// InitAsync and InitUI have finished.
			await turnBackUC.InitAsync();
			turnBackUC.InitUI();
			this.Cursor = Cursors.Arrow;
			// Handlers are removed and then attached after every setup, so each is attached once.
			turnBackUC.OnRerouteCancel -= new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
			turnBackUC.OnCancelFailure -= new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
			turnBackUC.OnCancelSuccess -= new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
			turnBackUC.OnRerouteFailure -= new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
			turnBackUC.OnRerouteSuccess -= new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
			turnBackUC.OnBack -= new LogisticareTurnbackUserControl.Back(TurnBackUC_OnBack);
			turnBackUC.OnRerouteCancel += new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
			turnBackUC.OnCancelFailure += new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
			turnBackUC.OnCancelSuccess += new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
			turnBackUC.OnRerouteFailure += new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
			turnBackUC.OnRerouteSuccess += new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
			turnBackUC.OnBack += new LogisticareTurnbackUserControl.Back(TurnBackUC_OnBack);

		}

		/// <summary>
		/// Same flow as SetupTurnbackUI, but it also passes the funding source. A reused child of
		/// another type is replaced by a new TurnbackUserControl.
		/// </summary>
		private async void SetupCircualtionTurnbackUI() {

			this.gridUnschMain.Visibility = System.Windows.Visibility.Collapsed;
			this.gridRerouteControl.Visibility = System.Windows.Visibility.Visible;

			// Add Turnback UC control to grid
			TurnbackUserControl turnBackUC;
			if (this.gridRerouteControl.Children.Count == 0 || !(this.gridRerouteControl.Children[0] is TurnbackUserControl)) {
				this.gridRerouteControl.Children.Clear();
				turnBackUC = new TurnbackUserControl();
				turnBackUC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				turnBackUC.VerticalAlignment = System.Windows.VerticalAlignment.Top;
				turnBackUC.SetValue(Grid.RowProperty, 1);
				this.gridRerouteControl.Children.Add(turnBackUC);
			} else {
				turnBackUC = (TurnbackUserControl)this.gridRerouteControl.Children[0];
			}

			turnBackUC.DataContext = this._tripToCancel;
			// Set other trip
			turnBackUC.OtherTrip = this._allTrips.Where(x => x.CustomerId == this._tripToCancel.CustomerId && x.ServiceDate == this._tripToCancel.ServiceDate && x.TripGUID != this._tripToCancel.TripGUID).FirstOrDefault();

			// Unlike the broker control, this control also receives the trip's funding source
			// before init.
			turnBackUC.FundingSource = this._tripToCancel.FundingSource;

			this.Cursor = Cursors.Wait;
			await turnBackUC.InitAsync();
			turnBackUC.InitUI();
			this.Cursor = Cursors.Arrow;
			turnBackUC.OnRerouteCancel -= new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
			turnBackUC.OnCancelFailure -= new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
			turnBackUC.OnCancelSuccess -= new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
			turnBackUC.OnRerouteFailure -= new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
			turnBackUC.OnRerouteSuccess -= new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
			turnBackUC.OnBack -= new TurnbackUserControl.Back(TurnBackUC_OnBack);
			turnBackUC.OnRerouteCancel += new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
			turnBackUC.OnCancelFailure += new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
			turnBackUC.OnCancelSuccess += new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
			turnBackUC.OnRerouteFailure += new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
			turnBackUC.OnRerouteSuccess += new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
			turnBackUC.OnBack += new TurnbackUserControl.Back(TurnBackUC_OnBack);

		}
		/// <summary>
		/// Returns to the unscheduled list without cancelling. The turnback control stays in
		/// gridRerouteControl so the next setup can reuse it.
		/// </summary>
		private void TurnBackUC_OnBack(object sender) {

			this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
			this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;

		}

		/// <summary>
		/// The exact type check sends any other sender, including a subclass of
		/// TurnbackUserControl, to the broker-control branch. The handler detaches itself, so the
		/// control cannot fire it again until the next setup reattaches it.
		/// </summary>
		private void TurnBackUC_OnRerouteSuccess(object sender) {
			if (sender.GetType().Equals(typeof(TurnbackUserControl))) {
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnRerouteSuccess -= new TurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;

				// The turnback control has already confirmed, so the main trip cancels without a
				// dialog. The other trip still asks for confirmation.
				CancelTrip((SchTrip)turnBackUC.DataContext, "LG Reroute", false);
				CancelTrip(turnBackUC.OtherTrip, "LG Reroute");
			} else {
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnRerouteSuccess -= new LogisticareTurnbackUserControl.RerouteSuccess(TurnBackUC_OnRerouteSuccess);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;

				CancelTrip((SchTrip)turnBackUC.DataContext, "LG Reroute", false);
				CancelTrip(turnBackUC.OtherTrip, "LG Reroute");
			}
		}

		/// <summary>
		/// Shows the control's RerouteErrorMsg, then still offers a cancel of _tripToCancel with
		/// the usual confirmation, tagged as a reroute failure.
		/// </summary>
		private void TurnBackUC_OnRerouteFailure(object sender) {
			if (sender.GetType().Equals(typeof(TurnbackUserControl))) {
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnRerouteFailure -= new TurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(this._tripToCancel, "LG Reroute Failure");
			} else {
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnRerouteFailure -= new LogisticareTurnbackUserControl.RerouteFailure(TurnBackUC_OnRerouteFailure);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(this._tripToCancel, "LG Reroute Failure");
			}
		}

		/// <summary>
		/// Same flow as a reroute success: the main trip cancels without a dialog and the other
		/// trip with one, both tagged LG Cancel.
		/// </summary>
		private void TurnBackUC_OnCancelSuccess(object sender) {
			if (sender.GetType().Equals(typeof(TurnbackUserControl))) {

				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnCancelSuccess -= new TurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				CancelTrip((SchTrip)turnBackUC.DataContext, "LG Cancel", false);
				CancelTrip(turnBackUC.OtherTrip, "LG Cancel");
			} else {
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnCancelSuccess -= new LogisticareTurnbackUserControl.CancelSuccess(TurnBackUC_OnCancelSuccess);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				CancelTrip((SchTrip)turnBackUC.DataContext, "LG Cancel", false);
				CancelTrip(turnBackUC.OtherTrip, "LG Cancel");
			}
		}

		/// <summary>
		/// Also shows RerouteErrorMsg, the same property the reroute failure uses, then offers the
		/// confirmed cancel tagged as a cancel failure.
		/// </summary>
		private void TurnBackUC_OnCancelFailure(object sender) {
			if (sender.GetType().Equals(typeof(TurnbackUserControl))) {
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnCancelFailure -= new TurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(this._tripToCancel, "LG Cancel Failure");
			} else {
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnCancelFailure -= new LogisticareTurnbackUserControl.CancelFailure(TurnBackUC_OnCancelFailure);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;
				MessageBox.Show(turnBackUC.RerouteErrorMsg);
				CancelTrip(this._tripToCancel, "LG Cancel Failure");
			}
		}

		/// <summary>
		/// The user declined the reroute, so the trip goes through CancelTrip with confirmation.
		/// The empty addlAction adds no bracket tag to the user name.
		/// </summary>
		private void TurnBackUC_OnRerouteCancel(object sender) {
			if (sender.GetType().Equals(typeof(TurnbackUserControl))) {
				var turnBackUC = (TurnbackUserControl)sender;
				turnBackUC.OnRerouteCancel -= new TurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;

				CancelTrip(this._tripToCancel, string.Empty);
			} else {
				var turnBackUC = (LogisticareTurnbackUserControl)sender;
				turnBackUC.OnRerouteCancel -= new LogisticareTurnbackUserControl.RerouteCancel(TurnBackUC_OnRerouteCancel);
				this.gridUnschMain.Visibility = System.Windows.Visibility.Visible;
				this.gridRerouteControl.Visibility = System.Windows.Visibility.Collapsed;

				CancelTrip(this._tripToCancel, string.Empty);
			}
		}

		/// <summary>
		/// Runs on completion whether or not the service call failed. On success it reports the
		/// cancelled trip; on error it unmarks the trip and shows the error. It then unlocks the
		/// unscheduled grid.
		/// </summary>
		void client_CancelTripsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
			// If the user state is not a SchTrip, the GUID stored by the last PerformCancel is
			// sent instead.
			var canceledTrip = e.UserState as SchTrip;
			if (e.Error != null) {
				if (canceledTrip != null)
					canceledTrip.IsCanceled = false;
				MessageBox.Show(e.Error.Message, "Cancel Trip");
			} else {
				this._localServiceBusTool.SendTripCanceled(canceledTrip != null ? canceledTrip.TripGUID : this._canceldTripGUID);
			}
			this.Cursor = Cursors.Arrow;
			this.DataGridUnsch.IsEnabled = true;
			// Runs in both outcomes, after the grid is re-enabled.
			this.UpdateUnschGrid();
		}

		/// <summary>
		/// Admins and users with AllowScheduleEdit may edit cells. For anyone else, every edit is
		/// cancelled before it begins.
		/// </summary>
		private void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e) {
			var fAllow = (App.Current as App).IsAdmin || (App.Current as App).User.AllowScheduleEdit;
			e.Cancel = !fAllow;
		}

		public SchTrip _unscheduledTrip { get; set; }

		/// <summary>
		/// Writes the picker's value to the event selected in DataGrid1, which is not necessarily
		/// the row holding the picker. Nothing happens when no event is selected.
		/// </summary>
		private void ArriveTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			SchEvent selectedEvent = (SchEvent)this.DataGrid1.SelectedItem;
			if (selectedEvent == null || e.OriginalSource == null) {
				return;
			}

			var tb = (TimePickerTextbox)e.OriginalSource;
			selectedEvent.ArriveDateTime = tb.Value;

		}

		/// <summary>
		/// Same as ArriveTimePicker_ValueChanged, but it sets PerformDateTime.
		/// </summary>
		private void PerformTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			SchEvent selectedEvent = (SchEvent)this.DataGrid1.SelectedItem;
			if (selectedEvent == null || e.OriginalSource == null) {
				return;
			}
			var tb = (TimePickerTextbox)e.OriginalSource;
			selectedEvent.PerformDateTime = tb.Value;
		}

		/// <summary>
		/// Completes a drag started in DataGrid1_PreviewMouseLeftButtonDown: it clears the
		/// highlight left by DragOver, finds the row under the pointer and moves the source row
		/// there. A drop outside any row or onto the source row does nothing, and the last row is
		/// refused with a message; with five rows, index 4 is refused. Any exception ends the drop
		/// silently.
		/// </summary>
		private void DataGrid1_Drop(object sender, DragEventArgs e) {
			try {
				if (_DataGrid1oldindex >= 0 && _DataGrid1oldindex < this.DataGrid1.Items.Count) {
					var rowItemOld = this.GetDataGridRowFromItemContainer(this.DataGrid1, _DataGrid1oldindex);
					rowItemOld.BorderThickness = DEFAULT_THICKNESS;
				}

				// A negative source index means the press was not on a row.
				if (_datagrid1Row < 0)
					return;
				int currentIndex = GetCurrentRowIndex(e.GetPosition, this.DataGrid1);
				if (currentIndex < 0) {
					return;
				}
				if (currentIndex == _datagrid1Row) {
					return;
				}
				if (currentIndex == this.DataGrid1.Items.Count - 1) {
					MessageBox.Show("This row-index cannot be dropped");
					return;
				}
				DataGrid1_RowsMoved(_datagrid1Row, currentIndex);
			} catch (Exception ex) {

			}
		}

		/// <summary>
		/// Every left press on a row selects it and starts a move drag carrying the row's item.
		/// DoDragDrop blocks until the drag ends, so any Drop handler has run by the time it
		/// returns. The item is then reselected unless the drag was refused.
		/// </summary>
		private void DataGrid1_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			_datagrid1Row = GetCurrentRowIndex(e.GetPosition, this.DataGrid1);
			if (_datagrid1Row < 0)
				return;

			this.DataGrid1.SelectedIndex = _datagrid1Row;
			object selectedEvent = this.DataGrid1.Items[_datagrid1Row];
			if (selectedEvent == null) {
				return;
			}

			DragDropEffects dragdropeffects = DragDropEffects.Move;
			if (DragDrop.DoDragDrop(this.DataGrid1, selectedEvent, dragdropeffects)
								!= DragDropEffects.None) {
				this.DataGrid1.SelectedItem = selectedEvent;
			}
		}

		/// <summary>
		/// Hit-tests by comparing the pointer position, taken relative to the row, with the row's
		/// descendant bounds in the same coordinates. A null row, meaning no container, never
		/// matches.
		/// </summary>
		private bool GetMouseTargetRow(System.Windows.Media.Visual theTarget, GetPosition position) {
			if (theTarget == null) {
				return false;
			}
			Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
			Point point = position((IInputElement)theTarget);
			return rect.Contains(point);
		}

		/// <summary>
		/// Returns null while the generator has not finished creating containers, so a scan during
		/// regeneration finds no row.
		/// </summary>
		private DataGridRow GetRowItem(int index, DataGrid dataGrid) {
			if (dataGrid.ItemContainerGenerator.Status
					 != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) {
				return null;
			}
			return this.GetDataGridRowFromItemContainer(dataGrid, index);
		}

		/// <summary>
		/// A linear scan that returns the first row under the pointer, or -1. The event's own
		/// GetPosition method is passed in, so the same scan serves mouse and drag events.
		/// </summary>
		private int GetCurrentRowIndex(GetPosition pos, DataGrid dataGrid) {
			int curIndex = -1;
			for (int i = 0; i < dataGrid.Items.Count; i++) {
				DataGridRow itm = GetRowItem(i, dataGrid);
				if (this.GetMouseTargetRow(itm, pos)) {
					curIndex = i;
					break;
				}
			}
			return curIndex;
		}

		/// <summary>
		/// Same as GetRowItem, but fixed to DataGridReorder.
		/// </summary>
		private DataGridRow ReorderGetRowItem(int index) {
			if (this.DataGridReorder.ItemContainerGenerator.Status
					 != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) {
				return null;
			}
			return this.GetDataGridRowFromItemContainer(DataGridReorder, index);
		}

		/// <summary>
		/// Same scan as GetCurrentRowIndex over DataGridReorder. The press handler uses this one,
		/// while Drop and DragOver use the general version.
		/// </summary>
		private int ReorderGetCurrentRowIndex(GetPosition pos) {
			int curIndex = -1;
			for (int i = 0; i < this.DataGridReorder.Items.Count; i++) {
				DataGridRow itm = ReorderGetRowItem(i);
				if (this.GetMouseTargetRow(itm, pos)) {
					curIndex = i;
					break;
				}
			}
			return curIndex;
		}

		/// <summary>
		/// Mirrors DataGrid1_PreviewMouseLeftButtonDown for DataGridReorder and records the source
		/// row in _datagridreorderRow.
		/// </summary>
		private void DataGridReorder_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			_datagridreorderRow = ReorderGetCurrentRowIndex(e.GetPosition);
			if (_datagridreorderRow < 0)
				return;

			DataGridReorder.SelectedIndex = _datagridreorderRow;
			object selectedEvent = DataGridReorder.Items[_datagridreorderRow];
			if (selectedEvent == null) {
				return;
			}

			DragDropEffects dragdropeffects = DragDropEffects.Move;
			if (DragDrop.DoDragDrop(DataGridReorder, selectedEvent, dragdropeffects)
								!= DragDropEffects.None) {
				DataGridReorder.SelectedItem = selectedEvent;
			}
		}

		/// <summary>
		/// Mirrors DataGrid1_Drop for DataGridReorder and ends in DataGridReorder_RowsMoved.
		/// </summary>
		private void DataGridReorder_Drop(object sender, DragEventArgs e) {
			try {
				if (_DataGridReorderoldindex >= 0 && _DataGridReorderoldindex < this.DataGridReorder.Items.Count) {
					var rowItemOld = this.GetDataGridRowFromItemContainer(this.DataGridReorder, _DataGridReorderoldindex);
					rowItemOld.BorderThickness = DEFAULT_THICKNESS;
				}

				if (_datagridreorderRow < 0)
					return;
				int currentIndex = GetCurrentRowIndex(e.GetPosition, this.DataGridReorder);
				if (currentIndex < 0) {
					return;
				}
				if (currentIndex == _datagridreorderRow) {
					return;
				}
				if (currentIndex == this.DataGridReorder.Items.Count - 1) {
					MessageBox.Show("This row-index cannot be dropped");
					return;
				}

				DataGridReorder_RowsMoved(_datagridreorderRow, currentIndex);
			} catch (Exception ex) {

			}
		}

		/// <summary>
		/// Runs repeatedly while dragging: it resets the border of the last highlighted row, then
		/// highlights the row under the pointer.
		/// </summary>
		private void DataGrid1_DragOver(object sender, DragEventArgs e) {
			try {
				if (_DataGrid1oldindex >= 0 && _DataGrid1oldindex < this.DataGrid1.Items.Count) {
					var rowItemOld = this.GetDataGridRowFromItemContainer(this.DataGrid1, _DataGrid1oldindex);
					if (rowItemOld != null)
						rowItemOld.BorderThickness = DEFAULT_THICKNESS;
				}

				int currentIndex = GetCurrentRowIndex(e.GetPosition, this.DataGrid1);
				if (currentIndex >= 0 && currentIndex < this.DataGrid1.Items.Count) {

					var rowItem = this.GetDataGridRowFromItemContainer(this.DataGrid1, currentIndex);
					rowItem.BorderBrush = DRAG_ABOVE_BRUSH;
					rowItem.BorderThickness = DRAG_BORDER_THICKNESS;
				}

				// Stores -1 when the pointer is over no row, so the next pass resets nothing.
				_DataGrid1oldindex = currentIndex;
			} catch (Exception ex) {
			}
		}

		/// <summary>
		/// This handler has no try/catch, unlike DataGrid1_DragOver. The previous row may have no
		/// container (virtualized), so its border is only reset when it has one.
		/// </summary>
		private void DataGridReorder_DragOver(object sender, DragEventArgs e) {
			if (_DataGridReorderoldindex >= 0 && _DataGridReorderoldindex < DataGridReorder.Items.Count) {

				var rowItemOld = this.GetDataGridRowFromItemContainer(this.DataGridReorder, _DataGridReorderoldindex);
				if (rowItemOld != null)
					rowItemOld.BorderThickness = DEFAULT_THICKNESS;
			}

			int currentIndex = GetCurrentRowIndex(e.GetPosition, this.DataGridReorder);
			if (currentIndex >= 0 && currentIndex < DataGridReorder.Items.Count) {

				var rowItem = this.GetDataGridRowFromItemContainer(this.DataGridReorder, currentIndex);
				rowItem.BorderBrush = DRAG_ABOVE_BRUSH;
				rowItem.BorderThickness = DRAG_BORDER_THICKNESS;
			}

			_DataGridReorderoldindex = currentIndex;
		}

		/// <summary>
		/// Returns the row container for index, forcing one layout pass when virtualization has not
		/// created it yet. The result is null if the container still does not exist.
		/// </summary>
		private DataGridRow GetDataGridRowFromItemContainer(DataGrid myDataGrid, int index) {
			DataGridRow row = myDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
			if (row == null) {
				// may be virtualized, update layout and try again
				myDataGrid.UpdateLayout();
				row = (DataGridRow)myDataGrid.ItemContainerGenerator.ContainerFromIndex(index);
			}

			return row;
		}

		/// <summary>
		/// Replaces the DataGrid's built-in sort, by setting e.Handled, with a TripSorter used as
		/// the view's CustomSort. Directions cycle: unsorted or descending becomes ascending, and
		/// ascending becomes descending. Three clicks therefore give ascending, descending,
		/// ascending.
		/// </summary>
		private void DataGridUnsch_Sorting(object sender, DataGridSortingEventArgs e) {
			// Records SortMemberPath, although the sorter below is built from the column header
			// text.
			_unschDataGridSortColumn = e.Column.SortMemberPath;

			this.Cursor = Cursors.Wait;
			ListCollectionView view;
			// A raw ItemsSource must be a List<SchTrip>, and its default view is used.
			if (!(this.DataGridUnsch.ItemsSource is System.Windows.Data.ListCollectionView)) {
				view = (ListCollectionView)CollectionViewSource.GetDefaultView((List<SchTrip>)this.DataGridUnsch.ItemsSource);
			} else {
				view = (System.Windows.Data.ListCollectionView)this.DataGridUnsch.ItemsSource;
			}

			CymeVel.Tools.TripSorter sorter;

			if (e.Column.SortDirection == null || e.Column.SortDirection == ListSortDirection.Descending) {
				_unschDataGridSortDirection = ListSortDirection.Ascending;
			} else {
				_unschDataGridSortDirection = ListSortDirection.Descending;
			}


			e.Column.SortDirection = _unschDataGridSortDirection;
			e.Handled = true;
			sorter = new CymeVel.Tools.TripSorter(e.Column.Header.ToString(), e.Column.SortDirection == ListSortDirection.Ascending);
			try {
				view.CustomSort = sorter;
				this.DataGridUnsch.ItemsSource = view;
				this.DataGridUnsch.Refresh();
			} catch (Exception ex) {
				// If setting the sort or refreshing throws, the grid is rebuilt through
				// UpdateUnschGrid.
				this.UpdateUnschGrid();
			}

			this.Cursor = Cursors.Arrow;
			// Set again after the ItemsSource reassignment and refresh, so the column header keeps
			// showing the chosen direction.
			e.Column.SortDirection = _unschDataGridSortDirection;
		}

		/// <summary>
		/// The picker is set asynchronously, so SelectedDate may still be the previous date here
		/// and the helper takes selDate directly.
		/// </summary>
		public void SetSelectedDate(DateTime selDate)
		{
			this.Dispatcher.BeginInvoke(new Action(() => {
				DatePicker1.SelectedDate = selDate;
			}), null);
			HelperSchControl.ScheduleControlDateTimeSelected = selDate;
		}

		/// <summary>
		/// The work is deferred with BeginInvoke, and the wait cursor is set and cleared inside
		/// that queued action around it.
		/// </summary>
		private void checkBoxShowAllVehicles_Checked(object sender, RoutedEventArgs e) {
			this.Dispatcher.BeginInvoke(new Action(() => {
				this.Cursor = Cursors.Wait;

				MakeAllVehiclesVisible(true);

				this.Cursor = Cursors.Arrow;
			}), null);

		}

		private void checkBoxShowAllVehicles_Unchecked(object sender, RoutedEventArgs e) {
			this.Dispatcher.BeginInvoke(new Action(() => {
				this.Cursor = Cursors.Wait;

				MakeAllVehiclesVisible(false);

				this.Cursor = Cursors.Arrow;
			}), null);
		}


		/// <summary>
		/// Sets MapDisplayVehicle on every run listed in ComboBoxRun, where each item must be a
		/// SchRun, then refreshes vehicle locations once.
		/// </summary>
		private void MakeAllVehiclesVisible(bool visibility) {

			foreach (SchRun run in this.ComboBoxRun.Items) {

				run.MapDisplayVehicle = visibility;
			}

			UpdateVehicleLocations();
		}

		/// <summary>
		/// Invoke runs synchronously on the UI thread, so this may be called from another thread
		/// and returns after the box is set.
		/// </summary>
		internal void ShowWillCalls(bool p) {
			this.Dispatcher.Invoke(() => checkBoxShowWillCall.IsChecked = p);
		}

		private void TextBlock_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
		}

		private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
		}

		/// <summary>
		/// Link-like hover: underlines the TextBlock that sent the event and sets the hand cursor
		/// on this control.
		/// </summary>
		private void tb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
			((TextBlock)sender).TextDecorations = TextDecorations.Underline;
			this.Cursor = Cursors.Hand;
		}
	}
}
