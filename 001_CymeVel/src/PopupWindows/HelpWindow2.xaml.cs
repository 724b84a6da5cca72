/*
 * Popup help window that opens centred on screen, closes with a false dialog result when
 * cancelled, and launches a documentation address when the image button is clicked.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using RestSharp;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.Win32;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for HelpWindow2.xaml
    /// </summary>
    public partial class HelpWindow2 : Window
    {




        public HelpWindow2()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns false to the
            // caller; WPF throws if the window was opened with Show instead.
            DialogResult = false;
        }
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://docs.example/#/documentation");
        }
    }
}
