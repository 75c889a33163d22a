/*
 * Splits each stroke of a drawing at vertical lines placed a fixed width apart along X, starting
 * from the drawing's leftmost point. Excute builds the cutting lines and passes every graph
 * through Cut once per line, each pass working on the pieces the previous pass made. It then drops
 * zero-length pieces and runs ut over the rest. Cut looks at the stroke's two end points to decide
 * whether to try GraphCut. GraphCut rebuilds the point list with those end points pinned and
 * splits it into up to three graphs; when it returns an empty list, the graph is kept whole.
 */
using CanvasView.LineMode;
using CanvasView.Shape3D;
using Common.FARXWT;
using Common.XWT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Clipper2Lib;

namespace CanvasView
{
    class GraphFragment
    {

        /// <summary>
        /// Graphs being worked on. This starts as the caller's own list object and is replaced by a
        /// new list of pieces once Excute cuts.
        /// </summary>
        List<PltGraph3> _source;
        /// <summary>
        /// Reset at the start of every Excute and set only at its end, so the early return for
        /// narrow drawings leaves it false.
        /// </summary>
        bool _isChange;
        public GraphFragment(List<PltGraph3> data)
        {

            this._source = data;
        }
        /// <summary>
        /// 是否进行过裁切
        /// </summary>
        public bool IsChange => _isChange;
        /// <summary>
        /// Worked case: points span X 0 to 2500 and cut is 1000, so lines go at X 1000, 2000 and
        /// 3000. The last line lies past the drawing because the loop runs while total is below dh
        /// plus cut. A drawing no wider than cut comes back as the same list, and empty input makes
        /// Min throw.
        /// </summary>
        public List<PltGraph3> Excute(double cut)
        {
            _isChange = false;
            double dl = _source.SelectMany(x => x).Min(p => p.X);
            double dh = _source.SelectMany(x => x).Max(p => p.X);
            double point = dh - dl;
            if (point <= cut)
                return _source;
            double total = dl + cut;
            double max = _source.SelectMany(x => x).Max(p => p.Y); ;
            var min = _source.SelectMany(x => x).Min(p => p.Y);
            var splits = new List<KLineSegment>();
            // Each line is vertical and reaches 1000 units past the highest and lowest Y, so its Y
            // span covers every point of the drawing.
            while (total < dh + cut)
            {
                //构造线段
                var split = new KLineSegment(new Point(total, max + 1000), new Point(total, min - 1000));
                splits.Add(split);
                total += cut;
            }
            // The first line seeds the piece list from the source. Each further line, taken left
            // to right, re-cuts every piece made so far.
            var grps = _source.SelectMany(k => Cut(k, splits.First())).ToList();
            foreach (var split in splits.Skip(1))
            {
                grps = grps.SelectMany(g => Cut(g, split)).ToList();
            }
            // Length() is PltGraph3's own measure; pieces reporting zero are dropped before the
            // closing pass.
            _source = grps.Where(g => g.Length() > 0).ToList();

            foreach (var item in _source)
            {
                WritePoint(item);
                
            }

            foreach (var item in _source)
            {
                if (item.Any())
                {
                    ut(item);
                }
            }
            // The flag comes only from the SourceIndex values of the resulting graphs: any graph
            // with -1 marks the run as changed.
            _isChange = _source.Any(r => r.SourceIndex == -1);
            return _source;
        }
        /// <summary>
        /// Shortcut that makes a throwaway instance. The caller's list is the one worked on, and
        /// IsChange can't be read afterwards.
        /// </summary>
        public static List<PltGraph3> Excute(List<PltGraph3> graps, double cut)
        {
            return new GraphFragment(graps).Excute(cut);
        }
        private List<PltGraph3> Cut(PltGraph3 graph, KLineSegment split)
        {
            // A single point can't be split, so it passes through.
            if (graph.Count == 1)
                return new List<PltGraph3> { graph };
            var start = new Point(graph.First().X, graph.First().Y);
            var end = new Point(graph.Last().X, graph.Last().Y);
            // IsPointInSegmentRange is asked about each end point separately. GraphCut is tried
            // when at least one end passes; a stroke with neither end passing is returned
            // unchanged.
            var first = split.IsPointInSegmentRange(start);
            var last = split.IsPointInSegmentRange(end);
            //两点在同侧
            if (first && last)
            {
                var result1 = GraphCut(graph, start, end, graph.IsClosed);
                if (result1.Any())
                {
                    return result1;
                }
                return new List<PltGraph3> { graph };
            }
            else if (first ^ last)
            {
                if (first)
                {
                    var result1 = GraphCut(graph, start, end, graph.IsClosed);
                    if (result1.Any())
                    {
                        return result1;
                    }
                    return new List<PltGraph3> { graph };

                }
                else if (last)
                {
                    var result1 = GraphCut(graph, start, end, graph.IsClosed);
                    if (result1.Any())
                    {
                        return result1;
                    }
                    return new List<PltGraph3> { graph };
                }
            }

            return new List<PltGraph3>() { graph };
        }
        private List<PltGraph3> GraphCut(PltGraph3 g, Point start, Point end, bool closeline)
        {
            // Union drops repeated coordinates, so a stroke that revisits a point loses the later
            // visits, and start is the first entry of the list.
            var points = new List<Point>() { new Point() { X = start.X, Y = start.Y } }
                .Union(g.Select(p => new Point() { X = p.X, Y = p.Y }))
                .Concat(new List<Point>() { new Point() { X = end.X, Y = end.Y } })
                .ToList();
            //闭合处理
            if (!points.Last().Equals(points.First()) && !closeline && g.AutoClose == false)
            {

                // An open stroke that isn't flagged AutoClose and doesn't already end where it
                // starts gets its first point appended, which closes the outline.
                points.Add(points.First());
            }
            //起点限制
            if (!start.Equals(points.First()))
                points.Insert(0, new Point() { X = start.X, Y = start.Y });
            //终点限制
            if (!end.Equals(points.Last()))
                points.Add(new Point() { X = end.X, Y = end.Y });

            // Each coordinate takes Z, Lifted and both speeds from the first source point at
            // exactly that X and Y. When no source point matches, the stroke's first point
            // supplies them.
            var pointer3s = points.Select(p =>
            {
                var point = g.FirstOrDefault(q => q.X == p.X && q.Y == p.Y) ?? g.First();
                return new PltPoint3 { X = p.X, Y = p.Y, Z = point.Z, Lifted = point.Lifted, SpindleSpeed = point.SpindleSpeed, ScanSpeed = point.ScanSpeed };
            }).ToList();

            // left holds the points before the first one equal to start; right holds the points
            // from the first one equal to end onward. The stroke is split only when both are
            // non-empty.
            var left = pointer3s.TakeWhile(p => !(p.X == start.X && p.Y == start.Y)).ToList();
            var right = pointer3s.SkipWhile(p => !(p.X == end.X && p.Y == end.Y)).ToList();
            //判断是否在线段上，如果是之后就要拆分
            if (left.Any() && right.Any())
            {
                // Worked indices: if left ends at index 2 and right starts at index 6, the middle
                // piece is indices 3 to 5, three points.
                var index1 = pointer3s.IndexOf(left.Last());
                var index2 = pointer3s.IndexOf(right.First());
                return new List<PltGraph3>()
                {
                  new PltGraph3(left.ToArray()),
                  new PltGraph3(SubPoints(pointer3s.ToArray(),index1+1,index2-index1-1)),
                  new PltGraph3(right.ToArray())
                };
            }
            // An empty list tells Cut to keep the graph whole.
            return new List<PltGraph3>();

        }
        PltPoint3[] SubPoints(PltPoint3[] val, int startindex, int length)
        {
            // When nothing lies between left and right, the middle piece is the single point at
            // startindex rather than an empty graph.
            if (length <= 0)
                return new PltPoint3[] { val[startindex] };
            return val.ToList().Skip(startindex).Take(length).ToArray();
        }
            void WritePoint(List<PltPoint3> points)
            {
        }
        void ut(PltGraph3 it)
        {
            // closeIdx starts at the last point. The loop only runs while that point sits within
            // 1e-9 of the first point in both X and Y.
            int closeIdx = it.Count - 1;

            while (closeIdx > 0 &&
                   Math.Abs(it.First().X - it[closeIdx].X) < 1e-9 &&
                   Math.Abs(it.First().Y - it[closeIdx].Y) < 1e-9)
            {

                var dist = Math.Sqrt(Math.Pow(it[closeIdx].X - it[closeIdx - 1].X, 2) + Math.Pow(it[closeIdx].Y - it[closeIdx - 1].Y, 2));
                if (dist >= 0)
                    break;
                // The replacement sits at the first point's X and Y and takes Z, Lifted and speeds
                // from the point before closeIdx. Its BladeIndex is then set from the point it
                // replaces.
                var newPoint = new PltPoint3(it.First().X,
                                   it.First().Y,
                                   it[closeIdx - 1].Z,
                                   it[closeIdx - 1].Lifted,
                                   it[closeIdx - 1].ScanSpeed,
                                   it[closeIdx - 1].SpindleSpeed,
                                   0,
                                   it[closeIdx - 1].BladeIndex
                                   );
                newPoint.BladeIndex = it[closeIdx].BladeIndex;
                it[closeIdx] = newPoint;

            }
        }
    }
}
