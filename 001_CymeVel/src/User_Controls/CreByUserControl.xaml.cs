/*
 * Drives two labels from four text boxes. Each label's tooltip is its name box and date box joined
 * by a comma, and a label collapses while its name box is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class CreByUserControl : UserControl
    {
        public CreByUserControl()
        {
            // Required to initialize variables
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(CreByUserControl_Loaded);
        }

        private void CreByUserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Both labels are recomputed from all four boxes on every change, so the result does
            // not depend on which box raised the event. Example: a name with an empty date gives a
            // tooltip ending in ", ".
            textBlockCreBy.SetValue(System.Windows.Controls.ToolTipService.ToolTipProperty, textBoxCreBy.Text + ", " + textBoxCreByDateTime.Text);
            textBlockModBy.SetValue(System.Windows.Controls.ToolTipService.ToolTipProperty, textBoxModBy.Text + ", " + textBoxModByDateTime.Text);
            textBlockCreBy.Visibility = string.IsNullOrEmpty(textBoxCreBy.Text) ? Visibility.Collapsed : Visibility.Visible;
            textBlockModBy.Visibility = string.IsNullOrEmpty(textBoxModBy.Text) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
