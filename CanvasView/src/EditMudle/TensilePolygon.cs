/*
 * Stretches shapes toward one side by a factor, stored as stretch type, shape list and factor.
 * Excute calls Zoom on each shape with that type and factor. UnExcute undoes it by zooming the
 * same side by the reciprocal.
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
                // Each side is undone from the same side with the reciprocal; for example, Left at
                // 2 is undone by Left at 0.5. A factor of 0 gives an infinite reciprocal.
                if (getTensileType() == TensileType.Left)
                {
                    ply.Zoom(TensileType.Left, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Right)
                {
                    ply.Zoom(TensileType.Right, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Up)
                {
                    ply.Zoom(TensileType.Up, 1 / per, false);
                }
                else if (getTensileType() == TensileType.Down)
                {
                    ply.Zoom(TensileType.Down, 1 / per, false);
                }
            }
        }
    }
}
