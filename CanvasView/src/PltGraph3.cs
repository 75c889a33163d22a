/*
 * The rest of the shared plot model: PltGraph3 is one stroke (its own point list) with the ids the
 * splitters and command writers read, and PltPoint3 carries Z, the pen-lift flag, speeds and the
 * blade as well as X and Y. Copy gives a new graph holding the same point objects; Clone gives a
 * point with every field copied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CanvasView
{
    public partial class PltGraph3
    {
        public PltGraph3(IEnumerable<PltPoint3> points) : base(points) { }

        /// <summary>
        /// 切割段长
        /// </summary>
        public int Steps { get; set; }
        /// <summary>
        /// 来源索引；-1 表示由裁切产生
        /// </summary>
        public int SourceIndex { get; set; }
        /// <summary>
        /// 输出时自动闭合
        /// </summary>
        public bool AutoClose { get; set; }

        /// <summary>
        /// First and last point coincide (within 1e-9).
        /// </summary>
        public bool IsClosed => Count > 1 && Math.Abs(this[0].X - this[Count - 1].X) < 1e-9 && Math.Abs(this[0].Y - this[Count - 1].Y) < 1e-9;

        /// <summary>
        /// Origin of the coordinates the points are given in, (0,0) unless set; GraphCommand
        /// measures the points from it.
        /// </summary>
        public PltPoint3 Origin { get; set; } = new PltPoint3();

        public IEnumerable<PltPoint3> GetPoints() { return this; }

        /// <summary>
        /// Length of the polyline through the points.
        /// </summary>
        public double Length()
        {
            double len = 0;
            for (int i = 1; i < Count; i++)
                len += Math.Sqrt(Math.Pow(this[i].X - this[i - 1].X, 2) + Math.Pow(this[i].Y - this[i - 1].Y, 2));
            return len;
        }

        public PltGraph3 Copy()
        {
            return new PltGraph3(this)
            {
                Id = Id, Pid = Pid, Fragment = Fragment, Steps = Steps, SourceIndex = SourceIndex, AutoClose = AutoClose, Origin = Origin,
                BoundLeft = BoundLeft, BoundRight = BoundRight, BoundTop = BoundTop, BoundBottom = BoundBottom,
            };
        }
    }

    public partial class PltPoint3
    {
        public PltPoint3(double x, double y, double z, bool lifted, double scanSpeed, double spindleSpeed, double power, int bladeIndex)
        {
            X = x; Y = y; Z = z; Lifted = lifted; ScanSpeed = scanSpeed; SpindleSpeed = spindleSpeed; Power = power; BladeIndex = bladeIndex;
        }

        public double Z { get; set; }
        /// <summary>
        /// 抬刀（移动不切）
        /// </summary>
        public bool Lifted { get; set; }
        public double ScanSpeed { get; set; }
        public double SpindleSpeed { get; set; }
        public double Power { get; set; }
        public int BladeIndex { get; set; }

        public PltPoint3 Clone()
        {
            return new PltPoint3(X, Y, Z, Lifted, ScanSpeed, SpindleSpeed, Power, BladeIndex);
        }
    }

    public static class PltPointExtensions
    {
        /// <summary>
        /// Box of the points in whole units: X and Y are the floored minima, Width and Height reach
        /// the ceiling of the maxima.
        /// </summary>
        public static Rectangle GetBoundingInfo(this List<PltPoint3> points)
        {
            if (points.Count == 0) return new Rectangle();
            var x = (int)Math.Floor(points.Min(p => p.X));
            var y = (int)Math.Floor(points.Min(p => p.Y));
            return new Rectangle(x, y, (int)Math.Ceiling(points.Max(p => p.X)) - x, (int)Math.Ceiling(points.Max(p => p.Y)) - y);
        }
    }

    /// <summary>
    /// 点阵图校正（输出位置的左、下边距）
    /// </summary>
    public class BitmapCorrect
    {
        public static BitmapCorrect Current { get; set; } = new BitmapCorrect();

        public double Left { get; set; }
        public double Bottom { get; set; }
    }
}
