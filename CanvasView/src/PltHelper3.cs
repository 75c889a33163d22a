/*
 * Parses plotter text into PltGraph3 shapes of PltPoint3 points and writes them back, and supplies
 * in-place geometry on point lists: extent, mirroring, moving, rotation and point-in-polygon
 * tests. GetGraphs splits the text on PP1/PP2 markers, fills graphs from the segments that follow
 * name, PG and P1 markers, drops empty graphs and shifts all points together by the bounding info.
 * Every geometry method changes the PltPoint3 objects it is given, so lists that share those
 * objects, such as ones built with SelectMany, move together. Rotate is built on MirroringX,
 * MirroringY and MoveByXY.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Clipper2Lib;
using System.Text.RegularExpressions;

namespace CanvasView
{
    /// <summary>
    /// PLT格式工具
    /// </summary>
    public class PltHelper3
    {

        /// <summary>
        /// 建立迴聲的圖紙的List
        /// </summary>
        /// <param name="data">PltFile[]</param>
        /// <param name="cardinality">是否修正尺寸</param>
        /// <param name="width">左-右</param>
        /// <param name="height">上-下</param>
        public static List<PltGraph3> GetGraphs(byte[] data, bool cardinality = false, int width = 0, int height = 0, Encoding encoding = null)
        {
            // Bytes are decoded by GetContentString before parsing. cardinality, width and height
            // are only passed along, and the string overload never reads them.
            return GetGraphs(GetContentString(data, encoding), cardinality, width, height);
        }

        /// <summary>
        /// 建立迴聲的圖紙的List
        /// </summary>
        /// <param name="content">plt檔案</param>
        /// <param name="cardinality">是否修正尺寸</param>
        /// <param name="width">左-右</param>
        /// <param name="height">上-下</param>
        /// <param name="encoding"></param>
        public static List<PltGraph3> GetGraphs(string content, bool cardinality = false, int width = 0, int height = 0, Encoding encoding = null)
        {
            string PPPPP = null;
            var graphs = new List<PltGraph3>();
            // Empty text yields no segments, so the method returns an empty list, and a null
            // content throws.
            var lines = content.Split(new string[] { "PP1", "PP2" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0)
                return graphs;

            // Get id, name, pagecode rules
            Regex regex = new Regex(@"PPP(\d+),NAME(.+)");
            // The id is taken once from the first PPP followed by eight digits anywhere in the
            // text. Without one, "0000" parses to 0, and every graph built below gets that same
            // pid.
            Match gidmatch = Regex.Match(content, "PPP(\\d{8})");
            if (gidmatch.Success)
            {
                PPPPP = gidmatch.Groups[1].Value;
            }
            else
            {
                PPPPP = "0000";
            }
            //PG rule
            Regex regexpg = new Regex("PG[ ]{13}(\\d*)");
            Match pgidmatch = Regex.Match(content, "PG[ ]{13}(\\d*)");
            //Get all number
            Regex regexim = new Regex(@"\d+");

            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                // A segment may match several markers, and each matching branch below runs for it.
                var matchName = regex.Match(line);
                var matchpg = regexpg.Match(line);
                var matchpgatss = regexim.Match(line);
                var pid = int.TryParse(PPPPP, out var id) ? id : 0;
                if (matchName.Success) //圖紙note
                {
                    var g = new PltGraph3();
                    g.Pid = pid;
                    g.Fragment = pid;
                    graphs.Add(g);
                }

                if (matchpg.Success) // Create id
                {
                    // The count of digit runs decides how many following segments are read as
                    // points. For example, a count of 6 gives (6 - 2) / 2 = 2 segments, and the
                    // loop index moves forward past the segments it consumes.
                    var imPPCS = regexim.Matches(line);//data or pcb numbers
                    graphs.Add(new PltGraph3 { Pid = pid, Id = pid, Fragment = pid });


                    i += Math.Max(imPPCS.Count - 1, 0);

                    if (imPPCS.Count >= 4)
                    {
                        var dividedCount = (imPPCS.Count - 2) / 2;

                        for (var j = 0; j < dividedCount; j++)
                        {
                            i += 1;
                            var next = lines[i];

                            // Each non-blank line of a segment is split on commas into X and Y. A
                            // field that does not parse becomes 0, and values are rounded to 10
                            // decimal places.
                            var pt = next.Trim().Replace("\t\t\t", "\t").Split('\n', '\r')
                                .Where(s => string.IsNullOrWhiteSpace(s) == false)
                                .Select(s => s.Split(','))
                                .Select(s => new PltPoint3
                                {
                                    X = double.TryParse(s[0].Trim(), out var x) ? Math.Round(x, 10) : 0,
                                    Y = double.TryParse(s[1].Trim(), out var y) ? Math.Round(y, 10) : 0
                                })
                                .ToList();
                            graphs.Last().Points.AddRange(pt);
                        }
                    }
                }


                if (matchName.Success == false &&
                    matchpg.Success == false &&
                    line.StartsWith("P1"))//point
                {
                    // The check looks for Pid 9999, which no graph here carries, so every P1 block
                    // gets its own graph inserted at index 0 (the last block comes first) and its
                    // points go there.
                    if (graphs.Find(g => g.Pid == 9999 && g.Fragment == 99990) == null)
                        graphs.Insert(0, new PltGraph3 { Pid = pid, Id = pid, Fragment = 99990 });

                    var points = new List<PltPoint3>();
                    for (var n = 1; n < 100000; n++)
                    {
                        // Reading stops at the end of the input, before a segment containing
                        // "P{n})" for the current counter n, or at a blank segment. These
                        // coordinates are not rounded.
                        if (i + 1 >= lines.Length || lines[i + 1].Contains($"P{n})"))
                            break; // 下一筆座標資訊
                        else
                            i += 1;

                        if (lines[i].Trim().IsEmpty())
                            break;

                        var textSplit = lines[i].Trim().Replace("\t\t\t", "\t").Split('\n', '\r')
                       .Where(s => string.IsNullOrWhiteSpace(s) == false)
                       .Select(s => s.Split(','))
                       .ToList();

                        points.AddRange(textSplit
                            .Select(s => new PltPoint3
                            {
                                X = double.TryParse(s[0].Trim(), out var x) ? x : 0,
                                Y = double.TryParse(s[1].Trim(), out var y) ? y : 0
                            }));
                    }

                    graphs[0].Points.AddRange(points);
                }
            }

            // Graphs without points are dropped here, including the empty headers created for NAME
            // lines.
            graphs.RemoveAll(x => x.Points.IsEmpty());

            var allPoints = graphs.SelectMany(g => g.Points).ToList();
            var bound = allPoints.GetBoundingInfo();

            // ToList copies only references, so shifting this list moves the points inside the
            // graphs. Every point is moved by the negated X and Y of GetBoundingInfo.
            MoveByXY(
                points: graphs.SelectMany(g => g.Points).ToList(),
                x: bound.X * -1,
                y: bound.Y * -1);

            return graphs;
        }

        /// <summary>
        /// 轉換為Plt格式
        /// </summary>
        public static string GetContent(List<PltGraph3> graphs)
        {
            var str = new StringBuilder();

            foreach (var g in graphs)
            {
                if (g.Id <= 9997)
                {
                    str.AppendFormat("PPP{0:00000000},NAME\r\n", g.Id);
                    str.AppendFormat("PP1\r\n\r\n");
                }

                //PP2

                #region 組出PP2

                var points = g.Points;

                for (var i = 1; i <= points.Count; i++)
                {
                    str.AppendFormat("P{0}) ", i);
                    str.Append(points[i - 1].X);
                    str.Append(",");
                    str.Append(points[i - 1].Y);
                    str.Append(",");
                    str.Append("\r\n\r\n");
                }

                #endregion
            }

            return str.ToString();
        }

        /// <summary>
        /// 轉換為Plt格式
        /// </summary>
        public static string GetContent(List<PltPoint3> points)
        {
            var str = new StringBuilder();
            for (var i = 1; i <= points.Count; i++)
            {
                str.AppendFormat("P{0}) ", i);
                str.Append(points[i - 1].X);
                str.Append(",");
                str.Append(points[i - 1].Y);
                str.Append(",");
                str.Append("\r\n\r\n");
            }

            return str.ToString();
        }

        /// <summary>
        /// 尺寸範圍
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Rectangle GetBound(byte[] data)
        {
            return GetBound(GetContentString(data));
        }

        /// <summary>
        /// 尺寸範圍
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static Rectangle GetBound(string content)
        {
            var graphs = GetGraphs(content);

            return GetBound(graphs);
        }

        /// <summary>
        /// 尺寸範圍
        /// </summary>
        /// <param name="graphs"></param>
        /// <returns></returns>
        public static Rectangle GetBound(List<PltGraph3> graphs)
        {
            var allPoints = graphs.SelectMany(g => g.Points).ToList();
            return GetBound(allPoints);
        }

        /// <summary>
        /// 尺寸範圍
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Rectangle GetBound(IEnumerable<PltPoint3> points)
        {
            var right = points.Max(p => p.X);
            var bottom = points.Max(p => p.Y);

            return new Rectangle { X = (int)right, Y = (int)bottom };
        }

        /// <summary>
        /// X軸翻轉
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static void MirroringX(List<PltPoint3> points)
        {
            //移轉到原點
            var xTemp = points.Min(p => p.X);
            // Both branches of each ternary work out to the negated minimum: a minimum of -3
            // shifts by 3, and a minimum of 5 shifts by -5. This puts the smallest X and Y at
            // zero.
            var yTemp = points.Min(p => p.Y);
            MoveByXY(points, xTemp < 0 ? Math.Abs(xTemp) : xTemp * -1, yTemp < 0 ? Math.Abs(yTemp) : yTemp * -1);

            //翻轉
            var width = points.Max(p => p.Y);
            foreach (var p in points)
            {
                // After the shift every Y is between 0 and the largest Y, so each value becomes
                // largest minus itself. With a largest Y of 10, Y 2 becomes 8. This flips Y values
                // top to bottom, despite the name.
                p.Y = p.Y - width < 0 ? Math.Abs(p.Y - width) : (p.Y - width) * -1;
            }

            //移正
            yTemp = points.Min(p => p.Y);
            MoveByXY(points, 0, yTemp < 0 ? Math.Abs(yTemp) : yTemp * -1);
        }

        /// <summary>
        /// Y軸翻轉
        /// </summary>
        /// <param name="graphs"></param>
        /// <returns></returns>
        public static void MirroringY(List<PltGraph3> graphs)
        {
            foreach (var g in graphs)
                MirroringY(g.Points);
        }

        /// <summary>
        /// Y軸翻轉
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static void MirroringY(List<PltPoint3> points)
        {
            //移轉到原點
            var xTemp = points.Min(p => p.X);
            // Only X is moved to start at zero, and Y is left as it is.
            MoveByXY(points, xTemp < 0 ? Math.Abs(xTemp) : (xTemp * -1), 0);

            //翻轉
            var Right = points.Max(p => p.X);
            foreach (var p in points)
            {
                // With the largest X at 10, X 3 becomes 7. This flips X values left to right while
                // the smallest X stays at zero.
                p.X = p.X - Right < 0 ? Math.Abs(p.X - Right) : (p.X - Right) * -1;
            }

            //移正
            xTemp = points.Min(p => p.X);
            MoveByXY(points, xTemp < 0 ? Math.Abs(xTemp) : xTemp * -1, 0);
        }

        /// <summary>
        /// 移動到座標
        /// </summary>
        /// <param name="points"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static void MoveToXY(List<PltPoint3> points, double x, double y)
        {
            //找出目前左下界線到座標0
            var currMinX = points.Min(p => p.X) * -1;
            // currMinX and currMinY hold the negated minima, so adding them moves the lower-left
            // corner to zero.
            var currMinY = points.Min(p => p.Y) * -1;
            //透過點陣圖校正
            double left = 0.0;
            double bottom = 0.0;
            //#20220506 pixel 未定 in file cpp:  dimension_div_size_num_4_manual_output
            if (currMinX != 0.0F && currMinY != 0.0F)
                left = BitmapCorrect.Current.Left / Math.Abs(currMinX);
            if (currMinY != 0.0F)
                bottom = BitmapCorrect.Current.Bottom / Math.Abs(currMinY);
            //挪正 x 與 y到0,0
            MoveByXY(points,
                currMinX + ((x - left <= 0) ? 0 : x - left),
                currMinY + ((y - bottom <= 0) ? 0 : y - bottom));

        }

        /// <summary>
        /// 移動x和y
        /// </summary>
        /// <param name="points"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static void MoveByXY(List<PltPoint3> points, double x, double y)
        {
            foreach (var p in points)
            {
                p.X += x;
                p.Y += y;
            }
        }

        /// <summary>
        /// 轉換度數
        /// </summary>
        /// <param name="points"></param>
        /// <param name="angle"></param>
        /// <param name="originType"></param>
        /// <returns></returns>
        public static void Rotate(List<PltPoint3> points, double angle, PltRotateType3 originType = PltRotateType3.SelfCetner, Point? originPoint = null)
        {
            //自體旋轉基準於最左下角為原點
            var rotateOrigin = GetBound(points);
            if (originType == PltRotateType3.SelfCetner)
                rotateOrigin = points.GetBoundingInfo();
            else if (originType == PltRotateType3.Origin)
                rotateOrigin = new Rectangle();
            else if (originType == PltRotateType3.CustomEntity)
                rotateOrigin = new Rectangle() { X = (int)originPoint.Value.X, Y = (int)originPoint.Value.Y };

            // Both flips move the shape so it starts at zero before rotating, and the two flips
            // after rotating anchor it at zero again.
            MirroringY(points);
            MirroringX(points);

            var radians = angle * Math.PI / 180;
            foreach (var p in points)
            {
                // The rotated offsets are stored without adding the origin back. At 90 degrees, an
                // offset of (1,0) becomes about (0,1).
                var dX = p.X - rotateOrigin.X;
                var dY = p.Y - rotateOrigin.Y;

                p.X = (dX * Math.Cos(radians)) - (dY * Math.Sin(radians));
                p.Y = (dY * Math.Cos(radians)) + (dX * Math.Sin(radians));
            }

            MirroringY(points);
            MirroringX(points);
        }

        /// <summary>
        /// 點是否在線條區內
        /// </summary>
        /// <param name="graphs"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool PointContains(PltPoint3 point, List<PltPoint3> graphs)
        {
            // Coordinates are truncated to whole numbers before the Clipper test, so fractions are
            // lost.
            var paths = new Paths64() { new Path64(graphs.Select(g => new Point64((long)g.X, (long)g.Y))) };
            var path = new Path64() { new Point64((long)point.X, (long)point.Y) };

            // Only IsInside counts, so a point lying on an edge or a vertex returns false.
            return path.All(p => Clipper.PointInPolygon(p, paths[0]) == PointInPolygonResult.IsInside);
        }

        /// <summary>
        /// 修正內容字串
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string ContentTrim(string content)
        {
            // Fix file content
            var result = new StringBuilder(content);
            // Control characters are mapped to NUL, and then NULs in front of P1, PP, PG and P
            // markers are removed. The triple and double NUL forms are replaced first, so each
            // marker loses all the NULs before it.
            result.Replace('\x1A', '\x00');
            result.Replace('\f', '\x0C');
            result.Replace("\x00C;", "");
            result.Replace('\x0C', '\x00');
            result.Replace("\x00\x00\x00P1", "P1");
            result.Replace("\x00\x00P1", "P1");
            result.Replace("\x00P1", "P1");
            result.Replace("\x00PP", "PP");
            result.Replace("\x00PG", "PG");
            result.Replace("\x00P", "P");
            return result.ToString();
        }

        /// <summary>
        /// 建立PltContent
        /// </summary>
        /// <param name="data">PltFile[]</param>
        /// <param name="encoding"></param>
        private static string GetContentString(byte[] data, Encoding encoding = null)
        {
            //#20220423 bytes to str
            return encoding == null
                ? Encoding.Default.GetString(data)
                : encoding.GetString(data);
        }


    }

    /// <summary>
    /// 圖紙
    /// </summary>
    public partial class PltGraph3 : List<PltPoint3>
    {
        public int Id { get; set; }

        public int Pid { get; set; }

        public int Fragment { get; set; }

        public double BoundLeft { get; set; }
        public double BoundRight { get; set; }
        public double BoundTop { get; set; }
        public double BoundBottom { get; set; }

        /// <summary>
        /// The graph is its own point list, so the parser can call AddRange without a null check.
        /// </summary>
        public List<PltPoint3> Points => this;

        public PltGraph3()
        {
        }
    }

    /// <summary>
    /// 座標
    /// </summary>
    public partial class PltPoint3
    {
        public PltPoint3()
        {

        }

        public PltPoint3(PltPoint3 point)
        {
            X = point.X;
            Y = point.Y;
        }

        public PltPoint3(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public bool SameAs(PltPoint3 p)
        {
            // Compares absolute values times 100, truncated to int. This makes 1.234 and 1.239
            // equal (both 123), and the sign is ignored, so 1.5 matches -1.5.
            return (int)(Math.Abs(X * 100)) == (int)(Math.Abs(p.X * 100)) &&
                   (int)(Math.Abs(Y * 100)) == (int)(Math.Abs(p.Y * 100));
        }

        public PltPoint3 Copy()
        {
            return new PltPoint3()
            {
                X = this.X,
                Y = this.Y,
            };
        }
    }

    static class IsNullOrEmpty
    {
        /// <summary>
        /// Whitespace-only strings count as empty here, as well as null and "".
        /// </summary>
        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        public static bool NotEmpty(this string str)
        {
            return string.IsNullOrWhiteSpace(str) == false;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            // Collections are checked through Count without being enumerated, and other sequences
            // stop after the first element.
            var coll = source as ICollection<T>;
            if (coll != null)
            {
                return coll.Count == 0;
            }
            else
            {
                return !source.Any();
            }
        }
    }
}
