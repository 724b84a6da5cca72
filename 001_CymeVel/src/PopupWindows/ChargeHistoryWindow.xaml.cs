/*
 * Collects one billing history entry for a trip and returns it as a TripBillingHistory in
 * DataContext. The constructor picks which entry types are offered: only Note when opened from
 * trip history lookup, otherwise nine types from Billed to Discount. Loaded binds that list to the
 * type combo and, in lookup mode, locks the type, amount and date. When the dialog closes with a
 * true DialogResult, Closing checks the inputs, cancels the close if the type or date is missing,
 * and builds the record from the form.
 */
using CymeVel.ReportService;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.PopupWindows
{
    public partial class ChargeHistoryWindow : Window
    {
        protected List<ChargeHistoryType> _chargeHistTypes;
        private Guid _tripGUID;
        /// <summary>
        /// True when opened from trip history lookup. Loaded and cboType_SelectionChanged both read
        /// it to lock the form to a Note entry.
        /// </summary>
        private bool isFromTripHistory = false;
        public ChargeHistoryWindow(Guid tripguid, bool fromHistoryLookup = false)
        {
            isFromTripHistory = fromHistoryLookup;
            _tripGUID = tripguid;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += ChargeHistoryWindow_Loaded;
            // Filled here, before Loaded binds it to cboType, so the order of adding is the order
            // shown. In lookup mode index 0 is the only item, Note.
            _chargeHistTypes = new List<ChargeHistoryType>();
            if (fromHistoryLookup)
            {
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Note", Type = TripBillingHistory.BillingHistoryType.Note });
            }
            else
            {
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Billed", Type = TripBillingHistory.BillingHistoryType.Billed });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Full Payment", Type = TripBillingHistory.BillingHistoryType.FullPayment });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Partial Payment", Type = TripBillingHistory.BillingHistoryType.PartialPayment });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Rebilled", Type = TripBillingHistory.BillingHistoryType.ReBilled });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Reconciled", Type = TripBillingHistory.BillingHistoryType.Reconciled });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Note", Type = TripBillingHistory.BillingHistoryType.Note });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Denial", Type = TripBillingHistory.BillingHistoryType.Denial });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Write Off", Type = TripBillingHistory.BillingHistoryType.WriteOff });
                _chargeHistTypes.Add(new ChargeHistoryType { DisplayName = "Discount", Type = TripBillingHistory.BillingHistoryType.Discount });
            }
            this.Closing += ChargeHistoryWindow_Closing;
            this.Closed += ChargeHistoryWindow_Closed;

        }
        private void ChargeHistoryWindow_Closed(object sender, EventArgs e)
        {

        }
        private void ChargeHistoryWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validation runs only on an OK close. Cancel, or closing the window any other way,
            // skips it and builds no record.
            if (DialogResult.HasValue && DialogResult.Value)
            {
                if (cboType.SelectedItem == null)
                {
                    MessageBox.Show("You must select a charge history type from the drop down box");
                    e.Cancel = true;
                    return;
                }
                if (!datePickerHistory.SelectedDate.HasValue)
                {
                    MessageBox.Show("You must select a date");
                    e.Cancel = true;
                    return;
                }
                // Amount is optional. Empty or unparsable text such as "abc" leaves it at 0, while
                // "12.50" parses to 12.50 under the current culture's number format.
                decimal amt = 0;
                try
                {
                    amt = decimal.Parse(tbAmount.Text);
                }
                catch
                {
                    //Just leave amt as 0.
                }
                var type = (ChargeHistoryType)cboType.SelectedItem;
                // The chosen date becomes CreDateTime and the current App user's email becomes
                // CreBy. The record is tied to the trip GUID passed to the constructor.
                var newChargeHist = new TripBillingHistory
                {
                    Amount = amt,
                    CreDateTime = datePickerHistory.SelectedDate.Value,
                    CreBy = (App.Current as CymeVel.App).User.Email,
                    Note = tbNote.Text,
                    TripGUID = _tripGUID,
                    Type = type.Type
                };
                // The new record stays in DataContext, where it can be read after the dialog
                // closes with a true result.
                this.DataContext = newChargeHist;
            }        
        }

        private void ChargeHistoryWindow_Loaded(object sender, RoutedEventArgs e)
        {
            datePickerHistory.SelectedDate = DateTime.Today;
            cboType.ItemsSource = _chargeHistTypes;

            if (isFromTripHistory)
            {
                // Selects Note and disables the amount and date panels. A lookup entry therefore
                // always has amount 0 and the date Loaded set, today.
                cboType.SelectedIndex = 0;
                spAmount.IsEnabled = false;
                spDatePicker.IsEnabled = false;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // In lookup mode any change of selection is forced back to the first item and the
            // combo is disabled, so the type can't leave Note.
            if (isFromTripHistory)
            {
                cboType.SelectedItem = cboType.Items.GetItemAt(0);
                cboType.IsEnabled = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with UntintWindows in Window_Closed, so the tint applied on load is undone
            // when the window closes.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

    }
    /// <summary>
    /// One entry in the type combo. DisplayName is the text offered, and Type is the enum value
    /// that Closing copies onto the new record.
    /// </summary>
    public class ChargeHistoryType
    {
        public TripBillingHistory.BillingHistoryType Type { get; set; }
        public string DisplayName { get; set; }
    }
}
