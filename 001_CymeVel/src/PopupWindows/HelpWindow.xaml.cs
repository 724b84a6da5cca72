/*
 * Builds a help popup whose left list of topic borders selects a set of document and video links
 * shown on the right. The constructor lower-cases the requested topic and highlights the matching
 * border. It fills a HelpContent for every border, keeps it in the border's TextBlock DataContext,
 * and shows the selected one. Border mouse handlers keep the hover and selection colours in step
 * with _selectedBorder and swap the content on click. SetContent turns each HelpLink into a
 * button-and-text row whose DataContext holds the Uri, so every click handler reads the Uri back
 * and passes it to GoToPage.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Controls;
using CymeVel.Tools;


namespace CymeVel.PopupWindows
{
    public partial class HelpWindow : Window
    {
        #region Fields (1) 

        /// <summary>
        /// The topic border that is highlighted and whose content is shown; null until the
        /// constructor matches the initial topic or the user clicks a border, and used by the mouse
        /// handlers to tell which border keeps the highlight colours.
        /// </summary>
        private Border _selectedBorder = null;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// The topic must be non-null, since ToLower is called on it before anything else; a topic
        /// that matches no border leaves nothing selected and SetContent is not called.
        /// </summary>
        public HelpWindow(String initialTopic)
        {
            // The later String.Equals is an ordinal, case-sensitive compare, so lower-casing here
            // lets "Dispatch" find a border whose DataContext is "dispatch", but only borders
            // whose DataContext string is already lower case can ever match.
            initialTopic = initialTopic.ToLower();

            this.InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closed += HelpWindow_Closed;

            String docUrl = @"https://docs.example/document/galbevan.doc/";
            // Every child of stackPanelTopics is cast to Border and its Child to TextBlock, so any
            // other kind of child throws an InvalidCastException and a border without a TextBlock
            // gives a null textBlock.
            foreach (Border border in this.stackPanelTopics.Children)
            {
                TextBlock textBlock = border.Child as TextBlock;

                // Selection uses the border's DataContext string, while the link set below is
                // chosen by the TextBlock's Text, so the two values are matched separately.
                if (String.Equals(border.DataContext.ToString(), initialTopic))
                {
                    border.Background = (SolidColorBrush)(Application.Current as App).Resources["HighLightColorBrush"];
                    textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["NavigationForegroundColorBrush"];
                    _selectedBorder = border;
                }

                // Each topic gets its own HelpContent with both lists already created, so
                // SetContent can iterate them without null checks even when no case below matches.
                HelpContent content = new HelpContent { Docs = new List<HelpLink>(), Videos = new List<HelpLink>() };
                // Storing the content on the TextBlock is what lets Border_MouseLeftButtonUp and
                // the code after the loop find it again without any other lookup table.
                textBlock.DataContext = content;
                // The topic-specific guide address: for a DataContext of "data" the result is
                // docUrl followed by "data.htm"; only the data, schedules and dispatch cases use
                // it.
                String link = docUrl + border.DataContext.ToString() + ".htm";

                // A Text value that matches none of these cases leaves both lists empty, so
                // selecting that topic clears the docs and videos panels.
                switch (textBlock.Text)
                {
                    case "home":
                        // Each new Uri here throws a UriFormatException if its string is not a
                        // valid absolute URI, which would stop the window from being built.
                        content.Docs.Add(new HelpLink { DisplayName = @"Home - Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Home.pdf"), ToolTip = "home screen primary documentation" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Home - Color Codes", SourceUri = new Uri(@"https://docs.example/document/GalbeVanColors.pdf"), ToolTip = "explanation of the meaning of colors" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Home - Windows Azure Security Overview", SourceUri = new Uri(@"https://docs.example/document/Windows_Azure_Security.pdf"), ToolTip = "Microsoft overview document of Azure security" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Home - Calendar Trip Creation", SourceUri = new Uri(@"https://docs.example/videos/CalendarTripCreation.wmv"), ToolTip = "video demonstrating how to create recurring or Calendar trips" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Home - Calendar Trip Permanent Suspension", SourceUri = new Uri(@"https://docs.example/videos/CalendarTripDeletion.wmv"), ToolTip = "video demonstrating how to permanently suspend recurring or Calendar trips" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Home - Calendar Trip Temporary Suspension", SourceUri = new Uri(@"https://docs.example/videos/CalendarTripSuspension.wmv"), ToolTip = "video demonstrating how to temporaryly suspend recurring or Calendar trips" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Home - Trip Creation", SourceUri = new Uri(@"https://docs.example/document/Trip_Creation.mp4"), ToolTip = "video explaining trip creation" });
                        break;
                    case "data":
                        content.Docs.Add(new HelpLink { DisplayName = @"Data - Users Guide", SourceUri = new Uri(link), ToolTip = "data screen primary documentation" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Data - Color Codes", SourceUri = new Uri(@"https://docs.example/document/GalbeVanColors.pdf"), ToolTip = "explanation of the meaning of colors" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Data - Driver and Vehicle Setup", SourceUri = new Uri(@"https://docs.example/document/Driver_VehicleSetup.mp4"), ToolTip = "video explaining driver and vehicle setup" });
                        break;
                    case "schedules":
                        content.Docs.Add(new HelpLink { DisplayName = @"Schedules - Users Guide", SourceUri = new Uri(link), ToolTip = "schedules screen primary documentation" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Schedules - Color Codes", SourceUri = new Uri(@"https://docs.example/document/GalbeVanColors.pdf"), ToolTip = "explanation of the meaning of colors" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Schedules - Zip Code Groups", SourceUri = new Uri(@"https://docs.example/document/galbevan.doc/MR_ZipCodeGroups.pdf"), ToolTip = "explanation of Zip Code Groups" });
                        break;
                    case "dispatch":
                        content.Docs.Add(new HelpLink { DisplayName = @"Dispatch - Users Guide", SourceUri = new Uri(link), ToolTip = "dispatch screen primary documentation" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Dispatch - Driver Breaks", SourceUri = new Uri(@"https://docs.example/document/DriverBreaks.pdf"), ToolTip = "special documentation specific to Driver Breaks" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Dispatch - Color Codes", SourceUri = new Uri(@"https://docs.example/document/GalbeVanColors.pdf"), ToolTip = "explanation of the meaning of colors" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Dispatch - Will Calls", SourceUri = new Uri(@"https://docs.example/videos/DispatchWillCalls.wmv"), ToolTip = "video demonstrating how to view and mark Will Call trips as ready" });
                        content.Docs.Add(new HelpLink { DisplayName = @"GalbeVan Mobile - User Documentation", SourceUri = new Uri(@"https://docs.example/document/galbevan.doc/GalbeVan_Mobile_User_Guide_032715.pdf"), ToolTip = "driver mobile app documentation" });
                        break;
                    case "admin":
                        content.Docs.Add(new HelpLink { DisplayName = @"Admin - Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Admin.pdf"), ToolTip = "admin screen primary documentation" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Admin - Identity Accounts", SourceUri = new Uri(@"https://docs.example/document/galbevan.doc/MR_Identity.pdf"), ToolTip = "user and driver account setup" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Admin - Funding Source Setup", SourceUri = new Uri(@"https://docs.example/document/Funding_SourceSetup.mp4"), ToolTip = "video explaining funding source setup" });
                        break;
                    case "reports":
                        content.Docs.Add(new HelpLink { DisplayName = @"Reports - Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Reports.pdf"), ToolTip = "reports screen primary documentation" });
                        break;
                    case "mobile":
                        content.Videos.Add(new HelpLink { DisplayName = @"Mobile - Drivers Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Mobile_Training.mp4"), ToolTip = "driver training video for GalbeVan Mobile driver application" });
                        content.Videos.Add(new HelpLink { DisplayName = @"Mobile - Spanish Drivers Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Mobile_Spanish.mp4"), ToolTip = "spanish version of driver training video for GalbeVan Mobile driver application" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Mobile - Quick Reference", SourceUri = new Uri(@"https://docs.example/document/MR_Mobile_Quick_Reference.pdf"), ToolTip = "driver mobile app quick reference" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Mobile - Spanish Quick Reference", SourceUri = new Uri(@"https://docs.example/document/MR_Mobile_Quick_Reference_Spanish.pdf"), ToolTip = "driver mobile app quick reference" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Mobile - Users Guide", SourceUri = new Uri(@"https://docs.example/document/MR_Mobile_User_Guide.pdf"), ToolTip = "driver mobile app users guide" });
                        content.Docs.Add(new HelpLink { DisplayName = @"Mobile - Time Keeping", SourceUri = new Uri(@"https://docs.example/document/MR_Timekeeping_for_mobile.pdf"), ToolTip = "driver mobile app time keeping reference" });
                        break;
                }
            }

            // Runs after the loop, so every border already has its content and the initially
            // matched topic is shown as soon as the window opens.
            if (_selectedBorder != null)
            {
                HelpContent content = (_selectedBorder.Child as TextBlock).DataContext as HelpContent;
                SetContent(content);
            }
        }

        #endregion Constructors 

        #region Methods (21) 

        // Private Methods (21) 

        private void HelpWindow_Closed(object sender, EventArgs e)
        {
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and returns true to ShowDialog; it is only
            // valid when the window was opened with ShowDialog.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Same as OKButton_Click but returns false to the caller of ShowDialog.
            DialogResult = false;
        }

        /// <summary>
        /// Hover colours are applied to any border, the selected one included; Border_MouseLeave is
        /// what restores the highlight.
        /// </summary>
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Border border = sender as System.Windows.Controls.Border;
            TextBlock textBlock = border.Child as TextBlock;
            textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["HoverHyperlinkForegroundColorBrush"];
            border.Background = (SolidColorBrush)(Application.Current as App).Resources["HoverHyperLinkBackgroundColorBrush"];
            // The cursor is set on the window, not the border, so Border_MouseLeave has to set it
            // back.
            Cursor = Cursors.Hand;
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Border border = sender as System.Windows.Controls.Border;
            TextBlock textBlock = border.Child as TextBlock;

            // A border that is not selected returns to the plain navigation colours, while the
            // selected one gets its highlight background back after the hover colours replaced it.
            if (border != _selectedBorder)
            {
                textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["NavigationForegroundColorBrush"];
                border.Background = (SolidColorBrush)(Application.Current as App).Resources["NavigationBackgroundColorBrush"];
            }
            else
            {
                border.Background = (SolidColorBrush)(Application.Current as App).Resources["HighLightColorBrush"];
                textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["NavigationForegroundColorBrush"];
            }

            Cursor = Cursors.Arrow;
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.Border border = sender as System.Windows.Controls.Border;
            TextBlock textBlock = border.Child as TextBlock;

            // When a different border was selected before, its background goes back to the
            // navigation background; clicking the already selected border skips this and just
            // reloads its content.
            if (_selectedBorder != border && _selectedBorder != null)
            {
                TextBlock replacedtextBlock = _selectedBorder.Child as TextBlock;
                textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["NavigationForegroundColorBrush"];
                _selectedBorder.Background = (SolidColorBrush)(Application.Current as App).Resources["NavigationBackgroundColorBrush"];
            }

            // The new selection is recorded before painting so later MouseLeave events on this
            // border restore the highlight instead of the plain colours.
            _selectedBorder = border;
            border.Background = (SolidColorBrush)(Application.Current as App).Resources["HighLightColorBrush"];
            textBlock.Foreground = (SolidColorBrush)(Application.Current as App).Resources["NavigationForegroundColorBrush"];

            // The HelpContent was attached to this TextBlock in the constructor, so the cast finds
            // it for every border that went through the constructor loop.
            SetContent(textBlock.DataContext as HelpContent);
        }

        /// <summary>
        /// Rebuilds both link panels from scratch for one topic; content must be non-null, and
        /// clearing first keeps the previous topic's rows from staying on screen.
        /// </summary>
        private void SetContent(HelpContent content)
        {
            stackPanelDocs.Children.Clear();
            stackPanelVideos.Children.Clear();

            foreach (HelpLink doc in content.Docs)
            {
                Button buttonDoc = new Button();
                buttonDoc.Style = (App.Current as App).Resources["ButtonPrintManifest"] as Style;
                // Both the button and the text carry the same Uri in DataContext, so either one
                // opens the link when clicked.
                buttonDoc.DataContext = doc.SourceUri;
                buttonDoc.Click += buttonDoc_Click;
                buttonDoc.Margin = new Thickness(4, 4, 4, 4);
                ToolTipService.SetToolTip(buttonDoc, doc.ToolTip);

                TextBlock textDoc = new TextBlock();
                // A fixed width of 250 with wrapping keeps long display names inside the row
                // instead of widening the panel.
                textDoc.Width = 250;
                textDoc.TextWrapping = TextWrapping.Wrap;
                textDoc.FontSize = 12;
                textDoc.MouseEnter += tbDock_MouseEnter;
                textDoc.MouseLeave += tbDock_MouseLeave;
                textDoc.MouseLeftButtonUp += tbDock_MouseLeftButtonUp;

                textDoc.Text = doc.DisplayName;
                ToolTipService.SetToolTip(textDoc, doc.ToolTip);
                textDoc.DataContext = doc.SourceUri;
                textDoc.Margin = new Thickness(0, 4, 4, 4);

                StackPanel stackPanelDoc = new StackPanel();
                stackPanelDoc.Orientation = Orientation.Horizontal;
                stackPanelDoc.Children.Add(buttonDoc);
                stackPanelDoc.Children.Add(textDoc);

                // Each row is a horizontal StackPanel of button then text, stacked vertically in
                // stackPanelDocs in the order the links were added in the constructor.
                stackPanelDocs.Children.Add(stackPanelDoc);
            }

            foreach (HelpLink video in content.Videos)
            {
                Button buttonVideo = new Button();
                // Video buttons use the play style but share buttonDoc_Click with documents, since
                // both only need to open the Uri in DataContext.
                buttonVideo.Style = (App.Current as App).Resources["ButtonPlay"] as Style;
                buttonVideo.DataContext = video.SourceUri;
                buttonVideo.Click += buttonDoc_Click;
                buttonVideo.Margin = new Thickness(4, 4, 4, 4);
                ToolTipService.SetToolTip(buttonVideo, video.ToolTip);

                TextBlock textVideo = new TextBlock();
                textVideo.Width = 250;
                textVideo.TextWrapping = TextWrapping.Wrap;
                textVideo.FontSize = 12;
                textVideo.MouseEnter += tbVideo_MouseEnter;
                textVideo.MouseLeave += tbVideo_MouseLeave;
                textVideo.MouseLeftButtonUp += tbVideo_MouseLeftButtonUp;

                textVideo.Text = video.DisplayName;
                textVideo.DataContext = video.SourceUri;
                textVideo.Margin = new Thickness(0, 4, 4, 4);

                StackPanel stackPanelVideo = new StackPanel();
                stackPanelVideo.Orientation = Orientation.Horizontal;
                stackPanelVideo.Children.Add(buttonVideo);
                stackPanelVideo.Children.Add(textVideo);

                // Unlike the document rows, only the button of a video row gets the tooltip.
                stackPanelVideos.Children.Add(stackPanelVideo);
            }
        }

        /// <summary>
        /// Serves both document and video buttons; the Uri comes from the DataContext set in
        /// SetContent.
        /// </summary>
        private void buttonDoc_Click(object sender, RoutedEventArgs e)
        {
            Uri targetURI = (sender as Button).DataContext as Uri;
            GoToPage(targetURI);
        }

        /// <summary>
        /// Underline and hand cursor make the video name look like a hyperlink while the mouse is
        /// over it.
        /// </summary>
        private void tbVideo_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            (sender as TextBlock).TextDecorations = TextDecorations.Underline;
        }

        private void tbVideo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the same Uri as the row's play button.
            Uri targetURI = (sender as TextBlock).DataContext as Uri;
            GoToPage(targetURI);
        }

        private void tbVideo_MouseLeave(object sender, MouseEventArgs e)
        {
            // Undoes tbVideo_MouseEnter by restoring the arrow cursor and removing the underline.
            Cursor = Cursors.Arrow;
            (sender as TextBlock).TextDecorations = null;
        }

        private void tbDock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the same Uri as the row's document button.
            Uri targetURI = (sender as TextBlock).DataContext as Uri;
            GoToPage(targetURI);
        }

        private void tbDock_MouseLeave(object sender, MouseEventArgs e)
        {
            // Undoes tbDock_MouseEnter for document names.
            Cursor = Cursors.Arrow;
            (sender as TextBlock).TextDecorations = null;
        }

        private void tbDock_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hyperlink look as tbVideo_MouseEnter, applied to document names.
            Cursor = Cursors.Hand;
            (sender as TextBlock).TextDecorations = TextDecorations.Underline;
        }

        /// <summary>
        /// Every link in the window is opened through this method, so a change to how links are
        /// launched only needs to be made here.
        /// </summary>
        private void GoToPage(Uri targetURI)
        {
            // AbsoluteUri hands Process.Start the full, escaped form of the address; no error
            // handling wraps the call, so a failed start propagates out of the click handler.
            Process.Start(targetURI.AbsoluteUri);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with UntintWindows in Window_Closed; the two calls are meant to bracket the
            // window's lifetime.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Runs when the window closes by any path, including the OK and Cancel buttons and
            // TextBlock_MouseLeftButtonUp.
            WindowAnimationTool.UntintWindows();
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).TextDecorations = TextDecorations.Underline;
            // Gives the support text the same hyperlink look as the generated link rows.
            Cursor = Cursors.Hand;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).TextDecorations = null;
            // Undoes TextBlock_MouseEnter.
            Cursor = Cursors.Arrow;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the support address and then closes this window, so the help popup does not
            // stay open behind it.
            Process.Start("https://support.example");
            this.Close();
        }

        #endregion Methods 

        /// <summary>
        /// One link row: DisplayName becomes the TextBlock text, SourceUri is what GoToPage opens,
        /// and ToolTip is shown on hover.
        /// </summary>
        private class HelpLink
        {
            public String DisplayName { get; set; }
            /// <summary>
            /// Built with new Uri in the constructor, so an invalid address fails there rather than
            /// on click.
            /// </summary>
            public Uri SourceUri { get; set; }
            public String ToolTip { get; set; }
        }

        /// <summary>
        /// The links for one topic, split so SetContent can put Docs in stackPanelDocs and Videos
        /// in stackPanelVideos with different button styles.
        /// </summary>
        private class HelpContent
        {
            public List<HelpLink> Docs { get; set; }
            public List<HelpLink> Videos { get; set; }
        }

    }
}
