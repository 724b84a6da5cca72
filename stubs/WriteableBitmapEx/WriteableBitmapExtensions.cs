// Stand-in for WriteableBitmapEx: resizing a WriteableBitmap and turning it into bytes, with WPF's own imaging.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public static class WriteableBitmapExtensions
    {
        public enum Interpolation
        {
            Bilinear
        }

        /// <summary>A new bitmap of the given size holding the picture scaled to it.</summary>
        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            ScaleTransform scale = new ScaleTransform((double)width / bmp.PixelWidth, (double)height / bmp.PixelHeight);
            TransformedBitmap scaled = new TransformedBitmap();
            scaled.BeginInit();
            scaled.Source = bmp;
            scaled.Transform = scale;
            scaled.EndInit();
            RenderOptions.SetBitmapScalingMode(scaled, BitmapScalingMode.Linear);
            return new WriteableBitmap(scaled);
        }

        /// <summary>The picture as PNG file bytes, so it can be stored or read back by a BitmapImage.</summary>
        public static byte[] ToByteArray(this WriteableBitmap bmp)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
