/*
 * Dialog for entering or editing a driver no-show reason. On load, the reason's current text fills
 * the text box. Add/Edit writes the trimmed text back into NoShowReason, and Cancel sets IsCancel,
 * so the caller inspects both after the window closes.
 */
using SVModel;
using System.Windows;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for DriverNoShowMessageChildWindow.xaml
    /// </summary>
    public partial class DriverNoShowMessageChildWindow : Window
    {
        public bool IsEdit { get; private set; }
        public bool IsCancel { get; private set; }
        public DriverNoShowReason NoShowReason { get; private set; } = new DriverNoShowReason();
        public DriverNoShowMessageChildWindow(DriverNoShowReason reason, bool isEdit)
        {
            InitializeComponent();

            if (reason != null)
            {
                // The dialog then edits the caller's object itself rather than a fresh one.
                NoShowReason = reason;
            }

            IsEdit = isEdit;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBoxNoShowReason.Text = this.NoShowReason.Reason;
            this.textBoxNoShowReason.Focus();
        }
        private void buttonAddEdit_Click(object sender, RoutedEventArgs e)
        {
            // Empty text keeps the previous Reason, but whitespace-only text passes this check and
            // trims to an empty string.
            if (!string.IsNullOrEmpty(this.textBoxNoShowReason.Text))
            {
                this.NoShowReason.Reason = this.textBoxNoShowReason.Text.Trim();
            }
            this.Close();
        }
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing from the title bar leaves this false, the same as Add/Edit.
            this.IsCancel = true;
            this.Close();
        }
    }
}
