/*
 * Clipper2 front for the plot output: TranslateCut moves an outline so its box starts at (0,0) and
 * makes it one subject path; Union merges what overlaps (non-zero fill).
 */
using Clipper2Lib;
using System.Collections.Generic;
using System.Linq;

namespace CSUtility
{
    public class PolygonClipper
    {
        static readonly PolygonClipper instance = new PolygonClipper();

        public static PolygonClipper Instance() { return instance; }

        public PathsD TranslateCut(List<PointD> points)
        {
            if (points.Count == 0) return new PathsD();
            var minx = points.Min(p => p.x);
            var miny = points.Min(p => p.y);
            return new PathsD { new PathD(points.Select(p => new PointD(p.x - minx, p.y - miny))) };
        }

        public PathsD Union(PathsD paths)
        {
            return Clipper.Union(paths, FillRule.NonZero);
        }
    }
}
