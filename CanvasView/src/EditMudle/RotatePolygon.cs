/*
 * Rotates shapes by a stored angle about a stored centre. Shapes with IsSetAngle follow the
 * polygon from getRdpoly(). Other shapes are rotated about getCent() only when ZoomRD holds at
 * least one point, which also sets PolygonHelper.CanvasPoint. Every run ends by clearing
 * RotatingDrag, and UnExcute negates the angle around an Excute call.
 */
using System;
using System.Collections.Generic;
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Windows;

namespace CanvasView.EditMudle
{
    public partial class RotatePolygon : IEditAction
    {
        /// <summary>
        /// Layout: [0] shapes, [1] angle, [2] centre point.
        /// </summary>
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        public RotatePolygon(PList<KPolygon> edit, double angle, KPoint cent)
        {
            member.Add(edit);
            member.Add(angle);
            member.Add(cent);
        }
        public void Excute()
        {
            PList<KPolygon> polylst = newKPolygon(getPolys());
            foreach (KPolygon pl in polylst)
            {
                if (pl.IsSetAngle == true)
                {
                    KPolygon ploy = getRdpoly();
                    pl.Angle = getAngle();
                    pl.Angle = ploy.Angle + pl.Angle;
                    pl.Move(ploy);
                }
                else
                {
                    // With ZoomRD empty, CanvasPoint is reset to (0,0) and the shape is left
                    // unrotated.
                    if (gl.LogicController.Instance.ZoomRD.Points.Count == 0)
                    {
                        PolygonHelper.CanvasPoint = new System.Windows.Point();
                    }
                    else
                    {
                        PolygonHelper.CanvasPoint = new System.Windows.Point(gl.LogicController.Instance.ZoomRD.Points[0].X, gl.LogicController.Instance.ZoomRD.Points[0].Y);
                        pl.Angle = getAngle();
                        pl.RotatePoint(getCent());
                        pl.Move();
                    }
                }
            }
            gl.LogicController.Instance.RotatingDrag = false;
        }
        public void ExcuteEx()
        {
            Excute();
        }
        public void UnExcute()
        {
            // The angle is negated for the call and negated back afterwards; for example, 30 is
            // applied as -30, then 30 is stored again.
            member[1] = -getAngle();
            Excute();
            member[1] = -getAngle();
        }
    }
}
