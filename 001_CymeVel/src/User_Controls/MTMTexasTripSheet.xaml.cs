/*
 * Builds a one-page trip sheet that holds at most six trip rows under a header of driver, vehicle,
 * date and odometer data. The header values live in fields, and SetUI copies them onto the page.
 * SetUI runs at construction, again in the Loaded handler, and whenever AddRow changes the header.
 * If the constructor was given no service date, the first trip added supplies the header values.
 * The driver signature is redrawn whenever the EmployeeTrips object reports a new SignatureImage.
 */
using System.Windows;
using System.Windows.Controls;


namespace CymeVel.User_Controls {
	/// <summary>
	/// Interaction logic for MTMTexasTripSheet.xaml
	/// </summary>
	public partial class MTMTexasTripSheet : UserControl {
		string _VehicleName;
		string _VehicleType;
		string _DriversName;
		string _ServiceDate;
		string _DriversLicenseNumber;
		CymeVel.Model.EmployeeTrips _DriverSig;
		/// <summary>
		/// This is the index of the next free row slot, from 0 to 6. It also counts how many rows
		/// have been placed.
		/// </summary>
		int _curRow;
		void _DriverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (e.PropertyName == "SignatureImage")
				DrawDriverSignature((CymeVel.Model.EmployeeTrips)sender);
		}

		void DrawDriverSignature(CymeVel.Model.EmployeeTrips driverSig) {
			if (driverSig.SignatureImage != null) {
				Image imgDriver = new Image();
				imgDriver.SetValue(Image.SourceProperty, driverSig.SignatureImage);
				imgDriver.SetValue(Image.MinHeightProperty, 50.0);
				this.borderDriverSig.Child = imgDriver;
			}
		}

		/// <summary>
		/// SetUI reads the _DriversLicenseNumber field, not this property.
		/// </summary>
		public string DriversLicenseNumber {
			get;
			set;
		}

		public MTMTexasTripSheet(string vehicName, string capType, string driverName, string dlNum, int? beginOdm, int? endOdom, string serviceDate, Model.EmployeeTrips empTrips) {
			this.InitializeComponent();
			_DriversName = driverName;
			_VehicleName = vehicName;
			_VehicleType = capType;
			_DriversLicenseNumber = dlNum;
			_DriverSig = empTrips;
			_ServiceDate = serviceDate;
			this.OdometerEnd = endOdom;
			this.OdometerBegin = beginOdm;
			if (empTrips != null) {
				empTrips.PropertyChanged += _DriverSig_PropertyChanged;
				DrawDriverSignature(_DriverSig);
			}
			SetUI();
		}

		void MTMTexasTripSheet_Loaded(object sender, RoutedEventArgs e) {
			SetUI();
		}

		/// <summary>
		/// Writes every header field to the page, so it can be called repeatedly after any field
		/// changes.
		/// </summary>
		void SetUI() {
			textBlockSubcontractor.Text = ((App)Application.Current).User.SVClientName;
			textBlockVehicleType.Text = _VehicleType;
			textBlockVehicleId.Text = _VehicleName;
			textBlockDriversName.Text = _DriversName;
			textBlockDriversLicNO.Text = _DriversLicenseNumber;
			textBlockServiceDate.Text = _ServiceDate;
			// A missing odometer reading shows as "NA".
			if (OdometerBegin == null)
				textBlockBeginOdom.Text = "NA";
			else
				textBlockBeginOdom.Text = ((int)OdometerBegin).ToString();
			if (OdometerEnd == null)
				textBlockEndingOdom.Text = "NA";
			else
				textBlockEndingOdom.Text = ((int)OdometerEnd).ToString();
			// The total is shown only when both readings exist. For example, 1200 to 1350 shows
			// 150.
			if (OdometerEnd != null) {
				if (OdometerBegin != null) {
					textBlockTotalMileage.Text = ((int)(OdometerEnd - OdometerBegin)).ToString();
				}
			}
		}

		/// <summary>
		/// Returns false once six rows are placed, so the caller knows to start another sheet for
		/// the remaining trips.
		/// </summary>
		internal bool AddRow(Model.SchTrip schTrip) {
			if (_curRow == 6)
				return false;

			// An empty service date means the header has not been filled yet, so this trip's date,
			// driver, odometer and capacity data become the header.
			if (string.IsNullOrEmpty(_ServiceDate)) {
				_ServiceDate = schTrip.ServiceDate.ToShortDateString();
				_DriversLicenseNumber = schTrip.DriverDLNumber;
				_DriversName = schTrip.DriverNameSummary;
				this.OdometerBegin = schTrip.TripRun.OdometerBegin;
				this.OdometerEnd = schTrip.TripRun.OdometerEnd;
				_VehicleType = schTrip.TripRun.CapacityType;
				SetUI();
			} else {
				// A trip on a different date appends its date after a comma instead of replacing
				// the header date.
				if (_ServiceDate != schTrip.ServiceDate.ToShortDateString()) {
					_ServiceDate = _ServiceDate + ", " + schTrip.ServiceDate.ToShortDateString();
					SetUI();
				}
			}

			MTMTexasTripSheetRow row = new MTMTexasTripSheetRow(schTrip);
			// The slots are borders named "border0" through "border5" in gridContent, picked by
			// the current row index.
			Border parent = (Border)this.gridContent.FindName("border" + _curRow.ToString());
			parent.Child = row;
			_curRow++;

			return true;
		}

		System.Nullable<int> OdometerBegin { get; set; }
		System.Nullable<int> OdometerEnd { get; set; }
	}
}
