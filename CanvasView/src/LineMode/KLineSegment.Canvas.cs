/*
 * The canvas side of KLineSegment: building a segment from outline points or WPF points, the index
 * of the edge it came from, its start point as X and Y, and whether a point lies within the
 * segment's span (its projection falls between the two ends).
 */
using CanvasView.Design;
using System.Windows;

namespace CanvasView.LineMode
{
    public partial class KLineSegment
    {
        public KLineSegment(KPoint p0, KPoint p1) : this(p0.X, p0.Y, p1.X, p1.Y) { }

        public KLineSegment(Point p0, Point p1) : this(p0.X, p0.Y, p1.X, p1.Y) { }

        public KLineSegment(double p0x, double p0y, double p1x, double p1y, int index) : this(p0x, p0y, p1x, p1y)
        {
            Index = index;
        }

        /// <summary>
        /// 所在轮廓中的边序号
        /// </summary>
        public int Index { get; set; }

        public double X => P0.X;
        public double Y => P0.Y;

        public bool IsPointInSegmentRange(Point p)
        {
            var r = ProjectionFactor(new Coordinate(p.X, p.Y));
            return r >= 0 && r <= 1;
        }
    }
}
