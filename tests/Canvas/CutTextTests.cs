// Canvas core: strips and device command text of the TENETH and Gunner providers.
using System.Collections.Generic;
using System.Linq;
using CanvasView;
using Xunit;

namespace Tests.Canvas
{
    public class CutTextTests
    {
        const string Square = "IN;PU0,0;PD150,0,150,40,0,40,0,0;PU;";

        // a stroke crossing a strip line is cut there; every strip holds only its own part.
        [Fact]
        public void Fragment_CutsStrokesAtStripLines()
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

        // the point splitter bands an open stroke by its points.
        [Fact]
        public void SplitterHelper_BandsOpenStrokes()
        {
            var stroke = new PltGraph3(new[] { new PltPoint3(0, 0), new PltPoint3(50, 5), new PltPoint3(150, 5), new PltPoint3(250, 0) });

            var bands = SplitterHelper.SplitShapesByStrip(new[] { stroke }, 0, 250, 100);

            Assert.Equal(new[] { 0, 1, 2 }, bands.Select(b => b.SegmentIndex));
            Assert.Equal(new[] { 2, 1, 1 }, bands.Select(b => b.Shapes.Sum(s => s.Count)));
            Assert.Equal(250, bands[2].End);
        }

        // TENETH text is the header, one d-command per point and the closing "@;".
        [Fact]
        public void TenethCommand_WrapsPointCommands()
        {
            var cmd = new TenethPrintProvider().Command("IN;PU0,0;PD10,0,10,5;PU;");

            Assert.Equal(";:H A L0 ECN U U0,0;d0.00,0.00;d10.00,0.00;d10.00,5.00;@;", cmd);
        }

        // Gunner film text numbers the steps, writes every piece once (two outlines of one
        // pattern share an Id; an edge on a strip line goes to one strip) and marks a piece
        // carried over from an earlier step with its original step.
        [Fact]
        public void GunnerFormat_WritesStepsAndEachPieceOnce()
        {
            var p = new GunnerPrintProvider();
            var text = p.Format(p.Cut("PPP00000007,NAME a\r\nPP1P1)\r\nPP2 0,0\r\n100,0\r\n100,150\r\n0,150\r\n0,0\r\nPP2\r\n" +
                                      "PP1P1)\r\nPP2 200,0\r\n260,0\r\n230,60\r\n200,0\r\nPP2\r\n", 100));

            Assert.Equal("T|VS|(原片: ST: 1) (原片: FG: 1)|(定位: ST: 1) (定位: FG: 1)|VP|YI0XI0YS|YI100XI0YL|YI100XI150YS|YI0XI150Y|YI0XI0YL|" +
                         "(原片: ST: 1) (原片: FG: 1)|(定位: ST: 2) (定位: FG: 1)|VP|(原片: ST: 1) (原片: FG: 1) Pid:7  Fragment:1|YI0XI0YS|YI0XI0Y|YI0XI150Y|YI0XI150YL|" +
                         "(原片: ST: 2) (原片: FG: 0)|(定位: ST: 3) (定位: FG: 1)|VP|YI0XI0YS|YI60XI0Y|YI30XI60Y|YI0XI0YL|N|",
                         text.Replace("\r", "").Replace("\n", "|"));
        }

        const string TwoOutlines = "IN;PU0,0;PD100,0,100,150,0,150,0,0;PU200,0;PD260,0,230,60,200,0;PU;";
        const string SquareAt0 = ";:H A L0 ECN U U0,0;d0.00,0.00;d100.00,0.00;d100.00,150.00;d0.00,150.00;d0.00,0.00";
        const string TriangleAt200 = "d200.00,0.00;d260.00,0.00;d230.00,60.00;d200.00,0.00;@;";

        // the TENETH page command writes the chosen pages where they lie; the strip width it
        // hands on does not move them.
        [Fact]
        public void TenethPageCommand_KeepsPagesWhereTheyLie()
        {
            var cmd = new TenethPrintProvider().Command(TwoOutlines, 100, 0, 1, 3);

            Assert.Equal(SquareAt0 + ";@;;:H A L0 ECN U U0,0;" + TriangleAt200, cmd);
        }

        // outlines written in one TENETH strip keep their own places.
        [Fact]
        public void TenethStripCommand_KeepsEachOutlineWhereItLies()
        {
            Assert.Equal(SquareAt0 + ";" + TriangleAt200, new TenethPrintProvider().Command(TwoOutlines, 1000, 0));
        }

        // Saga pad text moves each strip back by the strip width to the pad's left edge; the
        // lead-in added to the split position does not move it further.
        [Fact]
        public void SagaPadCut_StartsEachStripAtThePadEdge()
        {
            var text = CutHelper.SagaPadCut(TwoOutlines, 120, 0, 0, 1000, 50, 0, new System.Windows.Rect(), false);

            Assert.Equal("IN;PU0,0;PD100,0,100,150,0,150,0,0;PU80,0;PD120,0;PU120,40;PD110,60,80,0;PU0,0;PD20,0,0,40;PU;", text);
        }
    }
}
