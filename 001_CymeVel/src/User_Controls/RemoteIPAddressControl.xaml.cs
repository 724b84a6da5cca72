/*
 * Code-behind for an admin panel that lists a client's remote IP addresses and saves edits to
 * them. Choosing an address shows its login history for a date range, and either grid can be saved
 * as a CSV file. Other tabs show client and local time-zone offsets, request a schedule load for a
 * date, fetch run statistics for the past hour, and send a test pair of web requests. Service
 * calls are asynchronous: each handler starts a call on a proxy from App and binds or reports the
 * result in its matching Completed handler.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Utils;
using Microsoft.Win32;

using SVModel;
using CymeVel.Tools;

using System.Net;

namespace CymeVel.User_Controls {
    public partial class RemoteIPAddressControl : UserControl {
        public RemoteIPAddressControl() {
            InitializeComponent();
            Loaded += RemoteIPAddressControl_Loaded;
        }

        /// <summary>
        /// Both date pickers start at today, so the history range is valid before any row is
        /// selected.
        /// </summary>
        void RemoteIPAddressControl_Loaded(object sender, RoutedEventArgs e) {
            datePickerToDate.SelectedDate = datePickerFromDate.SelectedDate = DateTime.Today;

            Service1Client getDataProxy = ((App)Application.Current).GetSVServiceClient();
            getDataProxy.GetRemoteIPAddressesCompleted += getDataProxy_GetRemoteIPAddressesCompleted;
            getDataProxy.GetRemoteIPAddressesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// On error only the message is shown and the address grid stays unbound.
        /// </summary>
        void getDataProxy_GetRemoteIPAddressesCompleted(object sender, GetRemoteIPAddressesCompletedEventArgs e) {
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // The handlers are attached before binding, so each edit the grid makes to an address
            // raises PropertyChanged and is sent to the service.
            foreach (RemoteIPAddress address in e.Result) {
                address.PropertyChanged += addr_PropertyChanged;
            }
            dataGridRemoteIP.ItemsSource = e.Result;
        }

        /// <summary>
        /// Any property change sends the address's current IPAddress, IsAllowed and Name in one
        /// update call. No Completed handler is attached, so the result of the update is not read
        /// here.
        /// </summary>
        void addr_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            RemoteIPAddress address = (RemoteIPAddress)sender;
            ((App)Application.Current).GetSVServiceClient().UpdateRemoteIPAddressAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, address.IPAddress, address.IsAllowed, address.Name);
        }

        private void dataGridRemoteIP_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            BindHistoryGrid();
        }

        /// <summary>
        /// Called for both a selection change and the date button, so new dates re-query the
        /// selected address.
        /// </summary>
        private void BindHistoryGrid() {
            textBlockIPAddressLabel.Text = String.Empty;
            RemoteIPAddress selectedIPAddress = (RemoteIPAddress)dataGridRemoteIP.SelectedItem;

            if (selectedIPAddress != null) {
                textBlockIPAddressLabel.Text = selectedIPAddress.Name;
                // If either picker has been cleared, the label still shows the selected name but
                // no history request is made.
                if (datePickerFromDate.SelectedDate == null || datePickerToDate.SelectedDate == null) return;
                Service1Client getLoginHistoryProxy = ((App)Application.Current).GetSVServiceClient();
                getLoginHistoryProxy.GetLoginLogsForAddressCompleted += getLoginHistoryProxy_GetLoginLogsForAddressCompleted;
                // Dates are sent as ToShortDateString text, so their format follows the current
                // culture.
                getLoginHistoryProxy.GetLoginLogsForAddressAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, datePickerFromDate.SelectedDate.Value.ToShortDateString(), datePickerToDate.SelectedDate.Value.ToShortDateString(), selectedIPAddress.IPAddress);
            }
            else {
                // The null check covers a selection change that fires before the history grid
                // exists.
                if (dataGridLoginHistory != null) dataGridLoginHistory.ItemsSource = null;
            }
        }

        void getLoginHistoryProxy_GetLoginLogsForAddressCompleted(object sender, GetLoginLogsForAddressCompletedEventArgs e) {
            dataGridLoginHistory.ItemsSource = e.Result;
        }

        private void buttonGetDate_Click(object sender, RoutedEventArgs e) {
            BindHistoryGrid();
        }

        private void btnIPExcelExport_Click(object sender, RoutedEventArgs e) {
            ExportToExcel(dataGridRemoteIP);
        }

        /// <summary>
        /// The caller chooses which grid is written, so the IP list and the login history share
        /// this routine.
        /// </summary>
        private void ExportToExcel(DataGrid useDataGrid) {
            var dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            if (dlg.ShowDialog() == true) {
                // The wait cursor covers only the in-memory export; the file write happens
                // afterwards.
                this.Cursor = Cursors.Wait;
                ExportDataGrid exporter = new ExportDataGrid();
                exporter.Export(useDataGrid);
                this.Cursor = Cursors.Arrow;

                // The flag is set only after the write and close succeed, so the success message
                // is skipped whenever an exception was shown.
                var fileCreated = false;
                try {
                    using (var stream = dlg.OpenFile()) {
                        using (var sw = new StreamWriter(stream)) {
                            sw.Write(exporter.ExportedData);
                            sw.Close();
                        }
                        stream.Close();
                        fileCreated = true;
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }

                if (fileCreated)
                    MessageBox.Show(String.Format("File '{0}' created.", dlg.SafeFileName), "Excel Export", MessageBoxButton.OK);
            }

        }

        private void tabControlMain_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            TabControl tab = (TabControl)sender;
            if (tab.SelectedItem == null) return;

            TabItem item = (TabItem)tab.SelectedItem;
            // Only tabs whose header text starts with "Time Zone" fill these fields.
            if (item.Header.ToString().StartsWith("Time Zone")) {
                tbClientIsDaylightSavingsTime.Text = UtilTool._isDaylightSavingsTime.ToString();
                tbClientBaseTimeZoneOffset.Text = UtilTool._clientBaseTimeZoneOffset.ToString();
                // The client offset adds one hour when UtilTool reports daylight saving time; for
                // example, a base offset of -05:00 with daylight saving time shows -04:00.
                tbClientTimeSpan.Text = UtilTool._clientBaseTimeZoneOffset.Add(UtilTool._isDaylightSavingsTime ? TimeSpan.FromHours(1) : TimeSpan.FromHours(0)).ToString();

                tbLocalIsDaylightSavingsTime.Text = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now).ToString();
                // The local machine's offset is worked out the same way, from the base UTC offset
                // and whether DateTime.Now is in daylight saving time.
                tbLocalTimeSpan.Text = TimeZoneInfo.Local.BaseUtcOffset.Add(TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? TimeSpan.FromHours(1) : TimeSpan.FromHours(0)).ToString();

                TimeSpan tsLocalOffset = TimeZoneInfo.Local.BaseUtcOffset.Add(TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? TimeSpan.FromHours(1) : TimeSpan.FromHours(0));

                tbTimeZoneDif.Text = (UtilTool.TimeZoneDif).ToString();
                tbTimeNowForClient.Text = UtilTool.NowForClient().ToString();
            }
        }

        private void btnExcelLoginHistory_Click(object sender, RoutedEventArgs e) {
            ExportToExcel(dataGridLoginHistory);
        }

        private void btnGetNow_Click(object sender, RoutedEventArgs e) {
            tbTimeNowForClient.Text = UtilTool.NowForClient().ToString();
        }

        /// <summary>
        /// Both requests run synchronously on the UI thread, so the window does not respond until
        /// they return.
        /// </summary>
        private void btnTransitTest_Click(object sender, RoutedEventArgs e) {
            //Get the token
            string url = "https://api.broker.example/ext/auth/oauth/v2/authorize?response_type=token" +
                "&client_id=YOUR_CLIENT_ID" +
                "&redirect_uri=https://client.portal.example" +
                "&scope=atms";
            // A GET to the authorize endpoint, whose whole response body is read as the token
            // text.
            WebRequest wrGETURLToken = WebRequest.Create(url);

            Stream objStreamToken = wrGETURLToken.GetResponse().GetResponseStream();
            StreamReader strReaderToken = new StreamReader(objStreamToken);
            string tokenValue = strReaderToken.ReadToEnd();

            string tlprebeta_url = "https://api.broker.example/ext/auth/oauth/v2/authorize";

            WebRequest tlPreBetaRequest = WebRequest.Create(tlprebeta_url);
            tlPreBetaRequest.Method = "POST";
            // The token text is ASCII-encoded and posted as the raw request body.
            byte[] postdata = Encoding.ASCII.GetBytes(tokenValue);
            // ContentLength is set before GetRequestStream is called, because the request headers
            // go out when that stream is opened.
            tlPreBetaRequest.ContentLength = postdata.Length;
            Stream post = tlPreBetaRequest.GetRequestStream();
            post.Write(postdata, 0, postdata.Length);
            post.Close();
            Stream recieveStreamTLPreBeta = tlPreBetaRequest.GetResponse().GetResponseStream();
            StreamReader strReaderTLPreBeta = new StreamReader(recieveStreamTLPreBeta);
            string tlPreBetaResponse = strReaderTLPreBeta.ReadToEnd();
        }

        /// <summary>
        /// Without a date nothing is sent, because the date is part of the request.
        /// </summary>
        private void buttonLoadSch_Click(object sender, RoutedEventArgs e) {
            if (datePickerLoadSch.SelectedDate == null) {
                MessageBox.Show("Please select date.");
                return;
            }

            var svc = ((App)Application.Current).GetBrokerageServiceProxy();
            svc.LoadScheduleCompleted += loadSchProxy_LoadScheduleCompleted;
            svc.LoadScheduleAsync(((App)Application.Current).User.SVClientId, datePickerLoadSch.SelectedDate.Value.ToShortDateString());
            // The wait cursor is set after the call starts and is reset only by the Completed
            // handler.
            Cursor = Cursors.Wait;
        }

        private void loadSchProxy_LoadScheduleCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            // The cursor is restored whether or not the call failed; e.Error is not checked.
            Cursor = Cursors.Arrow;
        }

        private void btnDailyTask_Click(object sender, RoutedEventArgs e) {
            // The confirmation is asked for only when the text box holds a fixed code. Even after
            // OK, no task runs and only a notice is shown.
            if (textBoxDailyTaskCode.Text.Equals("galbevan!")) {
                if (MessageBox.Show("Run daily task?", "", MessageBoxButton.OKCancel) == MessageBoxResult.OK) {
                    MessageBox.Show("Run daily task - No longer supported");
                }
            }
            else MessageBox.Show("Daily task code incorrect.");
        }

        /// <summary>
        /// Restores the cursor and reports that the daily task has started.
        /// </summary>
        void Client_DoDailyTaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            Cursor = Cursors.Arrow;
            MessageBox.Show("Daily task initiated.");
        }

        private void buttonGetRideStats_Click(object sender, RoutedEventArgs e) {
            ReportingServiceClient svc = ((App)Application.Current).GetReportServiceClient();
            svc.GetRunStatsCompleted += GetRunStatProxy_GetRunStatsCompleted;

            // The window covers the last hour in UTC. Both bounds are sent as culture-formatted
            // ToString text.
            DateTime timeMin = DateTime.UtcNow.AddHours(-1);
            DateTime timeMax = DateTime.UtcNow;

            svc.GetRunStatsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, timeMin.ToString(), timeMax.ToString());
        }

        private void GetRunStatProxy_GetRunStatsCompleted(object sender, GetRunStatsCompletedEventArgs e) {
            // Failure is detected through the errorMsg field of the event arguments, not e.Error;
            // a non-empty message leaves the grid unchanged.
            if (!string.IsNullOrEmpty(e.errorMsg)) {
                MessageBox.Show(e.errorMsg);
                return;
            }

            dgRunStats.ItemsSource = e.Result;
        }       

        private void testQueue_Click(object sender, RoutedEventArgs e) {
        }

        private void Tst_TestQueueCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            
        }
    }
}
