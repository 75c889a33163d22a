/*
 * Bundles several edit actions so they run and undo as one step. Excute and ExcuteEx forward the
 * same call to every action from getedit() in list order; UnExcute goes in reverse order.
 */
using System;
using System.Collections.Generic;
using Common.UIFrame.Control.List;
namespace CanvasView.EditMudle
{
    /// <summary>
    /// 图元编辑类别
    /// </summary>
    public partial class ActionGroup : IEditAction
    {
        /// <summary>  
        /// Member
        /// </summary>
        private List<Object> member = new List<Object>();
        /// <summary>
        /// Holds the wrapped IEditAction objects in the order they were given to the constructor.
        /// </summary>
        public List<Object> Member
        {
            get { return member; }
            set
            {
                member = value;
            }
        }
        /// <summary>
        /// Both constructors keep the given order, and a null entry is stored as it is.
        /// </summary>
        public ActionGroup(IEnumerable<IEditAction> acs)
        {
            foreach (var ac in acs)
            {
                member.Add(ac);
            }
        }
        public ActionGroup(params IEditAction[] acs)
        {
            foreach (var ac in acs)
            {
                member.Add(ac);
            }
        }
        public void Excute()
        {
            foreach (var mb in getedit())
            {
                mb.Excute();
            }

        }
        public void ExcuteEx()
        {
            foreach (var mb in getedit())
            {
                mb.ExcuteEx();
            }
        }
        /// <summary>
        /// Undo visits the actions in reverse order, so the last one done is undone first.
        /// </summary>
        public void UnExcute()
        {
           
            foreach (var mb in System.Linq.Enumerable.Reverse(getedit()))
            {
                mb.UnExcute();
            }
        }
    }
}
