/*
 * Edits a WorkerRoleTask that the caller places in DataContext before showing the window, and can
 * run the task on demand. On load, a task with RowId 0 counts as new and gets combo boxes filled
 * with the TaskInterval and TaskType enum names. An existing task shows read-only text blocks
 * instead, so its interval and type can't be changed here. The combo handlers parse the chosen
 * name back into the enum on the task. The run button starts an MTM import through the report
 * service with SVClientId and the task's FTP and email settings, and reports the result in a
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using SVModel;
using CymeVel.ReportService;

namespace CymeVel.PopupWindows
{
    public partial class ClientTaskWindow : Window
    {
        /// <summary>
        /// Client id sent with the import request. Nothing in this window assigns it, so the caller
        /// must set it.
        /// </summary>
        public int SVClientId { get; set; }
        public ClientTaskWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(ClientTaskWindow_Loaded);
        }

        void ClientTaskWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast requires DataContext to be a WorkerRoleTask by the time Loaded fires, or it
            // throws.
            var workRoleTask = (WorkerRoleTask)DataContext;
            if (workRoleTask.RowId == 0)
            {
                comboBoxInterval.Visibility = System.Windows.Visibility.Visible;
                comboBoxType.Visibility = System.Windows.Visibility.Visible;
                textBlockInterval.Visibility = System.Windows.Visibility.Hidden;
                textBlockType.Visibility = System.Windows.Visibility.Hidden;
                var taskInterval = App.GetEnumStrings<WorkerRoleTask.TaskInterval>();
                var taskType = App.GetEnumStrings<WorkerRoleTask.TaskType>();
                comboBoxInterval.ItemsSource = taskInterval;
                comboBoxType.ItemsSource = taskType;
            }
            else
            {
                comboBoxInterval.Visibility = System.Windows.Visibility.Hidden;
                comboBoxType.Visibility = System.Windows.Visibility.Hidden;
                textBlockInterval.Visibility = System.Windows.Visibility.Visible;
                textBlockType.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void comboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var workRoleTask = (WorkerRoleTask)DataContext;
            try
            {
                // Parsing ignores case. If SelectedItem is null, ToString throws, and the empty
                // catch leaves Type unchanged.
                workRoleTask.Type = (WorkerRoleTask.TaskType)Enum.Parse(typeof(WorkerRoleTask.TaskType), comboBoxType.SelectedItem.ToString(), true);
            }
            catch  { }
        }

        private void comboBoxInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var workRoleTask = (WorkerRoleTask)DataContext;
            try
            {
                // Same parse as for Type. A failure leaves the task's Interval as it was.
                workRoleTask.Interval = (WorkerRoleTask.TaskInterval)Enum.Parse(typeof(WorkerRoleTask.TaskInterval), comboBoxInterval.SelectedItem.ToString(), true);
            }
            catch { }
        }

        private void _btnRunTask_Click(object sender, RoutedEventArgs e)
        {
            var workRoleTask = (WorkerRoleTask)DataContext;
            // Only MTMImport tasks start anything. A click for any other type does nothing.
            if (workRoleTask.Type == WorkerRoleTask.TaskType.MTMImport)
            {
                var runTaskProxy = App.Current.GetReportServiceClient();
                runTaskProxy.DoMTMImportCompleted += runTaskProxy_DoMTMImportCompleted;
                runTaskProxy.DoMTMImportAsync(SVClientId, workRoleTask.FTPAddress, workRoleTask.FTPUserName, workRoleTask.FTPPassword, workRoleTask.EmailAddresses, workRoleTask.UserString1);
            }
        }

        void runTaskProxy_DoMTMImportCompleted(object sender, DoMTMImportCompletedEventArgs e)
        {
            // There are three outcomes: a call error, a false Result with the service's errorMsg,
            // or success.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            MessageBox.Show("Success!");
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
