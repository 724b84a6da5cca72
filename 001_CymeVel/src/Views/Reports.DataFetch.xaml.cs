/*
 * Loads report data for the Reports page from remote services. It does this as chains of
 * asynchronous calls, where each completion handler stores its results and then either starts the
 * next call or finishes the chain. Shared fields hold the state between calls: the current date or
 * index, a queue of ids still to fetch, and collections that gather results for binding. Every
 * chain disables the main tab control and fades in a progress panel at the start, then re-enables
 * the tab and fades the panel out at the end. GPS pings are filtered by time, drawn on a map, and
 * reverse-geocoded one at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using SVModel;
using IronXL;
using Microsoft.Maps.MapControl.WPF;
using BingMapsRESTToolkit;
using System.Windows.Media.Animation;
using System.Linq;
using Point = System.Windows.Point;
using Location = Microsoft.Maps.MapControl.WPF.Location;
using CymeVel.Model;
using Xceed.Wpf.Toolkit.Primitives;
using SchAlgoLib.Model;
using Cursors = System.Windows.Input.Cursors;
using CymeVel.Controls;
using System.Diagnostics;
using System.Data;
using System.Dynamic;
using System.Web;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;

namespace CymeVel.Views
{
	/// <summary>
	/// Interaction logic for Reports.xaml
	/// </summary>
	public partial class Reports : Page
	{
		/// <summary>
		/// Handles one dispatch-message response in the chain. Each request is sent for the id at
		/// the head of _selectedRunTemplateIdList, so removing index 0 here marks that id as done.
		/// Another request is sent only while ids remain, which means the grid is bound once, after
		/// the last response.
		/// </summary>
		private void getSmartphoneMessagesProxy_GetDispatchMessagesCompleted(object sender, GetDispatchMessagesCompletedEventArgs e)
		{
			this.progressBar2.Value += 1d;

			// The run number shown is the progress value after it has been incremented, so the
			// first response reports run 1.
			this.Dispatcher.BeginInvoke((Action<TextBlock, string>)ChangeTextBlock, this.textBlockProgressStatus, "Getting messages for run " + Convert.ToInt32(this.progressBar2.Value).ToString() + " of " + Convert.ToInt32(progressBar2.Maximum).ToString());

			_selectedRunTemplateIdList.RemoveAt(0);

			foreach (MDCDispatchMessageExt message in e.Result)
			{
				_mdcDispatchMessages.Add(message);
			}
			
			if (_selectedRunTemplateIdList.Count > 0)
			{
				ReportingServiceClient reportServiceProxy = ((App)Application.Current).GetReportServiceClient();
				reportServiceProxy.GetDispatchMessagesCompleted += new EventHandler<GetDispatchMessagesCompletedEventArgs>(getSmartphoneMessagesProxy_GetDispatchMessagesCompleted);
				// Each round gets a client from the application and attaches this same handler
				// again before it sends the request for the new head of the queue.
				reportServiceProxy.GetDispatchMessagesAsync(((App)Application.Current).User.SVClientId, _selectedRunTemplateIdList[0], datePickerTripSheet.SelectedDate.Value.ToShortDateString());
			}
			else
			{

				// A report date on or before _culledDate shows the culled-data notice. The
				// collected messages are still bound afterwards.
				if (datePickerTripSheet.SelectedDate.Value.Date <= _culledDate.Date)
				{
					DisplayCulledMessage();
				}

				this.tabControlMain.IsEnabled = true;

				// The fade-out only runs when the progress panel is actually showing. The controls
				// grid starts fully transparent so the storyboard can fade it in.
				if (this.gridProgress.Visibility == Visibility.Visible)
				{
					this.gridControls.Opacity = 0;
					this.gridControls.Visibility = Visibility.Visible;
					this.StoryboardProgressFadeOut.Begin();
				}

				this.Cursor = Cursors.Arrow;

				this.dataGridSmartphoneMessages.ItemsSource = _mdcDispatchMessages;
			}
		}

		/// <summary>
		/// Resets every collection and flag used by the trip report, then starts the per-day trip
		/// chain at the From date.
		/// </summary>
		private void BeginGetTripsWithStrokes()
		{
			tabControlMain.IsEnabled = false;

			_dictCustomer = new Dictionary<int, Customer>();
			_routedDistanceUpdated = false;
			_allTripsGetSchDay = new ObservableCollection<Model.SchTrip>();
			_runList = new ObservableCollection<NRun>();
			_curReportDate = datePickerTripSheet.SelectedDate.Value;

			this.Cursor = Cursors.Wait;

			progressBar2.Minimum = 0;
			// Two steps are allowed per day in the range, minus one. A To date two days after the
			// From date gives (2 + 1) * 2 - 1 = 5.
			progressBar2.Maximum = ((datePickerTripSheetTo.SelectedDate.Value - datePickerTripSheet.SelectedDate.Value).Days + 1) * 2 - 1;
			progressBar2.Value = 0;

			gridProgress.Visibility = Visibility.Visible;
			gridProgress.Opacity = 0d;
			this.StoryboardProgressFadeIn.Begin();

			GetNextSchDayTrips();
		}

		/// <summary>
		/// Starts the unperformed-runs chain. It makes one service call per day, from the From date
		/// through the To date.
		/// </summary>
		private void BeginGetUnperformedRuns()
		{
			tabControlMain.IsEnabled = false;

			_allUnperformedRuns = new ObservableCollection<UnperformedRun>();
			_curReportDate = datePickerTripSheet.SelectedDate.Value;

			this.Cursor = Cursors.Wait;

			progressBar2.Minimum = 0;
			// Days + 1 - 1 equals the whole-day difference, because the value only grows when the
			// chain moves to a later day. For a three-day range, Days is 2 and the value rises
			// twice, reaching the maximum of 2. A single-day range gives a maximum of 0.
			progressBar2.Maximum = (datePickerTripSheetTo.SelectedDate.Value - datePickerTripSheet.SelectedDate.Value).Days + 1 - 1;
			progressBar2.Value = 0;

			gridProgress.Visibility = Visibility.Visible;
			gridProgress.Opacity = 0d;
			StoryboardProgressFadeIn.Begin();

			GetNextDayUnperformedRuns();
		}

		/// <summary>
		/// Sends the request for _curReportDate alone. The dates are passed as short date strings
		/// formatted with the current culture.
		/// </summary>
		private void GetNextDayUnperformedRuns()
		{
			this.Dispatcher.BeginInvoke((Action<TextBlock, string>)ChangeTextBlock, this.textBlockProgressStatus, "Getting unperformed runs for " + this._curReportDate.ToShortDateString());

			ReportingServiceClient reportServiceProxy = ((App)Application.Current).GetReportServiceClient();
			reportServiceProxy.GetUnperformedRunsCompleted += new EventHandler<GetUnperformedRunsCompletedEventArgs>(getUnperformedRunsProxy_GetUnperformedRunsCompleted);
			reportServiceProxy.GetUnperformedRunsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curReportDate.ToShortDateString());
		}

		/// <summary>
		/// Adds one day's runs to _allUnperformedRuns. It ends the chain when the day just fetched
		/// is the To date, and otherwise moves on by one day. The end test compares only the Date
		/// parts.
		/// </summary>
		private void getUnperformedRunsProxy_GetUnperformedRunsCompleted(object sender, GetUnperformedRunsCompletedEventArgs e)
		{
			try
			{
				foreach (SVModel.UnperformedRun run in e.Result)
				{
					_allUnperformedRuns.Add(run);
				}

				if (_curReportDate.Date == datePickerTripSheetTo.SelectedDate.Value.Date)
				{
					// Here the culled check uses the To date. The dispatch-message handler uses
					// the From date for the same check.
					if (datePickerTripSheetTo.SelectedDate.Value.Date <= _culledDate.Date)
					{
						DisplayCulledMessage();
					}

					this.dgUnperformedRuns.ItemsSource = _allUnperformedRuns;

					// The summary counts the rows, sums UnperformedTrips over every row, and
					// counts distinct DriverName values. For example, runs with 2, 0 and 3 trips
					// from the same driver give "3 runs, 5 unperformed trips, 1 distinct drivers".
					textBlockUnperformedRunsSummary.Text = _allUnperformedRuns.Count().ToString() + " runs, " + _allUnperformedRuns.Select(x => x.UnperformedTrips).Sum().ToString() + " unperformed trips, " + _allUnperformedRuns.Select(x => x.DriverName).Distinct().Count().ToString() + " distinct drivers";

					FadeOutProgress();
				}
				else
				{
					this._curReportDate = this._curReportDate.AddDays(1d);
					this.progressBar2.Value += 1d;
					this.Dispatcher.BeginInvoke((Action<TextBlock, string>)ChangeTextBlock, this.textBlockProgressStatus, "Getting unperformed runs for " + this._curReportDate.ToShortDateString());

					GetNextDayUnperformedRuns();
				}

			}
			catch (Exception ex)
			{
				// Any exception in this handler is shown along with its stack trace. The progress
				// panel is not faded out on this path.
				MessageBox.Show(ex.Message + "; " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Starts run billing. It clears earlier billing output, then asks the service for every
		/// run id matching the selected funding sources across the date range. The per-run charge
		/// chain starts once those ids come back.
		/// </summary>
		private void BeginGetRunBillingData()
		{
			tabControlMain.IsEnabled = false;

			this.stackPanelBilling.Children.Clear();
			this.stackPanelScroll.Children.Clear();
			this.stackPanelLogisticareScroll.Children.Clear();

			dataGridTripSheet.ItemsSource = null;
			dataGridTripBilling.ItemsSource = null;
			dgBillingRuns.ItemsSource = null;
			dgBillingRunsLegs.ItemsSource = null;

			_runChargeList = new ObservableCollection<RunCharge>();

			_dictCustomer = new Dictionary<int, Customer>();
			_routedDistanceUpdated = false;
			_allTripsGetSchDay = new ObservableCollection<Model.SchTrip>();
			_runList = new ObservableCollection<NRun>();
			_curReportDate = datePickerTripSheet.SelectedDate.Value;

			this.Cursor = Cursors.Wait;

			progressBar2.Minimum = 0;
			// This maximum is temporary. The id-list handler replaces it with the number of runs
			// returned.
			progressBar2.Maximum = (datePickerTripSheetTo.SelectedDate.Value - datePickerTripSheet.SelectedDate.Value).Days + 1;
			progressBar2.Value = 0;

			gridProgress.Visibility = Visibility.Visible;
			gridProgress.Opacity = 0d;
			this.StoryboardProgressFadeIn.Begin();

			var svServiceProxy = ((App)Application.Current).GetSVServiceClient();
			
			ObservableCollection<int> selectedFundingSources = new ObservableCollection<int>();
			foreach (int fsId in GetSelectedFundingSources())
			{
				selectedFundingSources.Add(fsId);
			}

			svServiceProxy.GetRunIdsForFundingSourceAndDateRangeCompleted += new EventHandler<CymeVel.SVServiceReference.GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs>(getRunIdProxy_GetRunIdsForFundingSourceAndDateRangeCompleted);
			svServiceProxy.GetRunIdsForFundingSourceAndDateRangeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selectedFundingSources, _curReportDate.ToShortDateString(), datePickerTripSheetTo.SelectedDate.Value.ToShortDateString());
		}

		/// <summary>
		/// Picks at most one message, in this order: a service error, then no run ids, then no
		/// billing items. The per-run chain starts only when none of these applies.
		/// </summary>
		private void getRunIdProxy_GetRunIdsForFundingSourceAndDateRangeCompleted(object sender, CymeVel.SVServiceReference.GetRunIdsForFundingSourceAndDateRangeCompletedEventArgs e)
		{
			string msg = string.Empty;
			if (!string.IsNullOrEmpty(e.errorMsg))
			{
				msg = e.errorMsg;
			}
			else if (e.Result.Count == 0)
			{
				msg = "No trips for specified funding source for selected date range.";
			}
			else if (e.fundingSourceBillingItems.Count == 0)
			{
				msg = "No run related charges for specified funding source.";
			}
			else
			{
				_fundingSourceRunIdx = 0;
				// Copies the ids into a list and stores the billing items for reuse.
				// GetRunBillingData reads both of them on every call.
				_fundingSourceRunIdList = e.Result.ToList();
				progressBar2.Maximum = _fundingSourceRunIdList.Count;
				progressBar2.Minimum = 0;
				_fundingSourceBillingItems = e.fundingSourceBillingItems;
				GetRunBillingData();
			}

			// Every failure case restores the cursor, shows the message and hides the progress
			// panel. The success path leaves all of this to the charge chain.
			if (!string.IsNullOrEmpty(msg))
			{
				Cursor = Cursors.Arrow;
				MessageBox.Show(msg);
				FadeOutProgress();
			}
		}

		/// <summary>
		/// Requests the charges for the run at _fundingSourceRunIdx. The charge type and options
		/// are read from the controls on each call, so changes made during the chain affect later
		/// runs.
		/// </summary>
		private void GetRunBillingData()
		{
			this.Dispatcher.BeginInvoke((Action<TextBlock, string>)ChangeTextBlock, this.textBlockProgressStatus, "Getting run charges for " + _fundingSourceRunIdList[_fundingSourceRunIdx].ToString() + " (" + (this._fundingSourceRunIdx + 1).ToString() + " of " + this._fundingSourceRunIdList.Count.ToString() + ")");

			RunCharge.RunChargeType runChargeType;
			// IsChecked is a nullable bool, so an unchecked or indeterminate hourly radio both
			// fall through to mileage.
			if (radioRunHour.IsChecked == true)
			{
				runChargeType = RunCharge.RunChargeType.Hourly;
			}
			else
			{
				runChargeType = RunCharge.RunChargeType.Mileage;
			}

			ObservableCollection<int> selectedFundingSources = new ObservableCollection<int>();
			foreach (int fsId in GetSelectedFundingSources())
			{
				selectedFundingSources.Add(fsId);
			}

			var svServiceProxy = ((App)Application.Current).GetSVServiceClient();

			svServiceProxy.GetRunChargesForSpecificRunCompleted += new EventHandler<GetRunChargesForSpecificRunCompletedEventArgs>(reportProxy_GetRunChargesForSpecificRunCompleted);
			// Mileage uses the rounded calculation method. A null state on the recurring,
			// one-row-per-event and performed checkboxes is sent as false. The last argument reads
			// IsChecked.Value directly.
			svServiceProxy.GetRunChargesForSpecificRunAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _fundingSourceRunIdList[_fundingSourceRunIdx], runChargeType, selectedFundingSources, _fundingSourceBillingItems, RunCharge.MileChargeCalMethod.UseRounded, checkBoxRunBillingJustRecurring.IsChecked ?? false, checkBoxOneRowPerCapEvent.IsChecked ?? false, checkBoxJustPerformed.IsChecked.GetValueOrDefault() == true, radioUseActualTimes.IsChecked.Value);
		}

		/// <summary>
		/// Counts one run as done, then either stops the chain on a service error or adds this
		/// run's charges and moves on. On an error, the charges already gathered are not bound.
		/// </summary>
		private void reportProxy_GetRunChargesForSpecificRunCompleted(object sender, GetRunChargesForSpecificRunCompletedEventArgs e)
		{
			this.progressBar2.Value += 1d;

			if (!string.IsNullOrEmpty(e.errorMsg))
			{
				MessageBox.Show(e.errorMsg);
				FadeOutProgress();
				this.dgBillingRuns.ItemsSource = null;
			}
			else
			{
                foreach (RunCharge runCharge in e.Result)
                {
                    _runChargeList.Add(runCharge);
                }

                // The chain ends after the response for the last index. Only then does the billing
                // view switch from the trips tab control to the runs tab control and bind the
                // combined list.
                if (this._fundingSourceRunIdx == this._fundingSourceRunIdList.Count() - 1)
                {
                    FadeOutProgress();
                    tabControlBillingTrips.Visibility = Visibility.Hidden;
                    tabControlBillingRuns.Visibility = Visibility.Visible;
                    dgBillingRuns.ItemsSource = _runChargeList;

                }
                else
                {
                    _fundingSourceRunIdx += 1;
                    GetRunBillingData();
                }
            }
		}
		
		/// <summary>
		/// Ends a loading phase. The fade-in storyboard is stopped before the fade-out starts, and
		/// the controls grid is shown from zero opacity.
		/// </summary>
		private void FadeOutProgress()
		{
			StoryboardProgressFadeIn.Stop();
			tabControlMain.IsEnabled = true;
			gridControls.Opacity = 0d;
			gridControls.Visibility = Visibility.Visible;
			StoryboardProgressFadeOut.Begin();
		}

		/// <summary>
		/// Requests the trips for _curReportDate only, passing that date as both the start and end
		/// of the range, together with every current filter selection.
		/// </summary>
		private void GetNextSchDayTrips()
		{
			this.Dispatcher.BeginInvoke((Action<TextBlock, string>)ChangeTextBlock, this.textBlockProgressStatus, "Getting trips for " + this._curReportDate.ToShortDateString());

			var svServiceProxy = ((App)Application.Current).GetSVServiceClient();

			// With no customer chosen in the lookup control, customer id 0 is sent.
			int customerId = custLookupControl.DataContext == null ? 0 : ((Customer)custLookupControl.DataContext).CustomerId; 

			svServiceProxy.GetSchTripsAsSchDayWithStrokesCompleted += new EventHandler<GetSchTripsAsSchDayWithStrokesCompletedEventArgs>(client_GetSchTripsAsSchDayWithStrokesCompleted);
			svServiceProxy.GetSchTripsAsSchDayWithStrokesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curReportDate.ToShortDateString(), _curReportDate.ToShortDateString(), GetSelectedFundingSources(), GetSelectedRuns(), GetSelectedDrivers(), GetSelectedVehicles(), GetSelectedSpaceTypes(), customerId, Guid.Empty);
		}

		private ObservableCollection<string> GetSelectedSpaceTypes()
		{
			ObservableCollection<string> selectedSpaceTypes = new ObservableCollection<string>();
			// These helpers cast the combo box's ItemsSource to a List, so it must be set to that
			// list type before they are called.
			foreach (SpaceTypeSelect spaceTypeSelect in (List<SpaceTypeSelect>)(cboSpaceType.ItemsSource))
			{
				if (spaceTypeSelect.Selected)
				{
					selectedSpaceTypes.Add(spaceTypeSelect.SpaceType.SpaceType);
				}
			}
			return selectedSpaceTypes;
		}

        /// <summary>
        /// Rebuilds the space-type choices with none selected. Inactive types are included only
        /// while the show-inactive checkbox is checked.
        /// </summary>
        private void SetSpaceTypeDropdown()
        {
			List<SpaceTypeSelect> spaceTypeList = new List<SpaceTypeSelect>();

			foreach (NSpaceType spaceTypeLocal in ((App)Application.Current).SpaceTypes.Where(x => !x.Inactive || _checkBoxShowInactiveSpaceTypes.IsChecked.Value).ToList())
			{
				spaceTypeList.Add(new CymeVel.Model.SpaceTypeSelect { SpaceType = spaceTypeLocal , Selected = false });
			}

			cboSpaceType.ItemsSource = spaceTypeList;
		}

		private ObservableCollection<int> GetSelectedFundingSources()
		{
			ObservableCollection<int> selectedFundingSources = new ObservableCollection<int>();
			foreach (FundingSourceSelect fundingSourceSelect in (List<FundingSourceSelect>)(cboFundingSource.ItemsSource))
			{
				// Entries whose id is 0 are never sent, even when they are selected. The run,
				// driver and vehicle helpers below follow the same rule.
				if (fundingSourceSelect.Selected && fundingSourceSelect.FundingSource.FundingSourceId != 0)
				{
					selectedFundingSources.Add(fundingSourceSelect.FundingSource.FundingSourceId);
				}
			}
			return selectedFundingSources;
		}

		private ObservableCollection<int> GetSelectedRuns()
        {
			ObservableCollection<int> selectedRuns = new ObservableCollection<int>();
			foreach (TemplateRunSelect templateRun in (List<TemplateRunSelect>)(cboRun.ItemsSource))
			{
				if (templateRun.Selected && templateRun.Run.WorkTemplateId != 0)
				{
					selectedRuns.Add(templateRun.Run.WorkTemplateId);
				}
			}
			return selectedRuns;
		}

		private ObservableCollection<int> GetSelectedDrivers()
		{
			ObservableCollection<int> selectedDrivers = new ObservableCollection<int>();
			foreach (EmployeeSelect driver in (List<EmployeeSelect>)cboEmployee.ItemsSource)
            {
				if (driver.Selected && driver.Employee.EmployeeId != 0)
				{
					selectedDrivers.Add(driver.Employee.EmployeeId);
				}

			}
			return selectedDrivers;
		}

		private ObservableCollection<int> GetSelectedVehicles()
        {
			ObservableCollection<int> selectedVehicles = new ObservableCollection<int>();
			foreach (VehicleSelect vehicle in (List<VehicleSelect>)cboVehicle.ItemsSource)
			{
				if (vehicle.Selected && vehicle.Vehicle.VehicleId != 0)
				{
					selectedVehicles.Add(vehicle.Vehicle.VehicleId);
				}

			}
			return selectedVehicles;
		}


		/// <summary>
		/// Handles the GPS ping response: it filters by time, binds the grid, draws the map and
		/// starts geocoding. An empty result for a date on or before _culledDate shows the culled
		/// notice and returns before anything is bound.
		/// </summary>
		private void getGPSProxy_GetGPSCompleted(object sender, GetGPSCompletedEventArgs e)
		{
			if (e.Result.Count == 0)
			{
				if (datePickerTripSheet.SelectedDate.Value.Date <= _culledDate.Date)
				{
					DisplayCulledMessage();
					this.Cursor = Cursors.Arrow;
					return;
				}
			}

			_gpsPingsExt = new List<GPSPingExt>();
					
			DateTime? fromDateTime = null, toDateTime = null;

			// Each time bound is the selected date plus the picker's hour, minute and second. A
			// bound left empty leaves that side of the window open, and both bounds are inclusive.
			if (_timePickerGPSFromTime.Value.HasValue)
			{
				fromDateTime = new DateTime(datePickerTripSheet.SelectedDate.Value.Year, datePickerTripSheet.SelectedDate.Value.Month, datePickerTripSheet.SelectedDate.Value.Day, _timePickerGPSFromTime.Value.Value.Hour, _timePickerGPSFromTime.Value.Value.Minute, _timePickerGPSFromTime.Value.Value.Second);
			}
			if (_timePickerGPSToTime.Value.HasValue)
			{
				toDateTime = new DateTime(datePickerTripSheet.SelectedDate.Value.Year, datePickerTripSheet.SelectedDate.Value.Month, datePickerTripSheet.SelectedDate.Value.Day, _timePickerGPSToTime.Value.Value.Hour, _timePickerGPSToTime.Value.Value.Minute, _timePickerGPSToTime.Value.Value.Second);
			}

			foreach (GPSPing gpsPingFiltered in e.Result.Where(gp => (!fromDateTime.HasValue || gp.DateTime >= fromDateTime.Value) && (!toDateTime.HasValue || gp.DateTime <= toDateTime.Value)).ToList())
			{
				// The ping is copied into the extended type with an empty address. Geocoding fills
				// the address in later by index.
				_gpsPingsExt.Add(new GPSPingExt()
				{
					Address = string.Empty,
					Altitude = gpsPingFiltered.Altitude,
					DateTime = gpsPingFiltered.DateTime,
					Direction = gpsPingFiltered.Direction,
					GPSPingId = gpsPingFiltered.GPSPingId,
					Latitude = gpsPingFiltered.Latitude,
					Longitude = gpsPingFiltered.Longitude,
					MDCID = gpsPingFiltered.MDCID,
					Speed = gpsPingFiltered.Speed,
					VehicleId = gpsPingFiltered.VehicleId
				});
			}
			dgGPS.ItemsSource = _gpsPingsExt;
			this.CreateGPSMapLayer();

			// Reverse geocoding starts at index 0 only when some ping passed the filter. The
			// progress bar range is the ping count.
			if (_gpsPingsExt.Count > 0)
			{
				this.stackPanelProgress.Visibility = Visibility.Visible;

				textBlockProgress.Text = "Getting the address for " + this._gpsPingsExt.Count.ToString() + " coordinates...";
				progressBar1.Minimum = 0;
				progressBar1.Maximum = _gpsPingsExt.Count();
				ReverseGeocode(0);
			}

			this.Cursor = Cursors.Arrow;
		}
		
		/// <summary>
		/// Redraws the GPS layer. It plots the selected grid rows when there are any and every row
		/// otherwise, then fits the view to the plotted points.
		/// </summary>
		private void CreateGPSMapLayer()
		{
			List<Location> bounds = new List<Location>();
			this.mapGPS.MapLayerCurGPS.Children.Clear();

			if (this.dgGPS.SelectedItems == null || this.dgGPS.SelectedItems.Count == 0)
			{
				foreach (GPSPingExt gpsPing in this.dgGPS.ItemsSource)
				{
					Button btnGPSPing = new Button();
					btnGPSPing.DataContext = gpsPing;
					// A moving ping uses a style keyed by "ButtonGPS_" plus its direction, capped
					// at 18 in height and width. A stationary ping, or a direction with no
					// matching resource, gets the small round blue style.
					if (gpsPing.Speed != 0d)
					{
						Style gpsPingButtonStyle;
						if ((gpsPingButtonStyle = (Style)((App)Application.Current).Resources["ButtonGPS_" + gpsPing.Direction]) != null)
						{
							btnGPSPing.Style = gpsPingButtonStyle;
							double size;
							btnGPSPing.MaxHeight = btnGPSPing.MaxWidth = size = 18d;
						}
						else
						{
							btnGPSPing.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
						}
					}
					else
					{
						btnGPSPing.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
					}
					Grid gridGPS = ((App)Application.Current).CreateGPSPingToolTip(gpsPing);
					ToolTipService.SetToolTip(btnGPSPing, gridGPS);
					Location location = new Location(gpsPing.Latitude, gpsPing.Longitude);
					this.mapGPS.MapLayerCurGPS.AddChild(btnGPSPing, location, PositionOrigin.Center);
					bounds.Add(location);
				}
			}
			else
			{
				foreach (GPSPingExt gpsPing in this.dgGPS.SelectedItems)
				{
					Button btnGPSPing = new Button();
					btnGPSPing.DataContext = gpsPing;
					if (gpsPing.Speed != 0d)
					{
						Style gpsPingButtonStyle;
						if ((gpsPingButtonStyle = (Style)((App)Application.Current).Resources["ButtonGPS_" + gpsPing.Direction]) != null)
						{
							btnGPSPing.Style = gpsPingButtonStyle;
							double size;
							btnGPSPing.MaxHeight = btnGPSPing.MaxWidth = size = 18d;
						}
						else
						{
							btnGPSPing.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
						}
					}
					else
					{
						btnGPSPing.Style = (Style)((App)Application.Current).Resources["RoundButtonBlueSmall"];
					}
					Grid gridGPS = ((App)Application.Current).CreateGPSPingToolTip(gpsPing);
					ToolTipService.SetToolTip(btnGPSPing, gridGPS);
					Location location = new Location(gpsPing.Latitude, gpsPing.Longitude);
					this.mapGPS.MapLayerCurGPS.AddChild(btnGPSPing, location, PositionOrigin.Center);
					bounds.Add(location);
				}
			}

			mapGPS.SetView(new LocationRect(bounds));
		}


		/// <summary>
		/// Stores the index in _curPingIdx because the async response handler reads it to know
		/// which ping to update.
		/// </summary>
		private void ReverseGeocode(int pingIdx)
		{
			_curPingIdx = pingIdx;
			progressBar1.Value = _curPingIdx;

			var gpsPing = _gpsPingsExt[pingIdx];

			ReverseGeocodeRequest request = new ReverseGeocodeRequest()
			{
				Point = new BingMapsRESTToolkit.Coordinate
				{
					Latitude = gpsPing.Latitude,
					Longitude = gpsPing.Longitude
				},
				IncludeEntityTypes = new List<BingMapsRESTToolkit.EntityType>
				{
					BingMapsRESTToolkit.EntityType.AdminDivision1,
					BingMapsRESTToolkit.EntityType.CountryRegion,
					BingMapsRESTToolkit.EntityType.Address,
					BingMapsRESTToolkit.EntityType.AdminDivision2
				},
				IncludeNeighborhood = true,
				IncludeIso2 = true,
				BingMapsKey = string.IsNullOrEmpty(mapGPS._mapSessionId) ? ((App)Application.Current).BingMapKey : this.mapGPS._mapSessionId
			};
            ProcessReverseGeocodeRequest(request);
		}

		/// <summary>
		/// Sends one reverse-geocode request and awaits the response, so the pings are handled one
		/// after another rather than in parallel. The next ping is requested only after this ping's
		/// address has been stored.
		/// </summary>
		private async void ProcessReverseGeocodeRequest(BaseRestRequest request)
		{
			try
			{

				Response response = await ServiceManager.GetResponseAsync(request);

				// The chain goes on only for a 200 response with at least one resource, and the
				// first resource's formatted address is used.
				if (response.StatusCode == 200 && response.ResourceSets.Count() > 0 && response.ResourceSets[0].Resources.Length > 0)
				{
					BingMapsRESTToolkit.Location location = (BingMapsRESTToolkit.Location)response.ResourceSets[0].Resources[0];

					_gpsPingsExt[_curPingIdx].Address = location.Address.FormattedAddress;

					// The last index hides the progress panel. Any earlier index asks for the next
					// ping, so the chain makes exactly one request per ping.
					if (_curPingIdx < _gpsPingsExt.Count() - 1)
					{
						ReverseGeocode(_curPingIdx + 1);
					}
					else
					{
						this.stackPanelProgress.Visibility = Visibility.Hidden;
					}
				}
			}
			catch (Exception)
			{
				// An exception hides the progress panel and stops the chain. Pings after the
				// failed one keep their empty addresses.
				this.stackPanelProgress.Visibility = Visibility.Hidden;
			}
		}
    }
}
