/*
 * Declares calls into Nesting.dll that arrange shapes on sheets, stop a running arrangement or ask
 * whether one is in progress, with results passed back through a callback.
 */
using System;

namespace CanvasView.ViewModel
{
    /// <summary>
    /// Keep any callback delegate you pass referenced until the run ends, because the marshalled
    /// pointer does not keep it alive.
    /// </summary>
    static class AutolayoutNesting
    {
        //排版结果的回调函数,len为排版后的长度,plt为排版后的图形数据
        public delegate void NESTING_RESULT_CALLBACK(double len, string plt);

        //排版计算,调用Nesting.dll中的Nesting方法,panel_w为图纸的宽,panel_h为图纸的长,panel_space为图纸的间距,entity_space为图形的间距,callback为回调函数
        [System.Runtime.InteropServices.DllImport("Nesting.dll")]
        public static extern int Nesting(IntPtr plt, double panel_w, double panel_h, double panel_space, double entity_space, NESTING_RESULT_CALLBACK callback, int threadcount, int time_second);

        /// <summary>
        /// StopNesting and IsInNesting take no arguments, so the run's state lives inside the
        /// library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Nesting.dll")]
        public static extern void StopNesting();
        [System.Runtime.InteropServices.DllImport("Nesting.dll")]
        public static extern bool IsInNesting();
    }
}
