/*
 * Lets the user enter a new address location and returns it in DataContext. Loaded gives the
 * address control a blank NAddressLocation with every text field set to an empty string. OK copies
 * that same object into the window's DataContext with a true result. Cancel sets DataContext to
 * null with a false result, so callers get null unless OK was pressed.
 */
using CymeVel.Tools;
using SchAlgoLib.Model;
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CymeVel.PopupWindows
{
    public partial class CommonLocWindow : Window
    {
        public CommonLocWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(CommonLocWindow_Loaded);
            this.Closed += CommonLocWindow_Closed;
        }

        void CommonLocWindow_Closed(object sender, EventArgs e)
        {
        }

        void CommonLocWindow_Loaded(object sender, RoutedEventArgs e)
        {
            addrControl1.DataContext = new NAddressLocation { Address1 = string.Empty, Address = string.Empty, City = string.Empty, Phone = string.Empty, State = string.Empty, Zip = string.Empty, LocationName = string.Empty };
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DataContext = (NAddressLocation)addrControl1.DataContext;
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
            this.DialogResult = false;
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
