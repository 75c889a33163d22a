/*
 * A circular arc from one point to another with a given radius, sampled as points. The centre lies
 * on the left of start→end (screen axes), a radius shorter than half the chord is taken as half the
 * chord (a half circle), and the sweep is cut at maxAngle degrees.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace CanvasView.Design
{
    public class CuArc
    {
        const int Segments = 16;

        public CuArc(KPoint start, KPoint end, double radius, double maxAngle)
        {
            var chord = end.point - start.point;
            var half = chord.Length / 2;
            var r = Math.Max(radius, half);
            var mid = start.point + chord / 2;
            var normal = chord.Length == 0 ? new Vector() : new Vector(-chord.Y, chord.X) / chord.Length;
            var cent = mid + normal * Math.Sqrt(r * r - half * half);
            var a0 = Math.Atan2(start.Y - cent.Y, start.X - cent.X);
            var a1 = Math.Atan2(end.Y - cent.Y, end.X - cent.X);
            var sweep = a1 - a0;
            while (sweep > Math.PI) sweep -= 2 * Math.PI;
            while (sweep < -Math.PI) sweep += 2 * Math.PI;
            var limit = maxAngle * Math.PI / 180;
            if (Math.Abs(sweep) > limit) sweep = Math.Sign(sweep) * limit;
            for (int i = 0; i <= Segments; i++)
            {
                var a = a0 + sweep * i / Segments;
                Points.Add(new Point(cent.X + r * Math.Cos(a), cent.Y + r * Math.Sin(a)));
            }
        }

        public List<Point> Points { get; } = new List<Point>();
    }
}
