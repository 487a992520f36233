// Stand-in for the phone's colours, brushes and bitmaps; SaveJpeg writes a real JPEG through
// SixLabors.ImageSharp.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Gray
        {
            get { return Color.FromArgb(0xFF, 0x80, 0x80, 0x80); }
        }

        public static Color Green
        {
            get { return Color.FromArgb(0xFF, 0x00, 0x80, 0x00); }
        }
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>A bitmap of premultiplied ARGB pixels, one int each, row by row.</summary>
    public class WriteableBitmap
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Pixels = new int[pixelWidth * pixelHeight];
        }

        public int PixelWidth { get; private set; }

        public int PixelHeight { get; private set; }

        public int[] Pixels { get; private set; }
    }

    public static class Extensions
    {
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            using (var image = new Image<Rgba32>(bitmap.PixelWidth, bitmap.PixelHeight))
            {
                for (int i = 0; i < bitmap.Pixels.Length; i++)
                {
                    int argb = bitmap.Pixels[i];
                    image[i % bitmap.PixelWidth, i / bitmap.PixelWidth] = new Rgba32((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)(argb >> 24));
                }
                if (targetWidth != bitmap.PixelWidth || targetHeight != bitmap.PixelHeight)
                    image.Mutate(context => context.Resize(targetWidth, targetHeight));
                image.SaveAsJpeg(targetStream, new JpegEncoder { Quality = quality });
            }
        }
    }
}
