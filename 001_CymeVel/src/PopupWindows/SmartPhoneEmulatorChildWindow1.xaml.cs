/*
 * A centered dialog that tints the other windows while it is open and untints them when it closes.
 * The login button sends today's date and the three text box values to Login1Async on the Service2
 * proxy, and OK and Cancel only set DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class SmartPhoneEmulatorChildWindow1 : Window
    {
        public SmartPhoneEmulatorChildWindow1()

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

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            Service2Client loginProxy = ((App)Application.Current).GetService2Proxy();
            loginProxy.Login1Completed += new EventHandler<Login1CompletedEventArgs>(loginProxy_Login1Completed);
            // The date goes as ToShortDateString, so its format follows the current culture. The
            // first argument is a fixed 0.
            loginProxy.Login1Async(0, DateTime.Today.ToShortDateString(), textBoxLogin.Text, textBoxRun.Text, textBoxVehic.Text);
        }

        void loginProxy_Login1Completed(object sender, Login1CompletedEventArgs e)
        {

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
