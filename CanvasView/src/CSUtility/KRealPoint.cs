/*
 * An outline point in whole units with three flags, the form the cutting link code (PathCutTool)
 * compares and moves.
 */
using System;

namespace CSUtility
{
    public class KRealPoint
    {
        public KRealPoint(int x, int y, bool isStart, bool isEnd, bool isCut)
        {
            X = x; Y = y; IsStart = isStart; IsEnd = isEnd; IsCut = isCut;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public bool IsStart { get; set; }
        public bool IsEnd { get; set; }
        public bool IsCut { get; set; }

        public double Distance(KRealPoint p)
        {
            double dx = p.X - X, dy = p.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
