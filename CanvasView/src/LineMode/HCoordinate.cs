/*
 * Works in homogeneous coordinates. The static Intersection finds where two infinite lines, each
 * given by two points, cross. Instances hold (x, y, w) triples that can be combined by a cross
 * product and turned back into a Coordinate by dividing by w, which throws when the result is not
 * finite.
 */
using System;

namespace CanvasView.LineMode
{
    public class HCoordinate
    {

        private double x;
        private double y;
        private double w;
        public static Coordinate Intersection(Coordinate p1, Coordinate p2, Coordinate q1, Coordinate q2)
        {
            // Each line is the cross product of its two endpoints written as (x, y, 1), and the
            // crossing point is the cross product of the two lines.
            double px = p1.Y - p2.Y;
            double py = p2.X - p1.X;
            double pw = p1.X * p2.Y - p2.X * p1.Y;

            double qx = q1.Y - q2.Y;
            double qy = q2.X - q1.X;
            double qw = q1.X * q2.Y - q2.X * q1.Y;

            double x = py * qw - qy * pw;
            double y = qx * pw - px * qw;
            double w = px * qy - qx * py;
            // Example: (0,0)-(2,2) and (0,2)-(2,0) give x -8, y -8 and w -8, so the point is
            // (1,1). Parallel lines give w 0, which makes the quotients infinite or NaN.
            double xInt = x / w;
            double yInt = y / w; 

            // NaN and infinity both fail these comparisons, so such results throw
            // ArgumentException instead of returning a point.
            if ((Math.Abs(xInt) < Double.MaxValue) && (Math.Abs(yInt) < Double.MaxValue) && (Math.Abs(xInt) < Double.MaxValue) && (Math.Abs(yInt) < Double.MaxValue))
            {
                return new Coordinate(xInt, yInt);
            }           
            throw new ArgumentException("Overflow in intersect");
        }
        protected virtual double X
        {
            get { return x; }
            set { x = value; }
        }

        protected virtual double Y
        {
            get { return y; }
            set { y = value; }
        }

        protected virtual double W
        {
            get { return w; }
            set { w = value; }
        }

        public HCoordinate()
        {
            x = 0.0;
            y = 0.0;
            // w 1 makes this the ordinary point (0,0).
            w = 1.0;
        }

        public HCoordinate(double x, double y, double w)
        {
            this.x = x;
            this.y = y;
            this.w = w;
        }

        public HCoordinate(Coordinate p)
        {
            x = p.X;
            y = p.Y;
            // w 1 keeps X and Y as they are; Z is dropped.
            w = 1.0;
        }

        public HCoordinate(HCoordinate p1, HCoordinate p2)
        {
            // Cross product of two homogeneous triples: for two points it gives the line through
            // them, and for two lines it gives their crossing point.
            x = p1.y * p2.w - p2.y * p1.w;
            y = p2.x * p1.w - p1.x * p2.w;
            w = p1.x * p2.y - p2.x * p1.y;
        }

        public virtual double GetX()
        {
            double a = x / w;
            // Double.MinValue is the most negative finite double, so this range rejects both
            // infinities and NaN, for example when w is 0.
            if (a < Double.MaxValue && a > Double.MinValue)
            {
                return a;
            }
            throw new ArgumentException("Invalid ordinate value (overflow?).");
        }

        public virtual double GetY()
        {
            double a = y / w;
            if (a < Double.MaxValue && a > Double.MinValue)
            {
                return a;
            }
            throw new ArgumentException("Invalid ordinate value (overflow?).");
        }

        public virtual Coordinate Coordinate
        {
            get { return new Coordinate(GetX(), GetY()); }
        }
    }
}
