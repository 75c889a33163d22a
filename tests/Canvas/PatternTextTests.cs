// Canvas core: pattern text, point lists, strips, command text. These run under
// Mono, so they stay on the plot model (PltGraph3/PltPoint3), line segments and Clipper paths;
// KPoint/KPolygon need PresentationFramework at load time and are not touched here.
using System.Collections.Generic;
using System.Linq;
using CanvasView;
using Xunit;

namespace Tests.Canvas
{
    public class PatternTextTests
    {
        const string Pattern = "PPP00000001,NAME door\r\nPP1P1)\r\nPP2 10,20\r\n110,20\r\n110,70\r\n10,20\r\nPP2\r\n" +
                               "PP1P1)\r\nPP2 200,40\r\n260,40\r\n230,90\r\nPP2\r\n";

        static double[] Xy(PltGraph3 g) => g.SelectMany(p => new[] { p.X, p.Y }).ToArray();

        // each P1 block becomes one graph (last block first), shifted so the drawing starts
        // at (0,0); the writer gives the numbered "P{n}) x,y," form back.
        [Fact]
        public void PatternText_ParsesBlocksAndWritesThemBack()
        {
            var graphs = PltHelper3.GetGraphs(Pattern);

            Assert.Equal(2, graphs.Count);
            Assert.Equal(new double[] { 190, 20, 250, 20, 220, 70 }, Xy(graphs[0]));
            Assert.Equal(new double[] { 0, 0, 100, 0, 100, 50, 0, 0 }, Xy(graphs[1]));
            Assert.All(graphs, g => Assert.Equal(1, g.Pid));

            var text = PltHelper3.GetContent(graphs);
            Assert.StartsWith("PPP00000001,NAME\r\nPP1\r\n\r\nP1) 190,20,\r\n\r\nP2) 250,20,", text);
            Assert.Contains("P4) 0,0,", text);
        }

        // mirror, move, rotate and move-to change the given points in place.
        [Fact]
        public void PointList_MirrorMoveRotate()
        {
            var pts = new List<PltPoint3> { new PltPoint3(0, 0), new PltPoint3(10, 0), new PltPoint3(10, 2) };

            PltHelper3.MirroringY(pts);
            Assert.Equal(new double[] { 10, 0, 0 }, pts.Select(p => p.X));

            PltHelper3.MoveByXY(pts, 5, -1);
            Assert.Equal(new double[] { 15, 5, 5 }, pts.Select(p => p.X));
            Assert.Equal(new double[] { -1, -1, 1 }, pts.Select(p => p.Y));

            PltHelper3.Rotate(pts, 90, PltRotateType3.Origin);
            Assert.Equal(2, pts.Max(p => p.X) - pts.Min(p => p.X), 6);
            Assert.Equal(10, pts.Max(p => p.Y) - pts.Min(p => p.Y), 6);
            Assert.Equal(0, pts.Min(p => p.X), 6);

            PltHelper3.MoveToXY(pts, 5, 7);
            Assert.Equal(new double[] { 5, 7 }, new[] { pts.Min(p => p.X), pts.Min(p => p.Y) });
        }

        // a point inside an outline, on its edge and outside it.
        [Fact]
        public void PointContains_CountsOnlyTheInside()
        {
            var square = new List<PltPoint3> { new PltPoint3(0, 0), new PltPoint3(10, 0), new PltPoint3(10, 10), new PltPoint3(0, 10) };
            Assert.True(PltHelper3.PointContains(new PltPoint3(5, 5), square));
            Assert.False(PltHelper3.PointContains(new PltPoint3(10, 5), square));
            Assert.False(PltHelper3.PointContains(new PltPoint3(15, 5), square));
        }
    }
}
