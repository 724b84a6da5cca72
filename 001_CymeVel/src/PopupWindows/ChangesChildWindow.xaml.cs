/*
 * Shows the change history for a trip, an object or the client settings, and manages a trip's
 * billing history. On load, the window picks the settings or the general change-detail service
 * call based on Table, then shows either the result grid or a status message. The billing features
 * work on the public Trip field, which must be set before use. Opening the notes tab reloads
 * Trip.TripBillingHistory. The add, delete and note-edit handlers update that collection locally
 * and send matching service calls, and PaidTotal is recomputed from the collection after loads and
 * adds.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.Utils;
using SVModel;
using Microsoft.Win32;

namespace CymeVel.PopupWindows
{
    public partial class ChangesChildWindow
    {
        #region Constructor

        public ChangesChildWindow()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += ChangesChildWindow_Loaded;
            Closed += ChangesChildWindow_Closed;
            HeaderText = string.Empty;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Passed as the trip filter for general change history and required by
        /// BtnAddNewHistory_Click, which reads its Value.
        /// </summary>
        public Guid? TripGUID { get; set; }

        /// <summary>
        /// Null is sent as 0 through GetValueOrDefault in the change-detail request.
        /// </summary>
        public int? ObjectId { get; set; }

        public string HeaderText { get; set; }

        /// <summary>
        /// Settings selects a separate service call; any other value is sent as the table filter.
        /// </summary>
        public ChangeLog.ETableName Table { get; set; }

        #endregion Properties

        #region Window Event Handlers

        private void ChangesChildWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts with the grid hidden and a progress message showing, so the completion handlers
        /// only need to reveal the grid when rows arrive.
        /// </summary>
        private void ChangesChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            dataGridChanges.Visibility = Visibility.Collapsed;
            textBlockNoChanges.Visibility = Visibility.Visible;
            textBlockNoChanges.Text = "Getting change history...";
            textBoxHeading.Text = HeaderText;
            Cursor = System.Windows.Input.Cursors.Wait;

            ReportService.ReportingServiceClient rClient = ((App)Application.Current).GetReportServiceClient();
            if (Table == ChangeLog.ETableName.Settings)
            {
                rClient.GetSettingsChangeDetailCompleted += TSSettingChangeDetailCompleted;
                rClient.GetSettingsChangeDetailAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
            else
            {
                rClient.GetChangeDetail1Completed += GetHistoryProxy_GetChangeDetail1Completed;
                // The date range runs from 2000-01-01 to one year after today, both sent as short
                // date strings, which asks for effectively all recorded history of the object.
                rClient.GetChangeDetail1Async(((App)Application.Current).User.SVClientId,
                                           new DateTime(2000, 1, 1).ToShortDateString(),
                                           DateTime.Today.AddYears(1).ToShortDateString(),
                                           Table,
                                           ObjectId.GetValueOrDefault(),
                                           TripGUID,
                                           null);
            }
        }

        #endregion Window Event Handlers

        private void TSSettingChangeDetailCompleted(object sender, ReportService.GetSettingsChangeDetailCompletedEventArgs e)
        {
            // "No changes found." is set before the checks, so it is the text left showing when
            // the call succeeds with zero rows.
            textBlockNoChanges.Text = "No changes found.";
            Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
            {
                textBlockNoChanges.Text = "Unable to get change history.";
                return;
            }
            dataGridChanges.ItemsSource = e.Result;
            // Exactly one of the grid and the message is visible: the grid when there are rows,
            // the message when there are none.
            dataGridChanges.Visibility = e.Result.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            textBlockNoChanges.Visibility = e.Result.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        #region Data Members

        /// <summary>
        /// Trip whose billing history is shown and edited; when it is null the comments tab is
        /// hidden and tab changes are ignored.
        /// </summary>
        public CymeVel.Model.SchTrip Trip = null;
        /// <summary>
        /// Upper-cased header of the last handled tab, so reselecting the same tab does not reload
        /// billing history.
        /// </summary>
        private string currentTab = string.Empty;

        #endregion Data Members

        #region Button Event Handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult throws if the window was not opened with ShowDialog; the empty
            // catch swallows that.
            try
            {
                DialogResult = true;
            }
            catch 
            {
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        #endregion Button Event Handlers

        #region Web Service Event Handlers

        private void GetHistoryProxy_GetChangeDetail1Completed(object sender, ReportService.GetChangeDetail1CompletedEventArgs e)
        {
            textBlockNoChanges.Text = "No changes found.";
            Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null || e.Cancelled)
            {
                textBlockNoChanges.Text = "Unable to get change history.";
                return;
            }
            dataGridChanges.ItemsSource = e.Result;
            dataGridChanges.Visibility = e.Result.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            textBlockNoChanges.Visibility = e.Result.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion  Web Service Event Handlers

        #region Window Event Handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
            // The comments tab control is shown only when a trip was supplied.
            tcComments.Visibility = Trip == null ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        #endregion Window Event Handlers

        #region Button Event Handlers

        /// <summary>
        /// Exports the change grid to text through ExportDataGrid, then writes that text to the
        /// user-chosen file. Errors while opening or writing the file are shown in a message box.
        /// </summary>
        private void HistoryExcelExportButton_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter     = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                Cursor = System.Windows.Input.Cursors.Wait;

                var expObj = new ExportDataGrid();
                expObj.Export(dataGridChanges);
                
                Cursor = System.Windows.Input.Cursors.Arrow;

                try
                {
                    using (Stream writer = saveFileDialog.OpenFile())
                    {
                        using (var sw = new StreamWriter(writer))
                        {
                            sw.Write(expObj.ExportedData);
                            sw.Close();
                        }
                        
                        writer.Close();
                        MessageBox.Show("File '" + saveFileDialog.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void BtnDeleteTripBillingHistory_Click(object sender, RoutedEventArgs e)
        {
            // A non-admin user is refused only when the client id equals the specific value tested
            // here; non-admins of other clients can still delete.
            if(!((App)Application.Current).IsAdmin)
            {
                if(((App)Application.Current).User.SVClientId.Equals(17))
                {
                    MessageBox.Show("Admin rights required to delete billing history.");
                    return;
                }   
            }

            // The clicked button's DataContext is the billing row it sits on.
            TripBillingHistory tbh = (TripBillingHistory)((Button)sender).DataContext;

            if(MessageBox.Show("Are you SURE you want to delete this billing history item?", "Delete Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                Service1Client client = ((App)Application.Current).GetSVServiceClient();
                client.DeleteTripBillingHistoryCompleted += Client_DeleteTripBillingHistoryCompleted;
                client.DeleteTripBillingHistoryAsync(((App)Application.Current).WCFToken, 
                                                     ((App)Application.Current).User.SVClientId,
                                                     tbh.TripBillingHistoryId);
                // The row is removed locally right after the delete request is sent, without
                // waiting for its result; the completion handler is empty.
                Trip.TripBillingHistory.Remove(tbh);
            }
        }

        private void Client_DeleteTripBillingHistoryCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        { }

        private void BtnAddNewHistory_Click(object sender, RoutedEventArgs e)
        {
            var chWnd = new ChargeHistoryWindow(TripGUID.Value, true);
            chWnd.Closed += ChWnd_Closed;
            chWnd.ShowDialog();
        }

        /// <summary>
        /// Acts only when the child window closed with DialogResult true; cancelled or unset
        /// results add nothing.
        /// </summary>
        private void ChWnd_Closed(object sender, EventArgs e)
        {
            var wnd = (ChargeHistoryWindow)sender;

            if(wnd.DialogResult.HasValue)
            {
                if(wnd.DialogResult.Value == true)
                {
                    var tbh = (TripBillingHistory)wnd.DataContext;
                    // Subscribing here makes later note edits on the new row get saved by
                    // Tbh_PropertyChanged.
                    tbh.PropertyChanged += Tbh_PropertyChanged;

                    // The collection may still be null if the notes tab was never opened, so it is
                    // created before adding.
                    if(Trip.TripBillingHistory == null)
                        Trip.TripBillingHistory = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>();

                    Trip.TripBillingHistory.Add((TripBillingHistory)wnd.DataContext);
                    ((App)Application.Current).GetSVServiceClient().AddNewTripBillingHistoryAsync(((App)Application.Current).WCFToken,
                                                                                                  ((App)Application.Current).User.SVClientId,
                                                                                                  tbh,
                                                                                                  ((App)Application.Current).User.Email);
                    
                    UpdatePaidTotal();
                }
            }
        }

        /// <summary>
        /// Only changes to Note are pushed to the service, sending the row id and its new note
        /// text.
        /// </summary>
        private void Tbh_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Note")
            {
                var tbh = (TripBillingHistory)sender;
                ((App)Application.Current).GetSVServiceClient().UpdateTripBillingHistoryNoteAsync(((App)Application.Current).WCFToken,
                                                                                                    ((App)Application.Current).User.SVClientId,
                                                                                                    tbh.TripBillingHistoryId,
                                                                                                    tbh.Note);
 
            }
        }

        /// <summary>
        /// Resets PaidTotal to zero, then adds each row's payment amount. Trip and its
        /// TripBillingHistory must be non-null.
        /// </summary>
        protected void UpdatePaidTotal()
        {
            var tripProxy = Trip;
            PaidTotal = 0;
            foreach(TripBillingHistory th in tripProxy.TripBillingHistory)
            {
                UpdateHistoryPaidTotal(th);
            }
        }

        /// <summary>
        /// Counts a row only when Amount has a value and the string form of Type contains "PAYMENT"
        /// in any letter case. Example: rows of a payment-named type with 40 and 10 plus a row of
        /// another type with 25 give 50.
        /// </summary>
        private void UpdateHistoryPaidTotal(TripBillingHistory th)
        {   
            if(th.Amount != null)
            {
                if(th.Type.ToString().IndexOf("PAYMENT", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    PaidTotal += th.Amount.Value;
                }
            }
        }

        public decimal PaidTotal { get; set; }

        /// <summary>
        /// Reacts only to a newly selected tab when a Trip is present; any exception in the reload
        /// is swallowed.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((TabControl) sender).SelectedItem == null || Trip == null)
                return;

            string hdr = ((TabItem) ((TabControl) sender).SelectedItem).Header.ToString().ToUpper();

            if (hdr == currentTab)
                return;

            currentTab = hdr;

            try
            {
                // Only the notes tab triggers a reload. The grid is cleared and the trip's
                // collection is replaced by an empty one until the service replies.
                if (((TabItem) ((TabControl) sender).SelectedItem).Header.ToString().ToUpper() == "NOTES")
                {
                    var app = (App) Application.Current;
                    var client = app.GetSVServiceClient();

                    {
                        dgBillingHistory.ItemsSource = null;
                        var tripProxy = Trip;
                        tripProxy.TripBillingHistory = new System.Collections.ObjectModel.ObservableCollection<TripBillingHistory>();

                        
                        client.GetTripBillingHistoryCompleted += ChargeHistoryClient_GetTripBillingHistoryCompleted;
                        client.GetTripBillingHistoryAsync(app.WCFToken, app.User.SVClientId, tripProxy.TripGUID);
                        Cursor = System.Windows.Input.Cursors.Wait;
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Each returned row gets the note-change handler before the collection is bound, so later
        /// edits in the grid are saved. PaidTotal is then recomputed from the fresh rows.
        /// </summary>
        private void ChargeHistoryClient_GetTripBillingHistoryCompleted(object sender, GetTripBillingHistoryCompletedEventArgs e)
        {
            Cursor = System.Windows.Input.Cursors.Arrow;
            var tripProxy = Trip;

            foreach(TripBillingHistory th in e.Result)
            {
                th.PropertyChanged += Tbh_PropertyChanged;
            }

            tripProxy.TripBillingHistory = e.Result;
            dgBillingHistory.ItemsSource = tripProxy.TripBillingHistory;

            UpdatePaidTotal();
        }

        #endregion Button Event Handlers
    }
}
