/*
 * Copies the items of one list into another (the target is cleared first).
 */
using System.Collections.Generic;

namespace CanvasView.CanvasLogic.ControlMudle
{
    public static class PublicMethod
    {
        public static void CopyList<T>(List<T> target, List<T> source)
        {
            target.Clear();
            target.AddRange(source);
        }
    }
}
