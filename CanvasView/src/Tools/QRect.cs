/*
 * An axis-aligned box given by two corners in any order, with an inclusive point test.
 */
using CanvasView.Design;
using System;
using System.Windows;

namespace CanvasView.Tools
{
    public class QRect
    {
        /// <summary>
        /// Min and Max sort the corners, so Left &lt;= Right and Top &lt;= Bottom in any order; for
        /// example, (5,1) and (2,4) give Left 2, Right 5, Top 1, Bottom 4.
        /// </summary>
        public QRect(Point p1, Point p2)
        {
            Left = Math.Min(p1.X, p2.X); Right = Math.Max(p1.X, p2.X);
            Top = Math.Min(p1.Y, p2.Y); Bottom = Math.Max(p1.Y, p2.Y);
        }

        public double Left { get; }
        public double Right { get; }
        public double Top { get; }
        public double Bottom { get; }

        public static QRect MakeRect(Point p1, Point p2) { return new QRect(p1, p2); }

        /// <summary>
        /// Edges count as inside, so two equal corners make a box that contains just that point.
        /// </summary>
        public bool Contain(Point p) { return p.X >= Left && p.X <= Right && p.Y >= Top && p.Y <= Bottom; }

        public bool Contain(KPoint p) { return Contain(p.point); }
    }
}
