/*
 * Shows a dismissible message overlay. Setting MsgText fills the text, makes the control visible
 * and plays StoryboardFadeIn. The button plays StoryboardFadeOut and collapses the control once it
 * finishes.
 */
using Microsoft.Win32;
using System;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using CymeVel.Model;
using CymeVel.Tools;
using SVModel;
using System.Security.Cryptography;
using CymeVel.SVServiceReference;
using System.ServiceModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for PageMsgUserControl.xaml
    /// </summary>
    public partial class PageMsgUserControl : UserControl
    {
        public string MsgText
        {
            set
            {
                txtBlockMsg.Text = value;
                // Resetting opacity makes each fade-in start from transparent, even if a previous
                // message is still showing.
                canvas.Opacity = 0;
                this.Visibility = Visibility.Visible;
                Storyboard sbFadeIn = (Storyboard)this.Resources["StoryboardFadeIn"];
                sbFadeIn.Begin();
            }
        }

        public PageMsgUserControl()
        {
            InitializeComponent();
            // The control starts collapsed and stays hidden until a message is assigned.
            this.Visibility = Visibility.Collapsed;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            Storyboard sbFadeOut = (Storyboard)this.Resources["StoryboardFadeOut"];
            sbFadeOut.Completed+=SbFadeOut_Completed;
            sbFadeOut.Begin();
        }

        private void SbFadeOut_Completed(object sender, EventArgs e)
        {
            Storyboard sbFadeOut = (Storyboard)this.Resources["StoryboardFadeOut"];
            // The handler is removed on completion because the same storyboard resource is reused,
            // so each click adds it again.
            sbFadeOut.Completed -= SbFadeOut_Completed;
            this.Visibility = Visibility.Collapsed;
        }
    }
}
