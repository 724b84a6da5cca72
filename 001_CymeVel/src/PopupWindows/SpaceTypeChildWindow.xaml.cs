/*
 * Collects a new space type and returns it to the caller as an NSpaceType in DataContext. OK sets
 * DialogResult, which starts closing the window. The Closing handler then checks the fields in
 * order, and the first failure shows a message and cancels the close so the user can correct it.
 * DataContext is replaced only when every check passes, so the caller should read it after
 * ShowDialog returns true. Cancel skips the checks entirely.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SchAlgoLib.Model;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class SpaceTypeChildWindow : Window
    {
        public SpaceTypeChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(SpaceTypeChildWindow_Loaded);

            this.Closing += new System.ComponentModel.CancelEventHandler(SpaceTypeChildWindow_Closing);
            this.Closed += new System.EventHandler(SpaceTypeChildWindow_Closed);
        }

        void SpaceTypeChildWindow_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        void SpaceTypeChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == true)
            {
                // The -1 values are only placeholders: every path either parses a real value or
                // returns before they are used.
                float loadTime = -1.0f;
                float unloadTime = -1.0f;

                if (tbSpaceType.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Space Type is required.");
                    e.Cancel = true;
                    return;
                }
                else
                {
                    try
                    {
                        // float.Parse follows the current culture. Empty or non-numeric text
                        // throws, and the catch below handles it.
                        loadTime = float.Parse(tbLoadTime.Text);
                    }
                    catch
                    {
                        MessageBox.Show("Invalid load time.");
                        e.Cancel = true;
                        return;
                    }

                    try
                    {
                        unloadTime = float.Parse(tbUnloadTime.Text);
                    }
                    catch
                    {
                        MessageBox.Show("Invalid unload time.");
                        e.Cancel = true;
                        return;
                    }

                    if (cboPrimativeSpaceTypes.SelectedItem == null)
                    {
                        MessageBox.Show("Base Space Type is required.");
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        CymeVel.Model.PrimitiveSpaceType ptype = (CymeVel.Model.PrimitiveSpaceType)cboPrimativeSpaceTypes.SelectedItem;
                        // Times are entered in minutes, so a load time of 1.5 becomes a TimeSpan
                        // of 90 seconds. The space type name is trimmed, but the description is
                        // kept as typed.
                        this.DataContext = new SchAlgoLib.Model.NSpaceType()
                        {
                            SpaceType = tbSpaceType.Text.Trim(),
                            Description = tbDescription.Text,
                            LoadTime = TimeSpan.FromMinutes(loadTime),
                            UnloadTime = TimeSpan.FromMinutes(unloadTime),
                            PrimitiveSpaceType = ptype.SpaceType
                        };
                    }
                }
            }
        }
 
        void SpaceTypeChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
            // Each primitive type is shown by its Description property, while the chosen item's
            // SpaceType is what gets stored on the result.
            cboPrimativeSpaceTypes.DisplayMemberPath = "Description";
            cboPrimativeSpaceTypes.ItemsSource = CymeVel.Model.PrimitiveSpaceType.GetPrimitiveSpaceTypes();
        }
        
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
