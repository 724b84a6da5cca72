using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.ReportService;
using SVModel;

namespace CymeVel.Model
{
    /// <summary>
    /// Keeps each user's column layout (order, width, shown or hidden) of a screen's data grids:
    /// loads it from the reporting service when the screen opens and saves it from
    /// DataGridLayoutWindow. A grid's layout is stored under "screen.gridName".
    /// </summary>
    public class DataGridColumnManager
    {
        public delegate void InitializeComplete(object sender);

        /// <summary>Raised once every grid has had its saved layout applied (or had none).</summary>
        public event InitializeComplete OnInitializeComplete;

        private readonly string _screenName;
        private readonly List<DataGrid> _grids;
        private int _pending;

        public DataGridColumnManager(string screenName, List<DataGrid> grids)
        {
            _screenName = screenName;
            _grids = grids ?? new List<DataGrid>();
        }

        private string GridKey(DataGrid grid)
        {
            return _screenName + "." + grid.Name;
        }

        private static App CurrentApp
        {
            get { return (App)Application.Current; }
        }

        /// <summary>Asks the service for the saved layout of each grid and applies it when it comes.</summary>
        public void InitalizeGrids()
        {
            _pending = _grids.Count;
            if (_pending == 0)
            {
                FireInitializeComplete();
                return;
            }
            foreach (DataGrid grid in _grids)
            {
                ReportingServiceClient client = CurrentApp.GetReportServiceClient();
                client.GetColDefsCompleted += client_GetColDefsCompleted;
                client.GetColDefsAsync(CurrentApp.User.SVClientId, CurrentApp.User.EmployeeId, GridKey(grid), grid);
            }
        }

        private void client_GetColDefsCompleted(object sender, GetColDefsCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null && e.Result != null && e.Result.Count > 0)
                {
                    UpdateDataGrid((DataGrid)e.UserState, e.Result.ToList());
                }
            }
            finally
            {
                if (--_pending == 0)
                {
                    FireInitializeComplete();
                }
            }
        }

        private void FireInitializeComplete()
        {
            if (OnInitializeComplete != null)
            {
                OnInitializeComplete(this);
            }
        }

        /// <summary>The grid's columns as they are now, in display order.</summary>
        public List<DatagridColDef> GetColumnDefinitionList(DataGrid grid)
        {
            return grid.Columns
                .OrderBy(c => c.DisplayIndex)
                .Select(c => new DatagridColDef
                {
                    Header = c.Header == null ? string.Empty : c.Header.ToString(),
                    DisplayIndex = c.DisplayIndex,
                    Width = c.ActualWidth,
                    IsVisible = c.Visibility == Visibility.Visible
                })
                .ToList();
        }

        /// <summary>Applies a layout to the grid's columns, matching them by header; unknown headers are skipped.</summary>
        public void UpdateDataGrid(DataGrid grid, List<DatagridColDef> colDefs)
        {
            int count = grid.Columns.Count;
            foreach (DatagridColDef def in colDefs.OrderBy(d => d.DisplayIndex))
            {
                DataGridColumn column = grid.Columns.FirstOrDefault(c => c.Header != null && c.Header.ToString() == def.Header);
                if (column == null)
                {
                    continue;
                }
                column.Visibility = def.IsVisible ? Visibility.Visible : Visibility.Collapsed;
                if (def.Width > 0)
                {
                    column.Width = new DataGridLength(def.Width);
                }
                if (def.DisplayIndex >= 0 && def.DisplayIndex < count)
                {
                    column.DisplayIndex = def.DisplayIndex;
                }
            }
        }

        /// <summary>Saves the layout of the grid for the signed-in user.</summary>
        public void SaveColDef(DataGrid grid, List<DatagridColDef> colDefs)
        {
            ReportingServiceClient client = CurrentApp.GetReportServiceClient();
            client.SaveColDefsAsync(CurrentApp.User.SVClientId, CurrentApp.User.EmployeeId, GridKey(grid), new ObservableCollection<DatagridColDef>(colDefs));
        }
    }
}
