/*
 * Shows and edits one violation set, either a single set passed in as the DataContext (Static
 * mode) or one chosen from a combo box filled from the service (Dynamic mode). In Dynamic mode,
 * Loaded calls BindVioSetCombo, and its async completion fills the combo; picking an item makes it
 * the DataContext and subscribes to its PropertyChanged, so each property edit sends the whole set
 * to UpdateViolationSetAsync. Add and delete each call the service, and a successful completion
 * rebinds the combo. _newVioSetName carries the name of a just-inserted set into the next rebind
 * so that set gets selected. Edit controls are disabled when the user's exclude links list
 * "Violation Sets".
 */
using SchAlgoLib.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SVModel;

namespace CymeVel.User_Controls
{
    public partial class UserControlViolationSet : UserControl
    {
        /// <summary>
        /// Set when the add dialog is confirmed, then read and cleared by the next GetViolationSets
        /// completion to pick the new set by name; delete clears it so a later rebind selects by id
        /// instead.
        /// </summary>
        private string _newVioSetName;
        /// <summary>
        /// Entries of the user's ExcludeLinks that began with "*", without the star; only
        /// checkPermissions reads them.
        /// </summary>
        private string[] _unEditableLinks;
        private int? _SelectedViolationSetId;
        /// <summary>
        /// Full list from the last load, including the set named "Force" that the combo hides; id
        /// lookups search this list.
        /// </summary>
        private ObservableCollection<NViolationSet> _allViolationSets;

        /// <summary>
        /// Static shows the one set supplied as DataContext and hides the selection row; Dynamic
        /// lets the user choose, add and delete sets.
        /// </summary>
        public enum DisplayMode { Static, Dynamic };

        public DisplayMode DspMode { get; set; }

        public int? SelectedViolationSetId
        {
            get { return _SelectedViolationSetId; }
            // The id is stored first; before the first load _allViolationSets is null, the lookup
            // throws, and the catch keeps only the id, which the load completion later uses to
            // select. Null or an unknown id makes SelectedItem null, which clears the combo but
            // leaves the DataContext as it was.
            set
            {
                _SelectedViolationSetId = value;
                try
                {
                    // Setting SelectedItem raises SelectionChanged, which sets this property again
                    // with the same id and item, so the loop stops after one pass.
                    cboVioSet.SelectedItem = _allViolationSets.Where(x => x.ViolationSetId == SelectedViolationSetId).FirstOrDefault();
                }
                catch { }
            }
        }

        public UserControlViolationSet()
        {
            this.InitializeComponent();
            // For example, ExcludeLinks "*Violation Sets,Reports" gives ["Violation Sets"];
            // entries are split on commas without trimming, so " *Violation Sets" would not match.
            // InitializeComponent must run first because checkPermissions touches named controls.
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a => a.Substring(1)).ToArray();
            checkPermissions();
            Loaded += new RoutedEventHandler(UserControlViolationSet_Loaded);
        }

        private void checkPermissions()
        {
            // Case-insensitive match, so "violation sets" also locks the controls.
            if (_unEditableLinks.Any(a => String.Equals("Violation Sets", a, StringComparison.InvariantCultureIgnoreCase)))
            {
                cboVioSet.IsEnabled = false;
                tbApptPickupAllowedSchEarlyMinutes.IsEnabled = false;
                tbApptPickupAllowWaitMinutes.IsEnabled = false;
                tbApptPickupAllowedSchLateMinutes.IsEnabled = false;
                tbApptDropoffAllowedSchEarlyMinutes.IsEnabled = false;
                tbApptDropoffAllowWaitMinutes.IsEnabled = false;
                tbApptDropoffAllowedSchLateMinutes.IsEnabled = false;
                tbReturnPickupAllowedSchEarlyMinutes.IsEnabled = false;
                tbReturnPickupAllowWaitMinutes.IsEnabled = false;
                tbReturnPickupAllowedSchLateMinutes.IsEnabled = false;
                tbMaxOBTMinutes.IsEnabled = false;
                tbMaxDistancePerRun.IsEnabled = false;
                tbMaxEventsPerRun.IsEnabled = false;
                cboAllowCapacityViolation.IsEnabled = false;
                cboAllowOBTViolation.IsEnabled = false;
            }
        }

        void UserControlViolationSet_Loaded(object sender, RoutedEventArgs e)
        {
            // At design time there is no App user or service client, so nothing else runs.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // hide the selection combo/clear button if static
            gridModVioSet.Visibility = DspMode == DisplayMode.Static ? Visibility.Collapsed : Visibility.Visible;

            // In Static mode the DataContext must already be an NViolationSet or the cast throws.
            // The handler is removed before it is added so that a repeated Loaded does not
            // subscribe twice.
            if (DspMode == DisplayMode.Static)
            {
                ((NViolationSet)DataContext).PropertyChanged -= new PropertyChangedEventHandler(vioSet_PropertyChanged);
                ((NViolationSet)DataContext).PropertyChanged += new PropertyChangedEventHandler(vioSet_PropertyChanged);

                // collapse violation set selection row
                rowVioSet.Height = new GridLength(0);
            }
            else
            {
                BindVioSetCombo();
            }
        }

        void getViolationSetProxy_GetViolationSetsCompleted(object sender, GetViolationSetsCompletedEventArgs e)
        {
            // The cursor set to Wait in BindVioSetCombo is reset here, before the error check, so
            // it is restored on failure too.
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            _allViolationSets = e.Result;
            ((App)Application.Current).AllViolationSets = e.Result.ToList();
            // The combo gets a filtered copy without the set named "Force", and the full list is
            // also shared on the App.
            cboVioSet.ItemsSource = e.Result.Where(x => x.Name != "Force").ToObservableCollection();

            if (!string.IsNullOrEmpty(_newVioSetName))
            {
                string insertedName = _newVioSetName;
                _newVioSetName = string.Empty;
                // Single throws unless exactly one returned set has the inserted name; the field
                // is cleared first so later loads do not repeat this lookup.
                NViolationSet newlyCreated = e.Result.Where(x => x.Name == insertedName).Single();
                SelectedViolationSetId = newlyCreated.ViolationSetId;
            }
            else
            {
                // The reload brings new item objects, so the selection is found again by the
                // stored id; a deleted or cleared id selects nothing.
                cboVioSet.SelectedItem = _allViolationSets.Where(x => x.ViolationSetId == SelectedViolationSetId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Fires on every property change of the bound set and sends the whole object; no
        /// completion handler is attached, so the result is not checked here.
        /// </summary>
        void vioSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ((App)Application.Current).GetSVServiceClient().UpdateViolationSetAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, (NViolationSet)DataContext, ((App)Application.Current).User.Email);
        }

        private void cboVioSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection (after a clear or a rebind) is ignored, so the last chosen set
            // stays the DataContext.
            if (cboVioSet.SelectedItem != null)
            {
                NViolationSet vioset = (NViolationSet)cboVioSet.SelectedItem;
                DataContext = vioset;
                SelectedViolationSetId = vioset.ViolationSetId;

                // Removing first stops a set chosen again from being subscribed twice, which would
                // send each edit twice.
                vioset.PropertyChanged -= new PropertyChangedEventHandler(vioSet_PropertyChanged);
                vioset.PropertyChanged += new PropertyChangedEventHandler(vioSet_PropertyChanged);
            }
        }

        private void btnAddNewVioSet_Click(object sender, RoutedEventArgs e)
        {
            AddNewVioSetWindow addVioSetWindow = new AddNewVioSetWindow();
            addVioSetWindow.Closed += new EventHandler(addVioSetWindow_Closed);
            // ShowDialog blocks, and Closed runs before it returns.
            addVioSetWindow.ShowDialog();
        }

        private void addVioSetWindow_Closed(object sender, EventArgs e)
        {
            AddNewVioSetWindow wnd = (AddNewVioSetWindow)sender;
            // DialogResult is nullable; only an explicit true goes on, and the dialog's
            // DataContext must be an NViolationSet.
            if (wnd.DialogResult == true)
            {
                NViolationSet vioset = (NViolationSet)wnd.DataContext;
                _newVioSetName = vioset.Name;

                Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                proxy.InsertViolationSetCompleted += new EventHandler<InsertViolationSetCompletedEventArgs>(addNewVioSetProxy_InsertViolationSetCompleted);
                proxy.InsertViolationSetAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, vioset, ((App)Application.Current).User.Email);
            }
        }

        void addNewVioSetProxy_InsertViolationSetCompleted(object sender, InsertViolationSetCompletedEventArgs e)
        {
            // On success the rebind's completion sees _newVioSetName and selects the new set.
            if (e.Result)
            {
                BindVioSetCombo();
            }
        }

        private void btnDelVioSet_Click(object sender, RoutedEventArgs e)
        {
            if (cboVioSet.SelectedItem != null)
            {
                _newVioSetName = string.Empty;

                NViolationSet vioset = (NViolationSet)cboVioSet.SelectedItem;

                // Only Custom sets can be deleted; the other types are kept for the system.
                if (vioset.Type != NViolationSet.SetType.Custom)
                {
                    MessageBox.Show("This Violation Set is required by the system. Delete not allowed.");
                    return;
                }

                MessageBoxResult msgBoxResult = MessageBox.Show("Are you SURE you want to delete the Violation Set:" + vioset.Name + "?", "Delete Confirmation", MessageBoxButton.YesNoCancel);
                // Of the three buttons only Yes deletes; No and Cancel both do nothing.
                if (msgBoxResult == MessageBoxResult.Yes)
                {
                    Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
                    proxy.DeleteViolationSetCompleted += new EventHandler<DeleteViolationSetCompletedEventArgs>(deleteViolationSetProxy_DeleteViolationSetCompleted);
                    proxy.DeleteViolationSetAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, vioset);
                    
                }
            }
            else
            {
                MessageBox.Show("No Violation Set currently sellected.");
            }
        }

        void deleteViolationSetProxy_DeleteViolationSetCompleted(object sender, DeleteViolationSetCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (e.Result)
            {
                MessageBox.Show("Violation Set deleted successfully.");
                // The rebind looks up the deleted id, finds nothing, and so clears the combo
                // selection.
                BindVioSetCombo();
            }
            else
            {
                // On a false result the service's own error text is shown.
                MessageBox.Show(e.errorMsg);
            }
        }

        private void BindVioSetCombo()
        {
            // Every path through the GetViolationSets completion handler resets the cursor to
            // Arrow.
            this.Cursor = Cursors.Wait;
            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetViolationSetsCompleted += new EventHandler<GetViolationSetsCompletedEventArgs>(getViolationSetProxy_GetViolationSetsCompleted);
            proxy.GetViolationSetsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void btnClearViolationSetSelection_Click(object sender, RoutedEventArgs e)
        {
            // Setting the id to null clears the combo; the fields stay bound to the last set.
            SelectedViolationSetId = null;
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }

        private void TextBlockClear_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelectedViolationSetId = null;
        }

        private void TextBlockDelete_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Passes null sender and args, which the delete handler does not use.
            btnDelVioSet_Click(null, null);
        }

        private void btnClearViolationSetSelection_MouseEnter(object sender, MouseEventArgs e)
        {
            this.textBlockClear.TextDecorations = TextDecorations.Underline;
            this.Cursor = Cursors.Hand;
        }

        private void btnClearViolationSetSelection_MouseLeave(object sender, MouseEventArgs e)
        {
            textBlockClear.TextDecorations = null;
            this.Cursor = Cursors.Arrow;
        }

        private void btnDeleteViolationSetSelection_MouseEnter(object sender, MouseEventArgs e)
        {
            this.textBlockDelete.TextDecorations = TextDecorations.Underline;
            this.Cursor = Cursors.Hand;
        }

        private void btnDeleteViolationSetSelection_MouseLeave(object sender, MouseEventArgs e)
        {
            textBlockDelete.TextDecorations = null;
            this.Cursor = Cursors.Arrow;
        }

        private void btnVioSetHistory_Click(object sender, RoutedEventArgs e)
        {
            // The selection grid is visible only in Dynamic mode, where a set must be chosen
            // first; the button's DataContext comes from the control, so it is the selected set.
            if (gridModVioSet.Visibility == Visibility.Visible)
            {
                if (SelectedViolationSetId == null)
                {
                    MessageBox.Show("Please Select a Violation Set to view it's History");
                    return;
                }
               var violset = (NViolationSet)((Button)sender).DataContext;

                ChangesChildWindow win = new ChangesChildWindow
                {
                    HeaderText = violset.Name,
                    ObjectId = violset.ViolationSetId,
                    Table = SVModel.ChangeLog.ETableName.VioSet
                };
                win.ShowDialog();
            }
            else
            {
                // In Static mode there is no check; the set is the one passed in through
                // DataContext.
                var violset = (NViolationSet)((Button)sender).DataContext;
                //  not a combobox selection, the data context is one object passed explicitly to the user control
                ChangesChildWindow win = new ChangesChildWindow
                {
                    HeaderText = violset.Name,
                    ObjectId = violset.ViolationSetId,
                    Table = SVModel.ChangeLog.ETableName.VioSet
                };
                win.ShowDialog();
           }
        }

    }
}
