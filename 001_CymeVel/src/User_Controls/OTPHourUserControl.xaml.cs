/*
 * Shows hour-level OTP figures as text blocks that turn bold under the mouse. On left-button
 * release they raise OnMetricClick with the block's bound stat and the metric that its name
 * encodes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using CymeVel.Model;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for OTPHourUserControl.xaml
    /// </summary>
    public partial class OTPHourUserControl : UserControl
    {
        public delegate void MetricClick(Object sender);
        public event MetricClick OnMetricClick;

        public OTPHourUserControl()
        {
            InitializeComponent();
        }

        private void textBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock text = (TextBlock)sender;
            this.Cursor = Cursors.Hand;
            text.FontWeight = FontWeights.Bold;
        }

        private void textBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock text = (TextBlock)sender;
            text.FontWeight = FontWeights.Normal;
            this.Cursor = Cursors.Arrow;
        }

        private void textBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void textBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock text = (TextBlock)sender;
            if (OnMetricClick != null)
            {
                OTPStat stat = (OTPStat)text.DataContext;
                // The metric is the TextBlock's name from the tenth character on, parsed
                // case-insensitively as an OTPHourMetric; a name that matches no member makes
                // Enum.Parse throw.
                OTPStatExt statExt = new OTPStatExt() { Stat = stat, Metric = (OTPStat.OTPHourMetric)Enum.Parse(typeof(OTPStat.OTPHourMetric), text.Name.Substring(9), true) };
                // The wait cursor is set before the event is raised and goes back to the arrow on
                // MouseLeave.
                this.Cursor = Cursors.Wait;
                OnMetricClick(statExt);
            }
        }
    }
}
