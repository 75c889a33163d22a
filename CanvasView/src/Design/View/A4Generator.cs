/*
 * Renders the cutting canvas into an A4-sized PNG at the screen's DPI. It also holds helpers that
 * turn point lists into closed black WPF paths and shrink polygons about their centroid by a
 * per-quadrant factor. SaveImage hides the position rectangles and guide lines, draws a white page
 * plus a VisualBrush of the live canvas into a DrawingVisual, and renders that to a bitmap sized
 * from GetCurrentDpi. It then writes the PNG, makes the polygons unselectable and shows the
 * rectangles again. The helpers share only the scalings table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LangRD;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing.Imaging;
using System;
using Common.UIFrame.Control;

namespace CanvasView.Design.View
{ 
    /// <summary>
    /// scalings maps a quadrant to per-axis factors applied about the centroid. A factor of 1.0
    /// keeps that axis and 0.8 pulls points 20% toward the centre, so only BottomRight leaves a
    /// polygon unchanged.
    /// </summary>
    public class A4Generator
    {
        // 静态扩展器字典
        private static readonly Dictionary<Quadrant, (double dx, double dy)> scalings =
            new Dictionary<Quadrant, (double dx, double dy)>
            {
            // 左下：放大左边（X）
            { Quadrant.BottomLeft,  (0.8, 1.0) },
            
            // 左上：放大左边和下边（右上顶点不变）
            { Quadrant.TopLeft,     (0.8, 0.8) },
            
            // 右上：放大上边和右边（左下顶点不变）
            { Quadrant.TopRight,    (1.0, 0.8) },
            
            // 右下：放大下边和右边（左上顶点不变）
            { Quadrant.BottomRight, (1.0, 1.0) }
            };
        public void SaveImage(
         CanvasEx view,
        List<KPolygon> polygons,
         string fileName)
        {
            // 96 DPI is one pixel per device-independent unit, so scale is 1 at 100% display
            // scaling. At 144 DPI scale is 1.5 and the page becomes ceil(794*1.5)=1191 by
            // ceil(1123*1.5)=1685 pixels, while the drawing stays 794 by 1123 units.
            var dpi = GetCurrentDpi();
            double scaleX =dpi.X / 96.0;
            double scaleY = dpi.Y / 96.0;
            using (Bitmap image = new Bitmap(
                Convert.ToInt32(Math.Ceiling(794 * scaleX)),
                Convert.ToInt32(Math.Ceiling(1123 * scaleY)),
                System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                // 1. 隐藏所有不需要打印的元素
                System.Windows.Shapes.Rectangle AccuratePosRect = view.AccuratePosRect.Visibility == Visibility.Visible?new System.Windows.Shapes.Rectangle():null;
                // AccuratePosRect is non-null only when the view's rectangle was visible, so it
                // records whether to show it again afterwards. Hiding must happen before
                // rtb.Render, because the VisualBrush draws the canvas as it looks at render time.
                if(AccuratePosRect!=null)  view.AccuratePosRect.Visibility = Visibility.Hidden;
                if (view.WorkPosRect != null) view.WorkPosRect.Visibility = Visibility.Hidden;
                // Guide lines are taken out of the canvas children, each checked with Contains
                // first since it may already be absent; those taken out go back afterwards.
                bool guideV = view.canvas.Children.Contains(view.GuideLinesV), guideH = view.canvas.Children.Contains(view.GuideLinesH);
                if (guideV) view.canvas.Children.Remove(view.GuideLinesV);
                if (guideH) view.canvas.Children.Remove(view.GuideLinesH);

                // 3. 创建高质量渲染器
                DrawingVisual drawingVisual = new DrawingVisual();
                // The white rectangle is drawn first so transparent canvas areas come out white in
                // the PNG. The canvas is drawn at its actual size from the origin, and anything
                // past 794 by 1123 units falls outside the bitmap.
                using (DrawingContext context = drawingVisual.RenderOpen())
                {
                    // 绘制白色背景
                    context.DrawRectangle(
                        System.Windows.Media.Brushes.White,
                        null,
                        new Rect(0, 0, 794, 1123));

                    // 使用多个渲染超采样提升质量
                    RenderTargetBitmap rtb = new RenderTargetBitmap(
                        Convert.ToInt32(Math.Ceiling(794 * scaleX)),
                        Convert.ToInt32(Math.Ceiling(1123 * scaleY)),
                        96 * scaleX,  // 基础DPI
                        96 * scaleY,  // 垂直DPI
                        System.Windows.Media.PixelFormats.Pbgra32);


                    // 绘制Canvas内容
                    context.DrawRectangle(
                        new VisualBrush(view.canvas),
                        null,
                        new Rect(0, 0, view.canvas.ActualWidth, view.canvas.ActualHeight));

                    // The drawing is closed before Render so the visual holds the finished
                    // content.
                    context.Close();
                    rtb.Render(drawingVisual);

                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(rtb));

                    // File.Create replaces any existing file of the same name.
                    using (FileStream stream = File.Create(fileName))
                    {
                        encoder.Save(stream);
                    }
                }

                // After saving, every polygon is set so it can no longer be selected.
                // AccuratePosRect is shown again only if it was hidden here, while WorkPosRect is
                // shown whenever it exists.
                foreach (var item in polygons)
                {
                    item.IscanSelect = false;
                }
               
                // 1. 恢复所有隐藏的元素为原始可见性状态
                if (AccuratePosRect != null) view.AccuratePosRect.Visibility = Visibility.Visible;
                if (view.WorkPosRect != null) view.WorkPosRect.Visibility = Visibility.Visible;
                if (guideV) view.canvas.Children.Add(view.GuideLinesV);
                if (guideH) view.canvas.Children.Add(view.GuideLinesH);
            }

             
        }

        /// <summary>
        /// Gives the canvas a white background and adds one path per point list, scaled by scale.
        /// Each path gets a black drop shadow of zero depth that blurs 3 units around the stroke.
        /// </summary>
        private void DrawShapes(Canvas canvas, List<List<System.Windows.Point>> shapes, double scale)
        {
            // 添加背景层
            canvas.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));

            // 先渲染所有子图形
            foreach (var shape in shapes)
            {
                System.Windows.Shapes.Path path = CreatePath(shape, scale);
                path.Effect = new System.Windows.Media.Effects.DropShadowEffect //开启后有黑框
                {
                    Color = System.Windows.Media.Color.FromArgb(255, 0, 0, 0), // 边框
                    BlurRadius = 3,
                    ShadowDepth = 0,
                    Opacity = 0.8,
                    Direction = 270
                };
                canvas.Children.Add(path);
            }
        }

        /// <summary>
        /// Builds one closed figure: the first scaled point is the start, each further point adds a
        /// line, and a final line back to the start plus IsClosed closes it. For example, scale 2
        /// turns (1,1),(3,1),(3,2) into (2,2),(6,2),(6,4). An empty list gives a path with an empty
        /// figure.
        /// </summary>
        private System.Windows.Shapes.Path CreatePath(List<System.Windows.Point> points, double scale)
        {
            PathFigure figure = new PathFigure();

            if (points.Count > 0)
            {
                figure.StartPoint = new System.Windows.Point(points[0].X * scale, points[0].Y * scale);
                for (int i = 1; i < points.Count; i++)
                {
                    figure.Segments.Add(new LineSegment(
                        new System.Windows.Point(points[i].X * scale, points[i].Y * scale),
                        true));
                }
                figure.Segments.Add(new LineSegment(
                    new System.Windows.Point(points[0].X * scale, points[0].Y * scale),
                    true));
                figure.IsClosed = true;
            }

            PathGeometry geometry = new PathGeometry();
            
            geometry.Figures.Add(figure);

            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
            {
                Data = geometry,
                Stroke = new SolidColorBrush(System.Windows.Media.Colors.Black),
                StrokeThickness = 2
            };

            return path;
        }
        /// <summary>
        /// Needs at least two points, since the second point picks the quadrant. With centroid
        /// (10,10) and point 2 at (5,5) the quadrant is TopLeft with factors (0.8,0.8), so (0,0)
        /// maps to (0-10)*0.8+10 = 2 on each axis before dx and dy are added.
        /// </summary>
        private static List<System.Windows.Point> AdjustPointsByQuadrant(List<System.Windows.Point> polygon, double dx = 0, double dy = 0)
        {
            if (polygon == null || polygon.Count == 0)
                throw new ArgumentException("多边形不能为空");

            // 1. 计算多边形中心点
            double centerX = polygon.Average(p => p.X);
            double centerY = polygon.Average(p => p.Y);

            // 2. 根据坐标判断象限
            Quadrant quadrant = GetQuadrant(polygon[1], centerX, centerY);


            // 3. 获取扩展系数
            var (scaleX, scaleY) = scalings[quadrant];

            // 4. 应用扩展
            return polygon.Select(p => new System.Windows.Point(
                x: (p.X - centerX) * scaleX + centerX + dx,
                y: (p.Y - centerY) * scaleY + centerY + dy
            )).ToList();
        }

        /// <summary>
        /// Uses screen coordinates where Y grows downward, so a smaller Y counts as up. A point
        /// level with the centre on an axis counts as right or bottom.
        /// </summary>
        private static Quadrant GetQuadrant(System.Windows.Point pt, double centerX, double centerY)
        {
            bool isLeft = pt.X < centerX;
            bool isUp = pt.Y < centerY;

            return isLeft
                ? (isUp ? Quadrant.TopLeft : Quadrant.BottomLeft)
                : (isUp ? Quadrant.TopRight : Quadrant.BottomRight);
        }
        /// <summary>
        /// TransformToDevice holds device pixels per unit, so 1.25 at 125% scaling gives 120 DPI.
        /// When the main window has no presentation source yet, 96 is returned and SaveImage
        /// renders at scale 1.
        /// </summary>
        public static (double X, double Y) GetCurrentDpi()
        {
            // 方法1：使用 PresentationSource（推荐）
            var source = PresentationSource.FromVisual(Application.Current.MainWindow);

            if (source?.CompositionTarget != null)
            {
                var dpiX = source.CompositionTarget.TransformToDevice.M11;  // 水平缩放比
                var dpiY = source.CompositionTarget.TransformToDevice.M22;  // 垂直缩放比

                // 转换为实际DPI值（通常为96DPI的倍数）
                return (dpiX * 96, dpiY * 96);
            }

            return (96.0, 96.0);
        }
    }
}
