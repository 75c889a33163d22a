/*
 * Grows every outline it was given by MoveVal and appends the grown copies to LineList, using
 * MovePointByCent.ExpandPolygon for the offsetting. The constructor keeps the caller's list as
 * OldLineList, builds LineList from Copy() of each outline, and wraps further copies in KPolygons.
 * Excute works only on those copies, so after it runs LineList holds the starting outlines
 * followed by the results. Every polygon is expanded, with no check of its wall type.
 */
using CanvasView.CanvasLogic.ControlMudle;
using CanvasView.Design;
using CanvasView.EditMudle;
using Common.UIFrame.Control.List;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class ExpandeLines : IEditAction
    {
        private double testval;
        private List<PList<KPoint>> lineList;
        private List<PList<KPoint>> oldLineList;
        private List<KPolygon> kPolygons;
        private bool isCenter = false;
        public List<object> Member
        {
            get;
            set;
        }

        public double MoveVal
        {
            get;
            set;
        }

        public double TestVal
        {
            get
            {
                return testval;
            }

            set
            {
                testval = value;
            }
        }

        public List<PList<KPoint>> LineList
        {
            get
            {
                return lineList;
            }

            set
            {
                lineList = value;
            }
        }

        public List<PList<KPoint>> OldLineList
        {
            get
            {
                return oldLineList;
            }

            set
            {
                oldLineList = value;
            }
        }

        public List<KPolygon> KPolygons
        {
            get
            {
                return kPolygons;
            }

            set
            {
                kPolygons = value;
            }
        }

        public bool IsCenter
        {
            get
            {
                return isCenter;
            }

            set
            {
                isCenter = value;
            }
        }

        /// <summary>
        /// OldLineList is the caller's own list, not a copy. Nothing in this class changes it, so
        /// it stays the source for undo.
        /// </summary>
        public ExpandeLines(double moveval, List<PList<KPoint>> linelist, bool iscenter = true)
        {
            Member = new List<object>();
            this.MoveVal = moveval;
            this.IsCenter = iscenter;
            this.OldLineList = linelist;
            this.LineList = this.OldLineList.Select(a => a.Copy()).ToList();
            this.KPolygons = new List<KPolygon>();
            this.KPolygons = this.LineList.Select(a => new KPolygon(a.Copy())).ToList();
        }

        public void Excute()
        {
            foreach (KPolygon item in KPolygons)
            {
                // Coordinates are cut to whole numbers through System.Drawing.Point, which
                // truncates toward zero: an offset point at (10.7, -3.6) becomes (10, -3). The
                // result also replaces the polygon's points, so a second Excute grows the already
                // grown outline.
                PList<KPoint> plis = new PList<KPoint>(MovePointByCent.ExpandPolygon(item.Points, (float)MoveVal).Select(a => new KPoint(new System.Drawing.Point((int)a.X, (int)a.Y))).ToList());
                lineList.Add(plis);
                item.Points = plis;
            }
        }

        public void ExcuteEx()
        {
        }

        /// <summary>
        /// LineList and KPolygons are reset. LineList gets a new list object, so a caller must read LineList again
        /// rather than keep the old reference.
        /// </summary>
        public void UnExcute()
        {
            lineList = oldLineList.Select(a => a.Copy()).ToList();
            kPolygons = lineList.Select(a => new KPolygon(a.Copy())).ToList();
        }
    }
}
