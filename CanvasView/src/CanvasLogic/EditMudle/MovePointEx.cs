/*
 * Grows each outline by TestVal, choosing the method by line_type and uniqueWallType, and appends
 * each result to LineList after the copied starting outlines. Walls, C7 cameras, fence walls and
 * type 0x200 always go through MovePointByCent.ExpandPolygon. Among the others, type 0x0 is
 * expanded the same way unless TestVal is 0, while type 0x2 and LC_GET_WEAK_ELETRIC_BOX lines take
 * a four-corner path. Any other type adds nothing. MoveVal is stored but Excute does not read it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CanvasView.CanvasLogic.ControlMudle;
using Common.UIFrame.Control.List;
using CanvasView.Design;
using CanvasView.EditMudle;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class MovePointEx : IEditAction
    {
        private double testval;
        private List<PList<KPoint>> lineList;
        private List<PList<KPoint>> oldLineList;
        private List<KPolygon> kPolygons;
        private bool isCenter = false;
        public bool IsWholegraph = false;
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

        public MovePointEx(double moveval, List<PList<KPoint>> linelist, bool iscenter = true)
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
                if (item.wallclass.line_type != Line_Type.LC_WALL && item.wallclass.line_type != Line_Type.LC_CAMERA_C7 && item.wallclass.line_type != Line_Type.LC_FENCE_WALL && item.wallclass.WallAttribute.uniqueWallType != 0x200)
                {
                    if (item.wallclass.WallAttribute.uniqueWallType == 0x0)
                    {
                        // A zero distance adds an unchanged copy and skips the native call.
                        if (TestVal == 0)
                        {
                            lineList.Add(item.Points.Copy());
                            continue;
                        }
                        // Keeps fractional coordinates and gives every new point the ParentID of
                        // the polygon's first point; item.Points stays as it was.
                        PList<KPoint> plis = new PList<KPoint>(MovePointByCent.ExpandPolygon(item.Points, (float)TestVal).Select(a => new KPoint(new Point(a.X, a.Y)).Apply(an => an.ParentID = item.Points[0].ParentID)).ToList());
                        lineList.Add(plis);
                    }
                    else if(item.wallclass.WallAttribute.uniqueWallType == 0x2||item.wallclass.line_type == Line_Type.LC_GET_WEAK_ELETRIC_BOX)
                    {
                        // Sign of the cross product of P0-P1 and P0-P2, which picks the way each
                        // side is turned by 90 degrees so that vec[i] is the outward unit normal of
                        // the side from point i to the next. For (0,0), (4,0), (4,2) it is
                        // (-4)(-2) - (-4)(0) = 8, so flag is true and vec becomes (toy, -tox).
                        bool flag = (item.Points[0].X - item.Points[1].X) * (item.Points[0].Y - item.Points[2].Y) - (item.Points[0].X - item.Points[2].X) * (item.Points[0].Y - item.Points[1].Y) > 0.0;
                        List<KPoint> vec = new List<KPoint>();
                        for (int i = 0; i < 4; i++)
                        {
                            var len = item.Points[i].LengthTo(item.Points[i == 3 ? 0 : i + 1]);
                            var tox = (item.Points[i].X - item.Points[i == 3 ? 0 : i + 1].X) / -len;
                            var toy = (item.Points[i].Y - item.Points[i == 3 ? 0 : i + 1].Y) / -len;
                            vec.Add(!flag ? new KPoint(new Point(-toy, tox)) : new KPoint(new Point(toy, -tox)));
                        }
                        // Corner i is where the two sides that meet at point i cross once each has
                        // moved out by TestVal: a box (0,0)-(4,2) grown by 1 gives (-1,-1)-(5,3).
                        List<KPoint> points = new List<KPoint>();
                        for (int i = 0; i < 4; i++)
                        {
                            KPoint a = vec[i == 0 ? 3 : i - 1], b = vec[i];
                            var k = TestVal / (1 + a.X * b.X + a.Y * b.Y);
                            points.Add(new KPoint(new Point(item.Points[i].X + (a.X + b.X) * k, item.Points[i].Y + (a.Y + b.Y) * k)));
                        }
                        lineList.Add(new PList<KPoint>(points));
                        // Unlike the 0x0 branch, this branch also replaces the polygon's own
                        // points.
                        item.Points.Clear();
                        item.Points.AddRange(points);
                    }
                }
                else
                {
                    // TestVal 0 is not special-cased here, so the native call runs with distance
                    // 0.
                    PList<KPoint> plis = new PList<KPoint>(MovePointByCent.ExpandPolygon(item.Points, (float)TestVal).Select(a => new KPoint(new Point(a.X, a.Y)).Apply(an=>an.ParentID=item.Points[0].ParentID)).ToList());
                    lineList.Add(plis);
                }

            }
        }

        public void ExcuteEx()
        {
        }

        public void UnExcute()
        {
            // KPolygons are rebuilt too, so corners written by the four-corner branch do not
            // grow again on redo.
            lineList = oldLineList.Select(a => a.Copy()).ToList();
            this.KPolygons = oldLineList.Select(a => new KPolygon(a.Copy())).ToList();
        }
    }
}
