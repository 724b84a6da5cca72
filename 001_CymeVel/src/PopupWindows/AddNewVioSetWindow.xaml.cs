/*
 * Collects a name for a new violation set that is copied from an existing one, and checks that
 * name as the dialog closes. Loading the window fetches the current client's violation sets
 * asynchronously. The full result is kept for duplicate checks, while the combo box lists every
 * set except one named "Force". Choosing an entry makes that set the DataContext, and an accepted
 * close writes the typed name onto it, so the caller reads the chosen set with its new name from
 * DataContext.
 */
using SchAlgoLib.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.PopupWindows
{
    public partial class AddNewVioSetWindow : Window
    {
        /// <summary>
        /// Every set the service returned, including "Force", so a new name cannot repeat any of
        /// them.
        /// </summary>
        ObservableCollection<NViolationSet> _allExistingVioSets;

        public AddNewVioSetWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += AddNewVioSetWindow_Loaded;
            this.Closing += AddNewVioSetWindow_Closing;
        }

        private void AddNewVioSetWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Checks run only when OK has set DialogResult to true; setting e.Cancel keeps the
            // window open so the user can correct the input.
            if (DialogResult == true)
            {
                if(this.DataContext == null)
                {
                    MessageBox.Show("An existing Violation Set must be selected to copy from.");
                    e.Cancel = true;
                    return;
                }

                if (string.IsNullOrEmpty(textBoxName.Text))
                {
                    MessageBox.Show("A name is required.");
                    e.Cancel = true;
                    return;
                }

                // Names are compared through ToUpper, so typing "peak" is rejected when a set
                // named "PEAK" already exists.
                if (_allExistingVioSets.Where(x => x.Name.ToUpper() == textBoxName.Text.ToUpper()).Count() > 0)
                {
                    MessageBox.Show("Duplicate Violation Set names are not allowed.");
                    e.Cancel = true;
                    return;
                }

                ((NViolationSet)this.DataContext).Name = textBoxName.Text;
            }
        }

        private void AddNewVioSetWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var viosetProxy = ((App)Application.Current).GetSVServiceClient();
            viosetProxy.GetViolationSetsCompleted += getViolationSetProxy_GetViolationSetsCompleted;
            viosetProxy.GetViolationSetsAsync(((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId);
        }

        private void getViolationSetProxy_GetViolationSetsCompleted(object sender, CymeVel.SVServiceReference.GetViolationSetsCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("The Violation Sets could not be loaded: " + e.Error.Message);
                return;
            }
            _allExistingVioSets = (ObservableCollection<NViolationSet>)e.Result;
            this.cboCopyFromVioSet.ItemsSource = e.Result.Where(x => x.Name != "Force").ToObservableCollection<NViolationSet>();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboCopyFromVioSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboCopyFromVioSet.SelectedItem != null)
            {
                var copyFrom = (NViolationSet)cboCopyFromVioSet.SelectedItem;

                // The selected set becomes the object whose Name is overwritten on an accepted
                // close.
                this.DataContext = copyFrom;
            }
        }
    }
}
