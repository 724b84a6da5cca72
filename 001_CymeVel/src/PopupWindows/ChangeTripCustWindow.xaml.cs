/*
 * Dialog for picking a replacement customer for a trip. The trip panel stays hidden until the
 * typed passcode matches a fixed string in buttonGo_Click. The lookup control's selection event
 * stores the chosen customer in SelectedCustomer. Closing with OK is cancelled until a customer
 * has been picked.
 */
using System.ComponentModel;
using System.Windows;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class ChangeTripCustWindow
    {
        public ChangeTripCustWindow()
        {
            InitializeComponent();

            Closing += ChangeTripCustWindow_Closing;
            custLookupControl.OnCustomerSelected += custLookupControl_OnCustomerSelected;
        }

        #region Methods

        /// <summary>
        /// Holds the customer taken from the lookup control's DataContext; null until a selection
        /// is made.
        /// </summary>
        public Customer SelectedCustomer { get; set; }

        #endregion Methods

        #region Window event handlers

        private void ChangeTripCustWindow_Closing(object sender, CancelEventArgs e)
        {
            // Only an OK close is blocked; Cancel closes with DialogResult false, so it is never
            // stopped by a missing customer.
            if(DialogResult == true && SelectedCustomer == null)
            {
                MessageBox.Show("A new Customer has not been selected.");
                e.Cancel = true;
            }
        }

        private void custLookupControl_OnCustomerSelected(object sender)
        {
            SelectedCustomer = (SVModel.Customer)custLookupControl.DataContext;
        }

        #endregion Window event handlers

        #region Button click event handlers

        private void buttonGo_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the passcode grid for the trip grid only on an exact, case-sensitive match.
            if (textBoxPassCode.Text == "PASSCODE_PLACEHOLDER")
            {
                gridPasscode.Visibility = Visibility.Collapsed;
                gridTripInfo.Visibility = Visibility.Visible;
            }
            else
            {
                MessageBox.Show("Access denied.");
            }
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        #endregion Button click event handlers
    }
}
