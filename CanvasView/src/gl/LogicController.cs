/*
 * Canvas logic state the edit actions share: the rotation handle ZoomRD (its first point is the
 * reference a turn starts from; a paste registers the pasted outlines' first points there), the
 * flag of a rotation drag under way, and the outline repair that follows a widening.
 */
using CanvasView;
using Clipper2Lib;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace gl
{
    public class LogicController
    {
        public static LogicController Instance { get; } = new LogicController();

        /// <summary>
        /// 旋转/缩放手柄
        /// </summary>
        public KListPolygon ZoomRD { get; } = new KListPolygon();

        /// <summary>
        /// 正在拖动旋转
        /// </summary>
        public bool RotatingDrag { get; set; }

        public static class MiddleLibHelper
        {
            public static class MidPointHelperAlgorithms
            {
                /// <summary>
                /// The outer boundary of a self-crossing outline: the largest ring of its non-zero
                /// union. An outline that gives no ring comes back unchanged.
                /// </summary>
                public static List<PointF> RepairPolygon(List<PointF> polygon)
                {
                    var path = new PathD(polygon.Select(p => new PointD(p.X, p.Y)));
                    var rings = Clipper.Union(new PathsD { path }, FillRule.NonZero);
                    if (rings.Count == 0) return polygon;
                    var ring = rings.OrderByDescending(r => System.Math.Abs(Clipper.Area(r))).First();
                    return ring.Select(p => new PointF((float)p.x, (float)p.y)).ToList();
                }
            }
        }
    }
}
