/*
 * Models a 2D segment between two mutable Coordinate endpoints and computes its length, angle,
 * orientation, projections, closest points, distances and intersections. Intersection work runs
 * through ComputeIntersection and ComputeIntersect, which write their outcome into the instance
 * fields result and intPt. Intersection and ClosestPoints read those fields right after the call,
 * and every new call overwrites them, so one instance should not be shared by concurrent
 * intersection queries. Static helpers compute point-to-line and line-to-line distances, while
 * CGAlgorithms supplies orientation, on-line tests and the distances used by the instance methods.
 * Equals compares endpoints in order including Z; EqualsTopologically ignores Z and accepts
 * reversed endpoints.
 */
using System;
using System.Text;

namespace CanvasView.LineMode
{
    /// <summary> 
    /// Represents a 2-dimensional line segment, modeled as collection of two
    /// Coordinates. 
    /// </summary>
    /// <remarks>
    /// Provides methods for many common calculations, such as
    /// Intersection, Distance, and Closest point.
    /// </remarks>
    public partial class KLineSegment : IComparable
    {
        /// <summary>
        /// Return codes of ComputeIntersect, stored in result. Collinear comes only from
        /// ComputeCollinearIntersection, which fills both intPt slots with the ends of the overlap.
        /// </summary>
        public const int DontIntersect = 0;
        public const int DoIntersect = 1;
        public const int Collinear = 2;

        /// <summary>
        /// Outcome of the latest ComputeIntersection call. Intersection reads it straight
        /// afterwards, so nothing may run in between.
        /// </summary>
        protected int result;
        /// <summary>
        /// Endpoints of the two segments passed to the latest ComputeIntersection: row 0 holds the
        /// first segment and row 1 the second.
        /// </summary>
        protected Coordinate[,] inputLines = new Coordinate[2, 2];
        /// <summary>
        /// Points found by ComputeIntersect. Slot 0 holds a single contact point; both slots hold
        /// the ends of an overlap. Slots are not cleared between calls, so slot 1 can still hold a
        /// value from an earlier computation.
        /// </summary>
        protected Coordinate[] intPt = new Coordinate[2];
        protected int[,] intLineIndex;
        protected bool isProper;
        /// <summary>
        /// First segment's endpoints as given to the latest ComputeIntersect.
        /// </summary>
        protected Coordinate pa;
        protected Coordinate pb;

        /// <summary>
        /// Endpoints are held by reference. Changing a Coordinate obtained through P0 or P1, or one
        /// the caller passed in, changes this segment as well.
        /// </summary>
        private Coordinate p0;
        private Coordinate p1;

        public virtual Coordinate P1
        {
            get { return p1; }
            set { this.p1 = value; }
        }

        public virtual Coordinate P0
        {
            get { return p0; }
            set { this.p0 = value; }
        }

        /// <summary>
        /// Constructs a <c>LineSegment</c> between the two points.
        /// </summary>
        /// <param name="p0">The first endpoint.</param>
        /// <param name="p1">The second endpoint.</param>
        public KLineSegment(Coordinate p0, Coordinate p1)
        {
            this.p0 = p0;
            this.p1 = p1;
        }

        /// <summary>
        /// Constructs a <c>LineSegment</c> between (x0,y0) and (x1,y1).
        /// </summary>
        /// <param name="p0x">X-ordinate of the first point</param>
        /// <param name="P0y">Y-ordinate of the first point</param>
        /// <param name="p1x">X-ordinate of the second point</param>
        /// <param name="P1y">Y-ordinate of the second point</param>
        public KLineSegment(double p0x, double P0y, double p1x, double P1y)
        {
            // Both points get Z NaN from the two-argument Coordinate constructor.
            p0 = new Coordinate(p0x, P0y);
            p1 = new Coordinate(p1x, P1y);
        }

        /// <summary>
        /// Constructs a <c>LineSegment</c> with the same value as the given <c>LineSegment</c>.
        /// </summary>
        /// <param name="ls">A LineSegment to copy</param>
        public KLineSegment(KLineSegment ls) : this(ls.p0, ls.p1)
        { }

        /// <summary>
        /// Constructs a LineSegment with default coordinates.
        /// </summary>
        public KLineSegment() : this(new Coordinate(), new Coordinate()) { }

        /// <summary>
        /// Gets the coordinate for an endpoint of the line segment.
        /// </summary>
        /// <param name="i">The endpoint to get, 0 is the start point, 1 is the end point.</param>
        /// <returns>The specified endpoint</returns>
        /// <exception cref="ArgumentOutOfRangeException">If the value of parameter <c>i</c> &lt; 0 || &gt; 1.</exception>
        public virtual Coordinate GetCoordinate(int i)
        {
            if (i == 0)
            {
                return P0;
            }
            if (i == 1)
            {
                return P1;
            }
            throw new ArgumentOutOfRangeException("i", i, "Parameter must be either 0 or 1.");
        }

        /// <summary>
        /// Sets the line segment based on the coordinates of the parameter.
        /// </summary>
        /// <param name="ls">The line segment with the original coordinates.</param>
        public virtual void SetCoordinates(KLineSegment ls)
        {
            SetCoordinates(ls.P0, ls.P1);
        }

        /// <summary>
        /// Sets the coordinates of the line segment based on the 2 Coordinates.
        /// </summary>
        /// <param name="p0">Startpoint of line segment</param>
        /// <param name="p1">Endpoint of line segment</param>
        public virtual void SetCoordinates(Coordinate p0, Coordinate p1)
        {
            // Assignment goes through the virtual P0 and P1 setters, so a subclass override of
            // those setters also applies here.
            this.P0 = p0;
            this.P1 = p1;
        }

        /// <summary>
        /// Gets the length of the line segment.
        /// </summary>
        /// <returns>The length of the line segment.</returns>
        public virtual double Length
        {
            // Planar length only, because Coordinate.Distance ignores Z.
            get { return P0.Distance(P1); }
        }

        public virtual bool IsHorizontal
        {
            // Exact comparison with no tolerance, so end Y values that differ only by rounding
            // error do not count as horizontal.
            get { return P0.Y == P1.Y; }
        }

        public virtual bool IsVertical
        {
            get { return P0.X == P1.X; }
        }

        /// <summary>
        /// Determines the orientation of a KLineSegment relative to this ide.
        /// (e.g. collinear, clockwise, counterclockwise)
        /// </summary>
        /// <param name="seg">The KLineSegment to compare to.</param>
        /// <returns>1 - If KLineSegment q has a counterclockwise orientation 
        /// <para>-1 - if q has a clockwise orientation </para>
        /// <para>0 - If p and q are collinear.</para></returns>
        public virtual int OrientationIndex(KLineSegment seg)
        {
            // Orientation of each endpoint of seg relative to the directed line from p0 to p1.
            int orient0 = CGAlgorithms.OrientationIndex(this.p0, this.p1, seg.P0);
            int orient1 = CGAlgorithms.OrientationIndex(this.p0, this.p1, seg.P1);
            // this handles the case where the points are L or collinear 
            if (orient0 >= 0 && orient1 >= 0)
                return Math.Max(orient0, orient1);
            // this handles the case where the points are R or collinear 
            if (orient0 <= 0 && orient1 <= 0)
                return Math.Min(orient0, orient1);
            // points lie on opposite sides ==> indeterminate orientation 
            return 0;
        }

        /// <summary>
        /// Computes the orientation index for a point relative to the line.
        /// The orientation index is as defined in <see cref="CGAlgorithms.OrientationIndex(Coordinate, Coordinate, Coordinate)"/>
        /// </summary>
        /// <see cref="CGAlgorithms.OrientationIndex(Coordinate, Coordinate, Coordinate)"></see>
        /// <param name="p1">The first coordinate of the algorithm</param>
        /// <param name="p2">The second coordinate of the algorithm</param>
        /// <param name="q">The coordinate to determine the relative orientation for</param>
        /// <returns>The orientation index.</returns>
        public static int OrientationIndex(Coordinate p1, Coordinate p2,
            Coordinate q)
        {
            // Thin wrapper so callers can get the orientation of a point without building a
            // segment.
            return CGAlgorithms.OrientationIndex(p1, p2, q);
        }

        /// <summary>
        /// Reverses the direction of the line segment.
        /// </summary>
        public virtual void Reverse()
        {
            // Swaps the endpoint references only; neither Coordinate is changed.
            Coordinate temp = p0;
            p0 = p1;
            p1 = temp;
        }

        /// <summary>
        /// Puts the line segment into a normalized form.
        /// This is useful for using line segments in maps and indexes when
        /// topologically equivalent line segments should be treated as identical.
        /// The current definition of normalization is that the first
        /// coordinate is the one that is smallest in the X-direction (lower).
        /// </summary>
        public virtual void Normalize()
        {
            // Coordinate.CompareTo orders by X and then by Y, so afterwards p0 is the smaller
            // endpoint in that order. For example, (3,1)-(1,5) becomes (1,5)-(3,1), and
            // (2,4)-(2,1) becomes (2,1)-(2,4). Equal endpoints keep their order.
            if (p1.CompareTo(p0) < 0) Reverse();
        }

        /// <summary>
        /// Computes the angle that the vector defined by this segment makes
        /// with the X-axis.  The angle will be in the range [ -PI, PI ] radians.
        /// </summary>
        /// <returns>The angle this segment makes with the X-axis (in radians).</returns>
        public virtual double Angle
        {
            // Atan2 takes the Y difference first: (0,0) to (0,1) gives PI/2, and (1,0) to (0,0)
            // gives PI.
            get { return Math.Atan2(p1.Y - p0.Y, p1.X - p0.X); }
        }

        /// <summary>
        /// Returns the Euclidean distance between this line and the specified 
        /// line segment.
        /// </summary>
        /// <param name="ls">The line segment to calculate the Distance to.</param>
        /// <returns>The distance between the 2 line segments.</returns>
        public virtual double Distance(KLineSegment ls)
        {
            // Uses CGAlgorithms.DistanceLineLine, not the static DistanceLineLine defined further
            // down in this class.
            return CGAlgorithms.DistanceLineLine(p0, p1, ls.p0, ls.p1);
        }

        /// <summary>
        /// Returns the Euclidean distance between this line and the specified
        /// point.
        /// </summary>
        /// <param name="p">The point to calculate the Distance to.</param>
        /// <returns>The distance between the line segment and the point.</returns>
        public virtual double Distance(Coordinate p)
        {
            // Distance from p to the segment p0-p1 as computed by CGAlgorithms, not by the static
            // DistancePointLine of this class.
            return CGAlgorithms.DistancePointLine(p, p0, p1);
        }

        /// <summary>
        /// Returns the perpendicular distance between the (infinite) line defined
        /// by this line segment and a point.
        /// </summary>
        /// <param name="p">The point to calculate the Distance to.</param>
        /// <returns>The distance between the line segment and the point.</returns>
        public virtual double DistancePerpendicular(Coordinate p)
        {
            // Measures to the infinite line through p0 and p1, so points beyond the ends are not
            // clamped to an endpoint.
            return CGAlgorithms.DistancePointLinePerpendicular(p, p0, p1);
        }

        /// <summary>
        /// Computes the projection factor for the projection of the point p onto this
        /// LineSegment.  The projection factor is the constant <c>k</c> by which the
        /// vector for this segment must be multiplied to
        /// equal the vector for the projection of <c>p</c>.
        /// </summary>
        /// <param name="p">The point to compute the factor for.</param>
        /// <returns>The projection factor for the point.</returns>
        public virtual double ProjectionFactor(Coordinate p)
        {
            // Endpoint matches are answered exactly before any division. Equals also compares Z,
            // so a point equal in X and Y but with another Z goes through the formula, which still
            // yields 0 or 1 when the segment has length.
            if (p.Equals(p0))
                return 0.0;
            if (p.Equals(p1))
                return 1.0;
            // Otherwise, use comp.graphics.algorithms Frequently Asked Questions method
            /* 
			r(int)	     AC dot AB          
                       r = ---------   
                             ||AB||^2
			r has the following meaning:
			r=0      Point = C
			r=1      Point = B
			r<0      Point is on the backward extension of AB
			r>1      Point is on the forward extension of AB
			r=0..1   Point is interior to AB
			*/
            double dx = p1.X - p0.X;
            double dy = p1.Y - p0.Y;
            // len2 is zero when p0 and p1 coincide in X and Y, and any point other than them then
            // gives an infinite or NaN factor.
            double len2 = dx * dx + dy * dy;
            // Example: segment (0,0)-(4,0) and p (1,3) give dx 4, dy 0, len2 16 and r = (1*4 +
            // 3*0) / 16 = 0.25.
            double r = ((p.X - p0.X) * dx + (p.Y - p0.Y) * dy) / len2;
            return r;
        }

        /// <summary>
        /// Compute the projection of a point onto the line determined
        /// by this line segment.
        /// <para>Note that the projected point
        /// may lie outside the line segment.  If this is the case,
        /// the projection factor will lie outside the range [0.0, 1.0].</para> 
        /// </summary>
        /// <param name="p">The point to compute the projection factor for.</param>
        /// <returns>The projected coorinate</returns>
        public virtual Coordinate Project(Coordinate p)
        {
            // A point equal to an endpoint comes back as a new copy that keeps its Z. Computed
            // results come from the default constructor, so their Z is NaN.
            if (p.Equals(p0) || p.Equals(p1))
                return new Coordinate(p);

            double r = ProjectionFactor(p);
            var coord = new Coordinate();
            // Moves the fraction r along the segment from p0: factor 0.25 for (1,3) on (0,0)-(4,0)
            // gives (1,0).
            coord.X = p0.X + r * (p1.X - p0.X);
            coord.Y = p0.Y + r * (p1.Y - p0.Y);
            return coord;
        }

        /// <summary>
        /// Project a line segment onto this line segment and return the resulting
        /// line segment.
        /// <para>The returned line segment will be a subset of
        /// the target line line segment. This subset may be empty, in which case
        /// <c>null</c> is returned. The subset may also consist of a single point, if the
        /// line segment is tangent to this line segment at an enpoint or projects
        /// to a single point.</para>
        /// </summary>
        /// <param name="seg">The line segment to project.</param>
        /// <returns>The projected line segment, if in the range [0..1].</returns>
        public virtual KLineSegment Project(KLineSegment seg)
        {
            double pf0 = ProjectionFactor(seg.p0);
            double pf1 = ProjectionFactor(seg.p1);
            // check if segment projects at all
            if (pf0 >= 1.0 && pf1 >= 1.0)
                return null;
            if (pf0 <= 0.0 && pf1 <= 0.0)
                return null;

            var newp0 = Project(seg.p0);
            // Factors outside [0,1] are clamped to this segment's endpoints. Example: this
            // (0,0)-(4,0) and seg (-2,1)-(2,1) give factors -0.5 and 0.5, so the result is
            // (0,0)-(2,0). Clamped ends are this segment's own P0 and P1 objects, not copies.
            if (pf0 < 0.0)
                newp0 = P0;
            if (pf0 > 1.0)
                newp0 = P1;
            var newp1 = Project(seg.p1);
            if (pf1 < 0.0)
                newp1 = P0;
            if (pf1 > 1.0)
                newp1 = P1;
            // The result keeps seg's direction, so newp0 may lie after newp1 along this segment.
            return new KLineSegment(newp0, newp1);
        }

        /// <summary>
        /// Computes the closest point on this line segment to another point.
        /// </summary>
        /// <param name="p">The point to find the closest point to</param>
        /// <returns>A Coordinate which is the closest point on the line segment to the point p.</returns>
        public virtual Coordinate ClosestPoint(Coordinate p)
        {
            // Only a factor strictly between 0 and 1 uses the perpendicular foot. At or beyond
            // either end, the nearer endpoint is the closest point.
            double factor = ProjectionFactor(p);
            if (factor > 0 && factor < 1)
            {
                return Project(p);
            }
            double dist0 = p0.Distance(p);
            double dist1 = p1.Distance(p);
            // Ties go to p1. The endpoint object itself is returned, not a copy.
            if (dist0 < dist1)
                return p0;
            return p1;
        }

        /// <summary>
        /// Computes the closest points on two line segments.
        /// </summary>
        /// <param name="line">The line segment to find the closest point to.</param>
        /// <returns>A pair of Coordinates which are the closest points on the KLineSegments.</returns>
        public virtual Coordinate[] ClosestPoints(KLineSegment line)
        {
            // test for intersection
            var intPt = Intersection(line);
            // Intersection also overwrites result and intPt on this instance. The local intPt
            // hides the field of the same name.
            if (intPt != null)
            {
                // Touching or crossing segments are at distance zero, so the contact point fills
                // both slots. For an overlap only intPt[0] is used.
                return new[]
                           {
                               intPt, intPt
                           };
            }

            /*
		     *  if no intersection closest pair contains at least one endpoint.
		     *  Test each endpoint in turn.
		     */
            var closestPt = new Coordinate[2];
            // Without contact, the closest pair includes an endpoint of one of the segments. So
            // each of the four endpoints is matched with its closest point on the other segment,
            // and the shortest pair wins. Slot 0 always lies on this segment and slot 1 on line.
            double minDistance = double.MaxValue;
            double dist;

            var close00 = ClosestPoint(line.p0);
            minDistance = close00.Distance(line.p0);
            closestPt[0] = close00;
            closestPt[1] = line.p0;

            var close01 = ClosestPoint(line.p1);
            dist = close01.Distance(line.p1);
            // Strict comparisons keep the pair tested first when distances tie.
            if (dist < minDistance)
            {
                minDistance = dist;
                closestPt[0] = close01;
                closestPt[1] = line.p1;
            }

            // The last two tests swap roles, projecting this segment's endpoints onto line.
            var close10 = line.ClosestPoint(p0);
            dist = close10.Distance(p0);
            if (dist < minDistance)
            {
                minDistance = dist;
                closestPt[0] = p0;
                closestPt[1] = close10;
            }
            var close11 = line.ClosestPoint(p1);
            dist = close11.Distance(p1);
            if (dist < minDistance)
            {
                minDistance = dist;
                closestPt[0] = p1;
                closestPt[1] = close11;
            }
            return closestPt;
        }

        public virtual void ComputeIntersection(Coordinate p1, Coordinate p2,
            Coordinate p3, Coordinate p4)
        {
            // The inputs are stored before the computation, so inputLines and result always
            // describe the same call.
            this.inputLines[0, 0] = p1;
            this.inputLines[0, 1] = p2;
            this.inputLines[1, 0] = p3;
            this.inputLines[1, 1] = p4;
            this.result = ComputeIntersect(p1, p2, p3, p4);
        }

        /// <summary>
        /// Computes the intersection point of this segment with another.
        /// </summary>
        /// <param name="line">The other segment.</param>
        /// <returns>The intersection point, or <c>null</c> if the segments do not intersect.</returns>
        public virtual Coordinate Intersection(KLineSegment line)
        {
            // Only intPt[0] is returned, even for a Collinear overlap where intPt also holds a
            // second point.
            ComputeIntersection(this.p0, this.p1, line.p0, line.p1);
            if (result != DontIntersect)
                return intPt[0];
            return null;
        }

        public static bool Intersects(Coordinate p1, Coordinate p2,
            Coordinate q1, Coordinate q2)
        {
            // A throwaway instance is used because ComputeIntersect writes instance fields, and a
            // static method has none of its own.
            var le = new KLineSegment(p1, p2);
            return (le.ComputeIntersect(p1, p2, q1, q2) != DontIntersect);
        }

        /// <summary>
        /// This function computes the value of the hasIntersection test.
        /// The actual value of the intersection (if there is one)
        /// is equal to the value of <i>intPt</i>.
        /// </summary>
        /// <returns>
        /// <c>DontIntersect</c>, <c>DoIntersect</c> or <c>Collinear</c>.
        /// </returns>
        private int ComputeIntersect(Coordinate p1, Coordinate p2,
            Coordinate q1, Coordinate q2)
        {
            // Records the first segment's endpoints for the current computation.
            this.pa = p1;
            this.pb = p2;

            /*
            * int for each segment indicates whether it is a point
            */

            KLineSegment l0 = new KLineSegment(p1, p2);
            KLineSegment l1 = new KLineSegment(q1, q2);

            // Equals2D tests exact X and Y equality. It marks zero-length segments, which must be
            // handled as points before any orientation test.
            var l0Point = (l0.p0.Equals2D(l0.p1));
            var l1Point = (l1.p0.Equals2D(l1.p1));

            // Two points meet only when they are equal. Because q1 and q2 are equal here, the
            // second test gives the same answer as the first.
            if (l0Point && l1Point)
            {
                if (p1.Equals2D(q1))
                {
                    intPt[0] = p1;
                    return DoIntersect;
                }
                if (p1.Equals2D(q2))
                {
                    intPt[0] = p1;
                    return DoIntersect;
                }
                return DontIntersect;
            }

            // The point p1 is the intersection when CGAlgorithms.Intersects places it on q1-q2.
            if (l0Point)
            {
                if (CGAlgorithms.Intersects(q1, q2, p1))
                {
                    intPt[0] = p1;
                    return DoIntersect;
                }
                return DontIntersect;
            }

            // Mirror case: the point q1 is tested against p1-p2.
            if (l1Point)
            {
                if (CGAlgorithms.Intersects(p1, p2, q1))
                {
                    intPt[0] = q1;
                    return DoIntersect;
                }
                return DontIntersect;
            }

            // Collinear is decided by an exactly zero orientation for both q endpoints against
            // p1-p2. Every other arrangement starts as DontIntersect and is settled by the
            // distance test further down.
            int i = CGAlgorithms.OrientationIndex(p1, p2, q1) == 0 && CGAlgorithms.OrientationIndex(p1, p2, q2) == 0
                ? Collinear
                : DontIntersect;

            /*
            * Now determine if any intersections are essentialy equal to endpoints
            */

            if (i == Collinear)
            {
                bool hasProper = false;

                // A q1 that equals an endpoint of p is returned exactly, before any on-line test.
                if (q1.Equals2D(p1))
                {
                    intPt[0] = p1;
                    return DoIntersect;
                }

                if (q1.Equals2D(p2))
                {
                    intPt[0] = p2;
                    return DoIntersect;
                }

                /*
                * Check for two equal endpoints.
                * This is done explicitly rather than by the orientation tests
                * below in order to improve robustness
                *
                * (example: two segments are identical except for an endpoint crossing
                * the other segment. The valid orientation test for the equal point fails
                * because the two orientations are not opposite)
                */

                CGAlgorithms cga = new CGAlgorithms();
                // intPt[0] becomes whichever q endpoint IsOnLine places on p1-p2. A match for q2
                // replaces one for q1, and it is snapped to p1 or p2 when it equals either of
                // them.
                if (cga.IsOnLine(q1, p1, p2))
                {
                    hasProper = true;
                    intPt[0] = q1;
                }

                if (cga.IsOnLine(q2, p1, p2))
                {
                    hasProper = true;

                    if (q2.Equals2D(p1))
                        intPt[0] = p1;
                    else if (q2.Equals2D(p2))
                        intPt[0] = p2;
                    else
                        intPt[0] = q2;
                }

                // An end-to-start touch also fills intPt[1], so slot 0 keeps the match from above
                // and slot 1 holds the shared endpoint.
                if (p1.Equals2D(q2))
                {
                    intPt[1] = p1;
                    return DoIntersect;
                }

                if (p2.Equals2D(q1))
                {
                    intPt[1] = p2;
                    return DoIntersect;
                }

                // When no q endpoint lies on p1-p2, p may still lie inside q. The overlap is then
                // worked out from all four containment tests. intPt starts as p1 and p2 and is
                // overwritten there.
                if (!hasProper)
                {
                    intPt[0] = p1;
                    intPt[1] = p2;
                    return ComputeCollinearIntersection(p1, p2, q1, q2);
                }

                return DoIntersect;
            }

            /*
            * This routine assumes that if there is an intersection, it
            * is a point (not another collinear segment)
            */

            double collinearTolerance = 0.000001;
            // Non-collinear segments count as touching when their distance is within 1e-6, and the
            // point is taken where their infinite lines cross. If that calculation overflows,
            // intPt[0] becomes null while DoIntersect is still returned, so
            // Intersection(KLineSegment) returns null.
            if (CGAlgorithms.DistanceLineLine(p1, p2, q1, q2) <= collinearTolerance)
            {
                intPt[0] = Intersection(p1, p2, q1, q2);
                return DoIntersect;
            }

            return i;
        }

        /// <summary>
        /// Returns the value with the smallest absolute value.
        /// </summary>
        /// <returns>The value closest to zero.</returns>
        private double SmallestInAbsValue(double x1, double x2, double x3, double x4)
        {
            // Keeps the signed value, not its absolute value: (3, -1, 2, 5) returns -1. Strict
            // comparisons keep the earlier argument on ties, so (2, -2, 5, 6) returns 2.
            var x = x1;
            var xabs = Math.Abs(x);
            if (Math.Abs(x2) < xabs)
            {
                x = x2;
                xabs = Math.Abs(x2);
            }
            if (Math.Abs(x3) < xabs)
            {
                x = x3;
                xabs = Math.Abs(x3);
            }
            if (Math.Abs(x4) < xabs)
                x = x4;
            return x;
        }

        /// <summary>
        /// Normalize one or two points
        /// </summary>
        private void Normalize(Coordinate n1, Coordinate n2, Coordinate n3,
            Coordinate n4, Coordinate normPt)

        {
            // All four points are shifted by the X and Y values nearest zero, and that shift is
            // written to normPt, so adding normPt back restores the originals. The Coordinates
            // passed in are changed in place.
            double minX = SmallestInAbsValue(n1.X, n2.X, n3.X, n4.X);
            double minY = SmallestInAbsValue(n1.Y, n2.Y, n3.Y, n4.Y);

            n1.X -= minX;
            n2.X -= minX;
            n3.X -= minX;
            n4.X -= minX;
            n1.Y -= minY;
            n2.Y -= minY;
            n3.Y -= minY;
            n4.Y -= minY;
            normPt.X = minX;
            normPt.Y = minY;
        }


        /// <summary>
        /// Calculates the intersection between two lines. <c>null</c> is returned
        /// if there is no intersection between the lines.
        /// </summary>       
        /// <param name="p1">The first coordinate of the first KLineSegment</param>
        /// <param name="p2">The second coordinate of the first KLineSegment</param>
        /// <param name="q1">The first Coordinate of the second KLineSegment</param>
        /// <param name="q2">The second coordinate of the second KLineSegment</param>
        /// <returns>The intersection point of the lines or <c>null</c></returns>
        private Coordinate Intersection(Coordinate p1, Coordinate p2,
                                        Coordinate q1, Coordinate q2)
        {
            try
            {
                // HCoordinate.Intersection throws ArgumentException when the crossing point is not
                // finite, which includes parallel lines. The message goes to the debug output and
                // the caller gets null.
                return HCoordinate.Intersection(p1, p2, q1, q2);
            }
            catch (ArgumentException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// This function computes the boolean value of the hasIntersection test.
        /// </summary>
        public static bool Intersects(Coordinate p1, Coordinate p2,
            Coordinate q)
        {
            CGAlgorithms cga = new CGAlgorithms();
            // The point-on-segment decision rests entirely on CGAlgorithms.IsOnLine.
            if (cga.IsOnLine(q, p1, p2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the overlap of the collinear segments p1-p2 and q1-q2.
        /// </summary>
        /// <param name="p1">The first coordinate of the first segment.</param>
        /// <param name="p2">The second coordinate of the first segment.</param>
        /// <param name="q1">The first coordinate of the second segment.</param>
        /// <param name="q2">The second coordinate of the second segment.</param>
        private int ComputeCollinearIntersection(Coordinate p1, Coordinate p2, Coordinate q1, Coordinate q2)
        {
            bool q1InP1P2,
                 q2InP1P2,
                 p1InQ1Q2,
                 p2InQ1Q2;
            CGAlgorithms cga = new CGAlgorithms();
            // Each endpoint is tested against the other segment so the overlap ends can be copied
            // exactly rather than computed.
            q1InP1P2 = cga.IsOnLine(q1, p1, p2);
            q2InP1P2 = cga.IsOnLine(q2, p1, p2);
            p1InQ1Q2 = cga.IsOnLine(p1, q1, q2);
            p2InQ1Q2 = cga.IsOnLine(p2, q1, q2);

            /*
            * Check if the intersection is an endpoint.
            * If it is, copy the endpoint as
            * the intersection point. Copying the point rather than
            * computing it ensures the point has the exact value,
            * which is important for robustness.
            */
            if (q1InP1P2 && q2InP1P2)
            {
                // Cases are checked in order and the first match is used. Example: p (0,0)-(4,0)
                // and q (2,0)-(6,0). Only q1 lies on p and only p2 lies on q, so the fourth case
                // applies and the overlap is (2,0)-(4,0).
                intPt[0] = q1;
                intPt[1] = q2;
            }
            else if (p1InQ1Q2 && p2InQ1Q2)
            {
                intPt[0] = p1;
                intPt[1] = p2;
            }
            else if (q1InP1P2 && p1InQ1Q2)
            {
                intPt[0] = q1;
                intPt[1] = p1;
            }
            else if (q1InP1P2 && p2InQ1Q2)
            {
                intPt[0] = q1;
                intPt[1] = p2;
            }
            else if (q2InP1P2 && p1InQ1Q2)
            {
                intPt[0] = q2;
                intPt[1] = p1;
            }
            else if (q2InP1P2 && p2InQ1Q2)
            {
                intPt[0] = q2;
                intPt[1] = p2;
            }
            else
            {
                // Collinear segments with no endpoint on each other do not overlap.
                return DontIntersect;
            }
            return Collinear;
        }

        /// <summary>
        /// Determines whether the given object is a <c>LineSegment</c> with the same endpoints.
        /// </summary>
        /// <param name="o">The object to compare.</param>
        /// <returns><c>true</c> if both endpoints are equal, otherwise <c>false</c>.</returns>
        public override bool Equals(object o)
        {
            // Endpoints are compared in order with Coordinate.Equals, which includes Z, so a
            // reversed copy of a segment is not equal here.
            if (!(o is KLineSegment))
            {
                return false;
            }
            var other = (KLineSegment)o;
            return p0.Equals(other.p0) && p1.Equals(other.p1);
        }

        /// <summary>
        /// Compares this object with the specified object for order.
        /// </summary>
        /// <param name="o"></param>
        /// <returns>
        /// <list type="table">
        /// <listheader><term>Value</term><description>Description</description></listheader>
        /// <item><term>0</term><description>this is equal to <c>o</c></description></item>
        /// <item><term>-1</term><description>this is smaller than <c>o</c></description></item>
        /// <item><term>1</term><description>this is bigger than <c>o</c></description></item>
        /// </list>
        /// </returns>
        /// <exception cref="ArgumentException">If <c>o</c> is not of LineSegment type.</exception>
        public virtual int CompareTo(object o)
        {
            // The cast throws InvalidCastException for other types, and a null o fails when
            // other.p0 is read. Segments are ordered by p0 and then by p1, each compared by X and
            // then Y.
            var other = (KLineSegment)o;
            var comp0 = p0.CompareTo(other.p0);
            if (comp0 != 0)
                return comp0;
            return p1.CompareTo(other.p1);
        }

        /// <summary>
        /// Determines whether the other segment has the same endpoints in either order.
        /// </summary>
        /// <param name="other">The segment to compare.</param>
        /// <returns><c>true</c> if the segments are topologically equal.</returns>
        public virtual bool EqualsTopologically(KLineSegment other)
        {
            // Compares X and Y only and accepts the endpoints in either order, so (0,0)-(1,1)
            // matches (1,1)-(0,0).
            if (p0.Equals2D(other.p0))
                return p1.Equals2D(other.p1);
            if (p0.Equals2D(other.p1))
                return p1.Equals2D(other.p0);
            return false;
        }

        /// <summary>
        /// Returns a string of the form <c>[LINESTRING [ (%lt;x1>, &lt;y1>),
        /// (&lt;x2>, &lt;y2> )]</c><para>
        /// <b>example:</b><p>[LINESTRING ( 100.0 100.0, 20.0 20.0 )]</p></para>
        /// </summary>
        /// <returns>A string representation of this <c>LineSegment</c>.</returns>
        public override string ToString()
        {
            // Numbers are written with the current culture's ToString, so the decimal separator
            // depends on the machine settings.
            StringBuilder strBuf = new StringBuilder(
                "[LINESTRING (" + p0.X.ToString() + " " + p0.Y.ToString() + ", "
                + p1.X.ToString() + " " + p1.Y.ToString() + ")]");
            return strBuf.ToString();
        }

        /// <summary>
        /// Computes a hash code from both endpoints.
        /// </summary>
        /// <returns>Hashvalue of this KLineSegment.</returns>
        public override int GetHashCode()
        {
            // The hash depends on endpoint order, as Equals does. Coordinate hashes ignore Z, so
            // segments that are equal under Equals always get the same hash.
            int result = p0.GetHashCode();
            result = 29 * result + p1.GetHashCode();
            return result;
        }

        //
        //  Static methods
        //

        /// <summary>
        /// Computes the distance between a line segment and a
        /// point, treating the segment and point as vectors.
        /// Returns the distance of the perpendicular projection of the
        /// vector from point p1 to point p to the infinite line defined
        /// by line segment 2-3.
        /// </summary>
        /// <param name="p">The point coordinate.</param>
        /// <param name="A">The first point of the line segment.</param>
        /// <param name="B">The second point of the line segment.</param>
        /// <returns>The perpendicular distance between the line and the point.</returns>
        public static double DistancePointLinePerpendicular(Coordinate p, Coordinate A, Coordinate B)
        {
            // use comp.graphics.algorithms Frequently Asked Questions method
            /*
            * (1)   	    AC dot AB
            *           r = ----------
            *                ||AB||^2
             * r has the following meaning:
            *   r=0 Point = A
            *   r=1 Point = B
             *  r<0 Point is on the backward extension of AB
             *  r>1 Point is on the forward extension of AB
             *  0 &lt; r &lt; 1 Point is on the line AB.
            */

            double len2 = Math.Pow(B.X - A.X, 2) + Math.Pow(B.Y - A.Y, 2);
            // s is the cross product of A→p and A→B divided by len2, so |s|·sqrt(len2) is the
            // perpendicular distance. Example: A (0,0), B (4,0), p (1,3) give len2 16, s = (3*4 -
            // 1*0) / 16 = 0.75 and distance 3. A zero-length AB makes len2 zero and the result
            // NaN.
            double s = ((p.Y - A.Y) * (B.X - A.X) - (p.X - A.X) * (B.Y - A.Y)) / len2;
            return Math.Abs(s) * Math.Sqrt(len2);
        }

        /// <summary>
        /// Get the minimum distance between a pair of lines. 
        /// <para>
        /// Adapted from a routine for the shortest distance between two lines in 3D.
        /// </para>
        /// </summary>
        /// <param name="A">Line segment A's first point.</param>
        /// <param name="B">Line segment A's second point.</param>
        /// <param name="C">Line segment B's first point.</param>
        /// <param name="D">Line segment B's second point.</param>
        /// <returns>The minimum distance between the segments.</returns>
        public static double DistanceLineLine(Coordinate A, Coordinate B, Coordinate C, Coordinate D)
        {
            // A and B are the same points
            if (A.Equals(B))
                return DistancePointLine(A, C, D);

            // C and D are the same points
            if (C.Equals(D))
                return DistancePointLine(D, A, B);

            // Segments that cross each other in their interiors are at distance zero.
            if (CGAlgorithms.OrientationIndex(A, B, C) * CGAlgorithms.OrientationIndex(A, B, D) < 0 &&
                CGAlgorithms.OrientationIndex(C, D, A) * CGAlgorithms.OrientationIndex(C, D, B) < 0)
                return 0.0;

            // AB and CD are line segments
            double deltaABDCDB = (B.X - A.X) * (D.X - C.X) + (B.Y - A.Y) * (D.Y - C.Y);

            // if denominator is 0, denominator < 0 
            // the lines are parallel.

            /*
            * Vectorial and scalar product:
            * The vectorial product (x X z) of the vectors x and z is a vector perpendicular to x and z
            * with length |x X z| = |x| . |z| . sen j = 2 . area of the triangle (O, x, z).
            * The scalar product (x . z) of the vectors x and z is the cosine of the angle by the product
            * of the lengths of x and z: x . z = |x| . |z| . cos j.
            */
            double denominator = Math.Pow(deltaABDCDB, 2.0);
            double ABlen2 = Math.Pow(B.X - A.X, 2) + Math.Pow(B.Y - A.Y, 2);
            double CDlen2 = Math.Pow(D.X - C.X, 2) + Math.Pow(D.Y - C.Y, 2);
            // deltaABDCDB is the dot product of AB and CD, so denominator / (ABlen2 * CDlen2) is
            // the squared cosine of their angle. It equals 1 exactly only for parallel or opposite
            // directions. Example: A (0,0), B (2,0), C (0,1), D (2,1) give 16 / (4*4) = 1, and the
            // smallest endpoint-to-segment distance, 1, is returned. The zero-length checks still
            // matter: A.Equals(B) above also compares Z, so points equal only in X and Y reach
            // this line, where 0/0 gives NaN and the ratio test alone would fail.
            if (// If parallel lines.
                denominator / (ABlen2 * CDlen2) == 1 ||
                // Check to protect against division by 0.
                ABlen2 == 0 ||
                CDlen2 == 0)
            {
                // Parallel lines.
                return Math.Min(DistancePointLine(A, C, D),
                     Math.Min(DistancePointLine(B, C, D),
                     Math.Min(DistancePointLine(C, A, B),
                     DistancePointLine(D, A, B))));
            }

            /*
		  AB length = LAB = [(Bx-Ax)2 + (By-Ay)2]1/2
			AB unit vector = uAB = [(Bx-Ax), (By-Ay)] / LAB

			(1)	    AC dot AB          
		       r = ---------   
                    || AB ||^2

			r has the following meaning:
			r=0      Point = A
			r=1      Point = B
			r<0      Point is on the backward extension of AB
			r>1      Point is on the forward extension of AB
			r=0..1   Point is interior to AB

			(2)	    (Ay - Cy)(Bx - Ax) - (Ax - Cx)(By - Ay)     	 (Ay - Cy)(Bx - Ax) - (Ax - Cx)(By - Ay)
			 s = ------------------------------ = --------------------
			        L AB^2                        LAB * LAB
             ALTERNATE INTERPRETATION
			r has the following meaning: (Similar to ProjectPoint)
			r=0      Point = A
			r=1      Point = B
			r<0      Point is on the backward extension of AB
			r>1      Point is on the forward extension of AB
			0&lt;r&lt;1      Point is interior to AB
            s Negative means CD is left of AB
		    s is Positive means CD is right of AB
		    s=0      CD is on the line	      	 
             */
            double s = ((A.Y - C.Y) * (B.X - A.X) - (A.X - C.X) * (B.Y - A.Y)) / ABlen2;
            double r = ((C.Y - A.Y) * (C.Y - D.Y) - (C.X - A.X) * (D.X - C.X)) / CDlen2;
            double r1 = ((A.Y - C.Y) * (D.X - C.X) - (A.X - C.X) * (D.Y - C.Y)) / deltaABDCDB;
            double r2 = ((A.Y - C.Y) * deltaABDCDB - (A.X - C.X) * (D.Y - C.Y)) / denominator;

            /*
             * Optimization trick, instead of comparing (r=0 || r=1)
             * just do r*(1-r), for r=0, and r=1 it equals 0.
             * since we will not have both r=0 && r=1 at the same time,
             * r*(1-r) > 0 will do the analysis.
             */
            if (((r * (1 - r) > 0) && (s * (1 - s) > 0)) || r1 < 0 || r2 < 0)
            {
                /*
			 * we need to analyze r and s, so we know which points are shared,
		     * also we need to be careful how we calculate them, to avoid numerical problems
			 * r<0      Point is on the backward extension of AB
			 * r>1      Point is on the forward extension of AB
             * s Negative means CD is left of AB
		     * s is Positive means CD is right of AB
             * s=0      CD is on the line
             * Code detail: We need to find the SmallestInAbsValue the minimum distance from
             * each of the points to the opposing lines, we're still not done though, we need
			 * to know if the line segments intersect. 
			 */

                /*
             * If the line segments overlap, the minimum distance is at the start and/or
			 * end points of the line segments.
			 */

                // Find which line segment start and/or end points are closest to each other..
                // This is a shortcut, but we do need the other 3 results for the general case.
                double minDistAC = A.Distance(C);
                double minDistAD = A.Distance(D);
                double minDistBC = B.Distance(C);
                double minDistBD = B.Distance(D);
                double result;
                // result starts as the shortest of the four endpoint-to-endpoint distances and can
                // only get smaller below.
                if (minDistAC > minDistAD)
                {
                    result = minDistAD;
                }
                else
                {
                    result = minDistAC;
                }
                if (minDistBC < result)
                {
                    result = minDistBC;
                }
                if (minDistBD < result)
                {
                    result = minDistBD;
                }

                /*
				 * for each endpoint, find the closest distance to the opposing line.
				 * Then update result, with Min(result, all new found distances).
				 */
                Coordinate pointOnLineCD, pointOnLineAB;
                double min;
                // Exactly one of the r and s branches runs. It refines result with
                // endpoint-to-segment distances only while its guard value is below the current
                // result.
                if (r < 0)
                {
                    // if there is a new Min in r, update result
                    pointOnLineCD = C;
                    min = (A.Y - C.Y) * (pointOnLineCD.Y - C.Y) + (A.X - pointOnLineCD.X) * (A.X - C.X);
                    if (min < result)
                    {
                        result = Math.Min(result, DistancePointLine(A, C, D));
                        min = (B.Y - C.Y) * (pointOnLineCD.Y - C.Y) + (B.X - pointOnLineCD.X) * (B.X - C.X);
                        if (min < result)
                            result = Math.Min(result, DistancePointLine(B, C, D));
                    }
                }
                else if (r > 1)
                {
                    pointOnLineCD = D;
                    min = (B.Y - pointOnLineCD.Y) * (D.Y - pointOnLineCD.Y) + (B.X - pointOnLineCD.X) * (pointOnLineCD.X - D.X);
                    if (min < result)
                    {
                        result = Math.Min(result, DistancePointLine(B, D, C));
                        min = (pointOnLineCD.Y - A.Y) * (pointOnLineCD.Y - D.Y) + (pointOnLineCD.X - A.X) * (pointOnLineCD.X - D.X);
                        if (min < result)
                            result = Math.Min(result, DistancePointLine(A, D, C));
                    }
                }
                else if (s < 0)
                {
                    pointOnLineAB = A;
                    min = (pointOnLineAB.Y - C.Y) * (pointOnLineAB.Y - D.Y) + (pointOnLineAB.X - C.X) * (pointOnLineAB.X - D.X);
                    if (min < result)
                    {
                        result = Math.Min(result, DistancePointLine(C, A, B));
                        min = (D.Y - A.Y) * (D.Y - pointOnLineAB.Y) + (D.X - pointOnLineAB.X) * (pointOnLineAB.X - A.X);
                        if (min < result)
                            result = Math.Min(result, DistancePointLine(D, A, B));
                    }
                }
                else if (s > 1)
                {
                    pointOnLineAB = B;
                    min = (C.Y - pointOnLineAB.Y) * (C.Y - A.Y) + (C.X - pointOnLineAB.X) * (A.X - C.X);
                    if (min < result)
                    {
                        result = Math.Min(result, DistancePointLine(C, A, B));
                        min = (pointOnLineAB.Y - D.Y) * (A.Y - D.Y) + (pointOnLineAB.X - D.X) * (A.X - D.X);
                        if (min < result)
                            result = Math.Min(result, DistancePointLine(D, A, B));
                    }
                }
                return result;
            }

            // Opposing lines not are parallel, minimum distance will be the Min of distance between
            // the start and/or end points of each line.
            return Math.Min(DistancePointLine(C, A, B), // CD start point
                   Math.Min(DistancePointLine(D, A, B), // CD end point
                   Math.Min(DistancePointLine(A, C, D), // AB start point
                   DistancePointLine(B, C, D))));       // AB end point
        }

        /// <summary>
        /// Gets the distance between a line and a point.
        /// </summary>
        /// <param name="p">The point.</param>
        /// <param name="A">The first point of the line.</param>
        /// <param name="B">The second point of the line.</param>
        /// <returns>The distance between the point and the line.</returns>
        public static double DistancePointLine(Coordinate p, Coordinate A, Coordinate B)
        {
            // Endpoints equal in X, Y and Z make the segment a point, so the direct distance to A
            // is returned before len2 is used as a divisor.
            if (A.Equals(B))
                return p.Distance(A);
            // use comp.graphics.algorithms Frequently Asked Questions method
            /*(1)   	    AC dot AB
                            r = ---------
                             ||AB||^2
             r has the following meaning:

            * (4)   	    Xc - Xa
            *           sn = ---------
            *                 Xb - Xa
             * s has the following meaning:

            * s=0 Point is on the line containing AB.
            * s!=0 Point is not on the line containing AB.
            */

            double len2 = Math.Pow(B.X - A.X, 2) + Math.Pow(B.Y - A.Y, 2);
            double r = ((p.X - A.X) * (B.X - A.X) + (p.Y - A.Y) * (B.Y - A.Y)) / len2;
            /*
			 * Optimization trick, instead of comparing (r=0 || r=1)
			 * just do r*(1-r), for r=0, and r=1 it equals 0. 
			 */
            double val;
            if (r * (1 - r) <= 0)
                val = Math.Min(p.Distance(A), p.Distance(B));
            else
            {
                double s = ((A.Y - p.Y) * (B.X - A.X) - (A.X - p.X) * (B.Y - A.Y)) / len2;
                val = Math.Abs(s) * Math.Sqrt(len2);
            }

            return val;
        }

        /// <summary>
        /// Determines what side and at what angle a Coordinate lies to a ILine.
        /// </summary>
        /// <param name="x1">The x-value of the first point</param>
        /// <param name="y1">The y-value of the first point</param>
        /// <param name="x2">The x-value of the second point</param>
        /// <param name="y2">The y-value of the second point</param>
        /// <returns>
        /// <list type="table">
        /// <listheader><term>Value</term><description>Description</description></listheader>
        /// <item><term>-1</term><description>On the right/clockwise</description></item>
        /// <item><term>0</term><description>On the line</description></item>
        /// <item><term>1</term><description>On the left/counterclockwise</description></item>
        /// </list> 
        /// </returns>
        public static int SignOfDet2x2(double x1, double y1, double x2, double y2)
        {
            // Only the sign of the 2x2 determinant x1*y2 - y1*x2 is returned. Example: (1,0) and
            // (0,1) give det 1 and return 1; swapping the vectors gives -1, and parallel vectors
            // give 0.
            int signDet;
            // returns -1 if (x1, y1) is ccw of (x2, y2), 0 if colinear, 1 if cw.

            double det = x1 * y2 - y1 * x2;
            if (det < 0.0) signDet = -1;
            else if (det > 0.0) signDet = 1;
            else signDet = 0;

            return signDet;
        }
    }
}
