/*
 * The reading halves of the edit actions: each reads its Member list in the layout its own file
 * documents (ActionGroup: the actions; MovePolygon: the outlines, then x and y; ZoomPolygons and
 * TensilePolygon: [0] type, [1] outlines, [2] factor).
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
}
