/*
 * Front end for splitting PLT drawings into numbered groups and turning groups back into device
 * commands, mostly by delegating to SplitPrint. Page-range output instead groups through
 * DefaultGraphGrouping, then keeps only the requested pages.
 */
using CanvasView.Shape3D;
using Common.FARXWT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CanvasView
{
    public class TenethPrintProvider
    {
        /// <summary>
        /// PLT导入分切
        /// </summary>
        /// <param name="content"></param>
        /// <param name="steps"></param>
        /// <returns></returns>
        public List<IGrouping<int, PltGraph3>> Fragment(string content, int steps)
        {
            var graps = PltTool.GetPltGraph(content);
            foreach (var item in graps)
            {
                // Each graph gets the strip width before splitting.
                item.Steps = steps;
            }
            return Fragment(graps, steps);
        }
        /// <summary>
        /// 图形分切
        /// </summary>
        /// <param name="graps"></param>
        /// <param name="steps"></param>
        /// <returns></returns>
        public List<IGrouping<int, PltGraph3>> Fragment(List<PltGraph3> graps, int steps)
        {
            var print = new SplitPrint();
            // The int overload goes through SplitPrint; the double overload below uses
            // DefaultGraphGrouping instead.
            return print.Fragment(graps, steps);
        }
        /// <summary>
        /// 图形分切
        /// </summary>
        /// <param name="graps"></param>
        /// <param name="steps"></param>
        /// <returns></returns>
        private List<IGrouping<int, PltGraph3>> Fragment(List<PltGraph3> graps, double steps)
        {

            // Strips are anchored at the drawing's leftmost X with steps as their width, while Y
            // and height are left NaN. Empty input makes Min throw.
            var minX = graps.Min(it => it.Min(p => p.X));
            var bounding = new Rect(minX, double.NaN, steps, double.NaN);
            var groups = new DefaultGraphGrouping(graps, bounding, false);
            return groups.Execute();
        }

        public string Command(string content)
        {
            // Uses zero for steps and height, with no graph transform.
            return Command(content, 0, 0);
        }
        /// <summary>
        /// 生成补偿后的Plt
        /// </summary>
        /// <param name="content"></param>
        /// <param name="steps"></param>
        /// <param name="height"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public string Command(string content, double steps, double height, Func<List<PltGraph3>, List<PltGraph3>> func = null)
        {
            var print = new SplitPrint();
            // func, when given, is passed through to SplitPrint.
            return print.Command(content, steps, height, func);
        }

        /// <summary>
        /// 获取页数
        /// </summary>
        /// <param name="width"></param>
        /// <param name="steps"></param>
        /// <returns></returns>
        public static int GetPageCount(double width, double steps)
        {
            // Counts strips of width steps until they cover width minus 1000. For example, width
            // 2500 with steps 1000 gives 2, and any width of 1000 or less gives 0.
            var xPage = 0;
            double total = 0;
            while (total < width - 1000)
            {
                total += steps;
                xPage += 1;
            }
            return xPage;
        }
        /// <summary>
        /// 按分页切割
        /// </summary>
        /// <param name="content">plt文本</param>
        /// <param name="steps">切割段长</param>
        /// <param name="height">剪切高度</param>
        /// <param name="startPage">起始页</param>
        /// <param name="endPage">结束页</param>
        /// <returns></returns>
        public string Command(string content, double steps, double height, int startPage, int endPage)
        {
            var graps = PltTool.GetPltGraph(content);
            // steps is a double here, so this call binds to the private DefaultGraphGrouping
            // overload, not the SplitPrint one.
            var grapgs1 = this.Fragment(graps, steps);
            // Keys are zero-based and pages one-based, with both ends of the page range kept. For
            // example, startPage 2 and endPage 3 keep keys 1 and 2.
            var pages = grapgs1.Where(it => it.Key >= startPage - 1 && it.Key < endPage).ToList();
            // The strip width is passed as splitY, with splitX set to 0.
            return Command(pages, 0, steps);
        }
        /// <summary>
        /// 图形生成Plt
        /// </summary>
        /// <param name="fragments"></param>
        /// <param name="splitX"></param>
        /// <param name="splitY"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public string Command(List<IGrouping<int, PltGraph3>> fragments, double splitX = 0, double splitY = 0, Func<List<PltGraph3>, List<PltGraph3>> func = null)
        {

            var print = new SplitPrint();
            // splitX, splitY and func go to SplitPrint unchanged.
            return print.Command(fragments, splitX, splitY, func);
        }
    }
}
