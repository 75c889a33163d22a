/*
 * A vertex of a KPolygon that wraps a WPF Point and answers geometry questions about itself:
 * distance, angle, a point along a segment, and a hit test in a rectangle. Last, Next, NextLen,
 * LastLen and Index all ask Parent. So Parent must be set before any of them is read, or they
 * throw a NullReferenceException.
 */
using System;
using System.Windows;

namespace CanvasView.Design
{
    public partial class KPoint
    {
        string pointA = "";
        object tag;
        public string Station = "";
        KPolygon Mparent;
        string PointA { get => pointA; set => pointA = value; }
        public object Tag { get => tag; set => tag = value; }
        public KPolygon Parent { get => Mparent; set => Mparent = value; }
        public KPoint Last => Parent.GetLast(this);
        public KPoint Next => Parent.GetNext(this);
        public double NextLen => LengthTo(Parent.GetNext(this));
        public double LastLen => LengthTo(Parent.GetLast(this));
        public bool SameAs(KPoint p) { return this == p; }
        public System.Windows.Point point;
        public double X { get => point.X; set => point = new Point(value, point.Y); }
        public double Y { get => point.Y; set => point = new Point(point.X, value); }
        public KPoint(double x, double y) { point.X = x; point.Y = y; }
        public KPoint(Point p) { point = new Point(p.X, p.Y); }
        /// <summary>
        /// The copy keeps only the coordinates; Parent, Tag and Station are left unset on the new
        /// point.
        /// </summary>
        public KPoint Copy() { return new KPoint(point); }
        public bool Isinrect(double x, double y, double wid, double hei)
        {
            return point.X >= x && point.X <= x + wid && point.Y >= y && point.Y <= y + hei;
        }
        /// <summary>
        /// Adds the offset: Move(2, 3) on (10, 10) leaves (12, 13).
        /// </summary>
        public void Move(double x, double y) { X = X + x; Y = Y + y; LastMove = new Vector(x, y); }
        /// <summary>
        /// Matches by reference, so an equal copy with the same coordinates is not found.
        /// </summary>
        public int Index => Parent.FindIndex(x => x == this);
        public override string ToString() { return $"({X}, {Y})"; }
        public Point ToPoint() { return new Point(point.X, point.Y); }
        public static KPoint FromPoint(Point p) { return new KPoint(p.X, p.Y); }
        public double LengthTo(KPoint to) { return Point.Subtract(to.point, point).Length; }
        /// <summary>
        /// Returns the length of the sum of both position vectors, not the distance between them:
        /// (3, 0) and (1, 0) give 4.
        /// </summary>
        public double LengthToA(KPoint to) { return ((Vector)to.point + (Vector)point).Length; }
        public double LengthTo(Point to) { return Point.Subtract(to, point).Length; }
        /// <summary>
        /// Signed angle in degrees from the positive x axis to the vector toward to: from (0, 0) to
        /// (0, 1) it gives 90.
        /// </summary>
        public double AngleTo(KPoint to) { return Vector.AngleBetween(new Vector(1, 0), to.point - this.point); }
        /// <summary>
        /// Scales the direction to to so that its length is len: from (0, 0) toward (3, 4) with len
        /// 10 gives (6, 8). If to sits on this point, l is 0 and both coordinates come out NaN.
        /// </summary>
        public KPoint Distance(KPoint to, double len)
        {
            Vector p = to.point - point;
            double l = p.Length;
            return new KPoint(point + p * (len / l));
        }
        public LineMode.KLineSegment LineTo(KPoint to) { return new LineMode.KLineSegment(this, to); }
    }
}
