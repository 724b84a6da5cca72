/*
 * Modal dialog for adding or editing a BillingItem that the caller supplies as the DataContext.
 * The unit combo box is filled with four fixed unit strings when the window is constructed.
 * Loading titles the window by whether the item is new and preselects its current unit. When the
 * dialog is accepted, the closing step copies the chosen unit into the item and keeps the window
 * open until both a description and a unit are present.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SVModel;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class BillingItemWindow : Window
    {
        /// <summary>
        /// Keys equal values, so the combo box's items are KeyValuePair&lt;string, string&gt;
        /// entries, not plain strings.
        /// </summary>
        private Dictionary<string, string> _dictUnit = new Dictionary<string, string>();

        public BillingItemWindow()
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            _dictUnit.Add("MILE", "MILE");
            _dictUnit.Add("UNIT", "UNIT");
            _dictUnit.Add("HOUR", "HOUR");
            _dictUnit.Add("PERCENT", "PERCENT");

            this.cbUnit.ItemsSource = _dictUnit;

            this.Loaded += new RoutedEventHandler(BillingItemWindow_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(BillingItemWindow_Closing);
            this.Closed += new EventHandler(BillingItemWindow_Closed);
        }

        void BillingItemWindow_Closed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only for an accepted dialog; Cancel or the title-bar close leaves the item
        /// untouched.
        /// </summary>
        void BillingItemWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == true)
            {
                BillingItem billingItem = (BillingItem)this.DataContext;

                if (this.cbUnit.SelectedItem != null)
                {
                    // The combo box is bound to the dictionary, so the selected item is a
                    // key/value pair and the unit is its Value.
                    KeyValuePair<string, string> item = (KeyValuePair<string, string>)this.cbUnit.SelectedItem;
                    billingItem.Unit = item.Value;
                }
                else
                {
                    billingItem.Unit = string.Empty;
                }

                // Both checks run without returning early, so a missing description and a missing
                // unit each show a message before the close is cancelled.
                if(billingItem.Description == null || billingItem.Description.Trim().Length == 0)
                {
                    MessageBox.Show("A 'Description' is required.", "Billing Item", MessageBoxButton.OK);
                    // Cancelling keeps the dialog open, but the item's Unit has already been
                    // overwritten above.
                    e.Cancel = true;
                }

                if (billingItem.Unit == null || billingItem.Unit.Trim().Length == 0)
                {
                    MessageBox.Show("A 'Unit' is required.", "Billing Item", MessageBoxButton.OK);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// A BillingItemsId of 0 marks an item not yet saved.
        /// </summary>
        void BillingItemWindow_Loaded(object sender, RoutedEventArgs e)
        {
            BillingItem billingItem = (BillingItem)this.DataContext;
            if(billingItem.BillingItemsId == 0)
            {
                this.Title = "Add New Billing Item";
            }
            else
            {
                // A unit outside the four fixed values leaves nothing selected; pressing OK then
                // sets Unit to empty and the close is refused.
                if (_dictUnit.ContainsValue(billingItem.Unit))
                {
                    foreach(var item in _dictUnit)
                    {
                        if(item.Value == billingItem.Unit)
                        {
                            this.cbUnit.SelectedItem = item;
                            break;
                        }
                    }                    
                }

                this.Title = "Edit Billing Item";
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {            
            // Setting DialogResult closes the dialog and raises Closing, where validation can
            // still cancel it.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {            
            this.DialogResult = false;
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
