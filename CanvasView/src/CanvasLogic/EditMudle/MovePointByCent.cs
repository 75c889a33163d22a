/*
 * Offsets closed outlines through the native Exp routine in PolygonOffset.dll and records the
 * results as edit actions. MovePointByCent grows polygons whose uniqueWallType is 0x0. Excute uses
 * MoveVal, while Excute2 uses a given length, checks the point count of each result and moves
 * accepted outlines out of OldLineList and KPolygons into Member and ExpendHistoryAbs.
 * MovePointByCent2 grows outlines that share points by MoveVal2, grows each polygon Id only once
 * through PolygonHistory, and links old and new points to each other. UnExcute rebuilds LineList
 * and KPolygons from copies of the stored outlines (MovePointByCent's with those Excute2 moved
 * into Member).
 */
using CanvasView.CanvasLogic.ControlMudle;
using CanvasView.Design;
using CanvasView.EditMudle;
using Common.UIFrame.Control.List;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Clipper2Lib;
using PointF = System.Drawing.PointF;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class MovePointByCent : IEditAction
    {
        private List<object> member;
        private double minlen;
        /// <summary>
        /// A right angle in radians, used by GetAng's formulas.
        /// </summary>
        private double r_angle = 1.5707963267948966;
        private double testval;
        private Dictionary<long, Dictionary<int, KPoint>> delkpoints;
        private List<PList<KPoint>> lineList;
        private List<PList<KPoint>> oldLineList;
        private List<KPolygon> kPolygons;
        /// <summary>
        /// Keyed by the ReferID of an outline's centre point. Excute2 stores the first accepted
        /// result for each key and never replaces it. The constructor does not create it, so it
        /// must be assigned before Excute2 runs.
        /// </summary>
        private Dictionary<long, List<PointF>> expendHistoryAbs;
        private bool isCenter;
        public bool IsWholegraph;

        public List<object> Member
        {
            get { return member; }
            set { member = value; }
        }

        public double MoveVal
        {
            get;

            set;
        }

        public double TestVal

        {
            get { return testval; }

            set { testval = value; }
        }


        public Dictionary<long, Dictionary<int, KPoint>> DelKPoints

        {
            get { return delkpoints; }

            set { delkpoints = value; }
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

        public Dictionary<long, List<PointF>> ExpendHistoryAbs
        {
            get
            {
                return expendHistoryAbs;
            }

            set
            {
                expendHistoryAbs = value;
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
        /// Takes pointcount points and a distance, and writes a pointer to its result into output.
        /// The callers here do not read the int it returns.
        /// </summary>
        [DllImport(@"PolygonOffset.dll")]
        public static extern unsafe int Exp(D2D1_POINT_2F* poly, D2D1_POINT_2F** output, int pointcount, float len);

        /// <summary>
        /// Sequential layout keeps x and y as two adjacent doubles, which is how the native routine
        /// reads and writes each point.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct D2D1_POINT_2F
        {
            public D2D1_POINT_2F(double _x, double _y)
            {
                x = _x; y = _y;
            }
            public double x, y;
        }

        public MovePointByCent(double moveval, List<PList<KPoint>> linelist, bool iscenter = true)
        {
            Member = new List<object>();
            this.MoveVal = moveval;
            this.IsCenter = iscenter;
            this.OldLineList = linelist;
            this.LineList = this.OldLineList.Select(a => a.Copy()).ToList();
            this.KPolygons = new List<KPolygon>();
            this.KPolygons = this.LineList.Select(a => new KPolygon(a.Copy())).ToList();
        }

        /// <summary>
        /// Copies the outline into an array and pins its first element so the native code gets a
        /// fixed address. It then reads back exactly as many points as went in, from the buffer Exp
        /// pointed output at. An empty outline throws at poly[0] before Exp is called.
        /// </summary>
        public static List<Point> ExpandPolygon(List<KPoint> polygon, float len)
        {
            D2D1_POINT_2F[] poly = polygon.Select(a => new D2D1_POINT_2F(a.X, a.Y)).ToArray();
            unsafe
            {
                D2D1_POINT_2F* output;
                fixed (D2D1_POINT_2F* ptr = &poly[0])
                {
                    Exp(ptr, &output, poly.Length, len);
                }
                List<Point> points = new List<Point>();
                for (int i = 0; i < poly.Length; i++)
                {
                    points.Add(new Point(output[i].x, output[i].y));
                }
                return points;
            }
        }

        public void Excute()
        {
            foreach (KPolygon item in KPolygons)
            {
                // Only polygons with uniqueWallType 0x0 are grown; the others add nothing to
                // LineList.
                if (item.wallclass.WallAttribute.uniqueWallType == 0x0)
                {
                    // Truncates to whole numbers through System.Drawing.Point, and the grown
                    // outline replaces the polygon's points.
                    PList<KPoint> plis = new PList<KPoint>(ExpandPolygon(item.Points, (float)MoveVal).Select(a => new KPoint(new System.Drawing.Point((int)a.X, (int)a.Y))).ToList());
                    lineList.Add(plis);
                    item.Points = plis;
                }
            }
        }

        public void Excute2(float len, int min, int max)
        {
            // The loop walks a copy because matching entries are removed from OldLineList inside
            // it, and removing from the list being enumerated would throw.
            List<PList<KPoint>> pls = new List<PList<KPoint>>(oldLineList);
            Member.Clear();
            foreach (var LineList in pls)
            {
                // An outline is matched to its polygon by its centre point's ReferID. If no
                // polygon has that Id, FindIndex gives -1 and KPolygons[-1] throws, so every
                // outline needs a matching polygon.
                long md = LineList.CenterPoint().ReferID;
                int fl = KPolygons.FindIndex(a => a.Id.CompareTo(md) == 0);
                KPolygon item = KPolygons[fl];
                if (item.wallclass.WallAttribute.uniqueWallType == 0x0)
                {
                    // Grows by the len argument, not MoveVal. CheckPolygon then rejects or
                    // simplifies the result by its point count.
                    var points = CheckPolygon(ExpandPolygon(item.Points, len).Select(a => new System.Drawing.PointF((float)a.X, (float)a.Y)).ToList(), min, max);

                    if (points != null && points.Count > 0)
                    {
                        Member.Add(LineList);
                        // Point here is System.Windows.Point, so unlike Excute the coordinates are
                        // not rounded.
                        lineList.Add(new PList<KPoint>(points.Select(a => new KPoint(new Point(a.X, a.Y))).ToList()));
                        if (!ExpendHistoryAbs.ContainsKey(LineList.CenterPoint().ReferID))
                            ExpendHistoryAbs.Add(LineList.CenterPoint().ReferID, points);
                        // Removing index fl from both lists assumes the polygon at fl belongs to
                        // the outline at the same position in OldLineList.
                        oldLineList.RemoveAt(fl);
                        KPolygons.RemoveAt(fl);
                    }
                    else
                    {
                        // A rejected outline stays in OldLineList and KPolygons and is only logged
                        // together with min.
                        Console.WriteLine("{0},{1}", "异常", min);
                    }
                }
            }
        }

        /// <summary>
        /// Fewer than min points gives null. More than max points goes to
        /// CompositeShape.HumpShavingSingleChange with 0.2 and is kept only if at least 3 points
        /// come back. Anything else is returned unchanged: with min 3 and max 200, a 2-point result
        /// gives null, 150 points pass as they are, and 250 points are shaved.
        /// </summary>
        static List<PointF> CheckPolygon(List<PointF> polygon, int min, int max)
        {
            if (polygon.Count < min)
            {
                return null;
            }
            else if (polygon.Count > max)
            {
                var downdatelong = 0.2;
                var copypoly = CompositeShape.HumpShavingSingleChange(polygon, (float)downdatelong);
                if (copypoly.Count >= 3)
                    return copypoly;
                else
                    return null;
            }
            return polygon;
        }

        static double CalculateDistance(double x1, double y1, double x2, double y2)
        {
            // 计算两点的 x 坐标差和 y 坐标差
            double dx = x1 - x2;
            double dy = y1 - y2;

            // 使用勾股定理计算距离
            double distance = Math.Sqrt(dx * dx + dy * dy);

            return distance;
        }

        public void Excuteback()
        {
            lineList = oldLineList.Select(a => a.Copy()).ToList();
        }

        public void UnExcute()
        {
            lineList = oldLineList.Concat(Member.OfType<PList<KPoint>>()).Select(a => a.Copy()).ToList();
            this.KPolygons = lineList.Select(a => new KPolygon(a.Copy())).ToList();
        }

        /// <summary>
        /// num starts at 1 and increases after every polygon, so only the second polygon can be
        /// grown, and only if its uniqueWallType is 0x0. With three polygons, only the one at index
        /// 1 changes.
        /// </summary>
        public void ExcuteEx()
        {
            int num = 1;
            foreach (KPolygon item in KPolygons)
            {
                if (num == 2 && item.wallclass.WallAttribute.uniqueWallType == 0x0)
                {
                    PList<KPoint> plis = new PList<KPoint>(ExpandPolygon(item.Points, (float)MoveVal).Select(a => new KPoint(new System.Drawing.Point((int)a.X, (int)a.Y))).ToList());
                    lineList.Add(plis);
                    item.Points = plis;
                }
                num++;
            }
        }

        /// <summary>
        /// Shifts every point by len in the direction -r_angle, and the r_angle parameter hides the
        /// field. With a right angle, cos gives about 0 and sin gives -1, so (10, 20) with len 5
        /// becomes about (10, 15).
        /// </summary>
        public List<KPoint> OffsetPolygon(List<KPoint> poly, double len, double r_angle)
        {
            List<KPoint> newpoly = new List<KPoint>();
            for (int i = 0; i < poly.Count; i++)
            {
                double x = poly[i].X + len * Math.Cos(0 - r_angle);
                double y = poly[i].Y + len * Math.Sin(0 - r_angle);
                newpoly.Add(new KPoint(new Point(x, y)));
            }

            return newpoly;
        }

        #region 计算夹角
        /// <summary>
        /// Works only for a closed polygon whose point has both neighbours; otherwise it returns
        /// pointang. reviseVal is the smaller gap between pointang and the neighbours' Angle_Point
        /// values. mji is the mean of ang and the Util.AngleBetweenVec result. MoveVal is
        /// overwritten as a side effect, which changes what a later Excute uses. The result is
        /// TestVal / cos(mji - π/2), which is exactly TestVal when mji is π/2.
        /// </summary>
        private double GetAng(double pointang, double ang, KPoint k, KPolygon kPolygon)
        {
            if (kPolygon.IsClosed)
            {
                KPoint left = k.LeftPoint;
                KPoint right = k.RightPoint;
                if (left != null && right != null)
                {
                    double l1 = left.Angle_Point;
                    double l2 = right.Angle_Point;
                    double reviseVal = Math.Min(Math.Abs(l1 - pointang), Math.Abs(l2 - pointang)); //e.g.平移的矢量反方向
                    double ang2 = Util.AngleBetweenVec(new KPoint(left), new KPoint(right), true);
                    double mji = (ang + ang2) / 2;
                    if (reviseVal <= 90)
                    {
                        MoveVal = Math.Cos(Math.PI - ang2 - r_angle) * TestVal / Math.Cos(ang2 / 2);
                    }
                    else
                    {
                        MoveVal = TestVal / Math.Cos(mji - Math.PI / 2);
                    }
                    // When reviseVal is strictly between 50 and 100, ang is dropped and only half
                    // the neighbour angle is used.
                    if (reviseVal > 50 && reviseVal < 100)
                    {
                        mji = (ang2) / 2;
                    }
                    return TestVal / Math.Cos(mji - Math.PI / 2);
                }
            }
            return pointang;
        }

        /// <summary>
        /// Measures each point's angle around Common.CoordUtil.BaseX and BaseY with Atan2. Their
        /// difference, between -2π and 2π, is passed on with k1's angle and with k2 as the point.
        /// </summary>
        private double GetAng(KPoint k1, KPoint k2, KPolygon kPolygon)
        {
            double angle1 = Math.Atan2(k1.Y - Common.CoordUtil.BaseY, k1.X - Common.CoordUtil.BaseX);
            double angle2 = Math.Atan2(k2.Y - Common.CoordUtil.BaseY, k2.X - Common.CoordUtil.BaseX);
            var ang = angle1 - angle2;
            return GetAng(k1.Angle_Point, ang, k2, kPolygon);
        }
        #endregion
    }

    public class MovePointByCent2 : IEditAction
    {
        private List<object> member;
        private double r_angle = 1.5707963267948966;
        private float moveVal2;
        private double percentage;
        public bool IsWholegraph;
        private List<PList<KPoint>> lineList;
        /// <summary>
        /// Copies taken at construction, from which UnExcute restores LineList.
        /// </summary>
        private List<PList<KPoint>> pointsHistory;
        /// <summary>
        /// Keyed by KPolygon Id, where a non-empty entry marks that polygon as already grown. The
        /// constructor does not create it, so it must be assigned before Excute.
        /// </summary>
        private Dictionary<long, List<PointF>> polygonHistory;

        [DllImport(@"PolygonOffset.dll")]
        public static extern unsafe int Exp(D2D1_POINT_2F* poly, D2D1_POINT_2F** output, int pointcount, float len);

        [StructLayout(LayoutKind.Sequential)]
        public struct D2D1_POINT_2F
        {
            public D2D1_POINT_2F(double _x, double _y)
            {
                x = _x; y = _y;
            }
            public double x, y;
        }

        /// <summary>
        /// Same as MovePointByCent.ExpandPolygon, except that each coordinate passes through float
        /// and keeps only single precision.
        /// </summary>
        public static List<Point> ExpandPolygon(List<KPoint> polygon, float len)
        {
            D2D1_POINT_2F[] poly = polygon.Select(a => new D2D1_POINT_2F(a.X, a.Y)).ToArray();
            unsafe
            {
                D2D1_POINT_2F* output;
                fixed (D2D1_POINT_2F* ptr = &poly[0])
                {
                    Exp(ptr, &output, poly.Length, len);
                }
                List<Point> points = new List<Point>();
                for (int i = 0; i < poly.Length; i++)
                {
                    points.Add(new Point((float)output[i].x, (float)output[i].y));
                }
                return points;
            }
        }

        public List<object> Member
        {
            get { return member; }
            set { member = value; }
        }

        public double MoveVal
        {
            get;

            set;
        }

        public float MoveVal2
        {
            get
            {
                return moveVal2;
            }

            set
            {
                moveVal2 = value;
            }
        }

        public double Percentage
        {
            get
            {
                return percentage;
            }

            set
            {
                percentage = value;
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

        public List<PList<KPoint>> PointsHistory
        {
            get
            {
                return pointsHistory;
            }

            set
            {
                pointsHistory = value;
            }
        }

        public Dictionary<long, List<PointF>> PolygonHistory
        {
            get
            {
                return polygonHistory;
            }

            set
            {
                polygonHistory = value;
            }
        }

        public MovePointByCent2(double moveval, float moveval2, List<PList<KPoint>> linelist)
        {
            Member = new List<object>();
            this.MoveVal = moveval;
            this.MoveVal2 = moveval2;
            this.PointsHistory = linelist.Select(a => a.Copy()).ToList();
            // A new list holding the caller's own outline objects, so changes made to its items
            // reach the caller's outlines.
            this.LineList = new List<PList<KPoint>>(linelist);
        }

        public void Excute()
        {
            for (int i = 0; i < PointsHistory.Count; i++)
            {
                // i runs over PointsHistory, so LineList needs at least that many outlines.
                // ToArray copies the list on every pass.
                PList<KPoint> ks = LineList.ToArray()[i];
                ExpendPolygon(ks);
                ExpendPoint(ks);
            }
        }

        public void ExcuteEx()
        {
        }

        public void UnExcute()
        {
            lineList = pointsHistory.Select(a => a.Copy()).ToList();
        }

        private void ExpendPoint(PList<KPoint> ks)
        {
            foreach (KPoint item in ks)
            {
                if (item.Type == enumKPointType.CommandPoint)
                {
                    // GetAng returns its second argument, so all four angles of a command point
                    // become r_angle, whatever they were before.
                    item.Angle_0 = GetAng(item.Angle_0, r_angle, item, null);
                    item.Angle_1 = GetAng(item.Angle_1, r_angle, item, null);
                    item.Angle_2 = GetAng(item.Angle_2, r_angle, item, null);
                    item.Angle_3 = GetAng(item.Angle_3, r_angle, item, null);
                }
            }
        }

        private void ExpendPolygon(PList<KPoint> ks)
        {
            // Selects every outline in LineList that shares a point with ks by Intersect, which
            // includes ks itself when it is not empty.
            List<KPolygon> kpolys = LineList.Where(a => ks.Intersect(a).Count() > 0).Select(a => new KPolygon(a)).ToList();
            for (int i = 0; i < kpolys.Count; i++)
            {
                KPolygon kPolygon = kpolys[i];
                if (!PolygonHistory.ContainsKey(kPolygon.Id))
                {
                    PolygonHistory.Add(kPolygon.Id, new List<PointF>());
                }
                // Each Id is grown at most once, so a later ks touching the same outline leaves it
                // alone.
                if (PolygonHistory[kPolygon.Id].Count > 0)
                {
                    continue;//有数据就跳过
                }
                // Grows by MoveVal2. CheckPolygon returns its input unchanged, so only an empty
                // result reaches the error branch.
                List<PointF> points = CheckPolygon(ExpandPolygon(kPolygon.Points, MoveVal2).Select(a => new PointF((float)a.X, (float)a.Y)).ToList());
                if (points != null && points.Count > 0)
                {
                    PublicMethod.CopyList(PolygonHistory[kPolygon.Id], points);
                    PList<KPoint> plis = new PList<KPoint>(points.Select(a => new KPoint(new Point(a.X, a.Y))).ToList());
                    // Links run both ways: each point of ks gets the new outline with flag 1, and
                    // each new point gets ks with flag 0.
                    foreach (var item in ks)
                    {
                        item.AddAssociatedPoints(plis, 1);
                    }
                    kPolygon.Points = plis;
                    foreach (KPoint item in plis)
                    {
                        item.AddAssociatedPoints(ks, 0);
                    }
                }
                else
                {
					Console.WriteLine("{0},{1}",Common.Language.strRes.GetString("T_Exception"), MoveVal);
					System.Windows.Forms.MessageBox.Show(String.Format("{0}{1}",Common.Language.strRes.GetString("T_Exception"), MoveVal));
				}
            }
        }

        #region 计算夹角
        private double GetAng(double pointang, double ang, KPoint k, KPolygon kPolygon)
        {
            return ang;
        }

        /// <summary>
        /// The overload it calls returns ang, so this returns the angle difference itself.
        /// </summary>
        private double GetAng(KPoint k1, KPoint k2, KPolygon kPolygon)
        {
            double angle1 = Math.Atan2(k1.Y - Common.CoordUtil.BaseY, k1.X - Common.CoordUtil.BaseX);
            double angle2 = Math.Atan2(k2.Y - Common.CoordUtil.BaseY, k2.X - Common.CoordUtil.BaseX);
            var ang = angle1 - angle2;
            return GetAng(k1.Angle_2, ang, k2, kPolygon);
        }
        #endregion

        static List<PointF> CheckPolygon(List<PointF> polygon)
        {
            return polygon;
        }

        static double CalculateDistance(double x1, double y1, double x2, double y2)
        {
            // 计算两点的 x 坐标差和 y 坐标差
            double dx = x1 - x2;
            double dy = y1 - y2;

            // 使用勾股定理计算距离
            double distance = Math.Sqrt(dx * dx + dy * dy);

            return distance;
        }
    }
}
