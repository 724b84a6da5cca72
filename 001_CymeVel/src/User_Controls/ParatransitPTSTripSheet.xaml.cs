/*
 * Builds one printable Paratransit trip-sheet page for a run. The constructor caches header values
 * from the run and provider name, hooks the driver signature from EmployeeTrips, and SetUI copies
 * the cached values into the text blocks. AddRow then places trip rows into named border slots
 * until MAX_ROWS are filled, adding each trip's charge to the page total. The driver signature is
 * drawn at construction and again whenever the EmployeeTrips object reports a SignatureImage
 * change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ParatransitPTSTripSheet.xaml
    /// </summary>
    public partial class ParatransitPTSTripSheet : UserControl
    {
        /// <summary>
        /// Rows one page holds; AddRow looks up slots named border0 through border4, so the layout
        /// needs one border per row.
        /// </summary>
        public const int MAX_ROWS = 5;

        string _ServiceDate;
        string _CompanyName;
        string _DriversName;
        string _VIN;
        decimal _DailyTotal;
        string _StartingMiles;
        string _EndingMiles;

        decimal _PageTotalCharges;
        int _PageNumberTotal;
        int _CurrentPage;
        EmployeeTrips _DriverSig;
        /// <summary>
        /// Only a SignatureImage change on the subscribed EmployeeTrips causes a redraw; other
        /// property changes are ignored.
        /// </summary>
        void _DriverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
                DrawDriverSignature((EmployeeTrips)sender);
        }
        /// <summary>
        /// Puts a new Image into the signature border; a null image leaves the border's current
        /// content as it was.
        /// </summary>
        void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image img = new Image();
                img.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                img.SetValue(Image.MinHeightProperty, 100.0);
                img.SetValue(Image.MinHeightProperty, 35.0);
                borderDriverSig.Child = img;
            }
        }

        public string DriversLicenseNumber { get; set; }

        /// <summary>
        /// totalPages and currentPage default to -1, and SetUI prints that value unchanged.
        /// </summary>
        public ParatransitPTSTripSheet(EmployeeTrips empTrips, SchRun run, string providerName, decimal runTotalCharges =0, int totalPages=-1, int currentPage=-1)
        {
            InitializeComponent();
            _PageNumberTotal = totalPages;
            _ServiceDate = run.FromDateTime.Date.ToShortDateString();
            _CompanyName = providerName;
            _DriversName = $"{run.DriverFirstName} {run.DriverLastName}";
            _VIN = run.VehicleVIN;
            _DailyTotal = Decimal.Round(runTotalCharges, 2);
            // Odometer readings are rounded to two decimals, so 12345.678 shows as "12345.68"; a
            // missing reading shows "N/A".
            _StartingMiles = run.OdometerBegin.HasValue ? $"{Decimal.Round((decimal)run.OdometerBegin.Value, 2)}" : "N/A";
            _EndingMiles = run.OdometerEnd.HasValue ? $"{Decimal.Round((decimal)run.OdometerEnd.Value, 2)}" : "N/A";
            _DriverSig = empTrips;
            _CurrentPage = currentPage;

            // With a null empTrips there is no subscription and the signature border stays empty.
            if (empTrips != null)
            {
                empTrips.PropertyChanged += _DriverSig_PropertyChanged;
                DrawDriverSignature(_DriverSig);
            }



            SetUI();
        }

        /// <summary>
        /// Writes the cached header values to the text blocks again when the control loads.
        /// </summary>
        private void ParatransitPTSTripSheet_Loaded(object sender, RoutedEventArgs e)
        {
            SetUI();
        }
        private void SetUI()
        {
            textBlockTripDate.Text = _ServiceDate;
            textBlockSubcontractorName.Text = _CompanyName;
            textBlockDriverName.Text = _DriversName;
            textBlockVehicleId.Text = _VIN;
            textBlockStartingMiles.Text = _StartingMiles;
            textBlockEndingMiles.Text = _EndingMiles;
            textBlockDate.Text = _ServiceDate;
            textBlockPageTotal.Text = Decimal.Round(_PageTotalCharges, 2).ToString();
            textBlockDailyTotal.Text = Decimal.Round(_DailyTotal, 2).ToString();
            textBlockTotalPages.Text = _PageNumberTotal.ToString();
            textBlockCurrentPage.Text = _CurrentPage.ToString();
        }

        /// <summary>
        /// Index of the next free row slot, which also equals the number of rows added so far.
        /// </summary>
        int _curRow = 0;
        internal bool AddRow(SchTrip schTrip)
        {
            // The first row on a page starts the page total from zero.
            if (_curRow == 0) _PageTotalCharges = 0;

            // When the page is full, the trip is not added and the caller gets false.
            if (_curRow == MAX_ROWS)
                return false;

            //Header
            if (String.IsNullOrEmpty(_ServiceDate))
            {
                // While no service date is set, the first trip fills the header from its own
                // service date, driver and run.
                _ServiceDate = schTrip.ServiceDate.ToShortDateString();
                _DriversName = schTrip.DriverNameSummary ?? "";
                _VIN = schTrip.TripRun.VehicleVIN;
                _StartingMiles = schTrip.TripRun.OdometerBegin.HasValue ? $"{Decimal.Round((decimal)schTrip.TripRun.OdometerBegin.Value, 2)}" : "N/A";
                _EndingMiles = schTrip.TripRun.OdometerEnd.HasValue ? $"{Decimal.Round((decimal)schTrip.TripRun.OdometerEnd.Value, 2)}" : "N/A";

                SetUI();
            }
            else if (_ServiceDate != schTrip.ServiceDate.ToShortDateString())
            {
                // A trip on another day appends its date after a comma, and the header is
                // refreshed.
                _ServiceDate +=  ", " + schTrip.ServiceDate.ToShortDateString();
                SetUI();
            }

            //Row
            ParatransitPTSTripSheetRow row = new ParatransitPTSTripSheetRow(schTrip);

            // A trip with no charge adds zero to the page total.
            _PageTotalCharges += schTrip.TripCharge.GetValueOrDefault(0.0M);
            SetPageTotal();

            // The first row goes into border0, the second into border1, and so on.
            var border = gridContent.FindName($"border{_curRow.ToString()}") as Border;
            border.Child = row;
            _curRow++;

            return true;
        }

        /// <summary>
        /// Updates only the page total text, leaving the header as it is.
        /// </summary>
        void SetPageTotal()
        {
            textBlockPageTotal.Text = Decimal.Round(_PageTotalCharges, 2).ToString();
        }
    }
}
