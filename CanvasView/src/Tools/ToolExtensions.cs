/*
 * Small conversions Tool leans on: a WPF point as a KPoint, and an index wrapped cyclically into a
 * range (one before the first is the last, one past the last is the first).
 */
using CanvasView.Design;
using System.Windows;

namespace CanvasView.Tools
{
    public static class ToolExtensions
    {
        public static KPoint GetKP(this Point p) { return new KPoint(p.X, p.Y); }

        /// <summary>
        /// Wraps v into [min, max]: with 0..4, -1 gives 4 and 5 gives 0.
        /// </summary>
        public static int CArea(this int v, int min, int max)
        {
            int n = max - min + 1;
            if (n <= 0) return min;
            return ((v - min) % n + n) % n + min;
        }
    }
}
