/*
 * Moves whole shapes by a stored offset. A scale and rotation check on each shape's first point
 * runs first; if any shape fails, a message is shown and nothing moves. Shapes with IsSetAngle
 * move directly and may report a hash group whose other members are then rescaled around them.
 * Other shapes convert the offset through their first point's ReverseMove. UnExcute reuses Excute
 * with the offsets negated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Windows;
namespace CanvasView.EditMudle
{
    public partial class MovePolygon : IEditAction
    {
        /// <summary>
        /// Layout: the KPolygons to move, then the x and y offsets as the last two entries, which
        /// are read by position from the end.
        /// </summary>
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        /// <summary>  
        /// 记录当前显示比例，受约束权值调整范围，此处专用默认
        /// </summary>
        private double editshowpercentage=1;
        /// <summary>
        /// Defaults to 1, leaving converted offsets unscaled.
        /// </summary>
        public double EditShowPercentage
        {
            get { return editshowpercentage; }
            set { editshowpercentage = value; }
        }
        public MovePolygon(List<KPolygon> edit, double x, double y)
        {
            foreach (KPolygon item in edit)
            {
                member.Add(item);
            }
            member.Add(x); member.Add(y);
        }
        public void Excute()
        {

            // This check compares the absolute transformed coordinate with the original rather
            // than the change. X=10, ScaleX=3, Angle=0 gives 30/10=3 > 2 and blocks the move,
            // while ScaleX=2 gives exactly 2 and passes. One failing shape aborts the whole move.
            if (getedit().Any(pp => Math.Abs(pp.Points[0].X * pp.ScaleX * Math.Cos(pp.Angle) - pp.Points[0].Y * pp.ScaleY * Math.Sin(pp.Angle)) / pp.Points[0].X > 2 || Math.Abs(pp.Points[0].X * pp.ScaleX * Math.Sin(pp.Angle) + pp.Points[0].Y * pp.ScaleY * Math.Cos(pp.Angle)) / pp.Points[0].Y > 2))
            { MessageBoxResult result= MessageBox.Show("对模型发生了过大变形,恢复到初始状态");return; }
            double x = Convert.ToDouble(member[member.Count - 2]);
            double y = Convert.ToDouble(member[member.Count - 1]);
            getedit().ForEach(pp =>
            {
                // IsVolumeController is true only while this shape moves and is reset to false
                // right afterwards; ExcuteEx never touches it.
                pp.IsVolumeController = true;
                if (pp.IsSetAngle == true)
                {
                    var resid = pp.Move(x, y);
                    // A nonzero resid from Move triggers follow-up scaling. The edited shapes are
                    // grouped by their first point's Hash, and the resid-th group is taken
                    // (1-based, via Skip(resid - 1)). Its first entry is skipped, and every other
                    // entry is scaled about this shape's first point using this shape's scale and
                    // cache values. For example, resid=2 selects the second hash group. resid must
                    // not exceed the number of groups, or First throws.
                    if (resid != 0)
                    {
                        var groups = getedit().GroupBy(pp2 => pp2.Points[0].Hash);
                        var resl = (groups.Skip((int)resid - 1).First()).Skip(1);
                        resl.ToList().ForEach(npp2 =>
                        {
                            var cent = pp.Points[0];
                            npp2.Scaling(cent, pp.UnitCache, pp.ScaleX, pp.ScaleY, pp.ScaleXCache, pp.ScaleYCache);
                        });
                    }
                }
                else
                {
                    // Same conversion as for points: ReverseMove, then per-axis scaling by
                    // EditShowPercentage when there is no ConstraintController and PointMoving is
                    // set.
                    var r = pp.Points[0].ReverseMove(x, y);
                    if (pp.ConstraintController == null && pp.Points[0].PointMoving != null)
                    {
                        var qrx = pp.Points[0].PointMoving[0];
                        var qry = pp.Points[0].PointMoving[1];
                        if (qrx != null)
                        { r.X = r.X * editshowpercentage; }
                        if (qry != null)
                        { r.Y = r.Y * editshowpercentage; }
                    }
                    pp.Points[0].Move(r.X, r.Y);
                    pp.Move();
                }
                pp.IsVolumeController = false;
            });
        }
        /// <summary>     
        /// 正向执行组合群组子余项的运动
        /// </summary> 
        public void ExcuteEx()
        {

            if (getedit().Any(pp => Math.Abs(pp.Points[0].X * pp.ScaleX * Math.Cos(pp.Angle) - pp.Points[0].Y * pp.ScaleY * Math.Sin(pp.Angle)) / pp.Points[0].X > 2 || Math.Abs(pp.Points[0].X * pp.ScaleX * Math.Sin(pp.Angle) + pp.Points[0].Y * pp.ScaleY * Math.Cos(pp.Angle)) / pp.Points[0].Y > 2))
            { MessageBoxResult result = MessageBox.Show("对模型发生了过大变形,恢复到初始状态"); return; }

            double x = Convert.ToDouble(member[member.Count - 2]);
            double y = Convert.ToDouble(member[member.Count - 1]);
            getedit().ForEach(pp =>
            {
                if (pp.IsSetAngle == true)
                {
                    var resid = pp.Move(x, y);
                    if (resid != 0)
                    {
                        var groups = getedit().GroupBy(pp2 => pp2.Points[0].Hash);
                        var resl = (groups.Skip((int)resid - 1).First()).Skip(1);
                        resl.ToList().ForEach(npp2 =>
                        {
                            var cent = pp.Points[0];
                            npp2.Scaling(cent, pp.UnitCache, pp.ScaleX, pp.ScaleY, pp.ScaleXCache, pp.ScaleYCache);
                        });
                    }
                }
                else
                {
                    var r = pp.Points[0].ReverseMove(x, y);
                    if (pp.ConstraintController == null && pp.Points[0].PointMoving != null)
                    {
                        var qrx = pp.Points[0].PointMoving[0];
                        var qry = pp.Points[0].PointMoving[1];
                        if (qrx != null)
                        { r.X = r.X * editshowpercentage; }
                        if (qry != null)
                        { r.Y = r.Y * editshowpercentage; }
                    }
                    pp.Points[0].Move(r.X, r.Y);
                    pp.Move();
                }
            });
        }

        public void UnExcute()
        {
            // Undo negates the offsets around an Excute call and restores them afterwards, keeping
            // Member unchanged for redo.
            member[member.Count - 2] = -Convert.ToDouble(member[member.Count - 2]);
            member[member.Count - 1] = -Convert.ToDouble(member[member.Count - 1]);
            Excute();
            member[member.Count - 2] = -Convert.ToDouble(member[member.Count - 2]);
            member[member.Count - 1] = -Convert.ToDouble(member[member.Count - 1]);
        }
    }
}
