/*
 * Number and segment helpers for the outline code: equality within a small tolerance and the
 * crossing point of two segments.
 */
using System;
using System.Windows;

namespace CSUtility
{
    public static class MathUtil
    {
        public const double Epsilon = 1e-6;

        public static bool Equal(double a, double b)
        {
            return Math.Abs(a - b) <= Epsilon;
        }

        /// <summary>
        /// The point where segment a1-a2 crosses segment b1-b2 (ends included), or null when they
        /// do not meet or are parallel.
        /// </summary>
        public static Point? IsIntersect(Point a1, Point a2, Point b1, Point b2)
        {
            var r = a2 - a1;
            var s = b2 - b1;
            var den = Vector.CrossProduct(r, s);
            if (Math.Abs(den) < Epsilon) return null;
            var t = Vector.CrossProduct(b1 - a1, s) / den;
            var u = Vector.CrossProduct(b1 - a1, r) / den;
            if (t < -Epsilon || t > 1 + Epsilon || u < -Epsilon || u > 1 + Epsilon) return null;
            return a1 + r * t;
        }
    }
}
