/*
 * Links consecutive outlines for cutting. CutLink(four points) trims the end segment of one outline
 * and the start segment of the next to their crossing point; CutLink(pl, pl2) joins pl2's start to
 * pl's end when they lie within reach, and otherwise reports that linking is over.
 */
using CanvasView;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CSUtility
{
    public static class PathCutTool
    {
        /// <summary>
        /// 链接距离
        /// </summary>
        public const double LinkRange = 100;

        /// <summary>
        /// pts holds the last segment of one outline (pts[0]→pts[1]) and the first segment of the
        /// next (pts[2]→pts[3]). When they cross, both segments are cut at the crossing and four
        /// points come back (crossing, pts[1], crossing, pts[3]); otherwise an empty list.
        /// </summary>
        public static List<KRealPoint> CutLink(List<KRealPoint> pts)
        {
            var hit = MathUtil.IsIntersect(new Point(pts[0].X, pts[0].Y), new Point(pts[1].X, pts[1].Y), new Point(pts[2].X, pts[2].Y), new Point(pts[3].X, pts[3].Y));
            if (hit == null) return new List<KRealPoint>();
            var x = (int)hit.Value.X; var y = (int)hit.Value.Y;
            return new List<KRealPoint>
            {
                new KRealPoint(x, y, false, true, true), pts[1],
                new KRealPoint(x, y, true, false, true), pts[3],
            };
        }

        /// <summary>
        /// Moves pl2's first point onto pl's last point when they are within LinkRange and returns
        /// true. Otherwise returns false with over set, so the caller stops.
        /// </summary>
        public static bool CutLink(KPolygon pl, KPolygon pl2, out bool over)
        {
            over = false;
            if (pl.Points.Count == 0 || pl2.Points.Count == 0) { over = true; return false; }
            var end = pl.Points.Last();
            var start = pl2.Points[0];
            if (end.LengthTo(start) > LinkRange) { over = true; return false; }
            start.X = end.X; start.Y = end.Y;
            start.LStruct = end.LStruct;
            return true;
        }
    }
}
