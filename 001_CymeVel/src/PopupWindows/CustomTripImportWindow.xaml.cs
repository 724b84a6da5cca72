/*
 * Edits the CustomImportDef held in DataContext by mapping CSV column headers onto trip fields.
 * Loading builds a CustomTripImportTool from that definition. Choosing a CSV file replaces the
 * tool with one built from the file text and copies the tool's header string and return-trip flag
 * into the definition. Every change to a row's MapFrom or option flags is followed by
 * BindImportTool, which rebinds the mapping grid to the tool's TripSheetMapping. On a close with
 * DialogResult true, the mapping is copied into the definition and checked, and any failed or
 * declined check cancels the close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Json;
using CymeVel.Tools;
using SVModel;
using CymeVel.SVServiceReference;
using System.Windows.Markup;

namespace CymeVel.PopupWindows
{
	public partial class CustomTripImportWindow : Window
	{
		public CustomTripImportTool ctiTool { get; set; }
		public List<string> SheetHeaders { get; set; }

		public CustomTripImportWindow()
		{
			InitializeComponent();
			this.SheetHeaders = new List<string>();
			this.Closing += this.CustomTripImportWindow_Closing;
		}

		/// <summary>
		/// The checks run only when DialogResult is true, so Cancel or closing with no result
		/// passes straight through. The PickupReqTime prompt comes before the name check.
		/// </summary>
		void CustomTripImportWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Ten MapTo names, each of which needs a row whose MapFrom differs from the empty
			// string.
			var reqdFields = new string[]{"ServiceDate", "PickupReqTime", "FirstName", "LastName", "PickupAddress", "PickupCity", "PickupState", "DropoffAddress", "DropoffCity", "DropoffState" };
			

			if (this.DialogResult == true)
			{
				var customImportDef = (CustomImportDef)this.DataContext;
				// The assignment happens before any check, so the definition holds the tool's
				// mapping list even when a later check cancels the close.
				customImportDef.FieldMapping = this.ctiTool.TripSheetMapping;
				// The prompt below fires when this row shows its default-time box but the box was
				// left empty; answering Yes moves on to the remaining checks.
				var mapPickupReqTimeSetting = customImportDef.FieldMapping.Where(x=>x.MapTo == "PickupReqTime").FirstOrDefault();
				if (mapPickupReqTimeSetting.ShowDefaultPickupReqTime ==true && mapPickupReqTimeSetting.DefaultPickupReqTime.Length==0)
				{
					if(MessageBox.Show("Optional Setting to indicate will call return value. Default for willcall is 11:59pm/23:59. Enter other values if will call return is not default values on import file. Do you want to continue?", "Recommended Field Missing", MessageBoxButton.YesNo) == MessageBoxResult.No)
					{
						e.Cancel = true;
						return;
					}
				}


				// The trimmed length also rejects names made only of spaces, such as "   ".
				if (string.IsNullOrEmpty(customImportDef.Name) || customImportDef.Name.Trim().Length == 0)
				{
					MessageBox.Show("A 'Custom Import Name' is required.");
					e.Cancel = true;
					return;
				}
				var missing = string.Empty;

				foreach (var req in reqdFields)
				{
					if (customImportDef.FieldMapping.Where(x => x.MapTo == req && x.MapFrom != "").Count() == 0)
					{
						// Each missing field gets its own tab-indented line; for example, unmapped
						// PickupCity and DropoffState give "\r\n\tPickupCity\r\n\tDropoffState".
						missing = missing + "\r\n";
						missing = missing + "\t" + req;
					}
				}

				if (!string.IsNullOrEmpty(missing))
				{                    
					MessageBox.Show("The following mappings are required:" + missing);
					e.Cancel = true;
					return;
				}
				// Because of &&, the prompt appears only when ClientCode is unmapped, and
				// answering No keeps the window open.
				if (customImportDef.FieldMapping.Where(x => x.MapTo == "ClientCode" && x.MapFrom != "").Count() == 0 &&                    
                    MessageBox.Show("'ClientCode' is not required but highly recommended. Without a ClientCode mapping, the unique ID for the Customer will be constructed from the first and last name and possibly the home phone. Do you want to continue?", "Recommended Field Missing", MessageBoxButton.YesNo) == MessageBoxResult.No)
				{

                    e.Cancel = true;
					return;
				}
				// Same pattern for AuthNo: the prompt appears only when it is unmapped, and No
				// cancels the close.
				if (customImportDef.FieldMapping.Where(x => x.MapTo == "AuthNo" && x.MapFrom != "").Count() == 0 &&
                    MessageBox.Show("'AuthNo' is not required but highly recommended. Without a AuthNo mapping, the unique ID for the Trip will be constructed from the ClientCode,ServiceDate and ReqTime. Do you want to continue?", "Recommended Field Missing", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {

                    e.Cancel = true;
					return;
				}

			}

		}

		/// <summary>
		/// DataContext must already hold a CustomImportDef here; the tool is built from it with
		/// empty sheet text.
		/// </summary>
		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			WindowAnimationTool.TintWindows();
			var customImportDef = (CustomImportDef)this.DataContext;
			ctiTool = new CustomTripImportTool(customImportDef, string.Empty);
			// The file button is shown only for a definition whose CustomImportRowId is
			// Guid.Empty, so a saved definition cannot have its sheet replaced here.
			this.buttonSelectFile.Visibility = customImportDef.CustomImportRowId == Guid.Empty ? Visibility.Visible : Visibility.Collapsed;
			this.BindImportTool();
		}

		void Window_Closed(object sender, EventArgs e)
		{
			WindowAnimationTool.UntintWindows();
		}


		/// <summary>
		/// The whole file is read as text. A read error shows the message and stack trace and
		/// leaves the current tool unchanged, and cancelling the dialog also returns without
		/// change.
		/// </summary>
		private void buttonSelectFile_Click(object sender, RoutedEventArgs e)
		{
			var dialog = new Microsoft.Win32.OpenFileDialog();
			dialog.Filter = "CSV Files (*.csv)|*.csv";
			bool? result = dialog.ShowDialog();

			var sheetText = string.Empty;
			if (result.HasValue && result.Value)
			{
                try
                {
                    var fileInfo = new FileInfo(dialog.FileName);

                    using (StreamReader strm = fileInfo.OpenText())
                    {
                        sheetText = strm.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace);
                    return;
                }
			}
			else
			{
				return;
			}
			// Runs only when a file was chosen and read successfully.
			ctiTool = new CustomTripImportTool(sheetText);
			// The header and return-trip flag come from the newly parsed sheet, replacing the
			// definition's previous values.
			var customImportDef = (CustomImportDef)this.DataContext;
			customImportDef.Header = ctiTool.SheetHeadersString;
			customImportDef.AutomaticallyCreateReturnTrip = ctiTool.AutomaticallyCreateReturnTrip;			
			this.BindImportTool();
		}

		void BindImportTool()
		{
			// SheetHeaders raises no change notice, so it is set before the rows are made; their
			// column pickers read it when they bind.
			this.SheetHeaders = ctiTool.SheetHeadersList;
			this.dgMapping.ItemsSource = this.ctiTool.TripSheetMapping;
			this.dgMapping.Refresh();
		}

		private void buttonDone_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}



		/// <summary>
		/// Matches rows by MapTo, not by reference. It clears MapFrom and hides the IncludeCustomer
		/// option on the first match only; the IncludeCustomer value, OneApptPerClient and the
		/// default pickup time are left as they were.
		/// </summary>
		private void buttonDeleteMapping_Click(object sender, RoutedEventArgs e)
		{
			var clickedButton = (Button)sender;
			var defMapping = (CustomImportDefMapping)clickedButton.DataContext;
			for (var i = 0; i < ctiTool.TripSheetMapping.Count; i++)
			{
				if (ctiTool.TripSheetMapping[i].MapTo == defMapping.MapTo)
				{
					ctiTool.TripSheetMapping[i].MapFrom = string.Empty;
					ctiTool.TripSheetMapping[i].ShowIncludeCustomer = false;
					this.BindImportTool();
					return;
				}
			}
		}



		/// <summary>
		/// Only the NumPCA, DropoffNoLaterThan and PickupReqTime rows react here; a combo box on
		/// any other row changes nothing.
		/// </summary>
		private void OtherComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var defMapping = (CustomImportDefMapping)((ComboBox)sender).DataContext;
			var otherComboBox = (sender as ComboBox).SelectedItem as string;
			if (defMapping.MapTo.Equals("NumPCA"))
			{
				SetNumPCAOptions(defMapping, otherComboBox);
			}
			if (defMapping.MapTo.Equals("DropoffNoLaterThan"))
			{
				SetOneApptPerClientOptions(defMapping, otherComboBox);
			}
			if (defMapping.MapTo.Equals("PickupReqTime"))
			{
				SetDefaultPickupReqTimeOptions(defMapping, otherComboBox);
			}
			
		}	

		/// <summary>
		/// An empty choice clears the mapping and hides the default-time box. Picking a different
		/// column resets the default time, so switching from column "A" to "B" drops a typed
		/// "23:59", while reselecting the same column keeps it.
		/// </summary>
		private void SetDefaultPickupReqTimeOptions(CustomImportDefMapping defMapping, string otherComboBox)
		{
			try
			{
				// Calling ToString on a null selection throws; in the PickupReqTime path the catch
				// swallows it.
				if (string.IsNullOrEmpty(otherComboBox.ToString()))
				{
					defMapping.MapFrom = string.Empty;
					defMapping.ShowDefaultPickupReqTime = false;
					defMapping.DefaultPickupReqTime = string.Empty;


				}
				else
				{
					defMapping.ShowDefaultPickupReqTime = true;
					if (!otherComboBox.Equals(defMapping.MapFrom))
					{
						defMapping.MapFrom = otherComboBox;
						defMapping.DefaultPickupReqTime = string.Empty;
					}
				}
				this.BindImportTool();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The same pattern applies to OneApptPerClient: it becomes null when the row is unmapped
		/// and false when a new column is chosen.
		/// </summary>
		private void SetOneApptPerClientOptions(CustomImportDefMapping defMapping, string otherComboBox)
		{
			if (string.IsNullOrEmpty(otherComboBox))
			{
				defMapping.MapFrom = string.Empty;
				defMapping.ShowOneApptPerClient = false;
				defMapping.OneApptPerClient = null;

			}
			else
			{
				defMapping.ShowOneApptPerClient = true;
				if (!otherComboBox.Equals(defMapping.MapFrom))
				{
					defMapping.MapFrom = otherComboBox;
					defMapping.OneApptPerClient = false;
				}
			}
			this.BindImportTool();
		}

		/// <summary>
		/// A null selection counts as empty, clearing the row and setting IncludeCustomer to null;
		/// a new column resets IncludeCustomer to false.
		/// </summary>
		private void SetNumPCAOptions(CustomImportDefMapping defMapping, string otherComboBox)
		{
			if (string.IsNullOrEmpty(otherComboBox))
			{
				defMapping.MapFrom = string.Empty;
				defMapping.ShowIncludeCustomer = false;
				defMapping.IncludeCustomer = null;

			}
			else
			{
				defMapping.ShowIncludeCustomer = true;
				if (!otherComboBox.Equals(defMapping.MapFrom))
				{
					defMapping.MapFrom = otherComboBox;
					defMapping.IncludeCustomer = false;
				}
			}
			this.BindImportTool();
		}


		private void CheckBox_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked is nullable, so a three-state checkbox can store null in IncludeCustomer.
			bool? includeCustomer = (sender as CheckBox).IsChecked;
			var defMapping = (CustomImportDefMapping)((CheckBox)sender).DataContext;
			defMapping.IncludeCustomer = includeCustomer;
			defMapping.ShowIncludeCustomer = true;
			this.BindImportTool();
		}

		private void CheckBox_Click_1(object sender, RoutedEventArgs e)
		{
			bool? OneApptPerClient = (sender as CheckBox).IsChecked;
			var defMapping = (CustomImportDefMapping)((CheckBox)sender).DataContext;
			defMapping.OneApptPerClient = OneApptPerClient;
			defMapping.ShowOneApptPerClient = true;
			this.BindImportTool();
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// The default time is stored when focus leaves the box, not on each keystroke, and it
			// is not checked for format here.
			var DefPickupReqTimeValue = (sender as TextBox).Text;
			var defMapping = (CustomImportDefMapping)((TextBox)sender).DataContext;
			defMapping.DefaultPickupReqTime = DefPickupReqTimeValue;
			defMapping.ShowDefaultPickupReqTime = true;
			this.BindImportTool();
		}

		private void CheckBox_Click_2(object sender, RoutedEventArgs e)
		{
			bool? createReturnTrip = (sender as CheckBox).IsChecked;


			// Only the tool's flag is set; the definition receives this flag from the tool when a
			// file is chosen.
			this.ctiTool.AutomaticallyCreateReturnTrip = createReturnTrip.Value;
			
		}

	}
}
