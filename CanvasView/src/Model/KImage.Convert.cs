/*
 * The loading half of KImage: each Convert method puts the picture into Source and records its
 * pixel size in wid and hei, which SetImage then uses to centre the transforms. Encoded bytes go
 * through Tool.LoadImage and are kept in encode. Also the state the edit frame (EditRect) turns
 * and zooms the image with.
 */
using CanvasView.Tools;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CanvasView.Model
{
    public partial class KImage
    {
        private void ConvertByteArrayToBitmapSource(byte[] dta)
        {
            Show(Tool.LoadImage(dta));
            encode = dta;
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

        #region 编辑框使用
        /// <summary>
        /// 载入的编码字节（由字节载入时）；由位图或路径载入为空
        /// </summary>
        public byte[] encode = new byte[0];
        /// <summary>
        /// 上次缩放前的编码字节
        /// </summary>
        public byte[] encode1 = new byte[0];
        /// <summary>
        /// 转角（度），与 RotateAngle 同一值
        /// </summary>
        public double Angle { get => rotang; set => rotang = value; }
        /// <summary>
        /// 预览旋转叠加在 Angle 之后的原有转角
        /// </summary>
        public double OAngle;
        /// <summary>
        /// 预览中的旋转增量
        /// </summary>
        public double ZAngle;
        /// <summary>
        /// 水平/垂直方向（负为镜像）
        /// </summary>
        public double SX = 1;
        public double SY = 1;
        /// <summary>
        /// 旋转时按角度压缩图片的两个参考点
        /// </summary>
        public Point ZPoint1;
        public Point ZPoint2;
        /// <summary>
        /// 编辑框缩放图片用的控制：比例即绘制图片的 ScaleTransform（SetImage 之后才有）
        /// </summary>
        public ZoomControl Control
        {
            get
            {
                var s = (ScaleTransform)((TransformGroup)RenderTransform).Children[0];
                return new ZoomControl(() => new Vector(s.ScaleX, s.ScaleY), v => { s.ScaleX = v.X; s.ScaleY = v.Y; });
            }
        }
        #endregion
    }
}
