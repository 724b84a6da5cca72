using CymeVel.Model;
using CymeVel.Tools;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Asks how the billed trips are invoiced (by customer or by funding source) and when the
    /// invoices are due, then writes the QuickBooks import file.
    /// </summary>
    public partial class QuickBooksExportWindow : Window
    {
        private readonly List<SchTrip> _trips;

        public QuickBooksExportWindow(List<SchTrip> trips)
        {
            InitializeComponent();
            _trips = trips;
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            // A due date wins over a number of days; QuickBooksExport refuses neither given.
            DateTime dueDate = datePickerDueDate.SelectedDate ?? DateTime.MinValue;
            int numDays;
            int.TryParse(textBoxNumDays.Text, out numDays);

            SaveFileDialog dlg = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            if (dlg.ShowDialog(this) != true)
                return;

            try
            {
                string data = radioByFundingSource.IsChecked == true
                    ? QuickBooksExport.BuildQuickBooksExportFileByFundingSource(_trips, dueDate, numDays)
                    : QuickBooksExport.BuildQuickBooksExportFileByCustomer(_trips, dueDate, numDays);
                File.WriteAllText(dlg.FileName, data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "QuickBooks Export", MessageBoxButton.OK);
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
