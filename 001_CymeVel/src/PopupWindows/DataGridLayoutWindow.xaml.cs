/*
 * Lets the user edit the column layout of one DataGrid. The constructor stores the grid in
 * DataContext, builds a DataGridColumnManager for the screen name over a one-grid list, and binds
 * that grid's column definitions to dgColumns. OK applies the edited definitions to the grid,
 * saves them, and closes with a true result; Cancel closes without applying anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CymeVel.SVServiceReference;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using SVModel;
using CymeVel.Model;


namespace CymeVel.PopupWindows
{
    public partial class DataGridLayoutWindow : Window
    {
		DataGridColumnManager _dgManager;
		public DataGridLayoutWindow(DataGrid forGrid, string screenName)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.DataContext = forGrid;

			//DataGridColumnManager
			var listOfGrids = new List<DataGrid>();
			listOfGrids.Add(forGrid);
			_dgManager = new DataGridColumnManager(screenName, listOfGrids);
			var colDefList = _dgManager.GetColumnDefinitionList(forGrid);
			this.dgColumns.ItemsSource = colDefList;
			this.Closed += new EventHandler(DataGridLayoutWindow_Closed);
        }

		void DataGridLayoutWindow_Closed(object sender, EventArgs e)
		{
		}

		


		private void OKButton_Click(object sender, RoutedEventArgs e)
        {			
			// Both calls cast ItemsSource back to List<DatagridColDef>, which requires
			// GetColumnDefinitionList to have returned that type. The grid is updated first and
			// the definitions are saved after.
			_dgManager.UpdateDataGrid(
				(DataGrid)this.DataContext,
				(List<DatagridColDef>)this.dgColumns.ItemsSource);
			_dgManager.SaveColDef((DataGrid)this.DataContext, (List<DatagridColDef>)this.dgColumns.ItemsSource);
			this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
			
			
			
			this.DialogResult = false;
        }

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			WindowAnimationTool.TintWindows();
		}

		void Window_Closed(object sender, EventArgs e)
		{
			WindowAnimationTool.UntintWindows();
		}
    }
}
