/*
 * Closes the selected outlines as an edit action: Excute closes each, UnExcute gives each back the
 * closed state it had. m_List holds, for each outline, the outline and whether it was closed.
 */
using CanvasView.EditMudle;
using Clipper2Lib;
using Common.UIFrame.Control.List;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class PolygonsClose : IEditAction
    {
        private List<object> m_List;
        public List<object> Member { get { return m_List; } set { m_List = value; } }
        public PolygonsClose(PList<KPolygon> SelectedPolygons)
        {
            m_List = SelectedPolygons.Select(p => (object)Tuple.Create(p, p.IsClosed)).ToList();
        }
        public void Excute()
        {
            foreach (Tuple<KPolygon, bool> t in m_List) t.Item1.IsClosed = true;
        }

        public void ExcuteEx()
        {
            Excute();
        }
        public void UnExcute()
        {
            foreach (Tuple<KPolygon, bool> t in m_List) t.Item1.IsClosed = t.Item2;
        }

    }

}
