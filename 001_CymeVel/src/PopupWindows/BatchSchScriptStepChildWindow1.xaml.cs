/*
 * Lets the user edit a BatchScheduleScriptDetail that is supplied as the DataContext, and writes
 * the result back into that same object. On load, two template-schedule requests run one after the
 * other, and the wait cursor stays on until the second one returns. The trip filter control is
 * initialized once, and the step's saved filters are then marked as selections on the control's
 * holder. OK rebuilds the step's filter lists, zip constraint and violation set from the current
 * selections. Picking a template in either combo box sets one of two template ids and collapses
 * the detail panels.
 */
namespace CymeVel.PopupWindows
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using CymeVel.Model;
    using SVModel;
    using static CymeVel.Tools.UtilTool;
    using CymeVel.Tools;
    using CymeVel.SVServiceReference;

    public partial class BatchSchScriptStepChildWindow1
    {
        /// <summary>
        /// Wires the window's and the filter control's Loaded events, so that template loading and
        /// filter setup wait until those elements are loaded.
        /// </summary>
        public BatchSchScriptStepChildWindow1()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            stackPanelProviderSelect.Visibility = System.Windows.Visibility.Collapsed;
            this.Closed += new System.EventHandler(this.BatchSchScriptStepChildWindow1_Closed);
            this.Loaded += new System.Windows.RoutedEventHandler(this.BatchSchScriptStepChildWindow1_Loaded);
			_ucTripFilter.Loaded += new System.Windows.RoutedEventHandler(this._ucTripFilter_Loaded);
        }

        /// <summary>
        /// Starts the load chain: only this first request is sent here, and its completion handler
        /// sends the second one.
        /// </summary>
        private void BatchSchScriptStepChildWindow1_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var getTemplateSchProxy = App.Current.GetSVServiceClient();
            getTemplateSchProxy.GetTemplateSchedulesCompleted += new System.EventHandler<GetTemplateSchedulesCompletedEventArgs>(this.getTemplateSchProxy_GetTemplateSchedulesCompleted);
            getTemplateSchProxy.GetTemplateSchedulesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// The first list's panel is shown only when the call succeeded and returned at least one
        /// item; an empty list is still bound, but its panel is collapsed. The second request
        /// starts whatever the outcome here.
        /// </summary>
        private void getTemplateSchProxy_GetTemplateSchedulesCompleted(object sender, GetTemplateSchedulesCompletedEventArgs e)
        {
            stackPanelTemplate.Visibility = (e.Error == null && !e.Cancelled && e.Result != null && e.Result.Count > 0 ? Visibility.Visible : Visibility.Collapsed);
            // On an error or a cancel the combo box is bound to null, so nothing stale stays
            // selectable.
            cboTempateSchedule.ItemsSource = (e.Error == null && !e.Cancelled ? e.Result : null);

            var svClient = App.Current.GetSVServiceClient();
            svClient.GetTemplateSchedulesNewCompleted += new EventHandler<GetTemplateSchedulesNewCompletedEventArgs>(getTemplateSchProxyNew_GetTemplateSchedulesNewCompleted);
            svClient.GetTemplateSchedulesNewAsync(App.Current.WCFToken, App.Current.User.SVClientId);
        }

        /// <summary>
        /// Last step of the load chain: it fills the second template list and the vehicle groups,
        /// then restores the arrow cursor that was set in the window's Loaded handler.
        /// </summary>
        private void getTemplateSchProxyNew_GetTemplateSchedulesNewCompleted(object sender, GetTemplateSchedulesNewCompletedEventArgs e)
        {
            stackPanelTemplateNew.Visibility = (e.Error == null && !e.Cancelled && e.Result != null && e.Result.Count > 0 ? Visibility.Visible : Visibility.Collapsed);
            cboTempateScheduleNew.ItemsSource = (e.Error == null && !e.Cancelled ? e.Result : null);

            cboVehicGroup.ItemsSource = App.Current.VehicleGroupsForDropDown;

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Loaded can fire again when the control is reloaded. The first time, the control is
        /// initialized for the batch-script-step area and MatchFilter waits for OnInitComplete; on
        /// later loads the control is already initialized, so MatchFilter runs at once.
        /// </summary>
        private void _ucTripFilter_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!_ucTripFilter.Initalized)
            {
                // Initialize
                _ucTripFilter.Initalize(TripFilter.TripFilterArea.BatchScriptStep);
                _ucTripFilter.OnFilterChange += new User_Controls.TripFilterControl.FilterChange(_ucTripFilter_OnFilterChange);
                _ucTripFilter.OnInitComplete += new User_Controls.TripFilterControl.InitComplete(_ucTripFilter_OnInitComplete);
            }
            else
            {
                MatchFilter();
            }
        }

        /// <summary>
        /// Copies the step's stored filters onto the control's selection items, only ever setting
        /// Selected to true and never clearing a selection. It also binds the run grid to
        /// SelectedRuns; the run-selection handlers below cast that ItemsSource to
        /// ObservableCollection&lt;RunSelect&gt;.
        /// </summary>
        private void MatchFilter()
        {
            TripFilterHolder tfHolder = _ucTripFilter.tfHolder;
            datagridRunSelect.ItemsSource = tfHolder.SelectedRuns;

            var scriptStep = (BatchScheduleScriptDetail)this.DataContext;

            // The recognized strings are the ZipCodeFilterType names that OK stores through
            // ToString, so they round-trip. An empty or unknown value leaves CurZipCodeFilter
            // unchanged.
            if (!string.IsNullOrEmpty(scriptStep.ZipCodeConstraint))
            {
                switch (scriptStep.ZipCodeConstraint)
                {
                    case "Pickup":
                        CurZipCodeFilter = ZipCodeFilterType.Pickup;
                        break;
                    case "Dropoff":
                        CurZipCodeFilter = ZipCodeFilterType.Dropoff;
                        break;
                    case "Either":
                        CurZipCodeFilter = ZipCodeFilterType.Either;
                        break;
                    case "Both":
                        CurZipCodeFilter = ZipCodeFilterType.Both;
                        break;
                }
            }

            foreach (var item in scriptStep.SpaceTypeFilter)
            {
                // Space types and other filters match by value, while funding sources and runs
                // match by Id. Only the first match is selected, and a stored value with no
                // matching item is skipped.
                var space = tfHolder.SelectedSpaceTypes.Where(x => x.SpaceType.SpaceType == item).FirstOrDefault();
                if (space != null)
                    space.Selected = true;
            }

            foreach (var fs in scriptStep.FundingSourceFilter)
            {
                var fundingSource = tfHolder.SelectedFundingSources.Where(x => x.FundingSource.FundingSourceId == fs.Id).FirstOrDefault();
                if (fundingSource != null)
                    fundingSource.Selected = true;
            }

            foreach (var fs in scriptStep.RunFilter)
            {
                var runs = tfHolder.SelectedRuns.Where(x => x.Run.RunId == fs.Id).FirstOrDefault();
                if (runs != null)
                    runs.Selected = true;
            }

            foreach (var item in scriptStep.OtherFilter)
            {
                var other = tfHolder.SelectedTripOther.Where(x => x.TripOther.Value == item).FirstOrDefault();
                if (other != null)
                    other.Selected = true;
            }

            // Zip codes are matched against the control's ZipCodes list rather than against the
            // holder.
            foreach (var item in scriptStep.ZipCodeFilter)
            {
                ZipInfo zip = _ucTripFilter.ZipCodes.Where(x => x.ZipCode == item).FirstOrDefault();
                if (zip != null)
                    zip.Selected = true;
            }
        }

        /// <summary>
        /// Runs once the filter control has loaded its lists, so that the stored values have items
        /// to match.
        /// </summary>
        void _ucTripFilter_OnInitComplete(object sender)
        {
            MatchFilter();
        }

        void _ucTripFilter_OnFilterChange(object sender)
        {
        }

        private void BatchSchScriptStepChildWindow1_Closed(object sender, System.EventArgs e)
        {
			
        }

        /// <summary>
        /// Each filter list is replaced with a new list, so items that were deselected drop out.
        /// The template ids are not set here; the combo handlers write them as soon as a selection
        /// changes.
        /// </summary>
        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            TripFilterHolder tfHolder = _ucTripFilter.tfHolder;
            BatchScheduleScriptDetail scriptStep = (BatchScheduleScriptDetail)this.DataContext;

            // Space Type
            scriptStep.SpaceTypeFilter = new List<string>();
            List<SpaceTypeSelect> spaceTypesSelected = tfHolder.SelectedSpaceTypes.Where(x => x.Selected == true).ToList();
            foreach (SpaceTypeSelect item in spaceTypesSelected)
            {
                scriptStep.SpaceTypeFilter.Add(item.SpaceType.SpaceType);
            }

            // Funding Source
            scriptStep.FundingSourceFilter = new List<NameIdPair>();
            List<FundingSourceSelect> fundingSourcesSelected = tfHolder.SelectedFundingSources.Where(x => x.Selected == true).ToList();
            foreach (FundingSourceSelect item in fundingSourcesSelected)
            {
                // Funding sources and runs are stored as id plus name, and MatchFilter matches
                // them back by Id.
                scriptStep.FundingSourceFilter.Add(new NameIdPair
                {
                    Id = item.FundingSource.FundingSourceId,
                    Name = item.FundingSource.Name
                });
            }

            // Other
            scriptStep.OtherFilter = new List<string>();
            List<TripOtherSelect> tripOthersSelected = tfHolder.SelectedTripOther.Where(x => x.Selected == true).ToList();
            foreach (TripOtherSelect item in tripOthersSelected)
            {
                scriptStep.OtherFilter.Add(item.TripOther.Value);
            }

            // Runs
            scriptStep.RunFilter = new List<NameIdPair>();
            List<RunSelect> runsSelected = tfHolder.SelectedRuns.Where(x => x.Selected == true).ToList();
            foreach (RunSelect item in runsSelected)
            {
                scriptStep.RunFilter.Add(new NameIdPair
                {
                    Id = item.Run.RunId,
                    Name = item.Run.RunName
                });
            }

            // ZipCodes
            scriptStep.ZipCodeFilter = new List<string>();
            List<ZipInfo> zips = _ucTripFilter.ZipCodes.Where(x => x.Selected == true).ToList();
            foreach (ZipInfo item in zips)
            {
                scriptStep.ZipCodeFilter.Add(item.ZipCode);
            }

            // The constraint is saved only when at least one zip code is selected; with none it
            // becomes an empty string, which MatchFilter skips.
            if (scriptStep.ZipCodeFilter.Count > 0)
            {
                scriptStep.ZipCodeConstraint = CurZipCodeFilter.ToString();
            }
            else
            {
                scriptStep.ZipCodeConstraint = "";
            }

            // Batch checked gives "Batch" and single checked gives "SingleInsert"; any other state
            // writes "Force".
            if (radioBatchVio.IsChecked == true)
            {
                scriptStep.ViolationSet = "Batch";
            }
            else if (radioSingleVio.IsChecked == true)
            {
                scriptStep.ViolationSet = "SingleInsert";
            }
            else
            {
                scriptStep.ViolationSet = "Force";
            }

            // Setting DialogResult closes the dialog and returns true to the caller, with the step
            // already updated.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// The first combo box drives CalendarTemplateId, and clearing its selection sets the id
        /// back to null.
        /// </summary>
        private void cboTempateSchedule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedTemplateSchedule = (TemplateSchedule)cboTempateSchedule.SelectedItem; 
            var scriptStep = (BatchScheduleScriptDetail)this.DataContext;
            scriptStep.CalendarTemplateId = (selectedTemplateSchedule != null ? selectedTemplateSchedule.TemplateScheduleId : (Guid?)null);
            SetVisibility();
        }

        /// <summary>
        /// Recomputes the panels from both template ids. For example, with CalendarTemplateId set
        /// and CustomerTemplateId null, the second picker, the violation set, the tabs and the
        /// times are collapsed, and the first picker stays visible. With both ids null, everything
        /// is visible.
        /// </summary>
        private void SetVisibility()
        {
            var scriptStep = (BatchScheduleScriptDetail)this.DataContext;

            var visibility = Visibility.Visible;

            stackPanelTemplate.Visibility = Visibility.Visible;
            stackPanelTemplateNew.Visibility = Visibility.Visible;

            if (scriptStep.CustomerTemplateId.HasValue) 
            {
                visibility = Visibility.Collapsed;
                stackPanelTemplate.Visibility = Visibility.Collapsed;
            }
            if (scriptStep.CalendarTemplateId.HasValue) 
            {
                visibility = Visibility.Collapsed;
                stackPanelTemplateNew.Visibility = Visibility.Collapsed;
            }

            stackPanelVioSet.Visibility = visibility;
            tabControlMain.Visibility = visibility;
            stackPanelTimes.Visibility = visibility;
        }

        /// <summary>
        /// The second combo box drives CustomerTemplateId, which collapses the first picker's
        /// panel.
        /// </summary>
        private void cboTempateScheduleNew_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedTemplateSchedule = (TemplateSchedule)cboTempateScheduleNew.SelectedItem;
            var scriptStep = (BatchScheduleScriptDetail)this.DataContext;
            scriptStep.CustomerTemplateId = (selectedTemplateSchedule != null ? selectedTemplateSchedule.TemplateScheduleId : (Guid?)null);
            SetVisibility();
        }

        /// <summary>
        /// Clears every run selection, then selects the runs in the chosen group. A null selection
        /// or a group with Guid.Empty selects every run, including runs with no group; otherwise
        /// only runs whose VehicleGroupId equals the chosen group's id are selected.
        /// </summary>
        private void cboVehicGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ObservableCollection<RunSelect> obsRuns = (ObservableCollection<RunSelect>)datagridRunSelect.ItemsSource;
            foreach (RunSelect item in obsRuns)
            {
                item.Selected = false;
            }

            var vehicGroup = (VehicleGroup)cboVehicGroup.SelectedItem;
            foreach (RunSelect item in obsRuns.Where(x => 
                vehicGroup == null 
                || vehicGroup.VehicleGroupId.Equals(Guid.Empty) 
                || ((!x.Run.VehicleGroupId.HasValue ) ? false : x.Run.VehicleGroupId.Value.Equals(vehicGroup.VehicleGroupId)) ).ToList<RunSelect>())
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Relies on the grid having been bound by MatchFilter.
        /// </summary>
        private void btnDeselectAllRun_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ObservableCollection<RunSelect> obsRuns = (ObservableCollection<RunSelect>)datagridRunSelect.ItemsSource;
            foreach (RunSelect item in obsRuns)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Selects every run in the grid, whatever vehicle group is chosen.
        /// </summary>
        private void btnSelectAllRun_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ObservableCollection<RunSelect> obsRuns = (ObservableCollection<RunSelect>)datagridRunSelect.ItemsSource;
            foreach (RunSelect item in obsRuns)
            {
                item.Selected = true;
            }
        }

        private void cboOther_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Setting SelectedItem to null raises SelectionChanged when an item was selected, and that
        /// handler clears CalendarTemplateId and updates the panels.
        /// </summary>
        private void btnClearCalendarTemplateSelection_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			cboTempateSchedule.SelectedItem = null;
        }

		/// <summary>
		/// Likewise clears CustomerTemplateId through the second combo box's SelectionChanged
		/// handler.
		/// </summary>
		private void btnClearCalendarTemplateNewSelection_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cboTempateScheduleNew.SelectedItem = null;
        }

        /// <summary>
        /// Paired with UntintWindows in Window_Closed.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
	}
}
