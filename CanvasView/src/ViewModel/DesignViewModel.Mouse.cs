/*
 * The mouse tools of the design screen; the control hands in presses, moves and releases in canvas
 * window coordinates. The tool is WinActions.CurrentCommand: Normal picks outlines (a click, or a
 * box dragged over empty canvas; Shift adds) and drags the selection; the shape tools draw their
 * shape in the box dragged; the line tool adds a point a click (LineMode says how they make the
 * outline) until OK, a double click, a click on the first point, or enough points for a line or a
 * quadratic Bezier; the ruler measures a dragged line; CutLine splits the outlines a dragged line
 * crosses; PullLine draws a straight line; the text tool asks for the text where clicked. The edit
 * frame's corner handles zoom the selection about each outline's centre, the side handles stretch
 * it keeping the opposite side, the turn icons turn it about the frame's centre. A drag shows as a
 * preview and runs as one edit when the button is released.
 */
using CanvasView.Design;
using CanvasView.Design.Control;
using CanvasView.EditMudle;
using CanvasView.Input;
using Clipper2Lib;
using Common.UIFrame.Control.List;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CanvasView.ViewModel
{
    public partial class DesignViewModel
    {
        private enum Drag { None, Move, Band, Box, Line, Zoom, Tensile, Rotate }

        private Drag drag;
        private Point dragStart;
        private Rect handleRect;
        private TensileType tensileType;
        /// <summary>
        /// 直线工具已点的点（毫米）
        /// </summary>
        private readonly List<Point> linePoints = new List<Point>();
        /// <summary>
        /// 框选框或标尺、切割线
        /// </summary>
        private Shape marker;

        public MouseEditMode LineMode { get; set; }

        /// <summary>
        /// 正在拖动（控件此时捕获鼠标）
        /// </summary>
        public bool Dragging { get { return drag != Drag.None; } }

        public void SetMode(EditMode mode)
        {
            CancelDrawing();
            WinActions.CurrentCommand = mode;
        }

        private static bool IsShapeTool(EditMode mode)
        {
            return mode >= EditMode.DrawTriangle && mode <= EditMode.DrawE6;
        }

        public void MouseDown(Point p, int clickCount, bool shift)
        {
            if (!canvasView.isPainting) return;
            ClearMarker();
            dragStart = p;
            var m = ToModel(p);
            WinActions.MouseDownPoint = new KPoint(m);
            var mode = WinActions.CurrentCommand;
            if (mode == EditMode.Normal)
            {
                var hit = HitTest(p);
                if (hit == null)
                {
                    if (!shift) editRect.ClearEditControls_FunctionArea();
                    drag = Drag.Band;
                    return;
                }
                var members = GroupOf(hit);
                if (shift) Select(Selected.Union(members));
                else if (!Selected.Contains(hit)) Select(members);
                drag = Drag.Move;
            }
            else if (mode == EditMode.DrawPolygon)
            {
                if (linePoints.Count > 2 && (ToWin(linePoints[0]) - p).Length < 6)
                {
                    linePoints.Add(linePoints[0]);
                    FinishLine();
                    return;
                }
                if (clickCount == 2)
                {
                    FinishLine();
                    return;
                }
                linePoints.Add(m);
                var need = LineMode == MouseEditMode.SEditMode ? 2 : LineMode == MouseEditMode.QBezierMode ? 3 : 0;
                if (linePoints.Count == need) FinishLine();
                else ShowPreview(LineOutline(m));
            }
            else if (mode == EditMode.DrawText)
                AddTextAt(m);
            else if (mode == EditMode.Ruler || mode == EditMode.CutLine || mode == EditMode.PullLine)
                drag = Drag.Line;
            else if (IsShapeTool(mode))
                drag = Drag.Box;
        }

        public void MouseMove(Point p)
        {
            if (canvasView == null) return;
            WinActions.MousePoint = new KPoint(ToModel(p));
            switch (drag)
            {
                case Drag.None:
                    if (WinActions.CurrentCommand == EditMode.DrawPolygon && linePoints.Count > 0)
                        ShowPreview(LineOutline(ToModel(p)));
                    break;
                case Drag.Move:
                    Preview(new TranslateTransform(p.X - dragStart.X, p.Y - dragStart.Y));
                    break;
                case Drag.Band:
                case Drag.Line:
                    ShowMarker(dragStart, p);
                    if (WinActions.CurrentCommand == EditMode.Ruler)
                        RulerText = ((Vector)ToModel(p) - (Vector)ToModel(dragStart)).Length.ToString("0.##") + " mm";
                    break;
                case Drag.Box:
                    ShowPreview(ShapeIn(WinActions.CurrentCommand, new Rect(ToModel(dragStart), ToModel(p))));
                    break;
                default:
                    Preview(HandleTransform(p));
                    break;
            }
        }

        public void MouseUp(Point p)
        {
            var d = drag;
            drag = Drag.None;
            Preview(null);
            switch (d)
            {
                case Drag.Move:
                    if ((p - dragStart).Length >= 1 && Selected.Count > 0)
                        Do(new MovePolygon(Selected.ToList(), p.X - dragStart.X, p.Y - dragStart.Y));
                    break;
                case Drag.Band:
                    var band = new Rect(dragStart, p);
                    ClearMarker();
                    if (band.Width >= 2 || band.Height >= 2)
                        Select(CopyList.Where(v => band.Contains(WinBounds(v))).SelectMany(GroupOf).Distinct());
                    break;
                case Drag.Box:
                    CancelDrawing();
                    if (Math.Abs(p.X - dragStart.X) >= 2 && Math.Abs(p.Y - dragStart.Y) >= 2)
                        AddPolygons(new[] { ShapeIn(WinActions.CurrentCommand, new Rect(ToModel(dragStart), ToModel(p))) });
                    break;
                case Drag.Line:
                    EndLine(ToModel(dragStart), ToModel(p));
                    break;
                case Drag.Zoom:
                case Drag.Tensile:
                case Drag.Rotate:
                    EndHandleDrag(d, p);
                    break;
            }
        }

        /// <summary>
        /// The wheel zooms the view in or out a step.
        /// </summary>
        public void MouseWheel(int delta)
        {
            Scale = scale * (delta > 0 ? 1.25 : 0.8);
        }

        private void EndLine(Point a, Point b)
        {
            var mode = WinActions.CurrentCommand;
            if (mode == EditMode.Ruler)
            {
                WinActions.RulerMemory = Tuple.Create(new KPoint(a), new KPoint(b));
                return;
            }
            ClearMarker();
            if ((b - a).Length <= 0) return;
            if (mode == EditMode.PullLine)
                AddPolygons(new[] { new KPolygon(new List<KPoint> { new KPoint(a), new KPoint(b) }) });
            else
            {
                var crossed = CopyList.Where(v => v.CutLine(a, b).Count > 0).ToList();
                if (crossed.Count > 0)
                    ReplacePolygons(crossed, crossed.SelectMany(v => v.Cut(a, b, false)));
            }
        }

        #region 编辑框手柄
        private void BeginHandleDrag(Drag kind)
        {
            if (Selected.Count == 0 || Mouse.LeftButton != MouseButtonState.Pressed) return;
            drag = kind;
            handleRect = editRect.SourceRect;
            dragStart = Mouse.GetPosition(canvasView);
            var c = Centre(handleRect);
            if (kind == Drag.Tensile)
            {
                if (Math.Abs(dragStart.X - c.X) * handleRect.Height >= Math.Abs(dragStart.Y - c.Y) * handleRect.Width)
                    tensileType = dragStart.X > c.X ? TensileType.Left : TensileType.Right;
                else
                    tensileType = dragStart.Y < c.Y ? TensileType.Up : TensileType.Down;
            }
        }

        /// <summary>
        /// The zoom factor, the stretch factor or the turn (degrees clockwise on screen) the handle
        /// has been dragged to.
        /// </summary>
        private double HandleValue(Point p)
        {
            var c = Centre(handleRect);
            switch (drag)
            {
                case Drag.Zoom:
                    var from = (dragStart - c).Length;
                    return from < 1 ? 1 : Math.Max(0.01, (p - c).Length / from);
                case Drag.Tensile:
                    double fixedAt, start, now;
                    if (tensileType == TensileType.Left || tensileType == TensileType.Right)
                    {
                        fixedAt = tensileType == TensileType.Left ? handleRect.Left : handleRect.Right;
                        start = dragStart.X; now = p.X;
                    }
                    else
                    {
                        // Up keeps the lower side (the smaller Y of the outlines).
                        fixedAt = tensileType == TensileType.Up ? handleRect.Bottom : handleRect.Top;
                        start = dragStart.Y; now = p.Y;
                    }
                    return Math.Abs(start - fixedAt) < 1 ? 1 : Math.Max(0.01, (now - fixedAt) / (start - fixedAt));
                default:
                    return (Math.Atan2(p.Y - c.Y, p.X - c.X) - Math.Atan2(dragStart.Y - c.Y, dragStart.X - c.X)) * 180 / Math.PI;
            }
        }

        private Transform HandleTransform(Point p)
        {
            var v = HandleValue(p);
            var c = Centre(handleRect);
            if (drag == Drag.Zoom) return new ScaleTransform(v, v, c.X, c.Y);
            if (drag == Drag.Rotate) return new RotateTransform(v, c.X, c.Y);
            if (tensileType == TensileType.Left) return new ScaleTransform(v, 1, handleRect.Left, 0);
            if (tensileType == TensileType.Right) return new ScaleTransform(v, 1, handleRect.Right, 0);
            return new ScaleTransform(1, v, 0, tensileType == TensileType.Up ? handleRect.Bottom : handleRect.Top);
        }

        private void EndHandleDrag(Drag kind, Point p)
        {
            drag = kind;
            var v = HandleValue(p);
            drag = Drag.None;
            var lst = Selected.ToPList();
            if (kind == Drag.Zoom && v != 1)
                Do(new ZoomPolygons(ZoomType.ByCent, lst, v));
            else if (kind == Drag.Tensile && v != 1)
                Do(new TensilePolygon(tensileType, lst, v));
            else if (kind == Drag.Rotate && v != 0)
                Do(new RotatePolygon(lst, -v * Math.PI / 180, new KPoint(ToModel(Centre(handleRect)))));
        }

        private static Point Centre(Rect r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }
        #endregion

        #region 直线、形状、文字
        /// <summary>
        /// The line tool's outline through its points and the pointer (null: none).
        /// </summary>
        private KPolygon LineOutline(Point? pointer)
        {
            var pts = linePoints.ToList();
            if (pointer != null) pts.Add(pointer.Value);
            if (LineMode == MouseEditMode.EBezierMode || LineMode == MouseEditMode.QBezierMode && pts.Count == 3)
                pts = Bezier(pts, 12 * pts.Count);
            return new KPolygon(pts.Select(v => new KPoint(v)).ToList());
        }

        /// <summary>
        /// The Bezier curve with these control points, in steps pieces.
        /// </summary>
        private static List<Point> Bezier(List<Point> ctrl, int steps)
        {
            var result = new List<Point>();
            for (int i = 0; i <= steps; i++)
            {
                double t = (double)i / steps;
                var q = ctrl.ToArray();
                for (int n = q.Length - 1; n > 0; n--)
                    for (int k = 0; k < n; k++)
                        q[k] = new Point(q[k].X + (q[k + 1].X - q[k].X) * t, q[k].Y + (q[k + 1].Y - q[k].Y) * t);
                result.Add(q[0]);
            }
            return result;
        }

        /// <summary>
        /// Puts the line tool's outline on the canvas (it needs two points).
        /// </summary>
        public void FinishLine()
        {
            var outline = linePoints.Count >= 2 ? LineOutline(null) : null;
            CancelDrawing();
            if (outline != null) AddPolygons(new[] { outline });
        }

        /// <summary>
        /// Drops the outline being drawn, its preview and the marker.
        /// </summary>
        public void CancelDrawing()
        {
            linePoints.Clear();
            foreach (var p in ClipList) canvasView?.Children.Remove(p);
            ClipList.Clear();
            ClearMarker();
        }

        /// <summary>
        /// The shape of a shape tool in the box r (mm): a rectangle, or an ellipse, triangle,
        /// pentagon or hexagon inscribed in its ellipse with a corner at the top.
        /// </summary>
        private static KPolygon ShapeIn(EditMode mode, Rect r)
        {
            List<KPoint> pts;
            if (mode == EditMode.DrawRect)
                pts = new List<KPoint> { new KPoint(r.Left, r.Top), new KPoint(r.Right, r.Top), new KPoint(r.Right, r.Bottom), new KPoint(r.Left, r.Bottom) };
            else
            {
                int n = mode == EditMode.DrawEllipse ? 72 : mode == EditMode.DrawTriangle ? 3 : mode == EditMode.DrawE5 ? 5 : 6;
                pts = Enumerable.Range(0, n).Select(i => Math.PI / 2 + 2 * Math.PI * i / n)
                    .Select(a => new KPoint(r.X + r.Width / 2 * (1 + Math.Cos(a)), r.Y + r.Height / 2 * (1 + Math.Sin(a)))).ToList();
            }
            pts.Add(pts[0].Copy());
            return new KPolygon(pts);
        }

        /// <summary>
        /// Asks for a text (FontStyleWindow) and puts its outlines at m.
        /// </summary>
        private void AddTextAt(Point m)
        {
            var win = new FontStyleWindow { Owner = Window.GetWindow(canvasView) };
            if (win.ShowDialog() != true) return;
            var polys = Tools.Tool.GetTextPath(win.InputText, new Typeface(win.Font.FontFamily.Name), (int)win.Font.Size, m);
            if (polys == null) return;
            TextList.AddRange(polys);
            AddPolygons(polys);
        }
        #endregion

        #region 预览与命中
        private void ShowPreview(KPolygon outline)
        {
            foreach (var p in ClipList) canvasView.Children.Remove(p);
            ClipList.Clear();
            ClipList.Add(outline);
            canvasView.Children.Add(outline);
            outline.ShowPercentage = scale;
            outline.UpdateStyle();
            outline.Stroke = Brushes.RoyalBlue;
            outline.StrokeThickness = 1;
        }

        /// <summary>
        /// Shows the selection through t while it is dragged (null: as it is).
        /// </summary>
        private void Preview(Transform t)
        {
            foreach (var p in Selected) p.RenderTransform = t ?? Transform.Identity;
            editRect.Opacity = t == null || t is TranslateTransform ? 1 : 0.4;
            if (t is TranslateTransform move)
                editRect.RenderTransform = move;
            else if (t == null && editRect.Visibility == Visibility.Visible)
                editRect.RenderTransform = new RotateTransform();
        }

        private void ShowMarker(Point a, Point b)
        {
            if (marker == null)
            {
                marker = drag == Drag.Band ? (Shape)new Rectangle { StrokeDashArray = new DoubleCollection { 4, 3 }, Stroke = Brushes.Gray }
                    : new Line { Stroke = WinActions.CurrentCommand == EditMode.Ruler ? Brushes.Gold : Brushes.Red };
                marker.IsHitTestVisible = false;
                canvasView.Children.Add(marker);
            }
            if (marker is Line line)
            {
                line.X1 = a.X; line.Y1 = a.Y; line.X2 = b.X; line.Y2 = b.Y;
                return;
            }
            var r = new Rect(a, b);
            Canvas.SetLeft(marker, r.X);
            Canvas.SetTop(marker, r.Y);
            marker.Width = r.Width;
            marker.Height = r.Height;
        }

        private void ClearMarker()
        {
            if (marker != null) canvasView.Children.Remove(marker);
            marker = null;
        }

        private Point ToWin(Point m)
        {
            return new Point(m.X * scale, canvasView.BHeight - m.Y * scale);
        }

        private static Rect WinBounds(KPolygon p)
        {
            var r = Rect.Empty;
            foreach (var v in p.Points) r.Union(v.SystemPreViewValue);
            return r;
        }

        /// <summary>
        /// The topmost outline under the window point: inside a closed one, or within 5 units of
        /// an edge.
        /// </summary>
        private KPolygon HitTest(Point w)
        {
            foreach (var p in CopyList.AsEnumerable().Reverse())
            {
                var pts = p.Points.Select(v => v.SystemPreViewValue).ToList();
                if (p.IsClosed && pts.Count > 2 &&
                    Clipper.PointInPolygon(new PointD(w.X, w.Y), new PathD(pts.Select(v => new PointD(v.X, v.Y)))) != PointInPolygonResult.IsOutside)
                    return p;
                int edges = p.IsClosed ? pts.Count : pts.Count - 1;
                for (int i = 0; i < edges; i++)
                    if (DistanceToSegment(w, pts[i], pts[(i + 1) % pts.Count]) <= 5)
                        return p;
            }
            return null;
        }

        private static double DistanceToSegment(Point p, Point a, Point b)
        {
            var ab = b - a;
            var t = ab.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, Vector.Multiply(p - a, ab) / ab.LengthSquared));
            return (p - (a + ab * t)).Length;
        }

        /// <summary>
        /// The members of the group shown for p, or p alone.
        /// </summary>
        private List<KPolygon> GroupOf(KPolygon p)
        {
            var g = canvasView.Children.OfType<GroupPolygon>().FirstOrDefault(v => v.Children.Contains(p));
            return g == null ? new List<KPolygon> { p } : g.Children.ToList();
        }
        #endregion
    }
}
