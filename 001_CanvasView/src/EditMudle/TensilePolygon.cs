/*
 * Stretches shapes toward one side by a factor, stored as stretch type, shape list and factor.
 * Excute calls Zoom on each shape with that type and factor. UnExcute undoes it by zooming the
 * opposite side by the reciprocal.
 */
using System;
using System.Collections.Generic;
using Common.UIFrame.Control.List;

namespace CanvasView.EditMudle
{
    /// <summary>
    /// 图元编辑类别
    /// </summary>
    public partial class TensilePolygon : IEditAction
    {
        /// <summary>  
        /// Member
        /// </summary>
        private List<Object> member = new List<Object>();
        /// <summary>
        /// Layout: [0] TensileType, [1] shape list, [2] factor.
        /// </summary>
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }

        public TensilePolygon(TensileType tp, PList<KPolygon> lst, double per)
        {
            member.Add(tp);
            member.Add(lst);
            member.Add(per);
        }
        /// <summary>     
        /// 正向执行图元缩放运功
        /// </summary> 
        public void Excute()
        {
            foreach (var l in getpolys())
            {
                l.Zoom(getTensileType(), getpercentage(), false);
            }
        }
        public void ExcuteEx()
        {
            Excute();
        }
        public void UnExcute()
        {
            var plys = getpolys();
            foreach (var ply in plys)
            {
                double per = getpercentage();
                // Left is undone with Right, Up with Bottom, and the reverse; for example, Left at
                // 2 is undone by Right at 0.5. Other TensileType values are left unchanged on
                // undo, and a factor of 0 gives an infinite reciprocal.
                if (getTensileType() == TensileType.Left)
                {
                    ply.Zoom(TensileType.Right, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Right)
                {
                    ply.Zoom(TensileType.Left, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Up)
                {
                    ply.Zoom(TensileType.Bottom, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Bottom)
                {
                    ply.Zoom(TensileType.Up, 1 / per, false);
                }
            }
        }
    }
}
