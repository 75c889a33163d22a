/*
 * Breaks groups apart. The constructor records each selected group's Children, or null for an
 * ordinary shape. Excute takes newKPolygon(getPolys()), drops any entry found in a recorded
 * children list, and builds a GroupPolygon from each remaining entry, clearing its template and
 * model identifiers. UnExcute builds groups from every entry without filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.UIFrame.Control.List;
namespace CanvasView.EditMudle.EditMudle
{
    public partial class UnGroupPolygons : IEditAction
    {
        /// <summary>  
        /// Member
        /// </summary>
        private List<Object> member = new List<Object>();
        /// <summary>
        /// One entry per selected shape, in selection order: the children collection for a group,
        /// null otherwise.
        /// </summary>
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        /// <summary>     
        /// 分解的组合群组
        /// </summary> 
        /// <param name="lst">分解的图元组</param>   
        public UnGroupPolygons(PList<KPolygon> lst)
        {
            foreach (KPolygon pl in lst)
            {
                GroupPolygon gp = pl as GroupPolygon;

                if (gp != null)
                {
                    member.Add(gp.Children);
                }
                else
                {
                    member.Add(null);
                }
            }
        }
        /// <summary>     
        /// 撤消分解的图元群组
        /// </summary> 
        public void Excute()
        {
            var nm = newKPolygon(getPolys());

            foreach (var lst in getlst())
            {
                // Null entries come from ordinary shapes and filter nothing.
                if (lst != null)
                {
                    nm.RemoveAll(pp => lst.Contains(pp));
                }
            }

            foreach (KPolygon pl in nm)
            {
                GroupPolygon gp = GroupPolygon.CreateGroupPolygon(pl);

                // CreateGroupPolygon may return null; such entries are skipped.
                if (gp != null)
                {
                    groupPolygon_setting(gp);
                    gp.TemplateID = null; gp.ModelID = null; gp.ModelKeyName = null; gp.TemplateKeyName = null;
                }
            }
        }
        public void ExcuteEx()
        {
            Excute();
        }
        /// <summary>     
        /// 正向执行分解群组子余项，恢复图元形态
        /// </summary> 
        public void UnExcute()
        {
            foreach (KPolygon pl in newKPolygon(getPolys()))
            {
                GroupPolygon gp = GroupPolygon.CreateGroupPolygon(pl);
                if (gp != null)
                {
                    groupPolygon_setting(gp);
                    gp.TemplateID = null; gp.ModelID = null; gp.ModelKeyName = null; gp.TemplateKeyName = null;
                }
            }
        }

    }
}
