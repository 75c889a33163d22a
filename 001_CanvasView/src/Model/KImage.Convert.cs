/*
 * The loading half of KImage: each Convert method puts the picture into Source and records its
 * pixel size in wid and hei, which SetImage then uses to centre the transforms. Encoded bytes go
 * through Tool.LoadImage.
 */
using CanvasView.Tools;
using System.Windows.Media.Imaging;

namespace CanvasView.Model
{
    public partial class KImage
    {
        private void ConvertByteArrayToBitmapSource(byte[] dta)
        {
            Show(Tool.LoadImage(dta));
        }

        private void ConvertBitMapSouToArray(BitmapSource bmp)
        {
            Show(bmp);
        }

        private void ConvertBitMapToArray(BitmapImage bmp)
        {
            Show(bmp);
        }

        private void Show(BitmapSource bmp)
        {
            Source = bmp;
            wid = bmp.PixelWidth;
            hei = bmp.PixelHeight;
        }
    }
}
