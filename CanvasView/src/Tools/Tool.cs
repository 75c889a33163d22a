/*
 * Static geometry toolkit for the canvas designer, working on WPF Point and Rect, System.Drawing
 * points and the KPoint/KPolygon types. Most overloads convert their inputs to one form and
 * forward to a single core routine: distance overloads end in GetLength(KPoint, KPoint), angle
 * helpers in PointToAngle(KPoint, KPoint), point-in-polygon checks in IsInPolygon(Point, Point[]),
 * and line-side tests in the IsLeft family. Angles are in degrees, measured from the screen-up
 * direction with screen Y growing downward, and convert through ToRadians. The only shared state
 * is the public static accuracy tolerance read by Find and the AllBrushes palette; no method
 * depends on a particular call order.
 */
using Common.UIFrame.Control.List;
using CanvasView.Design;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CanvasView.LineMode;
using System.IO;
using CanvasView.Tools;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using Clipper2Lib;
using Point = System.Windows.Point;

namespace CanvasView.Tools
{
    public static class Tool
    {
        /// <summary>
        /// Distance tolerance, in coordinate units, within which Find accepts a polygon vertex as a
        /// match. It is public and static, so changing it affects every caller.
        /// </summary>
        public static int accuracy = 4;
        /// <summary>
        /// Shoelace formula: sums the cross product of each vertex with the next, wrapping the last
        /// back to the first, then halves the absolute total, so winding direction does not matter.
        /// Example: the square (0,0),(2,0),(2,2),(0,2) gives 0+4+4+0 = 8, so the area is 4. Empty
        /// input gives 0. The List&lt;Point&gt;, List&lt;KPoint&gt; and PList&lt;KPoint&gt;
        /// overloads below repeat the same loop.
        /// </summary>
        public static double GetPolygonArea(PList<Point> points)
        {
            double area = 0;
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                area = area + ((points[i].X * points[j].Y) - (points[j].X * points[i].Y));
            }
            area = area / 2.0;
            return Math.Abs(area);
        }
        /// <summary>
        /// Fixed palette of eight WPF brushes in a set order; the array is shared and any caller
        /// can write to it.
        /// </summary>
        public static System.Windows.Media.Brush[] AllBrushes = new System.Windows.Media.Brush[]{
            System.Windows.Media.Brushes.Blue,
            System.Windows.Media.Brushes.Pink,
            System.Windows.Media.Brushes.Red,
            System.Windows.Media.Brushes.CornflowerBlue,
            System.Windows.Media.Brushes.Cyan,
            System.Windows.Media.Brushes.DarkBlue,
            System.Windows.Media.Brushes.DarkCyan,
            System.Windows.Media.Brushes.DarkGoldenrod
        };
        /// <summary>
        /// Reports overlap when any tested corner of one rectangle passes QRect.Contain on the
        /// other's bounds. Otherwise it falls back to Rect.IntersectsWith, so rectangles crossing
        /// like a plus sign, with no corner inside the other, are also reported.
        /// </summary>
        public static bool IsOverlap(this Rect r1,Rect r2)
        {
            if(QRect.MakeRect(new Point(r1.Left,r1.Top),new Point(r1.Right,r1.Bottom)).Contain(r2.TopLeft)
                ||
                QRect.MakeRect(new Point(r1.Left, r1.Top), new Point(r1.Right, r1.Bottom)).Contain(r2.BottomLeft)
                ||
                QRect.MakeRect(new Point(r1.Left, r1.Top), new Point(r1.Right, r1.Bottom)).Contain(r2.BottomRight)
                ||
                QRect.MakeRect(new Point(r1.Left, r1.Top), new Point(r1.Right, r1.Bottom)).Contain(r2.TopRight)
                ||
                QRect.MakeRect(new Point(r2.Left, r2.Top), new Point(r2.Right, r2.Bottom)).Contain(r1.TopLeft)
                ||
                QRect.MakeRect(new Point(r2.Left, r2.Top), new Point(r2.Right, r2.Bottom)).Contain(new Point(r1.Left, r1.Top))
                ||
                QRect.MakeRect(new Point(r2.Left, r2.Top), new Point(r2.Right, r2.Bottom)).Contain(r1.BottomRight)
                ||
                QRect.MakeRect(new Point(r2.Left, r2.Top), new Point(r2.Right, r2.Bottom)).Contain(r1.TopRight)
                )
            {
                return true;
            }
           return r1.IntersectsWith(r2);//Rect相交
        }


        /// <summary>
        /// Builds p1's axis-aligned bounding box from its minimum and maximum coordinates, then
        /// returns true as soon as any point of p2 passes Contain on that box; the shapes' edges
        /// are never intersected. An empty p1 makes Min throw.
        /// </summary>
        public static bool IsOverLap(PList<KPoint> p1, PList<KPoint> p2)
        {
            QRect qr1 = QRect.MakeRect(new Point(p1.Min(str => str.X), p1.Min(str => str.Y)),
                new Point(p1.Max(str => str.X), p1.Max(str => str.Y)));
            return p2.Any(str=>qr1.Contain(str));
        }
        /// <summary>
        /// Converts each polygon to a Clipper2 PathD and returns true only when Clipper.IsPositive
        /// holds for every path, that is, when all paths have positive orientation. An empty list
        /// returns true.
        /// </summary>
        public static bool IsOverLap(List<KPolygon> pls)
        {
            return pls.ToList().Select(str => new PathD(str.Select(str2 => new PointD(str2.X, str2.Y)))).All(path => Clipper2Lib.Clipper.IsPositive(path));

        }
        /// <summary>
        /// Inclusive bounds test: a point on any edge of rct counts as inside.
        /// </summary>
        public static bool IsPointInRect(this Point pt, Rect rct)
        {
            return pt.X >= rct.Left && pt.X <= rct.Right && pt.Y >= rct.Top && pt.Y <= rct.Bottom;

        }
        public static double GetPolygonArea(List<Point> points)
        {
            double area = 0;
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                area = area + ((points[i].X * points[j].Y) - (points[j].X * points[i].Y));
            }
            area = area / 2.0;
            return Math.Abs(area);
        }
        public static double GetPolygonArea(List<KPoint> points)
        {
            double area = 0;
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                area = area + ((points[i].X * points[j].Y) - (points[j].X * points[i].Y));
            }
            area = area / 2.0;
            return Math.Abs(area);
        }

        public static double GetPolygonArea(PList<KPoint> points)
        {
            double area = 0;
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                area = area + ((points[i].X * points[j].Y) - (points[j].X * points[i].Y));
            }
            area = area / 2.0;
            return Math.Abs(area);
        }

        /// <summary>
        /// Reads a field by name through reflection, including non-public and static fields
        /// declared on the runtime type. When no field matches, GetField returns null and GetValue
        /// then throws NullReferenceException; a null instance throws at GetType.
        /// </summary>
        public static object GetInstanceField(this object instance, string fieldName)
        {
            Type type = instance.GetType();
            System.Reflection.BindingFlags bindFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            System.Reflection.FieldInfo field = type.GetField(fieldName, bindFlags);
            return field.GetValue(instance);
        }
        /// <summary>
        /// 
        /// 两点之间的长度
        /// 
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static double LengthToA(System.Drawing.Point from, System.Drawing.Point to)
        {
            // Euclidean distance between integer System.Drawing points; the differences are stored
            // as double, so the squares are taken in double.
            double d_cx = to.X - from.X;
            double d_cy = to.Y - from.Y;
            double d_sqr = Math.Sqrt(d_cx * d_cx + d_cy * d_cy);
            return d_sqr;
        }
        /// <summary>
        /// 
        /// 对字符串编码
        /// 
        /// </summary>
        /// <param name="dta"></param>
        /// <returns></returns>
        public static string ToPostString(this string dta)
        {
            // Builds the result by string concatenation. Characters with code 255 or below are
            // copied unchanged, and each character above 255 becomes its decimal code followed by
            // a comma, so a character with code 300 becomes "300,".
            string dtaStr = "";
            foreach (char d in dta)
            {
                int dc = Convert.ToInt32(d);
                if (dc > 255)
                {
                    dtaStr += dc.ToString() + ",";
                }
                else
                {
                    dtaStr += d;
                }
            }
            return dtaStr;
        }

        public static string FromPostString(string dta)
        {
            // dts1 collects characters until a comma arrives; the collected text is then parsed as
            // a character code and appended. Example: "300," yields the single character with code
            // 300. Text after the last comma is never appended, and collected text that is not a
            // number makes int.Parse throw.
            string dts = "";
            int i = 0;
            string dts1 = "";
            while (i < dta.Length)
            {
                char d = dta[i];
                if (d == ',')
                {
                    dts += (char)int.Parse(dts1);
                    dts1 = "";
                }
                else
                {
                    dts1 += d;
                }
                i++;
            }
            return dts;
        }

        /// <summary>
        /// 
        /// 在多边形中找到某个点，与start 的距离，如果相同，则是找到了
        /// 
        /// </summary>
        /// <param name="pl"></param>
        /// <param name="start"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static KPoint Find(this KPolygon pl, int start, KPoint p)
        {
            // d_min starts above any distance, so the first vertex within accuracy replaces start,
            // and so does each later one that is closer, through IndexOf, which finds the first
            // equal element; an exact hit is kept. The result is pl[start], so start must be a
            // valid index even when nothing matches.
            double d_min = double.MaxValue;
            foreach (KPoint pf in pl)
            {
                double d = Tool.GetLength(p, pf);
                if (d <= accuracy && d < d_min)
                {
                    d_min = d;
                    start = pl.IndexOf(pf);
                }
            }
            return pl[start];
        }

        /// <summary>
        /// 
        /// 中心点
        /// 
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public static Point Cent(this Rect rec)
        {
            // Centre of the rectangle: left plus half the width, top plus half the height.
            return new Point(rec.Left + rec.Width / 2d, rec.Top + rec.Height / 2d);
        }

        /// <summary>
        /// 
        /// 根据角度、长度 计算坐标点
        /// 
        /// </summary>
        /// <param name="Cent"></param>
        /// <param name="Angle"></param>
        /// <param name="Len"></param>
        /// <returns></returns>
        public static KPoint AngleToPoint(KPoint Cent, double Angle, double Len)
        {
            // The angle is in degrees, clockwise from screen-up: X grows with the sine and Y
            // shrinks with the cosine. The int casts round Y and truncate X toward zero, so the
            // result always has whole-number coordinates. Example: centre (0,0), angle 90, length
            // 10 gives (10,0); angle 0 gives (0,-10).
            double radians = ToRadians(Angle);
            int y2 = (int)(Math.Round(Cent.Y - (Len * Math.Cos(radians))));
            int x2 = (int)(Cent.X + ((Len * Math.Sin(radians))));
            return new KPoint(x2, y2);
        }
        public static Point AngleToPoint(Point Cent, double Angle, double Len)
        {
            // Goes through the KPoint overload, so the returned WPF point also has whole-number
            // coordinates.
            return AngleToPoint(Cent.GetKP(), Angle, Len).GetPoint();
        }

        public static bool GetPointIsInLine(Point pf, Point p1, Point p2, double range)
        {
            return GetPointIsInLine(pf.GetKP(), p1.GetKP(), p2.GetKP(), range);
        }
        /// <summary>
        /// 
        /// 与轨迹的距离
        /// 
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="q"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool onsegment(KPoint p1, KPoint p2, KPoint q, double range)
        {
            // Both tests must pass. First, q lies in the segment's bounding box grown by range on
            // every side. Second, the absolute cross-product expression, which equals twice the
            // area of triangle p1-p2-q, is at most range. This second test measures area rather
            // than perpendicular distance, so the allowed offset shrinks as the segment grows: for
            // a segment of length 10 and range 4, q may stray at most 0.4 from the line.
            return (((q.X >= (Math.Min(p1.X, p2.X) - range)) && (q.X <= (Math.Max(p1.X, p2.X) + range)))
             && ((q.Y >= (Math.Min(p1.Y, p2.Y) - range)) && (q.Y <= (Math.Max(p1.Y, p2.Y) + range))))
                        && (Math.Abs(((q.X * p1.Y) - (q.X * p2.Y)) + ((p1.X * p2.Y) - (p2.X * p1.Y)) + ((p2.X * q.Y) - (p1.X * q.Y))) <= range);
        }

        public static double Angle(Point cen, Point first, Point second)
        {
            return Angle(cen.GetKP(), first.GetKP(), second.GetKP());//计算两个线段的夹角
        }
        public static double Angle(KPoint cen, KPoint first, KPoint second)
        {
            // Each leg's direction comes from PointToAngle, so the result inherits that method's
            // conventions.
            double d1 = PointToAngle(cen, first);//计算第一个线段与y轴的夹角 --转角
            double d2 = PointToAngle(cen, second);//计算第二个线段与y轴的夹角 --转角
            // The difference is first normalised to [0,360). Whichever branch runs next, d becomes
            // 360 - d, so the returned -d lies in [-360, 0). Example: d1 90 and d2 0 give d = 90,
            // then 270, and the method returns -270.
            double d = d1 - d2;
            if (d < 0) d += 360;
            if (d < 180) d = 360 - d; else d = 360 - d;
            return -d;
        }
        public static Rect Expend(this Rect rec, double len)
        {
            // Grows the rectangle by len on every side, so width and height each grow by 2 * len.
            // A negative len large enough to make either of them negative makes the Rect
            // constructor throw.
            return new Rect(rec.Left - len, rec.Top - len, rec.Width + len * 2, rec.Height + len * 2);
        }

        public static bool GetPointIsInLine(KPoint pf, KPoint p1, KPoint p2, double range)
        {
            return onsegment(p1, p2, pf, range);
        }

        /// <summary>
        /// 
        /// 计算一个点、中心点 与Y轴负轴方向的方向 0-360度
        /// 
        /// </summary>
        /// <param name="Cent"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double PointToAngle(KPoint Cent, KPoint pt)
        {
            // x2 and y2 point from pt toward Cent. Math.Atan covers only -90 to 90 degrees, so 180
            // is added when x2 < 0; the result is then shifted by -90 and wrapped into [0,360).
            // Example: Cent (0,0) and pt (0,-10) give y2/x2 = +infinity, atan 90, result 0. pt
            // (10,-10) gives atan -45, plus 180 is 135, minus 90 is 45; pt (10,0) gives 90.
            // Identical points give 0/0, so the result is NaN.
            double x2 = Cent.X - pt.X;
            double y2 = Cent.Y - pt.Y;
            double d1 = Math.Atan(y2 / x2);//计算arctan三角函数
            d1 = d1 * 360d / (2d * Math.PI);
            if (x2 < 0)
            {
                d1 = d1 + 180;
            }
            d1 = d1 - 90;
            if (d1 < 0) d1 = d1 + 360;
            d1 = d1 % 360;
            return (d1);
        }
        public static double PointToAngle(Point Cent, Point pt)
        {
            return PointToAngle(Cent.GetKP(), pt.GetKP());
        }
        public static double PointToAngle(Point Cent, KPoint pt)
        {
            return PointToAngle(Cent.GetKP(), pt);
        }
        public static double PointToAngle(KPoint Cent, Point pt)
        {
            return PointToAngle(Cent, pt.GetKP());
        }

        public static double PointToAngle(KPoint Cent, KPoint pt, ref double lenth)
        {
            // Writes the distance to lenth through GetLength, then returns the same angle as the
            // two-argument overload.
            lenth = GetLength(Cent, pt);//长度
            return PointToAngle(Cent, pt);
        }
        public static double GetLength(KPoint Cent, KPoint pt)
        {
            double x = Cent.X - pt.X;
            double y = Cent.Y - pt.Y;
            // Uses CarmSqrt rather than Math.Sqrt, so every GetLength overload shares its
            // iterative approximation.
            double d = CarmSqrt(x * x + y * y);
            return d;
        }
        public static KPoint Distance(KPoint fm, KPoint to, double len)
        {
            //单位方向向量
            double fmcenty = fm.Y;
            double fmcentx = fm.X;
            double tox = to.X;
            double toy = to.Y;

            // Moves len units from fm toward to along the unit direction vector. Example: fm
            // (0,0), to (3,4), len 10 give d_len 5 and the point (6,8). When fm and to coincide,
            // d_len is 0 and both coordinates become NaN. A negative len moves away from to.
            var dx1 = (tox - fmcentx);
            var dy1 = (toy - fmcenty);

            var d_len = Math.Sqrt(dx1 * dx1 + dy1 * dy1);


            return new KPoint(fmcentx + (dx1 / d_len) * len, fmcenty + (dy1 / d_len) * len);
        }

        public static Point GetCent(KPoint Cent, KPoint pt)
        {
            // Midpoint of the two points.
            return new Point((Cent.X + pt.X) / 2d, (Cent.Y + pt.Y) / 2d);

        }

        public static Point GetCent(Point Cent, Point pt)
        {
            return new Point((Cent.X + pt.X) / 2d, (Cent.Y + pt.Y) / 2d);
        }
        public static bool SamePoint(KPoint p1, KPoint p2)
        {
            // Exact coordinate comparison with no tolerance.
            return (p1.X == p2.X) && (p1.Y == p2.Y);
        }

        public static double CarmSqrt(double x)
        {
            // The starting estimate comes from reinterpreting the bits of x as a long, halving
            // them and subtracting the result from a fixed constant. Twenty identical Newton steps
            // y = y * (1.5 - x/2 * y * y) then move y toward 1 / sqrt(x). The method returns 1 /
            // y, which approximates sqrt(x); for example, x = 25 gives about 5.
            long i;
            double x2, y;
            x2 = x * 0.5;
            y = x;
            // DoubleToInt64Bits and Int64BitsToDouble copy the raw IEEE 754 bits; no numeric
            // conversion takes place.
            i = BitConverter.DoubleToInt64Bits(y);
            i = 0x5fe6ec85e7de30daL - (i >> 1);
            y = BitConverter.Int64BitsToDouble(i);
            // Every line below is the same Newton step. The number of steps sets the final
            // precision, so removing any makes all GetLength results less exact.
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);


            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);


            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);

            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            y = y * (1.5 - x2 * y * y);
            return 1 / y;

        }

        public static double GetLength(Point Cent, Point pt)
        {
            return GetLength(Cent.GetKP(), pt.GetKP());
        }

        public static double GetLength(double x1, double y1, double x2, double y2)
        {
            // Builds two KPoints from the raw coordinates, so the result shares CarmSqrt's
            // approximation.
            return GetLength(new KPoint(x1, y1), new KPoint(x2, y2));
        }
        public static double GetLength(KPoint Cent, Point pt)
        {
            return GetLength(Cent, pt.GetKP());
        }


        public static double GetLength(Point Cent, KPoint pt)
        {
            return GetLength(Cent.GetKP(), pt);
        }
        public static KPoint Rotate(KPoint pt, KPoint Cent, double angle)
        {
            // Standard 2D rotation about Cent by angle degrees. With screen Y pointing down, a
            // positive angle turns the point clockwise on screen: pt (10,0) about (0,0) by 90
            // gives about (0,10).
            double x1 = (Math.Cos(ToRadians(angle)) * (pt.X - Cent.X)) - (Math.Sin(ToRadians(angle)) * (pt.Y - Cent.Y)) + Cent.X;
            double y1 = (Math.Sin(ToRadians(angle)) * (pt.X - Cent.X)) + (Math.Cos(ToRadians(angle)) * (pt.Y - Cent.Y)) + Cent.Y;
            return new KPoint(x1, y1);
        }

        public static KPoint[] PreViewRotate(KPolygon edit,KPoint cent,double angle)
        {
             // Returns rotated copies through Select and leaves edit.list untouched.
             return edit.list.Select(p =>
             {
                 return Tool.Rotate(p, cent, angle);
             }).ToArray();
        }
        public static void Rotate(KPolygon edit, KPoint cent, double angle)
        {
            // Unlike PreViewRotate, assigns the rotated X and Y to each point p of edit.list
            // instead of returning new points.
            edit.list.ForEach(p =>
            {
                var pt = Tool.Rotate(p, cent, angle);
                p.X = pt.X;
                p.Y = pt.Y;
            });
        }

        public static Point Rotate(KPoint pt, Point Cent, double angle)
        {
            // Same rotation formula as the KPoint overload, but returns a WPF Point and does no
            // rounding.
            double x1 = (Math.Cos(ToRadians(angle)) * (pt.X - Cent.X)) - (Math.Sin(ToRadians(angle)) * (pt.Y - Cent.Y)) + Cent.X;
            double y1 = (Math.Sin(ToRadians(angle)) * (pt.X - Cent.X)) + (Math.Cos(ToRadians(angle)) * (pt.Y - Cent.Y)) + Cent.Y;
            return new Point(x1, y1);
        }
        public static Point GetIntersection(Point lineFirstStar, Point lineFirstEnd, Point lineSecondStar, Point lineSecondEnd)
        {
            // 如果分母为0 则平行或共线, 不相交 
            double denominator = (lineFirstEnd.Y - lineFirstStar.Y) * (lineSecondEnd.X - lineSecondStar.X) - (lineFirstEnd.X - lineFirstStar.X) * (lineSecondEnd.Y - lineSecondStar.Y);
            // Parallel and collinear lines both land here and return (NaN, NaN), which callers can
            // detect with double.IsNaN. Any other result lies on the infinite lines and is not
            // necessarily inside either segment.
            if (denominator == 0)
            {
                return new Point(double.NaN, double.NaN);
            }
            // 线段所在直线的交点坐标
            double x = ((lineFirstEnd.X - lineFirstStar.X) * (lineSecondEnd.X - lineSecondStar.X) * (lineSecondStar.Y - lineFirstStar.Y)
             + (lineFirstEnd.Y - lineFirstStar.Y) * (lineSecondEnd.X - lineSecondStar.X) * lineFirstStar.X
              - (lineSecondEnd.Y - lineSecondStar.Y) * (lineFirstEnd.X - lineFirstStar.X) * lineSecondStar.X) / denominator;
            double y = -((lineFirstEnd.Y - lineFirstStar.Y) * (lineSecondEnd.Y - lineSecondStar.Y) * (lineSecondStar.X - lineFirstStar.X)
             + (lineFirstEnd.X - lineFirstStar.X) * (lineSecondEnd.Y - lineSecondStar.Y) * lineFirstStar.Y
              - (lineSecondEnd.X - lineSecondStar.X) * (lineFirstEnd.Y - lineFirstStar.Y) * lineSecondStar.Y) / denominator;
            // Example: lines (0,0)-(2,2) and (0,2)-(2,0) give denominator 8, x = 8 / 8 and y =
            // -(-8) / 8, so the result is (1,1).
            return new Point(x, y);
        }

        public static int GetIntersection(
    Point a, Point b,
    Point c, Point d, ref Point intersection)
        {
            Point pointo = new Point();

            // n1, n2 and d1 are cross products of the segment directions; n1 / d1 is the crossing's
            // place along a-b, so both coordinates step from a by it. They are computed before any
            // case check, so when d1 is 0 the ref result holds infinite or NaN values.
            double n1 = ((d.X - c.X) * (a.Y - c.Y) - (d.Y - c.Y) * (a.X - c.X));
            double n2 = ((b.X - a.X) * (a.Y - c.Y) - (b.Y - a.Y) * (a.X - c.X));
            double d1 = ((d.Y - c.Y) * (b.X - a.X) - (d.X - c.X) * (b.Y - a.Y));
            pointo.X = a.X + n1 / d1 * (b.X - a.X);
            pointo.Y = a.Y + n1 / d1 * (b.Y - a.Y);
            intersection = pointo;
            // The collinear test must come before the parallel test, because collinear lines also
            // have d1 = 0. Code 3 means both endpoints of one segment lie strictly on the same
            // side of the other segment's line. An endpoint exactly on a line makes the product 0,
            // so touching segments return 4.
            if (n1 == 0.0f && n2 == 0.0f && d1 == 0.0f)
                return 1;    //两线共线
            else if (d1 == 0.0f)
                return 2;    //两线平行
            else if (IsLeft(c, d, a) * IsLeft(c, d, b) > 0 || IsLeft(a, b, c) * IsLeft(a, b, d) > 0)
                return 3;    //交点不在线段上，或者是说两直线不相交

            else
                return 4;//两直线相交，且交点在线段上

        }
        public static bool IsInPolygon(KPoint pt, List<KPoint> pol)
        {
            // Converts to WPF points, passing every coordinate through float, so values lose
            // precision beyond about seven significant digits before the ray test.
            Point[] pl = new Point[pol.Count];
            for (int i = 0; i < pol.Count; i++)
            {
                pl[i] = new Point((float)pol[i].X, (float)pol[i].Y);
            }
            return IsInPolygon(new Point((float)pt.X, (float)pt.Y), pl);
        }
        public static bool IsInPolygon(Point pt, KPoint[] pol)
        {
            Point[] pl = new Point[pol.Length];
            for (int i = 0; i < pol.Length; i++)
            {
                pl[i] = new Point((float)pol[i].X, (float)pol[i].Y);
            }
            return IsInPolygon(new Point((float)pt.X, (float)pt.Y), pl);
        }

        public static bool IsInPolygon(Point pt, System.Windows.Media.PointCollection pol)
        {
            // The PointCollection is turned into an array and tested directly, without the float
            // conversion used by the other overloads.
            return IsInPolygon(pt, pol.ToArray());
        }
        public static bool IsInPolygon(KPoint pt, KPoint[] pol)
        {
            Point[] pl = new Point[pol.Length];
            for (int i = 0; i < pol.Length; i++)
            {
                pl[i] = new Point((float)pol[i].X, (float)pol[i].Y);
            }
            return IsInPolygon(new Point((float)pt.X, (float)pt.Y), pl);
        }
        
        public static bool IsInPolygon(Point pt, List<Point> pol)
        {
            Point[] pl = new Point[pol.Count];
            for (int i = 0; i < pol.Count; i++)
            {
                pl[i] = new Point((float)pol[i].X, (float)pol[i].Y);
            }
            return IsInPolygon(new Point((float)pt.X, (float)pt.Y), pl);
        }

        public static bool IsInPolygon(Point pt, Point[] pol)
        {
            // Even-odd ray casting toward +X. An edge counts when its Y range straddles pt.Y under
            // a half-open rule, so a vertex exactly at pt.Y is not counted twice and horizontal
            // edges are skipped. Each counted edge whose crossing X lies right of pt flips inside.
            // An empty polygon gives false, and points exactly on an edge may fall either way.
            bool inside = false;
            for (int i = 0, j = pol.Length - 1; i < pol.Length; j = i++)
            {
                if (((pol[i].Y > pt.Y) != (pol[j].Y > pt.Y))
                    && (pt.X < (pol[j].X - pol[i].X) * (pt.Y - pol[i].Y) / (pol[j].Y - pol[i].Y) + pol[i].X))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public static double IsLeft(KPoint P0, KPoint P1, KPoint P2)
        {
            // Cross product of P0->P1 and P0->P2. Positive and negative values mark opposite sides
            // of the line through P0 and P1, and 0 means collinear. The overloads below mix Point
            // and KPoint; those that name the third point cent rearrange the terms but compute the
            // same value.
            return (P1.X - P0.X) * (P2.Y - P0.Y) -(P2.X - P0.X) * (P1.Y - P0.Y);
        }

        public static double IsLeft(Point P0, KPoint P1, KPoint P2)
        {
            return (P1.X - P0.X) * (P2.Y - P0.Y) - (P2.X - P0.X) * (P1.Y - P0.Y);
        }
        public static double IsLeft(KPoint P0, Point P1, KPoint P2)
        {
            return (P1.X - P0.X) * (P2.Y - P0.Y) - (P2.X - P0.X) * (P1.Y - P0.Y);
        }
        public static double IsLeft(Point P0, Point P1, KPoint P2)
        {
            return (P1.X - P0.X) * (P2.Y - P0.Y) - (P2.X - P0.X) * (P1.Y - P0.Y);
        }
        public static double IsLeft(KPoint P0, KPoint P1, Point P2)
        {
            return (P1.X - P0.X) * (P2.Y - P0.Y) - (P2.X - P0.X) * (P1.Y - P0.Y);
        }
        public static double IsLeft(KPoint P0, Point P1, Point cent)
        {
            return (P1.X - P0.X) * (cent.Y - P0.Y) - (P1.Y - P0.Y) * (cent.X - P0.X);
        }
        public static double IsLeft(Point P0, KPoint P1, Point cent)
        {
            return (P1.X - P0.X) * (cent.Y - P0.Y) - (P1.Y - P0.Y) * (cent.X - P0.X);
        }
        public static double IsLeft(Point P0, Point P1, Point cent)
        {
            return (P1.X - P0.X) * (cent.Y - P0.Y) - (P1.Y - P0.Y) * (cent.X - P0.X);
        }
        /// <summary>
        /// 
        /// true 碰
        /// 
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static bool IsHitRect(Rect rect1, Rect rect2)
        {
            // Two axis-aligned rectangles hit unless one lies wholly above, below, left or right
            // of the other. The tests use <= and >=, so rectangles that only share an edge do not
            // count as hitting.
            return !((rect1.Bottom <= rect2.Top || rect1.Right <= rect2.Left) || (rect1.Left >= rect2.Right || rect1.Top >= rect2.Bottom));
        }
        public static bool IsInRect(Rect rect1, Rect rect2)
        {
            // True when rect1 lies entirely within rect2, edges included.
            return (rect1.Left >= rect2.Left) && (rect1.Right <= rect2.Right) && (rect1.Top >= rect2.Top) && (rect1.Bottom <= rect2.Bottom);
        }
        public static bool IsHitRectByPanel(Rect rect1, Rect pRect)
        {
            // Both rectangles move by the same -10000 on X and Y, so apart from floating-point
            // rounding the test below gives the same result as IsHitRect.
            rect1.X -= 10000;
            rect1.Y -= 10000;
            pRect.X -= 10000;
            pRect.Y -= 10000;
            return !((rect1.Bottom <= pRect.Top || rect1.Right <= pRect.Left) || (rect1.Left >= pRect.Right || rect1.Top >= pRect.Bottom));
        }

        public static bool IsInRect(Point pt, Rect rec)
        {
            // Delegates to Rect.Contains, which includes the edges.
            return rec.Contains(pt);
        }

        public static bool pointInPolygon(KPoint pt, List<KPoint> polygon)
        {
            // Only an empty list is rejected. With a single vertex, that vertex pairs with itself
            // as its only edge.
            if (polygon.Count == 0)
                throw new ArgumentException("polygon length must be greater than 3");
            bool retVal = false;
            // Walks each edge from polygon[q] to polygon[i]. q trails i and starts at the last
            // vertex, so the closing edge is included.
            for (int m = polygon.Count, q = m - 1, i = 0; i < m; q = i++)
            {
                KPoint p1 = polygon[q];
                KPoint p2 = polygon[i];
                // Edges whose endpoints both lie strictly on one side of pt's horizontal line are
                // skipped. For the rest, px is where the edge crosses that line, and pt exactly at
                // px returns true at once. An edge flips retVal only when one end lies above pt.Y
                // and the other at or below it, and the crossing lies right of pt.
                if ((p1.Y - pt.Y) * (p2.Y - pt.Y) <= 0)
                {
                    if (p1.Y - p2.Y != 0)
                    {
                        double px = (pt.Y - p1.Y) * (p1.X - p2.X) / (p1.Y - p2.Y) + p1.X;
                        if (pt.X - px == 0)
                            return true;
                        if (p1.Y - p2.Y > 0 && p1.Y - pt.Y > 0 && p2.Y - pt.Y <= 0)
                        {
                            if (pt.X - px > 0)
                                continue;
                            retVal = !retVal;
                        }
                        else if (p2.Y - p1.Y > 0 && p2.Y - pt.Y > 0 && p1.Y - pt.Y <= 0)
                        {
                            if (pt.X - px > 0)
                                continue;
                            retVal = !retVal;
                        }
                    }
                    else if ((p1.X - pt.X) * (p2.X - pt.X) < 0)
                        return true;
                }
            }
            return retVal;
        }

        public static bool IsOverLap(List<Point> p1, List<Point> p2)
        {
            // Converts both lists to KPoints, tagging each with its list index, and compares
            // bounding boxes through the KPoint overload.
            return IsOverLap(p1.Select((k, index) => new KPoint(k.X, k.Y, index)).ToList(),
                p2.Select((k, index) => new KPoint(k.X, k.Y, index)).ToList());
        }
        public static bool IsOverLap(List<KPoint> p1, List<KPoint> p2)
        {
            QRect qRect1, qRect2;
            // Returns true unless one bounding box lies wholly past the other on some side; the
            // comparisons are strict. An empty list makes Min throw InvalidOperationException.
            qRect1 = new QRect(new Point(p1.Min(str => str.X), p1.Min(str => str.Y)),
               new Point(p1.Max(str => str.X), p1.Max(str => str.Y)));
            qRect2 = new QRect(new Point(p2.Min(str => str.X), p2.Min(str => str.Y)),
               new Point(p2.Max(str => str.X), p2.Max(str => str.Y)));

            return !(qRect1.Top > qRect2.Bottom || qRect1.Bottom < qRect2.Top || qRect1.Left > qRect2.Right || qRect1.Right < qRect2.Left);
        }

        public static List<KPolygon> SubValues(this List<KPolygon> vls, int index, int len)
        {
            List<KPolygon> pls = new List<KPolygon>();
            // A null list yields an empty result. vls[index] is read before any range check, so
            // index must be valid.
            if (vls == null)
            {
                return pls;
            }
            long start, end;
            start = vls[index].Id;
            // end is the Id of the element at position index + len, after CArea and wrapping by
            // Count. It is used only to detect the wrap below.
            end = vls[(index + len).CArea(0, vls.Count - 1) % vls.Count].Id;
            // Copies up to len items from index onward, stopping at the end of the list.
            for (int i = index; i < (len + index) && i < vls.Count; i++)
            {
                pls.Add(vls[i]);
            }
            // When end's Id is lower than start's, the range is treated as wrapping past the end.
            // The missing items are then taken one at a time, through recursive single-item calls,
            // from the elements whose Id lies outside [start, end]. Example: with 5 items, index 3
            // and len 4, the loop copies items 3 and 4, and this branch adds 2 more.
            if (end < start)
            {
                for (int i = 0; i < (len + index) - vls.Count; i++)
                {
                    pls.Add(vls.Where(str=>str.Id < start || str.Id > end).ToList().SubValues(i, 1)[0]);
                }
            }


            return pls;
        }
        public static KPoint[] Link(this KPoint[] dt1,KPoint[] dt2)
        {
            // Places dt2 after dt1 in a new array; neither input changes.
            KPoint[] dt = new KPoint[dt1.Length + dt2.Length];
            dt1.CopyTo(dt, 0);
            dt2.CopyTo(dt, dt1.Length);
            return dt;
        }

        public static KPoint[] SubValue(this KPoint[] val, int startindex, int length)
        {
            int count = 0;
            KPoint[] tempVal = new KPoint[length];

            // Circular slice in which indices past the end wrap back to the start once. Example: 5
            // items, startindex 3, length 4 take indices 3, 4, 0, 1. A slice reaching past twice
            // the length throws IndexOutOfRangeException.
            for (int I = startindex; I <= startindex + length - 1; I++)
            {
                if (I <= val.Length - 1)
                    tempVal[count] = val[I];
                else
                    tempVal[count] = val[I - val.Length];
                count += 1;
            }
            return tempVal;
        }

        public static PList<KPolygon> Cut(PList<KPolygon> obj, KPoint start, KPoint end)
        {
            // Delegates to the Cut extension on PList<KPolygon>.
            return obj.Cut(start, end);
             
        }

        public static System.Windows.Rect makeRect(Point p1, Point p2)
        {
            // Turns two opposite corners, given in any order, into a Rect with non-negative width
            // and height. Example: (5,1) and (2,4) give Rect(2,1,3,3).
            return new Rect(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p1.X - p2.X), Math.Abs(p1.Y - p2.Y));
        }
        public static Rect MakeRect(KPoint p1, KPoint p2)
        {
            return makeRect(p1.GetPoint(), p2.GetPoint());
        }

        public static double ToRadians(double degrees)
        {
            return degrees * (Math.PI / 180);
        }

        public static double TpDegress(double Ranians)
        {
            // Converts radians to degrees; the inverse of ToRadians.
            return Ranians * (180 / Math.PI);
        }

        public static Tuple<double, double> GetAngleAndLen(Point pt)
        {
            double angle_to_y = 0; double lentoy = 0;

            // Item1 is the angle from the origin to pt under PointToAngle's conventions. Item2 is
            // the CarmSqrt-based distance.
            angle_to_y = Tool.PointToAngle(new Point(0, 0), pt);//椭圆的中心
            lentoy = Tool.GetLength(new Point(0, 0), pt);

            return new Tuple<double, double>(angle_to_y, lentoy);
        }


        public static KPoint[] CreateCircular(Point cent, double radius, double precision)
        {
            // Points lie at radius from the centre; this distance is kept before the loop
            // reuses radius as its angle counter. step is one degree in radians and the counter
            // advances 0.1 degree at a time, producing about 3600 points. Example: radius 5 around
            // (0,0) first moves the centre to (0.1,0.1), and the first point is (5.1, 0.1).
            double len = radius;//半径
            double step = Math.PI * 2 / 360;//弧度
            List<KPoint> p = new List<KPoint>();
            // A centre coordinate of exactly 0 is moved to 0.1 before any point is generated.
            if (cent.X == 0)
            {
                cent.X = 0.1;
            }
            if (cent.Y == 0)
            {
                cent.Y = 0.1;
            }
            for (radius = 0; radius < 360; radius += 0.1)
            {
                var x = Math.Cos(radius * step) * len + cent.X;
                var y = Math.Sin(radius * step) * len + cent.Y;
                p.Add(new KPoint(x, y));
            }
            return p.ToArray();
        }
        public static void Voke<T>(this List<T> val, Action<T> act)
        {
            // ForEach wrapper; the array overload below first copies the array into a List.
            val.ForEach(w => act(w));
        }

        public static void Voke<T>(this T[] val, Action<T> act)
        {
            val.ToList().ForEach(w => act(w));
        }

        public static BitmapImage LoadImage(byte[] bytes)
        {
            // Null bytes give an empty, unfrozen BitmapImage instead of an exception.
            if (bytes == null) { return new BitmapImage(); }
            else
            {
                var image = new BitmapImage();
                using (var mem = new MemoryStream(bytes))
                {
                    mem.Position = 0;
                    image.BeginInit();
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    // OnLoad decodes the whole image during EndInit, which lets the MemoryStream
                    // be disposed when the using block ends. IgnoreImageCache forces a fresh
                    // decode rather than reuse of a cached image.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = null;
                    image.StreamSource = mem;
                    image.EndInit();
                }
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                image.Freeze();
                return image;
            }

            
        }

        public static bool LeftOfLine(Point p, Point linestart, Point lineend)
        {
            // Returns true when p is on the positive IsLeft side of linestart->lineend; collinear
            // points return false.
            var result = IsLeft(linestart, lineend, p);
            return result > 0;
        }

        public static KLineSegment[] CreateLines(KPoint[] pts)
        {
            // Builds a closed ring: segment i runs from pts[i] to pts[(i+1) % Length], so the last
            // segment returns to the first point. The index i is passed as the last constructor
            // argument. An empty array yields an empty array.
            return pts.Select((value, index) => { return new KLineSegment(value.X, value.Y, pts[(index + 1) % pts.Length].X, pts[(index + 1) % pts.Length].Y, index); }).ToArray();
           
        }

        public static KPoint[] CreatePoints(KLineSegment[] ls)
        {
            // Takes only each segment's X and Y, one point per segment.
            return ls.Select(w => new KPoint(w.X, w.Y)).ToArray();
            
        }

        public static bool IntersectedWith(double x, double y, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            // Each rectangle spans its two corners, (x, y)-(x2, y2) and (x3, y3)-(x4, y4), in
            // either order.
            var rect1 = new Rect(new Point(x, y), new Point(x2, y2));
            var rect2 = new Rect(new Point(x3, y3), new Point(x4, y4));
            return rect1.IntersectsWith(rect2);
        }

        public static Tuple<KPoint[], KPoint[]> ExpandLines(KPoint[] ls, double len)
        {
            List<KPoint> l1 = new List<KPoint>();
            List<KPoint> l2 = new List<KPoint>();
            // Reads ls two points at a time, so an odd length makes ls[i + 1] throw. Each pair
            // adds one point to each output list.
            for (int i = 0; i < ls.Length; i += 2)
            {
                // As in IntersectedWith, the rectangle spans the pair's two points.
                var rect = new Rect(ls[i].point, ls[i + 1].point);

                var center = rect.Cent();

                // r1 is rect grown by len on every side, as Expend does.
                var r1 = new Rect(rect.Left - len, rect.Top - len, rect.Width + len * 2, rect.Height + len * 2);

                // angleoflie is the direction of rect's diagonal from its top-left corner. angle
                // is the direction from r1's top-left to its bottom-left corner minus angleoflie.
                // The two output points lie at angleoflie minus and plus angle from the centre, at
                // half r1's width plus len.
                var angleoflie = Tool.PointToAngle(new Point(rect.X, rect.Y), rect.BottomRight.GetKP());

                var angle = Tool.PointToAngle(new Point(r1.Left, r1.Top), r1.BottomLeft.GetKP()) - angleoflie;

                l1.Add(Tool.AngleToPoint(center.GetKP(), angleoflie - angle, r1.Width / 2 + len));
                l2.Add(Tool.AngleToPoint(center.GetKP(), angleoflie + angle, r1.Width / 2 + len));
            }
            return new Tuple<KPoint[], KPoint[]>(l1.ToArray(), l2.ToArray());
        }

        public static bool IsNaN(KPoint pt)
        {
            // True only when both coordinates are NaN; one NaN coordinate alone gives false.
            return double.IsNaN(pt.X) && double.IsNaN(pt.Y);
        }

        /// <summary>
        /// 
        /// 方向线段 与点 有多少次相交
        /// 
        /// 
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="plg"></param>
        /// <returns></returns>
        public static int Internal(KPoint[] pts,KPolygon plg)
        {
            // Direction codes for the rays tried against each edge; lsr lists all four, so each
            // check runs once per direction.
            const int L = 0, U = 1, R = 2, D = 3;
            var lsr = new[] { L, U, R, D };

            #region local
            //判断射线是否穿过
            System.Func<bool, bool,double, bool> rayCross = (down, Cross, pointY) =>
            {
                // With the arguments passed below, this holds when one endpoint's Y is less than
                // point.Y and the other's is greater than or equal to it.
                return down ? Cross : !Cross;
            };

            //判断点是否在线段上
            System.Func<Point, Point, Point,bool> pointInLineSegment = (p1, p2, point)=>
            {

                // Exact test with no tolerance. A horizontal segment on the point's line passes
                // when point.X lies between p1.X and p2.X in that order. Otherwise the point must
                // be exactly collinear by the cross-product equality and satisfy p1.X <= point.X
                // <= p2.X, so a segment given right to left never matches.
                if (p1.Y == p2.Y && p1.Y == point.Y)                          //平行横线
                    return point.X >= p1.X && point.X <= p2.X;                  //点在线段范围内

                if ((p1.Y - p2.Y) * (point.X - p1.X) == (point.Y - p1.Y) * (p1.X - p2.X)     //点在直线上
                   && p1.X <= point.X && point.X <= p2.X)    //在线段范围内
                    return true;

                return false;
            };

            //判断方向线段是否相交
            System.Func<KPoint[], Point, int,int> directionalLineSegmentIntersect = (seg, point, flagIndex) =>
            {
                // Orders the endpoints so that p1 has the smaller X. For U and D, the point's X
                // must satisfy p1.X < X <= p2.X. L only sets the flag, and only U and D reach the
                // cross-product test, so L and R always yield 0.
                var p1 = (seg[0].X > seg[1].X) ? seg[1] : seg[0];
                var p2 = (seg[0].X > seg[1].X) ? seg[0] : seg[1];

                var flag = false;

                switch (flagIndex)
                {
                    case L: flag = (p2.X < point.X); break;
                    case U:
                    case D: flag = (p1.X < point.X && point.X <= p2.X); break;
                }

                if (flag)
                {
                    if (flagIndex == U || flagIndex == D)
                    {
                        //判断 射线是否穿过
                        if (rayCross(p1.Y < point.Y, p2.Y >= point.Y, point.Y))
                        {
                            //计算方向向量
                            double px1 = p2.X - p1.X, py1 = p2.Y - p1.Y;
                            double px2 = point.X - p1.X, py2 = point.Y - p1.Y;

                            //叉积
                            double product = px1 * py2 - py1 * px2;

                            if ((product > 0 ) && !(py2 == 0 || py1 == 0) ) //U射线
                                return 1;

                            if ((product < 0 ) &&  !(py2 == 0 || py1 == 0))//D射线
                                return 2;
                        }
                    }
                }

                return 0;
            };
            #endregion
            // buffckeck is how many following polygon vertices each start vertex is joined to, and
            // buffsize is the stride through pts. Only every fifth point of pts is tested,
            // together with the point at i - 1 after CArea.
            const int buffckeck = 4;
            const int buffsize = 5;
            //检测是否相交
            for (int i = 0; i < pts.Length; i+= buffsize)
            {
                // j advances by buffckeck per pass. Each pass joins plg[j] to each of the next
                // four vertices, so short detours in the polygon are bridged.
                for (int j = 0; j < plg.Count;)
                {
                    //略微的容错容许--5个点14米
                    for (int b = 0; b < buffckeck; b++)
                    {
                        // Ends the pass near the end of the polygon, so the last vertex never
                        // starts a segment here.
                        if( j + 1  >= plg.Count) break;
                        var p1 = plg[j];
                        var p2 = plg[(j + 1 + b).CArea(0,plg.Count-1)];
                        // The order of checks sets priority. A sample lying exactly on a segment
                        // returns 1. Next, any D-type crossing by the sample or its predecessor
                        // returns 2. Only after all four spans does a U-type crossing on the
                        // direct edge plg[j]->plg[j+1] return 1. If no sample hits, the result is
                        // 0.
                        if (pointInLineSegment(p1.GetPoint(), p2.GetPoint(), pts[i].GetPoint()))
                            return 1;

                        if (lsr.Any(lsrflag =>
                         {
                             return directionalLineSegmentIntersect(new KPoint[] { p1, p2 }, pts[i].GetPoint(), lsrflag) == 2;
                         }) || lsr.Any(lsrflag =>
                         {
                             return directionalLineSegmentIntersect(new KPoint[] { p1, p2 }, pts[(i - 1).CArea(0, pts.Length - 1)].GetPoint(), lsrflag) == 2;
                         }))
                        {
                            return 2;
                        }
                    }
                    if (lsr.Any
                        (
                        lsrflag =>
                        {
                            var p1 = plg[j];
                            var p2 = plg[(j + 1).CArea(0, plg.Count - 1)];

                            return directionalLineSegmentIntersect(new KPoint[] { p1, p2 }, pts[i].GetPoint(), lsrflag) == 1;
                        }) || lsr.Any
                        (
                        lsrflag =>
                        {
                            var p1 = plg[j];
                            var p2 = plg[(j + 1).CArea(0, plg.Count - 1)];

                            return directionalLineSegmentIntersect(new KPoint[] { p1, p2 }, pts[(i - 1).CArea(0, pts.Length - 1)].GetPoint(), lsrflag) == 1;
                        })
                    )
                    {
                        return 1;
                    }
                    j = j + buffckeck;
                }

            }

            return 0;

        }

        /// <summary>
        /// 计算字符串的路径
        /// </summary>
        /// <param name="word"></param>
        /// <param name="typeface"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public static KPolygon[] GetTextPath(string word, System.Windows.Media.Typeface typeface, int fontSize, Point location)
        {
            // Null or empty text returns null rather than an empty array.
            if (string.IsNullOrEmpty(word))
                return null;

            List<KPolygon> allPolygons = new List<KPolygon>();
            // puint is the pen position, starting fontSize to the left of and above location.
            // ndline resets X to that left margin and moves Y down by the given height plus 1.
            Point puint = new Point(location.X - fontSize, location.Y - fontSize);
            Func<Point, Point> GetPoint = (vl) =>
            {
                Point p = vl;
                return p;
            };
            Action<double> ndline = hg =>
            {
                puint.X = location.X - fontSize;
                puint.Y += hg + 1;
            };
            // Each character gets its own StreamGeometry. Returning from the lambda on '\n' skips
            // only that character, after the pen has moved to the next line.
            word.ToList().ForEach(wo =>
            {
                System.Windows.Media.StreamGeometry wordStream = new System.Windows.Media.StreamGeometry();
                using (System.Windows.Media.StreamGeometryContext context = wordStream.Open())
                {
                    var wk = wo.ToString();
                    if (wo == '\n')
                    {
                        ndline(fontSize);
                        return;
                    }
                    else
                    {
                        // Glyph metrics come from the family's first typeface, so only
                        // typeface.FontFamily from the passed typeface is used.
                        var lda = typeface.FontFamily.GetTypefaces().First();
                        var lods = lda.TryGetGlyphTypeface(out var glyphs);
                        if (lods)
                        {
                            foreach (var chatra in wk)
                            {
                                if (glyphs.CharacterToGlyphMap.TryGetValue(chatra, out var c))
                                {
                                    // GlyphTypeface metrics are em-relative, so they are
                                    // multiplied by fontSize. Each character is drawn as a closed
                                    // figure of four clockwise arcs around a box built from these
                                    // sizes, not as its real glyph outline.
                                    double blackBoxWidth = glyphs.AdvanceWidths[c] - glyphs.LeftSideBearings[c] - glyphs.RightSideBearings[c];
                                    double blackBoxHeight = glyphs.AdvanceHeights[c] - glyphs.TopSideBearings[c] - glyphs.BottomSideBearings[c];
                                    context.BeginFigure(GetPoint(puint), true, false);
                                    context.ArcTo(
                                        new System.Windows.Point(puint.X + Math.Abs(fontSize * blackBoxWidth) * 0.96f, puint.Y)
                                        , new System.Windows.Size(fontSize * blackBoxHeight, fontSize * blackBoxWidth)
                                        , 270, false, System.Windows.Media.SweepDirection.Clockwise, true, false);
                                    context.ArcTo(new System.Windows.Point(puint.X + Math.Abs(fontSize * blackBoxWidth) * 0.96f, puint.Y + blackBoxHeight * fontSize+0.01d)
                                         , new System.Windows.Size(fontSize * blackBoxHeight, fontSize * blackBoxWidth)
                                         , 90, false, System.Windows.Media.SweepDirection.Clockwise, true, false);
                                    context.ArcTo(new System.Windows.Point(puint.X  - Math.Abs(fontSize * blackBoxWidth) * 0.96f, puint.Y + blackBoxHeight * fontSize+0.01d)
                                         , new System.Windows.Size(fontSize * blackBoxHeight, fontSize * blackBoxWidth)
                                         , 90, false, System.Windows.Media.SweepDirection.Clockwise, true, false);
                                    context.ArcTo(new System.Windows.Point(puint.X- Math.Abs(fontSize * blackBoxWidth) * 0.96f, puint.Y)
                                         , new System.Windows.Size(fontSize * blackBoxHeight, fontSize * blackBoxWidth)
                                         , 90, false, System.Windows.Media.SweepDirection.Clockwise, true, false);
                                    context.LineTo(new System.Windows.Point(puint.X-0.01d, puint.Y),true,false);
                                    context.Close();
                                    // Advances the pen by the glyph's scaled advance width.
                                    // Characters missing from the glyph map draw nothing and do
                                    // not advance the pen.
                                    puint.X = puint.X + glyphs.AdvanceWidths[c] * fontSize;
                                }

                            }



                        }
                    }
                }

                // The geometry is read after the using block, because a StreamGeometry holds its
                // content only once its context is closed. Flattening turns the arcs into line
                // pieces. Each figure becomes one KPolygon built from its start point plus the
                // points of its PolyLineSegment and LineSegment parts.
                foreach (var figure in wordStream.GetFlattenedPathGeometry().Figures)
                {
                    KPolygon plg = new KPolygon(0);
                    plg.list.Add(new KPoint(figure.StartPoint.X, figure.StartPoint.Y));
                    foreach (var segment in figure.Segments)
                    {
                        if (segment is System.Windows.Media.PolyLineSegment polyLine)
                        {
                            foreach (var pt in polyLine.Points)
                            {
                                plg.list.Add(new KPoint(pt.X, pt.Y));
                            }
                        }
                        else if (segment is System.Windows.Media.LineSegment line)
                        {
                            plg.list.Add(new KPoint(line.Point.X, line.Point.Y));
                        }
                    }
                    allPolygons.Add(plg);
                }

            });
             return allPolygons.ToArray();
        }
        public static System.Windows.Size GetSize(List<KPolygon> objList, out System.Windows.Point startPoint)
        {
            // maxX and maxY start at 0, so when all coordinates are negative the maximum stays 0
            // and the size reaches from the minimum up to 0. An empty list leaves the minimums at
            // double.MaxValue, which makes the width negative and the Size constructor throw.
            // Example: polygons spanning x 10..30 and y 5..15 give startPoint (10,5) and size 20
            // by 10.
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = 0;
            double maxY = 0;
            foreach (var polygon in objList)
            {
                minX = Math.Min(minX, polygon.Min(p => p.X));
                minY = Math.Min(minY, polygon.Min(p => p.Y));
                maxX = Math.Max(maxX, polygon.Max(p => p.X));
                maxY = Math.Max(maxY, polygon.Max(p => p.Y));
            }
            startPoint = new System.Windows.Point(minX, minY);
            return new System.Windows.Size(maxX - minX, maxY - minY);
        }

        public static double GetDistance(double A_x, double A_y, double B_x, double B_y)
        {
            // Euclidean distance using Math.Sqrt, unlike GetLength.
            return Math.Sqrt(Math.Pow((B_x - A_x), 2) + Math.Pow((B_y - A_y), 2));
        }
        public static double GetAreaHailun(double ax, double ay, double bx, double by, double cx, double cy)
        {
            // Heron's formula: side lengths a, b, c, half-perimeter s, and area
            // sqrt(s(s-a)(s-b)(s-c)). Example: (0,0), (3,0), (0,4) give sides 3, 5, 4, s = 6 and
            // area sqrt(36) = 6. For collinear points, rounding can make the product slightly
            // negative, which gives NaN.
            double a = GetDistance(ax, ay, bx, by);
            double b = GetDistance(bx, by, cx, cy);
            double c = GetDistance(cx, cy, ax, ay);
            double s = (a + b + c) / 2;
            double result = Math.Sqrt(s * (s - a) * (s - b) * (s - c));
            return result;
        }
    }
}
