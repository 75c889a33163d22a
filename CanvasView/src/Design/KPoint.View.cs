/*
 * The other half of KPoint: how a model point is shown and edited. The model coordinates X and Y
 * are in millimetres. PreViewPercentage scales them for the screen and Offset places the scaled
 * point in the window, where Y grows downward (window = Offset + (x, -y) * scale). Machine
 * coordinates are the model coordinates. Edits change the point in place; the PreView* methods
 * return new points and leave this one alone. LStruct is the integer form the cutting link code
 * works on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Clipper2Lib;
using Common.UIFrame.Control.List;
using CSUtility;

namespace CanvasView.Design
{
    public partial class KPoint
    {
        public KPoint() { }
        /// <summary>
        /// index is kept as Tag (the caller's list index).
        /// </summary>
        public KPoint(double x, double y, int index) : this(x, y) { Tag = index; }
        public KPoint(KPoint p) : this(p.X, p.Y) { }
        public KPoint(System.Drawing.Point p) : this(p.X, p.Y) { }

        /// <summary>
        /// 整数结构点（切割链接使用）
        /// </summary>
        public KRealPoint LStruct { get; set; }
        public bool zombieTag;
        /// <summary>
        /// 窗口偏移（由所属 KPolygon 推送）
        /// </summary>
        public Point Offset { get; set; }
        /// <summary>
        /// 显示比例（由所属 KPolygon 推送）
        /// </summary>
        public double PreViewPercentage { get; set; } = 1;

        public double PreViewX => X * PreViewPercentage;
        public double PreViewY => Y * PreViewPercentage;
        public Point PreViewValue => new Point(PreViewX, PreViewY);
        /// <summary>
        /// 模型坐标
        /// </summary>
        public Point SystemValue => new Point(X, Y);
        public Point ReferencePoint => new Point(X, Y);
        /// <summary>
        /// 窗口坐标
        /// </summary>
        public Point SystemPreViewValue => new Point(Offset.X + PreViewX, Offset.Y - PreViewY);
        /// <summary>
        /// 机器坐标（毫米）
        /// </summary>
        public double MachineX => X;
        public double MachineY => Y;

        /// <summary>
        /// 外部引用的 Id（CenterPoint 给出所属 KPolygon 的 Id）
        /// </summary>
        public long ReferID { get; set; }
        public long ParentID { get; set; }
        /// <summary>
        /// 分组用的哈希（默认为所属 KPolygon 的 Id）
        /// </summary>
        public long Hash => Parent?.Id ?? 0;
        /// <summary>
        /// 约束移动的轴（[0] X，[1] Y）；null 表示不受约束
        /// </summary>
        public object[] PointMoving { get; set; }

        public void Zoom(double val) { X = X * val; Y = Y * val; }
        public void ZoomAndMove(double val, double x, double y) { Zoom(val); Move(x, y); }

        /// <summary>
        /// Turns the point about cent by angle degrees, as Tool.Rotate does.
        /// </summary>
        public void Rotate(double angle, KPoint cent)
        {
            var p = Turn(point, cent.point, angle);
            point = p;
        }
        public KPoint PreViewRotate(double angle, KPoint cent) { return new KPoint(Turn(PreViewValue, cent.point, angle)); }
        public KPoint PreViewRotate(double angle, Point cent) { return new KPoint(Turn(PreViewValue, cent, angle)); }
        public KPoint PreViewMove(double x, double y) { return new KPoint(X + x, Y + y); }
        /// <summary>
        /// Turns a window offset into a model offset: divides by the display scale and flips Y.
        /// </summary>
        public Vector ReverseMove(double x, double y) { return new Vector(x / PreViewPercentage, -y / PreViewPercentage); }
        public void CopyFrom(KPoint p) { X = p.X; Y = p.Y; }
        /// <summary>
        /// 最近一次 Move 的偏移
        /// </summary>
        public Vector LastMove { get; set; }

        public PointD ToPointD() { return new PointD(X, Y); }
        public Point GetPoint() { return new Point(X, Y); }

        static Point Turn(Point p, Point c, double angle)
        {
            var r = angle * Math.PI / 180;
            return new Point(Math.Cos(r) * (p.X - c.X) - Math.Sin(r) * (p.Y - c.Y) + c.X,
                             Math.Sin(r) * (p.X - c.X) + Math.Cos(r) * (p.Y - c.Y) + c.Y);
        }

        #region 偏移动作使用
        public KPoint LeftPoint => Parent == null ? null : Last;
        public KPoint RightPoint => Parent == null ? null : Next;
        public double Angle_Point { get; set; }
        public double Angle_0 { get; set; }
        public double Angle_1 { get; set; }
        public double Angle_2 { get; set; }
        public double Angle_3 { get; set; }
        public enumKPointType Type { get; set; }
        /// <summary>
        /// 关联的轮廓及方向标记（1 由旧点指向新轮廓，0 由新点指回原轮廓）
        /// </summary>
        public List<Tuple<PList<KPoint>, int>> AssociatedPoints { get; } = new List<Tuple<PList<KPoint>, int>>();
        public void AddAssociatedPoints(PList<KPoint> pts, int flag) { AssociatedPoints.Add(Tuple.Create(pts, flag)); }
        #endregion
    }

    public enum enumKPointType
    {
        Normal,
        CommandPoint,
    }
}
