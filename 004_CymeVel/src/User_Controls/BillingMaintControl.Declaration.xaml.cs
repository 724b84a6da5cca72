using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Логика взаимодействия для BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
    }
}
