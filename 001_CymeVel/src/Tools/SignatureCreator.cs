/*
 * Turns a stored signature string into a WriteableBitmap and announces the result through
 * OnSignatureCreated. CreateSignature picks a path from the string's content. An XML stroke
 * collection is rebuilt into ink and rendered. An https address is downloaded asynchronously and
 * finished in myClient_OpenReadCompleted. Anything else is decoded as base64 image bytes. Stroke
 * images and downloaded images are scaled to a height taken from the active trip sheet's row
 * height, or 75 when none is active, keeping their aspect ratio. Failures produce a small blank
 * bitmap instead, so SignatureImage is set on the error paths too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Ink;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace CymeVel.Tools
{
    public class SignatureCreator
    {
        /// <summary>
        /// Handlers receive the creator itself as sender and read SignatureImage and BadSignature
        /// from it. For an https source the event fires from the download completion handler, after
        /// CreateSignature has already returned.
        /// </summary>
        public delegate void SignatureCreated(object sender);
        public event SignatureCreated OnSignatureCreated;

        /// <summary>
        /// Holds the latest result. CreateSignature and the download handler replace it more than
        /// once (first rendered, then resized), so reading it before OnSignatureCreated fires can
        /// give an unscaled image or, on the https path, none at all.
        /// </summary>
        public WriteableBitmap SignatureImage { get; set; }

        private bool _badSignature = false;
        /// <summary>
        /// Becomes true only when the https download reports an error. Decode and render failures
        /// also give a blank image but leave this false.
        /// </summary>
        public bool BadSignature
        {
            get { return _badSignature; }
            private set { _badSignature = value; }
        }

        /// <summary>
        /// Only stores the string; no parsing or rendering happens until CreateSignature is called.
        /// </summary>
        public SignatureCreator(string SignatureStrokes)
        {
            _SignatureStrokes = SignatureStrokes;
        }

        private string _SignatureStrokes = string.Empty;
        public void CreateSignature()
        {
            // Empty or null input yields the blank image without raising OnSignatureCreated,
            // unlike the failure paths below, which all raise it.
            if(string.IsNullOrEmpty(_SignatureStrokes))
            {
                SignatureImage = CreateBlankImage();
                return;
            }

            ScaleTransform scaleST = new ScaleTransform();                                  
            scaleST.ScaleX = scaleST.ScaleY = 0.25;

            // What size should the returned signature be
            // this is sized based on the trip sheet's row height
            // but it can be changed to what ever you see fit.
            double intSignHeight = TripSheetColDefTool.CurActiveTripSheetDef == null ? 75 : TripSheetColDefTool.CurActiveTripSheetDef.RowHeight * 1.00;

            // If the signature comming in is an XAML stroke list just build the image
            if (_SignatureStrokes.StartsWith("<StrokeCollection"))
            {
                try
                {
                    InkCanvas inkCanvas = new InkCanvas();
                    foreach (System.Windows.Ink.Stroke aStroke in CreateWPFStrokeCollectionfromXAML(_SignatureStrokes))
                    {
                        inkCanvas.Strokes.Add(aStroke);                       
                    }
         
                    Rect sigRect = inkCanvas.Strokes.GetBounds();    
                    // The bitmap runs from the origin to the right and bottom edges of the stroke
                    // bounds and the strokes are drawn at their own coordinates, so any space left
                    // of and above the ink is kept in the image.
                    RenderTargetBitmap rtb = new RenderTargetBitmap((int)sigRect.Right, (int)sigRect.Bottom, 96, 96, PixelFormats.Default);                    
                    rtb.Render(inkCanvas);
         
                    SignatureImage = new WriteableBitmap(rtb);

                    int intSignCurHeight = SignatureImage.PixelHeight;
                    int intSignCurWidth = SignatureImage.PixelWidth;

                    // Width follows the rendered aspect ratio at the target height. For example, a
                    // 400 by 100 render with a target height of 75 becomes 300 by 75.
                    int intSignWidth = (int)(((double)SignatureImage.PixelWidth / (double)SignatureImage.PixelHeight) * intSignHeight);
                    SignatureImage = SignatureImage.Resize(intSignWidth, (int)intSignHeight, WriteableBitmapExtensions.Interpolation.Bilinear);
                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }
                catch(Exception ex)
                {
                    // Any parse, render or resize error falls back to the blank image and still
                    // raises the event. This includes a StylusPoint missing its X or Y attribute.
                    SignatureImage = CreateBlankImage();
                    if(OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }                                
            }
            else if(_SignatureStrokes.StartsWith("https://"))
            {
                try
                {
                    // The result arrives in myClient_OpenReadCompleted. CreateSignature itself
                    // raises no event here unless starting the request throws.
                    System.Net.WebClient client = new System.Net.WebClient();                    
                    client.OpenReadCompleted += new System.Net.OpenReadCompletedEventHandler(myClient_OpenReadCompleted);
                    client.OpenReadAsync(new Uri(_SignatureStrokes));
                }                  
                catch  
                {
                    SignatureImage = CreateBlankImage();
                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }
            }
            else //assume it is base64
            {
                try
                {
                    // Base64 images keep their decoded size; unlike the other paths they are not
                    // resized to the row height.
                    SignatureImage = Base64ToImage(_SignatureStrokes);

                    int intSigCurHeight = SignatureImage.PixelHeight;
                    int intSigCurWidth = SignatureImage.PixelWidth;
                    double intSigRatio = (double)SignatureImage.PixelWidth / (double)SignatureImage.PixelHeight;

                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }
                catch 
                {
                    SignatureImage = CreateBlankImage();
                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }               
            }
        }

        private WriteableBitmap Base64ToImage(string base64String)
        {             
            // Convert.FromBase64String throws FormatException on text that is not valid base64,
            // and CreateSignature's catch turns that into the blank image.
            byte[] imageBytes = Convert.FromBase64String(base64String);            
            return ByteArrayToImage(imageBytes);
        }

        private WriteableBitmap ByteArrayToImage(byte[] imageBytes)
        {
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);            
            System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
            // Windows is a bit more complex here
            image.BeginInit();
            image.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.None;            
            // The image decodes from this in-memory stream, which is closed only once the
            // WriteableBitmap has been built from the image.
            image.StreamSource = ms;
            image.EndInit();
            //but then, the WriteableBitmap uses BitmapSource here, not BitmapImage
            WriteableBitmap writeableBitmap = new WriteableBitmap(image);
            ms.Close();

            return writeableBitmap;
        }

        /// <summary>
        /// Reads the whole stream in 1024-byte blocks until Read returns 0, appending only the
        /// bytes actually read. A 2500-byte stream gives reads of 1024, 1024, 452 and 0, for 2500
        /// bytes in total.
        /// </summary>
        private byte[] GetImageBytes(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            int bytesRead = 0;

            do
            {
                byte[] buffer = new byte[1024];
                bytesRead = stream.Read(buffer, 0, 1024);

                // Trimming each block to bytesRead keeps the unused tail of a short read, and the
                // final empty read, out of the result.
                byte[] chunk = new byte[bytesRead];
                // Copy bytes from sourceArray (source), starting at and processing sourceIndex, to destinationArray (destination) starting at destinationIndex, 
                // and processing count number of bytes.
                Buffer.BlockCopy(buffer, 0, chunk, 0, bytesRead);

                bytes.AddRange(chunk);
            }
            while (bytesRead != 0);

            return bytes.ToArray();
        }
                
        /// <summary>
        /// Finishes the https path. A transport error marks BadSignature. Otherwise the download is
        /// treated as a PNG when the address contains .png anywhere, and as stroke XML in every
        /// other case.
        /// </summary>
        private void myClient_OpenReadCompleted(object sender, System.Net.OpenReadCompletedEventArgs e)
        {
            if(e.Error != null)
            {
                SignatureImage = CreateBlankImage();
                BadSignature = true;
                if (OnSignatureCreated != null)
                    OnSignatureCreated(this);
                return;
            }

            try
            {
                byte[] downloadedBytes = GetImageBytes(e.Result);
                if(_SignatureStrokes.Contains(".png"))
                {
                    SignatureImage = ByteArrayToImage(downloadedBytes);
                    
                    // Downloaded PNGs are scaled to 85% of the row height, while stroke images use
                    // the full row height. With a row height of 40 that is 34 versus 40; with no
                    // active sheet both use 75.
                    double intSignHeight = TripSheetColDefTool.CurActiveTripSheetDef == null ? 75 : TripSheetColDefTool.CurActiveTripSheetDef.RowHeight * 0.85;

                    int intSignCurHeight = SignatureImage.PixelHeight;
                    int intSignCurWidth = SignatureImage.PixelWidth;

                    int intSignWidth = (int)(((double)SignatureImage.PixelWidth / (double)SignatureImage.PixelHeight) * intSignHeight);
                    SignatureImage = SignatureImage.Resize(intSignWidth, (int)intSignHeight, WriteableBitmapExtensions.Interpolation.Bilinear);
                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }
                else //assume xml
                {
                    double intSignHeight = TripSheetColDefTool.CurActiveTripSheetDef == null ? 75 : TripSheetColDefTool.CurActiveTripSheetDef.RowHeight * 1.00;

                    // Unlike the inline XML path, these strokes go into an InkPresenter and are
                    // rendered through CreateBitmap, so the bitmap size comes from layout rather
                    // than from the stroke bounds.
                    InkPresenter inkPresent = new InkPresenter();
                    // The downloaded bytes are read as UTF-8 text before the stroke XML is parsed.
                    foreach (System.Windows.Ink.Stroke aStroke in CreateWPFStrokeCollectionfromXAML(System.Text.Encoding.UTF8.GetString(downloadedBytes, 0, downloadedBytes.Length)))
                    {
                        inkPresent.Strokes.Add(aStroke);
                    }

                    SignatureImage = new WriteableBitmap( CreateBitmap(inkPresent));

                    int intSignCurHeight = SignatureImage.PixelHeight;
                    int intSignCurWidth = SignatureImage.PixelWidth;

                    int intSignWidth = (int)(((double)SignatureImage.PixelWidth / (double)SignatureImage.PixelHeight) * intSignHeight);
                    SignatureImage = SignatureImage.Resize(intSignWidth, (int)intSignHeight, WriteableBitmapExtensions.Interpolation.Bilinear);
                    if (OnSignatureCreated != null)
                        OnSignatureCreated(this);
                }                                
            }
            catch(Exception ex)
            {
                // Parse, decode and resize errors give the blank image but, unlike a download
                // error, leave BadSignature false.
                SignatureImage = CreateBlankImage();
                if (OnSignatureCreated != null)
                    OnSignatureCreated(this);
            }

            
        }

        /// <summary>
        /// Renders an element to a 96-dpi bitmap at its natural size. Measuring with unlimited
        /// space and then arranging at the desired size gives the element an ActualWidth and
        /// ActualHeight even though it has no parent.
        /// </summary>
        public static BitmapSource CreateBitmap(FrameworkElement element)
        {
            element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
            int width = (int)Math.Ceiling(element.ActualWidth);
            int height = (int)Math.Ceiling(element.ActualHeight);
            // RenderTargetBitmap needs positive dimensions, so an element that measures to zero
            // still renders as 1 by 1.
            width = width == 0 ? 1 : width;
            height = height == 0 ? 1 : height;
            RenderTargetBitmap result = new RenderTargetBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Default);
            result.Render(element);
            return result;
        }

        private WriteableBitmap CreateBlankImage()
        {
            // Produces a 100 by 50 one-bit indexed bitmap whose palette entry 0 is white and entry
            // 1 black.
            var whiteblackPalette = new BitmapPalette(new List<System.Windows.Media.Color>() { Colors.White, Colors.Black });
            return new WriteableBitmap(100, 50, 96, 96, System.Windows.Media.PixelFormats.Indexed1, whiteblackPalette);       
        }

        /// <summary>
        /// Reads stroke XML without a XAML reader. Every Stroke element at any depth becomes one
        /// stroke, built from its StylusPoint descendants, with names matched in the root's default
        /// namespace.
        /// </summary>
        private static StrokeCollection CreateWPFStrokeCollectionfromXAML(string XAMLStrokes)
        {
            // handles top level and nameless strokes
            XElement el = XElement.Parse(XAMLStrokes);
            // Using the root's default namespace lets both namespaced and namespace-free stroke
            // XML match the element names.
            XNamespace xmlns = el.GetDefaultNamespace();

            StrokeCollection aList = new StrokeCollection();
            IEnumerable<XElement> strokes = el.Descendants(xmlns + "Stroke").Select(s => s);
            foreach (var stroke in strokes)
            {
                IEnumerable<XElement> stylusPoints = stroke.Descendants(xmlns + "StylusPoint").Select(p => p);

                System.Windows.Input.StylusPointCollection pts = new System.Windows.Input.StylusPointCollection();

                foreach (var stylusPoint in stylusPoints)
                {
                    // Coordinates are read with the invariant culture, so a decimal point parses
                    // the same under any system locale.
                    double PointX = Convert.ToDouble(stylusPoint.Attribute("X").Value, System.Globalization.CultureInfo.InvariantCulture);
                    double PointY = Convert.ToDouble(stylusPoint.Attribute("Y").Value, System.Globalization.CultureInfo.InvariantCulture);
                    // Negative coordinates are replaced by their absolute value, so an X of -12.5
                    // becomes 12.5 and no point lies left of or above the origin.
                    pts.Add(new System.Windows.Input.StylusPoint((PointX < 0 ? (-PointX) : PointX), (PointY < 0 ? (-PointY) : PointY)));
                }

                // A Stroke element with no StylusPoint children gives an empty point collection.
                // The WPF Stroke constructor rejects that with an exception, which the callers'
                // catch blocks turn into the blank image.
                System.Windows.Ink.Stroke aStroke = new System.Windows.Ink.Stroke(pts);                                
                aList.Add(aStroke);
            }
      
            return aList;
        }

        private static System.Action EmptyDelegate = delegate() { };
    }
}
