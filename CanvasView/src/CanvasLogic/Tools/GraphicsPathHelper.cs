/*
 * Turns a polyline into the outline of a band around it using GDI+ path widening. It then drops
 * near-duplicate outline points and passes the result through RepairPolygon, returning the
 * repaired points as PointF.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace CanvasView.CanvasLogic.Tools
{
    public static class GraphicsPathHelper
    {
        public static List<PointF> GraphicsPathWiden(List<PointF> ps, float MoveVal)
        {
            PointF[] res;
            GraphicsPath grps = new GraphicsPath();
            Matrix mx = new Matrix();
            grps.AddLines(ps.ToArray());
            // The path is shrunk by a factor of 100 before widening and enlarged by 100
            // afterwards, so MoveVal is a pen width in the shrunk space. MoveVal=2 yields a band
            // 200 units wide in input coordinates, 100 on each side of the line.
            mx.Scale(0.01f, 0.01f); grps.Transform(mx);
            grps.Flatten();
            // A flatness of 0.000001 keeps curved joins finely subdivided in the shrunk space.
            grps.Widen(new System.Drawing.Pen(Color.Black, MoveVal), null, 0.000001f);
            mx.Reset(); mx.Scale(100, 100); grps.Transform(mx); grps.Flatten();
            res = grps.PathPoints;
            // Outline points are passed to distinctDis with a tolerance of 0.1 before repair.
            var distpolypoint = DataFormateHelper.distinctDis(res.ToList(), 0.1f);
            var rpush = distpolypoint.Select(pp => new PointF((float)pp.X, (float)pp.Y)).ToList();
            var ply = gl.LogicController.MiddleLibHelper.MidPointHelperAlgorithms.RepairPolygon(rpush);
            return ply.Select(pp => new PointF((float)pp.X, (float)pp.Y)).ToList();
        }
    }
}
