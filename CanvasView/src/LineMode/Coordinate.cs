/*
 * Mutable point with X, Y and an optional Z, used by the segment code for equality, ordering,
 * hashing and planar distance. Z is NaN for points built without it. Equals2D, CompareTo,
 * GetHashCode and Distance ignore Z, while Equals and Equals3D also compare it.
 */
using System;

namespace CanvasView.LineMode
{
    public class Coordinate : ICloneable, IComparable
    {
        private double x;
        private double y;
        private double z;
        public virtual double X
        {
            get { return x; }
            set { x = value; }
        }

        public virtual double Y
        {
            get { return y; }
            set { y = value; }
        }

        public virtual double Z
        {
            get { return z; }
            set { z = value; }
        }

        /// <summary>
        /// Constructs a Coordinate at (x,y, z).
        /// </summary>
        /// <param name="x">The value of the x ordinate.</param>
        /// <param name="y">The value of the y ordinate.</param>
        /// <param name="z">The value of the z ordinate.</param>
        public Coordinate(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Constructs a Coordinate at (0,0,NaN) (2D).
        /// </summary>
        public Coordinate() : this(0.0, 0.0, double.NaN) { }

        /// <summary>
        /// Constructs a Coordinate with (x,y,z) values taken from the given Coordinate.
        /// </summary>
        /// <param name="c">The coordinate to copy.</param>
        public Coordinate(Coordinate c) : this(c.X, c.Y, c.Z) { }

        /// <summary>
        /// Two-argument points get Z NaN, the same marker the default constructor uses.
        /// </summary>
        public Coordinate(double x, double y) : this(x, y, double.NaN) { }


        /// <summary>
        /// 返回一个副本
        /// </summary>
        public virtual Coordinate CoordinateValue
        {
            // The getter returns a new copy. The setter copies the values into this instance
            // instead of replacing it, so every holder of this object sees the change.
            get { return new Coordinate(this); }
            set
            {
                X = value.X;
                Y = value.Y;
                Z = value.Z;
            }
        }

        public virtual bool Equals2D(Coordinate other)
        {
            // Exact floating-point comparison with no tolerance.
            if (X != other.X)
            {
                return false;
            }

            if (Y != other.Y)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object other)
        {
            if (other is Coordinate)
            {
                Coordinate otherCoord = (Coordinate)other;
                // Two NaN Z values count as equal, so points built without Z compare by X and Y
                // alone.
                return Equals2D(otherCoord) && (Z.Equals(otherCoord.Z) || (double.IsNaN(Z) && double.IsNaN(otherCoord.Z)));
            }
            return false;
        }

        public virtual int CompareTo(object o)
        {
            // Orders by X and then by Y, ignoring Z, so CompareTo can return 0 for points that
            // Equals treats as different. A non-Coordinate argument makes the cast throw.
            Coordinate _coord = (Coordinate)o;
            if (X < _coord.X)
            {
                return -1;
            }
            if (X > _coord.X)
            {
                return 1;
            }
            if (Y < _coord.Y)
            {
                return -1;
            }
            if (Y > _coord.Y)
            {
                return 1;
            }
            return 0;
        }

        public virtual bool Equals3D(Coordinate other)
        {
            return (Z.Equals(other.Z)) && (Equals2D(other));
        }

        public override string ToString()
        {
            // Each ordinate shows at most four decimals, and the '#' pattern writes no leading
            // zero, so 0.5 appears as ".5".
            return "X=" + X.ToString("########################.####") + ";Y=" +
                   Y.ToString("########################.####") + ";Z=" +
                   Z.ToString("########################.####") + ";";
        }

        public virtual object Clone()
        {
            Coordinate coord = new Coordinate(X, Y, Z);
            return coord;
        }

        /// <summary>
        /// Planar distance with Z ignored: (0,0) to (3,4) gives 5.
        /// </summary>
        public virtual double Distance(Coordinate p)
        {
            double dx = X - p.X;
            double dy = Y - p.Y;
            return Math.Sqrt(dx * dx + dy * dy); 
        }

        public override int GetHashCode()
        {
            // Only X and Y feed the hash, so equal coordinates share a hash, and points that
            // differ only in Z collide.
            int result = 17;
            result = 37 * result + X.GetHashCode();
            result = 37 * result + Y.GetHashCode();
            return result;
        }
    }
}
