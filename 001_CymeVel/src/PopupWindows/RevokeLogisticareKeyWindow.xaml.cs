/*
 * Asks for a passcode and closes with DialogResult true only on an exact, case-sensitive match of
 * the text box against a fixed string.
 */
namespace CymeVel.PopupWindows {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// RevokeLogisticareKeyWindow
    /// </summary>
    public partial class RevokeLogisticareKeyWindow : System.Windows.Window {
        
        public RevokeLogisticareKeyWindow() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// On a mismatch, a message is shown and DialogResult is set to false, which also closes a
        /// modal dialog.
        /// </summary>
        private void buttonGo_Click(object sender, RoutedEventArgs e) {
            if(textBoxPassCode.Text == "<PASSCODE>") {
                this.DialogResult = true;
                this.Close();
                return;
            }
            MessageBox.Show("Access denied.");
            this.DialogResult = false;
        }
    }
}
