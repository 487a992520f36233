// Stand-in for MessagingToolkit.Barcode's encoder: ZXing.Net encodes the contents, and the bars
// are drawn into a WriteableBitmap of the asked size. Contents the format cannot hold throw, as
// they do in an encoder.
using System.Windows.Media.Imaging;
using ZXing.OneD;

namespace MessagingToolkit.Barcode
{
    public enum BarcodeFormat
    {
        /// <summary>11 digits and a check digit, or 12 digits whose last is the right check digit.</summary>
        UPC_A
    }

    public class BarcodeEncoder
    {
        private const int Black = unchecked((int)0xFF000000);
        private const int White = unchecked((int)0xFFFFFFFF);

        public int Width { get; set; }

        public int Height { get; set; }

        public WriteableBitmap Encode(BarcodeFormat format, string contents)
        {
            var bars = new UPCAWriter().encode(contents, ZXing.BarcodeFormat.UPC_A, Width, Height);
            var bitmap = new WriteableBitmap(bars.Width, bars.Height);
            for (int y = 0; y < bars.Height; y++)
            {
                for (int x = 0; x < bars.Width; x++)
                {
                    bitmap.Pixels[y * bars.Width + x] = bars[x, y] ? Black : White;
                }
            }
            return bitmap;
        }
    }
}
