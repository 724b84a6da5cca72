/*
 * Manages run templates and the daily runs made from them, in two tabs, through asynchronous calls
 * to the SV and reporting services whose completed handlers fill the grids and reset the wait
 * cursor. Templates reach dgWorkTemplates after filtering by end date and by either the user's
 * vehicle restriction or the selected vehicle group, and every loaded template is hooked so that
 * any property change is saved at once. New and edited templates go through
 * ServiceTemplateChildWindow, whose close handler picks add or update by WorkTemplateId after
 * optional driver and schedule confirmations. Daily runs load for the selected template when the
 * second tab opens. Edits to their cancel flag or times are saved as they happen, and cancelling a
 * run can take a confirm-then-unschedule round trip.
 */
using CymeVel.Model;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CymeVel.ReportService;
using Reports = CymeVel.ReportService;

namespace CymeVel.User_Controls
{
    public partial class RunUserControl : UserControl
    {
        /// <summary>
        /// Daily run whose cancel flag was last sent to the service. It is replaced by the
        /// UserState echoed back, and reportServiceProxy_CancelRunUnscheduleTripsCompleted reads
        /// its Name to restore the header text.
        /// </summary>
        ServiceWorkDay _selWorkDay;
        /// <summary>
        /// Wraps the application's shared service bus tool. It is used only to broadcast a route
        /// refresh after a template update made through the edit dialog.
        /// </summary>
        LocalServiceBusTool _localServiceBusTool = new LocalServiceBusTool(((App)Application.Current).ServiceBusTool);
        /// <summary>
        /// ExcludeLinks entries without a leading asterisk. A match on "Template" or "Daily" hides
        /// that tab.
        /// </summary>
        private string[] _unViewAbleLinks;
        /// <summary>
        /// ExcludeLinks entries that had a leading asterisk, with the asterisk removed. A match
        /// makes that area read-only, and the click handlers refuse edits.
        /// </summary>
        private string[] _unEditableLinks;

        public RunUserControl()
        {
            InitializeComponent();
            // Example: ExcludeLinks "Template,*Daily" gives a hidden Template tab and a read-only
            // Daily area. Matching later is case-insensitive but otherwise exact, so an entry with
            // surrounding spaces matches nothing. ExcludeLinks must not be null.
            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => !e.StartsWith("*")).ToArray();
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a => a.Substring(1)).ToArray();
            // Must run after both arrays are built, since it reads them.
            checkPermissions();
            cboVehicGroup.ItemsSource = ((App)System.Windows.Application.Current).VehicleGroupsForDropDown;
            //see if current user has access to these cboVehicGroups
            //if no groups are available to the current user, then suppress the group cboVehicGroup
            bool isVehicRestrictedUser = !((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0;
            // The group picker is shown only to unrestricted users when at least one vehicle group
            // exists.
            stackPanelCboVehicleGroup.Visibility = (!isVehicRestrictedUser && ((App)Application.Current).VehicleGroups.Count > 0) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Applies the ExcludeLinks rules to the controls once, at construction. The add, edit,
        /// cancel and toggle handlers repeat the edit checks themselves, because buttons inside the
        /// grids are not disabled here.
        /// </summary>
        private void checkPermissions()
        {
            if (_unViewAbleLinks.Any(a => String.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                tabItemTemplate.Visibility = Visibility.Collapsed;
            }
            if (_unViewAbleLinks.Any(a => String.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
            {
                tabItemDaily.Visibility = Visibility.Collapsed;
            }
            if (_unEditableLinks.Any(a => String.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                // Read-only template users also lose the inactive-runs and group filters, because
                // changing either reloads the grid.
                checkBoxShowInactiveRuns.IsEnabled = false;
                cboVehicGroup.IsEnabled = false;
                dgWorkTemplates.IsReadOnly = true;
            }
            if (_unEditableLinks.Any(a => String.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
            {
                dgServiceWorkDays.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Loads the daily runs for the currently selected template each time the second tab is
        /// chosen. With no template selected, it clears the daily grid instead of keeping stale
        /// rows.
        /// </summary>
        private void tabControlRuns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so selection changes in the grids or
            // combo box inside the tabs arrive here too. Only the tab control's own changes may
            // trigger a reload.
            if (e.OriginalSource != tabControlRuns)
                return;

            if (((TabControl)sender).SelectedIndex == 1)
            {
                ServiceWorkTemplate selectedWorkTemplate = (ServiceWorkTemplate)dgWorkTemplates.SelectedItem;
                if (selectedWorkTemplate != null)
                    BindWorkDayGrid();
                else
                {
                    dgServiceWorkDays.ItemsSource = null;
                    tbSelectedWorkTemplate.Text = "(none selected)";
                }
            }
        }

        /// <summary>
        /// Starts the asynchronous fetch of work days for the selected template and shows a wait
        /// cursor. client_GetServiceWorkDaysCompleted fills the grid and restores the cursor. With
        /// nothing selected it does nothing, so the grid keeps its current rows.
        /// </summary>
        private void BindWorkDayGrid()
        {
            ServiceWorkTemplate selectedTemplate = (ServiceWorkTemplate)dgWorkTemplates.SelectedItem;
            if (selectedTemplate != null)
            {
                tbSelectedWorkTemplate.Text = selectedTemplate.Name;
                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                // A completed handler is attached to whatever proxy GetSVServiceClient returns
                // before the call is started, so the result reaches this control.
                proxy.GetServiceWorkDaysCompleted += new EventHandler<GetServiceWorkDaysCompletedEventArgs>(client_GetServiceWorkDaysCompleted);
                proxy.GetServiceWorkDaysAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selectedTemplate.WorkTemplateId);
                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Opens the template dialog on a fresh template with default values. The close handler
        /// treats it as new because WorkTemplateId is 0.
        /// </summary>
        private void btnAddNewWorkTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => String.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit or add Template");
                return;
            }
            ServiceWorkTemplate template = new ServiceWorkTemplate()
            {
                ExclusiveFundingSourceIds= new List<int>(),
                Sunday = false,
                Thursday = true,
                ToDate = DateTime.MaxValue,
                ToTime = new DateTime(1900, 1, 1, 19, 0, 0),
                Tuesday = true,
                Description = string.Empty,
                GarageAddress = new NAddressLocation(),
                ToGarageAddress = new NAddressLocation(),
                Friday = true,
                FromDate = DateTime.Today.AddDays(1),//tomorrow's date as the from date.
                FromTime = new DateTime(1900, 1, 1, 7, 0, 0),
                Monday = true,
                Name = string.Empty,
                Wednesday = true,
                WorkTemplateId = 0,
                Saturday = false,
                FundingSourceId = null
            };

            ServiceTemplateChildWindow popUp = new ServiceTemplateChildWindow(ServiceTemplateChildWindow.Mode.TemplateRun);
            popUp.DataContext = template;
            popUp.Closed += new EventHandler(templateWindow_Closed);
            popUp.ShowDialog();
        }

        /// <summary>
        /// Runs when either dialog closes. Only an OK result with DialogResult true saves anything.
        /// A positive WorkTemplateId updates an existing template after the conflict prompts, and 0
        /// adds a new one.
        /// </summary>
        private void templateWindow_Closed(object sender, EventArgs e)
        {
            ServiceTemplateChildWindow popup = (ServiceTemplateChildWindow)sender;
            // Cleared first so that a cancelled or declined dialog leaves no template for
            // client_UpdateServiceWorkTemplateCompleted to broadcast.
            _currentWorkTemplate = null;
            if (popup.DialogResult.HasValue)
            {
                if (popup.DialogResult.Value)
                {
                    ServiceWorkTemplate updatedTemplate = (ServiceWorkTemplate)popup.DataContext;
                    Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                    if (updatedTemplate.WorkTemplateId > 0)
                    {
                        //check if driver belongs to another route
                        ServiceWorkTemplate existingWorkTemplate = _workTemplates.FirstOrDefault(t => t.WorkTemplateId == updatedTemplate.WorkTemplateId);
                        if (updatedTemplate.Driver != null)
                        {
                            // Finds another loaded template with the same driver EmployeeId. A No
                            // answer abandons the save, while Yes or no conflict continues. The
                            // search only covers templates in the current filtered list.
                            ServiceWorkTemplate otherTemplate = (from t in _workTemplates where t.Driver != null select t).ToList().Where(t => t.WorkTemplateId != updatedTemplate.WorkTemplateId && t.Driver.EmployeeId == updatedTemplate.Driver.EmployeeId).FirstOrDefault();
                            if (otherTemplate != null && MessageBox.Show(
                                "The driver " + updatedTemplate.Driver.NameSummary + " is already assigned to route " + otherTemplate.Name + ". Do you wish assign them to route " + updatedTemplate.Name + " as well?",
                                "Driver on another route",
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Warning) == MessageBoxResult.No)
                                return;
                        }

                        string otherMessages = string.Empty;
                        // Example: if only FromTime and the vehicle changed, otherMessages becomes
                        // "'From Time', 'Vehicle'" and the user must press OK to proceed. Cancel
                        // abandons the save.
                        bool isScheduleRelatedChange = ScheduleRelatedChangeMade(existingWorkTemplate, updatedTemplate, out otherMessages);
                        if (isScheduleRelatedChange && MessageBox.Show(
                            "The changes made to run:" + existingWorkTemplate.Name + ", i.e. " + otherMessages + ", requires that any future trips assigned to to this run to be unscheduled. This will not affect today's schedule.",
                            "Schedule Related Change",
                            MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            return;

                        proxy.UpdateServiceWorkTemplateCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateServiceWorkTemplateCompleted);
                        proxy.UpdateServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, updatedTemplate, ((App)Application.Current).User.Email);
                        // Set after the call starts. The completed handler runs later on the UI
                        // thread, and it uses this to broadcast the route change.
                        _currentWorkTemplate = updatedTemplate;
                        this.Cursor = Cursors.Wait;
                    }
                    else
                    {
                        // No wait cursor is set on the add path, and
                        // client_AddNewServiceWorkTemplateCompleted simply reloads the grid.
                        proxy.AddNewServiceWorkTemplateCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AddNewServiceWorkTemplateCompleted);
                        proxy.AddNewServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, updatedTemplate, ((App)Application.Current).User.Email);
                    }
                }
            }
        }

        /// <summary>
        /// Both checkbox states reload from the service. The inactive filter is applied in the
        /// completed handler by reading IsChecked at that moment.
        /// </summary>
        private void checkBoxShowInactiveRuns_Checked(object sender, RoutedEventArgs e)
        {
            RefreshTemplateRunsGrid();
        }

        private void checkBoxShowInactiveRuns_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshTemplateRunsGrid();
        }

        /// <summary>
        /// Performs the same fetch as BindWorkTemplateGrid. client_GetServiceWorkTemplatesCompleted
        /// does all the filtering and restores the cursor.
        /// </summary>
        private void RefreshTemplateRunsGrid()
        {
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetServiceWorkTemplatesCompleted += new EventHandler<GetServiceWorkTemplatesCompletedEventArgs>(client_GetServiceWorkTemplatesCompleted);
            proxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Filtered templates currently shown. Used for the driver conflict check and for finding
        /// the unedited template when the dialog saves.
        /// </summary>
        List<ServiceWorkTemplate> _workTemplates;
        private void client_GetServiceWorkTemplatesCompleted(object sender, GetServiceWorkTemplatesCompletedEventArgs e)
        {
            // Every returned template, including ones the filters below drop, gets the
            // save-on-change hook. From then on, any property change on a template saves it
            // through wt_PropertyChanged.
            _workTemplates = new List<ServiceWorkTemplate>();
            foreach (ServiceWorkTemplate wt in e.Result)
            {
                wt.PropertyChanged += new PropertyChangedEventHandler(wt_PropertyChanged);
            }
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
            {
                // Restricted users see only templates with a vehicle whose id is in their list.
                // Inactive templates, those with ToDate before today, stay hidden unless the
                // checkbox is ticked. A template ending today still counts as active.
                var vehicRestrictedRun = e.Result.Where(x =>
                        ((!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today) || (checkBoxShowInactiveRuns.IsChecked.Value))
                        && x.Vehicle != null
                        && ((App)Application.Current).User.VehicleIds.Contains(x.Vehicle.VehicleId));
                // The grid gets the deferred query, while _workTemplates gets a materialized
                // snapshot of the same filter.
                dgWorkTemplates.ItemsSource = vehicRestrictedRun;
                _workTemplates = vehicRestrictedRun.ToList();

            }
            else
            {
                //start applying the group restriction if applicable
                VehicleGroup vehicGroup = (VehicleGroup)cboVehicGroup.SelectedItem;
                // With no group selected or the empty-Guid group, every template passes the group
                // test. Otherwise a template needs a vehicle whose VehicleGroupId equals the
                // selected one. Templates without a vehicle appear only when no group filter
                // applies.
                var run = e.Result.Where(x => ((!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today) || (checkBoxShowInactiveRuns.IsChecked.Value))
                                    && (vehicGroup == null ||
                                        vehicGroup.VehicleGroupId.Equals(Guid.Empty) ||
                                        ( x.Vehicle != null
                                                && x.Vehicle.VehicleGroupId.HasValue
                                                && vehicGroup.VehicleGroupId.Equals(x.Vehicle.VehicleGroupId))));
                dgWorkTemplates.ItemsSource = run;
                _workTemplates = run.ToList();
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Saves the whole template on any property change, regardless of which property changed.
        /// This is how grid edits and buttonCancelWorkTemplate_Click persist.
        /// </summary>
        private void wt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ServiceWorkTemplate wt = (ServiceWorkTemplate)sender;
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            // The shared completed handler broadcasts a route refresh for whatever
            // _currentWorkTemplate holds when it runs, then reloads the grid.
            proxy.UpdateServiceWorkTemplateCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateServiceWorkTemplateCompleted);
            proxy.UpdateServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, wt, ((App)Application.Current).User.Email);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Template just submitted through the dialog's update path, for the route refresh
        /// broadcast.
        /// </summary>
        ServiceWorkTemplate _currentWorkTemplate;
        private void dgWorkTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows any service error, broadcasts the route refresh when _currentWorkTemplate is set,
        /// and reloads the templates. The reload happens even on error, so the grid goes back to
        /// the server's data.
        /// </summary>
        private void client_UpdateServiceWorkTemplateCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            if (_currentWorkTemplate != null)
                _localServiceBusTool.SendRefreshForRouteChange(_currentWorkTemplate.WorkTemplateId, _currentWorkTemplate.Name, "Update");
            BindWorkTemplateGrid();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Public entry point used by this control and possibly its host. It is the same fetch as
        /// RefreshTemplateRunsGrid.
        /// </summary>
        public void BindWorkTemplateGrid()
        {
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetServiceWorkTemplatesCompleted += new EventHandler<GetServiceWorkTemplatesCompletedEventArgs>(client_GetServiceWorkTemplatesCompleted);
            proxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Cancels a template by setting its end date to yesterday, after confirmation. No service
        /// call is made here: the change is saved by wt_PropertyChanged when ToDate raises
        /// PropertyChanged. After the reload, the template drops out of view unless inactive runs
        /// are shown.
        /// </summary>
        private void buttonCancelWorkTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => String.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete template");
                return;
            }
            ServiceWorkTemplate workTemplate = (ServiceWorkTemplate)((Button)sender).DataContext;
            if (workTemplate != null)
            {
                if (MessageBoxResult.Cancel == MessageBox.Show("Cancel run '" + workTemplate.Name + "' by setting the ending date of the run to yesterday?", "Confirm Cancel", MessageBoxButton.OKCancel))
                    return;

                workTemplate.ToDate = DateTime.Today.AddDays(-1);
            }
        }

        /// <summary>
        /// Opens the dialog on a copy of the clicked template. Edits then neither touch the grid
        /// row nor trigger its save-on-change hook, and the original stays available for the
        /// schedule-change comparison.
        /// </summary>
        private void buttonEditWorkTemplate_Click(object sender, RoutedEventArgs e)
        {

            if (_unEditableLinks.Any(a => String.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to edit the Template");
                return;
            }
            ServiceWorkTemplate existingRoute = (ServiceWorkTemplate)((Button)sender).DataContext;
            ServiceWorkTemplate clonedRoute = new ServiceWorkTemplate()
            {
                MDCLogin = existingRoute.MDCLogin,
                Sunday = existingRoute.Sunday,
                SuspendFromDate = existingRoute.SuspendFromDate,
                SuspendToDate = existingRoute.SuspendToDate,
                Thursday = existingRoute.Thursday,
                ToDate = existingRoute.ToDate,
                ToTime = new DateTime(1900, 1, 1, existingRoute.ToTime.Hour, existingRoute.ToTime.Minute, existingRoute.ToTime.Second),
                Tuesday = existingRoute.Tuesday,
                Vehicle = existingRoute.Vehicle != null ? new Vehicle() { CapacityType = existingRoute.Vehicle.CapacityType, VehicleId = existingRoute.Vehicle.VehicleId, Name = existingRoute.Vehicle.Name } : null,
                Description = existingRoute.Description,
                Driver = existingRoute.Driver != null ? new NEmployee() { EmployeeId = existingRoute.Driver.EmployeeId } : null,
                GarageAddress = new NAddressLocation()
                {
                    Address = existingRoute.GarageAddress.Address,
                    Address1 = existingRoute.GarageAddress.Address1,
                    City = existingRoute.GarageAddress.City,
                    Latitude = existingRoute.GarageAddress.Latitude,
                    Longitude = existingRoute.GarageAddress.Longitude,
                    Phone = existingRoute.GarageAddress.Phone,
                    State = existingRoute.GarageAddress.State,
                    Zip = existingRoute.GarageAddress.Zip,
                    LocationName = existingRoute.GarageAddress.LocationName
                },
                ToGarageAddress = new NAddressLocation()
                {
                    Address = existingRoute.ToGarageAddress.Address,
                    Address1 = existingRoute.ToGarageAddress.Address1,
                    City = existingRoute.ToGarageAddress.City,
                    Latitude = existingRoute.ToGarageAddress.Latitude,
                    Longitude = existingRoute.ToGarageAddress.Longitude,
                    Phone = existingRoute.ToGarageAddress.Phone,
                    State = existingRoute.ToGarageAddress.State,
                    Zip = existingRoute.ToGarageAddress.Zip,
                    LocationName = existingRoute.ToGarageAddress.LocationName
                },
                Friday = existingRoute.Friday,
                FromDate = existingRoute.FromDate,
                FromTime = new DateTime(1900, 1, 1, existingRoute.FromTime.Hour, existingRoute.FromTime.Minute, existingRoute.FromTime.Second),
                Monday = existingRoute.Monday,
                Name = existingRoute.Name,
                Wednesday = existingRoute.Wednesday,
                WorkTemplateId = existingRoute.WorkTemplateId,
                Saturday = existingRoute.Saturday,
                FundingSourceId = existingRoute.FundingSourceId,
                //more specific breakdown for times 
                MondayFromTime = existingRoute.MondayFromTime,
                MondayToTime = existingRoute.MondayToTime,
                TuesdayFromTime = existingRoute.TuesdayFromTime,
                TuesdayToTime = existingRoute.TuesdayToTime,
                WedFromTime = existingRoute.WedFromTime,
                WedToTime = existingRoute.WedToTime,
                ThursdayFromTime = existingRoute.ThursdayFromTime,
                ThursdayToTime = existingRoute.ThursdayToTime,
                FridayFromTime = existingRoute.FridayFromTime,
                FridayToTime = existingRoute.FridayToTime,
                SaturdayFromTime = existingRoute.SaturdayFromTime,
                SaturdayToTime = existingRoute.SaturdayToTime,
                SundayFromTime = existingRoute.SundayFromTime,
                SundayToTime = existingRoute.SundayToTime,
                DriverIsExclusive= existingRoute.DriverIsExclusive,
                VehicleIsExclusive = existingRoute.VehicleIsExclusive,
                ExclusiveFundingSourceIds=existingRoute.ExclusiveFundingSourceIds,
            };
            // Only the polygon's name and id are copied, and only when the original has one.
            if (existingRoute.ServiceAreaPolygon != null)
            {
                clonedRoute.ServiceAreaPolygon = new ServiceAreaPolygon();
                clonedRoute.ServiceAreaPolygon.Name = existingRoute.ServiceAreaPolygon.Name;
                clonedRoute.ServiceAreaPolygon.ServiceAreaPolygonId = existingRoute.ServiceAreaPolygon.ServiceAreaPolygonId;
            }
            ServiceTemplateChildWindow popUp = new ServiceTemplateChildWindow(ServiceTemplateChildWindow.Mode.TemplateRun);
            popUp.DataContext = clonedRoute;
            popUp.Closed += new EventHandler(templateWindow_Closed);
            popUp.ShowDialog();
        }

        /// <summary>
        /// Keeps only work days whose ServiceDate is after 60 days before today. A day exactly 60
        /// days back is dropped, and one 59 days back is kept. Each kept day is hooked so that
        /// cancel-flag and time edits are saved immediately.
        /// </summary>
        void client_GetServiceWorkDaysCompleted(object sender, GetServiceWorkDaysCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            List<ServiceWorkDay> workDays = (e.Result.Where(x => x.ServiceDate > DateTime.Today.AddDays(-60))).ToList();
            foreach (ServiceWorkDay wd in workDays)
            {
                wd.PropertyChanged += new PropertyChangedEventHandler(workDay_PropertyChanged);
            }
            dgServiceWorkDays.ItemsSource = new ListCollectionView(workDays);
        }

        /// <summary>
        /// Lists the changed fields that the template saves treat as schedule-related, joined with
        /// ", ". It returns true when the list is non-empty. Addresses compare by latitude and
        /// longitude only. The vehicle compares by presence, then by VehicleId. Any exception, for
        /// example from a missing address or a null existing template, yields false, so no
        /// confirmation is asked.
        /// </summary>
        private bool ScheduleRelatedChangeMade(ServiceWorkTemplate existingWorkTemplate, ServiceWorkTemplate updatedWorkTemplate, out string resultMessage)
        {
            resultMessage = string.Empty;
            try
            {
                if (existingWorkTemplate.FromTime != updatedWorkTemplate.FromTime)
                {
                    // Adds the separator only when something is already listed, so the first entry
                    // has no leading comma.
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'From Time'";
                }
                if (existingWorkTemplate.ToTime != updatedWorkTemplate.ToTime)
                {
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'To Time'";
                }
                if (existingWorkTemplate.GarageAddress.Latitude != updatedWorkTemplate.GarageAddress.Latitude || existingWorkTemplate.GarageAddress.Longitude != updatedWorkTemplate.GarageAddress.Longitude)
                {
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'Pullout Address'";
                }
                if (existingWorkTemplate.ToGarageAddress.Latitude != updatedWorkTemplate.ToGarageAddress.Latitude || existingWorkTemplate.ToGarageAddress.Longitude != updatedWorkTemplate.ToGarageAddress.Longitude)
                {
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'Pull-in Address'";
                }
                // Entered when at least one side has a vehicle. The first two branches cover
                // adding or removing a vehicle, so the VehicleId comparison only runs when both
                // are set.
                if (existingWorkTemplate.Vehicle != null || updatedWorkTemplate.Vehicle != null)
                {
                    if (existingWorkTemplate.Vehicle == null && updatedWorkTemplate.Vehicle != null)
                    {
                        resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                        resultMessage = resultMessage + "'Vehicle'";
                    }
                    else if (existingWorkTemplate.Vehicle != null && updatedWorkTemplate.Vehicle == null)
                    {
                        resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                        resultMessage = resultMessage + "'Vehicle'";
                    }
                    else if (existingWorkTemplate.Vehicle.VehicleId != updatedWorkTemplate.Vehicle.VehicleId)
                    {
                        resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                        resultMessage = resultMessage + "'Vehicle'";
                    }
                }
                if (existingWorkTemplate.FundingSourceId != updatedWorkTemplate.FundingSourceId)
                {
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'Transportation Provider/Payee'";
                }
                return resultMessage.Length > 0;
            }
            catch { return false; }

        }

        /// <summary>
        /// Reloads the template grid so the added run appears. The event's error is not shown here.
        /// </summary>
        private void client_AddNewServiceWorkTemplateCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindWorkTemplateGrid();
        }

        /// <summary>
        /// Saves one daily-run field as soon as it changes in the grid. IsInactive goes to the SV
        /// service with the work day as user state, so the completed handler can get it back.
        /// FromTime and ToTime go to the reporting service as strings in the current culture's
        /// format. Other properties are not saved.
        /// </summary>
        private void workDay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsInactive")
            {
                ServiceWorkDay workDay = (ServiceWorkDay)sender;
                _selWorkDay = workDay;
                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.UpdateServiceWorkDayInActiveCompleted += new EventHandler<UpdateServiceWorkDayInActiveCompletedEventArgs>(client_UpdateServiceWorkDayInActiveCompleted);
                proxy.UpdateServiceWorkDayInActiveAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.IsInactive, ((App)Application.Current).User.Email, workDay);

            }
            else if (e.PropertyName == "FromTime")
            {
                ServiceWorkDay workDay = (ServiceWorkDay)sender;
                ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                proxy.UpdateRunFromTimeCompleted += new EventHandler<Reports.UpdateRunFromTimeCompletedEventArgs>(serviceProxy_UpdateRunFromTimeCompleted);
                proxy.UpdateRunFromTimeAsync(((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.FromTime.ToString(), ((App)Application.Current).User.Email);
                this.Cursor = Cursors.Wait;
            }
            else if (e.PropertyName == "ToTime")
            {
                ServiceWorkDay workDay = (ServiceWorkDay)sender;
                ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                proxy.UpdateRunToTimeCompleted += new EventHandler<Reports.UpdateRunToTimeCompletedEventArgs>(serviceProxy_UpdateRunToTimeCompleted);
                proxy.UpdateRunToTimeAsync(((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.ToTime.ToString(), ((App)Application.Current).User.Email);
                this.Cursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Restores the cursor and shows the service's message when the time update reports
        /// failure. The grid is not reloaded.
        /// </summary>
        private void serviceProxy_UpdateRunToTimeCompleted(object sender, Reports.UpdateRunToTimeCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.message);
            }
        }

        private void serviceProxy_UpdateRunFromTimeCompleted(object sender, Reports.UpdateRunFromTimeCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.message);
            }
        }


        /// <summary>
        /// Handles the answer to a cancel-flag change. A failure message containing "ARE YOU SURE",
        /// compared case-insensitively, is a confirmation request. OK then starts the
        /// cancel-and-unschedule call for the day echoed back in UserState. Any other failure is
        /// just shown.
        /// </summary>
        void client_UpdateServiceWorkDayInActiveCompleted(object sender, UpdateServiceWorkDayInActiveCompletedEventArgs e)
        {
            if (!e.Result)
            {
                if (!e.errorMessage.ToUpper().Contains("ARE YOU SURE"))
                {
                    MessageBox.Show(e.errorMessage);
                }
                else
                {
                    if (MessageBox.Show(e.errorMessage, "Daily Run Cancel Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                        // Queued on the dispatcher, so the wait cursor and "working..." text
                        // appear after this handler returns.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.Cursor = Cursors.Wait;
                            tbSelectedWorkTemplate.Text = "working...";
                        }));
                        // The daily grid stays disabled until
                        // reportServiceProxy_CancelRunUnscheduleTripsCompleted re-enables it.
                        dgServiceWorkDays.IsEnabled = false;
                        _selWorkDay = (ServiceWorkDay)e.UserState;
                        proxy.CancelRunUnscheduleTripsCompleted += new EventHandler<CymeVel.ReportService.CancelRunUnscheduleTripsCompletedEventArgs>(reportServiceProxy_CancelRunUnscheduleTripsCompleted);
                        proxy.CancelRunUnscheduleTripsAsync(((App)Application.Current).User.SVClientId, _selWorkDay.WorkDayId, ((App)Application.Current).User.Email);
                    }

                }
            }
            // Reloads the days in every case, including straight away while a cancel call is still
            // pending. This also puts a refused flag change back to the server's value.
            BindWorkDayGrid();

        }

        /// <summary>
        /// Re-enables the grid and replaces the "working..." text with the work day's name. On
        /// failure it shows the message and skips the reload.
        /// </summary>
        void reportServiceProxy_CancelRunUnscheduleTripsCompleted(object sender, CymeVel.ReportService.CancelRunUnscheduleTripsCompletedEventArgs e)
        {
            tbSelectedWorkTemplate.Text = _selWorkDay.Name;
            dgServiceWorkDays.IsEnabled = true;
            this.Cursor = Cursors.Arrow;
            if (!e.Result)
            {
                MessageBox.Show(e.message);
                return;
            }
            BindWorkDayGrid();
        }

        /// <summary>
        /// Flips the day's cancel flag. Saving and any confirmation happen in
        /// workDay_PropertyChanged when IsInactive raises PropertyChanged.
        /// </summary>
        private void buttonToggleRunCancel_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => String.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to cancel the run.");
                return;
            }
            ServiceWorkDay workDay = (ServiceWorkDay)((Button)sender).DataContext;
            workDay.IsInactive = !workDay.IsInactive;
        }

        private void buttonToggleRunCancel_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void buttonToggleRunCancel_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Reloads from the service, because the group filter is only applied in
        /// client_GetServiceWorkTemplatesCompleted.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindWorkTemplateGrid();
        }

        /// <summary>
        /// Shows the change log for the clicked template, keyed by its id and RowId in the
        /// TemplateRun table.
        /// </summary>
        private void btnTemplateRunHistory_Click(object sender, RoutedEventArgs e)
        {
            ServiceWorkTemplate workTemplate = (ServiceWorkTemplate)((Button)sender).DataContext;
            if (workTemplate != null)
            {
                ChangesChildWindow popup = new ChangesChildWindow()
                {
                    HeaderText = "Run Template: " + workTemplate.Name,
                    ObjectId = workTemplate.WorkTemplateId,
                    TripGUID = workTemplate.RowId,
                    Table = ChangeLog.ETableName.TemplateRun
                };
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the change log for the clicked daily run, keyed by its WorkDayId and RowId in the
        /// Run table.
        /// </summary>
        private void btnRunHistory_Click(object sender, RoutedEventArgs e)
        {
            ServiceWorkDay workDay = (ServiceWorkDay)((Button)sender).DataContext;
            if (workDay != null)
            {
                ChangesChildWindow popup = new ChangesChildWindow()
                {
                    HeaderText = "Run: " + workDay.Name,
                    ObjectId = workDay.WorkDayId,
                    TripGUID = workDay.RowId,
                    Table = ChangeLog.ETableName.Run
                };
                popup.ShowDialog();
            }
        }
    }
}
