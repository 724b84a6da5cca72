using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// The editor of the standard trip sheet's header on the Reports page.
    /// </summary>
    public partial class LogisticareHeaderControl : UserControl
    {
        public LogisticareHeaderControl()
        {
            InitializeComponent();
        }
    }
}
