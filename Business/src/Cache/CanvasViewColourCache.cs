/*
 * Holds the brushes the canvas view draws with: polygon fill, line colour, panel background and
 * panel border. They live on one process-wide instance reached through Instance, and the private
 * constructor prevents any other instance. Every brush is null until some caller assigns it.
 */
using Common;
using Newtonsoft.Json;
using System.Windows.Media;

namespace Business.Cache
{
    public class CanvasViewColourCache
    {
        private static readonly CanvasViewColourCache cache = new CanvasViewColourCache();
        public static CanvasViewColourCache Instance => cache;

        private Brush kpolygonbrush;
        private Brush linecolor;
        private Brush canvasviewpanel;
        private Brush canvasviewpanelborder;

        private CanvasViewColourCache()
        {
        }

        public Brush KPolygonBrush { get => kpolygonbrush; set => kpolygonbrush = value; }
        public Brush LineColor { get => linecolor; set => linecolor = value; }
        public Brush CanvasViewPanel { get => canvasviewpanel; set => canvasviewpanel = value; }
        public Brush CanvasViewPanelBorder { get => canvasviewpanelborder; set => canvasviewpanelborder = value; }
    }
}
