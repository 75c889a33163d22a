/*
 * Another product's model outline: a shape bound to a model (ModelInfoType 2), with a model menu
 * built from its circuit. No outline in this product is one, so ReplacePoint's branches for it
 * stay idle.
 */
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Windows.Forms;

namespace GraphicsCanvas
{
    public interface Polygon
    {
        int ModelInfoType { get; }
        void CloneToModle(PList<KPoint> points);
        bool hasmenu { get; set; }
        ContextMenuStrip Popmenu { get; set; }
        ContextMenuStrip InitModleMenu(object circuit);
        object Circuit { get; }
    }
}
