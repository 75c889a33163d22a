/*
 * The cutting half of GunnerPrintProvider: strokes are cut into strips steps wide (as SplitPrint
 * does), keyed from 1 because Format writes steps from 1 up. PageCutGrpahs keeps only the steps
 * from StepPageStart to StepPageEnd.
 */
using CanvasView.Shape3D;
using System.Collections.Generic;
using System.Linq;

namespace CanvasView
{
    public partial class GunnerPrintProvider
    {
        private List<IGrouping<int, PltGraph3>> CutGrpahs(List<PltGraph3> graps, int steps)
        {
            return SplitPrint.Cut(graps, steps, 1);
        }

        private List<IGrouping<int, PltGraph3>> PageCutGrpahs(List<PltGraph3> graps, int steps, int StepPageStart, int StepPageEnd)
        {
            return CutGrpahs(graps, steps).Where(g => g.Key >= StepPageStart && g.Key <= StepPageEnd).ToList();
        }
    }
}
