/*
 * Edits the SVClient that the caller places in DataContext before the window is shown. On load it
 * binds the address control to the client's mailing address, tints the other windows, shows the
 * logo from a fixed uploads base URL plus the client's LogoFileUrl, and starts an asynchronous
 * time-zone fetch. When the zones arrive they fill the combo box and the client's stored zone is
 * preselected. Any later pick writes its Id straight back into the client, so the change is on the
 * object even if the dialog is cancelled. Closing untints the windows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class SVClientWindow : Window
    {
        public SVClientWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(SVClientWindow_Loaded);
            this.Closed += new System.EventHandler(SVClientWindow_Closed);
        }

        void SVClientWindow_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        void SVClientWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast needs DataContext to already be an SVClient when Loaded fires, because this
            // class never sets it.
            SVModel.SVClient client = (SVModel.SVClient)this.DataContext;
            SVServiceReference.Service1Client timeZoneClient = ((App)Application.Current).GetSVServiceClient();
            timeZoneClient.GetTimeZonesCompleted += new EventHandler<SVServiceReference.GetTimeZonesCompletedEventArgs>(client_GetTimeZonesCompleted);
            timeZoneClient.GetTimeZonesAsync();

            addrControl.DataContext = client.MailingAddress;
            WindowAnimationTool.TintWindows();
            string logoUrl = "http://uploads-host.example/uploads/" + client.LogoFileUrl;
            BitmapImage logoImage = new BitmapImage(new Uri(logoUrl, UriKind.Absolute));
            this.imgLogo.Source = logoImage;
        }

        void client_GetTimeZonesCompleted(object sender, SVServiceReference.GetTimeZonesCompletedEventArgs e)
        {
            // A failed or cancelled fetch leaves the combo box empty and tells the user nothing.
            if (e.Error != null || e.Cancelled)
                return;
            cboTimeZone.ItemsSource = e.Result;
            SVModel.SVClient client = (SVModel.SVClient)this.DataContext;
            if (!string.IsNullOrEmpty(client.TimeZoneId))
            {
                // Single needs exactly one zone whose Id equals the stored one. Setting
                // SelectedItem also raises cboTimeZone_SelectionChanged, which writes that same Id
                // back.
                cboTimeZone.SelectedItem = e.Result.Where(x => x.Id == client.TimeZoneId).Single();
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SVModel.SVClient c = (SVModel.SVClient)this.DataContext;
            SVModel.SVTimeZoneInfo ti = (SVModel.SVTimeZoneInfo)cboTimeZone.SelectedItem;
            c.TimeZoneId = ti.Id;
        }
    }
}
