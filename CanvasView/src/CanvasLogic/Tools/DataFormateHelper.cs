/*
 * Point-list clean-up: distinctDis drops every point that lies within dis of the point kept before
 * it, so runs of near-duplicates shrink to their first point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CanvasView.CanvasLogic.Tools
{
    public static class DataFormateHelper
    {
        public static List<PointF> distinctDis(List<PointF> points, float dis)
        {
            var kept = new List<PointF>();
            foreach (var p in points)
            {
                if (kept.Count == 0) { kept.Add(p); continue; }
                var q = kept[kept.Count - 1];
                if (Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y)) > dis) kept.Add(p);
            }
            return kept;
        }
    }
}
