/*
 * Describes a ray by a centre point and a second point, with an optional list of points. The
 * parameterless constructor puts both points at (0,0), and PointList stays null until assigned
 * because no constructor creates it.
 */
using System.Collections.Generic;
using System.Windows;

namespace CanvasView.CanvasLogic.LineMode
{
    public class LineRay
    {
        private Point cent;
        private Point point;
        private List<Point> pointlist;
        public LineRay()
        {
            Cent = new Point();
            Point = new Point();
        }
        public LineRay(Point cent, Point point)
        {
            Cent = cent;
            Point = point;
        }

        public LineRay(double centx, double centy, double pointx, double pointy)
        {
            Cent = new Point(centx, centy);
            Point = new Point(pointx, pointy);
        }

        public Point Cent { get => cent; set => cent = value; }
        public Point Point { get => point; set => point = value; }
        public List<Point> PointList { get => pointlist; set => pointlist = value; }
    }
}
