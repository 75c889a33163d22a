/*
 * Converts the canvas's point lists into Clipper2 double-precision paths and back, and builds
 * shape geometry and shape tests on top of them. The Boolean operations take the first and last
 * shape of a sequence and split each with SplitBy(1). They turn the pieces into PathsD, run one
 * Clipper operation under the shared even-odd rule, and pass the output to result with a struct
 * type. The offsetting helpers close the outline first, and EnsurePathIsClosed and
 * AddRoundedCorners change the lists and polygons they are given. Overlap checks range from
 * inclusive axis-aligned bounding boxes to pairwise segment tests built on cross products, and
 * containment combines a box reject with per-vertex point-in-polygon queries.
 */
using Clipper2Lib;
using Common.UIFrame.Control.List;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace CanvasView.Design
{
    public static partial class PathExtensions
    {
        /// <summary>
        /// Fill rule shared by every Clipper call here. Under even-odd, a region is filled when it
        /// is covered an odd number of times, so overlapping pieces of the same subject cancel out.
        /// The field is static and writable, so changing it changes every operation.
        /// </summary>
        private static FillRule DEFAULT_RULE = FillRule.EvenOdd;

        /// <summary>
        /// 修复路径缺失，确保路径闭合
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPoint> EnsurePathIsClosed(List<KPoint> path)
        {
            // An empty list is returned as is. A single point becomes a new three-point list of
            // that point and the input is left as it was. With two or more points, the input list
            // itself gets its first point appended when its last point differs under KPoint's !=
            // comparison, and the same instance is returned.
            if (path.Count <= 0)
                return path;

            if (1 == path.Count)
            {
                return new List<KPoint> { path[0], path[0], path[0] };
            }

            // 检查最后一个点是否与第一个点相同
            if (path.Last() != path.First())
            {
                // 如果不相同，添加第一个点到路径的末尾来闭合路径
                path.Add(path.First());
            }

            return path;
        }

        /// <summary>
        /// 修复路径缺失，确保路径闭合
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PointD> EnsurePathIsClosed(List<PointD> path)
        {
            // Coordinates are compared exactly. Unlike the KPoint overloads there is no
            // single-point case: one point is both first and last, so it comes back unchanged.
            // Otherwise the first point is appended to the caller's list, e.g. (0,0),(4,0),(4,3)
            // gains a closing (0,0).
            if (path.Count <= 0)
                return path;

            var firstPoint = path.First();
            var lastPoint = path.Last();

            if (firstPoint.x != lastPoint.x || firstPoint.y != lastPoint.y)
            {
                path.Add(firstPoint);
            }

            return path;
        }

        /// <summary>
        /// 修复路径缺失，确保路径闭合
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PList<KPoint> EnsurePathIsClosed(PList<KPoint> path)
        {
            // Same rules as the List<KPoint> overload: a one-point path yields a new PList of
            // three copies, and a longer open path is closed by appending to the list passed in.
            // RadiusCompensationPolygon passes a polygon's own Points here, so that polygon is
            // closed in place.
            if (path.Count <= 0)
                return path;

            if (1 == path.Count)
            {
                return new PList<KPoint> { path[0], path[0], path[0] };
            }

            // 检查最后一个点是否与第一个点相同
            if (path.Last() != path.First())
            {
                // 如果不相同，添加第一个点到路径的末尾来闭合路径
                path.Add(path.First());
            }

            return path;
        }

        /// <summary>
        /// 获取路径两端的点
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<KPoint, KPoint> GetEndPoints(List<KPoint> path)
        {
            // First and Last throw on an empty list; a one-point path gives the same point as both
            // ends.
            var startPoint = path.First() as KPoint;
            var endPoint = path.Last() as KPoint;

            return Tuple.Create(startPoint, endPoint);
        }

        /// <summary>
        /// 生成两点间的弧线
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="radius"></param>
        /// <param name="segments"></param>
        /// <param name="isOuterArc"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PointD> CreateArcBetweenPoints(PointD start, PointD end, double radius, int segments = 20, bool isOuterArc = true)
        {
            // Samples segments + 1 points along a parabolic bulge rather than a circular arc. The
            // bulge height is the radius minus half the chord, applied along the chord's normal.
            // The weight 4t(1-t) is 0 at both ends and 1 at t = 0.5, so the curve starts at start,
            // ends at end and peaks at the full offset.
            var results = new List<PointD>();

            // 计算两点中点
            PointD midPoint = new PointD((start.x + end.x) / 2, (start.y + end.y) / 2);

            // 计算半径差值
            double deltaRadius = radius - Math.Sqrt(Math.Pow((start.x - midPoint.x), 2) + Math.Pow((start.y - midPoint.y), 2));

            // 计算偏移量
            double offsetX = (isOuterArc ? 1 : -1) * deltaRadius * (end.y - start.y) /
                Math.Sqrt(Math.Pow((end.x - start.x), 2) + Math.Pow((end.y - start.y), 2));

            // isOuterArc flips the sign of both offset components, which moves the bulge to the
            // other side of the chord. A radius smaller than half the chord makes deltaRadius
            // negative, which flips the side as well.
            double offsetY = (isOuterArc ? 1 : -1) *
                deltaRadius * (start.x - end.x) /
                Math.Sqrt(Math.Pow((end.x - start.x), 2) + Math.Pow((end.y - start.y), 2));

            // Example: start (0,0), end (2,0) and radius 2 give half-chord 1, deltaRadius 1 and
            // offset (0,-1). The middle sample at t = 0.5 is (1,-1), and the default 20 segments
            // yield 21 points.
            for (int i = 0; i <= segments; i++)
            {
                double t = (double)i / segments;
                double x = (1 - t) * start.x + t * end.x + (4 * t * (1 - t) * offsetX);
                double y = (1 - t) * start.y + t * end.y + (4 * t * (1 - t) * offsetY);
                results.Add(new PointD(x, y));
            }

            return results;
        }

        /// <summary>
        /// Returns the two unit normals of the direction start→end, not points on the line: (-uy,
        /// ux) and its negation. Example: start (0,0) and end (3,4) give unit (0.6,0.8) and normals
        /// (-0.8,0.6) and (0.8,-0.6).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<PointD, PointD> GeneratePerpendicularLines(PointD start, PointD end)
        {
            // 计算向量
            double dx = end.x - start.x;
            double dy = end.y - start.y;
            double length = Math.Sqrt(dx * dx + dy * dy);

            // 计算单位向量
            double unitDx = dx / length;
            double unitDy = dy / length;

            // 计算法线方向的单位向量
            double perpendUnitDx = -unitDy;
            double perpendUnitDy = unitDx;

            return new Tuple<PointD, PointD>(new PointD(perpendUnitDx, perpendUnitDy), new PointD(-perpendUnitDx, -perpendUnitDy));
        }

        /// <summary>
        /// Returns two points on the perpendicular bisector of AB, one on each side, each half the
        /// length of AB away from the midpoint. Example: A (0,0) and B (4,0) give lx 0, ly 2 and
        /// midpoint (2,0), so the points are (2,2) and (2,-2).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<PointD, PointD> CalculatePerpendicularAngle(PointD A, PointD B)
        {
            // 计算线段 AB 的方向向量
            double dx = B.x - A.x;
            double dy = B.y - A.y;

            // 计算法线方向
            // 法线方向可以是 (-dy, dx) 或 (dy, -dx)，具体取决于顺时针或逆时针的旋转方向
            double lx = -dy * 0.5;
            double ly = dx * 0.5;

            // 计算中点
            double mx = (A.x + B.x) / 2;
            double my = (A.y + B.y) / 2;

            PointD B1 = new PointD((mx + lx), (my + ly));
            PointD B2 = new PointD((mx - lx), (my - ly));

            return Tuple.Create(B1, B2);
        }

        /// <summary>
        /// Closes the polygon's own point list, then offsets the outline by delta with two
        /// decimals of precision: a positive delta grows it, a negative one shrinks it. An offset
        /// that leaves nothing (a shape shrunk away) gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KPolygon RadiusCompensationPolygon(KPolygon polygon, double delta, double arcTolerance = 0.25, JoinType joinType = JoinType.Round)
        {
            var resultPath = new PathsD();

            var npolygon = PathExtensions.EnsurePathIsClosed(polygon.Points);

            // 将 Polygon 转换为 Paths 对象
            var subject = new PathsD() { npolygon.Select(p => new PointD(p.X, p.Y)).ToPath() };

            var intersects = Clipper.InflatePaths(subject, delta, joinType, EndType.Polygon, 2.0, 2, arcTolerance);

            resultPath.AddRange(intersects);

            if (resultPath.Count <= 0)
                return null;

            // 生成关联的多边形
            var offsetResult = result(resultPath.First().Select(it => new KPoint(it.x, it.y)), Dratetra.BLACK);

            var roundPolygon = new KPolygon(Dratetra.BLACK, offsetResult.OrderBy(g => g.Y).FirstOrDefault());
            // An offset ring is closed; its points do not repeat the first one, so say so.
            roundPolygon.IsClosed = true;
            // The original and the new polygon point at each other through RelatedPolygon, so the
            // link runs both ways.
            roundPolygon.RelatedPolygon = polygon;
            polygon.RelatedPolygon = roundPolygon;

            return roundPolygon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPolygon> RadiusCompensationPolygon2(KPolygon polygon, double delta)
        {
            // Delegates to AddRoundedCorners, which reassigns the given polygon's Points and
            // returns that polygon in a one-item list.
            return AddRoundedCorners(polygon, delta);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsClosed(KPolygon polygon)
        {
            // First and Last throw on an empty point list; a single point always counts as closed.
            var first = polygon.Points.First();
            var last = polygon.Points.Last();

            if (first.X == last.X && first.Y == last.Y)
                return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsIntersect(PList<KPolygon> graphs)
        {
            // Builds each closed shape's axis-aligned bounding box and tests each later shape's box
            // against it, with inclusive bounds, so shapes crossing like a plus sign or one
            // enclosing the other count. Open shapes are skipped as box owners but are still
            // tested as later shapes. Example: a box of 0..10 by 0..10 and a later shape touching
            // (10,5) return true.
            for (int i = 0; i < graphs.Count; i++)
            {
                var graph = graphs[i];

                if (!IsClosed(graph))
                    continue;

                var left = graph.Points.Select(it => it.X).Min();
                var right = graph.Points.Select(it => it.X).Max();
                var top = graph.Points.Select(it => it.Y).Min();
                var bottom = graph.Points.Select(it => it.Y).Max();

                for (int j = i + 1; j < graphs.Count; j++)
                {
                    var subGraph = graphs[j];
                    if (subGraph.Points.Min(it => it.X) <= right && subGraph.Points.Max(it => it.X) >= left && subGraph.Points.Min(it => it.Y) <= bottom && subGraph.Points.Max(it => it.Y) >= top)
                        return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckCollisionWithBoundingBox(PathD path1, PathD path2)
        {
            // 判断碰撞是否发生
            if (ArePathsIdentical(path1, path2))
            {
                return false;
            }

            double left1 = path1.Select(p => p.x).Min();
            double right1 = path1.Select(p => p.x).Max();
            double top1 = path1.Select(p => p.y).Min();
            double bottom1 = path1.Select(p => p.y).Max();

            double left2 = path2.Select(p => p.x).Min();
            double right2 = path2.Select(p => p.x).Max();
            double top2 = path2.Select(p => p.y).Min();
            double bottom2 = path2.Select(p => p.y).Max();

            // Overlap is inclusive on both axes, so boxes that only touch count: x ranges 0..5 and
            // 5..8 pass because right1 5 >= left2 5. An empty path makes Min throw.
            return right1 >= left2 && left1 <= right2 && bottom1 >= top2 && top1 <= bottom2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckCollision(PathD path1, PathD path2)
        {
            // 判断碰撞是否发生
            if (ArePathsIdentical(path1, path2))
            {
                return false;
            }

            // The paths are copied point by point into new PathD instances before they are
            // compared and offset.
            var newPath1 = path1.Select(p => new PointD(p.x, p.y)).ToPath();
            var newPath2 = path2.Select(p => new PointD(p.x, p.y)).ToPath();

            // 判断碰撞是否发生
            if (ArePathsEquivalent(newPath1, newPath2))
            {
                return true;
            }

            // The two outlines are intersected, and a collision is reported when any part of the
            // intersection has area.
            var pathsD = Clipper.Intersect(new PathsD() { newPath1 }, new PathsD() { newPath2 }, FillRule.NonZero);

            return pathsD.Count > 0 && pathsD.Any(p => Math.Abs(Clipper.Area(p)) > 0);
        }

        /// <summary>
        /// 判断数组中的每个路径的相同属性是否相等
        /// </summary>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AreArraysEqual(PathD[] array1, PathD[] array2)
        {
            // 先检查长度是否一样
            if (array1.Length != array2.Length)
                return false;

            // 检查每个元素的属性是否相等
            for (int i = 0; i < array1.Length; i++)
            {
                // Paths are compared by index, so the same paths in a different order make the
                // arrays unequal; two empty arrays are equal.
                if (!ArePathsIdentical(array1[i], array2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断路径的相同属性是否相等
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ArePathsIdentical(PathD path1, PathD path2)
        {
            // 先检查长度是否一样
            if (path1.Count != path2.Count)
                return false;

            // 检查每个元素的属性是否相等
            for (int i = 0; i < path1.Count; i++)
            {
                // Uses exact floating-point comparison in order: [(0,0),(1,0)] and [(1,0),(0,0)]
                // differ here, although ArePathsEquivalent accepts them. Two empty paths are
                // identical.
                if (path1[i].x != path2[i].x || path1[i].y != path2[i].y)
                {
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ArePathsEquivalent(PathD path1, PathD path2)
        {
            if (path1.Count != path2.Count)
            {
                return false; // 路径长度不同，直接返回false
            }

            for (int i = 0; i < path1.Count; i++)
            {
                var p1 = path1[i];
                // Only membership is checked, so duplicates are not matched one to one.
                // [(0,0),(0,0),(1,1)] and [(0,0),(1,1),(1,1)] pass because their counts are equal
                // and every point of path1 occurs somewhere in path2.
                if (!path2.Any(p => p.x == p1.x && p.y == p1.y))
                {
                    return false; // 找不到对应的点，直接返回false
                }
            }

            return true; // 所有点都对应
        }

        /// <summary>
        /// 图形偏移内函数
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Paths64 RadiusCompensation(Paths64 data, double delta, double arcTolerance = 0.25, JoinType joinType = JoinType.Round)
        {
            // The first path's bounding box is the reference size; GetBoundingRect returns width
            // and height as Item3 and Item4. Only the first path of data is measured.
            var bounding = GetBoundingRect(data.First());

            var baseWidth = bounding.Item3;
            var baseHeight = bounding.Item4;

            double offsetFactor = 1.0;
            double newWidth = 0.0;
            double newHeight = 0.0;

            // 生成偏移后的多边形
            PathsD offsetPaths = new PathsD();

            // 设置偏移大小，不要超过控件边界
            do
            {
                // Each pass inflates by delta times a factor of 1, 2, 3 and so on, with miter
                // limit 2, three decimals of precision and the given arc tolerance. The result is
                // converted back to integer points by truncation.
                offsetPaths = Clipper.InflatePaths(ConvertPathD(data), delta * offsetFactor, joinType, EndType.Polygon, 2.0, 3, arcTolerance);

                var offsetPath64 = ConvertPaths64(offsetPaths);

                // An empty offset, e.g. a shape shrunk away entirely, returns the input unchanged.
                if (offsetPath64.Count <= 0)
                    return data;

                var rect = GetBoundingRect(offsetPath64.First());

                newWidth = rect.Item3;
                newHeight = rect.Item4;

                // The loop ends once the first offset path's box is no wider and no taller than
                // the original box.
                offsetFactor += 1.0;
            }
            while (newWidth > baseWidth || newHeight > baseHeight);

            return ConvertPaths64(offsetPaths);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static (long, long, long, long) GetBoundingRect(Path64 path)
        {
            // Returns (minX, minY, width, height): points (2,3) and (10,7) give (2,3,8,4). An
            // empty path makes Min throw.
            long minX = path.Select(p => p.X).Min();
            long minY = path.Select(p => p.Y).Min();
            long maxX = path.Select(p => p.X).Max();
            long maxY = path.Select(p => p.Y).Max();

            return (minX, minY, maxX - minX, maxY - minY); ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Paths64 ScalePaths(Paths64 paths, double scaleX, double scaleY)
        {
            var scaledPaths = new Paths64();
            foreach (var path in paths)
            {
                var scaledPath = new Path64();
                foreach (var point in path)
                {
                    // Casting to long truncates toward zero: 7 × 0.5 = 3.5 gives 3 and -7 × 0.5 =
                    // -3.5 gives -3.
                    long newX = (long)(point.X * scaleX); // 获取X坐标
                    long newY = (long)(point.Y * scaleY); // 获取Y坐标
                    scaledPath.Add(new Point64(newX, newY));
                }
                scaledPaths.Add(scaledPath);
            }
            return scaledPaths;
        }

        /// <summary>
        /// 转换路径类型
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Paths64 ConvertPaths64(PathsD data)
        {
            // Coordinates are truncated toward zero, not rounded, so 2.9 becomes 2 and -2.9
            // becomes -2. Path and point counts are kept, including empty paths.
            var tempResult = new Paths64();
            for (int i = 0; i < data.Count; i++)
            {
                var path = data[i];
                var path64 = new Path64();
                for (int j = 0; j < path.Count; j++)
                {
                    var value = path[j];
                    path64.Add(new Point64((long)value.x, (long)value.y));
                }
                tempResult.Add(path64);
            }
            return tempResult;
        }

        /// <summary>
        /// 转换路径类型
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PathsD ConvertPathD(Paths64 data)
        {
            // Each long widens to double, which is exact up to 2^53 in magnitude, so the only loss
            // in a round trip through ConvertPaths64 is its truncation.
            var tempResult = new PathsD();
            for (int i = 0; i < data.Count; i++)
            {
                var path = data[i];
                var path64 = new PathD();
                for (int j = 0; j < path.Count; j++)
                {
                    var value = path[j];
                    path64.Add(new PointD((double)value.X, (double)value.Y));
                }
                tempResult.Add(path64);
            }
            return tempResult;
        }

        /// <summary>
        /// 添加圆角
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<KPolygon> AddRoundedCorners(KPolygon polygon, double radius)
        {
            // Returns the input polygon unchanged in a list when it has fewer than three points or
            // radius is not positive. Otherwise an arc is built for every interior vertex from its
            // two neighbours, the first and last vertices are copied without arcs, and the input
            // polygon's Points are replaced.
            var newPoints = new List<KPoint>();
            List<KPolygon> polygons = new List<KPolygon> { polygon };

            // Debug.WriteLine is compiled only into debug builds.
            Debug.WriteLine("points长度：" + polygon.Points.Count);

            if (polygon.Points.Count < 3)
                return polygons;

            if (radius <= 0)
                return polygons;

            var threePoints = new List<KPoint>();
            var minCruatries = new List<KPoint>();

            for (int i = 0; i < polygon.Points.Count; i++)
            {
                // The first and last indices lack a neighbour on one side, so they are copied as
                // new KPoints and get no arc.
                if (i == 0 || i + 1 >= polygon.Points.Count)
                {
                    newPoints.Add(new KPoint(polygon.Points[i].X, polygon.Points[i].Y));
                    continue;
                }

                threePoints.Add(polygon.Points[i - 1]);
                threePoints.Add(polygon.Points[i]);
                threePoints.Add(polygon.Points[i + 1]);

                var arc = CreateArc(threePoints[0], threePoints[1], threePoints[2], radius, 90);
                // 后续过滤掉的点
                minCruatries.AddRange(arc);
                threePoints.Clear();
            }

            Debug.WriteLine("过滤的点：" + minCruatries.Count);

            // 现有的
            newPoints.Add(polygon.Points[0]);
            // The first vertex is added again here; Distinct at the end collapses repeats under
            // KPoint's equality.
            for (int k = 0; k < polygon.Points.Count - 1; k++)
            {
                // 只保留首尾点
                var values = new List<KPoint>() { polygon.Points[k], polygon.Points[k + 1] };
                // Intersect keeps, without duplicates, only the collected arc points that equal
                // one of the edge's two endpoints under KPoint's equality. Arc points away from
                // the original vertices are not added.
                var minRectangle = minCruatries.Intersect(values).ToArray();
                newPoints.AddRange(minRectangle);
            }

            Debug.WriteLine("最后的点：" + newPoints.Count);

            // The input polygon is modified in place and the same instance is returned.
            polygon.Points = newPoints.Distinct().ToPList();
            return new List<KPolygon>() { polygon };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<KPoint> CreateArc(KPoint p1, KPoint p2, KPoint p3, double radius, double angle)
        {
            KPoint[] pts = new KPoint[] { p1, p2, p3 };
            KPoint a1, a2;
            Particle arc;

            double dx, dy, a, d;

            // For edge p1→p2, a point is placed off the edge midpoint along the normal (-dy, dx),
            // scaled by a = 2·radius / length, so the offset is always 2·radius long. Example: p1
            // (0,0), p2 (4,0) and radius 1 give a 0.5 and a1 (2,2).
            dx = pts[1].X - pts[0].X;
            dy = pts[1].Y - pts[0].Y;
            d = (double)Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));

            var pt = new KPoint((pts[0].X + pts[1].X) / 2,
                    (pts[0].Y + pts[1].Y) / 2);

            // Here a passes through float, so it carries single precision, while the second edge's
            // a stays double.
            a = (float)((radius * 2) / d);
            a1 = new KPoint(pt.X - (a * dy), pt.Y + (a * dx));
            // shows only convex arcs, for concave ones, add -
            dx = pts[2].X - pts[1].X;
            dy = pts[2].Y - pts[1].Y;
            d = (double)Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            pt = new KPoint(((pts[1].X + pts[2].X) / 2),
                    ((pts[1].Y + pts[2].Y) / 2));
            a = ((double)(radius * 2) / d);
            a2 = new KPoint(pt.X - (a * dy), pt.Y + (a * dx));

            // The arc between a1 and a2 comes from CuArc with the given radius and angle, and its
            // points are copied into new KPoints.
            arc = new CuArc(a1, a2, radius, angle).Points.Select(p => new KPoint(p.X, p.Y)).ToParticle();

            List<KPoint> result = new List<KPoint>();
            // Walks consecutive arc points, passing each point with its predecessor to
            // GetMinimumBoundingRectangle and collecting what it returns. An arc with no points
            // makes the index 0 access throw.
            System.Drawing.PointF last = new System.Drawing.PointF((float)arc.Points[0].X, (float)arc.Points[0].Y);
            for (int i = 1; i < arc.Points.Count; i++)
            {
                result.AddRange(GetMinimumBoundingRectangle(arc.Points[i], last));
                last = new System.Drawing.PointF((float)arc.Points[i].X, (float)arc.Points[i].Y);
            }

            // Duplicates are removed by their text form, so points whose ToString output matches
            // are merged.
            return result.DistinctBy(s => s.ToString()).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPolygon> PolygonsIntersect(IEnumerable<KPolygon> source)
        {
            // Only the first and last shapes of source are used; each is split with SplitBy(1) and
            // every piece becomes one PathD. A single-shape source intersects the shape with
            // itself, and an empty one makes First throw.
            var subject = new PathsD();
            var clip = new PathsD();
            var npolygons = source.ToPList();
            foreach (var polygon in npolygons.First().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                subject.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            // Intersection is symmetric, so passing clip first does not change the region. The
            // result is tagged with Dratetra.BLACK rather than the first shape's StructType.
            foreach (var polygon in npolygons.Last().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                clip.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            // 裁剪
            return result(Clipper.Intersect(clip, subject, DEFAULT_RULE), Dratetra.BLACK);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPolygon> PolygonsUnion(IEnumerable<KPolygon> source)
        {
            // Uses the same first-and-last conversion as PolygonsIntersect. Union is symmetric,
            // and the output takes the first shape's StructType.
            var subject = new PathsD();
            var clip = new PathsD();
            var npolygons = source.ToPList();
            foreach (var polygon in npolygons.First().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                subject.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            foreach (var polygon in npolygons.Last().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                clip.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            // 裁剪
            return result(Clipper.Union(clip, subject, DEFAULT_RULE), npolygons.First().StructType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPolygon> PolygonsExclude(IEnumerable<KPolygon> source, bool reversal = false)
        {
            var subject = new PathsD();
            var clip = new PathsD();

            // The difference is the first shape minus the last. With reversal the sequence is
            // reversed first, so the last shape minus the first is returned and its StructType
            // comes from the original last shape. Both branches round to two decimals.
            if (reversal)
            {
                var npolygons = source.Reverse().ToPList();
                foreach (var polygon in npolygons.First().SplitBy(1))
                {
                    // 将 Polygon 转换为 Paths 对象
                    subject.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
                }

                foreach (var polygon in npolygons.Last().SplitBy(1))
                {
                    // 将 Polygon 转换为 Paths 对象
                    clip.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
                }

                // 裁剪
                return result(Clipper.Difference(subject, clip, DEFAULT_RULE, 2), npolygons.First().StructType);
            }
            else
            {
                var npolygons = source.ToPList();
                foreach (var polygon in npolygons.First().SplitBy(1))
                {
                    // 将 Polygon 转换为 Paths 对象
                    subject.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
                }

                foreach (var polygon in npolygons.Last().SplitBy(1))
                {
                    // 将 Polygon 转换为 Paths 对象
                    clip.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
                }

                // 裁剪
                return result(Clipper.Difference(subject, clip, DEFAULT_RULE, 2), npolygons.First().StructType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KPolygon> PolygonsXor(IEnumerable<KPolygon> source)
        {
            var subject = new PathsD();
            var clip = new PathsD();
            // Keeps the area covered by exactly one of the two shapes; under even-odd, overlapping
            // pieces inside each operand have already cancelled.
            var npolygons = source.ToPList();
            foreach (var polygon in npolygons.First().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                subject.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            foreach (var polygon in npolygons.Last().SplitBy(1))
            {
                // 将 Polygon 转换为 Paths 对象
                clip.Add(polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath());
            }

            // 裁剪
            return result(Clipper.Xor(subject, clip, DEFAULT_RULE), npolygons.First().StructType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSelfIntersecting(KPolygon polygon)
        {
            // 将 Polygon 转换为 Paths 对象
            var path = polygon.Points.Select(p => new PointD(p.X, p.Y)).ToPath();

            var pathsD = new PathsD() { path };

            var contains = Clipper.InflatePaths(pathsD, 0, JoinType.Round, EndType.Polygon);

            // 使用自相交检测方法
            var intersects = Clipper.BooleanOp(ClipType.Union, contains, new PathsD(), DEFAULT_RULE, 2); ;

            // 如果已生成的 polygon > 1，则说明路径相交
            return intersects.Count > 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIntersectionUsingCrossProduct(KPolygon polygonA, KPolygon polygonB)
        {
            // Tests every edge between consecutive points of A against every edge of B and stops
            // at the first hit. No edge joins the last point back to the first, so an outline
            // needs its closing point repeated. A shape with fewer than two points has no edges
            // and gives false.
            for (int i = 0; i < polygonA.Points.Count - 1; i++)
            {
                KPoint A1 = polygonA.Points[i];
                KPoint A2 = polygonA.Points[i + 1];

                for (int j = 0; j < polygonB.Points.Count - 1; j++)
                {
                    KPoint B1 = polygonB.Points[j];
                    KPoint B2 = polygonB.Points[j + 1];

                    if (DoLineSegmentsIntersect(A1, A2, B1, B2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool DoLineSegmentsIntersect(KPoint A1, KPoint A2, KPoint B1, KPoint B2)
        {
            // Each cross product gives the side of one endpoint relative to the other segment's
            // line, and zero means collinear.
            double cross1 = CrossProduct(A1, A2, B1);
            double cross2 = CrossProduct(A1, A2, B2);
            double cross3 = CrossProduct(B1, B2, A1);
            // A zero cross product puts the point on the other segment's line, so the box test in
            // onSegment is enough to place it on the segment itself.
            double cross4 = CrossProduct(B1, B2, A2);

            // node: 在线段上
            if ((cross1 == 0 && onSegment(A1, new[] { B1, B2 })) ||
                (cross2 == 0 && onSegment(A2, new[] { B1, B2 })) ||
                (cross3 == 0 && onSegment(B1, new[] { A1, A2 })) ||
                (cross4 == 0 && onSegment(B2, new[] { A1, A2 })))
            {
                return true;
            }

            // Shoelace formula 1: strictly opposite sides, so collinear segments that don't touch
            // (all four products zero) are not reported
            if (cross1 * cross2 < 0)
            {
                // Shoelace formula 2
                if (cross3 * cross4 < 0)
                {
                    // Reached when B's endpoints lie on opposite sides of A's line and A's
                    // endpoints lie on opposite sides of B's line. Example: A (0,0)-(2,2) and B
                    // (0,2)-(2,0) give cross values 4, -4, -4 and 4.
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double CrossProduct(KPoint a, KPoint b, KPoint c)
        {
            // Computes twice the signed area of triangle abc. It is positive when c is
            // counterclockwise from a→b in y-up axes, which is clockwise on screen axes where y
            // grows downward. Example: a (0,0), b (1,0) and c (0,1) give 1.
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool onSegment(KPoint p, KPoint[] seg)
        {
            // Inclusive box test; callers use it only after a zero cross product, when the point
            // already lies on the segment's line.
            return (p.X <= Math.Max(seg[0].X, seg[1].X)) && (p.X >= Math.Min(seg[0].X, seg[1].X)) &&
                (p.Y <= Math.Max(seg[0].Y, seg[1].Y)) && (p.Y >= Math.Min(seg[0].Y, seg[1].Y));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsContaine(KPolygon outside, KPolygon inside)
        {
            // Quick reject: if the inner shape's box extends past the outer box on any side, it
            // cannot lie inside. inMinBottom and inMaxBottom hold the inner minimum and maximum Y.
            var left = outside.Points.Select(it => it.X).Min();
            var right = outside.Points.Select(it => it.X).Max();
            var top = outside.Points.Select(it => it.Y).Min();
            var bottom = outside.Points.Select(it => it.Y).Max();

            var inMinLeft = inside.Points.Select(it => it.X).Min();
            var inMaxRight = inside.Points.Select(it => it.X).Max();
            var inMinBottom = inside.Points.Select(it => it.Y).Min();
            var inMaxBottom = inside.Points.Select(it => it.Y).Max();

            if (inMinLeft < left || inMaxRight > right || inMinBottom < top || inMaxBottom > bottom)
                return false;

            // Every vertex of inside must then lie inside outside or on its boundary; only
            // vertices are tested, not edges. Example: an outer square of 0..10 and an inner
            // triangle with a vertex at (10,5) still pass.
            var points = inside.Points.Where(it => PointContains(it, outside.Points));
            if (points.Count() == inside.Points.Count)
                return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool PointContains(KPoint point, PList<KPoint> graphs)
        {
            // Both the point and the outline are converted with ToPointD. A point on the edge
            // gives OnEdge, which is not IsOutside and so counts as contained.
            return Clipper.PointInPolygon(point.ToPointD(), graphs.Select(p => p.ToPointD()).ToPath()) != PointInPolygonResult.IsOutside;
        }
    }

}
