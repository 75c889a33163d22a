// Auto layout on a roll: the canvas outlines, written as pattern text by PltHelper3.GetContent,
// go to Nesting.dll through AutolayoutNesting (its stand-in is built from stubs/Native with the
// tests) with the roll's sheet width and the gap in millimetres; the placed outlines come back
// through the callback as pattern text that PltHelper3.GetGraphs reads onto the canvas, as
// AutolayoutViewModel does (it holds WPF members Mono cannot load).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CanvasView;
using Xunit;

namespace Tests.Canvas
{
    public class AutoLayoutTests
    {
        static PltGraph3 Box(double w, double h, double x = 300, double y = 200) =>
            new PltGraph3(new[] { new PltPoint3(x, y), new PltPoint3(x + w, y), new PltPoint3(x + w, y + h), new PltPoint3(x, y + h) });

        // a door (1100 x 700) and a wing (500 x 300) on a 1600 mm roll, 20 mm apart: the wing
        // does not fit beside the door and goes to the next row; the result reads back as two
        // outlines inside the roll width, 1020 mm of roll used.
        [Fact]
        public void AutoLayout_NestsOutlinesAcrossTheRoll()
        {
            var nesting = typeof(PltHelper3).Assembly.GetType("CanvasView.ViewModel.AutolayoutNesting");
            double used = 0;
            string placed = null;
            Action<double, string> result = (len, plt) => { used = len; placed = plt; };
            var callback = Delegate.CreateDelegate(nesting.GetNestedType("NESTING_RESULT_CALLBACK"), result.Target, result.Method);
            var text = Marshal.StringToHGlobalAnsi(PltHelper3.GetContent(new List<PltGraph3> { Box(1100, 700), Box(500, 300, 2000) }));
            try
            {
                Assert.Equal(0, nesting.GetMethod("Nesting").Invoke(null, new object[] { text, 1600.0, 0.0, 20.0, 20.0, callback, 3, 600 }));
            }
            finally
            {
                Marshal.FreeHGlobal(text);
            }

            Assert.Equal(1020, used, 6);
            var graphs = PltHelper3.GetGraphs(placed);
            Assert.Equal(2, graphs.Count);
            Assert.True(graphs.SelectMany(g => g).Max(p => p.X) <= 1600);
            Assert.Equal(new[] { 500.0, 1100.0 }, graphs.Select(g => g.Max(p => p.X) - g.Min(p => p.X)).OrderBy(w => w));
        }
    }
}
