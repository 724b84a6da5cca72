/*
 * Drives a dialog that moves a location's calendar trips from one date to another. Picking the
 * "for" date asks the report service for the distinct trip locations on that day and fills the
 * address grid with them. Every date or row change re-runs UpdateUI, which enables the reschedule
 * button only for a valid selection. Rescheduling sends the chosen address and both dates to the
 * service. On success, the completion handler removes that row from the shared _addressList, using
 * the instance kept in _selAddress.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CymeVel.ReportService;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class ChangeCalendarTripChildWindow1
    {
        #region Data Members

        /// <summary>
        /// Row captured when rescheduling starts, so the completion handler can remove the same
        /// instance from the list.
        /// </summary>
        private NAddressLocationWithCount _selAddress;
        /// <summary>
        /// Collection bound to the grid, so removing an item from it also removes the row from the
        /// grid.
        /// </summary>
        private ObservableCollection<NAddressLocationWithCount> _addressList;

        #endregion Data Members

        #region Constructor

        public ChangeCalendarTripChildWindow1()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Closed += ChangeCalendarTripChildWindow1_Closed;
            // Runs once at start so the reschedule button begins disabled while no dates or row
            // are chosen.
            UpdateUI();
        }

        #endregion Constructor

        #region Window Event Handlers

        private void ChangeCalendarTripChildWindow1_Closed(object sender, EventArgs e)
        {
        }

        #endregion Window Event Handlers

        #region Button Event Handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        #endregion Button Event Handlers

        #region ComboBox Event Handlers

        private void _comboBoxLocations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Only a change to the "for" date reloads the location list; the "to" date and row changes
        /// just re-check the button.
        /// </summary>
        private void _datePickerForDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guard so the service is queried only when the picker exists and actually holds a
            // date.
            if (_datePickerForDate != null)
            {
                if (_datePickerForDate.SelectedDate != null)
                {
                    BindLocCombo();
                }
            }

            UpdateUI();
        }

        private void _datePickerToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        private void _dgAddresses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateUI();
        }

        #endregion ComboBox Event Handlers

        #region Methods

        #region BindLocCombo

        /// <summary>
        /// Starts an asynchronous load of the "for" date's locations, sending the date as a short
        /// date string. The wait cursor set here is reset by the completion handler on both success
        /// and error.
        /// </summary>
        private void BindLocCombo()
        {
            var app = ((App) Application.Current);
            var getLocsProxy = app.GetReportServiceClient();
            getLocsProxy.GetDistinctCalendarTripLocationsCompleted += getLocsProxy_GetDistinctCalendarTripLocationsCompleted;
            getLocsProxy.GetDistinctCalendarTripLocationsAsync(app.WCFToken, app.User.SVClientId, _datePickerForDate.SelectedDate.Value.ToShortDateString());

            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        #endregion BindLocCombo

        #region UpdateUI

        /// <summary>
        /// Enables reschedule only when both dates are set, a row is selected, the dates differ and
        /// both are strictly after today. Example: with today the 10th, moving the 11th to the 12th
        /// enables it, while a "for" date of the 10th or two equal dates disables it. Any exception
        /// is swallowed, leaving the button as it was.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                _buttonReschedule.IsEnabled = (_datePickerForDate.SelectedDate != null
                  && _datePickerToDate.SelectedDate != null
                  && _dgAddresses.SelectedItem != null
                  && _datePickerForDate.SelectedDate.Value.Date != _datePickerToDate.SelectedDate.Value.Date
                  && _datePickerToDate.SelectedDate.Value.Date > DateTime.Today
                  && _datePickerForDate.SelectedDate.Value.Date > DateTime.Today);
            }
            catch
            {
            }
        }

        #endregion UpdateUI

        #endregion Methods

        #region Web Service Event Handlers

        private void _buttonReschedule_Click(object sender, RoutedEventArgs e)
        {
            var app = ((App) Application.Current);
            var reschProxy = app.GetReportServiceClient();

            // Keep the exact grid item so the success path can remove it from _addressList by
            // reference.
            _selAddress = (NAddressLocationWithCount)_dgAddresses.SelectedItem;
            this.Cursor = System.Windows.Input.Cursors.Wait;

            reschProxy.RescheduleCalendarTripsForLocationCompleted += reschProxy_RescheduleCalendarTripsForLocationCompleted;
            // The location goes out as an NAddressLocation built from the row's address and
            // coordinate fields; the row's count is not sent.
            reschProxy.RescheduleCalendarTripsForLocationAsync(app.WCFToken,
                                                            app.User.SVClientId,
                                                            _datePickerForDate.SelectedDate.Value.ToShortDateString(),
                                                            _datePickerToDate.SelectedDate.Value.ToShortDateString(),
                                                            new NAddressLocation
                                                            {
                                                                Address = _selAddress.Address,
                                                                Address1 = _selAddress.Address1,
                                                                City = _selAddress.City,
                                                                State = _selAddress.State,
                                                                Zip = _selAddress.Zip,
                                                                Latitude = _selAddress.Latitude,
                                                                Longitude = _selAddress.Longitude,
                                                                LocationName = _selAddress.LocationName
                                                            },
                                                            app.User.Email);
        }

        private void getLocsProxy_GetDistinctCalendarTripLocationsCompleted(object sender, GetDistinctCalendarTripLocationsCompletedEventArgs e)
        {
            // On failure the cursor is restored and the previous grid contents are left in place.
            if (e.Error != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show("Error: " + e.Error.Message);
                return;
            }

            _addressList = e.Result;

            _dgAddresses.ItemsSource = _addressList;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void reschProxy_RescheduleCalendarTripsForLocationCompleted(object sender, RescheduleCalendarTripsForLocationCompletedEventArgs e)
        {
            // Cursor is restored first so it resets on the error, failure and success paths alike.
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            if (e.Error != null)
            {
                MessageBox.Show("Error: " + e.Error.Message);
                return;
            }

            // A true result removes the processed row from the grid. A false result keeps the row
            // and shows the service's return message instead.
            if (e.Result)
            {
                _addressList.Remove(_selAddress);
                MessageBox.Show("The address '" + _selAddress.AddressSummary + "' has been processed and will be removed from the list.");
            }
            else
            {
                MessageBox.Show("Error: " + e.returnMessage);
            }
        }

        #endregion  Web Service Event Handlers

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Window_Loaded and Window_Closed act as a pair, tinting other windows while this dialog
        /// is open and untinting them when it closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
