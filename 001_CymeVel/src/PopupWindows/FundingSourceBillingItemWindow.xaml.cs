/*
 * Edits one FundingSourceBillingItem, passed in through DataContext, for a given funding source as
 * either a trip charge or a run charge. On load it subscribes to the item's changes so CheckValues
 * can enable adding, sets labels from the unit and charge type, and requests billing items
 * asynchronously. The completion handler fills the billing item and space type combo boxes and,
 * for an existing item, asks the report service how many trips use the charge, then locks some
 * fields if any do. A new item (id 0) is saved with the Add buttons, and each successful add
 * replaces DataContext with a fresh item. An existing item uses OK/Cancel, and Closing validates
 * mileage precision and asks for confirmation. DataContext must be set before Loaded runs, because
 * it is cast and dereferenced there.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SVModel;

using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Maps.MapControl.WPF;
using CymeVel.Tools;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;

namespace CymeVel.PopupWindows
{
    public partial class FundingSourceBillingItemWindow : Window
    {
        /// <summary>
        /// Trip shows the default, procedure code and space type panels and offers every billing
        /// item allowed for the payee. Run offers only HOUR and MILE items and prefixes the min/max
        /// labels with "(A)"/"(B)".
        /// </summary>
        public enum ChargeType { Trip, Run }
        private FundingSource _fundingSource;
        private ChargeType _chargeType;
        
        /// <summary>
        /// The panel visibility is set after InitializeComponent because the named controls exist
        /// only from then on. The DataContext item is not given here, so the caller must set it
        /// before the window loads.
        /// </summary>
        public FundingSourceBillingItemWindow(FundingSource fs, ChargeType chargeType)
        {
            _chargeType = chargeType;
            _fundingSource = fs;

            InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(FundingSourceBillingItemWindow_Loaded);
            this.Closing += new CancelEventHandler(FundingSourceBillingItemWindow_Closing);
            this.Closed += new EventHandler(FundingSourceBillingItemWindow_Closed);

            // is visible only for trip charges
            stackPanelIsDefault.Visibility = stackPanelProcedureCode.Visibility = stackPanelSpaceType.Visibility = chargeType == ChargeType.Trip ? Visibility.Visible : Visibility.Collapsed;

        }

        void FundingSourceBillingItemWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs however the window is closed, including Cancel. Mileage precision is checked only
        /// when the unit is MILE in any case. Empty text passes, "2" passes, and "2.5" fails
        /// TryParse, shows the message and keeps the window open.
        /// </summary>
        void FundingSourceBillingItemWindow_Closing(object sender, CancelEventArgs e)
        {
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)DataContext;
            int integer;

            // validation of mileage rounding mile precision. It must be integer
            if (fsbi != null && !string.IsNullOrEmpty(fsbi.Unit))
            {
                if (fsbi.Unit.ToUpper().Equals("MILE"))
                {
                    if (!string.IsNullOrEmpty(txtBoxMilePrec.Text) && !int.TryParse(txtBoxMilePrec.Text, out integer))
                    {
                        MessageBox.Show("Invalid value for 'Mileage Decimal Rounding Precision'");
                        e.Cancel = true;
                        return;
                    }
                }
            }


            // Confirmation is asked only for an existing item (non-zero id) closed with
            // DialogResult true. New items skip it.
            if (fsbi != null && fsbi.FundingSourceBillingItemId != 0)
            {
                if (DialogResult == true)
                {
                    if (DialogResult.Value == true)
                    {
                        MessageBoxResult result = 
                            MessageBox.Show("Changing a funding source billing item has the affect of changing all trips that use this charge. Continue?",
                            string.Empty,
                            MessageBoxButton.OKCancel);

                        // Setting e.Cancel keeps the dialog open, so the user can keep editing
                        // instead of saving.
                        if (result == MessageBoxResult.Cancel)
                        {
                            e.Cancel = true;

                            return;
                        }

                        // An empty text box sets the matching optional limit to null. Otherwise
                        // the value already on the item is kept unchanged.
                        fsbi.MinQty = string.IsNullOrEmpty(textBoxMinQty.Text) ? (double?)null : fsbi.MinQty;
                        fsbi.MaxQty = string.IsNullOrEmpty(textBoxMaxQty.Text) ? (double?)null : fsbi.MaxQty;
                        fsbi.MinCharge = string.IsNullOrEmpty(textBoxMinCharge.Text) ? (decimal?)null : fsbi.MinCharge;
                        fsbi.MaxCharge = string.IsNullOrEmpty(textBoxMaxCharge.Text) ? (decimal?)null : fsbi.MaxCharge;
                        fsbi.FreeQty = string.IsNullOrEmpty(textBoxFreeQty.Text) ? (double?)null : fsbi.FreeQty;
                    }
                }
            }
        }

        /// <summary>
        /// A null DataContext throws here. Id 0 means a new item, so Add/Done are shown and
        /// OK/Cancel hidden; otherwise the reverse. Both Add buttons start disabled until
        /// CheckValues or a successful add enables them.
        /// </summary>
        void FundingSourceBillingItemWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FundingSourceBillingItem fso = (FundingSourceBillingItem)DataContext;
            fso.PropertyChanged += new PropertyChangedEventHandler(fsbi_PropertyChanged);

            SetLables();

            this.btnDoneAdding.Visibility = this.btnAddNewItem.Visibility = fso.FundingSourceBillingItemId == 0 ? Visibility.Visible : Visibility.Collapsed;
            this.OKButton.Visibility = this.CancelButton.Visibility = fso.FundingSourceBillingItemId == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.btnDoneAdding.IsEnabled = this.btnAddNewItem.IsEnabled = false;
            // A ToDate on the date of DateTime.MaxValue marks the charge as indefinite. The
            // checkbox is ticked and the date picker disabled, matching what cbIndefinite_Checked
            // stores.
            dpToDate.IsEnabled = fso.ToDate.Date != DateTime.MaxValue.Date;
            cbIndefinite.IsChecked = fso.ToDate.Date == DateTime.MaxValue.Date;

            tblkFundingSource.Text = _fundingSource.Name;

            // The combo boxes stay empty until client_GetBillingItemsCompleted runs with the
            // result.
            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            client.GetBillingItemsCompleted += new EventHandler<GetBillingItemsCompletedEventArgs>(client_GetBillingItemsCompleted);
            client.GetBillingItemsAsync(((App)(Application.Current)).WCFToken, ((App)(Application.Current)).User.SVClientId);
        }

        /// <summary>
        /// A PERCENT unit (any case) gets the percentage label. Trip charges, or run charges whose
        /// unit is set and is not HOUR, get quantity labels. A run charge with HOUR or a null unit
        /// gets buffer labels in minutes. Example: Run with "MILE" shows "(B) (&lt;=) Max Qty" and
        /// the mileage panel; Run with "hour" shows "(A) First pickup buffer".
        /// </summary>
        private void SetLables()
        {
            string maxLabelPrefix = _chargeType == ChargeType.Run ? "(B) " : string.Empty;
            string minLabelPrefix = _chargeType == ChargeType.Run ? "(A) " : string.Empty;

            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)DataContext;

            if (fsbi != null && fsbi.Unit != null && fsbi.Unit.ToUpper() == "PERCENT")
            {
                tbRate.Text = "Percentage of total trip charge:";
                tbDollar.Visibility = Visibility.Collapsed;
                tbPercent.Visibility = Visibility.Visible;
            }
            else
            {
                if (_chargeType == ChargeType.Trip || fsbi.Unit != null && fsbi.Unit.ToUpper() != "HOUR")
                {
                    tbDollar.Visibility = Visibility.Visible;
                    tbPercent.Visibility = Visibility.Collapsed;
                    tbRate.Text = "Rate:";

                    ToolTipService.SetToolTip(textBoxMinQty, "Minimum quantity for which this charge will be applied");
                    ToolTipService.SetToolTip(textBlockMaxQty, "Maximum quantity for which this charge will be applied");

                    textBlockMaxQty.Text = maxLabelPrefix + "(<=) Max Qty";
                    textBlockMinQty.Text = minLabelPrefix + "(>) Min Qty";

                    cboSpaceType.Visibility = textBlockSpaceType.Visibility = Visibility.Visible;

                    textBlockMin1.Visibility = textBlockMin2.Visibility = Visibility.Collapsed;
                    
                    // Only the quantity branch touches this panel, so the buffer branch leaves its
                    // visibility as it was.
                    stackPanelMileagePrec.Visibility = !string.IsNullOrEmpty(fsbi.Unit) && 
                        fsbi.Unit.ToUpper() == "MILE" ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    tbDollar.Visibility = Visibility.Visible;
                    tbPercent.Visibility = Visibility.Collapsed;
                    tbRate.Text = "Rate:";

                    ToolTipService.SetToolTip(textBoxMinQty, "Minutes before the first pickup when this charge is applied");
                    ToolTipService.SetToolTip(textBlockMaxQty, "Minutes after the last drop-off when this charge is applied");

                    textBlockMaxQty.Text = maxLabelPrefix + "Last drop-off buffer";
                    textBlockMinQty.Text = minLabelPrefix + "First pickup buffer";

                    cboSpaceType.Visibility = textBlockSpaceType.Visibility = Visibility.Collapsed;

                    textBlockMin1.Visibility = textBlockMin2.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Every property change on the item re-runs CheckValues, which reads whatever DataContext
        /// holds at that moment.
        /// </summary>
        void fsbi_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CheckValues();
        }


        /// <summary>
        /// The space type list is bound before the error check, so it is filled even when the
        /// billing item request fails. A Trip for a payee gets every item, and a Trip for a
        /// non-payee drops PERCENT units. A Run keeps HOUR compared ignoring case and "MILE"
        /// compared exactly as written.
        /// </summary>
        private void client_GetBillingItemsCompleted(object sender, GetBillingItemsCompletedEventArgs e)
        {
            cboSpaceType.ItemsSource = ((App)(Application.Current)).SpaceTypes;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            if (_chargeType == ChargeType.Trip)
            {
                if (_fundingSource.IsPayee)
                {
                    cboBillingItem.ItemsSource = e.Result;
                }
                else
                {
                    cboBillingItem.ItemsSource = e.Result.Where(x => x.Unit.ToUpper() != "PERCENT");
                }
            }
            else
            {
                cboBillingItem.ItemsSource = e.Result.Where(x => x.Unit.ToUpper() == "HOUR" || x.Unit == "MILE");
            }

            // use the spacetype to get the correct pick from the spacetype list
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)DataContext;
            // Selecting a space type fires cboSpaceType_SelectionChanged, which writes it back to
            // the item. With no match, a run charge falls back to the first space type, and an
            // empty list's exception is swallowed, leaving nothing selected.
            var querySpaceType = ((App)(Application.Current)).SpaceTypes.Where(x => x.SpaceType == fsbi.SpaceType);
            if (querySpaceType.Count() > 0)
            {
                cboSpaceType.SelectedItem = querySpaceType.First();
            }
            else
            {
                if (_chargeType == ChargeType.Run)
                {
                    try { cboSpaceType.SelectedItem = ((App)(Application.Current)).SpaceTypes[0]; }
                    catch { }
                }
            }

            //--> set the selected billing item
            var queryBillingItem = e.Result.Where(x => x.BillingItemsId == fsbi.BillingItemId);
            // Selecting the item fires cboBillingItem_SelectionChanged, which rewrites
            // BillingItemId and Unit and relabels the form.
            if (queryBillingItem.Count() > 0)
            {
                cboBillingItem.SelectedItem = queryBillingItem.First();
            }
            //<--

            // if this is existing fsbi then refresh the UI with rate info for the charge
            if (((FundingSourceBillingItem)DataContext).BillingItemId != 0)
            {
                // The request is keyed by the funding source billing item id. The wait cursor
                // stays until the completion handler resets it.
                ReportingServiceClient getSVProxy = ((App)(Application.Current)).GetReportServiceClient();
                getSVProxy.GetChargeInfoForFundingSourceBillingItemCompleted += new EventHandler<GetChargeInfoForFundingSourceBillingItemCompletedEventArgs>(getBillingItemInfoProxy_GetChargeInfoForFundingSourceBillingItemCompleted);
                getSVProxy.GetChargeInfoForFundingSourceBillingItemAsync(((App)(Application.Current)).User.SVClientId, ((FundingSourceBillingItem)DataContext).FundingSourceBillingItemId);
                Cursor = Cursors.Wait;
            }
        }
        /// <summary>
        /// Warns the user when trips already use this charge and locks the fields
        /// that must not be changed for it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getBillingItemInfoProxy_GetChargeInfoForFundingSourceBillingItemCompleted(object sender, GetChargeInfoForFundingSourceBillingItemCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            // With zero trips everything stays editable. With any trips, the from date, space
            // type, billing item, time pickers and driver-cancel box are disabled, while the rate
            // and quantity fields stay editable.
            if (e.Result > 0)
            {
                MessageBox.Show("There are " + e.Result + " trips with this charge from " + e.fromDate + " to " + e.toDate
                + ". Some information, e.g. 'Space Type', 'Billing Item' and 'From Date', cannot be edited as it may have the effect of making the charge invalid. Any changes to cost related information, e.g. 'Rate', 'Min Qty', 'Max Qty', 'Min Charge', 'Max Charge' and 'Free Qty' will update the cost of trips with this charge.\r\n\r\nRather than changing this charge's information, it may be better to 'expire' the charge and create a new one. To expire the charge, set the 'To Date' to today.");

                dpFromDate.IsEnabled = cboSpaceType.IsEnabled = cboBillingItem.IsEnabled = timePickerToTime.IsEnabled = timePickerFromTime.IsEnabled = this.checkBoxIsDriverCancel.IsEnabled = false;
            }
        }
        
        /// <summary>
        /// Setting DialogResult closes the dialog, which raises Closing, where validation and
        /// confirmation happen.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// A null selection is ignored. The unit is copied before SetLables because the labels
        /// depend on it.
        /// </summary>
        private void cboBillingItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SVModel.BillingItem bi = (SVModel.BillingItem)(cboBillingItem).SelectedItem;
            if (bi != null)
            {
                FundingSourceBillingItem fsbi = (FundingSourceBillingItem)DataContext;
                fsbi.BillingItemId = bi.BillingItemsId;
                fsbi.Unit = bi.Unit;
                tblkUnit.Text = bi.Unit;

                SetLables();
            }
        }
        /// <summary>
        /// Add is enabled when the rate is above zero, or zero and above for a driver-cancel
        /// charge, and a billing item and space type are chosen. Example: Rate 0, driver cancel,
        /// BillingItemId 5, SpaceType "A" enables it, while Rate 0 without driver cancel does not.
        /// Any exception is swallowed and the button keeps its state.
        /// </summary>
        protected void CheckValues()
        {
            try
            {
                bool enableAdds = false;
                FundingSourceBillingItem fsbi = (FundingSourceBillingItem)this.DataContext;
                if ((fsbi.Rate > 0.00m && fsbi.IsDriverCancelCharge == false)
                    || (fsbi.Rate >= 0.00m && fsbi.IsDriverCancelCharge == true))
                {
                    if (fsbi.BillingItemId > 0 && fsbi.SpaceType != null && fsbi.SpaceType.Length > 0)
                    {
                        enableAdds = true;
                    }
                }
                btnAddNewItem.IsEnabled = enableAdds;
            }
            catch
            {
            }

        }

        private void cboSpaceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the space type string is stored on the item, not the selected object.
            NSpaceType st = (NSpaceType)((ComboBox)sender).SelectedItem;
            if (st != null)
            {
                FundingSourceBillingItem fs = (FundingSourceBillingItem)this.DataContext;
                fs.SpaceType = st.SpaceType;
            }
        }

        private void cbIndefinite_Checked(object sender, RoutedEventArgs e)
        {
            FundingSourceBillingItem fs = (FundingSourceBillingItem)this.DataContext;
            try
            {
                // DateTime.MaxValue is the indefinite marker that Loaded tests for.
                dpToDate.SelectedDate = fs.ToDate = DateTime.MaxValue;
                dpToDate.IsEnabled = false;
            }
            catch
            { }
        }

        private void cbIndefinite_Unchecked(object sender, RoutedEventArgs e)
        {
            FundingSourceBillingItem fs = (FundingSourceBillingItem)this.DataContext;

            try
            {
                // Unchecking only re-enables the picker. ToDate stays at DateTime.MaxValue until
                // the user picks a date.
                dpToDate.IsEnabled = true;
            }
            catch
            { }
        }

        private void btnAddNewItem_Click(object sender, RoutedEventArgs e)
        {
            FundingSourceBillingItem fsbi = (FundingSourceBillingItem)DataContext;

            Service1Client client = ((App)(Application.Current)).GetSVServiceClient();
            client.AddNewFundingSourceBillingItemCompleted += new EventHandler<AddNewFundingSourceBillingItemCompletedEventArgs>(client_AddNewFundingSourceBillingItemCompleted);
            // The current DataContext item is sent with the client id and the user's email. The
            // outcome arrives in client_AddNewFundingSourceBillingItemCompleted.
            client.AddNewFundingSourceBillingItemAsync(
                ((App)(Application.Current)).WCFToken, 
                ((App)(Application.Current)).User.SVClientId, 
                fsbi, 
                ((App)(Application.Current)).User.Email);
        }

        private void client_AddNewFundingSourceBillingItemCompleted(object sender, AddNewFundingSourceBillingItemCompletedEventArgs e)
        {
            // On a service error or a false result the message is shown and the current item
            // stays, so the user can correct it and retry.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            else if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
                return;
            }
            FundingSourceBillingItem fso = (FundingSourceBillingItem)DataContext;


            // The fresh item carries over the dates, funding source, space type and billing item
            // so the next charge can be entered quickly. Rate, quantities and unit start empty,
            // and the labels from the previous item stay.
            FundingSourceBillingItem fs = new FundingSourceBillingItem();
            fs.PropertyChanged +=new PropertyChangedEventHandler(fsbi_PropertyChanged);
            DataContext = fs;
            fs.FromDate = fso.FromDate;
            fs.ToDate = fso.ToDate;
            fs.FundingSourceId = fso.FundingSourceId;
            fs.SpaceType = fso.SpaceType;
            fs.BillingItemId = fso.BillingItemId;


            // turn the button on, user is able to SAVE
            btnDoneAdding.IsEnabled = true;
        }

        private void btnDoneAdding_Click(object sender, RoutedEventArgs e)
        {
            // The item now in DataContext is new with id 0, so Closing skips the change
            // confirmation but still checks mileage precision.
            this.DialogResult = true;
            this.Close();
        }


        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tints the other windows while this dialog is open, and Window_Closed removes the
            // tint.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private void txtBoxMilePrec_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Non-empty text is left to the binding, and Closing checks that it parses as an
            // integer.
            if (string.IsNullOrEmpty(txtBoxMilePrec.Text))
            {
                // ensure the null property is set so we can alter the db as needed
                ((FundingSourceBillingItem)DataContext).MileageRoundingDecimalPrecision = null;
            }
        }

    }
}
