/*
 * A plain confirmation dialog in which OK and Cancel set DialogResult, which closes a window shown
 * with ShowDialog and tells the caller which button was pressed. Window_Loaded and Window_Closed
 * tint and untint windows through WindowAnimationTool.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class PhoneNumberChildWindow
    {
        public PhoneNumberChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Closed += PhoneNumberChildWindow_Closed;
        }

        void PhoneNumberChildWindow_Closed(object sender, EventArgs e)
        {
            
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        { WindowAnimationTool.TintWindows(); }

        private void Window_Closed(object sender, EventArgs e)
        { WindowAnimationTool.UntintWindows(); }
    }
}
