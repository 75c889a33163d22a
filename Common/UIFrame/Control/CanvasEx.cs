/*
 * The design canvas that hosts the outlines (KPolygon finds it as its Parent). It carries the view
 * origin X, Y (metres) and window height BHeight, the display scale, the knife id written into the
 * cutter header, flags the outlines raise when their overlap or look changes, and the frame hooks
 * they call after a move or a closed-state change. Data2Win maps data (millimetre) coordinates to
 * window coordinates, with window Y growing downward from the bottom edge BHeight. EditRect is the
 * selection frame drawn on the canvas; isPainting is off while a pattern is being loaded.
 * The print window sets cuttingStep and cuttingLeft, and DrawAll draws the strip lines (GuideLinesV)
 * every cuttingStep millimetres from the outlines' left edge cuttingLeft; ClearData takes them off again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Common.UIFrame.Control
{
    public class CanvasEx : Canvas
    {
        /// <summary>
        /// 某个图形的重叠状态变了
        /// </summary>
        public Flag IsNewOverlap { get; } = new Flag();
        /// <summary>
        /// 某个图形的显示数据变了
        /// </summary>
        public Flag VisionUpdate { get; } = new Flag();
        public FrameHooks Frame { get; set; } = new FrameHooks();
        public ViewSettings Settings { get; set; } = new ViewSettings();

        /// <summary>
        /// 视图原点（米）
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// 窗口高度（底边）
        /// </summary>
        public double BHeight { get; set; }
        /// <summary>
        /// 显示比例：窗口单位/毫米
        /// </summary>
        public double Scale { get; set; } = 1;
        /// <summary>
        /// 刀号
        /// </summary>
        public int knifeid { get; set; } = 1;
        /// <summary>
        /// 选择编辑框
        /// </summary>
        public UserControl EditRect { get; set; }
        /// <summary>
        /// 是否绘制（载入图纸时关闭，画布不接受鼠标编辑）
        /// </summary>
        public bool isPainting { get; set; } = true;

        /// <summary>
        /// 分切步长（毫米），0 为不分切
        /// </summary>
        public double cuttingStep { get; set; }
        /// <summary>
        /// 分切起点：图形的左边（毫米）
        /// </summary>
        public double cuttingLeft { get; set; }
        /// <summary>
        /// 绘图区（A4 预览画的就是它）
        /// </summary>
        public Canvas canvas => this;
        /// <summary>
        /// 定位框与工作位置框：预览图里不画；此画布不显示定位框，也没有工作位置框
        /// </summary>
        public Rectangle AccuratePosRect { get; } = new Rectangle { Visibility = Visibility.Collapsed };
        public Rectangle WorkPosRect { get; set; }
        /// <summary>
        /// 分切线（竖线）；横向不分切，GuideLinesH 不画
        /// </summary>
        public Path GuideLinesV { get; } = new Path { Stroke = Brushes.OrangeRed, StrokeDashArray = new DoubleCollection { 4, 4 }, IsHitTestVisible = false };
        public Path GuideLinesH { get; } = new Path();

        public void ClearData()
        {
            Children.Remove(GuideLinesV);
            Children.Remove(GuideLinesH);
        }

        /// <summary>
        /// Draws the strip lines: one every cuttingStep millimetres from the outlines' left edge.
        /// </summary>
        public void DrawAll()
        {
            ClearData();
            double width = double.IsNaN(Width) ? ActualWidth : Width, height = double.IsNaN(Height) ? ActualHeight : Height;
            if (cuttingStep <= 0 || Scale <= 0) return;
            var lines = new GeometryGroup();
            for (double x = Data2Win(cuttingLeft, 0).X + cuttingStep * Scale; x < width; x += cuttingStep * Scale)
                lines.Children.Add(new LineGeometry(new Point(x, 0), new Point(x, height)));
            GuideLinesV.Data = lines;
            Children.Add(GuideLinesV);
        }

        public Point Data2Win(double x, double y)
        {
            return new Point((x - X * 1000) * Scale, BHeight - (y - Y * 1000) * Scale);
        }

        /// <summary>
        /// A bool the canvas polls; setting it raises Changed.
        /// </summary>
        public class Flag
        {
            bool value;
            public event Action<bool> Changed;
            public bool Value { get => value; set { this.value = value; Changed?.Invoke(value); } }
        }

        public class FrameHooks
        {
            /// <summary>
            /// 闭合状态变了
            /// </summary>
            public Flag IsclosedUpdate { get; } = new Flag();
            /// <summary>
            /// 刷新模拟（图形移动之后）
            /// </summary>
            public Hook UpdateSimulation { get; } = new Hook();
        }

        /// <summary>
        /// A parameterless command: Execute runs whatever the frame put in Action.
        /// </summary>
        public class Hook
        {
            public Action Action { get; set; }
            public void Execute() { Action?.Invoke(); }
        }

        public class ViewSettings
        {
            /// <summary>
            /// 固定视图（原点取自 Data2Win）
            /// </summary>
            public bool IsFixed { get; set; }
        }
    }
}
