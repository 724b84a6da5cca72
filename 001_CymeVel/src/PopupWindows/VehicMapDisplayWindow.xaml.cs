/*
 * A dialog centered on screen whose OK and Cancel buttons only set DialogResult, which closes it
 * when it is opened with ShowDialog. Window_Loaded calls TintWindows and Window_Closed calls
 * UntintWindows, so the tint lasts exactly as long as the window is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class VehicMapDisplayWindow : Window
    {
        public VehicMapDisplayWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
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
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
