/*
 * The print window's view model on the canvas the window was opened over (SelectPrintWindow
 * .MainView): the design read as pattern text, the strip lines of the chosen step, the per-outline
 * device text of the KPolygon families, and the A4 picture. A class of its own, so the view
 * model's own code holds no WPF type.
 */
using CanvasView.Design.View;
using Common.UIFrame.Control;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CanvasView.ViewModel
{
    internal static class SelectPrintCanvas
    {
        private static CanvasEx View(object mark) => ((SelectPrintWindow)mark).MainView;

        /// <summary>
        /// The outlines on the canvas (groups stand for their members, which are on it too).
        /// </summary>
        private static List<KPolygon> Outlines(object mark) => View(mark).Children.OfType<KPolygon>().Where(p => !(p is GroupPolygon) && p.Count >= 2).ToList();

        public static string Read(object mark)
        {
            return SelectPrintWindowViewModel.PatternText(Outlines(mark).Select(p =>
            {
                var pts = p.Points.Select(v => v.ToPoint()).ToList();
                if (p.IsClosed && pts.Last() != pts[0]) pts.Add(pts[0]);
                return pts;
            }));
        }

        public static void DrawStrips(object mark, double step)
        {
            View(mark).cuttingLeft = Outlines(mark).SelectMany(p => p.Points).Select(v => v.X).DefaultIfEmpty().Min();
            View(mark).cuttingStep = step;
            View(mark).DrawAll();
        }

        public static void ClearStrips(object mark)
        {
            View(mark).ClearData();
        }

        public static string OutlineCommand(object mark, string mode)
        {
            var text = new StringBuilder();
            // A Summa block ends at PL_END without its line break: each ends its line here.
            foreach (var p in Outlines(mark))
                if (mode == SelectPrintWindowViewModel.Summa) text.AppendLine(p.ToStringBySummaV2().ToString());
                else text.Append(mode == SelectPrintWindowViewModel.Graphtec ? p.ToStringByGraphtec() : p.ToDMPL());
            return text.ToString();
        }

        public static void SaveImage(object mark, string file)
        {
            new A4Generator().SaveImage(View(mark), Outlines(mark), file);
        }
    }
}
