/*
 * Records, for each selected shape, what is to be grouped: a GroupPolygon contributes its Children
 * and any other shape a one-element array. Excute builds a GroupPolygon from each shape that
 * newKPolygon(getPolys()) yields. Each new group has its TemplateID, ModelID, ModelKeyName and
 * TemplateKeyName cleared, so it is not tied to a stored template or model. ExcuteEx simply runs
 * Excute. UnExcute takes the new group off and shows the recorded groups again.
 */
using System;
using System.Collections.Generic;

using Common.UIFrame.Control.List;
namespace CanvasView.EditMudle
{
    public partial class GroupPolygons : IEditAction
    {
        /// <summary>  
        /// Member
        /// </summary>
        private List<Object> member = new List<Object>();
        /// <summary>
        /// Holds one entry per selected shape, in selection order: a group's children collection,
        /// or a single-element KPolygon array.
        /// </summary>
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        /// <summary>     
        /// 创建组合的图元群组
        /// </summary> 
        /// <param name="lst">包含的图元列表</param> 

        public GroupPolygons(PList<KPolygon> lst)
        {
            foreach (KPolygon pl in lst)
            {
                // A group is recorded by its children rather than by the group object itself.
                GroupPolygon gp = pl as GroupPolygon;

                if (gp != null)
                { member.Add(gp.Children); }
                else { member.Add(new KPolygon[] { pl }); }
            }
        }
        /// <summary>     
        /// 执行组合的图元群组
        /// </summary> 
        public void Excute()
        {
            PList<KPolygon> polylst= newKPolygon(getPolys());
            foreach (KPolygon pl in polylst)
            {
                GroupPolygon gp = GroupPolygon.CreateGroupPolygon(pl);
                // CreateGroupPolygon can return null; such shapes are skipped without error.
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
        /// 撤消组合的图元群组
        /// </summary> 
        public void UnExcute()
        {
            restoreGroups();
        }
    }
}
