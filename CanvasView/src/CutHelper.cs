/*
 * Entry points that take PLT text or parsed graphs and split them into fixed-width groups through
 * TenethPrintProvider. SagaCut and SagaPadCut then hand those groups to XWTFAR to produce device
 * command text. The two Saga methods share the same setup and differ only in calling Command or
 * CommandPad.
 */
using CanvasView.Shape3D;
using Common.FARXWT;
using Common.XWT;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static CanvasView.CutHelper;
using static System.Diagnostics.Stopwatch;

namespace CanvasView
{
    public class CutHelper
    {

        /// <summary>
        /// 图形切割
        /// </summary>
        /// <param name="content">plt文本</param>
        /// <param name="steps">切割段长</param>
        /// <param name="start">出光提前量</param>
        /// <param name="end">出光延后量</param>
        /// <returns></returns>
        public static List<IGrouping<int, PltGraph3>> GraphCut(string content, int steps, int start, int end)
        {
            // Parsing happens here; the graph overload does the splitting.
            var graps = PltTool.GetPltGraph(content);
            return GraphCut(graps, steps, start, end);
        }
        public static List<IGrouping<int, PltGraph3>> GraphCut(List<PltGraph3> graps, int steps, int start, int end)
        {
            var print = new TenethPrintProvider();
            // Graphs are copied first, so the splitter works on its own list rather than the
            // caller's; start and end play no part in the split.
            return print.Fragment(graps.Select(it => it.Copy()).ToList(), steps);

        }

        /// <summary>
        /// 笔工厂DLL切图
        /// </summary>
        /// <param name="content"></param>
        /// <param name="steps"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static string SagaCut(string content, int steps, int start, int end, int panelWidth, int splitBefore, int splitAfter, Rect polygonsRect, bool isReturnZero)
        {
            var graps = PltTool.GetPltGraph(content);

            // Here the parsed graphs go to the splitter without the copy step used in GraphCut.
            var graps1 = new TenethPrintProvider().Fragment(graps, steps);
            // With no groups, the method returns an empty string without creating XWTFAR.
            if (graps1.Any())
            {
                XWTFAR xwt = new XWTFAR();
                xwt.IsPolygonShow = true; // 只要 X > 0 就切
                xwt.SplitValue = steps;
                // This second assignment is the one that holds: polygon display ends up on only
                // when steps is positive.
                xwt.IsPolygonShow = steps > 0;
                // The split position adds the lead-in to the strip width, e.g. steps 1000 and
                // splitBefore 50 give 1050. The input object below repeats the same values.
                xwt.SplitX = steps + splitBefore;
                xwt.ScanMargins = panelWidth;
                xwt.ZoomFirstTravelX = start;
                xwt.ZoomFirstTravelX2 = end;

                // 1. 构造输入对象
                var input = new FARXWTInput
                {
                    SplitX = steps + splitBefore,
                    ScanMargins = panelWidth,
                    Graphs = graps1,
                    FirstTravelX = start,
                    FirstTravelX2 = end,
                    PolygonRect = polygonsRect
                };

                // 2. 执行计算
                var output = xwt.Command(input);
                // isReturnZero picks Rdmegdf; otherwise Rdmegdl is returned.
                return isReturnZero ? output.Rdmegdf : output.Rdmegdl;
            }
            return string.Empty;
        }
        public static string SagaPadCut(string content, int steps, int start, int end, int panelWidth, int splitBefore, int splitAfter, Rect polygonsRect, bool isReturnZero)
        {
            var graps = PltTool.GetPltGraph(content);

            var graps1 = new TenethPrintProvider().Fragment(graps, steps);
            // Same flow as SagaCut; only the final call differs.
            if (graps1.Any())
            {
                XWTFAR xwt = new XWTFAR();
                xwt.IsPolygonShow = true; // 只要 X > 0 就切
                xwt.SplitValue = steps;
                xwt.IsPolygonShow = steps > 0;
                xwt.SplitX = steps + splitBefore;
                xwt.ScanMargins = panelWidth;
                xwt.ZoomFirstTravelX = start;
                xwt.ZoomFirstTravelX2 = end;

                // 1. 构造输入对象
                var input = new FARXWTInput
                {
                    SplitX = steps + splitBefore,
                    ScanMargins = panelWidth,
                    Graphs = graps1,
                    FirstTravelX = start,
                    FirstTravelX2 = end,
                    PolygonRect = polygonsRect
                };

                // 2. 执行计算
                var output = xwt.CommandPad(input);
                // The CommandPad output is picked by isReturnZero the same way as in SagaCut.
                return isReturnZero ? output.Rdmegdf : output.Rdmegdl;
            }
            return string.Empty;
        }
    }
}
