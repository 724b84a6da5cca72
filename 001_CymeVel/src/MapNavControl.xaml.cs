/*
 * Map navigation panel that lets the host switch between road and aerial views and change zoom. It
 * owns only the look of the two mode labels, keeping one bold and underlined. It reports choices
 * outward through RoadClick, AerialClick and SliderChanged, each raised only when a handler is
 * attached. Collapse and expand just start the storyboards of those names.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CymeVel
{
    public partial class MapNavControl : UserControl
    {
        public event MouseButtonEventHandler RoadClick;
        public event MouseButtonEventHandler AerialClick;
        public event EventHandler<double> SliderChanged;

        public MapNavControl()
        {
            InitializeComponent();

            // Road starts selected, matching the state the click handlers toggle between.
            RoadButton.TextDecorations = TextDecorations.Underline;
            RoadButton.FontWeight = FontWeights.Bold;
        }

        /// <summary>
        /// The storyboard resource must exist: TryFindResource yields null when it is missing, and
        /// Begin would then throw.
        /// </summary>
        private void buttonCollapse_Click(object sender, RoutedEventArgs e)
        {
            ((Storyboard)UserControl.TryFindResource("StoryboardColapse")).Begin();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void buttonExpand_Click(object sender, RoutedEventArgs e)
        {
            ((Storyboard)UserControl.TryFindResource("StoryboardExpand")).Begin();
        }

        private void zoomslider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Passes only the new slider value, not the old one.
            if (SliderChanged != null) SliderChanged(sender, e.NewValue);           
        }

        private void AerialButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            AerialButton.TextDecorations = TextDecorations.Underline;
            AerialButton.FontWeight = FontWeights.Bold;

            RoadButton.TextDecorations = null;
            RoadButton.FontWeight = FontWeights.Normal;

            if (AerialClick != null) AerialClick(sender, e);
        }

        private void RoadButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RoadButton.TextDecorations = TextDecorations.Underline;
            RoadButton.FontWeight = FontWeights.Bold;

            AerialButton.TextDecorations = null;
            AerialButton.FontWeight = FontWeights.Normal;

            if (RoadClick != null) RoadClick(sender, e);
        }
    }
}
