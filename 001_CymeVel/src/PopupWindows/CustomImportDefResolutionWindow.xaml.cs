/*
 * Lets the user pick one CustomImportDef from a list of matches passed to the constructor, which
 * binds that list to selectionBox. Submitting stores the chosen item in selected and closes the
 * dialog with a true result, while loading and closing tint and then untint other windows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.Serialization.Json;
using CymeVel.Tools;
using SVModel;
using CymeVel.SVServiceReference;

namespace CymeVel.PopupWindows
{
	public partial class CustomImportDefResolutionWindow : Window
	{
		public CustomImportDef selected { get; set; }
		List<CustomImportDef> matchmappings;
		public CustomImportDefResolutionWindow(List<CustomImportDef> matches)
		{
			InitializeComponent();
			this.matchmappings = matches;
			this.selectionBox.ItemsSource = this.matchmappings;
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			WindowAnimationTool.TintWindows();
		}

		void Window_Closed(object sender, EventArgs e)
		{
			WindowAnimationTool.UntintWindows();
		}

		/// <summary>
		/// With no selection the dialog stays open and selected keeps whatever value it already
		/// had.
		/// </summary>
		private void submit_Click(object sender, RoutedEventArgs e)
		{
			if (this.selectionBox.SelectedItem != null && this.selectionBox.SelectedItem is CustomImportDef)
			{
				this.selected = (CustomImportDef)this.selectionBox.SelectedItem;
				this.DialogResult = true;
			}
		}

	}
}
