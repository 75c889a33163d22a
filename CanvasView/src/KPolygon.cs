/*
 * Draws an editable outline as a WPF Shape whose geometry is rebuilt from a list of KPoint objects
 * whenever the points, the closed flag, the offset or the display scale change. Every point-list
 * constructor funnels into one that drops a repeated end point and marks the outline closed.
 * Offset and ShowPercentage are pushed into each point before the geometry is rebuilt, and
 * UpdateStyle itself reassigns Offset from the hosting CanvasEx, so on-screen placement depends on
 * that view being the Parent. Edit methods either change the points in place or return new
 * polygons. The ToString family writes the points as controller command text, using values from
 * MainConfig and the host view's origin.
 */
using Business.Common.Communicate;
using CanvasView.Design;
using Clipper2Lib;
using Common.UIFrame.Control;
using Common.UIFrame.Control.List;
using CSUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using FillRule = System.Windows.Media.FillRule;

namespace CanvasView
{
    /// <summary>
    /// Path with closed shape
    /// </summary>
    public partial class KPolygon : Shape
    {
        #region static Brush
        static Brush fillBrush;

        /// <summary>
        /// 填充颜色 Fill default color
        /// </summary>
        [Category("外观")] // PropertyGrid 分组目录名称
        [DisplayName("填充颜色")] // PropertyGrid 显示名称
        public static Brush FillColor { get; set; }

        static Brush lineBrush;
        /// <summary>
        /// 轮廓颜色 LinLine default color
        /// </summary>
        [Category("外观")] // PropertyGrid 分组目录名称
        [DisplayName("轮廓颜色")] // PropertyGrid 显示名称
        public static Brush LineColor { get; set; }
        #endregion
        /// <summary>
        /// 数据
        /// </summary>
        public int InfoTag; //儿童：0，地图上不可见：-1，红色：1，绿色：2

        /// <summary>
        /// Display scale shared with every point through ShowPercentage; it starts at 1, so setting
        /// 1 on a fresh instance pushes nothing.
        /// </summary>
        double showper = 1;
        /// <summary>
        /// Screen offset shared with every point through Offset; it starts at (0,0).
        /// </summary>
        Point ofst = new Point();
        Guid guid = Guid.NewGuid();
        /// <summary>
        /// Backing flag for IsOverlap; only a change of value notifies the view.
        /// </summary>
        bool isoverlap;
        /// <summary>
        /// Backing set for OverlapList, holding long keys of overlapping outlines; it stays null
        /// until assigned.
        /// </summary>
        HashSet<long> overlaplist;
        bool showPoints;
        public bool IsShadow;
        /// <summary>
        /// Backing value for DataId; a change raises the view's VisionUpdate flag.
        /// </summary>
        int dataId; // 数据对应的唯一id
        int dataType; // 类型
        bool isYz;
        bool isPa;
        /// <summary>
        /// Backing list for SonPoList; nothing in this class fills it, so it is null until
        /// assigned.
        /// </summary>
        PList<KPolygon> sonpolist; // 子pl列表

        /// <summary>
        /// Stored bounds used by Move, MoveLocationToPoint, ZoomToRect and the mirror methods; it
        /// is never recomputed from the points, so it can differ from X, Y, Width and Height.
        /// </summary>
        Rect rect; // 系统图形的大小
        /// <summary>
        /// 数据唯一标记
        /// </summary>
        public long ID;


        #region 偏移量 
        /// <summary>
        /// 系统图形的偏移量
        /// </summary>
        public Point Offset
        {
            // Reads the cached value; the points carry their own copies.
            get { return ofst; }
            set
            {
                // The equality check stops recursion. UpdateStyle assigns Offset again, and on
                // that nested call the value already matches, so the setter returns at once.
                if (ofst != value)
                {
                    // Each point receives the new offset before the cached field changes, so the
                    // rebuild below draws from updated points.
                    foreach (var val in Points)
                    {
                        val.Offset = value;
                    }
                    ofst = value;
                    UpdateStyle();
                }
            }
        }
        /// <summary>
        /// 显示比例
        /// </summary>
        public double ShowPercentage
        {
            get { return showper; }
            set
            {
                // Same pattern as Offset: push the scale into every point, cache it, then rebuild
                // the geometry; an equal value does nothing.
                if (showper != value)
                {
                    foreach (var val in Points)
                    {
                        val.PreViewPercentage = value;
                    }
                    showper = value;
                    UpdateStyle();
                }
            }
        }

        /// <summary>
        /// 获取此PL的唯一标识
        /// </summary>
        public Guid GUID { get; private set; }
        #endregion

        /// <summary>
        /// 是否重叠
        /// </summary>
        public bool IsOverlap
        {
            get { return isoverlap; }
            set
            {
                // Notifies the view only when the value actually flips, and only while the polygon
                // sits on a CanvasEx.
                if (isoverlap != value)
                {
                    isoverlap = value;
                    if (View != null)
                    {
                        View.IsNewOverlap.Value = true;
                    }
                }
            }
        }
        /// <summary>
        /// 重叠的子Pl
        /// </summary>
        public HashSet<long> OverlapList { get { return overlaplist; } set => overlaplist = value; }

        /// <summary>
        /// 是否是闭合Plt
        /// </summary>
        public bool IsPltClose
        {
            // Aliases IsClosed, so setting it also rebuilds the geometry and notifies the frame.
            get { return IsClosed; }
            set { IsClosed = value; }
        }

        #region DataId DataType 
        /// <summary>
        /// Data 标记
        /// </summary>
        public int DataId
        {
            get { return dataId; }
            set
            {
                // A changed id raises VisionUpdate on the host view; when there is no CanvasEx
                // parent the value is stored silently.
                if (dataId != value)
                {
                    dataId = value;
                    if (View != null)
                        View.VisionUpdate.Value = true;
                }
            }
        }

        /// <summary>
        /// data type
        /// </summary>
        public int DataType
        {
            get { return dataType; }
            set
            {
                if (dataType != value)
                {
                    dataType = value;
                    if (View != null)
                        View.VisionUpdate.Value = true;
                }
            }
        }


        public bool IsYz
        {
            // Same notify-on-change pattern as DataId.
            get { return isYz; }
            set
            {
                if (isYz != value)
                {
                    isYz = value;
                    if (View != null)
                        View.VisionUpdate.Value = true;
                }
            }
        }
        #endregion        

        public bool IsPa
        {
            // Same notify-on-change pattern as DataId.
            get { return isPa; }
            set
            {
                if (isPa != value)
                {
                    isPa = value;
                    if (View != null)
                        View.VisionUpdate.Value = true;
                }
            }
        }

        /// <summary>
        /// 子pl列表
        /// </summary>
        public PList<KPolygon> SonPoList { get { return sonpolist; } set { sonpolist = value; } }

        #region 选择调位使用
        /// <summary>
        /// 所属设计区域
        /// </summary>
        public CanvasEx View
        {
            // Null whenever Parent is not a CanvasEx. The setters above then skip their
            // notifications, and UpdateStyle leaves Offset unchanged.
            get { return Parent as CanvasEx; }
        }

        #endregion

        public void Intit()
        {

        }

        /// <summary>
        /// Assigning Points fires the PointsProperty callback, so the geometry is built once here
        /// even with no points. Each instance gets a fresh GUID and a fresh ID from GenId.
        /// </summary>
        public KPolygon()
        {
            // Only this first list is subscribed to CollectionChanged. Adding or removing its
            // points rebuilds the geometry.
            Points = new PList<KPoint>();
            Points.CollectionChanged += (s, e) =>
            {
                UpdateStyle();
            };
            GUID = Guid.NewGuid();
            ID = GenId.Instance().GetID();
        }

        /// <summary>
        /// The List, Point and PList constructors all end in the KPoint[] constructor, so closure
        /// detection and LStruct filling run the same way for every entry point.
        /// </summary>
        public KPolygon(List<KPoint> points) : this(new PList<KPoint>(points))
        {

        }

        public KPolygon(List<Point> points) : this(points.Select(v => new KPoint(v)).ToList())
        {

        }

        public KPolygon(Point[] points) : this(points.Select(v => new KPoint(v)).ToList())
        {

        }

        public KPolygon(PList<KPoint> points) : this(points.ToArray())
        {

        }

        /// <summary>
        /// A source with fewer than two points leaves the list empty and IsClosed false.
        /// </summary>
        public KPolygon(KPoint[] points) : this()
        {
            if (points.Length < 2) return;
            // The Deleted, Added and Changed handlers are detached during the bulk load and
            // attached again at the end, so only later edits reach them.
            Points.Deleted -= Points_Deleted;
            Points.Added -= Points_Added;
            Points.Changed -= Points_Changed;
            Points.AddRange(points.Select(v =>
            {
                // A point without an LStruct gets one built from its coordinates truncated toward
                // zero, e.g. (12.7, -3.9) becomes (12, -3), and its zombieTag is cleared.
                if (v.LStruct == null)
                {
                    v.LStruct = new KRealPoint((int)v.X, (int)v.Y, false, false, false);
                    v.zombieTag = false;
                }
                v.Parent = this;
                return v;
            }));
            // When the first and last points match under MathUtil.Equal, the outline is treated as
            // closed and the duplicate end is removed. For example A,B,C,A becomes A,B,C with
            // IsClosed true, while A,B,C stays open.
            var first = Points.First();
            var last = Points.Last();
            if (MathUtil.Equal(first.X, last.X) && MathUtil.Equal(first.Y, last.Y))
            {
                IsClosed = true;
                Points.Remove(last);
            }
            else
            {
                IsClosed = false;
            }
            Points.Deleted += Points_Deleted;
            Points.Added += Points_Added;
            Points.Changed += Points_Changed;
        }

        private void Points_Deleted(KPoint val)
        {
            if (val.Parent == this) val.Parent = null;
        }

        private void Points_Added(KPoint val)
        {
            val.Parent = this;
        }

        private void Points_Changed(KPoint oldvalue, KPoint newvalue)
        {
            Points_Deleted(oldvalue); Points_Added(newvalue);
        }

        /// <summary>
        /// 拷贝此实例
        /// </summary>
        /// <returns></returns>
        public KPolygon Copy()
        {
            // The copy gets its own GUID and ID. Points are copied one by one through KPoint.Copy.
            // IsPa, InfoTag, Rect, SonPoList and the overlap state are not carried over.
            var pl = new KPolygon();
            if (Points != null)
            {
                pl.Points = new PList<KPoint>(Points.Select(v => v.Copy()));
            }

            // Scale and offset are assigned after Points, so when they differ from the defaults
            // their setters push them into the copied points.
            pl.DataId = this.DataId;
            pl.DataType = this.DataType;
            pl.IsYz = this.IsYz;
            pl.ShowPercentage = this.ShowPercentage;
            // IsClosed is assigned after the points, so the rebuild it triggers draws the copied
            // outline as a closed or open figure.
            pl.IsClosed = this.IsClosed;
            pl.Offset = this.Offset;
            pl.Opacity = this.Opacity;
            pl.FillRule = this.FillRule;
            pl.Fill = this.Fill;
            pl.Stroke = this.Stroke;
            pl.StrokeThickness = this.StrokeThickness;
            return pl;
        }
        #region 基本属性 - Points属性
        #region 单个 PList 操作
        /// <summary>
        /// x轴位置
        /// </summary>
        public double X
        {
            // The left edge of the point bounding box. Enumerable.Min throws on an empty list, and
            // Y, Right, Bottom, Width and Height behave the same way.
            get { return Points.Min(v => v.X); }
        }
        /// <summary>
        /// y轴位置
        /// </summary>
        public double Y
        {
            get { return Points.Min(v => v.Y); }
        }
        public double Right
        {
            get { return Points.Max(v => v.X); }
        }

        /// <summary>
        /// Gets the Bottom of the Polygon.
        /// </summary>
        public double Bottom
        {
            get { return Points.Max(v => v.Y); }
        }
        /// <summary>
        /// 获取PL中心点(百分比位置)
        /// </summary>
        public KPoint CentPer
        {
            // Centre of the preview-coordinate bounding box, not the area centroid. For example
            // preview X values 0, 10 and 4 give 5.
            get
            {
                if (Points == null || Points.Count == 0) return new KPoint();

                return new KPoint((Points.Max(v => v.PreViewX) + Points.Min(v => v.PreViewX)) / 2, (Points.Max(v => v.PreViewY) + Points.Min(v => v.PreViewY)) / 2);
            }
        }

        /// <summary>
        /// 获取PL中心点
        /// </summary>
        public KPoint Cent
        {
            get
            {
                // An empty or null list yields a default KPoint instead of throwing. Otherwise
                // this is the bounding-box midpoint in model coordinates.
                if (Points == null || Points.Count == 0) return new KPoint();
                return new KPoint((Points.Max(v => v.X) + Points.Min(v => v.X)) / 2, (Points.Max(v => v.Y) + Points.Min(v => v.Y)) / 2);
            }
        }

        /// <summary>
        /// 以左上角为起点，百分比显示
        /// </summary>
        public Rect Rect
        {
            get
            {
                // Returns the stored rectangle as is; changing points does not refresh it.
                return rect;
            }
            set
            {
                rect = value;
            }
        }

        public double Width
        {
            get
            {
                // Bounding-box extent; a single point or a vertical line gives 0 here.
                return Points.Max(v => v.X) - Points.Min(v => v.X);
            }
        }
        public double Height
        {
            get
            {
                return Points.Max(v => v.Y) - Points.Min(v => v.Y);
            }
        }
        public PList<KPoint> Points
        {
            // Backed by PointsProperty, whose callback rebuilds the geometry when a non-null list
            // is assigned.
            get { return (PList<KPoint>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
        #endregion
        /// <summary>
        /// 获取PloyLine格式的点(Point类型)
        /// </summary>
        /// <returns></returns>
        public List<Point> GetSystemPoints()
        {
            // Projects each point's SystemValue into a new list, so the caller may change that
            // list without touching the polygon.
            return Points.Select(v => v.SystemValue).ToList();
        }

        /// <summary>
        /// Rebuilds the geometry whenever a non-null point list is assigned; assigning null leaves
        /// the last geometry in place.
        /// </summary>
        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(nameof(Points), typeof(PList<KPoint>), typeof(KPolygon),
                                                                                         new PropertyMetadata(null, (d, e) =>
                                                                                         {
                                                                                             var val = d as KPolygon;
                                                                                             if (e.NewValue != null)
                                                                                             {
                                                                                                 val.Adopt(e.OldValue as PList<KPoint>, (PList<KPoint>)e.NewValue);
                                                                                                 val.UpdateStyle();
                                                                                             }
                                                                                         }));
        #endregion


        #region 基本属性 - FillRule
        /// <summary>
        /// EvenOdd by default. AffectsRender makes WPF redraw after a change, and IsFillRuleValid
        /// rejects any other enum value at assignment.
        /// </summary>
        public static readonly DependencyProperty FillRuleProperty = DependencyProperty.Register(nameof(FillRule), typeof(FillRule), typeof(KPolygon), new FrameworkPropertyMetadata(FillRule.EvenOdd, FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(IsFillRuleValid));

        public static bool IsFillRuleValid(object valueObject)
        {
            FillRule value = (FillRule)valueObject;
            return value == FillRule.EvenOdd || value == FillRule.Nonzero;
        }

        /// <summary>
        /// 坐标点
        /// </summary>
        private PList<KPoint> pts;
        /// <summary>
        /// Get or set the FillRule for the stroke. EvenOdd is default value.
        /// </summary>
        public FillRule FillRule
        {
            get { return (FillRule)GetValue(FillRuleProperty); }
            set { SetValue(FillRuleProperty, value); }
        }
        #endregion

        /// <summary>
        /// 绘图图形
        /// </summary>
        public Geometry _polygonGeometry;

         /// <summary>
         /// WPF renders whatever UpdateStyle last stored here.
         /// </summary>
         protected override Geometry DefiningGeometry => _polygonGeometry;

        private bool isClosed;

        /// <summary>
        /// The setter has no equality check, so every assignment rebuilds the geometry and raises
        /// the frame's IsclosedUpdate flag.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return isClosed;
            }
            set
            {
                isClosed = value;
                UpdateStyle();
                if (View != null)
                {
                    var frame = View.Frame;
                    if (frame != null)
                    {
                        frame.IsclosedUpdate.Value = true;
                    }
                }

            }
        }

        /// <summary>
        /// 根据Point刷新path
        /// </summary>
        public void UpdateStyle()
        {
            // In fixed-view mode the offset comes from mapping the data point (0,
            // SendControl.CanH) to window coordinates. Otherwise it is (0, BHeight) of the host
            // view. A change here re-enters UpdateStyle once through the Offset setter; the
            // offset is taken first, so the geometry below is drawn with it.
            if (View != null && View.Settings != null && View.Settings.IsFixed)
            {
                Offset = View.Data2Win(0, SendControl.CanH);
            }
            else
            {
                if (View != null)
                    Offset = new Point(0, View.BHeight);
            }
            // Draws one figure from the points' SystemPreViewValue. It is closed or left open
            // according to IsClosed and is always filled. With fewer than two points the geometry
            // stays empty.
            StreamGeometry geometry = new StreamGeometry();
            if (Points!=null)
            {
                var lst = Points.ToArray();

                if (lst.Count() >= 2)
                {
                    using (StreamGeometryContext ctx = geometry.Open())
                    {
                        // BeginFigure takes the first point and PolyLineTo takes the rest, so the
                        // closing edge of a closed outline comes from the isClosed flag, not from
                        // a repeated point.
                        ctx.BeginFigure(Points.First().SystemPreViewValue, IsClosed, true);
                        ctx.PolyLineTo((from pt in Points.Skip(1) select pt.SystemPreViewValue).ToList(), true, true);
                    }
                }
            }
            ShowPoints = true;
            _polygonGeometry = geometry;
            // The shape is drawn from the new geometry at the next layout pass.
            InvalidateMeasure();
            InvalidateVisual();
        }

        /// <summary>
        /// 缓存图形
        /// </summary>
        internal void CacheDefiningGeometry()
        {

        }

        public bool ShowPoints
        {
            get { return showPoints; }
            set
            {
                showPoints = value;
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// 切割成左右两份链
        /// </summary>
        /// <returns></returns>
        public static List<KPolygon>[] SplitLeftRightByLine(List<KPolygon> lst, Point p1, Point p2)
        {
            // Puts each polygon into one of two lists by testing the centre of its bounding box
            // against the line through p1 and p2. The result is always a two-element array of the
            // form [test true, test false].
            var left = new List<KPolygon>();
            var right = new List<KPolygon>();
            var xis = (p2.X - p1.X);
            // For a vertical line the test is center X greater than p1.X. Otherwise it compares
            // the X and Y fractions along the line. For example, with p1 (0,0), p2 (10,10) and
            // centre (8,2), 0.8 > 0.2, so the polygon goes to the first list.
            var mup = new Func<Point, bool>(v => xis == 0 ? v.X > p1.X : (v.X - p1.X) / xis > (v.Y - p1.Y) / (p2.Y - p1.Y));
            foreach (var val in lst)
            {
                var centpt = val.Cent.ReferencePoint;
                if (mup(centpt))
                {
                    left.Add(val);
                }
                else
                {
                    right.Add(val);
                }
            }
            return new List<KPolygon>[] { left, right };
        }

        public static List<KPolygon> CutLink(List<KPolygon> lst)
        {
            // Walks the list as a ring and pairs each polygon with the next one, wrapping from the
            // last back to the first. The list must not be empty, because the index is taken
            // modulo its count.
            var num = lst.Count;
            int realnum = 0;
            int plus;
            bool over = false;
            do
            {
                plus = 1;
                var pl = lst[realnum % num];
                var pl2 = lst[(realnum + 1) % num];

                // For a closed outline whose end lies within 100 of the next outline's start, the
                // last segment and the next outline's first segment are first given to
                // PathCutTool.CutLink as four points.
                if (pl.IsClosed)//100精度 闭合
                {
                    var ptsstart = pl.Points.Last().LStruct;
                    var ptsend = pl2.Points[0].LStruct;
                    var dd = ptsstart.Distance(ptsend);
                    if (dd < 100)//100精度否则添加K
                    {
                        var n = lst[realnum % num].Points.Count;

                        pl = lst[realnum % num];
                        pl2 = lst[(realnum + 1) % num];
                        var ptsstart2 = pl.Points[n - 2].LStruct;
                        var ptsend2 = pl.Points.Last().LStruct;

                        var ptsstart3 = pl2.Points[0].LStruct;
                        var ptsend3 = pl2.Points[1].LStruct;
                        var ll = new List<KRealPoint>() { ptsstart2, ptsend2, ptsstart3, ptsend3 };
                        // When four points come back, the end of this outline and the start of the
                        // next are replaced by ll[0] and ll[2]. The following pair is then
                        // skipped, because plus becomes 2.
                        if ((ll = PathCutTool.CutLink(ll)).Count == 4)//如果10精度能切断就本层退出
                        {
                            plus = 2;
                            lst[realnum % num].Points.Last().LStruct = ll[0];
                            lst[(realnum + 1) % num].Points[0].LStruct = ll[2];
                            // Inside a do-while, continue jumps to the loop condition, so realnum
                            // still advances by plus.
                            continue;
                        }
                    }

                }
                // When the pairwise cut fails, over signals that the method should give up and
                // return null. Without over, the whole list is walked again recursively, and a
                // nested walk that gives up gives up this one too.
                if (!PathCutTool.CutLink(pl, pl2, out over))
                {
                    if (over || KPolygon.CutLink(lst) == null)
                        return null;
                }

                // A single polygon is paired with itself once, and then the loop stops.
                if (num == 1)
                    break;
            }
            while ((realnum = (realnum + plus) % num) > 0);
            return lst;
        }

        public static KPolygon CutLinkStr(List<KPolygon> lst)
        {
            // Runs the same ring walk as CutLink over the list, but returns one new polygon built
            // from all points in list order, or null when the cut gives up.
            var num = lst.Count;
            int realnum = 0;
            int plus;
            bool over = false;
            do
            {
                plus = 1;
                var pl = lst[realnum % num];
                var pl2 = lst[(realnum + 1) % num];

                if (pl.IsClosed)//100精度 闭合
                {
                    var ptsstart = pl.Points.Last().LStruct;
                    var ptsend = pl2.Points[0].LStruct;
                    var dd = ptsstart.Distance(ptsend);
                    if (dd < 100)//100精度否则添加K
                    {
                        var n = lst[realnum % num].Points.Count;

                        pl = lst[realnum % num];
                        pl2 = lst[(realnum + 1) % num];
                        var ptsstart2 = pl.Points[n - 2].LStruct;
                        var ptsend2 = pl.Points.Last().LStruct;

                        var ptsstart3 = pl2.Points[0].LStruct;
                        var ptsend3 = pl2.Points[1].LStruct;
                        var ll = new List<KRealPoint>() { ptsstart2, ptsend2, ptsstart3, ptsend3 };
                        if ((ll = PathCutTool.CutLink(ll)).Count == 4)//如果10精度能切断就本层退出
                        {
                            plus = 2;
                            lst[realnum % num].Points.Last().LStruct = ll[0];
                            lst[(realnum + 1) % num].Points[0].LStruct = ll[2];
                            continue;
                        }
                    }

                }
                if (!PathCutTool.CutLink(pl, pl2, out over))
                {
                    if (over || CutLink(lst) == null)
                        return null;
                }

                if (num == 1)
                    break;
            }
            while ((realnum = (realnum + plus) % num) > 0);
            // The joined polygon passes through the KPoint[] constructor, so it comes out closed
            // only when its very first and very last points coincide.
            return new KPolygon(lst.SelectMany(v => v.Points).ToList());
        }

        /// <summary>
        /// 切割
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="closeline"></param>
        /// <returns></returns>
        public List<KPolygon> Cut(Point start, Point end, bool closeline)
        {
            // Splits the outline where its edges cross the segment from start to end. Each piece
            // after a hit holds the points before that edge, plus the marker point p and the
            // crossing point.
            var llist = new List<KPolygon>();
            Point last = Points[0].ReferencePoint, ff = last, p;
            for (int i = 1; i < Points.Count; i++)
            {
                // The tested edge runs from last to Points[i]. Last starts at the first point and
                // changes only to p after a hit.
                var disTemp = MathUtil.IsIntersect(last, Points[i].ReferencePoint, start, end);
                if (disTemp != null)
                {
                    // p lies one thousandth of the way from the first point toward the crossing.
                    // For example, first point (0,0) and crossing (500,1000) give p = (0.5,1).
                    p = ff + (((Point)disTemp) - ff) / 1000;
                    // When last already equals the crossing, only p is appended, which avoids a
                    // duplicate point.
                    llist.Add(new KPolygon(Points.GetRange(0, i).Concat(new PList<KPoint>((Point.Equals(last, (Point)disTemp) ? new KPoint[] { new KPoint(p) }
                                                                                                    : new KPoint[] { new KPoint(p), new KPoint((Point)disTemp) }))).ToList()));
                    last = p;
                }
            }
            // The final piece runs from a marker near the last crossing to the last point. When
            // closeline is set, the first point is appended as well, which can make that piece
            // closed in the constructor.
            p = ff + (last - ff) / 1000;
            llist.Add(new KPolygon(new PList<KPoint>(new KPoint[] { new KPoint(p) }.Concat(Points.GetRange(Points.Count - 1, 1))
                                                                       .Concat(closeline ? Points.GetRange(0, 1).ToArray() : new KPoint[] { }))));
            return llist;
        }
        public PList<Tuple<int, KPoint>> CutLine(Point start, Point end)
        {
            // Walks the edges the same way as Cut, but returns only the edge index i together with
            // the marker point p for each crossing, so the outline itself is left unchanged.
            var llist = new PList<Tuple<int, KPoint>>();
            Point last = Points[0].ReferencePoint, ff = last, p;

            for (int i = 1; i < Points.Count; i++)
            {
                var disTemp = MathUtil.IsIntersect(last, Points[i].ReferencePoint, start, end);
                if (disTemp != null)
                {
                    p = ff + ((Point)disTemp - ff) / 1000;
                    var pt = new KPoint(p);
                    llist.Add(new Tuple<int, KPoint>(i, pt));
                    last = p;
                }
            }

            return llist;
        }

        /// <summary>
        /// Box test with strict inequalities: points lying exactly on the box edge are not
        /// returned.
        /// </summary>
        public List<KPoint> Select(double x, double y, double width, double height)
        {
            var lst = new List<KPoint>();
            foreach (KPoint val in Points)
            {
                if (val.X > x && val.X < (x + width) && val.Y > y && val.Y < (y + height))
                {
                    lst.Add(val);
                }
            }
            return lst;
        }

        /// <summary>
        /// Returns the last edge, in list order, whose two end points overlap the square of
        /// half-size range around pt on both axes. When no edge matches, both items are null. The
        /// edge from the last point back to the first is not tested.
        /// </summary>
        public Tuple<KPoint, KPoint> GetLineByPoint(KPoint pt, double range)
        {
            double x1 = pt.X - range;
            double x2 = pt.X + range;
            double y1 = pt.Y - range;
            double y2 = pt.Y + range;

            KPoint pt1 = null, pt2 = null;
            for (int i = 0; i < Points.Count - 1; i++)
            {
                if (Points[i].X >= x1 && Points[i + 1].X <= x2 || Points[i + 1].X >= x1 && Points[i].X <= x2)
                {
                    if (Points[i].Y >= y1 && Points[i + 1].Y <= y2 || Points[i + 1].Y >= y1 && Points[i].Y <= y2)
                    {
                        pt1 = Points[i];
                        pt2 = Points[i + 1];
                    }
                }
            }
            return new Tuple<KPoint, KPoint>(pt1, pt2);
        }

        /// <summary>
        /// Returns the first point in list order that lies strictly inside the box, or null.
        /// </summary>
        public KPoint SelectFirst(double x, double y, double width, double height)
        {
            foreach (KPoint val in Points)
            {
                if (val.X > x && val.X < (x + width) && val.Y > y && val.Y < (y + height))
                {
                    return val;
                }
            }
            return null;
        }

        /// <summary>
        /// 移动PL
        /// </summary>
        /// <param name="xoffset"></param>
        /// <param name="yoffset"></param>
        public int Move(double xoffset, double yoffset)
        {
            // Shifts every point and the stored Rect by the same vector, then asks the frame to
            // refresh its simulation. The null check covers only View. Returns the linked group
            // (1-based) the edit actions rescale afterwards; outlines here link none, so 0.
            Points.ForEach(v => v.Move(xoffset, yoffset));
            Rect = new Rect(Rect.TopLeft + new Vector(xoffset, yoffset), Rect.BottomRight + new Vector(xoffset, yoffset));
            View?.Frame.UpdateSimulation.Execute();
            return 0;
        }

        /// <summary>
        /// 根据值缩放
        /// </summary>
        /// <param name="val"></param>
        public void Zoom(double val, bool updateStyle = true)
        {
            // Pass updateStyle false to scale several polygons and rebuild each one later.
            Points.ForEach(v => v.Zoom(val));
            if (updateStyle)
            {
                UpdateStyle();
            }

        }

        /// <summary>
        /// 缩放加上移动
        /// </summary>
        /// <param name="val"></param>
        /// <param name="xoffset"></param>
        /// <param name="yoffset"></param>
        public void ZoomAndMove(double val, double xoffset, double yoffset)
        {
            // Each point zooms and moves in one call, and then the figure is redrawn once.
            Points.ForEach(v => v.ZoomAndMove(val, xoffset, yoffset));
            UpdateStyle();
        }

        /// <summary>
        /// 旋转Pl
        /// </summary>
        /// <param name="angle"></param>
        public void Rotate(double angle, KPoint cent)
        {
            // Rotates the points in place; the geometry is not rebuilt by this method.
            var pt = cent;
            Points.ForEach(v => v.Rotate(angle, pt));
        }

        public void Rotate(double angle, Point cent)
        {
            Points.ForEach(v => v.Rotate(angle, new KPoint(cent)));
        }

        public KPoint[] PreViewRotate(double angle)
        {
            // Rotates around the preview centre of the bounding box and returns new points,
            // leaving this polygon unchanged.
            var cent = Cent.PreViewValue;
            return Points.Select(v => v.PreViewRotate(angle, cent)).ToArray();
        }
        public KPoint[] PreViewRotate(double angle, KPoint cent)
        {
            return Points.Select(v => v.PreViewRotate(angle, cent)).ToArray();
        }

        public KPoint[] PreViewRotate(double angle, Point cent)
        {
            return Points.Select(v => v.PreViewRotate(angle, new KPoint(cent))).ToArray();
        }

        /// <summary>
        /// 预览移动
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public KPoint[] PreViewMove(double x, double y)
        {
            // Returns moved copies from each point's PreViewMove. The polygon's own points stay
            // where they are.
            return Points.Select(v => v.PreViewMove(x, y)).ToArray();
        }

        /// <summary>
        /// 只预览选定的点
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public KPolygon PreViewMovePoints(PList<KPoint> lst, double x, double y)
        {
            // Points found in lst are replaced by moved previews, and the others are passed on as
            // the same instances. Building the new polygon may therefore give those shared points
            // an LStruct, and it drops a repeated end point.
            PList<KPoint> ll = new PList<KPoint>();
            foreach (var val in Points)
            {
                if (lst.Contains(val))
                    ll.Add(val.PreViewMove(x, y));
                else
                    ll.Add(val);
            }
            return new KPolygon(ll);
        }

        /// <summary>
        /// 获取集合的中心点
        /// </summary>
        /// <param name="pls"></param>
        /// <returns></returns>
        public static KPoint GetCent(List<KPolygon> pls)
        {
            // Midpoint of the combined bounding box of all polygons; an empty collection throws in
            // Max and Min.
            List<KPoint> lst = pls.SelectMany(v => v.Points).ToList();
            return new KPoint((lst.Max(v => v.X) + lst.Min(v => v.X)) / 2,
                (lst.Max(v => v.Y) + lst.Min(v => v.Y)) / 2);
        }

        /// <summary>
        /// 放大到指定的范围
        /// </summary>
        /// <param name="rec"></param>
        public KPolygon ZoomToRect(Rect rec)
        {
            // Scales the points in place around the old bounding-box centre and then stores rec as
            // Rect. A zero width or height is replaced by 1, so the divisions below stay finite.
            IsShadow = true;
            var old_cent = Cent.ReferencePoint;
            double old_w = (Width == 0.0) ? 1.0 : Width;
            double old_h = (Height == 0.0) ? 1.0 : Height;

            double new_w = (rec.Width == 0.0) ? 1.0 : rec.Right - rec.Left;
            double new_h = (rec.Height == 0) ? 1.0 : rec.Bottom - rec.Top;

            // Horizontal factor. For example, width 10 to 30 around centre x 5 sends x 0 to -10
            // and x 10 to 20.
            double scalex = (new_w / old_w);

            if (Points.Count != 0)
            {
                var scaley = new_h / old_h;
                foreach (KPoint val in Points)
                {
                    val.X = scalex * (val.X - old_cent.X) + old_cent.X;
                    val.Y = scaley * (val.Y - old_cent.Y) + old_cent.Y;
                }
            }
            Rect = rec;
            return this;
        }


        #region Logo
        #region Cent指向指定坐标
        /// <summary>
        /// 移动到相应位置
        /// </summary>
        /// <param name="pt"></param>
        public void MoveLocationToPoint(Point pt)
        {
            // Moves by the gap between pt and the stored Rect corner, not the point bounds. For
            // example, Rect.TopLeft (10,20) and pt (15,5) give Move(5,-15).
            Vector pp = pt - Rect.TopLeft;
            Move(pp.X, pp.Y);
        }
        #endregion
        #endregion
        #region ToString             
        //插刀语句:
        //1. "JD F S W P X1 Y1 X2 Y2 .... C "
        //其中JD...C作为整体循环
        //[分区号][费率][工作台号]
        //[分区号]：在图层顺序取一个分区，按该图层底片对应的分区广告价格分区占用字串最高位（最左端）增加1
        //费率：为常规费率

        public override string ToString()
        {
            // Header: the tag, the two class codes from MainConfig, the host view's knife id and
            // the tag P. This needs a CanvasEx parent, because View is read here.
            string cut = "JD";
            cut += " " + Data.Main.MainConfig.Instance().AdvertisementPriceClassCode;
            cut += " " + Data.Main.MainConfig.Instance().ChargeRateClassCode;
            cut += " " + View.knifeid;
            cut += " " + "P";
            StringBuilder ss = new StringBuilder();
            // Preview coordinates are divided by 0.0254 and cast to int, which truncates toward
            // zero. For example, 1.0 becomes 39.
            ss.Append(string.Join(" ", Points.Select(v => ((int)(v.PreViewX / 0.025400)) + " " + ((int)(v.PreViewY / 0.025400)))));
            ss.Append(" ");
            ss.Append("C ");
            // For the control systems and versions listed in this condition, the terminator letter
            // is T; every other configuration gets E.
            if ((Data.Main.MainConfig.Instance().ControlSystem == "富士通PV" && Data.Main.MainConfig.Instance().ControlSystemVersion.Contains("V3") ||
             (Data.Main.MainConfig.Instance().ControlSystem == "洛可斯" && (Data.Main.MainConfig.Instance().ControlSystemVersion == "V3.0" ||
                                                                        Data.Main.MainConfig.Instance().ControlSystemVersion == "V3.1" ||
                                                                        Data.Main.MainConfig.Instance().ControlSystemVersion == "Penta3.0Gen" ||
                                                                        Data.Main.MainConfig.Instance().ControlSystemVersion == "PostScript3.0Gen"))))
            {
                ss.Append("T");
            }
            else
            {
                ss.Append("E");
            }
            ss.Append("F ");


            //插刀语句
            if ((Data.Main.MainConfig.Instance().ControlSystem == "富士通PV" && Data.Main.MainConfig.Instance().ControlSystemVersion.Contains("V3") ||
                                                                                (Data.Main.MainConfig.Instance().ControlSystem == "洛可斯" && (Data.Main.MainConfig.Instance().ControlSystemVersion == "V3.0" ||
                                                                                                                                            Data.Main.MainConfig.Instance().ControlSystemVersion == "V3.1" ||
                                                                                                                                            Data.Main.MainConfig.Instance().ControlSystemVersion == "Penta3.0Gen" ||
                                                                                                                                            Data.Main.MainConfig.Instance().ControlSystemVersion == "PostScript3.0Gen"))))
            {
                ss.Append("J ");
                return cut + " " + ss;
            }
            else
            {
                return cut + "\r\n" + ss.ToString();
            }
        }
        public StringBuilder ToStringByCOMV2()
        {
            // Writes one value per line: tag, two class codes, a fixed knife 1, P, the point count
            // and a blank line, then X and Y on separate lines, and LD to close.
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("JD");
            ss.AppendLine(Data.Main.MainConfig.Instance().AdvertisementPriceClassCode);
            ss.AppendLine(Data.Main.MainConfig.Instance().ChargeRateClassCode);
            ss.AppendLine("1");
            ss.AppendLine("P");
            ss.AppendLine(Points.Count + "");//此构体点个数
            ss.AppendLine();
            foreach (var v in Points)
            {
                // X is divided by 0.00254 and Y by 0.156, then rounded by the "0" format. For
                // example, preview X 1 becomes 394.
                ss.AppendLine((v.PreViewX / 0.00254).ToString("0"));
                ss.AppendLine((v.PreViewY / 0.156).ToString("0"));
            }
            ss.AppendLine("LD");//结束标志
            return ss;
        }

        public StringBuilder ToStringByAoke()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("CUT");
            ss.AppendLine("DPDP");
            // A charge code of "1", after trimming spaces, selects DP0201; any other code selects
            // DP0202.
            ss.AppendLine(Data.Main.MainConfig.Instance().ChargeRateClassCode.Trim() == "1" ? "DP0201" : "DP0202");
            // The "000" format pads to at least three digits: 7 becomes 007, and 1234 stays 1234.
            ss.AppendLine(Points.Count.ToString("000"));//此构体点个数
            foreach (var v in Points)
            {
                ss.AppendLine((v.PreViewX / 0.00254).ToString("0"));
                ss.AppendLine((v.PreViewY / 0.00254).ToString("0"));
            }
            ss.AppendLine("PGCT");//结束标志
            return ss;
        }

        public StringBuilder ToStringBySumma()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("CUT ");
            ss.AppendLine(Points.Count.ToString("0"));//此构体点个数
            ss.AppendLine("2 1 1 0");
            foreach (var v in Points)
            {
                // Coordinates are taken relative to the view origin scaled by 1000 and then
                // divided by 0.00254, so a CanvasEx parent is required.
                ss.AppendLine(((v.MachineX - (View.X * 1000)) / 0.00254).ToString("0"));
                ss.AppendLine(((v.MachineY - (View.Y * 1000)) / 0.00254).ToString("0"));
            }
            ss.AppendLine("*");//结束标志
            ss.AppendLine();
            return ss;
        }



        public StringBuilder ToStringBySummaV2()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("CUT");
            ss.AppendLine("PL_BEGIN");
            ss.AppendLine(Points.Count.ToString());//此构体点个数
            foreach (var v in Points)
            {

                // With View.X 0, a MachineX of 1.27 becomes 100.
                double nx = (v.MachineX - (View.X * 1000)) / 0.0127;

                double ny = (v.MachineY - (View.Y * 1000)) / 0.0127;
                ss.AppendLine(nx.ToString("0") + " " + ny.ToString("0") + " " + 1 + " " + 0);
            }
            ss.AppendLine("PL_END");

            // Removes the two-character line break that AppendLine added after PL_END, so the text
            // ends exactly at PL_END.
            ss.Remove(ss.Length - 2, 2);
            return ss;
        }

        public StringBuilder ToStringByGunner()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("CUT");
            ss.AppendLine(Points.Count.ToString());//此构体点个数
            ss.AppendLine();
            foreach (var v in Points)
            {
                // Each point takes three lines: X and Y relative to the view origin, then 0 for a
                // closed outline or 20 for an open one.
                ss.AppendLine(((v.MachineX - (View.X * 1000)) / 0.0127).ToString("0"));
                ss.AppendLine(((v.MachineY - (View.Y * 1000)) / 0.0127).ToString("0"));
                if (IsClosed)
                {
                    ss.AppendLine((0).ToString());
                }
                else
                {
                    ss.AppendLine((20).ToString());
                }
            }
            ss.AppendLine("END");//结束标志
            return ss;
        }

        public StringBuilder ToStringBySaga()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine(@"#CUT ");
            // The header carries DataId and the point count. Coordinates below use plain ToString,
            // so fractions and culture-specific separators can appear.
            ss.AppendLine(@"#234,56" + "," + DataId + "," + Points.Count + "," + 0);//此构体点个数
            foreach (var v in Points)
            {
                ss.AppendLine(((v.MachineX - (View.X * 1000)) / 0.0127).ToString() + "," + ((v.MachineY - (View.Y * 1000)) / 0.0127).ToString());
            }
            ss.AppendLine(@"#*");//结束标志
            return ss;
        }

        public StringBuilder ToStringBySaga2()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine(@"#CUT ");
            ss.AppendLine(@"#234,56" + "," + DataId + "," + Points.Count + "," + 0);//此构体点个数
            foreach (var v in Points)
            {

                // Writes raw model X and Y without scaling or view origin.
                ss.AppendLine(v.X + "," + v.Y);
            }
            ss.AppendLine(@"#*");//结束标志
            return ss;
        }

        public StringBuilder ToStringByGraphtec()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("16118,0,#CUT ");
            int num = Points.Count;//此构体点个数
            foreach (var v in Points)
            {
                // Numbering starts one past the count. For example, 3 points are numbered 4, 5 and
                // 6.
                num += 1;
                // X and Y use separate divisors and no view origin.
                ss.AppendLine((v.MachineX / 0.0025).ToString("0") + "," + (v.MachineY / 0.00417).ToString("0") + "," + num.ToString());
            }
            ss.AppendLine("900000,89000");//结束标志
            return ss;
        }
        public StringBuilder ToStringByTENETH()
        {
            StringBuilder ss = new StringBuilder();
            // kk is the divisor for every coordinate; with 1 the values are just scaled by 1000.
            // The do-while(false) body runs exactly once.
            double kk = 1;
            int num = 0;
            do
            {
                if (num == 0)
                    ss.AppendFormat("IV;DF;EP {0},{1};SP 3;\r\n", ((this.X + 0.001) * 1000 / kk).ToString("0"), ((this.Y + 0.001) * 1000 / kk).ToString("0"));

                ss.AppendFormat("D0,{0},D1;DS {1},D1;\r\n", num, num);
                // Writes the current num and increments it afterwards, so the closing DS line
                // below refers to 0 on this single pass.
                ss.AppendFormat("DM0,{0},D1,2,T1BF,T1B00,D1,{0},C1LN;DS {0},D1;\r\n", num++);
                foreach (var v in this.Points)
                {
                    ss.AppendFormat("XY{0},{1};\r\n", ((v.X) * 1000 / kk).ToString("0"), ((v.Y + 0.001) * 1000 / kk).ToString("0"));
                }
                // A closed outline repeats its first point, because the stored list has no
                // duplicate end.
                if (this.IsClosed)
                {
                    ss.AppendFormat("XY{0},{1};\r\n", (this.Points.First().X * 1000 / kk).ToString("0"), ((this.Points.First().Y + 0.001) * 1000 / kk).ToString("0"));
                }
                ss.AppendLine("RP0;");
                ss.AppendFormat("DM0;DS {0}-{1},D1;\r\n", num - 1, num - 1);
            }
            while (false);
            return ss;
        }
        public StringBuilder ToDMPL()
        {
            StringBuilder ss = new StringBuilder();
            ss.AppendLine("DMPL");
            // The count is written twice around the shape-type line, followed by the delete tag 0
            // and the relative coordinates divided by 0.0127.
            ss.AppendLine(Points.Count.ToString("0"));//此构体点个数
            ss.AppendLine("C");//图形类型:直线(C)或圆弧(A)
            ss.AppendLine(Points.Count.ToString("0"));//此构体点个数
            ss.AppendLine("0");//删除标签
            foreach (var v in Points)
            {
                ss.AppendLine(((v.MachineX - (View.X * 1000)) / 0.0127).ToString("0"));
                ss.AppendLine(((v.MachineY - (View.Y * 1000)) / 0.0127).ToString("0"));
            }
            ss.AppendLine("*");//结束标志
            return ss;
        }

        #endregion
        #region 输出绘图string
        /// <summary>
        /// Builds a new polygon with Y negated (top-bottom flip), so (3,4) becomes (3,-4). Rect keeps
        /// its size and its left edge and is flipped the same way. Other properties of this instance
        /// are not copied.
        /// </summary>
        public KPolygon VerticalMirror()//垂直镜像
        {
            var rec = Rect;
            rec = new Rect(new Point(rec.Left, -rec.Bottom), new Size(rec.Width, rec.Height));
            var list = new List<KPoint>();
            foreach (var val in Points)
                list.Add(new KPoint(val.X, -val.Y));
            return new KPolygon(list) { Rect = rec };

        }

        //水平镜像
        public KPolygon Horizontal()
        {
            // Builds a new polygon with only X negated (left-right flip), so (3,4) becomes (-3,4).
            // Rect keeps its top edge and size and is flipped the same way.
            var rec = Rect;
            rec = new Rect(new Point(-rec.Right, rec.Top), new Size(rec.Width, rec.Height));
            var list = new List<KPoint>();
            foreach (var val in Points)
                list.Add(new KPoint(-val.X, val.Y));
            return new KPolygon(list) { Rect = rec };

        }

        public string ToPlotString()
        {
            var lst = new List<PointD>();
            foreach (KPoint val in Points)
            {
                // Converts relative machine coordinates by dividing by 0.0127 and multiplying by
                // 0.00565. The path is then passed through PolygonClipper's TranslateCut and Union
                // before SvgHelper turns the result into a group string.
                lst.Add(new PointD(((val.MachineX - (View.X * 1000)) / 0.0127) * 0.00565, (((val.MachineY - (View.Y * 1000)) / 0.0127)) * 0.00565));
            }

            return SvgHelper.CreateGroupChildString(PolygonClipper.Instance().Union(PolygonClipper.Instance()
                .TranslateCut(lst)));
        }
        #endregion
        #region 判定重叠
        public bool IsInMyRect(KPoint pt)
        {
            // This overload widens only the upper side of the bounding box, by 20 / 0.15748 (about
            // 127); the other sides use strict bounding-box limits.
            var off = (20 / 0.15748);
            return pt.X > X && pt.X < Right && pt.Y > (Y - off) && pt.Y < Bottom;
        }

        public bool IsInRect(double x, double y, double wid, double hei)
        {
            // True only when the whole bounding box lies strictly inside the given box; touching
            // an edge counts as outside.
            if (X > x && Right < (x + wid) && Y > y && Bottom < (y + hei))
                return true;
            return false;
        }

        public bool IsInMyRect(KPoint pt, double expend)
        {
            // Widens all four sides by expend and uses strict comparisons.
            return pt.X > (X - expend) && pt.X < (Right + expend) && pt.Y > (Y - expend) && pt.Y < (Bottom + expend);
        }
        #endregion

        #region 附加 PL

        /// <summary>
        /// 判断点集是否属于同一个parent（可理解成字体）
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public static bool IsSameParaent(List<KPoint> pts)
        {
            // Fewer than two points, a null parent on the first point, or any point whose Parent
            // differs from the first under != all give false.
            if (pts.Count < 2) return false;
            var pp = pts[0].Parent;

            if (pp == null)
                return false;

            foreach (var v in pts)
            {
                var pf = v.Parent;
                if (pf != pp)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsSameParaent(KPoint[] pts)
        {
            // Array overload with the same rules as the list version.
            if (pts.Length < 2) return false;
            var pp = pts[0].Parent;

            if (pp == null)
                return false;

            foreach (var v in pts)
            {
                var pf = v.Parent;
                if (pf != pp)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
