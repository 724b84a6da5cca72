/*
 * Shows a client's service runs in two tabs: run templates in one grid and the daily work days of
 * the selected template in another, and saves edits through two asynchronous service clients. Each
 * request takes a fresh client from the App, attaches a completion handler and sets the wait
 * cursor; the completion handler restores the cursor and usually reloads the affected grid. Items
 * loaded into either grid get a PropertyChanged handler, so editing a cell or flipping a value
 * from a button sends that change to the server. Access is limited by the user's exclude-links
 * list, which hides tabs or makes grids read-only. The template dialog serves both adding and
 * editing: a template id of 0 means add, any other id means update.
 */
using CymeVel.PopupWindows;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows;

namespace CymeVel.User_Controls
{
    public partial class RunUserControl : UserControl
    {
        /// <summary>
        /// Work day whose cancellation is in progress; set when its IsInactive change is sent or
        /// confirmed, and read by the cancel completion handler to restore the header text.
        /// </summary>
        ServiceWorkDay _selWorkDay;

        /// <summary>
        /// Builds the permission arrays first, because checkPermissions reads them and the button
        /// handlers check them again later.
        /// </summary>
        public RunUserControl()
        {
            InitializeComponent();

            // ExcludeLinks is a comma-separated list; names without a leading '*' hide a tab, and
            // names with '*' (stored without it) make it read-only. For example "Daily,*Template"
            // hides the Daily tab and makes templates read-only.
            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => !e.StartsWith("*")).ToArray();
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a=>a.Substring(1)).ToArray();

            checkPermissions();
            cboVehicGroup.ItemsSource = ((App)Application.Current).VehicleGroupsForDropDown;

            //Hide the vehicle group dropdown if the user is a driver (i.e. has vehicles assigned to them)
            //or if there are no vehicle groups
            bool driverUser = !((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0;
            // The group filter is collapsed for drivers, whose templates are filtered by their own
            // vehicles instead, and when there are no groups to choose from.
            this.stackPanelCboVehicleGroup.Visibility = driverUser || ((App)Application.Current).VehicleGroups.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Tab names whose tab is hidden; compared ignoring case.
        /// </summary>
        string[] _unViewAbleLinks;
        /// <summary>
        /// Tab names whose tab stays visible but cannot be edited; compared ignoring case.
        /// </summary>
        string[] _unEditableLinks;
        /// <summary>
        /// Applies both arrays to the UI: "Template" or "Daily" in the unviewable list collapses
        /// that tab, and in the uneditable list locks the matching grid. The Template case also
        /// disables the inactive-runs checkbox and the group dropdown.
        /// </summary>
        private void checkPermissions()
        {
            if (_unViewAbleLinks.Any(a => string.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
                this.tabItemTemplate.Visibility = System.Windows.Visibility.Collapsed;

            if (_unViewAbleLinks.Any(a => string.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
                this.tabItemDaily.Visibility = System.Windows.Visibility.Collapsed;

            if (_unEditableLinks.Any(a => string.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                this.checkBoxShowInactiveRuns.IsEnabled = false;
                this.cboVehicGroup.IsEnabled = false;
                this.dgWorkTemplates.IsReadOnly = true;
            }

            if (_unEditableLinks.Any(a => string.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
                this.dgServiceWorkDays.IsReadOnly = true;

        }

        /// <summary>
        /// Loads work days whenever the user switches to the second tab, so the daily grid always
        /// matches the current template selection.
        /// </summary>
        private void tabControlRuns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //this event is also raised by the child controls of the tabs, so only handle
            //selection changes of this tab control itself
            if (e.OriginalSource != this.tabControlRuns) return;

            // Index 1 is the tab holding dgServiceWorkDays; with no template selected the grid is
            // cleared rather than left showing an earlier template's days.
            if (((TabControl)sender).SelectedIndex == 1)
            {
                if (dgWorkTemplates.SelectedItem != null)
                    BindWorkDayGrid();
                else
                {
                    dgServiceWorkDays.ItemsSource = null;
                    tbSelectedWorkTemplate.Text = "(none selected)";
                }
            }

        }

        /// <summary>
        /// Starts the asynchronous fetch of the selected template's work days;
        /// client_GetServiceWorkDaysCompleted fills the grid and restores the cursor. With no
        /// selection nothing happens.
        /// </summary>
        private void BindWorkDayGrid()
        {
            var selectedTemplate = (ServiceWorkTemplate)dgWorkTemplates.SelectedItem;
            if (selectedTemplate != null)
            {
                tbSelectedWorkTemplate.Text = selectedTemplate.Name;

                CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.GetServiceWorkDaysCompleted += new EventHandler<GetServiceWorkDaysCompletedEventArgs>(client_GetServiceWorkDaysCompleted);
                proxy.GetServiceWorkDaysAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, selectedTemplate.WorkTemplateId);
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
        }
        private void btnAddNewWorkTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to edit or add Template");
                return;
            }
            // Default new run: Monday to Friday, 7:00 to 19:00, starting tomorrow with no end
            // date. Times use the date 1900-01-01 so that only the time of day carries meaning. Id
            // 0 tells templateWindow_Closed to add instead of update.
            var newRun = new ServiceWorkTemplate() { ExclusiveFundingSourceIds = new List<int>(), Sunday = false, Thursday = true, ToDate = DateTime.MaxValue, ToTime = new DateTime(1900, 1, 1, 19, 0, 0), Tuesday = true, Description = string.Empty, GarageAddress = new SchAlgoLib.Model.NAddressLocation(), ToGarageAddress = new SchAlgoLib.Model.NAddressLocation(), Friday = true, FromDate = DateTime.Today.AddDays(1), FromTime = new DateTime(1900, 1, 1, 7, 0, 0), Monday = true, Name = string.Empty, Wednesday = true, WorkTemplateId = 0, Saturday = false, FundingSourceId = null };
            var templateWindow = new CymeVel.PopupWindows.ServiceTemplateChildWindow(PopupWindows.ServiceTemplateChildWindow.Mode.TemplateRun) { DataContext = newRun };
            templateWindow.Closed += new EventHandler(templateWindow_Closed);
            templateWindow.ShowDialog();
        }

        /// <summary>
        /// Shared by the add and edit dialogs; only an OK result (DialogResult true) saves
        /// anything, and closing any other way discards the edited object.
        /// </summary>
        void templateWindow_Closed(object sender, EventArgs e)
        {
            var tempWindow = (CymeVel.PopupWindows.ServiceTemplateChildWindow)sender;

            // A null DialogResult is treated the same as false.
            if (tempWindow.DialogResult.HasValue && tempWindow.DialogResult.Value)
            {
                var latestVersion = (ServiceWorkTemplate)tempWindow.DataContext;
                CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                // A positive id means the dialog edited a copy of an existing row, so the
                // untouched grid row is still available for comparison.
                if (latestVersion.WorkTemplateId > 0)
                {
                    // The existing version is the grid row with the same template id.
                    var currentVersion = dgWorkTemplates.ItemsSource.Cast<ServiceWorkTemplate>().FirstOrDefault(t => t.WorkTemplateId == latestVersion.WorkTemplateId);
                    string resultMessage;
                    // The message lists each changed field, for example "'From Time', 'Vehicle'",
                    // and is placed into the confirmation text.
                    bool scheduleRelevantStuffChanged = ScheduleRelatedChangeMade(currentVersion, latestVersion, out resultMessage);
                    if (scheduleRelevantStuffChanged)
                    {
                        var result = MessageBox.Show("The changes made to run:" + currentVersion.Name + ", i.e. " + resultMessage + ", requires that any future trips assigned to to this run to be unscheduled. This will not affect today's schedule.", "Schedule Related Change", MessageBoxButton.OKCancel);

                        // Cancelling here sends nothing, and the grid row keeps its old values
                        // because the dialog worked on a copy.
                        if (result == System.Windows.MessageBoxResult.Cancel)
                            return;
                    }

                    // The completion handler reloads the whole template grid, so the row shows
                    // what the server stored.
                    proxy.UpdateServiceWorkTemplateCompleted += new EventHandler<AsyncCompletedEventArgs>(client_UpdateServiceWorkTemplateCompleted);
                    proxy.UpdateServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, latestVersion, ((App)Application.Current).User.Email);
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                }
                else
                {
                    // The add completion also reloads the templates, which brings in the new row
                    // with its server-assigned id.
                    proxy.AddNewServiceWorkTemplateCompleted += new EventHandler<AsyncCompletedEventArgs>(client_AddNewServiceWorkTemplateCompleted);
                    proxy.AddNewServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, latestVersion, ((App)Application.Current).User.Email);
                }
            }
        }

        /// <summary>
        /// Checking or unchecking reloads from the server because the active/inactive filter is
        /// applied only when the results arrive.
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
        /// Does the same as BindWorkTemplateGrid; the filter is applied in
        /// client_GetServiceWorkTemplatesCompleted.
        /// </summary>
        private void RefreshTemplateRunsGrid()
        {
            CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetServiceWorkTemplatesCompleted += new EventHandler<GetServiceWorkTemplatesCompletedEventArgs>(client_GetServiceWorkTemplatesCompleted);
            proxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// Filters the fetched templates and binds them. Each reload replaces the rows with new
        /// objects, so the PropertyChanged handlers are attached again every time.
        /// </summary>
        void client_GetServiceWorkTemplatesCompleted(object sender, GetServiceWorkTemplatesCompletedEventArgs e)
        {
            foreach (var wt in e.Result)
            {
                // After this, any property change on a row, whether from a grid cell or from
                // buttonCancelWorkTemplate_Click, is saved at once by wt_PropertyChanged.
                wt.PropertyChanged += new PropertyChangedEventHandler(wt_PropertyChanged);
            }

            // Driver view: unless inactive runs are shown, only templates whose ToDate is today or
            // later are kept, and the template's vehicle must be one of the user's vehicles.
            // Templates without a vehicle are left out.
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.VehicleIds != null && ((App)Application.Current).User.VehicleIds.Count > 0)
                dgWorkTemplates.ItemsSource = e.Result.Where(x => (!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today || checkBoxShowInactiveRuns.IsChecked.Value) && x.Vehicle != null && ((App)Application.Current).User.VehicleIds.Contains(x.Vehicle.VehicleId));
            else
            {
                // A null selection or the Guid.Empty group entry means all groups.
                var vehicGroup = ((VehicleGroup)cboVehicGroup.SelectedItem);
                // Same active filter as the driver view, for example a template that ended
                // yesterday appears only with the checkbox checked. When a real group is chosen,
                // only templates whose vehicle belongs to that group remain.
                dgWorkTemplates.ItemsSource = e.Result.Where(x => (!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today || checkBoxShowInactiveRuns.IsChecked.Value) && (vehicGroup == null || vehicGroup.VehicleGroupId.Equals(Guid.Empty) || (x.Vehicle != null && x.Vehicle.VehicleGroupId.HasValue && vehicGroup.VehicleGroupId.Equals(x.Vehicle.VehicleGroupId))));
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Saves the whole template after any single property change; the completion handler then
        /// reloads the grid.
        /// </summary>
        private void wt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ServiceWorkTemplate wt = (ServiceWorkTemplate)sender;
            CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.UpdateServiceWorkTemplateCompleted += new EventHandler<AsyncCompletedEventArgs>(client_UpdateServiceWorkTemplateCompleted);
            proxy.UpdateServiceWorkTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, wt, ((App)Application.Current).User.Email);
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        private void dgWorkTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// The grid is reloaded even after an error, which replaces the edited row with what the
        /// server holds.
        /// </summary>
        void client_UpdateServiceWorkTemplateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            

            BindWorkTemplateGrid();




        }

        /// <summary>
        /// Public reload of the template grid, also used after adds and updates and when the
        /// vehicle group changes.
        /// </summary>
        public void BindWorkTemplateGrid()
        {
            CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetServiceWorkTemplatesCompleted += new EventHandler<GetServiceWorkTemplatesCompletedEventArgs>(client_GetServiceWorkTemplatesCompleted);
            proxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// A run is cancelled by ending it yesterday instead of deleting it. After
        /// wt_PropertyChanged saves and reloads, it disappears from the grid unless inactive runs
        /// are shown.
        /// </summary>
        private void buttonCancelWorkTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to delete template");
                return;
            }
            var wt = (ServiceWorkTemplate)((Button)sender).DataContext;
            if (wt != null)
            {
                var result = MessageBox.Show("Cancel run '" + wt.Name + "' by setting the ending date of the run to yesterday?", "Confirm Cancel", MessageBoxButton.OKCancel);
                if (result == System.Windows.MessageBoxResult.Cancel)
                    return;
                // Setting the property is the whole save: the PropertyChanged handler attached at
                // load time sends the update.
                wt.ToDate = DateTime.Today.AddDays(-1);
            }

        }

        /// <summary>
        /// Opens the dialog on a detached copy, so edits reach the grid row only through the server
        /// save and reload. The copy also lets templateWindow_Closed compare the old row with the
        /// new values.
        /// </summary>
        private void buttonEditWorkTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Template", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to edit the Template");
                return;
            }
            var workTemplate = (ServiceWorkTemplate)((Button)sender).DataContext;
            // Vehicle and Driver are rebuilt with only the listed fields; the two addresses are
            // copied field by field. Times are moved onto 1900-01-01 and keep only their hour,
            // minute and second, as for a new template.
            ServiceWorkTemplate newTemplate = new ServiceWorkTemplate()
            {
                MDCLogin = workTemplate.MDCLogin,
                Sunday = workTemplate.Sunday,
                SuspendFromDate = workTemplate.SuspendFromDate,
                SuspendToDate = workTemplate.SuspendToDate,
                Thursday = workTemplate.Thursday,
                ToDate = workTemplate.ToDate,
                ToTime = new DateTime(1900, 1, 1, workTemplate.ToTime.Hour, workTemplate.ToTime.Minute, workTemplate.ToTime.Second),
                Tuesday = workTemplate.Tuesday,
                Vehicle = workTemplate.Vehicle == null ? null : new Vehicle { CapacityType = workTemplate.Vehicle.CapacityType, VehicleId = workTemplate.Vehicle.VehicleId, Name = workTemplate.Vehicle.Name },
                Description = workTemplate.Description,
                Driver = workTemplate.Driver == null ? null : new NEmployee { EmployeeId = workTemplate.Driver.EmployeeId },
                GarageAddress = new SchAlgoLib.Model.NAddressLocation { Address = workTemplate.GarageAddress.Address, Address1 = workTemplate.GarageAddress.Address1, City = workTemplate.GarageAddress.City, Latitude = workTemplate.GarageAddress.Latitude, Longitude = workTemplate.GarageAddress.Longitude, Phone = workTemplate.GarageAddress.Phone, State = workTemplate.GarageAddress.State, Zip = workTemplate.GarageAddress.Zip, LocationName = workTemplate.GarageAddress.LocationName },
                ToGarageAddress = new SchAlgoLib.Model.NAddressLocation { Address = workTemplate.ToGarageAddress.Address, Address1 = workTemplate.ToGarageAddress.Address1, City = workTemplate.ToGarageAddress.City, Latitude = workTemplate.ToGarageAddress.Latitude, Longitude = workTemplate.ToGarageAddress.Longitude, Phone = workTemplate.ToGarageAddress.Phone, State = workTemplate.ToGarageAddress.State, Zip = workTemplate.ToGarageAddress.Zip, LocationName = workTemplate.ToGarageAddress.LocationName },
                Friday = workTemplate.Friday,
                FromDate = workTemplate.FromDate,
                FromTime = new DateTime(1900, 1, 1, workTemplate.FromTime.Hour, workTemplate.FromTime.Minute, workTemplate.FromTime.Second),
                Monday = workTemplate.Monday,
                Name = workTemplate.Name,
                Wednesday = workTemplate.Wednesday,
                WorkTemplateId = workTemplate.WorkTemplateId,
                Saturday = workTemplate.Saturday,
                FundingSourceId = workTemplate.FundingSourceId,
                MondayFromTime = workTemplate.MondayFromTime,
                MondayToTime = workTemplate.MondayToTime,
                TuesdayFromTime = workTemplate.TuesdayFromTime,
                TuesdayToTime = workTemplate.TuesdayToTime,
                WedFromTime = workTemplate.WedFromTime,
                WedToTime = workTemplate.WedToTime,
                ThursdayFromTime = workTemplate.ThursdayFromTime,
                ThursdayToTime = workTemplate.ThursdayToTime,
                FridayFromTime = workTemplate.FridayFromTime,
                FridayToTime = workTemplate.FridayToTime,
                SaturdayFromTime = workTemplate.SaturdayFromTime,
                SaturdayToTime = workTemplate.SaturdayToTime,
                SundayFromTime = workTemplate.SundayFromTime,
                SundayToTime = workTemplate.SundayToTime,
                DriverIsExclusive = workTemplate.DriverIsExclusive,
                VehicleIsExclusive = workTemplate.VehicleIsExclusive,
                ExclusiveFundingSourceIds = workTemplate.ExclusiveFundingSourceIds,
            };
            // The polygon is copied only when present, with its name and id.
            if (workTemplate.ServiceAreaPolygon != null)
            {
                newTemplate.ServiceAreaPolygon = new ServiceAreaPolygon { Name = workTemplate.ServiceAreaPolygon.Name, ServiceAreaPolygonId = workTemplate.ServiceAreaPolygon.ServiceAreaPolygonId };
            }
            var dynamicWindow = new CymeVel.PopupWindows.ServiceTemplateChildWindow(PopupWindows.ServiceTemplateChildWindow.Mode.TemplateRun) { DataContext = newTemplate };
            dynamicWindow.Closed += new EventHandler(templateWindow_Closed);
            dynamicWindow.ShowDialog();
        }

        /// <summary>
        /// Binds the work days returned for the selected template, keeping only recent ones.
        /// </summary>
        void client_GetServiceWorkDaysCompleted(object sender, GetServiceWorkDaysCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // The comparison is strict, so a day exactly 60 days before today is excluded, while
            // 59 days back is kept.
            var workDays = e.Result.Where(x => x.ServiceDate > DateTime.Today.AddDays(-60)).ToList();
            foreach (var workDay in workDays)
            {
                // Editing IsInactive, FromTime or ToTime on a day then sends that change to the
                // server through workDay_PropertyChanged.
                workDay.PropertyChanged += new PropertyChangedEventHandler(workDay_PropertyChanged);
            }

            dgServiceWorkDays.ItemsSource = new ListCollectionView(workDays);
        }

        /// <summary>
        /// Reports whether the edit changes fields that affect scheduling: start or end time,
        /// pullout or pull-in coordinates, vehicle, or funding source. It builds a comma-separated
        /// list of the changed field labels and returns true when that list is not empty.
        /// </summary>
        private bool ScheduleRelatedChangeMade(ServiceWorkTemplate existingWorkTemplate, ServiceWorkTemplate updatedWorkTemplate, out string resultMessage)
        {
            resultMessage = string.Empty;
            // Any exception, such as a null existing template or a null address, makes the result
            // false, so the edit is saved without the unscheduling prompt.
            try
            {
                if (existingWorkTemplate.FromTime != updatedWorkTemplate.FromTime)
                {
                    resultMessage = resultMessage + "'From Time'";
                }
                if (existingWorkTemplate.ToTime != updatedWorkTemplate.ToTime)
                {
                    // A separator is added only when earlier labels exist, so one change gives
                    // "'To Time'" and two give "'From Time', 'To Time'".
                    resultMessage = resultMessage + (resultMessage.Length > 0 ? ", " : string.Empty);
                    resultMessage = resultMessage + "'To Time'";
                }
                // Addresses count as changed only by latitude or longitude; edits to the street or
                // name alone don't trigger the prompt.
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
                // Skipped when both vehicles are null. When only one side is null, the first two
                // checks short-circuit before the VehicleId comparison is reached.
                if (existingWorkTemplate.Vehicle != null || updatedWorkTemplate.Vehicle != null)
                {
                    if ((existingWorkTemplate.Vehicle == null && updatedWorkTemplate.Vehicle != null)
                        || (existingWorkTemplate.Vehicle != null && updatedWorkTemplate.Vehicle == null)
                        || existingWorkTemplate.Vehicle.VehicleId != updatedWorkTemplate.Vehicle.VehicleId
                        )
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

                // Succeeds only if at least one label was added.
                return resultMessage.Length > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reloads the template grid regardless of success or error.
        /// </summary>
        void client_AddNewServiceWorkTemplateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            BindWorkTemplateGrid();
        }

        /// <summary>
        /// Sends daily-run edits: IsInactive goes to the SV service, FromTime and ToTime go to the
        /// reporting service as strings. Changes to other properties are not sent.
        /// </summary>
        void workDay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsInactive")
            {
                var workDay = (ServiceWorkDay)sender;
                // Kept in the field and also passed as the call's user state, so the completion
                // handler can find the day again.
                _selWorkDay = workDay;
                CymeVel.SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.UpdateServiceWorkDayInActiveCompleted += new EventHandler<UpdateServiceWorkDayInActiveCompletedEventArgs>(client_UpdateServiceWorkDayInActiveCompleted);
                proxy.UpdateServiceWorkDayInActiveAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.IsInactive, ((App)Application.Current).User.Email, workDay);
            }
            else if (e.PropertyName == "FromTime")
            {
                var workDay = (ServiceWorkDay)sender;

                CymeVel.ReportService.ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                proxy.UpdateRunFromTimeCompleted += new EventHandler<UpdateRunFromTimeCompletedEventArgs>(serviceProxy_UpdateRunFromTimeCompleted);
                // ToString uses the current culture's date and time format.
                proxy.UpdateRunFromTimeAsync(((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.FromTime.ToString(), ((App)Application.Current).User.Email);
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
            else if (e.PropertyName == "ToTime")
            {
                var workDay = (ServiceWorkDay)sender;

                CymeVel.ReportService.ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                proxy.UpdateRunToTimeCompleted += new EventHandler<UpdateRunToTimeCompletedEventArgs>(serviceProxy_UpdateRunToTimeCompleted);
                proxy.UpdateRunToTimeAsync(((App)Application.Current).User.SVClientId, workDay.WorkDayId, workDay.ToTime.ToString(), ((App)Application.Current).User.Email);
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
        }

        /// <summary>
        /// On failure the server's message is shown; the grid is not reloaded, so the edited cell
        /// keeps its value.
        /// </summary>
        void serviceProxy_UpdateRunToTimeCompleted(object sender, UpdateRunToTimeCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (!e.Result)
                MessageBox.Show(e.message);

        }

        void serviceProxy_UpdateRunFromTimeCompleted(object sender, UpdateRunFromTimeCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (!e.Result)
                MessageBox.Show(e.message);
        }

        /// <summary>
        /// On failure, a message containing "ARE YOU SURE" (any case) is treated as a question: OK
        /// cancels the run and unschedules its trips through the reporting service, and Cancel does
        /// nothing more. Any other failure message is just shown.
        /// </summary>
        void client_UpdateServiceWorkDayInActiveCompleted(object sender, UpdateServiceWorkDayInActiveCompletedEventArgs e)
        {
            if (!e.Result)
            {
                if (!e.errorMessage.ToUpper().Contains("ARE YOU SURE"))
                    MessageBox.Show(e.errorMessage);
                else if (MessageBox.Show(e.errorMessage, "Daily Run Cancel Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    CymeVel.ReportService.ReportingServiceClient serviceProxy = ((App)Application.Current).GetReportServiceClient();
                    // The cursor and "working..." header are set through the dispatcher, so they
                    // are applied after this handler returns.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        this.tbSelectedWorkTemplate.Text = "working...";
                    }));
                    // The daily grid stays disabled until
                    // reportServiceProxy_CancelRunUnscheduleTripsCompleted turns it back on, which
                    // blocks further edits while trips are being unscheduled.
                    this.dgServiceWorkDays.IsEnabled = false;
                    // The user state is the work day passed to UpdateServiceWorkDayInActiveAsync.
                    _selWorkDay = (ServiceWorkDay)e.UserState;
                    serviceProxy.CancelRunUnscheduleTripsCompleted += new EventHandler<CancelRunUnscheduleTripsCompletedEventArgs>(reportServiceProxy_CancelRunUnscheduleTripsCompleted);
                    serviceProxy.CancelRunUnscheduleTripsAsync(((App)Application.Current).User.SVClientId, _selWorkDay.WorkDayId, ((App)Application.Current).User.Email);




                }
            }

            // Runs in every case, so a rejected or unconfirmed toggle is replaced by the server's
            // value when the grid reloads.
            BindWorkDayGrid();

        }

        void reportServiceProxy_CancelRunUnscheduleTripsCompleted(object sender, CancelRunUnscheduleTripsCompletedEventArgs e)
        {
            // Restores the header from the cancelled day's name, replacing "working...".
            this.tbSelectedWorkTemplate.Text = _selWorkDay.Name;
            this.dgServiceWorkDays.IsEnabled = true;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            // On failure the grid is not reloaded a second time; the message is shown and the
            // handler returns.
            if (!e.Result)
            {
                MessageBox.Show(e.message);
                return;
            }
            BindWorkDayGrid();
        }

        /// <summary>
        /// Flipping IsInactive is enough to save, because the day's PropertyChanged handler sends
        /// the change and handles any confirmation the server asks for.
        /// </summary>
        private void buttonToggleRunCancel_Click(object sender, RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Daily", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission to cancel the run.");
                return;
            }
            var workDay = (ServiceWorkDay)((Button)sender).DataContext;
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
        /// Reloads from the server because the group filter is applied when results arrive.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindWorkTemplateGrid();
        }

        /// <summary>
        /// Opens the change history of the template, looked up by its id in the ServiceWorkTemplate
        /// table.
        /// </summary>
        private void btnTemplateRunHistory_Click(object sender, RoutedEventArgs e)
        {
            var workTemplate = (ServiceWorkTemplate)((Button)sender).DataContext;
            if (workTemplate != null)
            {
                string popupHeader = "Run Template: " + workTemplate.Name;
                var CRWindow = new ChangesChildWindow { HeaderText = popupHeader, ObjectId = workTemplate.WorkTemplateId, Table = ChangeLog.ETableName.ServiceWorkTemplate };
                CRWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the change history of a single work day, looked up by its id in the ServiceWorkDay
        /// table.
        /// </summary>
        private void btnRunHistory_Click(object sender, RoutedEventArgs e)
        {
            var workDay = (ServiceWorkDay)((Button)sender).DataContext;
            if (workDay != null)
            {
                string popupHeader = "Run: " + workDay.Name;
                var CRWindow = new ChangesChildWindow { HeaderText = popupHeader, ObjectId = workDay.WorkDayId, Table = ChangeLog.ETableName.ServiceWorkDay };
                CRWindow.ShowDialog();
            }
        }
    }
}
