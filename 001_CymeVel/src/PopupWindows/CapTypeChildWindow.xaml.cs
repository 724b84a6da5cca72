/*
 * Collects a capacity type and a description and, when OK passes validation, hands them back as an
 * NCapcityType placed in DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using System.ComponentModel;
using SchAlgoLib.Model;

namespace CymeVel.PopupWindows
{
    public partial class CapTypeChildWindow : Window
    {
        #region Constructor

        public CapTypeChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closing += new CancelEventHandler(CapTypeChildWindow_Closing);
            this.Closed += new EventHandler(CapTypeChildWindow_Closed);
        }

        private void CapTypeChildWindow_Closed(object sender, EventArgs e)
        {
        }

        private void CapTypeChildWindow_Closing(object sender, CancelEventArgs e)
        {
            // Validation runs only when OK has set DialogResult to true; Cancel or the close box
            // closes the window without checks.
            if (DialogResult.HasValue)
            {
                if (DialogResult.Value)
                {
                    if (tbCapType.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("Capacity Type is required.");
                        // Cancelling the close keeps the dialog open for the required field; text
                        // made only of whitespace counts as empty.
                        e.Cancel = true;
                        return;
                    }

                    // The result is passed back through DataContext; CapacityType keeps the
                    // untrimmed text.
                    this.DataContext = new NCapcityType() { CapacityType = tbCapType.Text, Description = tbDescription.Text };
                }
            }
        }

        #endregion Constructor

        #region event handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pairs with Window_Closed to remove the tint on close.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
        #endregion
    }
}
