/*
 * PList helpers that need the outline types: the centre point of a point list (carrying the id of
 * the outline its points belong to) and cutting a list of outlines along a segment.
 */
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Linq;

namespace CanvasView
{
    public static class PListCanvasExtensions
    {
        /// <summary>
        /// Centre of the points' box; ReferID is the Id of the outline holding the first point
        /// (0 when it has none).
        /// </summary>
        public static KPoint CenterPoint(this PList<KPoint> points)
        {
            var c = new KPoint((points.Max(v => v.X) + points.Min(v => v.X)) / 2, (points.Max(v => v.Y) + points.Min(v => v.Y)) / 2);
            c.ReferID = points[0].Parent?.Id ?? 0;
            return c;
        }

        /// <summary>
        /// Each outline cut where the segment start→end crosses it (KPolygon.Cut; a closed outline
        /// keeps its closing edge).
        /// </summary>
        public static PList<KPolygon> Cut(this PList<KPolygon> polygons, KPoint start, KPoint end)
        {
            return polygons.SelectMany(v => v.Cut(start.point, end.point, v.IsClosed)).ToPList();
        }
    }
}
