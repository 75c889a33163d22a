/*
 * Strip output for the TENETH cutter. Fragment cuts every stroke at vertical lines steps apart,
 * counted from the drawing's leftmost X, so each strip (key 0, 1, ...) holds only the parts of the
 * strokes inside it, with new end points where a stroke crosses a strip line. A piece keeps the Id
 * and Pid of its stroke, Fragment is the strip where that stroke begins, and SourceIndex is -1 when
 * the stroke was cut. Command writes the strips in key order through GraphCommand.
 */
using CanvasView.Printer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CanvasView.Shape3D
{
    public class SplitPrint
    {
        public List<IGrouping<int, PltGraph3>> Fragment(List<PltGraph3> graps, int steps)
        {
            return Cut(graps, steps, 0);
        }

        /// <summary>
        /// Reads plot text, cuts it into strips when steps is positive, and writes the command text.
        /// </summary>
        public string Command(string content, double steps, double height, Func<List<PltGraph3>, List<PltGraph3>> func = null)
        {
            var graps = PltTool.GetPltGraph(content);
            var fragments = steps > 0 ? Cut(graps, steps, 0) : graps.GroupBy(g => 0).ToList();
            return Command(fragments, 0, height, func);
        }

        /// <summary>
        /// One command block per strip, in key order; func may replace a strip's strokes first.
        /// splitX and splitY are the column and band counts of GraphCommand's fragment overload,
        /// which writes nothing yet; they do not move the points.
        /// </summary>
        public string Command(List<IGrouping<int, PltGraph3>> fragments, double splitX, double splitY, Func<List<PltGraph3>, List<PltGraph3>> func = null)
        {
            var sb = new StringBuilder();
            foreach (var f in fragments.OrderBy(f => f.Key))
            {
                var graphs = f.ToList();
                if (func != null) graphs = func(graphs);
                if (graphs.Count > 0) sb.Append(GraphCommand.TenethBuilde(graphs));
            }
            return sb.ToString();
        }

        internal static List<IGrouping<int, PltGraph3>> Cut(List<PltGraph3> graps, double steps, int firstKey)
        {
            var pieces = new List<KeyValuePair<int, PltGraph3>>();
            if (graps.Count == 0) return new List<IGrouping<int, PltGraph3>>();
            if (steps <= 0) return graps.GroupBy(g => firstKey).ToList();
            var minX = graps.Where(g => g.Count > 0).Min(g => g.Min(p => p.X));
            foreach (var g in graps.Where(g => g.Count > 0))
            {
                int k0 = (int)Math.Floor((g.Min(p => p.X) - minX) / steps);
                int k1 = (int)Math.Floor((g.Max(p => p.X) - minX) / steps);
                for (int k = k0; k <= k1; k++)
                {
                    double a = minX + k * steps, b = a + steps;
                    foreach (var run in Clip(g, a, b))
                    {
                        run.Id = g.Id; run.Pid = g.Pid; run.Steps = (int)steps;
                        run.Fragment = k0 + firstKey;
                        run.SourceIndex = k0 == k1 ? g.SourceIndex : -1;
                        pieces.Add(new KeyValuePair<int, PltGraph3>(k + firstKey, run));
                    }
                }
            }
            return pieces.GroupBy(p => p.Key, p => p.Value).OrderBy(g => g.Key).ToList();
        }

        /// <summary>
        /// The runs of the stroke that lie within a &lt;= X &lt;= b; an edge along X = b is left to
        /// the next strip, so it is cut once.
        /// </summary>
        static List<PltGraph3> Clip(PltGraph3 g, double a, double b)
        {
            var runs = new List<PltGraph3>();
            if (g.Count == 1)
            {
                if (g[0].X >= a && g[0].X <= b) runs.Add(new PltGraph3(g));
                return runs;
            }
            PltGraph3 cur = null;
            for (int i = 1; i < g.Count; i++)
            {
                PltPoint3 p = g[i - 1], q = g[i];
                double lo = 0, hi = 1;
                if (p.X == q.X)
                {
                    if (p.X < a || p.X >= b) { cur = null; continue; }
                }
                else
                {
                    double t1 = (a - p.X) / (q.X - p.X), t2 = (b - p.X) / (q.X - p.X);
                    lo = Math.Max(0, Math.Min(t1, t2)); hi = Math.Min(1, Math.Max(t1, t2));
                    if (lo > hi) { cur = null; continue; }
                }
                if (cur == null || lo > 0)
                {
                    cur = new PltGraph3 { At(p, q, lo) };
                    runs.Add(cur);
                }
                cur.Add(At(p, q, hi));
                if (hi < 1) cur = null;
            }
            return runs.Where(r => r.Length() > 0).ToList();
        }

        static PltPoint3 At(PltPoint3 p, PltPoint3 q, double t)
        {
            if (t == 0) return p;
            if (t == 1) return q;
            var r = p.Clone();
            r.X = p.X + (q.X - p.X) * t;
            r.Y = p.Y + (q.Y - p.Y) * t;
            r.Z = p.Z + (q.Z - p.Z) * t;
            return r;
        }
    }
}
