/*
 * Handles the Get Data button on the Reports page. It checks the dates and selections for the
 * selected report tab, then starts that report's load, usually an asynchronous service call or a
 * report utility. Completion handlers and utility events fill the grids and drive a shared
 * progress overlay made of progressBar2, gridProgress and textBlockProgressStatus. Trip
 * authorization checking runs as a loop: each response removes the authorizations it answered from
 * the front of _tripAuthList, and GetNextUnauthItem is called again until the list is empty.
 * Several branches disable or hide tabControlMain and set the wait cursor, and later handlers
 * restore them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Input;
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.User_Controls;
using CymeVel.Utils;
using DaltaLio.Models;
using OxyPlot.Annotations;
using OxyPlot.Series;
using RestSharp;
using SVModel;
using Point = System.Windows.Point;
using NEmployee = SVModel.NEmployee;

namespace CymeVel.Views
{
	public partial class Reports : Page
	{
		/// <summary>
		/// Dispatches on the upper-cased header text of the selected tab, so headers must match the
		/// case labels exactly, and an unmatched header does nothing. Checkbox settings are saved
		/// before any validation, so they persist even when the request is rejected or cancelled.
		/// </summary>
		private void btnGetData_Click(object sender, RoutedEventArgs e)
		{
			var ti = (TabItem) tabControlMain.SelectedItem;

			SaveCheckboxLocalSettings();

			if (ti != null)
			{
				switch (ti.Header.ToString().ToUpper())
				{
					// These three tabs load the same trip data, and each tab presents it in its
					// own way.
					case "RUNS":
					case "TRIP SHEET":
					case "DRIVERS":

						if (!DateCheck()) return;

						BeginGetTripsWithStrokes();
						break;

					case "LOGIN HISTORY":

						if (!DateCheck()) return;

						btnGetDataChangeLog_Click(sender, e);

						break;

					// With the trips radio checked, Billing loads trips. Otherwise it loads run
					// billing data for the funding source chosen below.
					case "BILLING":

						if (!DateCheck()) return;

						try
						{
							if (radioTrips.IsChecked == true)
							{
								BeginGetTripsWithStrokes();
							}
							else
							{
								var fundSrcCol = GetSelectedFundingSources();

								if (fundSrcCol.Count() == 0)
								{
									MessageBox.Show("A funding source must be selected");
									return;
								}

								// After the warning the user may continue with several funding
								// sources, but only the first entry of the list goes into
								// FundingSourceId. For example, a list of ids 4 and 9 bills with
								// 4.
								if (fundSrcCol.Count() > 1 &&
								    MessageBoxResult.Cancel == MessageBox.Show(
									    "WARNING! More than one Funding Source has been selected. Charge Amounts will NOT be correct. However, Mileage and Hour values will be valid.",
									    "Report Warning",
									    MessageBoxButton.OKCancel))
								{
									return;
								}

								FundingSourceId = fundSrcCol[0];

								BeginGetRunBillingData();
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
						}

						break;

					// GPS uses a single day: the start date string and the end date string are
					// both that date, formatted by ToShortDateString in the current culture.
					case "GPS":
						if (!datePickerTripSheet.SelectedDate.HasValue)
						{
							MessageBox.Show("A date is required.");
							return;
						}

						var empList = (List<EmployeeSelect>) cboEmployee.ItemsSource;
						var vehList = (List<VehicleSelect>) cboVehicle.ItemsSource;


						var vehCount = vehList.Where(x => x.Selected).Count();
						var empCount = empList.Where(x => x.Selected).Count();

						NEmployee emp = null;
						Vehicle veh = null;

						// Rules are checked in order: nothing selected is an error; any vehicle
						// plus any employee asks to use the vehicle; more than one of a single
						// kind is an error; otherwise the one selection is used. Because the mixed
						// case is tested first, two vehicles plus one employee passes, and the
						// first selected vehicle is used.
						if (vehCount == 0 && empCount == 0)
						{
							MessageBox.Show("Either a Vehicle or an Employee must be selected.");
							return;
						}
						else if (empCount > 0 && vehCount > 0)
						{
							if (MessageBoxResult.Cancel == MessageBox.Show(
								    "Both a Vehicle and an Employee are selected. The selected Vehicle will be used. Continue?",
								    string.Empty,
								    MessageBoxButton.OKCancel))
							{
								return;
							}
							
							// Only the combo's SelectedItem is cleared here; the Selected flags on
							// the employee entries stay set.
							cboEmployee.SelectedItem = null;
							veh = vehList.Where(x => x.Selected).Select(x => x.Vehicle).First();
						}
						else if (empCount > 1 || vehCount > 1)
						{
							MessageBox.Show("Only one selection allowed. Either one employee or one vehicle.");
							return;
						}
						else
						{
							if (empCount == 1)
							{
								emp = empList.Where(x => x.Selected).Select(x => x.Employee).First();
							}
							else
							{
								veh = vehList.Where(x => x.Selected).Select(x => x.Vehicle).First();
							}
						}

						var gpsService = ((App) Application.Current).GetSVServiceClient();
						// Whichever of the vehicle or employee was not chosen is sent as 0.
						var employeeId = 0;
						var vehicleId = 0;

						if (veh != null)
							vehicleId = veh.VehicleId;
						else if (emp != null)
							employeeId = emp.EmployeeId;

						gpsService.GetGPSCompleted += getGPSProxy_GetGPSCompleted;

						gpsService.GetGPSAsync(((App) Application.Current).WCFToken,
							((App) Application.Current).User.SVClientId, vehicleId, employeeId,
							datePickerTripSheet.SelectedDate.Value.ToShortDateString(),
							datePickerTripSheet.SelectedDate.Value.ToShortDateString());
						
						Cursor = Cursors.Wait;

						break;
					// Smartphone Messages needs a date and at least one selected run. The ids of
					// the selected runs' templates are kept in _selectedRunTemplateIdList.
					case "SMARTPHONE MESSAGES":
						if (!datePickerTripSheet.SelectedDate.HasValue)
						{
							MessageBox.Show("A date is required.");
							return;
						}

						// The message collection is replaced before the request so that results
						// from an earlier run do not mix in.
						_mdcDispatchMessages = new ObservableCollection<MDCDispatchMessageExt>();

						var runList = (List<TemplateRunSelect>) cboRun.ItemsSource;

						_selectedRunTemplateIdList = runList.Where(x => x.Selected)
							.Select(x => x.Run.WorkTemplateId).ToList();

						if (_selectedRunTemplateIdList.Count == 0)
						{
							MessageBox.Show("At least one run must be selected.");
							return;
						}

						var reportSvceMsgs = ((App) Application.Current).GetReportServiceClient();

						// The progress overlay appears only for more than three runs, and its
						// maximum equals the number of selected runs.
						if (_selectedRunTemplateIdList.Count > 3)
						{
							progressBar2.Value = 0;
							progressBar2.Minimum = 0;
							progressBar2.Maximum = _selectedRunTemplateIdList.Count();
							gridProgress.Visibility = Visibility.Visible;
							gridProgress.Opacity = 0;
							StoryboardProgressFadeIn.Begin();
						}

						tabControlMain.IsEnabled = false;

						reportSvceMsgs.GetDispatchMessagesCompleted +=
							getSmartphoneMessagesProxy_GetDispatchMessagesCompleted;
						// This call sends only the first selected template id; the full list stays
						// in the field.
						reportSvceMsgs.GetDispatchMessagesAsync(
							((App) Application.Current).User.SVClientId,
							_selectedRunTemplateIdList[0],
							datePickerTripSheet.SelectedDate.Value.ToShortDateString());
						Cursor = Cursors.Wait;

						break;

					// Trip Authorizations requires exactly one selected funding source. The query
					// passes null for the third argument and today's date.
					case "TRIP AUTHORIZATIONS":

						var fundingSources = (List<FundingSourceSelect>) cboFundingSource.ItemsSource;

						if (fundingSources.Where(x => x.Selected).Count() == 1)
						{
							_selFundingSource = fundingSources.Where(x => x.Selected).Select(x => x.FundingSource)
								.First();
						}
						else
						{
							MessageBox.Show("One Funding Source must be selected.");
							return;
						}

						_tripAuthReportItemList = new List<TripAuthReportItem>();

						var authSvce = ((App) Application.Current).GetSVServiceClient();
						authSvce.GetTripAuthorizationsCompleted += getAuthProxy_GetTripAuthorizationsCompleted;

						authSvce.GetTripAuthorizationsAsync(((App) Application.Current).WCFToken,
							((App) Application.Current).User.SVClientId, null,
							_selFundingSource.FundingSourceId,
							DateTime.Today.Date);
						tabControlMain.IsEnabled = false;

						// These lists are cleared after the call has started. This works because
						// the completion handler assigns a new _tripAuthList when it runs.
						if (_tripAuthList != null) _tripAuthList.Clear();

						if (_tripAuthReportItemList != null) _tripAuthReportItemList.Clear();

						_dataGridAuthTrips.ItemsSource = null;
						_dataGridTripAuth.ItemsSource = null;

						Cursor = Cursors.Wait;

						break;

					// Operational warns when the end date is on or before _culledDate but still
					// continues. The On Time Performance sub-tab hands all filters to the control
					// in _gridOTPControl; other sub-tabs load trips.
					case "OPERATIONAL":

						if (!DateCheck()) return;

						if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
							DisplayCulledMessage();

						if (((TabItem) tcOperational.SelectedItem).Header.ToString().Equals("On Time Performance",
							StringComparison.InvariantCultureIgnoreCase))
						{
							var cust = (Customer) custLookupControl.DataContext;
							// When no customer is selected, the customer id 0 is passed.
							int custId = cust == null ? 0 : cust.CustomerId;

							// The On Time Performance control is expected to be the first child of
							// _gridOTPControl.
							var ct = (OPTReportControl1) _gridOTPControl.Children[0];
							ct.GetData(datePickerTripSheet.SelectedDate.Value, datePickerTripSheetTo.SelectedDate.Value,
								GetSelectedFundingSources(), GetSelectedRuns(), GetSelectedDrivers(),
								GetSelectedVehicles(),
								custId,
								_dictEmp, GetSelectedSpaceTypes());
						}
						else
						{
							try
							{
								BeginGetTripsWithStrokes();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
						}

						break;

					case "VEHICLE LOGIN":

						if (!DateCheck()) return;

						var vehLog = ((App) Application.Current).GetReportServiceClient();
						vehLog.GetVehicleLoginCountsCompleted += getVehicLoginsProxy_GetVehicleLoginCountsCompleted;

						// The third argument is true unless the by-run radio is checked, and an
						// unset (null) radio also gives true.
						vehLog.GetVehicleLoginCountsAsync(((App) Application.Current).WCFToken,
							((App) Application.Current).User.SVClientId,
							(radioDLByRun.IsChecked == true) ? false : true,
							datePickerTripSheet.SelectedDate.Value.ToShortDateString(),
							datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());

						break;

					case "UNPERFORMED RUNS":

						if (!DateCheck()) return;

						BeginGetUnperformedRuns();
						break;

					case "TIME KEEPING":

						// This tab loads no data; it only points the user to the other report.
						MessageBox.Show("Please use link to 'advanced Time-Keeping report'");
						break;

					case "REVENUE":

						if (!DateCheck()) return;

						if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
							DisplayCulledMessage();

						tabControlMain.Visibility = Visibility.Hidden;

						Cursor = Cursors.Wait;

						// The maximum is the inclusive number of days. For example, the 1st to the
						// 3rd gives (3 − 1) + 1 = 3.
						progressBar2.Minimum = 0;
						progressBar2.Maximum = (datePickerTripSheetTo.SelectedDate.Value -
						                        datePickerTripSheet.SelectedDate.Value).Days + 1;
						progressBar2.Value = 0;
						gridProgress.Visibility = Visibility.Visible;
						gridProgress.Opacity = 0;
						StoryboardProgressFadeIn.Begin();

						// Scheduled days from an earlier generation are cleared before the new
						// report starts.
						_ucRevControl.RevReportUtil.ClearSchDays();
						// Each handler is removed before it is added, so after several Revenue
						// runs on the same RevReportUtil each event still fires the handler once.
						_ucRevControl.RevReportUtil.OnDataLoaded -= revReportUtil_OnDataLoaded;
						_ucRevControl.RevReportUtil.OnDataLoaded += revReportUtil_OnDataLoaded;
						_ucRevControl.RevReportUtil.OnLoadStatusdChanged -= revReportUtil_OnLoadStatusdChanged;
						_ucRevControl.RevReportUtil.OnLoadStatusdChanged += revReportUtil_OnLoadStatusdChanged;

						_ucRevControl.RevReportUtil.OnUpdateDistanceStart -= RevReportUtil_OnUpdateDistanceStart;
						_ucRevControl.RevReportUtil.OnUpdateDistanceStart += RevReportUtil_OnUpdateDistanceStart;
						_ucRevControl.RevReportUtil.OnUpdateDistanceEnd -= RevReportUtil_OnUpdateDistanceEnd;
						_ucRevControl.RevReportUtil.OnUpdateDistanceEnd += RevReportUtil_OnUpdateDistanceEnd;
						_ucRevControl.RevReportUtil.OnUpdateDistanceStatus -= RevReportUtil_OnUpdateDistanceStatus;
						_ucRevControl.RevReportUtil.OnUpdateDistanceStatus += RevReportUtil_OnUpdateDistanceStatus;

						// Vehicle group, employee and funding source filters are gathered here and
						// passed to GenerateReport along with the date range.
						var _expression = GetVehicleGroupExpression();
						var fundingSourceIdList = GetSelectedFundingSources();

						_ucRevControl.RevReportUtil.GenerateReport(
							datePickerTripSheet.SelectedDate.Value,
							datePickerTripSheetTo.SelectedDate.Value,
							_allEmployees.ToList(),
							_allFundingSources.ToList(), _expression,
							fundingSourceIdList.ToList());
						break;
				}
			}
		}

		/// <summary>
		/// Runs during the distance-update phase, whose bar maximum is set in
		/// RevReportUtil_OnUpdateDistanceStart. Each event adds one step, and the status text is
		/// posted to the UI thread through Dispatcher.BeginInvoke.
		/// </summary>
		private void RevReportUtil_OnUpdateDistanceStatus(object sender)
		{
			progressBar2.Value++;
			RevenueReportUtil rep = (RevenueReportUtil) sender;
			Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus,
				rep.UpdateDistanceStatusString);
		}


		/// <summary>
		/// Ends the distance phase the same way a data load ends: the tabs come back, the overlay
		/// fades, and the revenue control is told the multi-day data is ready.
		/// </summary>
		private void RevReportUtil_OnUpdateDistanceEnd(object sender)
		{
			tabControlMain.Visibility = Visibility.Visible;
			FadeOutProgress();

			_ucRevControl.MultiDayDataLoaded();
		}

		/// <summary>
		/// Starts a second progress phase sized by GetTotalRuns, so the bar restarts at zero with
		/// one step per run.
		/// </summary>
		private void RevReportUtil_OnUpdateDistanceStart(object sender)
		{
			RevenueReportUtil rep = (RevenueReportUtil) sender;

			Cursor = Cursors.Wait;

			tabControlMain.Visibility = Visibility.Hidden;
			progressBar2.Value = 0;
			progressBar2.Minimum = 0;
			progressBar2.Maximum = rep.GetTotalRuns();
			gridProgress.Visibility = Visibility.Visible;
			gridProgress.Opacity = 0;
			StoryboardProgressFadeIn.Begin();
		}


		/// <summary>
		/// Adds one step per load-status event, matching the per-day maximum set when the Revenue
		/// report starts, and posts the utility's LoadStatus text.
		/// </summary>
		private void revReportUtil_OnLoadStatusdChanged(object sender)
		{
			RevenueReportUtil rep = (RevenueReportUtil) sender;
			progressBar2.Value++;

			Dispatcher.BeginInvoke(new Action<TextBlock, string>(ChangeTextBlock), textBlockProgressStatus,
				rep.LoadStatus);
		}

		private void revReportUtil_OnDataLoaded(object sender)
		{
			tabControlMain.Visibility = Visibility.Visible;
			FadeOutProgress();
			_ucRevControl.MultiDayDataLoaded();
		}

		/// <summary>
		/// Restores the cursor, binds the employee time list through a ListCollectionView, and lets
		/// the utility build its printable reports into the scroll panel.
		/// </summary>
		private void timeKeepngPrintUtil_OnDataLoaded(object sender)
		{
			Cursor = Cursors.Arrow;
			TimeKeepingPrintUtil rep = (TimeKeepingPrintUtil) sender;
			dataGridTimeKeeping.ItemsSource = new ListCollectionView(rep.EmployeeTimeList);
			rep.PopulateStackPanelWithReports(_stackPanelScrollTimeKeeping);
		}

		private void getVehicLoginsProxy_GetVehicleLoginCountsCompleted(object sender,
			GetVehicleLoginCountsCompletedEventArgs e)
		{
			// An empty result whose end date is on or before _culledDate shows the culled-data
			// message. The grid is still bound either way.
			if (e.Result.Count == 0)
			{
				if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
					DisplayCulledMessage();
			}

			// Column headers swap with the grouping. By run, the main grid's column 1 reads "Run"
			// and the detail grid's column 3 reads "Vehicle"; otherwise the two are reversed.
			_dataGridVehicLogin.Columns[1].Header = (radioDLByRun.IsChecked == true) ? "Run" : "Vehicle";
			_dataGridVehicLoginDetail.Columns[3].Header = (radioDLByRun.IsChecked == true) ? "Vehicle" : "Run";

			_dataGridVehicLogin.ItemsSource = e.Result;
			// For example, 12 rows grouped by vehicle gives "12 distinct vehicles".
			_textBlockNumLoginVehic.Text = e.Result.Count.ToString() +
			                               ((radioDLByRun.IsChecked == true) ? " distinct runs" : " distinct vehicles");
		}

		private void getAuthProxy_GetTripAuthorizationsCompleted(object sender,
			GetTripAuthorizationsCompletedEventArgs e)
		{
			// On a service error the UI is restored and nothing else runs.
			if (e.Error != null)
			{
				tabControlMain.IsEnabled = true;
				Cursor = Cursors.Arrow;
				MessageBox.Show(e.Error.Message);
				return;
			}

			// When authorizations come back, the controls are hidden and the bar gets one step per
			// authorization. The results are copied into _tripAuthList, and the first batch is
			// requested.
			if (e.Result.Count > 0)
			{
				textBlockProgressStatus.Text = " Checking " + e.Result.Count + " authorizations";
				gridProgress.Visibility = Visibility.Visible;
				gridProgress.Opacity = 1;
				gridControls.Visibility = Visibility.Hidden;
				gridControls.Opacity = 0;

				progressBar2.Value = 0;
				progressBar2.Minimum = 0;
				progressBar2.Maximum = e.Result.Count;

				_tripAuthList = e.Result.ToList();

				StoryboardProgressFadeIn.Begin();

				GetNextUnauthItem();
			}
			else
			{
				tabControlMain.IsEnabled = true;
				Cursor = Cursors.Arrow;
				MessageBox.Show("No Authorizations for selected Funding Source.");
			}
		}

		/// <summary>
		/// Sends the first up to ten authorization ids from the front of _tripAuthList without
		/// removing them; the completed handler removes them. For example, 23 authorizations go out
		/// as batches of 10, 10 and 3.
		/// </summary>
		private void GetNextUnauthItem()
		{
			// get unauth trips for 10 items
			var reportSvceMsgs = ((App) Application.Current).GetReportServiceClient();

			var authList = new ObservableCollection<Guid>();

			for (int i = 0; (i < 10) && (i < _tripAuthList.Count); ++i)
			{
				authList.Add(_tripAuthList[i].AuthId);
			}

			reportSvceMsgs.GetUnauthorizedTripsForAuthsCompleted +=
				getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthsCompleted;
			reportSvceMsgs.GetUnauthorizedTripsForAuthsAsync(((App) Application.Current).User.SVClientId, authList);
		}

		private void getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthsCompleted(object sender,
			GetUnauthorizedTripsForAuthsCompletedEventArgs e)
		{
			// Results are matched to _tripAuthList by position, so the i-th result belongs to the
			// i-th id sent. Only authorizations with at least one unauthorized trip become report
			// items, but every result advances the bar.
			int i = 0;

			foreach (AuthTripCollection tripsAndExcess in e.Result)
			{
				TripAuthorization tripAuth = _tripAuthList[i];

				if (tripsAndExcess.TripList.Count > 0)
				{
					// A new TripAuthorization is built from the listed entry's fields. Any
					// CountInterval other than DAY becomes WEEK.
					_tripAuthReportItemList.Add(new TripAuthReportItem
					{
						ExcessMiles = tripsAndExcess.ExcessMiles,
						TripAuth = new TripAuthorization
						{
							AuthId = tripAuth.AuthId,
							AuthNo = tripAuth.AuthNo,
							CaseManagerName = tripAuth.CaseManagerName,
							CaseManagerPhone = tripAuth.CaseManagerPhone,
							ChargedMilesRemaining = tripAuth.ChargedMilesRemaining,
							Comment = tripAuth.Comment,
							CountInterval =
								tripAuth.CountInterval == TripAuthorization.TripCountInterval.DAY
									? TripAuthorization.TripCountInterval.DAY
									: TripAuthorization.TripCountInterval.WEEK,
							CreBy = tripAuth.CreBy,
							CreDateTime = tripAuth.CreDateTime,
							CustomerId = tripAuth.CustomerId,
							CustomerName = tripAuth.CustomerName,
							Description = tripAuth.Description,
							FromDate = tripAuth.FromDate,
							FundingSourceId = tripAuth.FundingSourceId,
							FundingSourceName = tripAuth.FundingSourceName,
							MaxChargedMiles = tripAuth.MaxChargedMiles,
							NumTrip = tripAuth.NumTrip,
							ProcedureCode = tripAuth.ProcedureCode,
							ToDate = tripAuth.ToDate,
							TripsRemaining = tripAuth.TripsRemaining,
							FutureMiles = tripAuth.FutureMiles,
							FutureTrips = tripAuth.FutureTrips,
							PastPerformedMiles = tripAuth.PastPerformedMiles,
							PastPerformedTrips = tripAuth.PastPerformedTrips,
							UnauthorizedTrips = tripAuth.UnauthorizedTrips,
							UnauthroizedMiles = tripAuth.UnauthroizedMiles
						},
						TripList = tripsAndExcess.TripList
					});
				}

				++i;
				progressBar2.Value++;
			}

			// Removes from the front as many entries as results arrived. Any entries the response
			// did not cover stay and go out again in the next batch.
			for (int j = 0; j < i; ++j)
			{
				_tripAuthList.RemoveAt(0);
			}


			// Loops until every authorization is processed. Then the collected items are bound to
			// the grid and FadeOutProgress runs.
			if (_tripAuthList.Count > 0)
			{
				GetNextUnauthItem();
			}
			else
			{
				_dataGridTripAuth.ItemsSource = _tripAuthReportItemList;
				FadeOutProgress();
			}
		}


		/// <summary>
		/// Handles a single-authorization response by pairing it with _tripAuthList[0] and
		/// advancing the bar by one. It then removes only that entry and continues through
		/// GetNextUnauthItem, which sends batches.
		/// </summary>
		private void getTripAuthReportItemProxy_GetUnauthorizedTripsForAuthCompleted(object sender,
			GetUnauthorizedTripsForAuthCompletedEventArgs e)
		{
			progressBar2.Value++;

			if (e.Result.Count > 0)
				_tripAuthReportItemList.Add(new TripAuthReportItem
				{
					ExcessMiles = e.excessmiles,
					TripAuth = new TripAuthorization
					{
						AuthId = _tripAuthList[0].AuthId,
						AuthNo = _tripAuthList[0].AuthNo,
						CaseManagerName = _tripAuthList[0].CaseManagerName,
						CaseManagerPhone = _tripAuthList[0].CaseManagerPhone,
						ChargedMilesRemaining = _tripAuthList[0].ChargedMilesRemaining,
						Comment = _tripAuthList[0].Comment,
						CountInterval = _tripAuthList[0].CountInterval == TripAuthorization.TripCountInterval.DAY
							? TripAuthorization.TripCountInterval.DAY
							: TripAuthorization.TripCountInterval.WEEK,
						CreBy = _tripAuthList[0].CreBy,
						CreDateTime = _tripAuthList[0].CreDateTime,
						CustomerId = _tripAuthList[0].CustomerId,
						CustomerName = _tripAuthList[0].CustomerName,
						Description = _tripAuthList[0].Description,
						FromDate = _tripAuthList[0].FromDate,
						FundingSourceId = _tripAuthList[0].FundingSourceId,
						FundingSourceName = _tripAuthList[0].FundingSourceName,
						MaxChargedMiles = _tripAuthList[0].MaxChargedMiles,
						NumTrip = _tripAuthList[0].NumTrip,
						ProcedureCode = _tripAuthList[0].ProcedureCode,
						ToDate = _tripAuthList[0].ToDate,
						TripsRemaining = _tripAuthList[0].TripsRemaining,
						FutureMiles = _tripAuthList[0].FutureMiles,
						FutureTrips = _tripAuthList[0].FutureTrips,
						PastPerformedMiles = _tripAuthList[0].PastPerformedMiles,
						PastPerformedTrips = _tripAuthList[0].PastPerformedTrips,
						UnauthorizedTrips = _tripAuthList[0].UnauthorizedTrips,
						UnauthroizedMiles = _tripAuthList[0].UnauthroizedMiles
					},
					TripList = e.Result.ToList()
				});

			_tripAuthList.RemoveAt(0);

			// When the list is empty, the tabs are re-enabled, the cursor restored, the report
			// items bound, and the progress overlay faded out.
			if (_tripAuthList.Count > 0)
			{
				GetNextUnauthItem();
			}
			else
			{
				tabControlMain.IsEnabled = true;
				Cursor = Cursors.Arrow;
				_dataGridTripAuth.ItemsSource = _tripAuthReportItemList;
				gridControls.Opacity = 0;
				gridControls.Visibility = Visibility.Visible;
				StoryboardProgressFadeOut.Begin();
			}
		}
	}
}
