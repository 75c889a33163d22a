/*
 * Stand-in for the pen-factory strip-cut library the Saga output calls (the vendor DLL can't be had
 * here). It writes plain HPGL: "IN;", then for each strip in key order and each stroke in it
 * "PU x,y;" to the first point and "PD x,y,...;" through the rest, then "PU;". Command keeps every
 * strip where it lies; CommandPad moves strip k back by k * SplitValue (the strip width) so each
 * strip starts at the pad's left edge. Rdmegdf ends with "PU0,0;" (return to zero). Coordinates
 * are rounded to whole plotter units. The other settings are kept as given and not used.
 */
using Common.FARXWT;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Common.XWT
{
    public class XWTFAR
    {
        public bool IsPolygonShow { get; set; }
        public double SplitValue { get; set; }
        public double SplitX { get; set; }
        public double ScanMargins { get; set; }
        public double ZoomFirstTravelX { get; set; }
        public double ZoomFirstTravelX2 { get; set; }

        public FARXWTOutput Command(FARXWTInput input) { return Build(input, false); }

        public FARXWTOutput CommandPad(FARXWTInput input) { return Build(input, true); }

        FARXWTOutput Build(FARXWTInput input, bool pad)
        {
            var sb = new StringBuilder("IN;");
            foreach (var strip in input.Graphs.OrderBy(g => g.Key))
            {
                var dx = pad ? -strip.Key * SplitValue : 0;
                foreach (IEnumerable stroke in strip)
                {
                    var pts = stroke.Cast<object>().Select(p => Tuple.Create(Read(p, "X") + dx, Read(p, "Y"))).ToList();
                    if (pts.Count == 0) continue;
                    sb.Append("PU").Append(Xy(pts[0])).Append(';');
                    if (pts.Count > 1)
                        sb.Append("PD").Append(string.Join(",", pts.Skip(1).Select(Xy))).Append(';');
                }
            }
            sb.Append("PU;");
            var text = sb.ToString();
            return new FARXWTOutput { Rdmegdl = text, Rdmegdf = text + "PU0,0;" };
        }

        static double Read(object p, string name)
        {
            return Convert.ToDouble(p.GetType().GetProperty(name).GetValue(p), CultureInfo.InvariantCulture);
        }

        static string Xy(Tuple<double, double> p)
        {
            return Math.Round(p.Item1).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(p.Item2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
