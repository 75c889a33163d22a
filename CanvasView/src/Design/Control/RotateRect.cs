/*
 * The transform box of the design screen (Tools.RotateRect): the frame a selection is turned and
 * zoomed with while a handle of EditRect is dragged, in the coordinates of the canvas the selection
 * is drawn on. Location and RectSize are the frame before the pending zoom, ZX and ZY the pending
 * factors; RectLocation, TransSize and RectCent are the frame after it, zoomed about the point the
 * last Zoom kept in place (PlocationX/PlocationY give that point as fractions of the frame). Cent is
 * the point the frame turns about, RotateTransformR its turn, and Angle the selection's own angle.
 */
using CanvasView.EditMudle;
using System.Windows;
using System.Windows.Media;

namespace CanvasView.Design.Control
{
    public class RotateRect
    {
        /// <summary>
        /// 缩放时不动的点
        /// </summary>
        private Point fixedPoint;

        public RotateRect()
        {
            Transform = RotateTransformR;
        }

        public Point Location { get; set; }
        public Size RectSize { get; set; }
        /// <summary>
        /// 旋转中心
        /// </summary>
        public Point Cent { get; set; }
        /// <summary>
        /// 所选对象自身的转角（度）
        /// </summary>
        public double Angle { get; set; }
        public double ZX { get; private set; } = 1;
        public double ZY { get; private set; } = 1;
        /// <summary>
        /// 框的旋转
        /// </summary>
        public System.Windows.Media.RotateTransform RotateTransformR { get; } = new System.Windows.Media.RotateTransform();
        /// <summary>
        /// 框的变换：RotateTransformR，或 RotateTransform(Transform) 给的变换
        /// </summary>
        public Transform Transform { get; private set; }
        /// <summary>
        /// The element that previews the turn itself, set by the view showing it; while it is null
        /// EditRect previews an image's turn on this box.
        /// </summary>
        public UIElement Element { get; set; }

        public Size TransSize => new Size(RectSize.Width * ZX, RectSize.Height * ZY);
        /// <summary>
        /// Location zoomed about the fixed point: (0, 0) with size 100 x 50 zoomed by 2 about the
        /// centre (50, 25) gives (-50, -25).
        /// </summary>
        public Point RectLocation => new Point(fixedPoint.X + (Location.X - fixedPoint.X) * ZX, fixedPoint.Y + (Location.Y - fixedPoint.Y) * ZY);
        public Point RectCent => new Point(RectLocation.X + TransSize.Width / 2, RectLocation.Y + TransSize.Height / 2);
        public double Height => TransSize.Height;
        public double PlocationX => (fixedPoint.X - Location.X) / RectSize.Width;
        public double PlocationY => (fixedPoint.Y - Location.Y) / RectSize.Height;

        /// <summary>
        /// Frames rect afresh: no pending zoom or turn, turning and zooming about its centre.
        /// </summary>
        public void Set(Rect rect, double angle)
        {
            Location = rect.Location;
            RectSize = rect.Size;
            Cent = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            fixedPoint = Cent;
            ZX = ZY = 1;
            Angle = angle;
            RotateTransform(0);
        }

        public void Zoom(Point per)
        {
            Zoom(per, ZoomType.Scale);
        }

        /// <summary>
        /// Multiplies the pending factors, keeping the named corner, the centre (ByCent) or Cent
        /// (Scale) in place.
        /// </summary>
        public void Zoom(Point per, ZoomType tp)
        {
            if (tp == ZoomType.Scale) { fixedPoint = Cent; ZoomAt(per); return; }
            double fx = tp == ZoomType.LeftUp || tp == ZoomType.LeftDown ? 0 : tp == ZoomType.ByCent ? 0.5 : 1;
            double fy = tp == ZoomType.LeftUp || tp == ZoomType.RightUp ? 0 : tp == ZoomType.ByCent ? 0.5 : 1;
            ZoomAt(per, fx, fy);
        }

        /// <summary>
        /// Multiplies the pending factors, keeping the named side (Up is the smaller Y) or the
        /// centre in place; the other axis keeps its middle.
        /// </summary>
        public void Zoom(Point per, TensileType tp)
        {
            double fx = tp == TensileType.Left ? 0 : tp == TensileType.Right ? 1 : 0.5;
            double fy = tp == TensileType.Up ? 0 : tp == TensileType.Down ? 1 : 0.5;
            ZoomAt(per, fx, fy);
        }

        private void ZoomAt(Point per, double fx, double fy)
        {
            fixedPoint = new Point(Location.X + RectSize.Width * fx, Location.Y + RectSize.Height * fy);
            ZoomAt(per);
        }

        private void ZoomAt(Point per)
        {
            ZX *= per.X;
            ZY *= per.Y;
        }

        /// <summary>
        /// Shows the box through transform (a group of turns, say) in place of RotateTransformR.
        /// </summary>
        public void RotateTransform(Transform transform)
        {
            Transform = transform;
        }

        /// <summary>
        /// Turns the box to angle degrees about Cent, through RotateTransformR again.
        /// </summary>
        public void RotateTransform(double angle)
        {
            RotateTransformR.Angle = angle;
            RotateTransformR.CenterX = Cent.X;
            RotateTransformR.CenterY = Cent.Y;
            Transform = RotateTransformR;
        }
    }
}
