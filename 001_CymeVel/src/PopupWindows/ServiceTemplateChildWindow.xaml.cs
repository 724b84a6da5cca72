/*
 * Edits a ServiceWorkTemplate held in DataContext, either as a recurring template run or as one
 * day's run (DailyRun), and the mode decides which controls show. The constructor hides tabs for
 * the mode and attaches the Loaded, Closing and Closed handlers. Loaded fills the funding-source
 * lists and starts async employee and vehicle loads, whose completion handlers fill the combos and
 * select the template's current driver and vehicle. OK closes at once or first checks that the
 * mobile device login is unused. Closing validates and can keep the window open, and in daily mode
 * Closed copies the accepted values onto DailyRun.
 */
using CymeVel.Tools;
using SVModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.SVServiceReference;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Windows.Input;
using CymeVel.Model;
using System.ServiceModel;

namespace CymeVel.PopupWindows
{
    public partial class ServiceTemplateChildWindow : Window
    {
        /// <summary>
        /// Selects the layout set up in Loaded and decides whether Closed writes the edited
        /// template back onto DailyRun.
        /// </summary>
        public enum Mode { TemplateRun, DailyRun }
        /// <summary>
        /// Set only by the parameterized constructor, so the parameterless one leaves the default
        /// TemplateRun, the first enum member.
        /// </summary>
        Mode _editMode;
        /// <summary>
        /// Read only when the mode is DailyRun, by Loaded, btnCancelRun_Click and Closed, so the
        /// caller must set it before the window loads in that mode.
        /// </summary>
        public SchRun DailyRun { get; set; }

        /// <summary>
        /// This constructor attaches none of the Loaded, Closing or Closed handlers itself, so
        /// setting _editMode and the validation and write-back below depend on the other
        /// constructor.
        /// </summary>
        public ServiceTemplateChildWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller must assign a ServiceWorkTemplate to DataContext before Loaded fires, because
        /// every handler casts DataContext to that type.
        /// </summary>
        public ServiceTemplateChildWindow(Mode editMode)
        {
            _editMode = editMode;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var fundingSourceList = App.Current.ActiveFundingSourceList;
            // Only payee funding sources are offered for the single funding-source pick, and
            // Loaded rebuilds this same filtered list.
            cboFundingSource.ItemsSource = fundingSourceList.Where(x => x.IsPayee == true).ToList();
            this.Loaded += new RoutedEventHandler(ServiceTemplateChildWindow_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(ServiceTemplateChildWindow_Closing);
            this.Closed += new EventHandler(ServiceTemplateChildWindow_Closed);

            // A single day's run has no funding-source selection or per-weekday times to edit, so
            // those tabs are hidden.
            if (editMode == Mode.DailyRun)
            {
                tabItemFundingSourceSelect.Visibility = Visibility.Collapsed;
                tabItemDailyTimes.Visibility = Visibility.Collapsed;
            }
            else
            {
                tabItemFundingSourceSelect.Visibility = Visibility.Visible;
                tabItemDailyTimes.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs after Closing has accepted the close, so the template values copied here have
        /// already passed validation and been normalized.
        /// </summary>
        private void ServiceTemplateChildWindow_Closed(object sender, EventArgs e)
        {
            // Reverses the TintWindows call made in Loaded.
            WindowAnimationTool.UntintWindows();
            // Update the DailyRun object with the values that were committed in the work template.
            if (_editMode == Mode.DailyRun)
            {
                // Only an accepted dialog, with DialogResult true, changes DailyRun; Cancel leaves
                // it untouched.
                if (this.DialogResult.HasValue)
                {
                    if (this.DialogResult.Value)
                    {
                        ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
                        // Keeps the run's own calendar day and takes only the clock time from the
                        // template, e.g. the run's day combined with a FromTime of 07:30:00 gives
                        // that day at 07:30:00, because Closing moved FromTime and ToTime onto a
                        // fixed dummy date.
                        DailyRun.FromDateTime = new DateTime(DailyRun.FromDateTime.Year, DailyRun.FromDateTime.Month, DailyRun.FromDateTime.Day, swt.FromTime.Hour, swt.FromTime.Minute, swt.FromTime.Second);
                        DailyRun.ToDateTime = new DateTime(DailyRun.ToDateTime.Year, DailyRun.ToDateTime.Month, DailyRun.ToDateTime.Day, swt.ToTime.Hour, swt.ToTime.Minute, swt.ToTime.Second);
                        DailyRun.RunName = swt.Name;
                        // Choosing the "(none)" entry from client_GetEmployeesCompleted leaves
                        // Driver non-null, so this branch copies EmployeeId 0 and whatever name
                        // fields that placeholder carries; only a null Driver takes the clearing
                        // branch.
                        if (swt.Driver != null)
                        {
                            DailyRun.EmployeeId = swt.Driver.EmployeeId;
                            DailyRun.DriverFirstName = swt.Driver.FirstName;
                            DailyRun.DriverLastName = swt.Driver.LastName;
                            DailyRun.DirverMiddleName = swt.Driver.MiddleName;
                            DailyRun.Email = swt.Driver.Email;
                        }
                        else
                        {
                            DailyRun.DriverFirstName = DailyRun.DriverLastName = DailyRun.DirverMiddleName = DailyRun.Email = string.Empty;
                            DailyRun.EmployeeId = 0;
                        }
                        // With no vehicle the previous vehicle on DailyRun is kept, but Closing
                        // rejects a null Vehicle before an accepted close gets here.
                        if (swt.Vehicle != null)
                        {
                            DailyRun.VehicleId = swt.Vehicle.VehicleId;
                            DailyRun.VehicleName = swt.Vehicle.Name;
                        }
                        // A new NAddressLocation is built so DailyRun does not share the
                        // template's object; only address lines, city, state, zip and coordinates
                        // are carried over.
                        if (swt.GarageAddress != null)
                        {
                            DailyRun.GarageAddressLocation = new SchAlgoLib.Model.NAddressLocation()
                            {
                                Address = swt.GarageAddress.Address,
                                Address1 = swt.GarageAddress.Address1,
                                City = swt.GarageAddress.City,
                                State = swt.GarageAddress.State,
                                Zip = swt.GarageAddress.Zip,
                                Latitude = swt.GarageAddress.Latitude,
                                Longitude = swt.GarageAddress.Longitude
                            };
                        }
                        // The pull-in garage is copied the same way and with the same fields as
                        // the pull-out garage.
                        if (swt.ToGarageAddress != null)
                        {
                            DailyRun.ToGarageAddressLocation = new SchAlgoLib.Model.NAddressLocation()
                            {
                                Address = swt.ToGarageAddress.Address,
                                Address1 = swt.ToGarageAddress.Address1,
                                City = swt.ToGarageAddress.City,
                                State = swt.ToGarageAddress.State,
                                Zip = swt.ToGarageAddress.Zip,
                                Latitude = swt.ToGarageAddress.Latitude,
                                Longitude = swt.ToGarageAddress.Longitude
                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates only an OK close (DialogResult true), and the checks run in order; the first
        /// failure shows its message, sets e.Cancel so the window stays open with the user's edits,
        /// and returns.
        /// </summary>
        void ServiceTemplateChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult.HasValue)
            {
                if (this.DialogResult.Value)
                {
                    ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;

                    // Must assign the dates of FromTime and ToTime with 
                    // arbitrary dates (use 1/1/1900) as we want to distinguish 
                    // them as 12:00 to 12:30 and not today's date 12:00 to 12:30.
                    swt.FromTime = new DateTime(1900, 1, 1, swt.FromTime.Hour, swt.FromTime.Minute, swt.FromTime.Second);
                    // This normalization runs before the checks, so the template's times stay on
                    // the dummy date even when validation then cancels the close.
                    swt.ToTime = new DateTime(1900, 1, 1, swt.ToTime.Hour, swt.ToTime.Minute, swt.ToTime.Second);

                    // A name of only whitespace trims to length 0 and is rejected as well.
                    if (swt.Name.Trim().Length == 0)
                    {
                        MessageBox.Show("Name cannot be empty");
                        e.Cancel = true;
                        return;
                    }

                    // Equal dates pass, so a run may start and end on the same day.
                    if (swt.FromDate > swt.ToDate)
                    {
                        MessageBox.Show("From date cannot be after the to date");
                        e.Cancel = true;
                        return;
                    }

                    // Both values now share the same date, so this compares only time of day:
                    // 22:00 to 06:00 is rejected as reversed, while equal times pass.
                    if (swt.FromTime > swt.ToTime)
                    {
                        MessageBox.Show("From time cannot be after the to time");
                        e.Cancel = true;
                        return;
                    }

                    // At least one weekday flag must be set, otherwise the template would never
                    // run.
                    if (!swt.Sunday && !swt.Monday && !swt.Tuesday && !swt.Wednesday && !swt.Thursday && !swt.Friday && !swt.Saturday)
                    {
                        MessageBox.Show("At least one day of the week has to be selected");
                        e.Cancel = true;
                        return;
                    }

                    // The per-weekday times are optional overrides, and a day is checked only when
                    // both ends are set, so a day with just one end filled in passes.
                    if (swt.MondayFromTime != null && swt.MondayToTime != null)
                    {
                        if (swt.MondayFromTime > swt.MondayToTime)
                        {
                            MessageBox.Show("Monday From Time cannot be after the Monday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.TuesdayFromTime != null && swt.TuesdayToTime != null)
                    {
                        if (swt.TuesdayFromTime > swt.TuesdayToTime)
                        {
                            MessageBox.Show("Tuesday From Time cannot be after the Tuesday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.WedFromTime != null && swt.WedToTime != null)
                    {
                        if (swt.WedFromTime > swt.WedToTime)
                        {
                            MessageBox.Show("Wednesday From Time cannot be after the Wednesday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.ThursdayFromTime != null && swt.ThursdayToTime != null)
                    {
                        if (swt.ThursdayFromTime > swt.ThursdayToTime)
                        {
                            MessageBox.Show("Thursday From Time cannot be after the Thursday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.FridayFromTime != null && swt.FridayToTime != null)
                    {
                        if (swt.FridayFromTime > swt.FridayToTime)
                        {
                            MessageBox.Show("Friday From Time cannot be after the Friday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.SaturdayFromTime != null && swt.SaturdayToTime != null)
                    {
                        if (swt.SaturdayFromTime > swt.SaturdayToTime)
                        {
                            MessageBox.Show("Saturday From Time cannot be after the Saturday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (swt.SundayFromTime != null && swt.SundayToTime != null)
                    {
                        if (swt.SundayFromTime > swt.SundayToTime)
                        {
                            MessageBox.Show("Sunday From Time cannot be after the Sunday To Time");
                            e.Cancel = true;
                            return;
                        }
                    }

                    // A Longitude of exactly 0 is taken to mean the address was never matched to
                    // coordinates, and it is rejected like a missing address.
                    if (swt.GarageAddress == null || swt.GarageAddress.Longitude == 0)
                    {
                        MessageBox.Show("Garage address must be specified and address matched");
                        e.Cancel = true;
                        return;
                    }

                    // The pull-in garage uses the same null and zero-longitude test as the
                    // pull-out garage.
                    if (swt.ToGarageAddress == null || swt.ToGarageAddress.Longitude == 0)
                    {
                        MessageBox.Show("Pullin Garage address must be specified and address matched");
                        e.Cancel = true;
                        return;
                    }

                    // Closed copies the vehicle onto DailyRun only when one is set, and this check
                    // makes sure one is.
                    if (swt.Vehicle == null)
                    {
                        MessageBox.Show("A default vehicle must be selected");
                        e.Cancel = true;
                        return;
                    }

                    // Capture the funding sources selected for this template run.
                    if (_editMode == Mode.TemplateRun)
                    {
                        ListCollectionView lv = (ListCollectionView)dataGridFundingSource.ItemsSource;
                        var fundingSources = (IEnumerable<FundingSourceSelect>)lv.SourceCollection;
                        swt.ExclusiveFundingSourceIds = new List<int>();
                        foreach (var item in fundingSources.Where(fs => fs.Selected == true).ToList())
                        {
                            swt.ExclusiveFundingSourceIds.Add(item.FundingSource.FundingSourceId);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Runs once the window is shown and DataContext is set; it lays out the mode, binds the
        /// controls to the template and starts the service calls that fill the driver and vehicle
        /// combos.
        /// </summary>
        void ServiceTemplateChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer no App state or service exists, so nothing is set up.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            WindowAnimationTool.TintWindows();
            // The funding-source panel shows only when the "ShowFundingSourceForRun" setting
            // parses as true; a missing or unparsable value leaves it hidden.
            var fundingsourceSetting = App.Current.Settings.Where(x => x.Type == "ShowFundingSourceForRun").FirstOrDefault();
            bool showFundingSource = false;
            if (fundingsourceSetting != null)
            {
                bool result = false;
                if (bool.TryParse(fundingsourceSetting.Value, out result))
                {
                    showFundingSource = result;
                }
            }

            if (showFundingSource)
            {
                stackPanelFundingSource.Visibility = Visibility.Visible;
            }
            else
            {
                stackPanelFundingSource.Visibility = Visibility.Collapsed;
            }

            // Daily mode locks the name and hides everything about recurrence, date range,
            // suspension dates and exclusivity, and shows the single scheduled date in their
            // place.
            Title = _editMode == Mode.DailyRun ? "Daily Run" : "Template Run";
            textBoxName.IsReadOnly = _editMode == Mode.DailyRun;
            borderDOW.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            borderSuspDates.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            stackPanelFromDate.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            stackPanelToDate.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            checkBoxIndefinite.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            textBlockSchDate.Visibility = _editMode == Mode.DailyRun ? Visibility.Visible : Visibility.Collapsed;
            checkBoxDriverIsExclusive.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            checkBoxVehicleIsExclusive.Visibility = _editMode == Mode.DailyRun ? Visibility.Collapsed : Visibility.Visible;
            // The cancel/activate panel shows in daily mode for an active run with no trips, or
            // for any canceled run so it can be reactivated; e.g. an active run with NumTrip 3
            // hides it.
            stackPanelCancel.Visibility = _editMode == Mode.DailyRun && ((DailyRun.NumTrip == 0 && DailyRun.IsCanceled == false) || DailyRun.IsCanceled == true) ? Visibility.Visible : Visibility.Collapsed;
            if (stackPanelCancel.Visibility == Visibility.Visible)
            {
                // The same button toggles IsCanceled, so its style, prompt and tooltip reflect
                // which way the toggle will go.
                btnCancelRun.Style = DailyRun.IsCanceled ? (Style)App.Current.Resources["UnscheduleButton"] : (Style)App.Current.Resources["ButtonDelete"];
                textBlockCancelPrompt.Text = DailyRun.IsCanceled ? "Activate run..." : "Cancel run...";
                var toolTip = DailyRun.IsCanceled ? "Activate run for day" : "Cancel run for day";
                ToolTipService.SetToolTip(btnCancelRun, toolTip);
            }

            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            if (_editMode == Mode.DailyRun)
            {
                // In daily mode FromDate holds the run's single day and is shown as the scheduled
                // date.
                this.textBlockSchDate.Text = swt.FromDate.ToLongDateString();
            }

            cboFundingSource.ItemsSource = App.Current.ActiveFundingSourceList.Where(fs => fs.IsPayee == true).ToList();

            // The match is looked up in the whole active list, not only the payee subset in
            // ItemsSource. Setting SelectedItem fires cboFundingSource_SelectionChanged, which
            // writes the id back to the template.
            if (swt.FundingSourceId != null && swt.FundingSourceId.HasValue)
                cboFundingSource.SelectedItem = App.Current.ActiveFundingSourceList.Where(x => x.FundingSourceId == swt.FundingSourceId.Value).FirstOrDefault();


            // The address controls edit the template's garage objects directly;
            // buttonCopyPulloutGarage later replaces ToGarageAddress and rebinds the pull-in
            // control.
            this.addrControl.DataContext = swt.GarageAddress;
            this.addrControlPullIn.DataContext = swt.ToGarageAddress;


            // Both calls go out on one proxy and may complete in either order; each completion
            // handler fills only its own combo and does nothing on error.
            Service1Client proxy = App.Current.GetSVServiceClient();
            proxy.GetEmployeesCompleted += new EventHandler<GetEmployeesCompletedEventArgs>(client_GetEmployeesCompleted);
            proxy.GetEmployeesAsync(App.Current.WCFToken, App.Current.User.SVClientId);

            proxy.GetVehiclesCompleted += new EventHandler<GetVehiclesCompletedEventArgs>(client_GetVehiclesCompleted);
            proxy.GetVehiclesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
            // DateTime.MaxValue in ToDate marks an open-ended template, so the indefinite box is
            // checked and the to-date picker disabled for it.
            this.checkBoxIndefinite.IsChecked = (swt.ToDate.ToShortDateString() == DateTime.MaxValue.ToShortDateString());
            this.datePickerToDate.IsEnabled = !(swt.ToDate == DateTime.MaxValue);

            // The exclusivity grid lists every active funding source, payee or not, and pre-checks
            // those already in ExclusiveFundingSourceIds; Closing reads the checks back from this
            // view.
            if (this._editMode == Mode.TemplateRun)
            {
                List<FundingSourceSelect> prs = new List<FundingSourceSelect>();
                var activeFundingSources = App.Current.ActiveFundingSourceList;
                foreach (var item in activeFundingSources)
                {
                    bool isSelected = (swt.ExclusiveFundingSourceIds.Contains(item.FundingSourceId));
                    prs.Add(new FundingSourceSelect { Selected = isSelected, FundingSource = item });
                }
                dataGridFundingSource.ItemsSource = new ListCollectionView(prs);
            }

        }

        /// <summary>
        /// On a service error the vehicle combo stays empty. Only active vehicles are listed, but
        /// the current vehicle is matched against the full result.
        /// </summary>
        void client_GetVehiclesCompleted(object sender, GetVehiclesCompletedEventArgs e)
        {
            if (e.Error != null)
                return;
            var vehicles = e.Result;
            this.cboVehicle.ItemsSource = vehicles.Where(x => x.Inactive == false);
            try
            {
                ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
                // Selecting here fires cboVehicle_SelectionChanged, which replaces swt.Vehicle
                // with the service's object. With no current vehicle the lookup throws and the
                // empty catch leaves nothing selected.
                this.cboVehicle.SelectedItem = vehicles.Where(x => x.VehicleId == swt.Vehicle.VehicleId).FirstOrDefault();
            }
            catch { }
        }

        /// <summary>
        /// On a service error the driver combo stays empty and the template's Driver is unchanged.
        /// </summary>
        void client_GetEmployeesCompleted(object sender, GetEmployeesCompletedEventArgs e)
        {
            if (e.Error != null)
                return;
            var employees = e.Result;
            // Adds a "(none)" placeholder with EmployeeId 0, flagged as a service tech so the
            // filter below keeps it, giving the user a way to pick no driver.
            employees.Insert(0, new NEmployee { NameSummary = "(none)", EmployeeId = 0, IsServiceTech = true });
            cboDriver.ItemsSource = employees.Where(x => x.IsServiceTech == true && x.Inactive == false);
            try
            {
                ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
                // A template with no driver selects the placeholder, and that selection change
                // sets Driver to the placeholder object rather than leaving it null.
                if (swt.Driver != null)
                {
                    this.cboDriver.SelectedItem = employees.Where(x => x.EmployeeId == swt.Driver.EmployeeId).FirstOrDefault();
                }
                else
                {
                    this.cboDriver.SelectedItem = employees.Where(x => x.EmployeeId == 0).FirstOrDefault();
                }
            }
            catch { }
        }

        /// <summary>
        /// A blank login closes at once, which runs Closing's validation. Any other text, even
        /// whitespace, is first checked with the service, and the window stays open until the reply
        /// arrives.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.tbMDCLogin.Text))
            {
                this.DialogResult = true;
            }
            else
            {
                Service1Client proxy = App.Current.GetSVServiceClient();
                proxy.GetRunByMDCLoginCompleted += new EventHandler<GetRunByMDCLoginCompletedEventArgs>(Svc_GetRunByMDCLoginCompleted);
                proxy.GetRunByMDCLoginAsync(App.Current.WCFToken, App.Current.User.SVClientId, this.tbMDCLogin.Text.Trim());
            }
        }

        /// <summary>
        /// On a service error the message is shown and the dialog stays open.
        /// </summary>
        void Svc_GetRunByMDCLoginCompleted(object sender, GetRunByMDCLoginCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            // The login is free when no run owns it, or when the run that owns it is this template
            // itself.
            if (e.Result == null || e.Result.WorkTemplateId == swt.WorkTemplateId)
            {
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(string.Format("The Mobile Device Login you entered already belongs to run \"{0}.\"\r\n\r\nPlease enter a different login.", e.Result.Name), "Login Already Exists", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A false result makes Closing skip validation and Closed skip the write-back to DailyRun.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Keeps the template's Driver in step with the combo; it becomes null when the selection
        /// is cleared.
        /// </summary>
        private void cboDriver_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            NEmployee emp = (NEmployee)cboDriver.SelectedItem;
            swt.Driver = emp;
        }

        /// <summary>
        /// Keeps the template's Vehicle in step with the combo, and it is null when nothing is
        /// selected.
        /// </summary>
        private void cboVehicle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            Vehicle v = (Vehicle)cboVehicle.SelectedItem;
            swt.Vehicle = v;
        }

        /// <summary>
        /// Stores the DateTime.MaxValue marker that Loaded reads back as indefinite.
        /// </summary>
        private void checkBoxIndefinite_Checked(object sender, RoutedEventArgs e)
        {
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            this.datePickerToDate.IsEnabled = false;
            swt.ToDate = DateTime.MaxValue;
        }

        /// <summary>
        /// Unchecking replaces the marker with a default end 45 days from now, including the
        /// current time of day.
        /// </summary>
        private void checkBoxIndefinite_Unchecked(object sender, RoutedEventArgs e)
        {
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;
            this.datePickerToDate.IsEnabled = true;
            swt.ToDate = DateTime.Now.AddDays(45);
        }

        /// <summary>
        /// A run can be canceled only once it has no trips; a canceled run can always be
        /// reactivated.
        /// </summary>
        private void btnCancelRun_Click(object sender, RoutedEventArgs e)
        {
            if (DailyRun.NumTrip > 0)
            {
                MessageBox.Show("You must first unschedule all trips from this run before canceling");
                return;
            }
            // The flag is flipped on DailyRun before the close, so it is already changed even if
            // Closing's validation keeps the window open.
            this.DailyRun.IsCanceled = !this.DailyRun.IsCanceled;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Asks the service to create this template's run for one chosen day; today counts as past,
        /// and a future date is refused.
        /// </summary>
        private void btnCreatePastDayRun_Click(object sender, RoutedEventArgs e)
        {
            if (datePickerPastDay.SelectedDate == null)
            {
                MessageBox.Show("Date not selected");
                return;
            }
            if (datePickerPastDay.SelectedDate > DateTime.Today)
            {
                MessageBox.Show("Date not in past");
                return;
            }
            ServiceWorkTemplate swt = (ServiceWorkTemplate)this.DataContext;

            Service1Client proxy = App.Current.GetSVServiceClient();
            proxy.CreateServiceWorkDayCompleted += new EventHandler<CreateServiceWorkDayCompletedEventArgs>(proxy_CreateServiceWorkDayCompleted);
            // The button is disabled and a wait cursor shown until
            // proxy_CreateServiceWorkDayCompleted restores them, which blocks duplicate requests.
            btnCreatePastDayRun.IsEnabled = false;
            // The day is sent as a short date string in the current culture's format.
            proxy.CreateServiceWorkDayAsync(App.Current.WCFToken
                                            , App.Current.User.SVClientId
                                            , swt.WorkTemplateId
                                            , datePickerPastDay.SelectedDate.Value.ToShortDateString()
                                            , App.Current.User.Email);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Reports the service's outcome, showing the success message for the still-selected day or
        /// the service's error text.
        /// </summary>
        void proxy_CreateServiceWorkDayCompleted(object sender, CreateServiceWorkDayCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            btnCreatePastDayRun.IsEnabled = true;
            if (e.Result)
            {
                MessageBox.Show("Daily run successfully created for " + datePickerPastDay.SelectedDate.Value.ToShortDateString());
            }
            else
            {
                MessageBox.Show(e.errorMsg);
            }
        }

        /// <summary>
        /// Copies the pull-out garage into a new object for the pull-in garage, so editing one
        /// later does not change the other. A Latitude of 0 counts as an unmatched address and is
        /// refused.
        /// </summary>
        private void buttonCopyPulloutGarage_Click(object sender, RoutedEventArgs e)
        {
            ServiceWorkTemplate st = (ServiceWorkTemplate)this.DataContext;
            if ((st.GarageAddress != null) && (st.GarageAddress.Latitude != 0))
            {
                st.ToGarageAddress = new SchAlgoLib.Model.NAddressLocation()
                {
                    Address = st.GarageAddress.Address,
                    Address1 = st.GarageAddress.Address1,
                    City = st.GarageAddress.City,
                    State = st.GarageAddress.State,
                    Phone = st.GarageAddress.Phone,
                    Latitude = st.GarageAddress.Latitude,
                    Longitude = st.GarageAddress.Longitude,
                    X = st.GarageAddress.X,
                    Y = st.GarageAddress.Y,
                    Zip = st.GarageAddress.Zip
                };
                // The pull-in control still points at the old object, so it is rebound and its map
                // refreshed from the copied address.
                this.addrControlPullIn.DataContext = st.ToGarageAddress;
                this.addrControlPullIn.UpdateMap(st.GarageAddress.AddressSummary);
            }
            else
            {
                MessageBox.Show("Pull Out Garage undefined.");
            }
        }

        /// <summary>
        /// Mirrors the combo into the template's FundingSourceId, and clearing the selection stores
        /// null. Exceptions, e.g. while DataContext is still null, are swallowed.
        /// </summary>
        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var wt = (ServiceWorkTemplate)this.DataContext;
                if (cboFundingSource.SelectedItem != null)
                    wt.FundingSourceId = ((SVModel.FundingSource)cboFundingSource.SelectedItem).FundingSourceId;
                else
                    wt.FundingSourceId = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clearing the selection fires cboFundingSource_SelectionChanged, which sets the
        /// template's FundingSourceId to null.
        /// </summary>
        private void btnClearFundingSourceSelection_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var workTemplate = (ServiceWorkTemplate)this.DataContext;
                cboFundingSource.SelectedItem = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Removes Monday's override: both model values become null so Closing skips that day's
        /// check, and the picker text is cleared to match.
        /// </summary>
        private void btnClearMondayTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.MondayToTime = null;
            workTemplate.MondayFromTime = null;
            timePickerMondayFromTime.Text = string.Empty;
            timePickerMondayToTime.Text = string.Empty;
        }

        /// <summary>
        /// Clears Tuesday's override the same way as Monday's.
        /// </summary>
        private void btnClearTuesTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.TuesdayToTime = null;
            workTemplate.TuesdayFromTime = null;
            timePickerTuesFromTime.Text = string.Empty;
            timePickerTuesToTime.Text = string.Empty;
        }

        private void btnClearWedTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.WedToTime = null;
            workTemplate.WedFromTime = null;
            timePickerWedFromTime.Text = string.Empty;
            timePickerWedToTime.Text = string.Empty;
        }

        private void btnClearThrusTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.ThursdayToTime = null;
            workTemplate.ThursdayFromTime = null;
            timePickerThursFromTime.Text = string.Empty;
            timePickerThursToTime.Text = string.Empty;
        }

        private void btnClearFriTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.FridayToTime = null;
            workTemplate.FridayFromTime = null;
            timePickerFriFromTime.Text = string.Empty;
            timePickerFriToTime.Text = string.Empty;
        }

        private void btnClearSatTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.SaturdayToTime = null;
            workTemplate.SaturdayFromTime = null;
            timePickerSatFromTime.Text = string.Empty;
            timePickerSatToTime.Text = string.Empty;
        }

        /// <summary>
        /// Clears Sunday's override the same way as the other days, in both the model and the
        /// pickers.
        /// </summary>
        private void btnClearSunTime_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)this.DataContext;
            workTemplate.SundayToTime = null;
            workTemplate.SundayFromTime = null;
            timePickerSunFromTime.Text = string.Empty;
            timePickerSunToTime.Text = string.Empty;
        }
    }

}
