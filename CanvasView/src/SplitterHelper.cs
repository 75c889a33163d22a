/*
 * Cuts polylines into strips along one axis. Each copied shape may first be lengthened at both
 * ends along its first and last segments. Its points are then sorted into bands whose bounds come
 * from ComputeCutCoords. Membership is tested per point, not per segment, so no intersection
 * points are made, and a shape that leaves a band and comes back yields one graph joining both
 * visits. SplitBlocks gives the same band bounds as plain pairs without touching any shapes. The
 * remaining helpers compare points within EPS, extrapolate ends, interpolate and copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using CanvasView.Shape3D;

namespace CanvasView
{
    /// <summary>
    /// Splitter 结果
    /// </summary>
    public class SplitterResult
    {
        /// <summary>
        /// 当前分割线在 cutCoords 中的索引
        /// </summary>
        public int SegmentIndex { get; set; }
        /// <summary>
        /// 带区起始坐标值
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        /// 带区结束坐标值
        /// </summary>
        public double End { get; set; }

        /// <summary>
        /// 落在 j.. j+1 区间内的 shape 段
        /// </summary>
        public List<PltGraph3> Shapes { get; set; } = new List<PltGraph3>();
    }
    /// <summary>
    /// 按带区切分图形的辅助方法
    /// </summary>
    public static class SplitterHelper
    { 
        /// <summary>
        /// Tolerance for every coordinate comparison here. Points closer than this count as the
        /// same, band bounds are widened by it, and the band loops stop this short of the maximum.
        /// </summary>
        const double EPS = 1e-9;

        /// <summary>
        /// Returns one result per band that received any points, in order of increasing coordinate,
        /// so SegmentIndex values can skip numbers. Worked case: axisMin 0, axisMax 2500 and step
        /// 1000 give bands [0,1000], [1000,2000] and [2000,2500]. A point at exactly 1000 lands in
        /// the first two bands, since both bounds are inclusive. NaN bounds give an empty list, and
        /// a NaN point coordinate throws from the band split.
        /// </summary>
        public static List<SplitterResult> SplitShapesByStrip(
            IEnumerable<PltGraph3> shapes,
            double axisMin,
            double axisMax,
            double step,
            double? preOffset = null,
            double? postOffset = null,
            bool horizontal = false,
            bool accumulateBySegment = false)
        {
            if (shapes == null) throw new ArgumentNullException(nameof(shapes));

            var results = new List<SplitterResult>();

            // The extension inserts points into these copies, so the caller's graphs keep their
            // own point lists.
            var extended = shapes.Select(s => s.Copy()).ToList();
            foreach (var s in extended) ApplyEndpointExtension(s, preOffset, postOffset);


            var cutCoords = ComputeCutCoords(axisMin, axisMax, step);
            if (cutCoords == null || cutCoords.Count < 2) return results;

            // horizontal cuts along Y; otherwise bands run along X.
            int axisIndex = horizontal ? 1 : 0;

            for (int segIndex = 0; segIndex + 1 < cutCoords.Count; segIndex++)
            {
                // Min and Max keep a and b ordered whatever order the coordinates arrive in.
                double a = Math.Min(cutCoords[segIndex], cutCoords[segIndex + 1]);
                double b = Math.Max(cutCoords[segIndex], cutCoords[segIndex + 1]);

                // 每个带区一个 result
                var res = new SplitterResult
                {
                    SegmentIndex = segIndex,
                    Start = a,
                    End = b,
                    Shapes = new List<PltGraph3>()
                };

                foreach (var shape in extended)
                {
                    // The degenerate check runs after extension, so it looks at the extended end
                    // points. A shape whose first and last points still coincide within EPS is
                    // left out of every band, which also keeps SplitShapeIntoInsideOutside from
                    // throwing on it.
                    if (shape == null || shape.Count == 0) continue;
                    if (IsDegenerate(shape)) continue;

                    // Only the inside part is used here.
                    var split = SplitShapeIntoInsideOutside(shape, a, b, axisIndex);

                    if (split.inside != null && split.inside.Count > 0)
                        res.Shapes.AddRange(split.inside);
                }

                results.Add(res);
            }
            // Bands that received nothing are dropped.
            results = results.Where(it => it.Shapes.Any()).ToList();
            return results;
        }



        /// <summary>
        /// 区块切割：给定区间 [axisMin, axisMax] 与 step，
        /// 返回一组带区 (start, end)。
        /// step 是每段宽度，最后一段自动吸收剩余尺寸。
        /// </summary>
        public static List<(double start, double end)> SplitBlocks(double axisMin, double axisMax, double step)
        {
            // step must be positive; anything else throws before the loop.
            if (step <= 0)
                throw new ArgumentException("step must be > 0");
           
            double min = Math.Min(axisMin, axisMax);
            double max = Math.Max(axisMin, axisMax);
            // A range of zero width still yields one block, whose start and end are equal within
            // EPS.
            if (Math.Abs(max - min) <= EPS)
                return new List<(double, double)> { (min, max) };

            var blocks = new List<(double start, double end)>();
            double cur = min;
            // Stopping EPS short of max avoids a sliver block when repeated addition leaves cur a
            // hair below max. Example: min 10, max 35 and step 10 give (10,20), (20,30) and
            // (30,35).
            while (cur < max - EPS)
            {
                double end = cur + step;
                if (end > max) end = max;
                blocks.Add((cur, end));
                cur = end;
            }
            return blocks;
        }

        /// <summary>
        /// 根据 preOffset/postOffset 把首尾线沿自身方向延伸指定长度。
        /// 这里的延伸使用“沿首/尾直线段方向外推”的策略以得到确定性的等间距。
        /// </summary>
        private static void ApplyEndpointExtension(PltGraph3 shape, double? preOffset, double? postOffset)
        {
            if (shape == null) return;

            // 延伸线首点
            try
            {
                // Only a positive offset extends; a null or non-positive value leaves the start
                // alone.
                if (preOffset.HasValue && preOffset.Value > 0)
                {
                    var poff = preOffset.Value;
                    // 找到第一个非重复的点（排除前面和当前点重合的）
                    int p0 = 0;
                    // Leading points equal to their successor in X, Y and Z are skipped so the
                    // direction comes from a real segment. Points that match in X and Y but differ
                    // in Z stop the skip, then give a zero length, so no extension happens.
                    while (p0 + 1 < shape.Count && PointsEqual(shape[p0], shape[p0 + 1]))
                    {
                        p0++;
                    }

                    // 有后续点时才能确定方向
                    if (p0 + 1 < shape.Count)
                    {
                        var a = shape[p0];
                        var b = shape[p0 + 1];
                        double dx = b.X - a.X;
                        double dy = b.Y - a.Y;
                        double len = Math.Sqrt(dx * dx + dy * dy);
                        if (len > EPS)
                        {
                            // 方向向量（指向 b 的方向）
                            double ux = dx / len;
                            double uy = dy / len;

                            // 计算新起始点：从现有第一个正式点 a 反向偏移 poff
                            double newX1 = a.X - ux * poff;
                            double newY1 = a.Y - uy * poff;
                            // The new point is a clone of a, so Z and other fields match a. Worked
                            // case: a at (0,0), next point (10,0) and offset 5 give a new start at
                            // (-5,0), inserted at index 0, ahead of any skipped duplicates.
                            var newStart = a.Clone();
                            newStart.X = newX1;
                            newStart.Y = newY1;
                            shape.Insert(0, newStart);
                        }
                    }
                }
            }
            catch { /* 忽略 */ }

            // 延伸线尾点
            try
            {
                // Runs after the start extension and looks only at the tail, so a point inserted
                // at index 0 doesn't change which segment is last when the shape has two distinct
                // points.
                if (postOffset.HasValue && postOffset.Value > 0)
                {
                    var poff = postOffset.Value;
                    // 找到最后一个非重复的点（排除和前面点重合的）
                    int qi = shape.Count - 1;
                    // Trailing copies of the last point are skipped the same way, with Z included
                    // in the match.
                    while (qi - 1 >= 0 && PointsEqual(shape[qi], shape[qi - 1]))
                    {
                        qi--;
                    }

                    // 有前一个点时才能确定方向
                    if (qi - 1 >= 0)
                    {
                        var pLast = shape[qi];
                        var pPrev = shape[qi - 1];
                        double vx = pLast.X - pPrev.X;
                        double vy = pLast.Y - pPrev.Y;
                        double vlen = Math.Sqrt(vx * vx + vy * vy);
                        if (vlen > EPS)
                        {
                            // 方向向量（从 pPrev 指向 pLast）
                            double ux2 = vx / vlen;
                            double uy2 = vy / vlen;

                            // 计算新结束点：从现有最后的点 qi 加上 poff
                            double newX2 = pLast.X + ux2 * poff;
                            double newY2 = pLast.Y + uy2 * poff;
                            var pLastClone = pLast.Clone();
                            pLastClone.X = newX2;
                            pLastClone.Y = newY2;
                            // Worked case: a last segment from (0,0) to (0,10) with offset 3 adds
                            // (0,13), inserted directly after pLast.
                            shape.Insert(qi + 1, pLastClone);
                        }
                    }
                }
            }
            catch { /* 忽略 */ }
        }
        /// <summary>
        /// 在线段方向 p{i} p{i+1} 上扩展：在起点之前插入一个偏移点（沿反方向 dist）
        /// </summary>
        private static void ExtendAtStart(PltGraph3 shape, double offset)
        {
            // Returns without change for fewer than two points or a non-positive offset.
            if (shape == null || shape.Count < 2 || offset <= 0) return;

            // 找到第一个非退化段（之后）
            int i0 = FindNextNonDegenerateIndex(shape, 0);
            if (i0 + 1 >= shape.Count) return; // 都退化则无法外推

            PltPoint3 a;
            PltPoint3 b;
            double dx;
            double dy;
            double len;
            while (true)
            {
                a = shape[i0];
                b = shape[i0 + 1];
                dx = b.X - a.X;
                dy = b.Y - a.Y;
                len = Math.Sqrt(dx * dx + dy * dy);
                if (len >= EPS)
                    break;
                // 继续向后寻找下一个非退化段
                i0 = FindNextNonDegenerateIndex(shape, i0 + 1);
                if (i0 + 1 >= shape.Count) return;
            }
            // The direction comes from the first segment longer than EPS, so zero-length lead-in
            // segments don't decide it. The new point lands offset units before a on that line and
            // goes in at index 0.
            double ux = dx / len;
            double uy = dy / len;

            // 建立新起始点：从现有第一个正式点之前反向偏移 offset
            double newX1 = a.X - ux * offset;
            double newY1 = a.Y - uy * offset;
            var newStart = a.Clone();
            newStart.X = newX1;
            newStart.Y = newY1;
            shape.Insert(0, newStart);
        }
        /// <summary>
        /// 在线段方向 p{n-2} p{n-1} 上扩展: 在最后一个之后插入一个偏移点（新结束点）
        /// </summary>
        private static void ExtendAtEnd(PltGraph3 shape, double offset)
        {
            // Searches backwards from the last segment for one longer than EPS; -1 means every
            // segment has zero length, and nothing is added.
            if (shape == null || shape.Count < 2 || offset <= 0) return;

            // 找到最后一个非退化段（之前）
            int i0 = FindPrevNonDegenerateIndex(shape, shape.Count - 2);
            if (i0 < 0) return; // 都退化则无法外推

            PltPoint3 a;
            PltPoint3 b;
            double dx;
            double dy;
            double len;
            while (true)
            {
                a = shape[i0];
                b = shape[i0 + 1];
                dx = b.X - a.X;
                dy = b.Y - a.Y;
                len = Math.Sqrt(dx * dx + dy * dy);
                if (len >= EPS)
                    break;
                // 继续向前寻找下一个非退化段
                i0 = FindPrevNonDegenerateIndex(shape, i0 - 1);
                if (i0 < 0) return;
            }
            double ux = dx / len;
            double uy = dy / len;

            // 从现有最后一个点 b 向外推进 offset
            double newX2 = b.X + ux * offset;
            // The new point is a clone of b pushed offset units along the segment direction and
            // inserted right after b at i0+2. For example, b at (5,5) heading in +X with offset 2
            // gives (7,5).
            double newY2 = b.Y + uy * offset;
            var pLast = b.Clone();
            pLast.X = newX2;
            pLast.Y = newY2;
            shape.Insert(i0 + 2, pLast);
        }
        /// <summary>
        /// 在线段退化（首尾距离极小）时查找下一个非退化索引
        /// </summary>
        private static int FindNextNonDegenerateIndex(PltGraph3 shape, int startIndex)
        {
            // Returns the first i from startIndex whose segment to i+1 is longer than EPS. When no
            // segment qualifies, it returns Count-2, the start of the last segment.
            for (int i = startIndex; i + 1 < shape.Count; i++)
            {
                var p1 = shape[i];
                var p2 = shape[i + 1];
                double dx = p2.X - p1.X;
                double dy = p2.Y - p1.Y;
                if (Math.Sqrt(dx * dx + dy * dy) > EPS)
                    return i;
            }
            return shape.Count - 2;
        }
        /// <summary>
        /// 在线段退化（首尾距离极小）时查找上一个非退化索引
        /// </summary>
        private static int FindPrevNonDegenerateIndex(PltGraph3 shape, int fromIndex)
        {
            // Walks down from fromIndex. fromIndex must leave room for i+1, so it can be at most
            // Count-2.
            for (int i = fromIndex; i >= 0; i--)
            {
                var p1 = shape[i];
                var p2 = shape[i + 1];
                double dx = p2.X - p1.X;
                double dy = p2.Y - p1.Y;
                if (Math.Sqrt(dx * dx + dy * dy) > EPS)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// 计算切割坐标数组（均匀步长；末尾吸收剩余）
        /// </summary>
        private static List<double> ComputeCutCoords(double axisMin, double axisMax, double step)
        {
            var coords = new List<double>();
            // NaN in either bound gives no coordinates, which makes SplitShapesByStrip return
            // nothing.
            if (double.IsNaN(axisMin) || double.IsNaN(axisMax)) return coords;
            double min = Math.Min(axisMin, axisMax);
            double max = Math.Max(axisMin, axisMax);
            // A zero-width range yields (min, min), one band of zero width, so only points at that
            // coordinate within EPS fall in it.
            if (Math.Abs(axisMax - axisMin) <= EPS)
            {
                coords.Add(min); coords.Add(min);
                return coords;
            }
            // Coordinates start at min and step up, with the last one clipped to max. For example,
            // 0 to 2500 by 1000 gives 0, 1000, 2000 and 2500.
            if (step <= 0) return coords;
            coords.Add(min);
            double cur = min;
            while (cur < max - EPS)
            {
                double next = cur + step;
                if (next > max) next = max;
                coords.Add(next);
                cur = next;
            }
            return coords;
        }
        /// <summary>
        /// 将 shape 按给定带区 [start, end] 切为两侧片段 (内外)
        /// </summary>
        private static (List<PltGraph3> inside, List<PltGraph3> outside) SplitShapeIntoInsideOutside(
            PltGraph3 shape, double start, double end, int axisIndex)
        {
            if (shape == null) throw new ArgumentNullException(nameof(shape));
            var inside = new List<PltGraph3>();
            var outside = new List<PltGraph3>();

            // 不计入退化线
            if (IsDegenerate(shape)) throw new InvalidOperationException("退化线"); 

            // axisIndex 0 reads X; any other value reads Y.
            Func<PltPoint3, double> getC = p => axisIndex == 0 ? p.X : p.Y;

            var insideGraph = new PltGraph3();
            var outsideGraph = new PltGraph3();
            // Every point goes to exactly one of two graphs, keeping its original order. Each
            // returned list therefore holds at most one graph, and a shape that crosses the band
            // twice gives an inside graph whose points jump across the gap.
            foreach (var s in shape)
            {
                var endpointC = getC(s);
                //以点为切割方式

                if (double.IsNaN(endpointC)) throw new ArgumentException();

                bool insideNow = IsBetweenInclusive(endpointC, start, end);
                if (insideNow)
                {
                    insideGraph.Add(s);
                }
                else
                {
                    outsideGraph.Add(s);
                }
            }
            if (insideGraph.Count > 0) inside.Add(insideGraph);
            if (outsideGraph.Count > 0) outside.Add(outsideGraph);

            return (inside, outside);
        }


        /// <summary>
        /// 去掉数组中与前一个点重合（EPS 内）的点，避免出现零长度线段
        /// </summary>
        private static List<PltPoint3> TrimDuplicatePoints(List<PltPoint3> pts)
        {
            // Null in gives null out. Of each run of consecutive equal points only the first is
            // kept, so (0,0),(0,0),(1,0) becomes (0,0),(1,0).
            if (pts == null) return null;
            var outp = new List<PltPoint3>();
            foreach (var p in pts)
            {
                if (outp.Count == 0) { outp.Add(p); continue; }
                var last = outp[outp.Count - 1];
                if (PointsEqual(p, last))
                    continue;
                outp.Add(p);
            }
            return outp;
        }

        private static bool IsBetweenInclusive(double v, double start, double end)
        {
            // NaN never counts as inside. The bounds may come in either order and are widened by
            // EPS on both sides.
            if (double.IsNaN(v)) return false;
            double lo = Math.Min(start, end);
            double hi = Math.Max(start, end);
            return v >= lo - EPS && v <= hi + EPS;
        }

        /// <summary>
        /// 对线段（两个顶点）在参数 t 处插值
        /// </summary>
        private static PltPoint3 Interpolate(PltPoint3 a, PltPoint3 b, double t)
        {
            // Starts from a clone of a, so fields other than X, Y and Z come from a. t of 0 gives
            // a's position, 1 gives b's, and 0.5 the midpoint.
            var result = a.Clone();
            // 插值计算
            result.X = a.X + (b.X - a.X) * t;
            result.Y = a.Y + (b.Y - a.Y) * t;
            result.Z = a.Z + (b.Z - a.Z) * t;
            return result;
        }

        private static bool PointsEqual(PltPoint3 a, PltPoint3 b)
        {
            // Null on either side counts as unequal. Z matches when both values are NaN or within
            // EPS, so a NaN Z never equals a number.
            if (a == null || b == null) return false;
            return Math.Abs(a.X - b.X) <= EPS && Math.Abs(a.Y - b.Y) <= EPS &&
                (double.IsNaN(a.Z) && double.IsNaN(b.Z) || Math.Abs(a.Z - b.Z) <= EPS);
        }

        /// <summary>
        /// 判断线是否退化（首尾距离非常小）
        /// </summary>
        private static bool IsDegenerate(PltGraph3 s)
        {
            // First and Last throw on an empty graph, which callers rule out by checking Count
            // first. Only X and Y are compared, so a shape whose ends differ only in Z counts as
            // degenerate.
            var p0 = s.First();
            var p1 = s.Last();
            if (p0 == null || p1 == null) return true;
            double dx = p1.X - p0.X;
            double dy = p1.Y - p0.Y;
            return Math.Sqrt(dx * dx + dy * dy) <= EPS;
        }
        /// <summary>
        /// 判断两个浮点是否近似相等
        /// </summary>
        private static bool IsAlmostEqual(double a, double b) => Math.Abs(a - b) <= EPS;
        /// <summary>
        /// v 是否在 [v0, v1]（含边）
        /// </summary>
        private static bool IsOnSegment(double v0, double v1, double v)
        {
            // Same inclusive EPS test as IsBetweenInclusive, with the value given last. A NaN v
            // fails both comparisons, so the result is false.
            double lo = Math.Min(v0, v1);
            double hi = Math.Max(v0, v1);
            return v >= lo - EPS && v <= hi + EPS;
        }



        /// <summary>
        /// 扩展方法
        /// </summary>
        private static bool IsClosed(this PltGraph3 graph)
        {
            // A graph with fewer than two points is never closed; otherwise it is closed when
            // first and last are equal in X, Y and Z within EPS.
            if (graph == null || graph.Count < 2) return false;
            var first = graph.First();
            var last = graph.Last();
            return PointsEqual(first, last);
        }

        private static PltGraph3 Copy(this PltGraph3 graph)
        {
            if (graph == null) return null;
            // The new graph holds the same point objects. Editing a point's fields shows in both
            // graphs, while inserting points into the copy leaves the original list alone.
            var newGraph = new PltGraph3();

            foreach (var p in graph)
            {
                newGraph.Add(p);
            }

            return newGraph;
        }
    }


}
