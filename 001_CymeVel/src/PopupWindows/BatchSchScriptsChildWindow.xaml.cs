/*
 * Manages batch schedule scripts in one dialog with a list mode and an edit mode. On load it fills
 * the shared trip-filter holder's run list from service work templates, then loads the scripts
 * from the reporting service. In edit mode the window's DataContext is the script being changed;
 * steps are added or edited through a modal step window, reordered by drag and drop on the edit
 * grid, and the script is saved through the reporting service. The two modes are switched by
 * storyboards whose Completed handlers hide the outgoing grid. A selected script can be enqueued
 * to run on a chosen date through the brokerage service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Tools;
using CymeVel.Model;
using SVModel;
using System.Data;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace CymeVel.PopupWindows
{
    public partial class BatchSchScriptsChildWindow : Window
    {
        /// <summary>
        /// Both storyboards are fetched once in the constructor. Each Completed handler is attached
        /// just before Begin and detached inside itself, so one play runs its handler exactly once.
        /// </summary>
        Storyboard StoryboardEditScriptIn;
        Storyboard StoryboardEditScriptOut;
        /// <summary>
        /// Holder passed in by the caller. Its SelectedRuns is replaced once the templates load,
        /// and this same object is handed to every step window's trip filter.
        /// </summary>
        TripFilterHolder tfHolder;


        /// <summary>
        /// Starts in list mode: the display grid is shown, the edit grid is hidden, and the run
        /// date and run button stay disabled until a script is selected. The Loaded handler starts
        /// the service calls.
        /// </summary>
        public BatchSchScriptsChildWindow(TripFilterHolder tripfilter)
        {
            InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.tfHolder = tripfilter;

            StoryboardEditScriptIn = this.TryFindResource("StoryboardEditScriptIn") as Storyboard;
            StoryboardEditScriptOut = this.TryFindResource("StoryboardEditScriptOut") as Storyboard;

            datePickerRunScript.IsEnabled = false;
            btnRunScript.IsEnabled = false;

            // Defaults to tomorrow. btnRunScript_Click reads SelectedDate.Value, so a date must be
            // set when the run button is pressed.
            datePickerRunScript.SelectedDate = DateTime.Today.AddDays(1);

            gridScriptDisplay.Visibility = Visibility.Visible;
            gridScriptEdit.Visibility = Visibility.Hidden;

            this.Closed += new EventHandler(BatchSchScriptsChildWindow_Closed);
            this.Loaded += new RoutedEventHandler(BatchSchScriptsChildWindow_Loaded);
        }


        /// <summary>
        /// The handler is subscribed before the async call starts. The script list is requested
        /// only from the templates callback, so the runs exist before any script can be edited.
        /// </summary>
        void BatchSchScriptsChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            CymeVel.SVServiceReference.Service1Client getRunsProxy = ((App)Application.Current).GetSVServiceClient();
            getRunsProxy.GetServiceWorkTemplatesCompleted += new EventHandler<CymeVel.SVServiceReference.GetServiceWorkTemplatesCompletedEventArgs>(getRunsProxy_GetServiceWorkTemplatesCompleted);
            getRunsProxy.GetServiceWorkTemplatesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Replaces SelectedRuns with a new collection, keeping only templates whose ToDate falls
        /// today or later. For example, a template ending yesterday is dropped and one ending today
        /// is kept. Each entry starts unselected, with RunId taken from WorkTemplateId and
        /// VehicleGroupId taken from the template's vehicle.
        /// </summary>
        void getRunsProxy_GetServiceWorkTemplatesCompleted(object sender, CymeVel.SVServiceReference.GetServiceWorkTemplatesCompletedEventArgs e)
        {
            tfHolder.SelectedRuns = new ObservableCollection<RunSelect>();
            foreach (ServiceWorkTemplate swt in e.Result.Where(x => x.ToDate.Date >= DateTime.Today.Date).ToList())
            {
                tfHolder.SelectedRuns.Add(new RunSelect()
                {
                    Selected = false,
                    Run = new SchRun() 
                    {
                        RunName = swt.Name,
                        RunId = swt.WorkTemplateId,
                        VehicleGroupId = swt.Vehicle.VehicleGroupId
                    }
                });
            }

            BindScriptDatagrid();
        }

        /// <summary>
        /// Shared refresh of the script list. It runs after the templates load, after a save, when
        /// the edit panel closes and after a delete. The wait cursor stays until the completion
        /// handler restores it.
        /// </summary>
        void BindScriptDatagrid()
        {
            CymeVel.ReportService.ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetBatchSchScriptsCompleted += new EventHandler<CymeVel.ReportService.GetBatchSchScriptsCompletedEventArgs>(getBatchSchScriptProxy_GetBatchSchScriptsCompleted);
            proxy.GetBatchSchScriptsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        void getBatchSchScriptProxy_GetBatchSchScriptsCompleted(object sender, CymeVel.ReportService.GetBatchSchScriptsCompletedEventArgs e)
        {
            // Assigning ItemsSource again clears the selection, which disables the run controls
            // through the SelectionChanged handler.
            dataGridSchScripts.ItemsSource = e.Result;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        void BatchSchScriptsChildWindow_Closed(object sender, EventArgs e)
        {

        }

        #region listbox variables

        /// <summary>
        /// Index of the edit-grid row under the pointer at the last left-button press, or -1 when
        /// no row was hit. datagrid_drop uses it as the drag source.
        /// </summary>
        int rowIndex = -1;

        #endregion

        /// <summary>
        /// The mode is read from the display grid's visibility. That grid is hidden only when the
        /// edit-in storyboard completes and shown again as soon as the edit-out storyboard starts.
        /// In list mode OK closes the dialog; in edit mode it validates the script and sends it for
        /// insert or update with the user's email.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (gridScriptDisplay.Visibility == Visibility.Visible)
            {
                this.DialogResult = true;
                return;
            }

            BatchScheduleScript editScript = (BatchScheduleScript)this.DataContext;

            if (string.IsNullOrEmpty(editScript.Name))
            {
                MessageBox.Show("Name is required.");
                return;
            }

            if (editScript.ScriptDetailList.Count == 0)
            {
                MessageBox.Show("At least one script step is required.");
                return;
            }

            CymeVel.ReportService.ReportingServiceClient saveScriptProxy = ((App)Application.Current).GetReportServiceClient();
            saveScriptProxy.InsertUpdateBatchScheduleScriptCompleted += new EventHandler<CymeVel.ReportService.InsertUpdateBatchScheduleScriptCompletedEventArgs>(saveScriptProxy_InsertUpdateBatchScheduleScriptCompleted);
            saveScriptProxy.InsertUpdateBatchScheduleScriptAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, editScript, ((App)Application.Current).User.Email);
        }

        /// <summary>
        /// Returns to list mode after a successful save reply. A failed reply is reported and the
        /// edit view stays open.
        /// </summary>
        void saveScriptProxy_InsertUpdateBatchScheduleScriptCompleted(object sender, CymeVel.ReportService.InsertUpdateBatchScheduleScriptCompletedEventArgs e)
        {
            if (e.Error != null || !e.Result)
            {
                MessageBox.Show("Save failed: " + (e.Error != null ? e.Error.Message : e.errorMessage));
                return;
            }
            // The display grid is made visible at zero opacity before the storyboard begins. The
            // edit grid is hidden only in the Completed handler.
            BindScriptDatagrid();
            gridScriptDisplay.Opacity = 0;
            gridScriptDisplay.Visibility = Visibility.Visible;
            StoryboardEditScriptOut.Completed += new EventHandler(StoryboardEditScriptOut_Completed);
            StoryboardEditScriptOut.Begin();
        }

        /// <summary>
        /// In edit mode nothing is sent to the service. The list is reloaded when the storyboard
        /// completes, which replaces any script objects the edit panel changed in place.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (gridScriptDisplay.Visibility == Visibility.Visible)
            {
                this.DialogResult = false;
                return;
            }

            gridScriptDisplay.Opacity = 0;
            gridScriptDisplay.Visibility = Visibility.Visible;
            StoryboardEditScriptOut.Completed += new EventHandler(StoryboardEditScriptOut_Completed);
            StoryboardEditScriptOut.Begin();
        }

        /// <summary>
        /// Removing a newly built delegate works because delegates with the same target and method
        /// compare equal. Without the removal, the next play would run this handler once for every
        /// earlier attach.
        /// </summary>
        void StoryboardEditScriptOut_Completed(object sender, EventArgs e)
        {
            StoryboardEditScriptOut.Completed -= new EventHandler(StoryboardEditScriptOut_Completed);
            gridScriptEdit.Visibility = Visibility.Hidden;
            BindScriptDatagrid();
        }

        /// <summary>
        /// New steps get empty filter lists, an empty row id and the "Batch" violation set. The
        /// sequence goes to the end: with 3 steps the new one gets 4, and with a null list it gets
        /// 1. This relies on sequences running 1..n, which deletion restores.
        /// </summary>
        private void btnBatchScriptStepAddNew_Click(object sender, RoutedEventArgs e)
        {
            var bss = new BatchScheduleScriptDetail()
            {
                AttemptLoadBallance = false,
                BatchScheduleScriptDetailRowId = Guid.Empty,

                FundingSourceFilter = new List<NameIdPair>(),
                OtherFilter = new List<string>(),
                SpaceTypeFilter = new List<string>(),
                ZipCodeFilter = new List<string>(),
                RunFilter = new List<NameIdPair>(),
                ViolationSet = "Batch",
                ZipCodeConstraint = string.Empty
            };

            BatchScheduleScript currentscript = (BatchScheduleScript)this.DataContext;
            bss.Sequence = currentscript.ScriptDetailList != null ? currentscript.ScriptDetailList.Count + 1 : 1;

            var win = new BatchSchScriptStepChildWindow1();
            // The step's trip filter offers the template runs loaded into this holder.
            win._ucTripFilter.tfHolder = tfHolder;
            win.DataContext = bss;
            // ShowDialog blocks, and the Closed handler decides whether the step is added.
            win.Closed += new EventHandler(wnd_Closed);
            win.ShowDialog();
        }

        /// <summary>
        /// Adds the step when the step window closes with a positive result.
        /// </summary>
        void wnd_Closed(object sender, EventArgs e)
        {
            // A result of false and a null result from closing the window without setting one are
            // both treated as cancel.
            if (((Window)sender).DialogResult != true) return;
            BatchScheduleScriptDetail bss = (BatchScheduleScriptDetail)((BatchSchScriptStepChildWindow1)sender).DataContext;

            ((BatchScheduleScript)this.DataContext).ScriptDetailList.Add(bss);
            RefreshScritDetailEditDataGrid();
        }

        /// <summary>
        /// A new script starts tomorrow and has an open end, stored as DateTime.MaxValue.Date,
        /// which the checkbox handlers treat as indefinite.
        /// </summary>
        private void btnAddNewScript_Click(object sender, RoutedEventArgs e)
        {
            var bss = new BatchScheduleScript()
            {
                BatchScheduleScriptRowId = Guid.Empty,
                Description = string.Empty,
                IsSuspended = false,
                LastDateEnd = null,
                LastDateStart = null,
                Name = string.Empty,
                RunDateStart = DateTime.Today.AddDays(1),
                RunDateEnd = DateTime.MaxValue.Date,
                RunTime = new DateTime(1900, 01, 01, 00, 00, 00),

                ScriptDetailList = new List<BatchScheduleScriptDetail>()
            };

            // The DataContext must be set first, because setting IsChecked below can raise
            // Checked, and that handler casts the DataContext.
            this.DataContext = bss;

            checkBoxIndef.IsChecked = true;
            datePickerEndDate.IsEnabled = false;

            StoryboardEditScriptIn.Completed += new EventHandler(StoryboardEditScriptIn_Completed);
            gridScriptEdit.Opacity = 0;
            gridScriptEdit.Visibility = Visibility.Visible;

            StoryboardEditScriptIn.Begin();
        }

        void StoryboardEditScriptIn_Completed(object sender, EventArgs e)
        {
            StoryboardEditScriptIn.Completed -= new EventHandler(StoryboardEditScriptIn_Completed);
            gridScriptDisplay.Visibility = Visibility.Hidden;
            RefreshScritDetailEditDataGrid();
        }

        /// <summary>
        /// Checked means an indefinite end: RunDateEnd becomes DateTime.MaxValue.Date and the end
        /// picker is disabled.
        /// </summary>
        private void checkBoxIndef_Checked(object sender, RoutedEventArgs e)
        {
            BatchScheduleScript bss = (BatchScheduleScript)this.DataContext;
            bss.RunDateEnd = DateTime.MaxValue.Date;
            datePickerEndDate.IsEnabled = false;
        }

        /// <summary>
        /// Unchecking gives a concrete end of today plus 30 days and enables the picker so the user
        /// can change it.
        /// </summary>
        private void checkBoxIndef_Unchecked(object sender, RoutedEventArgs e)
        {
            BatchScheduleScript bss = (BatchScheduleScript)this.DataContext;
            bss.RunDateEnd = DateTime.Today.AddDays(30);
            datePickerEndDate.IsEnabled = true;
        }

        /// <summary>
        /// The original step opened for editing. The step window works on a copy, so a cancelled
        /// edit leaves this object untouched.
        /// </summary>
        BatchScheduleScriptDetail editedScriptStep;

        /// <summary>
        /// Scalar fields are copied, and each filter list is rebuilt with new NameIdPair objects or
        /// copied strings. Changes made in the step window therefore cannot reach the original
        /// lists before the user confirms.
        /// </summary>
        private void btnEditScriptStep_Click(object sender, RoutedEventArgs e)
        {
            var scriptStep = (BatchScheduleScriptDetail)((Button)sender).DataContext;
            editedScriptStep = scriptStep;

            var bss = new BatchScheduleScriptDetail()
            {
                AttemptLoadBallance = scriptStep.AttemptLoadBallance,
                BatchScheduleScriptDetailRowId = scriptStep.BatchScheduleScriptDetailRowId,
                CalendarTemplateId = scriptStep.CalendarTemplateId,
                CustomerTemplateId = scriptStep.CustomerTemplateId,
                FromTimeFilter = scriptStep.FromTimeFilter,

                FundingSourceFilter = new List<NameIdPair>(),
                OtherFilter = new List<string>(),
                RunFilter = new List<NameIdPair>(),
                Sequence = scriptStep.Sequence,
                SpaceTypeFilter = new List<string>(),
                ToTimeFilter = scriptStep.ToTimeFilter,
                ViolationSet = scriptStep.ViolationSet,
                ZipCodeFilter = new List<string>()
            };

            foreach (NameIdPair nip in scriptStep.FundingSourceFilter)
            {
                bss.FundingSourceFilter.Add(new NameIdPair()
                {
                    Id = nip.Id,
                    Name = nip.Name
                });
            }

            foreach (string other in scriptStep.OtherFilter)
            {
                bss.OtherFilter.Add(other);
            }

            foreach (NameIdPair nip in scriptStep.RunFilter)
            {
                bss.RunFilter.Add(new NameIdPair()
                {
                    Id = nip.Id,
                    Name = nip.Name
                });
            }

            foreach (string spaceType in scriptStep.SpaceTypeFilter)
            {
                bss.SpaceTypeFilter.Add(spaceType);
            }

            foreach (string zipCode in scriptStep.ZipCodeFilter)
            {
                bss.ZipCodeFilter.Add(zipCode);
            }

            bss.ZipCodeConstraint = scriptStep.ZipCodeConstraint;

            var win = new BatchSchScriptStepChildWindow1();
            win._ucTripFilter.tfHolder = tfHolder;
            win.DataContext = bss;
            win.Closed += new EventHandler(wndEditScriptStep_Closed);
            win.ShowDialog();
        }

        /// <summary>
        /// Writes the edited copy back onto the step that was opened for editing, only when the
        /// step window closes with a positive result.
        /// </summary>
        void wndEditScriptStep_Closed(object sender, EventArgs e)
        {
            // Values are written onto the original step object. Sequence is not copied back, so
            // the step keeps its position.
            if (((Window)sender).DialogResult != true) return;
            BatchScheduleScriptDetail scriptStep = (BatchScheduleScriptDetail)((Window)sender).DataContext;
            BatchScheduleScriptDetail bss = editedScriptStep;

            bss.AttemptLoadBallance = scriptStep.AttemptLoadBallance;
            bss.BatchScheduleScriptDetailRowId = scriptStep.BatchScheduleScriptDetailRowId;
            bss.CalendarTemplateId = scriptStep.CalendarTemplateId;
            bss.CustomerTemplateId = scriptStep.CustomerTemplateId;
            bss.FromTimeFilter = scriptStep.FromTimeFilter;
            bss.ToTimeFilter = scriptStep.ToTimeFilter;
            bss.ViolationSet = scriptStep.ViolationSet;
            bss.ZipCodeConstraint = scriptStep.ZipCodeConstraint;

            // Each list is cleared and refilled in place, so the original list objects stay the
            // ones the script holds.
            bss.FundingSourceFilter.Clear();
            foreach (NameIdPair nip in scriptStep.FundingSourceFilter)
            {
                bss.FundingSourceFilter.Add(new NameIdPair()
                {
                    Id = nip.Id,
                    Name = nip.Name
                });
            }

            bss.OtherFilter.Clear();
            foreach (string other in scriptStep.OtherFilter)
            {
                bss.OtherFilter.Add(other);
            }

            bss.RunFilter.Clear();
            foreach (NameIdPair nip in scriptStep.RunFilter)
            {
                bss.RunFilter.Add(new NameIdPair()
                {
                    Id = nip.Id,
                    Name = nip.Name
                });
            }

            bss.SpaceTypeFilter.Clear();
            foreach (string spaceType in scriptStep.SpaceTypeFilter)
            {
                bss.SpaceTypeFilter.Add(spaceType);
            }

            bss.ZipCodeFilter.Clear();
            foreach (string zipCode in scriptStep.ZipCodeFilter)
            {
                bss.ZipCodeFilter.Add(zipCode);
            }

            RefreshScritDetailEditDataGrid();
        }

        /// <summary>
        /// The grid gets a new List sorted by Sequence, not the script's list itself. Changes to
        /// ScriptDetailList appear only after this runs, and dataGridEditScriptDetail_RowsMoved
        /// relies on ItemsSource being a List of details.
        /// </summary>
        void RefreshScritDetailEditDataGrid()
        {
            var bss = (BatchScheduleScript)this.DataContext;

            if (bss != null)
            {
                // Clearing first makes the grid rebind even if the sequences changed but the items
                // did not.
                dataGridEditScriptDetail.ItemsSource = null;
                if (bss.ScriptDetailList != null)
                {
                    dataGridEditScriptDetail.ItemsSource = bss.ScriptDetailList.OrderBy(x => x.Sequence).ToList();
                }
            }
        }

        private void btnDeleteScriptStep_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Delete step?", "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel) return;

            var scriptStep = (BatchScheduleScriptDetail)((Button)sender).DataContext;

            var bss = (BatchScheduleScript)this.DataContext;

            // Removal matches the clicked step instance and stops at the first match. The
            // remaining sequences are then renumbered 1..n.
            for (int i = 0; i < bss.ScriptDetailList.Count; i++)
            {
                if (ReferenceEquals(scriptStep, bss.ScriptDetailList[i]))
                {
                    bss.ScriptDetailList.RemoveAt(i);
                    break;
                }
            }

            // Example: sequences 1, 2, 3, 4 with step 2 deleted leave 1, 3, 4, which are
            // renumbered to 1, 2, 3, keeping Sequence contiguous for the add and move logic.
            int sequence = 1;
            foreach (BatchScheduleScriptDetail step in bss.ScriptDetailList.OrderBy(x => x.Sequence).ToList())
            {
                step.Sequence = sequence++;
            }

            // The list-mode steps grid is pointed at the same list object, and the edit grid then
            // gets a fresh sorted copy.
            dataGridSchScriptSteps.ItemsSource = bss.ScriptDetailList;

            RefreshScritDetailEditDataGrid();
        }

        private void btnDeleteScript_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the script in its row. The id is sent as a string along
            // with the user's email.
            var script = (BatchScheduleScript)((Button)sender).DataContext;

            if (script != null)
            {
                if (MessageBox.Show("Are you SURE you want to delete the script: " + script.Name + "?", "Delete Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel) { return; }
                CymeVel.ReportService.ReportingServiceClient delScriptProxy = ((App)Application.Current).GetReportServiceClient();
                this.Cursor = System.Windows.Input.Cursors.Wait;
                delScriptProxy.DeleteBatchScheduleScriptCompleted += new EventHandler<CymeVel.ReportService.DeleteBatchScheduleScriptCompletedEventArgs>(delScriptProxy_DeleteBatchScheduleScriptCompleted);
                delScriptProxy.DeleteBatchScheduleScriptAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, script.BatchScheduleScriptRowId.ToString(), ((App)Application.Current).User.Email);
            }
        }

        /// <summary>
        /// The result is not read. The cursor is restored and the list reloaded from the service.
        /// </summary>
        void delScriptProxy_DeleteBatchScheduleScriptCompleted(object sender, CymeVel.ReportService.DeleteBatchScheduleScriptCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            BindScriptDatagrid();
        }

        private void btnEditScript_Click(object sender, RoutedEventArgs e)
        {
            // The DataContext is the grid's script object itself, not a copy, so edits in the
            // panel change that object directly.
            var script = (BatchScheduleScript)((Button)sender).DataContext;
            this.DataContext = script;

            // Setting IsChecked raises Checked or Unchecked. Unchecked overwrites RunDateEnd with
            // today plus 30 days when the previous state was checked, so the value is restored.
            DateTime runDateEnd = script.RunDateEnd;
            checkBoxIndef.IsChecked = script.RunDateEnd.Date == DateTime.MaxValue.Date;
            script.RunDateEnd = runDateEnd;
            // The end picker is enabled only when the script has a concrete end date.
            datePickerEndDate.IsEnabled = script.RunDateEnd.Date != DateTime.MaxValue.Date;

            StoryboardEditScriptIn.Completed += new EventHandler(StoryboardEditScriptIn_Completed);
            gridScriptEdit.Opacity = 0;
            gridScriptEdit.Visibility = Visibility.Visible;
            StoryboardEditScriptIn.Begin();
        }

        /// <summary>
        /// SelectedItem is null when the selection clears, for example after the list is reloaded.
        /// The run controls are then disabled and the steps grid emptied.
        /// </summary>
        private void dataGridSchScripts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var script = (BatchScheduleScript)((DataGrid)sender).SelectedItem;
            if (script != null)
            {
                datePickerRunScript.IsEnabled = true;
                btnRunScript.IsEnabled = true;
                dataGridSchScriptSteps.ItemsSource = script.ScriptDetailList;
            }
            else
            {
                datePickerRunScript.IsEnabled = false;
                btnRunScript.IsEnabled = false;
                dataGridSchScriptSteps.ItemsSource = null;
            }
        }

        /// <summary>
        /// The indices point into the sorted copy, whose items are the script's own step objects,
        /// so the sequence changes reach the script. The moved step takes the target's sequence and
        /// the steps in between shift by one. Moving up from index 3 to 1 with sequences 1..4 gives
        /// the moved step 2, while indexes 1 and 2 become 3 and 4. Moving down from 0 to 2 gives it
        /// 3, while indexes 2 and 1 become 2 and 1.
        /// </summary>
        private void dataGridEditScriptDetail_RowsMoved(int StartIndex, int DestinationIndex)
        {
            var script = (BatchScheduleScript)this.DataContext;

            List<BatchScheduleScriptDetail> bssdList = (List<BatchScheduleScriptDetail>)dataGridEditScriptDetail.ItemsSource;

            BatchScheduleScriptDetail movedDetail = bssdList[StartIndex];

            // A destination past the end is clamped to the last row.
            int rowTo = DestinationIndex < bssdList.Count ? DestinationIndex : bssdList.Count - 1;

            BatchScheduleScriptDetail targetDetail = bssdList[rowTo];

            movedDetail.Sequence = targetDetail.Sequence;

            if (StartIndex > rowTo)
            {
                for (int i = rowTo; i < StartIndex; i++)
                {
                    bssdList[i].Sequence = bssdList[i].Sequence + 1;
                }
            }

            else
            {
                for (int i = rowTo; i > StartIndex; i--)
                {
                    bssdList[i].Sequence = bssdList[i].Sequence - 1;
                }
            }

            RefreshScritDetailEditDataGrid();
        }

        /// <summary>
        /// Runs inside the blocking DoDragDrop started on mouse down, so rowIndex already holds the
        /// source row. Drops outside a row, onto the source row itself or onto the last row are
        /// ignored.
        /// </summary>
        private void datagrid_drop(object sender, DragEventArgs e)
        {
            if (this.rowIndex < 0)
            {
                return;
            }
            int index = this.GetCurrentRowIndex(new GetPosition(e.GetPosition));
            if (index < 0)
            {
                return;
            }
            if (index == this.rowIndex)
            {
                return;
            }

            if (index == dataGridEditScriptDetail.Items.Count - 1)
            {
                MessageBox.Show("This row-index cannot be drop");
                return;
            }
            dataGridEditScriptDetail_RowsMoved(rowIndex, index);
        }

        /// <summary>
        /// Every left press on a row records it, selects it and starts a Move drag. DoDragDrop
        /// blocks until the drop or cancel. Afterwards the same object is reselected, because the
        /// move rebuilt ItemsSource.
        /// </summary>
        private void dataGridEditScriptDetail_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.rowIndex = GetCurrentRowIndex(new GetPosition(e.GetPosition));
            if (this.rowIndex < 0)
            {
                return;
            }
            dataGridEditScriptDetail.SelectedIndex = this.rowIndex;
            BatchScheduleScriptDetail selectedIndex = dataGridEditScriptDetail.Items[this.rowIndex] as BatchScheduleScriptDetail;
            if (selectedIndex == null)
            {
                return;
            }
            DragDropEffects allowedEffects = DragDropEffects.Move;
            if (DragDrop.DoDragDrop(dataGridEditScriptDetail, selectedIndex, allowedEffects) != DragDropEffects.None)
            {
                dataGridEditScriptDetail.SelectedItem = selectedIndex;
            }
        }

        /// <summary>
        /// Compares the pointer position, taken relative to the row, with the row's bounds in its
        /// own coordinates. A row that was not generated counts as no hit.
        /// </summary>
        private bool GetMouseTargetRow(System.Windows.Media.Visual theTarget, GetPosition position)
        {
            if (theTarget == null)
            {
                return false;
            }
            System.Windows.Rect rect = System.Windows.Media.VisualTreeHelper.GetDescendantBounds(theTarget);
            System.Windows.Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        /// <summary>
        /// Returns null until the generator has produced the row containers.
        /// </summary>
        private DataGridRow GetRowItem(int index)
        {
            if (dataGridEditScriptDetail.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return dataGridEditScriptDetail.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Scans the rows in order and returns the first one under the pointer, or -1 when none
        /// contains it.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos)
        {
            int index = -1;
            for (int i = 0; i < dataGridEditScriptDetail.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (this.GetMouseTargetRow(itm, pos))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        private void btnRunScript_Click(object sender, RoutedEventArgs e)
        {
            var script = (BatchScheduleScript)dataGridSchScripts.SelectedItem;

            if (script != null)
            {
                CymeVel.BrokerageService.BrokerageServiceClient runScriptProxy = ((App)Application.Current).GetBrokerageServiceProxy();
                runScriptProxy.EnqueueRunBatchScriptForDateCompleted += new EventHandler<CymeVel.BrokerageService.EnqueueRunBatchScriptForDateCompletedEventArgs>(runScriptProxy_EnqueueRunBatchScriptForDateCompleted);
                // The date is formatted as a short date string in the current culture. The last
                // argument is the message that the completion handler shows.
                string runDate = datePickerRunScript.SelectedDate.Value.ToShortDateString();
                runScriptProxy.EnqueueRunBatchScriptForDateAsync(((App)Application.Current).User.SVClientId, script.BatchScheduleScriptRowId, runDate, "Enqueued script: " + script.Name + " for date:" + runDate);
            }
        }

        /// <summary>
        /// Reports the script and date captured when the run was enqueued, or the error if the
        /// call failed.
        /// </summary>
        void runScriptProxy_EnqueueRunBatchScriptForDateCompleted(object sender, CymeVel.BrokerageService.EnqueueRunBatchScriptForDateCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Enqueue failed: " + e.Error.Message);
                return;
            }
            MessageBox.Show((string)e.UserState);
        }

        /// <summary>
        /// Paired with Window_Closed: the windows are tinted while this dialog is open and untinted
        /// when it closes.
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
