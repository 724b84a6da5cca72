/*
 * A modal dialog that collects a funding source and a from/to date range for updating or copying
 * trip charges. The caller sets FundingSource and UIContext, shows the dialog, and reads FromDate
 * and ToDate only after it returns true. Before it closes with true, OK checks that both dates are
 * picked, in order, no older than one year, and no more than one year apart. Both date checks use
 * _minDate, fixed when the window is built. Loading and closing tint and untint other windows
 * through WindowAnimationTool.
 */
using CymeVel.Tools;
using SVModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for UpdateChargePopupWindow.xaml
    /// </summary>
    public partial class UpdateChargePopupWindow : Window
    {
        private FundingSource _FundingSource;
        /// <summary>
        /// Computed once per window, so a dialog left open past midnight keeps the earlier limit.
        /// </summary>
        private DateTime _minDate = DateTime.Today.AddYears(-1);

        public ChargeChangeContext UIContext { get; set; }
        public enum ChargeChangeContext
        {
            UpdateUsingDefault,
            CopyFromCalendar
        }
        public UpdateChargePopupWindow()
        {
            InitializeComponent();

            // Property setters run after the constructor, so UIContext is still UpdateUsingDefault
            // here; the Loaded handler sets the final header text.
            tbHeader.Text = UIContext == ChargeChangeContext.UpdateUsingDefault ? "Update trip charges for funding source:" : "Copy charges from parent calendar trip for funding source:";

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += UpdateChargePopupWindow_Loaded;
        }

        private void UpdateChargePopupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // FundingSource must be assigned before the window loads, or the header shows this
            // error text instead of the prompt.
            if (FundingSource == null)
            {
                tbHeader.Text = "ERROR -- NO FUNDING SOURCE SELECTED";
            }
            else
            {
                tbHeader.Text = UIContext == ChargeChangeContext.UpdateUsingDefault ? "Update Trip Charges for Funding Source: " : "Copy Calendar Trip charges for Funding Source:";
            }

            tbFromDate.Text = "From Date:";
            stackPanelToDate.Visibility = System.Windows.Visibility.Visible;
            tbDateRangePrompt.Text = "for the following date range:";
        }

        #region # Public Properties
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }

        

        public FundingSource FundingSource
        {
            get
            {
                return _FundingSource;
            }
            set
            {
                _FundingSource = value;
                // The name label is refreshed on every assignment, and null clears it.
                textBlockFundingSourceName.Text = _FundingSource == null ? string.Empty : _FundingSource.Name;
            }
        }
        #endregion

        #region UI Event Handlers


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CymeVel.Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            CymeVel.Tools.WindowAnimationTool.UntintWindows();
        }

        private void _datePickerFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var datePicker = (DatePicker)sender;

            // For example, if today is the 10th, the earliest allowed date is the 10th one year
            // ago; anything earlier is reset to that day after the warning.
            if (datePicker.SelectedDate != null && datePicker.SelectedDate < _minDate)
            {
                MessageBox.Show("You cannot update charges for trips further than a year ago.", "Date Selection Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                datePicker.SelectedDate = _minDate;
            }
        }
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Missing dates and a start date after the end date are rejected first, so the later
            // checks can safely read Value.
            if (_datePickerFromDate.SelectedDate == null || _datePickerToDate.SelectedDate == null || _datePickerFromDate.SelectedDate.Value > _datePickerToDate.SelectedDate.Value)
            {
                MessageBox.Show("Invalid date range.", "Invalid date range", MessageBoxButton.OK);
                return;
            }

            if (_datePickerFromDate.SelectedDate.Value.Date < _minDate.Date)
            {
                MessageBox.Show("You cannot update charges for trips further than a year ago.", "Date Selection Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Going from a day to the same day next year is allowed; one day more fails.
            if (_datePickerFromDate.SelectedDate.Value.Date.AddYears(1) < _datePickerToDate.SelectedDate.Value.Date)
            {
                MessageBox.Show("Cannot Update Charges for more than One year.", "Invalid date range", MessageBoxButton.OK);
                return;
            }

            // FromDate and ToDate are set only on this success path.
            FromDate = _datePickerFromDate.SelectedDate.Value;
            ToDate = _datePickerToDate.SelectedDate.Value;
            // Setting DialogResult closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        #endregion
    }
}
