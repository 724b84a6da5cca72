/*
 * Lets the user tick zip codes in ZipCodeList, manage saved zip code groups through the report
 * service and pick the shared zip code filter. Each ZipInfo's Selected flag is the one piece of
 * state that the grid, group selection, save and lookup read and write. Loading, saving, deleting
 * and lookups are async service calls whose completion handlers update the UI. A finished save or
 * delete reloads the groups, and that reload clears all ticks and leaves edit mode. On OK, the
 * ticked rows become SelectedZipCodes; on any other close, the filter chosen before loading is
 * restored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.ReportService;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace CymeVel.PopupWindows
{
    public partial class ZipCodeGroupWindow : Window
    {
        /// <summary>
        /// Must be assigned before the window loads, because Loaded wraps it in a view for the
        /// grid; later code reads and changes its Selected flags and may append rows.
        /// </summary>
        public List<ZipInfo> ZipCodeList { get; set; }
        /// <summary>
        /// Filled on an OK close with every ticked row, and also rebuilt each time a group is
        /// chosen in the combo box.
        /// </summary>
        public List<ZipInfo> SelectedZipCodes { get; set; }
        /// <summary>
        /// Set to true by save and by the delete click; the delete click sets it before the
        /// selection and confirm checks, and nothing here resets it.
        /// </summary>
        public Boolean WasChange { get; set; }
        /// <summary>
        /// Filter value captured at load, so a close without OK can put the shared filter back.
        /// </summary>
        private Tools.UtilTool.ZipCodeFilterType _prevFilterType;
        public ZipCodeGroupWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(ZipCodeGroupWindow_Loaded);
            this.Closing += new CancelEventHandler(ZipCodeGroupWindow_Closing);
            this.Closed += new EventHandler(ZipCodeGroupWindow_Closed);
        }

        void ZipCodeGroupWindow_Closed(object sender, EventArgs e)
        {
            // A DialogResult of false or null (for example, closing from the title bar) restores
            // the filter, because the radio handlers change UtilTool.CurZipCodeFilter as soon as a
            // button is checked.
            if (!(this.DialogResult == true))
            {
                Tools.UtilTool.CurZipCodeFilter = _prevFilterType;
            }
        }

        void ZipCodeGroupWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.DialogResult == true)
            {
                // The result is taken only on OK, from the Selected flags as they are when the
                // window closes.
                SelectedZipCodes = ZipCodeList.Where(x => x.Selected).ToList();
            }
        }
        void ZipCodeGroupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The snapshot is taken before the radios are set, because setting IsChecked raises
            // the Checked handlers that write the shared filter.
            _prevFilterType = Tools.UtilTool.CurZipCodeFilter;
            switch (Tools.UtilTool.CurZipCodeFilter)
            {
                case Tools.UtilTool.ZipCodeFilterType.Pickup:
                    radioFilterPickup.IsChecked = true;
                    break;
                case Tools.UtilTool.ZipCodeFilterType.Dropoff:
                    radioFilterDrop.IsChecked = true;
                    break;
                case Tools.UtilTool.ZipCodeFilterType.Both:
                    radioFilterBoth.IsChecked = true;
                    break;
                case Tools.UtilTool.ZipCodeFilterType.Either:
                    radioFilterEither.IsChecked = true;
                    break;
            }
            // The view wraps ZipCodeList itself, so changes to Selected on its items reach the
            // grid through this source.
            dataGridZipCodeSelect.ItemsSource = new ListCollectionView(ZipCodeList);
            // The window starts outside edit mode, with column 1 hidden; SetForEdit and
            // DisableEdit swap the visibility of columns 0 and 1.
            dataGridZipCodeSelect.Columns[1].Visibility = Visibility.Hidden;
            BindZipCodeGroups();
        }

        private void BindZipCodeGroups()
        {
            // The completion handler restores the arrow cursor on both success and error.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            var service = ((App)System.Windows.Application.Current).GetReportServiceClient();
            // The handler is attached before the async call, so the completion raised later
            // reaches it.
            service.GetZipCodeGroupsCompleted += new EventHandler<GetZipCodeGroupsCompletedEventArgs>(getZipCodeGroupProxy_GetZipCodeGroupsCompleted);
            service.GetZipCodeGroupsAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId);
        }
        private void getZipCodeGroupProxy_GetZipCodeGroupsCompleted(object sender, GetZipCodeGroupsCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            // On error, the combo box, the ticks and the edit mode stay as they were.
            if (e.Error != null)
            {
                MessageBox.Show("Unable to load Zip Code Groups: " + e.Error.Message);
                return;
            }
            // After a successful load, every tick is cleared and edit mode ends, so a save or
            // delete that triggers this reload leaves the grid unticked.
            cboZipCodeGroups.ItemsSource = e.Result;
            foreach (var item in ZipCodeList)
            {
                item.Selected = false;
            }
            DisableEdit();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnAddNewZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            SetForEdit(null);
        }

        /// <summary>
        /// Saves a new group or updates the chosen one from the name, the description and the
        /// ticked rows; it needs a non-empty name and at least one ticked row.
        /// </summary>
        private void buttonSaveNewZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(txtBoxName.Text))
            {
                MessageBox.Show("Zip Code Group Name is required.");
                return;
            }
            if (ZipCodeList.Where(x => x.Selected).Count() == 0)
            {
                MessageBox.Show("At least one zip code must be selected.");
                return;
            }
            WasChange = true;
            var zipCodeGroup = new ZipCodeGroup();
            zipCodeGroup.Description = String.IsNullOrEmpty(textBoxDescription.Text) ? string.Empty : textBoxDescription.Text;
            zipCodeGroup.Name = txtBoxName.Text;
            // Guid.Empty marks a new group; in update mode it is replaced by the RowId of the
            // group chosen in the combo box.
            zipCodeGroup.RowId = Guid.Empty;
            zipCodeGroup.ZipCodeList = new List<string>();
            // The button caption acts as the mode flag, so this string must match the caption set
            // in SetForEdit.
            if (buttonSaveNewZipCodeGroup.Content.ToString() == "Update")
            {
                var curZipCodeGroup = (ZipCodeGroup)cboZipCodeGroups.SelectedItem;
                zipCodeGroup.RowId = curZipCodeGroup.RowId;
            }
            // Only the zip strings are sent; for example, ticked rows 11111 and 22222 give
            // ZipCodeList ["11111", "22222"].
            foreach (var item in ZipCodeList.Where(x => x.Selected).ToList())
            {
                zipCodeGroup.ZipCodeList.Add(item.ZipCode);
            }
            var service = ((App)System.Windows.Application.Current).GetReportServiceClient();
            this.Cursor = System.Windows.Input.Cursors.Wait;
            service.SaveZipCodeGroupCompleted += new EventHandler<SaveZipCodeGroupCompletedEventArgs>(addZipCodeGroupProxy_SaveZipCodeGroupCompleted);
            service.SaveZipCodeGroupAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, zipCodeGroup);
        }

        /// <summary>
        /// On success, edit mode is not closed here; the BindZipCodeGroups completion closes it.
        /// </summary>
        private void addZipCodeGroupProxy_SaveZipCodeGroupCompleted(object sender,  System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show("Unable to save Zip Code Group: " + e.Error.Message);
                return;
            }
            // Reloading the groups also leaves edit mode and clears selections through the
            // completion handler.
            BindZipCodeGroups();
        }

        private void buttonCancelSaveNewZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            DisableEdit();
        }

        private void cboZipCodeGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem becomes null when the combo box is cleared or refilled, and then the
            // ticks are left unchanged.
            var curZipCodeGroup = (ZipCodeGroup)((ComboBox)sender).SelectedItem;
            if (curZipCodeGroup != null)
            {
                foreach (var item in ZipCodeList)
                {
                    item.Selected = false;
                }
                // A group zip code that has no row in ZipCodeList is skipped, so SelectedZipCodes
                // can hold fewer entries than the group.
                var TheZipCodeGroup = ZipCodeList.Where(x => curZipCodeGroup.ZipCodeList.Contains(x.ZipCode)).ToList();
                SelectedZipCodes = new List<ZipInfo>();
                foreach (var item in TheZipCodeGroup)
                {
                    item.Selected = true;
                    SelectedZipCodes.Add(item);
                }
            }
        }

        private void btnDeleteZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            WasChange = true;
            var curZipCodeGroup = (ZipCodeGroup)cboZipCodeGroups.SelectedItem;
            if (curZipCodeGroup != null)
            {
                // The delete request is sent only when the user presses OK in the confirm box.
                if (MessageBox.Show(String.Concat("Are you SURE you want to delete Zip Code Group '" + curZipCodeGroup.Name + "'?"), "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    var service = ((App)System.Windows.Application.Current).GetReportServiceClient();
                    service.DeleteZipCodeGroupCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(deleteZipCodeGroupProxy_DeleteZipCodeGroupCompleted);
                    service.DeleteZipCodeGroupAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, curZipCodeGroup.RowId.ToString());
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                }
            }
        }
        /// <summary>
        /// The group list is reloaded without checking e.Error, which also clears the ticks and
        /// ends edit mode.
        /// </summary>
        private void deleteZipCodeGroupProxy_DeleteZipCodeGroupCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            BindZipCodeGroups();
        }

        private void btnEditZipCodeGroup_Click(object sender, RoutedEventArgs e)
        {
            var curZipCodeGroup = (ZipCodeGroup)cboZipCodeGroups.SelectedItem;
            if (curZipCodeGroup != null)
            {
                SetForEdit(curZipCodeGroup);
            }
        }
        /// <summary>
        /// A null argument starts a new group: the fields and every tick are cleared. Otherwise the
        /// group's name and description are shown, and the ticks stay as the combo selection set
        /// them. The combo box and the add, delete and edit buttons are disabled, so the chosen
        /// group can't change during an edit.
        /// </summary>
        private void SetForEdit(ZipCodeGroup zipCodeGroup)
        {
            dataGridZipCodeSelect.Columns[0].Visibility = Visibility.Hidden;
            dataGridZipCodeSelect.Columns[1].Visibility = Visibility.Visible;
            stackPanelAddNew.Visibility = Visibility.Visible;
            cboZipCodeGroups.IsEnabled = false;
            btnAddNewZipCodeGroup.IsEnabled = false;
            btnDeleteZipCodeGroup.IsEnabled = false;
            btnEditZipCodeGroup.IsEnabled = false;
            if (zipCodeGroup != null)
            {
                txtBoxName.Text = zipCodeGroup.Name;
                textBoxDescription.Text = zipCodeGroup.Description;
                buttonSaveNewZipCodeGroup.Content = "Update";
            }
            else
            {
                txtBoxName.Text = string.Empty;
                textBoxDescription.Text = string.Empty;
                buttonSaveNewZipCodeGroup.Content = "Add New";
                foreach (var item in ZipCodeList)
                {
                    item.Selected = false;
                }
            }
        }
        /// <summary>
        /// Restores the browse layout and re-enables the controls; the name and description boxes
        /// keep their text until SetForEdit sets them again.
        /// </summary>
        private void DisableEdit()
        {
            dataGridZipCodeSelect.Columns[0].Visibility = Visibility.Visible;
            dataGridZipCodeSelect.Columns[1].Visibility = Visibility.Hidden;
            stackPanelAddNew.Visibility = Visibility.Hidden;
            cboZipCodeGroups.IsEnabled = true;
            btnAddNewZipCodeGroup.IsEnabled = true;
            btnDeleteZipCodeGroup.IsEnabled = true;
            btnEditZipCodeGroup.IsEnabled = true;
        }

        private void radioFilterPickup_Checked(object sender, RoutedEventArgs e)
        {
            // The shared filter is written immediately; the Closed handler reverts it unless the
            // dialog ends with OK.
            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Pickup;
        }

        private void radioFilterDrop_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Dropoff;
        }

        private void radioFilterBoth_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Both;
        }

        private void radioFilterEither_Checked(object sender, RoutedEventArgs e)
        {
            UtilTool.CurZipCodeFilter = UtilTool.ZipCodeFilterType.Either;
        }

        private void buttonZipLookup_Click(object sender, RoutedEventArgs e)
        {
            // The duplicate check is an exact string match against the existing rows.
            if (ZipCodeList.Where(x => x.ZipCode == textBoxZipLookup.Text).Count() > 0)
            {
                MessageBox.Show(String.Concat("Zip Code:", textBoxZipLookup.Text, " already present in list."));                
                return;
            }
            // The service accepts a collection of zip codes, so the single lookup value is wrapped
            // in one.
            var zipCodeList = new ObservableCollection<string>();
            zipCodeList.Add(textBoxZipLookup.Text);
            var service = ((App)System.Windows.Application.Current).GetReportServiceClient();
            service.GetZipInfoCompleted += new EventHandler<GetZipInfoCompletedEventArgs>(getSpecificZipProxy_GetZipInfoCompleted);
            service.GetZipInfoAsync(((App)System.Windows.Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, zipCodeList );
        }
        private void getSpecificZipProxy_GetZipInfoCompleted(object sender, GetZipInfoCompletedEventArgs e)
        {

            if (e.Error != null)
            {
                MessageBox.Show("Unable to look up Zip Code: " + e.Error.Message);
                return;
            }
            // A null or empty result is treated as not found.
            if ((e.Result == null) || (e.Result.Count == 0))
            {
                MessageBox.Show("Zip Code " + textBoxZipLookup.Text + " not found.");
                return;
            }
            // Only the first returned entry is offered for adding.
            var foundZip = e.Result[0];
            if (MessageBoxResult.OK == MessageBox.Show("Add Zip Code:" + foundZip.ZipCode + " City:" + foundZip.City + " State:" + foundZip.State + " County:" + foundZip.County + "?",
                                                           "Add Zip Code", MessageBoxButton.OKCancel))
            {
                // The added row starts ticked; a new view is assigned because List<T> raises no
                // change notifications for the grid to follow.
                ZipCodeList.Add(new ZipInfo { City = foundZip.City, County = foundZip.County, Selected = true, State = foundZip.State, ZipCode = foundZip.ZipCode });
                dataGridZipCodeSelect.ItemsSource = new ListCollectionView(ZipCodeList);
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // TintWindows and UntintWindows are paired across Loaded and Closed, as in the child
            // window.
            WindowAnimationTool.TintWindows();
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
