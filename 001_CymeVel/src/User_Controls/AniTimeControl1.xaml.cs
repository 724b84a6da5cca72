/*
 * A second animated time display whose code only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class AniTimeControl1 : UserControl
    {
        public AniTimeControl1()
        {
            InitializeComponent();
        }
    }
}
