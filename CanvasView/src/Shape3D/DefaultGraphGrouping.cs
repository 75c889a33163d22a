/*
 * Puts whole strokes into strips without cutting them: bounding.X is the left edge of strip 0 and
 * bounding.Width the strip width, and each stroke goes to the strip that holds its leftmost point.
 * With cut set, the strokes are cut at the strip lines instead (as SplitPrint does).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CanvasView.Shape3D
{
    public class DefaultGraphGrouping
    {
        readonly List<PltGraph3> graphs;
        readonly Rect bounding;
        readonly bool cut;

        public DefaultGraphGrouping(List<PltGraph3> graphs, Rect bounding, bool cut)
        {
            this.graphs = graphs;
            this.bounding = bounding;
            this.cut = cut;
        }

        public List<IGrouping<int, PltGraph3>> Execute()
        {
            if (cut) return SplitPrint.Cut(graphs, bounding.Width, 0);
            return graphs.Where(g => g.Count > 0)
                .GroupBy(g => (int)Math.Floor((g.Min(p => p.X) - bounding.X) / bounding.Width))
                .OrderBy(g => g.Key)
                .ToList();
        }
    }
}
