/*
 * Editor state shared by the edit actions: the canvas point of the rotation handle for the turn
 * under way, and the clipboard of copied or cut outlines (LibryController). The clipboard data is
 * text, as bytes or a stream: one outline a line, its points "x,y" separated by ';' in invariant
 * culture, a closed outline ending on its first point again.
 */
using CanvasView.Design;
using System.Collections.Generic;
using System.Windows;

namespace CanvasView
{
    public static class PolygonHelper
    {
        /// <summary>
        /// 旋转手柄的画布点（RotatePolygon 写入）
        /// </summary>
        public static Point CanvasPoint { get; set; }

        public class LibryController
        {
            public static LibryController Instance { get; } = new LibryController();

            /// <summary>
            /// 复制/剪切的轮廓（byte[] 或 Stream）
            /// </summary>
            public object CopyCutData { get; set; }

            /// <summary>
            /// 复制/剪切轮廓的中点；粘贴时清空
            /// </summary>
            public List<KPoint> CCMidPoint { get; } = new List<KPoint>();
        }
    }
}
