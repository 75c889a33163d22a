/*
 * The basic geometry tests KLineSegment builds on (after the JTS/NTS algorithms of the same name):
 * which side of a line a point lies on, whether a point lies on a segment, and point-segment and
 * segment-segment distances. All tests are exact (no tolerance).
 */
using System;

namespace CanvasView.LineMode
{
    public class CGAlgorithms
    {
        /// <summary>
        /// 1 when q is left of (counter-clockwise from) p1→p2 in y-up axes, -1 when right, 0 when
        /// on the line.
        /// </summary>
        public static int OrientationIndex(Coordinate p1, Coordinate p2, Coordinate q)
        {
            return KLineSegment.SignOfDet2x2(p2.X - p1.X, p2.Y - p1.Y, q.X - p2.X, q.Y - p2.Y);
        }

        /// <summary>
        /// q lies on the segment p1-p2 (ends included).
        /// </summary>
        public bool IsOnLine(Coordinate q, Coordinate p1, Coordinate p2)
        {
            return OrientationIndex(p1, p2, q) == 0 &&
                   q.X >= Math.Min(p1.X, p2.X) && q.X <= Math.Max(p1.X, p2.X) &&
                   q.Y >= Math.Min(p1.Y, p2.Y) && q.Y <= Math.Max(p1.Y, p2.Y);
        }

        /// <summary>
        /// q lies on the segment p1-p2 (ends included).
        /// </summary>
        public static bool Intersects(Coordinate p1, Coordinate p2, Coordinate q)
        {
            return new CGAlgorithms().IsOnLine(q, p1, p2);
        }

        /// <summary>
        /// Distance from p to the segment A-B: to the nearer end when p projects outside it,
        /// otherwise the perpendicular distance.
        /// </summary>
        public static double DistancePointLine(Coordinate p, Coordinate A, Coordinate B)
        {
            if (A.X == B.X && A.Y == B.Y) return p.Distance(A);
            double len2 = (B.X - A.X) * (B.X - A.X) + (B.Y - A.Y) * (B.Y - A.Y);
            double r = ((p.X - A.X) * (B.X - A.X) + (p.Y - A.Y) * (B.Y - A.Y)) / len2;
            if (r <= 0) return p.Distance(A);
            if (r >= 1) return p.Distance(B);
            return DistancePointLinePerpendicular(p, A, B);
        }

        /// <summary>
        /// Distance from p to the infinite line through A and B.
        /// </summary>
        public static double DistancePointLinePerpendicular(Coordinate p, Coordinate A, Coordinate B)
        {
            double len2 = (B.X - A.X) * (B.X - A.X) + (B.Y - A.Y) * (B.Y - A.Y);
            double s = ((A.Y - p.Y) * (B.X - A.X) - (A.X - p.X) * (B.Y - A.Y)) / len2;
            return Math.Abs(s) * Math.Sqrt(len2);
        }

        /// <summary>
        /// Smallest distance between the segments A-B and C-D (0 when they cross).
        /// </summary>
        public static double DistanceLineLine(Coordinate A, Coordinate B, Coordinate C, Coordinate D)
        {
            int c1 = OrientationIndex(A, B, C), c2 = OrientationIndex(A, B, D);
            int c3 = OrientationIndex(C, D, A), c4 = OrientationIndex(C, D, B);
            if (c1 * c2 < 0 && c3 * c4 < 0) return 0;
            return Math.Min(Math.Min(DistancePointLine(A, C, D), DistancePointLine(B, C, D)),
                            Math.Min(DistancePointLine(C, A, B), DistancePointLine(D, A, B)));
        }
    }
}
