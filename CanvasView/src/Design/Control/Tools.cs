/*
 * The design screen's transform state that EditRect shares with the view drawing the selection:
 * the transform box RotateRect, which handles are live, the selected image and its angle, and
 * where a zoom or stretch handle was pressed. SetRotateRect frames a selection in RotateRect and
 * returns the frame: outlines by the window points they are drawn at, an image by its Location and
 * size. Also Point.GetAngle, the angle EditRect starts a turn from.
 */
using CanvasView.Model;
using CanvasView.Tools;
using Common.UIFrame.Control.List;
using System.Linq;
using System.Windows;

namespace CanvasView.Design.Control
{
    public static class Tools
    {
        /// <summary>
        /// 编辑框
        /// </summary>
        public static RotateRect RotateRect = new RotateRect();
        /// <summary>
        /// 可旋转 / 可缩放（由 EditRect 传来）
        /// </summary>
        public static bool RotateEnable = true;
        public static bool ZoomEnable = true;
        /// <summary>
        /// 选中的图片（选中轮廓时为 null）
        /// </summary>
        public static KImage SelectedImage;
        /// <summary>
        /// 所选对象的转角（图片的 Angle；轮廓为 0）
        /// </summary>
        public static double angle;
        /// <summary>
        /// 缩放/拉伸手柄按下点（主窗口坐标）
        /// </summary>
        public static Point ZLocation;

        /// <summary>
        /// Frames the outlines by the bounds of their drawn points; an empty selection gives
        /// Rect.Empty.
        /// </summary>
        public static Rect SetRotateRect(PList<KPolygon> pls)
        {
            var rect = Rect.Empty;
            foreach (var p in pls.SelectMany(v => v.Points)) rect.Union(p.SystemPreViewValue);
            angle = 0;
            RotateRect.Set(rect, 0);
            return rect;
        }

        public static Rect SetRotateRect(KImage img)
        {
            var rect = new Rect(img.Location, new Size(img.Width, img.Height));
            angle = img.Angle;
            RotateRect.Set(rect, img.Angle);
            return rect;
        }

        /// <summary>
        /// Angle of pt seen from cent, as Tool.PointToAngle gives it (degrees clockwise from up).
        /// </summary>
        public static double GetAngle(this Point cent, Point pt)
        {
            return Tool.PointToAngle(cent, pt);
        }
    }
}
