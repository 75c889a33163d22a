/*
 * Turns plotter text or parsed graphs into grouped steps and renders them as output for the
 * punching film. Cut and PageCut parse text with PltHelper3.GetGraphs when given a string, then
 * pass the graphs to CutGrpahs or PageCutGrpahs. Format walks the resulting groups step by step
 * and writes each graph's points through ToStringByGunner, between a T/VS header and a closing N
 * line. Send always throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Clipper2Lib;
using GalaSoft.MvvmLight.Messaging;

namespace CanvasView
{
    /// <summary>
    /// 出圖格式化工具
    /// </summary>
    public partial class GunnerPrintProvider
    {
        /// <summary>
        /// 把項目按steps裁切
        /// </summary>
        public List<IGrouping<int, PltGraph3>> Cut(string content, int steps)
        {
            var graps = PltHelper3.GetGraphs(content);
            return CutGrpahs(graps, steps);
        }

        /// <summary>
        /// Same as the text overload of Cut, but the parsed graphs go to PageCutGrpahs together
        /// with the start and end page step.
        /// </summary>
        public List<IGrouping<int, PltGraph3>> PageCut(string content, int steps, int StepPageStart,int StepPageEnd)
        {
            var graps = PltHelper3.GetGraphs(content);
            return PageCutGrpahs(graps, steps,StepPageStart, StepPageEnd);
        }


        /// <summary>
        /// 把項目按steps裁切
        /// </summary>
        public List<IGrouping<int, PltGraph3>> Cut(List<PltGraph3> graps, int steps)
        {
            return CutGrpahs(graps, steps);
        }

        public List<IGrouping<int, PltGraph3>> PageCut(List<PltGraph3> graps, int steps, int StepPageStart, int StepPageEnd)
        {
            return PageCutGrpahs(graps, steps, StepPageStart, StepPageEnd);
        }

        /// <summary>
        /// Steps are emitted from 1 up to the largest group key. Groups keyed zero or below are
        /// never written, and an empty list makes Max throw. Several groups with the same key are
        /// written one after another under a single step header.
        /// </summary>
        public string Format(List<IGrouping<int, PltGraph3>> cuts)
        {
            var result = new StringBuilder();
            result.AppendLine("T");
            result.AppendLine("VS");

            //找出最大步
            var mainsteps = cuts.Max(x => x.Key);
            
            int tStep = 1;
            int tfrag = 1;
            //1 2 3 4 5 依序排
            for (int i = 1; i <= mainsteps; i++)
            {
                var group = cuts.Where(x => x.Key == i);
                result.AppendLine($"(原片: ST: {tStep}) (原片: FG: {tfrag})");
                result.AppendLine($"(定位: ST: {i}) (定位: FG: 1)");
                result.AppendLine($"VP");
                // tfrag counts graphs within the current step and falls back by one after each
                // Pid. A step with Pids 3 and 7 of two graphs each ends at 2, and the next step's
                // header prints that leftover value.
                tfrag = 0;
                foreach (var c in group)
                {
                    var grps = c.GroupBy(x => x.Pid).ToList();

                    //#20221212 使用ProcessId排序
                    var patchIds = grps.Select(x => x.Key).OrderBy(x => x).ToList();

                    foreach (var i1 in patchIds)
                    {
                        var g = grps.First(x => x.Key == i1);

                        g.ToList().ForEach(graph =>
                        {
                            tfrag += 1;
                            if(i != graph.Fragment)
                            {
                              //確保不是第一片才加原片
                              result.AppendLine($"(原片: ST: {tStep}) (原片: FG: {tfrag}) Pid:{graph.Pid}  Fragment:{graph.Fragment}");
                            }                            
                            result.Append(ToStringByGunner(graph.Points).ToString());
                        });
                        tfrag -= 1;
                    }
                }
                //換步之前
                tStep = i;
            }
            result.AppendLine("N");
            return result.ToString();
        }

        public void Send(string plt, Action<string> log = null)
        {
            throw new Exception("Deprecated In V4");
        }

        /// <summary>
        /// 轉成打孔器底片據格式
        /// </summary>
        /// <returns></returns>
        private StringBuilder ToStringByGunner(List<PltPoint3> points)
        {
            var x1 = points.Min(x => x.X);
            var y1 = points.Min(x => x.Y);
            var p = new StringBuilder();

            for (var i = 0; i < points.Count; i++)
            {
                p.Append("Y");
                p.AppendFormat("I{0}X", points[i].X - x1);
                p.AppendFormat("I{0}Y", points[i].Y - y1);
                if (i == 0)
                    p.AppendLine("S");
                else if (i == points.Count - 1)
                    p.AppendLine("L");
                else
                    p.AppendLine();
            }

            return p;
        }
    }
}
