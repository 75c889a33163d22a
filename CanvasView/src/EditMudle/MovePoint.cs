/*
 * Moves selected vertices by a stored offset, handled one owning shape at a time after grouping
 * the vertices by Parent. Before anything moves, each owning shape (the inner Polygon for a
 * GroupPolygon) has its first point checked for excessive scale and rotation; if any shape fails,
 * a message is shown and nothing moves. Shapes with IsSetAngle move directly by the offset. Other
 * shapes first convert the offset through their first point's ReverseMove, optionally scaled by
 * EditShowPercentage. UnExcute reuses Excute with the offset negated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Windows;
using System.Windows.Controls;
namespace CanvasView.EditMudle
{
    public partial class MovePoint : IEditAction
    {
        /// <summary>
        /// Layout: the KPoints to move, then the x and y offsets as the final two entries, which
        /// every method reads by position from the end of the list.
        /// </summary>
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        /// <summary>  
        /// 记录当前显示比例，受约束权值调整范围
        /// </summary>
        private double editshowpercentage=1;
        /// <summary>
        /// Defaults to 1, which leaves the converted offset unchanged.
        /// </summary>
        public double EditShowPercentage
        {
            get { return editshowpercentage; }
            set { editshowpercentage = value; }
        }
        public MovePoint(List<KPoint> edit, double x, double y)
        {
            foreach (KPoint item in edit)
            {
                member.Add(item);
            }
            member.Add(x); member.Add(y);
        }
        public void Excute()
        {
            var plist = getedit().GroupBy(pp => pp.Parent).Select(pp =>
            {
                KPolygon poly=null;
                if (pp.Key is GroupPolygon)
                {
                    poly = (pp.Key as GroupPolygon).Polygon;
                }
                else { poly = pp.Key; }

                var p = poly.Points[0];
                // Applies scale and rotation (in radians) to the first point and rejects the shape
                // if either coordinate changes by more than twice its own value. For example,
                // X=10, ScaleX=4, Angle=0 gives 40, a change of 30/10=3 > 2, so the shape is
                // rejected. A coordinate that is 0 has no relative change and is not checked.
                var np = p.X * poly.ScaleX * Math.Cos(poly.Angle) - p.Y * poly.ScaleY * Math.Sin(poly.Angle);
                var nl = p.X * poly.ScaleX * Math.Sin(poly.Angle) + p.Y * poly.ScaleY * Math.Cos(poly.Angle);
                if ((p.X != 0 && Math.Abs((np - p.X) / p.X) > 2) || (p.Y != 0 && Math.Abs((nl - p.Y) / p.Y) > 2))
                { return null; }

                return poly;
            }).ToList();
            // A single rejected shape aborts the whole move, so either every shape moves or none
            // does.
            if (plist.Any(pp => pp == null))
            { MessageBoxResult result = MessageBox.Show("对模型发生了过大变形,恢复到初始状态"); return; }

            // Each group's point list is the selected points with the owning shape's first point
            // appended after them.
            var group = getedit().GroupBy(pp => pp.Parent).Select(pp => new KListPolygon() { Poly = pp.Key, Points = new List<Design.KPoint>(pp.Select(p => p).ToList()) { pp.Key.Points[0] } }).ToList();
            // Excute marks each shape with IsVolumeController = true, while ExcuteEx sets it to
            // false; this is the only difference between the two paths.
            group.ForEach(pp => pp.Poly.IsVolumeController = true);
            double x = Convert.ToDouble(member[member.Count - 2]);
            double y = Convert.ToDouble(member[member.Count - 1]);

            group.ForEach(pp =>
            {
                if (pp.Poly.IsSetAngle == true)
                { pp.Move(x, y); }
                else
                {
                    // The offset is converted through the first point's ReverseMove. When the
                    // shape has no ConstraintController and the point has PointMoving data, each
                    // axis whose PointMoving entry is non-null is multiplied by
                    // EditShowPercentage; for example, r.X=10 at 0.5 becomes 5.
                    var r = pp.Poly.Points[0].ReverseMove(x, y);
                    if (pp.Poly.ConstraintController == null && pp.Poly.Points[0].PointMoving != null)
                    {
                        var qrx = pp.Poly.Points[0].PointMoving[0];
                        var qry = pp.Poly.Points[0].PointMoving[1];
                        if (qrx != null)
                        { r.X = r.X * editshowpercentage; }
                        if (qry != null)
                        { r.Y = r.Y * editshowpercentage; }
                    }
                    // The first point receives the converted offset before pp.Move() runs, so that
                    // call sees the anchor already in its new position.
                    pp.Poly.Points[0].Move(r.X, r.Y);
                    pp.Move();
                }
            });

        }

        public void ExcuteEx()
        {
            var plist = getedit().GroupBy(pp => pp.Parent).Select(pp =>
            {
                KPolygon poly = null;
                if (pp.Key is GroupPolygon)
                {
                    poly = (pp.Key as GroupPolygon).Polygon;
                }
                else { poly = pp.Key; }

                var p = poly.Points[0];
                var np = p.X * poly.ScaleX * Math.Cos(poly.Angle) - p.Y * poly.ScaleY * Math.Sin(poly.Angle);
                var nl = p.X * poly.ScaleX * Math.Sin(poly.Angle) + p.Y * poly.ScaleY * Math.Cos(poly.Angle);
                if ((p.X != 0 && Math.Abs((np - p.X) / p.X) > 2) || (p.Y != 0 && Math.Abs((nl - p.Y) / p.Y) > 2))
                { return null; }
                
                return poly;
            }).ToList();
            if (plist.Any(pp => pp == null))
            { MessageBoxResult result = MessageBox.Show("对模型发生了过大变形,恢复到初始状态"); return; }

            var group = getedit().GroupBy(pp => pp.Parent).Select(pp => new KListPolygon() { Poly = pp.Key, Points = new List<Design.KPoint>(pp.Select(p => p).ToList()){ pp.Key.Points[0] } }).ToList();

            group.ForEach(pp => pp.Poly.IsVolumeController = false);

            double x = Convert.ToDouble(member[member.Count - 2]);
            double y = Convert.ToDouble(member[member.Count - 1]);

            group.ForEach(pp =>
            {
                if (pp.Poly.IsSetAngle == true)
                { pp.Move(x, y); }
                else
                {
                    var r = pp.Poly.Points[0].ReverseMove(x, y);
                    if (pp.Poly.ConstraintController == null && pp.Poly.Points[0].PointMoving != null)
                    {
                        var qrx = pp.Poly.Points[0].PointMoving[0];
                        var qry = pp.Poly.Points[0].PointMoving[1];
                        if (qrx != null)
                        { r.X = r.X * editshowpercentage; }
                        if (qry != null)
                        { r.Y = r.Y * editshowpercentage; }
                    }
                    pp.Poly.Points[0].Move(r.X, r.Y);
                    pp.Move();
                }
            });
        }

        /// <summary>
        /// Undo negates both offsets in place, runs Excute, then negates them back, so Member ends
        /// as it began and the action can be redone; for example, (5,-3) is applied as (-5,3).
        /// Because it always calls Excute, undo sets IsVolumeController to true.
        /// </summary>
        public void UnExcute()
        {
            member[member.Count - 2] = -Convert.ToDouble(member[member.Count - 2]);
            member[member.Count - 1] = -Convert.ToDouble(member[member.Count - 1]);
            Excute();
            member[member.Count - 2] = -Convert.ToDouble(member[member.Count - 2]);
            member[member.Count - 1] = -Convert.ToDouble(member[member.Count - 1]);
        }
    }
}
