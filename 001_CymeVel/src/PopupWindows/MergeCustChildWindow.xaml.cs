/*
 * Lets the user pick, from a grid of customers, the one the others will be merged into. When the
 * dialog closes with OK, the Closing handler builds OrderedCustIdList: every other customer's id
 * in grid order, then the selected customer's id last. Callers read the list after ShowDialog
 * returns true. Opening tints the other windows and closing untints them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using CymeVel.Tools;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class MergeCustChildWindow : Window
    {
        /// <summary>
        /// Stays empty unless the dialog was accepted with a selection;
        /// MergeCustChildWindow_Closing fills it then.
        /// </summary>
        public ObservableCollection<int> OrderedCustIdList {
            get {
                return this._orderedCustIdList;
            }
        }
        ObservableCollection<int> _orderedCustIdList = new ObservableCollection<int>();

        public MergeCustChildWindow(ObservableCollection<Customer> custList)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The grid shows the caller's collection itself, so the id order follows the caller's
            // order.
            this.dgCustomers.ItemsSource = custList;
            this.Closing += MergeCustChildWindow_Closing;
            this.Closed += MergeCustChildWindow_Closed;
        }

        void MergeCustChildWindow_Closed(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Example: the grid holds customers 5, 8 and 3, and 8 is selected; the list becomes 5, 3,
        /// 8. Cancel, or closing without OK, leaves the list empty.
        /// </summary>
        void MergeCustChildWindow_Closing(object sender, CancelEventArgs e)
        {
            if ( this.DialogResult.HasValue ) { //Response from OK button
                if ( this.DialogResult.Value ) { //Response from OK button
                    if ( this.dgCustomers.SelectedItem == null ) {
                        MessageBox.Show("A customer must be selected from the data grid to merge to.");
                        // Cancelling the close keeps the window open so a customer can still be
                        // chosen.
                        e.Cancel = true;
                        return;
                    }
                    Customer surviving = (Customer)this.dgCustomers.SelectedItem;
                    foreach (Customer c in this.dgCustomers.ItemsSource) { //Put all other customers in OrderedCustomerIdList in same order as DataGrid...
                        // Compares by reference, so a second customer object carrying the
                        // survivor's id is still listed before it.
                        if ( object.ReferenceEquals(c, surviving) == false ) {
                            this._orderedCustIdList.Add(c.CustomerId);
                        }
                    }
                    this._orderedCustIdList.Add(surviving.CustomerId); //Surviving customer is last!
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void dgCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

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
