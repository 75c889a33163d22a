/*
 * The other half of PathExtensions: turning Clipper2 results back into outlines (result), point
 * sequences into a PathD (ToPath), and the small helpers the rounded-corner code uses (ToParticle,
 * GetMinimumBoundingRectangle, DistinctBy).
 */
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CanvasView.Design
{
    public static partial class PathExtensions
    {
        /// <summary>
        /// One closed outline per Clipper path, tagged with type.
        /// </summary>
        private static List<KPolygon> result(PathsD paths, Dratetra type)
        {
            return paths.Where(p => p.Count > 1)
                .Select(p => new KPolygon(p.Select(it => new KPoint(it.x, it.y)).ToList()) { StructType = type, IsClosed = true })
                .ToList();
        }

        /// <summary>
        /// The loops of one point sequence (see KPolygon.SplitBy), tagged with type.
        /// </summary>
        private static List<KPolygon> result(IEnumerable<KPoint> points, Dratetra type)
        {
            return new KPolygon(points.ToList()) { StructType = type }.SplitBy(1).ToList();
        }

        public static PathD ToPath(this IEnumerable<PointD> points)
        {
            return new PathD(points);
        }

        public static Particle ToParticle(this IEnumerable<KPoint> points)
        {
            return new Particle { Points = points.ToList() };
        }

        /// <summary>
        /// The four corners of the axis-aligned box around the segment last→p.
        /// </summary>
        private static IEnumerable<KPoint> GetMinimumBoundingRectangle(KPoint p, System.Drawing.PointF last)
        {
            double x1 = Math.Min(p.X, last.X), x2 = Math.Max(p.X, last.X);
            double y1 = Math.Min(p.Y, last.Y), y2 = Math.Max(p.Y, last.Y);
            return new[] { new KPoint(x1, y1), new KPoint(x2, y1), new KPoint(x2, y2), new KPoint(x1, y2) };
        }

        /// <summary>
        /// Keeps the first item of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            return source.Where(v => seen.Add(key(v)));
        }
    }
}
