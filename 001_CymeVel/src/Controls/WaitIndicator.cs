/*
 * Draws a 24-unit ring whose stroke fades from steel blue to transparent and turns it about its
 * centre. One RotateTransform and one endless one-second 0–360 animation are made per control and
 * reused: Start makes the control visible and runs the animation, and Stop takes it off again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace CymeVel.Controls
{
    /// <summary>
    /// A small spinning ring shown while a screen waits for the service; Start shows it and turns it,
    /// Stop halts it.
    /// </summary>
    public class WaitIndicator : UserControl
    {
        private readonly RotateTransform _rotate = new RotateTransform();
        private readonly DoubleAnimation _spin = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1))) { RepeatBehavior = RepeatBehavior.Forever };

        public WaitIndicator()
        {
            // RenderTransformOrigin 0.5,0.5 turns the ring about its centre instead of its
            // top-left corner.
            Ellipse ring = new Ellipse
            {
                Width = 24,
                Height = 24,
                StrokeThickness = 4,
                Stroke = new LinearGradientBrush(Colors.SteelBlue, Colors.Transparent, 0),
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = _rotate
            };
            Content = ring;
        }

        public void Start()
        {
            Visibility = Visibility.Visible;
            _rotate.BeginAnimation(RotateTransform.AngleProperty, _spin);
        }

        public void Stop()
        {
            // Passing null removes the animation from Angle, which then goes back to its base
            // value of 0, so the ring stops upright.
            _rotate.BeginAnimation(RotateTransform.AngleProperty, null);
        }
    }
}
