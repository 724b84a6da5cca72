/*
 * Loads employee time records for a date range and employee ids through the reporting service and
 * turns them into printable sheets or CSV files. GenerateReport only starts the asynchronous call.
 * The completion handler replaces EmployeeTimeList and then raises OnDataLoaded. The panel and
 * export methods read EmployeeTimeList, so they depend on a completed load, since the list is null
 * before the first one. Each export asks for a file with a save dialog and reports the result in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel.User_Controls;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media;
using System.IO;

namespace CymeVel.Utils
{
    public class TimeKeepingPrintUtil
    {
        /// <summary>
        /// Replaced by a new collection on every completed call, so readers should take it again
        /// after each OnDataLoaded.
        /// </summary>
        public ObservableCollection<EmployeeTimeByDateExt> EmployeeTimeList { get; set; }

        public event DataLoaded OnDataLoaded;

        public delegate void DataLoaded(object sender);

        /// <summary>
        /// The dates travel as short-date strings in the current culture, along with the app token
        /// and the user's client id.
        /// </summary>
        public void GenerateReport(DateTime fromDate, DateTime toDate, ObservableCollection<int> employeeIds)
        {
            ReportService.ReportingServiceClient timeKeepingProxy = App.Current.GetReportServiceClient();
            timeKeepingProxy.GetEmployeeTimeByDateCompleted += new EventHandler<ReportService.GetEmployeeTimeByDateCompletedEventArgs>(getTimeKeepingDataProxy_GetEmployeeTimeByDateCompleted);
            timeKeepingProxy.GetEmployeeTimeByDateAsync(App.Current.WCFToken, App.Current.User.SVClientId, employeeIds, fromDate.ToShortDateString(), toDate.ToShortDateString());
        }

        void getTimeKeepingDataProxy_GetEmployeeTimeByDateCompleted(object sender, ReportService.GetEmployeeTimeByDateCompletedEventArgs e)
        {
            EmployeeTimeList = new ObservableCollection<EmployeeTimeByDateExt>();
            // A failed or cancelled call leaves the list empty; OnDataLoaded is still raised.
            if (e.Error == null && !e.Cancelled)
            {
                foreach (SVModel.EmployeeTimeByDate item in e.Result)
                {
                    EmployeeTimeByDateExt xItrip = new EmployeeTimeByDateExt(item);
                    EmployeeTimeList.Add(new EmployeeTimeByDateExt(item));
                }
            }

            // The null check skips the raise when nobody has subscribed.
            if (OnDataLoaded != null)
            {
                OnDataLoaded(this);
            }
        }

        public void PopulateStackPanelWithReports(StackPanel myStackPanel)
        {

            myStackPanel.Children.Clear();
            // Employees are grouped by name, not id, so two employees sharing a name end up on one
            // sheet. Sheets come out in name order.
            foreach (string emp in EmployeeTimeList.OrderBy(x => x.EmpTimeByDate.EmployeeName).Select(x => x.EmpTimeByDate.EmployeeName).Distinct())
            {
                List<EmployeeTimeByDateExt> empList = EmployeeTimeList.Where(x => x.EmpTimeByDate.EmployeeName == emp).OrderBy(x => x.EmpTimeByDate.Date).ToList();
                // Each group comes from an existing name, so it has at least one record and
                // Min/Max cannot fail. They give the sheet's date span.
                DateTime min = empList.Select(x => x.EmpTimeByDate.Date).Min();
                DateTime max = empList.Select(x => x.EmpTimeByDate.Date).Max();

                // Rows are added in date order, and each sheet is wrapped in a fixed-width white
                // border and stacked in the panel.
                DriverTimeSheet sheet = new DriverTimeSheet(min, max, emp);
                foreach (EmployeeTimeByDateExt eRow in empList)
                {
                    sheet.AddRow(eRow);
                }

                Border myBorder = new Border();
                myBorder.Width = 1056;
                myBorder.Background = new SolidColorBrush(Colors.White);
                myBorder.Child = sheet;
                myStackPanel.Children.Add(myBorder);
            }

        }

        private void eRow_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        internal void ExcelExport()
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // The CSV text is built before the file is opened, so a failure while building it
                // escapes this method's try block.
                string csvString = CreateExcelExport();
                bool fileCreated = false;

                try
                {
                    using (Stream s = dlg.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(csvString);
                            sw.Close();
                        }
                        s.Close();

                        // Set only after the writer and stream closed without an exception, so the
                        // success message is skipped whenever the catch ran.
                        fileCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (fileCreated)
                {
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }

            }

        }

        /// <summary>
        /// Writes the header first, then one row per record in list order, which is not sorted by
        /// name as the panel is.
        /// </summary>
        private string CreateExcelExport()
        {
            string csvStr = string.Empty;

            csvStr += EmployeeTimeByDateExt.GetExcelHeader();

            foreach (EmployeeTimeByDateExt item in EmployeeTimeList)
            {
                csvStr += item.ToExcelRow();
            }

            return csvStr;
        }

        internal void ExcelExportBreakDetail(EmployeeTimeByDateExt empTimeByDate)
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // The same save flow as ExcelExport, but the content is the break-detail report of
                // the single record passed in.
                string csvString = empTimeByDate.GetBreakDetailReport();
                bool fileCreated = false;

                try
                {
                    using (Stream s = dlg.OpenFile())
                    {
                        using (StreamWriter sw = new StreamWriter(s))
                        {
                            sw.Write(csvString);
                            sw.Close();
                        }
                        s.Close();

                        fileCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (fileCreated)
                {
                    MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }

            }



        }



    }
}
