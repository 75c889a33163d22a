/*
 * Stand-in (with XWTFAR.cs) for the Saga cutter's strip-cut library, which can't be had here:
 * input and output of its command builder (Common.XWT.XWTFAR). Graphs are the strips,
 * keyed by strip index, each a set of strokes whose points expose X and Y; PolygonRect is the
 * drawing's box. Rdmegdl is the command text, Rdmegdf the same text ending with a return to zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Common.FARXWT
{
    public class FARXWTInput
    {
        /// <summary>
        /// 分切位置（段长 + 提前量）
        /// </summary>
        public double SplitX { get; set; }
        /// <summary>
        /// 扫描边距（面板宽度）
        /// </summary>
        public double ScanMargins { get; set; }
        public IEnumerable<IGrouping<int, IEnumerable>> Graphs { get; set; }
        /// <summary>
        /// 出光提前量
        /// </summary>
        public double FirstTravelX { get; set; }
        /// <summary>
        /// 出光延后量
        /// </summary>
        public double FirstTravelX2 { get; set; }
        public Rect PolygonRect { get; set; }
    }

    public class FARXWTOutput
    {
        /// <summary>
        /// 命令文本，结尾回零
        /// </summary>
        public string Rdmegdf { get; set; }
        /// <summary>
        /// 命令文本
        /// </summary>
        public string Rdmegdl { get; set; }
    }
}
