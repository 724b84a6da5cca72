// Stand-in for iText's pdfHTML: the HTML's text (block tags become line breaks, entities decoded) is laid
// out on letter pages by PDFsharp; styles, tables and images are not rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace iText.Kernel.Pdf
{
    /// <summary>The stream a PDF is written to; disposing it closes the stream.</summary>
    public class PdfWriter : IDisposable
    {
        public PdfWriter(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; private set; }

        /// <summary>
        /// This only flushes, so the stream stays open, whereas iText's PdfWriter closes the stream
        /// it wraps when it is closed.
        /// </summary>
        public void Dispose()
        {
            Stream.Flush();
        }
    }
}

namespace iText.Html2pdf
{
    public static class HtmlConverter
    {
        private const double Margin = 54;

        public static void ConvertToPdf(string html, iText.Kernel.Pdf.PdfWriter pdfWriter)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            }
            using (PdfDocument document = new PdfDocument())
            {
                XFont font = new XFont("Arial", 10);
                Queue<string> lines = new Queue<string>(HtmlToText(html).Split('\n'));
                while (lines.Count > 0 || document.PageCount == 0)
                {
                    PdfPage page = document.AddPage();
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        XTextFormatter formatter = new XTextFormatter(gfx);
                        double y = Margin;
                        double width = page.Width.Point - 2 * Margin;
                        double lineHeight = font.GetHeight();
                        while (lines.Count > 0)
                        {
                            string line = lines.Peek();
                            int rows = Math.Max(1, (int)Math.Ceiling(gfx.MeasureString(line, font).Width / width));
                            double height = rows * lineHeight;
                            if (y + height > page.Height.Point - Margin && y > Margin)
                            {
                                break;
                            }
                            formatter.DrawString(line, font, XBrushes.Black, new XRect(Margin, y, width, height), XStringFormats.TopLeft);
                            y += height;
                            lines.Dequeue();
                        }
                    }
                }
                // The writer is neither closed nor disposed here, unlike iText's HtmlConverter,
                // which closes the document and with it the writer once conversion ends.
                document.Save(pdfWriter.Stream, false);
            }
        }

        private static string HtmlToText(string html)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<\s*(br|/p|/div|/h[1-6]|/li|/tr|/table)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            return Regex.Replace(text, @"[ \t]*\n[ \t]*", "\n").Trim();
        }
    }
}
