/*
 * Reads HPGL plot text (the .plt a cutter takes) into strokes. Commands end with ';' or a line
 * break; PU lifts the pen, PD lowers it, PA and PR switch between absolute and relative
 * coordinates, and every other command is skipped. Each pen-down run becomes one PltGraph3 that
 * starts at the point where the pen went down. Coordinates stay in plotter units.
 */
using CanvasView;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CanvasView.Shape3D
{
    public static class PltTool
    {
        static readonly Regex number = new Regex(@"[-+]?\d*\.?\d+(?:[eE][-+]?\d+)?");

        public static List<PltGraph3> GetPltGraph(string content)
        {
            var graphs = new List<PltGraph3>();
            PltGraph3 cur = null;
            double x = 0, y = 0;
            bool down = false, relative = false;
            foreach (var raw in content.Split(';', '\r', '\n'))
            {
                var cmd = raw.Trim();
                if (cmd.Length < 2) continue;
                var op = cmd.Substring(0, 2).ToUpperInvariant();
                switch (op)
                {
                    case "PU": down = false; cur = null; break;
                    case "PD": down = true; break;
                    case "PA": relative = false; break;
                    case "PR": relative = true; break;
                    default: continue;
                }
                var nums = number.Matches(cmd.Substring(2)).Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToList();
                for (int i = 0; i + 1 < nums.Count; i += 2)
                {
                    double nx = relative ? x + nums[i] : nums[i];
                    double ny = relative ? y + nums[i + 1] : nums[i + 1];
                    if (down)
                    {
                        if (cur == null)
                        {
                            cur = new PltGraph3 { Id = graphs.Count + 1 };
                            cur.Add(new PltPoint3(x, y));
                            graphs.Add(cur);
                        }
                        cur.Add(new PltPoint3(nx, ny));
                    }
                    x = nx; y = ny;
                }
            }
            return graphs;
        }
    }
}
