/*
 * Shape clean-up for offset outlines. HumpShavingSingleChange shaves small humps in one pass:
 * every point that lies closer than tolerance to the line through its kept predecessor and its
 * successor is dropped; the first and last points always stay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CanvasView.CanvasLogic.ControlMudle
{
    public static class CompositeShape
    {
        public static List<PointF> HumpShavingSingleChange(List<PointF> polygon, float tolerance)
        {
            if (polygon.Count < 3) return new List<PointF>(polygon);
            var kept = new List<PointF> { polygon[0] };
            for (int i = 1; i < polygon.Count - 1; i++)
            {
                PointF a = kept[kept.Count - 1], p = polygon[i], b = polygon[i + 1];
                double dx = b.X - a.X, dy = b.Y - a.Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                double dist = len == 0 ? Math.Sqrt(Math.Pow(p.X - a.X, 2) + Math.Pow(p.Y - a.Y, 2))
                                       : Math.Abs(dx * (p.Y - a.Y) - dy * (p.X - a.X)) / len;
                if (dist >= tolerance) kept.Add(p);
            }
            kept.Add(polygon[polygon.Count - 1]);
            return kept;
        }
    }
}
