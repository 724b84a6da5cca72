/*
 * Edits or adds one funding-source billing item held in the window's DataContext, with the charge
 * type (Trip or Run) and funding source passed in at construction. On Loaded the window hooks the
 * item's PropertyChanged to CheckValues, sets labels, switches between add mode (item id 0:
 * Add/Done buttons) and edit mode (OK/Cancel), records the original dates, and asynchronously
 * loads billing items, which fills and filters the combo boxes. Date pickers compare each new date
 * with the recorded originals and require the daily edit password for dates past the 90-day (To)
 * or 180-day (From) limits. Closing validates mileage precision and, for an existing item, asks
 * for confirmation and turns empty fields into nulls.
 */
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace CymeVel.PopupWindows
{
    public partial class FundingSourceBillingItemWindow : Window
    {
        /// <summary>
        /// Joined with today's date to build the edit password.
        /// </summary>
        private const string PASSWORD_PREFIX = "EDIT_PASSWORD_PREFIX_PLACEHOLDER";
        /// <summary>
        /// Base64 of the prefix plus today's yyyyMMdd, so the expected password changes each day;
        /// the date handlers compare popup input against it.
        /// </summary>
        private readonly string _editPassword;
        /// <summary>
        /// Supplies the displayed name and IsPayee, which decides whether PERCENT billing items are
        /// offered for Trip charges.
        /// </summary>
        private SVModel.FundingSource _fundingSource;
        private ChargeType _chargeType;
        // Used to check if the date changed
        private DateTime _origToDate = DateTime.MinValue;
        /// <summary>
        /// Both stay MinValue until Loaded records them, so the date handlers ignore picker changes
        /// raised while the window is still binding.
        /// </summary>
        private DateTime _origFromDate = DateTime.MinValue;
        // Date limits for editing without a password
        private DateTime _minDate = DateTime.Today.AddDays(-90);
        /// <summary>
        /// From Dates earlier than this need the password; the From handler resets rejected dates
        /// to the same day.
        /// </summary>
        private DateTime _maxFromDate = DateTime.Today.AddDays(-180);
        private DateTime _oneYearAgo = DateTime.Today.AddYears(-1);

        // Selected values. Used to check if the user passed the window without changing the date
        private DateTime _selectedFromDate = DateTime.MinValue;
        /// <summary>
        /// Cached from the item on the first change event and used as the fallback when the item's
        /// date reads MinValue.
        /// </summary>
        private DateTime _selectedToDate = DateTime.MinValue;

        /// <summary>
        /// The DataContext must be set to a FundingSourceBillingItem before Loaded, since the
        /// handlers cast it without checks.
        /// </summary>
        public FundingSourceBillingItemWindow(SVModel.FundingSource fs, ChargeType chargeType)
        {
            _chargeType = chargeType;
            _fundingSource = fs;
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Holds the current date as yyyyMMdd, making the password valid only for the day the
            // window was opened.
            String weeksSinceEpoch = DateTime.Now.ToString("yyyyMMdd");
            _editPassword = AutomatedBackupTool.Base64Encode(PASSWORD_PREFIX + weeksSinceEpoch);

            this.Loaded += new RoutedEventHandler(FundingSourceBillingItemWindow_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(FundingSourceBillingItemWindow_Closing);
            this.Closed += FundingSourceBillingItemWindow_Closed;
                        
            // Procedure code, space type and default panels only apply to Trip charges.
            stackPanelProcedureCode.Visibility = stackPanelSpaceType.Visibility = stackPanelIsDefault.Visibility = (chargeType == ChargeType.Trip) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void FundingSourceBillingItemWindow_Closed(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Runs after OK, Cancel, Done or a plain close; setting e.Cancel keeps the window open.
        /// </summary>
        private void FundingSourceBillingItemWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            int mileageRoundingDecimalPrecision;
            // Blocks closing only for MILE items whose precision box holds non-integer text; an
            // empty box passes.
            if (fsbi != null && !string.IsNullOrEmpty(fsbi.Unit) && fsbi.Unit.ToUpper().Equals("MILE") && !string.IsNullOrEmpty(txtBoxMilePrec.Text) && !int.TryParse(txtBoxMilePrec.Text, out mileageRoundingDecimalPrecision))
            {
                MessageBox.Show("Invalid value for 'Mileage Decimal Rounding Precision'");
                e.Cancel = true;
                return;
            }
            // Only an existing item (id not 0) closed through OK gets the confirmation, so Cancel
            // and the add flow skip it.
            if (fsbi != null && fsbi.FundingSourceBillingItemId != 0 && this.DialogResult != null && this.DialogResult.Value)
            {
                MessageBoxResult mbr = System.Windows.MessageBox.Show("Changing a funding source billing item has the affect of changing all trips that use this charge. Continue?", string.Empty, MessageBoxButton.OKCancel);

                if (mbr == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                // Empty fields are stored as null rather than zero
                fsbi.MinQty = !string.IsNullOrEmpty(this.textBoxMinQty.Text) ? fsbi.MinQty : null;
                fsbi.MaxQty = !string.IsNullOrEmpty(textBoxMaxQty.Text) ? fsbi.MaxQty : null;

                fsbi.MinCharge = !string.IsNullOrEmpty(textBoxMinCharge.Text) ? fsbi.MinCharge : null;
                fsbi.MaxCharge = !string.IsNullOrEmpty(textBoxMaxCharge.Text) ? fsbi.MaxCharge : null;
                fsbi.FreeQty = !string.IsNullOrEmpty(textBoxFreeQty.Text) ? fsbi.FreeQty : null;
            }

        }        

        /// <summary>
        /// Switches on the item id: 0 means add mode with Add/Done buttons, anything else means
        /// edit mode with OK/Cancel.
        /// </summary>
        void FundingSourceBillingItemWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;

            // Every property change re-runs CheckValues, which enables or disables the Add button.
            fsbi.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(fsbi_PropertyChanged);

            this.SetLables();

            btnDoneAdding.Visibility = btnAddNewItem.Visibility = fsbi.FundingSourceBillingItemId == 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            OKButton.Visibility = CancelButton.Visibility = fsbi.FundingSourceBillingItemId == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            // Both add-mode buttons start disabled: Add waits for CheckValues, Done waits for a
            // successful add.
            btnDoneAdding.IsEnabled = btnAddNewItem.IsEnabled = false;

            // A ToDate of DateTime.MaxValue marks an indefinite item, so the picker is disabled
            // and the checkbox ticked.
            dpToDate.IsEnabled = fsbi.ToDate.Date != DateTime.MaxValue.Date;
            cbIndefinite.IsChecked = fsbi.ToDate.Date == DateTime.MaxValue.Date;
            tblkFundingSource.Text = _fundingSource.Name;

            // Update the billing item's drop down.
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            // The reply arrives in client_GetBillingItemsCompleted, which fills the combo boxes
            // and may lock fields.
            client.GetBillingItemsCompleted += client_GetBillingItemsCompleted;
            client.GetBillingItemsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);

            // Used to check if the date has been changed
            this._origToDate = DateTime.Parse(fsbi.ToDate.Date.ToString());
            // Recorded last, after the checkbox may already have moved the pickers, so those early
            // changes are skipped by the date handlers.
            this._origFromDate = DateTime.Parse(fsbi.FromDate.Date.ToString());
        }

        /// <summary>
        /// Chooses captions and tooltips from the charge type and unit; Run labels get (A)/(B)
        /// prefixes.
        /// </summary>
        private void SetLables()
        {            
            String maxLabelPrefix = (_chargeType == ChargeType.Run) ? "(B) " : string.Empty;
            String minLabelPrefix = (_chargeType == ChargeType.Run) ? "(A) " : string.Empty;

            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            // PERCENT units show a percentage caption instead of dollars and leave the quantity
            // labels as they were.
            if (fsbi != null && fsbi.Unit != null && fsbi.Unit.ToUpper() == "PERCENT")
            {
                tbRate.Text = "Percentage of total trip charge:";
                tbDollar.Visibility = System.Windows.Visibility.Collapsed;
                tbPercent.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Trip charges, and Run charges whose unit is set and is not HOUR, use quantity
                // bounds; e.g. Trip with MILE shows "(<=) Max Qty" and the mileage precision
                // panel.
                if (_chargeType == ChargeType.Trip || (fsbi.Unit != null && fsbi.Unit.ToUpper() != "HOUR"))
                {
                    tbDollar.Visibility = System.Windows.Visibility.Visible;
                    tbPercent.Visibility = System.Windows.Visibility.Collapsed;
                    tbRate.Text = "Rate:";
                    ToolTipService.SetToolTip(textBoxMinQty, "Minimum quantity for which this charge will be applied");
                    ToolTipService.SetToolTip(textBlockMaxQty, "Maximum quantity for which this charge will be applied");
                    textBlockMaxQty.Text = maxLabelPrefix + "(<=) Max Qty";
                    textBlockMinQty.Text = minLabelPrefix + "(>) Min Qty";
                    cboSpaceType.Visibility = textBlockSpaceType.Visibility = System.Windows.Visibility.Visible;
                    textBlockMin1.Visibility = textBlockMin2.Visibility = System.Windows.Visibility.Collapsed;
                    stackPanelMileagePrec.Visibility = string.IsNullOrEmpty(fsbi.Unit) ? Visibility.Collapsed : fsbi.Unit.ToUpper()=="MILE"?Visibility.Visible: Visibility.Collapsed;
                }
                else
                {                    
                    // Reached for Run charges with unit HOUR or no unit: the bounds become minute
                    // buffers, e.g. "(B) Last drop-off buffer", and space type is hidden.
                    tbDollar.Visibility = System.Windows.Visibility.Visible;
                    tbPercent.Visibility = System.Windows.Visibility.Collapsed;
                    tbRate.Text = "Rate:";
                    ToolTipService.SetToolTip(textBoxMinQty, "Minutes before the first pickup when this charge is applied");
                    ToolTipService.SetToolTip(textBlockMaxQty, "Minutes after the last drop-off when this charge is applied");
                    textBlockMaxQty.Text = maxLabelPrefix + "Last drop-off buffer";
                    textBlockMinQty.Text = minLabelPrefix + "First pickup buffer";
                    cboSpaceType.Visibility = textBlockSpaceType.Visibility = System.Windows.Visibility.Collapsed;
                    textBlockMin1.Visibility = textBlockMin2.Visibility = System.Windows.Visibility.Visible;
                }
            }            
        }

        /// <summary>
        /// Raised for any property of the bound item.
        /// </summary>
        private void fsbi_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.CheckValues();

        }

        /// <summary>
        /// Space types are bound before the error check, so that combo is filled even when loading
        /// billing items fails.
        /// </summary>
        void client_GetBillingItemsCompleted(object sender, SVServiceReference.GetBillingItemsCompletedEventArgs e)
        {
            this.cboSpaceType.ItemsSource = ((App)Application.Current).SpaceTypes;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (_chargeType == ChargeType.Trip)
            {
                // Payee funding sources may use every billing item; others exclude PERCENT items.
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
                // Run charges offer HOUR items, matched case-insensitively, and items whose unit
                // is exactly "MILE".
                cboBillingItem.ItemsSource = e.Result.Where(x => x.Unit.ToUpper() == "HOUR" || x.Unit == "MILE");
            }

            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            // Selects the item's saved space type; with no match a Run charge defaults to the
            // first space type, and the catch covers an empty list.
            var spaceType = ((App)Application.Current).SpaceTypes.Where(x => x.SpaceType == fsbi.SpaceType);
            if (spaceType.Count() > 0)
                this.cboSpaceType.SelectedItem = spaceType.First();
            else if (_chargeType == ChargeType.Run)
            {
                try { this.cboSpaceType.SelectedItem = ((App)Application.Current).SpaceTypes[0]; }
                catch { }
            }

            // Selecting the billing item fires cboBillingItem_SelectionChanged, which writes the
            // id and unit back and refreshes labels.
            var billingItems = e.Result.Where(x => x.BillingItemsId == fsbi.BillingItemId);
            if (billingItems.Count() > 0)
                this.cboBillingItem.SelectedItem = billingItems.First();

            // An item that already has a billing item keeps its rate, From Date, start time,
            // driver-cancel flag and space type locked; To Date stays editable.
            if (((SVModel.FundingSourceBillingItem)this.DataContext).BillingItemId != 0)
            {
                this.cboBillingItem.IsEnabled = this.dpFromDate.IsEnabled = txtRate.IsEnabled = this.timePickerFromTime.IsEnabled = false;
                checkBoxIsDriverCancel.IsEnabled = this.cboSpaceType.IsEnabled = false;

                MessageBox.Show("You cannot edit a rate. You need to expire this rate by updating the \"To Date\" and then create a new rate.", "Billing Item Edit", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// In WPF setting DialogResult closes the window, which runs the Closing checks.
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
        /// Copies the chosen item's id and unit onto the bound item, so the labels and CheckValues
        /// follow the new unit.
        /// </summary>
        private void cboBillingItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SVModel.BillingItem selectedRow = (SVModel.BillingItem)this.cboBillingItem.SelectedItem;
            if (selectedRow != null)
            {                
                SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
                fsbi.BillingItemId = selectedRow.BillingItemsId;
                fsbi.Unit = selectedRow.Unit;
                tblkUnit.Text = selectedRow.Unit;
                this.SetLables();
            }            
        }

        /// <summary>
        /// Add is enabled when the rate is positive (or zero for a driver-cancel charge), a billing
        /// item is chosen and a space type is set; e.g. rate 0 with IsDriverCancelCharge passes the
        /// rate test.
        /// </summary>
        protected void CheckValues()
        {        
            try
            {
                bool btnEnabled = false;
                SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;

                {
                    if ((fsbi.Rate > 0 && !fsbi.IsDriverCancelCharge) || (fsbi.Rate >= 0 && fsbi.IsDriverCancelCharge))
                    {
                        if (fsbi.BillingItemId > 0 && fsbi.SpaceType!=null && fsbi.SpaceType.Length>0)
                        {
                            btnEnabled = true;
                        }
                    }
                }

                this.btnAddNewItem.IsEnabled = btnEnabled;
            }
            catch { }
        }

        /// <summary>
        /// Writes the chosen space type's code onto the bound item; a null selection is ignored.
        /// </summary>
        private void cboSpaceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchAlgoLib.Model.NSpaceType spType = (SchAlgoLib.Model.NSpaceType)((ComboBox)sender).SelectedItem;
            if (spType != null)
                ((SVModel.FundingSourceBillingItem)this.DataContext).SpaceType = spType.SpaceType;
        }

        private void cbIndefinite_Checked(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            if (fsbi != null)
            {
                try
                {
                    // MaxValue is the indefinite marker read by Loaded; it is later than the
                    // 90-day limit, so the To Date handler asks for no password.
                    this.dpToDate.SelectedDate = fsbi.ToDate = DateTime.MaxValue;
                    this.dpToDate.IsEnabled = false;
                }
                catch { }
            }
        }

        /// <summary>
        /// Unlike the checked handler, this has no null check; the catch absorbs a missing
        /// DataContext.
        /// </summary>
        private void cbIndefinite_Unchecked(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            try
            {
                this.dpToDate.IsEnabled = true;
                // Today is within the 90-day limit, so this change needs no password.
                fsbi.ToDate = DateTime.Today;
                this.dpToDate.SelectedDate = DateTime.Today;
            }
            catch { }
        }

        /// <summary>
        /// Sends the current item to the service with the user's email; the window stays open so
        /// more items can be added.
        /// </summary>
        private void btnAddNewItem_Click(object sender, RoutedEventArgs e)
        {
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.AddNewFundingSourceBillingItemCompleted += client_AddNewFundingSourceBillingItemCompleted;
            client.AddNewFundingSourceBillingItemAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, fsbi, ((App)Application.Current).User.Email);
        }

        /// <summary>
        /// On success, clears the id, rate, code, limits and times but keeps billing item, space
        /// type and dates, ready for the next entry.
        /// </summary>
        private void client_AddNewFundingSourceBillingItemCompleted(object sender, SVServiceReference.AddNewFundingSourceBillingItemCompletedEventArgs e)
        {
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
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
            // Resetting the id to 0 keeps Closing from asking for confirmation when Done is
            // pressed.
            fsbi.FundingSourceBillingItemId = 0;
            fsbi.Rate = 0;
            fsbi.ProcedureCode = string.Empty;
            fsbi.MinCharge = null;
            fsbi.MaxCharge = null;
            fsbi.MinQty = null;
            fsbi.MaxQty = null;
            fsbi.FreeQty = null;
            fsbi.ChargeFromTime = null;
            fsbi.ChargeToTime = null;
            // Done becomes available only after at least one successful add.
            btnDoneAdding.IsEnabled = true;
        }

        /// <summary>
        /// Setting DialogResult already closes the window; Close follows it.
        /// </summary>
        private void btnDoneAdding_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Tools.WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// An empty box stores null precision instead of leaving the last number.
        /// </summary>
        private void txtBoxMilePrec_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(string.IsNullOrEmpty(txtBoxMilePrec.Text))
            ((SVModel.FundingSourceBillingItem)this.DataContext).MileageRoundingDecimalPrecision =null;
        }

        /// <summary>
        /// Reads the bound item's ToDate rather than the picker value.
        /// </summary>
        private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_origToDate == DateTime.MinValue)  
                return;
            
            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;
                
            // Caches the first ToDate seen, used as the fallback when the item's date reads
            // MinValue.
            if (_selectedToDate == DateTime.MinValue && fsbi.ToDate != DateTime.MinValue)
                _selectedToDate = DateTime.Parse(fsbi.ToDate.ToString()); 

            DateTime _selectedDate = fsbi.ToDate.Date;
            if (_selectedDate.Date == DateTime.MinValue)
                _selectedDate = _selectedToDate == DateTime.MinValue ? _minDate : _selectedToDate; 

            // Returning to the original date never needs a password.
            if (_selectedDate.Date == _origToDate.Date)
                return;

            // Check if they are trying to set an edit to date before the min date
            if (!_selectedDate.Date.Equals(_origToDate.Date) && _selectedDate.Date < _minDate.Date)
            {
                // E.g. a date 100 days back is before _minDate, so the password popup opens.
                string pass = PasswordForEditDatePopup.Show("TO", this);

                if (string.IsNullOrEmpty(pass))
                {
                    System.Windows.MessageBox.Show("Please select a To Date within the last 90 days.", "Date Selection Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Resetting the picker re-runs this handler with _minDate, which is not
                    // earlier than itself, so no second prompt appears.
                    _selectedToDate = _minDate;
                    this.dpToDate.SelectedDate = this._selectedToDate;
                    return;
                }

                // With the correct password the earlier date stays as chosen.
                if (pass != _editPassword)
                {
                    System.Windows.MessageBox.Show("You entered an invalid password!\r\n\r\nPlease contact GalbeVan to get a single use password\r" +
                        "\ror select a To Date within the last 90 days.", "Invalid Password", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _selectedToDate = _minDate;
                    this.dpToDate.SelectedDate = this._selectedToDate;
                }
            }
        }

        /// <summary>
        /// Same flow as the To Date handler, with the 180-day limit and no MinValue fallback to
        /// _minDate.
        /// </summary>
        private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_origFromDate == DateTime.MinValue)
                return;

            SVModel.FundingSourceBillingItem fsbi = (SVModel.FundingSourceBillingItem)this.DataContext;

            if (_selectedFromDate == DateTime.MinValue && fsbi.FromDate != DateTime.MinValue)
                _selectedFromDate = DateTime.Parse(fsbi.FromDate.ToString());

            DateTime _selectedDate = fsbi.FromDate.Date;
            if (_selectedDate == DateTime.MinValue)
                _selectedDate = _selectedFromDate;
                        
            if (_selectedDate.Date == _origFromDate.Date)
                return;

            // Check if they are trying to set an edit from date before the min date
            if (_selectedDate.Date < _maxFromDate.Date)
            {
                string pass = PasswordForEditDatePopup.Show("FROM", this);

                if (string.IsNullOrEmpty(pass))
                {
                    System.Windows.MessageBox.Show("You cannot select a from date that is further than 180 ago", "Date Selection Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Today minus 180 days equals _maxFromDate, so the re-raised event does not
                    // prompt again.
                    _selectedFromDate = DateTime.Today.AddDays(-180);
                    dpFromDate.SelectedDate = this._selectedFromDate;
                    return;
                }

                // A wrong password resets the date; the correct one keeps it.
                if (pass != _editPassword)
                {
                    System.Windows.MessageBox.Show("You entered an invalid password!\r\n\r\nPlease contact GalbeVan to get a single use password\r" +
                        "\ror select a From Date that is no furthan that 180 days ago.", "Invalid Password", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _selectedFromDate = DateTime.Today.AddDays(-180);
                    dpFromDate.SelectedDate = this._selectedFromDate;
                }
            }
        }

        /// <summary>
        /// Trip shows the procedure code, space type and default panels; Run prefixes the min/max
        /// labels and limits billing items to HOUR and MILE.
        /// </summary>
        public enum ChargeType
        {
            Trip,
            Run
        }
    }
}
