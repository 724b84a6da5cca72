/*
 * Admin dialog for messaging mobile clients that run a given app version. On load it asks the
 * report service for today's per-version usage statistics and shows them in a grid. Picking a
 * version row lists that version's clients and fills in a default message and the version. Sending
 * takes the message, the version and the ids of the selected client rows, and calls the service
 * asynchronously. Its reply text is shown in a message box. The windows behind are tinted while
 * this one is open.
 */
using System.Windows;
using CymeVel.Tools;
using SVModel;
using System.Collections.ObjectModel;
using System;
using CymeVel.ReportService;
using System.Windows.Input;

namespace CymeVel.PopupWindows
{
    public partial class BroadcastMessageWindow : Window
    {
        public BroadcastMessageWindow()
        {
            this.InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.Loaded += new RoutedEventHandler(BroadcastMessageWindow_Loaded);
        }


        void BroadcastMessageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var ws = ((App)Application.Current).GetReportServiceClient();
            ws.GetMobileVesionsStatsForDateCompleted += new EventHandler<GetMobileVesionsStatsForDateCompletedEventArgs>(getLoginStatsProxy_GetMobileVesionsStatsForDateCompleted);
            // The date goes out as a short date string, so its format follows the current
            // culture's settings.
            ws.GetMobileVesionsStatsForDateAsync(((App)Application.Current).WCFToken, DateTime.Today.Date.ToShortDateString());
            // The wait cursor stays until the completed handler runs.
            this.Cursor = Cursors.Wait;
        }

        void getLoginStatsProxy_GetMobileVesionsStatsForDateCompleted(object sender, GetMobileVesionsStatsForDateCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // A failed call is reported here on the UI thread instead of reading e.Result.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // Rows in this grid drive the clients grid through the selection handler below.
            dataGridMobileStats.ItemsSource = e.Result;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so the user sees one message per
        /// click.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxMessage.Text))
            {
                MessageBox.Show("A message is required");
                return;
            }

            if (string.IsNullOrEmpty(textBoxVersion.Text))
            {
                MessageBox.Show("A version is required");
                return;
            }

            var svCollection = new ObservableCollection<int>();
            // Each selected row must be an SVClient, or the cast in the loop throws.
            foreach (SVClient client in dataGridClients.SelectedItems)
            {
                svCollection.Add(client.ScheduleViewerClientId);
            }

            // For example, selecting three client rows yields three ids; selecting none stops here
            // before any service call.
            if (svCollection.Count == 0)
            {
                MessageBox.Show("At least one client must be selected");
                return;
            }

            var ws = ((App)Application.Current).GetReportServiceClient();
            ws.SendMessageToSpecificVersionCompleted += new EventHandler<SendMessageToSpecificVersionCompletedEventArgs>(broadcaseMessageProxy_SendMessageToSpecificVersionCompleted);
            // The version and message are sent as typed, so any edits to the prefilled text are
            // what the clients receive.
            ws.SendMessageToSpecificVersionAsync(((App)Application.Current).WCFToken, svCollection, textBoxVersion.Text, textBoxMessage.Text);
            this.Cursor = Cursors.Wait;
        }

        void broadcaseMessageProxy_SendMessageToSpecificVersionCompleted(object sender, SendMessageToSpecificVersionCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // The service's reply is a string, shown to the user as it is.
            MessageBox.Show(e.Result);
        }

        private void dataGridMobileStats_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // With no row selected, the clients grid and text boxes keep their earlier contents.
            if(dataGridMobileStats.SelectedItem != null)
            {
                var stat = (SVModel.MobileVersionStat)dataGridMobileStats.SelectedItem;
                dataGridClients.ItemsSource = stat.Clients;
                // The default text embeds the selected version and can be edited before sending.
                textBoxMessage.Text = "MESSAGE FROM GALBEVAN CENTRAL - The version you are currently using, version " + stat.Version + ", is out of date and will soon not be supported. Please access the Google Play Store to update to the current version, version 3.4.5a.";
                textBoxVersion.Text = stat.Version;
            }
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tinting here is undone in Window_Closed, so the two always run as a pair over the
            // window's life.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
