/*
 * Editor state shared by the edit actions: the canvas point of the rotation handle for the turn
 * under way, and the clipboard of copied or cut outlines (LibryController). The clipboard data is
 * text, as bytes or a stream: one outline a line, its points "x,y" separated by ';' in invariant
 * culture, a closed outline ending on its first point again (WinActions.CopyData is this same
 * clipboard as text). Operation holds the point and box arithmetic the edit frame (EditRect)
 * turns and zooms an image with.
 */
using CanvasView.Design;
using CanvasView.Tools;
using System.Collections.Generic;
using System.Windows;

namespace CanvasView
{
    public static class PolygonHelper
    {
        /// <summary>
        /// 旋转手柄的画布点（RotatePolygon 写入）
        /// </summary>
        public static Point CanvasPoint { get; set; }

        public class LibryController
        {
            public static LibryController Instance { get; } = new LibryController();

            /// <summary>
            /// 复制/剪切的轮廓（byte[] 或 Stream）
            /// </summary>
            public object CopyCutData { get; set; }

            /// <summary>
            /// 复制/剪切轮廓的中点；粘贴时清空
            /// </summary>
            public List<KPoint> CCMidPoint { get; } = new List<KPoint>();
        }

        public static class Operation
        {
            /// <summary>
            /// p turned about center by angle degrees, as Tool.Rotate turns it.
            /// </summary>
            public static Point CaculatePointRotate(Point center, Point p, double angle)
            {
                return Tool.Rotate(new KPoint(p), center, angle);
            }

            /// <summary>
            /// The square whose inscribed circle has this centre and radius: (10, 10) and 5 give
            /// (5, 5, 10, 10).
            /// </summary>
            public static Rect CaculateInCircle(Point center, double radius)
            {
                return new Rect(center.X - radius, center.Y - radius, radius * 2, radius * 2);
            }

            /// <summary>
            /// The point at fractions px, py of a box at location with size width x height: (0, 0),
            /// 100 x 60 and 0.5, 0.5 give its centre (50, 30).
            /// </summary>
            public static Point HitPointTransPoint(Point location, double width, double height, double px, double py)
            {
                return new Point(location.X + width * px, location.Y + height * py);
            }
        }
    }
}
