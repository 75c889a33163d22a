// Canvas core: knife and seal-line compensation of the plot text through LYKZHelper and the
// native routine it imports (its stand-in is built from stubs/Native with the tests).
using CanvasView;
using Xunit;

namespace Tests.Canvas
{
    public class CompensationTests
    {
        // the seal line cuts a closed stroke on past its start by its length in millimetres
        // (at 1016 dpi 40 units across, at 508 dpi 20 units down); an open stroke and the other
        // commands stay as they are.
        [Fact]
        public void Compensate_SealLineOnClosedStrokes()
        {
            Assert.Equal("IN;PU0,0;PD400,0,400,400,0,400,0,0,40,0;PU800,0;PD900,0;PU;SP0;",
                LYKZHelper.PLTCompensate("IN;PU0,0;PD400,0,400,400,0,400,0,0;PU800,0;PD900,0;PU;SP0;", 1016, 1016, 0, 1));
            Assert.Equal("IN;PU0,0;PD0,400,400,400,400,0,0,0,0,20;PU;",
                LYKZHelper.PLTCompensate("IN;PU0,0;PD0,400,400,400,400,0,0,0;PU;", 1016, 508, 0, 1));
        }

        // the corner knife (0.5 mm = 20 units) starts 20 along the first side, overshoots each
        // corner by 20 and swings round it on that radius before the next side.
        [Fact]
        public void Compensate_CornerKnifeSwingsRoundCorners()
        {
            var cut = LYKZHelper.PLTCompensate("IN;PU0,0;PD400,0,400,400,0,400,0,0;PU;", 1016, 1016, 0.5f, 0);

            Assert.StartsWith("IN;PU0,0;PU20,0;PD420,0,420,3,419,7,", cut);
            Assert.Contains(",407,19,403,20,400,20,400,420,397,420,", cut);
            Assert.EndsWith(",-3,380,0,380,0,-20;PU;", cut);
        }
    }
}
