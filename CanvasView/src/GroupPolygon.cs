/*
 * A group of outlines drawn as one shape: the rectangle around its Children. Children is the list
 * its members share as their SonPoList, so any member leads back to its group, and Polygon is the
 * member the group was made from (the edit actions read its scale and angle). A group taken from a
 * stored template or model carries their ids and key names; a group made in the editor has none.
 * A group is shown on its members' canvas; Show and TakeOff put it there and take it off.
 */
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace CanvasView
{
    public class GroupPolygon : KPolygon
    {
        GroupPolygon(KPoint[] points) : base(points) { }

        /// <summary>
        /// 组合的成员
        /// </summary>
        public PList<KPolygon> Children { get; private set; }
        /// <summary>
        /// 建组所用的成员
        /// </summary>
        public KPolygon Polygon { get; private set; }
        public string TemplateID { get; set; }
        public string ModelID { get; set; }
        public string ModelKeyName { get; set; }
        public string TemplateKeyName { get; set; }

        /// <summary>
        /// The group pl belongs to (its SonPoList); null when pl is in no group or the members have
        /// no points.
        /// </summary>
        public static GroupPolygon CreateGroupPolygon(KPolygon pl)
        {
            var kids = pl?.SonPoList;
            var pts = kids == null ? new KPoint[0] : kids.SelectMany(v => v.Points).ToArray();
            if (pts.Length == 0) return null;
            double x0 = pts.Min(v => v.X), y0 = pts.Min(v => v.Y), x1 = pts.Max(v => v.X), y1 = pts.Max(v => v.Y);
            return new GroupPolygon(new[] { new KPoint(x0, y0), new KPoint(x1, y0), new KPoint(x1, y1), new KPoint(x0, y1) })
            { Children = kids, Polygon = pl, IsClosed = true };
        }

        /// <summary>
        /// Shows gp on its members' canvas in place of the groups shown there that share a member
        /// with it.
        /// </summary>
        internal static void Show(GroupPolygon gp)
        {
            var view = gp.Children.Select(v => v.Parent as Panel).FirstOrDefault(v => v != null);
            if (view == null) return;
            TakeOff(gp.Children);
            view.Children.Add(gp);
        }

        /// <summary>
        /// Takes the groups shown with any of these members off their canvas.
        /// </summary>
        internal static void TakeOff(IEnumerable<KPolygon> members)
        {
            var set = new HashSet<KPolygon>(members);
            foreach (var view in set.Select(v => v.Parent as Panel).Where(v => v != null).Distinct().ToList())
                foreach (var g in view.Children.OfType<GroupPolygon>().Where(g => g.Children.Any(set.Contains)).ToList())
                    view.Children.Remove(g);
        }
    }
}
