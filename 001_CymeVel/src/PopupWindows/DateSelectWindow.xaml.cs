namespace CymeVel.PopupWindows
{
    using CymeVel.Model;
    using CymeVel.Tools;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for DateSelectWindow.xaml
    /// </summary>
    public partial class DateSelectWindow : Window
    {
        public DateSelectWindow()
        {
            this.InitializeComponent();
        }

        #region Event Handlers
        /// <summary>
        /// Determines the behaviour after the Ok button is clicked
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event Arguments</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Determines the behaviour after the Cancel button is clicked
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event Arguments</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tomorrow by default, matching the copy dialog's effective date.
            dateSelectControl.SelectedDate = DateTime.Today.AddDays(1);
            // The chosen date is exposed as the DataContext; the caller reads it from there after
            // OK.
            this.DataContext = dateSelectControl.SelectedDate.Value;
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the picker leaves the previous date in DataContext, so OK still returns the
            // last valid date.
            if (dateSelectControl.SelectedDate.HasValue)
            {
                this.DataContext = dateSelectControl.SelectedDate.Value;
            }
        }
        #endregion
    }
}
