/*
 * An IEditAction built from a list of selected KPolygon objects, with the Excute, ExcuteEx and
 * UnExcute entry points and a Member list kept in m_List.
 */
using CanvasView.EditMudle;
using Clipper2Lib;
using Common.UIFrame.Control.List;
using System.Collections.Generic;
using System.Windows;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class PolygonsClose : IEditAction
    {
        private List<object> m_List;
        /// <summary>
        /// Member reads and writes m_List directly, and the constructor never sets it, so it is
        /// null until a caller assigns it.
        /// </summary>
        public List<object> Member { get { return m_List; } set { m_List = value; } }
        public PolygonsClose(PList<KPolygon> SelectedPolygons)
        {

        }
        public void Excute()
        {

        }

        public void ExcuteEx()
        {

        }
        public void UnExcute()
        {

        }

    }

}
