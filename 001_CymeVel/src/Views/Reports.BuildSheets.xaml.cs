/*
 * Builds the printable trip sheets for the Reports page, one driver at a time, and places them in
 * two scroll panels. CreateFTReport adds one fixed-size bordered form per trip for the FT295 or
 * FT296 style. CreateTripSheetReport clears both panels and fills either the column-defined custom
 * sheet or the one style-specific control chosen by LogisticareLogSheetStyle. Some style controls
 * refuse a row when AddRow returns false, and the code then adds the control and starts a new one.
 * Both methods read the drivers from _employeeTriplist and the trips from _allTripsGetSchDay.
 * CreateTripSheetReport then replaces _allTripsGetSchDay with only the trips it placed on sheets
 * and binds that list to the export grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CymeVel.Views {
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : System.Windows.Controls.Page {

		/// <summary>
		/// Adds one Border per trip to stackPanelLogisticareScroll, with drivers in last-name then
		/// first-name order and each driver's trips sorted by service date and then pickup event
		/// sequence. It does not clear the panel first, so anything already there stays above the
		/// new forms.
		/// </summary>
		void CreateFTReport() {

			// Rebuilds _employeeTriplist before the loop below reads it.
			CreateEmployeeTripList();
			foreach (var employee in
				_employeeTriplist.OrderBy(x => x.LastName).ThenBy(x => x.FirstName)) {
				List<Model.SchTrip> driverTrips;

				// If any employee is selected, trips are matched on the trip's own
				// DriverEmployeeId. Otherwise they are matched on the employee of the trip's run,
				// so trips without a TripRun drop out of that branch because the null-conditional
				// gives no match.
				if (_allEmployees.Where(x => x.Selected)
					.Count() > 0) {
					driverTrips = _allTripsGetSchDay
						.Where(x => x.DriverEmployeeId == employee.EmployeeId)
						.OrderBy(x => x.ServiceDate)
						.ThenBy(x => x.PickupEvent.EventSequence)
						.ToList();
				} else {
					driverTrips = _allTripsGetSchDay
						.Where(x => x.TripRun?.EmployeeId == employee.EmployeeId)
						.OrderBy(x => x.ServiceDate)
						.ThenBy(x => x.PickupEvent.EventSequence)
						.ToList();
				}

				foreach (Model.SchTrip trip in driverTrips) {
					Border b = new Border();

					// Each form gets a fixed box 768 wide and 1024 high.
					b.Height = 1024;
                    b.Width = 768;

                    // Looks up the HICFA values for the trip's funding source. The row whose RowId
                    // is Guid.Empty serves a funding source with no AddlCoRowId, and any other row
                    // matches on AddlCoRowId itself. If nothing matches, hicfa is null.
                    SVModel.HICFAValues hicfa = _hicfValues
						.Where(x => (x.RowId == Guid.Empty && trip.FundingSource.AddlCoRowId == null) || x.RowId == trip.FundingSource.AddlCoRowId)
						.FirstOrDefault();

					Model.TripSheetDisplayOptions.LogisticareStyle style = Model.TripSheetDisplayOptions.LogisticareLogSheetStyle;
					// Only FT295 and FT296 put a form in the border. With any other style the
					// empty border is still added to the panel.
					switch (style) {
						case Model.TripSheetDisplayOptions.LogisticareStyle.FT295:
							User_Controls._295Form form295 = new User_Controls._295Form(employee, trip, hicfa);
							form295.DataContext = trip;
							b.Child = form295;
							break;
						case Model.TripSheetDisplayOptions.LogisticareStyle.FT296:
							User_Controls._296Form form296 = new User_Controls._296Form(trip, hicfa);
							form296.DataContext = trip;
							b.Child = form296;
							break;
					}

					this.stackPanelLogisticareScroll.Children.Add(b);
				}
			}
		}

		/// <summary>
		/// Trips are shown only when their count is at most MAX_TRIP_FOR_PRINT. Within that limit,
		/// each driver with trips gets one sheet, or several pages for the paging styles, and every
		/// trip shown is also collected for the export grid.
		/// </summary>
		void CreateTripSheetReport() {

			// The custom tab fills stackPanelScroll with TripSheetPrintPage1. The standard tab
			// fills stackPanelLogisticareScroll with the control for the configured style.
			bool isStandardSheet = UserLookingAtStandardTab();

			// Both panels are cleared so that running the report again replaces the earlier sheets
			// instead of adding to them.
			stackPanelScroll.Children.Clear();
			stackPanelLogisticareScroll.Children.Clear();

			UpdateGridInfo();

			this._driversForTrips = new List<int>();
			var allTripsUsed = new ObservableCollection<Model.SchTrip>();

			if (_allTripsGetSchDay.Count <= Reports.MAX_TRIP_FOR_PRINT) {

				if (!isStandardSheet) {
					Tools.TripSheetDisplayTool.ConfigureDataGrid(this.dataGridExportCustom, Tools.TripSheetColDefTool.CurActiveTripSheetDef);
				} else {
					Tools.TripSheetDisplayTool.ConfigureDataGrid(this.dataGridExportStandard, Model.TripSheetDisplayOptions.LogisticareLogSheetStyle);
				}

				ObservableCollection<Model.SchTrip> dataGridList = new ObservableCollection<Model.SchTrip>();
				Model.SchTrip myTrip = new Model.SchTrip();

				// pageOffset is set from GetTotalPages(5) for the first driver and then reused for
				// every later driver. It is recomputed only while that call keeps returning 0.
				int pageOffset = 0;
				Dictionary<int, decimal> chargesPerRun = this.GetTotalChargesPerRuns();
				decimal totalCharges = 0;
				// The PTS page counter runs across all drivers, so page numbers keep rising from
				// one driver's sheets to the next.
				int ptsPageNumber = 0;

				foreach (var employee in _employeeTriplist.OrderBy(x => x.LastName).ThenBy(x => x.FirstName)) {
					pageOffset = pageOffset == 0 ? GetTotalPages(5) : pageOffset;
					// Trips that already have a run are preferred. Only when a driver has none of
					// those are all of that driver's trips used.
					List<Model.SchTrip> driverTrips = _allTripsGetSchDay
						.Where(x => x.DriverEmployeeId == employee.EmployeeId && x.TripRun != null)
						.OrderBy(x => x.ServiceDate)
						.ThenBy(x => x.PickupEvent.EventSequence)
						.ToList();

					if (driverTrips.Count() == 0) {
						driverTrips = _allTripsGetSchDay
							.Where(t => t.DriverEmployeeId == employee.EmployeeId)
							.OrderBy(x => x.ServiceDate)
							.ThenBy(t => t.PickupEvent.EventSequence)
							.ToList();
					}

					// Drivers with no trips get no sheet and are not added to _driversForTrips.
					if (driverTrips.Count() > 0) {

						string odoBegin = string.Empty;
						string odoEnd = string.Empty;
						if (driverTrips.Count() > 0) {
							// The first trip in sorted order supplies the run used for the sheet
							// header, the odometer text and the charge total.
							myTrip = driverTrips.ElementAt(0);

							// If the first trip has no run, the run is looked up by the pickup
							// event's RunId and attached to that trip object. The object is the
							// one in _allTripsGetSchDay, so the shared list is changed too.
							if (myTrip.TripRun == null) {
								SVModel.NRun myRun = this._runList.Where(x => x.RunId.Equals(myTrip.PickupEvent.RunId)).FirstOrDefault();
								if (myRun != null)
									myTrip.TripRun = new Model.SchRun(myRun, false);
							}

							// TripRun can still be null here when the first trip has no run and
							// no matching run is found in _runList, and then the total is 0.
							totalCharges = (myTrip.TripRun != null && chargesPerRun.ContainsKey(myTrip.TripRun.RunId)) ? chargesPerRun[myTrip.TripRun.RunId] : 0;

							// Each string is an optional time followed by "Odometer:" and the
							// reading. For example, a pullout time and a begin reading of 12345
							// give "<time>, Odometer:12345". With no time and no reading the
							// string is just "Odometer:".
							odoBegin = (myTrip.TripRun?.PulloutDateTime != null) ? myTrip.TripRun.PulloutDateTime.Value.ToString((Application.Current as App).TimeFormatString) : string.Empty;
							odoEnd = (myTrip.TripRun?.PullinDateTime != null) ? myTrip.TripRun.PullinDateTime.Value.ToString((Application.Current as App).TimeFormatString) : string.Empty;
							odoBegin += string.IsNullOrEmpty(odoBegin) ? "Odometer:" : ", Odometer:";
							odoEnd += string.IsNullOrEmpty(odoEnd) ? "Odometer:" : ", Odometer:";
							odoBegin += (myTrip.TripRun?.OdometerBegin != null) ? myTrip.TripRun.OdometerBegin.Value.ToString() : string.Empty;
							odoEnd += (myTrip.TripRun?.OdometerEnd != null) ? myTrip.TripRun.OdometerEnd.Value.ToString() : string.Empty;
						}

						// HICFA values are only looked up when the driver's trips share exactly
						// one funding source, as FundingSource equality decides. With none or
						// several, hicfa stays null.
						List<SVModel.FundingSource> distinctFundingSources = driverTrips
							.Where(x => x.FundingSource != null)
							.Select(x => x.FundingSource)
							.Distinct()
							.ToList();
						SVModel.HICFAValues hicfa = null;
						if (distinctFundingSources.Count == 1) {
							hicfa = _hicfValues
								.Where(x => (x.RowId == Guid.Empty && distinctFundingSources[0].AddlCoRowId == null) || x.RowId == distinctFundingSources[0].AddlCoRowId)
								.FirstOrDefault();
						}

						_driversForTrips.Add(employee.EmployeeId);

						// The licence number, when there is one, is added after the driver's name,
						// separated by a comma.
						string driverLinNum = string.Empty;
						if (!string.IsNullOrEmpty(employee.DriverLicenceNumber)) {
							driverLinNum = ", " + employee.DriverLicenceNumber;
						}
						string driverBreak = employee.BreakMinutes.HasValue ? ", Break Minutes:" + employee.BreakMinutes.Value.ToString() : string.Empty;

						// The custom sheet is built for every driver, but it only receives rows
						// and is only shown when the custom tab is active.
						User_Controls.TripSheetPrintPage1 tripSheetUserControl = new User_Controls.TripSheetPrintPage1(
							this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(),
							employee.FirstName + " " + employee.LastName + driverLinNum + driverBreak,
							employee.VIN + " / " + (string.IsNullOrEmpty(employee.LicencePlateNum) ? string.Empty : employee.LicencePlateNum),
							employee, odoBegin, odoEnd, Tools.TripSheetColDefTool.CurActiveTripSheetDef,
							null
						);

						User_Controls.LogisticareTripSheet standardTripSheetUserControl = null;
						User_Controls.LogisticareTripSheetAZ azTripSheetUserControl = null;
						User_Controls.LogisticareTripSheetVA vaTripSheetUserControl = null;
						User_Controls.LogisticareTripSheetMA maTripSheetUserControl = null;
						User_Controls.AHCCCSTripSheet ahcccsUserControl = null;
						User_Controls.LogisticareTripSheetRI riTripSheetUserControl = null;
						User_Controls.MTMTexasTripSheet mtmtxTripSheetUserControl = null;
						User_Controls.SETransTripSheet setransTripSheetUserControl = null;
						User_Controls.ParatransitPTSTripSheet paratransitPTSTripSheetUserControl = null;

						// At most one of the style controls above is created here. The others stay
						// null, and the null checks below use that to decide which control gets
						// the rows and which one is added to the panel.
						Model.TripSheetDisplayOptions.LogisticareStyle style = Model.TripSheetDisplayOptions.LogisticareLogSheetStyle;
						switch (style) {
							case Model.TripSheetDisplayOptions.LogisticareStyle.Standard:
								standardTripSheetUserControl = new User_Controls.LogisticareTripSheet(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), employee.FirstName + " " + employee.LastName + driverLinNum,
									employee.VIN, employee, Model.TripSheetDisplayOptions.LogisticareStandardHeader);
								standardTripSheetUserControl.Width = 1024;
								standardTripSheetUserControl.Height = 768;
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.Arizona:
								azTripSheetUserControl = new User_Controls.LogisticareTripSheetAZ(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), employee.FirstName + " " + employee.LastName + driverLinNum,
									employee.VIN, employee);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.Virginia:
								vaTripSheetUserControl = new User_Controls.LogisticareTripSheetVA(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), employee.FirstName + " " + employee.LastName + driverLinNum,
									employee.VIN, employee, this.GetLogisticareAccountNum(), odoBegin, odoEnd);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.Maine:
								maTripSheetUserControl = new User_Controls.LogisticareTripSheetMA(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, GetProviderName(), employee.FirstName + " " + employee.LastName + driverLinNum,
									employee.VIN, employee, this.GetLogisticareAccountNum(), odoBegin, odoEnd);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
								ahcccsUserControl = new User_Controls.AHCCCSTripSheet(this.datePickerTripSheet.SelectedDate.Value, this.datePickerTripSheetTo.SelectedDate.Value, employee.FirstName + " " + employee.LastName,
									employee.VehicleName, employee.CapacityType, employee, hicfa);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
								riTripSheetUserControl = new User_Controls.LogisticareTripSheetRI(GetProviderName(), employee.FirstName + " " + employee.LastName,
									employee.VIN, employee, this.datePickerTripSheetTo.SelectedDate.Value);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.MTMTX:
								mtmtxTripSheetUserControl = new User_Controls.MTMTexasTripSheet(employee.VIN, employee.CapacityType, employee.LastName + ", " + employee.FirstName,
									employee.DriverLicenceNumber, null, null, string.Empty, employee);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.SETRANS:
								setransTripSheetUserControl = new User_Controls.SETransTripSheet(employee.LicencePlateNum, employee.FirstName + " " + employee.LastName,
									employee.VIN, employee.EndingOdometer, this.datePickerTripSheetTo.SelectedDate.Value.ToShortDateString(), this._dictVehicle[employee.VehicleId].Comment, employee);
								break;
							case Model.TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
								// The counter goes up before each PTS control is built, so the
								// first PTS page gets 1.
								ptsPageNumber++;
								paratransitPTSTripSheetUserControl = new User_Controls.ParatransitPTSTripSheet(employee, myTrip.TripRun, GetProviderName(), totalCharges, pageOffset, ptsPageNumber);
								break;
						}

						// Holds the return legs already printed with their appointment legs, so
						// that AHCCCS rows are not repeated.
						HashSet<Model.SchTrip> pairedReturnTrips = new HashSet<Model.SchTrip>();
						foreach (Model.SchTrip schTrip in driverTrips) {
							allTripsUsed.Add(schTrip);
							dataGridList.Add(schTrip);
							if (!isStandardSheet) {
								tripSheetUserControl.AddRow(schTrip);
							} else if (standardTripSheetUserControl != null) {
								standardTripSheetUserControl.AddRow(schTrip);
							} else if (azTripSheetUserControl != null) {
								azTripSheetUserControl.AddRow(schTrip);
							} else if (vaTripSheetUserControl != null) {
								vaTripSheetUserControl.AddRow(schTrip);
							} else if (maTripSheetUserControl != null) {
								maTripSheetUserControl.AddRow(schTrip);
							} else if (ahcccsUserControl != null) {
								if (!pairedReturnTrips.Contains(schTrip)) {
									Model.SchTrip returnTrip = null;
									// An Appointment trip is paired with the first Return trip in
									// this driver's list that has the same customer and service
									// date. The two trips are printed together as one row.
									if (schTrip.TheTripType == SchAlgoLib.Model.RunEventEnum.TripType.Appointment) {
										returnTrip = driverTrips
											.Where(x => x.TripCustomer.CustomerId == schTrip.TripCustomer.CustomerId &&
												x.ServiceDate == schTrip.ServiceDate && x.TheTripType == SchAlgoLib.Model.RunEventEnum.TripType.Return)
											.FirstOrDefault();
										if (returnTrip != null) {
											// Recording the return leg makes the check above
											// skip it when the loop reaches it, so it is not
											// printed twice.
											pairedReturnTrips.Add(returnTrip);
										}
									}

									ahcccsUserControl.AddRow(schTrip, returnTrip);
								}
							} else if (riTripSheetUserControl != null) {
								riTripSheetUserControl.AddRow(schTrip);
							} else if (mtmtxTripSheetUserControl != null) {
								// When AddRow returns false, the full sheet is added to the panel
								// and a new sheet is started with the same header. The refused
								// trip becomes the first row of the new sheet.
								if (mtmtxTripSheetUserControl.AddRow(schTrip) == false) {
									this.stackPanelLogisticareScroll.Children.Add(mtmtxTripSheetUserControl);

									mtmtxTripSheetUserControl = new User_Controls.MTMTexasTripSheet(employee.VIN, employee.CapacityType,
										employee.LastName + ", " + employee.FirstName, employee.DriverLicenceNumber, null, null, string.Empty, employee);
									mtmtxTripSheetUserControl.AddRow(schTrip);
								}
							} else if (setransTripSheetUserControl != null) {
								if (setransTripSheetUserControl.AddRow(schTrip) == false) {
									this.stackPanelLogisticareScroll.Children.Add(setransTripSheetUserControl);

									// The continuation sheet takes its date text from
									// datePickerTripSheet. The first sheet took it from
									// datePickerTripSheetTo.
									setransTripSheetUserControl = new User_Controls.SETransTripSheet(employee.LicencePlateNum, employee.FirstName + ", " + employee.LastName,
										employee.VIN, employee.EndingOdometer, this.datePickerTripSheet.SelectedDate.Value.ToShortDateString(), this._dictVehicle[employee.VehicleId].Comment, employee);
									setransTripSheetUserControl.AddRow(schTrip);
								}
							} else if (paratransitPTSTripSheetUserControl != null) {
								if (paratransitPTSTripSheetUserControl.AddRow(schTrip) == false) {
									ptsPageNumber++;
									this.stackPanelLogisticareScroll.Children.Add(paratransitPTSTripSheetUserControl);
									// The new PTS page keeps the same run, charge total and page
									// offset, and takes the next page number.
									paratransitPTSTripSheetUserControl = new User_Controls.ParatransitPTSTripSheet(employee, myTrip.TripRun, GetProviderName(), totalCharges, pageOffset, ptsPageNumber);
									paratransitPTSTripSheetUserControl.AddRow(schTrip);
								}
							}
						}  // each employees trip

						// Adds the last sheet, or the only one, for this driver. The custom
						// sheet's border is 816 wide in portrait and 1056 in landscape, which is
						// 8.5 and 11 inches at WPF's 96 units per inch.
						if (!isStandardSheet) {
							Border b = new Border();
							b.Width = Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait ? 816 : 1056;
							b.Background = new SolidColorBrush(Colors.White);
							b.Child = tripSheetUserControl;
							this.stackPanelScroll.Children.Add(b);
						} else if (standardTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(standardTripSheetUserControl);
						} else if (azTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(azTripSheetUserControl);
						} else if (vaTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(vaTripSheetUserControl);
						} else if (riTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(riTripSheetUserControl);
						} else if (maTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(maTripSheetUserControl);
						} else if (ahcccsUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(ahcccsUserControl);
						} else if (mtmtxTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(mtmtxTripSheetUserControl);
						} else if (setransTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(setransTripSheetUserControl);
						} else if (paratransitPTSTripSheetUserControl != null) {
							this.stackPanelLogisticareScroll.Children.Add(paratransitPTSTripSheetUserControl);
						}
					}       // driverTrips.Count() > 0
				}

				// From here on _allTripsGetSchDay holds only the trips placed on sheets. Trips of
				// drivers not in _employeeTriplist are gone from it for later calls.
				this._allTripsGetSchDay = allTripsUsed;

				// The grid for the active tab shows the same trips, in the same order, as the
				// printed sheets.
				if (!isStandardSheet) {
					dataGridExportCustom.ItemsSource = dataGridList;
				} else {
					dataGridExportStandard.ItemsSource = dataGridList;
				}
				UpdateGridInfo();
			} else {
				// When there are too many trips, no sheets are drawn. Instead, a message is shown
				// with NUM_TRIP_REPLACE replaced by the trip count.
				TextBlock tb = new TextBlock();
				tb.Text = Reports.NO_PRINT_MESSAGE.Replace(Reports.NUM_TRIP_REPLACE, _allTripsGetSchDay.Count.ToString());
				tb.TextWrapping = System.Windows.TextWrapping.Wrap;
				tb.FontSize = 24;
				tb.Width = 350;

				this.stackPanelScroll.Children.Add(tb);
			}
		}
	}
}
