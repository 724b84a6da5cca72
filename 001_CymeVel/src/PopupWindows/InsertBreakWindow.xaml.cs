/*
 * Asks for a break length in minutes. OK sets DialogResult to true, which starts closing; the
 * Closing handler then parses the text and cancels the close if it is not a number, otherwise it
 * stores BreakMinutes for the caller. Other windows are tinted while it is open.
 */
using System.Windows;

namespace CymeVel.PopupWindows
{
    public partial class InsertBreakWindow : Window
    {
        public InsertBreakWindow()
        {
            InitializeComponent();
            this.Loaded += InsertBreakWindow_Loaded;
            Closed += InsertBreakWindow_Closed;
            Closing += InsertBreakWindow_Closing;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void InsertBreakWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the OK path is validated; Cancel closes with BreakMinutes left at its previous
            // value, 0 by default.
            if (DialogResult == true)
            {
                double breakMinutes = 0;
                // TryParse uses the current culture: "15" gives 15, while "abc" keeps the dialog
                // open for correction.
                if (!double.TryParse(textBoxBreakMinutes.Text, out breakMinutes))
                {
                    MessageBox.Show("Invalid break minutes.");
                    e.Cancel = true;
                    return;
                }

                BreakMinutes = breakMinutes;
            }
        }
        private void InsertBreakWindow_Closed(object sender, System.EventArgs e)
        {
            Tools.WindowAnimationTool.UntintWindows();
        }
        private void InsertBreakWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Tools.WindowAnimationTool.TintWindows();
        }

        /// <summary>
        /// Read by the caller after ShowDialog returns true.
        /// </summary>
        public double BreakMinutes { get; set; }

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
