/*
 * Builds one printable SETrans trip-sheet page. The constructor caches vehicle, driver and date
 * header values and hooks the driver signature from EmployeeTrips. SetUI writes those values and
 * the current user's client name into text blocks. AddRow places up to seven trip rows into named
 * border slots. It fills an empty header from the first trip and appends a date for each trip on
 * another day. In design mode both the constructor and SetUI return before touching data.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for SETransTripSheet.xaml
    /// </summary>
    public partial class SETransTripSheet : UserControl
    {

        string _vehicComment;
        string _lpNum;
        string _driversName;
        string _vin;
        int? _vehicOdom;
        string _serviceDate;

        /// <summary>
        /// Redraws only when the subscribed EmployeeTrips reports a SignatureImage change.
        /// </summary>
        void _DriverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
                DrawDriverSignature((Model.EmployeeTrips)sender);
        }
        /// <summary>
        /// A null signature image leaves the border's current content in place.
        /// </summary>
        void DrawDriverSignature(Model.EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image img = new Image();
                img.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                img.SetValue(Image.MinHeightProperty, 30.0);
                borderDriverSig.Child = img;
            }
        }

        Model.EmployeeTrips _DriverSig;
        public SETransTripSheet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header values are cached so that AddRow can check whether _serviceDate is set and
        /// run SetUI again after changing them.
        /// </summary>
        public SETransTripSheet(string lpNum, string driverName, string vin, int? vehicOdom, string serviceDate, string vehicComment, Model.EmployeeTrips empTrips )
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            _vehicComment = vehicComment;
            _lpNum = lpNum;
            _driversName = driverName;
            _vin = vin;
            _vehicOdom = vehicOdom;
            _serviceDate = serviceDate;
            _DriverSig = empTrips;
            // With a null empTrips there is no subscription and no signature.
            if (empTrips != null)
            {
                empTrips.PropertyChanged += _DriverSig_PropertyChanged;
                DrawDriverSignature(_DriverSig);
            }


            SetUI();
        }

        /// <summary>
        /// Any exception while filling the text blocks is swallowed, so the assignments after the
        /// failing one are skipped and those fields keep their old text.
        /// </summary>
        void SetUI()
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                {
                    return;
                }

                tbProverName.Text = App.Current.User.SVClientName;
                tbLpNum.Text = _lpNum;
                tbCompleteVehicMileage.Text = _vehicOdom.HasValue ? _vehicOdom.Value.ToString() : string.Empty;
                tbLast4ofVIN.Text = _vin;
                tbDate.Text = _serviceDate;
                tbDriverName.Text = _driversName;
                tbIspectionDecalNum.Text = _vehicComment;
            }
            catch { }

        }


        /// <summary>
        /// Next free slot index, from border0 through border6.
        /// </summary>
        int _curRow = 0;
        internal bool AddRow(Model.SchTrip schTrip)
        {
            // Seven rows fill a page; the eighth call returns false without adding the trip.
            if (_curRow == 7)
                return false;

            //Header
            if (String.IsNullOrEmpty(_serviceDate))
            {
                // The first trip supplies the header when no service date was given, taking
                // mileage from its run's ending odometer.
                _serviceDate = schTrip.ServiceDate.ToShortDateString();
                _driversName = schTrip.DriverNameSummary;
                _vin = schTrip.PerformedByVehicleVIN;
                _vehicOdom = schTrip.TripRun.OdometerEnd;
                SetUI();
            }
            else if (_serviceDate != schTrip.ServiceDate.ToShortDateString())
            {
                // A trip on another day appends its date after a comma.
                _serviceDate += ", " + schTrip.ServiceDate.ToShortDateString();
                SetUI();
            }

            SETransTripSheetRow row = new SETransTripSheetRow(schTrip);


            Border border;
            // The slot is found by name, and the row control becomes that border's child.
            border = gridContent.FindName($"border{_curRow.ToString()}") as Border;
            border.Child = row;
            _curRow++;
            return true;

        }
    }
}
