/*
 * Some points of one outline that move together. Poly is the outline. Points holds the chosen
 * points; the point edit action appends Poly's first point after them as the anchor its offset
 * goes through, so the last entry is that anchor (it is chosen too only if it also comes earlier).
 * The rotation handle (gl.LogicController.ZoomRD) is one as well, using Points alone.
 */
using CanvasView.Design;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CanvasView
{
    public class KListPolygon
    {
        public KPolygon Poly { get; set; }
        public List<KPoint> Points { get; set; } = new List<KPoint>();

        List<KPoint> Chosen => Points.Take(Points.Count - 1).Distinct().ToList();

        /// <summary>
        /// Moves each chosen point once by (x, y).
        /// </summary>
        public void Move(double x, double y)
        {
            Chosen.ForEach(p => p.Move(x, y));
            Poly.UpdateStyle();
        }

        /// <summary>
        /// Moves the chosen points by the offset the anchor was last moved by (the caller moved the
        /// anchor first). The anchor is put back unless it was chosen, and its last move is cleared.
        /// </summary>
        public void Move()
        {
            var anchor = Points[Points.Count - 1];
            var d = anchor.LastMove;
            var chosen = Chosen;
            chosen.Where(p => p != anchor).ToList().ForEach(p => p.Move(d.X, d.Y));
            if (!chosen.Contains(anchor)) anchor.Move(-d.X, -d.Y);
            anchor.LastMove = new Vector();
            Poly.UpdateStyle();
        }
    }
}
