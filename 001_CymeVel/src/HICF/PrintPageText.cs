using System.Windows.Controls;
using System.Windows.Media;
using SVModel;

namespace CymeVel.HICF
{
    /// <summary>
    /// One piece of text printed at a fixed place on a form page: a claim form text box
    /// (HICFATextBoxPos) whose Value is the text and whose PosLeft and PosTop are inches from the
    /// page's top left corner. Left and Top give the place in WPF units (96 a inch).
    /// </summary>
    public class PrintPageText : HICFATextBoxPos
    {
        private const double UNITS_PER_INCH = 96.0;
        private const double FONT_SIZE = 12.0;

        public PrintPageText(string text, double leftInches, double topInches)
        {
            Value = text;
            PosLeft = leftInches;
            PosTop = topInches;
        }

        public string Text
        {
            get { return Value; }
            set { Value = value; }
        }

        public double Left
        {
            get { return PosLeft * UNITS_PER_INCH; }
        }

        public double Top
        {
            get { return PosTop * UNITS_PER_INCH; }
        }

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
