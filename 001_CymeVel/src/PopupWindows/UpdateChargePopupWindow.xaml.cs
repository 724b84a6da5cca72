/*
 * Collects a date range for updating or copying a funding source's trip charges in a dialog. The
 * caller sets FundingSource, which also fills the name text block, and UIContext, which picks the
 * header wording on load. OK validates the two date pickers and copies their values into FromDate
 * and ToDate before setting DialogResult. Those two properties therefore hold the chosen range
 * only after a true result.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using SVModel;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class UpdateChargePopupWindow : Window
    {
        #region ChargeChangeContext
        public enum ChargeChangeContext { UpdateUsingDefault, CopyFromCalendar };
        public ChargeChangeContext UIContext { get; set; }
        #endregion

        #region FromDate
        public DateTime FromDate { get; set; }
        #endregion

        #region ToDate
        public DateTime ToDate { get; set;}
        #endregion

        #region FundingSource
        /// <summary>
        /// Backing field for FundingSource; the setter also shows the name, or an empty string for
        /// null.
        /// </summary>
        private FundingSource _FundingSource;
        public FundingSource FundingSource
        {
            get { return _FundingSource; }
            set
            {
                _FundingSource = value;
                textBlockFundingSourceName.Text = _FundingSource == null ? string.Empty : _FundingSource.Name;
            }
        }
        #endregion

        public UpdateChargePopupWindow()
        {
            InitializeComponent();
            // UIContext still holds its default, UpdateUsingDefault, here, because properties are
            // assigned after the constructor runs; the Loaded handler rewrites the header.
            tbHeader.Text = UIContext == ChargeChangeContext.UpdateUsingDefault ? "Update trip charges for funding source:" : "Copy charges from parent calendar trip for funding source:";
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.Loaded += new RoutedEventHandler(UpdateChargePopupWindow_Loaded);
        }

        void UpdateChargePopupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A missing FundingSource only changes the header text; OK does not check it.
            if (FundingSource == null)
                tbHeader.Text = "ERROR -- NO FUNDING SOURCE SELECTED";
            else
                tbHeader.Text = UIContext == ChargeChangeContext.UpdateUsingDefault ? "Update Trip Charges for Funding Source: " : "Copy Calendar Trip charges for Funding Source:";

            tbFromDate.Text = "From Date:";
            stackPanelToDate.Visibility = Visibility.Visible;
            tbDateRangePrompt.Text = "for the following date range:";
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Both dates are required and From may not be later than To; equal dates form a valid
            // one-day range.
            if (_datePickerFromDate.SelectedDate == null || _datePickerToDate.SelectedDate == null || _datePickerFromDate.SelectedDate.Value > _datePickerToDate.SelectedDate.Value)
            {
                MessageBox.Show("Invalid date range.", "Invalid date range", MessageBoxButton.OK);
                return;
            }
            // Only date parts are compared, so a range ending exactly one year after its start
            // passes and one day more is rejected.
            if (_datePickerFromDate.SelectedDate.Value.Date.AddYears(1) < _datePickerToDate.SelectedDate.Value.Date)
            {
                MessageBox.Show("Cannot Update Charges for more than One year.", "Invalid date range", MessageBoxButton.OK);
                return;
            }
            FromDate = _datePickerFromDate.SelectedDate.Value;
            ToDate = _datePickerToDate.SelectedDate.Value;
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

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
