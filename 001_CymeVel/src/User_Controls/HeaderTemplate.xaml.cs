/*
 * Code-behind for a user control that has no logic beyond loading its XAML in the constructor.
 */
using SchAlgoLib;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for HeaderTemplate.xaml
    /// </summary>
    public partial class HeaderTemplate : UserControl
    {
        public HeaderTemplate(){this.InitializeComponent();}
    }
}
