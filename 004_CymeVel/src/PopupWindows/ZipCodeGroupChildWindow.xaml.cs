/*
 * A modal dialog for editing a ZipCodeGroup bound as its DataContext. OK and Cancel only set
 * DialogResult. The Closing handler then blocks an OK close while the group has no name. Loading
 * and closing tint and untint other windows through WindowAnimationTool.
 */
using CymeVel.Tools;
using SVModel;
using System;
using System.Windows;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for ZipCodeGroupChildWindow.xaml
    /// </summary>
    public partial class ZipCodeGroupChildWindow : Window
    {
        public ZipCodeGroupChildWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closing += ZipCodeGroupChildWindow_Closing;
        }

        /// <summary>
        /// This runs on every close, but only a true DialogResult triggers the name check, so
        /// Cancel and the title-bar close always go through.
        /// </summary>
        private void ZipCodeGroupChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the dialog result is OK, check that the zip code group has a name
            if (DialogResult.GetValueOrDefault())
            {
                // The cast throws if DataContext is not a ZipCodeGroup.
                var zctg = (ZipCodeGroup)DataContext;

                // A name made only of whitespace counts as missing.
                if (string.IsNullOrEmpty(zctg.Name) || string.IsNullOrWhiteSpace(zctg.Name))
                {
                    MessageBox.Show("A name for the Zip Code Group is required.");
                    // Cancelling the close keeps the dialog open so the user can type a name.
                    e.Cancel = true;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CymeVel.Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            CymeVel.Tools.WindowAnimationTool.UntintWindows();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
