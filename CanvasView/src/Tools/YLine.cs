/*
 * Plain data holders: LINESEG keeps two KPoint ends, and LINE keeps two coefficients and a
 * constant, which default to 1, -1 and 0.
 */
using CanvasView.Design;

namespace CanvasView.Tools
{
    public class LINESEG
    {
        public KPoint Start;
        public KPoint End;
        public LINESEG(KPoint a, KPoint b)
        {
            Start = a;
            End = b;
        }
        public LINESEG() { }
    }
    public class LINE
    {
        public double CoefficientA;
        public double CoefficientB;
        public double Constant;
        public LINE(double d1=1, double d2=-1,double d3=0)
        {
           CoefficientA=d1;
            CoefficientB=d2;
            Constant=d3;

        }
    }
}
