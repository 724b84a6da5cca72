/*
 * Shows an editable zip code group that is bound as the DataContext and checks its name before the
 * dialog may close. Both buttons only set DialogResult, which closes the window and raises
 * Closing. Closing rejects an OK when the name is missing, and the Loaded and Closed handlers pair
 * TintWindows with UntintWindows.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System;
using CymeVel.Tools;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class ZipCodeGroupChildWindow : Window
    {
        public ZipCodeGroupChildWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closing += new CancelEventHandler(ZipCodeGroupChildWindow_Closing);
        }

        void ZipCodeGroupChildWindow_Closing(object sender, CancelEventArgs e)
        {
            // Validation runs only for an OK close, so Cancel or the title-bar close always
            // succeeds.
            if (this.DialogResult == true)
            {
                
                ZipCodeGroup item = (ZipCodeGroup)this.DataContext;
                // The trim check also rejects a name made only of spaces, such as "   ".
                if (String.IsNullOrEmpty(item.Name) || (item.Name.Trim().Length == 0))
                {
                    MessageBox.Show("A name for the Zip Code Group is required.");
                    // Cancelling the close keeps the dialog open so the name can be corrected.
                    e.Cancel = true;
                }
                
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

     }
}
