/*
 * Holds the canvas editor's shared state in static members, so every view and handler reads the
 * same values. That state covers the window and CanvasEx being drawn on, the mouse press, release
 * and current positions, the active EditMode, and the polygons being added or drawn. It also holds
 * marker sizes, clipboard text and remembered ruler lines. Being static, there is one set of this
 * state per process, and anything that writes it affects every reader. A read of IsChanged that
 * returns true also clears that flag.
 */
using Clipper2Lib;
using Common.UIFrame.Control.List;
using CanvasView.Design.Control;
using CanvasView;
using CanvasView.EditMudle;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Xml.Xsl;
using System.Windows.Input;
using LangRD;
using Common.UIFrame.Control;

namespace CanvasView.Design
{
    public static class WinActions
    {
        #region ================   参数 & 属性

        /// <summary>
        /// 初始化是画布窗口，可操作绘图内容
        /// </summary>
        public static Window InitedForm;

        /// <summary>
        /// 鼠标左键按下点
        /// </summary>
        private static KPoint dwn = new KPoint(0, 0);
        /// <summary>
        /// 鼠标左键按下点
        /// </summary>
        public static KPoint MouseDownPoint
        {
            get
            {
                // Rebuilds a (0, 0) point on read when the field is null, so a caller may assign
                // null to reset the value and readers still never get null.
                if (dwn == null) dwn = new KPoint(0, 0);
                return dwn;
            }
            set
            {
                // Stores the reference as given, so later edits to the caller's KPoint are also
                // seen here.
                dwn = value;
            }
        }

        /// <summary>
        /// 鼠标左键离开点
        /// </summary>
        private static KPoint up = new KPoint(0, 0);
        /// <summary>
        /// 鼠标左键离开点
        /// </summary>
        public static KPoint MouseUpPoint
        {
            get
            {
                // Same lazy reset as MouseDownPoint: a null assignment becomes a fresh (0, 0)
                // point on the next read.
                if (up == null) up = new KPoint(0, 0);
                return up;
            }
            set
            {
                up = value;
            }
        }

        /// <summary>
        /// 记录当前点在哪里
        /// </summary>
        private static KPoint cu = new KPoint(0, 0);
        /// <summary>
        /// 记录当前点在哪里
        /// </summary>
        public static KPoint MousePoint
        {
            get
            {
                // Same lazy reset: readers of the current mouse position never receive null.
                if (cu == null) cu = new KPoint(0, 0);
                return cu;
            }
            set
            {
                cu = value;
            }
        }

        /// <summary>
        /// 绑定到的绘图区域
        /// </summary>
        public static CanvasEx View;
        /// <summary>
        /// 编辑区域
        /// </summary>
        public static EditRect EditRange;

        /// <summary>
        /// 当前绘图动作。
        /// </summary>
        public static EditMode currentcommand = EditMode.Normal;

        public static bool EditingPoints = false;
      
        /// <summary>
        /// 正在添加的多边形
        /// </summary>
        public static PList<KPolygon> Adding = new PList<KPolygon>() { IsList = true };

        /// <summary>
        /// 绘图中多边形
        /// </summary>
        public static KPolygon CurrentDrawing;

        /// <summary>
        /// 点的大小
        /// </summary>
        public static Size PointSize = new Size(6, 6);

        /// <summary>
        /// 闭合点大小
        /// </summary>
        public static Size ClosePointSize = new Size(12, 12);

        /// <summary>
        /// 选中节点大小
        /// </summary>
        public static Size SelectedPointSize = new Size(12.5, 12.5);

        /// <summary>
        /// 是否正在编辑点
        /// </summary>
        public static bool IsEditPoint;

        /// <summary>
        /// 设置等距平移参数
        /// </summary>
        public static System.Tuple<KPoint, KPoint> CurrentEditLine = null;

        /// <summary>
        /// 是否摁下了
        /// </summary>
        public static bool IsMouseDown;
        /// <summary>
        /// 剪贴板内容
        /// </summary>
        public static string CopyData
        {
            // The text of LibryController's CopyCutData (UTF-8, as PastePolygon reads it); nothing
            // here reads or writes the system clipboard.
            get
            {
                var d = PolygonHelper.LibryController.Instance.CopyCutData;
                var b = d as byte[] ?? (d as System.IO.MemoryStream)?.ToArray();
                return b == null ? null : System.Text.Encoding.UTF8.GetString(b);
            }
            set { PolygonHelper.LibryController.Instance.CopyCutData = value == null ? null : System.Text.Encoding.UTF8.GetBytes(value); }
        }


        /// <summary>
        /// Backing field for RulerMemory, one remembered ruler line held as a start and end pair;
        /// ListRulerMemory keeps its own list of such pairs apart from this one.
        /// </summary>
        private static System.Tuple<KPoint, KPoint> rulerMemory;

        /// <summary>
        /// 标尺记忆
        /// </summary>
        public static List<System.Tuple<KPoint, KPoint>> ListRulerMemory = new List<System.Tuple<KPoint, KPoint>>();

        /// <summary>
        /// 标尺记忆
        /// </summary>
        public static System.Tuple<KPoint, KPoint> RulerMemory
        {
            get { return rulerMemory; }
            set { rulerMemory = value; }
        }

        /// <summary>
        /// 判断是否发生变化
        /// </summary>
        public static bool IsChanged
        {
            get
            {
                // Reading consumes the flag. After IsChanged = true, the first read returns true
                // and resets it, and a second read returns false until it is set again, so only
                // one poller sees each change.
                if (isc) { isc = false; return true; }
                else return false;
            }
            set
            {
                // Assigning false drops a pending change without any reader seeing it.
                isc = value;
            }
        }

        /// <summary>
        /// 标尺颜色
        /// </summary>
        private static SolidColorBrush previewPenBrushes = new SolidColorBrush(Colors.Gold);
        /// <summary>
        /// 判断是否修改
        /// </summary>
        private static bool isc;
        /// <summary>
        /// 上一个点
        /// </summary>
        private static KPoint lastmousepoint = new KPoint(0, 0);

        private static EditMode OldMode;

        private static EditMode[] DrawActions;


        #endregion


        #region ================   方法

        /// <summary>
        /// Reads and writes the public field currentcommand, so changes made through either are
        /// seen by both; it starts as Normal.
        /// </summary>
        public static EditMode CurrentCommand { get => currentcommand; set => currentcommand = value; }

        public static void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) { }

        public static void Polygon_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        public static void Polygon_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }
        #endregion
    }
}
