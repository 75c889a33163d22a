// Canvas core (J23): strips and device command text of the TENETH and Gunner providers.
using System.Collections.Generic;
using System.Linq;
using CanvasView;
using Xunit;

namespace Tests.Canvas
{
    public class CutTextTests
    {
        const string Square = "IN;PU0,0;PD150,0,150,40,0,40,0,0;PU;";

        // J23: a stroke crossing a strip line is cut there; every strip holds only its own part.
        [Fact]
        public void J23_Fragment_CutsStrokesAtStripLines()
        {
            var strips = new TenethPrintProvider().Fragment(Square, 100);

            Assert.Equal(new[] { 0, 1 }, strips.Select(s => s.Key));
            foreach (var s in strips)
                Assert.All(s.SelectMany(g => g), p => Assert.InRange(p.X, s.Key * 100, s.Key * 100 + 100));
            var right = Assert.Single(strips[1]);
            Assert.Equal(new double[] { 100, 150, 150, 100 }, right.Select(p => p.X));
            Assert.Equal(new double[] { 0, 0, 40, 40 }, right.Select(p => p.Y));
            Assert.Equal(2, strips[0].Count());
            Assert.All(strips.SelectMany(s => s), g => Assert.Equal(-1, g.SourceIndex));
        }

        // J23: the point splitter bands an open stroke by its points.
        [Fact]
        public void J23_SplitterHelper_BandsOpenStrokes()
        {
            var stroke = new PltGraph3(new[] { new PltPoint3(0, 0), new PltPoint3(50, 5), new PltPoint3(150, 5), new PltPoint3(250, 0) });

            var bands = SplitterHelper.SplitShapesByStrip(new[] { stroke }, 0, 250, 100);

            Assert.Equal(new[] { 0, 1, 2 }, bands.Select(b => b.SegmentIndex));
            Assert.Equal(new[] { 2, 1, 1 }, bands.Select(b => b.Shapes.Sum(s => s.Count)));
            Assert.Equal(250, bands[2].End);
        }

        // J23: TENETH text is the header, one d-command per point and the closing "@;".
        [Fact]
        public void J23_TenethCommand_WrapsPointCommands()
        {
            var cmd = new TenethPrintProvider().Command("IN;PU0,0;PD10,0,10,5;PU;");

            Assert.Equal(";:H A L0 ECN U U0,0;d0.00,0.00;d10.00,0.00;d10.00,5.00;@;", cmd);
        }

        // J23: Gunner film text numbers the steps and marks a piece carried over from an earlier
        // step with its original step.
        [Fact]
        public void J23_GunnerFormat_WritesStepsAndCarriedPieces()
        {
            var p = new GunnerPrintProvider();
            var text = p.Format(p.Cut("PPP00000007,NAME a\r\nPP1P1)\r\nPP2 0,0\r\n150,0\r\n150,40\r\n0,40\r\n0,0\r\nPP2\r\n", 100));
            var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();

            Assert.Equal(new[] { "T", "VS", "(原片: ST: 1) (原片: FG: 1)", "(定位: ST: 1) (定位: FG: 1)", "VP", "YI0XI0YS" }, lines.Take(6));
            Assert.Contains("(定位: ST: 2) (定位: FG: 1)", lines);
            Assert.Contains(lines, l => l.StartsWith("(原片: ST: 1)") && l.EndsWith("Pid:7  Fragment:1"));
            Assert.Equal("N", lines[lines.Count - 2]);
        }
    }
}
