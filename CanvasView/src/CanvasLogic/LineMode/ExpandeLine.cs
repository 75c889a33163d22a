/*
 * Holds one line segment together with an angle, an expansion value and two further points for its
 * expanded position. The constructor sets only the segment, the angle and the value, so ExpandeP1
 * and ExpandeP2 stay at (0,0) until they are assigned.
 */
namespace CanvasView.CanvasLogic.LineMode
{
    public class ExpandeLine
    {
        private System.Windows.Point p1;
        private System.Windows.Point p2;

        private System.Windows.Point p3;
        private System.Windows.Point p4;

        public ExpandeLine(double x1, double y1, double x2, double y2, double ang, double expandeVal)
        {
            StartPoint = new System.Windows.Point(x1, y1);
            EndPoint = new System.Windows.Point(x2, y2);

            Angle = ang;
            ExpandeVal = expandeVal;
        }

        public System.Windows.Point StartPoint { get => p1; set => p1 = value; }
        public System.Windows.Point EndPoint { get => p2; set => p2 = value; }
        public System.Windows.Point ExpandeP1 { get => p3; set => p3 = value; }
        public System.Windows.Point ExpandeP2 { get => p4; set => p4 = value; }
        public double Angle { get => ang; set => ang = value; }
        public double ExpandeVal { get => expandeVal; set => expandeVal = value; }

        private double ang;
        private double expandeVal;
    }
}
