/*
 * Turns grouped outline graphs into one string of point commands. The list overload moves every
 * graph's points so the whole set shares one origin and rounds them to two decimals. TenethBuilder
 * then writes each point as a d-command. The fragment overload takes a key range of groups and
 * splits it into splitY horizontal bands and splitX columns, passing each column selection to the
 * optional func.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CanvasView.Printer
{
    internal class GraphCommand
    {
        /// <summary>
        /// 拼接
        /// </summary>
        public static string TenethBuilde(List<IGrouping<int, PltGraph3>> fragments, double splitX=0,double splitY=0, PltPoint3 origin = null,Func<List<PltGraph3>,List<PltGraph3>> func=null, int? startFragment = null, int? endFragment=null)
        {
            // FindIndex gives -1 when no group has the requested key. endIndex is exclusive, so
            // the group holding the end key is not included in the range.
            int startIndex = startFragment.HasValue ? fragments.FindIndex(it => it.Key == startFragment.Value) : 0,
               endIndex = endFragment.HasValue ? fragments.FindIndex(it => it.Key == endFragment.Value): fragments.Count;
            List<List<PltGraph3>> list = new List<List<PltGraph3>>();
            if (splitX != 0 && splitY!=0)
            {
                { 
                    
                    //先化成二维的坐标
                    for (int i =startIndex;i<endIndex; i++)
                    {
                        // Within a fragment, graphs are ordered by origin Y and then by origin X,
                        // so Skip(u).Take(1) below picks the u-th graph in that order.
                        list.Add(fragments[i].OrderBy(g => g.Origin.Y).ThenBy(g=>g.Origin.X).ToList());
                    }
                    // row is the number of fragments in each band: 10 fragments with splitY 3 give
                    // row 4, so the bands cover indexes 0-3, 4-7 and 8-9.
                    int row = Convert.ToInt32(Math.Ceiling(list.Count / splitY));
                    for (int m=0;m<splitY;m++)
                    {
                        // Stops when a band would start past the last fragment, which happens when
                        // splitY is larger than the fragment count: 2 fragments with splitY 3 give
                        // row 1, and m = 2 stops here.
                        if (m * row >= list.Count) break;
                        var nums= list.GetRange(m*(row), Math.Min((m+1)*row,list.Count)-m*row);
                        for(int u=0;u<splitX;u++)
                        {
                            // Column u takes the u-th graph of every fragment in the band that has one.
                            var grs = nums.SelectMany(it=>it.Skip(u).Take(1));
                            if(null!=func)
                            {
                                grs = func(grs.ToList());
                            }
                            Console.WriteLine("yys "+ grs.Count());
                        }
                           
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// 拼接烧录命令
        /// </summary>
        public static string TenethBuilde(List<PltGraph3> graphs,PltPoint3 origin=null, string prefixes=null, string suffix=null)
        {
            // x and y are the gaps between the requested origin (0 when none is given) and the
            // smallest graph origin. graphs must not be empty, because Min throws on an empty
            // sequence.
            double x = Math.Abs((origin?.X ?? 0) - graphs.Min(g => g.Origin.X)), y = Math.Abs((origin?.Y??0) - graphs.Min(g => g.Origin.Y));
            // Each point is measured from its own graph's origin, with signs dropped, and the
            // shared offset is added. With no origin, a graph at Origin.X 5 (the minimum) and a
            // point at X 7 give |7 - 5| + 5 = 7. The commands sit between the prefix and suffix.
            return (prefixes ?? _tenethPrefixes) + TenethBuilder(graphs.SelectMany(
                g => g.GetPoints().Select(
                    p => new PltPoint3(
                        Math.Round(Math.Abs(p.X - g.Origin.X) + x, 2),
                        Math.Round(Math.Abs(g.Origin.Y - p.Y) + y, 2))
                )).ToList())
                + ";" + (suffix ?? _tenethSuffix);

        }

        private const string _tenethPrefixes = ";:H A L0 ECN U U0,0;";
        private const string _tenethSuffix = "@;";

        /// <summary>
        /// Points are cut into groups of nine, but SelectMany flattens them again, so the result is
        /// one d-command per point in input order. Each value is written with two decimals in
        /// invariant culture, and the commands are joined by ';': (1, 2.5) and (3, 4) give
        /// "d1.00,2.50;d3.00,4.00". An empty list gives an empty string.
        /// </summary>
        public static string TenethBuilder(List<PltPoint3> points)
        {
            return string.Join(";",
                Enumerable.Range(0, (points.Count + 8) / 9)
                .Select(it => points.Skip(9 * it).Take(9)
                .Select(p1 => p1.X.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "," + p1.Y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)))
                .SelectMany(it => it.Select(c => string.Format("d{0}", c))));
        }
    }
}
