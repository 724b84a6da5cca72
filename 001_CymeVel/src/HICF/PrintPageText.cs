using System.Windows.Controls;
using System.Windows.Media;

namespace CymeVel.HICF
{
    /// <summary>
    /// One piece of text printed at a fixed place on a form page. The place is given in inches
    /// from the page's top left corner; Left and Top give it in WPF units (96 a inch).
    /// </summary>
    public class PrintPageText
    {
        public const double UNITS_PER_INCH = 96.0;
        public const double FONT_SIZE = 12.0;

        public PrintPageText(string text, double leftInches, double topInches)
        {
            Text = text;
            Left = leftInches * UNITS_PER_INCH;
            Top = topInches * UNITS_PER_INCH;
        }

        public string Text { get; set; }

        public double Left { get; private set; }

        public double Top { get; private set; }

        /// <summary>
        /// A new TextBlock, placed on its canvas by Canvas.Left and Canvas.Top, for each call.
        /// </summary>
        public TextBlock ToTextBlock()
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = Text ?? string.Empty;
            textBlock.FontFamily = new FontFamily("Courier New");
            textBlock.FontSize = FONT_SIZE;
            textBlock.Foreground = Brushes.Black;
            Canvas.SetLeft(textBlock, Left);
            Canvas.SetTop(textBlock, Top);
            return textBlock;
        }
    }
}
