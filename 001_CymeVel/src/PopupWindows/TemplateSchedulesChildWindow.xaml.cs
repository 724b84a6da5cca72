/*
 * Provides a dialog that creates a template schedule from the schedule of one date, with runs the
 * user chooses, and also lists, reviews, exports and deletes existing template schedules. The
 * constructor fills the vehicle-group dropdown and asks the service for work templates; the reply
 * fills _templateRunList, which backs dgRunSelect. Ticking a vehicle group marks the runs in that
 * group. Create sends the ids of the ticked runs with the date, name and description. The
 * existing-schedules view is loaded asynchronously and swapped with the create view by two fade
 * storyboards, whose Completed handlers collapse the hidden grid. Choosing a template loads its
 * runs into cboRun, which feeds both the review grid and the CSV export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CymeVel.Model;
using SVModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using CymeVel.Tools;
using CymeVel.SVServiceReference;
using CymeVel.ReportService;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace CymeVel.PopupWindows
{
    public partial class TemplateSchedulesChildWindow : Window
    {
        /// <summary>
        /// One wrapper per work template shown in dgRunSelect; it is cleared and refilled in place
        /// on each refresh, and both the vehicle-group handler and btnCreateTemplate_Click read its
        /// Selected flags.
        /// </summary>
        ObservableCollection<TemplateRunSelect> _templateRunList = new ObservableCollection<TemplateRunSelect>();

        /// <summary>
        /// Both storyboards must exist in the window's resources, because the constructor attaches
        /// Completed handlers to them right after the lookup.
        /// </summary>
        Storyboard StoryboardDataFadeIn;
        Storyboard StoryboardDataFadeOut;

        /// <summary>
        /// The date whose schedule the template copies; it is sent to the service as a short date
        /// string when creating.
        /// </summary>
        DateTime _forDate;
        /// <summary>
        /// numCalendarTrips and totalTrips are used only in the heading text.
        /// </summary>
        public TemplateSchedulesChildWindow(DateTime forDate, int numCalendarTrips, int totalTrips)
        {
            _forDate = forDate;
            // Required to initialize variables
            this.InitializeComponent();

            InitVehicGroupDropDown();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            gridRunSelect.Visibility = System.Windows.Visibility.Visible;

            this.StoryboardDataFadeIn = (Storyboard)this.TryFindResource("StoryboardDataFadeIn");
            this.StoryboardDataFadeOut = (Storyboard)this.TryFindResource("StoryboardDataFadeOut");

            this.textBlockHeading.Text = "Create a template schedule using the schedule for " + forDate.ToLongDateString() +
                ". " + numCalendarTrips.ToString() + " trips of " + totalTrips.ToString() + " total trips.";

            this.buttonExistingTemplateSchedules.Style = (Style)App.Current.Resources["ButtonPuzzleBlue"];

            // The window opens on the create view; gridData is shown only after existing schedules
            // have been fetched.
            this.gridMain.Visibility = System.Windows.Visibility.Visible;
            this.gridData.Visibility = System.Windows.Visibility.Collapsed;

            Closing += new System.ComponentModel.CancelEventHandler(TemplateSchedulesChildWindow_Closing);

            StoryboardDataFadeIn.Completed += StoryboardDataFadeIn_Completed;
            StoryboardDataFadeOut.Completed += StoryboardDataFadeOut_Completed;
            this.Closed += new EventHandler(TemplateSchedulesChildWindow_Closed);

            // Starts the asynchronous run load; the wait cursor stays until
            // GetRunsProxy_GetServiceWorkTemplatesCompleted runs.
            RefreshRunsDatagrid();
        }

        private void RefreshRunsDatagrid()
        {
            // The call returns at once, and the list is filled later in the completion handler
            // attached here.
            SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetServiceWorkTemplatesCompleted += new EventHandler<SVServiceReference.GetServiceWorkTemplatesCompletedEventArgs>(GetRunsProxy_GetServiceWorkTemplatesCompleted);
            proxy.GetServiceWorkTemplatesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        private void GetRunsProxy_GetServiceWorkTemplatesCompleted(object sender, SVServiceReference.GetServiceWorkTemplatesCompletedEventArgs e)
        {
            // On error or cancellation the previous list is kept and only the cursor is restored;
            // a cancellation shows no message.
            if (e.Error != null || e.Cancelled)
            {
                this.Cursor = Cursors.Arrow;
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }
                return;
            }

            // Cleared only after a successful reply, so a failed refresh never empties the grid.
            _templateRunList.Clear();

            // Non-admin users with a non-empty vehicle id list see only templates on their own
            // vehicles; admins, and users whose list is null or empty, see all of them. In both
            // branches, when the checkbox is unticked only templates whose ToDate is today or
            // later are kept, and when it is ticked every template passes. For example, a template
            // that ended yesterday appears only with the checkbox ticked.
            if (!App.Current.IsAdmin && App.Current.User.VehicleIds != null && App.Current.User.VehicleIds.Count > 0)
            {
                foreach (ServiceWorkTemplate ser in e.Result.Where(x => App.Current.User.VehicleIds.Contains(x.Vehicle.VehicleId) &&
                ((!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today) || checkBoxShowInactiveRuns.IsChecked.Value)))
                {
                    TemplateRunSelect runSelect = new TemplateRunSelect { Run = ser, Selected = false };
                    runSelect.PropertyChanged += TempRun_PropertyChanged;
                    _templateRunList.Add(runSelect);
                }
            }
            else
            {
                foreach (ServiceWorkTemplate ser in e.Result.Where(x => (!checkBoxShowInactiveRuns.IsChecked.Value && x.ToDate >= DateTime.Today) || checkBoxShowInactiveRuns.IsChecked.Value).ToList())
                {
                    TemplateRunSelect runSelect = new TemplateRunSelect { Run = ser, Selected = false };
                    runSelect.PropertyChanged += TempRun_PropertyChanged;
                    _templateRunList.Add(runSelect);
                }
            }

            // This reassigns the same collection instance each time, so the grid keeps the binding
            // to the list that was just refilled.
            dgRunSelect.ItemsSource = _templateRunList;
            this.Cursor = Cursors.Arrow;
        }

        private void TempRun_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void InitVehicGroupDropDown()
        {
            //vehicle group selected dropdown
            ObservableCollection<VehicleGroupSelect> selVehicGrpItemSource = new ObservableCollection<VehicleGroupSelect>();
            // Each wrapper gets MyVGSelect_PropertyChanged, so any property change on a group item
            // (such as ticking it) reapplies the run selection.
            foreach (SVModel.VehicleGroup vg in ((App)Application.Current).VehicleGroupsForDropDown)
            {
                VehicleGroupSelect selVehicGrp = new VehicleGroupSelect();
                selVehicGrp.VehicleGroup = vg;
                selVehicGrp.PropertyChanged += MyVGSelect_PropertyChanged;
                selVehicGrpItemSource.Add(selVehicGrp);
            }
            cboVehicGroup.ItemsSource = selVehicGrpItemSource;
        }

        private void MyVGSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The cast depends on ItemsSource still being the collection set in
            // InitVehicGroupDropDown.
            IEnumerable<VehicleGroupSelect> selVehicGrpItemSource = (IEnumerable<VehicleGroupSelect>)cboVehicGroup.ItemsSource;
            List<Guid> selectedVehicleGroups = selVehicGrpItemSource.Where(x => x.Selected).Select(x => x.VehicleGroup.VehicleGroupId).ToList();
            // This only ever sets Selected to true, so unticking a group leaves its runs ticked.
            // Runs whose vehicle has no VehicleGroupId never match. Example: with groups A and B
            // ticked, every run on a vehicle in A or B becomes ticked, and runs ticked by hand
            // stay ticked.
            _templateRunList.Where(x => x.Run.Vehicle.VehicleGroupId.HasValue && selectedVehicleGroups.Contains(x.Run.Vehicle.VehicleGroupId.Value)).ToList().ForEach(x =>
            {
                x.Selected = true;
            });
        }

        void TemplateSchedulesChildWindow_Closed(object sender, EventArgs e)
        {
        }

        void TemplateSchedulesChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult.HasValue)
            {
                bool result = this.DialogResult.Value;
            }
        }

        private void AfterCreate(bool success, string errorMessage)
        {
            // Re-enables the buttons that btnCreateTemplate_Click disabled and restores the cursor
            // before reporting the outcome.
            this.CancelButton.IsEnabled = this.btnCreateTemplate.IsEnabled = true;

            this.Cursor = Cursors.Arrow;
            if (success)
            {
                // The name in the message is read from textBoxName at reply time, not at the time
                // of the request.
                MessageBox.Show("Template schedule " + this.textBoxName.Text + " successfully created!");
            }
            else
            {
                MessageBox.Show(errorMessage);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void buttonGoToNew_Click(object sender, RoutedEventArgs e)
        {
            // gridMain is made visible at zero opacity before the fade-out starts; gridData is
            // collapsed only once StoryboardDataFadeOut_Completed runs.
            this.gridMain.Opacity = 0.0;
            this.gridMain.Visibility = System.Windows.Visibility.Visible;

            this.StoryboardDataFadeOut.Begin();
        }

        private void StoryboardDataFadeOut_Completed(object sender, EventArgs e)
        {
            this.gridData.Visibility = System.Windows.Visibility.Collapsed;
        }
        
        private void buttonExistingTemplateSchedules_Click(object sender, RoutedEventArgs e)
        {
            BindTemplateSchedulGrid();
        }

        private void BindTemplateSchedulGrid()
        {
            // Called both from the button and after a delete, so the grid always shows the
            // server's current list.
            SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetTemplateSchedulesNewCompleted += new EventHandler<SVServiceReference.GetTemplateSchedulesNewCompletedEventArgs>(proxy_GetTemplateSchedulesNewCompleted);
            proxy.GetTemplateSchedulesNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        void proxy_GetTemplateSchedulesNewCompleted(object sender, SVServiceReference.GetTemplateSchedulesNewCompletedEventArgs e)
        {
            BindTemplateSchedules(e.Result);
        }

        void proxy_GetTemplateSchedulesCompleted(object sender, SVServiceReference.GetTemplateSchedulesCompletedEventArgs e)
        {
            BindTemplateSchedules(e.Result);  
        }

        /// <summary>
        /// Each schedule is wrapped with IsSelected false. gridData is made visible at zero opacity
        /// before the fade-in, and StoryboardDataFadeIn_Completed then restores the cursor set by
        /// BindTemplateSchedulGrid and collapses gridMain.
        /// </summary>
        private void BindTemplateSchedules(ObservableCollection<SVModel.TemplateSchedule> tsList)
        {
            ObservableCollection<TemplateScheduleExt> tsDataSource = new ObservableCollection<TemplateScheduleExt>();
            foreach (SVModel.TemplateSchedule ts in tsList)
            {
                tsDataSource.Add(new TemplateScheduleExt { TemplateSchedule = ts, IsSelected = false });
            }
            this.gridData.Opacity = 0.0;
            this.gridData.Visibility = System.Windows.Visibility.Visible;

            dataGridTemplates.ItemsSource = tsDataSource;

            StoryboardDataFadeIn.Begin();

        }

        private void StoryboardDataFadeIn_Completed(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.gridMain.Visibility = System.Windows.Visibility.Collapsed;
        }
        

        private void btnDeleteTemplateSchedule_Click(object sender, RoutedEventArgs e)
        {
            // The button sits in a row of dataGridTemplates, so its DataContext is that row's
            // TemplateScheduleExt.
            Button b = (Button)sender;
            TemplateScheduleExt ts = (TemplateScheduleExt)(b.DataContext);

            if (MessageBox.Show("Are you SURE you want to delete template schedule '" + ts.TemplateSchedule.Name + "'?", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.DeleteTemplateScheduleNewCompleted += new EventHandler<SVServiceReference.DeleteTemplateScheduleNewCompletedEventArgs>(proxy_DeleteTemplateScheduleNewCompleted);
                proxy.DeleteTemplateScheduleNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ts.TemplateSchedule.TemplateScheduleId);
                this.Cursor = Cursors.Wait;

            }
        }

        void proxy_DeleteTemplateScheduleNewCompleted(object sender, DeleteTemplateScheduleNewCompletedEventArgs e)
        {
            // The grid is reloaded whether or not the delete succeeded, and the fade-in on reload
            // restores the wait cursor.
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
            }

            BindTemplateSchedulGrid();
        }
        
        private void btnCreateTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Only a null or empty name is rejected here; a name made only of spaces still passes.
            if (textBoxName.Text == null || textBoxName.Text == "")
            {
                MessageBox.Show("A name is required");
            }
            else
            {
                SVServiceReference.Service1Client proxy = ((App)Application.Current).GetSVServiceClient();

                // Collects the ids of every ticked run, whether it was ticked by hand or through a
                // vehicle group; if nothing is ticked, an empty list is sent.
                ObservableCollection<int> optionalRunList = new ObservableCollection<int>();
                _templateRunList.Where(x => x.Selected).ToList().ForEach(run => optionalRunList.Add(run.Run.WorkTemplateId));

                proxy.CreateTemplateScheduleNewCompleted += new EventHandler<CreateTemplateScheduleNewCompletedEventArgs>(proxy_CreateTemplateScheduleNewCompleted);
                proxy.CreateTemplateScheduleNewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _forDate.ToShortDateString(), this.textBoxName.Text, this.textBoxDes.Text, optionalRunList);
                // Both buttons stay disabled until AfterCreate runs, so the request cannot be sent
                // twice or abandoned while it is pending.
                this.CancelButton.IsEnabled = this.btnCreateTemplate.IsEnabled = false;
                this.Cursor = Cursors.Wait;
            }
        }

        void proxy_CreateTemplateScheduleNewCompleted(object sender, CreateTemplateScheduleNewCompletedEventArgs e)
        {
            // Errors and cancellations pass false and a message to AfterCreate; otherwise the
            // service's own result flag and message are passed through.
            if (e.Error != null || e.Cancelled)
            {
                AfterCreate(false, e.Error != null ? e.Error.Message : "The request was cancelled.");
                return;
            }
            AfterCreate(e.Result, e.errorMessage);
        }
        
        private void dataGridTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem can be null, for example after the ItemsSource is replaced; in that
            // case nothing is loaded.
            TemplateScheduleExt tmpSchedExt = (TemplateScheduleExt)this.dataGridTemplates.SelectedItem;
            if (tmpSchedExt != null)
            {
                //clear do datagrid for report selection
                foreach (TemplateScheduleExt tseDG in this.dataGridTemplates.ItemsSource)
                {
                    tseDG.IsSelected = false; 
                }

                tmpSchedExt.IsSelected = true;
                
                ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
                proxy.GetTempateScheduleNewCompleted += new EventHandler<GetTempateScheduleNewCompletedEventArgs>(reportServiceProxy_GetTempateScheduleNewCompleted);

                //load run combo box
                proxy.GetTempateScheduleNewAsync(((App)Application.Current).User.SVClientId, tmpSchedExt.TemplateSchedule.TemplateScheduleId);
                                
                this._textBlockTemplateName.Text = tmpSchedExt.TemplateSchedule.Name;
                // The tabs stay disabled until the template's runs arrive in
                // reportServiceProxy_GetTempateScheduleNewCompleted.
                this._tabControlData.IsEnabled = false;
                this.Cursor = Cursors.Wait;

            }
        }

        void reportServiceProxy_GetTempateScheduleNewCompleted(object sender, GetTempateScheduleNewCompletedEventArgs e)
        {
            this._tabControlData.IsEnabled = true;
            this.Cursor = Cursors.Arrow;

            // Stored as a List because GetExcelExportData casts ItemsSource back to List<NRun>.
            this.cboRun.ItemsSource = e.Result.NRunList.ToList();
        }

        void reportServiceProxy_GetTempateScheduleCompleted(object sender, GetTempateScheduleCompletedEventArgs e)
        {
            this._tabControlData.IsEnabled = true;
            this.Cursor = Cursors.Arrow;

            this.cboRun.ItemsSource = e.Result.NRunList.ToList();
        }

        private void cboRun_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NRun nrun = (NRun)this.cboRun.SelectedItem;
            // Shows the events of the chosen run in the review grid. If no run is chosen, for
            // example after cboRun's items are replaced, the review grid is emptied.
            if (nrun != null && this._dataGridSchReview != null)
            {
                this._dataGridSchReview.ItemsSource = nrun.Events;
            }
            else
            {
                if (this._dataGridSchReview != null)
                {
                    this._dataGridSchReview.ItemsSource = null;
                }
            }
        }

        private void _btnExcelExport_Click(object sender, RoutedEventArgs e)
        {
            // The CSV is built from every run in cboRun before the dialog opens, not just from the
            // run currently selected.
            string excelData = GetExcelExportData();

            bool success = false;
            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "csv"; // Default file extension
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*"; // Filter files by extension
            dlg.FilterIndex = 1;
            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // OpenFile opens the chosen file for writing, replacing any existing content.
                using (Stream stream = dlg.OpenFile())
                {
                    using (StreamWriter sw = new StreamWriter(stream))
                    {
                        sw.Write(excelData);
                        sw.Close();
                    }
                    stream.Close();
                    // Set only after the write completes, so cancelling the dialog shows no
                    // message.
                    success = true;
                }
            }

            if (success)
            {
                MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
            }
        }

        private string GetExcelExportData()
        {
            // The header has six quoted columns, and every line, header included, ends with CRLF.
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Run\",");
            sb.Append("\"Name\",");
            sb.Append("\"Address\",");
            sb.Append("\"Pickup\",");
            sb.Append("\"Appt\",");
            sb.Append("\"Space\"");
            sb.Append("\r\n");

            // When no template has been loaded, ItemsSource is null, and the file then holds only
            // the header.
            List<NRun> nrunList = (List<NRun>)cboRun.ItemsSource ?? new List<NRun>();
            foreach (var nrun in nrunList)
            {
                foreach (var nevent in nrun.Events)
                {
                    // Pull-out and pull-in events are skipped, so the file lists only the actual stops of
                    // each run.
                    if (nevent.EventType != global::SchAlgoLib.Model.RunEventEnum.RunEventType.PullOut && nevent.EventType != global::SchAlgoLib.Model.RunEventEnum.RunEventType.PullIn)
                    {
                        // Pickup comes from ReqTime and Appt from NoLaterThan, both formatted with
                        // the app's TimeFormatString; a missing time becomes an empty quoted
                        // field. For example, an event with only ReqTime produces a row that ends
                        // in the pickup time, then "", then the space type.
                        string row =
                        "\"" + nrun.RunName + "\"" + "," +
                        "\"" + nevent.EventName + "\"" + "," +
                        "\"" + nevent.EventLocation.AddressSummary + "\"" + "," +
                        "\"" + ((nevent.ReqTime.HasValue) ? nevent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"" + "," +
                        "\"" + ((nevent.NoLaterThan.HasValue) ? nevent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty) + "\"" + "," +
                        "\"" + nevent.SpaceType + "\"";
                        sb.Append(row);
                        sb.Append("\r\n");
                    }
                }
            }

            return sb.ToString();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tinting on load is paired with UntintWindows in Window_Closed.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        /// <summary>
        /// Both checkbox handlers query the service again, because the active/inactive filter is
        /// applied only when a reply is handled.
        /// </summary>
        private void CheckBoxShowInactiveRuns_Checked(object sender, RoutedEventArgs e)
        {
            RefreshRunsDatagrid();
        }

        private void CheckBoxShowInactiveRuns_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshRunsDatagrid();
        }
    }
}
