// Canvas core: line segments and undo of grouped edits.
using System.Collections.Generic;
using CanvasView.EditMudle;
using CanvasView.LineMode;
using Xunit;

namespace Tests.Canvas
{
    public class GeometryTests
    {
        // crossing point, distances to a segment and the span test.
        [Fact]
        public void LineSegment_IntersectionDistanceAndSpan()
        {
            // A segment along the x axis from (0,0) to (4,0), used by every check below.
            var seg = new KLineSegment(0, 0, 4, 0);

            var hit = seg.Intersection(new KLineSegment(2, -1, 2, 1));
            Assert.Equal(2, hit.X, 9);
            Assert.Equal(0, hit.Y, 9);
            // The upright segment at x = 5 lies past the end at x = 4, so there is no crossing and
            // the result is null.
            Assert.Null(seg.Intersection(new KLineSegment(5, -1, 5, 1)));
            Assert.Equal(3, seg.Distance(new Coordinate(1, 3)), 9);
            // (6,0) lies beyond the end (4,0), so the distance is measured to that end: 6 − 4 = 2.
            Assert.Equal(2, seg.Distance(new Coordinate(6, 0)), 9);
            Assert.Equal(1, seg.Distance(new KLineSegment(5, -1, 5, 3)), 9);
            // The span test holds for (2,7): x = 2 lies within 0..4 even though the point sits 7
            // off the line.
            Assert.True(seg.IsPointInSegmentRange(new System.Windows.Point(2, 7)));
            Assert.False(seg.IsPointInSegmentRange(new System.Windows.Point(5, 0)));
        }

        /// <summary>
        /// Each step writes "do" or "undo" with its name to a shared log, so the test can read back
        /// the order the group used.
        /// </summary>
        class Step : IEditAction
        {
            readonly List<string> log; readonly string name;
            public Step(List<string> log, string name) { this.log = log; this.name = name; }
            public List<object> Member { get; set; }
            public void Excute() => log.Add("do " + name);
            public void ExcuteEx() => Excute();
            public void UnExcute() => log.Add("undo " + name);
        }

        // a grouped edit runs its steps in order and undoes them last first.
        [Fact]
        public void ActionGroup_UndoesInReverseOrder()
        {
            var log = new List<string>();
            var group = new ActionGroup(new Step(log, "a"), new Step(log, "b"));

            group.Excute();
            group.UnExcute();

            // Steps run a then b, and undo runs b then a.
            Assert.Equal(new[] { "do a", "do b", "undo b", "undo a" }, log);
        }
    }
}
