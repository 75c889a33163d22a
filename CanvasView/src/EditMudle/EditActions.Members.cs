/*
 * The reading halves of the edit actions: each reads its Member list in the layout its own file
 * documents (ActionGroup: the actions; MovePolygon and MovePoint: the outlines or points, then x
 * and y; ZoomPolygons and TensilePolygon: [0] type, [1] outlines, [2] factor; RotatePolygon: [0]
 * outlines, [1] angle, [2] centre; ReplacePoint: [0] outline, [1] start, [2] list, [3] flag;
 * PastePolygon: [0] data, [1] command, [2] paste point; GroupPolygons and UnGroupPolygons: one
 * entry per chosen outline). Grouping binds the members to one shared list (their SonPoList) and
 * shows a GroupPolygon for it; ungrouping takes the shown group off and keeps the binding, so an
 * undo can show the group again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CanvasView.Design;
using Common.UIFrame.Control.List;

namespace CanvasView.EditMudle
{
    public partial class ActionGroup
    {
        private List<IEditAction> getedit() { return member.Cast<IEditAction>().ToList(); }
    }

    public partial class MovePolygon
    {
        private List<KPolygon> getedit() { return member.Take(member.Count - 2).Cast<KPolygon>().ToList(); }
    }

    public partial class MovePoint
    {
        private List<KPoint> getedit() { return member.Take(member.Count - 2).Cast<KPoint>().ToList(); }
    }

    public partial class ZoomPolygons
    {
        private ZoomType getZoomType() { return (ZoomType)member[0]; }
        private PList<KPolygon> getpolys() { return (PList<KPolygon>)member[1]; }
        private double getpercentage() { return Convert.ToDouble(member[2]); }
    }

    public partial class TensilePolygon
    {
        private TensileType getTensileType() { return (TensileType)member[0]; }
        private PList<KPolygon> getpolys() { return (PList<KPolygon>)member[1]; }
        private double getpercentage() { return Convert.ToDouble(member[2]); }
    }

    public partial class RotatePolygon
    {
        private PList<KPolygon> getPolys() { return (PList<KPolygon>)member[0]; }
        /// <summary>
        /// A list of its own, so the turn does not walk the recorded list.
        /// </summary>
        private PList<KPolygon> newKPolygon(PList<KPolygon> lst) { return new PList<KPolygon>(lst); }
        /// <summary>
        /// 弧度
        /// </summary>
        private double getAngle() { return Convert.ToDouble(member[1]); }
        private KPoint getCent() { return (KPoint)member[2]; }
        /// <summary>
        /// The outline the rotation handle belongs to.
        /// </summary>
        private KPolygon getRdpoly() { return gl.LogicController.Instance.ZoomRD.Poly; }
    }

    public partial class ReplacePoint
    {
        private KPolygon getpolygon() { return (KPolygon)member[0]; }
        /// <summary>
        /// The outline's points (indexed like the outline).
        /// </summary>
        private PList<KPoint> getedit() { return getpolygon().Points; }
        private PList<KPoint> getrel() { return (PList<KPoint>)member[2]; }
    }

    public partial class PastePolygon
    {
        /// <summary>
        /// The outlines the data holds from the stream's position on (see PolygonHelper for the
        /// text), moved together so their lowest X and Y land on the paste point.
        /// </summary>
        private PList<KPolygon> getlist()
        {
            var text = new StreamReader((Stream)member[0], Encoding.UTF8).ReadToEnd();
            var lst = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => new KPolygon(line.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Split(','))
                    .Select(v => new KPoint(double.Parse(v[0], CultureInfo.InvariantCulture), double.Parse(v[1], CultureInfo.InvariantCulture)))
                    .ToList()))
                .ToPList();
            var at = member[2] as KPoint;
            var pts = lst.SelectMany(v => v.Points).ToList();
            if (at != null && pts.Count > 0)
            {
                double dx = at.X - pts.Min(v => v.X), dy = at.Y - pts.Min(v => v.Y);
                lst.ForEach(v => v.Move(dx, dy));
            }
            return lst;
        }
    }

    public partial class GroupPolygons
    {
        private List<IEnumerable<KPolygon>> getPolys() { return member.Cast<IEnumerable<KPolygon>>().ToList(); }

        /// <summary>
        /// The recorded outlines (a group's members in place of the group), bound into one new
        /// group list that each gets as its SonPoList.
        /// </summary>
        private PList<KPolygon> newKPolygon(List<IEnumerable<KPolygon>> lsts)
        {
            var all = new PList<KPolygon>(lsts.SelectMany(v => v).Distinct());
            all.ForEach(v => v.SonPoList = all);
            return all;
        }

        private void groupPolygon_setting(GroupPolygon gp) { GroupPolygon.Show(gp); }

        /// <summary>
        /// Undo: the group Excute made is taken off; each recorded group is bound and shown again,
        /// and outlines chosen on their own are left in no group.
        /// </summary>
        private void restoreGroups()
        {
            var lsts = getPolys();
            GroupPolygon.TakeOff(lsts.SelectMany(v => v));
            foreach (var lst in lsts)
            {
                var kids = lst as PList<KPolygon>;
                foreach (var pl in lst) pl.SonPoList = kids;
                var gp = GroupPolygon.CreateGroupPolygon(kids?.FirstOrDefault());
                if (gp != null) groupPolygon_setting(gp);
            }
        }
    }
}

namespace CanvasView.EditMudle.EditMudle
{
    public partial class UnGroupPolygons
    {
        /// <summary>
        /// The members of the recorded groups (the null entries of plain outlines give none).
        /// </summary>
        private PList<KPolygon> getPolys() { return member.OfType<IEnumerable<KPolygon>>().SelectMany(v => v).ToPList(); }

        private List<IEnumerable<KPolygon>> getlst() { return member.Select(v => v as IEnumerable<KPolygon>).ToList(); }

        /// <summary>
        /// The outlines, with the groups shown for them taken off their canvas. Each keeps its
        /// group list (SonPoList), so its group can be shown again.
        /// </summary>
        private PList<KPolygon> newKPolygon(PList<KPolygon> lst)
        {
            GroupPolygon.TakeOff(lst);
            return new PList<KPolygon>(lst);
        }

        private void groupPolygon_setting(GroupPolygon gp) { GroupPolygon.Show(gp); }
    }
}
