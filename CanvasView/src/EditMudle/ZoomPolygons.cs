/*
 * Zooms shapes by a factor in one direction, with Member holding the zoom type, the shape list and
 * the factor. Excute zooms each shape by the factor, and UnExcute zooms it by the reciprocal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.UIFrame.Control.List;

namespace CanvasView.EditMudle
{
    public partial class ZoomPolygons : IEditAction
    {
        /// <summary>  
        /// Member
        /// </summary>
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }

        public ZoomPolygons(ZoomType tp, PList<KPolygon> lst, double per)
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
            var lst = getpolys();
            // ratio starts at 1 and val is either ratio or 1, so ratio stays 1 and every shape
            // receives getpercentage() unchanged.
            double ratio = 1;
            if (getZoomType() != ZoomType.ByCent)
            {
                // Iterating over a ToArray copy keeps the loop independent of changes made to the
                // list during Zoom.
                foreach (var l in lst.ToArray())
                {
                    var val = l.SpanX != 0 ? ratio : 1;
                    ratio = val < 1 ? val : 1;

                    l.Zoom(getZoomType(), getpercentage() * ratio, false);
                }
            }
            else 
            {
                foreach (var l in lst.ToArray())
                {
                    var val = l.SpanX != 0 ? ratio : 1;
                    ratio = val < 1 ? val : 1;

                    l.Zoom(getZoomType(), getpercentage() * ratio, false);
                }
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
                // A factor of 1.25 is undone with 0.8.
                ply.Zoom(getZoomType(), 1 / getpercentage(),false);
            }
        }
    }
}
